// Stand-in for the game's server: the hero, equipment and formation routes, replying as the client's HeroListReturnData,
// RecruitGeneralsReturnData and BaseData read them. Amounts are the ones the client shows: its own tables (below) and
// the TextData files it ships (linked beside this program).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

static partial class Program
{
    // As the client's UpgradeStar.HS and SXD (soul stones and star pills for the next star), by [quality - 2, star - 1].
    static readonly int[,] heroStarCost = { { 10, 20, 40, 80 }, { 15, 30, 60, 120 }, { 20, 40, 80, 160 }, { 30, 60, 120, 240 } };
    // As UpgradeStar.QHS: strengthening stones for an equipment's next star, by [quality - 2, star - 1].
    static readonly int[,] equipStarCost = { { 10, 20, 9999, 99999 }, { 15, 30, 60, 99999 }, { 20, 40, 80, 160 }, { 30, 60, 120, 240 } };
    // As HeroRecruit.HS: soul stones that recruit a hero, by the stones' quality - 2.
    static readonly int[] recruitStones = { 10, 10, 20, 30 };
    // As LevelUp.HERO: the exp that fills a hero's level, levels 1 to 30.
    static readonly int[] heroLevelExp = { 2, 4, 10, 30, 50, 70, 100, 130, 150, 180, 210, 220, 220, 230, 240, 270, 280, 290, 290, 300,
        310, 320, 330, 340, 350, 360, 370, 380, 390, 400 };
    // PlayerHero's equipment fields, by equipType - 1.
    static readonly string[] equipSlots = { "Weapon", "Armor", "Helmet", "Amulet", "Book", "Horse" };
    static readonly Random recruitRandom = new Random(1);

