/*
 * Shows one mine slot and handles clicks on it. Setting mineralData picks the icon and visible
 * children from the record's status, 0 to 6, and myMineral changes both display and click
 * handling. Clicks on own slots hand the slot to mineralsPage.selectMineralTime on status 2, fetch
 * details into mineralsPage.mineralInfoWidget on 3, or close the mine on 4 or 5; clicks on another
 * player's slot go to OntherMineralInfoWidget. The page is refreshed through mineralsPage.flush
 * after a close and when an own countdown ends.
 */
using System;
using System.Collections.Generic;
using static Com.Belveza.Sgyy.Fight.Util;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using LitJson;
using UnityEngine;

public class MineralWidget : MonoBehaviour
{
	public MineralsPage mineralsPage;
	public UISprite spriteIcon;
	public UILabel labelLimit;
	public GameObject objectGet;
	public UILabel labelGetNum;
	public UISprite spritelGetIcon;
	public ClockTime timeLeft;
	public UISprite spriteState;
	public UISprite spriteWorking;
	public GameObject mineralInfo;
	public UILabel labelLeftTime;
	public UILabel labelFightValue;
	public UILabel labelName;
	public GameObject coolMineLB;
	private MineralData m_mineralData;
	public bool myMineral = true;
	/// <summary>
	/// Passed as text to OntherMineralInfoWidget.creat when another player's slot is clicked.
	/// </summary>
	public int type = 1;

	public MineralData mineralData
	{
		get
		{
			return this.m_mineralData;
		}
		set
		{
			this.m_mineralData = value;
			if (this.labelFightValue != null)
			{
				this.labelFightValue.text = this.m_mineralData.level + "级";
			}
			if (this.labelName != null)
			{
				this.labelName.text = this.m_mineralData.nickName;
			}
			// These resets run for every status; one outside 0 to 6 gets only them and keeps the
			// rest of the previous display.
			if (this.coolMineLB != null)
			{
				this.coolMineLB.SetActive(false);
			}
			this.spritelGetIcon.gameObject.SetActive(true);
			switch (this.m_mineralData.status)
			{
			case 0:
			case 1:
			{
				this.spriteIcon.spriteName = "m6_kuang_kd2";
				if (this.myMineral)
				{
					this.mineralInfo.SetActive(true);
					if (this.spriteWorking != null)
					{
						this.spriteWorking.gameObject.SetActive(false);
					}
					if (this.spriteState != null)
					{
						this.spriteState.gameObject.SetActive(false);
					}
					if (this.timeLeft != null)
					{
						this.timeLeft.gameObject.SetActive(false);
					}
					if (this.objectGet != null)
					{
						this.objectGet.gameObject.SetActive(false);
					}
					// mineLimit's first '_' part names the unlock condition, "level" or
					// "vipLevel", and the second its value; any other first part leaves the
					// label's text unchanged.
					string[] str = this.m_mineralData.mineLimit.Split(new char[]
					{
						'_'
					});
					if (this.labelLimit != null)
					{
						this.labelLimit.gameObject.SetActive(true);
					}
					if (str[0] == "level")
					{
						this.labelLimit.text = str[1] + "级开启";
					}
					else if (str[0] == "vipLevel")
					{
						this.labelLimit.text = "VIP" + str[1] + "开启";
					}
				}
				else
				{
					if (this.mineralInfo != null)
					{
						this.mineralInfo.SetActive(false);
					}
					if (this.spriteState != null)
					{
						this.spriteState.gameObject.SetActive(false);
					}
				}
				break;
			}
			case 2:
			{
				this.spriteIcon.spriteName = "m6_kuang_kd1";
				if (this.mineralInfo != null)
				{
					this.mineralInfo.SetActive(false);
				}
				if (this.spriteState != null)
				{
					this.spriteState.gameObject.SetActive(false);
				}
				if (this.labelLeftTime != null)
				{
					// etime is shown as hours here but starts the countdown in status 3.
					this.labelLeftTime.text = this.m_mineralData.etime + "小时";
				}
				break;
			}
			case 3:
			{
				if (this.mineralInfo != null)
				{
					this.mineralInfo.SetActive(true);
				}
				if (this.spriteWorking != null)
				{
					this.spriteWorking.gameObject.SetActive(true);
				}
				if (this.spriteState != null)
				{
					this.spriteState.gameObject.SetActive(false);
				}
				if (this.timeLeft != null)
				{
					this.timeLeft.gameObject.SetActive(true);
					this.timeLeft.startTime(this.m_mineralData.etime);
					// Only own slots refresh the page when the countdown ends; other slots just
					// count down.
					if (this.myMineral)
					{
						this.timeLeft.onClockTimeEnd = new delegate_void(this.onTimerFinish);
					}
				}
				string[] str = this.m_mineralData.mineCode.Split(new char[]
				{
					'_'
				});
				// The second '_' part of mineCode being "silver" picks one icon pair and anything
				// else the other, as in statuses 4 and 5.
				if (str[1] == "silver")
				{
					this.spriteIcon.spriteName = "m6_kuang_yk1";
					this.spritelGetIcon.spriteName = "m0_qianbi";
				}
				else
				{
					this.spriteIcon.spriteName = "m6_kuang_jk1";
					this.spritelGetIcon.spriteName = "m0_yuanbao";
				}
				this.labelGetNum.text = "X" + this.m_mineralData.revenue;
				break;
			}
			case 4:
			{
				if (this.mineralInfo != null)
				{
					this.mineralInfo.SetActive(true);
				}
				string[] str = this.m_mineralData.mineCode.Split(new char[]
				{
					'_'
				});
				if (str[1] == "silver")
				{
					this.spriteIcon.spriteName = "m6_kuang_yk2";
					this.spritelGetIcon.spriteName = "m0_qianbi";
				}
				else
				{
					this.spriteIcon.spriteName = "m6_kuang_jk2";
					this.spritelGetIcon.spriteName = "m0_yuanbao";
				}
				if (this.labelGetNum != null)
				{
					this.labelGetNum.text = "X" + this.m_mineralData.revenue;
				}
				if (this.spriteState != null)
				{
					this.spriteState.gameObject.SetActive(false);
				}
				if (this.spriteWorking != null)
				{
					this.spriteWorking.gameObject.SetActive(false);
				}
				if (this.spriteState != null)
				{
					this.spriteState.gameObject.SetActive(false);
				}
				if (this.timeLeft != null)
				{
					this.timeLeft.gameObject.SetActive(false);
				}
				break;
			}
			// Unlike status 4, this shows spriteState and objectGet.
			case 5:
			{
				string[] str = this.m_mineralData.mineCode.Split(new char[]
				{
					'_'
				});
				if (str[1] == "silver")
				{
					this.spriteIcon.spriteName = "m6_kuang_yk2";
					this.spritelGetIcon.spriteName = "m0_qianbi";
				}
				else
				{
					this.spriteIcon.spriteName = "m6_kuang_jk2";
					this.spritelGetIcon.spriteName = "m0_yuanbao";
				}
				if (this.spriteState != null)
				{
					this.spriteState.gameObject.SetActive(true);
				}
				if (this.spriteWorking != null)
				{
					this.spriteWorking.gameObject.SetActive(false);
				}
				if (this.timeLeft != null)
				{
					this.timeLeft.gameObject.SetActive(false);
				}
				if (this.objectGet != null)
				{
					this.objectGet.gameObject.SetActive(true);
				}
				if (this.labelGetNum != null)
				{
					this.labelGetNum.text = "X" + this.m_mineralData.revenue;
				}
				break;
			}
			// Hides the get icon and shows coolMineLB; clicks on another player's slot in this
			// status do nothing.
			case 6:
			{
				this.spriteIcon.spriteName = "m6_kuang_kd2";
				this.spritelGetIcon.gameObject.SetActive(false);
				this.mineralInfo.SetActive(false);
				if (this.spriteState != null)
				{
					this.spriteState.gameObject.SetActive(false);
				}
				if (this.coolMineLB != null)
				{
					this.coolMineLB.SetActive(true);
				}
				break;
			}
			}
		}
	}

