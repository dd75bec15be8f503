/*
 * Drives the world-boss screen. It polls getInfo and turns each reply into a Ready, Open or Result
 * state, and it lets the player save a formation, buy ability boosts, pay to revive and start a
 * fight. The bossInfoData setter is the hub: every poll reply goes through it, and the state
 * setter it calls shows the clocks and rankings and, on Result, fetches the final results into
 * resultPage. Polling uses InvokeRepeating and is cancelled on disable, before a fight and when
 * chat opens. creat is the entry point.
 */
using UnityEngine;
using System.Collections.Generic;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Fight;
using static Com.Belveza.Sgyy.Fight.Util;

public class FightBossPage : MonoBehaviour
{
    /// <summary>
    /// Event phases: Ready before the start, Open while the boss can be fought, and Result once the
    /// event has ended or the boss's troops are gone.
    /// </summary>
    public enum State{
        Ready,
        Open,
        Result
    };
    public FightBossResultPage resultPage;

    public GameObject objectEndTime;
    public ClockTime timeEndTime;
    public ClockTime clockTime;
    public BossWidget bossWidget;
    public HurtRankWidget[] roleRanks;
    public HurtRankWidget myRank;
    public HurtRankWidget maxHurt;
    public ClockTime clockTimeRelive;
    public GameObject cjBtnObject;
    /// <summary>
    /// Backing field for state; it is changed through the state setter so that the UI side effects
    /// run.
    /// </summary>
    private State m_state;
    private BossData.BossInfoData m_bossInfoData;
    /// <summary>
    /// Polling interval in seconds used by OnEnable; entering Open replaces it with a 3-second
    /// repeat.
    /// </summary>
    public int flushTime = 5;
    /// <summary>
    /// Formation used by fight. An empty playerHeroCodes sends the player to bz first, and creat
    /// overwrites this with the server's first saved formation.
    /// </summary>
    public PlayerFormation playerFormation = new PlayerFormation();
    public void close(){
        UnityEngine.Object.Destroy(gameObject);
    }

    void Start()
    {
        gameObject.AddComponent<UIEventController>();
    }

    void OnEnable()
    {
        // Polling starts after flushTime seconds and then repeats every flushTime seconds;
        // OnDisable stops it and lifts the notice pause.
        InvokeRepeating("request",flushTime,flushTime);

        resultPage.gameObject.SetActive(false);

        RefreshNoticeAndRemind.puaseNotice = true;
    }

    void OnDisable()
    {
        // Cancels every Invoke on this component, including the hurt replay, not only the polling.
        CancelInvoke();
        RefreshNoticeAndRemind.puaseNotice = false;
    }
    /// <summary>
    /// Every branch reads m_bossInfoData, so it must be assigned before the state is set.
    /// </summary>
    private State state{

        get{
            return m_state;
        }
        set{
            m_state = value;
            switch(m_state){
            case State.Ready:
                objectEndTime.SetActive(false);
                // Ready also resets the revive state, so a wait left over cannot keep the
                // challenge button hidden.
                onReliveTimeEnd();
                clockTime.gameObject.SetActive(true);
                clockTime.startTime(m_bossInfoData.stime);

                myRank.gameObject.SetActive(false);
                foreach(HurtRankWidget item in roleRanks){
                    item.gameObject.SetActive(false);
                }
                break;
            case State.Open:
            // Open and Result share the ranking display; they differ only in the end clock and the
            // result fetch below.
            case State.Result:
                clockTime.gameObject.SetActive(false);
                if(m_bossInfoData.self != null){
                    myRank.rankData = m_bossInfoData.self;
                }else{
                    myRank.gameObject.SetActive(false);
                }
                if(m_bossInfoData.maxDamage != null){
                    maxHurt.rankData = m_bossInfoData.maxDamage;
                }else{
                    maxHurt.gameObject.SetActive(false);
                }
                if(m_bossInfoData.ranking != null){
                    // Fills as many slots as the server sent and hides the rest: with 5 slots and
                    // 3 entries, slots 3 and 4 are hidden.
                    for(int i = 0; i < roleRanks.Length; i ++){
                        if(i < m_bossInfoData.ranking.Length){
                            roleRanks[i].rankData = m_bossInfoData.ranking[i];
                        }else{
                            roleRanks[i].gameObject.SetActive(false);
                        }
                    }
                }else{
                    for(int i = 0; i < roleRanks.Length; i ++){
                        roleRanks[i].gameObject.SetActive(false);
                    }
                }
                if(m_state == State.Open){
                    objectEndTime.SetActive(true);
                    timeEndTime.startTime(m_bossInfoData.etime);
                }else{
                    objectEndTime.SetActive(false);
                    // Runs each time state is set to Result; the bossInfoData setter only does
                    // that when the state is not already Result, so results are fetched once per
                    // change.
                    requestResult();
                }
                // This reads the property, which already holds the new value, so it is true only
                // for Open: polling restarts every 3 seconds, while Result keeps its current
                // schedule.
                if(state != State.Result){
                    CancelInvoke("request");
                    InvokeRepeating("request",3,3);
                }

                break;
            }
        }
    }

