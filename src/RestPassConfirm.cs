/*
 * Runs the confirmation popup for resetting the expedition. ShowAll finds the label and both
 * buttons under centerPanel, sets the message and wires the buttons. Confirm sends the reset
 * request. The response handler updates every hero, clears the saved scroll value, reopens the
 * expedition and closes the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;
public class RestPassConfirm : ManagerFinder {
	public UILabel info;
	public UIButton Confirm;//“确认”按钮
	public UIButton Cancel;//“取消”按钮

	//当前hs英雄编码
	private string HSCode;

	void Start () {
		
	}
	
	void Update () {
	}
	
	public void ShowAll(string str)
	{
		info = transform.FindChild("centerPanel").FindChild("top").GetChild(0).GetComponent<UILabel>();
		Confirm = transform.FindChild("centerPanel").FindChild("confirm").GetComponent<UIButton>();
		Cancel = transform.FindChild("centerPanel").FindChild("cancel").GetComponent<UIButton>();
		
		info.text = str;
		// EventDelegate looks up the method by name, so renaming OnClickConfirm or OnClose breaks
		// this wiring.
		EventDelegate myEvent = new EventDelegate (this, "OnClickConfirm");
		
		Confirm.onClick.Add (myEvent);
		EventDelegate myCancel = new EventDelegate (this, "OnClose");
		Cancel.onClick.Add (myCancel);
	}
	/// <summary>
	/// 远征重置
	/// </summary>
	/// <param name="returnData">Return data.</param>
	void showPassResetFromWWW(PlayerPassReturnData returnData)
	{
		Debug.Log ("showPlayerPassRewasFromWWW+++++++++");
	
		//重置将次数为10
		foreach(KeyValuePair<string, PlayerHero> kv in gameManager.dataManager.playerHeros)
		{
			// Every owned hero's passTroopsNumber is set to 10000, and passSCValue -1 makes the
			// reopened expedition skip restoring the scroll position.
			kv.Value.passTroopsNumber = 10000;
		}
		gameManager.uiController.RNAR.passSCValue = -1f;
		gameManager.uiController.ShowExpedition();

		OnClose();
	}

	/// <summary>
	/// 确定
	/// </summary>
	public void OnClickConfirm()
	{
		PlayerPassPostData ppd = new PlayerPassPostData ();
		ppd.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.resetPass(this, ppd, showPassResetFromWWW));
	}
	
	/// <summary>
	/// 取消
	/// </summary>
	public void OnClose()
	{
		gameManager.uiController.closePopupObject();
	}
}
