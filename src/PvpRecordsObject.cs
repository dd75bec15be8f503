/*
 * Fills one record row and forwards its clicks. ShowAll stores the record and picks the arrow
 * sprite and number: in arena mode from the sign of the rank change, otherwise from a win together
 * with the points gained. In point-race mode it also greys out and disables the share button. It
 * then sets the opponent's head, name and time since the fight. Replay and share clicks go to the
 * PvpRecords component on the third UI layer, which must be present there.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;


public class PvpRecordsObject : ManagerFinder
{
    public GameObject fenGe;
    public UILabel nickNameLB;
    public UILabel timeLB;
    public UILabel numberLB;

    public UISprite jiantou;
    public GameObject head;
   
    public GameObject toChatBtn;
    
    public PlayerRecord playerRocord = new PlayerRecord();
   
    public PlayerPvp playerPvp = new PlayerPvp();
    // The player's own standing, for a challenge from the arena board.
    public PlayerPvp myPvp = new PlayerPvp();
    
    public void ShowAll(PlayerRecord playerRocord, bool isArena)
    {
        this.playerRocord = playerRocord;
        if (isArena)
        {
            // Negative and positive changes get different arrow sprites, each labelled with the
            // absolute value, so -3 shows 3. A null or zero change clears both.
            if (playerRocord.rankChange != null && playerRocord.rankChange < 0)
            {
                jiantou.spriteName = "m0_jiantouhong";
                numberLB.text = Mathf.Abs(playerRocord.rankChange.Value) + "";
            }
            else if (playerRocord.rankChange != null && playerRocord.rankChange > 0)
            {
                jiantou.spriteName = "m0_jiantoulv";
                numberLB.text = Mathf.Abs(playerRocord.rankChange.Value) + "";
            }
            else
            {
                jiantou.spriteName = "";
                numberLB.text = "";
            }
        }else{
            // Only result 1 shows the arrow with the point value. Any other result clears them.
            if(playerRocord.result == 1)
            {
                jiantou.spriteName = "m0_jiantoulv";
                numberLB.text = playerRocord.point + "";
            }else{
                jiantou.spriteName = "";
                numberLB.text = "";
            }
            // Disables the share button and tints its sprite with the disabled color, which
            // matches OnAddChat sending nothing outside arena mode.
            UIButton button = toChatBtn.GetComponentInChildren<UIButton>();
            toChatBtn.GetComponentInChildren<UISprite>().color =button.disabledColor;
            button.enabled = false;
        }

        // oppoHead must be a key of heroInfoDict and fightTimestamp must have a value, or this
        // throws.
        HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[playerRocord.oppoHead].headPrefix, head, true);
        nickNameLB.text = playerRocord.oppoNickname;
        timeLB.text = MyUtil.getBeforeTimeString((long)playerRocord.fightTimestamp.Value);
    }

    public void OnShowMovieClick()
    {
        gameManager.uiController.thirdLayerObject.GetComponent<PvpRecords>().OnGameObjectShowFight(this.playerRocord);
    }

    public void OnAddChatClick()
    {
        gameManager.uiController.thirdLayerObject.GetComponent<PvpRecords>().OnAddChat(this.playerRocord);
    }
    public void OnOpponentInfo()
    {
        // The popup opens before the null check, so with a null playerPvp it appears without being
        // filled.
        GameObject opponentInfo = gameManager.uiController.showPopup("Prefabs/page/opponentInfo_4_1_4");
        if (playerPvp == null)
        {
            Debug.Log("孔的参数");
        }
        else
        {
            opponentInfo.GetComponent<OpponentInfo>().ShowAll(playerPvp, myPvp);
            opponentInfo.GetComponent<OpponentInfo>().isRankList = true;
            Debug.Log("走完了");
        }
    }
    /// <summary>
    /// fenGe is optional, and rows without it ignore the call.
    /// </summary>
    public void SetFenGe(bool isShow)
    {
        if (fenGe != null)
        {
            this.fenGe.SetActive(isShow);
        }
    }

}