    /// <summary>
    /// Used as the relive clock's end callback and by Ready: it shows the challenge button again,
    /// hides the relive clock and clears wtime, so fight and relive see no wait.
    /// </summary>
    private void onReliveTimeEnd(){
        cjBtnObject.SetActive(true);
        clockTimeRelive.gameObject.SetActive(false);
        m_bossInfoData.wtime = 0;
    }

    public BossData.BossInfoData bossInfoData{
        get{
            return m_bossInfoData;
        }
        set{
            // Takes a fresh server snapshot and derives everything from it; troopsNumber is summed
            // before the phase test reads it.
            m_bossInfoData = value;
            if(null != m_bossInfoData.troopsNum)
                foreach(int item in m_bossInfoData.troopsNum){
                    // For example, 500 troops with troopsNum [20,30] gives 550 before the phase is
                    // chosen.
                    m_bossInfoData.boss.troopsNumber += item;
                }
            if(m_bossInfoData.self != null)
            {
                // Replaces the gold in the player's own row with the locally held gold.
                m_bossInfoData.self.gold = ManagerFinder.instance.dataManager.player.gold.Value;
            }
            bossWidget.bossData = m_bossInfoData.boss;
            if(m_bossInfoData.maxDamage != null){
                maxHurt.rankData = m_bossInfoData.maxDamage;
            }else{
                maxHurt.gameObject.SetActive(false);
            }
            // stime above zero means the event has not started; otherwise etime above zero means
            // it is running, with zero troops treated as finished; anything else means it is over.
            if(m_bossInfoData.stime>0){
                state = State.Ready;
            }else if(m_bossInfoData.etime > 0){
                if(m_bossInfoData.boss.troopsNumber == 0)
                {
                    // This guard stops every later poll from calling requestResult again once
                    // Result is reached.
                    if(state != State.Result)
                    {
                        state = State.Result;
                    }
                }
                else
                {
                    state = State.Open;
                    if(m_bossInfoData.troopsNum != null){
                        // Replays this poll's hits on the boss widget.
                        flushBossHurt(m_bossInfoData.troopsNum);
                    }
                }
            }else{
                if(state != State.Result){
                    state = State.Result;
                }
            }

            // Re-hooked on every snapshot so that the end of the relive clock always runs
            // onReliveTimeEnd.
            clockTimeRelive.onClockTimeEnd = new delegate_void(onReliveTimeEnd);
            // Only while Open with a wait left does this show the revive countdown and hide the
            // challenge button; otherwise the clock is started at zero.
            if(m_bossInfoData.wtime > 0 && state == State.Open){
                clockTimeRelive.gameObject.SetActive(true);
                cjBtnObject.SetActive(false);
                clockTimeRelive.startTime(m_bossInfoData.wtime);
            }else{
                clockTimeRelive.startTime(0);
            }
        }
    }

