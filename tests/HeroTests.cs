// Heroes, equipment and teams (J46–J60), played through the start's text screen against the server stand-in.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Plays the hero, recruit, growth, equipment and formation screens through GameRun step lists and
/// checks both the screen text and the JSON state. HeroRun holds the shared pieces: a step list
/// that reaches the hero list, a seed edit that opens the recruit page, and readers that find
/// entries in account 0's heros, props, equips or formations arrays or count an account's holdings.
/// Tests split the played output at "== " markers to match each show, then read run.State through
/// HeroRun so that field and list names sit in one place.
/// </summary>
static class HeroRun
{
    /// <summary>
    /// Built once from GameRun.ToMain and shared by every test; callers pass it to Then rather than
    /// editing it.
    /// </summary>
    public static readonly string[] ToHeroList = GameRun.Then(GameRun.ToMain, "click heroList");

    // The recruit page opens once task 0104 reaches step 4.
    public static void TavernOpen(JsonObject seed) { Player(seed)["tasks"] = "{\"0101\":2,\"0104\":4}"; }

    /// <summary>
    /// Reads account 0 only; AsObject throws if the player node is not a JSON object.
    /// </summary>
    public static JsonObject Player(JsonObject seed) { return seed["accounts"][0]["player"].AsObject(); }

    /// <summary>
    /// Returns the first entry whose field, compared as text, equals value, or null if none does; a
    /// missing field gives null through ?. and never matches, and numeric ids such as
    /// playerFormationId are passed as strings like "21".
    /// </summary>
    public static JsonObject Entry(JsonObject state, string list, string field, string value)
    {
        return state["accounts"][0][list].AsArray().Select(i => i.AsObject()).FirstOrDefault(i => i[field]?.ToString() == value);
    }

    public static int Num(JsonObject state, string list, string code)
    {
        // Only the props list is keyed by propCode; any other list name is searched by equipCode,
        // and a missing entry or num gives 0, as zb_pj_1 does in J56 once it is worn.
        return (int?)Entry(state, list, list == "props" ? "propCode" : "equipCode", code)?["num"] ?? 0;
    }

    /// <summary>
    /// Null when account 0 does not own the hero, which J49 checks for zhang_bao.
    /// </summary>
    public static JsonObject Hero(JsonObject state, string code) { return Entry(state, "heros", "heroCode", code); }

    // Heroes, props and equipment an account holds, counted one by one.
    public static int Holdings(JsonObject account)
    {
        // Each hero counts once while props and equips count by num: one hero plus stacks of 3 and
        // 2 gives 6.
        return account["heros"].AsArray().Count + new[] { "props", "equips" }.Sum(l => account[l].AsArray().Sum(i => (int)i["num"]));
    }
}

public class HeroTests
{
    [Fact]
    public void J46_ListsOwnedHeroesAndSoulStonesAndFiltersThemByType()
    {
        using (GameRun run = new GameRun())
        {
            // Shows all heroes, then the attacker filter, then the mage filter; soul stones appear
            // in the grid as hs_ entries.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "show", "click sideBar/attacker", "show", "click sideBar/mage", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("gridHero(Clone)/liu_bei: [button]", shows[1]);
            // A stone stack with enough pieces is labelled 可合成, while a short one shows count over
            // need, such as 3/10.
            Assert.Contains("hs_zhang_jiao/allHead(Clone)/commonPostion(Clone)/two/greenBar(Clone)/barLabel: \"可合成\"", shows[1]);
            Assert.Contains("hs_zhang_bao/allHead(Clone)/commonPostion(Clone)/two/greenBar(Clone)/barLabel: \"3/10\"", shows[1]);
            Assert.Contains("gridHero(Clone)/guan_yu: [button]", shows[2]);
            Assert.Contains("gridHero(Clone)/zhang_fei: [button]", shows[2]);
            // The attacker filter keeps guan_yu and zhang_fei and drops liu_bei.
            Assert.DoesNotContain("gridHero(Clone)/liu_bei", shows[2]);
            Assert.Contains("sideBar/mage: [button] toggle=on", shows[3]);
            Assert.Contains("gridHero(Clone)/hs_zhang_bao: [button]", shows[3]);
            Assert.DoesNotContain("gridHero(Clone)/guan_yu", shows[3]);
        }
    }

