// Guild jobs (J94–J115, and the guild link of a chat line, J118), played through the start's text screen against the
// server stand-in: u1 (桃园游侠, level 5, no guild) and u3 (云长旧部, level 12, president of guild 1 桃园盟).
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Drives the guild screens through scripted click, type, show and wait steps on a GameRun, then
/// checks both the printed screen text and the JSON state the run holds afterwards. InGuild builds
/// a seed edit that puts account 0 into guild 1 with a chosen role and sets account 2's role;
/// ToGuild and As build step lists that reach the guild screen as u1 or as another user; Player
/// reads one account's player node from run.State. Most tests cut the played output at each "== "
/// marker and match piece k against the screen printed by the k-th "show" step, so piece 0 is
/// whatever came before the first show. GuildInstanceTests reuses the same helpers for the guild
/// instance screens.
/// </summary>
public class GuildTests
{
    // u1 in guild 1 with that post, u3 with the other.
    public static Action<JsonObject> InGuild(int role, int u3Role = 0, Action<JsonObject> more = null)
    {
        // The returned lambda edits whatever seed it is handed, so the same InGuild value can seed
        // several runs; it changes only the guild fields of accounts 0 and 2.
        return seed =>
        {
            JsonNode player = seed["accounts"][0]["player"];
            // guildName is written beside guildId rather than looked up, so the two must be
            // changed together if a test should place u1 in another guild.
            player["guildId"] = 1;
            player["guildName"] = "桃园盟";
            player["guildRole"] = role;
            // u3Role defaults to 0; tests where u1 is a plain member pass 2 so that account 2
            // keeps the president's post, as InGuild(0, 2) does.
            seed["accounts"][2]["player"]["guildRole"] = u3Role;
            // The extra edit runs last, so any field it sets wins over the ones written above.
            more?.Invoke(seed);
        };
    }

    /// <summary>
    /// GameRun.Then is nested so that btnChange and btnGuild follow the main-screen steps and the
    /// caller's steps come after both.
    /// </summary>
    public static string[] ToGuild(params string[] more) { return GameRun.Then(GameRun.Then(GameRun.ToMain, "click btnChange", "click btnGuild"), more); }

    // The same as another account.
    public static string[] As(string user, params string[] more)
    {
        // Replace rewrites every step of ToMain that contains " u1", so the login acts as the
        // given user; steps without that text pass through unchanged and the caller's steps are
        // appended untouched.
        return GameRun.Then(GameRun.ToMain.Select(c => c.Replace(" u1", " " + user)).ToArray(), more);
    }

    /// <summary>
    /// account is an index into the state's accounts array, not a user id: in these tests 0 reads
    /// u1, 2 reads u3 and 3 reads the account J97_J106 appends.
    /// </summary>
    public static JsonNode Player(GameRun run, int account) { return run.State["accounts"][account]["player"]; }

    /// <summary>
    /// Path prefix of each row in the guild list; the assertions append a child name such as nameLB
    /// or numberLB to it.
    /// </summary>
    const string Rows = "guildList_1(Clone)/scrollView/gridGuild(Clone)/guildGameObject(Clone)/";
    /// <summary>
    /// Prefix of each member row on the own-guild screen; splitting on it plus "nameLB" and
    /// dropping the first piece yields the member names in screen order.
    /// </summary>
    const string Members = "myGuild_2(Clone)/scrollView/gridGuild(Clone)/worshipGameObject(Clone)/";

    [Fact]
    public void J94_J95_WithNoGuildTheGuildButtonListsTheGuildsAndFindsOneByNameOrId()
    {
        using (GameRun run = new GameRun())
        {
            // Four shows: the full list, a search by the other guild's name, a search by id 1, and
            // a search by id 9 that finds nothing.
            string[] shows = run.Play(ToGuild("show", "click btnFind", "type idLB 黄巾余部", "click btnSearch", "show", "click btnFind", "type idLB 1",
                "click btnSearch", "show", "click btnFind", "type idLB 9", "click btnSearch", "show")).Split("== ");
            Assert.Contains(Rows + "nameLB: \"桃园盟\"", shows[1]);
            Assert.Contains(Rows + "numberLB: \"1/30\"", shows[1]);
            Assert.Contains(Rows + "needLevelLB: \"20级\"", shows[1]);
            Assert.Contains(Rows + "nameLB: \"黄巾余部\"", shows[2]);
            Assert.DoesNotContain("桃园盟", shows[2]);
            Assert.Contains(Rows + "nameLB: \"桃园盟\"", shows[3]);
            Assert.DoesNotContain("黄巾余部", shows[3]);
            // An id with no guild gives a prompt rather than an empty list.
            Assert.Contains("prompt(Clone)/info: \"查找的公会不存在\"", shows[4]);
        }
    }

