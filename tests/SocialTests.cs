// Chat, mail, notices, settings and profile jobs (J116–J122, J135–J137), played through the start's text screen against
// the server stand-in.
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

public class SocialTests
{
    // A chat row's objects: every row is named after its Msg (Chat.setChatData), so `#N` picks the Nth.
    const string Row = "Com.Belveza.Sgyy.JsonEntity.Msg/";

    /// <summary>
    /// Returns a seed edit for u1, the first account, that sets its level and guild id. Level 16
    /// clears both the level-ten chat rule and the level-sixteen guild search rule. Guild id 1 lets
    /// guild chat send, while 0 is used in the world-only tests.
    /// </summary>
    static System.Action<JsonObject> Player(int level, int? guildId)
    {
        return seed =>
        {
            seed["accounts"][0]["player"]["level"] = level;
            seed["accounts"][0]["player"]["guildId"] = guildId;
        };
    }

    /// <summary>
    /// Two nested Then calls give: GameRun.ToMain, then open chat, then the caller's steps.
    /// </summary>
    static string[] ToChat(params string[] more) { return GameRun.Then(GameRun.Then(GameRun.ToMain, "click btnMessage"), more); }

    /// <summary>
    /// Reads the server's chat log. The seeded log holds seven lines, so Skip(7) and index 7 reach
    /// the lines a test sent.
    /// </summary>
    static JsonObject[] Chat(GameRun run) { return run.State["chat"].AsArray().Select(c => c.AsObject()).ToArray(); }

    [Fact]
    public void J116_WorldChatShowsAnotherPlayersLineByThePollAndSendsTenSecondsApart()
    {
        // The Screen keeps this session on the chat page, while run.Play drives a separate session
        // as u3.
        using (GameRun run = new GameRun(Player(16, 0)))
        using (GameRun.Screen screen = run.Open())
        {
            screen.Do(ToChat());
            // The seeded world line from another player is shown once chat opens.
            Assert.Contains("infoLB: \"[dbc1a6]有人一起去讨伐黄巾吗？[-] \"", screen.Show());
            // The second session, as u3, sends a world line. The first session's `wait 4` lets its
            // poll fetch that line.
            run.Play("wait 3", "type inputNameObject/etUserName u3", "click btnLogin", "click btnCloseNotice", "click btnOpenGame", "wait 3",
                "click activityList/btnClose", "click btnMessage", "type inputText 大家好", "click btnSend");
            screen.Do("wait 4");
            Assert.Contains("[dbc1a6]大家好[-]", screen.Show());
            // Two sends back to back: the second falls within the ten-second gap, so it is refused
            // with a dialog and not shown.
            screen.Do("type inputText 第一句", "click btnSend", "type inputText 第二句", "click btnSend");
            string shown = screen.Show();
            Assert.Contains("[dbc1a6]第一句[-]", shown);
            Assert.Contains("content: \"两次发言之间需要间隔10秒\"", shown);
            Assert.DoesNotContain("[dbc1a6]第二句[-]", shown);
            // Two clicks close the dialog, and `wait 10` passes the gap. btnSend then sends the
            // text still left in the input, because nothing was typed again.
            screen.Do("click dialogSystem(Clone)", "click dialogSystem(Clone)", "wait 10", "click btnSend");
            Assert.Contains("[dbc1a6]第二句[-]", screen.Show());
            // In the server log, after the seven seeded lines, come u3's line and the two lines
            // from this session, in the order sent.
            Assert.Equal(new[] { "大家好", "第一句", "第二句" }, Chat(run).Skip(7).Select(c => (string)c["msg"]));
        }
    }

