/*
 * Second-layer page for the player's own guild. ShowAll requests myGuild only when the player has
 * a guild. The reply fills the header labels and head image, hands the guild data to the
 * administration panel, stores the worship counters, and rebuilds the member grid with one
 * WorshipGameObject row per member. Other buttons post the player and guild ids to the benefit,
 * invite, instance and skill calls, then open the matching third-layer page with the reply. Member
 * rows call back into GetWorshipReward, which shares worshipReceive and worshipGObj with the
 * reward reply handler.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class MyGuildPage : ManagerFinder
{
    public UILabel nameLB;
    public UILabel idLB;
    public UILabel numLB;
    public UILabel ExpLB;
    public UILabel noticeLB;

    public GameObject guildHead;
    GameObject guildGrid;
    public GameObject scrollView;
    public GameObject guildAdministration;

    GuildData my_Guild;//方便公会行政同步

    /// <summary>
    /// Both counters come from playerPermit and start at zero. A reply that omits playerPermit or
    /// one of the counts keeps the previous value.
    /// </summary>
    int worshipReceive;
    int worshipLeft;
    /// <summary>
    /// The row whose button asked for the worship reward, kept so the reply handler can hide that
    /// button.
    /// </summary>
    WorshipGameObject worshipGObj;
    public void ShowAll()
    {
        Player player = gameManager.dataManager.player;
        // A guildId of 0 sends nothing and leaves the page as it was last drawn.
        if (player.guildId != 0)
        {
            MyGuildPostData myGuildPostData = new MyGuildPostData();
            myGuildPostData.playerId = player.playerId + "";
            myGuildPostData.guildId = player.guildId + "";
            StartCoroutine(HttpHelper.myGuild(this, myGuildPostData, myGuildFromWWW));
        }
    }

    public void myGuildFromWWW(GuildReturnData returnData)
    {
        if (returnData.data.myGuild != null)
        {
            my_Guild = returnData.data.myGuild;
            nameLB.text = my_Guild.guildName;
            idLB.text = my_Guild.guildId + "";
            numLB.text = my_Guild.memberNum + "/" + my_Guild.memberMax;
            ExpLB.text = my_Guild.currentExp + "";
            noticeLB.text = my_Guild.guildNotice;
            //公会头像
            if (string.IsNullOrEmpty(my_Guild.guildSymbol) == false)
            {
                HeroPictrueShow.ShowGuildHead(guildHead, my_Guild.guildSymbol);
            }

            // The administration panel receives the same GuildData object, so both views show one
            // guild.
            guildAdministration.GetComponent<GuildAdministrationPage>().setGuildData(my_Guild);
        }
        if (returnData.data.playerPermit != null)
        {
            PlayerBuy playerPermit = returnData.data.playerPermit;
            if (playerPermit.worshipLeft != null)
            {
                // The cast happens only after the null check, because the count is nullable and
                // casting null would throw.
                worshipLeft = (int)playerPermit.worshipLeft;
            }
            if (playerPermit.worshipReceive != null)
            {
                worshipReceive = (int)playerPermit.worshipReceive;
            }
        }
        deleteAllGuild();
        guildGrid = Instantiate(Resources.Load("Prefabs/page/guild/gridGuild")) as GameObject;
        // Rows on this page use a cell height of 136, which is set before the grid is parented.
        guildGrid.GetComponent<UIGrid>().cellHeight = 136;
        MyUtil.initOneObject(guildGrid, scrollView);
        if (returnData.data.playerList != null && returnData.data.playerList.Count > 0)
        {
            var currentPlayers = returnData.data.playerList;
            for (var i = 0; i < currentPlayers.Count; i++)
            {
                GameObject oneGuild = Instantiate(Resources.Load("Prefabs/page/guild/worshipGameObject")) as GameObject;
                MyUtil.initOneObject(oneGuild, guildGrid);
                oneGuild.GetComponent<WorshipGameObject>().ShowAll(currentPlayers[i], worshipLeft,this);
                // The worship button is hidden for members at or below the player's own level,
                // including the player's own row. At level 30, a level 31 member keeps the button
                // and a level 30 member loses it.
                if (currentPlayers[i].level <= gameManager.dataManager.player.level)
                {
                    oneGuild.GetComponent<WorshipGameObject>().worshipBTN.SetActive(false);
                }
                else
                {
                    // With no worships left, the button stays visible but is tinted with its
                    // disabled colour and stops responding.
                    if (worshipLeft <= 0)
                    {
                        UIButton worship = oneGuild.GetComponent<WorshipGameObject>().worshipBTN.GetComponent<UIButton>();
                        worship.GetComponent<UISprite>().color = worship.disabledColor;
                        worship.enabled = false;
                    }
                }

                // The player's own row was hidden by the level check. It is shown again with the
                // reward sprite while worshipReceive is above zero, and clicking it leads to
                // GetWorshipReward.
                if (currentPlayers[i].playerId == gameManager.dataManager.player.playerId && worshipReceive > 0)
                {
                    oneGuild.GetComponent<WorshipGameObject>().worshipBTN.SetActive(true);
                    //修改这个对象下的图片
                    oneGuild.GetComponent<WorshipGameObject>().worshipBTN.GetComponentInChildren<UISprite>().spriteName = "m6_gh_jiangli";
                }
            }
        }
        // Arrangement is refreshed even when no rows were added.
        CommonMethod.RefreshGridArrangement(guildGrid, 3);
    }

    public void deleteAllGuild()
    {
        if (guildGrid != null)
        {
            Destroy(guildGrid);
        }
    }


    public void OnClose()
    {
        gameManager.uiController.closeSecondLayer();
        gameManager.uiController.excuteUIEventHint();
    }
    public void OnCick_Administration()
    {
        // The panel is activated before ShowAll so it is visible when it is filled.
        guildAdministration.SetActive(true);
        guildAdministration.GetComponent<GuildAdministrationPage>().ShowAll();
    }

    public void ShowRule()
    {
        string title = "公会规则";
        CommonMethod.ShowRule(Rule.GUILDRULE, title);
    }

    public void OnClick_welfare()
    {
        GuildBenefitPostData guildBenefitPostData = new GuildBenefitPostData();
        guildBenefitPostData.playerId = gameManager.dataManager.player.playerId + "";
        guildBenefitPostData.guildId = gameManager.dataManager.player.guildId + "";

        StartCoroutine(HttpHelper.readyGuildBenefit(this, guildBenefitPostData, GuildWelfareFromWWW));
    }

    private void GuildWelfareFromWWW(GuildReturnData returnData)
    {
        // The welfare page opens only after the reply arrives, and it is handed the whole reply.
        GameObject welfarePage =gameManager.uiController.showThirdLayerPage("guildWelfare_2_3");
       
        welfarePage.GetComponent<GuildWelfarePage>().showAll(returnData);
    }

    public void OnClick_guildInviteJoin()
    {
        // guildRole is nullable, and only a value above zero passes. WorshipGameObject labels role
        // 1 as elder and role 2 as president.
        if (gameManager.dataManager.player.guildRole != null && gameManager.dataManager.player.guildRole > 0)
        {
            GuildInviteJoinPostData guildInviteJoinPostData = new GuildInviteJoinPostData();
            guildInviteJoinPostData.playerId = gameManager.dataManager.player.playerId + "";
            guildInviteJoinPostData.guildId = gameManager.dataManager.player.guildId + "";
            StartCoroutine(HttpHelper.inviteJoinGuild(this, guildInviteJoinPostData, inviteJoinGuildFromWWW));
        }
        else
        {
            CommonMethod.ShowPrompt("公会会长或长老方可发送邀请");
        }
    }

    void inviteJoinGuildFromWWW(GuildReturnData returnData)
    {
        CommonMethod.ShowPrompt("已发送邀请至世界聊天");
    }

    public void OnClick_guildInstance()
    {
        GuildInstancePostData guildInstancePostData = new GuildInstancePostData();
        guildInstancePostData.playerId = gameManager.dataManager.player.playerId + "";
        guildInstancePostData.guildId = gameManager.dataManager.player.guildId + "";
        StartCoroutine(HttpHelper.gotoGuildInstance(this, guildInstancePostData, gotoGuildInstanceFromWWW));
    }

    private void gotoGuildInstanceFromWWW(GuildInstanceReturnData returnData)
    {
        GameObject guildInstanceList = gameManager.uiController.showThirdLayerPage("guildInstanceList_2_1");
        guildInstanceList.GetComponent<GuildInstanceListPage>().gotoGuildInstanceFromWWW(returnData);
    }

    public void GetWorshipReward(WorshipGameObject worshipGameObject)
    {
        worshipGObj = worshipGameObject;
        // With nothing to claim, no request is sent; the prompt appears and the button is hidden.
        if (worshipReceive > 0)
        {
            GuildWorshipRewardPostData guildWorshipRewardPostData = new GuildWorshipRewardPostData();
            guildWorshipRewardPostData.playerId = gameManager.dataManager.player.playerId + "";
            guildWorshipRewardPostData.guildId = gameManager.dataManager.player.guildId + "";
            StartCoroutine(HttpHelper.getWorshipReward(this, guildWorshipRewardPostData, getWorshipRewardFromWWW));
        }
        else
        {
            CommonMethod.ShowPrompt("当前无被膜拜奖励可领取");
            worshipGameObject.worshipBTN.SetActive(false);
        }
    }
    private void getWorshipRewardFromWWW(GuildReturnData returnData)
    {
        UpdatePlayer updatePlayer = new UpdatePlayer();
        updatePlayer.UpdateData(returnData.data);
        //判断是否有值
        if (returnData.data.changeInfo != null && returnData.data.changeInfo.rewards.Count > 0)
        {
            // Rewards are shown only when changeInfo exists and lists at least one reward.
            RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager, null);
        }
        // Reset locally, so GetWorshipReward shows the prompt instead of sending a request until a
        // later myGuild reply supplies a new count.
        worshipReceive = 0;
        worshipGObj.worshipBTN.SetActive(false);
    }

    public void GuildShop()
    {
        gameManager.uiController.showGuildShop();
    }

    public void NoOpen()
    {
        CommonDialog.showTipDialog("此功能当前版本暂不开放");
    }

    public void ShowGuildSkills()
    {
        Player player = gameManager.dataManager.player;
        GuildSkillPostData gGuildSkillPostData = new GuildSkillPostData();

        gGuildSkillPostData.playerId = player.playerId + "";
        gGuildSkillPostData.guildId = player.guildId + "";
        StartCoroutine(HttpHelper.loadGuildSkill(this, gGuildSkillPostData, loadGuildSkillFromWWW));
    }

    private void loadGuildSkillFromWWW(GuildReturnData returnData)
    {
        // The skills page opens only once the skill data has arrived, and it is filled from that
        // same reply.
        GameObject guildSkills = gameManager.uiController.showThirdLayerPage("guildSkills");
        guildSkills.GetComponent<GuildSkillsPage>().loadGuildSkillFromWWW(returnData);
    }
}