    [Fact]
    public void J96_J97_TooLowALevelOnlyPromptsForCreatingAndForJoining()
    {
        using (GameRun run = new GameRun())
        {
            // The first prompt is closed before the join click, so the second show holds only the
            // join refusal.
            string[] shows = run.Play(ToGuild("click btnEstablish", "show", "click prompt(Clone)/btnClose", "click joinBTN#2", "show")).Split("== ");
            Assert.Contains("prompt(Clone)/info: \"等级不够15级，无法创建公会\"", shows[1]);
            // The create dialog's make button is absent, so the level check stops before the
            // dialog opens.
            Assert.DoesNotContain("establishGuild/btnMake", shows[1]);
            Assert.Contains("prompt(Clone)/info: \"等级未达到对方要求\"", shows[2]);
            // The refused join leaves guilds[1]'s applicant list empty: no application is stored.
            Assert.Empty(run.State["guilds"][1]["applicants"].AsArray());
        }
    }

    [Fact]
    public void J96_CreatesAGuildWithThePickedEmblemForAHundredGoldAndLeadsIt()
    {
        // Raising u1 from level 5 to 15 is enough to pass the creation check that refuses level 5
        // in the previous test.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["player"]["level"] = 15))
        {
            // The first make, with no name typed, must give the empty-name prompt; after closing
            // it an emblem and a name are picked and make is clicked again.
            string screen = run.Play(ToGuild("click btnEstablish", "click establishGuild/btnMake", "show", "click prompt(Clone)/btnClose",
                "click establishGuild/btnHead", "click guildHeadObject(Clone)#12", "type establishGuild/nameLB 卧龙岗", "click establishGuild/btnMake", "show"));
            Assert.Contains("prompt(Clone)/info: \"公会名字不能为空\"", screen.Split("== ")[1]);
            Assert.Contains("myGuild_2(Clone)/nameLB: \"卧龙岗\"", GameRun.Last(screen));
            Assert.Contains("myGuild_2(Clone)/guildHead/gh_icon(Clone): sprite=gonghui12", GameRun.Last(screen));
            Assert.Contains(Members + "jobLB: \"会长\"", GameRun.Last(screen));
            // Gold, role and the new guild entry are checked in state as well as on screen, so a
            // change that only updates the display fails here.
            JsonNode player = Player(run, 0);
            Assert.Equal(100, (int)player["gold"]);
            Assert.Equal(2, (int)player["guildRole"]);
            // The created guild is stored at guilds[2], after the entries at indexes 0 and 1 that
            // the other tests read.
            Assert.Equal("卧龙岗", (string)run.State["guilds"][2]["guildName"]);
        }
    }