    static readonly Dictionary<string, Func<Req, object>> heroRoutes = new Dictionary<string, Func<Req, object>>
    {
        // HeroListRData.sysHeros: the seed's heroes this player has not got.
        ["PlayerHeroController/getAllHeros"] = r => Ok(new JsonObject
        {
            ["sysHeros"] = new JsonArray(state["sysHeros"].AsArray().Where(h => FindBy(r.Account, "heros", "heroCode", h["heroCode"]) == null)
                .Select(h => h.DeepClone()).ToArray())
        }),

        ["PlayerHeroController/getSysHero"] = r =>
        {
            JsonNode hero = SysHero((string)r.Json["heroCode"]);
            return hero == null ? Err(1, "没有此武将") : Ok(new JsonObject { ["sysHero"] = hero.DeepClone() });
        },

        // Soul stones (playerPropId) make their hero.
        ["PlayerHeroController/recruit"] = r =>
        {
            JsonObject stones = FindBy(r.Account, "props", "playerPropId", r.Json["playerPropId"]);
            string code = (string)stones?["propCode"];
            if (code == null || !code.StartsWith("hs_") || SysHero(code.Substring(3)) == null || FindBy(r.Account, "heros", "heroCode", code.Substring(3)) != null)
                return Err(1, "无法招募此武将");
            int need = recruitStones[(int)TextData("props")[code]["propQuality"] - 2];
            if ((int)stones["num"] < need)
                return Err(1, "还需要" + (need - (int)stones["num"]) + "个魂石方可招募此武将");
            JsonObject data = new JsonObject();
            Changed(data, "props", AddItem(r.Account, "props", code, -need));
            Give(r.Account, new JsonObject { ["type"] = "hero", ["code"] = code.Substring(3) }, data);
            return Ok(data);
        },

        // RecruitGeneralsRData: free recruits left today, seconds until the one-draw recruit is free again (0: it is).
        ["PlayerHeroController/prepareRecruit"] = r => Ok(RecruitState(r.Account)),

        ["PlayerHeroController/freeRecruit"] = r =>
        {
            int free = (int)RecruitState(r.Account)["freeRecurit"];
            if (free <= 0)
                return Err(1, "今日已无免费招募次数");
            r.Account["freeRecruit"] = free - 1;
            return Ok(Draw(r.Account, 1, new JsonObject()));
        },

        // Free when its wait is over (and the wait starts again), else 200 gold.
        ["PlayerHeroController/recruitOneTime"] = r =>
        {
            JsonObject data = new JsonObject();
            if ((int)RecruitState(r.Account)["goldRecurit"] == 0)
                r.Account["goldRecruitAt"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds() + (int)state["goldRecruitWait"];
            else if (Spend(r.Account, "gold", 200))
                data["player"] = new JsonObject { ["gold"] = r.Account["player"]["gold"].DeepClone() };
            else
                return Err(1, "元宝不足");
            return Ok(Draw(r.Account, 1, data));
        },

        ["PlayerHeroController/recruitTenTime"] = r => Spend(r.Account, "gold", 1800)
            ? Ok(Draw(r.Account, 10, new JsonObject { ["player"] = new JsonObject { ["gold"] = r.Account["player"]["gold"].DeepClone() } }))
            : Err(1, "元宝不足"),

        // The seed's special hero: its code, gold price, seconds the offer lasts and what comes with it.
        ["PlayerHeroController/getSpeHero"] = r => Ok(state["speHero"].DeepClone()),

        ["PlayerHeroController/recruitSpe"] = r =>
        {
            JsonObject spe = state["speHero"].AsObject();
            if (!Spend(r.Account, "gold", (int)spe["gold"]))
                return Err(1, "元宝不足，无法招募");
            JsonObject data = new JsonObject { ["player"] = new JsonObject { ["gold"] = r.Account["player"]["gold"].DeepClone() } };
            JsonArray rewards = new JsonArray(Give(r.Account, new JsonObject { ["type"] = "hero", ["code"] = spe["heroCode"].DeepClone(), ["num"] = 10 }, data));
            foreach (JsonNode reward in spe["rewards"].AsArray())
                rewards.Add(Give(r.Account, reward.AsObject(), data));
            data["changeInfo"] = new JsonObject { ["rewards"] = rewards };
            return Ok(data);
        },

        // The next star for its soul stones and star pills.
        ["PlayerHeroController/upgradeStar"] = r =>
        {
            JsonObject hero = FindBy(r.Account, "heros", "playerHeroId", r.Json["playerHeroId"]);
            int star = (int)hero["starLevel"], need = star < 5 ? heroStarCost[(int)hero["heroQuality"] - 2, star - 1] : int.MaxValue;
            string stones = "hs_" + hero["heroCode"];
            if (ItemCount(r.Account, "props", stones) < need || ItemCount(r.Account, "props", "dj_sxd") < need)
                return Err(1, "升星丹或魂石不足，无法升星");
            hero["starLevel"] = star + 1;
            JsonObject data = new JsonObject();
            Changed(data, "heros", hero);
            Changed(data, "props", AddItem(r.Account, "props", stones, -need));
            Changed(data, "props", AddItem(r.Account, "props", "dj_sxd", -need));
            return Ok(data);
        },

        // Back to one star for 50 gold; the stones and pills of every star above one come back.
        ["PlayerHeroController/decompose"] = r =>
        {
            JsonObject hero = FindBy(r.Account, "heros", "playerHeroId", r.Json["playerHeroId"]);
            int star = (int)hero["starLevel"], back = 0;
            if (star < 2)
                return Err(1, "一星武将无法分解");
            if (!Spend(r.Account, "gold", 50))
                return Err(1, "元宝不足");
            for (int i = star; i > 1; i--)
                back += heroStarCost[(int)hero["heroQuality"] - 2, i - 2];
            hero["starLevel"] = 1;
            JsonObject data = new JsonObject { ["player"] = new JsonObject { ["gold"] = r.Account["player"]["gold"].DeepClone() } };
            Changed(data, "heros", hero);
            JsonArray rewards = new JsonArray();
            foreach (string code in new[] { "dj_sxd", "hs_" + hero["heroCode"] })
                rewards.Add(Give(r.Account, new JsonObject { ["type"] = "prop", ["code"] = code, ["num"] = back }, data));
            data["changeInfo"] = new JsonObject { ["rewards"] = rewards };
            return Ok(data);
        },

        // num exp items (their useValue each) for a hero, whose level stops at the player's with a full bar.
        ["UsePropController/addHeroExp"] = r =>
        {
            JsonObject prop = FindBy(r.Account, "props", "playerPropId", r.Json["playerPropId"]);
            JsonObject hero = FindBy(r.Account, "heros", "playerHeroId", r.Json["playerHeroId"]);
            int num = int.Parse((string)r.Json["num"]), level = (int)hero["heroLevel"], playerLevel = (int)r.Account["player"]["level"];
            if (prop == null || (int)prop["num"] < num)
                return Err(1, "道具不足");
            int exp = (int)hero["exp"] + num * int.Parse((string)TextData("props")[(string)prop["propCode"]]["useValue"]);
            while (exp >= heroLevelExp[level - 1])
            {
                if (level >= playerLevel)
                {
                    exp = heroLevelExp[level - 1];
                    break;
                }
                exp -= heroLevelExp[level++ - 1];
            }
            hero["heroLevel"] = level;
            hero["exp"] = exp;
            hero["expUpgrade"] = heroLevelExp[level - 1];
            JsonObject data = new JsonObject();
            Changed(data, "heros", hero);
            Changed(data, "props", AddItem(r.Account, "props", (string)prop["propCode"], -num));
            return Ok(data);
        },

        ["PlayerEquipController/putOn"] = r => EquipChange(r, new[] { r.Json["playerEquipId"] }, null),
        ["PlayerEquipController/putOff"] = r => EquipChange(r, null, new[] { r.Json["equipCode"] }),
        ["PlayerEquipController/putOnAll"] = r => EquipChange(r, r.Json["playerEquipIds"].AsArray().ToArray(), null),
        ["PlayerEquipController/putOffAll"] = r => EquipChange(r, null, r.Json["equipCodes"].AsArray().ToArray()),

        // The hero's worn equipment (the bag's entry of that code, playerEquipId) takes its next star for one more of
        // it and strengthening stones.
        ["PlayerEquipController/upgradeStar"] = r =>
        {
            JsonObject hero = FindBy(r.Account, "heros", "playerHeroId", r.Json["playerHeroId"]);
            JsonObject spare = FindBy(r.Account, "equips", "playerEquipId", r.Json["playerEquipId"]);
            string code = (string)spare?["equipCode"], slot = equipSlots.Select(s => "initEquipCode" + s).FirstOrDefault(s => code != null && (string)hero[s] == code);
            if (slot == null || (int)spare["num"] < 1)
                return Err(1, "需要装备不足");
            int star = code[code.Length - 1] - '0', need = equipStarCost[(int)TextData("equip")[code]["equipQuality"] - 2, star - 1];
            string next = code.Substring(0, code.Length - 1) + (star + 1);
            if (TextData("equip")[next] == null)
                return Err(1, "装备星级已经达到上限");
            if (ItemCount(r.Account, "props", "dj_qhs") < need)
                return Err(1, "强化石不足");
            hero[slot] = next;
            JsonObject data = new JsonObject();
            Changed(data, "heros", hero);
            Changed(data, "equips", AddItem(r.Account, "equips", code, -1));
            Changed(data, "props", AddItem(r.Account, "props", "dj_qhs", -need));
            return Ok(data);
        },

        // A new formation of these heroes (playerHeroIds).
        ["PlayerFormationController/add"] = r =>
        {
            JsonObject formation = new JsonObject
            {
                ["playerFormationId"] = NewId(), ["playerId"] = r.Account["player"]["playerId"].DeepClone(), ["scene"] = 1, ["isDefault"] = 0
            };
            r.Account["formations"].AsArray().Add(formation);
            return Ok(new JsonObject { ["formations"] = new JsonArray(SetFormationHeros(r.Account, formation, r.Json["playerHeroIds"]).DeepClone()) });
        },

        ["PlayerFormationController/edit"] = r =>
        {
            JsonObject formation = FindBy(r.Account, "formations", "playerFormationId", r.Json["playerFormationId"]);
            if (formation == null)
                return Err(1, "没有此阵容");
            return Ok(new JsonObject { ["formations"] = new JsonArray(SetFormationHeros(r.Account, formation, r.Json["playerHeroIds"]).DeepClone()) });
        },

        // The story's default formation: setDefaultId becomes it, cancelDefaultId stops being it.
        ["PlayerFormationController/setRPGDefult"] = r =>
        {
            JsonArray changed = new JsonArray();
            foreach (string key in new[] { "cancelDefaultId", "setDefaultId" })
            {
                JsonObject formation = FindBy(r.Account, "formations", "playerFormationId", r.Json[key]);
                if (formation == null)
                    continue;
                formation["isDefault"] = key == "setDefaultId" ? 1 : 0;
                changed.Add(formation.DeepClone());
            }
            return Ok(new JsonObject { ["formations"] = changed });
        },
    };

    // The entry of an account's list (heros, props, equips, formations) whose field holds this value (a request's ids
    // come as text).
    static JsonObject FindBy(JsonObject account, string list, string field, JsonNode value)
    {
        return account[list].AsArray().Select(i => i.AsObject()).FirstOrDefault(i => value != null && i[field]?.ToString() == value.ToString());
    }

    static int ItemCount(JsonObject account, string list, string code)
    {
        return (int?)FindBy(account, list, list == "props" ? "propCode" : "equipCode", code)?["num"] ?? 0;
    }

    static JsonNode SysHero(string code)
    {
        return state["sysHeros"].AsArray().FirstOrDefault(h => (string)h["heroCode"] == code);
    }

    // Adds a copy of a changed entry to the reply's list of that name.
    static void Changed(JsonObject data, string list, JsonObject item)
    {
        if (data[list] == null)
            data[list] = new JsonArray();
        data[list].AsArray().Add(item.DeepClone());
    }

    static JsonObject RecruitState(JsonObject account)
    {
        long wait = ((long?)account["goldRecruitAt"] ?? 0) - DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        return new JsonObject { ["freeRecurit"] = (int?)account["freeRecruit"] ?? (int)state["freeRecruits"], ["goldRecurit"] = (int)Math.Max(0, wait) };
    }

    // times draws from the seed's recruit pool, given to the account; data.changeInfo.rewards lists them.
    static JsonObject Draw(JsonObject account, int times, JsonObject data)
    {
        JsonArray pool = state["recruitPool"].AsArray(), rewards = new JsonArray();
        for (int i = 0; i < times; i++)
            rewards.Add(Give(account, pool[recruitRandom.Next(pool.Count)].AsObject(), data));
        data["changeInfo"] = new JsonObject { ["rewards"] = rewards };
        return data;
    }

    // Gives one reward {type, code, num} (hero, prop or equip) and returns it as the client shows it: a hero the player
    // has already becomes num of its soul stones (heroToStone).
    static JsonObject Give(JsonObject account, JsonObject reward, JsonObject data)
    {
        string type = (string)reward["type"], code = (string)reward["code"];
        int num = (int?)reward["num"] ?? 1;
        if (type == "hero" && FindBy(account, "heros", "heroCode", code) == null)
        {
            JsonObject hero = SysHero(code).DeepClone().AsObject();
            hero["playerHeroId"] = NewId();
            account["heros"].AsArray().Add(hero);
            Changed(data, "heros", hero);
            return new JsonObject { ["type"] = type, ["code"] = code, ["num"] = 1 };
        }
        if (type == "hero")
        {
            type = "heroToStone";
            code = "hs_" + code;
        }
        string list = type == "equip" ? "equips" : "props";
        Changed(data, list, AddItem(account, list, code, num));
        return new JsonObject { ["type"] = type, ["code"] = code, ["num"] = num };
    }

    // Puts on these bag entries (playerEquipIds), each in its type's slot, the one worn there going back to the bag, or
    // takes off these worn codes, for the hero playerHeroId.
    static JsonObject EquipChange(Req r, JsonNode[] putOn, JsonNode[] putOff)
    {
        JsonObject hero = FindBy(r.Account, "heros", "playerHeroId", r.Json["playerHeroId"]);
        JsonObject data = new JsonObject();
        foreach (JsonNode id in putOn ?? new JsonNode[0])
        {
            JsonObject equip = FindBy(r.Account, "equips", "playerEquipId", id);
            if (equip == null || (int)equip["num"] < 1)
                return Err(1, "需要装备不足");
            string code = (string)equip["equipCode"], slot = "initEquipCode" + equipSlots[(int)TextData("equip")[code]["equipType"] - 1];
            if (hero[slot] != null)
                Changed(data, "equips", AddItem(r.Account, "equips", (string)hero[slot], 1));
            hero[slot] = code;
            Changed(data, "equips", AddItem(r.Account, "equips", code, -1));
        }
        foreach (JsonNode code in putOff ?? new JsonNode[0])
        {
            string slot = equipSlots.Select(s => "initEquipCode" + s).FirstOrDefault(s => (string)hero[s] == code?.ToString());
            if (slot == null)
                return Err(1, "武将没有此装备");
            hero[slot] = null;
            Changed(data, "equips", AddItem(r.Account, "equips", code.ToString(), 1));
        }
        Changed(data, "heros", hero);
        return Ok(data);
    }

    // A formation's heroes from their ids, with their codes and summed power.
    static JsonObject SetFormationHeros(JsonObject account, JsonObject formation, JsonNode ids)
    {
        List<JsonObject> heros = ids.AsArray().Select(id => FindBy(account, "heros", "playerHeroId", id)).Where(h => h != null).ToList();
        formation["playerHeroIds"] = string.Join("|", heros.Select(h => h["playerHeroId"].ToString()));
        formation["playerHeroCodes"] = string.Join("|", heros.Select(h => (string)h["heroCode"]));
        formation["sumPowerValue"] = heros.Sum(h => (int)h["powerValue"]);
        return formation;
    }
}
