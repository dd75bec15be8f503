/*
 * Activity page that fetches the player's activity codes, builds a grid of list entries from them,
 * and swaps to an ActivityInfo panel when one entry is picked. OnClickShowAll posts the player id
 * and passes the reply to getActivityFromWWW. Each entry calls back ShowActivityInfo. Its reply
 * switches the view with ShowType(2) and hands the data to ActivityInfo.
 */
using System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using UnityEngine;

public class Activity : ManagerFinder {

	public GameObject scrollView;
	private GameObject activityGrid;
	public ActivityInfo activityInfo;
	public GameObject activityList;

	public void deleteAllActivity() {
		if (activityGrid != null) {
			UnityEngine.Object.Destroy(activityGrid);
		}
	}

	public void OnClose() {
		gameManager.uiController.closeSecondLayer();
		gameManager.uiController.excuteUIEventHint();
	}

	public void getActivityFromWWW(GetActivityReturnData returnData) {
		// The old grid is destroyed before a new one is made, so repeated loads don't stack grids
		// in the scroll view.
		this.deleteAllActivity();
		this.activityGrid = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/activity/gridActivity")) as GameObject);
		MyUtil.initOneObject(this.activityGrid, this.scrollView);
		this.activityGrid.GetComponent<UIGrid>().cellHeight = 186f;
		List<string> activityCodeList = returnData.data.activeList;
		for (int i = 0; i < activityCodeList.Count; i++) {
			GameObject activictItem = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/activity/activictListGameObject")) as GameObject;
			MyUtil.initOneObject(activictItem, this.activityGrid);
			activictItem.GetComponent<ActivictListGameObject>().ShowAll(activityCodeList[i], this);
		}
		// Runs once, after every entry has been added to the grid.
		CommonMethod.RefreshGridArrangement(this.activityGrid, 4);
	}

	public void OnClickShowAll() {
		GetActivityListPostData gtp = new GetActivityListPostData();
		gtp.playerId = gameManager.dataManager.player.playerId + string.Empty;
		StartCoroutine(HttpHelper.loadActive(this, gtp, getActivityFromWWW));
	}

	public void ShowActivityInfo(string code) {
		GetActivityPostData pd = new GetActivityPostData();
		pd.playerId = gameManager.dataManager.player.playerId + string.Empty;
		pd.activeCode = code;
		StartCoroutine(HttpHelper.loadActiveCase(this, pd, showInfoFromWWW));
	}

	private void showInfoFromWWW(GetActivityReturnData returnData) {
		ShowType(2);
		this.activityInfo.getActivityFromWWW(returnData);
	}

	/// <summary>
	/// Type 1 shows the list and hides the info panel, and type 2 does the reverse; any other value
	/// leaves both as they are.
	/// </summary>
	public void ShowType(int type) {
		if (type == 1) {
			this.activityList.SetActive(true);
			this.activityInfo.gameObject.SetActive(false);
		} else if (type == 2) {
			this.activityList.SetActive(false);
			this.activityInfo.gameObject.SetActive(true);
		}
	}
}
