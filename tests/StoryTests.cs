// World map, story and quest jobs (J14–J35), played through the start's text screen against the server stand-in.
using System;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Each test builds a GameRun, optionally with an action that edits the seed JSON before play, and
/// plays a script of text commands from the main map through Main. It then checks the returned
/// screen text and the account state the run saved. The screen string is split on its "== "
/// markers, so index n is the nth snapshot taken by a "show" step, and GameRun.Last takes the final
/// one. Seeds edit only accounts[0], where tasks is a JSON object stored as a string and positions
/// read "map:x,y". Every run sits in a using block, so each test gets a fresh state.
/// </summary>
public class StoryTests
{
    // Tiles are laid out row by row, ten to a row on both maps; `#N` counts from 1.
    static string Tile(int x, int y) { return "backgroundParent(Clone)/grandRoot(Clone)#" + (y * 10 + x + 1); }

    // Guan Yu's script (task 0101 at order 2): talks, Zhang Fei walks up, Guan Yu joins, task 0101 ends with rewards and
    // the new tasks 0102 and 1002, then the pointer shows the quest log.
    internal static readonly string[] GuanYu = { "click heroParent/guanyu", "wait 3", "click dialogRight(Clone)", "click dialogLeft(Clone)", "wait 2",
        "click dialogRight(Clone)", "wait 1", "click dialogLeft(Clone)", "click dialogSystem(Clone)", "wait 1", "show", "click dialogRewards(Clone)",
        "wait 2", "show", "click dialogNewTask(Clone)", "wait 2", "show", "click dialogNewTask(Clone)", "wait 2" };

    /// <summary>
    /// Prefixes every script with GameRun.ToMain so play begins on the main map. Because of params,
    /// a whole array such as GuanYu can be passed as it stands.
    /// </summary>
    static string[] Main(params string[] more) { return GameRun.Then(GameRun.ToMain, more); }

    /// <summary>
    /// Builds a seed edit for one field of the first account's player. For example,
    /// Player("silver", 500) sets silver to 500 before the run starts, using JsonNode's implicit
    /// conversions from string and int.
    /// </summary>
    static Action<JsonObject> Player(string field, JsonNode value) { return seed => seed["accounts"][0]["player"][field] = value; }

    /// <summary>
    /// Reads the first account from run.State after play, to check what the script saved.
    /// </summary>
    static JsonNode Account(GameRun run) { return run.State["accounts"][0]; }

    [Fact]
    public void J14_TappingATileWalksThereAndTappingAnNpcWalksUpAndTalks()
    {
        using (GameRun run = new GameRun())
        {
            // Tile(5, 7) resolves to "#76" (7*10+5+1). The first snapshot holds the investigation
            // text after turning right, and the last one holds the NPC's reply after walking up to
            // him.
            string screen = run.Play(Main("click " + Tile(5, 7), "wait 3", "click btnRight", "click btnInvestigate", "show", "click dialogSystem(Clone)",
                "click heroParent/lizhang", "wait 3", "show"));
            Assert.Contains("dialogSystem(Clone)/content: \"一口古井，井水清澈见底。\"", screen);
            Assert.Contains("heroName: \"里长:\"", GameRun.Last(screen));
            Assert.Contains("content: \"... （无话可说）\"", GameRun.Last(screen));
        }
    }

    [Fact]
    public void J15_TheDPadTurnsTheHero()
    {
        using (GameRun run = new GameRun())
        {
            // The left-facing sprite is searched in the whole text because it appears only in the
            // first snapshot. The up-facing check uses Last, so it must be the final facing.
            string screen = run.Play(Main("click btnLeft", "show", "click btnUp", "show"));
            Assert.Contains("heroParent/liu_bei/liu_bei: sprite=liu_bei_left_01", screen);
            Assert.Contains("heroParent/liu_bei/liu_bei: sprite=liu_bei_up_01", GameRun.Last(screen));
        }
    }

