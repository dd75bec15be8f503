/*
 * Confirm popup for the return-home item, attached by MapPage to the shared ConfirmRecruit prefab.
 * ShowAll must be called first: it finds the label and buttons under centerPanel and hooks up
 * their clicks. Confirming posts use of the "dj_hcf" item. The reply handler refreshes the player,
 * closes the map page and issues a jumpToMap operation built from birthPosition.
 */
using UnityEngine;
using Nortadex.Map;
using Nortadex.Util;
using Nortadex.Task;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;


public class MapUseBackCity : ManagerFinder {
	public UILabel info;
	public UIButton Confirm;
	public UIButton Cancel;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowAll(string str){
		// The references are looked up by child path here, since the component is added at runtime
		// and has no inspector links.
		info =transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
		Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
		Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();
		info.text = str;
		EventDelegate ed1 = new EventDelegate(this, "OnClickConfirm");
		Confirm.onClick.Add (ed1);
		EventDelegate ed2 = new EventDelegate (this, "OnClose");
		Cancel.onClick.Add (ed2);
	}
	
	public void OnClickConfirm(){
		UseSpecialPropPostData postData = new UseSpecialPropPostData ();
		postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
		postData.playerPropId = gameManager.dataManager.playerProps ["dj_hcf"].playerPropId + string.Empty;
		StartCoroutine (HttpHelper.useBackCity (this, postData, usePropsFromWWW));	
	}
	
	public void OnClose(){
		gameManager.uiController.closePopupObject ();
	}
	
	private void usePropsFromWWW(UseSpecialPropReturnData returnData){
		UpdatePlayer updatePlayer = new UpdatePlayer();
		updatePlayer.UpdateData (returnData.data);
		gameManager.uiController.closeSecondLayer ();
		Operation op = new Operation();
		op.taskType="jumpToMap";
		// "010200:12,30" splits into tag "010200" and data "12,30"; only the first two parts are
		// used.
		string[] str = dataManager.player.birthPosition.Split(':');
		op.tag=str[0];
		op.data = str[1];
		gameManager.taskExecutor.doOperation(op, null);
		
		OnClose ();
	}
}
