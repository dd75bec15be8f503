// Stand-in for the game's server: the routes that start a client-side fight. The client computes the fight; the
// server only hands out the heroes: an encounter's enemies from the seed's "encounters" (tag -> HeroData list), and the
// fight lab's (TestFight, no session) from its "heroTemplates" (code -> HeroData).
using System;
using System.Collections.Generic;
using System.Linq;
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

        // TestGetHerosReturnData: every hero the lab can pick.
        ["TestFightController/getAllHeroCodes"] = r => Ok(new JsonArray(state["heroTemplates"].AsObject().Select(h => (JsonNode)new JsonObject
        {
            ["heroCode"] = h.Key, ["heroName"] = h.Value["heroName"].DeepClone(), ["heroSide"] = h.Value["heroSide"].DeepClone(),
            ["heroQuality"] = h.Value["heroQuality"].DeepClone(), ["heroArmyType"] = h.Value["armyType"].DeepClone()
        }).ToArray())),

        // TestFightReturnData: the picked heroes of each side (TestFightPostData.leftHeroCodes, rightHeroCodes).
        ["TestFightController/prepareFight"] = r =>
        {
            JsonObject templates = state["heroTemplates"].AsObject();
            JsonArray left = r.Json["leftHeroCodes"]?.AsArray(), right = r.Json["rightHeroCodes"]?.AsArray();
            if (left == null || right == null || left.Concat(right).Any(c => !templates.ContainsKey((string)c)))
                return Err(1, "没有这个武将");
            Func<JsonArray, JsonArray> heros = codes => new JsonArray(codes.Select(c => templates[(string)c].DeepClone()).ToArray());
            return Ok(new JsonObject { ["leftHeros"] = heros(left), ["rightHeros"] = heros(right) });
        },
    };
}
