/*
 * Detail panel for one activity. It loads the activity's header text and case list, builds a grid
 * of ActivityGameObject rows, and sends reward claims. ShowAll and the claim reply both go through
 * ShowCaseList, which rebuilds the grid from scratch. The claim reply first runs UpdateData on the
 * reply data and shows any rewards.
 */
using System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class ActivityInfo : ManagerFinder {

	public GameObject scrollView;
	private GameObject activityGrid;
	public GameObject activityList;
	public UILabel titleLB;
	public UILabel activityTimeLB;
	public UILabel activityInfoLB;
	public UILabel joinLimitLB;

	public void deleteAllActivity() {
		if (this.activityGrid != null) {
			UnityEngine.Object.Destroy(this.activityGrid);
		}
	}

	public void getActivityFromWWW(GetActivityReturnData returnData) {
		ActivictInfoData ai = returnData.data.active;
		// Header labels are refreshed only when the reply includes the activity block; the case
		// list is shown either way.
		if (ai != null) {
			this.activityTimeLB.text = ai.dateDesc;
			this.activityInfoLB.text = ai.intro;
			this.joinLimitLB.text = ai.limitDesc;
			this.titleLB.text = ai.activeName;
		}
		List<ActivityContent> myActiveList = returnData.data.activeCase;
		this.ShowCaseList(myActiveList);
	}

	private void ShowCaseList(List<ActivityContent> myActiveList) {
		this.deleteAllActivity();
		this.activityGrid = (UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/activity/gridActivity")) as GameObject);
		MyUtil.initOneObject(this.activityGrid, this.scrollView);
		for (int i = 0; i < myActiveList.Count; i++) {
			GameObject activictItem = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/activity/activityGameObject")) as GameObject;
			MyUtil.initOneObject(activictItem, this.activityGrid);
			// Each row gets this panel as its callback target, so row clicks come back to
			// OnClickGetRewards.
			activictItem.GetComponent<ActivityGameObject>().ShowAll(myActiveList[i], base.GetComponent<ActivityInfo>());
		}
		CommonMethod.RefreshGridArrangement(this.activityGrid, 2);
	}

	public void ShowAll(string code) {
		GetActivityPostData pd = new GetActivityPostData();
		pd.playerId = gameManager.dataManager.player.playerId + string.Empty;
		pd.activeCode = code;
		StartCoroutine(HttpHelper.loadActiveCase(this, pd, getActivityFromWWW));
	}

	public void OnClose() {
		// Closing only toggles visibility back to the list object; the grid stays until the next
		// rebuild.
		this.activityList.SetActive(true);
		base.gameObject.SetActive(false);
	}

	public void OnClickGetRewards(string activeCode, string rewardCode) {
		GetActiveRewardsPostData gtp = new GetActiveRewardsPostData();
		gtp.playerId = gameManager.dataManager.player.playerId + string.Empty;
		gtp.activeCode = activeCode;
		gtp.rewardCode = rewardCode;
		StartCoroutine(HttpHelper.getActiveRewards(this, gtp, getActivityRewardsFromWWW));
	}

	private void getActivityRewardsFromWWW(GetActivityReturnData returnData) {
		UpdatePlayer up = new UpdatePlayer();
		// UpdateData runs on the reply before the reward popup and the list refresh.
		up.UpdateData(returnData.data);
		if (returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count > 0) {
			RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager, null);
		}
		// The list is rebuilt only when the reply carries cases, so an empty or missing list
		// leaves the current rows in place.
		if (returnData.data.activeCase != null && returnData.data.activeCase.Count > 0) {
			this.ShowCaseList(returnData.data.activeCase);
		}
	}

	public void GoToVipShop() {
		gameManager.uiController.showVipShop();
	}
}
