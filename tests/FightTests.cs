// Fight jobs (J138–J142): the story fight against 张宝 and 张角 on the first map, played through the start's text screen.
using System;
using System.Text.Json.Nodes;
using Xunit;

public class FightTests
{
    // u1 stands beside 张宝 on the wild map with quest 0102 at its fight; diff 0 leaves out the in-battle tutorial.
    static Action<JsonObject> AtTheFight(int diff = 0, int level = 5, Action<JsonObject> more = null)
    {
        return seed =>
        {
            JsonObject player = seed["accounts"][0]["player"].AsObject();
            player["tasks"] = "{\"0101\":3,\"0102\":3}";
            player["recordPosition"] = "010000:7,4";
            player["diff"] = diff;
            player["level"] = level;
            if (more != null) more(seed);
        };
    }

    // Investigate 张宝, who speaks once, then the fight starts.
    static readonly string[] ToFight = GameRun.Then(GameRun.ToMain, "click btnInvestigate", "click dialogLeft(Clone)");

    // Three speed-ups of the fight run it to its end.
    static readonly string[] ToEnd = GameRun.Then(ToFight, "click btnSpeed", "wait 10", "wait 10", "wait 1");

    [Fact]
    public void J138_J141_TheStoryFightIsComputedAndEndsOnTheVictoryPageWithItsData()
    {
        using (GameRun run = new GameRun(AtTheFight()))
        {
            string screen = run.Play(GameRun.Then(ToFight, "show"));
            Assert.Contains("fightview(Clone)/parentHero/hero_6/attWidget/nameLabel: \"张宝\"", screen);
            Assert.Contains("skillRoot/skillwidget-guan_yu: [button]", screen);

            screen = run.Play(GameRun.Then(ToEnd, "show", "click dataLook", "show", "click fightDataPage(Clone)/btnClose", "click btnClose", "show"));
            string[] pages = screen.Split("== ");
            Assert.Contains("victory_2_3_1(Clone)/taskNotReward", pages[1]);
            Assert.Contains("heroPictruePosition/2/fightOverHeroGameObject(Clone)/allHead(Clone)/itemPicture(Clone)/level: \"5\"", pages[1]);
            Assert.Contains("labelRightCount/dead: \"2/2\"", pages[2]);
            Assert.Contains("labelRightCount/hp: \"0%\"", pages[2]);
            Assert.Contains("right/rightHero(Clone)/itemPicture(Clone)/heroHead/hero_icon(Clone): sprite=zhang_jiao_head", pages[2]);
            Assert.DoesNotContain("victory_2_3_1", pages[3]);
            Assert.Contains("mainPage/btnActivity", pages[3]);
        }
    }

    [Fact]
    public void AMuchStrongerSideWins()
    {
        Action<JsonObject> strongEnemies = seed =>
        {
            foreach (JsonNode hero in seed["encounters"]["0102"].AsArray())
                foreach (string att in new[] { "leadership", "strength", "intelligence", "physicalAttackValue", "magicalAttackValue", "physicalDefense", "magicalDefense" })
                    hero[att] = (int)hero[att] * 10;
        };
        using (GameRun run = new GameRun(AtTheFight(more: strongEnemies)))
        {
            string screen = GameRun.Last(run.Play(GameRun.Then(ToEnd, "show")));
            Assert.Contains("failure_2_3_2(Clone)/btnClose", screen);
            Assert.DoesNotContain("victory_2_3_1", screen);
        }
    }

    [Fact]
    public void J139_AStoryFightCannotBeFinishedNowAndSpeedAndAutoAreKeptForTheNextFight()
    {
        using (GameRun run = new GameRun(AtTheFight()))
        {
            string screen = run.Play(GameRun.Then(ToFight, "show", "click btnEnd", "show", "click btnSpeed", "click btnAuto"));
            string[] pages = screen.Split("== ");
            Assert.Contains("btns/btnSpeed: sprite=m2_3X1", pages[1]);
            Assert.Contains("btns/btnAuto: sprite=m2_3sdzd", pages[1]);
            Assert.Contains("dialogSystem(Clone)/content: \"剧情战斗不可直接结束\"", pages[2]);
            screen = run.Play(GameRun.Then(ToFight, "show"));
            Assert.Contains("btns/btnSpeed: sprite=m2_3X2", screen);
            Assert.Contains("btns/btnAuto: sprite=m2_3zdzd", screen);
        }
    }

    [Fact]
    public void BelowTheLevelGateAutoIsRefusedAndRetreatingFromAStoryFightLosesIt()
    {
        using (GameRun run = new GameRun(AtTheFight(level: 2)))
        {
            string[] pages = run.Play(GameRun.Then(ToFight, "click btnAuto", "show", "click btnBack", "wait 1", "show", "click btnClose", "show")).Split("== ");
            Assert.Contains("dialogSystem(Clone)/content: \"主公到3级后方可调整战斗模式\"", pages[1]);
            Assert.Contains("btns/btnAuto: sprite=m2_3sdzd", pages[1]);
            Assert.Contains("failure_2_3_2(Clone)/btnClose", pages[2]);
            Assert.DoesNotContain("fightview", pages[2]);
            // The quest script goes on along its losing branch.
            Assert.Contains("dialogSystem(Clone)/content: \"胜败乃兵家常事，整顿兵马再来挑战吧。\"", pages[3]);
        }
    }

    [Fact]
    public void J140_TheFightIsWatchedAgainFromItsRecord()
    {
        using (GameRun run = new GameRun(AtTheFight()))
        {
            string[] pages = run.Play(GameRun.Then(ToEnd, "click returnLook", "show", "wait 10", "wait 10", "wait 10", "show")).Split("== ");
            // The replay shows the recorded lineup; at its end the view closes and the story takes the same, winning, branch.
            Assert.Contains("fightview(Clone)/parentHero/hero_7/attWidget/nameLabel: \"张角\"", pages[1]);
            Assert.DoesNotContain("victory_2_3_1", pages[1]);
            Assert.DoesNotContain("fightview", pages[2]);
            Assert.DoesNotContain("胜败乃兵家常事", pages[2]);
        }
    }
}
