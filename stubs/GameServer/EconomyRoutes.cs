// Stand-in for the game's server: buying silver, vitality and task points, the shops, the VIP shop (a pay request is
// never passed here), VIP rewards, activities, the sign-in, the red packet and gift codes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    static readonly Dictionary<string, Func<Req, object>> economyRoutes = new Dictionary<string, Func<Req, object>>
    {
        // BuySilverBeforeReturnData and its kin: today's counts (PlayerBuy) and the gold price of one purchase.
        ["PlayerPermitController/silverBuyBefore"] = r => PermitBefore(r, "silver"),
        ["PlayerPermitController/vitalityBuyBefore"] = r => PermitBefore(r, "vitality"),
        ["PlayerPermitController/taskPointBuyBefore"] = r => PermitBefore(r, "taskPoint"),

        // Silver as the page shows it, (level + 50) × 40; vitality 60, as BuyVitality checks; task points from the seed.
        ["PlayerPermitController/silverBuy"] = r => PermitBuy(r, "silver", ((int)r.Account["player"]["level"] + 50) * 40),
        ["PlayerPermitController/vitalityBuy"] = r => PermitBuy(r, "vitality", 60),
        ["PlayerPermitController/taskPointBuy"] = r => PermitBuy(r, "taskPoint", (int)state["taskPointBuyNum"]),

        // ShopRData: the shop's goods (ItemPrice, with the price and currency the stand-in charges); isRefresh "1"
        // restocks it from the seed for 50 gold, as ShopPage.refurbishAll offers.
        ["ShopController/shopList"] = r =>
        {
            string type = (string)r.Json["shopType"];
            JsonObject shops = Own(r.Account, "shops").AsObject();
            if (shops[type] == null)
                return Err(1, "没有这个商店");
            if ((string)r.Json["isRefresh"] == "1")
            {
                if (!Spend(r.Account, "gold", 50))
                    return Err(1, "元宝不足");
                shops[type] = state["shops"][type].DeepClone();
            }
            JsonObject reply = PlayerUpdate(r.Account, "gold");
            reply["data"]["shopType"] = int.Parse(type);
            reply["data"]["shopList"] = shops[type].DeepClone();
            return reply;
        },

        // BuyItemReturnData: num of one shop item, paid in its currency, out of its stock.
        ["ShopController/buyItem"] = r =>
        {
            string code = (string)r.Json["propCode"] ?? (string)r.Json["equipCode"];
            int num = int.Parse((string)r.Json["num"] ?? "0");
            JsonObject item = Own(r.Account, "shops")[(string)r.Json["shopType"] ?? ""]?.AsArray()
                .Select(i => i.AsObject()).FirstOrDefault(i => (string)i["code"] == code);
            if (item == null || num <= 0 || (int)item["num"] < num)
                return Err(1, "商品数量不足");
            string money = (string)item["money"];
            if (!Spend(r.Account, money, (int)item["price"] * num))
                return Err(1, "货币不足");
            item["num"] = (int)item["num"] - num;
            string list = (string)item["type"] + "s";
            JsonObject reply = PlayerUpdate(r.Account, money);
            reply["data"][list] = new JsonArray(AddItem(r.Account, list, code, num).DeepClone());
            return reply;
        },

        // VipShopRData: the player's VIP info and the wares. Paying goes through the platform SDK, not here.
        ["PlayerPayController/waresList"] = r => Ok(new JsonObject { ["vipInfo"] = VipInfo(r.Account), ["waresList"] = state["waresList"].DeepClone() }),

        // An empty msg lets the client ask for the payment.
        ["PlayerPayController/preparePay"] = r => state["waresList"].AsArray().Any(w => (string)w["waresCode"] == (string)r.Json["waresCode"])
            ? Ok(new JsonObject()) : Err(1, "没有这件商品"),

        // VipShopRData.vipPermits: VIP1..VIP12, pickUp 1 (level too low), 2 (claimable) or 3 (claimed).
        ["PlayerPayController/getVipPermits"] = r =>
        {
            JsonArray permits = state["vipPermits"].DeepClone().AsArray();
            foreach (JsonNode p in permits)
                p["pickUp"] = VipPickUp(r.Account, p);
            return Ok(new JsonObject { ["vipInfo"] = VipInfo(r.Account), ["vipPermits"] = permits });
        },

        ["PlayerActiveController/pickupVipReward"] = r =>
        {
            JsonNode permit = state["vipPermits"].AsArray().FirstOrDefault(p => (string)p["vipGiftCode"] == (string)r.Json["vipGiftCode"]);
            if (permit == null || VipPickUp(r.Account, permit) != 2)
                return Err(1, "无法领取该礼包");
            Own(r.Account, "vipPicked").AsArray().Add((string)permit["vipGiftCode"]);
            return Give(r.Account, permit["rewards"].AsArray());
        },

        // GetActivityRData: one activity's header and its cases, claimed ones with status 3 (or 9 when bought).
        ["PlayerActiveController/loadActiveCase"] = r =>
            Ok(new JsonObject { ["active"] = state["actives"][(string)r.Json["activeCode"] ?? ""]?.DeepClone(), ["activeCase"] = Cases(r.Account, (string)r.Json["activeCode"]) }),

        // A case with status 2 is claimed; one with status 8 is bought for its price in gold.
        ["PlayerActiveController/pickupActiveReward"] = r =>
        {
            string code = (string)r.Json["activeCode"];
            JsonObject c = Cases(r.Account, code).Select(x => x.AsObject()).FirstOrDefault(x => (string)x["rewardCode"] == (string)r.Json["rewardCode"]);
            int status = (int?)c?["status"] ?? 0;
            if (status != 2 && status != 8)
                return Err(1, "无法领取该奖励");
            if (status == 8 && !Spend(r.Account, "gold", (int)c["price"]))
                return Err(1, "元宝不足");
            Own(r.Account, "activeClaimed").AsArray().Add((string)c["rewardCode"]);
            JsonObject reply = Give(r.Account, c["reward"].AsArray());
            reply["data"]["player"]["gold"] = r.Account["player"]["gold"].DeepClone();
            reply["data"]["activeCase"] = Cases(r.Account, code);
            return reply;
        },

        // SigninRData: this month's table, the days signed (isRedeem) and the day to sign next.
        ["SigninController/getInfo"] = r =>
        {
            JsonObject signin = Own(r.Account, "signin").AsObject();
            bool signed = (string)signin["date"] == DateTime.Now.ToString("yyyy-MM-dd");
            int days = (int)signin["days"], i = 0;
            JsonObject table = new JsonObject();
            foreach (KeyValuePair<string, JsonNode> reward in state["signinTable"].AsObject())
            {
                table[reward.Key] = reward.Value.DeepClone();
                table[reward.Key]["isRedeem"] = i++ < days ? 1 : 0;
            }
            return Ok(new JsonObject
            {
                ["isSigned"] = signed, ["signinDays"] = signed ? days : days + 1, ["month"] = DateTime.Now.Month + "月", ["signinTable"] = table
            });
        },

        // Signs today with the next day's reward.
        ["SigninController/signin"] = r =>
        {
            JsonObject signin = Own(r.Account, "signin").AsObject();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            int days = (int)signin["days"];
            KeyValuePair<string, JsonNode> next = state["signinTable"].AsObject().ElementAtOrDefault(days);
            if ((string)signin["date"] == today)
                return Err(1, "今日已签到");
            if (next.Key == null || next.Key != (string)r.Json["rewardCode"])
                return Err(1, "不可领取该奖励");
            signin["date"] = today;
            signin["days"] = days + 1;
            return Give(r.Account, new JsonArray(next.Value.DeepClone()));
        },

        // GetRedPacketRData: the red packet waiting for this account, if any.
        ["RedPacketController/redPacketComming"] = r => Ok(new JsonObject { ["redPacket"] = RedPacket(r.Account)?.DeepClone() }),

        ["RedPacketController/getRedPacket"] = r =>
        {
            if (RedPacket(r.Account) == null)
                return Ok(new JsonObject());
            r.Account["redPacketTaken"] = true;
            JsonObject reply = Give(r.Account, state["redPacket"]["rewards"].AsArray());
            reply["data"]["rewards"] = state["redPacket"]["rewards"].DeepClone();
            return reply;
        },

        // A gift code of the seed, once an account.
        ["CdkeyRedeemController/exchangeCdkey"] = r =>
        {
            string key = (string)r.Json["cdkeynum"] ?? "";
            JsonArray used = Own(r.Account, "cdkeysUsed").AsArray();
            if (state["cdkeys"][key] == null)
                return Err(1, "兑换码无效");
            if (used.Any(k => (string)k == key))
                return Err(1, "兑换码已使用");
            used.Add(key);
            return Give(r.Account, state["cdkeys"][key].AsArray());
        },
    };

    // This account's copy of a seed entry (or a new list where the seed has none), made on first use.
    static JsonNode Own(JsonObject account, string key)
    {
        return account[key] ??= state[key]?.DeepClone() ?? new JsonArray();
    }

    // The account's purchases today, with the day's limits of its VIP level as the VIP page shows them (below VIP1, the
    // seed's).
    static JsonNode Permit(JsonObject account)
    {
        JsonNode permit = Own(account, "permit");
        JsonNode vip = VipPermit(account);
        foreach (string kind in new[] { "silver", "vitality", "taskPoint" })
            permit[kind + "BuyMax"] = (vip ?? state["permit"])[kind + "BuyMax"].DeepClone();
        return permit;
    }

    // The VIP permit of the player's VIP level; none below VIP1.
    static JsonNode VipPermit(JsonObject account)
    {
        return state["vipPermits"].AsArray().FirstOrDefault(p => (int)p["level"] == (int)account["player"]["vipLevel"]);
    }

    static JsonObject PermitBefore(Req r, string kind)
    {
        return Ok(new JsonObject { ["playerPermit"] = Permit(r.Account).DeepClone(), ["gold"] = state["permitGold"][kind].DeepClone() });
    }

    static JsonObject PermitBuy(Req r, string kind, int amount)
    {
        JsonNode permit = Permit(r.Account);
        if ((int)permit[kind + "Buy"] >= (int)permit[kind + "BuyMax"])
            return Err(1, "今日购买次数已用完");
        if (!Spend(r.Account, "gold", (int)state["permitGold"][kind]))
            return Err(1, "元宝不足");
        permit[kind + "Buy"] = (int)permit[kind + "Buy"] + 1;
        r.Account["player"][kind] = ((int?)r.Account["player"][kind] ?? 0) + amount;
        return PlayerUpdate(r.Account, "gold", kind);
    }

    // VipInfo: the level is the player's vipLevel; pay is what the next level asks for in all (in fen).
    static JsonObject VipInfo(JsonObject account)
    {
        int level = (int?)account["player"]["vipLevel"] ?? 0;
        JsonArray permits = state["vipPermits"].AsArray();
        return new JsonObject
        {
            ["playerId"] = account["player"]["playerId"].DeepClone(), ["level"] = level, ["nextLevel"] = Math.Min(level + 1, permits.Count),
            ["pay"] = level < permits.Count ? (int)permits[level]["payTotal"] : 0, ["monthCardDate"] = 0
        };
    }

    static int VipPickUp(JsonObject account, JsonNode permit)
    {
        if ((int)permit["level"] > ((int?)account["player"]["vipLevel"] ?? 0))
            return 1;
        return Own(account, "vipPicked").AsArray().Any(c => (string)c == (string)permit["vipGiftCode"]) ? 3 : 2;
    }

    static JsonArray Cases(JsonObject account, string activeCode)
    {
        JsonArray claimed = Own(account, "activeClaimed").AsArray();
        JsonArray cases = new JsonArray();
        foreach (JsonNode c in state["activeCases"].AsArray().Where(c => (string)c["activeCode"] == activeCode))
        {
            JsonNode copy = c.DeepClone();
            if (claimed.Any(x => (string)x == (string)c["rewardCode"]))
                copy["status"] = (int)c["status"] + 1;
            cases.Add(copy);
        }
        return cases;
    }

    // The seed's red packet waits for the accounts it is sent to (by channelUId) until opened.
    static JsonNode RedPacket(JsonObject account)
    {
        JsonNode packet = state["redPacket"];
        return account["redPacketTaken"] == null && packet?["to"].AsArray().Any(u => (string)u == (string)account["channelUId"]) == true ? packet : null;
    }

}