    [Fact]
    public void J47_ShowsTheHeroesNotOwnedAndTheDetailsOfOne()
    {
        using (GameRun run = new GameRun())
        {
            // btnSysHero switches to heroes not owned, and zhang_bao opens its detail page.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click btnSysHero", "show", "click zhang_bao", "show"));
            Assert.Contains("gridHero(Clone)/zhang_jiao: [button]", screen);
            Assert.DoesNotContain("gridHero(Clone)/liu_bei", GameRun.Last(screen));
            Assert.Contains("heroInfoDetails_3_2_7(Clone)/heroName: \"张宝\"", screen);
            Assert.Contains("heroInfoDetails_3_2_7(Clone)/armyType: \"弓兵\"", screen);
            Assert.Contains("fates/1/name: \"苍天已死\"", screen);
        }
    }

    [Fact]
    public void J48_ShowsAHerosCardDetailsBiographyFatesAndStrategy()
    {
        using (GameRun run = new GameRun())
        {
            // Opens the card, details, biography, fates and strategy, closing each in turn, then
            // btnNextHero moves to the next hero.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "show", "click btnDetails", "show",
                "click heroInfoDetails_3_2_7(Clone)/btnClose", "click btnLife", "show", "click heroLife_3_2_8(Clone)/btnClose", "click fates", "show",
                "click fateInfo_3_2_6(Clone)/btnClose", "click skills", "show", "click strategyInfo3_2_3(Clone)/btnClose", "click btnNextHero", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("heroCard(Clone)/heroName: \"刘备\"", shows[1]);
            Assert.Contains("heroInfo_3_2_1(Clone)/armyType: \"枪兵\"", shows[1]);
            Assert.Contains("skills/1/name: \"仁德\"", shows[2]);
            Assert.Contains("heroLife_3_2_8(Clone)/otherName: \"玄德\"", shows[3]);
            Assert.Contains("fates/1/Sprite1/head/hero_icon(Clone): sprite=guan_yu_head", shows[4]);
            Assert.Contains("strategyInfo3_2_3(Clone)/bigKill: \"30怒气\"", shows[5]);
            // The hero after liu_bei is 张飞.
            Assert.Contains("heroCard(Clone)/heroName: \"张飞\"", shows[6]);
        }
        // A hero with no skills: its details page still goes on to the fates.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["heros"][0]["skills"] = ""))
            Assert.Contains("heroInfoDetails_3_2_7(Clone)/fates/1/name: \"桃园结义\"", run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click btnDetails", "show")));
    }

    [Fact]
    public void J49_RecruitsAHeroWithEnoughSoulStonesAndRefusesTooFew()
    {
        using (GameRun run = new GameRun())
        {
            // zhang_bao's stones fall short, so the tip asks for 7 more; back on the list,
            // zhang_jiao has enough and confirm recruits it.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click hs_zhang_bao", "show", "click btnPre", "click hs_zhang_jiao",
                "click confirm", "show"));
            Assert.Contains("labelTip: \"还需要7个魂石方可招募此武将\"", screen);
            Assert.Contains("getTheHeroShow_4_4_2(Clone)/heroName: \"张角\"", screen);
            Assert.Contains("gridHero(Clone)/zhang_jiao: [button]", GameRun.Last(screen));
            JsonObject state = run.State;
            // The recruit starts at level 1, 2 of its stones remain, and zhang_bao stays unowned.
            Assert.Equal(1, (int)HeroRun.Hero(state, "zhang_jiao")["heroLevel"]);
            Assert.Equal(2, HeroRun.Num(state, "props", "hs_zhang_jiao"));
            Assert.Null(HeroRun.Hero(state, "zhang_bao"));
        }
    }

    [Fact]
    public void J50_TavernRecruitsFromThePoolFreeThenForGoldAndAsksForGoldWhenShort()
    {
        // before is set inside the seed callback, so it counts holdings after TavernOpen and
        // before any draw.
        int before = 0;
        using (GameRun run = new GameRun(seed => { HeroRun.TavernOpen(seed); before = HeroRun.Holdings(seed["accounts"][0].AsObject()); }))
        {
            // One free draw, then one gold draw with each result dialog cancelled, then the
            // ten-draw button, which stops at the gold confirmation.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click btnRecruit", "show", "click freeBT", "wait 2", "show",
                "click btnCancel", "click oneGoldBT", "wait 2", "click btnCancel", "show", "click tenGoldBT", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("freeLastNum: \"3\"", shows[1]);
            // While the free draw is offered, the single-draw price reads 免费; later it reads 200.
            Assert.Contains("oneGoldLB: \"免费\"", shows[1]);
            Assert.Contains("freeLastNum: \"2\"", shows[2]);
            Assert.Contains("getTheHeros_4_4_1G(Clone)/scrollView/gridRecruitment(Clone)/gridPropItem(Clone)/allHead(Clone)", shows[2]);
            Assert.Contains("oneGoldLB: \"200\"", shows[3]);
            Assert.Contains("ConfirmRecruit(Clone)/centerPanel/confirm", shows[4]);
            JsonObject state = run.State;
            // One free draw brings freeRecruit to 2, and gold ends at 200.
            Assert.Equal(2, (int)state["accounts"][0]["freeRecruit"]);
            Assert.Equal(200, (int)state["accounts"][0]["player"]["gold"]);
            // Each draw gives a hero or at least one item.
            Assert.True(HeroRun.Holdings(state["accounts"][0].AsObject()) - before >= 2);
        }
    }

    [Fact]
    public void J51_J60_RecruitsTheSpecialHeroForItsGoldAndShowsItsRulesAndMeltings()
    {
        // 1000 gold without VIP: the price and the refusal are checked; the second run adds
        // vipLevel 6.
        using (GameRun run = new GameRun(seed => { HeroRun.TavernOpen(seed); HeroRun.Player(seed)["gold"] = 1000; }))
        {
            string[] toGod = GameRun.Then(HeroRun.ToHeroList, "click btnRecruit", "click godHeroBT");
            // recruitBT is refused for lack of VIP, then the rule page is opened.
            string screen = run.Play(GameRun.Then(toGod, "show", "click recruitBT", "show", "click btnPre", "click btnRule", "show"));
            Assert.Contains("godHeroInfo(Clone)/heroNameLB: \"张角\"", screen);
            Assert.Contains("godHeroInfo(Clone)/goldLB: \"X 400\"", screen);
            Assert.Contains("labelTip: \"VIP6方可招募神将\"", screen);
            Assert.Contains("ruleDescription_4_1_3(Clone)/titleLB: \"神将招募规则\"", screen);
            Assert.Contains("ruleDescription_4_1_3(Clone)/description: \"1、每周都有指定神将可以招募", screen);
            // A second Play in the same run starts again from ToMain and reaches the melting rules
            // through the bag.
            screen = run.Play(GameRun.Then(GameRun.ToMain, "click btnBag", "click btnMelting", "click btnRule", "show"));
            Assert.Contains("ruleDescription_4_1_3(Clone)/titleLB: \"熔炼规则\"", screen);
        }
        using (GameRun run = new GameRun(seed => { HeroRun.TavernOpen(seed); HeroRun.Player(seed)["gold"] = 1000; HeroRun.Player(seed)["vipLevel"] = 6; }))
        {
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click btnRecruit", "click godHeroBT", "click recruitBT", "wait 3", "show"));
            Assert.Contains("getTheHeroShow_4_4_2(Clone)/heroName: \"张角\"", screen);
            JsonObject state = run.State;
            // 1000 - 400 = 600 gold, matching the price shown as X 400.
            Assert.Equal(600, (int)state["accounts"][0]["player"]["gold"]);
            Assert.NotNull(HeroRun.Hero(state, "zhang_jiao"));
            // The recruit also leaves 40 dj_sxd in props.
            Assert.Equal(40, HeroRun.Num(state, "props", "dj_sxd"));
        }
    }
}

