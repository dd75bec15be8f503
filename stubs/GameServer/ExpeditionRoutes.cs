// Stand-in for the game's server: the expedition, elite instances, tower and training ground. The client computes the
// fights; these routes hand out the enemies, take the end data and give what the client shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    static readonly Dictionary<string, Func<Req, object>> expeditionRoutes = new Dictionary<string, Func<Req, object>>
    {
        // Training: useVitality vitality for as much exp, (1 + level / 20) * 600 silver a step of 10, and the client's
        // count of training pills (dj_txd), five of which make one dj_yxd.
        ["PlayerController/training"] = r =>
        {
            int use = int.Parse((string)r.Json["useVitality"] ?? "0"), level = (int)r.Account["player"]["level"];
            if (use < 10 || !Spend(r.Account, "vitality", use))
                return Err(1, "体力不足");
            int pills = (int)((1 + level / 20f) * 0.6 * use);
            JsonArray rewards = new JsonArray(
                new JsonObject { ["type"] = "exp", ["code"] = "", ["num"] = use },
                new JsonObject { ["type"] = "silver", ["code"] = "", ["num"] = (int)((1 + level / 20f) * use / 10 * 600) },
                new JsonObject { ["type"] = "prop", ["code"] = "dj_txd", ["num"] = pills % 5 },
                new JsonObject { ["type"] = "prop", ["code"] = "dj_yxd", ["num"] = pills / 5 });
            foreach (JsonNode none in rewards.Where(w => (int)w["num"] == 0).ToList())
                rewards.Remove(none);
            JsonObject reply = Give(r.Account, rewards);
            reply["data"]["player"]["vitality"] = r.Account["player"]["vitality"].DeepClone();
            return reply;
        },
    };
}