    [Fact]
    public void J97_J106_ApplicationsWaitUntilThePresidentApprovesOneAndTurnsOneDown()
    {
        // A third player (燕人旧部) has applied already.
        using (GameRun run = new GameRun(seed =>
        {
            // Clones u3's account instead of building one, then overwrites the fields that must
            // differ: channel id, player id, nickname and guild.
            JsonNode other = seed["accounts"][2].DeepClone();
            other["channelUId"] = "u5";
            other["player"]["playerId"] = 3;
            other["player"]["nickname"] = "燕人旧部";
            other["player"]["guildId"] = 0;
            // Appended as the fourth account, so Player(run, 3) reads it later.
            seed["accounts"].AsArray().Add(other);
            // Player id 3 is queued on guilds[0] before u1 applies, which fixes the order in which
            // the approval list shows the two applicants.
            seed["guilds"][0]["applicants"].AsArray().Add(3);
        }))
        {
            // Applying only queues u1: guildId stays 0 until the president acts.
            Assert.Contains("prompt(Clone)/info: \"已提交申请，请耐心等待\"", run.Play(ToGuild("click joinBTN#1", "show")));
            Assert.Equal(0, (int)Player(run, 0)["guildId"]);
            // u3 opens the approval list, confirms the second row, which is u1, cancels the
            // remaining one and closes the list; the final guildIds show which row each button
            // acted on.
            string[] shows = run.Play(As("u3", "click btnChange", "click btnGuild", "click btnAdministration", "click approvalList", "show", "click btnConfirm#2",
                "click btnCancel", "show", "click examineMembers_2_6_2(Clone)/btnClose", "show")).Split("== ");
            const string Applicant = "examineMembers_2_6_2(Clone)/scrollView/gridGuild(Clone)/examineGameObject(Clone)/";
            // Applicants are listed in the order they were queued, the seeded one first.
            Assert.Equal(new[] { "燕人旧部", "桃园游侠" }, shows[1].Split(Applicant + "nameLB: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Contains("examineMembers_2_6_2(Clone)/notPeople: \"暂无申请\"", shows[2]);
            // The member count goes from the 1/30 shown in J94_J95 to 2/30 once u1 is approved.
            Assert.Contains("myGuild_2(Clone)/numLB: \"2/30\"", shows[3]);
            Assert.Contains(Members + "nameLB: \"桃园游侠\"", shows[3]);
            Assert.Equal(1, (int)Player(run, 0)["guildId"]);
            // The turned-down applicant stays guildless and the queue ends empty, so cancel
            // removes the application instead of leaving it pending.
            Assert.Equal(0, (int)Player(run, 3)["guildId"]);
            Assert.Empty(run.State["guilds"][0]["applicants"].AsArray());
        }
    }

    [Fact]
    public void J94_J98_InAGuildTheGuildButtonShowsItWithItsMembersAndTheirPosts()
    {
        // u1 is a plain member with role 0 and u3 keeps role 2, which gives the guild two members.
        using (GameRun run = new GameRun(InGuild(0, 2)))
        {
            string screen = GameRun.Last(run.Play(ToGuild("show")));
            Assert.Contains("myGuild_2(Clone)/nameLB: \"桃园盟\"", screen);
            Assert.Contains("myGuild_2(Clone)/idLB: \"1\"", screen);
            Assert.Contains("myGuild_2(Clone)/numLB: \"2/30\"", screen);
            Assert.Contains("myGuild_2(Clone)/noticeLB: \"兄弟同心，其利断金\"", screen);
            // Names come out in screen order, u3 (level 12) before u1 (level 5).
            Assert.Equal(new[] { "云长旧部", "桃园游侠" }, screen.Split(Members + "nameLB: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Contains(Members + "jobLB: \"会长\"", screen);
            // Only the higher-level member can be worshipped.
            Assert.Single(screen.Split('\n'), l => l.EndsWith("worshipBTN: [button]"));
        }
    }

    [Fact]
    public void J99_J118_TheRecruitingInvitationGoesToWorldChatWhereItsLinkOpensTheGuild()
    {
        // u1 is made president of guild 1 so that the invite is allowed; J105_J99_J103 checks that
        // a member is refused.
        using (GameRun run = new GameRun(InGuild(2)))
        {
            Assert.Contains("prompt(Clone)/info: \"已发送邀请至世界聊天\"", run.Play(ToGuild("click btnInvite", "show")));
            // The invite is the last line in state chat and carries type 3, guild id 1 and a
            // recruiting text built from the guild name.
            JsonNode line = run.State["chat"].AsArray().Last();
            Assert.Equal(3, (int)line["type"]);
            Assert.Equal(1, (int)line["guildId"]);
            Assert.Equal("桃园盟招募成员，欢迎加入", (string)line["msg"]);
        }
        // A fresh run where u1 is level 16 and has no guild: opening chat and clicking infoLB#5
        // shows the guild list with only 桃园盟 in it.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["player"]["level"] = 16))
        {
            string screen = GameRun.Last(run.Play(GameRun.Then(GameRun.ToMain, "click btnMessage", "click Com.Belveza.Sgyy.JsonEntity.Msg/infoLB#5", "show")));
            Assert.Contains(Rows + "nameLB: \"桃园盟\"", screen);
            // The other guild's absence shows that the link filters the list rather than opening
            // all of it.
            Assert.DoesNotContain("黄巾余部", screen);
        }
    }

    [Fact]
    public void J100_WorshipsAHigherMemberForGoldOnceAndTheMemberCollectsTheReward()
    {
        // u3 (level 12) is the only member above u1 (level 5), so u1's single worship button
        // targets him.
        using (GameRun run = new GameRun(InGuild(0, 2)))
        {
            // Three shows: the worship dialog, the screen after a gold worship, and the screen
            // after trying the free worship on the same day.
            string[] shows = run.Play(ToGuild("click worshipBTN", "show", "click btnGold", "show", "click btnFree", "show")).Split("== ");
            Assert.Contains("guildWorship_2_8(Clone)/nameLB: \"云长旧部 LV12\"", shows[1]);
            // The remaining count drops from 1 to 0 after one worship, and the next try is refused
            // with the once-per-day prompt.
            Assert.Contains("guildWorship_2_8(Clone)/lastTimeLB: \"1次\"", shows[1]);
            Assert.Contains("guildWorship_2_8(Clone)/lastTimeLB: \"0次\"", shows[2]);
            Assert.Contains("[fff954]公会币 X[-] [ffc560]50[-]", shows[2]);
            Assert.Contains("prompt(Clone)/info: \"你今日已进行膜拜\"", shows[3]);
            // The reward line shows 50 guild coins and guildPoint ends at 50, so that reward is
            // what the state records.
            Assert.Equal(150, (int)Player(run, 0)["gold"]);
            Assert.Equal(50, (int)Player(run, 0)["guildPoint"]);

            // Back in the same run as u3, the worship button shows the reward sprite; clicking it
            // collects 1000 silver and the button disappears.
            string screen = run.Play(As("u3", "click btnChange", "click btnGuild", "show", "click worshipBTN", "show"));
            Assert.Contains("worshipBTN: sprite=m6_gh_jiangli [button]", screen.Split("== ")[1]);
            Assert.Contains("[fff954]银币 X[-] [ffc560]1000[-]", GameRun.Last(screen));
            Assert.DoesNotContain("worshipBTN", GameRun.Last(screen));
            // u3's silver is read from account index 2, not from the logged-in session.
            Assert.Equal(13000, (int)Player(run, 2)["silver"]);
        }
    }

    [Fact]
    public void J101_ThePresidentAppointsAnElderDemotesHimAndHandsOverThePost()
    {
        // u1 is president; u3Role is left at its default of 0, so u3 starts as a plain member.
        using (GameRun run = new GameRun(InGuild(2)))
        {
            // Opens the second member row (u3), appoints him, reopens and removes the post, then
            // reopens and transfers the presidency with confirmation.
            string[] shows = run.Play(ToGuild("click worshipGameObject(Clone)#2", "show", "click BTS/appoint", "show", "click worshipGameObject(Clone)#2",
                "click BTS/cancel", "click worshipGameObject(Clone)#2", "click BTS/transfer", "click centerPanel/confirm", "show")).Split("== ");
            Assert.Contains("guildAppointment_2_7(Clone)/jobLB: \"会员\"", shows[1]);
            Assert.Contains("guildAppointment_2_7(Clone)/contributionLB: \"1200\"", shows[1]);
            // Cancel is disabled while u3 holds no post; it is only clicked after appoint has made
            // him an officer.
            Assert.Contains("guildAppointment_2_7(Clone)/BTS/cancel: [button, disabled]", shows[1]);
            Assert.Contains(Members + "jobLB: \"长老\"", shows[2]);
            // After the transfer u3 is listed first.
            Assert.Equal(new[] { "云长旧部", "桃园游侠" }, shows[3].Split(Members + "nameLB: \"").Skip(1).Select(t => t.Split('"')[0]));
            // The transfer swaps the roles: u1 goes to 0 and u3 to 2.
            Assert.Equal(0, (int)Player(run, 0)["guildRole"]);
            Assert.Equal(2, (int)Player(run, 2)["guildRole"]);
        }
    }

    [Fact]
    public void J101_AnElderMayOnlySendAMemberOutOfTheGuild()
    {
        // u1 holds role 1 and u3 role 0; with role 1 the appoint, cancel and transfer buttons are
        // disabled and only advise stays enabled.
        using (GameRun run = new GameRun(InGuild(1)))
        {
            // advise followed by confirm removes u3: the count falls to 1/30 and his guildId
            // becomes 0.
            string[] shows = run.Play(ToGuild("click worshipGameObject(Clone)#2", "show", "click BTS/advise", "click centerPanel/confirm", "show")).Split("== ");
            foreach (string button in new[] { "appoint", "cancel", "transfer" })
                Assert.Contains("guildAppointment_2_7(Clone)/BTS/" + button + ": [button, disabled]", shows[1]);
            Assert.Contains("guildAppointment_2_7(Clone)/BTS/advise: [button]", shows[1]);
            Assert.Contains("myGuild_2(Clone)/numLB: \"1/30\"", shows[2]);
            Assert.Equal(0, (int)Player(run, 2)["guildId"]);
        }
    }

    [Fact]
    public void J102_WelfareGivesEachBenefitTheGuildReachedOnce()
    {
        using (GameRun run = new GameRun(InGuild(0, 2)))
        {
            // Opens welfare, shows it, collects the first benefit and shows it again.
            string[] shows = run.Play(ToGuild("click btnWelfare", "show", "click pickUpBTN#1", "show")).Split("== ");
            const string Row = "guildWelfareGameObject(Clone)/pickUpBTN";
            // Guild exp reads 35000; J103 spends 30000 of it and J113 spends 20000.
            Assert.Contains("guildWelfare_2_3(Clone)/exp: \"X 35000\"", shows[1]);
            // Labels in row order: two rows can be collected and one is not reached; after
            // collecting, only the first changes to 已领取.
            Assert.Equal(new[] { "领取", "领取", "未达到" }, shows[1].Split(Row + "/Label: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Equal(new[] { "已领取", "领取", "未达到" }, shows[2].Split(Row + "/Label: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Contains("[fff954]银币 X[-] [ffc560]5000[-]", shows[2]);
            // Silver is checked in state as well as in the reward line showing 5000.
            Assert.Equal(17000, (int)Player(run, 0)["silver"]);
        }
    }

    [Fact]
    public void J103_ThePresidentLevelsUpAGuildSkillWithTheGuildsExp()
    {
        using (GameRun run = new GameRun(InGuild(2)))
        {
            // Opens skills, opens the first skill's upgrade info, clicks upgrade to get a
            // confirmation naming the cost, confirms, then opens the same skill again.
            string[] shows = run.Play(ToGuild("click btnSkills", "show", "click upBtn#1", "click guildSkillsUpInfo(Clone)/upBtn", "show",
                "click centerPanel/confirm", "show", "click upBtn#1", "show")).Split("== ");
            const string Skill = "guildSkillGameObject(Clone)/";
            // Four skills in a fixed order; at least one row has a disabled upgrade button with an
            // unlock note tied to guild level 3.
            Assert.Equal(new[] { "武力", "智力", "统帅", "速度" }, shows[1].Split(Skill + "nameLB: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Contains(Skill + "upBtn: [button, disabled]", shows[1]);
            Assert.Contains(Skill + "openNeedLB: \"公会等级达到3级开启\"", shows[1]);
            // The first upgrade costs 30000 of the guild's exp, not the player's.
            Assert.Contains("info: \"是否确定花费X30000点公会经验升级技能\"", shows[2]);
            // After confirming, the skill's row shows level 3.
            Assert.Contains(Skill + "levelLB: \"3\"", shows[3]);
            Assert.Contains("guildSkills(Clone)/skillLevelLB: \" 4级\"", shows[3]);
            // 40000 for the next level; the guild has 5000 left.
            Assert.Contains("guildSkillsUpInfo(Clone)/upBtn: [button, disabled]", shows[4]);
            // 35000 - 30000 leaves 5000 guild exp, below the 40000 the next level needs, which is
            // why the upgrade button is disabled.
            Assert.Equal(5000, (int)run.State["guilds"][0]["currentExp"]);
            Assert.Equal(3, (int)run.State["accounts"][2]["guildSkillsList"]["strength"]);
        }
    }

    [Fact]
    public void J104_TheGuildShopSellsForGuildCoins()
    {
        // u1 is a plain member with 300 guild points, set through the extra seed hook.
        using (GameRun run = new GameRun(InGuild(0, 2, seed => seed["accounts"][0]["player"]["guildPoint"] = 300)))
        {
            // Shows the shop, then picks the first item and buys; no show follows the purchase, so
            // the purchase is checked only through guildPoint.
            string screen = run.Play(ToGuild("click btnShop", "show", "click colli#1", "click btnBuy"));
            Assert.Contains("supermarket_4_6(Clone)/haveWhat: \"现有公会币\"", screen);
            Assert.Contains("supermarket_4_6(Clone)/haveNum: \"300\"", screen);
            Assert.Contains("propShopObject(Clone)/allHead(Clone)/itemPicture(Clone)/heroHead/wp(Clone): sprite=dj_jxd", screen);
            // 300 - 200 = 100 guild coins were paid for the first item.
            Assert.Equal(200, (int)Player(run, 0)["guildPoint"]);
        }
    }

    [Fact]
    public void J105_ThePresidentSetsTheJoinLevelAndTurnsTheLimitOff()
    {
        using (GameRun run = new GameRun(InGuild(2)))
        {
            // Opens the join condition, presses add twice, turns the limit off, shows, confirms,
            // reopens and shows again.
            string screen = run.Play(ToGuild("click btnAdministration", "click joinCondition", "show", "click btnAdd", "click btnAdd", "click btnLimit",
                "show", "click btnConfirm", "click joinCondition", "show"));
            // The level starts at 5; two btnAdd clicks raise it to 7, one per click.
            Assert.Contains("setGuildCondition_2_6_1(Clone)/number: \"5\"", screen.Split("== ")[1]);
            Assert.Contains("btnLimit/btnBGOpen: \"限制等级\"", screen.Split("== ")[1]);
            Assert.Contains("btnLimit/btnBGClose: \"不限等级\"", screen.Split("== ")[2]);
            Assert.Contains("setGuildCondition_2_6_1(Clone)/number: \"7\"", GameRun.Last(screen));
            // limitLevel 7 and isLimit 0 are saved together, so the level is kept even with the
            // limit switched off.
            Assert.Equal(7, (int)run.State["guilds"][0]["limitLevel"]);
            Assert.Equal(0, (int)run.State["guilds"][0]["isLimit"]);
        }
    }

    [Fact]
    public void J105_J99_J103_AMemberGetsNoOfficersTools()
    {
        using (GameRun run = new GameRun(InGuild(0, 2)))
        {
            // As a plain member, tries the invite, the join condition under administration and a
            // skill upgrade, with a show after each.
            string[] shows = run.Play(ToGuild("click btnInvite", "show", "click prompt(Clone)/btnClose", "click btnAdministration", "click joinCondition",
                "show", "click btnSkills", "click upBtn#1", "show")).Split("== ");
            Assert.Contains("prompt(Clone)/info: \"公会会长或长老方可发送邀请\"", shows[1]);
            // Administration still opens, but without the join-condition button; the contribution
            // rank stays available.
            Assert.DoesNotContain("setGuildCondition", shows[2]);
            Assert.DoesNotContain("BTNS/joinCondition", shows[2]);
            Assert.Contains("guildAdministration/contributionRank: [button]", shows[2]);
            Assert.Contains("prompt(Clone)/info: \"公会会长和长老方可升级公会技能\"", shows[3]);
            // The refused invite adds no chat line, so the chat array keeps its seeded length of
            // 7.
            Assert.Equal(7, run.State["chat"].AsArray().Count);
        }
    }

    [Fact]
    public void J107_J108_ThePresidentEditsTheNoticeAndTheEmblem()
    {
        using (GameRun run = new GameRun(InGuild(2)))
        {
            // Saves a typed notice, then picks guildHeadObject(Clone)#5 as the emblem; only the
            // final show is kept.
            string screen = GameRun.Last(run.Play(ToGuild("click btnAdministration", "click makeNotice", "type makeGuildNotice_2_6_3(Clone)/noticeLB 今晚八点打副本",
                "click btnMake", "click btnAdministration", "click editHead", "click guildHeadObject(Clone)#5", "show")));
            // Notice and emblem are checked on screen and in the guild's state fields.
            Assert.Contains("myGuild_2(Clone)/noticeLB: \"今晚八点打副本\"", screen);
            Assert.Contains("myGuild_2(Clone)/guildHead/gh_icon(Clone): sprite=gonghui05", screen);
            Assert.Equal("今晚八点打副本", (string)run.State["guilds"][0]["guildNotice"]);
            Assert.Equal("gonghui05", (string)run.State["guilds"][0]["guildSymbol"]);
        }
    }

    [Fact]
    public void J109_J110_RanksTheMembersByContributionAndMailsThemAll()
    {
        using (GameRun run = new GameRun(InGuild(2)))
        {
            // Ranks contribution and closes it, opens the mail form, types only a body and sends
            // (refused), then adds a title and sends again.
            string[] shows = run.Play(ToGuild("click btnAdministration", "click contributionRank", "show", "click contributionRank_2_6_5(Clone)/btnClose",
                "click sendEmail", "type infoLB 明日攻城", "click btnSend", "show", "type titleLB 集合", "click btnSend", "show")).Split("== ");
            const string Row = "contributionGameObject(Clone)/";
            // Rows are sorted by contribution, 1200 before 0, and each row shows name and level.
            Assert.Equal(new[] { "云长旧部 LV12", "桃园游侠 LV5" }, shows[1].Split(Row + "name: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Equal(new[] { "1200", "0" }, shows[1].Split(Row + "exp: \"").Skip(1).Select(t => t.Split('"')[0]));
            // Without a title nothing is sent.
            Assert.Contains("sendGuildEmail_2_6_6(Clone)/btnSend", shows[2]);
            // Once a title is given, the form closes after sending.
            Assert.DoesNotContain("sendGuildEmail_2_6_6", shows[3]);
            // Skip(3) keeps only the mails after the first three in state, which here are the two
            // guild mails, one per member by player id.
            JsonNode[] mails = run.State["mails"].AsArray().Skip(3).ToArray();
            Assert.Equal(new[] { 1, 2 }, mails.Select(m => (int)m["playerId"]));
            Assert.All(mails, m => Assert.Equal("集合", (string)m["mailTitle"]));
            // The sender is u1's nickname.
            Assert.Equal("桃园游侠", (string)mails[1]["sender"]);
        }
    }

    [Fact]
    public void J111_DissolvesTheGuildOnlyWhenItsNameIsTyped()
    {
        using (GameRun run = new GameRun(InGuild(2)))
        {
            // Opens dissolution, sees the warning, confirms, types only part of the name (the form
            // stays open), then the full name, dissolves and reopens the guild button.
            string[] shows = run.Play(ToGuild("click btnAdministration", "click dissolutionBTN", "show", "click centerPanel/confirm",
                "type guildDissolution_2_6_7(Clone)/name 桃园", "click btnDissolution", "show", "type guildDissolution_2_6_7(Clone)/name 桃园盟",
                "click btnDissolution", "click btnGuild", "show")).Split("== ");
            Assert.Contains("info: \"你确定要解散公会吗？\\n建议把公会会长转让给其他伙伴。\"", shows[1]);
            Assert.Contains("guildDissolution_2_6_7(Clone)/btnDissolution", shows[2]);
            // With guild 1 gone, the guild button shows the list again, now with only the other
            // guild.
            Assert.Contains(Rows + "nameLB: \"黄巾余部\"", shows[3]);
            Assert.DoesNotContain("桃园盟", shows[3]);
            // Both members lose their guildId, not only the president.
            Assert.Equal(0, (int)Player(run, 0)["guildId"]);
            Assert.Equal(0, (int)Player(run, 2)["guildId"]);
        }
    }

    [Fact]
    public void J112_AMemberQuitsButThePresidentMustHandOverFirst()
    {
        using (GameRun run = new GameRun(InGuild(0, 2)))
        {
            // Cancel on the quit dialog keeps u1 in the guild; the second attempt is confirmed,
            // after which the guild button shows the list.
            string screen = run.Play(ToGuild("click btnAdministration", "click exitGuild", "click centerPanel/cancel", "show", "click exitGuild", "show",
                "click centerPanel/confirm", "click btnGuild", "show"));
            Assert.Contains("exitGuild: [button]", screen.Split("== ")[1]);
            Assert.Contains("info: \"你确定要退出公会吗？\"", screen.Split("== ")[2]);
            Assert.Contains(Rows + "nameLB: \"桃园盟\"", GameRun.Last(screen));
            Assert.Equal(0, (int)Player(run, 0)["guildId"]);
            // The president's quit is refused with a prompt to transfer or dissolve first, and
            // u3's guildId stays 1.
            Assert.Contains("prompt(Clone)/info: \"请先转让会长,或点击解散公会\"", run.Play(As("u3", "click btnChange", "click btnGuild", "click btnAdministration", "click exitGuild", "show")));
            Assert.Equal(1, (int)Player(run, 2)["guildId"]);
        }
    }
}

// The guild instance: its list, opening, fight and rankings.
public class GuildInstanceTests
{
    /// <summary>
    /// Forwards to GuildTests.InGuild so the instance tests seed the same membership.
    /// </summary>
    static Action<JsonObject> InGuild(int role, int u3Role = 0, Action<JsonObject> more = null) { return GuildTests.InGuild(role, u3Role, more); }

    static string[] ToGuild(params string[] more) { return GuildTests.ToGuild(more); }

    [Fact]
    public void J113_AnOfficerOpensTheGuildInstanceWithGuildExp()
    {
        using (GameRun run = new GameRun(InGuild(2)))
        {
            // Lists the instances, opens the first one and presses fight once, which opens it.
            string[] shows = run.Play(ToGuild("click btnInstance", "show", "click dekaronBTN#1", "show", "click fightBTN", "show")).Split("== ");
            const string Row = "guileInstanceGameObject(Clone)/";
            Assert.Equal(new[] { "黄巾之乱", "董卓之乱" }, shows[1].Split(Row + "nameLB: \"").Skip(1).Select(t => t.Split('"')[0]));
            // Only one row's challenge button is enabled.
            Assert.Single(shows[1].Split('\n'), l => l.EndsWith("dekaronBTN: [button]"));
            Assert.Contains("guildInstanceInfo_2_1_1(Clone)/maxTitle: \"共2关\"", shows[2]);
            // Opening costs 20000 guild exp: 35000 - 20000 = 15000, the value checked at the end.
            Assert.Contains("guildInstanceInfo_2_1_1(Clone)/needGuildExpLB: \"20000\"", shows[2]);
            Assert.Contains("guildInstanceInfo_2_1_1(Clone)/fightBTN/Label: \"开启\"", shows[2]);
            Assert.Contains("heroHead/hero_icon(Clone): sprite=zhang_jiao_head", shows[2]);
            // After opening, the same button reads 进攻 and three attempts remain.
            Assert.Contains("guildInstanceInfo_2_1_1(Clone)/fightBTN/Label: \"进攻\"", shows[3]);
            Assert.Contains("guildInstanceInfo_2_1_1(Clone)/lastNumLB: \"3次\"", shows[3]);
            Assert.Equal(15000, (int)run.State["guilds"][0]["currentExp"]);
        }
    }

    [Fact]
    public void J113_AMemberMayNotOpenTheGuildInstance()
    {
        using (GameRun run = new GameRun(InGuild(0, 2)))
        {
            // A member's open press is refused, and the guild's instances object stays empty, so
            // nothing was opened.
            Assert.Contains("prompt(Clone)/info: \"公会会长或长老方可开启\"", run.Play(ToGuild("click btnInstance", "click dekaronBTN#1", "click fightBTN", "show")));
            Assert.Empty(run.State["guilds"][0]["instances"].AsObject());
        }
    }

    [Fact]
    public void J114_FightsTheBossWithATeamALossKeepsItsTroopsAndAWinTakesTheNextLevel()
    {
        // Seeds instance 1 as already open at level 1, so the test starts without the opening
        // step.
        using (GameRun run = new GameRun(InGuild(2, 0, seed => seed["guilds"][0]["instances"]["1"] = new JsonObject { ["currentLevel"] = 1 })))
        {
            // Starting with the formation emptied is refused; then a fight with hero_1 on auto is
            // lost, the instance is reopened and shown, and a second fight with hero_2 and hero_3
            // is won.
            string[] shows = run.Play(ToGuild("click btnInstance", "click dekaronBTN#1", "click fightBTN", "click startToFight", "show", "click hero_1",
                "click startToFight", "click btnSpeed", "click btnAuto", "wait 10", "wait 10", "wait 10", "show", "click failure_2_3_2(Clone)/btnClose",
                "click btnInstance", "click dekaronBTN#1", "show", "click fightBTN", "click hero_2", "click hero_3", "click startToFight", "click btnSpeed",
                "wait 10", "wait 10", "wait 10", "show")).Split("== ");
            Assert.Contains("prompt(Clone)/info: \"该阵容不能为空，请至少保留一位武将\"", shows[1]);
            Assert.Contains("failure_2_3_2(Clone)/btnClose", shows[2]);
            // The lost fight uses one attempt, going from 3 to 2.
            Assert.Contains("guildInstanceInfo_2_1_1(Clone)/lastNumLB: \"2次\"", shows[3]);
            Assert.Contains("victory_2_3_1(Clone)/btnClose", shows[4]);
            JsonNode account = run.State["accounts"][0];
            // The two fights took the boss's 2000 troops between them; the win gave the first level's rewards.
            Assert.Equal(2000, (int)account["guildDamage"]["1"]);
            // historyDamage is above 1000 and below the 2000 total, so it is not the sum of both
            // fights; the exact split is left to the fights.
            Assert.InRange((int)account["historyDamage"]["1"], 1001, 1999);
            Assert.Equal(2, (int)run.State["guilds"][0]["instances"]["1"]["currentLevel"]);
            // Two fights out of three attempts leave 1.
            Assert.Equal(1, (int)account["guildInstanceLeft"]);
            Assert.Equal(15000, (int)account["player"]["silver"]);
        }
    }

    [Fact]
    public void J114_AnEnemyThatFellInAnEarlierAttemptStaysOutAndTheLastOneFallingWins()
    {
        // troopsNums is seeded as a "|"-separated list whose first entry is 0, the enemy the test
        // name says fell earlier.
        using (GameRun run = new GameRun(InGuild(2, 0, seed => seed["guilds"][0]["instances"]["1"] = new JsonObject { ["currentLevel"] = 1, ["troopsNums"] = "0|10000" })))
        {
            string screen = run.Play(ToGuild("click btnInstance", "click dekaronBTN#1", "click fightBTN", "click hero_1", "click startToFight",
                "click btnSpeed", "wait 10", "wait 10", "show"));
            Assert.Contains("victory_2_3_1(Clone)/btnClose", GameRun.Last(screen));
            // One fight credits 1000 damage and still wins, which moves currentLevel to 2.
            Assert.Equal(1000, (int)run.State["accounts"][0]["guildDamage"]["1"]);
            Assert.Equal(2, (int)run.State["guilds"][0]["instances"]["1"]["currentLevel"]);
        }
    }

    [Fact]
    public void J115_ShowsTheGuildsAndTheWorldsDamageRankingsAndTheRewardsByRank()
    {
        // u1's damage on instance 1 is seeded at 6000 so that u1 ranks above u3's 5000.
        using (GameRun run = new GameRun(InGuild(0, 2, seed => seed["accounts"][0]["guildDamage"] = new JsonObject { ["1"] = 6000 })))
        {
            // Opens the guild ranking, the world ranking and the rewards list in turn, closing
            // each.
            string[] shows = run.Play(ToGuild("click btnInstance", "click dekaronBTN#1", "click btnGuildRank", "show", "click guildDpsRank(Clone)/btnClose",
                "click btnWorldRank", "show", "click guildDpsRank(Clone)/btnClose", "click btnRewards", "show")).Split("== ");
            const string Row = "dpsGameObject(Clone)/dps/";
            Assert.Contains("guildDpsRank(Clone)/nameLB: \"公会伤害排行榜\"", shows[1]);
            // The guild ranking is ordered by damage, highest first.
            Assert.Equal(new[] { "桃园游侠", "云长旧部" }, shows[1].Split(Row + "name: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Equal(new[] { "6000", "5000" }, shows[1].Split(Row + "damage: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Contains("guildDpsRank(Clone)/nameLB: \"世界伤害排行榜\"", shows[2]);
            Assert.Contains(Row + "damage: \"3000\"", shows[2]);
            // The world list holds a 3000 entry and no row for u1, so u1's seeded guildDamage does
            // not appear there.
            Assert.DoesNotContain(Row + "name: \"桃园游侠\"", shows[2]);
            const string Rank = "guildRewardGameObject(Clone)/";
            // Reward rows are numbered 1 to 3, and the first reward label reads 200.
            Assert.Equal(new[] { "1", "2", "3" }, shows[3].Split(Rank + "rankLB: \"").Skip(1).Select(t => t.Split('"')[0]));
            Assert.Contains(Rank + "rewardLabels/1: \"200\"", shows[3]);
        }
    }
}
