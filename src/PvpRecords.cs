/*
 * Drives the fight-record panel. A click fetches either arena or point-race records for the
 * current player, and the reply rebuilds a grid with one row prefab per record under the scroll
 * view. The isArena flag set by that click decides which replay endpoint and UI state a later row
 * click uses, and whether a share request is sent at all. After a share reply, canAdd goes false
 * and Update counts shijian up until fifteen seconds pass, then turns sharing back on.
 */
using System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Fight;
using UnityEngine;

public class PvpRecords : ManagerFinder {
    public GameObject scrollView;
    private GameObject recordsGrid;
    public GameObject HWBG;

    /// <summary>
    /// Seconds counted since the last share reply. It only advances while canAdd is false and is
    /// reset to zero when it passes the limit.
    /// </summary>
    public float shijian;
    public GameObject noFight;
    
    public bool isArena = true;
    
    public bool canAdd = true;
   
    private void Update()
    {
        if (canAdd == false)
        {
           // The frame time is added before the compare, so sharing reopens on the first frame the
           // total passes 15 seconds.
           if((shijian += Time.deltaTime) > 15f)
           {
              canAdd = true;
              shijian = 0;
           }
        }
    }
   
    
   /// <summary>
   /// Destroying the grid also removes every row instantiated under it.
   /// </summary>
   public void deleteAllrecords()
   {
       if(recordsGrid != null)
          GameObject.Destroy(recordsGrid);
   }
   
    public void showRecordsFromWWW(PvpRecordsReturnData returnData)
    {
        ShowGameObjects(returnData.data.records);      
    }
    
    void ShowGameObjects(List<PlayerRecord> records)
    {
        // Clears the previous grid first, so switching between the arena and point-race lists does
        // not stack rows.
        deleteAllrecords();
         //初始化一个集合对象，用于存放gameobject
        recordsGrid = Instantiate(Resources.Load("Prefabs/page/arena/gridRecords")) as GameObject;
        MyUtil.initOneObject(recordsGrid, scrollView);
        
        // noFight is only ever hidden here, so an empty list leaves it as it was.
        if (records.Count > 0)
        {
            noFight.gameObject.SetActive(false);
        }
        for (int i = 0; i < records.Count; i++)
        {
            PlayerRecord playerRecord = records[i];
            GameObject pvpRecordGameObject = Instantiate(Resources.Load("Prefabs/page/arena/pvpRecordGameObject")) as GameObject;
            MyUtil.initOneObject(pvpRecordGameObject, recordsGrid);

            pvpRecordGameObject.GetComponent<PvpRecordsObject>().ShowAll(playerRecord, isArena);
        }

        // With five or fewer rows the UIAnchor stays on and positions the grid. With more rows it
        // is turned off.
        if (recordsGrid.transform.childCount <= 5)
        {
            recordsGrid.GetComponent<UIAnchor>().enabled = true;
        }
        else
        {
            recordsGrid.GetComponent<UIAnchor>().enabled = false;
        }
    }
    
    public void OnClickShowRecords()
    {
        isArena = true;
        PvpRecordsPostData postData = new PvpRecordsPostData();
        // The numeric id is joined with an empty string so it is sent as text.
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.showPvpRecords(this, postData, showRecordsFromWWW));
    }
    public void OnClickShowPointRecords()
    {
        isArena = false;
        PvpRecordsPostData postData = new PvpRecordsPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        StartCoroutine(HttpHelper.pointRaceGetRecords(this, postData, showRecordsFromWWW));
    }
    /// <summary>
    /// Switches to point-race mode and hides HWBG without fetching anything. A later
    /// OnClickShowRecords sets isArena back to true but does not show HWBG again.
    /// </summary>
    public void SetIsArena()
    {
        isArena = false;
        HWBG.gameObject.SetActive(false);
    }
    
    public void OnGameObjectShowFight(PlayerRecord playerRecord)
    {
        PvpShowFightPostData postData = new PvpShowFightPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";
        // Requires the record to have an id, because .Value is read directly.
        postData.playerRecordId = playerRecord.playerRecordId.Value + "";
        // The UI state is set before the request starts, so it already reflects the watch mode
        // when PvpShowFightFromWWW receives the reply.
        if (isArena)
        {
            gameManager.uiState = GameManagerController.UIState.WATCH_PVP_RECORED;
            StartCoroutine(HttpHelper.fight_watchRecord(this, postData, PvpShowFightFromWWW));
        }else{
            gameManager.uiState = GameManagerController.UIState.WATCH_POINTRACE_RECORED;
            StartCoroutine(HttpHelper.pointRaceWatchRecord(this, postData, PvpShowFightFromWWW));
        }
    }

    private void PvpShowFightFromWWW(ReturnDataX returnData)
    {
        FightLogic.instance.startWatchFight(gameManager, returnData.data.fightRecord, FightEnterType.WatchRecord, null);
    }
    #region 切换关闭
    
    public void OnClose()
    {
        gameManager.uiController.closeThirdLayer();
    }
    #endregion

    /// <summary>
    /// Treats lo as milliseconds since 1970 (10000 ticks each) and shifts the result by eight
    /// hours. It then formats the seconds elapsed up to now, for example 90061 seconds gives
    /// 1天1小时1分1秒.
    /// </summary>
    public string ShowTime(long lo)
    {
       
       long ss = lo;
       DateTime dt1970 = new DateTime(1970, 1, 1, 0, 0, 0);
       long t1970 = dt1970.Ticks;
       long t = t1970 + ss * 10000;
       DateTime jsDate = new DateTime(t).AddHours(8);

       long cha = (DateTime.Now.Ticks - jsDate.Ticks) / TimeSpan.TicksPerSecond;
       string s = string.Empty;
       
       s = (cha / 86400).ToString() + "天" + (((cha / 60) - ((cha / 86400) * 24 * 60)) / 60).ToString() + "小时" + ((cha / 60) % 60).ToString() + "分" + (cha % 60).ToString() + "秒";
       
       return s;
        
    }
   
   #region 聊天

   public void OnAddChat(PlayerRecord playerRecord)
   {
       // While the cooldown runs, a prompt is shown instead of sending the share.
       if (canAdd == false)
       {
           GameObject popup = gameManager.uiController.showPopup("Prefabs/page/prompt");
           string showStr = "间隔时间未到！";
           popup.GetComponent<PromptShow>().ShowAll(showStr, true);
           return;
       }
       ShareFightPostData postData = new ShareFightPostData();
       postData.playerId = gameManager.dataManager.player.playerId + "";
       postData.fightType = 2 + "";
       postData.recordId = playerRecord.playerRecordId.Value + "";
       // Only arena records are shared. In point-race mode nothing is sent and no prompt appears.
       if (isArena)
       {
           StartCoroutine(HttpHelper.shareFightRecord(this, postData, PvpAddChatFromWWW));
       }
   }
   private void PvpAddChatFromWWW(ChatReturnData returnData)
   {
       // The cooldown starts in the reply handler rather than when the request is sent, so
       // repeated clicks before a reply are not blocked.
       canAdd = false;
       CommonMethod.ShowPrompt("已分享到世界聊天");
   }
   #endregion
}
