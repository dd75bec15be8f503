/*
 * Popup that asks the player to leave their guild and, on confirm, posts the player and guild ids
 * to the quitGuild call. When the reply carries a player, UpdatePlayer applies the returned data
 * locally. In every case the popup and the second layer holding the guild page are then closed.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class ConfirmQuitGuildPage : ManagerFinder
{
    public UILabel info;
    public UIButton Confirm;
    public UIButton Cancel;

    public void ShowAll(string str)
    {
        info = transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
        Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
        Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();

        info.text = str;

        EventDelegate onConfirm = new EventDelegate(this, "OnClickConfirm");
        Confirm.onClick.Add(onConfirm);

        // Cancel closes only the popup and leaves the guild page open, whereas OnClose after a
        // quit also closes the second layer.
        EventDelegate onCancel = new EventDelegate(() => gameManager.uiController.closePopupObject());
        Cancel.onClick.Add(onCancel);
    }


    public void OnClickConfirm()
    {
        GuildAdministrationPostData guildAdministrationPostData = new GuildAdministrationPostData();
        guildAdministrationPostData.playerId = gameManager.dataManager.player.playerId + "";
        guildAdministrationPostData.guildId = gameManager.dataManager.player.guildId + "";
        StartCoroutine(HttpHelper.quitGuild(this, guildAdministrationPostData, quitGuildFromWWW));
    }

    public void quitGuildFromWWW(GuildAdministrationReturnData returnData)
    {
        // Local data is refreshed only if a player came back; the layers close regardless.
        if (returnData.data.player!=null)
        {
            UpdatePlayer updatePlayer = new UpdatePlayer();
            updatePlayer.UpdateData(returnData.data);
        }
        OnClose();
    }

    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
        gameManager.uiController.closeSecondLayer();
    }
}
