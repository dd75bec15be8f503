// Stand-in for the game's server: the routes, one handler each, replying in the shapes of the client's ReturnData classes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // Routes the client calls before it has a session (main server, and startGame itself).
    static readonly HashSet<string> openRoutes = new HashSet<string>
    {
        "VersionsController/getAllInfo", "VersionsController/download", "GameController/notice", "PassportController/checkLogin",
        "GameController/startGame", "TestFightController/getAllHeroCodes", "TestFightController/prepareFight"
    };

    static readonly Dictionary<string, Func<Req, object>> routes = new Dictionary<string, Func<Req, object>>
    {
        // Nortadex.Www.GetAllInfo.ReturnData: the resource version and the packages built at start.
        ["VersionsController/getAllInfo"] = r => Ok(new JsonObject { ["version"] = state["resVersion"].DeepClone(), ["resc"] = rescs.DeepClone() }),

        ["VersionsController/download"] = r => zips.TryGetValue(r.Query["fileName"] ?? "", out byte[] zip) ? zip : Err(1, "no such file"),

        // LoginReturnData as LoginPage.showNoticeFromWWW reads it: data.title, data.content.
        ["GameController/notice"] = r => Ok(state["notice"].DeepClone()),

        // ServerListData: an unknown channelUId (or YiJie channel user, uin, or UC sid) gets a new account; both servers are this stand-in.
        ["PassportController/checkLogin"] = r =>
        {
            string uid = (string)(r.Json["channelUId"] ?? r.Json["uin"] ?? r.Json["sid"]);
            if (string.IsNullOrEmpty(uid))
                return Err(1, "账号不能为空");
            JsonObject account = FindAccount("channelUId", uid) ?? NewAccount(uid);
            JsonArray servers = new JsonArray();
            foreach (JsonNode s in state["servers"].AsArray())
            {
                JsonObject server = s.DeepClone().AsObject();
                server["httpIp"] = "127.0.0.1";
                server["httpPort"] = port;
                servers.Add(server);
            }
            return Ok(new JsonObject
            {
                ["passportId"] = account["passportId"].DeepClone(), ["downloadURL"] = state["downloadURL"].DeepClone(),
                ["version"] = state["version"].DeepClone(), ["size"] = state["size"].DeepClone(), ["serverList"] = servers
            });
        },

        // LoginReturnData: a new session; player is null until a nickname creates the character from the template.
        ["GameController/startGame"] = r =>
        {
            string passportId = (string)r.Json["passportId"], channelUid = (string)r.Json["channelUid"], nickname = (string)r.Json["nickname"];
            JsonObject account = FindAccount("passportId", passportId) ?? FindAccount("channelUId", channelUid ?? passportId)
                ?? NewAccount(channelUid ?? passportId);
            if (account["player"] == null && !string.IsNullOrEmpty(nickname))
            {
                if (nickname.Trim().Length == 0)
                    return Err(1, "昵称不能为空");
                if (state["accounts"].AsArray().Any(a => (string)a["player"]?["nickname"] == nickname))
                    return Err(1, "昵称已被使用");
                CreatePlayer(account, nickname, (string)r.Json["serCode"]);
            }
            string sessionId = Guid.NewGuid().ToString("N");
            sessions[sessionId] = account;
            JsonObject data = new JsonObject { ["jsessionid"] = sessionId };
            foreach (string key in new[] { "player", "heros", "props", "equips", "formations", "guildSkillsList" })
                data[key] = account[key]?.DeepClone();
            return Ok(data);
        },

        // NoticeAndRemindRData.notice: the current broadcasts, on every poll (the client asks again when its list has
        // scrolled).
        ["PlayerRemindController/playerNotice"] = r => Ok(new JsonObject { ["notice"] = state["notices"].DeepClone() }),

        // NoticeAndRemindRData: the badge counts (Remind; every count present), no world boss, 1 while a red packet waits.
        ["PlayerRemindController/playerRemind"] = r =>
        {
            JsonObject remind = new JsonObject { ["playerId"] = r.Account["player"]["playerId"].DeepClone() };
            foreach (string key in new[] { "daily", "achieve", "pvp", "active", "mail", "signin", "mine", "pmsg", "gmsg" })
                remind[key] = r.Account["remind"]?[key]?.DeepClone() ?? 0;
            SocialRemind(r.Account, remind);
            return Ok(new JsonObject { ["remind"] = remind, ["bossIsFight"] = 0, ["redPacket"] = RedPacket(r.Account) == null ? 0 : 1 });
        },

        // GetActivityRData.activeList: the codes of the running activities.
        ["PlayerActiveController/loadActive"] = r => Ok(new JsonObject { ["activeList"] = state["activeList"].DeepClone() }),
    };

    // The character from the seed's template: new ids, the nickname, formations pointing at the new heroes' ids.
    static void CreatePlayer(JsonObject account, string nickname, string serCode)
    {
        JsonObject t = state["newPlayer"].DeepClone().AsObject();
        JsonObject player = t["player"].AsObject();
        player["playerId"] = NewId();
        player["passportId"] = account["passportId"].DeepClone();
        player["serCode"] = serCode;
        player["nickname"] = nickname;
        foreach (JsonNode h in t["heros"].AsArray())
            h["playerHeroId"] = NewId();
        foreach (JsonNode p in t["props"].AsArray())
            p["playerPropId"] = NewId();
        foreach (JsonNode e in t["equips"].AsArray())
            e["playerEquipId"] = NewId();
        foreach (JsonNode f in t["formations"].AsArray())
        {
            f["playerFormationId"] = NewId();
            f["playerId"] = player["playerId"].DeepClone();
            f["playerHeroIds"] = string.Join("|", ((string)f["playerHeroCodes"] ?? "").Split('|').Select(code =>
                t["heros"].AsArray().FirstOrDefault(h => (string)h["heroCode"] == code)?["playerHeroId"]?.ToString() ?? ""));
        }
        foreach (string key in new[] { "player", "heros", "props", "equips", "formations" })
            account[key] = t[key].DeepClone();
    }
}
