using UnityEngine;
using Nortadex.Map;
using Nortadex.Util;
using Nortadex.Task;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;


public class MapUseTeleport : ManagerFinder {
	
	public UILabel info;
	public UIButton Confirm;
	public UIButton Cancel;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// Shows all.
	/// </summary>
	/// <param name="str">String.显示坐标字符串</param>
	public void ShowAll(string str){
		// Child paths must match the ConfirmRecruit prefab; repeated calls stack duplicate click
		// handlers.
		info =transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
		Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
		Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();
		info.text = str;
		EventDelegate ed1 = new EventDelegate(this, "OnClickConfirm");
		Confirm.onClick.Add (ed1);
		EventDelegate ed2 = new EventDelegate (this, "OnClose");
		Cancel.onClick.Add (ed2);
	}
	/// <summary>
	/// Raises the click confirm event.
	/// </summary>
	public void OnClickConfirm(){
		
		UseSpecialPropPostData postData = new UseSpecialPropPostData ();
		postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
		// Indexing throws if "dj_sxf" has vanished from playerProps since MapPage's check.
		postData.playerPropId = gameManager.dataManager.playerProps ["dj_sxf"].playerPropId + string.Empty;
		StartCoroutine (HttpHelper.useTeleport (this, postData, usePropsFromWWW));	
	}
	/// <summary>
	/// Uses the props from WWW.
	/// </summary>
	/// <param name="returnData">Return data.</param>
	private void usePropsFromWWW(UseSpecialPropReturnData returnData){
		UpdatePlayer updatePlayer = new UpdatePlayer();
		updatePlayer.UpdateData (returnData.data);
		// The map screen is closed before the jump so it does not stay over the new map.
		gameManager.uiController.closeSecondLayer ();	
		Operation op = new Operation();
		op.taskType="jumpToMap";
		// Jumps to the marked "tag:x,y" position: the tag becomes op.tag and "x,y" becomes
		// op.data.
		string[] str = dataManager.player.markPosition.Split(':');
		op.tag=str[0];
		op.data = str[1];
		gameManager.taskExecutor.doOperation(op, null);
		
		OnClose ();
	}
	/// <summary>
	/// Raises the close event.
	/// </summary>
	public void OnClose(){
		gameManager.uiController.closePopupObject ();
	}
}
