// Arena and rankings jobs (J61–J69), played through the start's text screen against the server stand-in. The seed's
// arena: 云长旧部 (power 630) first, 黄天使者 (600) second, the player u1 (930) third.
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class ArenaTests
{
    /// <summary>
    /// Prefix of the arena page's object paths as they appear in a shown screen, so assertions can
    /// name its labels by their relative paths.
    /// </summary>
    const string Page = "arena_4_1(Clone)/";

    // The arena opens at level 10 (uimenu.txt), so these runs raise u1 (level 5) to it.
    static void AtLevel10(JsonObject seed) { seed["accounts"][0]["player"]["level"] = 10; }

    /// <summary>
    /// Steps from the main screen into the arena (btnChange, then btnCompetition), followed by
    /// whatever steps the test adds.
    /// </summary>
    static string[] ToArena(params string[] more) { return GameRun.Then(GameRun.Then(GameRun.ToMain, "click btnChange", "click btnCompetition"), more); }

    // Challenges the opponent in slot n with the heroes of these list rows (hero_1 关羽, hero_2 刘备, hero_3 张飞).
    static string[] Challenge(int n, params string[] heros)
    {
        // Opens the challenge of slot n, clicks each listed hero row in order, starts the fight
        // and then waits, so a following step sees the fight's end page.
        return GameRun.Then(new[] { "click opponent/" + n + "/challenge" }.Concat(heros.Select(h => "click " + h)).ToArray(), "click startToFight", "wait 2");
    }

    /// <summary>
    /// The last entry of the server state's records array, which these tests read as the fight just
    /// fought.
    /// </summary>
    static JsonObject LastRecord(GameRun run) { return run.State["records"].AsArray().Last().AsObject(); }

    [Fact]
    public void J61_J62_TheArenaShowsTheStandingAndTheNearestOpponentsWhoseDetailsOpen()
    {
        using (GameRun run = new GameRun(AtLevel10))
        {
            // Splitting at "== " puts whatever precedes the first marker in shows[0], so the
            // assertions take shows[1] as the arena page and shows[2] as the opened details of
            // opponent 2.
            string[] shows = run.Play(ToArena("show", "click opponent/2/head", "show")).Split("== ");
            // Both seeded players rank above u1, which stands third, so they fill slots 1 and 2
            // and no slot 3 is drawn.
            Assert.Contains(Page + "currentRank: \"3\"", shows[1]);
            Assert.Contains(Page + "remainingNumber: \"5\"", shows[1]);
            Assert.Contains(Page + "powerValue: \"930\"", shows[1]);
            Assert.Contains(Page + "opponent/1/playerName: \"云长旧部\"", shows[1]);
            Assert.Contains(Page + "opponent/2/playerName: \"黄天使者\"", shows[1]);
            Assert.DoesNotContain(Page + "opponent/3", shows[1]);
            Assert.Contains("opponentInfo_4_1_4(Clone)/opponentName: \"黄天使者\"", shows[2]);
            Assert.Contains("opponentInfo_4_1_4(Clone)/powerValue/value: \"600\"", shows[2]);
            Assert.Contains("opponentInfo_4_1_4(Clone)/heroSprite/2/head/hero_icon(Clone): sprite=zhang_bao_head", shows[2]);
        }
    }

    [Fact]
    public void J63_TheStrongerTeamWinsTheReplayedChallengeAndTakesTheOpponentsRank()
    {
        using (GameRun run = new GameRun(AtLevel10))
        {
            // The first challenge starts with no hero chosen and must be refused; the second, with
            // all three heroes, must win against the rank-1 player.
            string[] shows = run.Play(ToArena(GameRun.Then(new[] { "click opponent/1/challenge", "click startToFight", "show" },
                GameRun.Then(Challenge(1, "hero_1", "hero_2", "hero_3"), "show", "click victory_2_3_1(Clone)/btnClose", "show")))).Split("== ");
            Assert.Contains("info: \"该阵容不能为空，请至少保留一位武将\"", shows[1]);
            Assert.Contains("victory_2_3_1(Clone)/currRank/Label: \"1\"", shows[2]);
            Assert.Contains("victory_2_3_1(Clone)/historyRank: \"1\"", shows[2]);
            Assert.Contains(Page + "currentRank: \"1\"", shows[3]);
            // The refused attempt costs no challenge: only the fought one takes remainingNumber
            // from 5 to 4.
            Assert.Contains(Page + "remainingNumber: \"4\"", shows[3]);
            // The seed's order by account id is 2, 4, 1, as the losing test below keeps it;
            // winning against rank 1 swaps u1 (id 1) with id 2, giving 1, 4, 2.
            Assert.Equal(new[] { 1, 4, 2 }, run.State["pvpRanking"].AsArray().Select(id => (int)id));
            // The record the client replayed: the two teams' lineup, ending as the last of the defenders falls.
            JsonObject record = LastRecord(run);
            JsonNode[] actions = record["fightRecords"].AsArray().ToArray();
            // The first action lists the attackers' three heroes and then the defenders' two.
            Assert.Equal(new[] { "关羽", "刘备", "张飞", "关羽", "张飞" }, actions[0]["heros"].AsObject().Select(h => (string)h.Value["heroName"]));
            Assert.Equal(7, (int)actions.Last()["affect"][0]);
            Assert.Equal(1, (int)record["result"]);
        }
    }

    [Fact]
    public void J63_AWeakerTeamLosesAndKeepsItsRank()
    {
        using (GameRun run = new GameRun(AtLevel10))
        {
            // A lone hero against the rank-2 player must lose, so the ranking keeps the seed's
            // order 2, 4, 1 and the record's result is -1 rather than the 1 of a win.
            string screen = run.Play(ToArena(GameRun.Then(Challenge(2, "hero_2"), "show")));
            Assert.Contains("failure_2_3_2(Clone)/share: [button]", screen);
            Assert.Equal(new[] { 2, 4, 1 }, run.State["pvpRanking"].AsArray().Select(id => (int)id));
            Assert.Equal(-1, (int)LastRecord(run)["result"]);
        }
    }

    [Fact]
    public void J64_TheDefenceTeamIsChangedFromTheArena()
    {
        using (GameRun run = new GameRun(AtLevel10))
        {
            // Last keeps only the final shown screen, the arena page after the defence team is
            // saved.
            string screen = GameRun.Last(run.Play(ToArena("click " + Page + "team", "click heroPictrue/1", "click heroPictrue/2", "click startToFight", "show")));
            Assert.Contains(Page + "team/pictures/1/allHead(Clone)/itemPicture(Clone)/heroHead/hero_icon(Clone): sprite=zhang_fei_head", screen);
            Assert.DoesNotContain(Page + "team/pictures/2/allHead", screen);
            Assert.Contains(Page + "powerValue: \"310\"", screen);
            // The defence team is the formation whose scene is 2, and its hero ids are stored as
            // one string.
            Assert.Equal("13", (string)run.State["accounts"][0]["formations"].AsArray().Single(f => (int)f["scene"] == 2)["playerHeroIds"]);
        }
    }

    [Fact]
    public void J65_TheCooldownAfterAChallengeIsClearedForFiftyGoldAndWithoutThemTheGoldShopIsOffered()
    {
        using (GameRun run = new GameRun(AtLevel10))
        {
            // The second challenge's team page keeps 张飞 from the first.
            string[] shows = run.Play(ToArena(GameRun.Then(GameRun.Then(Challenge(2, "hero_3"), "click btnClose", "show", "click opponent/1/challenge", "show",
                "click confirm", "show"), GameRun.Then(Challenge(1, "hero_1", "hero_2"), "show")))).Split("== ");
            // The cooldown counts down from ten minutes, and a few seconds may pass between the
            // fight and the show, so the label may read 10:00 or 09:5x.
            Assert.Matches(@"opponent/1/challenge/Label: ""(10:00|09:5\d)""", shows[1]);
            Assert.Contains("info: \"是否花费 [fff954]50元宝[-] 购买竞技冷却?\"", shows[2]);
            Assert.Contains(Page + "opponent/1/challenge/Label: \"挑战\"", shows[3]);
            // Paying 50 gold for the cooldown leaves 150, the same amount the server state holds
            // after the second challenge.
            Assert.Contains("lbGold: \"150\"", shows[3]);
            Assert.Contains("victory_2_3_1(Clone)/currRank/Label: \"1\"", shows[4]);
            Assert.Equal(150, (int)run.State["accounts"][0]["player"]["gold"]);
        }
        // With 40 gold, less than the 50 the cooldown costs, the recharge prompt appears instead
        // and no gold is taken.
        using (GameRun run = new GameRun(seed => { AtLevel10(seed); seed["accounts"][0]["player"]["gold"] = 40; }))
        {
            string screen = GameRun.Last(run.Play(ToArena(GameRun.Then(Challenge(2, "hero_3"), "click btnClose", "click opponent/1/challenge", "show"))));
            Assert.Contains("info: \"元宝不足，是否要去充值\"", screen);
            Assert.Equal(40, (int)run.State["accounts"][0]["player"]["gold"]);
        }
    }

    [Fact]
    public void J66_ChallengesAreBoughtUntilTheDaysBuysAreUsedUpAndWithoutGoldTheGoldShopIsOffered()
    {
        string[] buy = { "click btnBuyTimes", "click buyPvpNum(Clone)/buyPvpNum" };
        using (GameRun run = new GameRun(AtLevel10))
        {
            // One buy then a show, a second and third buy, then the buy button once more with
            // nothing left to buy, then a show.
            string[] shows = run.Play(ToArena(GameRun.Then(GameRun.Then(GameRun.Then(buy, "show"), buy), GameRun.Then(buy, "click btnBuyTimes", "show")))).Split("== ");
            // Each buy adds five challenges: 5 + 5 = 10 after one, and 5 + 3 × 5 = 20 after all
            // three, the currNum shown in the second show.
            Assert.Contains(Page + "remainingNumber: \"10\"", shows[1]);
            Assert.Contains("lbGold: \"180\"", shows[1]);
            Assert.Contains("buyPvpNum(Clone)/number: \"3/3\"", shows[2]);
            Assert.Contains("buyPvpNum(Clone)/currNum: \"20\"", shows[2]);
            Assert.Contains("buyPvpNum(Clone)/notLeftTimeLB: \"今日购买次数已用完\"", shows[2]);
            Assert.Contains("buyPvpNum(Clone)/buyPvpNum/Label: \"提升VIP\"", shows[2]);
        }
        // With 10 gold, too little for a buy, the recharge prompt appears and the gold stays at
        // 10.
        using (GameRun run = new GameRun(seed => { AtLevel10(seed); seed["accounts"][0]["player"]["gold"] = 10; }))
        {
            Assert.Contains("info: \"元宝不足，是否要去充值\"", GameRun.Last(run.Play(ToArena(GameRun.Then(buy, "show")))));
            Assert.Equal(10, (int)run.State["accounts"][0]["player"]["gold"]);
        }
    }

    [Fact]
    public void J67_TheRecordsListTheFightsFromThePlayersSideAndOneIsWatchedAgain()
    {
        using (GameRun run = new GameRun(AtLevel10))
        {
            // The challenge from the opponent's page, by a player who never chose a team: the victory page shows no heroes.
            string[] shows = run.Play(ToArena("click opponent/1/head", "click btnFight", "wait 2", "click btnClose", "click btnRecords", "show",
                "click btnWatch#2", "show")).Split("== ");
            string row = "pvpRecords_4_1_1(Clone)/scrollView/gridRecords(Clone)/pvpRecordGameObject(Clone)/";
            Assert.Contains(row + "timeLB: \"刚刚\"", shows[1]);
            Assert.Contains(row + "jiantou: sprite=m0_jiantoulv", shows[1]);
            Assert.Contains(row + "numberLB: \"2\"", shows[1]);
            // Splitting at a substring gives one more piece than it has occurrences, so Length - 1
            // counts the rows naming this opponent; two are expected.
            Assert.Equal(2, shows[1].Split(row + "nickNameLB: \"云长旧部\"").Length - 1);
            // The seeded record, fought from its hero ids when first asked for, plays through and closes on the main screen.
            Assert.DoesNotContain("pvpRecords_4_1_1", shows[2]);
            Assert.Contains("mainPage/opt2/btnCompetition: [button]", shows[2]);
        }
    }

    [Fact]
    public void J68_ARecordIsSharedToWorldChatOnceInFifteenSecondsAndWatchedFromThere()
    {
        using (GameRun run = new GameRun(AtLevel10))
        {
            string[] shows = run.Play(ToArena(GameRun.Then(Challenge(2, "hero_1", "hero_2", "hero_3"), "click victory_2_3_1(Clone)/share", "show",
                "click prompt(Clone)/btnClose", "click victory_2_3_1(Clone)/btnClose", "click btnRecords", "click btnShare#2", "click btnShare#1", "show",
                "click pvpRecords_4_1_1(Clone)/btnClose", "click arena_4_1(Clone)/btnClose",
                "click btnMessage", "show", "click Com.Belveza.Sgyy.JsonEntity.Msg/infoLB#6", "show"))).Split("== ");
            // The first share, from the victory page, goes through; the shares tried from the
            // records list are expected to be refused at least once, with the interval message.
            Assert.Contains("prompt(Clone)/info: \"已分享到世界聊天\"", shows[1]);
            Assert.Contains("prompt(Clone)/info: \"间隔时间未到！\"", shows[2]);
            // The fight's record, shared from the victory page, then the seed's record 1 from the records list: record links (type 1).
            JsonNode[] lines = run.State["chat"].AsArray().TakeLast(2).ToArray();
            // The two newest chat lines hold the fight's own record id first and then the seeded
            // record 1, in that order.
            Assert.Equal(new[] { (int)LastRecord(run)["playerRecordId"], 1 }, lines.Select(c => (int)c["playerRecordId"]));
            Assert.All(lines, c => Assert.Equal(1, (int)c["type"]));
            Assert.Contains("infoLB: \"[dbc1a6]我与黄天使者的竞技场之战，快来看录像[-] \"", shows[3]);
            // Clicking the shared line plays the record and leaves the chat page closed and the
            // main screen shown.
            Assert.DoesNotContain("chat_5_5", shows[4]);
            Assert.Contains("mainPage/opt2/btnCompetition: [button]", shows[4]);
        }
    }

    [Fact]
    public void J69_TheBoardsRankThePlayersWithThePlayersOwnRow()
    {
        using (GameRun run = new GameRun())
        {
            // Each board is opened from its side bar tab and shown; midway u1 fights 黄天使者 from the
            // board, then StoryTests.GuanYu's steps run before the story board is shown a last
            // time.
            string[] shows = run.Play(GameRun.Then(GameRun.Then(GameRun.Then(GameRun.ToMain, "click btnRank", "show", "click sideBar/task", "show", "click sideBar/guild", "show",
                "click sideBar/pvp", "click lookInfo#2", "show", "click btnFight", "wait 2", "show", "click victory_2_3_1(Clone)/btnClose",
                "click opponentInfo_4_1_4(Clone)/btnClose", "click arena_4_1(Clone)/btnClose", "click btnRank", "click sideBar/mine", "show",
                "click sideBar/tower", "show", "click sideBar/chap", "show", "click rankingList_4_1_2(Clone)/btnClose"), StoryTests.GuanYu),
                "click btnTask", "click task_3_6(Clone)/btnClose", "click btnRank", "click sideBar/chap", "show")).Split("== ");
            // rows prefixes the board's list rows and mine the player's own row below them, which
            // is drawn even when the player's rank lies off the list.
            string rows = "scrollView/gridRecords(Clone)/pvpRankListGameObject(Clone)/", mine = "myRankPostion/pvpRankListGameObject(Clone)/";
            Assert.Contains("title: \"竞技排行榜\"", shows[1]);
            // The arena board lists players in the seed's arena order, with u1 third, as its own
            // row says.
            Assert.Equal(new[] { "云长旧部", "黄天使者", "桃园游侠" }, Names(shows[1], rows));
            Assert.Contains(mine + "ranking: \"3\"", shows[1]);
            Assert.Contains(mine + "pvpLB/1: \"930\"", shows[1]);
            Assert.Equal(new[] { "黄天使者", "云长旧部", "桃园游侠" }, Names(shows[2], rows));
            Assert.Contains(rows + "taskLB/taskSum: \"1\"", shows[2]);
            Assert.Contains(rows + "playerName: \"桃园盟\"", shows[3]);
            Assert.Contains("playerNoRank: \"当前自身暂无排名\"", shows[3]);
            Assert.Contains("opponentInfo_4_1_4(Clone)/opponentName: \"黄天使者\"", shows[4]);
            // Winning against 黄天使者, ranked 2, moves u1 up from 3 to 2.
            Assert.Contains("victory_2_3_1(Clone)/currRank/Label: \"2\"", shows[5]);
            // The raids of state.robs (u3 won both of its own, u1 lost its one), the tower's floor and the story's latest task.
            Assert.Contains(rows + "mineLB/1: \"2\"", shows[6]);
            Assert.Contains(mine + "mineLB/0: \"1\"", shows[6]);
            Assert.Contains(mine + "mineLB/1: \"0\"", shows[6]);
            Assert.Contains(rows + "towerLB/0: \"5\"", shows[7]);
            // Before GuanYu's steps, u1 is ahead of 桃园游侠 on the story board; after them it falls
            // below both.
            Assert.Equal(new[] { "黄天使者", "云长旧部", "桃园游侠" }, Names(shows[8], rows));
            Assert.Contains(rows + "chapLB/0: \"讨伐黄巾\"", shows[8]);
            // After 关羽's script u1's story stands at 0102 step 1 (with the side quest 1002 taken): behind 黄天使者's step 2.
            Assert.Equal(new[] { "黄天使者", "桃园游侠", "云长旧部" }, Names(shows.Last(), rows));
            Assert.Contains(mine + "chapLB/0: \"讨伐黄巾\"", shows.Last());
        }
        // 黄天使者 has no head: its row and the rows below it are still drawn, and its info opens.
        using (GameRun run = new GameRun(seed => seed["accounts"][3]["player"]["head"] = null))
        {
            string[] shows = run.Play(GameRun.Then(GameRun.ToMain, "click btnRank", "show", "click lookInfo#2", "show")).Split("== ");
            Assert.Equal(new[] { "云长旧部", "黄天使者", "桃园游侠" }, Names(shows[1], "scrollView/gridRecords(Clone)/pvpRankListGameObject(Clone)/"));
            // The opened info still shows the player's heroes, with slot 1 drawn as
            // zhang_jiao_head.
            Assert.Contains("opponentInfo_4_1_4(Clone)/heroSprite/1/head/hero_icon(Clone): sprite=zhang_jiao_head", shows[2]);
        }
    }

    /// <summary>
    /// Keeps, in screen order, each line holding the rows prefix followed by "playerName: " and
    /// takes the text between its first two quotes, so `…playerName: "桃园盟"` gives 桃园盟.
    /// </summary>
    static string[] Names(string screen, string rows)
    {
        return screen.Split('\n').Where(l => l.Contains(rows + "playerName: ")).Select(l => l.Split('"')[1]).ToArray();
    }
}
