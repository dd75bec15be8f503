/*
 * Detail page for one guild instance. It draws the instance from a server reply: name, level
 * titles, rewards, enemy heroes with troop bars, and a single action button. That button either
 * starts a fight or opens the instance, depending on isOpen. The reply handler
 * getGuildInstanceInfoFromWWW is public and is the one entry that fills the page. This page, the
 * rank page and the rewards page all call it, and the open request reuses it, so
 * my_guildInstanceData holds whichever reply was drawn last. The other buttons read that stored
 * instance to build requests. Close and the rank and reward buttons move to other third-layer
 * pages through uiController.
 */
using System.Collections.Generic;
using System;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using UnityEngine;

public class GuildInstanceInfoPage : ManagerFinder
{
    /// <summary>
    /// Assigned only in getGuildInstanceInfoFromWWW. ShowAll, the click handlers and the reply
    /// handlers all read it, so a reply must have been drawn first.
    /// </summary>
    private GuildInstanceData my_guildInstanceData;

    public UIButton fightBTN;
    public UILabel lastNumLB;
    public UILabel currGuildExpLB;
    public UILabel needGuildExpLB;
    public UILabel nameLB;
    public UILabel infoLB;

    /// <summary>
    /// Starts at 0 and is left unchanged when a reply carries no playerPermitLeft. OnClick_fight
    /// only sends a request while it is above 0.
    /// </summary>
    private int lastTimeNum;
    public UISprite[] pictures;
    public UILabel[] picturesNumLB;
    public GameObject[] herosPictureFather;

    public UILabel firstTitle;
    public UILabel secondTitle;

    /// <summary>
    /// Set only in the isOpen 2 branch, and only when the reply has guildExp. Until then it keeps
    /// its earlier value, which starts at 0. OnClick_open compares it with openExp.
    /// </summary>
    private int currGuildExp;


    public UILabel maxTitle;
    /// <summary>
    /// Detail widgets that match the reward slots by index. It may be shorter than pictures, and
    /// extra rewards then get no detail widget.
    /// </summary>
    public ItemShowDetails[] isd;

    public void ShowAll()
    {
        // Requests a fresh copy of the stored instance. Nothing is sent if the stored data has no
        // id.
        if (my_guildInstanceData.instanceId != null)
        {
            GuildInstanceInfoPostData postData = new GuildInstanceInfoPostData();
            postData.playerId = gameManager.dataManager.player.playerId.ToString();
            postData.guildId = gameManager.dataManager.player.guildId.ToString();
            postData.instanceId = my_guildInstanceData.instanceId.ToString();
            StartCoroutine(HttpHelper.getGuildInstanceInfo(this, postData, getGuildInstanceInfoFromWWW));
        }
    }

