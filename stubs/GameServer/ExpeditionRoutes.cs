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
        // count of training pills (dj_txd, in Training's order of steps and tens, which rounds as the page does), five of
        // which make one dj_yxd.
        ["PlayerController/training"] = r =>
        {
            int use = int.Parse((string)r.Json["useVitality"] ?? "0"), level = (int)r.Account["player"]["level"];
            if (use < 10 || !Spend(r.Account, "vitality", use))
                return Err(1, "体力不足");
            int pills = (int)((1 + level / 20f) * 0.6 * (use / 10) * 10);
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
        // PlayerPassReturnData: the account's progress (currentLevel: the stage to fight, 0 while its chest waits;
        // currentReward: the stage whose chest waits) and the ten stage opponents.
        ["PlayerPassController/getInfo"] = r => Ok(new JsonObject { ["playerPass"] = Pass(r.Account).DeepClone(), ["passOppos"] = state["passOppos"].DeepClone() }),
        // The current stage's opponent and its heroes, with the troops they kept from earlier tries.
        ["PlayerPassController/prepareFight"] = r =>
        {
            JsonObject pass = Pass(r.Account);
            JsonNode oppo = state["passOppos"].AsArray().FirstOrDefault(o => (int)o["passLevel"] == (int)pass["currentLevel"]);
            if (oppo == null)
                return Err(1, "没有可挑战的关卡");
            JsonArray heros = new JsonArray();
            string[] codes = ((string)oppo["oppoHeros"]).Split('|');
            for (int i = 0; i < codes.Length; i++)
            {
                JsonObject hero = SysHero(codes[i].TrimEnd("0123456789".ToCharArray())).DeepClone().AsObject();
                int id = (int)oppo["passOppoId"] * 10 + i;
                hero["passOppoHeroId"] = id;
                hero["passOppoId"] = oppo["passOppoId"].DeepClone();
                hero["heroLevel"] = oppo["level"].DeepClone();
                hero["passTroopsNumber"] = pass["oppoTroops"][id.ToString()]?.DeepClone() ?? 10000;
                heros.Add(hero);
            }
            return Ok(new JsonObject { ["playerPass"] = pass.DeepClone(), ["passOppos"] = new JsonArray(oppo.DeepClone()), ["passOppoheros"] = heros });
        },
        // PassFightPostData: the troops (of 10000) both sides kept. A stage whose heroes have none left is passed and its
        // chest waits.
        ["PlayerPassController/passFightEnd"] = r =>
        {
            JsonObject pass = Pass(r.Account);
            JsonArray heroIds = r.Json["heroIds"].AsArray(), oppoIds = r.Json["oppoHeroIds"].AsArray();
            for (int i = 0; i < heroIds.Count; i++)
                FindBy(r.Account, "heros", "playerHeroId", int.Parse((string)heroIds[i]))["passTroopsNumber"] = int.Parse((string)r.Json["troopsNumbers"][i]);
            for (int i = 0; i < oppoIds.Count; i++)
                pass["oppoTroops"][(string)oppoIds[i]] = int.Parse((string)r.Json["oppoTroopsNumbers"][i]);
            // Enemies without troops stay out of a fight, so a stage is passed when those that fought have none left.
            if (oppoIds.Count > 0 && r.Json["oppoTroopsNumbers"].AsArray().All(t => (string)t == "0"))
            {
                pass["currentReward"] = pass["currentLevel"].DeepClone();
                pass["currentLevel"] = 0;
            }
            return Ok(new JsonObject { ["playerPass"] = pass.DeepClone() });
        },
        // The waiting chest's rewards; then the next stage, or, after the tenth, currentLevel 11 with currentReward 10.
        ["PlayerPassController/obtainReward"] = r =>
        {
            JsonObject pass = Pass(r.Account);
            int stage = (int)pass["currentReward"];
            if (stage == 0 || (int)pass["currentLevel"] != 0)
                return Err(1, "没有可领取的宝箱");
            JsonObject reply = Give(r.Account, state["passOppos"][stage - 1]["rewards"].AsArray());
            pass["currentLevel"] = stage + 1;
            pass["currentReward"] = stage < 10 ? 0 : 10;
            reply["data"]["playerPass"] = pass.DeepClone();
            return reply;
        },
        // Once a day: the first stage again, every hero at full troops.
        ["PlayerPassController/reset"] = r =>
        {
            JsonObject pass = Pass(r.Account);
            if ((int)pass["resetTimes"] > 0)
                return Err(1, "今日重置次数已用完");
            r.Account["pass"] = new JsonObject { ["currentLevel"] = 1, ["currentReward"] = 0, ["difficulty"] = 1, ["resetTimes"] = (int)pass["resetTimes"] + 1, ["oppoTroops"] = new JsonObject() };
            foreach (JsonNode hero in r.Account["heros"].AsArray())
                hero["passTroopsNumber"] = 10000;
            return Ok(new JsonObject { ["playerPass"] = r.Account["pass"].DeepClone() });
        },
        // TowerReturnData: floors cleared (level), the best ever (levelMax) and how many players stand on this floor (num).
        ["PlayerTowerController/towerList"] = r =>
        {
            JsonObject tower = Tower(r.Account);
            int players = state["accounts"].AsArray().Count(a => (int?)a["tower"]?["level"] == (int)tower["level"]);
            return Ok(new JsonObject { ["level"] = tower["level"].DeepClone(), ["levelMax"] = tower["levelMax"].DeepClone(), ["num"] = players });
        },
        // A floor's guard, its level and its rewards (TowerInfoPostData.level).
        ["PlayerTowerController/levelDetail"] = r =>
        {
            JsonNode floor = state["towerFloors"].AsArray().ElementAtOrDefault(int.Parse((string)r.Json["level"] ?? "0") - 1);
            if (floor == null)
                return Err(1, "没有这一层");
            return Ok(new JsonObject { ["instance"] = floor["instance"].DeepClone(), ["heroLevel"] = floor["heroLevel"].DeepClone(), ["rewards"] = floor["rewards"].DeepClone() });
        },
        // The next floor's guards, as the fight lab's heroes at the floor's level.
        ["PlayerTowerController/towerFight"] = r =>
        {
            int next = (int)Tower(r.Account)["level"] + 1;
            JsonNode floor = state["towerFloors"].AsArray().ElementAtOrDefault(next - 1);
            if (floor == null)
                return Err(1, "已到达塔顶");
            JsonArray enemies = new JsonArray();
            foreach (string code in ((string)floor["instance"]["heroCodes"]).Split('|'))
            {
                JsonNode hero = state["heroTemplates"][code].DeepClone();
                hero["heroLevel"] = floor["heroLevel"].DeepClone();
                enemies.Add(hero);
            }
            return Ok(new JsonObject { ["encounterCode"] = floor["instance"]["instanceCode"].DeepClone(), ["enemyHeros"] = enemies });
        },
        // A won fight clears the next floor for its rewards.
        ["PlayerInstanceController/towerFightEnd"] = r =>
        {
            JsonObject tower = Tower(r.Account);
            int next = (int)tower["level"] + 1;
            if (r.Json["result"]?.ToString() != "1")
                return FightEndReply(r, null);
            tower["level"] = next;
            tower["levelMax"] = Math.Max(next, (int)tower["levelMax"]);
            return FightEndReply(r, state["towerFloors"][next - 1]["rewards"].AsArray());
        },
        // Sweeps the floors up to the last whole five of the best floor, for their rewards.
        ["PlayerTowerController/quickFight"] = r =>
        {
            JsonObject tower = Tower(r.Account);
            int from = (int)tower["level"] + 1, to = (int)tower["levelMax"] / 5 * 5;
            if (from > to)
                return Err(1, "当前攻打层次已超过最高扫荡层，不能扫荡");
            JsonArray rewards = new JsonArray();
            for (int floor = from; floor <= to; floor++)
                foreach (JsonNode reward in state["towerFloors"][floor - 1]["rewards"].AsArray())
                    rewards.Add(reward.DeepClone());
            tower["level"] = to;
            return Give(r.Account, rewards);
        },
        // InstanceRData.isOpens: how many instances of each of the four kinds are open.
        ["PlayerInstanceController/instanceList"] = r => Ok(new JsonObject
        {
            ["isOpens"] = new JsonArray(Enumerable.Range(1, 4).Select(type => (JsonNode)state["instances"].AsArray()
                .Count(i => (int)i["type"] == type && IsOpen(r.Account, i) == 1)).ToArray())
        }),
        // The difficulties of one kind, each open or not for this player, and the tries left today for that kind.
        ["PlayerInstanceController/diffList"] = r => Ok(new JsonObject
        {
            ["diffList"] = new JsonArray(state["instances"].AsArray().Where(i => i["type"].ToString() == (string)r.Json["type"]).Select(i =>
            {
                JsonNode diff = i["instance"].DeepClone();
                diff["isOpen"] = IsOpen(r.Account, i);
                return diff;
            }).ToArray()),
            ["leftTimes"] = LeftTimes(r.Account, (string)r.Json["type"])
        }),
        // One instance: its data, rewards, tries left and whether it may be swept (0 not cleared, 1 yes, 2 VIP too low).
        ["PlayerInstanceController/instanceDetail"] = r =>
        {
            JsonNode found = FindInstance((string)r.Json["type"], (string)r.Json["diff"]);
            if (found == null)
                return Err(1, "没有这个副本");
            return Ok(new JsonObject
            {
                ["instance"] = found["instance"].DeepClone(), ["rewards"] = found["rewards"].DeepClone(),
                ["leftTimes"] = LeftTimes(r.Account, (string)r.Json["type"]), ["isQuick"] = IsQuick(r.Account, found)
            });
        },
        // EntryInstance: keeps the world position the player comes back to, gives the instance map's entry.
        ["PlayerInstanceController/entryInstance"] = r =>
        {
            JsonNode found = state["instances"].AsArray().FirstOrDefault(i => (string)i["instance"]["instanceCode"] == (string)r.Json["instanceCode"]);
            if (found == null || IsOpen(r.Account, found) != 1)
                return Err(1, "副本未开放");
            Instances(r.Account)["run"] = new JsonObject { ["instanceCode"] = r.Json["instanceCode"].DeepClone(), ["worldPosition"] = r.Json["worldPosition"].DeepClone() };
            return Ok(new JsonObject { ["instancePosition"] = found["instance"]["instancePosition"].DeepClone() });
        },
        ["PlayerInstanceController/exitInstance"] = r =>
        {
            JsonNode run = Instances(r.Account)["run"];
            if (run == null)
                return Err(1, "不在副本中");
            Instances(r.Account).Remove("run");
            return Ok(new JsonObject { ["worldPosition"] = run["worldPosition"].DeepClone() });
        },
        // A fight on an instance map; winning its boss clears the instance: one try of its kind and its rewards.
        ["PlayerInstanceController/instanceFightEnd"] = r =>
        {
            string code = (string)Instances(r.Account)["run"]?["instanceCode"];
            JsonNode found = state["instances"].AsArray().FirstOrDefault(i => (string)i["instance"]["instanceCode"] == code);
            if (found == null || (string)r.Json["result"] != "1" || (string)found["boss"] != (string)r.Json["encounterCode"])
                return FightEndReply(r, null);
            JsonObject instances = Instances(r.Account);
            instances["leftTimes"][found["type"].ToString()] = LeftTimes(r.Account, found["type"].ToString()) - 1;
            if (!instances["cleared"].AsArray().Any(c => (string)c == code))
                instances["cleared"].AsArray().Add(code);
            return FightEndReply(r, found["rewards"].AsArray());
        },
        // Sweeps a cleared instance for its rewards, as VIP 2 and above may.
        ["PlayerInstanceController/quickFight"] = r =>
        {
            JsonNode found = FindInstance((string)r.Json["type"], (string)r.Json["diff"]);
            if (found == null || IsQuick(r.Account, found) != 1)
                return Err(1, "扫荡条件未达成");
            if (LeftTimes(r.Account, (string)r.Json["type"]) <= 0)
                return Err(1, "今日此副本挑战次数已用完");
            Instances(r.Account)["leftTimes"][(string)r.Json["type"]] = LeftTimes(r.Account, (string)r.Json["type"]) - 1;
            return Give(r.Account, found["rewards"].AsArray());
        },
    };

    // The account's expedition progress, begun at the first stage.
    static JsonObject Pass(JsonObject account)
    {
        if (account["pass"] == null)
            account["pass"] = new JsonObject { ["currentLevel"] = 1, ["currentReward"] = 0, ["difficulty"] = 1, ["resetTimes"] = 0, ["oppoTroops"] = new JsonObject() };
        return account["pass"].AsObject();
    }

    // The account's tower: floors cleared today and the best ever.
    static JsonObject Tower(JsonObject account)
    {
        if (account["tower"] == null)
            account["tower"] = new JsonObject { ["level"] = 0, ["levelMax"] = 0 };
        return account["tower"].AsObject();
    }

    // FightEndReturnData for a fight the client computed: its result, and the rewards of a won one.
    static JsonObject FightEndReply(Req r, JsonArray rewards)
    {
        JsonObject reply = rewards == null ? PlayerUpdate(r.Account) : Give(r.Account, rewards);
        reply["data"]["fightEnd"] = new JsonObject { ["result"] = int.Parse((string)r.Json["result"]), ["encounterCode"] = r.Json["encounterCode"]?.DeepClone() };
        if (reply["data"]["changeInfo"] == null)
            reply["data"]["changeInfo"] = new JsonObject();
        return reply;
    }

    // The account's elite instances: tries left by kind (three a day), the cleared codes, the visit under way.
    static JsonObject Instances(JsonObject account)
    {
        if (account["instances"] == null)
            account["instances"] = new JsonObject { ["leftTimes"] = new JsonObject(), ["cleared"] = new JsonArray() };
        return account["instances"].AsObject();
    }

    static int LeftTimes(JsonObject account, string type)
    {
        return (int?)Instances(account)["leftTimes"][type ?? ""] ?? 3;
    }

    static JsonNode FindInstance(string type, string diff)
    {
        return state["instances"].AsArray().FirstOrDefault(i => i["type"].ToString() == type && i["diff"].ToString() == diff);
    }

    static bool Cleared(JsonObject account, JsonNode instance)
    {
        return Instances(account)["cleared"].AsArray().Any(c => (string)c == (string)instance["instance"]["instanceCode"]);
    }

    // The first difficulty of a kind is open as the seed has it; each other one opens when the one before it is cleared.
    static int IsOpen(JsonObject account, JsonNode instance)
    {
        JsonNode before = FindInstance(instance["type"].ToString(), ((int)instance["diff"] - 1).ToString());
        return before == null ? (int)instance["instance"]["isOpen"] : Cleared(account, before) ? 1 : 0;
    }

    static int IsQuick(JsonObject account, JsonNode instance)
    {
        if (!Cleared(account, instance))
            return 0;
        return (int?)VipPermit(account)?["instanceQuick"] == 1 ? 1 : 2;
    }
}