    /// <summary>
    /// One poll, scheduled by name; the reply goes through the bossInfoData setter.
    /// </summary>
    private void request(){
        CommonPlayerPostData data = new CommonPlayerPostData();
        data.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
        HttpHelper.commonRequest<BossData.ReturnBossInfoData>(this,"PlayerFightBossController/getInfo",data,delegate(BossData.ReturnBossInfoData returndata1) {
            bossInfoData =  returndata1.data;
                          });
    }
    int[] hurts;
    int hurtIndex = 0;
    /// <summary>
    /// Restarts the replay at the first hit, one every 0.5 seconds; cancelling first keeps two
    /// replays from running at once.
    /// </summary>
    private void flushBossHurt(int[] hurts){
        hurtIndex = 0;
        this.hurts = hurts;
        CancelInvoke("flushBossHurt");
        InvokeRepeating("flushBossHurt",0.5f,0.5f);
    }

    /// <summary>
    /// Each tick shows one value and does nothing once the array is used up, until CancelInvoke
    /// stops it; [20,30] gives two hits 0.5 seconds apart.
    /// </summary>
    private void flushBossHurt(){
        if(hurtIndex < hurts.Length){
            bossWidget.onBossHurt(hurts[hurtIndex]);
            hurtIndex ++;
        }
    }
    public void back(){
        ManagerFinder.instance.gameManager.uiController.closeSecondLayer();
    }

    public void relive(){
        // Reviving only applies while Open with troops left; a zero wtime means there is no wait
        // to skip, so the method returns without a tip.
        if(state != State.Open || bossInfoData.boss.troopsNumber == 0){
            MyUtil.showTip("请等待活动开放后方可使用",ManagerFinder.instance);
            return;
        }
        if(bossInfoData.wtime == 0){
            return;
        }
        int vipLevel = ManagerFinder.instance.dataManager.player.vipLevel.Value;
        // VIP level 0 cannot revive; confirming opens the VIP shop and destroys this page.
        if(vipLevel == 0){
            CommonDialog.showDialog("VIP1以上用户 方可立刻复活，是否成为VIP用户？",
                                    new CommonDialog.Button("确定",delegate(object d) {
                                        ManagerFinder.instance.uiController.showVipShop();
                                        close();
                                    },null),
                                    new CommonDialog.Button("取消")
                                    );
        }else{
            int? gold = ManagerFinder.instance.dataManager.player.gold;
            // This local check of 20 gold only decides whether the dialog appears; the reply's
            // player data supplies the gold afterwards.
            if(gold != null && gold.Value >= 20){
                CommonDialog.showDialog("复活一次需要花费20元宝，是否立即复活?",
                                        new CommonDialog.Button("确定",delegate(object d) {
                                            CommonPlayerPostData postdata = new CommonPlayerPostData();
                                            postdata.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
                                            HttpHelper.commonRequest<BossData.PlayerReturnData>(this,"PlayerFightBossController/revive",postdata,(BossData.PlayerReturnData returndata)=> {
                                                // On success the wait is cleared and the relive
                                                // clock is reset, the player record is updated, and
                                                // the player's own row is created if needed and
                                                // redrawn with the new gold.
                                                m_bossInfoData.wtime = 0;
                                                clockTimeRelive.startTime(0);
                                                new UpdatePlayer().UpdateData(returndata.data);
                                                if(m_bossInfoData.self == null)
                                                {
                                                    m_bossInfoData.self = new BossData.RankData();
                                                }
                                                m_bossInfoData.self.gold = returndata.data.player.gold.Value;
                                                myRank.rankData = m_bossInfoData.self;
                                            });
                                        },null),
                                        new CommonDialog.Button("取消"));
            }else{
                MyUtil.showTip("元宝不足",ManagerFinder.instance);
            }
        }



    }