    [Fact]
    public void J116_GuildChatAndAPrivateChatOpenedFromAWorldLine()
    {
        using (GameRun run = new GameRun(Player(16, 1)))
        {
            // shows[0] is the text before the first marker, and shows[1] to shows[3] are the three
            // shows. head#1 opens the first row's author and btnShowMsg starts a private chat with
            // them. `wait 10` passes the send gap that the guild line started.
            string[] shows = run.Play(ToChat("show", "click sideBar/guild", "type inputText 收到", "click btnSend", "show",
                "click sideBar/world", "click " + Row + "head#1", "click btnShowMsg", "wait 10", "type inputText 好啊", "click btnSend", "show")).Split("== ");
            // The guild tab has a red dot before it is opened, and the dot is gone after.
            Assert.Contains("guildRedDot: sprite=hongdian", shows[1]);
            Assert.Contains("infoLB: \"[dbc1a6]今晚一起打公会副本[-] \"", shows[2]);
            Assert.Contains("infoLB: \"[dbc1a6]收到[-] \"", shows[2]);
            Assert.DoesNotContain("guildRedDot", shows[2]);
            // The private chat prints both directions and fills the input with @ and the other
            // player's name.
            Assert.Contains("privateNameLB: \"云长旧部对我说\"", shows[3]);
            Assert.Contains("privateNameLB: \"我对云长旧部说\"", shows[3]);
            Assert.Contains("inputText: \"@云长旧部\"", shows[3]);
            JsonObject[] chat = Chat(run);
            // chat[7] is the guild line, addressed to guild 1, and chat[8] is the private line,
            // addressed to player 2.
            Assert.Equal("guild", (string)chat[7]["channel"]);
            Assert.Equal(1, (int)chat[7]["to"]);
            Assert.Equal(2, (int)chat[8]["to"]);
        }
    }

    [Fact]
    public void J116_SendingNeedsAGuildOnTheGuildTabAndLevelTen()
    {
        using (GameRun run = new GameRun())
        {
            // Default u1 is level 5, so a world send is refused by the level rule. On the guild
            // tab, u1 with no guild is refused for lacking one. The two dialog clicks close the
            // first refusal.
            string screen = run.Play(ToChat("type inputText 你好", "click btnSend", "show", "click dialogSystem(Clone)", "click dialogSystem(Clone)",
                "click sideBar/guild", "type inputText 你好", "click btnSend", "show"));
            Assert.Contains("content: \"主公等级到达10级后方可发言\"", screen.Split("== ")[1]);
            Assert.Contains("content: \"你还没有加入公会\"", GameRun.Last(screen));
            // Neither refused send reached the server, so the log keeps its seven seeded lines.
            Assert.Equal(7, Chat(run).Length);
        }
    }

    [Fact]
    public void J117_BlacklistsAPlayerFromTheirLineHidesTheirLinesAndRemovesThem()
    {
        using (GameRun run = new GameRun(Player(16, 0)))
        {
            // head#1 opens the first row's author card. After blacklisting, the list shows them.
            // Closing and reopening chat redraws it without their lines, and removing them empties
            // the list.
            string[] shows = run.Play(ToChat("click " + Row + "head#1", "click btnBlackList", "click sideBar/blackList", "show",
                "click btnClose", "click btnMessage", "show", "click sideBar/blackList", "click removeBLBtn", "show")).Split("== ");
            Assert.Contains("chatGameObject(Clone)/nameLB: \"云长旧部\"", shows[1]);
            Assert.Contains("infoLB: \"[dbc1a6]公会： 桃园盟[-] \"", shows[1]);
            // Another player's line still shows, while every line by the blacklisted player is
            // gone.
            Assert.Contains("[dbc1a6]算我一个！[-]", shows[2]);
            Assert.DoesNotContain("云长旧部", shows[2]);
            Assert.DoesNotContain("chatGameObject(Clone)", shows[3]);
            // Removing from the list is stored on the server, so no blacklist entries are left.
            Assert.Empty(run.State["blacklists"].AsArray());
        }
    }

    [Fact]
    public void J118_ARecruitingLineNeedsLevelSixteenToSearchTheGuild()
    {
        // infoLB#5 is the text of the fifth chat row, a recruiting line. At level 5, clicking it
        // gives the level-sixteen prompt instead of a guild search.
        using (GameRun run = new GameRun(Player(5, 0)))
            Assert.Contains("info: \"主公等级需达到16级\"", GameRun.Last(run.Play(ToChat("click " + Row + "infoLB#5", "show"))));
    }

