// Server stand-in: the bag's routes (selling, using props, decomposing, converting and melting equipment). Prices, use
// values and qualities come from the game's own TextData, copied beside the server; the costs are those the client shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    static readonly Dictionary<string, JsonObject> textData = new Dictionary<string, JsonObject>();
    // Melting succeeds by the rates the client shows; seeded, so every run repeats.
    static readonly Random meltRandom = new Random(1);

    static readonly Dictionary<string, Func<Req, object>> bagRoutes = new Dictionary<string, Func<Req, object>>
    {
        // SellReturnData: the item's sell price (silver, else gold) times the count.
        ["PlayerPropController/sell"] = r => Sell(r, "props", (string)r.Json["playerPropId"]),
        ["PlayerEquipController/sell"] = r => Sell(r, "equips", (string)r.Json["playerEquipId"]),

        // UseSpecialPropReturnData: one charm used; return-city and teleport move the player to its birth or marked place.
        ["UsePropController/backCity"] = r => UseProp(r, (p, value) => p["recordPosition"] = p["birthPosition"].DeepClone(), "recordPosition"),
        ["UsePropController/teleport"] = r => UseProp(r, (p, value) => p["recordPosition"] = p["markPosition"].DeepClone(), "recordPosition"),
        ["UsePropController/hide"] = r => UseProp(r, null),
        ["UsePropController/addPlayerVitality"] = r => UseProp(r, (p, value) => p["vitality"] = (int)p["vitality"] + value, "vitality"),

        // EquipDecompositionReturnData: one equipment of star s becomes 2^(s-1) one-star copies and upgrade stones, for the
        // cost the page shows (FixedNumber.DECOMPOSITION_MONEY, UpgradeStar.RETURN_QHS).
        ["PlayerEquipController/decompose"] = r =>
        {
            JsonObject item = FindItem(r.Account, "equips", (string)r.Json["playerEquipId"]);
            if (item == null || (int)item["num"] < 1)
                return Err(1, "装备数量不足");
            string code = (string)item["equipCode"];
            JsonObject equip = TextData("equip")[code].AsObject();
            int star = (int)equip["starLevel"], quality = (int)equip["equipQuality"];
            int cost = new[] { 1000, 4000, 50, 100 }[quality - 2];
            int stones = new[,] { { 10, 40, 0, 0, 0 }, { 15, 60, 180, 0, 0 }, { 20, 80, 240, 640, 0 }, { 30, 120, 360, 960, 0 } }[quality - 2, star - 2];
            string money = cost > 100 ? "silver" : "gold";
            if (!Spend(r.Account, money, cost))
                return Err(1, money == "silver" ? "银币不足" : "元宝不足");
            item["num"] = (int)item["num"] - 1;
            string oneStar = code.Substring(0, code.Length - 1) + "1";
            JsonObject reply = WithItems(PlayerUpdate(r.Account, money), "equips", item, AddItem(r.Account, "equips", oneStar, 1 << (star - 1)));
            WithItems(reply, "props", AddItem(r.Account, "props", "dj_qhs", stones));
            reply["data"]["changeInfo"] = Rewards(("equip", oneStar, 1 << (star - 1)), ("prop", "dj_qhs", stones));
            return reply;
        },

        // EquipDecompositionReturnData: 750 honor an equipment, 1000 for one that belongs to a hero.
        ["PlayerEquipController/toHonor"] = r =>
        {
            int num = int.Parse((string)r.Json["num"] ?? "1");
            JsonObject item = Take(r.Account, "equips", (string)r.Json["playerEquipId"], num);
            if (item == null)
                return Err(1, "装备数量不足");
            int honor = (string.IsNullOrEmpty((string)TextData("equip")[(string)item["equipCode"]]["exclusiveHeroCode"]) ? 750 : 1000) * num;
            r.Account["player"]["honor"] = (int)r.Account["player"]["honor"] + honor;
            JsonObject reply = WithItems(PlayerUpdate(r.Account, "honor"), "equips", item);
            reply["data"]["changeInfo"] = Rewards(("honor", "", honor));
            return reply;
        },

        // MeltingReturnData: five one-star equipments of one quality, for the cost the page shows, make one one-star
        // equipment of the next quality; a failed melt gives two of them back (getBack).
        ["PlayerEquipController/melt"] = r =>
        {
            int quality = int.Parse((string)r.Json["quality"]);
            bool perfect = (string)r.Json["perfactMelt"] == "2";
            List<string> ids = r.Json["playerEquipIds"].AsArray().Select(i => (string)i).ToList();
            List<JsonObject> items = ids.Select(id => FindItem(r.Account, "equips", id)).ToList();
            if (items.Any(i => i == null || (int)i["num"] < ids.Count(id => id == i["playerEquipId"].ToString())))
                return Err(1, "装备数量不足");
            string money = quality == 2 ? "silver" : "gold";
            int cost = (perfect ? new[] { 5000, 150, 500 } : new[] { 3000, 100, 200 })[quality - 2];
            if (!Spend(r.Account, money, cost))
                return Err(1, money == "silver" ? "银币不足" : "元宝不足");
            foreach (JsonObject item in items)
                item["num"] = (int)item["num"] - 1;
            JsonObject reply = PlayerUpdate(r.Account, money);
            if (perfect || meltRandom.Next(100) < new[] { 70, 60, 50 }[quality - 2])
            {
                string made = TextData("equip").Where(e => (int)e.Value["equipQuality"] == quality + 1 && (int)e.Value["starLevel"] == 1)
                    .Select(e => e.Key).First();
                WithItems(reply, "equips", items.Append(AddItem(r.Account, "equips", made, 1)).Distinct().ToArray());
                reply["data"]["changeInfo"] = Rewards(("equip", made, 1));
            }
            else
            {
                foreach (JsonObject item in items.Take(2))
                    item["num"] = (int)item["num"] + 1;
                WithItems(reply, "equips", items.Distinct().ToArray());
                reply["data"]["getBack"] = new JsonArray(ids.Take(2).Select(id => (JsonNode)id).ToArray());
            }
            return reply;
        },
    };

    // A TextData file of the game (props, equip, ...), read once.
    static JsonObject TextData(string name)
    {
        if (!textData.TryGetValue(name, out JsonObject all))
            textData[name] = all = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "TextData", name + ".txt"))).AsObject();
        return all;
    }

    // A prop or equipment of the account by its id: list is "props" or "equips".
    static JsonObject FindItem(JsonObject account, string list, string id)
    {
        return FindBy(account, list, list == "props" ? "playerPropId" : "playerEquipId", id);
    }

    // Takes num of that item if the account has that many; null if not.
    static JsonObject Take(JsonObject account, string list, string id, int num)
    {
        JsonObject item = FindItem(account, list, id);
        if (item == null || num < 1 || (int)item["num"] < num)
            return null;
        item["num"] = (int)item["num"] - num;
        return item;
    }

    // Adds the changed items to a reply's data, as the client's BaseData lists.
    static JsonObject WithItems(JsonObject reply, string list, params JsonObject[] items)
    {
        foreach (JsonObject item in items)
            Changed(reply["data"].AsObject(), list, item);
        return reply;
    }

    // ChangeInfo with its rewards (type, code, num), as RewardsShowInBG shows them.
    static JsonObject Rewards(params (string type, string code, int num)[] rewards)
    {
        return new JsonObject
        {
            ["rewards"] = new JsonArray(rewards.Select(w => (JsonNode)new JsonObject { ["type"] = w.type, ["code"] = w.code, ["num"] = w.num }).ToArray())
        };
    }

    static JsonObject Sell(Req r, string list, string id)
    {
        int num = int.Parse((string)r.Json["num"] ?? "1");
        JsonObject item = Take(r.Account, list, id, num);
        if (item == null)
            return Err(1, "物品数量不足");
        JsonObject data = list == "props" ? TextData("props")[(string)item["propCode"]].AsObject() : TextData("equip")[(string)item["equipCode"]].AsObject();
        string money = data["sellSilverPrice"] != null ? "silver" : "gold";
        int price = (int?)data["sellSilverPrice"] ?? (int?)data["sellGoldPrice"] ?? 0;
        r.Account["player"][money] = (int)r.Account["player"][money] + price * num;
        return WithItems(PlayerUpdate(r.Account, money), list, item);
    }

    // Uses num (default 1) of the prop the request names; apply gets the player and the prop's useValue times num.
    static JsonObject UseProp(Req r, Action<JsonObject, int> apply, params string[] fields)
    {
        int num = int.Parse((string)r.Json["num"] ?? "1");
        JsonObject item = Take(r.Account, "props", (string)r.Json["playerPropId"], num);
        if (item == null)
            return Err(1, "道具数量不足");
        if (apply != null)
            apply(r.Account["player"].AsObject(), int.Parse((string)TextData("props")[(string)item["propCode"]]["useValue"]) * num);
        return WithItems(PlayerUpdate(r.Account, fields), "props", item);
    }
}
