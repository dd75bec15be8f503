/*
 * Third-layer page showing one mail, filled in by getMailInfoFromWWW and reached from Mail's click
 * handler or its own ShowAll. It keeps the mail for the later delectMail and pickup requests.
 * While a rewarded mail is unclaimed, delectMail is refused with a prompt. Both replies refresh
 * the Mail list and close the page; pickup also updates the player and shows the rewards.
 */
using UnityEngine;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using System.Collections.Generic;

public class MailInfo : ManagerFinder
{
	public UILabel info;
	/// <summary>
	/// The title.
	/// </summary>
	public UILabel title;
	/// <summary>
	/// 奖励的图片
	/// </summary>
	public UISprite[] rewards;
	/// <summary>
	/// 领取奖励，按钮
	/// </summary>
	public UIButton pickUpRewasBT;
	/// <summary>
	/// Set when the loaded mail has no reward list, which lets OnClickDelectMail skip the
	/// unclaimed-reward check.
	/// </summary>
	bool notRewards;

	PlayerMail myPlayerMail = new PlayerMail ();
	public UIAtlas wpAtlas;
	public UIAtlas zbAtlas;
	public ItemShowDetails[] isd;

#region getMailInfo
	public void getMailInfoFromWWW (GetMailReturnData returnData)
	{
		myPlayerMail = returnData.data.playerMail;
		// Empty or missing content leaves whatever text the info label already had.
		if (!string.IsNullOrEmpty (myPlayerMail.mailContent)) {
			info.text = myPlayerMail.mailContent;
		}
		title.text = myPlayerMail.mailTitle;
		if (returnData.data.changeInfo != null && returnData.data.changeInfo.rewards != null) {
			List<Reward> list = returnData.data.changeInfo.rewards;
			// An isPickup value of 1 disables the pickup button; any other value enables it.
			if (returnData.data.playerMail.isPickup.Value == 1) {
				pickUpRewasBT.GetComponent<UIButton> ().isEnabled = false;
			} else {
				pickUpRewasBT.GetComponent<UIButton> ().isEnabled = true;
			}
			// Slots are matched by index, so rewards needs at least as many entries as the list.
			// isd may be shorter, and any extra rewards then get no detail view.
			for (int i = 0; i < list.Count; i++) {
				rewards [i].transform.GetChild (0).gameObject.SetActive (true);
				UISprite rewardSp = rewards [i].transform.GetChild (0).GetComponent<UISprite> ();
				UILabel numberL = rewards [i].transform.GetChild (0).FindChild ("Label").GetComponent<UILabel> ();
				RewardsShowInBG.ShowReward (list [i], rewardSp, numberL, gameManager, rewards [i].gameObject);
				numberL.text = list [i].num + "";
				if (i < isd.Length) {
					isd [i].ShowAll (list [i].code, list [i].type);
				}
			}
		
		} else {
			// Without reward data there is nothing to claim, so the button is disabled and
			// notRewards allows deletion.
			pickUpRewasBT.GetComponent<UIButton> ().isEnabled = false;
			notRewards = true;
		}
	}
	
	public void ShowAll (int playerMailId)
	{
		GetMailInfoPostData returnData = new GetMailInfoPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		returnData.playerMailId = playerMailId + "";
		
		StartCoroutine (HttpHelper.getMailInfo (this, returnData, getMailInfoFromWWW));
	}
	
#endregion	
#region delectMail
	void delectMailFromWWW (GetMailReturnData returnData)
	{
		// The list is reloaded only when the reply reads "ok", but the page closes either way.
		if (returnData.data.success == "ok") {
			gameManager.uiController.secondLayerObject.GetComponent<Mail> ().OnClickShowAll ();
		}
		OnClose ();
	}

	public void OnClickDelectMail ()
	{
		// An isPickup value of 2 blocks the request while rewards are present. With any other
		// isPickup value, or with no rewards, the request is sent.
		if (myPlayerMail.isPickup == 2 && !notRewards) {
			CommonMethod.ShowPrompt ("请领取邮件奖励");
		} else {
			DelectMailPostData returnData = new DelectMailPostData ();
			returnData.playerId = gameManager.dataManager.player.playerId + "";
			returnData.playerMailId = myPlayerMail.playerMailId + "";
			returnData.playerMailStateId = myPlayerMail.playerMailStateId + "";
		
			StartCoroutine (HttpHelper.delectMail (this, returnData, delectMailFromWWW));
		}
	}
#endregion	
#region pickUpReward
	void pickUpRewardFromWWW (GetMailReturnData returnData)
	{
		UpdatePlayer up = new UpdatePlayer ();
		up.UpdateData (returnData.data);
		// The reward display runs only for a non-empty reward list, while the list refresh and the
		// close run in every case.
		if (null != returnData.data.changeInfo.rewards && returnData.data.changeInfo.rewards.Count > 0) {
			RewardsShowInBG.ShowAllRewardS (returnData.data.changeInfo, gameManager, null);
		}
		//刷新
		gameManager.uiController.secondLayerObject.GetComponent<Mail> ().OnClickShowAll ();
		OnClose ();
	}
	
	public void OnClickPickUpRewards ()
	{
		PickUpRewardPostData returnData = new PickUpRewardPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		returnData.playerMailId = myPlayerMail.playerMailId + "";
		StartCoroutine (HttpHelper.pickUpReward (this, returnData, pickUpRewardFromWWW));
	}
#endregion	
	public void OnClose ()
	{
		gameManager.uiController.closeThirdLayer ();
	}
}
