/*
 * Drives the arena page. It fills the player's formation, ranks, power and remaining challenge
 * count, plus up to three opponent cards, from one PlayerPvp. It routes clicks from child widgets
 * to third-layer pages and popups. Server calls run as HttpHelper coroutines whose callbacks
 * redraw the page or pass the reply to another page. PvP1 keeps the last shown data for the
 * challenge, opponent-info and buy flows, so ShowAll must run before those clicks. isCooling is
 * written by the opponent cards' ArenaClockTime timers and decides whether a challenge click is
 * allowed.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Fight;

public class Arena : ManagerFinder
{
    //首先给自己的队伍赋值
    public GameObject teamHero;
    //竞技的战斗力
    public UILabel powerValue;

    //当前竞技排名
    public UILabel currentRank;
    //历史竞技排名
    public UILabel histroyRank;
    //可以竞技次数
    public UILabel remainingNumber;

    //三个对手（包含头像）
    public GameObject[] opponent;
    //点过来的对手的数据
    public PlayerPvp PvP1;

    // 是否在冷却状态
    public bool isCooling;

    /// <summary>
    /// Count read at Start from the UI controller's pvpNum; it is set to zero once the records
    /// reply arrives.
    /// </summary>
    private int redDotIsShow;
    public GameObject redDot;

    /// <summary>
    /// The red dot shows only when that count is above zero, and a missing redDot is tolerated in
    /// both branches.
    /// </summary>
    void Start(){
		this.gameObject.AddComponent<UIEventController>();
		redDotIsShow = gameManager.uiController.RNAR.pvpNum;

		if (redDotIsShow > 0 && redDot != null) {
			redDot.gameObject.SetActive(true);
		} else if (redDot != null) {
			redDot.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// 显示所有信息
    /// </summary>
    /// <param name="pvp"></param>
	public void ShowAll(PlayerPvp pvp)
    {
        PvP1 = pvp;
        // A missing cooldown counts as zero, so every opponent clock shows its button text and
        // clears isCooling instead of counting down.
        int time = pvp.wtime == null? 0 : (int)pvp.wtime;
        //显示自己的信息
        teamHero.transform.parent.GetComponent<ArenaTeamModular>().ShowAll(pvp.playerFormation);
        powerValue.text=(int)pvp.playerFormation.sumPowerValue+"";
        remainingNumber.text = (int)pvp.leftTimes + "";
        histroyRank.text = pvp.histroyRank + "";
        currentRank.text = pvp.currentRank + "";
        //显示对手的信息
        for (int i = 0; i < 3; i++)
        {
            // The loop always visits three slots, so opponent needs at least three entries. Slots
            // past the server's list are hidden, so two opponents hide slot 2. Each shown card's
            // clock starts from the same cooldown.
            if (pvp.opponents.Count > i)
            {
                opponent[i].gameObject.SetActive(true);
                opponent[i].GetComponent<Opponent>().ShowAll(pvp.opponents[i]);
                opponent[i].GetComponentInChildren<ArenaClockTime>().startTime(time);
            }
            else
            {
                opponent[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// 用框架刷新arena界面（主线里用框架）
    /// </summary>
    /// <param name="returnData"></param>
    private void arenaFromWWW(ArenaReturnData returnData)
    {
        PvP1 = returnData.data.playerPvp;
        ShowAll(PvP1);
    }

    /// <summary>
    /// 用框架请求数据刷新界面
    /// </summary>
    public void OnClickShowArena()
    {
        Debug.Log("ShowArena");
        ArenaPostData postData = new ArenaPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.showArena(this, postData, this.arenaFromWWW));
    }
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public void OnClose()
    {
        gameManager.uiController.closeSecondLayer();
		gameManager.uiController.excuteUIEventHint ();
    }

    /// <summary>
    /// 刷新按钮
    /// </summary>
    public void OnRefreshClick()
    {
        OnClickShowArena();
    }
    /// <summary>
    /// 竞技规则说明
    /// </summary>
    public void OnRuleClick()
    {
        string name = "竞技规则";
        CommonMethod.ShowRule(Rule.pvpRuleInfo, name, false);
    }

    /// <summary>
    /// 点击对手头像出现对手详细信息
    /// </summary>
    /// <param name="playerPvp"></param>
    public void OnOpponentSpriteClick(PlayerPvp playerPvp)
    {
        // The info page gets PvP1 as well, and later sends its currentRank as the player's own
        // rank when a fight starts.
        GameObject thirdLayerObject = gameManager.uiController.showThirdLayerPage("opponentInfo_4_1_4");
        thirdLayerObject.GetComponent<OpponentInfo>().ShowAll(playerPvp, PvP1);
    }
    /// <summary>
    /// 点击对手挑战按钮出现换队界面
    /// </summary>
    /// <param name="playerPvp"></param>
    public void OnOpponentchallengesClick(PlayerPvp playerPvp)
    {
        // While cooling, a challenge click becomes the offer to buy off the cooldown.
        if (isCooling)
        {
            RefreshTime();
            return;
        }

        // The count is read back from the label, which ShowAll and SetPvpNum keep as a plain
        // integer; other text makes int.Parse throw.
        if (int.Parse(remainingNumber.text) <= 0)
        {
            GameObject promptObject = gameManager.uiController.showPopup("Prefabs/page/prompt");

            string log = "竞技次数不足！";
            promptObject.GetComponent<PromptShow>().ShowAll(log, true);
            return;
        }

        GameObject fightTeamObject = gameManager.uiController.showThirdLayerPage("heroPvpTeamChange_4_3_2");
        fightTeamObject.GetComponent<HeroTeamInfo>().ShowAll(playerPvp, (int)PvP1.currentRank, true);
    }
    /// <summary>
    /// 出现换队界面
    /// </summary>
    public void OnHeroPictrueClick(PlayerFormation playerFormation)
    {
        GameObject heroTeamChangObject = gameManager.uiController.showThirdLayerPage("heroTeamChange_3_5_1");
        heroTeamChangObject.GetComponent<HeroTeamInfo>().isChangeTeam = true;
        heroTeamChangObject.GetComponent<HeroTeamInfo>().ShowAll(playerFormation, null);
    }

    public void ShowPvpRecords()
    {
        //获取数据
        PvpRecordsPostData postData = new PvpRecordsPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.showPvpRecords(this, postData, this.showRecordsFromWWW));
    }
    /// <summary>
    /// 显示挑战记录
    /// </summary>
    /// <param name="returnData"></param>
    private void showRecordsFromWWW(PvpRecordsReturnData returnData)
    {
        // Opening the records hides the red dot and zeroes the stored count.
        redDotIsShow = 0;
        if (redDot != null)
        {
            redDot.SetActive(false);
        }

        GameObject showPvpRecords = gameManager.uiController.showThirdLayerPage("pvpRecords_4_1_1");
        showPvpRecords.GetComponent<PvpRecords>().showRecordsFromWWW(returnData);
    }

    /// <summary>
    /// 显示竞技排名榜
    /// </summary>
    public void ShowRankList()
    {
        gameManager.uiController.showRankForThird((int)RankType.pvp);
    }

    public void ShowBuyPvp()
    {
        BuyPvpPostData postData = new BuyPvpPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.buyPvpNumberBefore(this, postData, this.BuyPvpNumBeforeFromWWW));
    }
    /// <summary>
    /// 购买竞技次数的请求
    /// </summary>
    /// <param name="returnData"></param>
    private void BuyPvpNumBeforeFromWWW(BuyPvpReturnData returnData)
    {
        GameObject showBuyPvp = gameManager.uiController.showThirdLayerPage("buyPvpNum");
        // The buy page is given the remaining count from the last ShowAll data before it reads the
        // reply.
        showBuyPvp.GetComponent<BuyPvpNum>().currNumBer = (int)PvP1.leftTimes;
        showBuyPvp.GetComponent<BuyPvpNum>().BuyPvpNumBeforeFromWWW(returnData);
        
    }
    /// <summary>
    /// 请求成功后刷新购买的次数
    /// </summary>
    /// <param name="num"></param>
    public void SetPvpNum(int num)
    {
        remainingNumber.text = num + "";
    }
    /// <summary>
    /// 刷新时间
    /// </summary>
    public void RefreshTime(){
        // With gold known and under 50 the player goes to the VIP shop; an unknown gold value
        // falls through to the confirm popup.
        if (gameManager.dataManager.player.gold != null && gameManager.dataManager.player.gold < 50)
        {
            CommonMethod.GoToVipShop();
            return;
        }

        GameObject popupobj = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
        // The confirm behaviour is added by name onto a generic popup prefab, and its ShowAll
        // wires the buttons.
        popupobj.AddComponent("ArenaConfirmRefTime");
        string logString = "是否花费 [fff954]50元宝[-] 购买竞技冷却?";
        popupobj.GetComponent<ArenaConfirmRefTime>().ShowAll(logString);
    }
}
