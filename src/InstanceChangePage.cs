/*
 * Difficulty selection page for one instance type. OnClickShowInstance asks for the difficulty
 * list only when type is positive. InstanceChangeFromWWW shows the remaining tries and passes each
 * entry to the diffItems tile at the same index. A tile's detail reply comes back through
 * ShowInfo, which opens the instance info page with this type and the chosen difficulty.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;

public class InstanceChangePage : ManagerFinder{

	public int type;
	//剩余次数显示
	public UILabel leftTimeLB;
	//挑战次数物体，数组
	public InstanceChangeModular[] diffItems;
	void Start () {
	
	}
	
	void Update () {
	
	}

	/// <summary>
	/// wwW返回数据处理
	/// </summary>
	/// <param name="returnData">Return data.</param>
	public void InstanceChangeFromWWW(InstanceReturnData returnData){
		//这个类用于玩家选择进入哪一关副本,通过wwW获取数据
		List<InstanceData> instanceDiffList = returnData.data.diffList;
		// A null count and a count of zero both read as no tries left.
		if (returnData.data.leftTimes != null) {
			if (returnData.data.leftTimes.Value > 0) {
				leftTimeLB.text = "今日还可挑战" + returnData.data.leftTimes + "次";
			} else {
				leftTimeLB.text = "今日已无挑战次数";
			}
		} else {
			leftTimeLB.text = "今日已无挑战次数";
		}
		// Entries map to tiles by index, so diffItems needs at least as many tiles as entries or
		// the array access throws.
		for (int num=0;num<instanceDiffList.Count;num++){
			diffItems [num].ShowAll (instanceDiffList [num], num, type);
		}
	}
	/// <summary>
	/// 加载副本页面时候，可弹出来xx
	/// </summary>
	public void OnClickShowInstance(){
		if (type > 0) {
			InstancePostData data = new InstancePostData ();
			data.playerId = gameManager.dataManager.player.playerId + "";
			data.type = type + "";
			StartCoroutine (HttpHelper.instanceDiffList (this, data, InstanceChangeFromWWW));
		} 
	}

	public void ShowInfo(InstanceReturnData returnData,int diff){
		GameObject go = gameManager.uiController.showThirdLayerPage ("instanceInfo_4_8_2");
		// type and diff are set before InstanceInfoFromWWW so the info page has them while it
		// handles the reply.
		go.GetComponent<InstanceInfo> ().type=type;
		go.GetComponent<InstanceInfo> ().diff=diff;
		go.GetComponent<InstanceInfo> ().InstanceInfoFromWWW(returnData);
	}


	public void OnClose(){
		gameManager.uiController.closeThirdLayer ();
	}

}
