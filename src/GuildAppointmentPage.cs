/*
 * Shows one guild member's details and the appointment actions the viewing player may take on
 * them. ShowAll must run first, because it stores the target and prepares the shared request that
 * every action reuses. Buttons are enabled by comparing the viewer's role with the target's.
 * Appoint and cancel send the request directly, while transfer and removal pass it to a
 * confirmation popup. A successful job change refreshes local player data through UpdatePlayer,
 * redraws MyGuildPage and closes this layer.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using LitJson;
/// <summary>
/// 公会任免页面
/// </summary>
public class GuildAppointmentPage : ManagerFinder {
	public UILabel nameLB;
	public UILabel jobLB;
	public UILabel levelLB;
	public UILabel gameNumLB;
	public UILabel rankLB;
	public UILabel contributionLB;

	public GameObject head;
	public GameObject[] BTS;

	private Player player;
	/// <summary>
	/// 自己的data;
	/// </summary>
	private GuildSetJobPostData p = new GuildSetJobPostData();

	public void ShowAll (Player guildPeople,GuildAdministrationReturnData returnData) {
		player = guildPeople;
		if(player.guildId != 0) {
			p.playerId = gameManager.dataManager.player.playerId + "";
			p.guildId = player.guildId + "";
			p.oopPlayerId = player.playerId + "";
		
			nameLB.text = player.nickname;
			levelLB.text = " LV" + player.level;
			// The portrait is drawn only when head is a known hero key.
			if(gameManager.heroInfoDict.ContainsKey(player.head)) {
				HeroPictrueShow.ShowHeroPictrue(player.head + "_head",head,true);
			}
		}
		switch(player.guildRole) {
		case 0 :
			jobLB.text = "会员";
			break;
		case 1 :
			jobLB.text = "长老";
			break;
		case 2 :
			jobLB.text = "会长";
			break;
		}
		// Elder viewers lose every button but the last, viewers below elder lose all of them, and
		// presidents keep all.
		if(gameManager.dataManager.player.guildRole == 1) {
			for(int i = 0;i < BTS.Length - 1;i++) {
				BTS[i].GetComponent<UIButton>().isEnabled = false;
			}
		} else if(gameManager.dataManager.player.guildRole <= 0) {
			for(int i = 0;i < BTS.Length;i++) {
				BTS[i].GetComponent<UIButton>().isEnabled = false;
			}
		}

		// Needs at least two entries in BTS: a plain member target disables index 1, and any other
		// role, null included, disables index 0. Nothing here re-enables a button.
		if(player.guildRole == 0) {
			BTS[1].GetComponent<UIButton>().isEnabled = false;
		} else {
			BTS[0].GetComponent<UIButton>().isEnabled = false;
		}
		rankLB.text = returnData.data.playerRank;
		contributionLB.text = returnData.data.tributeExp+"";
		gameNumLB.text = "无";
		// taskText replaces the default text only when the reply carries a player with a task
		// text.
		if(returnData.data.player != null && returnData.data.player.taskText != null)
		{
			gameNumLB.text = returnData.data.player.taskText;
		}
	}
	

	/** 从 WWW 转换数据 */
	public void setGuildJobFromWWW (GuildAdministrationReturnData returnData) {
		UpdatePlayer up = new UpdatePlayer();
    	up.UpdateData(returnData.data);

		gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().ShowAll();

		OnClose();
	}
	public void OnClose() {
		gameManager.uiController.closeThirdLayer();
	}
	/// <summary>
	/// 任命长老;
	/// </summary>
	public void OnCick_appointPresident()
	{
		// A null role fails this test and falls to the prompt branch.
		if (player.guildRole.HasValue && player.guildRole == 0) {

			StartCoroutine (HttpHelper.appointPresident(this,p,setGuildJobFromWWW));
		}else {
			CommonMethod.ShowPrompt("该成员已被任命为长老");
		}
	}
	/// <summary>
	/// 取消任命长老
	/// </summary>
	public void OnCick_cancelAppointPresident()
	{
		// Any non-zero role, president included, is sent for cancellation.
		if (player.guildRole.HasValue && player.guildRole != 0) {

			StartCoroutine (HttpHelper.cancelAppointPresident(this,p,setGuildJobFromWWW));
		} else {
			CommonMethod.ShowPrompt("该成员尚无职位");
		}
	}
	/// <summary>
	/// 转让会长;
	/// </summary>
	public void OnCick_transferPresident()
	{
		if (gameManager.dataManager.player.guildRole == 2) {
			GameObject o = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
			string t = "是否确认转让公会会长";
			o.AddComponent<ConfirmTransferPresidentPage> ();
			o.GetComponent<ConfirmTransferPresidentPage>().ShowAll(t,p);
		}
	}
	/// <summary>
	/// 请离公会
	/// </summary>
	public void OnCick_adviseGuild()
	{
		// Removal requires the viewer to outrank the target; if either role is null the comparison
		// is false and nothing happens.
		if (gameManager.dataManager.player.guildRole > player.guildRole) {
			GameObject o = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
			string t = "是否确认劝退该成员";
			o.AddComponent<ConfirmAdviseGuildPage> ();
			o.GetComponent<ConfirmAdviseGuildPage>().ShowAll(t,p);
		}
	}
}
