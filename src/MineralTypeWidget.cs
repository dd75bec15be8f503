/*
 * A mine type picker that previews yields for a duration and checks level and VIP limits before
 * passing the type to mineralsPage.selectMineralType.
 */
using System;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class MineralTypeWidget : HintBase
{
	public MineralsPage mineralsPage;
	public UILabel labelLevel;
	public UILabel labelTime;
	public UILabel[] labelGets;
	private int level;

	public void setTime(int time, int modulus)
	{
		Player player = ManagerFinder.instance.dataManager.player;
		this.level = player.level.Value;
		this.labelLevel.text = this.level + "级";
		float tm = 1f;
		if (time == 10)
		{
			tm = 8f;
		}
		else if (time == 4)
		{
			tm = 3.6f;
		}
		// Yields grow with level, scale by a duration factor and modulus, and are truncated to
		// int; e.g. level 40, 10 hours, modulus 1 gives 1.5 × 2500 × 8 = 30000 and 1.5 × 5 × 8 =
		// 60.
		float get1 = (1f + (float)this.level / 80f) * 2500f;
		float get2 = (1f + (float)this.level / 80f) * 5f;
		get1 = get1 * tm * (float)modulus;
		get2 = get2 * tm * (float)modulus;
		this.labelGets[0].text = string.Concat(new object[]
		{
			(int)get1,
			string.Empty
		});
		this.labelGets[1].text = string.Concat(new object[]
		{
			(int)get2,
			string.Empty
		});
		this.labelTime.text = time + "小时";
	}

	public void onClick_Close()
	{
		base.gameObject.SetActive(false);
	}

	public void onClick_Type(GameObject go)
	{
		int goldMineCount = this.mineralsPage.GetCurrGoldMine();
		int vipLevel = 1;
		if (this.gameManager.dataManager.player.vipLevel.HasValue)
		{
			vipLevel = this.gameManager.dataManager.player.vipLevel.Value;
		}
		string[] str = go.name.Split(new char[]
		{
			'_'
		});
		int type = int.Parse(str[1]);
		// level is set only by setTime, so that must run before a click. For type 2 the checks run
		// in order: level 20, then VIP 5 when one is already mined, then fewer than two current;
		// VIP counts as 1 when unset.
		if (this.level < 20 && type == 2)
		{
			CommonDialog.showTipDialog("主公等级20级之后，方可开采元宝矿");
		}
		else if (type == 2 && goldMineCount >= 1 && vipLevel < 5)
		{
			CommonDialog.showTipDialog("vip5等级之后，方可同时开采两个元宝矿");
		}
		else if (type == 2 && goldMineCount >= 2)
		{
			CommonDialog.showTipDialog("最多只能同时开采两个元宝矿");
		}
		else
		{
			this.onClick_Close();
			this.mineralsPage.selectMineralType(type);
		}
	}
}
