/*
 * Drives a ranking screen with seven boards. A side-bar click picks a board, which is fetched once
 * over HTTP through HttpHelper; the reply is cached in that board's RankListItem, and later clicks
 * redraw from the cache. showRankListFromWWW is the shared reply callback: it stores the rows and
 * the player's own entry, then passes the rows to ShowAllRank. ShowAllRank clears the old grid and
 * draws the player's row through ShowMyRank. It then builds one prefab row per entry, and
 * SetInfoLB fills the board-specific columns. All drawing methods branch on currType, so it must
 * name the board being shown before they run.
 */
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class RankList : ManagerFinder
{
    public GameObject scrollView;
    /// <summary>
    /// Grid that ShowAllRank creates under scrollView to hold every list row; destroying it in
    /// deleteAllrecords clears all rows at once.
    /// </summary>
    private GameObject recordsGrid;
    /// <summary>
    /// Parent of the single row that shows the player's own rank; deleteAllrecords removes its
    /// first child.
    /// </summary>
    public GameObject myRankPostion;
    public UILabel title; //标题
    public UILabel playerNoRank; //玩家在榜以外
    /// <summary>
    /// Decides which UI layer OnClose closes.
    /// </summary>
    public bool isThird;
    public GameObject haveNot; //没有排行榜的时候
    public GameObject sideBar;

    /// <summary>
    /// The board being drawn. ShowAllRank, ShowMyRank and SetInfoLB all read it, and the reply
    /// callback overwrites it with the reply's type.
    /// </summary>
    private int currType = (int)RankListTypeEnum.Pvp;//当前排行榜

    /// <summary>
    /// Shared request body for the boards that send only the player id; its playerId is filled in
    /// Start.
    /// </summary>
    private RankListPostData p = new RankListPostData();

    /// <summary>
    /// One cache per board. After the first reply, isRequest is true and clicks redraw from
    /// rankLists instead of requesting again. rankLists stays null when the first reply carried no
    /// rows.
    /// </summary>
    private RankListItem pvpRankList = new RankListItem();
    private RankListItem taskRankList = new RankListItem();
    private RankListItem heroRankList = new RankListItem();
    private RankListItem chapRankList = new RankListItem();
    private RankListItem mineRankList = new RankListItem();
    private RankListItem guildRankList = new RankListItem();
    private RankListItem towerRankList = new RankListItem();

    void Start()
    {
        currType = (int)RankListTypeEnum.Pvp;
        p.playerId = gameManager.dataManager.player.playerId + "";
        playerNoRank.text = WarningInterface.PLAYERNORANK;
    }

    /// <summary>
    /// Destroy takes effect at the end of the frame. A row that ShowMyRank adds to myRankPostion
    /// later in the same frame is therefore not child 0, and it survives this call.
    /// </summary>
    public void deleteAllrecords()
    {
        if (recordsGrid != null)
        {
            Destroy(recordsGrid);
        }
        if (myRankPostion.transform.childCount > 0)
        {
            Destroy(myRankPostion.transform.GetChild(0).gameObject);
            // Shows the off-list label by default; ShowMyRank hides it again when there is an own
            // entry to draw.
            playerNoRank.gameObject.SetActive(true);
        }
    }

    //返回的数据
    public void showRankListFromWWW(RankListReturnData returnData)
    {
        Debug.Log("showRankListFromWWW+++++++++");
        // Rows are stored only when the list is non-empty, and the own entry only when non-null. A
        // first reply with zero rows therefore leaves rankLists null, so later clicks show the
        // empty panel and send no new request. isRequest is set either way.
        switch (returnData.data.type)
        {
            case (int)RankListTypeEnum.Pvp:
                if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
                {
                    pvpRankList.rankLists = returnData.data.rankings;
                }
                if (returnData.data.playerRank != null)
                {
                    pvpRankList.playerRank = returnData.data.playerRank;
                }
                pvpRankList.isRequest = true;
                title.text = "竞技排行榜";
                break;
            case (int)RankListTypeEnum.Chap:
                if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
                {
                    chapRankList.rankLists = returnData.data.rankings;
                }
                if (returnData.data.playerRank != null)
                {
                    chapRankList.playerRank = returnData.data.playerRank;
                }
                chapRankList.isRequest = true;
                title.text = "闯关排行榜";
                break;
            case (int)RankListTypeEnum.Task:
                if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
                {
                    taskRankList.rankLists = returnData.data.rankings;
                }
                if (returnData.data.playerRank != null)
                {
                    taskRankList.playerRank = returnData.data.playerRank;
                }
                taskRankList.isRequest = true;
                title.text = "任务排行榜";
                break;
            case (int)RankListTypeEnum.Hero:
                if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
                {
                    heroRankList.rankLists = returnData.data.rankings;
                }
                if (returnData.data.playerRank != null)
                {
                    heroRankList.playerRank = returnData.data.playerRank;
                }
                heroRankList.isRequest = true;
                title.text = "武将排行榜";
                break;
            case (int)RankListTypeEnum.Mine:
                if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
                {
                    mineRankList.rankLists = returnData.data.rankings;
                }
                if (returnData.data.playerRank != null)
                {
                    mineRankList.playerRank = returnData.data.playerRank;
                }
                mineRankList.isRequest = true;
                title.text = "采矿排行榜";
                break;
            case (int)RankListTypeEnum.Guild:
                if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
                {
                    guildRankList.rankLists = returnData.data.rankings;
                }
                if (returnData.data.playerRank != null)
                {
                    guildRankList.playerRank = returnData.data.playerRank;
                }
                guildRankList.isRequest = true;
                title.text = "公会排行榜";
                break;
            case (int)RankListTypeEnum.Tower:
                if (returnData.data.rankings != null && returnData.data.rankings.Count > 0)
                {
                    towerRankList.rankLists = returnData.data.rankings;
                }
                if (returnData.data.playerRank != null)
                {
                    towerRankList.playerRank = returnData.data.playerRank;
                }
                towerRankList.isRequest = true;
                title.text = "通天塔排行榜";
                break;
            default:
                break;
        }
        // Because the type comes from the reply, the last reply to arrive decides the board on
        // screen, even if another tab was clicked in the meantime. The casts here need data.type
        // to be non-null.
        currType = (int)returnData.data.type;
        // The side-bar index is one less than the type value, so a reply of type 3 highlights
        // entry 2. In this class only this reply path updates the highlight.
        SetBarBig((int)returnData.data.type-1);
        // A null list shows the empty panel and clears the old rows. An empty but non-null list
        // still goes to ShowAllRank and draws a grid with no rows.
        if (returnData.data.rankings == null)
        {
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
            return;
        }
        ShowAllRank(returnData.data.rankings);
    }

    /// <summary>
    /// Rebuilds the whole list in order: clears the old grid and own row, draws the own row for
    /// currType, then gives a fresh grid one prefab row per entry in list order. The list must be
    /// non-null.
    /// </summary>
    public void ShowAllRank(List<PlayerRanking> playerRankings)
    {
        deleteAllrecords();
        ShowMyRank();
        recordsGrid = Instantiate(Resources.Load("Prefabs/page/arena/gridRecords")) as GameObject;
        MyUtil.initOneObject(recordsGrid, scrollView);
        for (int i = 0; i < playerRankings.Count; i++)
        {
            var onePlayerRanking = playerRankings[i];
            GameObject onePlayerEmial = Instantiate(Resources.Load("Prefabs/page/arena/pvpRankListGameObject")) as GameObject;
            MyUtil.initOneObject(onePlayerEmial, recordsGrid);
            // The PlayerPvp attached to each row's PvpRecordsObject is rebuilt from the ranking
            // entry; the power value and hero codes go on a new PlayerFormation.
            PlayerPvp playerPvp = new PlayerPvp();
            playerPvp.playerFormation = new PlayerFormation();
            playerPvp.playerId = onePlayerRanking.playerId;
            playerPvp.nickName = onePlayerRanking.nickname;
            playerPvp.head = onePlayerRanking.head;
            playerPvp.currentRank = onePlayerRanking.rank;
            playerPvp.guildName = onePlayerRanking.guildName;
            playerPvp.playerFormation.sumPowerValue = onePlayerRanking.sumPowerValue;
            playerPvp.level = onePlayerRanking.level;
            playerPvp.playerFormation.playerHeroCodes = onePlayerRanking.heroCodes;
            onePlayerEmial.GetComponent<PvpRecordsObject>().playerPvp = playerPvp;
            // Guild rows show the guild emblem on a frame sprite and the guild name, in place of a
            // hero head and nickname.
            if (currType == (int)RankListTypeEnum.Guild)
            {
                onePlayerEmial.transform.FindChild("playerPictrue").GetComponent<UISprite>().spriteName = "m0_icokuang";
                HeroPictrueShow.ShowGuildHead(onePlayerEmial.transform.FindChild("playerPictrue").gameObject, onePlayerRanking.guildSymbol);
                onePlayerEmial.transform.FindChild("playerName").GetComponent<UILabel>().text = onePlayerRanking.guildName;
            }
            else
            {
                // Looks up heroInfoDict with the row's head as key only when the key is present;
                // otherwise the prefab's picture stays.
                if (onePlayerRanking.head != null && gameManager.heroInfoDict.ContainsKey(onePlayerRanking.head))
                {
                    HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[onePlayerRanking.head].headPrefix, onePlayerEmial.transform.FindChild("playerPictrue").gameObject, true);
                }

                onePlayerEmial.transform.FindChild("playerName").GetComponent<UILabel>().text = onePlayerRanking.nickname;
            }
            onePlayerEmial.transform.FindChild("ranking").GetComponent<UILabel>().text = onePlayerRanking.rank + "";
            SetInfoLB(onePlayerEmial, onePlayerRanking);
            // Only Pvp rows get the lookInfo button. They also copy the player's own Pvp rank into
            // myPvp, so drawing the Pvp board needs pvpRankList.playerRank to be non-null.
            if (currType == (int)RankListTypeEnum.Pvp)
            {
                onePlayerEmial.transform.FindChild("lookInfo").gameObject.SetActive(true);
                onePlayerEmial.GetComponent<PvpRecordsObject>().myPvp.currentRank = pvpRankList.playerRank.rank;
            }
            else
            {
                onePlayerEmial.transform.FindChild("lookInfo").gameObject.SetActive(false);
            }
        }
        // More than five rows turns the grid's UIAnchor off, and five or fewer leave it on: 6 rows
        // disable it, while 5 keep it.
        if (recordsGrid.transform.childCount > 5)
        {
            recordsGrid.GetComponent<UIAnchor>().enabled = false;
        }
        else
        {
            recordsGrid.GetComponent<UIAnchor>().enabled = true;
        }
    }

    //点击排行榜
    public void OnClickShowPvpRankList()
    {
        // Every click handler follows the same three-way rule. With no reply yet, it sends a
        // request whose reply lands in showRankListFromWWW. With a reply that had no rows, it
        // shows the empty panel. Otherwise it redraws the cached rows without a new request. While
        // a request is pending, the old rows stay on screen under the new title.
        currType = (int)RankListTypeEnum.Pvp;
        title.text = "竞技排行榜";
        haveNot.gameObject.SetActive(false);
        if (!pvpRankList.isRequest)
        {
            StartCoroutine(HttpHelper.getPvpRanking(this, p, showRankListFromWWW));
        }
        else if (pvpRankList.isRequest && pvpRankList.rankLists == null)
        {//已经请求过，但是没有数据
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(pvpRankList.rankLists);
        }
    }
    /// <summary>
    /// Task board; same flow as the Pvp handler, using the shared body p.
    /// </summary>
    public void OnClickShowTaskRankList()
    {
        currType = (int)RankListTypeEnum.Task;
        title.text = "任务排行榜";
        haveNot.gameObject.SetActive(false);
        if (!taskRankList.isRequest)
        {
            StartCoroutine(HttpHelper.getTaskRanking(this, p, showRankListFromWWW));
        }
        else if (taskRankList.isRequest && taskRankList.rankLists == null)
        {//已经请求过，但是没有数据
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(taskRankList.rankLists);
        }
    }

    /// <summary>
    /// Hero board; same flow, also sending the shared body p.
    /// </summary>
    public void OnClickShowHeroRankList()
    {
        currType = (int)RankListTypeEnum.Hero;
        title.text = "武将排行榜";
        haveNot.gameObject.SetActive(false);
        if (!heroRankList.isRequest)
        {
            StartCoroutine(HttpHelper.getHeroRanking(this, p, showRankListFromWWW));
        }
        else if (heroRankList.isRequest && heroRankList.rankLists == null)
        {//已经请求过，但是没有数据
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(heroRankList.rankLists);
        }
    }

    /// <summary>
    /// Mining board; same flow, with the request going through getMiningRanking.
    /// </summary>
    public void OnClickShowMineRankList()
    {
        currType = (int)RankListTypeEnum.Mine;
        title.text = "采矿排行榜";
        haveNot.gameObject.SetActive(false);
        if (!mineRankList.isRequest)
        {
            StartCoroutine(HttpHelper.getMiningRanking(this, p, showRankListFromWWW));
        }
        else if (mineRankList.isRequest && mineRankList.rankLists == null)
        {//已经请求过，但是没有数据
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(mineRankList.rankLists);
        }
    }

    /// <summary>
    /// Guild board. Unlike most handlers, it sends a fresh GuildRankPostData that carries the
    /// player's guild id as well as the player id.
    /// </summary>
    public void OnClickShowGuildRankList()
    {
        currType = (int)RankListTypeEnum.Guild;
        title.text = "公会排行榜";
        haveNot.gameObject.SetActive(false);
        if (!guildRankList.isRequest)
        {
            // This local shadows the field p for the rest of the branch.
            GuildRankPostData p = new GuildRankPostData();
            p.playerId = gameManager.dataManager.player.playerId + "";
            // Concatenating with an empty string turns the guild id into text, the same way the
            // player id is handled.
            p.myGuildId = gameManager.dataManager.player.guildId + "";
            StartCoroutine(HttpHelper.getGuildRanking(this, p, showRankListFromWWW));
        }
        else if (guildRankList.isRequest && guildRankList.rankLists == null)
        {//已经请求过，但是没有数据
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(guildRankList.rankLists);
        }
    }

    /// <summary>
    /// Tower board. It sends a new GuildRankPostData with only playerId set, so myGuildId is never
    /// assigned in this request.
    /// </summary>
    public void OnClickShowTowerRankList()
    {
        currType = (int)RankListTypeEnum.Tower;
        title.text = "通天塔排行榜";
        haveNot.gameObject.SetActive(false);
        if (!towerRankList.isRequest)
        {
            GuildRankPostData p = new GuildRankPostData();
            p.playerId = gameManager.dataManager.player.playerId + "";
            StartCoroutine(HttpHelper.getTowerRanking(this, p, showRankListFromWWW));
        }
        else if (towerRankList.isRequest && towerRankList.rankLists == null)
        {//已经请求过，但是没有数据
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(towerRankList.rankLists);
        }
    }
    /// <summary>
    /// Chapter board; same flow with the shared body p.
    /// </summary>
    public void OnClickShowChapRankList()
    {
        currType = (int)RankListTypeEnum.Chap;
        title.text = "闯关排行榜";
        haveNot.gameObject.SetActive(false);
        if (!chapRankList.isRequest)
        {
            StartCoroutine(HttpHelper.getChapRanking(this, p, showRankListFromWWW));
        }
        else if (chapRankList.isRequest && chapRankList.rankLists == null)
        {//已经请求过，但是没有数据
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(chapRankList.rankLists);
        }
    }


    //关闭
    public void OnClose()
    {
        // Closing the second layer also runs excuteUIEventHint afterwards; closing the third layer
        // does not.
        if (isThird)
        {
            gameManager.uiController.closeThirdLayer();
        }
        else
        {
            gameManager.uiController.closeSecondLayer();
            gameManager.uiController.excuteUIEventHint();
        }
    }

    /// <summary>
    /// After the call exactly one of the two is visible: the scroll view when haveRank is true,
    /// otherwise the empty panel.
    /// </summary>
    public void OnSideBarClick(bool haveRank)
    {
        if (haveRank)
        {
            scrollView.gameObject.SetActive(true);
            haveNot.gameObject.SetActive(false);
        }
        else
        {
            scrollView.gameObject.SetActive(false);
            haveNot.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 显示个人排行
    /// </summary>
    public void ShowMyRank()
    {
        // Starts from a fresh PlayerRanking, which the chain below replaces with the cached own
        // entry for currType. If currType matches no board, the fresh empty entry is drawn instead
        // of the off-list label.
        PlayerRanking PR = new PlayerRanking();
        if (currType == (int)RankListTypeEnum.Pvp)
        {
            PR = pvpRankList.playerRank;
        }
        else if (currType == (int)RankListTypeEnum.Chap)
        {
            PR = chapRankList.playerRank;
        }
        else if (currType == (int)RankListTypeEnum.Task)
        {
            PR = taskRankList.playerRank;
        }
        else if (currType == (int)RankListTypeEnum.Hero)
        {
            PR = heroRankList.playerRank;
        }
        else if (currType == (int)RankListTypeEnum.Mine)
        {
            PR = mineRankList.playerRank;
        }
        else if (currType == (int)RankListTypeEnum.Guild)
        {
            PR = guildRankList.playerRank;
        }
        else if (currType == (int)RankListTypeEnum.Tower)
        {
            PR = towerRankList.playerRank;
        }
        // A null own entry means the player is off this board: only the label is shown and no row
        // is built.
        if (PR == null)
        {
            playerNoRank.gameObject.SetActive(true);
            return;
        }
        playerNoRank.gameObject.SetActive(false);
        GameObject onePlayerEmial = Instantiate(Resources.Load("Prefabs/page/arena/pvpRankListGameObject")) as GameObject;
        MyUtil.initOneObject(onePlayerEmial, myRankPostion);
        // The own row is display-only. It has no lookInfo button, calls SetFenGe(false), and has
        // its Collider2D disabled so collider-based input no longer reaches it.
        onePlayerEmial.transform.FindChild("lookInfo").gameObject.SetActive(false);
        onePlayerEmial.GetComponent<PvpRecordsObject>().SetFenGe(false);
        onePlayerEmial.GetComponent<Collider2D>().enabled = false;
        if (currType == (int)RankListTypeEnum.Guild)
        {
            onePlayerEmial.transform.FindChild("playerPictrue").GetComponent<UISprite>().spriteName = "m0_icokuang";
            HeroPictrueShow.ShowGuildHead(onePlayerEmial.transform.FindChild("playerPictrue").gameObject, PR.guildSymbol);
            onePlayerEmial.transform.FindChild("playerName").GetComponent<UILabel>().text = PR.guildName;
        }
        else
        {
            // Unlike the list rows, the nickname here is written only when the head is found in
            // heroInfoDict; otherwise the prefab's name text stays.
            if (PR.head != null && gameManager.heroInfoDict.ContainsKey(PR.head))
            {
                HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[PR.head].headPrefix, onePlayerEmial.transform.FindChild("playerPictrue").gameObject, true);
                onePlayerEmial.transform.FindChild("playerName").GetComponent<UILabel>().text = PR.nickname;
            }
        }
        onePlayerEmial.transform.FindChild("ranking").GetComponent<UILabel>().text = PR.rank + "";
        SetInfoLB(onePlayerEmial, PR);

    }
    //设置排行榜里的数据
    public void SetInfoLB(GameObject obj, PlayerRanking PR)
    {
        // Switches on the column group that belongs to currType and fills its labels. Groups are
        // only switched on here and never off, so this relies on being called on a freshly made
        // row. Concatenating with string.Empty turns each value into text.
        if (currType == (int)RankListTypeEnum.Task)
        {
            obj.transform.FindChild("taskLB").gameObject.SetActive(true);
            obj.transform.FindChild("taskLB").FindChild("taskSum").GetComponent<UILabel>().text = string.Empty + PR.taskSum;
            obj.transform.FindChild("taskLB").FindChild("main").GetComponent<UILabel>().text = string.Empty + PR.main;
            obj.transform.FindChild("taskLB").FindChild("sub").GetComponent<UILabel>().text = string.Empty + PR.sub;
            obj.transform.FindChild("taskLB").FindChild("hide").GetComponent<UILabel>().text = string.Empty + PR.hide;
        }
        else if (currType == (int)RankListTypeEnum.Pvp || currType == (int)RankListTypeEnum.Hero)
        {
            // Pvp and Hero share pvpLB. Child 1 always shows the total power, and child 0 shows
            // the level for Pvp or the hero count for Hero. Each value's caption sits in that
            // child's first child.
            obj.transform.FindChild("pvpLB").gameObject.SetActive(true);
            obj.transform.FindChild("pvpLB").GetChild(1).GetComponent<UILabel>().text = string.Empty + PR.sumPowerValue;
            obj.transform.FindChild("pvpLB").GetChild(1).GetChild(0).GetComponent<UILabel>().text = "战力总值";
            if (currType == (int)RankListTypeEnum.Pvp)
            {
                obj.transform.FindChild("pvpLB").GetChild(0).GetComponent<UILabel>().text = string.Empty + PR.level;
                obj.transform.FindChild("pvpLB").GetChild(0).GetChild(0).GetComponent<UILabel>().text = "当前等级";
            }
            else if (currType == (int)RankListTypeEnum.Hero)
            {
                obj.transform.FindChild("pvpLB").GetChild(0).GetComponent<UILabel>().text = string.Empty + PR.heroSum;
                obj.transform.FindChild("pvpLB").GetChild(0).GetChild(0).GetComponent<UILabel>().text = "武将总数";
            }
        }
        else if (currType == (int)RankListTypeEnum.Chap)
        {
            // Chapter rows show the entry's taskText in the first child.
            obj.transform.FindChild("chapLB").gameObject.SetActive(true);
            obj.transform.FindChild("chapLB").GetChild(0).GetComponent<UILabel>().text = string.Empty + PR.taskText;
        }
        else if (currType == (int)RankListTypeEnum.Mine)
        {
            // Mining rows show two counts: robMineTimesSum in child 0 and robMineVictorySum in
            // child 1.
            obj.transform.FindChild("mineLB").gameObject.SetActive(true);
            obj.transform.FindChild("mineLB").GetChild(0).GetComponent<UILabel>().text = string.Empty + PR.robMineTimesSum;
            obj.transform.FindChild("mineLB").GetChild(1).GetComponent<UILabel>().text = string.Empty + PR.robMineVictorySum;
        }
        else if (currType == (int)RankListTypeEnum.Guild)
        {
            obj.transform.FindChild("guildLB").gameObject.SetActive(true);
            // Guild rows show the entry's weekExp.
            obj.transform.FindChild("guildLB").GetChild(0).GetComponent<UILabel>().text = string.Empty + PR.weekExp;
        }
        else if (currType == (int)RankListTypeEnum.Tower)
        {
            obj.transform.FindChild("towerLB").gameObject.SetActive(true);
            // Tower rows show the entry's towerLevel.
            obj.transform.FindChild("towerLB").GetChild(0).GetComponent<UILabel>().text = string.Empty + PR.towerLevel;
        }

    }

    /// <summary>
    /// Forwards the highlight index and the sideBar object to SetSideBar.SetLabelBig.
    /// </summary>
    public void SetBarBig(int num)
    {
        SetSideBar.SetLabelBig(num, sideBar);
    }
}
