/*
 * Popup for when the player lacks gold: confirm opens the VIP shop and closes the popup, cancel
 * only closes it.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;

public class ConfirmBuyGold : ManagerFinder {
	public UILabel info;
	public UIButton Confirm;
	public UIButton Cancel;
	public void ShowAll(){
		// ShowAll must run before any click: it finds the label and buttons by child path under
		// centerPanel and binds the handlers by method name, so both must match the prefab and the
		// methods below.
		info = transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
		Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton> ();
		Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton> ();

		info.text = WarningInterface.NOGOLD_BUY;

		EventDelegate confirmEvent = new EventDelegate (this, "OnClickConfirm");
		Confirm.onClick.Add (confirmEvent);
		
		EventDelegate closeEvent = new EventDelegate (this, "OnClose");
		Cancel.onClick.Add (closeEvent);
	}

	public void OnClickConfirm(){
		gameManager.uiController.showVipShop ();
		gameManager.uiController.closePopupObject ();
	}
	
	public void OnClose () {
		gameManager.uiController.closePopupObject();
	}
}