public class HeroGrowthTests
{
    [Fact]
    public void J52_ExpItemsRaiseTheLevelUpToThePlayersAndThenStop()
    {
        // Player level 6 is the cap for the hero's level.
        using (GameRun run = new GameRun(seed => HeroRun.Player(seed)["level"] = 6))
        {
            // Uses one dj_txd and then one dj_yxd, with a show after each.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click upHeroLevel", "click btn_dj_txd", "show",
                "click btn_dj_yxd", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("levelLB: \"LV6\"", shows[1]);
            Assert.Contains("expLB: \"50/70\"", shows[1]);
            // At the player's level the bar stops at 70/70 instead of carrying over, and dj_txd
            // becomes disabled.
            Assert.Contains("expLB: \"70/70\"", shows[2]);
            Assert.Contains("btn_dj_txd: [button, disabled]", shows[2]);
            JsonObject hero = HeroRun.Hero(run.State, "liu_bei");
            Assert.Equal(6, (int)hero["heroLevel"]);
            Assert.Equal(70, (int)hero["exp"]);
            // Each item use takes one from its stack: 4 dj_txd and 1 dj_yxd remain.
            Assert.Equal(4, HeroRun.Num(run.State, "props", "dj_txd"));
            Assert.Equal(1, HeroRun.Num(run.State, "props", "dj_yxd"));
        }
    }

