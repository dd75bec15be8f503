/*
 * Takes the game from a finished battle back to the right screen, and offers replay, stats and
 * sharing on the result page. Each end hook starts backToMainUI. That coroutine waits briefly,
 * unloads unused assets, shows the main UI, then picks the next screen from gameManager.uiState
 * and resets that state to NONE. If no state matches, it closes the second layer and runs the
 * hero's fight-end action with FightLogic's result. Update counts the page's open time, which
 * gates canClose and replay.
 */
using UnityEngine;
using System.Collections;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Page;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.Http;
using System.Collections.Generic;

public class FightEndPage : ManagerFinder {
    /// <summary>
    /// Seconds since this page began updating, added to every frame; backLookFight reads it
    /// directly.
    /// </summary>
    float closeTime = 0;
    public bool canClose = false;
    void Update() {
        // After one second canClose turns true and stays true, while the timer keeps growing.
        if ((closeTime += Time.deltaTime) > 1)
        {
            canClose = true;
        }
    }

    public IEnumerator backToMainUI()
    {
        // Waits 0.01 s so the screen switch happens on a later frame, not inside the hook that
        // started it.
        yield return new WaitForSeconds(0.01f);
        Resources.UnloadUnusedAssets();
        gameManager.uiController.showMain(false);
        // Set before the branches, so every path below runs with the fight already marked as
        // ended.
        gameManager.isFightEnd = true;

        // Each branch reopens the screen the fight came from, then clears uiState so a later fight
        // end does not repeat it.
        if (gameManager.uiState == GameManagerController.UIState.PVP_START) {
            gameManager.uiController.showArena();
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else if (gameManager.uiState == GameManagerController.UIState.WATCH_PVP_RECORED)
        {
            gameManager.uiController.showArena();
            // Both record-watch states also open the record list on the third layer; PVP records
            // and point-race records use different show methods.
            GameObject pvpRecord = gameManager.uiController.showThirdLayerPage("pvpRecords_4_1_1");
            pvpRecord.GetComponent<PvpRecords>().OnClickShowRecords();
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else if (gameManager.uiState == GameManagerController.UIState.WATCH_POINTRACE_RECORED) {
            gameManager.uiController.ShowPointRaceInfo();
            GameObject pvpRecord = gameManager.uiController.showThirdLayerPage("pvpRecords_4_1_1");
            pvpRecord.GetComponent<PvpRecords>().OnClickShowPointRecords();
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else if (gameManager.uiState == GameManagerController.UIState.BUY_VITALITY) {
            gameManager.uiController.showVitality();
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else if (gameManager.uiState == GameManagerController.UIState.PASS) {
            gameManager.uiController.ShowExpedition();
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else if (gameManager.uiState == GameManagerController.UIState.MINERAL)
        {
            MineralsPage.creat(gameManager.uiController);
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else if (gameManager.uiState == GameManagerController.UIState.GUILD)
        {
            gameManager.uiController.HaveGuild();
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else if (gameManager.uiState == GameManagerController.UIState.TOWER) {
            gameManager.uiController.ShowTower();
            gameManager.uiState = GameManagerController.UIState.NONE;

        }
        else if (gameManager.uiState == GameManagerController.UIState.POINTRACE)
        {
            // The stored point-race hero codes are blanked before the info page reopens.
            gameManager.uiController.RNAR.pointRaceHeroCodes = "";
            gameManager.uiController.ShowPointRaceInfo();
            gameManager.uiState = GameManagerController.UIState.NONE;
        }
        else  {
            gameManager.uiController.closeSecondLayer();
            // Default path: the result is read from the FightLogic singleton and passed to the
            // hero's fight-end action.
            int result = FightLogic.instance.result;
            gameManager.hero.excuteFightEndAction(result);
            gameManager.uiState = GameManagerController.UIState.NONE;


            // UI event hints run only if that action left the hero out of its action state.
            if (!gameManager.hero.inActionState())
            {
                gameManager.uiController.excuteUIEventHint();
            }
        }

    }


    /// <summary>
    /// All three end hooks ignore their argument here; they are virtual so a subclass can use it.
    /// </summary>
    public virtual void OnFightEnd(BaseData rData)
    {
        StartCoroutine(backToMainUI());
    }
    public virtual void OnFightAreanEnd(BaseData rData)
    {
        StartCoroutine(backToMainUI());
    }
    public virtual void OnFightPassEnd() {
        StartCoroutine(backToMainUI());
    }

    public void OnClose()
    {
        // Only this close path clears FightLogic before going back.
        FightLogic.instance.clear();
        StartCoroutine(backToMainUI());
    }

    //召唤
    public void callHero() {

    }
    //升级
    public void upgradeHero() {

    }
    //强化
    public void strenthEqu()
    {

    }

    //回放
    public void backLookFight()
    {
        // Replay taps in the first half second after the page opens are ignored.
        if (closeTime < 0.5) return;
        List<FightAction> fightActions = FightLogic.instance.getFightActionList();
        // The actions are copied into a new list before clear(), so the replay keeps them even if
        // clear() empties the original list.
        List<FightAction> tempFightActions = new List<FightAction>();
        tempFightActions.AddRange(fightActions);
        FightLogic.instance.clear();
        FightLogic.instance.startWatchFight(instance,tempFightActions.ToArray(), FightEnterType.WatchRecord, delegate(){
            // When the replay ends, the hero's fight-end action runs again with the result of the
            // replay.
            int result = FightLogic.instance.result;
            gameManager.hero.excuteFightEndAction(result);
        }); 
    }

    //查看数据
    public void lookFightData()
    {
        FightDataPage.creat(gameManager.uiController.gameObject,false);

    }


    //分享
    public void shareFight(int recordId,int fightType)
    {
        // Nothing is sent unless both the record id and the fight type are positive.
        if (fightType > 0 && recordId > 0)
        {
            ShareFightPostData shareFightPostData = new ShareFightPostData();
            shareFightPostData.playerId = gameManager.dataManager.player.playerId + "";
            shareFightPostData.fightType = fightType +"";
            shareFightPostData.recordId = recordId + "";
            StartCoroutine(HttpHelper.shareFightRecord(this, shareFightPostData, PvpAddChatFromWWW));
        }
    }

    private void PvpAddChatFromWWW(ChatReturnData returnData)
    {
        // The reply body is not read; the prompt tells the player the fight was shared to world
        // chat.
        CommonMethod.ShowPrompt("已分享到世界聊天");
    }

}