    /// <summary>
    /// A reply without guildInstance is ignored, and the page keeps what it showed before.
    /// </summary>
    public void getGuildInstanceInfoFromWWW(GuildInstanceReturnData returnData)
    {
        if (returnData.data.guildInstance != null)
        {
            my_guildInstanceData = returnData.data.guildInstance;
            nameLB.text = my_guildInstanceData.name;
            infoLB.text = my_guildInstanceData.desc;
            if (my_guildInstanceData.currentLevel != null)
            {
                if (my_guildInstanceData.maxLevel != null)
                {
                    // The three titles are set only when both the current and the max level are
                    // present.
                    SetSmallTitle(my_guildInstanceData.currentLevel.Value, my_guildInstanceData.maxLevel.Value);
                }
            }

            if (returnData.data.rewards != null && returnData.data.rewards.Count > 0)
            {
                ShowRewards(returnData.data.rewards);
            }


            if (!string.IsNullOrEmpty(my_guildInstanceData.heroCodes))
            {
                ShowFightHeros(my_guildInstanceData.heroCodes, my_guildInstanceData.troopsNums);
            }

            // lastTimeNum follows the attempts left and is zero when none remain, so OnClick_fight
            // refuses; isOpen 1 below enables the button again.
            if (returnData.data.playerPermitLeft != null)
            {
                if (returnData.data.playerPermitLeft.Value <= 0)
                {
                    lastTimeNum = 0;
                    fightBTN.isEnabled = false;
                }
                else
                {
                    lastTimeNum = returnData.data.playerPermitLeft.Value;
                }
            }

            // isOpen.Value throws when isOpen is null. Value 0 disables the button. Value 1 wires
            // it to OnClick_fight and value 2 wires it to OnClick_open. Any other value leaves the
            // button as it was.
            switch (my_guildInstanceData.isOpen.Value)
            {
                case 0:
                    fightBTN.isEnabled = false;
                    break;
                case 1:
                    currGuildExpLB.gameObject.SetActive(false);
                    needGuildExpLB.gameObject.SetActive(false);
                    if (returnData.data.playerPermitLeft != null)
                    {
                        lastNumLB.gameObject.SetActive(true);
                        // A nullable int joined to a string prints its number, or nothing when
                        // null.
                        lastNumLB.text = returnData.data.playerPermitLeft + "次";
                    }
                    fightBTN.isEnabled = true;
                    fightBTN.GetComponentInChildren<UILabel>().text = "进攻";
                    // The handlers are cleared before adding one, so repeated redraws keep exactly
                    // one handler on the button. Without this, a click could fire both fight and
                    // open.
                    fightBTN.onClick.Clear();
                    fightBTN.onClick.Add(new EventDelegate(this, "OnClick_fight"));
                    break;
                case 2:
                    lastNumLB.gameObject.SetActive(false);
                    if (my_guildInstanceData.openExp != null)
                    {
                        if (returnData.data.guildExp != null)
                        {
                            currGuildExpLB.gameObject.SetActive(true);
                            currGuildExpLB.text = returnData.data.guildExp + "";
                            currGuildExp = returnData.data.guildExp.Value;
                        }
                        needGuildExpLB.gameObject.SetActive(true);
                        needGuildExpLB.text = my_guildInstanceData.openExp + "";
                        // This sets the attempts text even though lastNumLB was hidden a few lines
                        // above.
                        lastNumLB.text = returnData.data.playerPermitLeft + "次";
                    }
                    fightBTN.isEnabled = true;
                    fightBTN.GetComponentInChildren<UILabel>().text = "开启";
                    fightBTN.onClick.Clear();
                    fightBTN.onClick.Add(new EventDelegate(this, "OnClick_open"));
                    break;
            }



        }

    }


    public void OnClick_open()
    {
        // Only a player with guildRole above 0 may open the instance. Everyone else gets a prompt.
        if (gameManager.dataManager.player.guildRole != null && gameManager.dataManager.player.guildRole.Value > 0)
        {
            // For example, openExp 500 with currGuildExp 480 gives the not-enough-experience
            // prompt, while 500 or more sends the open request.
            if (my_guildInstanceData.openExp != null && currGuildExp >= my_guildInstanceData.openExp.Value)
            {
                GuildInstanceInfoPostData postData = new GuildInstanceInfoPostData();
                postData.playerId = gameManager.dataManager.player.playerId.ToString();
                postData.guildId = gameManager.dataManager.player.guildId.ToString();
                postData.instanceId = my_guildInstanceData.instanceId.ToString();
                StartCoroutine(HttpHelper.openGuildInstance(this, postData, openInstanInfoFromWWW));
            }
            else
            {
                CommonMethod.ShowPrompt("开启需要公会经验不够");
            }
        }
        else
        {
            CommonMethod.ShowPrompt("公会会长或长老方可开启");
        }
    }

    /// <summary>
    /// The open reply is drawn like any info reply, so the button follows the isOpen value the
    /// server now returns.
    /// </summary>
    private void openInstanInfoFromWWW(GuildInstanceReturnData returnData)
    {
        getGuildInstanceInfoFromWWW(returnData);
    }