    [Fact]
    public void J53_RaisesAStarForItsStonesAndPillsAndRefusesTooFewStones()
    {
        using (GameRun run = new GameRun())
        {
            // liu_bei's star raise fails for lack of stones; after both dialogs are closed, the
            // previous hero, guan_yu, is raised.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click upHeroStar", "click upStarBT", "show",
                "click prompt(Clone)/btnClose", "click heroUpgradeStar3_2_5(Clone)/btnClose", "click btnPrevHero", "click upHeroStar", "click upStarBT", "show"));
            Assert.Contains("prompt(Clone)/info: \"需要魂石不足\"", screen);
            // The raise cost shows as 40 guan_yu stones.
            Assert.Contains("HS_Name: \"[5e0000]关羽魂石[-]  [f9f6c1] X40[-]\"", GameRun.Last(screen));
            JsonObject state = run.State;
            // guan_yu reaches star 2 while liu_bei stays at 1; 5 stones and 10 pills remain.
            Assert.Equal(2, (int)HeroRun.Hero(state, "guan_yu")["starLevel"]);
            Assert.Equal(1, (int)HeroRun.Hero(state, "liu_bei")["starLevel"]);
            Assert.Equal(5, HeroRun.Num(state, "props", "hs_guan_yu"));
            Assert.Equal(10, HeroRun.Num(state, "props", "dj_sxd"));
        }
    }

    [Fact]
    public void J54_DecomposesAHeroBackToOneStarForFiftyGold()
    {
        // guan_yu at heros[1] is seeded at star 2 so decomposition has a star to take back.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["heros"][1]["starLevel"] = 2))
        {
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click guan_yu", "click upHeroStar", "click decomposeBtn", "show",
                "click BTN", "click confirm", "show"));
            // The decompose dialog offers 20 dj_sxd, and the result screen lists 20 guan_yu
            // stones.
            Assert.Contains("heroDecomposition(Clone)/getSXDNumLB: \"升星丹 X20\"", screen);
            Assert.Contains("rewardGameObject(Clone)/Label: \"[fff954]关羽魂石 X[-] [ffc560]20[-]\"", GameRun.Last(screen));
            JsonObject state = run.State;
            Assert.Equal(1, (int)HeroRun.Hero(state, "guan_yu")["starLevel"]);
            // Gold ends at 150 after decomposition and the star is back to 1.
            Assert.Equal(150, (int)state["accounts"][0]["player"]["gold"]);
            Assert.Equal(50, HeroRun.Num(state, "props", "dj_sxd"));
            Assert.Equal(45, HeroRun.Num(state, "props", "hs_guan_yu"));
        }
    }
}

