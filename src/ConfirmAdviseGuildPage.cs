/*
 * Confirm popup that sends the stored GuildSetJobPostData to the adviseGuild call. On reply it
 * copies any returned guild role into the local player, reloads MyGuildPage on the second layer,
 * and then closes both the popup and the third layer.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;

public class ConfirmAdviseGuildPage : ConfirmFather
{
    GuildSetJobPostData p;
    public void ShowAll(string str, GuildSetJobPostData p)
    {
        // Stored before the button is wired, because OnClickConfirm reads it only later.
        this.p = p;
        this.ShowAll(str);
        EventDelegate onConfirm = new EventDelegate(this, "OnClickConfirm");
        Confirm.onClick.Add(onConfirm);
        
    }


    public void OnClickConfirm()
    {
        StartCoroutine(HttpHelper.adviseGuild(this, p, setGuildJobFromWWW));
    }

    public void setGuildJobFromWWW(GuildAdministrationReturnData returnData)
    {
        if (returnData.data.player!=null)
        {
            gameManager.dataManager.player.guildRole = returnData.data.player.guildRole;
        }
        gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().ShowAll();
        OnClose();
    }

    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
        gameManager.uiController.closeThirdLayer();
    }
}
