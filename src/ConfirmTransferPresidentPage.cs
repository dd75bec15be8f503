/*
 * Confirm popup for handing the presidency to another member. It is built like the dissolution
 * popup but also holds a GuildSetJobPostData. Confirming posts it to transferPresident; the reply
 * updates the local guild role when a player is returned, reloads MyGuildPage, and closes the
 * popup and the third layer.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class ConfirmTransferPresidentPage : ManagerFinder
{
    public UILabel info;
    public UIButton Confirm;
    public UIButton Cancel;
    GuildSetJobPostData p;

    public void ShowAll(string str, GuildSetJobPostData p)
    {
        this.p = p;
        info = transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
        Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
        Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();

        info.text = str;

        EventDelegate onConfirm = new EventDelegate(this, "OnClickConfirm");
        Confirm.onClick.Add(onConfirm);

        // Cancel also goes through OnClose, so it closes the third-layer page beneath the popup as
        // well.
        EventDelegate onCancel = new EventDelegate(this, "OnClose");
        Cancel.onClick.Add(onCancel);
    }


    public void OnClickConfirm()
    {
        StartCoroutine(HttpHelper.transferPresident(this,p, setGuildJobFromWWW));
    }

    public void setGuildJobFromWWW(GuildAdministrationReturnData returnData)
    {
        if (returnData.data.player != null)
        {
            gameManager.dataManager.player.guildRole = returnData.data.player.guildRole;
        }
        // MyGuildPage is reloaded before closing so its member rows are rebuilt from fresh server
        // data.
        gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().ShowAll();
        OnClose();
    }

    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
        gameManager.uiController.closeThirdLayer();
    }
}