    public void OnClick_fight()
    {
        if (lastTimeNum > 0)
        {
            Player my_player = gameManager.dataManager.player;
            // A player on a lower difficulty than the limit is refused. For example, diff 2
            // against limitDiff 3 shows limitDesc in a prompt.
            if (my_player.diff != null && my_guildInstanceData.limitDiff != null &&
                my_player.diff.Value < my_guildInstanceData.limitDiff.Value)
            {
                CommonMethod.ShowPrompt(my_guildInstanceData.limitDesc + "后方可挑战");
                return;
            }
            // On the same difficulty, the player's chapter must be above limitChap. For example,
            // chap 5 against limitChap 5 is refused and chap 6 passes. The == on two nullable ints
            // is also true when both are null.
            if (my_player.diff == my_guildInstanceData.limitDiff &&
                    my_player.chap != null && my_guildInstanceData.limitChap != null &&
                    my_player.chap.Value <= my_guildInstanceData.limitChap.Value)
            {
                CommonMethod.ShowPrompt(my_guildInstanceData.limitDesc + "后方可挑战");
                return;
            }

            // Unlike the other requests here, this one sends no guildId.
            GuildInstanceInfoPostData postData = new GuildInstanceInfoPostData();
            postData.playerId = gameManager.dataManager.player.playerId.ToString();
            postData.instanceId = my_guildInstanceData.instanceId.ToString();
            StartCoroutine(HttpHelper.guildInstanceFightStar(this, postData, starFightFromWWW));
        }
        else
        {
            CommonMethod.ShowPrompt("无挑战次数");
        }
    }

    private void starFightFromWWW(GuildInstanceReturnData returnData)
    {
        // A stored instance without an id drops the reply, because the team page needs that id.
        if (my_guildInstanceData.instanceId == null) return;
        // A non-empty waitMsg is shown in a tip dialog, and the team page does not open.
        if (!string.IsNullOrEmpty(returnData.data.waitMsg))
        {
            CommonDialog.showTipDialog(returnData.data.waitMsg);
            return;
        }
        GameObject allTeam = gameManager.uiController.showThirdLayerPage("heroPvpTeamChange_4_3_2");
        // The enemy hero codes come from this reply, while diff and instanceId come from the
        // stored instance. diff.Value throws when diff is null.
        allTeam.GetComponent<HeroTeamInfo>().ShowGuildInstanceTeam(returnData.data.guildInstance.heroCodes, my_guildInstanceData.diff.Value, my_guildInstanceData.instanceId.Value);

    }

    /// <summary>
    /// Returns to the instance list by requesting it again. When the player has no guildId, nothing
    /// is sent and the page stays open.
    /// </summary>
    public void OnClose()
    {
        if (gameManager.dataManager.player.guildId != null)
        {
            GuildInstancePostData postData = new GuildInstancePostData();
            postData.playerId = gameManager.dataManager.player.playerId.ToString();
            postData.guildId = gameManager.dataManager.player.guildId.ToString();
            StartCoroutine(HttpHelper.gotoGuildInstance(this, postData, gotoGuildInstanceFromWWW));
        }
    }

    private void gotoGuildInstanceFromWWW(GuildInstanceReturnData returnData)
    {
        GameObject list = gameManager.uiController.showThirdLayerPage("guildInstanceList_2_1");
        // The list page builds its grid through its own public reply handler.
        list.GetComponent<GuildInstanceListPage>().gotoGuildInstanceFromWWW(returnData);
    }

    /// <summary>
    /// 点击公会伤害排行榜
    /// </summary>
    public void OnClick_guildRank()
    {
        GuildInstancePostData postData = new GuildInstancePostData();
        postData.playerId = gameManager.dataManager.player.playerId.ToString();
        postData.guildId = gameManager.dataManager.player.guildId.ToString();
        // A null nullable diff turns into an empty string here.
        postData.diff = my_guildInstanceData.diff.ToString();
        StartCoroutine(HttpHelper.damageRanking(this, postData, rankFromWWW));
    }

    /// <summary>
    /// 点击世界伤害排行榜
    /// </summary>
    public void OnClick_worldRank()
    {
        GuildInstancePostData postData = new GuildInstancePostData();
        postData.playerId = gameManager.dataManager.player.playerId.ToString();
        postData.guildId = gameManager.dataManager.player.guildId.ToString();
        postData.diff = my_guildInstanceData.diff.ToString();
        StartCoroutine(HttpHelper.damageHistoryRanking(this, postData, rankFromWWW));
    }

    /// <summary>
    /// The guild and world rankings share this handler. The rank page picks a list by which damage
    /// field the reply fills.
    /// </summary>
    private void rankFromWWW(GuildInstanceReturnData returnData)
    {
        if (my_guildInstanceData.instanceId != null)
        {
            GameObject ranklist = gameManager.uiController.showThirdLayerPage("guildDpsRank");
            ranklist.GetComponent<GuildInstanceRankListPage>().ShowAll(returnData, my_guildInstanceData.instanceId.Value);
        }
    }




