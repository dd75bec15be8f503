// Launch, update and account jobs (J1–J13), played through the start's text screen against the server stand-in.
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class LaunchTests
{
    /// <summary>
    /// Steps from a fresh start to the server list: wait for the update check to reach login, type
    /// u1, log in, then close the notice that login opens. Tests add their own steps after these
    /// with Then.
    /// </summary>
    static readonly string[] ToServerList = { "wait 3", "type inputNameObject/etUserName u1", "click btnLogin", "click btnCloseNotice" };

    /// <summary>
    /// Builds a new array and leaves `first` unchanged, so the shared ToServerList stays the same
    /// for every test. For example, Then({"a"}, "b", "c") gives {"a", "b", "c"}.
    /// </summary>
    static string[] Then(string[] first, params string[] more) { return first.Concat(more).ToArray(); }

    // The scene that the last `show` printed.
    static string LastScene(string screen) { return screen.Split("== ").Last().Split('\n')[0]; }

    /// <summary>
    /// The hero asset bundle must sit under Data/assets after the start, and hero.zip must no
    /// longer be in Data, so no zip is left to unpack on a later start.
    /// </summary>
    [Fact]
    public void J1_UnpacksTheBundledZipOnce()
    {
        using (GameRun run = new GameRun())
        {
            run.Play("wait 3");
            // The unpacked files go under an assets folder inside the run's data folder, not next
            // to the zip.
            string assets = Path.Combine(run.Data, "assets");
            Assert.True(File.Exists(Path.Combine(assets, "hero", "liu_bei.assetbundle")));
            Assert.False(File.Exists(Path.Combine(run.Data, "hero.zip")));
        }
    }

    [Fact]
    public void J2_UpdateCheckGoesToLoginWhenNothingIsStaleAndToDownloadWhenAPackageIs()
    {
        // With the default seed no package is stale, so the check goes on to login.
        using (GameRun run = new GameRun())
            Assert.Contains("== login", run.Play("wait 3", "show"));
        // The seed action edits the server's starting state before the game runs. Here it lists
        // one package, "text", so the check stops at the download scene.
        using (GameRun run = new GameRun(seed => seed["packages"] = new JsonArray("text")))
            Assert.Contains("== download", run.Play("wait 3", "show"));
    }

    [Fact]
    public void J3_DownloadsUnpacksAndVerifiesThePackageThenNeedsNoMore()
    {
        using (GameRun run = new GameRun(seed => seed["packages"] = new JsonArray("text")))
        {
            // btnPre starts the download and `wait 2` gives it time to finish. The text holds both
            // shows, so the message comes from the first show and the login scene from the last.
            string screen = run.Play("wait 3", "show", "click btnPre", "wait 2", "show");
            Assert.Contains("发现新资源", screen);
            Assert.Equal("login", LastScene(screen));
            Assert.True(File.Exists(Path.Combine(run.Data, "assets", "TextData", "notice.txt")));
            // A second Play on the same run starts the game again over the same data. Going
            // straight to login shows that the unpacked package now counts as current.
            Assert.Contains("== login", run.Play("wait 3", "show"));
        }
    }

    [Fact]
    public void J4_J5_ShowsTheNoticeThenLogsInWithTheAccountIdAndListsTheServers()
    {
        using (GameRun run = new GameRun())
        {
            // Pressing login with an empty account field must not log in, so no notice appears in
            // this output.
            Assert.DoesNotContain("noticeTitle", run.Play("wait 3", "click btnLogin", "show"));
            // In one Play, the first show captures the notice, and the second, after the notice
            // closes, captures the server list with the first server selected.
            string screen = run.Play("wait 3", "type inputNameObject/etUserName u1", "click btnLogin", "show", "click btnCloseNotice", "show");
            Assert.Contains("noticeTitle: \"公告\"", screen);
            Assert.Contains("selectServerWidget/labelName: \"桃园一区\"", screen);
            // A new start of the same run must fill the account field with u1, so the account is
            // kept between starts.
            Assert.Contains("etUserName: input=\"u1\"", run.Play("wait 3", "show"));
        }
    }

    [Fact]
    public void J6_AnotherServerVersionShowsTheUpdateDialogWhoseButtonQuits()
    {
        // A seeded server version that differs from the client's brings up the update dialog on
        // the way to the server list.
        using (GameRun run = new GameRun(seed => seed["version"] = "2.0.0"))
        {
            string screen = run.Play(Then(ToServerList, "show", "click btnPre", "show"));
            Assert.Contains("版本已更新至2.0.0", screen);
            // btnOpenGame is missing from both shows, so the server list is never usable.
            Assert.DoesNotContain("btnOpenGame", screen);
            // Splitting on a marker gives one more piece than there are markers. Here 2 pieces
            // minus 1 means one login scene was printed, and nothing was drawn after the dialog's
            // button.
            Assert.Equal(1, screen.Split("== login").Length - 1);
        }
    }

    [Fact]
    public void J7_ChoosesTheSecondServerAndRemembersIt()
    {
        using (GameRun run = new GameRun())
        {
            // After a server is chosen from the list, the list closes, so no serverList/servers is
            // printed. The selected widget then names the second server.
            string screen = run.Play(Then(ToServerList, "click btnChangeServer", "click serverWidgetPre(Clone)", "show", "click btnOpenGame"));
            Assert.Contains("selectServerWidget/labelName: \"桃园二区\"", screen);
            Assert.DoesNotContain("serverList/servers", screen);
            // A fresh start shows the second server as the last one used, so the choice is saved
            // and read back.
            Assert.Contains("labelLastServer: \"桃园二区\"", run.Play(Then(ToServerList, "show")));
        }
    }

    [Fact]
    public void J12_AFailedRequestShowsTheRetryDialogAndRetryingSendsItAgain()
    {
        using (GameRun run = new GameRun())
        {
            // The server stops before Open, so the first request fails. Open keeps one session
            // alive, so the same dialog can be answered after StartServer.
            run.StopServer();
            using (GameRun.Screen screen = run.Open())
            {
                screen.Do("wait 3");
                Assert.Contains("网络连接失败", screen.Show());
                // The server is back before the retry, so the resent request succeeds and login
                // follows.
                run.StartServer();
                screen.Do("click btnRetry", "wait 1");
                Assert.Contains("== login", screen.Show());
            }
        }
    }

    [Fact]
    public void J8_CreatesACharacterWithTheRandomNameAfterAnEmptyOneIsRefused()
    {
        using (GameRun run = new GameRun())
        {
            // u2 has no character yet. The new character is stored as the second entry of accounts
            // in the server state.
            string[] toCreate = { "wait 3", "type inputNameObject/etUserName u2", "click btnLogin", "click btnCloseNotice", "click btnOpenGame" };
            // The first btnCreate sends an empty name and is refused. Dice fills in a random name,
            // which the show captures. The second btnCreate creates the character, and the waits
            // and the screen click pass the intro on the way to main.
            string screen = run.Play(Then(toCreate, "type createNameInput", "click btnCreate", "click Dice", "show", "click btnCreate", "wait 3", "wait 3", "click screen", "wait 2", "show"));
            // Reads the random name from the printed input: the text between `createNameInput:
            // input="` and the next quote.
            string name = screen.Split("createNameInput: input=\"")[1].Split('"')[0];
            Assert.NotEqual("", name);
            Assert.Equal("main", LastScene(screen));
            Assert.Contains("lbNickname: \"" + name + "\"", screen);
            // The server state must hold the same nickname for the second account, so the creation
            // reached the server.
            Assert.Equal(name, (string)run.State["accounts"][1]["player"]["nickname"]);
        }
    }

    [Fact]
    public void J9_PlaysTheChapterIntroThenTheMainScreen()
    {
        // With this tasks value seeded, entering the game shows the chapter title and the
        // level_1_1 scene before main. J10, which has no such seed, reaches main directly.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["player"]["tasks"] = "{\"0101\":1}"))
        {
            string screen = run.Play(Then(ToServerList, "click btnOpenGame", "show", "wait 3", "show", "click screen", "wait 2", "show"));
            Assert.Contains("title: \"黄巾之乱\"", screen);
            Assert.Contains("== level_1_1", screen);
            Assert.Contains("textTrans/content: \"东汉末年", screen);
            Assert.Equal("main", LastScene(screen));
        }
    }

    [Fact]
    public void J10_LogsOutFromTheSettingsPageToTheLoginScene()
    {
        using (GameRun run = new GameRun())
        {
            // activityList/btnClose dismisses the activity page that covers main after entering.
            // btnCheck opens the settings page, whose show carries the player name, and
            // btnBackLogin leaves for login.
            string screen = run.Play(Then(ToServerList, "click btnOpenGame", "wait 3", "click activityList/btnClose", "click btnCheck", "show", "click btnBackLogin", "show"));
            Assert.Contains("playerName: \"桃园游侠\"", screen);
            Assert.Equal("login", LastScene(screen));
            // Only the text after the last login marker is checked, that is the login reached by
            // logging out, and u1 must be filled in there.
            Assert.Contains("etUserName: input=\"u1\"", screen.Split("== login").Last());
        }
    }

    [Fact]
    public void J12_AnExpiredSessionRestartsAtTheLoadingScene()
    {
        // Both usings share one block. The Screen keeps the client's session alive across the
        // server restart below.
        using (GameRun run = new GameRun())
        using (GameRun.Screen screen = run.Open())
        {
            screen.Do(GameRun.ToMain);
            Assert.Contains("== main", screen.Show());
            // Restarting the server drops its sessions while the client still holds its own. The
            // next request during `wait 6` therefore meets the expiry dialog.
            run.StopServer();
            run.StartServer();
            screen.Do("wait 6");
            Assert.Contains("登录已失效", screen.Show());
            // Retry goes back to the loading scene, whose update check moves on to login within
            // `wait 3`.
            screen.Do("click btnRetry", "wait 3");
            Assert.Contains("== login", screen.Show());
        }
    }

    [Fact]
    public void J13_OlderLoginRegisterFindPasswordServerAndEnterScenes()
    {
        using (GameRun run = new GameRun())
        {
            // Each show prints one scene, and btnBack returns to login between the register and
            // password pages.
            string screen = run.Play("wait 3", "click btnRegist", "show", "click btnBack", "click btnFindPassword", "show", "click btnBack",
                "click loginPanel/btnServer", "show", "click btnServer", "show", "click btnEnter", "show");
            // Skip(1) drops the text before the first marker. Each remaining piece's first line is
            // a scene name, checked here in the order shown.
            Assert.Equal(new[] { "regist", "findPassword", "server", "enter", "level_1" }, screen.Split("== ").Skip(1).Select(s => s.Split('\n')[0]));
            screen = run.Play("wait 3", "type loginPanel/etUserName u1", "click btnEnter", "show");
            // Entering with u1 from the older login panel reaches a scene with liu_bei under
            // heroParent.
            Assert.Contains("heroParent/liu_bei", screen);
        }
    }
}
