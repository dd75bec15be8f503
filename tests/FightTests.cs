// Fight jobs (J138–J142): the story fight against 张宝 and 张角 on the first map, played through the start's text screen;
// the fight lab and the other test scenes (J143, J144), opened with the start's --scene; the utility helpers of J147.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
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
    static readonly string[] ToFight = GameRun.Then(GameRun.ToMain, "click btnInvestigate", "click dialogRight(Clone)");

    // At triple speed the fight runs to its end; the result page takes taps after a second.
    static readonly string[] ToEnd = GameRun.Then(ToFight, "click btnSpeed", "wait 10", "wait 10", "wait 2", "wait 1");

    [Fact]
    public void J138_J141_TheStoryFightIsComputedAndEndsOnTheVictoryPageWithItsData()
    {
        using (GameRun run = new GameRun(AtTheFight()))
        {
            string[] pages = run.Play(GameRun.Then(ToFight, "show", "click btnSpeed", "wait 10", "wait 10", "wait 2", "wait 1", "show", "click dataLook", "show",
                "click fightDataPage(Clone)/btnClose", "click btnClose", "show")).Split("== ");
            Assert.Contains("fightview(Clone)/parentHero/hero_6/attWidget/nameLabel: \"张宝\"", pages[1]);
            Assert.Contains("skillRoot/skillwidget-guan_yu: [button]", pages[1]);
            Assert.Contains("victory_2_3_1(Clone)/taskNotReward", pages[2]);
            Assert.Contains("heroPictruePosition/2/fightOverHeroGameObject(Clone)/allHead(Clone)/itemPicture(Clone)/level: \"5\"", pages[2]);
            Assert.Contains("labelRightCount/dead: \"2/2\"", pages[3]);
            Assert.Contains("labelRightCount/hp: \"0%\"", pages[3]);
            Assert.Contains("right/rightHero(Clone)/itemPicture(Clone)/heroHead/hero_icon(Clone): sprite=zhang_jiao_head", pages[3]);
            Assert.DoesNotContain("victory_2_3_1", pages[4]);
            Assert.Contains("mainPage/btnActivity", pages[4]);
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
    public void J140_AReplayOfTheRecordEndsAsTheFightDid()
    {
        // 张宝 and 张角 ten times as strong: the fight is lost, and so is its replay.
        Action<JsonObject> strongEnemies = seed =>
        {
            foreach (JsonNode hero in seed["encounters"]["0102"].AsArray())
                foreach (string att in new[] { "leadership", "strength", "intelligence", "physicalAttackValue", "magicalAttackValue", "physicalDefense", "magicalDefense" })
                    hero[att] = (int)hero[att] * 10;
        };
        using (GameRun run = new GameRun(AtTheFight(more: strongEnemies)))
        {
            string[] pages = run.Play(GameRun.Then(ToEnd, "show", "click returnLook", "show", "wait 10", "wait 10", "wait 10", "show")).Split("== ");
            Assert.Contains("failure_2_3_2(Clone)/btnClose", pages[1]);
            Assert.Contains("fightview(Clone)/parentHero/hero_7/attWidget/nameLabel: \"张角\"", pages[2]);
            Assert.DoesNotContain("failure_2_3_2", pages[2]);
            // At its end the view closes and the quest script takes its losing branch.
            Assert.DoesNotContain("fightview", pages[3]);
            Assert.Contains("dialogSystem(Clone)/content: \"胜败乃兵家常事，整顿兵马再来挑战吧。\"", pages[3]);
        }
    }

    [Fact]
    public void J139_J142_TheTutorialTeachesTheBigSkillWhichTheTouchCasts()
    {
        using (GameRun run = new GameRun(AtTheFight(diff: 1)))
        {
            string[] pages = run.Play(GameRun.Then(ToFight, "show", "wait 1", "click dialogLeft(Clone)", "click skillwidget-liu_bei", "wait 5", "show",
                "click dialogLeft(Clone)", "show", "click dialogLeft(Clone)", "show", "click skillwidget-liu_bei", "wait 5", "show")).Split("== ");
            Assert.Contains("dialogLeft(Clone)/content: \"还记得如何[ff4400]释放大招[-]么？ 让我们再来学一下！\"", pages[1]);
            Assert.Contains("dialogLeft(Clone)/heroName: \"刘备:\"", pages[1]);
            // A tap short of rage (the skill's collider is off) casts nothing, and the tutorial goes on once rage is full.
            Assert.Contains("dialogLeft(Clone)/content: \"[ff4400]怒气满了[-]，我可以释放大招了！\"", pages[2]);
            Assert.Contains("mlPro/numLabe: \"30\"", pages[2]);
            Assert.Contains("辅助技能", pages[3]);
            // The touch lifts the skill slot out of the view onto the hint.
            Assert.Contains("uiController/hint(Clone)/skillwidget-liu_bei: [button]", pages[4]);
            Assert.Contains("mlPro/numLabe: \"0\"", pages[5]);
            Assert.Contains("skillRoot/skillWidgetList/skillwidget-liu_bei", pages[5]);
            Assert.Contains("“攻”字", pages[5]);
        }
    }

    // Runs the game from one scene, as the editor opens it, against the run's server and data folder.
    // With log, the game's log (stderr) follows the screen.
    static string PlayScene(GameRun run, string scene, bool log, params string[] commands)
    {
        string bin = AppContext.BaseDirectory;
        ProcessStartInfo info = new ProcessStartInfo("dotnet", "\"" + Path.Combine(bin, "Game.dll") + "\" --server " + run.Url + " --data " + run.Data
            + " --log " + (log ? "on" : "off") + " --scene " + scene)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8,
            UseShellExecute = false, WorkingDirectory = bin
        };
        using (Process game = Process.Start(info))
        {
            game.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            game.StandardInput.Close();
            System.Threading.Tasks.Task<string> errors = game.StandardError.ReadToEndAsync();
            string output = game.StandardOutput.ReadToEnd();
            game.WaitForExit();
            return output + errors.Result;
        }
    }

    [Fact]
    public void J143_TheFightLabSimulatesThePickedSidesAndTheStrongerOneWins()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 3");
            // Two heroes on the left (the army filter brings 关羽 first), 张角 on the right (the faction filter); an empty
            // level counts as 1.
            string[] pages = PlayScene(run, "TestFight", false, "wait 1", "click btnAddLeft", "click labels/hero", "click togBZ_Qi", "click btnAddLeft",
                "click labels/hero", "click togBZ_All", "click togSL_QX", "click btnAddRight", "click labels/hero", "type inputLeftLev 30",
                "type inputLeftAddAtt 300", "show", "click fightBtn", "wait 5", "show", "click fightDataPage(Clone)/btnClose", "type inputLeftLev 1",
                "type inputLeftAddAtt 100", "type inputRightLev 40", "type inputRightAddAtt 400", "click fightBtn", "wait 5", "show").Split("== ");
            Assert.Contains("left/leftHeroPre(Clone): \"关羽\"", pages[1]);
            Assert.Contains("right/rightHeroPre(Clone): \"张角\"", pages[1]);
            Assert.Contains("fightDataPage(Clone)/testObject/label_round: \"总回合数：0  左边胜利\"", pages[2]);
            Assert.Contains("labelLeftCount/dead: \"0/2\"", pages[2]);
            Assert.Contains("右边胜利", pages[3]);
            Assert.Contains("labelRightCount/dead: \"0/1\"", pages[3]);
            string record = Directory.GetFiles(run.Data, "fight_*.json").Select(File.ReadAllText).First();
            Assert.Contains("\"heroCode\":\"zhang_jiao\"", record);
            Assert.StartsWith("[{\"type\":1,", record.TrimStart('\uFEFF'));
        }
    }

    [Fact]
    public void J144_TheTestScenesRunTheirScripts()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 3");
            // The 2v2 set-up runs headless: its scene shows nothing and logs no fault.
            string screen = PlayScene(run, "TestScript", false, "wait 1", "show");
            Assert.Contains("== TestScript", screen);
            Assert.DoesNotContain("exception", screen);
            // Each A key loads the next hero of the list from the hero bundles onto an npc.
            screen = PlayScene(run, "TestBundle", true, "key A", "key A", "show");
            Assert.Contains("hero/cheng_yuan_zhi.assetbundle", screen);
            Assert.Contains("hero/dong_zhuo.assetbundle", screen);
            Assert.DoesNotContain("exception", screen);
            Assert.DoesNotContain("exception", PlayScene(run, "Example", false, "show"));
        }
    }

    [Fact]
    public void J147_Base64AndUtf8RoundTripAndABadInputComesBackAsItWas()
    {
        string encoded = Common.Base64.EncodeBase64("桃园结义");
        Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("桃园结义")), encoded);
        Assert.Equal("桃园结义", Common.Base64.DecodeBase64(encoded));
        Assert.Equal("not base64!", Common.Base64.DecodeBase64("not base64!"));
        Assert.Equal("桃园", Common.UTF8Code.UTF8String("桃园"));
        Assert.Equal("\uFFFD", Common.UTF8Code.UTF8String("\uD800"));
    }

    [Fact]
    public void J147_TheBitTreeDecoderReadsItsBitsHighFirstOrLowFirst()
    {
        // The LZMA types are internal: reached by name. A code at the top of the range decodes every bit as 1, at the
        // bottom as 0; the forward and reverse orders agree then, and a 3-level tree gives 7 or 0.
        System.Reflection.Assembly game = typeof(TestScript).Assembly;
        Type tree = game.GetType("SevenZip.Compression.RangeCoder.BitTreeDecoder"), decoder = game.GetType("SevenZip.Compression.RangeCoder.Decoder");
        foreach (byte fill in new byte[] { 0xFF, 0x00 })
            foreach (string method in new[] { "Decode", "ReverseDecode" })
            {
                object range = Activator.CreateInstance(decoder, true);
                decoder.GetMethod("Init").Invoke(range, new object[] { new MemoryStream(Enumerable.Repeat(fill, 16).ToArray()) });
                object bits = Activator.CreateInstance(tree, 3);
                tree.GetMethod("Init").Invoke(bits, null);
                Assert.Equal(fill == 0xFF ? 7u : 0u, tree.GetMethod(method, new[] { decoder }).Invoke(bits, new[] { range }));
            }
    }
}
