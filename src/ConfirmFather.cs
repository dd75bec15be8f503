/*
 * Shared confirm dialog: ShowAll finds its label and buttons by child path under centerPanel,
 * writes the message and wires Cancel to close the popup.
 */
using UnityEngine;

public class ConfirmFather : ManagerFinder {

    public UILabel info;

    public UIButton Confirm;

    public UIButton Cancel;

    public void ShowAll(string str)
    {
        info = transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
        
        Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
        Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();
        info.text = str;
     
        // EventDelegate resolves OnClose by name, so renaming that method breaks Cancel; each
        // ShowAll call appends another handler.
        EventDelegate OnCancelClicked = new EventDelegate(this, "OnClose");
        Cancel.onClick.Add(OnCancelClicked);

    }

    public void OnClose()
    {
        gameManager.uiController.closePopupObject();
    }

      
}
