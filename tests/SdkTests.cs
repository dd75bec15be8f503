// Platform SDK jobs (JOBS.md §3) and quitting (J11), played through the start's text screen with SdkMgr.sdkType set by
// --sdk, against the SDK stand-ins (stubs/Sdk) and the server stand-in.
using System.Linq;
using Xunit;

public class SdkTests
{
    // The SDK stand-in's channel user plays the seeded account u1.
    static GameRun YiJieAsU1()
    {
        // The initializer sets Options before any Play, so every start of this run passes --sdk
        // YiJie.
        return new GameRun(seed => seed["accounts"][0]["channelUId"] = "yj10001") { Options = "--sdk YiJie" };
    }

    /// <summary>
    /// Unlike GameRun.ToMain there are no account steps: under an SDK the login page signs in by
    /// itself, so the notice is already up after the first wait.
    /// </summary>
    static readonly string[] ToMain = { "wait 3", "click btnCloseNotice", "click btnOpenGame", "wait 3", "click activityList/btnClose" };

    [Fact]
    public void SdkLogin_YiJieSignsInWithoutTheAccountFieldThenShowsTheNoticeAndServerList()
    {
        // No seed links yj10001 to an account here, so signing in must register it. The last check
        // finds it in the server state.
        using (GameRun run = new GameRun() { Options = "--sdk YiJie" })
        {
            string screen = run.Play("wait 3", "show", "click btnCloseNotice", "show");
            Assert.Contains("sdk: signed in as yjuser", screen);
            Assert.Contains("noticeTitle: \"公告\"", screen);
            // The account field is not drawn when an SDK signs in.
            Assert.DoesNotContain("inputNameObject", screen);
            // Last takes the output of the final show, which is the server list after the notice
            // closes.
            Assert.Contains("selectServerWidget/labelName: \"桃园一区\"", GameRun.Last(screen));
            Assert.Contains(run.State["accounts"].AsArray(), a => (string)a["channelUId"] == "yj10001");
        }
    }

