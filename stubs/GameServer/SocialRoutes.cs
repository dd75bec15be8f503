// Stand-in for the game's server: chat, blacklist, mail, nickname and portrait routes, answering from the seeded state.
// Chat lines stand in state.chat, oldest first: {channel: world|guild|private, playerId (sender), to (guildId or
// playerId), msg, time, type (0 plain, 1 fight record, 2 mine video, 3 guild recruiting), playerRecordId, mineId,
// guildId}. A line's place in the list (from 1) is the lastTime the client sends back as lt. Mails stand in state.mails
// with their playerId and rewards; blacklists in state.blacklists as {playerId, blackId}.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    static readonly Dictionary<string, Func<Req, object>> socialRoutes = new Dictionary<string, Func<Req, object>>
    {
        // ChatReturnData: a non-empty msg is sent first; then the lines after lt that this player sees.
        ["ChatController/getWorldChat"] = r => Chat(r, "world", null),
        ["ChatController/guildChat"] = r => Chat(r, "guild", (int?)r.Account["player"]["guildId"] is int g && g != 0 ? g : null),
        ["ChatController/privateChat"] = r => Chat(r, "private", int.TryParse((string)r.Json["oopPlayerId"], out int to) ? to : null),

        // ChatReturnData.blacklist: the blocked players, as Player.
        ["ChatController/showBlacklist"] = r => Ok(new JsonObject
        {
            ["blacklist"] = new JsonArray(Blacklist(r.Account).Select(id => PlayerOf(id)?["player"].DeepClone()).Where(p => p != null).ToArray())
        }),

        ["ChatController/joinBlacklist"] = r =>
        {
            int id = int.Parse((string)r.Json["blackId"]);
            if (PlayerOf(id) == null)
                return Err(1, "该玩家不存在");
            if (!Blacklist(r.Account).Contains(id))
                state["blacklists"].AsArray().Add(new JsonObject { ["playerId"] = PlayerId(r.Account), ["blackId"] = id });
            return Ok(new JsonObject());
        },

        ["ChatController/removeBlacklist"] = r =>
        {
            JsonArray all = state["blacklists"].AsArray();
            foreach (JsonNode b in all.Where(b => (int)b["playerId"] == PlayerId(r.Account) && (string)r.Json["blackId"] == b["blackId"].ToString()).ToList())
                all.Remove(b);
            return Ok(new JsonObject());
        },

        // GetMailReturnData.mailList: this player's mails, newest first.
        ["EmailController/loadMailByPlayerId"] = r => Ok(new JsonObject
        {
            ["mailList"] = new JsonArray(Mails(r.Account).Reverse().Select(m => MailView(m)).ToArray())
        }),

        // GetMailReturnData: the mail, now read, and its rewards as changeInfo.
        ["EmailController/loadMailById"] = r =>
        {
            JsonObject mail = FindMail(r);
            if (mail == null)
                return Err(1, "邮件不存在");
            mail["isRead"] = 1;
            return Ok(new JsonObject { ["playerMail"] = MailView(mail), ["changeInfo"] = Rewards(mail) });
        },

        ["EmailController/delMail"] = r =>
        {
            JsonObject mail = FindMail(r);
            if (mail == null)
                return Err(1, "邮件不存在");
            state["mails"].AsArray().Remove(mail);
            return Ok(new JsonObject { ["success"] = "ok" });
        },

        // A player-update reply with the rewards added: player fields, props, equipment; changeInfo lists them.
        ["EmailController/pickUpReward"] = r =>
        {
            JsonObject mail = FindMail(r);
            if (mail == null || mail["rewards"] == null || (int?)mail["isPickup"] == 1)
                return Err(1, "没有可领取的奖励");
            mail["isPickup"] = 1;
            JsonArray props = new JsonArray(), equips = new JsonArray();
            List<string> fields = new List<string>();
            foreach (JsonNode reward in mail["rewards"].AsArray())
            {
                string type = (string)reward["type"];
                int num = (int)reward["num"];
                if (type == "prop" || type == "equip")
                    (type == "prop" ? props : equips).Add(AddItem(r.Account, type + "s", (string)reward["code"], num).DeepClone());
                else
                {
                    r.Account["player"][type] = ((int?)r.Account["player"][type] ?? 0) + num;
                    fields.Add(type);
                }
            }
            JsonObject reply = PlayerUpdate(r.Account, fields.ToArray());
            reply["data"]["props"] = props;
            reply["data"]["equips"] = equips;
            reply["data"]["changeInfo"] = Rewards(mail);
            return reply;
        },

        // EditNickNameReturnData: a new unused nickname, for the 100 gold the client asks for.
        ["PlayerController/editNickName"] = r =>
        {
            string nickname = ((string)r.Json["nickName"] ?? "").Trim();
            if (nickname.Length == 0)
                return Err(1, "昵称不能为空");
            if (state["accounts"].AsArray().Any(a => (string)a["player"]?["nickname"] == nickname))
                return Err(1, "昵称已被使用");
            if (!Spend(r.Account, "gold", 100))
                return Err(1, "元宝不足");
            r.Account["player"]["nickname"] = nickname;
            return PlayerUpdate(r.Account, "nickname", "gold");
        },

        // EditPlayerHeadReturnData: the portrait is one of the player's own heroes.
        ["PlayerController/editPlayerHead"] = r =>
        {
            string head = (string)r.Json["head"];
            if (!r.Account["heros"].AsArray().Any(h => (string)h["heroCode"] == head))
                return Err(1, "没有这个武将");
            r.Account["player"]["head"] = head;
            return PlayerUpdate(r.Account, "head");
        },
    };

    static int PlayerId(JsonObject account)
    {
        return (int)account["player"]["playerId"];
    }

    static List<int> Blacklist(JsonObject account)
    {
        return state["blacklists"].AsArray().Where(b => (int)b["playerId"] == PlayerId(account)).Select(b => (int)b["blackId"]).ToList();
    }

    // Sends msg (if any) on the channel, then replies with the lines after lt that the player sees, from the player's side.
    static JsonObject Chat(Req r, string channel, int? to)
    {
        JsonArray all = state["chat"].AsArray();
        string text = (string)r.Json["msg"];
        if (!string.IsNullOrEmpty(text))
        {
            if (to == null)
            {
                if (channel != "world")
                    return Err(1, channel == "guild" ? "你还没有加入公会" : "请选择私聊对象");
            }
            else if (channel == "private" && PlayerOf(to.Value) == null)
                return Err(1, "该玩家不存在");
            all.Add(new JsonObject
            {
                ["channel"] = channel, ["playerId"] = PlayerId(r.Account), ["to"] = to, ["msg"] = text,
                ["time"] = DateTime.Now.ToString("HH:mm"), ["type"] = 0
            });
        }
        int me = PlayerId(r.Account);
        int.TryParse((string)r.Json["lt"], out int lt);
        List<int> blocked = Blacklist(r.Account);
        JsonArray list = new JsonArray();
        for (int i = lt; i < all.Count; i++)
        {
            JsonObject line = all[i].AsObject();
            int from = (int)line["playerId"];
            if ((string)line["channel"] != channel || blocked.Contains(from))
                continue;
            if (channel == "guild" && (to == null || (int?)line["to"] != to))
                continue;
            if (channel == "private" && from != me && (int?)line["to"] != me)
                continue;
            // A private line shows the other player: type 4 for one I sent, 5 for one sent to me.
            int other = channel == "private" && from == me ? (int)line["to"] : from;
            JsonNode player = PlayerOf(other)["player"];
            JsonObject msg = line.DeepClone().AsObject();
            msg.Remove("channel");
            msg.Remove("to");
            msg["playerId"] = other;
            msg["nickname"] = player["nickname"].DeepClone();
            msg["head"] = player["head"].DeepClone();
            msg["level"] = player["level"].DeepClone();
            if (channel == "private")
                msg["type"] = from == me ? 4 : 5;
            list.Add(msg);
        }
        r.Account[channel + "Read"] = all.Count;
        return Ok(new JsonObject { ["msgList"] = list, ["lastTime"] = all.Count.ToString() });
    }

    // The badge counts this area keeps: unread mails, and guild and private lines after the last read of that channel.
    static void SocialRemind(JsonObject account, JsonObject remind)
    {
        remind["mail"] = Mails(account).Count(m => (int?)m["isRead"] != 1);
        int me = PlayerId(account);
        List<JsonNode> all = state["chat"].AsArray().ToList();
        int? guild = (int?)account["player"]["guildId"];
        remind["gmsg"] = all.Skip((int?)account["guildRead"] ?? 0).Count(l => (string)l["channel"] == "guild" && (int)l["playerId"] != me
            && guild != 0 && (int?)l["to"] == guild);
        remind["pmsg"] = all.Skip((int?)account["privateRead"] ?? 0).Count(l => (string)l["channel"] == "private" && (int?)l["to"] == me);
    }

    static IEnumerable<JsonObject> Mails(JsonObject account)
    {
        return state["mails"].AsArray().Select(m => m.AsObject()).Where(m => (int)m["playerId"] == PlayerId(account));
    }

    static JsonObject FindMail(Req r)
    {
        return Mails(r.Account).FirstOrDefault(m => m["playerMailId"].ToString() == (string)r.Json["playerMailId"]);
    }

    // The mail as PlayerMail: without its owner and rewards.
    static JsonObject MailView(JsonObject mail)
    {
        JsonObject view = mail.DeepClone().AsObject();
        view.Remove("playerId");
        view.Remove("rewards");
        return view;
    }

    static JsonObject Rewards(JsonObject mail)
    {
        return mail["rewards"] == null ? null : new JsonObject { ["rewards"] = mail["rewards"].DeepClone() };
    }
}
