// Stand-in for the game's server: the arena, its records and the rankings, answering from the seeded state. The arena's
// order stands in state.pvpRanking (player ids, first is rank 1; a player not in it joins at the end). An account's
// standing is its "pvp" (leftTimes, histroyRank, coolUntil: unix seconds), made from the seed's on first use; its
// defence team is its formation of scene 2, made from its default team on first use. A challenge is decided by
// FightRecord (FightRecords.cs); a win over a better-ranked player swaps the two. Records stand in state.records:
// {playerRecordId, playerId (the challenger), oppoPlayerId, playerHeroIds, oppoHeroIds, result, rankChange (the
// challenger's), fightTimestamp (ms), fightRecords}; a seeded record without fightRecords is fought from its hero ids
// when first asked for. The boards rank the players by what their modes keep: the arena order, the story's tasks (the
// latest by difficulty), the heroes, the raids (state.robs, won with result 1), the tower's floor and the guild's weekExp.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    static readonly Dictionary<string, Func<Req, object>> arenaRoutes = new Dictionary<string, Func<Req, object>>
    {
        // ArenaReturnData.playerPvp: the player's standing, with the three others ranked nearest as opponents.
        ["PlayerPvpController/getInfo"] = r =>
        {
            int rank = PvpRank(r.Account);
            JsonObject me = PlayerPvp(r.Account);
            JsonObject pvp = Pvp(r.Account);
            me["wtime"] = Math.Max(0, (long)pvp["coolUntil"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            me["histroyRank"] = pvp["histroyRank"].DeepClone();
            me["leftTimes"] = pvp["leftTimes"].DeepClone();
            me["opponents"] = new JsonArray(Players().Where(a => a != r.Account).OrderBy(a => Math.Abs(PvpRank(a) - rank)).Take(3)
                .OrderBy(PvpRank).Select(a => (JsonNode)PlayerPvp(a)).ToArray());
            return Ok(new JsonObject { ["playerPvp"] = me });
        },

        // ArenaReturnData: the cooldown cleared for the 50 gold that Arena.RefreshTime offers.
        ["PlayerPvpController/refreshTime"] = r =>
        {
            if (!Spend(r.Account, "gold", 50))
                return Err(1, "元宝不足");
            Pvp(r.Account)["coolUntil"] = 0L;
            return PlayerUpdate(r.Account, "gold");
        },

        // Fight.ReturnData: the challenge of oppoPlayerId with the heroes of playerHeroIds (the player's own defence team
        // when the request names none, as OpponentInfo's does), fought against the opponent's defence team.
        ["PlayerPvpController/startFight"] = r =>
        {
            JsonObject oppo = Players().FirstOrDefault(a => a["player"]["playerId"].ToString() == (string)r.Json["oppoPlayerId"]);
            JsonObject pvp = Pvp(r.Account);
            JsonArray heros = r.Json["playerHeroIds"] is JsonArray ids ? Heros(r.Account, string.Join("|", ids.Select(id => id.ToString())))
                : ArenaHeros(r.Account);
            if (oppo == null || oppo == r.Account)
                return Err(1, "没有这个对手");
            if ((int)pvp["leftTimes"] <= 0)
                return Err(1, "竞技次数不足！");
            if ((long)pvp["coolUntil"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return Err(1, "挑战冷却中");
            if (heros.Count == 0)
                return Err(1, "请选择上阵武将");
            JsonArray ranking = state["pvpRanking"].AsArray();
            int rank = PvpRank(r.Account), oppoRank = PvpRank(oppo);
            JsonObject fight = FightRecord(heros, ArenaHeros(oppo));
            if ((int)fight["result"] == 1 && oppoRank < rank)
            {
                ranking[oppoRank - 1] = r.Account["player"]["playerId"].DeepClone();
                ranking[rank - 1] = oppo["player"]["playerId"].DeepClone();
            }
            int newRank = PvpRank(r.Account);
            pvp["leftTimes"] = (int)pvp["leftTimes"] - 1;
            pvp["coolUntil"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (int)state["pvpWait"];
            pvp["histroyRank"] = Math.Min((int)pvp["histroyRank"], newRank);
            JsonObject record = new JsonObject
            {
                ["playerRecordId"] = NewId(), ["playerId"] = r.Account["player"]["playerId"].DeepClone(),
                ["oppoPlayerId"] = oppo["player"]["playerId"].DeepClone(), ["result"] = fight["result"].DeepClone(),
                ["rankChange"] = rank - newRank, ["fightTimestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(),
                ["fightRecords"] = fight["fightRecords"].DeepClone()
            };
            state["records"].AsArray().Add(record);
            return Ok(new JsonObject
            {
                ["fightEnd"] = new JsonObject
                {
                    ["result"] = fight["result"].DeepClone(), ["gold"] = 0, ["rank"] = newRank, ["historyRank"] = pvp["histroyRank"].DeepClone(),
                    ["recordId"] = record["playerRecordId"].DeepClone(), ["fightRecords"] = fight["fightRecords"].DeepClone()
                }
            });
        },

        // BuyPvpReturnData: today's buys of challenges and the gold price of one, as for silver and vitality.
        ["PlayerPermitController/pvpBuyBefore"] = r => PermitBefore(r, "pvp"),

        // BuyPvpReturnData: pvpBuyNum more challenges; playerPermit.pvpLeft is what the arena then shows.
        ["PlayerPermitController/pvpBuy"] = r =>
        {
            JsonNode permit = Own(r.Account, "permit"), pvp = Pvp(r.Account);
            if ((int)permit["pvpBuy"] >= (int)permit["pvpBuyMax"])
                return Err(1, "今日购买次数已用完");
            if (!Spend(r.Account, "gold", (int)state["permitGold"]["pvp"]))
                return Err(1, "元宝不足");
            permit["pvpBuy"] = (int)permit["pvpBuy"] + 1;
            pvp["leftTimes"] = (int)pvp["leftTimes"] + (int)state["pvpBuyNum"];
            JsonObject reply = PlayerUpdate(r.Account, "gold");
            reply["data"]["playerPermit"] = new JsonObject
            {
                ["pvpLeft"] = pvp["leftTimes"].DeepClone(), ["pvpBuy"] = permit["pvpBuy"].DeepClone(), ["pvpBuyMax"] = permit["pvpBuyMax"].DeepClone()
            };
            return reply;
        },

        // PvpRecordsReturnData.records: the arena fights this player fought or was challenged in, newest first, from its side.
        ["PlayerRecordController/getPvpRecords"] = r =>
        {
            int me = PlayerId(r.Account);
            JsonArray records = new JsonArray();
            foreach (JsonObject record in state["records"].AsArray().Select(Replayed).Reverse())
            {
                bool mine = (int)record["playerId"] == me;
                if (!mine && (int)record["oppoPlayerId"] != me)
                    continue;
                JsonObject oppo = PlayerOf((int)record[mine ? "oppoPlayerId" : "playerId"]);
                records.Add(new JsonObject
                {
                    ["playerRecordId"] = record["playerRecordId"].DeepClone(), ["oppoNickname"] = oppo["player"]["nickname"].DeepClone(),
                    ["oppoHead"] = oppo["player"]["head"].DeepClone(), ["oppoHeroCodes"] = ArenaFormation(oppo)["playerHeroCodes"].DeepClone(),
                    ["fightTimestamp"] = record["fightTimestamp"].DeepClone(), ["rankChange"] = (mine ? 1 : -1) * (int)record["rankChange"],
                    ["result"] = (mine ? 1 : -1) * (int)record["result"]
                });
            }
            return Ok(new JsonObject { ["records"] = records });
        },

        // Fight.ReturnDataX: a record's result and actions, for the arena's records and the ones shared to chat.
        ["PlayerRecordController/watchRecord"] = r =>
        {
            JsonObject record = state["records"].AsArray().Select(n => n.AsObject())
                .FirstOrDefault(n => n["playerRecordId"].ToString() == (string)r.Json["playerRecordId"]);
            if (record == null)
                return Err(1, "录像不存在");
            record = Replayed(record);
            return Ok(new JsonObject { ["result"] = record["result"].DeepClone(), ["fightRecord"] = record["fightRecords"].DeepClone() });
        },

        // ChatReturnData: a world chat line (type 1) that links the record, as the seed's shared record is linked.
        ["ChatController/shareFightRecord"] = r =>
        {
            JsonNode record = state["records"].AsArray().FirstOrDefault(n => n["playerRecordId"].ToString() == (string)r.Json["recordId"]);
            if (record == null)
                return Err(1, "录像不存在");
            int me = PlayerId(r.Account), oppo = (int)record[(int)record["playerId"] == me ? "oppoPlayerId" : "playerId"];
            state["chat"].AsArray().Add(new JsonObject
            {
                ["channel"] = "world", ["playerId"] = me, ["to"] = null, ["msg"] = "我与" + PlayerOf(oppo)["player"]["nickname"] + "的竞技场之战，快来看录像",
                ["time"] = DateTime.Now.ToString("HH:mm"), ["type"] = 1, ["playerRecordId"] = record["playerRecordId"].DeepClone()
            });
            return Ok(new JsonObject());
        },

        // RankListRData: type (RankListTypeEnum), the board's rows (PlayerRanking) and the player's own row.
        ["PlayerRankingController/getPvpRanking"] = r => Ranking(r, 1, a => -PvpRank(a), a => new JsonObject
        {
            ["heroCodes"] = ArenaFormation(a)["playerHeroCodes"].DeepClone(), ["sumPowerValue"] = ArenaFormation(a)["sumPowerValue"].DeepClone()
        }),
        ["PlayerRankingController/getChapRanking"] = r => Ranking(r, 2, a =>
        {
            string code = MainTask(a);
            return (int)a["player"]["diff"] * 1000000 + (code == null ? 0 : int.Parse(code) * 100 + (int)Tasks(a)[code]);
        }, a => new JsonObject { ["taskText"] = TaskTag(a) }),
        ["PlayerRankingController/getTaskRanking"] = r => Ranking(r, 3, a => FinishedTasks(a).Count(), a => new JsonObject
        {
            ["taskSum"] = FinishedTasks(a).Count(), ["main"] = TaskCount(a, "1"), ["sub"] = TaskCount(a, "2"), ["hide"] = TaskCount(a, "3")
        }),
        ["PlayerRankingController/getHeroRanking"] = r => Ranking(r, 4, a => a["heros"].AsArray().Sum(h => (int)h["powerValue"]), a => new JsonObject
        {
            ["heroSum"] = a["heros"].AsArray().Count, ["sumPowerValue"] = a["heros"].AsArray().Sum(h => (int)h["powerValue"])
        }),
        ["PlayerRankingController/getMiningRanking"] = r => Ranking(r, 5, a => RaidsWon(a), a => new JsonObject
        {
            ["robMineTimesSum"] = Raids(a).Count(), ["robMineVictorySum"] = RaidsWon(a)
        }),
        ["PlayerRankingController/getTowerRanking"] = r => Ranking(r, 7, a => (int)Tower(a)["level"], a => new JsonObject
        {
            ["towerLevel"] = Tower(a)["level"].DeepClone()
        }),

        // The guilds of the players, by the week's contributions (weekExp) of their members; the emblem from state.guilds.
        ["PlayerRankingController/getGuildRanking"] = r =>
        {
            JsonArray rows = new JsonArray();
            foreach (IGrouping<int, JsonObject> guild in Players().Where(a => ((int?)a["player"]["guildId"] ?? 0) > 0)
                .GroupBy(a => (int)a["player"]["guildId"]).OrderByDescending(g => g.Sum(a => (int?)a["weekExp"] ?? 0)))
                rows.Add(new JsonObject
                {
                    ["rank"] = rows.Count + 1, ["guildId"] = guild.Key, ["guildName"] = guild.First()["player"]["guildName"].DeepClone(),
                    ["guildSymbol"] = state["guilds"]?.AsArray().FirstOrDefault(g => (int)g["guildId"] == guild.Key)?["guildSymbol"]?.DeepClone(),
                    ["weekExp"] = guild.Sum(a => (int?)a["weekExp"] ?? 0)
                });
            return Ok(new JsonObject
            {
                ["type"] = 6, ["rankings"] = rows,
                ["playerRank"] = rows.FirstOrDefault(g => g["guildId"].ToString() == (string)r.Json["myGuildId"])?.DeepClone()
            });
        },
    };

    // The accounts that have a character.
    static IEnumerable<JsonObject> Players()
    {
        return state["accounts"].AsArray().Select(a => a.AsObject()).Where(a => a["player"] != null);
    }

    // The raids this player made (state.robs), and those it won.
    static IEnumerable<JsonObject> Raids(JsonObject account)
    {
        return Robs(rob => (int)rob["attPlayerId"] == PlayerId(account));
    }

    static int RaidsWon(JsonObject account)
    {
        return Raids(account).Count(rob => (int)rob["result"] == 1);
    }

    static int PvpRank(JsonObject account)
    {
        JsonArray ranking = state["pvpRanking"].AsArray();
        int index = ranking.Select(id => (int)id).ToList().IndexOf(PlayerId(account));
        if (index < 0)
        {
            ranking.Add(PlayerId(account));
            index = ranking.Count - 1;
        }
        return index + 1;
    }

    static JsonObject Pvp(JsonObject account)
    {
        JsonNode pvp = Own(account, "pvp");
        if ((int)pvp["histroyRank"] == 0)
            pvp["histroyRank"] = PvpRank(account);
        return pvp.AsObject();
    }

    static JsonObject ArenaFormation(JsonObject account)
    {
        JsonObject formation = account["formations"].AsArray().Select(f => f.AsObject()).FirstOrDefault(f => (int)f["scene"] == 2);
        if (formation == null)
        {
            JsonNode team = account["formations"].AsArray().FirstOrDefault(f => (int)f["isDefault"] == 1);
            formation = new JsonObject { ["playerFormationId"] = NewId(), ["playerId"] = PlayerId(account), ["scene"] = 2, ["isDefault"] = 0 };
            account["formations"].AsArray().Add(formation);
            SetFormationHeros(account, formation, new JsonArray(((string)team?["playerHeroIds"] ?? "").Split('|', StringSplitOptions.RemoveEmptyEntries)
                .Select(id => (JsonNode)id).ToArray()));
        }
        return formation;
    }

    static JsonArray ArenaHeros(JsonObject account)
    {
        return Heros(account, (string)ArenaFormation(account)["playerHeroIds"]);
    }

    static JsonArray Heros(JsonObject account, string ids)
    {
        return new JsonArray(ids.Split('|', StringSplitOptions.RemoveEmptyEntries).Select(id => FindBy(account, "heros", "playerHeroId", id))
            .Where(h => h != null).Select(h => h.DeepClone()).ToArray());
    }

    // PlayerPvp of an account: who it is, its rank and its defence team.
    static JsonObject PlayerPvp(JsonObject account)
    {
        JsonNode player = account["player"];
        return new JsonObject
        {
            ["playerId"] = player["playerId"].DeepClone(), ["nickName"] = player["nickname"].DeepClone(), ["level"] = player["level"].DeepClone(),
            ["guildName"] = player["guildName"]?.DeepClone(), ["head"] = player["head"].DeepClone(), ["currentRank"] = PvpRank(account),
            ["playerFormation"] = ArenaFormation(account).DeepClone()
        };
    }

    // A record with its fight: a seeded one is fought from its hero ids when first asked for.
    static JsonObject Replayed(JsonNode node)
    {
        JsonObject record = node.AsObject();
        if (record["fightRecords"] == null)
        {
            JsonObject fight = FightRecord(Heros(PlayerOf((int)record["playerId"]), (string)record["playerHeroIds"]),
                Heros(PlayerOf((int)record["oppoPlayerId"]), (string)record["oppoHeroIds"]));
            record["result"] = fight["result"].DeepClone();
            record["fightRecords"] = fight["fightRecords"].DeepClone();
        }
        return record;
    }

    // A board of the players, best first by score: each row is who the player is, its rank and the board's figures.
    static JsonObject Ranking(Req r, int type, Func<JsonObject, int> score, Func<JsonObject, JsonObject> figures)
    {
        JsonArray rows = new JsonArray();
        JsonObject mine = null;
        foreach (JsonObject a in Players().OrderByDescending(score).ThenByDescending(a => (int)a["player"]["level"]))
        {
            JsonNode player = a["player"];
            JsonObject row = figures(a);
            row["rank"] = rows.Count + 1;
            foreach (string key in new[] { "playerId", "nickname", "head", "guildName", "level" })
                row[key] = player[key]?.DeepClone();
            rows.Add(row);
            if (a == r.Account)
                mine = row.DeepClone().AsObject();
        }
        return Ok(new JsonObject { ["type"] = type, ["rankings"] = rows, ["playerRank"] = mine });
    }

    // The tasks past their last step, by task.txt (group -> code -> count).
    static IEnumerable<string> FinishedTasks(JsonObject account)
    {
        JsonObject tasks = Tasks(account);
        return TextData("task").SelectMany(g => g.Value.AsObject()).Where(t => tasks[t.Key] != null && (int)tasks[t.Key] > (int)t.Value["count"])
            .Select(t => t.Key);
    }

    static int TaskCount(JsonObject account, string group)
    {
        return FinishedTasks(account).Count(code => TextData("task")[group]?[code] != null);
    }

    // The latest main-story task the player has reached (task.txt's first group), and its name.
    static string MainTask(JsonObject account)
    {
        return Tasks(account).Select(t => t.Key).Where(code => TextData("task")["1"][code] != null).Max();
    }

    static string TaskTag(JsonObject account)
    {
        string code = MainTask(account);
        return code == null ? null : (string)TextData("task")["1"][code]["tagDesc"];
    }
}