    [Fact]
    public void J16_InvestigatingTalksToTheNpcInFrontAndFindsNothingElsewhere()
    {
        // The hero starts at (7,4) on map 010100 and is not yet facing Guan Yu.
        using (GameRun run = new GameRun(Player("recordPosition", "010100:7,4")))
        {
            string screen = run.Play(Main("click btnInvestigate", "show", "click btnUp", "click btnInvestigate", "show"));
            // The first snapshot, taken before turning up, must hold no dialog objects at all;
            // only after btnUp does investigating reach Guan Yu's line.
            Assert.DoesNotContain("dialogParent/", screen.Split("== ")[1]);
            Assert.Contains("content: \"在下关羽，字云长。", GameRun.Last(screen));
        }
        // On map 010000 at (7,8), investigating to the right meets no NPC and shows the "found
        // nothing" system message instead.
        using (GameRun run = new GameRun(Player("recordPosition", "010000:7,8")))
            Assert.Contains("content: \"仔细调查了一番，但是没有收获\"", run.Play(Main("click btnRight", "click btnInvestigate", "show")));
    }

    [Fact]
    public void J17_TheExitTakesTheHeroOutWhereTheSpawnEventPlaysItsPoem()
    {
        using (GameRun run = new GameRun(seed =>
        {
            // This is the task state that GuanYu's script leaves in J20, minus task 1002: task
            // 0101 is at order 3 and task 0102 at order 1.
            seed["accounts"][0]["player"]["tasks"] = "{\"0101\":3,\"0102\":1}";
            seed["accounts"][0]["player"]["recordPosition"] = "010100:5,8";
        }))
        {
            // Tile(5, 9) is "#96", the tile just below the seeded (5,8). Walking there leaves the
            // city, and the last snapshot shows the wild map's chihou together with the spawn
            // poem. The doubled backslash matches a literal \n in the screen text.
            string screen = GameRun.Last(run.Play(Main("click " + Tile(5, 9), "wait 3", "show")));
            Assert.Contains("heroParent/chihou", screen);
            Assert.Contains("dialogPoem(Clone)/content: \"苍天已死，黄天当立，\\n岁在甲子，天下大吉。\"", screen);
        }
    }

    [Fact]
    public void J18_AutoWalkGoesToTheCurrentQuestsNpc()
    {
        using (GameRun run = new GameRun())
        {
            // With the default seed, auto-walk reaches Guan Yu, and his opening line is the proof
            // that it walked to the current quest's NPC.
            string screen = GameRun.Last(run.Play(Main("click btnAutoMove", "wait 3", "show")));
            Assert.Contains("content: \"在下关羽，字云长。听闻里长招募乡勇，特来投效。\"", screen);
        }
    }

    [Fact]
    public void J19_ZhangFeiTakesTheLeadToHisJarAndLiuBeiComesBack()
    {
        using (GameRun run = new GameRun())
        {
            // GuanYu holds three "show" steps, so snapshots 1–3 come from it. Snapshot 4 is taken
            // while Zhang Fei leads, snapshot 5 at his rewards, and the last one after btnLeft.
            string screen = run.Play(Main(GameRun.Then(GuanYu, "click btnTask", "click task_3_6(Clone)/btnClose", "click heroParent/zhangfei", "wait 3", "click dialogRight(Clone)", "click dialogLeft(Clone)",
                "wait 3", "show", "click dialogLeft(Clone)", "wait 3", "show", "click dialogRewards(Clone)", "wait 2", "click btnLeft", "show")));
            // Snapshot 4 must show Zhang Fei standing in as the hero, with no Liu Bei object and
            // Zhang Fei as the speaker.
            string led = screen.Split("== ")[4];
            Assert.Contains("heroParent/zhang_fei/zhang_fei", led);
            Assert.DoesNotContain("heroParent/liu_bei", led);
            Assert.Contains("heroName: \"张飞:\"", led);
            Assert.Contains("content: \"哈哈，酒坛果然在这里！\"", led);
            // The 20 yuanbao reward appears in snapshot 5, the one taken after the jar scene.
            Assert.Contains("[fff954]元宝 X[-] [ffc560]20[-]", screen.Split("== ")[5]);
            // The D-pad turns the hero that came back, not the one the script replaced.
            Assert.Contains("heroParent/liu_bei/liu_bei: sprite=liu_bei_left_01", GameRun.Last(screen));
            // tasks is stored as a string, so it is parsed again to read task 1002, which the
            // scene moves from 1 to 2.
            Assert.Equal(2, (int)JsonNode.Parse((string)Account(run)["player"]["tasks"])["1002"]);
        }
    }

