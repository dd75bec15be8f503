/*
 * Shows the details of one of the player's own mines: setting mineralData fills every label and
 * icon from the record, then rebuilds the team's hero heads through showTeam. onClick_ChangeTeam
 * hides the panel and passes the mine's hero codes and id to mineralsPage.setFormation.
 */
using System;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class MineralInfoWidget : HintBase
{
	public MineralsPage mineralsPage;
	public UILabel labelPlayerLevel;
	public UILabel labelMineralTime;
	public UILabel labelCountFight;
	public UILabel labelGetNum;
	public UILabel labelGetSpeed;
	public UILabel labelRobbedNum;
	public UILabel labelRobbedCount;
	public UISprite spritelGetIcon;
	public UISprite spritelSpeedIcon;
	public UISprite spritelRobbeIcon;
	private MineralData m_mineralData;
	public GameObject[] pictures;

	public virtual MineralData mineralData
	{
		get
		{
			return this.m_mineralData;
		}
		set
		{
			this.m_mineralData = value;
			if (this.labelPlayerLevel != null)
			{
				this.labelPlayerLevel.text = ManagerFinder.instance.dataManager.player.level + "级";
			}
			// Total power is the sum of the '|'-separated values with empty pieces skipped, e.g.
			// "120|300|" gives 420.
			string[] str = this.m_mineralData.powerValue.Split(new char[]
			{
				'|'
			});
			int totalFight = 0;
			string[] array = str;
			for (int i = 0; i < array.Length; i++)
			{
				string s = array[i];
				if (!string.IsNullOrEmpty(s))
				{
					totalFight += int.Parse(s);
				}
			}
			this.labelCountFight.text = string.Empty + totalFight;
			this.labelRobbedCount.text = string.Concat(new object[]
			{
				string.Empty,
				this.m_mineralData.robbedTimes,
				"[5e0000] 次[-]"
			});
			// mineCode is read as '_'-separated parts and needs at least three: the second being
			// "silver" picks one sprite for all three icons and anything else picks the other, and
			// the third is shown as hours.
			str = this.m_mineralData.mineCode.Split(new char[]
			{
				'_'
			});
			if (str[1] == "silver")
			{
				if (this.spritelGetIcon != null)
				{
					this.spritelGetIcon.spriteName = "m0_qianbi";
				}
				if (this.spritelSpeedIcon != null)
				{
					this.spritelSpeedIcon.spriteName = "m0_qianbi";
				}
				if (this.spritelRobbeIcon != null)
				{
					this.spritelRobbeIcon.spriteName = "m0_qianbi";
				}
			}
			else
			{
				if (this.spritelGetIcon != null)
				{
					this.spritelGetIcon.spriteName = "m0_yuanbao";
				}
				if (this.spritelSpeedIcon != null)
				{
					this.spritelSpeedIcon.spriteName = "m0_yuanbao";
				}
				if (this.spritelRobbeIcon != null)
				{
					this.spritelRobbeIcon.spriteName = "m0_yuanbao";
				}
			}
			if (this.labelMineralTime != null)
			{
				this.labelMineralTime.text = str[2] + "小时";
			}
			if (this.labelGetSpeed != null)
			{
				this.labelGetSpeed.text = this.m_mineralData.output + "/小时";
			}
			if (this.labelGetNum != null)
			{
				this.labelGetNum.text = string.Concat(new object[]
				{
					this.m_mineralData.revenue,
					string.Empty
				});
			}
			this.labelRobbedNum.text = string.Concat(new object[]
			{
				this.m_mineralData.robbedNum,
				string.Empty
			});
			this.showTeam();
		}
	}

	public virtual void onClick_Close()
	{
		base.gameObject.SetActive(false);
	}

	public void onClick_ChangeTeam()
	{
		base.gameObject.SetActive(false);
		PlayerFormation pf = new PlayerFormation();
		pf.playerHeroCodes = this.mineralData.heroCodes;
		this.mineralsPage.setFormation(false, this.mineralData.mineId, pf);
	}

	/// <summary>
	/// Runs on every mineralData set, so it first destroys the head left in each slot; only a
	/// slot's first child is destroyed.
	/// </summary>
	public void showTeam()
	{
        #region 释放已有的头像，减少内存开销
        for (int j = 0; j < this.pictures.Length; j++)
        {
            if (this.pictures[j].transform.childCount > 0)
            {
                UnityEngine.Object.Destroy(this.pictures[j].transform.GetChild(0).gameObject);
            }
        }
        #endregion

		string[] str = this.m_mineralData.heroCodes.Split(new char[]
		{
			'|'
		});
		// Heroes map to slots by index and an empty code still uses up its index, so pictures
		// needs at least as many slots as there are codes.
		for (int i = 0; i < str.Length; i++)
		{
			string hc = str[i];
			if (!string.IsNullOrEmpty(hc))
			{
				int starLevel = 1;
				// "?" shows a generic hidden head. A code missing from heroInfoDict is read as
				// hero code plus a one-digit star level, e.g. "abc3" gives star 3 and code "abc";
				// known codes keep star 1.
				if (hc == "?")
				{
					hc = "secret_hero";
				}
				else if (!ManagerFinder.instance.gameManager.heroInfoDict.ContainsKey(hc))
				{
					starLevel = int.Parse(hc.Substring(hc.Length - 1));
					hc = hc.Substring(0, hc.Length - 1);
				}
				GameObject pre = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
				MyUtil.initOneObject(pre, this.pictures[i]);
				AllHeadWidget ahw = pre.GetComponent<AllHeadWidget>();
				ahw.ShowHead(hc, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None, 0);
				YouWantHeadType ywht = new YouWantHeadType();
                ywht.starLevel = starLevel;
				ywht.postionFather = pre; 
				ywht.headType = YouWantHeadType.HeadType.Name_Bar;
				ahw.HeadFactory(ywht);
				// The head sprite's depth is set above the quality frame's so it draws on top.
				ahw.thisHead.GetComponent<ItemPictureWidget>().heroHead.GetComponentInChildren<UISprite>().depth = 11;
				ahw.thisHead.GetComponent<ItemPictureWidget>().spriteHeroQuality.depth = 10;
			}
		}
	}
}
