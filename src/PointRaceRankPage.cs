/*
 * Ranking page with five tier tabs coded 30 to 70. Each tier has a RankListItem cache holding its
 * list, the player's own rank and whether it was fetched. showRankListFromWWW stores a response by
 * its type, highlights that tab and draws it. A tab click reuses the cache or calls SetPostData,
 * which sends the current tier, picks the history or current endpoint by isHistory and routes the
 * reply back here. Drawing clears old rows, adds the player's own row, then builds a grid of
 * ranking rows.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;

public class PointRaceRankPage : ManagerFinder
{ 
	
	public GameObject scrollView;
    /// <summary>
    /// Created on each draw under scrollView and destroyed by deleteAllrecords.
    /// </summary>
    private GameObject recordsGrid;
    public GameObject myRankPostion;
    public UILabel playerNoRank;
	public GameObject haveNot;
	public GameObject sideBar;
	
	
    /// <summary>
    /// Chooses the endpoint for tab requests; SetIsHistory sets it right after the page is shown.
    /// </summary>
    private bool isHistory=false;
	/// <summary>
	/// Tier code of the tab on view; SetPostData and ShowMyRank read it, so tab clicks set it
	/// first.
	/// </summary>
	private int currType=1;
	private PlayerRanking my_playerRank{get;set;}
	/// <summary>
	/// Reused for every request; playerId is set in Start and section is rewritten in SetPostData.
	/// </summary>
	PointRaceRankPostData p=new PointRaceRankPostData();
    RankListItem bronzeRankList = new RankListItem();
    RankListItem silverRankList = new RankListItem();
    RankListItem goldRankList = new RankListItem();
    RankListItem whiteGoldRankList = new RankListItem();
    RankListItem diamondsRankList = new RankListItem();
	private bool isFirst=true;
    
	void Start()
	{
        currType = 1;
		p.playerId=gameManager.dataManager.player.playerId+string.Empty;
		playerNoRank.text=WarningInterface.PLAYERNORANK;
	}

    /// <summary>
    /// Only flips the flag; the next request made by SetPostData uses it.
    /// </summary>
    public void SetIsHistory(bool yesOrNo)
    {
        isHistory = yesOrNo;
    }
    public void deleteAllrecords()
    {
        if (recordsGrid != null)
            Destroy(recordsGrid);

        // Only the first child of myRankPostion is removed, and the no-rank label comes back only
        // when a row was there.
        if (myRankPostion.transform.childCount > 0)
        {
            Destroy(myRankPostion.transform.GetChild(0).gameObject);
            playerNoRank.gameObject.SetActive(true);
        }
    }
    public void showRankListFromWWW(PointRaceReturnData returnData)
    {
		// Only non-empty lists are cached. An empty reply leaves isRequest false, so that tab asks
		// the server again on the next click.
		if(returnData.data.rankings!=null&&returnData.data.rankings.Count>0)
		{
			// A type outside 30 to 70 is cached in no tier.
			if (returnData.data.type == 30)
	        {
	            bronzeRankList.rankLists = returnData.data.rankings;
	            if (returnData.data.playerRank!= null)
	            {
	                bronzeRankList.playerRank = returnData.data.playerRank;
	            }
	            bronzeRankList.isRequest = true;
	        }
	        else if (returnData.data.type == 40)
	        {
	
	            silverRankList.rankLists = returnData.data.rankings;
	            if (returnData.data.playerRank!= null)
	            {
	                silverRankList.playerRank = returnData.data.playerRank;
	            }
	            silverRankList.isRequest = true;
	        }
	        else if (returnData.data.type == 50)
	        {
	
	            goldRankList.rankLists = returnData.data.rankings;
	            if (returnData.data.playerRank!= null)
	            {
	                goldRankList.playerRank = returnData.data.playerRank;
	            }
	            goldRankList.isRequest = true;
	        }
	        else if (returnData.data.type == 60)
	        {
	
	            whiteGoldRankList.rankLists = returnData.data.rankings;
	            if (returnData.data.playerRank != null)
	            {
	                whiteGoldRankList.playerRank = returnData.data.playerRank;
	            }
	            whiteGoldRankList.isRequest = true;
	        }
	        else if (returnData.data.type == 70)
	        {
	
	            diamondsRankList.rankLists = returnData.data.rankings;
	            if (returnData.data.playerRank != null)
	            {
	                diamondsRankList.playerRank =returnData.data.playerRank;
	            }
	            diamondsRankList.isRequest = true;
	        }
		}
		currType=(int)returnData.data.type;
		// Maps the tier to a tab index: 30 gives 30/10-2-1 = 0, and 70 gives 4.
		SetBarBig(currType/10-2-1);
		// An empty reply shows the empty marker and clears the rows, including the player's own
		// row.
		if(returnData.data.rankings==null||returnData.data.rankings.Count==0)
		{
			haveNot.gameObject.SetActive(true);
			deleteAllrecords();
			return;
		}
        ShowAllRank(returnData.data.rankings);

    }
    public void ShowAllRank(List<PlayerRanking> playerRankings)
    {
        // Old rows go first; ShowMyRank reads currType, so it must already hold the tier being
        // shown.
        deleteAllrecords();
        ShowMyRank();
        recordsGrid = (GameObject)Instantiate(Resources.Load("Prefabs/page/arena/gridRecords"));

        MyUtil.initOneObject(recordsGrid, scrollView);
        for (int i = 0; i < playerRankings.Count; i++)
        {
            PlayerRanking playerRanking = playerRankings[i];
            // Each ranking gets its own row prefab placed inside the new grid.
            GameObject rankGameObject = (GameObject)Instantiate(Resources.Load("Prefabs/page/pointRace/pointRankGameObject"));
            MyUtil.initOneObject(rankGameObject, recordsGrid);
            rankGameObject.GetComponent<PointRaceRankGameObject>().ShowAll (playerRankings[i]);
        }
        CommonMethod.RefreshGridArrangement(recordsGrid, 5);
    }
	//青铜
	public void OnClickShowBRList()
	{
		currType=30;
		// The empty marker is hidden first; the cache branches below show it again when needed.
		haveNot.gameObject.SetActive(false);
		if (!bronzeRankList.isRequest)
        {
            SetPostData();
        }
        else if (bronzeRankList.isRequest && bronzeRankList.rankLists == null)
        {
            // Fetched with no list: the empty marker is shown instead of rows.
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(bronzeRankList.rankLists);
        }
	}
    //白银
   public void OnClickShowSRList()
   {
   	// Same flow as the bronze tab, against the silver cache.
   	currType=40;
		haveNot.gameObject.SetActive(false);
        if (!silverRankList.isRequest)
        {
            SetPostData();
        }
        else if (silverRankList.isRequest && silverRankList.rankLists == null)
        {
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(silverRankList.rankLists);
        }
   }
   //黄金
   public void OnClickShowGRList()
   {
   	currType=50;
		haveNot.gameObject.SetActive(false);
        if (!goldRankList.isRequest)
        {
            SetPostData();
        }
        else if (goldRankList.isRequest && goldRankList.rankLists ==null)
        {
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(goldRankList.rankLists);
        }
   }
   //白金
   public void OnClickShowWRList()
   {
   	currType=60;
		haveNot.gameObject.SetActive(false);
        if (!whiteGoldRankList.isRequest)
        {
            SetPostData();
        }
        else if (whiteGoldRankList.isRequest && whiteGoldRankList.rankLists == null)
        {
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(whiteGoldRankList.rankLists);
        }
   }
   //钻石
   public void OnClickShowDRList()
   {
   	currType=70;
		haveNot.gameObject.SetActive(false);
        if (!diamondsRankList.isRequest)
        {
            SetPostData();
        }
        else if (diamondsRankList.isRequest && diamondsRankList.rankLists ==null)
        {
            haveNot.gameObject.SetActive(true);
            deleteAllrecords();
        }
        else
        {
            ShowAllRank(diamondsRankList.rankLists);
        }
   }
   
	public void OnClose(){
		gameManager.uiController.closeThirdLayer();
	}
	/// <summary>
	/// Shows either the scroll list or the empty marker, never both.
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
	public void ShowMyRank()
	{
		// Takes the cached own rank of the current tier; any other code yields no own row.
		switch(currType)
		{
			case 30:
			my_playerRank=bronzeRankList.playerRank;
			break;
			case 40:
			my_playerRank=silverRankList.playerRank;
			break;
			case 50:
			my_playerRank=goldRankList.playerRank;
			break;
			case 60:
			my_playerRank=whiteGoldRankList.playerRank;
			break;
			case 70:
			my_playerRank=diamondsRankList.playerRank;
			break;
			default:
			my_playerRank=null;
			break;
		}
		if(my_playerRank==null)
		{
			playerNoRank.gameObject.SetActive(true);
			return;
		}
		playerNoRank.gameObject.SetActive(false);
		// The own row is built without a separator and with its Collider2D disabled.
		GameObject rankGameObject = (GameObject)Instantiate(Resources.Load("Prefabs/page/pointRace/pointRankGameObject"));
		MyUtil.initOneObject(rankGameObject, myRankPostion);
		rankGameObject.GetComponent<PointRaceRankGameObject>().SetFenGe(false);
		rankGameObject.GetComponent<Collider2D>().enabled=false;
		rankGameObject.GetComponent<PointRaceRankGameObject>().ShowAll (my_playerRank);
	}
	public void SetBarBig(int num)
	{
		SetSideBar.SetLabelBig(num,sideBar);
	}
	
	private void SetPostData()
	{
		// Example: currType 50 is sent as section "50".
		p.section=currType+string.Empty;
		if(isHistory)
		{
			StartCoroutine(HttpHelper.historyRanking(this,p,showRankListFromWWW));
		}else
		{
			StartCoroutine(HttpHelper.pointRaceRank(this,p,showRankListFromWWW));
		}
		
	}
}