    [Fact]
    public void J19_TheRefusalAndTheMissingItemTakeTheirBranches()
    {
        using (GameRun run = new GameRun(seed =>
        {
            // Task 1002 is seeded at order 1, and the third props entry is removed. With that
            // entry gone, the reply asserted below is the branch taken.
            seed["accounts"][0]["player"]["tasks"] = "{\"0101\":3,\"1002\":1}";
            seed["accounts"][0]["props"].AsArray().RemoveAt(2);
        }))
        {
            string screen = run.Play(Main("click heroParent/zhangfei", "wait 3", "click dialogRight(Clone)", "show"));
            Assert.Contains("content: \"没有？那俺只好自己慢慢找了。\"", GameRun.Last(screen));
        }
        using (GameRun run = new GameRun(Player("tasks", "{\"0101\":1}")))
        {
            // These login steps stand in for GameRun.ToMain for this seed. They type user u1, log
            // in, close the notice and the activity list, and wait for the map to load.
            string[] toMain = { "wait 3", "type inputNameObject/etUserName u1", "click btnLogin", "click btnCloseNotice", "click btnOpenGame", "wait 3",
                "wait 3", "wait 2", "click activityList/btnClose" };
            // Choosing at the elder's prompt and then pressing btnCancel takes the refusal branch,
            // which has its own reply.
            string screen = run.Play(GameRun.Then(toMain, "click heroParent/lizhang", "wait 3", "click dialogRight(Clone)", "show", "click btnCancel", "show"));
            Assert.Contains("lbContent: \"是否愿意应募乡勇？\"", screen);
            Assert.Contains("content: \"那你再考虑考虑吧。\"", GameRun.Last(screen));
            // A refusal leaves the saved tasks exactly as seeded.
            Assert.Equal("{\"0101\":1}", (string)Account(run)["player"]["tasks"]);
        }
    }

    [Fact]
    public void J20_FinishingATaskShowsItsRewardsAndNewTasks()
    {
        using (GameRun run = new GameRun())
        {
            // Snapshot 1 is the reward dialog, and snapshots 2 and 3 are the two new-task dialogs,
            // in the order the script shows them.
            string[] shown = run.Play(Main(GuanYu)).Split("== ");
            Assert.Contains("Label: \"[fff954]银币 X[-] [ffc560]500[-]\"", shown[1]);
            Assert.Contains("Label: \"[fff954]主公经验 X[-] [ffc560]100[-]\"", shown[1]);
            Assert.Contains("taskName: \"讨伐黄巾\"", shown[2]);
            Assert.Contains("taskName: \"张飞的酒坛\"", shown[3]);
            JsonNode player = Account(run)["player"];
            // The account starts with 12000 silver, as the 11000 left after the 1000 fare in J24
            // also shows, so 12000+500 gives 12500.
            Assert.Equal(12500, (int)player["silver"]);
            // Task 0101 ends at order 3, and tasks 0102 and 1002 are added at order 1.
            Assert.Equal("{\"0101\":3,\"0102\":1,\"1002\":1}", (string)player["tasks"]);
        }
    }

    [Fact]
    public void J21_WinningTheStoryFightGoesOnWithTheScript()
    {
        using (GameRun run = new GameRun(seed =>
        {
            // Task 0102 is at order 3, and diff is set to 0, before the hero investigates the camp
            // at (7,4) on map 010000.
            seed["accounts"][0]["player"]["tasks"] = "{\"0101\":3,\"0102\":3}";
            seed["accounts"][0]["player"]["recordPosition"] = "010000:7,4";
            seed["accounts"][0]["player"]["diff"] = 0;
            // The team as the app stores it, with a trailing separator.
            seed["accounts"][0]["formations"][0]["playerHeroCodes"] = "liu_bei|guan_yu|zhang_fei|";
            // A level band that allows more skills than 刘备 holds.
            seed["accounts"][0]["heros"][0]["heroLevel"] = 12;
            // Only one skill is held, while the level-12 band allows more.
            seed["accounts"][0]["heros"][0]["skills"] = "dz_rende_1";
        }))
        {
            // btnSpeed and then 23 seconds of waits carry the fight to its end. Snapshot 1 is the
            // fight with 张宝, snapshot 2 the victory panel, and the last one the map after closing
            // it.
            string screen = run.Play(Main("click btnInvestigate", "click dialogRight(Clone)", "show", "click btnSpeed", "wait 10", "wait 10", "wait 2", "wait 1", "show",
                "click btnClose", "wait 3", "show"));
            Assert.Contains("nameLabel: \"张宝\"", screen.Split("== ")[1]);
            Assert.Contains("victory_2_3_1(Clone)/btnClose", screen.Split("== ")[2]);
            // After the win the script removes the Yellow Turban NPCs from the map, and task 0102
            // moves from 3 to 4.
            Assert.DoesNotContain("heroParent/huangjin", GameRun.Last(screen));
            Assert.Equal("{\"0101\":3,\"0102\":4}", (string)Account(run)["player"]["tasks"]);
        }
    }

