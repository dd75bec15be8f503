// Stand-in for the game's server: the mines (state.mines, each owned by a playerId, and state.robs, the raids on them).
// A mine's status is the client's MineralWidget one: 0 locked (mineLimit), 2 idle, 3 mining (until endAt), 4 finished.
// Its revenue is what it yields when finished, as MineralTypeWidget shows it; while mining, the part of it mined so far.
// Raids and their replays are decided by FightRecord from the two teams. The boss (state.boss) stands open while its
// troops last: each player fights it with a team of its own (state.bossPlayers), its damage ranked. The point race
// (state.pointRace) ranks the players who sign up (state.pointRacers) by section; a fight meets another racer of the
// section and is kept for its replay (state.pointRaceRecords).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // Task points a raid takes once the day's free raids are used, as OntherMineralInfoWidget.onClick_Fight checks.
    const int robTaskPoint = 1;

    // The point race's draw of a team's three others.
    static readonly Random raceRandom = new Random(1);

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

        // A raid (type 1: a searched mine, a free raid of the day or a task point; 2: revenge, a task point) with the
        // request's heroes on the mine's miners. A win takes a fifth of the mine's revenue.
        ["PlayerMiningController/robMineFight"] = r =>
        {
            JsonObject mine = Mine(r.Json["mineId"]), view = mine == null ? null : MineView(mine, r.Account);
            JsonArray heros = Heros(r.Account, string.Join("|", (r.Json["playerHeroIds"]?.AsArray() ?? new JsonArray()).Select(id => id.ToString())));
            if (view == null || (int)mine["playerId"] == PlayerId(r.Account) || ((int)view["status"] != 3 && (int)view["status"] != 4))
                return Err(1, "没有矿可抢");
            if (heros.Count == 0)
                return Err(1, "请选择武将");
            if ((string)r.Json["type"] != "2" && RobMineLeft(r.Account) > 0)
                r.Account["robMineLeft"] = RobMineLeft(r.Account) - 1;
            else if (!Spend(r.Account, "taskPoint", robTaskPoint))
                return Err(1, "令牌不足");
            JsonObject owner = PlayerOf((int)mine["playerId"]), fight = FightRecord(heros, Heros(owner, (string)mine["heroIds"]));
            string kind = ((string)mine["mineCode"]).Split('_')[1];
            int taken = (int)fight["result"] == 1 ? (int)view["revenue"] / 5 : 0;
            mine["revenue"] = (int)mine["revenue"] - taken;
            mine["robbedTimes"] = (int)mine["robbedTimes"] + 1;
            mine["robbedNum"] = (int)mine["robbedNum"] + taken;
            int id = NewId();
            state["robs"].AsArray().Add(new JsonObject
            {
                ["id"] = id, ["attPlayerId"] = PlayerId(r.Account), ["defPlayerId"] = mine["playerId"].DeepClone(), ["mineCode"] = mine["mineCode"].DeepClone(),
                ["attHeroIds"] = string.Join("|", heros.Select(h => h["playerHeroId"].ToString())), ["defHeroIds"] = mine["heroIds"].DeepClone(),
                ["robbedNum"] = taken, ["robDate"] = DateTime.Now.ToString("MM-dd HH:mm"), ["result"] = fight["result"].DeepClone()
            });
            JsonObject reply = Give(r.Account, taken == 0 ? new JsonArray() : new JsonArray(new JsonObject { ["type"] = kind, ["num"] = taken }));
            reply["data"]["player"]["taskPoint"] = r.Account["player"]["taskPoint"].DeepClone();
            reply["data"]["fightRecords"] = fight["fightRecords"].DeepClone();
            reply["data"]["fightEnd"] = new JsonObject { ["result"] = fight["result"].DeepClone(), ["recordId"] = id };
            return reply;
        },

        // FightRecordX: a raid's replay.
        ["PlayerMiningController/getMineVideo"] = r =>
        {
            JsonObject rob = Robs(o => o["id"].ToString() == (string)r.Json["id"]).FirstOrDefault();
            return rob == null ? Err(1, "没有这场战斗") : Replay(rob["attPlayerId"], rob["attHeroIds"], rob["defPlayerId"], rob["defHeroIds"]);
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

        // BossInfoData: the boss (its troops before the damage not yet shown to this player, troopsNum), the times, the
        // damage ranking, this player's row and the seconds until it may fight again (wtime).
        ["PlayerFightBossController/getInfo"] = r =>
        {
            JsonObject boss = state["boss"].AsObject(), self = BossPlayer(r.Account, false);
            JsonArray hurts = state["bossHurts"].AsArray();
            int seen = (int?)r.Account["bossHurtsSeen"] ?? 0;
            r.Account["bossHurtsSeen"] = hurts.Count;
            JsonArray ranking = BossRanking();
            return Ok(new JsonObject
            {
                ["wtime"] = BossOpen() && self != null ? Math.Max(0, (long)self["nextAt"] - DateTimeOffset.UtcNow.ToUnixTimeSeconds()) : 0,
                ["stime"] = boss["stime"].DeepClone(), ["etime"] = boss["etime"].DeepClone(),
                ["troopsNum"] = new JsonArray(hurts.Skip(seen).Select(h => h.DeepClone()).ToArray()),
                ["ranking"] = ranking, ["self"] = self == null ? null : BossRank(self), ["boss"] = boss.DeepClone(),
                ["maxDamage"] = ranking.FirstOrDefault()?.DeepClone()
            });
        },

        // FormationsData: the boss team, or none yet.
        ["PlayerFightBossController/loadHero"] = r => BossTeam(r.Account),

        ["PlayerFightBossController/add"] = r =>
        {
            JsonArray ids = r.Json["playerHeroIds"]?.AsArray();
            if (ids == null || ids.Count == 0 || ids.Any(id => FindBy(r.Account, "heros", "playerHeroId", id) == null))
                return Err(1, "请选择武将");
            BossPlayer(r.Account, true)["heroIds"] = string.Join("|", ids.Select(id => id.ToString()));
            return BossTeam(r.Account);
        },

        // The boss team fights the boss: the record (FightAction list), and its damage, times the player's ability in
        // percent, taken from the boss. The player then waits state.boss.wait seconds, or revives.
        ["PlayerFightBossController/fightBoss"] = r =>
        {
            JsonObject boss = state["boss"].AsObject(), self = BossPlayer(r.Account, true);
            JsonArray heros = Heros(r.Account, (string)self["heroIds"]);
            if (!BossOpen())
                return Err(1, "请等待活动开放后方可使用");
            if ((long)self["nextAt"] > DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return Err(1, "请等待复活");
            if (heros.Count == 0)
                return Err(1, "请先布阵");
            JsonArray actions = FightRecord(heros, new JsonArray(boss.DeepClone()))["fightRecords"].DeepClone().AsArray();
            int hurt = actions.Where(a => (int)a["type"] == 2 && (int)a["actor"] <= 5).Sum(a => -int.Parse((string)a["value"][0]));
            int damage = Math.Min((int)boss["troopsNumber"], hurt * (int)self["ability"] / 100);
            boss["troopsNumber"] = (int)boss["troopsNumber"] - damage;
            if ((int)boss["troopsNumber"] == 0)
                boss["lastFight"] = PlayerId(r.Account);
            self["damage"] = (int)self["damage"] + damage;
            self["nextAt"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (int)boss["wait"];
            state["bossHurts"].AsArray().Add(damage);
            return Ok(actions);
        },

        // LastFightData: who dealt the last blow, the best, the ranking, and this player's row with its rewards, credited
        // once the boss has ended.
        ["PlayerFightBossController/fightBossResult"] = r =>
        {
            JsonArray ranking = BossRanking();
            JsonObject self = BossPlayer(r.Account, false), last = state["bossPlayers"].AsArray()
                .FirstOrDefault(p => (int)p["playerId"] == ((int?)state["boss"]["lastFight"] ?? 0))?.AsObject();
            JsonObject selfRank = self == null ? null : BossRank(self);
            if (selfRank != null)
                selfRank["rewards"] = new JsonArray(new JsonObject { ["type"] = "silver", ["num"] = (int)self["damage"] / 10 },
                    new JsonObject { ["type"] = "honor", ["num"] = 100 / (int)selfRank["rank"] });
            if (selfRank != null && !BossOpen() && self["rewarded"] == null)
            {
                self["rewarded"] = true;
                Give(r.Account, selfRank["rewards"].AsArray());
            }
            return Ok(new JsonObject
            {
                ["lastFight"] = last == null ? null : BossRank(last), ["maxDamage"] = ranking.FirstOrDefault()?.DeepClone(),
                ["ranking"] = ranking, ["self"] = selfRank
            });
        },

        // 20 gold (VIP1 or higher) end the wait at once.
        ["PlayerFightBossController/revive"] = r =>
        {
            JsonObject self = BossPlayer(r.Account, true);
            if (((int?)r.Account["player"]["vipLevel"] ?? 0) < 1)
                return Err(1, "VIP1以上用户方可立刻复活");
            if (!Spend(r.Account, "gold", 20))
                return Err(1, "元宝不足");
            self["nextAt"] = 0L;
            return BossPlayerUpdate(r.Account, self);
        },

        // 20 gold add 10 to the player's ability (in percent), up to 200.
        ["PlayerFightBossController/playerAbility"] = r =>
        {
            JsonObject self = BossPlayer(r.Account, true);
            if ((int)self["ability"] >= 200)
                return Err(1, "能力已加满");
            if (!Spend(r.Account, "gold", 20))
                return Err(1, "元宝不足");
            self["ability"] = (int)self["ability"] + 10;
            return BossPlayerUpdate(r.Account, self);
        },

        // PointRaceRData: the race's hours, this player's section, and whether it has signed up (status 1; 2 if not;
        // 0 while the season is being settled).
        ["PlayerPointRaceController/prepareInfo"] = r => Ok(new JsonObject
        {
            ["stime"] = state["pointRace"]["stime"].DeepClone(), ["etime"] = state["pointRace"]["etime"].DeepClone(),
            ["status"] = (bool)state["pointRace"]["settling"] ? 0 : Racer(r.Account, false) == null ? 2 : 1, ["section"] = Section(r.Account)
        }),

        // Signs this player up (if it has not) and gives its main page: figures, fights left today and its team.
        ["PlayerPointRaceController/main"] = r => Ok(RaceMain(r.Account, Racer(r.Account, true))),

        // The race team: eight heroes.
        ["PlayerPointRaceController/formation"] = r =>
        {
            JsonArray ids = r.Json["playerHeroIds"]?.AsArray();
            if (ids == null || ids.Count < 8 || ids.Any(id => FindBy(r.Account, "heros", "playerHeroId", id) == null))
                return Err(1, "争霸队伍不足8人");
            JsonObject racer = Racer(r.Account, true);
            racer["heroIds"] = string.Join("|", ids.Select(id => id.ToString()));
            return Ok(RaceMain(r.Account, racer));
        },

        // PointRaceRData.rankings: the racers of a section (this player's if none is named), by points.
        ["PlayerPointRaceController/ranking"] = r =>
        {
            int section = int.Parse((string)r.Json["section"] ?? Section(r.Account).ToString());
            return RaceRanking(r.Account, section, state["pointRacers"].AsArray().Where(p => (int)p["section"] == section)
                .OrderByDescending(p => (int)p["point"]).Select((p, i) => new JsonObject
                {
                    ["playerId"] = p["playerId"].DeepClone(), ["rank"] = i + 1, ["point"] = p["point"].DeepClone(), ["fightTimes"] = p["fightTimes"].DeepClone()
                }));
        },

        // The last season's rankings of a section (state.pointRace.history).
        ["PlayerPointRaceController/historyRanking"] = r =>
        {
            string section = (string)r.Json["section"] ?? Section(r.Account).ToString();
            return RaceRanking(r.Account, int.Parse(section), (state["pointRace"]["history"][section]?.AsArray() ?? new JsonArray()).Select(p => p.DeepClone().AsObject()));
        },

        // A fight with another racer of the section: a free fight of the day, else a task point.
        ["PlayerPointRaceController/fight"] = r =>
        {
            JsonObject racer = Racer(r.Account, true), oppo = state["pointRacers"].AsArray().Select(p => p.AsObject())
                .FirstOrDefault(p => p != racer && (int)p["section"] == (int)racer["section"] && (string)p["heroIds"] != "");
            if (oppo == null)
                return Ok(new JsonObject { ["status"] = 0 });
            if ((int)racer["leftTimes"] > 0)
                racer["leftTimes"] = (int)racer["leftTimes"] - 1;
            else if (!Spend(r.Account, "taskPoint", 1))
                return Err(1, "令牌不足，请获取更多令牌后方可战斗");
            JsonObject oppoAccount = PlayerOf((int)oppo["playerId"]);
            // Five of each team fight, as the race's rules (Rule.POINTRACE) give it: the first two, and three drawn from the rest.
            Func<JsonNode, string> five = ids =>
            {
                string[] all = ((string)ids).Split('|');
                return string.Join("|", all.Take(2).Concat(all.Skip(2).OrderBy(id => raceRandom.Next()).Take(3)));
            };
            string mine = five(racer["heroIds"]), theirs = five(oppo["heroIds"]);
            JsonArray left = Heros(r.Account, mine), right = Heros(oppoAccount, theirs);
            JsonObject fight = FightRecord(left, right);
            // As the race's rules (Rule.POINTRACE) give it: 5 for a win and 1 for each hero standing; the winner loses none.
            int point = (int)fight["result"] == 1 ? 5 + left.Count : 0;
            racer["point"] = (int)racer["point"] + point;
            racer["fightTimes"] = (int)racer["fightTimes"] + 1;
            state["pointRaceRecords"].AsArray().Add(new JsonObject
            {
                ["playerRecordId"] = NewId(), ["playerId"] = PlayerId(r.Account), ["oppoPlayerId"] = oppo["playerId"].DeepClone(),
                ["playerHeroIds"] = mine, ["oppoHeroIds"] = theirs, ["result"] = fight["result"].DeepClone(),
                ["point"] = point, ["fightTimestamp"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            });
            Func<JsonArray, string> codes = heros => string.Join("|", heros.Select(h => (string)h["heroCode"]));
            return Ok(new JsonObject
            {
                ["fightEnd"] = fight, ["leftName"] = r.Account["player"]["nickname"].DeepClone(), ["rightName"] = oppoAccount["player"]["nickname"].DeepClone(),
                ["leftHeros"] = codes(left), ["rightHeros"] = codes(right), ["leftPower"] = left.Sum(h => (int)h["powerValue"]).ToString(),
                ["rightPower"] = right.Sum(h => (int)h["powerValue"]).ToString(), ["status"] = 1,
                ["player"] = new JsonObject { ["taskPoint"] = r.Account["player"]["taskPoint"].DeepClone() }
            });
        },

        // Fight.ReturnDataX: a race fight's replay.
        ["PlayerPointRaceController/watchRecord"] = r =>
        {
            JsonObject record = state["pointRaceRecords"].AsArray().Select(f => f.AsObject()).FirstOrDefault(f => f["playerRecordId"].ToString() == (string)r.Json["playerRecordId"]);
            return record == null ? Err(1, "没有这场战斗")
                : Replay(record["playerId"], record["playerHeroIds"], record["oppoPlayerId"], record["oppoHeroIds"]);
        },

        // PvpRecordsReturnData.records: this player's race fights, newest first, from its side.
        ["PlayerPointRaceController/getRecords"] = r => Ok(new JsonObject
        {
            ["records"] = new JsonArray(state["pointRaceRecords"].AsArray().Where(f => (int)f["playerId"] == PlayerId(r.Account) || (int)f["oppoPlayerId"] == PlayerId(r.Account))
                .Reverse().Select(f =>
                {
                    bool mine = (int)f["playerId"] == PlayerId(r.Account);
                    JsonObject oppo = PlayerOf((int)f[mine ? "oppoPlayerId" : "playerId"]);
                    return (JsonNode)new JsonObject
                    {
                        ["playerRecordId"] = f["playerRecordId"].DeepClone(), ["oppoNickname"] = oppo["player"]["nickname"].DeepClone(),
                        ["oppoHead"] = oppo["player"]["head"].DeepClone(), ["fightTimestamp"] = f["fightTimestamp"].DeepClone(),
                        ["oppoHeroCodes"] = string.Join("|", Heros(oppo, (string)f[mine ? "oppoHeroIds" : "playerHeroIds"]).Select(h => (string)h["heroCode"])),
                        ["result"] = mine ? (int)f["result"] : -(int)f["result"], ["point"] = mine ? f["point"].DeepClone() : 0
                    };
                }).ToArray())
        }),
    };

    static bool BossOpen()
    {
        JsonNode boss = state["boss"];
        return (int)boss["stime"] == 0 && (int)boss["etime"] > 0 && (int)boss["troopsNumber"] > 0;
    }

    // This player's boss entry (state.bossPlayers: damage, ability, heroIds, nextAt), made if asked.
    static JsonObject BossPlayer(JsonObject account, bool make)
    {
        JsonArray players = state["bossPlayers"].AsArray();
        JsonObject self = players.Select(p => p.AsObject()).FirstOrDefault(p => (int)p["playerId"] == PlayerId(account));
        if (self == null && make)
            players.Add(self = new JsonObject { ["playerId"] = PlayerId(account), ["damage"] = 0, ["ability"] = 100, ["heroIds"] = "", ["nextAt"] = 0L });
        return self;
    }

    // RankData of a boss entry.
    static JsonObject BossRank(JsonObject entry)
    {
        JsonNode player = PlayerOf((int)entry["playerId"])["player"];
        return new JsonObject
        {
            ["playerId"] = entry["playerId"].DeepClone(), ["damage"] = entry["damage"].DeepClone(), ["ability"] = entry["ability"].DeepClone(),
            ["rank"] = state["bossPlayers"].AsArray().Count(p => (int)p["damage"] > (int)entry["damage"]) + 1,
            ["nickname"] = player["nickname"].DeepClone(), ["gold"] = player["gold"].DeepClone()
        };
    }

    static JsonArray BossRanking()
    {
        return new JsonArray(state["bossPlayers"].AsArray().Where(p => (int)p["damage"] > 0).OrderByDescending(p => (int)p["damage"])
            .Select(p => (JsonNode)BossRank(p.AsObject())).ToArray());
    }

    static JsonObject BossTeam(JsonObject account)
    {
        string ids = (string)BossPlayer(account, false)?["heroIds"] ?? "";
        JsonArray heros = Heros(account, ids);
        return Ok(new JsonObject
        {
            ["formations"] = new JsonArray(heros.Count == 0 ? null : new JsonObject
            {
                ["playerHeroIds"] = ids, ["playerHeroCodes"] = string.Join("|", heros.Select(h => (string)h["heroCode"])),
                ["sumPowerValue"] = heros.Sum(h => (int)h["powerValue"])
            })
        });
    }

    // PlayerData: the player's gold, its wait and its ability.
    static JsonObject BossPlayerUpdate(JsonObject account, JsonObject self)
    {
        JsonObject reply = PlayerUpdate(account, "gold");
        reply["data"]["wtime"] = 0;
        reply["data"]["ability"] = self["ability"].DeepClone();
        return reply;
    }

    // A player's race section, by its level: 30 (bronze) to 70 (diamond).
    static int Section(JsonObject account)
    {
        return Math.Clamp((int)account["player"]["level"] / 10 * 10, 30, 70);
    }

    // This player's race entry (state.pointRacers: section, heroIds, point, fightTimes, leftTimes), made if asked.
    static JsonObject Racer(JsonObject account, bool make)
    {
        JsonArray racers = state["pointRacers"].AsArray();
        JsonObject racer = racers.Select(p => p.AsObject()).FirstOrDefault(p => (int)p["playerId"] == PlayerId(account));
        if (racer == null && make)
            racers.Add(racer = new JsonObject
            {
                ["playerId"] = PlayerId(account), ["section"] = Section(account), ["heroIds"] = "", ["point"] = 0, ["fightTimes"] = 0,
                ["leftTimes"] = state["pointRace"]["free"].DeepClone()
            });
        return racer;
    }

    static JsonObject RaceMain(JsonObject account, JsonObject racer)
    {
        JsonArray heros = Heros(account, (string)racer["heroIds"]);
        return new JsonObject
        {
            ["pointRace"] = new JsonObject
            {
                ["section"] = racer["section"].DeepClone(), ["fightTimes"] = racer["fightTimes"].DeepClone(), ["point"] = racer["point"].DeepClone(),
                ["rank"] = state["pointRacers"].AsArray().Count(p => (int)p["section"] == (int)racer["section"] && (int)p["point"] > (int)racer["point"]) + 1,
                ["sumPowerValue"] = heros.Sum(h => (int)h["powerValue"])
            },
            ["leftTimes"] = racer["leftTimes"].DeepClone(), ["formation"] = heros
        };
    }

    // PointRaceRData of a section's rows (playerId, rank, point, fightTimes), named, with this player's row.
    static JsonObject RaceRanking(JsonObject account, int section, IEnumerable<JsonObject> rows)
    {
        JsonArray rankings = new JsonArray();
        foreach (JsonObject row in rows)
        {
            JsonNode player = PlayerOf((int)row["playerId"])["player"];
            row["nickname"] = player["nickname"].DeepClone();
            row["head"] = player["head"].DeepClone();
            rankings.Add(row);
        }
        return Ok(new JsonObject
        {
            ["type"] = section, ["rankings"] = rankings,
            ["playerRank"] = rankings.FirstOrDefault(row => (int)row["playerId"] == PlayerId(account))?.DeepClone()
        });
    }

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
        return Players().FirstOrDefault(a => PlayerId(a) == playerId);
    }

    // Fight.FightRecordX: the replay of a kept fight between these players' heroes.
    static JsonObject Replay(JsonNode attPlayerId, JsonNode attHeroIds, JsonNode defPlayerId, JsonNode defHeroIds)
    {
        JsonObject fight = FightRecord(Heros(PlayerOf((int)attPlayerId), (string)attHeroIds), Heros(PlayerOf((int)defPlayerId), (string)defHeroIds));
        return Ok(new JsonObject { ["result"] = fight["result"].DeepClone(), ["fightRecord"] = fight["fightRecords"].DeepClone() });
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
        JsonArray heros = Heros(owner, (string)mine["heroIds"]);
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
