// Expedition, elite instance, tower and training jobs (J70–J79), played through the start's text screen against the
// server stand-in.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class ExpeditionTests
{
    static JsonNode Player(GameRun run) { return run.State["accounts"][0]["player"]; }

    static int Count(GameRun run, string code)
    {
        return (int?)run.State["accounts"][0]["props"].AsArray().FirstOrDefault(i => (string)i["propCode"] == code)?["num"] ?? 0;
    }

    [Fact]
    public void J79_TrainingSpendsTheChosenVitalityForExpSilverAndPillsThenRefusesBelowTen()
    {
        using (GameRun run = new GameRun())
        {
            string[] screens = run.Play(GameRun.Then(GameRun.ToMain, "click btnTrain", "show", "click btnAddTen", "show",
                "click training_4_2(Clone)/btnTrain", "show", "click dialogRewards(Clone)", "click training_4_2(Clone)/btnTrain", "show")).Split("== ");
            Assert.Contains("training_4_2(Clone)/moneyLB: \"750\"", screens[1]);
            Assert.Contains("training_4_2(Clone)/trainNumLB: \"80\"", screens[2]);
            Assert.Contains("银心丹 X[-] [ffc560]12[-]", screens[3]);
            Assert.Contains("lbVitality: \"0\"", screens[3]);
            Assert.Contains("prompt(Clone)/info: \"您的体力不足10点，无法练兵\"", screens[4]);
            Assert.Equal(0, (int)Player(run)["vitality"]);
            Assert.Equal(80, (int)Player(run)["exp"]);
            Assert.Equal(18000, (int)Player(run)["silver"]);
            Assert.Equal(2 + 12, Count(run, "dj_yxd"));
        }
    }
}
