/*
 * Drives one main or side quest row on the task page. TaskPage creates the row and calls
 * setTaskPage, which records the owner, type and id and sets the unread badge. The first click
 * after that clears the badge and lowers the shared unread counters. The same click then opens the
 * map page at the quest's city or area position, but only when the player is in the same region.
 * Rows flagged as task progress ignore clicks, and a reward claim posts the code and has the page
 * reload its list.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;
using Nortadex.Task;
using Nortadex.Util;
using Nortadex.Www;
using Nortadex.Www.System;
public class TaskGridItem : ManagerFinder{
	
	public UILabel lbName;
	
	public UILabel lbDesc;
	
	public UILabel lbNum;
	
	public UISprite avatar;
	
	public GameObject fenGe;
	
	public GameObject btnObject;
	
	public GameObject numObject;
	
	public GameObject unreadObject;

	public UIAtlas wpAtlas;
	public UIAtlas zbAtlas;
	public UIAtlas ICAtlas;
	
	public OrderItem orderItem;
	public MapPos mapAreaPos;
	
	public bool isTaskProcess = false;
	public bool isDailyTask;
	public string rewardCode;
	
	private int taskType;
	
	private TaskPage taskPage;

  
  private string taskId;

	/// <summary>
	/// The unread flag is assigned last because its setter reads taskId and taskPage. m_unRead
	/// starts false, so this first assignment only shows or hides the badge and never lowers a
	/// counter.
	/// </summary>
	public void setTaskPage(TaskPage taskPage, int taskType, string taskId, bool unRead){
		this.taskPage = taskPage;
		this.taskType = taskType;
		this.taskId = taskId;
		this.unRead = unRead;
	}

	/// <summary>
	/// Only a change from true to false lowers the per-task new count and the page's main/side
	/// counter by one, so repeated clears do nothing. Every assignment syncs the badge object.
	/// </summary>
	private bool unRead
	{
		set {
			if (m_unRead && !value) {
				dataManager.addNewTask (gameManager, taskId, -1);
				if(taskPage != null)taskPage.addTaskFinish(TaskPage.TaskType.Main_Sub_Task, -1);
			}
			m_unRead = value;
			unreadObject.SetActive(m_unRead);
		}
	}
	private bool m_unRead;

	private void showInfoDialog(string text){
		GameObject dialogSystem = (GameObject) Instantiate (Resources.Load ("Prefabs/dialogSystem"));
		MyUtil.initOneObject (dialogSystem, gameManager.dialogParent);
		dialogSystem.GetComponentInChildren<UILabel>().text = text;
		dialogSystem.AddComponent<UIPanel>().depth = 100;
	}

	/// <summary>
	/// Tags are compared by prefix: two characters decide the region and four decide the city. For
	/// example, a current map "120000" and a city tag "1203xx" share "12", so no dialog appears,
	/// but "1200" and "1203" differ, so the city branch is skipped.
	/// </summary>
	public void OnClick(){
		if (isTaskProcess) {
			return;
		}
		if (m_unRead) {
			unRead = false;
		}
		string tag = null;
		Point pos = null;
		Point zuobiao = null;
		// For a target in another region, the dialog names the region found under the prefix plus
		// "0000" (prefix "12" gives key "120000"), and the click ends there.
		if (orderItem.mapAreaPos != null || orderItem.mapCityPos != null) {
			string subTag = string.Empty;
			if (orderItem.mapAreaPos != null) {
				subTag = orderItem.mapAreaPos.tag.Substring(0, 2);
			} else {
				subTag = orderItem.mapCityPos.tag.Substring(0, 2);
			}
			if (!gameManager.grand.currMapWrapper.mapData.tag.Substring (0, 2).Equals (subTag)) {
				showInfoDialog(string.Format ("由于任务已跨区域，请通过驿站前往 [ff4400]{0}[-] 区域地图", gameManager.mapSizeDic[subTag + "0000"].name));
				return;
			}
		}
		// Reached only when neither position exists, since the block above needs at least one of
		// them.
		if (orderItem.mapAreaPos == null && orderItem.mapCityPos == null) {
			showInfoDialog ("当前任务没有指引，请仔细查看任务说明并多方寻找线索");
			return;
		}
		// City guidance needs the first four tag characters to match. Whether or not the full tags
		// are equal, the start point is the hero's position when characters 4-5 of the current tag
		// are "00", and the current map's city position otherwise.
		if (orderItem.mapCityPos != null && orderItem.mapCityPos.tag != null && gameManager.grand.currMapWrapper.mapData.tag.Substring (0, 4).Equals (orderItem.mapCityPos.tag.Substring (0, 4))) {
			tag = orderItem.mapCityPos.tag;
			zuobiao = orderItem.mapCityPos.point;
			if (gameManager.grand.currMapWrapper.mapData.tag.Substring(0, 4).Equals(orderItem.mapCityPos.tag.Substring(0, 4))) {
				if (gameManager.grand.currMapWrapper.mapData.tag.Equals(orderItem.mapCityPos.tag)) {
					if (!gameManager.grand.currMapWrapper.mapData.tag.Substring(4, 2).Equals("00")) {
						pos = gameManager.grand.currMapWrapper.mapData.mapCityPos;
					} else {
						pos = gameManager.hero.currPos;
					}
				} else {
					if (gameManager.grand.currMapWrapper.mapData.tag.Substring(4, 2).Equals("00")) {
						pos = gameManager.hero.currPos;
					} else {
						pos = gameManager.grand.currMapWrapper.mapData.mapCityPos;
					}
				}
			} else {
				pos = gameManager.grand.currMapWrapper.mapData.mapCityPos;
			}
		} else if (orderItem.mapAreaPos != null && orderItem.mapAreaPos.tag != null && gameManager.grand.currMapWrapper.mapData.tag.Substring(0, 2).Equals(orderItem.mapAreaPos.tag.Substring(0, 2))) {
			Debug.Log("show area map");
			tag = orderItem.mapAreaPos.tag;
			zuobiao = orderItem.mapAreaPos.point;
			if (gameManager.grand.currMapWrapper.mapData.tag.Equals(orderItem.mapAreaPos.tag)) {
				pos = gameManager.hero.currPos;
			} else {
				pos = gameManager.grand.currMapWrapper.mapData.mapAreaPos;
			}
		} else {
			// Reached, for example, when only a city position exists that lies in this region but
			// in another city, or when the chosen position's tag is null.
			Debug.LogError("error on TaskGridItem");
			return;
		}

		// tag is the destination map, pos the start point and zuobiao the target point on that
		// map.
		gameManager.uiController.showMapPage(tag, pos, zuobiao, orderItem);
	}
	
	/// <summary>
	/// The daily flag decides which HTTP helper coroutine posts the claim, and getRewardFromWWW
	/// receives the reply.
	/// </summary>
	public void OnReceiveRewardClick(){
		Debug.Log("测试点击领取按钮");
		GetTaskRewardsPostData postData = new GetTaskRewardsPostData ();
		postData.playerId = gameManager.dataManager.player.playerId+"";
		postData.rewardCode = rewardCode;

		if (rewardCode == null || rewardCode.Equals ("")) {
			Debug.Log ("参数出错 奖励为空");
			return;
		}

		if(isDailyTask){
			StartCoroutine(HttpHelper.getTaskDailyRewards(this, postData, getRewardFromWWW));
		}else{
			StartCoroutine(HttpHelper.getTaskAchieveRewards(this, postData, getRewardFromWWW));
		}
	}
	
	/// <summary>
	/// Applies the player update when one is present and shows any rewards. It then takes the
	/// TaskPage from the current second-layer object and has it clear and reload the matching list.
	/// </summary>
	private void getRewardFromWWW(GetTaskProcessReturnData data){		

		if (data.data.player != null) {
			UpdatePlayer updatePlayer = new UpdatePlayer();
			updatePlayer.UpdateData(data.data);
			
		}	
		
		if(data.data.changeInfo.rewards != null && data.data.changeInfo.rewards.Count > 0){
			RewardsShowInBG.ShowAllRewardS(data.data.changeInfo, gameManager, null);
		}

		GameObject obj = gameManager.uiController.secondLayerObject;
		TaskPage page = obj.GetComponent<TaskPage>();

		// 刷新任务列表
		page.SetTaskNull(isDailyTask);
	}

	/// <summary>
	/// Has an effect only when a divider is wired in; TaskPage calls this for type 1 rows.
	/// </summary>
	public void ShowFenGe(){
		if (fenGe != null) {
			fenGe.SetActive (true);
		}
	}
}
