// Stand-in for the game's server: the record of a fight that the server decides and the client replays
// (FightLogic.startPvpFight, startWatchFight), in the plainest form the replay reads. Every mode where the server
// decides a fight (arena, boss, point race, mining raids, shared records) builds it here.
// FightRecord(leftHeros, rightHeros) gives {result, fightRecords}: result 1 when the left side wins, else -1 (as the
// client's own fights give it); fightRecords a FightAction list:
// - {type 1, heros {"1".."5": the left heroes, "6".."10": the right}}: the lineup, each hero as the replay's HeroData
//   (heroCode, heroName, heroLevel, heroQuality, armyType, maxTroopsNumber, troopsNumber, playerHeroId, skills);
// - then rounds, each after the first opened by {type 4, round}: every living hero in slot order, left before right,
//   hits the first living enemy: {type 2, actor, state 1, action "normal", affect [id], value ["-n"], crit [0]}.
// The heroes are PlayerHero or HeroData entries. The side with the greater summed powerValue wins (the right, the
// defender, on a tie): each of its hits takes half of the target's most troops, each of the other side's a twentieth,
// never the last man, so the fight ends when the loser's last hero falls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    static JsonObject FightRecord(JsonArray leftHeros, JsonArray rightHeros)
    {
        int result = leftHeros.Sum(h => (int?)h["powerValue"] ?? 0) > rightHeros.Sum(h => (int?)h["powerValue"] ?? 0) ? 1 : -1;
        JsonObject lineup = new JsonObject();
        Dictionary<int, int> troops = new Dictionary<int, int>(), maxTroops = new Dictionary<int, int>();
        for (int side = 0; side < 2; side++)
        {
            JsonArray heros = side == 0 ? leftHeros : rightHeros;
            for (int i = 0; i < heros.Count && i < 5; i++)
            {
                JsonNode h = heros[i];
                int id = side * 5 + i + 1, max = (int?)h["maxTroopsNumber"] ?? 1000;
                maxTroops[id] = max;
                troops[id] = (int?)h["troopsNumber"] ?? max;
                JsonNode skills = h["skills"];
                lineup[id.ToString()] = new JsonObject
                {
                    ["heroCode"] = h["heroCode"].DeepClone(),
                    ["heroName"] = (h["heroName"] ?? TextData("hero")[(string)h["heroCode"]]?["heroName"])?.DeepClone(),
                    ["heroLevel"] = h["heroLevel"]?.DeepClone(), ["heroQuality"] = h["heroQuality"]?.DeepClone(),
                    ["armyType"] = h["armyType"]?.DeepClone(), ["maxTroopsNumber"] = max, ["troopsNumber"] = troops[id],
                    ["playerHeroId"] = h["playerHeroId"]?.DeepClone(),
                    ["skills"] = skills is JsonArray ? skills.DeepClone()
                        : new JsonArray(((string)skills ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries).Select(s => (JsonNode)s).ToArray())
                };
            }
        }
        JsonArray actions = new JsonArray { new JsonObject { ["type"] = 1, ["heros"] = lineup } };
        Func<int, bool> alive = side => troops.Any(t => (t.Key - 1) / 5 == side && t.Value > 0);
        for (int round = 1; alive(0) && alive(1); round++)
        {
            if (round > 1)
                actions.Add(new JsonObject { ["type"] = 4, ["round"] = round });
            foreach (int actor in Enumerable.Range(0, 10).Select(k => k % 2 * 5 + k / 2 + 1))
            {
                int enemySide = actor <= 5 ? 1 : 0;
                if (!troops.ContainsKey(actor) || troops[actor] == 0 || !alive(enemySide))
                    continue;
                int target = troops.Keys.Where(id => (id - 1) / 5 == enemySide && troops[id] > 0).Min();
                bool winner = (actor <= 5) == (result == 1);
                int hit = winner ? Math.Min(troops[target], (maxTroops[target] + 1) / 2) : Math.Min(maxTroops[target] / 20, troops[target] - 1);
                troops[target] -= hit;
                actions.Add(new JsonObject
                {
                    ["type"] = 2, ["actor"] = actor, ["state"] = 1, ["action"] = "normal", ["affect"] = new JsonArray(target),
                    ["value"] = new JsonArray((-hit).ToString()), ["crit"] = new JsonArray(0)
                });
            }
        }
        return new JsonObject { ["result"] = result, ["fightRecords"] = actions };
    }
}