    [Fact]
    public void J119_J120_ListsTheMailsReadsOneDeletesItAndKeepsOneWithRewardsUntilTaken()
    {
        using (GameRun run = new GameRun())
        {
            // Three mails are listed. The first has no rewards, and it is read, then deleted. The
            // list then shifts, so #2 names the mail that was third. That mail still holds
            // rewards, and deleting it is refused.
            string[] shows = GameRun.Then(GameRun.ToMain, "click btnEmail", "show", "click mailGameObject(Clone)#1", "show", "click btnDelete", "show",
                "click mailGameObject(Clone)#2", "click btnDelete", "show");
            shows = run.Play(shows).Split("== ");
            Assert.Equal(new[] { "问候", "竞技场奖励", "新手礼包" }, shows[1].Split("mailTitle: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Contains("info: \"主公安好，改日共饮。\"", shows[2]);
            // The first mail has no rewards, so its pickup button is disabled.
            Assert.Contains("pickUpRewasBT: [button, disabled]", shows[2]);
            Assert.DoesNotContain("问候", shows[3]);
            Assert.Contains("prompt(Clone)/info: \"请领取邮件奖励\"", shows[4]);
            // Only the first mail's id left the server state. The other two remain, in order.
            Assert.Equal(new[] { 61, 62 }, run.State["mails"].AsArray().Select(m => (int)m["playerMailId"]));
        }
    }

    [Fact]
    public void J121_TakesAMailsRewardsOnce()
    {
        using (GameRun run = new GameRun())
        {
            // #3 opens the mail with silver and two of a prop. Taking the rewards shows a reward
            // prompt and closes the mail panel.
            string[] shows = run.Play(GameRun.Then(GameRun.ToMain, "click btnEmail", "click mailGameObject(Clone)#3", "show", "click pickUpRewasBT", "show")).Split("== ");
            Assert.Contains("rewards/0/icon/wp(Clone): sprite=xt_yinbi", shows[1]);
            Assert.Contains("rewards/1/icon/Label: \"2\"", shows[1]);
            Assert.Contains("Label: \"[fff954]回城符 X[-] [ffc560]2[-]\"", shows[2]);
            // 17000 silver in the state is shown as 1.7w.
            Assert.Contains("lbSilver: \"1.7w\"", shows[2]);
            Assert.DoesNotContain("mailInfo_5_4_1", shows[2]);
            JsonObject u1 = run.State["accounts"][0].AsObject();
            Assert.Equal(17000, (int)u1["player"]["silver"]);
            // The prop's count in the state includes the two taken from the mail.
            Assert.Equal(5, (int)u1["props"].AsArray().First(p => (string)p["propCode"] == "dj_hcf")["num"]);
            // A new session that reopens the same mail finds the pickup button disabled, so the
            // rewards cannot be taken twice.
            Assert.Contains("pickUpRewasBT: [button, disabled]", GameRun.Last(run.Play(GameRun.Then(GameRun.ToMain, "click btnEmail", "click mailGameObject(Clone)#3", "show"))));
        }
    }

    [Fact]
    public void J122_ScrollsTheNoticesAndShowsTheMailAndChatDotsWhichThePollKeepsUpToDate()
    {
        // u1's first two mails are read; the last is read in another session while this one idles on the main screen.
        using (GameRun run = new GameRun(seed => { seed["mails"][0]["isRead"] = 1; seed["mails"][1]["isRead"] = 1; }))
        using (GameRun.Screen screen = run.Open())
        {
            // The day's activity page hides the bar while the notices arrive at login; the poll after it closes shows them.
            screen.Do(GameRun.Then(GameRun.ToMain, "wait 6"));
            // After the activity page closes, the poll has filled the notice bar. Both dots are
            // set: the third mail is unread and chat has new lines.
            string shown = screen.Show();
            Assert.Contains("noticeInBG/Label: \"黄巾贼张宝现身，各位主公速去讨伐！\"", shown);
            Assert.Contains("btnEmail/mail: sprite=hongdian", shown);
            Assert.Contains("btnMessage/msg: sprite=hongdian", shown);
            // A separate session opens a mail. This session learns of it only through its own
            // reminder poll.
            run.Play(GameRun.Then(GameRun.ToMain, "click btnEmail", "click mailGameObject(Clone)#1"));
            // Half a minute on, the reminder poll clears the mail dot, while the notices keep scrolling.
            screen.Do("wait 10", "wait 10", "wait 10", "wait 5");
            shown = screen.Show();
            Assert.DoesNotContain("btnEmail/mail", shown);
            // The notice label is still printed, so the bar stays up while the dot clears.
            Assert.Contains("noticeInBG/Label: ", shown);
        }
        // With no notices the bar stays hidden and its poll runs every few seconds; the reminder poll still runs.
        using (GameRun run = new GameRun(seed => { seed["notices"] = new JsonArray(); seed["mails"][0]["isRead"] = 1; seed["mails"][1]["isRead"] = 1; }))
        using (GameRun.Screen screen = run.Open())
        {
            // The same steps with an empty notice list and the bar hidden: the mail dot still
            // appears.
            screen.Do(GameRun.Then(GameRun.ToMain, "wait 6"));
            Assert.Contains("btnEmail/mail: sprite=hongdian", screen.Show());
            run.Play(GameRun.Then(GameRun.ToMain, "click btnEmail", "click mailGameObject(Clone)#1"));
            screen.Do("wait 10", "wait 10", "wait 10", "wait 5");
            // The dot clears here too, so the reminder poll runs whether or not the notice bar
            // does.
            Assert.DoesNotContain("btnEmail/mail", screen.Show());
        }
    }

    [Fact]
    public void J135_TheSettingsPageShowsTheProfileAndRemembersMusicAndSoundOff()
    {
        using (GameRun run = new GameRun())
        {
            // Music and sound are both switched off in one Play. The fresh start below must show
            // both off, so the choice is stored.
            string screen = run.Play(GameRun.Then(GameRun.ToMain, "click btnCheck", "click music", "click sound", "show"));
            // The profile shows u1's level 5 and three owned heroes.
            Assert.Contains("playerLevel: \"5级\"", screen);
            Assert.Contains("haveHero: \"3\"", screen);
            screen = GameRun.Last(run.Play(GameRun.Then(GameRun.ToMain, "click btnCheck", "show")));
            Assert.Contains("music/off: \"音乐关\"", screen);
            Assert.Contains("sound/off: \"音效关\"", screen);
        }
    }

    [Fact]
    public void J136_ChangesTheNicknameForGoldButNotToAnEmptyOrTakenOne()
    {
        using (GameRun run = new GameRun())
        {
            // The first btnEdit sends an empty name, and the panel stays open. A taken name brings
            // the "already in use" dialog, which btnRetry closes. A new name then goes through.
            string screen = run.Play(GameRun.Then(GameRun.ToMain, "click btnCheck", "click btnEditNickName", "click btnEdit", "show",
                "type inputLB 云长旧部", "click btnEdit", "show", "click btnRetry", "type inputLB 关西大侠", "click btnEdit", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("EditNickName_5_9_1(Clone)/inputLB", shows[1]);
            Assert.Contains("labelContent: \"昵称已被使用\"", shows[2]);
            Assert.Contains("playerName: \"关西大侠\"", shows[3]);
            Assert.Contains("lbNickname: \"关西大侠\"", shows[3]);
            // After the rename the gold reads 100 and the rename panel is closed.
            Assert.Contains("lbGold: \"100\"", shows[3]);
            Assert.DoesNotContain("EditNickName_5_9_1", shows[3]);
            Assert.Equal("关西大侠", (string)run.State["accounts"][0]["player"]["nickname"]);
        }
    }

    [Fact]
    public void J137_ChangesThePortraitToAnOwnHero()
    {
        using (GameRun run = new GameRun())
        {
            // The hero is picked by name within the grid. Afterwards both portraits show that
            // hero, the picker closes, and the server stores guan_yu as u1's head.
            string screen = GameRun.Last(run.Play(GameRun.Then(GameRun.ToMain, "click btnCheck", "click btnEditHead", "show", "click gridHero(Clone)/guan_yu", "show")));
            Assert.Contains("playerPictrue/hero_icon(Clone): sprite=guan_yu_head", screen);
            Assert.Contains("heroPictrue/hero_icon(Clone): sprite=guan_yu_head", screen);
            Assert.DoesNotContain("editPlayerHead_5_10", screen);
            Assert.Equal("guan_yu", (string)run.State["accounts"][0]["player"]["head"]);
        }
    }
}
