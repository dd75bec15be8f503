/*
 * Popup that asks whether to pay to end the arena cooldown. ShowAll finds its label and buttons by
 * child path and hooks them up. Confirming posts the refreshTime request. The reply updates the
 * player, stops each shown opponent clock and closes the popup.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class ArenaConfirmRefTime : ManagerFinder
{
    //标题
    public UILabel info;
    //确认按钮
    public UIButton Confirm;
    //取消按钮
    public UIButton Cancel;

    private string myVipWareCode;

    /// <summary>
    /// 显示所有信息
    /// </summary>
    public void ShowAll(string str)
    {
        // The lookups follow centerPanel/top's first child, centerPanel/confirm and
        // centerPanel/cancel, so a prefab with another layout breaks them.
        info = transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
        Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
        Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();

        info.text = str;

        // Handlers are bound by method name, so renaming OnClickConfirm or OnClose unhooks them;
        // each ShowAll call adds one more listener per button.
        EventDelegate onClickConfirmCallback = new EventDelegate(this, "OnClickConfirm");
        Confirm.onClick.Add(onClickConfirmCallback);
        EventDelegate onCloseCallback = new EventDelegate(this, "OnClose");
        Cancel.onClick.Add(onCloseCallback);
    }

    private void refreshTimeFromWWW (ArenaReturnData returnData)
    {
        UpdatePlayer up = new UpdatePlayer();
        up.UpdateData(returnData.data);

        //在此初始化倒计时
        gameManager.uiController.secondLayerObject.GetComponent<Arena>().isCooling = false;
        // The saved cooldown entry for this player is set to an empty string.
        PlayerPrefs.SetString(dataManager.player.playerId + "_ pvp_time", "");

        for (int i = 0; i < gameManager.uiController.secondLayerObject.GetComponent<Arena>().opponent.Length; i++)
        {
            if (gameManager.uiController.secondLayerObject.GetComponent<Arena>().opponent[i].activeSelf)
            {
                // startTime(0) restores each active clock's button text and clears isCooling.
                gameManager.uiController.secondLayerObject.GetComponent<Arena>().opponent[i].GetComponentInChildren<ArenaClockTime>().startTime(0);
            }
        }

        OnClose();
    }
    public void OnClickConfirm()
    {
        ArenaPostData postData = new ArenaPostData();
        postData.playerId = gameManager.dataManager.player.playerId + "";

        StartCoroutine(HttpHelper.refreshTime(this, postData, this.refreshTimeFromWWW));    
    }
    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
    }
}
