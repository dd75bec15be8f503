// Bag and item jobs (J36–J45), played through the start's text screen against the server stand-in.
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class BagTests
{
    /// <summary>
    /// Every bag test starts from this path: the main-screen path GameRun.ToMain with one more
    /// click on btnBag. Each test then appends only its own steps.
    /// </summary>
    static readonly string[] ToBag = GameRun.Then(GameRun.ToMain, "click btnBag");

    // The seeded player's prop or equipment count ("props" or "equips").
    static int Count(GameRun run, string list, string code)
    {
        // Any list name other than "props" is matched by equipCode. A misspelt list name therefore
        // searches the equipment rather than failing.
        string key = list == "props" ? "propCode" : "equipCode";
        // Reads the first account in the state left after play. First throws if no entry has the
        // code, so an assertion of 0 passes only if the entry stays in the list with num 0, as
        // J37, J42 and J43 expect.
        return (int)run.State["accounts"][0][list].AsArray().First(i => (string)i[key] == code)["num"];
    }

    /// <summary>
    /// The first account's player node, read after play for silver, vitality and honor.
    /// </summary>
    static JsonNode Player(GameRun run) { return run.State["accounts"][0]["player"]; }

    static void SetCount(JsonObject seed, string list, string code, int num)
    {
        string key = list == "props" ? "propCode" : "equipCode";
        // Writes into the seed before the run starts, so the bag opens with the changed count.
        // Like Count, it throws when the code is not in the list.
        seed["accounts"][0][list].AsArray().First(i => (string)i[key] == code)["num"] = num;
    }

    [Fact]
    public void J36_ListsEverythingThenEachTabAndShowsTheChosenItem()
    {
        using (GameRun run = new GameRun())
        {
            // Splitting on "== " puts whatever precedes the first show in screens[0]. After that,
            // screens[1] is the full bag, then come the equip tab, zb_tj_2 chosen, the stone tab
            // and the special tab.
            string[] screens = run.Play(GameRun.Then(ToBag, "show", "click sideBar/equip", "show", "click zb_tj_2", "show",
                "click sideBar/stone", "show", "click sideBar/special", "show")).Split("== ");
            // The first screen lists props and equipment together, and shows the name of dj_hcf in
            // its detail.
            Assert.Contains("gridProp(Clone)/dj_hcf/", screens[1]);
            Assert.Contains("gridProp(Clone)/zb_tj_1/", screens[1]);
            Assert.Contains("ulName: \"回城符\"", screens[1]);
            // The equip tab drops props such as dj_hcf.
            Assert.DoesNotContain("gridProp(Clone)/dj_hcf/", screens[2]);
            Assert.Contains("ulName: \"铁剑\"", screens[3]);
            // Choosing zb_tj_2 shows its name, its first star and an enabled decompose button,
            // which J42 goes on to press.
            Assert.Contains("equipInfoStarPosition/star(Clone)/1: sprite=m0_xing1", screens[3]);
            Assert.Contains("decompsitionBtn: [button]", screens[3]);
            Assert.Contains("infoSpritePostion/hero_icon(Clone): sprite=zhang_fei_head", screens[4]);
            // The stone tab no longer lists zb_tj_1, yet its detail carries a hero head.
            Assert.DoesNotContain("gridProp(Clone)/zb_tj_1/", screens[4]);
            // The special tab is empty: no grid item and no name label at all.
            Assert.DoesNotContain("gridProp(Clone)/", screens[5]);
            Assert.DoesNotContain("ulName", screens[5]);
        }
    }

    [Fact]
    public void J37_SellsAPropNoMoreThanTheCountOwned()
    {
        using (GameRun run = new GameRun())
        {
            // Three presses of btnAdd end on 3 with a total of 300, so one dj_hcf sells for 100.
            // Three is the whole stock: in J39, using one of them leaves 2.
            string screen = run.Play(GameRun.Then(ToBag, "click dj_hcf", "click sellBtn", "click btnAdd", "click btnAdd", "click btnAdd",
                "show", "click sellBT", "show"));
            Assert.Contains("lbNum: \"3\"", screen);
            Assert.Contains("lbTotalPrice: \"300\"", screen);
            // After the sale the last screen no longer lists dj_hcf, while the state keeps its
            // entry with num 0.
            Assert.DoesNotContain("gridProp(Clone)/dj_hcf/", GameRun.Last(screen));
            Assert.Equal(0, Count(run, "props", "dj_hcf"));
            // Silver rises by exactly the total shown: 12000 at the start plus 300 gives 12300.
            Assert.Equal(12300, (int)Player(run)["silver"]);
        }
    }

    [Fact]
    public void J38_SellsEquipment()
    {
        using (GameRun run = new GameRun())
        {
            // btnWhole selects the whole stock and btnMinus takes one back, so all but one zb_tk_1
            // is sold.
            string screen = run.Play(GameRun.Then(ToBag, "click sideBar/equip", "click zb_tk_1", "click sellBtn", "click btnWhole",
                "click btnMinus", "click sellBT", "show"));
            Assert.Contains("ulNum: \"1\"", GameRun.Last(screen));
            Assert.Equal(1, Count(run, "equips", "zb_tk_1"));
            // Silver again ends at 12300, so this sale also earns 300 over the starting 12000.
            Assert.Equal(12300, (int)Player(run)["silver"]);
        }
    }

    [Fact]
    public void J39_ReturnCityAndTeleportCharmsMoveThePlayerAndTheInvisibilityCharmIsSpent()
    {
        using (GameRun run = new GameRun(seed =>
        {
            // The recorded and the marked position are the same spot. The return charm leaves the
            // grass map and the teleport charm brings the player back to it.
            seed["accounts"][0]["player"]["recordPosition"] = "010000:5,1";
            seed["accounts"][0]["player"]["markPosition"] = "010000:5,1";
        }))
        {
            // Screens in order: 1 is the main map, 2 the return charm's prompt, 3 after returning,
            // 4 the teleport prompt naming the marked field, 5 after teleporting, and 6 after
            // spending the invisibility charm.
            string[] screens = run.Play(GameRun.Then(GameRun.ToMain, "show", "click btnBag", "click dj_hcf", "click useBtn", "show",
                "click useBT", "wait 1", "show", "click btnBag", "click dj_sxf", "click useBtn", "show", "click useBT", "wait 1", "show",
                "click btnBag", "click dj_ysf", "click useBtn", "click useBT", "show")).Split("== ");
            Assert.Contains("sprite=yw_grass", screens[1]);
            Assert.Contains("infoLB: \"您将使用一张回城符，回到\\n[ff4400]涿县[-] \"", screens[2]);
            Assert.DoesNotContain("sprite=yw_grass", screens[3]);
            Assert.Contains("[ff4400]涿郡野外[-]", screens[4]);
            Assert.Contains("sprite=yw_grass", screens[5]);
            // ulNum 1 is the invisibility charm's stock shown after one was spent.
            Assert.Contains("ulNum: \"1\"", screens[6]);
            // dj_hcf drops from the 3 that J37 sells to 2: exactly one return charm was used.
            Assert.Equal(2, Count(run, "props", "dj_hcf"));
            Assert.Equal(1, Count(run, "props", "dj_sxf"));
            Assert.Equal(1, Count(run, "props", "dj_ysf"));
            // Neither charm rewrites recordPosition.
            Assert.Equal("010000:5,1", (string)Player(run)["recordPosition"]);
        }
    }

    [Fact]
    public void J40_UsesOneVitalityPotionThenTenThenIsRefusedTenMore()
    {
        // Twelve potions allow one single use and one use of ten, leaving 1, too few for a second
        // use of ten.
        using (GameRun run = new GameRun(seed => SetCount(seed, "props", "dj_tili", 12)))
        {
            // The three clicks are replayed whole for each batch of ten.
            string[] useTen = { "click dj_tili", "click useBtn", "click useTenBT" };
            // Then returns an array. Concat and Append add the two batches, each followed by a
            // show, and ToArray turns the sequence back into the array Play takes.
            string screen = run.Play(GameRun.Then(ToBag, "click dj_tili", "click useBtn", "click useBT", "show")
                .Concat(useTen).Append("show").Concat(useTen).Append("show").ToArray());
            string[] screens = screen.Split("== ");
            // One potion gives 90 and ten more give 190. Each potion adds 10, so vitality started
            // at 80.
            Assert.Contains("lbVitality: \"90\"", screens[1]);
            Assert.Contains("lbVitality: \"190\"", screens[2]);
            // The third screen holds the shortage refusal, since 12 − 1 − 10 = 1 potion is left.
            Assert.Contains("labelContent: \"道具数量不足\"", screens[3]);
            Assert.Equal(1, Count(run, "props", "dj_tili"));
            Assert.Equal(190, (int)Player(run)["vitality"]);
        }
    }

    [Fact]
    public void J40_APotionThatWouldPassTheVitalityCapIsNotUsed()
    {
        // 495 + 10 = 505 passes the cap of 500 named in the message, so even one potion is
        // refused.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["player"]["vitality"] = 495))
        {
            string screen = run.Play(GameRun.Then(ToBag, "click dj_tili", "click useBtn", "click useBT", "show"));
            Assert.Contains("使用后将超过体力上限（500），请减少使用数量", GameRun.Last(screen));
            // The count stays at the 2 held before, since nothing is spent on refusal.
            Assert.Equal(2, Count(run, "props", "dj_tili"));
        }
    }

    [Fact]
    public void J41_FeedsAHeroAnExpPotionUntilItsLevelIsFull()
    {
        using (GameRun run = new GameRun())
        {
            // One press on colliderKuang#2 leaves propNum 4. The hero's bar then reads full and
            // the box is disabled, so no more potions can go to that hero.
            string screen = GameRun.Last(run.Play(GameRun.Then(ToBag, "click dj_txd", "click useBtn", "click colliderKuang#2", "show")));
            Assert.Contains("propNum: \"4\"", screen);
            Assert.Contains("greenBar(Clone)/barLabel: \"已满\"", screen);
            Assert.Contains("colliderKuang: [button, disabled]", screen);
            Assert.Equal(4, Count(run, "props", "dj_txd"));
            // liu_bei is found by heroCode. Only a positive exp is asserted, not an exact amount.
            JsonNode hero = run.State["accounts"][0]["heros"].AsArray().First(h => (string)h["heroCode"] == "liu_bei");
            Assert.True((int)hero["exp"] > 0);
        }
    }

    [Fact]
    public void J42_DecomposesATwoStarEquipmentIntoOneStarCopiesAndStones()
    {
        using (GameRun run = new GameRun())
        {
            // Decomposing goes through BTN and then confirm. The first show is the preview,
            // listing 10 strengthening stones.
            string screen = run.Play(GameRun.Then(ToBag, "click zb_tj_2", "click decompsitionBtn", "show", "click BTN", "click confirm", "show"));
            Assert.Contains("getQHSNumLB: \"强化石 X10\"", screen);
            // The reward window lists two copies of 铁剑, the one-star zb_tj_1.
            Assert.Contains("Label: \"[fff954]铁剑 X[-] [ffc560]2[-]\"", GameRun.Last(screen));
            Assert.DoesNotContain("equipDecomposition(Clone)", GameRun.Last(screen));
            Assert.Equal(0, Count(run, "equips", "zb_tj_2"));
            // zb_tj_1 rises to 3: one held before plus the two copies made.
            Assert.Equal(3, Count(run, "equips", "zb_tj_1"));
            Assert.Equal(10, Count(run, "props", "dj_qhs"));
            // Silver falls from 12000 to 11000, so a decomposition costs 1000. That is why 500 in
            // the next test is too little.
            Assert.Equal(11000, (int)Player(run)["silver"]);
        }
    }

    [Fact]
    public void J42_DecomposingWithTooLittleSilverIsRefusedBeforeAsking()
    {
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["player"]["silver"] = 500))
        {
            // With 500 silver the refusal appears right after BTN. No confirmation is ever opened,
            // and zb_tj_2 stays.
            string screen = GameRun.Last(run.Play(GameRun.Then(ToBag, "click zb_tj_2", "click decompsitionBtn", "click BTN", "show")));
            Assert.Contains("info: \"银币不足\"", screen);
            Assert.DoesNotContain("ConfirmRecruit", screen);
            Assert.Equal(1, Count(run, "equips", "zb_tj_2"));
        }
    }

    [Fact]
    public void J43_ConvertsAHerosEquipmentToHonor()
    {
        using (GameRun run = new GameRun())
        {
            // Two presses of btnAdd select 2, and the preview shows 2000 honor, 1000 for each
            // item.
            string screen = run.Play(GameRun.Then(ToBag, "click zb_qlyyd_1", "click toHonorBtn", "click btnAdd", "click btnAdd", "show",
                "click btnToHonor", "click confirm", "show"));
            Assert.Contains("numLB: \"2\"", screen);
            Assert.Contains("getHonorLB: \"2000\"", screen);
            Assert.Contains("currHonor: \"2000\"", GameRun.Last(screen));
            Assert.Equal(0, Count(run, "equips", "zb_qlyyd_1"));
            // Honor ends equal to the 2000 gained, so it started at 0. zb_qlyyd_1 reaching 0 means
            // both items were converted.
            Assert.Equal(2000, (int)Player(run)["honor"]);
        }
    }

    [Fact]
    public void J44_MeltsFiveEquipmentsOnceAllFiveSlotsAreFilled()
    {
        using (GameRun run = new GameRun())
        {
            // One zb_tk_1 alone brings the five-item tip. After btnPre, btnFastPut fills every
            // slot up to item_5 and the cost reads 3000.
            string screen = run.Play(GameRun.Then(ToBag, "click btnMelting", "click zb_tk_1", "click btnMel", "show", "click btnPre",
                "click btnFastPut", "show", "click btnMel", "wait 3", "show"));
            Assert.Contains("labelTip: \"需要放入5件装备后才可熔炼\"", screen);
            Assert.Contains("items/item_5/allHead(Clone)/itemPicture(Clone)/itemPicture: sprite=zb_tk_", screen);
            Assert.Contains("labelCost: \"3000\"", screen);
            // After the three-second wait, the large slot holds a zb_bs_ item, and state gains one
            // zb_bs_1.
            Assert.Contains("bigItem/allHead(Clone)/itemPicture(Clone)/itemPicture: sprite=zb_bs_", GameRun.Last(screen));
            Assert.Equal(0, Count(run, "equips", "zb_tk_1"));
            Assert.Equal(1, Count(run, "equips", "zb_bs_1"));
            // 12000 − 3000 = 9000: the melt charges exactly the cost shown.
            Assert.Equal(9000, (int)Player(run)["silver"]);
        }
    }

    [Fact]
    public void J45_ShowsThePropAndTheEquipmentOfAMailsRewards()
    {
        // The first mail gains an equipment reward beside its existing one. The mail opened then
        // lists a prop at isd/1 and the added zb_tj_1 at isd/2.
        using (GameRun run = new GameRun(seed => seed["mails"][0]["rewards"].AsArray().Add(new JsonObject { ["type"] = "equip", ["code"] = "zb_tj_1", ["num"] = 1 })))
        {
            string[] screens = run.Play(GameRun.Then(GameRun.ToMain, "click btnEmail", "click mailGameObject(Clone)#3", "click isd/1", "show",
                "click itemDetails(Clone)/btnClose", "click isd/2", "show")).Split("== ");
            Assert.Contains("itemDetails(Clone)/nameLB: \"回城符\"", screens[1]);
            Assert.Contains("itemDetails(Clone)/infoLB: \"使用后立即返回出生的城镇。\"", screens[1]);
            Assert.Contains("itemDetails(Clone)/nameLB: \"铁剑\"", screens[2]);
            Assert.Contains("equipInfoLBs/0: \"物攻 +20\"", screens[2]);
            // Equipment details carry stat lines in equipInfoLBs instead of the prop's infoLB
            // text.
            Assert.DoesNotContain("infoLB", screens[2]);
        }
    }
}
