// Stand-in for the game's server: the mines (state.mines, each owned by a playerId, and state.robs, the raids on them).
// A mine's status is the client's MineralWidget one: 0 locked (mineLimit), 2 idle, 3 mining (until endAt), 4 finished.
// Its revenue is what it yields when finished, as MineralTypeWidget shows it; while mining, the part of it mined so far.
// Raids and their replays are decided by FightRecord from the two teams.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // Task points a raid takes once the day's free raids are used, as OntherMineralInfoWidget.onClick_Fight checks.
    const int robTaskPoint = 1;

    static readonly Dictionary<string, Func<Req, object>> contestRoutes = new Dictionary<string, Func<Req, object>>
    {
        // MineralsPageData: this player's mines, the yield modulus, and the notices of the raids on them.
        ["PlayerMiningController/getSelfMines"] = r => Ok(new JsonObject
        {
            ["mines"] = new JsonArray(Mines(PlayerId(r.Account)).Select(m => (JsonNode)MineView(m, r.Account)).ToArray()),
            ["modulus"] = state["mineModulus"].DeepClone(),
            ["msg"] = new JsonArray(Robs(rob => (int)rob["defPlayerId"] == PlayerId(r.Account)).Reverse()
                .Select(rob => (JsonNode)((string)PlayerOf((int)rob["attPlayerId"])["player"]["nickname"] + "抢夺了你的矿，夺走" + rob["robbedNum"])).ToArray())
        }),

        // An idle mine starts with the heroes (playerHeroIds) for the hours and kind of mineCode ("mine_silver_4").
        ["PlayerMiningController/startMine"] = r =>
        {
            JsonObject mine = OwnMine(r);
            string[] code = ((string)r.Json["mineCode"] ?? "").Split('_');
            if (mine == null || (int)mine["status"] != 2 || code.Length != 3)
                return Err(1, "该矿点不能开采");
            int level = (int)r.Account["player"]["level"], hours = int.Parse(code[2]);
            if (code[1] == "gold" && level < 20)
                return Err(1, "主公等级20级之后，方可开采元宝矿");
            string busy = SetMiners(r, mine);
            if (busy != null)
                return Err(1, busy);
            // As MineralTypeWidget.setTime works out the yield.
            float times = hours == 10 ? 8f : hours == 4 ? 3.6f : 1f;
            mine["revenue"] = (int)((1f + level / 80f) * (code[1] == "gold" ? 5f : 2500f) * times * (int)state["mineModulus"]);
            mine["status"] = 3;
            mine["mineCode"] = r.Json["mineCode"].DeepClone();
            mine["endAt"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + hours * 3600;
            mine["robbedTimes"] = 0;
            mine["robbedNum"] = 0;
            return Ok(new JsonObject());
        },

        ["PlayerMiningController/changeHeros"] = r =>
        {
            JsonObject mine = OwnMine(r);
            if (mine == null || (int)mine["status"] != 3)
                return Err(1, "该矿点没有在开采");
            string busy = SetMiners(r, mine);
            return busy == null ? Ok(new JsonObject()) : Err(1, busy);
        },

        // MineralInfoData.miningData.
        ["PlayerMiningController/getMineInfo"] = r =>
        {
            JsonObject mine = OwnMine(r);
            return mine == null ? Err(1, "没有这个矿点") : Ok(new JsonObject { ["miningData"] = MineView(mine, r.Account) });
        },

        // A finished mine gives its revenue (silver or gold) and is idle again.
        ["PlayerMiningController/closeMine"] = r =>
        {
            JsonObject mine = OwnMine(r);
            if (mine == null || (int)MineView(mine, r.Account)["status"] != 4)
                return Err(1, "矿还没有挖完");
            JsonArray rewards = new JsonArray(new JsonObject { ["type"] = ((string)mine["mineCode"]).Split('_')[1], ["num"] = mine["revenue"].DeepClone() });
            mine["status"] = 2;
            mine["mineCode"] = null;
            mine["heroIds"] = "";
            mine["revenue"] = 0;
            return Give(r.Account, rewards);
        },

        // MineralListData: the other players' mines that can be raided, and the free raids left today.
        ["PlayerMiningController/searchMines"] = r => Ok(new JsonObject
        {
            ["miningData"] = new JsonArray(state["mines"].AsArray().Select(m => MineView(m.AsObject(), r.Account))
                .Where(m => (int)m["playerId"] != PlayerId(r.Account) && ((int)m["status"] == 3 || (int)m["status"] == 4)).ToArray()),
            ["robmineLeft"] = RobMineLeft(r.Account)
        }),

        // MineralData of the mine to raid; a revenge raid (type 2) has no free raid.
        ["PlayerMiningController/prepareRob"] = r =>
        {
            JsonObject mine = Mine(r.Json["mineId"]);
            if (mine == null)
                return Err(1, "没有这个矿点");
            JsonObject view = MineView(mine, r.Account);
            view["robMineLeft"] = (string)r.Json["type"] == "2" ? 0 : RobMineLeft(r.Account);
            return Ok(view);
        },

        // EnemyList.robList: the players who raided this one, by how often (hatred).
        ["PlayerMiningController/robListByHatred"] = r => Ok(new JsonObject
        {
            ["robList"] = new JsonArray(Robs(rob => (int)rob["defPlayerId"] == PlayerId(r.Account)).GroupBy(rob => (int)rob["attPlayerId"])
                .OrderByDescending(g => g.Count()).Select(g => (JsonNode)Enemy(g.Last(), g.Key, g.Count())).ToArray())
        }),

        // The raids on this player's mines, newest first.
        ["PlayerMiningController/robListByTime"] = r => Ok(new JsonObject
        {
            ["robList"] = new JsonArray(Robs(rob => (int)rob["defPlayerId"] == PlayerId(r.Account)).Reverse()
                .Select(rob => (JsonNode)Enemy(rob, (int)rob["attPlayerId"], 0)).ToArray())
        }),

        // The raids this player made, newest first, each with the raided player.
        ["PlayerMiningController/robListByPlayer"] = r => Ok(new JsonObject
        {
            ["robList"] = new JsonArray(Robs(rob => (int)rob["attPlayerId"] == PlayerId(r.Account)).Reverse()
                .Select(rob => (JsonNode)Enemy(rob, (int)rob["defPlayerId"], 0)).ToArray())
        }),

        // EnemyMineralsData: an enemy's mines and what a revenge raid costs.
        ["PlayerMiningController/getEnemyMines"] = r =>
        {
            int enemy = int.Parse((string)r.Json["opptPlayerId"] ?? "0");
            return PlayerOf(enemy) == null ? Err(1, "没有这个玩家") : Ok(new JsonObject
            {
                ["mining"] = new JsonArray(Mines(enemy).Select(m => (JsonNode)MineView(m, r.Account)).ToArray()), ["taskPoint"] = robTaskPoint
            });
        },
    };

    static JsonObject Mine(JsonNode id)
    {
        return state["mines"].AsArray().Select(m => m.AsObject()).FirstOrDefault(m => id != null && m["mineId"].ToString() == id.ToString());
    }

    // The request's mine (mineId), if it is this player's.
    static JsonObject OwnMine(Req r)
    {
        JsonObject mine = Mine(r.Json["mineId"]);
        return mine != null && (int)mine["playerId"] == PlayerId(r.Account) ? mine : null;
    }

    static IEnumerable<JsonObject> Mines(int playerId)
    {
        return state["mines"].AsArray().Select(m => m.AsObject()).Where(m => (int)m["playerId"] == playerId);
    }

    static IEnumerable<JsonObject> Robs(Func<JsonObject, bool> which)
    {
        return state["robs"].AsArray().Select(rob => rob.AsObject()).Where(which);
    }

    static JsonObject PlayerOf(int playerId)
    {
        return state["accounts"].AsArray().Select(a => a.AsObject()).FirstOrDefault(a => (int?)a["player"]?["playerId"] == playerId);
    }

    // The heroes of these playerHeroIds ("11|12"), in that order.
    static JsonArray HerosOf(JsonObject account, string ids)
    {
        return new JsonArray((ids ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries).Select(id => FindBy(account, "heros", "playerHeroId", id))
            .Where(h => h != null).Select(h => h.DeepClone()).ToArray());
    }

    static int RobMineLeft(JsonObject account)
    {
        return (int?)account["robMineLeft"] ?? (int)state["robMineFree"];
    }

    // Puts the request's heroes (playerHeroIds) in the mine, unless one of them works another of this player's mines.
    static string SetMiners(Req r, JsonObject mine)
    {
        List<string> ids = (r.Json["playerHeroIds"]?.AsArray() ?? new JsonArray()).Select(id => id.ToString()).ToList();
        if (ids.Count == 0 || ids.Any(id => FindBy(r.Account, "heros", "playerHeroId", id) == null))
            return "请选择武将";
        if (Mines(PlayerId(r.Account)).Any(m => m != mine && ((string)m["heroIds"] ?? "").Split('|').Intersect(ids).Any()))
            return "武将正在其他矿点开采";
        mine["heroIds"] = string.Join("|", ids);
        return null;
    }

    // MineralData of a mine, as the viewer sees it: its owner, miners, time left and yield so far; a mine whose time is
    // up is finished.
    static JsonObject MineView(JsonObject mine, JsonObject viewer)
    {
        JsonObject owner = PlayerOf((int)mine["playerId"]), view = mine.DeepClone().AsObject();
        long left = Math.Max(0, ((long?)mine["endAt"] ?? 0) - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
        if ((int)mine["status"] == 3 && left == 0)
            mine["status"] = view["status"] = 4;
        JsonArray heros = HerosOf(owner, (string)mine["heroIds"]);
        int hours = mine["mineCode"] == null ? 1 : int.Parse(((string)mine["mineCode"]).Split('_')[2]), revenue = (int?)mine["revenue"] ?? 0;
        view["etime"] = left;
        view["revenue"] = (int)(revenue - revenue * left / (hours * 3600L));
        view["output"] = (revenue / hours).ToString();
        view["heroCodes"] = string.Join("|", heros.Select(h => (string)h["heroCode"]));
        view["powerValue"] = string.Join("|", heros.Select(h => (int)h["powerValue"]));
        view["level"] = owner["player"]["level"].DeepClone();
        view["nickName"] = owner["player"]["nickname"].DeepClone();
        view["guildName"] = owner["player"]["guildName"]?.DeepClone();
        view["hatred"] = Robs(rob => (int)rob["attPlayerId"] == (int)mine["playerId"] && (int)rob["defPlayerId"] == PlayerId(viewer)).Count();
        view["taskPoint"] = robTaskPoint;
        view["robMineLeft"] = RobMineLeft(viewer);
        return view;
    }

    // EnemyData of a raid, naming the other player (playerId) in it.
    static JsonObject Enemy(JsonObject rob, int playerId, int hatred)
    {
        JsonNode player = PlayerOf(playerId)["player"];
        return new JsonObject
        {
            ["id"] = rob["id"].DeepClone(), ["attPlayerId"] = playerId, ["attPlayerName"] = player["nickname"].DeepClone(),
            ["attPlayerLevel"] = player["level"].DeepClone(), ["attPlayerHead"] = player["head"].DeepClone(),
            ["attPlayerGuild"] = player["guildName"]?.DeepClone(), ["hatred"] = hatred, ["robMineId"] = rob["id"].DeepClone(),
            ["robbedNum"] = rob["robbedNum"].DeepClone(), ["mineCode"] = rob["mineCode"].DeepClone(), ["robDate"] = rob["robDate"].DeepClone()
        };
    }
}
