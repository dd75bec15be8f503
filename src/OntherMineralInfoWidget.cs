/*
 * Shows another player's mine before a rob and launches the rob fight. creat asks prepareRob for
 * the mine, opens the page, sets type and then assigns mineralData, whose setter fills the labels
 * and icons. onClick_Fight checks free robs and task points. bz then lets the player pick a team
 * against the defenders, and the team page's close handler posts robMineFight and starts fight
 * playback. The chosen team is saved per player in PlayerPrefs and reloaded as the starting
 * formation next time.
 */
using UnityEngine;
using Nortadex.Www.System;
using LitJson;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Fight;

public class OntherMineralInfoWidget : MineralInfoWidget {

	public int type;
	public UISprite spriteIcon;
	public UILabel playerName;
	public UILabel playerLevel;
	public UILabel label_ch;
	public UILabel label_gh;
	public UILabel labelCostNum;
	public UILabel labelRobCount;//抢矿次数
	public UILabel labelNowNum;
	public UISprite spriteNowIcon;

	public GameObject needTaskPoint;//是否需要消耗任务令

	private PlayerFormation playerFormation = new PlayerFormation();

	/// <summary>
	/// mineCode is split on '_' and its second part picks the icons: 'mine_silver_8' shows the
	/// silver mine and coin icons, and any other value shows the gold ones. The code needs at least
	/// two parts.
	/// </summary>
	public override MineralData mineralData
	{
		set{
			base.mineralData = value;
			playerName.text = value.nickName;
			playerLevel.text = value.level + "级";
			label_ch.text = value.hatred + "";
			label_gh.text = value.guildName;
			labelCostNum.text = value.taskPoint +"";
			string[] s = value.mineCode.Split('_');
			if(s[1] == "silver")
			{
				spriteIcon.spriteName ="m6_kuang_yk";
			}else{
				spriteIcon.spriteName ="m6_kuang_jk";
			}

			labelRobCount.text = value.robMineLeft + "";
			labelNowNum.text = value.revenue + "";
			spriteNowIcon.spriteName = s[1] == "silver"?"m0_qianbi":"m0_yuanbao";
			if(type==2){
				labelRobCount.gameObject.SetActive(false);
			}

			// With no free robs left, the task point cost is shown in place of the remaining
			// count.
			if(value.robMineLeft <= 0){
				needTaskPoint.SetActive(true);
				labelRobCount.gameObject.SetActive(false);
			}else{
				needTaskPoint.SetActive(false);
				labelRobCount.gameObject.SetActive(true);
			}
		}
	}

	public override void onClick_Close(){
		ManagerFinder.instance.gameManager.uiController.closeForthLayer ();
	}


	/// <summary>
	/// One task point is needed only after the free robs are used up; a player short of it is
	/// offered a purchase instead of a fight.
	/// </summary>
	public void onClick_Fight(){
		int taskpoint = ManagerFinder.instance.dataManager.player.taskPoint.Value;
		int useTaskpoint = 1;
		if(mineralData.robMineLeft <= 0 && taskpoint < useTaskpoint) {
			
			CommonDialog.Button YesButton = new CommonDialog.Button ("确定", delegate(object data) {
				ManagerFinder.instance.uiController.ShowBuyTaskPoint();
				
			});
			
			CommonDialog.showDialog ("令牌不足,是否购买?", new CommonDialog.Button[] { YesButton, new CommonDialog.Button ("取消",null) });
			return;
		}

		bz();
	}


	private void bz(){
		
		Player player = ManagerFinder.instance.dataManager.player;
		string herocodes = PlayerPrefs.GetString ("Mineral_Team_" + player.playerId);
		playerFormation.playerHeroCodes = herocodes;
		GameObject teamWidget = ManagerFinder.instance.uiController.showThirdLayerPage ("heroPvpTeamChange_4_3_2");
		HeroTeamInfo heroTeamInfo = teamWidget.GetComponent<HeroTeamInfo> ();
		heroTeamInfo.ShowAll (playerFormation,null);
		// Defender power is the sum of the pipe-separated values with empty parts skipped, e.g.
		// '1200|800|' gives 2000.
		string[] powers = mineralData.powerValue.Split('|');
		int powerValue = 0;
		foreach(string p in powers){
			if(!string.IsNullOrEmpty(p)){
				powerValue += int.Parse(p);
			}
		}
		heroTeamInfo.ShowFightHeros (mineralData.heroCodes, powerValue+"");

		// Rebuilds the saved team string with a '|' after each hero and maps each hero key to its
		// playerHeroId; nothing is sent when no hero is chosen.
		heroTeamInfo.onPageCloseEvent = delegate(object obj) {
			if (obj != null) {
				string[] sts = (string[])obj;
				if(sts.Length == 0){return;}
				
				herocodes = string.Empty;
				List<string> realIds = new List<string>();
				foreach(string st in sts){
					if(!string.IsNullOrEmpty(st)){
						herocodes += st + "|";
						realIds.Add(ManagerFinder.instance.dataManager.playerHeros[st].playerHeroId+"");
					}
				}
				if(realIds.Count == 0){return;}
				
				RobMineralData robMineralData = new RobMineralData ();
				player = ManagerFinder.instance.dataManager.player;
				PlayerPrefs.SetString("Mineral_Team_" + player.playerId, herocodes);
				robMineralData.playerId = player.playerId + "";
				robMineralData.mineId = mineralData.mineId + "";
				robMineralData.playerHeroIds = realIds.ToArray();
				robMineralData.type = type+"";

				
				HttpHelper.commonRequest <MineralFightReturnData> (ManagerFinder.instance.uiController, "PlayerMiningController/robMineFight", 
				                                                   robMineralData, delegate(MineralFightReturnData returndata) {

					new UpdatePlayer().UpdateData(returndata.data);

					// After playback starts, the fight end result, prize data and record id are
					// copied into FightLogic's return data.
					FightLogic.instance.startWatchFight (ManagerFinder.instance, returndata.data.fightRecords, FightEnterType.Mineral);
					FightLogic.instance.fightReturnData.data.fightEnd.result = (int)returndata.data.fightEnd.result;
					FightLogic.instance.fightReturnData.data.fightEnd.prizeData = returndata.data;
					FightLogic.instance.fightReturnData.data.fightEnd.recordId = returndata.data.fightEnd.recordId;
				});
			}
		};
	}



	/// <summary>
	/// The body is a dictionary serialized with LitJson. type is set before mineralData because the
	/// setter reads it, and the mine id from the argument replaces the one in the reply.
	/// </summary>
	public static void creat(MonoBehaviour mono, string mineid, string type){

		Dictionary<string, string> data = new Dictionary<string, string> ();
		data.Add ("playerId", ManagerFinder.instance.dataManager.player.playerId + "");
		data.Add ("mineId", mineid);
		data.Add ("type", type);

		HttpHelper.commonRequest <MineralReturnData> (mono, "PlayerMiningController/prepareRob", JsonMapper.ToJson(data), delegate(MineralReturnData returndata) {

			GameObject playerHeroInfo = ManagerFinder.instance.uiController.showForthLayerPage ("minerals/mineInfo_2_3_1");
			returndata.data.mineId = int.Parse(mineid);
			playerHeroInfo.GetComponent<OntherMineralInfoWidget>().type=int.Parse(type);
			playerHeroInfo.GetComponent<MineralInfoWidget>().mineralData = returndata.data;
		});
	}

}
