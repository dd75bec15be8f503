/*
 * Shows the end-of-fight result page: hero frames with level heads and bars, rewards, experience
 * and a share button. The entry points (ShowAll for hero codes, OnFightEnd for prize data,
 * OnFightAreanEnd, OnFightPassEnd and GuildInstanceEnd) fill heroPictruePosition slot i with the
 * i-th hero. They do this by instantiating a fightOverHeroGameObject frame and adding an allHead
 * icon through ShowHead. OnFightAreanEnd calls SetAddChatType to enable sharing, and FightAddChat
 * then shares that record once per page through shareFight. The inherited canClose flag gates
 * OnClose.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Fight;

/// <summary>
/// 胜利的界面
/// </summary>
public class VictoryPage : FightEndPage
{
    public UILabel playerExp;
    public UILabel heroExp;
    public UILabel topMaxAmyNum;
    public UILabel loseAmy;
    public GameObject currRank;
    public UILabel historyRank;
    public UILabel diamonds;
    
    public GameObject arenaRewardLB; 
    public GameObject OrdinaryRewardLB;
    public GameObject buttoms;
    /// <summary>
    /// Slot i receives the i-th hero. Clearing removes only a slot's first child, so each slot is
    /// meant to hold a single frame.
    /// </summary>
    public GameObject[] heroPictruePosition;
    public GameObject reward;
    public GameObject noReward;

    public GameObject taskNotReward;//没有获得奖励的情况下显示（比如计时等任务）

    //临时用
    public UIAtlas wpAtlas;
    public UIAtlas zbAtlas;

    public UILabel topPlayerLevel;
    public UILabel fightEndLabel;//提示

    //about share
    public UIButton returnLook;
    public UIButton dataLook;
    public UIButton share;

    public GameObject effectPostion;
    /// <summary>
    /// The victory effect spawned in Start.
    /// </summary>
    private GameObject effectObj;

    //是否能分享，true 可以分享，false 以前就已经分享了，这一局的战斗结束后只能单纯的回城，不能分享

    bool canAdd = true;
    //分享的战无记录id
    int playerRecordId = -1;
    //分享战报时候的参数
    int fightType = -1;

   


	// Use this for initialization
	void Start () {
        // Spawns the "victory" effect through ShowLJEffect and enlarges it to 3.5 on x and y.
        effectObj = ShowLJEffect.ShowEffect(effectPostion, "victory", 7, true);
        effectObj.transform.localScale = new Vector3(3.5f, 3.5f, 1);

        int index = Random.Range(0, FixedString.FIGHTEND_LABEL.Length - 1);
        fightEndLabel.text = "提示：" + FixedString.FIGHTEND_LABEL[index];
	}

    //提供另一种调用接口-->战斗结束， 且只显示英雄
    public void ShowAll(string[] heroCodes)
    {
        //先清空
        for (int i = 0; i < heroPictruePosition.Length; i++)
        {
            // Only child 0 is destroyed, and Destroy takes effect at the end of the frame, so a
            // slot with several children keeps the rest.
            if (heroPictruePosition[i].transform.childCount > 0)
            {
                Destroy(heroPictruePosition[i].transform.GetChild(0).gameObject);
            }
        }

        //首先显示固定获得信息
        playerExp.text = "0";
        heroExp.text = "0";

        //动态初始化英雄信息
        for (int i = 0; i < heroCodes.Length; i++)
        {
            // Codes map to slots by index, so heroCodes may not be longer than
            // heroPictruePosition. The frame is created even for a code the player does not own,
            // and it then stays without a head.
            GameObject topNumObj = Instantiate(Resources.Load("Prefabs/page/victory/fightOverHeroGameObject")) as GameObject;
            topNumObj.transform.SetParent(heroPictruePosition[i].transform);
            topNumObj.transform.localScale = new Vector3(1, 1, 1);
            topNumObj.transform.localPosition = Vector3.zero;

            if (gameManager.dataManager.playerHeros.ContainsKey(heroCodes[i]))
            {
                ShowHead(topNumObj,heroCodes[i],gameManager.dataManager.playerHeros[heroCodes[i]].heroLevel.Value);
                // Casting both values to float avoids integer division: 300 of 1200 experience
                // fills the bar to 0.25 instead of 0.
                topNumObj.transform.FindChild("blueBar").GetComponent<UISlider>().value =  (float)gameManager.dataManager.playerHeros[heroCodes[i]].exp.Value / (float)gameManager.dataManager.playerHeros[heroCodes[i]].expUpgrade.Value;
            }
        }
    }

    public override void OnFightEnd(Com.Belveza.Sgyy.JsonEntity.BaseData prizeData)
    {
        //先清空
        for (int i = 0; i < heroPictruePosition.Length; i++)
        {
            if (heroPictruePosition[i].transform.childCount > 0)
            {
                Destroy(heroPictruePosition[i].transform.GetChild(0).gameObject);
            }
        }

        // A null prize leaves the slots cleared and every label untouched.
        if (prizeData == null)
        {
            return;
        }

        UpdatePlayer uPlayer = new UpdatePlayer();
        uPlayer.UpdateData(prizeData);

        // A null result also enters this block and shows the heroes, but it then matches neither
        // reward branch.
        if (prizeData.fightEnd.result == null || prizeData.fightEnd.result.Value != 0)//战败时会为1或2
        {
            //显示播报信息
            Player p = prizeData.player;
            //英雄
            if (prizeData.heros != null)
            {
                for (int i = 0; i < prizeData.heros.Count; i++)
                {
                    GameObject topNumObj = Instantiate(Resources.Load("Prefabs/page/victory/fightOverHeroGameObject")) as GameObject;
                    topNumObj.transform.SetParent(heroPictruePosition[i].transform);
                    topNumObj.transform.localScale = new Vector3(1, 1, 1);
                    topNumObj.transform.localPosition = Vector3.zero;
                    // The level comes from the local playerHeros table and the bar from the prize
                    // data, so every prize hero code must already be a key in playerHeros.
                    ShowHead(topNumObj, prizeData.heros[i].heroCode, gameManager.dataManager.playerHeros[prizeData.heros[i].heroCode].heroLevel.Value);
                    topNumObj.transform.FindChild("blueBar").GetComponent<UISlider>().value = (float)prizeData.heros[i].exp.Value / (float)prizeData.heros[i].expUpgrade.Value;
                }
            }

            if (prizeData.fightEnd.result != null && prizeData.fightEnd.result.Value == 1)
            {
                // Result 1 shows the reward panel; result 2 below shows the no-reward panel
                // instead.
                reward.gameObject.SetActive(true);
                if (prizeData.changeInfo != null && prizeData.changeInfo.rewards != null)
                {

                    // Four or more rewards use 160-wide cells and up to three use 185, matching
                    // the four-item limit below.
                    if (prizeData.changeInfo.rewards.Count > 3)
                    {
                        reward.transform.FindChild("RW").GetComponentInChildren<UIGrid>().cellWidth = 160;

                    }
                    else
                    {
                        reward.transform.FindChild("RW").GetComponentInChildren<UIGrid>().cellWidth = 185;
                    }

                    //奖励

                    for (int i = 0; i < prizeData.changeInfo.rewards.Count; i++)
                    {
                        // At most four rewards are shown: indexes 0 to 3 are drawn and then the
                        // loop stops, so a fifth or later reward is dropped from view.
                        if (i > 3)
                        {
                            break;
                        }
                        // Each reward gets a victoryReward cell under RW, with an allHead icon
                        // inside it.
                        GameObject rewardObj = (GameObject)Instantiate(Resources.Load("Prefabs/page/victory/victoryReward"));
                        MyUtil.initOneObject(rewardObj, reward.transform.FindChild("RW").gameObject);
                        //加载清单信息  
                        GameObject topNumObj = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
                        MyUtil.initOneObject(topNumObj, rewardObj);
                        AllHeadWidget headWidget = topNumObj.GetComponent<AllHeadWidget>();
                        int num = prizeData.changeInfo.rewards[i].num.Value;

                        //银币
                        if (prizeData.changeInfo.rewards[i].type.Equals("silver"))
                        {
                            headWidget.ShowHead("xt_yinbi", ItemPictureWidget.HeadPictureShowType.silver_gold, ItemPictureWidget.HeadNumType.Num, num);
                        }
                        //元宝
                        else if (prizeData.changeInfo.rewards[i].type.Equals("gold"))
                        {
                            headWidget.ShowHead("xt_yuanbao", ItemPictureWidget.HeadPictureShowType.silver_gold, ItemPictureWidget.HeadNumType.Num, num);
                        }
                        //道具
                        else if (prizeData.changeInfo.rewards[i].type.Equals("prop"))
                        {
                            headWidget.ShowHead(prizeData.changeInfo.rewards[i].code, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, num);
                        }
                        //装备
                        else if (prizeData.changeInfo.rewards[i].type.Equals("equip"))
                        {
                            headWidget.ShowHead(prizeData.changeInfo.rewards[i].code, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.Num, num);
                        }
                        //战功
                        else if (prizeData.changeInfo.rewards[i].type.Equals("honor"))
                        {
                            headWidget.ShowHead("xt_gongxun", ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, num);
                        }
                        //兵团令牌
                        else if (prizeData.changeInfo.rewards[i].type.Equals("taskPoint"))
                        {
                            headWidget.ShowHead("xt_lingpai", ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, num);
                        }
                        //公会贡献
                        else if (prizeData.changeInfo.rewards[i].type.Equals("guildPoint"))
                        {
                            headWidget.ShowHead("xt_ghb", ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, num);
                        }
                    }

                }
            }
            else if (prizeData.fightEnd.result != null && prizeData.fightEnd.result.Value == 2)////发生逃跑的情况时显示
            {
                noReward.gameObject.SetActive(true);
            }
        }

        // Experience and level are read for any non-null prize, whatever the result; 120 player
        // experience shows as " + 120".
        if (prizeData.changeInfo != null && prizeData.changeInfo.playerExp.HasValue)
        {
            playerExp.text =" + "+ prizeData.changeInfo.playerExp.Value;
        }

        if(prizeData.changeInfo != null && prizeData.changeInfo.heroExp.HasValue)
        {
            heroExp.text =" + "+ prizeData.changeInfo.heroExp.Value;
        }
        if (prizeData.changeInfo != null && prizeData.changeInfo.playerLevel.HasValue)
        {
            int playerLevel = prizeData.changeInfo.playerLevel.Value;

            // Hands the new level to showUpgrade whenever the prize carries one.
            gameManager.uiController.showUpgrade(playerLevel);


        }
    }

    public void SetAddChatType(int recordId,int type)
    {
        // An id of 0 or below, or a negative type, leaves sharing off and the previous values
        // unchanged.
        if (recordId > 0 && type >= 0)
        {
            share.isEnabled = true;
            fightType = type;
            playerRecordId = recordId;
        }
    }

    public void OnFightAreanEnd(FightRecord rData)
    {
        //领取奖励    

        arenaRewardLB.gameObject.SetActive(true);
        OrdinaryRewardLB.gameObject.SetActive(false);

        // Shows the bottom buttons and the reward panel before the gold and rank are filled in.
        buttoms.SetActive(true);
        reward.gameObject.SetActive(true);
        // The gold label appears only for a positive amount, shown as "X " followed by the value.
        if (rData.gold > 0)
        {
            reward.transform.FindChild("arenaGoldLB").gameObject.SetActive(true);
            reward.transform.FindChild("arenaGoldLB").GetComponent<UILabel>().text = "X "+ rData.gold;
        }

        currRank.transform.FindChild("Label").GetComponent<UILabel>().text = rData.rank + "";
        // The rank sprite shows only when historyRank is larger than rank, for example 50 and 30;
        // equal values leave it hidden.
        if (rData.historyRank > rData.rank)
        {
            currRank.transform.FindChild("Sprite").gameObject.SetActive(true);
        }         
        historyRank.text = rData.historyRank + "";


        //英雄
        PlayerFormation pf = dataManager.getPlayerFormation("pvp");

        // Formation codes are '|'-separated, and code i maps to heroPictruePosition[i]. An empty
        // or unknown code leaves its slot blank, as does every slot when no team is stored yet.
        string[] tagHeroFormationPlace = pf == null ? new string[0] : pf.playerHeroCodes.Split('|');

        for (int i = 0; i < tagHeroFormationPlace.Length; i++)
        {
            if (gameManager.dataManager.playerHeros.ContainsKey(tagHeroFormationPlace[i]))
            {
                GameObject topNumObj = Instantiate(Resources.Load("Prefabs/page/victory/fightOverHeroGameObject")) as GameObject;
                topNumObj.transform.SetParent(heroPictruePosition[i].transform);
                topNumObj.transform.localScale = new Vector3(1, 1, 1);
                topNumObj.transform.localPosition = Vector3.zero;
                ShowHead(topNumObj, tagHeroFormationPlace[i], gameManager.dataManager.playerHeros[tagHeroFormationPlace[i]].heroLevel.Value);
            }
        }

        int lookRecordId = 0;
        // A positive record id enables sharing with fight type 2; otherwise the share state stays
        // as it was.
        if (rData.recordId != null && rData.recordId.HasValue && rData.recordId.Value > 0)
        {
            lookRecordId = rData.recordId.Value;
            SetAddChatType(lookRecordId, 2);
        }
    }

    public void OnFightPassEnd()
    {
        buttoms.SetActive(true);

        //英雄
        PlayerFormation pf = dataManager.getPlayerFormation("pass");

        string[] tagHeroFormationPlace = pf.playerHeroCodes.Split('|');

        // Uses the same slot mapping as the arena formation: the i-th '|'-separated code goes to
        // slot i when the player owns that hero.
        for (int i = 0; i < tagHeroFormationPlace.Length; i++)
        {
            if (gameManager.dataManager.playerHeros.ContainsKey(tagHeroFormationPlace[i]))
            {
                GameObject topNumObj = Instantiate(Resources.Load("Prefabs/page/victory/fightOverHeroGameObject")) as GameObject;
                topNumObj.transform.SetParent(heroPictruePosition[i].transform);
                topNumObj.transform.localScale = new Vector3(1, 1, 1);
                topNumObj.transform.localPosition = Vector3.zero;
                ShowHead(topNumObj, tagHeroFormationPlace[i], gameManager.dataManager.playerHeros[tagHeroFormationPlace[i]].heroLevel.Value);
                // greenBar shows passTroopsNumber over 10000, so 2500 troops fills a quarter of
                // the bar.
                topNumObj.transform.FindChild("greenBar").GetComponent<UISlider>().value = gameManager.dataManager.playerHeros[tagHeroFormationPlace[i]].passTroopsNumber.Value / 10000f;
            }
        }
    }

    /**购买体力内容**/
    public void SetBuyVitality()
    {
        // Sets the buy-vitality UI state before closing, and the close itself depends on canClose.
        gameManager.uiState = GameManagerController.UIState.BUY_VITALITY;
        OnClose();
    }


    public void OnClose()
    {
        // Delegates to the base close only while canClose is true; otherwise the page stays open.
        if (canClose == true)
        {
            base.OnClose();
        }
    }

    /// <summary>
    /// Adds an allHead child under headFather and shows the hero icon, with its level as the
    /// number.
    /// </summary>
    private void ShowHead(GameObject headFather,string heroCode,int level)
    { 
        GameObject headObj = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
        MyUtil.initOneObject(headObj, headFather);
        AllHeadWidget headWidget = headObj.GetComponent<AllHeadWidget>();
        headWidget.ShowHead(heroCode, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.Level, level);
    }

    public void GuildInstanceEnd(string teamName)
    {
        buttoms.SetActive(true);

        // With no team name, only the buttons appear and the hero slots stay as they are.
        if (!string.IsNullOrEmpty(teamName))
        {
            //英雄
            PlayerFormation pf = dataManager.getPlayerFormation(teamName);

            // The team name selects the formation, whose '|'-separated codes fill the slots by
            // index, as in the arena case.
            string[] tagHeroFormationPlace = pf.playerHeroCodes.Split('|');

            for (int i = 0; i < tagHeroFormationPlace.Length; i++)
            {
                if (gameManager.dataManager.playerHeros.ContainsKey(tagHeroFormationPlace[i]))
                {
                    GameObject topNumObj = Instantiate(Resources.Load("Prefabs/page/victory/fightOverHeroGameObject")) as GameObject;
                    topNumObj.transform.SetParent(heroPictruePosition[i].transform);
                    topNumObj.transform.localScale = new Vector3(1, 1, 1);
                    topNumObj.transform.localPosition = Vector3.zero;
                    ShowHead(topNumObj, tagHeroFormationPlace[i], gameManager.dataManager.playerHeros[tagHeroFormationPlace[i]].heroLevel.Value);
                }
            }
        }

    }

    public void FightAddChat()
    {
        // After one share, every further press only shows the already-shared prompt.
        if (!canAdd)
        {
            GameObject promptWindow = gameManager.uiController.showPopup("Prefabs/page/prompt");
            string msg = "已经分享过了";
            promptWindow.GetComponent<PromptShow>().ShowAll(msg, true);
            return;

        }

        // Without a record set by SetAddChatType, this returns silently and leaves canAdd true, so
        // sharing can still happen once a record arrives.
        if (fightType < 0 || playerRecordId < 0)
        {
            return;
        }

        shareFight(playerRecordId, fightType);


        // canAdd is cleared after shareFight is called, so a second share is refused whatever
        // shareFight did.
        canAdd = false;
    }

    public void ShowTaskNotReward()
    {
        // Hides both reward panels and shows only the panel for fights without a reward.
        reward.gameObject.SetActive(false);
        noReward.gameObject.SetActive(false);
        taskNotReward.gameObject.SetActive(true);
    }
}
