/*
 * Drives the guild management panel, gating each action on the current player's guildRole, where 0
 * is member, 1 elder and 2 president. Role 1 or higher opens the editing pages, only role 2 may
 * dissolve, and a role below 1 greys out the button row. Actions that need server data build a
 * GuildAdministrationPostData with player and guild ids, start an HttpHelper coroutine, and hand
 * the reply to a third-layer page opened in the callback. setGuildData must run before the
 * condition and notice pages can be pre-filled.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using LitJson;
/// <summary>
/// 公会管理页面;
/// </summary>
public class GuildAdministrationPage : ManagerFinder {
	/// <summary>
	/// Null until setGuildData is called; the join-condition and notice pages open without
	/// pre-filled values while it is null.
	/// </summary>
	private GuildData myGuild;
	/// <summary>
	/// 公会按钮数组.
	/// </summary>
	public UIButton[] BTNS;
	/// <summary>
	/// 解散公会按钮.
	/// </summary>
	public UIButton dissolutionBTN;
	/// <summary>
	/// Called by UI Close.
	/// </summary>
	public void OnClose()
	{
		gameObject.SetActive(false);
	}
	/// <summary>
	/// 加入公会条件;
	/// </summary>
	public void OnClick_joinCondition()
	{
		
		// guildRole is nullable, so a null role makes this test false and nothing opens.
		if((gameManager.dataManager.player.guildRole) >= 1) {
			GameObject o = gameManager.uiController.showThirdLayerPage("setGuildCondition_2_6_1");
			if(myGuild != null){
				// SetGuildConditionPage treats isLimit 0 as off and any other value as on.
				o.GetComponent<SetGuildConditionPage>().ShowAll((int)myGuild.limitLevel, (int)myGuild.isLimit);
			}
		}
	}
	/// <summary>
	/// 申请入会列表;
	/// </summary>
	public void OnClick_approvalList()
	{ 
		if((gameManager.dataManager.player.guildRole) >= 1) {
			GuildAdministrationPostData p = new GuildAdministrationPostData ();
			p.playerId = gameManager.dataManager.player.playerId + "";
			p.guildId = gameManager.dataManager.player.guildId + "";
			
			// approvalListFromWWW runs when the request returns, and only then is the review page
			// opened.
			StartCoroutine (HttpHelper.approvalList(this,p,approvalListFromWWW));
		}
	}
	public void approvalListFromWWW (GuildAdministrationReturnData returnData)
	{
		GameObject o = gameManager.uiController.showThirdLayerPage("examineMembers_2_6_2");
		o.GetComponent<ExamineMembersPage>().approvalListFromWWW(returnData);
	}
	/// <summary>
	/// 公会告示编辑
	/// </summary>
	public void OnClick_makeNotice()
	{
		if((gameManager.dataManager.player.guildRole) >= 1) {
			GameObject o = gameManager.uiController.showThirdLayerPage("makeGuildNotice_2_6_3");
			if(myGuild != null && !string.IsNullOrEmpty(myGuild.guildNotice)){
				o.GetComponent<MakeGuildNoticePage>().ShowAll(myGuild.guildNotice);
			}
		}
	}
	/// <summary>
	/// 公会头像编辑
	/// </summary>
	public void ShowEditHead()
	{
		if((gameManager.dataManager.player.guildRole) >= 1) {
			gameManager.uiController.showThirdLayerPage("editGuildHead_2_6_4");
			gameManager.uiController.thirdLayerObject.GetComponent<EditGuildHeadPage>().ShowAll();
		}
	}
	/// <summary>
	/// 贡献榜排行;
	/// </summary>
	public void OnClick_contributionRank ()
	{
		GuildAdministrationPostData p = new GuildAdministrationPostData ();
		p.playerId = gameManager.dataManager.player.playerId + "";
		p.guildId = gameManager.dataManager.player.guildId + "";
		
		// Unlike the edit actions, the contribution ranking is fetched for any role.
		StartCoroutine (HttpHelper.playerGuildRanking(this,p,guildRankFromWWW));
	}
	public void guildRankFromWWW (GuildAdministrationReturnData returnData)
	{
		GameObject o = gameManager.uiController.showThirdLayerPage("contributionRank_2_6_5");
		o.GetComponent<ContributionRankPage>().guildRankFromWWW(returnData);
	}
	/// <summary>
	/// 公会管理发送消息功能;
	/// </summary>
	public void OnClick_sendEmail()
	{
		if((gameManager.dataManager.player.guildRole) >= 1) {
			// The email page repeats the role check before it sends.
			GameObject o = gameManager.uiController.showThirdLayerPage("sendGuildEmail_2_6_6");
		}
	}
	public void setGuildData (GuildData guildData){
		myGuild = guildData;
	}
	public void OnClick_dissolution ()
	{
		if (gameManager.dataManager.player.guildRole == 2) {
			GameObject o = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
			string t = "你确定要解散公会吗？\n建议把公会会长转让给其他伙伴。";
			// Attaches the dissolution behaviour to the shared ConfirmRecruit popup before filling
			// in its prompt text.
			o.AddComponent<ConfirmDissolutionGuildPage> ();
			o.GetComponent<ConfirmDissolutionGuildPage>().ShowAll(t);
		}
	}
	public void ShowAll ()
	{
		// Role 1 keeps the buttons but loses dissolution, role 2 keeps everything, and below 1
		// every button in BTNS is tinted and switched off. A null role matches neither branch.
		if (gameManager.dataManager.player.guildRole == 1) {
			dissolutionBTN.isEnabled = false;
		} else if (gameManager.dataManager.player.guildRole < 1) {
			for (int i = 0; i < BTNS.Length; i++) {
				BTNS [i].GetComponent<UISprite> ().color = BTNS [i].disabledColor;
				// Switches the component off instead of using isEnabled, so the disabled colour is
				// applied to the sprite by hand first.
				BTNS [i].enabled = false;
			}
		}
	}
	/// <summary>
	/// 退出公会
	/// </summary>
	public void OnClick_exitGuild()
	{
		if((gameManager.dataManager.player.guildRole) >= 0) {
			// The president cannot leave and is told to transfer the role or dissolve instead.
			if((gameManager.dataManager.player.guildRole) != 2) {
				GameObject o = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
				string t = "你确定要退出公会吗？";
				o.AddComponent<ConfirmQuitGuildPage>();
				o.GetComponent<ConfirmQuitGuildPage>().ShowAll(t);
			} else {
				CommonMethod.ShowPrompt("请先转让会长,或点击解散公会");
			}
		}
	}
}