	private void onTimerFinish()
	{
		this.mineralsPage.flush();
	}

	/// <summary>
	/// Another player's slot opens only in status 3 or 4; status 6 is ignored silently and the rest
	/// show a tip. Own slots act only on statuses 2 to 5.
	/// </summary>
	public void onClick_Widget()
	{
		if (!this.myMineral)
		{
			if (this.m_mineralData.status == 6)
			{
				return;
			}
			if (this.m_mineralData.status != 3 && this.m_mineralData.status != 4)
			{
				CommonDialog.showTipDialog("没有矿可抢");
				return;
			}
			OntherMineralInfoWidget.creat(this, this.m_mineralData.mineId + string.Empty, this.type + string.Empty);
		}
		else
		{
			switch (this.m_mineralData.status)
			{
			case 2:
				this.selectMineraTime();
				break;
			case 3:
				this.look();
				break;
			case 4:
			case 5:
				this.getMinera();
				break;
			}
		}
	}

	private void selectMineraTime()
	{
		this.mineralsPage.selectMineralTime(this);
	}

	/// <summary>
	/// Posts closeMine for this mine; the reply updates the player, refreshes the page, and shows
	/// rewards only when the reward list is non-empty.
	/// </summary>
	private void getMinera()
	{
		Dictionary<string, string> postbody = new Dictionary<string, string>();
		postbody.Add("playerId", ManagerFinder.instance.dataManager.player.playerId + string.Empty);
		postbody.Add("mineId", this.m_mineralData.mineId + string.Empty);
		HttpHelper.commonRequest<CommonReturnBaseData>(this, "PlayerMiningController/closeMine", JsonMapper.ToJson(postbody), delegate(CommonReturnBaseData returndata)
		{
			new UpdatePlayer().UpdateData(returndata.data);
			this.mineralsPage.flush();
			if (returndata.data.changeInfo.rewards != null && returndata.data.changeInfo.rewards.Count > 0)
			{
				RewardsShowInBG.ShowAllRewardS(returndata.data.changeInfo, ManagerFinder.instance, null);
			}
		});
	}

	/// <summary>
	/// Fetches the mine's details and binds them to the page's info panel after activating it;
	/// mineId is copied onto the reply first so the panel's change-team action uses this mine's id.
	/// </summary>
	private void look()
	{
		Dictionary<string, string> postbody = new Dictionary<string, string>();
		postbody.Add("mineId", this.m_mineralData.mineId + string.Empty);
		postbody.Add("playerId", ManagerFinder.instance.dataManager.player.playerId + string.Empty);
		HttpHelper.commonRequest<MineralInfoReturnData>(this, "PlayerMiningController/getMineInfo", JsonMapper.ToJson(postbody), delegate(MineralInfoReturnData returndata)
		{
			this.mineralsPage.mineralInfoWidget.gameObject.SetActive(true);
			returndata.data.miningData.mineId = this.m_mineralData.mineId;
			this.mineralsPage.mineralInfoWidget.mineralData = returndata.data.miningData;
		});
	}
}
