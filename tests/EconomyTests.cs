// Silver, vitality and task points, the shops, VIP, activities, the sign-in, the red packet and gift codes (J123–J134),
// played through the start's text screen against the server stand-in.
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;
using static GameRun;

public class EconomyTests
{
    /// <summary>
    /// Each call goes through State, which makes a fresh HTTP request to the server's state page,
    /// so it reads what the server holds after the game process has ended and never a cached copy.
    /// </summary>
    static JsonNode Player(GameRun run) { return run.State["accounts"][0]["player"]; }

    /// <summary>
    /// Looks up the item whose key field equals code in the named list of the first account and
    /// returns its num, or 0 when no item matches or num is absent; the list itself must exist,
    /// since AsArray is called on it.
    /// </summary>
    static int Num(GameRun run, string list, string key, string code)
    {
        return (int?)run.State["accounts"][0][list].AsArray().FirstOrDefault(i => (string)i[key] == code)?["num"] ?? 0;
    }

    // A VIP2 player buys silver eight times a day, as the VIP page promises.
    [Fact]
    public void J123_BuysSilverForGoldAndCountsThePurchase()
    {
        // The seed edit runs on a copy of the seed before the server starts, so the player begins
        // at VIP level 2 instead of the seed's level 0.
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["player"]["vipLevel"] = 2))
        {
            // Last keeps only the text from the final "== " marker, so the assertions below see
            // the screen of the closing show and nothing printed before it.
            string screen = Last(run.Play(Then(ToMain, "click buySilver", "click buySilver_5_8(Clone)/buySilver", "show")));
            Assert.Contains("buySilver_5_8(Clone)/number: \"1/8\"", screen);
            Assert.Contains("lbGold: \"190\"", screen);
            // The expected silver is written as the sum itself, 12000 + 55 * 40 = 14200, with
            // 12000 being the seed's silver that J132 and J127 also start from; a change to the
            // seed or the amount bought must be matched here.
            Assert.Equal(12000 + (5 + 50) * 40, (int)Player(run)["silver"]);
        }
    }

    [Fact]
    public void J124_BuysVitalityForGold()
    {
        using (GameRun run = new GameRun())
        {
            // The vitality, task point and silver purchases share the same page pattern: open the
            // page, tap its button, then show.
            string screen = Last(run.Play(Then(ToMain, "click buyVitality", "click buyVitality_5_7(Clone)/buyVitality", "show")));
            Assert.Contains("buyVitality_5_7(Clone)/currVitality: \"140\"", screen);
            Assert.Contains("buyVitality_5_7(Clone)/number: \"1/3\"", screen);
            // Gold goes from the seeded 200 to 180.
            Assert.Equal(180, (int)Player(run)["gold"]);
        }
    }

    [Fact]
    public void J125_BuysTaskPointsForGold()
    {
        using (GameRun run = new GameRun())
        {
            string screen = Last(run.Play(Then(ToMain, "click buyTaskPoint", "click buyTaskPoint(Clone)/buyTaskPonit", "show")));
            Assert.Contains("lbTaskLp: \"5\"", screen);
            Assert.Contains("buyTaskPoint(Clone)/number: \"1/3\"", screen);
            Assert.Equal(5, (int)Player(run)["taskPoint"]);
        }
    }

    // Vitality past 500 is refused on the page; a used-up quota turns the button to the VIP page; too little gold to the VIP shop.
    [Fact]
    public void PurchasesStopAtTheVitalityCapTheDailyQuotaAndTooLittleGold()
    {
        using (GameRun run = new GameRun(seed =>
        {
            // Vitality 450 puts any further purchase past the 500 cap named in the first expected
            // message.
            seed["accounts"][0]["player"]["vitality"] = 450;
            seed["accounts"][0]["player"]["gold"] = 50;
            // The seed's taskPointBuy quota is set to 3, matching the "1/3" daily count of J125,
            // so the task point button finds its quota already used.
            seed["permit"]["taskPointBuy"] = 3;
            // With gold set to 50 above, the silver purchase at this setting is expected to end in
            // the not-enough-gold prompt of the fourth show.
            seed["permitGold"]["silver"] = 100;
        }))
        {
            // Four shows are made, so the split below yields five parts: part 0 is the text before
            // the first show, and parts 1 to 4 follow each show in order.
            string screen = run.Play(Then(ToMain, "click buyVitality", "click buyVitality_5_7(Clone)/buyVitality", "show",
                "click prompt(Clone)/btnClose", "click buyVitality_5_7(Clone)/btnClose", "click buyTaskPoint", "show",
                "click buyTaskPoint(Clone)/buyTaskPonit", "show", "click VIPInfo_5_3_1(Clone)/btnClose", "click buyTaskPoint(Clone)/btnClose",
                "click buySilver", "click buySilver_5_8(Clone)/buySilver", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("购买后将超过体力上限500", shows[1]);
            Assert.Contains("buyTaskPonit/Label: \"提升VIP\"", shows[2]);
            Assert.Contains("notLeftTimeLB: \"今日购买次数已用完\"", shows[2]);
            Assert.Contains("VIPInfo_5_3_1(Clone)/title: \"VIP1特权\"", shows[3]);
            Assert.Contains("元宝不足，是否要去充值", shows[4]);
            // Neither vitality nor gold moves, proving the three refusals sent no purchase.
            Assert.Equal(450, (int)Player(run)["vitality"]);
            Assert.Equal(50, (int)Player(run)["gold"]);
        }
    }

    [Fact]
    public void J126_ListsEachShopsGoodsAndCurrencyAndSwitchesTabs()
    {
        using (GameRun run = new GameRun())
        {
            // The three shows follow the default shop, the gh tab and the hs tab, in that order.
            string[] shows = run.Play(Then(ToMain, "click btnChange", "click btnSupermarket", "show", "click sideBar/gh", "show", "click sideBar/hs", "show")).Split("== ");
            Assert.Contains("haveWhat: \"现有银币\"", shows[1]);
            // Splitting on the label and subtracting one counts its occurrences, so exactly four
            // goods of the first shop show a price.
            Assert.Equal(4, shows[1].Split("equipShopObject(Clone)/money:").Length - 1);
            Assert.Contains("equipShopObject(Clone)/haveNone: \"已售罄\"", shows[1]);
            Assert.Contains("haveWhat: \"现有公会币\"", shows[2]);
            Assert.Contains("sideBar/gh: \"军团\" [button] toggle=on", shows[2]);
            Assert.Contains("propShopObject(Clone)/money: \"200\"", shows[2]);
            Assert.Contains("haveWhat: \"现有元宝\"", shows[3]);
            Assert.Contains("propShopObject(Clone)/money: \"30\"", shows[3]);
        }
    }

    [Fact]
    public void J127_BuysTwoOfAShopItem()
    {
        using (GameRun run = new GameRun())
        {
            // The count is read before playing because the seed may already hold some of this
            // equip, and the test checks only the increase.
            int swords = Num(run, "equips", "equipCode", "zb_tj_1");
            // btnAdd raises the count to two before the first show, which is why the price shown
            // is 2000.
            string screen = run.Play(Then(ToMain, "click btnChange", "click btnSupermarket", "click colli#1", "click btnAdd", "show", "click btnBuy", "show"));
            Assert.Contains("buy_4_5_2(Clone)/buyNeedMoney: \"2000\"", screen);
            // The silver left, 12000 - 2000 = 10000, is checked both on the page and on the
            // server.
            Assert.Contains("haveNum: \"10000\"", Last(screen));
            Assert.Equal(10000, (int)Player(run)["silver"]);
            Assert.Equal(swords + 2, Num(run, "equips", "equipCode", "zb_tj_1"));
            // The server's entry for shop "1" is checked as well, so the purchase has to reach the
            // server and not just change the page.
            Assert.Equal(1, (int)run.State["accounts"][0]["shops"]["1"][0]["num"]);
        }
    }

    // With no honor the count stays 0 and buying sends nothing.
    [Fact]
    public void AShopItemThePlayerCannotPayForIsNotBought()
    {
        using (GameRun run = new GameRun())
        {
            int swords = Num(run, "equips", "equipCode", "zb_tj_1");
            // The gx tab is chosen before the item, so the buy dialog works in honor and its count
            // cannot rise above 0.
            string screen = run.Play(Then(ToMain, "click btnChange", "click btnSupermarket", "click sideBar/gx", "click colli#1", "click btnAdd", "click btnBuy", "show"));
            Assert.Contains("buy_4_5_2(Clone)/currMoneyT: \"现有功勋\"", screen);
            Assert.Contains("buy_4_5_2(Clone)/buyNum: \"0\"", screen);
            Assert.Equal(swords, Num(run, "equips", "equipCode", "zb_tj_1"));
            // Both the equip count and the shop entry on the server stay as they were, showing
            // nothing was sent.
            Assert.Equal(2, (int)run.State["accounts"][0]["shops"]["4"][0]["num"]);
        }
    }

    [Fact]
    public void J128_RefreshesAShopForFiftyGold()
    {
        using (GameRun run = new GameRun())
        {
            // The first show holds the 50-gold confirmation and the second the shop after
            // confirming.
            string screen = run.Play(Then(ToMain, "click btnChange", "click btnSupermarket", "click sideBar/sz", "click btnRefresh", "show", "click centerPanel/confirm", "show"));
            Assert.Contains("是否花费50元宝刷新商店", screen);
            // 200 - 50 = 150 gold, checked on the page and on the server.
            Assert.Contains("supermarket_4_6(Clone)/haveNum: \"150\"", Last(screen));
            Assert.Equal(150, (int)Player(run)["gold"]);
        }
    }

    // The confirmed purchase goes to the platform SDK, which this start has none of: nothing is paid or given.
    [Fact]
    public void J129_ListsTheVipWaresAndAsksToConfirmAPurchaseThatIsNeverPassed()
    {
        using (GameRun run = new GameRun())
        {
            // No show follows the confirm tap, so Last here returns the second show, which holds
            // the confirmation prompt.
            string screen = run.Play(Then(ToMain, "click VIP", "show", "click vipGameObject(Clone)#2", "show", "click centerPanel/confirm"));
            Assert.Contains("VIP_5_3(Clone)/nextLevel: \"再充值10元成为VIP1\"", screen);
            Assert.Contains("vipGameObject(Clone)/name: \"新手礼包(限购一次)\"", screen);
            Assert.Contains("vipGameObject(Clone)/money: \"98元\"", screen);
            Assert.Contains("是否花费 [fff954]6元[-] 购买 [fff954]新手礼包[-] ?", Last(screen));
            // Gold and VIP level stay at their seed values after confirming.
            Assert.Equal(200, (int)Player(run)["gold"]);
            Assert.Equal(0, (int)Player(run)["vipLevel"]);
        }
    }

    [Fact]
    public void J130_ShowsTheVipPrivilegesAndClaimsTheLevelsReward()
    {
        using (GameRun run = new GameRun(seed => seed["accounts"][0]["player"]["vipLevel"] = 2))
        {
            int pills = Num(run, "props", "propCode", "dj_yxd");
            // Tapping dialogRewards closes the reward dialog so leftArrow can reach the privilege
            // page beneath it.
            string screen = run.Play(Then(ToMain, "click VIP", "click btnPrivilege", "show", "click btnLQ", "show", "click dialogRewards(Clone)",
                "click leftArrow", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("privilegeInfo: \"1.每日可购买 [ffc000]5[-] 次体力", shows[1]);
            Assert.Contains("btnLQ: [button]", shows[1]);
            Assert.Contains("btnLQ/Label: \"已领取\"", shows[2]);
            Assert.Contains("[fff954]银币 X[-] [ffc560]20000[-]", shows[2]);
            Assert.Contains("VIPInfo_5_3_1(Clone)/title: \"VIP1特权\"", shows[3]);
            // Silver 32000 is the seeded 12000 plus the 20000 shown in the reward dialog.
            Assert.Equal(32000, (int)Player(run)["silver"]);
            Assert.Equal(pills + 2, Num(run, "props", "propCode", "dj_yxd"));
        }
    }

    [Fact]
    public void J131_ListsTheActivitiesShowsOneAndClaimsItsReward()
    {
        using (GameRun run = new GameRun())
        {
            int pills = Num(run, "props", "propCode", "dj_txd");
            // The first show is the activity list; the second follows claiming the first
            // activity's reward.
            string screen = run.Play(Then(ToMain, "click btnActivity", "show", "click activictListGameObject(Clone)#1", "click pickBT#1", "show"));
            Assert.Contains("activictListGameObject(Clone)/rc(Clone): sprite=hd_02", screen);
            Assert.Contains("activityInfo/titleLB: \"登录有礼\"", Last(screen));
            Assert.Contains("pickBT/Label: \"已领取\"", Last(screen));
            Assert.Contains("[fff954]铜心丹 X[-] [ffc560]2[-]", Last(screen));
            Assert.Equal(17000, (int)Player(run)["silver"]);
            Assert.Equal(pills + 2, Num(run, "props", "propCode", "dj_txd"));
        }
    }

    // A case bought for more gold than the player has sends to the VIP shop; one within reach is paid for.
    [Fact]
    public void AnActivityPurchaseIsPaidInGoldOrSentToTheVipShop()
    {
        using (GameRun run = new GameRun())
        {
            int stones = Num(run, "props", "propCode", "dj_qhs");
            int potions = Num(run, "props", "propCode", "dj_tili");
            // Activity 2 is tried first and cancelled at the prompt, then activity 1 is bought,
            // each followed by a show.
            string screen = run.Play(Then(ToMain, "click btnActivity", "click activictListGameObject(Clone)#2", "click pickBT#2", "show",
                "click centerPanel/cancel", "click pickBT#1", "show"));
            Assert.Contains("元宝不足，是否要去充值", screen.Split("== ")[1]);
            Assert.Contains("pickBT/Label: \"已购买\"", Last(screen));
            // Only the second purchase spends gold, taking it from the seeded 200 to 150, and the
            // strengthening stones stay unchanged.
            Assert.Equal(150, (int)Player(run)["gold"]);
            Assert.Equal(potions + 5, Num(run, "props", "propCode", "dj_tili"));
            Assert.Equal(stones, Num(run, "props", "propCode", "dj_qhs"));
        }
    }

    [Fact]
    public void J132_SignsInForTheFirstDaysReward()
    {
        using (GameRun run = new GameRun())
        {
            string screen = run.Play(Then(ToMain, "click btnSignin", "show", "click signinGameObject(Clone)#1", "show"));
            Assert.Contains("signinGameObject(Clone)/time: \"第7天\"", screen);
            Assert.Contains("signinGameObject(Clone)/mask: \"已领取\"", Last(screen));
            Assert.Contains("[fff954]银币 X[-] [ffc560]2000[-]", Last(screen));
            // 12000 + 2000 = 14000 silver after the first day's reward.
            Assert.Equal(14000, (int)Player(run)["silver"]);
        }
    }

    // Another day's reward is only shown; after signing, today's day is not signed again.
    [Fact]
    public void SignInShowsOtherDaysRewardsAndSignsOnceADay()
    {
        using (GameRun run = new GameRun())
        {
            // Day 3 only opens a prompt; after day 1 is signed and its reward closed, tapping day
            // 2 also only opens a prompt.
            string screen = run.Play(Then(ToMain, "click btnSignin", "click signinGameObject(Clone)#3", "show", "click promptTypeOne(Clone)/btnClose",
                "click signinGameObject(Clone)#1", "click dialogRewards(Clone)", "click signinGameObject(Clone)#2", "show"));
            Assert.Contains("promptTypeOne(Clone)/info: \"本月第3次可领取此奖励\"", screen.Split("== ")[1]);
            Assert.Contains("promptTypeOne(Clone)/name: \"元宝X20\"", Last(screen));
            // The server records one day signed, and gold stays at 200 because day 2's 20 gold was
            // shown but not given.
            Assert.Equal(1, (int)run.State["accounts"][0]["signin"]["days"]);
            Assert.Equal(200, (int)Player(run)["gold"]);
        }
    }

    [Fact]
    public void J133_TheWaitingRedPacketShowsItsButtonAndOpensForGold()
    {
        // Addressing the red packet to u1 is what makes its button appear on the main page.
        using (GameRun run = new GameRun(seed => seed["redPacket"]["to"] = new JsonArray("u1")))
        {
            // The three shows are the main page, the opened packet and the page after btnOpen.
            string screen = run.Play(Then(ToMain, "show", "click redMoneyBtn", "show", "click btnOpen", "show"));
            string[] shows = screen.Split("== ");
            Assert.Contains("mainPage/redMoneyBtn: [button]", shows[1]);
            Assert.Contains("all/opening/nameLB: \"关羽 [5e0000]桃园结义纪念[-]\"", shows[2]);
            Assert.Contains("all/over/getMoneyNum: \"X88\"", shows[3]);
            Assert.DoesNotContain("redMoneyBtn", shows[3]);
            // Gold is the seeded 200 plus the 88 shown in the packet.
            Assert.Equal(288, (int)Player(run)["gold"]);
        }
    }

    [Fact]
    public void J134_RedeemsAGiftCode()
    {
        using (GameRun run = new GameRun())
        {
            int charms = Num(run, "props", "propCode", "dj_sxf");
            // The code is typed into cdkLB before the exchange button is tapped; the field is
            // expected to be empty again afterwards.
            string screen = Last(run.Play(Then(ToMain, "click btnCheck", "type cdkLB TAOYUAN", "click btnExchangeCDK", "show")));
            Assert.Contains("[fff954]元宝 X[-] [ffc560]100[-]", screen);
            Assert.Contains("cdkLB: input=\"\"", screen);
            // 200 + 100 = 300 gold, the amount shown in the reward dialog.
            Assert.Equal(300, (int)Player(run)["gold"]);
            Assert.Equal(charms + 2, Num(run, "props", "propCode", "dj_sxf"));
        }
    }

    // An empty code sends nothing; an unknown or used one gets the server's message.
    [Fact]
    public void AGiftCodeMustBeKnownAndUnused()
    {
        using (GameRun run = new GameRun())
        {
            // The first tap, made with an empty field, must send nothing, so the first show's
            // message belongs to NOPE; ZHUOXIAN is then redeemed and typed again.
            string screen = run.Play(Then(ToMain, "click btnCheck", "click btnExchangeCDK", "type cdkLB NOPE", "click btnExchangeCDK", "show",
                "click btnRetry", "type cdkLB ZHUOXIAN", "click btnExchangeCDK", "click dialogRewards(Clone)", "type cdkLB ZHUOXIAN",
                "click btnExchangeCDK", "show"));
            Assert.Contains("labelContent: \"兑换码无效\"", screen.Split("== ")[1]);
            Assert.Contains("labelContent: \"兑换码已使用\"", Last(screen));
            // Silver 22000 is 10000 above the seeded 12000, so only the first ZHUOXIAN redemption
            // paid out.
            Assert.Equal(22000, (int)Player(run)["silver"]);
        }
    }
}
