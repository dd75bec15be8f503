/*
 * Second-layer mail list. OnClickShowAll requests the player's mail. getMailFromWWW then destroys
 * the previous grid, builds a fresh one under the scroll view with one row per mail, toggles the
 * empty-mail notice and resets scrolling. Clicking a row calls OnMailClick, which loads that mail
 * and opens the detail page on the third layer. MailInfo re-runs OnClickShowAll after its
 * delectMail and pickup replies, so the list is rebuilt from scratch each time.
 */
using UnityEngine;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;

public class Mail : ManagerFinder
{
	public GameObject scrollView;
	GameObject mailGrid;
	public GameObject noMail;

	public void getMailFromWWW (GetMailReturnData returnData)
	{
		Debug.Log ("getMailFromWWW+++++++++");
		// Destroying the old grid first keeps rows from earlier replies from piling up on refresh.
		deleteAllHeros ();
		mailGrid = Instantiate (Resources.Load ("Prefabs/page/mail/gridMail")) as GameObject;
		this.mailGrid.initOneObject (scrollView);
		List<PlayerMail> list = returnData.data.mailList;
		if (returnData.data.mailList.Count > 0) {
			noMail.gameObject.SetActive (false);
		} else {
			noMail.gameObject.SetActive (true);
		}
		for (int i = 0; i < list.Count; i++) {
			GameObject mailGameObject = Instantiate (Resources.Load ("Prefabs/page/mail/mailGameObject")) as GameObject;
			mailGameObject.initOneObject (mailGrid);

			mailGameObject.transform.GetComponent<MailGameObject> ().ShowAll (list [i]);
		}

		// With more than four rows, the grid's UIAnchor is disabled so the scroll view controls
		// its position. With four or fewer rows, it stays anchored.
		if (mailGrid.transform.childCount > 4) {

			mailGrid.GetComponent<UIAnchor> ().enabled = false;

		} else {

			mailGrid.GetComponent<UIAnchor> ().enabled = true;
		}
		scrollView.GetComponent<UIScrollView> ().ResetPosition ();
	}

	public void OnClickShowAll ()
	{
		GetMailPostData returnData = new GetMailPostData ();

		returnData.playerId = gameManager.dataManager.player.playerId + "";

		StartCoroutine (HttpHelper.getMail (this, returnData, getMailFromWWW));
	}
	
	public void deleteAllHeros ()
	{
		if (mailGrid != null) {
			Destroy (mailGrid);
		}
	}
	
	public void OnMailClick (PlayerMail playerMail)
	{
		GetMailInfoPostData returnData = new GetMailInfoPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		returnData.playerMailId = playerMail.playerMailId + "";

		StartCoroutine (HttpHelper.getMailInfo (this, returnData, getMailInfoFromWWW));
	}

	void getMailInfoFromWWW (GetMailReturnData returnData)
	{
		GameObject mailInfo = gameManager.uiController.showThirdLayerPage ("mailInfo_5_4_1");
		mailInfo.GetComponent<MailInfo> ().getMailInfoFromWWW (returnData);
	}

	public void OnClose ()
	{
		gameManager.uiController.closeSecondLayer ();
		gameManager.uiController.excuteUIEventHint ();
	} 
}
