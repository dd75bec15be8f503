// Arena and rankings jobs (J61–J69), played through the start's text screen against the server stand-in. The seed's
// arena: 云长旧部 (power 630) first, 黄天使者 (600) second, the player u1 (930) third.
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class ArenaTests
{
    const string Page = "arena_4_1(Clone)/";

    static string[] ToArena(params string[] more) { return GameRun.Then(GameRun.Then(GameRun.ToMain, "click btnCompetition"), more); }

    // Challenges the opponent in slot n with the heroes of these list rows (hero_1 关羽, hero_2 刘备, hero_3 张飞).
    static string[] Challenge(int n, params string[] heros)
    {
        return GameRun.Then(new[] { "click opponent/" + n + "/challenge" }.Concat(heros.Select(h => "click " + h)).ToArray(), "click startToFight", "wait 2");
    }

    static JsonObject LastRecord(GameRun run) { return run.State["records"].AsArray().Last().AsObject(); }

    [Fact]
    public void J61_J62_TheArenaShowsTheStandingAndTheNearestOpponentsWhoseDetailsOpen()
    {
        using (GameRun run = new GameRun())
        {
            string[] shows = run.Play(ToArena("show", "click opponent/2/head", "show")).Split("== ");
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
        using (GameRun run = new GameRun())
        {
            string[] shows = run.Play(ToArena(GameRun.Then(new[] { "click opponent/1/challenge", "click startToFight", "show" },
                GameRun.Then(Challenge(1, "hero_1", "hero_2", "hero_3"), "show", "click victory_2_3_1(Clone)/btnClose", "show")))).Split("== ");
            Assert.Contains("info: \"该阵容不能为空，请至少保留一位武将\"", shows[1]);
            Assert.Contains("victory_2_3_1(Clone)/currRank/Label: \"1\"", shows[2]);
            Assert.Contains("victory_2_3_1(Clone)/historyRank: \"1\"", shows[2]);
            Assert.Contains(Page + "currentRank: \"1\"", shows[3]);
            Assert.Contains(Page + "remainingNumber: \"4\"", shows[3]);
            Assert.Equal(new[] { 1, 3, 2 }, run.State["pvpRanking"].AsArray().Select(id => (int)id));
            // The record the client replayed: the two teams' lineup, ending as the last of the defenders falls.
            JsonObject record = LastRecord(run);
            JsonNode[] actions = record["fightRecords"].AsArray().ToArray();
            Assert.Equal(new[] { "关羽", "刘备", "张飞", "关羽", "张飞" }, actions[0]["heros"].AsObject().Select(h => (string)h.Value["heroName"]));
            Assert.Equal(7, (int)actions.Last()["affect"][0]);
            Assert.Equal(1, (int)record["result"]);
        }
    }

    [Fact]
    public void J63_AWeakerTeamLosesAndKeepsItsRank()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(ToArena(GameRun.Then(Challenge(2, "hero_2"), "show")));
            Assert.Contains("failure_2_3_2(Clone)/share: [button]", screen);
            Assert.Equal(new[] { 2, 3, 1 }, run.State["pvpRanking"].AsArray().Select(id => (int)id));
            Assert.Equal(-1, (int)LastRecord(run)["result"]);
        }
    }
}