    [Fact]
    public void J22_WalkingTheWildMeetsRandomEnemiesUnlessTooTired()
    {
        // The walk goes to Tile(8,1), "#19", and then to Tile(1,6), "#62", with waits long enough
        // to arrive at each.
        string[] walk = { "click " + Tile(8, 1), "wait 5", "click " + Tile(1, 6), "wait 5", "show" };
        // Starting at (5,5) on the wild map, this walk meets a random fight.
        using (GameRun run = new GameRun(Player("recordPosition", "010000:5,5")))
        {
            string screen = run.Play(Main(GameRun.Then(walk, "click btnSpeed", "wait 10", "wait 10", "wait 2", "wait 1", "show")));
            Assert.Contains("nameLabel: \"黄巾贼\"", screen.Split("== ")[1]);
            Assert.Contains("nameLabel: \"黄巾术士\"", screen.Split("== ")[1]);
            Assert.Contains("reward/RW/victoryReward(Clone)/allHead(Clone)/itemPicture(Clone)/heroHead/wp(Clone): sprite=xt_yinbi", GameRun.Last(screen));
            Assert.Contains("victory_2_3_1(Clone)/playerExp: \" + 20\"", GameRun.Last(screen));
            // The 200-silver victory reward brings the starting 12000 up to 12200.
            Assert.Equal(12200, (int)Account(run)["player"]["silver"]);
        }
        // The map's other encounter: another player challenges first.
        using (GameRun run = new GameRun(seed =>
        {
            seed["accounts"][0]["player"]["recordPosition"] = "010000:5,5";
            // Removing the first encounter of map 010000 leaves the other player's challenge as
            // the encounter that is met.
            seed["encounters"]["010000"].AsArray().RemoveAt(0);
        }))
        {
            string screen = run.Play(Main(GameRun.Then(walk, "click dialogSystem(Clone)", "show")));
            Assert.Contains("dialogSystem(Clone)/content: \"你遇到了[ff4400]黄天使者Lv8[-]的挑战，战胜可获得更多奖励！\"", screen.Split("== ")[1]);
            Assert.Contains("hero_6/attWidget/nameLabel: \"张角\"", GameRun.Last(screen));
        }
        using (GameRun run = new GameRun(seed =>
        {
            seed["accounts"][0]["player"]["recordPosition"] = "010000:5,5";
            // With vitality 1, the same walk starts no fight, so no fightview appears anywhere.
            seed["accounts"][0]["player"]["vitality"] = 1;
        }))
            Assert.DoesNotContain("fightview", run.Play(Main(walk)));
    }

    [Fact]
    public void J23_AScriptOpensTheShopItOffers()
    {
        using (GameRun run = new GameRun())
        {
            // The officer's dialog offers a table of options. Snapshot 1 lists them, and tapping
            // table/1 opens a shop that shows its currency.
            string screen = run.Play(Main("click heroParent/xiaowei", "wait 3", "click dialogRight(Clone)", "show", "click table/1", "wait 2", "show"));
            Assert.Contains("table/0/label: \"兵器铺\"", screen);
            Assert.Contains("table/3/label: \"擂台\"", screen);
            Assert.Contains("supermarket_4_6(Clone)/haveWhat: \"现有功勋\"", GameRun.Last(screen));
        }
    }