    public void bz(){
        // Opens the formation editor and hides this page; the close callback shows the page again.
        GameObject obj = ManagerFinder.instance.uiController.showThirdLayerPage("heroTeamChange_3_5_1");
        HeroTeamInfo info = obj.GetComponent<HeroTeamInfo>();
        info.ShowAll(playerFormation,null);
        gameObject.SetActive(false);
        info.onPageCloseEvent = delegate(object data) {
            gameObject.SetActive(true);
            // Null means the editor closed without a choice, so nothing is saved.
            if(data != null){
                string[] codes = (string[])data;
                List<string>idlist = new List<string>();
                playerFormation.playerHeroCodes = string.Empty;
                playerFormation.playerHeroIds = string.Empty;
                // Builds "|"-joined ids and codes and skips empty slots: codes ["a","b"] whose
                // heroes have ids 7 and 9 give ids "7|9" and codes "a|b"; idlist gathers the same
                // ids for the request.
                for(int i = 0; i < codes.Length;i++)
                {
                    if(string.IsNullOrEmpty(codes[i]))
                        continue;
                    idlist.Add(ManagerFinder.instance.dataManager.playerHeros[codes[i]].playerHeroId.ToString());
                    playerFormation.playerHeroIds += ManagerFinder.instance.dataManager.playerHeros[codes[i]].playerHeroId.ToString();
                    playerFormation.playerHeroCodes += codes[i];
                    if(i < codes.Length - 1){
                        playerFormation.playerHeroIds += "|";
                        playerFormation.playerHeroCodes += "|";
                    }
                }
                if(string.IsNullOrEmpty(playerFormation.playerHeroIds)){
                    return;
                }
                BossData.PlayerFormationPostData formationps = new BossData.PlayerFormationPostData();
                formationps.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
                formationps.playerHeroIds = idlist.ToArray();
                // Saves the formation and then calls fight, which runs its own checks again.
                HttpHelper.commonRequest<BossData.FormationReturnData>(this,"PlayerFightBossController/add",formationps,delegate(BossData.FormationReturnData returndata) {
                    fight();
                    });
            }
        };
    }
    public void gw(){
        if(state != State.Open || bossInfoData.boss.troopsNumber == 0){
            MyUtil.showTip("请等待活动开放后方可使用",ManagerFinder.instance);
            return;
        }
        // Boosting stops at ability 200, which HurtRankWidget shows as +100%.
        if(m_bossInfoData.self != null && m_bossInfoData.self.ability >= 200){
            MyUtil.showTip("能力已加满",ManagerFinder.instance);
            return;
        }
        CommonDialog.Button btn1;
        int? gold = ManagerFinder.instance.dataManager.player.gold;
        if(gold != null && gold.Value >= 20){
            btn1 =new CommonDialog.Button("确定",delegate(object d) {
                CommonPlayerPostData postdata = new CommonPlayerPostData();
                postdata.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
                HttpHelper.commonRequest<BossData.PlayerReturnData>(this,"PlayerFightBossController/playerAbility",postdata,(BossData.PlayerReturnData returndata) => {
                    if(m_bossInfoData.self == null)
                    {
                        m_bossInfoData.self = new BossData.RankData();
                    }
                    // Ability and gold come from the reply instead of being added locally; the
                    // ability label then plays its scale effect.
                    m_bossInfoData.self.ability = returndata.data.ability;
                    m_bossInfoData.self.gold = returndata.data.player.gold.Value;
                    myRank.rankData = m_bossInfoData.self;
                    new UpdatePlayer().UpdateData(returndata.data);
                    myRank.effectAbility();
                    // Offers the boost again straight away while ability is under 200, so each
                    // confirm leads to another dialog until the player cancels, hits the cap or
                    // runs short of gold.
                    if(m_bossInfoData.self.ability < 200){
                        gw();
                    }
                });
            },null);
            CommonDialog.showDialog("你是否需要花费20元宝来提升10%的作战能力?",
                                    btn1,
                                    new CommonDialog.Button("取消"));
        }else{
            MyUtil.showTip("元宝不足",ManagerFinder.instance);
        }

    }
    public void fight(){
        // Same gate as relive and gw. A pending wtime blocks fighting without a tip, and with no
        // formation bz opens, which calls fight again after saving.
        if(state != State.Open || bossInfoData.boss.troopsNumber == 0){
            MyUtil.showTip("请等待活动开放后方可使用",ManagerFinder.instance);
            return;
        }
        if(bossInfoData.wtime > 0)
            return;
        if(string.IsNullOrEmpty(playerFormation.playerHeroCodes)){
            bz();
            return;
        }
        // Stops polling and any hurt replay before the page leaves for the battle view.
        CancelInvoke();
        CommonPlayerPostData data = new CommonPlayerPostData();
        data.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
        HttpHelper.commonRequest<BossData.FightReturnData>(this, "PlayerFightBossController/fightBoss", data, delegate(BossData.FightReturnData returndata) {
            gameObject.SetActive(false);
            // Plays back the returned fight actions; when playback is done the fight state is
            // cleared and the boss page is shown again.
            FightLogic.instance.startWatchFight(ManagerFinder.instance, returndata.data, FightEnterType.FightBoss, delegate() {
                FightLogic.instance.clear();
                ManagerFinder.instance.uiController.ShowFightBoss();
            });

        });
    }