    /// <summary>
    /// heroCodes and troopsValues are '|'-separated lists paired by index. herosPictureFather needs
    /// at least as many slots, and troopsValues at least as many entries. A code that is a key of
    /// heroInfoDict is drawn as is with star 1. Any other code is taken as a key followed by one
    /// star digit. For example, "abc3" draws "abc" with star 3. Troops are divided by 10000 for the
    /// bar, so 7500 gives 0.75.
    /// </summary>
    private void ShowFightHeros(string heroCodes, string troopsValues)
    {
        string[] heroArray = heroCodes.Split('|');
        string[] troopsValueArray = troopsValues.Split('|');
        for (int i = 0; i < heroArray.Length; i++)
        {

            GameObject head = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
            MyUtil.initOneObject(head, herosPictureFather[i]);
            AllHeadWidget widget = head.GetComponent<AllHeadWidget>();
            if (gameManager.heroInfoDict.ContainsKey(heroArray[i]))
            {
                widget.ShowHead(heroArray[i], ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None, 0);
            }
            else
            {
                widget.ShowHead(heroArray[i].Substring(0, heroArray[i].Length - 1), ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None, 0);
            }


            YouWantHeadType my_youWantHead = new YouWantHeadType();
            if (gameManager.heroInfoDict.ContainsKey(heroArray[i]))
            {
                my_youWantHead.starLevel = 1;
            }
            else
            {
                // int.Parse throws when the last character of an unknown code is not a digit.
                my_youWantHead.starLevel = int.Parse(heroArray[i].Substring(heroArray[i].Length - 1));
            }
            my_youWantHead.postionFather = head;
            int troopsNow = int.Parse(troopsValueArray[i]);

            my_youWantHead.barValue = (((float)troopsNow) / 10000);
            my_youWantHead.headType = YouWantHeadType.HeadType.Star_Bar;
            widget.HeadFactory(my_youWantHead);
        }


    }

    /// <summary>
    /// Rewards fill the pictures and picturesNumLB slots by index. More rewards than slots throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void ShowRewards(List<Reward> rewards)
    {
        for (int i = 0; i < rewards.Count; i++)
        {
            pictures[i].gameObject.SetActive(true);
            picturesNumLB[i].gameObject.SetActive(true);
            UISprite reward = pictures[i].GetComponent<UISprite>();
            UILabel ls = picturesNumLB[i].GetComponent<UILabel>();

            RewardsShowInBG.ShowReward(rewards[i], reward, ls, gameManager, pictures[i].parent.gameObject);

            // The count is written after ShowReward, so the label ends up showing the reward's
            // num.
            ls.text = rewards[i].num + "";

            if (i < isd.Length)
            {
                isd[i].ShowAll(rewards[i].code, rewards[i].type);
            }
        }
    }

    /// <summary>
    /// For example, num 3 and max 10 put 3 in both stage titles and 10 in the total.
    /// </summary>
    private void SetSmallTitle(int num, int max)
    {
        firstTitle.text = "第" + num + "关敌人";
        secondTitle.text = "第" + num + "关奖励";
        maxTitle.text = "共" + max + "关";
    }

    /// <summary>
    /// Asks for the reward table of the stored instance. The reply opens the rewards page and
    /// passes it the instance id, so that page can come back here on close.
    /// </summary>
    public void ShowRewardInfo()
    {
        GuildInstanceRewardsPostData postData = new GuildInstanceRewardsPostData();
        postData.playerId = gameManager.dataManager.player.playerId.ToString();
        postData.instanceId = my_guildInstanceData.instanceId.ToString();
        StartCoroutine(HttpHelper.guildInstanceReward(this, postData, guildInstanceRewardFromWWW));
    }

   public void  guildInstanceRewardFromWWW(GuildInstanceReturnData returnData)
    {
        GameObject rewards = gameManager.uiController.showThirdLayerPage("guildInstanceRewards_2_1_2");
        rewards.GetComponent<GuildInstanceRewardsPage>().guildInstanceRewardFromWWW(returnData,my_guildInstanceData.instanceId.Value);
    }


}
