/*
 * Shows a summary of the player's run in nine labels and offers to reset the current tasks and
 * open the next difficulty. Confirming posts the player id to nextDiff. The reply replaces
 * taskOrderDic, updates the player, reloads level story data and loads a scene. Closing destroys
 * the page and then calls the onClose callback that show stored.
 */
using UnityEngine;
using Nortadex.Www.System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Monotype.Scripts;

public class NewTopicPage : ManagerFinder
{
	public UILabel[] labels;
	public EventDelegate.Callback onClose;

	public void show(EventDelegate.Callback onClose,NewTopicPageData data)
	{
		this.onClose = onClose;
		// labels needs at least nine entries, in this order: difficulty, total time, level, main,
		// sub, hide, PVP rank, tower level, hero count.
		labels [0].text = data.diff;
		labels [1].text = data.totalTime;
		labels [2].text = data.level+"";
		labels [3].text = data.main+"";
		labels [4].text = data.sub+"";
		labels [5].text = data.hide+"";
		labels [6].text = data.pvpRank+"";
		labels [7].text = data.towerLevel+"";
		labels [8].text = data.heroNum+"";
	}


	public void OnClick_Open()
	{
		CommonDialog.showDialog ("您是否确定重置当前任务，开启下一难度？", 
			new CommonDialog.Button[]{
				new CommonDialog.Button ("确定", data=>{
					Dictionary<string,object> posts = new Dictionary<string,object>();
					posts.Add("playerId",instance.dataManager.player.playerId.ToString());
					HttpRequest<NextDiffReturnData> request = new HttpRequest<NextDiffReturnData>(result_nextDiff,"PlayerRpgController/nextDiff",LitJson.JsonMapper.ToJson(posts));
					StartCoroutine(mmvc.manager.NetManager.instance.sendRequestData(request));
				},null),
				new CommonDialog.Button("取消",null,null),
			}
		);
	}

	public void OnClick_No()
	{
		Destroy (gameObject);
		// Unity's Destroy takes effect at the end of the frame, so onClose still runs here.
		onClose ();
	}

	void result_nextDiff(NextDiffReturnData data)
	{
		// tasks arrives as a JSON string and is parsed into a map from string to int.
		dataManager.taskOrderDic = LitJson.JsonMapper.ToObject<Dictionary<string, int>>(data.data.player.tasks);
		new UpdatePlayer().UpdateData(data.data);
		dataManager.loadLevelStory();
		string cls = dataManager.checkLevelStory();
		// A non-null checkLevelStory result loads the level_1 scene; null goes to main.
		if (cls != null) {
			Application.LoadLevel("level_1");
		} else {
			Application.LoadLevel("main");
		}
	}

}
public class NewTopicPageReturnData:ReturnBaseData
{
	public NewTopicPageData data;
}
public class NewTopicPageData{
	public string diff;
	public string totalTime;

	public int level;
	public int heroNum;

	public int main;
	public int sub;
	public int hide;

	public int pvpRank;
	public int towerLevel;
}
/// <summary>
/// Next diff return data.
/// </summary>
public class NextDiffReturnData:ReturnBaseData
{
	public Com.Belveza.Sgyy.JsonEntity.BaseData data;
}