    public void showChat(){
        // Polling stays stopped while chat is open; OnEnable starts it again.
        CancelInvoke();
        ManagerFinder.instance.uiController.showChat();
    }

    /// <summary>
    /// Fills resultPage with the player's own rank and rewards, the last-hit and top-damage names
    /// and the ranking slots, and hides any part the server left null.
    /// </summary>
    public void requestResult(){
        CommonPlayerPostData data = new CommonPlayerPostData();
        data.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
        HttpHelper.commonRequest<BossData.LastFightReturnData>(this,"PlayerFightBossController/fightBossResult",data,delegate(BossData.LastFightReturnData returndata) {
            resultPage.gameObject.SetActive(true);
            resultPage.selfRankWidget.rankData = returndata.data.self;
            if(returndata.data.self != null){
                resultPage.selfRewardListWidget.rewardData = returndata.data.self.rewards;
            }else{
                resultPage.selfRewardListWidget.rewardData = null;
            }
           
            // Hidden first and shown only when a last-hit record exists, so an earlier name does
            // not linger.
            resultPage.objectLastHit.SetActive(false);
            if(returndata.data.lastFight != null){
                resultPage.labelLastHit.text =  returndata.data.lastFight.nickname;
                resultPage.objectLastHit.SetActive(true);
            }
            if(returndata.data.maxDamage != null){
                resultPage.labelMaxHurt.transform.parent.gameObject.SetActive(true);
                resultPage.labelMaxHurt.text = returndata.data.maxDamage.nickname;
            }else{
                resultPage.labelMaxHurt.transform.parent.gameObject.SetActive(false);
            }
            if(returndata.data.ranking != null){
                for(int i = 0; i < resultPage.roleRanks.Length; i ++){
                    if(i < returndata.data.ranking.Length){
                        resultPage.roleRanks[i].rankData = returndata.data.ranking[i];
                    }else{
                        resultPage.roleRanks[i].gameObject.SetActive(false);
                    }
                }
            }else{
                for(int i = 0; i < resultPage.roleRanks.Length; i ++){
                    resultPage.roleRanks[i].gameObject.SetActive(false);
                }
            }
        });
    }
    /// <summary>
    /// Fetches boss info before opening the page, so the bossInfoData setter runs with real data,
    /// then loads the saved formation.
    /// </summary>
    public static void creat(UIController uicontrol){
        CommonPlayerPostData data = new CommonPlayerPostData();
        data.playerId = ManagerFinder.instance.dataManager.player.playerId.ToString();
        HttpHelper.commonRequest<BossData.ReturnBossInfoData>(uicontrol,"PlayerFightBossController/getInfo", data, delegate(BossData.ReturnBossInfoData returndata1) {
            GameObject temp = uicontrol.showSecondLayerPage("fightboss/fightBossPage");
            FightBossPage page = temp.GetComponent<FightBossPage>();
            page.bossInfoData =  returndata1.data;
            HttpHelper.commonRequest<BossData.FormationReturnData>(uicontrol,"PlayerFightBossController/loadHero",data,delegate(BossData.FormationReturnData returndata){
                // Takes the first saved formation; a null entry becomes an empty one, which later
                // makes fight open bz.
                page.playerFormation = returndata.data.formations[0];
                if(page.playerFormation == null){
                    page.playerFormation = new PlayerFormation();
                }
            });
        });
    }
}
