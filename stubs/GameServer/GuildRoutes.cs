// Stand-in for the game's server: the guild routes (GuildController, GuildManagementController, GuildInstanceController),
// answering from the seeded state. Guilds stand in state.guilds: GuildData's fields (memberNum is counted) with the
// guild's skill levels (skills: type -> level, which every member's guildSkillsList copies), its applicants (playerIds)
// and its opened instances (instanceId -> {currentLevel, troopsNums}). The members are the players whose guildId is the
// guild's; guildId 0 is no guild; guildRole 0 member, 1 elder, 2 president. Each account keeps worshipLeft (1, counted
// from the server's start), worshipReceive, tributeExp and weekExp (contribution), benefitTaken, guildInstanceLeft
// (3) and its instance damage by diff (guildDamage: the sum in its guild, historyDamage: its best fight). The tables:
// guildSkills, guildBenefits, worshipRewards, guildInstances (each level names an encounter of state.encounters).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    static readonly Dictionary<string, Func<Req, object>> guildRoutes = new Dictionary<string, Func<Req, object>>
    {
        // GuildRData.player: the guild fields, by which the client opens the guild list (guildId 0) or its guild.
        ["GuildController/gotoGuild"] = r => PlayerUpdate(r.Account, "guildId", "guildName", "guildRole"),

        ["GuildController/guildList"] = r => Ok(new JsonObject { ["guildList"] = new JsonArray(Guilds().Select(g => (JsonNode)GuildView(g)).ToArray()) }),

        // myGuild: the guild whose id or name is the text typed; none when no guild has it.
        ["GuildController/searchGuild"] = r =>
        {
            string text = (string)r.Json["guildId"];
            JsonObject guild = Guilds().FirstOrDefault(g => g["guildId"].ToString() == text || (string)g["guildName"] == text);
            return Ok(new JsonObject { ["myGuild"] = guild == null ? null : GuildView(guild) });
        },

        // The guild, its members (officers first) and this player's worship counts.
        ["GuildController/myGuild"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            if (guild == null)
                return Err(1, "你还没有加入公会");
            return Ok(new JsonObject
            {
                ["myGuild"] = GuildView(guild),
                ["playerList"] = new JsonArray(Members(guild).OrderByDescending(a => (int?)a["player"]["guildRole"] ?? 0).Select(a => a["player"].DeepClone()).ToArray()),
                ["playerPermit"] = new JsonObject { ["worshipLeft"] = (int?)r.Account["worshipLeft"] ?? 1, ["worshipReceive"] = (int?)r.Account["worshipReceive"] ?? 0 }
            });
        },

        // An application: the player stays out of the guild (guildId 0) until an elder or the president approves it.
        ["GuildController/joinGuild"] = r =>
        {
            JsonArray applicants = FindGuild(r.Json["guildId"])["applicants"].AsArray();
            if (!applicants.Any(id => (int)id == PlayerId(r.Account)))
                applicants.Add(PlayerId(r.Account));
            return PlayerUpdate(r.Account, "guildId");
        },

        // 100 gold, as the client asks; the founder is the president.
        ["GuildController/createGuild"] = r =>
        {
            string name = (string)r.Json["guildName"];
            if (Guilds().Any(g => (string)g["guildName"] == name))
                return Err(1, "公会名称已存在");
            if (!Spend(r.Account, "gold", 100))
                return Err(1, "元宝不足");
            JsonObject guild = new JsonObject
            {
                ["guildId"] = NewId(), ["guildName"] = name, ["guildSymbol"] = (string)r.Json["guildSymbol"], ["memberMax"] = 30,
                ["isLimit"] = 0, ["limitLevel"] = 1, ["guildNotice"] = "", ["currentExp"] = 0,
                ["skills"] = new JsonObject(), ["applicants"] = new JsonArray(), ["instances"] = new JsonObject()
            };
            state["guilds"].AsArray().Add(guild);
            JoinTo(r.Account, guild, 2);
            JsonObject reply = PlayerUpdate(r.Account, "gold", "guildId", "guildName", "guildRole");
            reply["data"]["myGuild"] = GuildView(guild);
            return reply;
        },

        // A recruiting line (type 3) in world chat, kept as SocialRoutes keeps chat.
        ["GuildController/inviteJoinGuild"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            state["chat"].AsArray().Add(new JsonObject
            {
                ["channel"] = "world", ["playerId"] = PlayerId(r.Account), ["to"] = null, ["msg"] = (string)guild["guildName"] + "招募成员，欢迎加入",
                ["time"] = DateTime.Now.ToString("HH:mm"), ["type"] = 3, ["guildId"] = guild["guildId"].DeepClone()
            });
            return Ok(new JsonObject());
        },

        // worshipType 1 is free, 2 costs 50 gold; the worshipper gets the seed's reward, the member one worship to collect.
        ["GuildController/worship"] = r =>
        {
            int left = (int?)r.Account["worshipLeft"] ?? 1;
            if (left <= 0)
                return Err(1, "你今日已进行膜拜");
            string type = (string)r.Json["worshipType"];
            if (type == "2" && !Spend(r.Account, "gold", 50))
                return Err(1, "元宝不足");
            JsonObject member = PlayerOf(int.Parse((string)r.Json["oopPlayerId"]));
            member["worshipReceive"] = ((int?)member["worshipReceive"] ?? 0) + 1;
            r.Account["worshipLeft"] = left - 1;
            JsonObject reply = Give(r.Account, state["worshipRewards"][type].AsArray());
            reply["data"]["player"]["gold"] = r.Account["player"]["gold"].DeepClone();
            return reply;
        },

        // The seed's reward once for each worship received since the last collection.
        ["GuildController/worshipReward"] = r =>
        {
            JsonNode each = state["worshipRewards"]["received"];
            int n = (int?)r.Account["worshipReceive"] ?? 0;
            r.Account["worshipReceive"] = 0;
            return Give(r.Account, new JsonArray(new JsonObject { ["type"] = each["type"].DeepClone(), ["num"] = (int)each["num"] * n }));
        },

        // GuildRData.benefit: each welfare of the seed, claimable once the guild's exp reaches its gainValue.
        ["GuildController/readyGuildBenefit"] = r =>
        {
            int exp = (int)MyGuildOf(r.Account)["currentExp"];
            JsonArray taken = Own(r.Account, "benefitTaken").AsArray();
            JsonArray benefits = new JsonArray();
            foreach (JsonNode b in state["guildBenefits"].AsArray())
            {
                JsonNode benefit = b.DeepClone();
                benefit["redeem"] = taken.Any(t => (string)t == (string)b["rewardCode"]) ? 2 : exp < (int)b["gainValue"] ? 1 : 0;
                benefits.Add(benefit);
            }
            return Ok(new JsonObject { ["guildExp"] = exp, ["benefit"] = benefits });
        },

        ["GuildController/guildBenefit"] = r =>
        {
            JsonNode benefit = state["guildBenefits"].AsArray().First(b => (string)b["rewardCode"] == (string)r.Json["benefit"]);
            Own(r.Account, "benefitTaken").AsArray().Add((string)r.Json["benefit"]);
            return Give(r.Account, benefit["reward"].AsArray());
        },

        // GuildRData.guildSkill: the seed's skills (type -> GuildSkillData) at the guild's levels, and the guild's exp.
        ["GuildController/loadGuildSkill"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            JsonObject skills = new JsonObject();
            foreach (JsonNode s in state["guildSkills"].AsArray())
            {
                JsonNode skill = s.DeepClone();
                skill["level"] = (int?)guild["skills"][(string)s["type"]] ?? 0;
                skills[(string)s["type"]] = skill;
            }
            return Ok(new JsonObject { ["guildSkill"] = skills, ["myGuild"] = GuildView(guild) });
        },

        // One level for (level + 1) * 10000 of the guild's exp, as the client shows it.
        ["GuildController/goupGuildSkill"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            string type = (string)r.Json["skillType"];
            int level = (int?)guild["skills"][type] ?? 0;
            guild["currentExp"] = (int)guild["currentExp"] - (level + 1) * 10000;
            guild["skills"][type] = level + 1;
            foreach (JsonObject member in Members(guild))
                member["guildSkillsList"] = guild["skills"].DeepClone();
            return Ok(new JsonObject());
        },

        ["GuildController/quitGuild"] = r => LeaveGuild(r.Account),

        // GuildARData: the member (taskText among its fields), its place in the contribution ranking and its contribution.
        ["GuildManagementController/playerInfo"] = r =>
        {
            JsonObject member = PlayerOf(int.Parse((string)r.Json["oopPlayerId"]));
            return Ok(new JsonObject
            {
                ["player"] = member["player"].DeepClone(), ["playerRank"] = (Ranking(MyGuildOf(r.Account)).IndexOf(member) + 1).ToString(),
                ["tributeExp"] = (int?)member["tributeExp"] ?? 0
            });
        },

        ["GuildManagementController/appointPresident"] = r => SetRole(r, 1),
        ["GuildManagementController/cancelAppointPresident"] = r => SetRole(r, 0),

        // The member becomes the president, the president a member.
        ["GuildManagementController/transferPresident"] = r =>
        {
            SetRole(r, 2);
            r.Account["player"]["guildRole"] = 0;
            return PlayerUpdate(r.Account, "guildRole");
        },

        // The member is sent out of the guild.
        ["GuildManagementController/adviseGuild"] = r =>
        {
            LeaveGuild(PlayerOf(int.Parse((string)r.Json["oopPlayerId"])));
            return Ok(new JsonObject());
        },

        ["GuildManagementController/modifyGuild"] = r =>
        {
            MyGuildOf(r.Account)["limitLevel"] = int.Parse((string)r.Json["limitLevel"]);
            return EditGuild(r, "isLimit", int.Parse((string)r.Json["isLimit"]));
        },

        ["GuildManagementController/approvalList"] = r => Ok(new JsonObject
        {
            ["guildApplyList"] = new JsonArray(MyGuildOf(r.Account)["applicants"].AsArray().Select(id => PlayerOf((int)id)["player"].DeepClone()).ToArray())
        }),

        // agree 1000 takes the applicant in as a member, 2000 turns it down; either ends the application.
        ["GuildManagementController/approval"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            JsonArray applicants = guild["applicants"].AsArray();
            applicants.Remove(applicants.First(id => id.ToString() == (string)r.Json["oopPlayerId"]));
            if ((string)r.Json["agree"] == "1000")
                JoinTo(PlayerOf(int.Parse((string)r.Json["oopPlayerId"])), guild, 0);
            return Ok(new JsonObject());
        },

        ["GuildManagementController/editNotice"] = r => EditGuild(r, "guildNotice", (string)r.Json["notice"]),
        ["GuildManagementController/editHead"] = r => EditGuild(r, "guildSymbol", (string)r.Json["guildSymbol"]),

        // rankings: the members by contribution, as PlayerRanking (guildExp in all, weekExp this week).
        ["GuildManagementController/playerGuildRanking"] = r => Ok(new JsonObject
        {
            ["rankings"] = new JsonArray(Ranking(MyGuildOf(r.Account)).Select(a => (JsonNode)new JsonObject
            {
                ["playerId"] = a["player"]["playerId"].DeepClone(), ["nickname"] = a["player"]["nickname"].DeepClone(), ["head"] = a["player"]["head"].DeepClone(),
                ["level"] = a["player"]["level"].DeepClone(), ["guildExp"] = (int?)a["tributeExp"] ?? 0, ["weekExp"] = (int?)a["weekExp"] ?? 0
            }).ToArray())
        }),

        // A mail from this player to every member, kept as SocialRoutes keeps mails.
        ["GuildManagementController/sendGuildEmail"] = r =>
        {
            foreach (JsonObject member in Members(MyGuildOf(r.Account)))
            {
                int id = NewId();
                state["mails"].AsArray().Add(new JsonObject
                {
                    ["playerId"] = PlayerId(member), ["playerMailId"] = id, ["playerMailStateId"] = id, ["sender"] = r.Account["player"]["nickname"].DeepClone(),
                    ["mailTitle"] = (string)r.Json["title"], ["mailContent"] = (string)r.Json["content"], ["sendTime"] = DateTime.Now.ToString("MM-dd HH:mm"),
                    ["mailType"] = 2, ["isRead"] = 0, ["isPickup"] = 0
                });
            }
            return Ok(new JsonObject());
        },

        ["GuildManagementController/dissolution"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            foreach (JsonObject member in Members(guild))
                LeaveGuild(member);
            state["guilds"].AsArray().Remove(guild);
            return PlayerUpdate(r.Account, "guildId", "guildName", "guildRole");
        },

        // GuildIRData.guildInstanceList: the seed's instances as this guild has them.
        ["GuildInstanceController/getInfo"] = r => Ok(new JsonObject
        {
            ["guildInstanceList"] = new JsonArray(state["guildInstances"].AsArray().Select(t => (JsonNode)InstanceView(MyGuildOf(r.Account), t)).ToArray())
        }),

        ["GuildInstanceController/getInstanceInfo"] = r => InstanceInfo(r),
        ["GuildInstanceController/fightStart"] = r => InstanceInfo(r),

        // Opening costs the guild the instance's openExp; its first level comes with full troops.
        ["GuildInstanceController/openGuildInstance"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            guild["currentExp"] = (int)guild["currentExp"] - (int)InstanceTable(r)["openExp"];
            guild["instances"][(string)r.Json["instanceId"]] = new JsonObject { ["currentLevel"] = 1, ["troopsNums"] = null };
            return InstanceInfo(r);
        },

        // enemyHeros: the current level's encounter with the troops it has left (troopsNums, out of 10000), those with none
        // left out, as the client leaves them out of a pass; one attempt.
        ["GuildInstanceController/fight"] = r =>
        {
            JsonNode view = InstanceView(MyGuildOf(r.Account), InstanceTable(r));
            JsonArray encounter = state["encounters"][(string)view["encounter"]].AsArray(), enemies = new JsonArray();
            string[] troops = ((string)view["troopsNums"]).Split('|');
            foreach (int i in Standing(encounter, troops))
            {
                JsonNode enemy = encounter[i].DeepClone();
                enemy["troopsNumber"] = (int)enemy["maxTroopsNumber"] * int.Parse(troops[i]) / 10000;
                enemies.Add(enemy);
            }
            r.Account["guildInstanceLeft"] = ((int?)r.Account["guildInstanceLeft"] ?? 3) - 1;
            return Ok(new JsonObject { ["encounterCode"] = view["encounter"].DeepClone(), ["enemyHeros"] = enemies });
        },

        // The enemies keep the troops the client reports; a win (result 1) takes the guild to the next level (past the
        // last, the instance closes and may be opened again) and gives the level's rewards. The damage counts for the
        // rankings.
        ["GuildInstanceController/fightEnd"] = r =>
        {
            JsonObject guild = MyGuildOf(r.Account);
            JsonNode table = InstanceTable(r);
            string instanceId = (string)r.Json["instanceId"], diff = table["diff"].ToString();
            JsonNode opened = guild["instances"][instanceId];
            int level = (int)opened["currentLevel"], damage = int.Parse((string)r.Json["damage"]);
            JsonNode sums = r.Account["guildDamage"] ??= new JsonObject(), best = r.Account["historyDamage"] ??= new JsonObject();
            sums[diff] = ((int?)sums[diff] ?? 0) + damage;
            best[diff] = Math.Max((int?)best[diff] ?? 0, damage);
            // The client reports the enemies it fought, in their order: those that stood.
            JsonNode view = InstanceView(guild, table);
            string[] troops = ((string)view["troopsNums"]).Split('|');
            JsonArray reported = r.Json["oppoTroopsNumbers"].AsArray();
            int fought = 0;
            foreach (int i in Standing(state["encounters"][(string)view["encounter"]].AsArray(), troops).ToList())
                troops[i] = (string)reported[fought++];
            opened["troopsNums"] = string.Join("|", troops);
            if ((string)r.Json["result"] != "1")
                return Ok(new JsonObject());
            if (level < table["levels"].AsArray().Count)
                guild["instances"][instanceId] = new JsonObject { ["currentLevel"] = level + 1, ["troopsNums"] = null };
            else
                guild["instances"].AsObject().Remove(instanceId);
            return Give(r.Account, table["levels"][level - 1]["rewards"].AsArray());
        },

        // guildDamage: the guild's members by their damage on this diff.
        ["GuildInstanceController/damageRanking"] = r => Ok(new JsonObject
        {
            ["guildDamage"] = DamageRanking(Members(MyGuildOf(r.Account)), "guildDamage", "damage", (string)r.Json["diff"])
        }),

        // worldGuildDamage: every player by their best fight on this diff.
        ["GuildInstanceController/damageHistoryRanking"] = r => Ok(new JsonObject
        {
            ["worldGuildDamage"] = DamageRanking(state["accounts"].AsArray().Select(a => a.AsObject()), "historyDamage", "historyDamage", (string)r.Json["diff"])
        }),

        // guildRewards: the instance's rewards by rank.
        ["GuildInstanceController/instanceReward"] = r => Ok(new JsonObject { ["guildRewards"] = InstanceTable(r)["guildRewards"].DeepClone() }),
    };

    static IEnumerable<JsonObject> Guilds()
    {
        return state["guilds"].AsArray().Select(g => g.AsObject());
    }

    static JsonObject FindGuild(JsonNode guildId)
    {
        return Guilds().FirstOrDefault(g => g["guildId"].ToString() == guildId?.ToString());
    }

    static JsonObject MyGuildOf(JsonObject account)
    {
        return FindGuild(account["player"]["guildId"]);
    }

    static List<JsonObject> Members(JsonObject guild)
    {
        return state["accounts"].AsArray().Select(a => a.AsObject()).Where(a => a["player"]?["guildId"]?.ToString() == guild["guildId"].ToString()).ToList();
    }

    static List<JsonObject> Ranking(JsonObject guild)
    {
        return Members(guild).OrderByDescending(a => (int?)a["tributeExp"] ?? 0).ToList();
    }

    // GuildData: the guild without its skills, applicants and instances, with its member count.
    static JsonObject GuildView(JsonObject guild)
    {
        JsonObject view = guild.DeepClone().AsObject();
        foreach (string key in new[] { "skills", "applicants", "instances" })
            view.Remove(key);
        view["memberNum"] = Members(guild).Count;
        return view;
    }

    // Puts the player in the guild with that role, or (guild null) in none.
    static void JoinTo(JsonObject account, JsonObject guild, int role)
    {
        account["player"]["guildId"] = guild == null ? 0 : (int)guild["guildId"];
        account["player"]["guildName"] = (string)guild?["guildName"];
        account["player"]["guildRole"] = role;
        account["guildSkillsList"] = guild == null ? new JsonObject() : guild["skills"].DeepClone();
    }

    static JsonObject LeaveGuild(JsonObject account)
    {
        JoinTo(account, null, 0);
        return PlayerUpdate(account, "guildId", "guildName", "guildRole");
    }

    static JsonObject SetRole(Req r, int role)
    {
        PlayerOf(int.Parse((string)r.Json["oopPlayerId"]))["player"]["guildRole"] = role;
        return Ok(new JsonObject());
    }

    // Sets one field of this player's guild; the reply holds the guild.
    static JsonObject EditGuild(Req r, string field, JsonNode value)
    {
        JsonObject guild = MyGuildOf(r.Account);
        guild[field] = value;
        return Ok(new JsonObject { ["myGuild"] = GuildView(guild) });
    }

    static JsonNode InstanceTable(Req r)
    {
        return state["guildInstances"].AsArray().First(t => t["instanceId"].ToString() == (string)r.Json["instanceId"]);
    }

    // The places in the encounter of the enemies with troops left.
    static IEnumerable<int> Standing(JsonArray encounter, string[] troops)
    {
        return Enumerable.Range(0, encounter.Count).Where(i => (int)encounter[i]["maxTroopsNumber"] * int.Parse(troops[i]) / 10000 > 0);
    }

    // GuildInstanceData as this guild has it: opened (isOpen 1) at its current level or as the seed has it, with the
    // level's enemies (heroCodes), their troops left (troopsNums) and, for this stand-in only, its encounter.
    static JsonObject InstanceView(JsonObject guild, JsonNode table)
    {
        JsonObject view = table.DeepClone().AsObject(), opened = guild["instances"][table["instanceId"].ToString()]?.AsObject();
        JsonArray levels = table["levels"].AsArray();
        view.Remove("levels");
        view.Remove("guildRewards");
        view["guildId"] = guild["guildId"].DeepClone();
        view["maxLevel"] = levels.Count;
        view["currentLevel"] = (int?)opened?["currentLevel"] ?? 1;
        if (opened != null)
            view["isOpen"] = 1;
        if (levels.Count == 0)
            return view;
        string encounter = (string)levels[(int)view["currentLevel"] - 1]["encounter"];
        JsonArray enemies = state["encounters"][encounter].AsArray();
        view["encounter"] = encounter;
        view["heroCodes"] = string.Join("|", enemies.Select(e => (string)e["heroCode"]));
        view["troopsNums"] = (string)opened?["troopsNums"] ?? string.Join("|", enemies.Select(e => "10000"));
        return view;
    }

    // GuildIRData of one instance: its view, the current level's rewards, this player's attempts left, the guild's exp.
    static JsonObject InstanceInfo(Req r)
    {
        JsonObject guild = MyGuildOf(r.Account);
        JsonObject view = InstanceView(guild, InstanceTable(r));
        JsonArray levels = InstanceTable(r)["levels"].AsArray();
        return Ok(new JsonObject
        {
            ["guildInstance"] = view, ["rewards"] = levels.Count == 0 ? null : levels[(int)view["currentLevel"] - 1]["rewards"].DeepClone(),
            ["playerPermitLeft"] = (int?)r.Account["guildInstanceLeft"] ?? 3, ["guildExp"] = guild["currentExp"].DeepClone()
        });
    }

    // GuildRankDamage of the players with damage of that kind on the diff, the most first.
    static JsonArray DamageRanking(IEnumerable<JsonObject> accounts, string kind, string field, string diff)
    {
        return new JsonArray(accounts.Where(a => (int?)a[kind]?[diff] > 0).OrderByDescending(a => (int)a[kind][diff]).Select(a => (JsonNode)new JsonObject
        {
            ["playerId"] = a["player"]["playerId"].DeepClone(), ["nickname"] = a["player"]["nickname"].DeepClone(), ["head"] = a["player"]["head"].DeepClone(),
            [field] = a[kind][diff].DeepClone()
        }).ToArray());
    }
}