public class EquipTeamTests
{
    [Fact]
    public void J55_PutsOnAHelmetThenTakesItOff()
    {
        using (GameRun run = new GameRun())
        {
            // Opens the helmet cell, puts on the first listed helmet, then opens the change view.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click cells/helmet", "click btnPutOn_1", "show",
                "click btnChange", "show"));
            Assert.Contains("rightEquipLabel/1/Label: \"+15\"", screen);
            Assert.Contains("equipChange_3_2_2(Clone)/body/equipName: \"铁盔\"", GameRun.Last(screen));
            Assert.Equal("zb_tk_1", (string)HeroRun.Hero(run.State, "liu_bei")["initEquipCodeHelmet"]);
            // Wearing a helmet takes it out of the equips count, leaving 2.
            Assert.Equal(2, HeroRun.Num(run.State, "equips", "zb_tk_1"));
            // The amulet slot beside it is empty: its picture opens nothing for the helmet.
            screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click cells/helmet", "click btnNextType", "click body/equipSprite", "show",
                "click btnPrevType", "click putOffBT"));
            Assert.DoesNotContain("prompt(Clone)", screen);
            Assert.DoesNotContain("equipUpgradeStar", screen);
            // Taking it off clears initEquipCodeHelmet and returns the piece, so the count is back
            // to 3.
            Assert.Null((string)HeroRun.Hero(run.State, "liu_bei")["initEquipCodeHelmet"]);
            Assert.Equal(3, HeroRun.Num(run.State, "equips", "zb_tk_1"));
        }
    }

    [Fact]
    public void J56_PutsOnTheBestOfEachTypeAndTakesAllOff()
    {
        using (GameRun run = new GameRun())
        {
            // btnPutOnAll fills each slot from the equips list.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click btnPutOnAll", "show"));
            Assert.Contains("cells/armor/allHead(Clone)/itemPicture(Clone)/itemPicture: sprite=zb_pj_", screen);
            Assert.Contains("cells/helmet/allHead(Clone)/itemPicture(Clone)/itemPicture: sprite=zb_tk_", screen);
            JsonObject hero = HeroRun.Hero(run.State, "liu_bei");
            Assert.Equal("zb_pj_1", (string)hero["initEquipCodeArmor"]);
            Assert.Equal("zb_tk_1", (string)hero["initEquipCodeHelmet"]);
            // The zb_pj_1 count falls to 0 once it is worn.
            Assert.Equal(0, HeroRun.Num(run.State, "equips", "zb_pj_1"));
            // btnPutOffAll empties the slots and returns the pieces: the armor code becomes null
            // and the helmets are back to 3.
            screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click btnPutOffAll", "show"));
            Assert.DoesNotContain("cells/armor/allHead", screen);
            Assert.Null((string)HeroRun.Hero(run.State, "liu_bei")["initEquipCodeArmor"]);
            Assert.Equal(3, HeroRun.Num(run.State, "equips", "zb_tk_1"));
        }
    }

    [Fact]
    public void J57_RaisesTheWornHelmetsStarThenLacksASpareAndRaisesTheGlaivesStar()
    {
        // Adds 40 dj_qhs to props so the raises can be paid for.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["props"].AsArray().Add(new JsonObject { ["playerPropId"] = 86, ["propCode"] = "dj_qhs", ["num"] = 40 })))
        {
            // Puts on a helmet, opens its upgrade, raises it once, then tries again.
            string screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click liu_bei", "click cells/helmet", "click btnPutOn_1", "click btnChange",
                "click body/equipSprite", "show", "click btnUpStar", "show", "click btnUpStar", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("needQHSNumber: \"[5e0000]强化石[-]   X10\"", shows[1]);
            Assert.Contains("rightEquipInfo/1/value: \" +35\"", shows[2]);
            // The second raise fails for lack of a spare helmet even though stones remain.
            Assert.Contains("prompt(Clone)/info: \"需要装备不足\"", shows[3]);
            JsonObject state = run.State;
            // The worn code becomes zb_tk_2, one spare zb_tk_1 is used up (1 left) and 10 stones
            // are paid (30 left).
            Assert.Equal("zb_tk_2", (string)HeroRun.Hero(state, "liu_bei")["initEquipCodeHelmet"]);
            Assert.Equal(1, HeroRun.Num(state, "equips", "zb_tk_1"));
            Assert.Equal(30, HeroRun.Num(state, "props", "dj_qhs"));
            // Raises guan_yu's weapon in the same run; its code goes from the _1 to the _2 suffix.
            screen = run.Play(GameRun.Then(HeroRun.ToHeroList, "click guan_yu", "click cells/weapon", "click btnPutOn_1", "click btnChange",
                "click body/equipSprite", "click btnUpStar", "show"));
            Assert.Contains("rightEquipInfo/1/value: \" +180\"", screen);
            Assert.Equal("zb_qlyyd_2", (string)HeroRun.Hero(run.State, "guan_yu")["initEquipCodeWeapon"]);
        }
    }

    [Fact]
    public void J58_EditsAndAddsFormationsAndKeepsAFormationFromEmptying()
    {
        // Removes formations[2] so a third team can be created.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["formations"].AsArray().RemoveAt(2)))
        {
            // Empties team1 by tapping all three portraits, which start refuses; hero_1 then saves
            // it, and team3 is made with hero_2 and hero_3.
            string screen = run.Play(GameRun.Then(GameRun.ToMain, "click btnArmy", "click team1",
                "click heroTeamChange_3_5_1(Clone)/heroPictrue/1", "click heroTeamChange_3_5_1(Clone)/heroPictrue/2",
                "click heroTeamChange_3_5_1(Clone)/heroPictrue/3", "click startToFight", "show", "click prompt(Clone)/btnClose",
                "click hero_1", "click startToFight", "click team3", "click hero_2", "click hero_3", "click startToFight", "show"));
            Assert.Contains("prompt(Clone)/info: \"该阵容不能为空，请至少保留一位武将\"", screen);
            Assert.Contains("team1/powerValue: \"320\"", GameRun.Last(screen));
            Assert.Contains("team3/powerValue: \"610\"", GameRun.Last(screen));
            JsonObject state = run.State;
            // Formation 21 now holds only guan_yu.
            Assert.Equal("guan_yu", (string)HeroRun.Entry(state, "formations", "playerFormationId", "21")["playerHeroCodes"]);
            // The new formation takes index 2, where the removed one was.
            JsonObject added = state["accounts"][0]["formations"][2].AsObject();
            Assert.Equal("liu_bei|zhang_fei", (string)added["playerHeroCodes"]);
            // playerHeroIds follows the same order as playerHeroCodes, joined by "|".
            Assert.Equal("11|13", (string)added["playerHeroIds"]);
        }
    }

    [Fact]
    public void J59_MakesAnotherFormationTheDefault()
    {
        using (GameRun run = new GameRun())
        {
            // Saves team2 with hero_1, then taps its default marker.
            string screen = run.Play(GameRun.Then(GameRun.ToMain, "click btnArmy", "click team2", "click hero_1", "click startToFight",
                "click team2/defaultSprite", "show"));
            // The marker appears as a button only on a team that is not the default: team1 now
            // shows it and team2 does not.
            Assert.Contains("team1/defaultSprite: [button]", GameRun.Last(screen));
            Assert.DoesNotContain("team2/defaultSprite", GameRun.Last(screen));
            JsonObject state = run.State;
            // isDefault moves from formation 21 to 22.
            Assert.Equal(0, (int)HeroRun.Entry(state, "formations", "playerFormationId", "21")["isDefault"]);
            Assert.Equal(1, (int)HeroRun.Entry(state, "formations", "playerFormationId", "22")["isDefault"]);
        }
    }
}
