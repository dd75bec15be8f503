// Stand-in for the game's server: the routes that start a client-side fight. The client computes the fight; the
// server only hands out the enemies of an encounter, from the seed's "encounters" (tag -> HeroData list).
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

static partial class Program
{
    static readonly Dictionary<string, Func<Req, object>> fightRoutes = new Dictionary<string, Func<Req, object>>
    {
        // ReturnHeroListData: the encounter of a story task's fight (PostData.task).
        ["PlayerTaskController/fightTask"] = r =>
        {
            string task = (string)r.Json["task"];
            JsonNode enemies = state["encounters"]?[task ?? ""];
            if (enemies == null)
                return Err(1, "没有这场战斗");
            return Ok(new JsonObject { ["encounterCode"] = task, ["enemyPlayer"] = null, ["enemyHeros"] = enemies.DeepClone() });
        },
    };
}