    // The UC stand-in's sid plays the seeded account u1. The server restarts before the payment, so the shop's new
    // reading of the wares after it meets an expired session.
    [Fact]
    public void SdkLogin_UCSignsInWithItsSidReportsTheRoleLogsOutAndQuits_ThenAnUnpaidPaymentRereadsTheWares()
    {
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["channelUId"] = "uc10001-sid") { Options = "--sdk UC" })
        {
            // After logging out, `key W` on the login page asks the SDK to exit. The whole text
            // must end with that confirmed exit.
            string screen = run.Play(GameRun.Then(ToMain, "show", "click btnCheck", "click btnBackLogin", "show", "key W", "show"));
            // StartsWith fixes the order: sign-in comes first, then the role report, which carries
            // its level and role id as JSON.
            Assert.StartsWith("sdk: signed in as ucuser\nsdk: loginGameRole {\"roleLevel\":\"5\",\"roleId\":\"1\",", screen);
            Assert.Contains("sdk: zone 黄巾之乱, role 1 桃园游侠\n== main", screen);
            // After logout the SDK signs in again before login is drawn.
            Assert.Contains("sdk: signed in as ucuser\n== login", screen);
            Assert.Contains("noticeTitle: \"公告\"", GameRun.Last(screen));
            Assert.EndsWith("sdk: exit? yes\n", screen);
            // Open starts a new session over the same server state, used here for the payment.
            using (GameRun.Screen game = run.Open())
            {
                // #2 picks the second ware. The later YiJie test changes waresList[1] and sees the
                // change through this same #2.
                game.Do(GameRun.Then(ToMain, "click VIP", "click vipGameObject(Clone)#2"));
                Assert.Contains("centerPanel/confirm", game.Show());
                // Restarting before the confirm expires the session, so the shop's reread of the
                // wares after the unpaid answer gets the expiry dialog.
                run.StopServer();
                run.StartServer();
                game.Do("click centerPanel/confirm");
                screen = game.Show();
                // This SDK's line shows yuan: the same ware is 6 yuan here and 600 fen in the
                // YiJie payment test.
                Assert.Contains("sdk: pay 6 yuan (1|1|lb_01): unpaid", screen);
                Assert.Contains("登录已失效", screen);
            }
        }
    }

    [Fact]
    public void ReportsTheRoleToTheSdkAfterEnteringTheGame()
    {
        using (GameRun run = YiJieAsU1())
        {
            string screen = run.Play(GameRun.Then(ToMain, "show"));
            // The role is reported after entering and before main is drawn, so the report precedes
            // the final show, which starts with main.
            Assert.Contains("sdk: role 1 桃园游侠 level 5, zone 1 黄巾之乱", screen);
            Assert.StartsWith("== main", GameRun.Last(screen));
        }
    }

    // The client only asks the SDK to pay; the billing stand-in answers unpaid, and nothing is given.
    [Fact]
    public void SdkPay_AConfirmedVipWareGoesToTheSdkInFenWithServerPlayerAndWareThenTheShopRefreshes()
    {
        using (GameRun run = YiJieAsU1())
        {
            string screen = run.Play(GameRun.Then(ToMain, "click VIP", "click vipGameObject(Clone)#2", "click centerPanel/confirm", "show"));
            // Fen are yuan times 100, so this ware's 6 yuan gives 600. The brackets join server,
            // player and ware code with `|`.
            Assert.Contains("sdk: pay 新手礼包 x1, 600 fen (1|1|lb_01): unpaid", screen);
            // The confirm dialog is gone from the last show, and the shop still shows 200 gold.
            // vipLevel stays 0 because an unpaid payment grants nothing.
            Assert.DoesNotContain("ConfirmRecruit", GameRun.Last(screen));
            Assert.Contains("VIP_5_3(Clone)/currGold: \"200\"", GameRun.Last(screen));
            Assert.Equal(0, (int)run.State["accounts"][0]["player"]["vipLevel"]);
        }
        // 1.05 yuan is no exact float: the fen are rounded, not cut to 104.
        using (GameRun run = new GameRun(seed => { seed["accounts"][0]["channelUId"] = "yj10001"; seed["waresList"][1]["money"] = 105; }) { Options = "--sdk YiJie" })
            Assert.Contains("sdk: pay 新手礼包 x1, 105 fen", run.Play(GameRun.Then(ToMain, "click VIP", "click vipGameObject(Clone)#2", "click centerPanel/confirm")));
    }

    [Fact]
    public void SdkLogout_FromTheSettingsPageSignsOutAndTheLoginPageSignsInAgain()
    {
        using (GameRun run = YiJieAsU1())
        {
            string screen = run.Play(GameRun.Then(ToMain, "click btnCheck", "click btnBackLogin", "show"));
            // Logging out from settings signs out of the SDK, which signs in again at once, so the
            // notice opens on login.
            Assert.Contains("sdk: signed out\nsdk: signed in as yjuser", screen);
            Assert.StartsWith("== login", GameRun.Last(screen));
            Assert.Contains("noticeTitle: \"公告\"", GameRun.Last(screen));
        }
    }

    [Fact]
    public void J11_QuitsWhenTheSdkExitPromptIsConfirmed_ByTheWKeyAndFromTheSettingsPage()
    {
        using (GameRun run = YiJieAsU1())
        {
            // `key W` on the login page with YiJie brings the SDK's exit prompt, answered yes.
            string screen = run.Play("wait 3", "key W", "show");
            Assert.Contains("sdk: exit? yes", screen);
            // No scene marker appears at all, so the show after the exit printed nothing: the game
            // had ended.
            Assert.DoesNotContain("== ", screen);
            // A second Play starts the game again. This time it quits from the settings page after
            // one show of main.
            screen = run.Play(GameRun.Then(ToMain, "show", "click btnCheck", "click btnOutGame", "show"));
            Assert.Contains("sdk: exit? yes", screen);
            // Exactly one piece after Skip(1) means one scene was printed: the main scene before
            // quitting.
            Assert.Single(screen.Split("== ").Skip(1));
        }
    }

    [Fact]
    public void J11_WithoutAnSdkExitPromptTheGamesOwnDialogOpensOnceAndCancelsOrQuits()
    {
        // SDK_TAOBAO brings no exit prompt of its own, so W opens the game's dialogExit.
        using (GameRun run = new GameRun() { Options = "--sdk SDK_TAOBAO" })
        {
            // Two W presses in a row leave one dialog, and btnCancel closes it. A third W opens it
            // again and btnOK quits before the last show, so only two scenes print.
            string[] screens = run.Play("wait 3", "key W", "key W", "show", "click btnCancel", "show", "key W", "click btnOK", "show").Split("== ").Skip(1).ToArray();
            Assert.Equal(2, screens.Length);
            // Exactly one OK-button line in the first scene shows that the second W did not open a
            // second dialog.
            Assert.Single(screens[0].Split('\n'), line => line.EndsWith("dialogExit(Clone)/btnOK: [button]"));
            Assert.DoesNotContain("dialogExit", screens[1]);
        }
    }
}
