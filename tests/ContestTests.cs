// Boss, point race and mining jobs (J80–J93), played through the start's text screen against the server stand-in. The
// boss opens at level 15 (uimenu), so its runs raise u1 (level 5); the mines' runs raise it to 12, the level that their
// yields below are worked out at. The seed's boss:
// 张角, 80000 of 100000 troops, 云长旧部 first with 20000 damage; u1's mines: 1 finished (张飞, 7562 silver), 2 idle,
// 3 locked; 云长旧部's: 4 (silver, 关羽) and 5 (gold, 张飞); raids: u1 on 云长旧部 (1), 云长旧部 twice on u1 (2, 3).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class ContestTests
{
    /// <summary>
    /// Path prefixes joined to element names in the assertions; each one ends in a slash.
    /// </summary>
    const string Boss = "fightBossPage(Clone)/";
    const string Race = "pointRace(Clone)/info/";
    const string Mines = "mineralsPage/mines/";

    // u1 at this level, with more changes to the seed.
    static Action<JsonObject> Seed(int level, Action<JsonObject> more = null)
    {
        // The level is set before more runs, so more can still override it or change anything else
        // in the seed.
        return seed =>
        {
            seed["accounts"][0]["player"]["level"] = level;
            more?.Invoke(seed);
        };
    }

    static JsonObject Player(JsonObject seed) { return seed["accounts"][0]["player"].AsObject(); }

    // Five more heroes for u1 (playerHeroIds 14 to 18), so that it has the eight a race team needs.
    static void EightHeros(JsonObject seed)
    {
        JsonArray heros = seed["accounts"][0]["heros"].AsArray();
        string[] codes = { "zhang_jiao", "zhang_bao", "zhang_liang", "cheng_yuan_zhi", "mi_zhu" };
        for (int i = 0; i < codes.Length; i++)
        {
            // Each new hero is a deep copy of the first hero in the seed, so every other field is
            // copied from it. Only playerHeroId and heroCode differ.
            JsonObject hero = heros[0].DeepClone().AsObject();
            hero["playerHeroId"] = 14 + i;
            hero["heroCode"] = codes[i];
            heros.Add(hero);
        }
    }

    /// <summary>
    /// Every contest path starts on the main screen and clicks btnChange before the test's own
    /// steps.
    /// </summary>
    static string[] Then(params string[] more) { return GameRun.Then(GameRun.Then(GameRun.ToMain, "click btnChange"), more); }

    static string[] ToMines(params string[] more)
    {
        // Every mine test passes through these two dialogSystem clicks. J93 repeats the same three
        // clicks by hand because it reaches the mines after the chat.
        return GameRun.Then(Then("click btnmine", "click dialogSystem(Clone)", "click dialogSystem(Clone)"), more);
    }

    static JsonObject Find(GameRun run, string list, string field, int value)
    {
        // First throws when no element has the value, and the field is cast to int, so it must
        // hold a number.
        return run.State[list].AsArray().Select(e => e.AsObject()).First(e => (int)e[field] == value);
    }

    // ---- the boss ----

    [Fact]
    public void J80_TheBossIsFoughtWithTheChosenTeamInAReplayAndTheDamageIsRanked()
    {
        using (GameRun run = new GameRun(Seed(20)))
        {
            // Three shows: the boss page before fighting, the replay under way, and the boss page
            // after the sped-up replay's two ten-second waits.
            string[] shows = run.Play(Then("click btnfightBoss", "show", "click btnTeam", "click hero_1", "click hero_2", "click startToFight", "show",
                "click btnSpeed", "wait 10", "wait 10", "show")).Split("== ");
            Assert.Contains(Boss + "bossWidget/progressBar/numLabe: \"80000/100000\"", shows[1]);
            Assert.Contains(Boss + "roleRanks/1/labelName: \"云长旧部\"", shows[1]);
            Assert.Contains("fightview(Clone)/parentHero/hero_6/attWidget/nameLabel: \"张角\"", shows[2]);
            Assert.Contains("fightview(Clone)/parentHero/hero_1/attWidget/nameLabel: \"关羽\"", shows[2]);
            JsonObject self = Find(run, "bossPlayers", "playerId", 1);
            // Choosing hero_1 and then hero_2 is stored as "12|11". This matches J89, where hero_1
            // is 关羽 (12) and hero_2 is 刘备 (11).
            Assert.Equal("12|11", (string)self["heroIds"]);
            // The boss loses exactly u1's recorded damage from its 80000 troops.
            Assert.Equal(80000 - (int)self["damage"], (int)run.State["boss"]["troopsNumber"]);
            // u1's name, as J86's own-rank row shows, now heads the ranking, so its damage passed
            // the 20000 of 云长旧部.
            Assert.Contains(Boss + "roleRanks/1/labelName: \"桃园游侠\"", shows[3]);
            Assert.Contains(Boss + "myRank/labelHurt: \"" + self["damage"] + "\"", shows[3]);
            // Having fought, u1 has to wait to revive: the relive button shows and cjBtnObject
            // does not.
            Assert.Contains(Boss + "clockTimeRelive/btnRelive: [button]", shows[3]);
            Assert.DoesNotContain(Boss + "cjBtnObject", shows[3]);
        }
    }

    [Fact]
    public void J80_AnEndedBossShowsTheRankingAndThePlayersRewards()
    {
        using (GameRun run = new GameRun(Seed(20, seed =>
        {
            // etime 0 ends the boss, so the page opens on its result page.
            seed["boss"]["etime"] = 0;
            // u1 joins with 5000 damage, below the leader's 20000, so it ranks second and gets the
            // second-place rewards shown.
            seed["bossPlayers"].AsArray().Add(new JsonObject { ["playerId"] = 1, ["damage"] = 5000, ["ability"] = 100, ["heroIds"] = "11", ["nextAt"] = 0 });
        })))
        {
            string screen = GameRun.Last(run.Play(Then("click btnfightBoss", "show")));
            Assert.Contains(Boss + "resultPage/roleRanks/1/labelName: \"云长旧部\"", screen);
            Assert.Contains(Boss + "resultPage/roleRanks/2/labelHurt: \"5000\"", screen);
            Assert.Contains(Boss + "resultPage/selfRankWidget/labelRank: \"2\"", screen);
            Assert.Contains(Boss + "resultPage/selfRewardListWidget/labelYL: \"x500\"", screen);
            Assert.Contains(Boss + "resultPage/selfRewardListWidget/labelXZ: \"x50\"", screen);
            Assert.Contains(Boss + "resultPage/objectMaxHurt/labelMaxHurt: \"云长旧部\"", screen);
            // The rewards shown are credited once, however often the page is opened.
            run.Play(Then("click btnfightBoss"));
            Assert.Equal(12000 + 500, (int)Player(run.State)["silver"]);
            Assert.Equal(50, (int)Player(run.State)["honor"]);
        }
    }

    // A player who has fought waits (the seed's wait, here ending in 2049) until it revives.
    static Action<JsonObject> Waiting(int vipLevel)
    {
        return Seed(20, seed =>
        {
            Player(seed)["vipLevel"] = vipLevel;
            // nextAt lies far ahead, so u1 is still waiting when the page opens.
            seed["bossPlayers"].AsArray().Add(new JsonObject { ["playerId"] = 1, ["damage"] = 5000, ["ability"] = 100, ["heroIds"] = "11", ["nextAt"] = 2500000000L });
        });
    }

    [Fact]
    public void J81_RevivingNeedsVipOneAndTakesTwentyGold()
    {
        using (GameRun run = new GameRun(Waiting(0)))
        {
            string screen = GameRun.Last(run.Play(Then("click btnfightBoss", "click btnRelive", "show")));
            Assert.Contains("commonDialog(Clone)/labelTip: \"VIP1以上用户 方可立刻复活，是否成为VIP用户？\"", screen);
            // At VIP 0, relive only offers VIP, and gold stays at the 200 it started with.
            Assert.Equal(200, (int)run.State["accounts"][0]["player"]["gold"]);
        }
        using (GameRun run = new GameRun(Waiting(1)))
        {
            // Shows: the waiting page with its relive button, the cost prompt, and the page after
            // confirming with btnPre.
            string[] shows = run.Play(Then("click btnfightBoss", "show", "click btnRelive", "show", "click commonDialog(Clone)/btnPre", "show")).Split("== ");
            Assert.Contains(Boss + "clockTimeRelive/btnRelive", shows[1]);
            Assert.Contains("labelTip: \"复活一次需要花费20元宝，是否立即复活?\"", shows[2]);
            Assert.Contains(Boss + "cjBtnObject: [button]", shows[3]);
            // 200 − 20 = 180. nextAt cleared to 0 ends the wait, and cjBtnObject is back.
            Assert.Contains(Boss + "myRank/labelGold: \"180\"", shows[3]);
            Assert.Equal(180, (int)run.State["accounts"][0]["player"]["gold"]);
            Assert.Equal(0, (int)Find(run, "bossPlayers", "playerId", 1)["nextAt"]);
        }
    }

    [Fact]
    public void J82_InspiringTakesTwentyGoldForTenPercentUntilTheGoldRunsOut()
    {
        using (GameRun run = new GameRun(Seed(20, seed => Player(seed)["gold"] = 30)))
        {
            // 30 gold pays one inspiration of 20. The 10 left is less than the price of another,
            // so the second screen carries the shortage text.
            string[] shows = run.Play(Then("click btnfightBoss", "click btnInspire", "show", "click commonDialog(Clone)/btnPre", "show")).Split("== ");
            Assert.Contains("labelTip: \"你是否需要花费20元宝来提升10%的作战能力?\"", shows[1]);
            Assert.Contains(Boss + "myRank/labelAblity: \"+10%\"", shows[2]);
            Assert.Contains("元宝不足", shows[2]);
            // Ability rises from 100 to 110, the 10% shown on the page.
            Assert.Equal(110, (int)Find(run, "bossPlayers", "playerId", 1)["ability"]);
            Assert.Equal(10, (int)run.State["accounts"][0]["player"]["gold"]);
        }
    }

    // ---- the point race ----

    [Fact]
    public void J83_ThePointRaceSignsThePlayerUpAndItsPageAsksForATeamBeforeAFight()
    {
        using (GameRun run = new GameRun())
        {
            // Shows: the page before sign-up with its stage and opening time, the race page after
            // btnJoin, and the no-team prompt after btnFight.
            string[] shows = run.Play(Then("click btnPointRace", "show", "click btnJoin", "show", "click btnFight", "show")).Split("== ");
            Assert.Contains("before/stageFatherLB: \"可参加赛段\"", shows[1]);
            Assert.Contains("before/stageLB: \"青铜\"", shows[1]);
            Assert.Contains("before/openTimeLB: \"每日10:00\"", shows[1]);
            Assert.Contains(Race + "leftTime/leftTimeLB: \"5次\"", shows[2]);
            Assert.Contains(Race + "currRankLB: \"2\"", shows[2]);
            Assert.Contains("prompt(Clone)/info: \"请设置8人争霸队伍方可参赛\"", shows[3]);
            // Joining creates u1's pointRacers entry, in section 30.
            Assert.Equal(30, (int)Find(run, "pointRacers", "playerId", 1)["section"]);
        }
    }

    [Fact]
    public void J84_TheRaceTeamTakesEightHeroes()
    {
        using (GameRun run = new GameRun(EightHeros))
        {
            // Saving with three heroes is refused. After the prompt is closed, five more make
            // eight and the save goes through.
            string[] shows = run.Play(Then("click btnPointRace", "click btnJoin", "click info/btnTeam", "click hero_1", "click hero_2", "click hero_3",
                "click btnSave", "show", "click prompt(Clone)/btnClose", "click hero_4", "click hero_5", "click hero_6", "click hero_7", "click hero_8",
                "click btnSave", "show")).Split("== ");
            Assert.Contains("prompt(Clone)/info: \"争霸队伍不足8人\"", shows[1]);
            Assert.Contains(Race + "powerValueLB: \"2430\"", shows[2]);
            Assert.Contains(Race + "heroPictures/8/allHead(Clone)/itemPicture(Clone)/heroHead/hero_icon(Clone)", shows[2]);
            // The saved heroIds hold eight ids joined by '|'.
            Assert.Equal(8, ((string)Find(run, "pointRacers", "playerId", 1)["heroIds"]).Split('|').Length);
        }
    }

    // u1 signed up with its eight heroes.
    static void Racing(JsonObject seed)
    {
        EightHeros(seed);
        // leftTimes 1 allows exactly one race fight, and point and fightTimes start at 0.
        seed["pointRacers"].AsArray().Add(new JsonObject
        {
            ["playerId"] = 1, ["section"] = 30, ["heroIds"] = "11|12|13|14|15|16|17|18", ["point"] = 0, ["fightTimes"] = 0, ["leftTimes"] = 1
        });
    }

    [Fact]
    public void J85_ARaceFightMeetsAnotherRacerAndIsReplayedThenPaidWithATaskPoint()
    {
        using (GameRun run = new GameRun(Racing))
        {
            // Shows: the opening card, the replay after six seconds, the victory window after the
            // sped-up replay, the race page once it closes, and the refusal of a second fight.
            string[] shows = run.Play(Then("click btnPointRace", "click btnJoin", "click btnFight", "show", "wait 6", "show", "click btnSpeed", "wait 10",
                "wait 10", "show", "click victory_2_3_1(Clone)/btnClose", "show", "click btnFight", "show")).Split("== ");
            Assert.Contains("pointRaceFightOpenShow(Clone)/rightNameLB: \"云长旧部\"", shows[1]);
            Assert.Contains("pointRaceFightOpenShow(Clone)/leftPowerValueLB: \"1530\"", shows[1]);
            Assert.Contains("fightview(Clone)/parentHero/hero_7/attWidget/nameLabel: \"张飞\"", shows[2]);
            Assert.Contains("victory_2_3_1(Clone)/btnClose", shows[3]);
            // One win takes the points from 0 to 10. With no times left and 0 task points, the
            // next fight is refused.
            Assert.Contains(Race + "integralLB: \"10\"", shows[4]);
            Assert.Contains(Race + "noLeftTime/currTaskPointLB: \"X0\"", shows[4]);
            Assert.Contains("prompt(Clone)/info: \"令牌不足，请获取更多令牌后方可战斗\"", shows[5]);
            JsonObject record = run.State["pointRaceRecords"].AsArray().Last().AsObject();
            // Rule.POINTRACE: the first two of the eight, and three drawn from the other six by the stand-in's seeded draw.
            Assert.Equal("11|12|14|13|18", (string)record["playerHeroIds"]);
            // The newest race record stores result 1 for this fight, which ended on the victory
            // window.
            Assert.Equal(1, (int)record["result"]);
        }
    }

    [Fact]
    public void J86_TheRaceRankingsShowTheSectionNowAndLastSeason()
    {
        using (GameRun run = new GameRun())
        {
            // The ranking is opened twice: from the page before joining, then, after closing it,
            // from the race page.
            string[] shows = run.Play(Then("click btnPointRace", "click before/btnRank", "show", "click pointRaceRankList(Clone)/btnClose", "click btnJoin",
                "click info/btnRank", "show")).Split("== ");
            const string Row = "pointRaceRankList(Clone)/scrollView/gridRecords(Clone)/pointRankGameObject(Clone)/";
            Assert.Contains(Row + "pointLB: \"40\"", shows[1]);
            Assert.Contains("myRankPostion/pointRankGameObject(Clone)/pointLB: \"26\"", shows[1]);
            Assert.Contains(Row + "nickName: \"云长旧部\"", shows[2]);
            Assert.Contains(Row + "pointLB: \"6\"", shows[2]);
            Assert.Contains("myRankPostion/pointRankGameObject(Clone)/nickName: \"桃园游侠\"", shows[2]);
        }
    }

    [Fact]
    public void J87_TheRaceRecordsListThePlayersFightsWhoseReplayPlays()
    {
        using (GameRun run = new GameRun())
        {
            // btnWatch plays the record's replay. After ten seconds neither the record list nor
            // redoHttpRequestDialog is on screen.
            string[] shows = run.Play(Then("click btnPointRace", "click btnJoin", "click btnRecords", "show", "click btnWatch", "wait 10", "show")).Split("== ");
            Assert.Contains("pvpRecordGameObject(Clone)/nickNameLB: \"云长旧部\"", shows[1]);
            Assert.Contains("pvpRecordGameObject(Clone)/jiantou: sprite=m0_jiantoulv", shows[1]);
            Assert.DoesNotContain("pvpRecords_4_1_1", shows[2]);
            Assert.DoesNotContain("redoHttpRequestDialog", shows[2]);
        }
    }

    // ---- the mines ----

    [Fact]
    public void J88_TheMinesPageShowsEachMineByItsStateAndTheRaidNotices()
    {
        using (GameRun run = new GameRun(Seed(12)))
        {
            string screen = GameRun.Last(run.Play(ToMines("show")));
            // Mine 1, finished, shows the 7562 silver it holds, mine 2 its idle sprite, and mine 3
            // the level that opens it.
            Assert.Contains(Mines + "mineral_1/mineralInfo/labelGetNum: \"X7562\"", screen);
            Assert.Contains(Mines + "mineral_2/spriteIcon: sprite=m6_kuang_kd1", screen);
            Assert.Contains(Mines + "mineral_3/mineralInfo/labelLimit: \"30级开启\"", screen);
            // Each of the two raids by 云长旧部 on u1 gives one notice with the amount taken.
            Assert.Contains("labelMsg/1: \"云长旧部抢夺了你的矿，夺走800\"", screen);
            Assert.Contains("labelMsg/2: \"云长旧部抢夺了你的矿，夺走1200\"", screen);
        }
    }

    [Fact]
    public void J89_AMineStartsWithTheChosenTimeKindAndFreeHeroesAndItsTeamChanges()
    {
        using (GameRun run = new GameRun(Seed(12)))
        {
            // Shows: the silver yield for time_4, the gold type refused below level 20, and the
            // mines page after the start. After btnPre the choice is made again from mineral_2.
            string[] shows = run.Play(ToMines("click mineral_2", "click time_4", "show", "click type_2", "show", "click commonDialog(Clone)/btnPre", "click mineral_2",
                "click time_4", "click type_1", "click hero_1", "click hero_3", "click startToFight", "show", "click mineral_2", "click btnChangeTeam",
                "click hero_2", "click startToFight")).Split("== ");
            Assert.Contains("mineralTypeWidget/labelGets/silver: \"10350\"", shows[1]);
            Assert.Contains("labelTip: \"主公等级20级之后，方可开采元宝矿\"", shows[2]);
            Assert.Contains(Mines + "mineral_2/spriteIcon: sprite=m6_kuang_yk1", shows[3]);
            JsonObject mine = Find(run, "mines", "mineId", 2);
            // Starting with time_4 and type_1 leaves status 3 and the code mine_silver_4.
            Assert.Equal(3, (int)mine["status"]);
            Assert.Equal("mine_silver_4", (string)mine["mineCode"]);
            // 张飞 (hero_3, 13) works mine 1, so only 关羽 went; the change adds 刘备.
            Assert.Equal("12|11", (string)mine["heroIds"]);
        }
    }

    [Fact]
    public void J90_AMineIsLookedAtAndAFinishedOneCollected()
    {
        using (GameRun run = new GameRun(Seed(12)))
        {
            // Collecting mine 1 frees 张飞, so he alone can then start mine 2 for time_1.
            string[] shows = run.Play(ToMines("click mineral_1", "show", "click dialogRewards(Clone)", "click mineral_2", "click time_1", "click type_1",
                "click hero_3", "click startToFight", "click mineral_2", "show")).Split("== ");
            Assert.Contains("[fff954]银币 X[-] [ffc560]7562[-]", shows[1]);
            // 12000 + 7562 = 19562: the collection credits the full yield.
            Assert.Equal(19562, (int)run.State["accounts"][0]["player"]["silver"]);
            Assert.Contains("mineralInfoWidget/labelMineralTime: \"1小时\"", shows[2]);
            // Mine 2 now shows one hour at 2875 an hour, with 张飞 as its worker.
            Assert.Contains("mineralInfoWidget/labelGetSpeed: \"2875/小时\"", shows[2]);
            Assert.Contains("mineralInfoWidget/pictures/1/allHead(Clone)/itemPicture(Clone)/heroHead/hero_icon(Clone): sprite=zhang_fei_head", shows[2]);
        }
    }

    [Fact]
    public void J91_AFoundMineIsRaidedWithAFreeRaidAndThenNeedsATaskPoint()
    {
        // robMineFree 1 leaves exactly one free raid, as the first screen states.
        using (GameRun run = new GameRun(Seed(12, seed => seed["robMineFree"] = 1)))
        {
            // Shows: the search list, the found mine's details, the victory reward, and, after a
            // second search, the prompt to buy a task point.
            string[] shows = run.Play(ToMines("click btnSearch", "show", "click list/mineral_1", "show", "click btnFight", "click hero_1", "click hero_2",
                "click hero_3", "click startToFight", "wait 5", "show", "click victory_2_3_1(Clone)/btnClose", "click btnSearch", "click list/mineral_2",
                "click btnFight", "show")).Split("== ");
            Assert.Contains("randMineralList(Clone)/labelFightCount: \"今日还可免费抢矿1次\"", shows[1]);
            Assert.Contains("randMineralList(Clone)/list/mineral_2/mineralInfo/labelGetNum: \"X5\"", shows[1]);
            Assert.Contains("mineInfo_2_3_1(Clone)/labelNowNum: \"10350\"", shows[2]);
            Assert.Contains("victory_2_3_1(Clone)/reward/RW/victoryReward(Clone)/allHead(Clone)/itemPicture(Clone)/level: \"2070\"", shows[3]);
            // The raid takes 2070 of the 10350 shown: 12000 + 2070 = 14070 silver for u1, and mine
            // 4 keeps 10350 − 2070 = 8280.
            Assert.Equal(14070, (int)run.State["accounts"][0]["player"]["silver"]);
            Assert.Equal(8280, (int)Find(run, "mines", "mineId", 4)["revenue"]);
            // The newest robs entry is this raid, stored with result 1.
            Assert.Equal(1, (int)run.State["robs"].AsArray().Last()["result"]);
            Assert.Contains("labelTip: \"令牌不足,是否购买?\"", shows[4]);
        }
    }

    [Fact]
    public void J92_TheEnemyListsShowRaidersRaidsAndRaidedAndAnEnemysMines()
    {
        using (GameRun run = new GameRun(Seed(12)))
        {
            // Shows: raiders with a hate of 2 for the two raids, raids suffered with 800 and 1200,
            // u1's own single raid, and 云长旧部's mines opened from w_1.
            string[] shows = run.Play(ToMines("click btnEnemy", "show", "click tab_2", "show", "click tab_3", "show", "click tab_1", "click w_1/BTN", "show"))
                .Split("== ");
            const string List = "enemyTabel_2_4(Clone)/list/";
            Assert.Contains(List + "w_1/enemyObject/labelHate: \"仇恨指数:2\"", shows[1]);
            Assert.Contains(List + "w_1/robeObject/labelRobeNum: \"800\"", shows[2]);
            Assert.Contains(List + "w_2/robeObject/labelRobeNum: \"1200\"", shows[2]);
            Assert.Contains(List + "w_1/robeObject/info: \"被抢资源\"", shows[2]);
            Assert.Contains(List + "w_1/robeObject/info: \"抢夺资源\"", shows[3]);
            Assert.DoesNotContain(List + "w_2", shows[3]);
            Assert.Contains("mineralsObject/labelMTitle: \"云长旧部的矿\"", shows[4]);
            Assert.Contains("mineralsObject/mines/mineral_2/mineralInfo/labelGetNum: \"X5\"", shows[4]);
        }
        // 黄天使者 raided u1 once too and holds three mines: opened after 云长旧部's two, all three show.
        using (GameRun run = new GameRun(Seed(12, seed =>
        {
            // A copy of raid 3 becomes raid 4 by player 4, so player 4 has raided u1 once.
            JsonObject rob = seed["robs"][2].DeepClone().AsObject();
            rob["id"] = 4;
            rob["attPlayerId"] = 4;
            seed["robs"].AsArray().Add(rob);
            // Mines 6 to 8, copied from mine 4, go to player 4 with revenue 100 each.
            for (int id = 6; id <= 8; id++)
            {
                JsonObject mine = seed["mines"][3].DeepClone().AsObject();
                mine["mineId"] = id;
                mine["playerId"] = 4;
                mine["revenue"] = 100;
                seed["mines"].AsArray().Add(mine);
            }
        })))
        {
            // w_1's mines open first and then w_2's. The last view is player 4's, whose mineral_3
            // shows the third copied mine.
            string screen = GameRun.Last(run.Play(ToMines("click btnEnemy", "click w_1/BTN", "click w_2/BTN", "show")));
            Assert.Contains("mineralsObject/labelMTitle: \"黄天使者的矿\"", screen);
            Assert.Contains("mineralsObject/mines/mineral_3/mineralInfo/labelGetNum: \"X100\"", screen);
        }
    }

    [Fact]
    public void J93_ARaidIsReplayedFromTheRaidListAndFromTheChat()
    {
        using (GameRun run = new GameRun(Seed(12)))
        {
            // Chat message #4 replays a raid. After twenty seconds the mines are opened, and
            // videoBtn on the own-raids tab plays it again.
            string[] shows = run.Play(Then("click btnMessage", "click Com.Belveza.Sgyy.JsonEntity.Msg/infoLB#4", "show", "wait 10", "wait 10",
                "click btnmine", "click dialogSystem(Clone)", "click dialogSystem(Clone)", "click btnEnemy", "click tab_3", "click videoBtn", "wait 10", "show")).Split("== ");
            // The chat replay puts 刘备 in hero_1 and 张飞 in hero_7.
            Assert.Contains("fightview(Clone)/parentHero/hero_1/attWidget/nameLabel: \"刘备\"", shows[1]);
            Assert.Contains("fightview(Clone)/parentHero/hero_7/attWidget/nameLabel: \"张飞\"", shows[1]);
            // Ten seconds into the second replay, the enemy table is gone and no retry dialog
            // appears.
            Assert.DoesNotContain("enemyTabel_2_4", shows[2]);
            Assert.DoesNotContain("redoHttpRequestDialog", shows[2]);
        }
    }
}