    [Fact]
    public void J24_ThePostStationTakesTheHeroToTheOpenStationForSilver()
    {
        // The first talk with the merchant hands out a new task. The second talk offers the option
        // table, where table/1 opens the station list, station-2 is picked and btnPre confirms the
        // fare.
        string[] toStation = { "click heroParent/shangren", "wait 3", "click dialogRight(Clone)", "wait 2", "click dialogNewTask(Clone)", "wait 2",
            "click heroParent/shangren", "wait 3", "click dialogRight(Clone)", "show", "click table/1", "click station-2", "show", "click btnPre", "wait 3", "show" };
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Main(toStation));
            Assert.Contains("table/1/label: \"乘坐驿站\"", screen);
            Assert.Contains("labelTip: \"是否要花费 [ff4400]银币1000[-] 飞往 [ff4400]涿郡野外[-] ？\"", screen);
            Assert.Contains("heroParent/chihou", GameRun.Last(screen));
            // The 1000-silver fare leaves 12000−1000 = 11000.
            Assert.Equal(11000, (int)Account(run)["player"]["silver"]);
        }
        // With only 500 silver, the 1000 fare is refused. The tip says so, the hero stays in the
        // city where the elder stands, and silver is unchanged.
        using (GameRun run = new GameRun(Player("silver", 500)))
        {
            string screen = GameRun.Last(run.Play(Main(toStation)));
            Assert.Contains("labelTip: \"[ff4400]银币1000[-]不足\"", screen);
            Assert.Contains("heroParent/lizhang", screen);
            Assert.Equal(500, (int)Account(run)["player"]["silver"]);
        }
    }

    [Fact]
    public void J25_TheChapterSummaryOpensTheNextDifficulty()
    {
        // This is the task state J21 ends with, so the elder's chapter-end script runs.
        using (GameRun run = new GameRun(Player("tasks", "{\"0101\":3,\"0102\":4}")))
        {
            string screen = run.Play(Main("click heroParent/lizhang", "wait 3", "click dialogRight(Clone)", "show", "click dialogSystem(Clone)", "wait 1",
                "click dialogRewards(Clone)", "wait 2", "click dialogRight(Clone)", "wait 2", "show", "click btnOpen", "show", "click btnPre", "wait 1", "show"));
            Assert.Contains("content: \"里长赠予你回城符一张。\"", screen);
            // Snapshot 2 is the chapter summary with its counts.
            string summary = screen.Split("== ")[2];
            Assert.Contains("labels/main: \"2\"", summary);
            Assert.Contains("labels/heroNum: \"3\"", summary);
            Assert.Contains("labelTip: \"您是否确定重置当前任务，开启下一难度？\"", screen);
            // After the reset is confirmed, a snapshot begins with the level_1 screen.
            Assert.Contains("== level_1", screen);
            JsonNode player = Account(run)["player"];
            // Confirming raises diff to 2 and resets the tasks to task 0101 at order 1.
            Assert.Equal(2, (int)player["diff"]);
            Assert.Equal("{\"0101\":1}", (string)player["tasks"]);
        }
    }

    [Fact]
    public void J26_TappingTheMapSetsAWalkTarget()
    {
        using (GameRun run = new GameRun(Player("recordPosition", "010100:5,7")))
        {
            // The tap on the map's middle lands on (5,6), one step above the hero.
            string screen = run.Play(Main("click btnMap", "show", "click mapClickBox", "wait 5", "show"));
            // The first snapshot is the map page for the city map, taken before the tap.
            Assert.Contains("lbName: \"涿县地图\"", screen);
            Assert.Contains("mapTypeLabel: \"城市地图\"", screen);
            Assert.Contains("heroParent/liu_bei/liu_bei: sprite=liu_bei_up_01", GameRun.Last(screen));
            Assert.DoesNotContain("点击区域不可抵达", screen);
        }
    }

    [Fact]
    public void J27_MarksTheTeleportPoint()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Main("click btnMap", "click btnMarkTeleport", "show"));
            Assert.Contains("prompt(Clone)/info: \"已将当前位置设为标记点\\n使用神行符可快速飞往\"", screen);
            // The mark takes the hero's current position, in the same "map:x,y" form as
            // recordPosition. With the default seed, that is (4,5) on map 010100.
            Assert.Equal("010100:4,5", (string)Account(run)["player"]["markPosition"]);
        }
    }

    [Fact]
    public void J28_TheReturnHomeCharmTakesTheHeroToTheCityAndIsNeeded()
    {
        using (GameRun run = new GameRun(Player("recordPosition", "010000:5,5")))
        {
            // The first snapshot holds the confirmation prompt naming the city. After confirm and
            // the wait, the last one shows the city's elder.
            string screen = run.Play(Main("click btnMap", "click btnBackCity", "show", "click confirm", "wait 2", "show"));
            Assert.Contains("info: \"您将使用一张回城符，回到\\n[ff4400]涿县[-] \"", screen);
            Assert.Contains("heroParent/lizhang", GameRun.Last(screen));
            // props[0] is the return charm, and one use leaves its count at 2.
            Assert.Equal(2, (int)Account(run)["props"][0]["num"]);
        }
        // Without props[0], the same taps only produce the "no charm, buy one in the shop"
        // message.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["props"].AsArray().RemoveAt(0)))
            Assert.Contains("info: \"背包里没有回城符，请到商店购买\"", run.Play(Main("click btnMap", "click btnBackCity", "show")));
    }

    [Fact]
    public void J29_TheFlyingCharmTakesTheHeroToTheMarkOnlyOnceThereIsOne()
    {
        using (GameRun run = new GameRun(Player("recordPosition", "010000:5,5")))
        {
            // Flying before any mark exists gives the "no mark" message. After marking the current
            // wild position and reopening the map, the prompt names the wild map as the
            // destination.
            string screen = run.Play(Main("click btnMap", "click btnFlyTo", "show", "click prompt(Clone)/btnClose", "click btnMarkTeleport",
                "click prompt(Clone)/btnClose", "click map_page(Clone)/btnClose", "click btnMap", "click btnFlyTo", "show"));
            Assert.Contains("info: \"目前没有标记,不能飞往\"", screen);
            Assert.Contains("info: \"你将使用一张神行符，飞到\\n[ff4400]涿郡野外[-] \"", GameRun.Last(screen));
        }
        using (GameRun run = new GameRun(seed =>
        {
            seed["accounts"][0]["player"]["recordPosition"] = "010000:5,5";
            // A mark seeded in the city at (4,5) lets the flying charm carry the hero from the
            // wild back there.
            seed["accounts"][0]["player"]["markPosition"] = "010100:4,5";
        }))
        {
            string screen = run.Play(Main("click btnMap", "click btnFlyTo", "click confirm", "wait 2", "show"));
            Assert.Contains("heroParent/lizhang", GameRun.Last(screen));
            // props[1] is the flying charm, and one use leaves its count at 1.
            Assert.Equal(1, (int)Account(run)["props"][1]["num"]);
        }
    }

    [Fact]
    public void J30_TheTutorialPointerShowsTheQuestLogUntilItIsTapped()
    {
        using (GameRun run = new GameRun())
        {
            // GuanYu's three snapshots come first, so snapshot 4 is the pointer on btnTask.
            // Tapping it removes the pointer and opens the log on task 0102.
            string screen = run.Play(Main(GameRun.Then(GuanYu, "show", "click btnTask", "show")));
            Assert.Contains("btnTask/hint(Clone)/mainObject: sprite=xs_shou", screen.Split("== ")[4]);
            Assert.DoesNotContain("hint(Clone)", GameRun.Last(screen));
            Assert.Contains("mainTask/0102/lbName: \"讨伐黄巾\"", GameRun.Last(screen));
        }
    }

    [Fact]
    public void J31_AFeatureOpensAtItsLevelWithANotice()
    {
        using (GameRun run = new GameRun(seed =>
        {
            // The player is level 17 with 450 exp, and the first daily task is given a 100-exp
            // reward, so claiming it reaches level 18.
            seed["accounts"][0]["player"]["level"] = 17;
            seed["accounts"][0]["player"]["exp"] = 450;
            seed["accounts"][0]["dailyTasks"][0]["rewards"] = new JsonArray(new JsonObject { ["type"] = "exp", ["num"] = 100 });
        }))
        {
            // Melting is first tried while still locked. Then the daily reward is claimed, the
            // level-up panel and the reward dialog are closed, and snapshot 2 shows the unlock
            // notice before the last snapshot shows the hint on btnChange.
            string screen = run.Play(Main("click btnChange", "click btnMelting", "show", "click commonDialog(Clone)/btnPre", "click btnChange", "click btnTask", "click btnDaily",
                "click btnObject#1", "wait 2", "click upgrade/btnClose", "click dialogRewards(Clone)", "click task_3_6(Clone)/btnClose", "show",
                "click dialogSystem(Clone)", "show"));
            Assert.Contains("labelTip: \"熔炼将在主公等级达到18级时开启\"", screen);
            Assert.Contains("content: \"恭喜开启了新功能：熔炼！\"", screen.Split("== ")[2]);
            Assert.Contains("btnChange/hint(Clone)", GameRun.Last(screen));
            Assert.Equal(18, (int)Account(run)["player"]["level"]);
        }
    }

    [Fact]
    public void J32_ALevelGainedFromATaskShowsTheLevelUpNotice()
    {
        // The 100 exp from GuanYu's rewards (see J20), added to 450, raises the player from level
        // 5 to level 6. Both the level-up panel and the level label show this.
        using (GameRun run = new GameRun(Player("exp", 450)))
        {
            string screen = run.Play(Main(GuanYu));
            Assert.Contains("upgrade/lastLevelLB: \"5\"", screen);
            Assert.Contains("upgrade/currLevelLB: \"6\"", screen);
            Assert.Contains("lbLevel: \" 6\"", screen);
        }
    }

    [Fact]
    public void J33_TheQuestLogListsTheTasksAndLocatesOneOnTheMap()
    {
        // Task 0102 is seeded at order 2, which the log shows as progress 1/4. Tasks 0101 (done)
        // and 1001 are listed beside it.
        using (GameRun run = new GameRun(Player("tasks", "{\"0101\":3,\"0102\":2,\"1001\":1}")))
        {
            // taskPosObj opens the wild map (snapshot 2) and walks to the task's spot. Turning up
            // and investigating then reaches the NPC who points to Zhang Bao's camp.
            string screen = run.Play(Main("click btnTask", "show", "click mainTask/0102", "show", "click taskPosObj", "wait 3", "wait 3", "click btnUp", "click btnInvestigate", "show"));
            Assert.Contains("mainTask/0101/lbDesc: \"任务已完成\"", screen);
            Assert.Contains("mainTask/0102/lbNum: \"1/4\"", screen);
            Assert.Contains("mainTask/1001/lbName: \"商人的货物\"", screen);
            Assert.Contains("lbName: \"涿郡野外地图\"", screen.Split("== ")[2]);
            Assert.Contains("content: \"黄巾贼的头目张宝就在东边的营地。\"", GameRun.Last(screen));
        }
    }

    [Fact]
    public void J34_ClaimsAFinishedDailyTask()
    {
        using (GameRun run = new GameRun())
        {
            // The first daily entry shows progress 1/3 with a "go" button. Tapping btnObject#1
            // claims the finished one, whose 2000 silver gives 12000+2000 = 14000.
            string screen = run.Play(Main("click btnTask", "click btnDaily", "show", "click btnObject#1", "wait 2", "show"));
            Assert.Contains("lbNum: \"1/3\"", screen);
            Assert.Contains("btnObject/label: \"前往\"", screen);
            Assert.Contains("Label: \"[fff954]银币 X[-] [ffc560]2000[-]\"", GameRun.Last(screen));
            Assert.DoesNotContain("每日签到", GameRun.Last(screen));
            Assert.Equal(14000, (int)Account(run)["player"]["silver"]);
            // A claimed daily task is removed: its name leaves the list, and the saved dailyTasks
            // drop to two entries.
            Assert.Equal(2, Account(run)["dailyTasks"].AsArray().Count);
        }
    }

    [Fact]
    public void J35_ClaimsAnAchievement()
    {
        using (GameRun run = new GameRun())
        {
            // The achievement shows progress 5/10, and claiming it pays 50 yuanbao, which is
            // included in the saved gold of 250.
            string screen = run.Play(Main("click btnTask", "click btnAchieve", "show", "click btnObject#1", "wait 2", "show"));
            Assert.Contains("lbName: \"名扬天下\"", screen);
            Assert.Contains("lbNum: \"5/10\"", screen);
            Assert.Contains("Label: \"[fff954]元宝 X[-] [ffc560]50[-]\"", GameRun.Last(screen));
            Assert.Equal(250, (int)Account(run)["player"]["gold"]);
        }
    }
}
