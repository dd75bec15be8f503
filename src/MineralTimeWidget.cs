/*
 * A mining duration picker that shows the player's level each time it is enabled and passes the
 * chosen hours to mineralsPage.selectMineralTime.
 */
using System;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class MineralTimeWidget : HintBase
{
	public MineralsPage mineralsPage;
	public UILabel labelLevel;

	private void OnEnable()
	{
		Player player = ManagerFinder.instance.dataManager.player;
		string level = player.level.ToString();
		this.labelLevel.text = level + "级";
	}

	public void onClick_Close()
	{
		base.gameObject.SetActive(false);
	}

	public void onClick_Time(GameObject go)
	{
		// The hours come from the clicked object's name after '_', e.g. a name ending "_8" selects
		// 8.
		string[] strs = go.name.Split(new char[]
		{
			'_'
		});
		int time = int.Parse(strs[1]);
		this.onClick_Close();
		this.mineralsPage.selectMineralTime(time);
	}
}
