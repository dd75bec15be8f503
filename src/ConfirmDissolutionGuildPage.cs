/*
 * Confirmation popup shown before a guild is dissolved. ShowAll finds the label and buttons under
 * centerPanel, shows the given text and wires both buttons. Confirming sends no request itself: it
 * opens the guildDissolution_2_6_7 third-layer page and then closes this popup. Cancel only closes
 * the popup.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using UnityEngine;

public class ConfirmDissolutionGuildPage : ManagerFinder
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

        EventDelegate onCancel = new EventDelegate(this, "OnClose");
        Cancel.onClick.Add(onCancel);
    }


    public void OnClickConfirm()
    {
        GameObject confirmPage = gameManager.uiController.showThirdLayerPage("guildDissolution_2_6_7");
        OnClose();
    }

    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
    }
}
