// Stand-in for the game's server: the world map, story and quest routes (tasks, post station, chapter summary,
// teleport mark, random encounters, daily tasks and achievements).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // A map's random encounter is drawn; seeded, so every run repeats.
    static readonly Random encounterRandom = new Random(1);

    static readonly Dictionary<string, Func<Req, object>> storyRoutes = new Dictionary<string, Func<Req, object>>
    {
        // FinishTaskReturnData: the task reaches the order sent, the new tasks start at order 1, and the seed's rewards for
        // that order ("tag.order") are given.
        ["PlayerTaskController/finishTask"] = r =>
        {
            JsonObject account = r.Account, tasks = Tasks(account);
            string tag = (string)r.Json["tag"], order = (string)r.Json["order"];
            JsonObject finish = null;
            if (!string.IsNullOrEmpty(tag))
            {
                tasks[tag] = int.Parse(order);
                finish = new JsonObject { ["tag"] = tag, ["order"] = int.Parse(order) };
            }
            JsonArray newTasks = new JsonArray();
            foreach (JsonNode t in r.Json["newTasks"]?.AsArray() ?? new JsonArray())
                if (!tasks.ContainsKey((string)t))
                {
                    tasks[(string)t] = 1;
                    newTasks.Add((string)t);
                }
            account["player"]["tasks"] = tasks.ToJsonString();
            JsonObject reply = Give(account, state["taskRewards"]?[tag + "." + order]?.AsArray());
            reply["data"]["updateTasks"] = new JsonObject { ["finishTask"] = finish, ["newTasks"] = newTasks };
            return reply;
        },

        // Fire and forget (the client reads no reply): the post station costs 1000 silver.
        ["PlayerRpgController/useStation"] = r => Spend(r.Account, "silver", 1000) ? PlayerUpdate(r.Account, "silver") : Err(1, "银币不足"),

        // NewTopicPageReturnData: the chapter summary counted from the player's state; main tasks are the 0xxx tags.
        ["PlayerRpgController/statistics"] = r =>
        {
            JsonObject player = r.Account["player"].AsObject();
            List<KeyValuePair<string, JsonNode>> done = Tasks(r.Account).ToList();
            return Ok(new JsonObject
            {
                ["diff"] = player["diff"].ToString(), ["totalTime"] = (int)(DateTime.Now - started).TotalMinutes + "分钟",
                ["level"] = player["level"].DeepClone(), ["heroNum"] = r.Account["heros"].AsArray().Count,
                ["main"] = done.Count(t => t.Key.StartsWith("0")), ["sub"] = done.Count(t => !t.Key.StartsWith("0")), ["hide"] = 0,
                ["pvpRank"] = PvpRank(r.Account), ["towerLevel"] = Tower(r.Account)["level"].DeepClone()
            });
        },

        // NextDiffReturnData: the next difficulty starts the story again from the first task at the first city.
        ["PlayerRpgController/nextDiff"] = r =>
        {
            JsonObject player = r.Account["player"].AsObject();
            player["diff"] = (int)player["diff"] + 1;
            player["tasks"] = "{\"0101\":1}";
            player["recordPosition"] = player["birthPosition"].DeepClone();
            return PlayerUpdate(r.Account, "diff", "tasks", "recordPosition");
        },

        // MarkTeleportReturnData: the marked "tag:x,y" becomes the player's markPosition.
        ["UsePropController/markTeleport"] = r =>
        {
            r.Account["player"]["markPosition"] = (string)r.Json["markPosition"];
            return PlayerUpdate(r.Account, "markPosition");
        },

        // GetTaskProcessReturnData: the account's daily tasks (type 1) and achievements (type 2) not yet claimed; claiming a
        // finished one gives its rewards.
        ["PlayerTaskController/getDailyTask"] = r => Ok(new JsonObject { ["taskProcessList"] = r.Account["dailyTasks"]?.DeepClone() ?? new JsonArray() }),
        ["PlayerTaskController/getAchieveTask"] = r => Ok(new JsonObject { ["taskProcessList"] = r.Account["achieveTasks"]?.DeepClone() ?? new JsonArray() }),
        ["PlayerTaskController/getDailyAchieve"] = r => Claim(r, "dailyTasks"),
        ["PlayerTaskController/getAchieve"] = r => Claim(r, "achieveTasks"),

        // ReturnHeroListData: a random encounter on a map, one drawn from the seed's encounters of that map tag (each
        // {enemyHeros, and enemyPlayerId when another player challenges}).
        ["PlayerRpgController/mineFight"] = r =>
        {
            string mapTag = (string)r.Json["mapTag"];
            JsonArray encounters = state["encounters"]?[mapTag ?? ""]?.AsArray();
            if (encounters == null)
                return Err(1, "这里没有敌人");
            JsonNode encounter = encounters[encounterRandom.Next(encounters.Count)], enemy = encounter["enemyPlayerId"];
            r.Account["mineFight"] = mapTag;
            return Ok(new JsonObject
            {
                ["encounterCode"] = mapTag, ["enemyPlayer"] = enemy == null ? null : PlayerOf((int)enemy)["player"].DeepClone(),
                ["enemyHeros"] = encounter["enemyHeros"].DeepClone()
            });
        },

        // FightEndReturnData: a won encounter gives the seed's rewards for its map ("encounterRewards"); the victory page
        // shows their exp as changeInfo.playerExp, the rest as rewards.
        ["PlayerRpgController/mineFightEnd"] = r =>
        {
            int result = int.Parse((string)r.Json["result"] ?? "0");
            JsonObject reply = Give(r.Account, result == 1 ? state["encounterRewards"]?[(string)r.Account["mineFight"] ?? ""]?.AsArray() : null);
            JsonArray rewards = reply["data"]["changeInfo"]["rewards"].AsArray();
            JsonNode exp = rewards.FirstOrDefault(w => (string)w["type"] == "exp");
            if (exp != null)
            {
                rewards.Remove(exp);
                reply["data"]["changeInfo"]["playerExp"] = exp["num"].DeepClone();
            }
            reply["data"]["fightEnd"] = new JsonObject { ["result"] = result, ["encounterCode"] = r.Account["mineFight"]?.DeepClone() };
            return reply;
        },
    };

    static JsonObject Claim(Req r, string list)
    {
        JsonArray tasks = r.Account[list]?.AsArray() ?? new JsonArray();
        JsonNode task = tasks.FirstOrDefault(t => (string)t["rewardCode"] == (string)r.Json["rewardCode"]);
        if (task == null || (int)task["current"] < (int)task["finish"])
            return Err(1, "任务尚未完成");
        tasks.Remove(task);
        return Give(r.Account, task["rewards"].AsArray());
    }

    static readonly DateTime started = DateTime.Now;

    // The player's tasks, kept as the client reads them: a JSON object of tag -> order in a string.
    static JsonObject Tasks(JsonObject account)
    {
        return JsonNode.Parse((string)account["player"]["tasks"] ?? "{}").AsObject();
    }

    // Gives rewards ({type, code, num}: a player field, or a prop or an equipment by code) and returns the player update
    // with data.changeInfo.rewards, as RewardsShowInBG reads them.
    static JsonObject Give(JsonObject account, JsonArray rewards)
    {
        rewards = (JsonArray)rewards?.DeepClone() ?? new JsonArray();
        List<string> fields = new List<string>();
        JsonArray props = new JsonArray(), equips = new JsonArray();
        foreach (JsonNode reward in rewards)
        {
            string type = (string)reward["type"];
            int num = (int)reward["num"];
            if (type == "prop" || type == "equip")
                (type == "prop" ? props : equips).Add(AddItem(account, type + "s", (string)reward["code"], num).DeepClone());
            else
            {
                account["player"][type] = ((int?)account["player"][type] ?? 0) + num;
                fields.Add(type);
            }
        }
        JsonObject player = account["player"].AsObject(), changeInfo = new JsonObject { ["rewards"] = rewards };
        // A level is gained each time the experience reaches the next level's mark.
        for (int upgrade = (int?)player["expUpgrade"] ?? 0; fields.Contains("exp") && upgrade > 0 && (int)player["exp"] >= upgrade; )
        {
            player["exp"] = (int)player["exp"] - upgrade;
            player["level"] = (int)player["level"] + 1;
            changeInfo["playerLevel"] = (int)player["level"];
            fields.Add("level");
        }
        JsonObject reply = PlayerUpdate(account, fields.Distinct().ToArray());
        reply["data"]["changeInfo"] = changeInfo;
        if (props.Count > 0) reply["data"]["props"] = props;
        if (equips.Count > 0) reply["data"]["equips"] = equips;
        return reply;
    }
}
