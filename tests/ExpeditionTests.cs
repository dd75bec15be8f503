// Expedition, elite instance, tower and training jobs (J70–J79), played through the start's text screen against the
// server stand-in.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class ExpeditionTests
{
    /// <summary>
    /// State fetches the server's state over HTTP on every call, so this reads the player as the
    /// server stores it once Play has returned.
    /// </summary>
    static JsonNode Player(GameRun run) { return run.State["accounts"][0]["player"]; }

    static int Count(GameRun run, string code)
    {
        // Takes the num of the first prop whose propCode matches; a missing prop or a missing num
        // gives 0, so a count that starts at nothing can still be summed.
        return (int?)run.State["accounts"][0]["props"].AsArray().FirstOrDefault(i => (string)i["propCode"] == code)?["num"] ?? 0;
    }

    // The expedition opens at level 21 and the elite instances at 12 (uimenu.txt); more edits the seed further.
    static Action<JsonObject> AtLevel21(Action<JsonObject> more = null)
    {
        // The returned edit sets the level first and runs more afterwards, so more could still
        // change the level.
        return seed =>
        {
            seed["accounts"][0]["player"]["level"] = 21;
            // A null more leaves the level as the only change to the seed.
            if (more != null) more(seed);
        };
    }

    /// <summary>
    /// btnChange slides in the main page's second bar, which holds btnBattle.
    /// </summary>
    static readonly string[] ToExpedition = GameRun.Then(GameRun.ToMain, "click btnChange", "click btnBattle");

    // Three speed-ups of a fight run it to its end.
    static readonly string[] ToFightEnd = { "click btnSpeed", "wait 10", "wait 10", "wait 2", "wait 1" };

    /// <summary>
    /// screens[1] is the expedition page, [2] the first opponent, [3] the refusal of an empty team,
    /// [4] the victory page, and [5] the page again after the victory closes.
    /// </summary>
    [Fact]
    public void J70_FightsTheFirstStageWithAChosenTeamAndItsChestWaits()
    {
        using (GameRun run = new GameRun(AtLevel21()))
        {
            // The first startToFight comes before any hero is picked, which is what brings up the
            // empty-team prompt.
            string[] screens = run.Play(GameRun.Then(ToExpedition, "show", "click expedition_4_3(Clone)/btnFight", "show",
                "click opponentInfoVS_4_3_1(Clone)/btnFight", "click startToFight", "show", "click hero_1", "click hero_2", "click hero_3",
                "click startToFight").Concat(ToFightEnd).Append("show").Append("click victory_2_3_1(Clone)/btnClose").Append("show").ToArray()).Split("== ");
            Assert.Contains("currentLevel/currentLevellb: \"1\"", screens[1]);
            Assert.Contains("opponsObjs/10/GameObject/head/hero_icon(Clone): sprite=zhang_jiao_head", screens[1]);
            Assert.Contains("opponentInfoVS_4_3_1(Clone)/opponentName: \"黄巾力士\"", screens[2]);
            Assert.Contains("prompt(Clone)/info: \"该阵容不能为空，请至少保留一位武将\"", screens[3]);
            Assert.Contains("victory_2_3_1(Clone)/heroPictruePosition/2/fightOverHeroGameObject(Clone)", screens[4]);
            Assert.Contains("rewas/1/effectGameObject(Clone)/picture: sprite=bx_wait", screens[5]);
            // Winning stage 1 leaves currentLevel at 0 and currentReward at 1, which the page
            // draws as the waiting chest bx_wait on rewas/1.
            JsonNode pass = run.State["accounts"][0]["pass"];
            Assert.Equal(0, (int)pass["currentLevel"]);
            Assert.Equal(1, (int)pass["currentReward"]);
        }
    }

    [Fact]
    public void J71_OpensTheWaitingChestForItsRewardsAndTheNextStage()
    {
        // The seed makes the stage 2 chest the waiting one while currentLevel is 0.
        Action<JsonObject> chestWaits = seed => seed["accounts"][0]["pass"] = new JsonObject
        {
            ["currentLevel"] = 0, ["currentReward"] = 2, ["difficulty"] = 1, ["resetTimes"] = 0, ["oppoTroops"] = new JsonObject()
        };
        using (GameRun run = new GameRun(AtLevel21(chestWaits)))
        {
            // Tapping rewas/1 first checks that a chest which is not waiting opens no
            // dialogRewards; only rewas/2 pays out.
            string[] screens = run.Play(GameRun.Then(ToExpedition, "click rewas/1", "show", "click rewas/2", "show")).Split("== ");
            Assert.DoesNotContain("dialogRewards", screens[1]);
            Assert.Contains("银币 X[-] [ffc560]2000[-]", screens[2]);
            Assert.Contains("currentLevel/currentLevellb: \"3\"", screens[2]);
            Assert.Contains("rewas/2/GameObject/chest: sprite=m4_3baoxiangkai", screens[2]);
            // The sums in these tests take 12000 as the seeded silver, so this chest adds 2000.
            Assert.Equal(12000 + 2000, (int)Player(run)["silver"]);
            // Opening the chest also gives 2 dj_txd on top of the 5 in the seed.
            Assert.Equal(5 + 2, Count(run, "dj_txd"));
        }
    }

    [Fact]
    public void J72_ResetsOnceADayToTheFirstStage()
    {
        // With resetTimes at 0 the day's one reset is still free, and stage 4 shows that it has an
        // effect.
        Action<JsonObject> atStageFour = seed => seed["accounts"][0]["pass"] = new JsonObject
        {
            ["currentLevel"] = 4, ["currentReward"] = 0, ["difficulty"] = 1, ["resetTimes"] = 0, ["oppoTroops"] = new JsonObject()
        };
        using (GameRun run = new GameRun(AtLevel21(atStageFour)))
        {
            // screens[1] shows stage 4, [2] the confirm dialog, [3] stage 1 after the reset, and
            // [4] the refusal of the second reset on the same day.
            string[] screens = run.Play(GameRun.Then(ToExpedition, "show", "click expedition_4_3(Clone)/btnReset", "show",
                "click centerPanel/confirm", "show", "click expedition_4_3(Clone)/btnReset", "click centerPanel/confirm", "show")).Split("== ");
            Assert.Contains("currentLevel/currentLevellb: \"4\"", screens[1]);
            Assert.Contains("ConfirmRecruit(Clone)/centerPanel/top/info: \"是否选择刷新远征？\"", screens[2]);
            Assert.Contains("currentLevel/currentLevellb: \"1\"", screens[3]);
            Assert.DoesNotContain("ConfirmRecruit", screens[3]);
            Assert.Contains("redoHttpRequestDialog(Clone)/labelContent: \"今日重置次数已用完\"", screens[4]);
            Assert.Equal(1, (int)run.State["accounts"][0]["pass"]["currentLevel"]);
        }
    }

    /// <summary>
    /// Opens the wei kind of elite instance and its first difficulty, which leads to the instance's
    /// details.
    /// </summary>
    static readonly string[] ToInstanceInfo = GameRun.Then(GameRun.ToMain, "click btnChange", "click btnCopy", "click ims/wei",
        "click diffItems/1");

    [Fact]
    public void J73_BrowsesTheKindsTheirDifficultiesAndAnInstancesDetails()
    {
        using (GameRun run = new GameRun(AtLevel21()))
        {
            // Tapping shu first shows that no instanceChange page opens for it with this seed; the
            // page only appears once wei is tapped.
            string[] screens = run.Play(GameRun.Then(GameRun.ToMain, "click btnChange", "click btnCopy", "click ims/shu", "show", "click ims/wei",
                "show", "click diffItems/2", "show", "click diffItems/1", "show")).Split("== ");
            Assert.DoesNotContain("instanceChange_4_8_1", screens[1]);
            Assert.Contains("instanceChange_4_8_1(Clone)/leftTimeLB: \"今日还可挑战3次\"", screens[2]);
            Assert.Contains("diffItems/1/diffName: \"黄巾余营\"", screens[2]);
            Assert.Contains("diffItems/2/diffName: \"黄巾本阵\"", screens[2]);
            // 黄巾本阵 is locked: its collider is off, so the tap opens nothing.
            Assert.DoesNotContain("instanceInfo_4_8_2", screens[3]);
            Assert.Contains("instanceInfo_4_8_2(Clone)/storeDescLB: \"张角残部聚于山谷，劫掠乡里。\"", screens[4]);
            Assert.Contains("fightHeros/2/allHead(Clone)/itemPicture(Clone)/heroHead/hero_icon(Clone): sprite=zhang_jiao_head", screens[4]);
            Assert.Contains("rewards/1/heroHead/hero_icon(Clone): sprite=zhang_jiao_head", screens[4]);
            Assert.Contains("instanceInfo_4_8_2(Clone)/uiBTNTwo: [button]", screens[4]);
        }
    }

    [Fact]
    public void J74_EntersWithATeamHoldingItsHeroBeatsTheMapsGuardsAndLeavesWithItsRewards()
    {
        using (GameRun run = new GameRun(AtLevel21()))
        {
            // screens[1] is the 刘备 prompt, [2] the instance map, [3] the details opened from the
            // map, [4] the victory over the guard, [5] the cleared dialog, [6] the main page after
            // leaving, and [7] the map of the second difficulty.
            string[] screens = run.Play(GameRun.Then(ToInstanceInfo, "click uiBTNOne", "click hero_1", "click startToFight", "show",
                "click prompt(Clone)/btnClose", "click hero_2", "click startToFight", "wait 2", "show", "click btnInstanceInfo", "show",
                "click instanceInfo_4_8_2(Clone)/btnClose", "click heroParent/yudang", "wait 2", "click dialogRight(Clone)")
                .Concat(ToFightEnd).Concat(new[] { "click victory_2_3_1(Clone)/btnClose", "wait 2", "click heroParent/qushuai", "wait 3",
                "click dialogLeft(Clone)", "wait 10", "wait 10", "wait 10", "show", "click victory_2_3_1(Clone)/btnClose", "wait 2", "show",
                "click dialogSystem(Clone)", "click btnExitInstance", "wait 2", "show", "click btnCopy", "click ims/wei", "click diffItems/2",
                "click uiBTNOne", "click startToFight", "wait 2", "show" }).ToArray()).Split("== ");
            Assert.Contains("prompt(Clone)/info: \"刘备必须上阵\"", screens[1]);
            Assert.Contains("heroParent/qushuai/zhang_jiao: sprite=zhang_jiao_down", screens[2]);
            Assert.Contains("mainPage/opt3/btnExitInstance: [button]", screens[2]);
            // Details opened from inside the instance lack the enter button, and the try count
            // still reads 3 while the run is under way.
            Assert.DoesNotContain("instanceInfo_4_8_2(Clone)/uiBTNOne", screens[3]);
            Assert.Contains("instanceInfo_4_8_2(Clone)/leftTimeLB: \"今日还可挑战3次\"", screens[3]);
            Assert.Contains("victoryReward(Clone)/allHead(Clone)/itemPicture(Clone)/level: \"3000\"", screens[4]);
            Assert.Contains("dialogSystem(Clone)/content: \"副本已通关，点击退出副本返回。\"", screens[5]);
            Assert.DoesNotContain("heroParent/yudang", screens[5]);
            Assert.Contains("heroParent/lizhang", screens[6]);
            Assert.DoesNotContain("opt3", screens[6]);
            // Clearing 黄巾余营 opens the next difficulty, 黄巾本阵.
            Assert.Contains("mainPage/opt3/btnExitInstance: [button]", screens[7]);
            JsonNode instances = run.State["accounts"][0]["instances"];
            // The instance uses up one of its 3 daily tries, so 3 becomes 2, and its code 3101
            // becomes the first cleared entry.
            Assert.Equal(2, (int)instances["leftTimes"]["1"]);
            Assert.Equal("3101", (string)instances["cleared"][0]);
            Assert.Equal(12000 + 3000, (int)Player(run)["silver"]);
        }
    }

    [Fact]
    public void J75_SweepsAClearedInstanceAsVip2UntilNoTriesAreLeft()
    {
        // VIP 2, a cleared 3101 and one try left make the sweep allowed exactly once.
        Action<JsonObject> clearedOnce = seed =>
        {
            seed["accounts"][0]["player"]["vipLevel"] = 2;
            seed["accounts"][0]["instances"] = new JsonObject { ["leftTimes"] = new JsonObject { ["1"] = 1 }, ["cleared"] = new JsonArray("3101") };
        };
        using (GameRun run = new GameRun(AtLevel21(clearedOnce)))
        {
            // The second uiBTNTwo comes after that last try is spent and brings up the refusal.
            string[] screens = run.Play(GameRun.Then(ToInstanceInfo, "click uiBTNTwo", "show", "click dialogRewards(Clone)", "click uiBTNTwo",
                "show")).Split("== ");
            Assert.Contains("张角魂石 X[-] [ffc560]2[-]", screens[1]);
            Assert.Contains("instanceInfo_4_8_2(Clone)/leftTimeLB: \"今日已无挑战次数\"", screens[1]);
            Assert.Contains("prompt(Clone)/info: \"今日此副本挑战次数已用完\"", screens[2]);
            Assert.Equal(0, (int)run.State["accounts"][0]["instances"]["leftTimes"]["1"]);
            // The sweep adds 2 soul stones to the 12 in the seed.
            Assert.Equal(12 + 2, Count(run, "hs_zhang_jiao"));
        }
    }

    // The tower's first visit tells of it once.
    static readonly string[] ToTower = GameRun.Then(GameRun.ToMain, "click btnChange", "click btnTower", "click dialogSystem(Clone)");

    /// <summary>
    /// Writes the tower's level and levelMax into the seed; the page shows level + 1 as the floor
    /// being fought, so Tower(1, 3) shows 2.
    /// </summary>
    static Action<JsonObject> Tower(int level, int levelMax)
    {
        return seed => seed["accounts"][0]["tower"] = new JsonObject { ["level"] = level, ["levelMax"] = levelMax };
    }

    [Fact]
    public void J76_ShowsTheFloorsAroundTheCurrentOneAndAFloorsDetailsButNoneAboveIt()
    {
        // With levelMax 3, floor 4 is refused until floor 3 is passed, floor 1 reads as cleared,
        // and floor 2 is the one offered.
        using (GameRun run = new GameRun(Tower(1, 3)))
        {
            string[] screens = run.Play(GameRun.Then(ToTower, "show", "click towers/4/picture", "show", "click prompt(Clone)/btnClose",
                "click towers/1/picture", "show", "click towerInfo(Clone)/btnClose", "click towers/2/picture", "show")).Split("== ");
            Assert.Contains("tower(Clone)/currNumLB: \"2\"", screens[1]);
            Assert.Contains("tower(Clone)/historyMaxLB: \"3\"", screens[1]);
            Assert.Contains("towers/1/nameLB: \"已通关\"", screens[1]);
            Assert.Contains("towers/5/nameLB: \"第5层\"", screens[1]);
            Assert.Contains("prompt(Clone)/info: \"请先通过第3层后方可攻打\"", screens[2]);
            Assert.Contains("towerInfo(Clone)/bossNamelLB: \"张宝\"", screens[3]);
            Assert.Contains("towerInfo(Clone)/rewardLabels/0: \"500\"", screens[3]);
            Assert.Contains("towerInfo(Clone)/btn/Label: \"已通关\"", screens[3]);
            Assert.Contains("towerInfo(Clone)/infoNameLB: \"第2层\"", screens[4]);
            Assert.Contains("towerInfo(Clone)/btn/Label: \"出击！\"", screens[4]);
        }
    }

    [Fact]
    public void J77_FightsTheCurrentFloorWithAChosenTeamAndClearsIt()
    {
        // The default seed starts at the first floor; winning it raises levelMax to 1 and moves
        // the page on to floor 2.
        using (GameRun run = new GameRun())
        {
            string[] screens = run.Play(GameRun.Then(ToTower, "click tower(Clone)/btnFight", "click towerInfo(Clone)/btn", "click startToFight",
                "show", "click hero_1", "click startToFight").Concat(ToFightEnd).Append("show").Append("click victory_2_3_1(Clone)/btnClose")
                .Append("show").ToArray()).Split("== ");
            Assert.Contains("prompt(Clone)/info: \"该阵容不能为空，请至少保留一位武将\"", screens[1]);
            Assert.Contains("victory_2_3_1(Clone)/reward/RW/victoryReward(Clone)/allHead(Clone)/itemPicture(Clone)/level: \"500\"", screens[2]);
            Assert.Contains("tower(Clone)/currNumLB: \"2\"", screens[3]);
            Assert.Contains("towers/1/nameLB: \"已通关\"", screens[3]);
            // Floor 1 pays 500 silver, which the victory page shows.
            Assert.Equal(1, (int)run.State["accounts"][0]["tower"]["levelMax"]);
            Assert.Equal(12000 + 500, (int)Player(run)["silver"]);
        }
    }

    [Fact]
    public void J78_SweepsUpToTheLastWholeFiveOfTheBestFloorThenNoFurther()
    {
        // With levelMax 6 the sweep stops at 5, the last whole five, so it runs floors 2 to 5 from
        // level 1 and leaves level at 5 and the page on floor 6.
        using (GameRun run = new GameRun(Tower(1, 6)))
        {
            // The second btnQuickFight starts at level 5, which has reached the highest sweep
            // floor, so it is refused.
            string[] screens = run.Play(GameRun.Then(ToTower, "click btnQuickFight", "show", "click dialogRewards(Clone)", "click btnQuickFight",
                "show")).Split("== ");
            Assert.Contains("银币 X[-] [ffc560]2500[-]", screens[1]);
            Assert.Contains("tower(Clone)/currNumLB: \"6\"", screens[1]);
            Assert.Contains("prompt(Clone)/info: \"当前攻打层次已超过\\n最高扫荡层，不能扫荡\"", screens[2]);
            Assert.Equal(5, (int)run.State["accounts"][0]["tower"]["level"]);
            // The sum fits 500 silver per floor number: floors 2, 3, 4 and 5 give 1000, 1500, 2000
            // and 2500.
            Assert.Equal(12000 + 1000 + 1500 + 2000 + 2500, (int)Player(run)["silver"]);
        }
    }

    // At level 10, 50 vitality make 45 pills as the page counts them: 9 dj_yxd and no dj_txd.
    [Fact]
    public void J79_TrainingSpendsTheChosenVitalityForExpSilverAndPillsThenRefusesBelowTen()
    {
        // Level 10 and 50 vitality are enough for one full session, and none is left afterwards.
        using (GameRun run = new GameRun(seed => { seed["accounts"][0]["player"]["level"] = 10; seed["accounts"][0]["player"]["vitality"] = 50; }))
        {
            // The first show comes before btnAddTen, so moneyLB reads 900 for the page's opening
            // amount; that is 10 vitality if the rate holds.
            string[] screens = run.Play(GameRun.Then(GameRun.ToMain, "click btnChange", "click btnTrain", "show", "click btnAddTen", "show",
                "click training_4_2(Clone)/btnTrain", "show", "click dialogRewards(Clone)", "click training_4_2(Clone)/btnTrain", "show")).Split("== ");
            Assert.Contains("training_4_2(Clone)/moneyLB: \"900\"", screens[1]);
            Assert.Contains("training_4_2(Clone)/trainNumLB: \"50\"", screens[2]);
            Assert.Contains("training_4_2(Clone)/txdLB: \"0\"", screens[2]);
            Assert.Contains("training_4_2(Clone)/yxdLB: \"9\"", screens[2]);
            Assert.Contains("银心丹 X[-] [ffc560]9[-]", screens[3]);
            Assert.DoesNotContain("铜心丹", screens[3]);
            Assert.Contains("lbVitality: \"0\"", screens[3]);
            Assert.Contains("prompt(Clone)/info: \"您的体力不足10点，无法练兵\"", screens[4]);
            // All 50 vitality is spent, giving 50 exp, 4500 silver (90 a point, 900 per ten) and 9
            // dj_yxd on top of the 2 in the seed.
            Assert.Equal(0, (int)Player(run)["vitality"]);
            Assert.Equal(50, (int)Player(run)["exp"]);
            Assert.Equal(12000 + 4500, (int)Player(run)["silver"]);
            Assert.Equal(2 + 9, Count(run, "dj_yxd"));
        }
    }
}
