/*
 * Sends a mail to the whole guild from a title field and a body field, and the reply closes the
 * page. Title and body are capped at 20 and 200 through CommonMethod.JudgeInputLenght.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using LitJson;
/// <summary>
/// 公会写邮件页面
/// </summary>
public class SendGuildEmailPage : ManagerFinder {

	public UIInput giveNameLB; 
	public UIInput titleLB;
	public UIInput infoLB;
	public void OnClick_send()
	{
		if (string.IsNullOrEmpty(titleLB.value) 
			|| string.IsNullOrEmpty(infoLB.value) 
			|| gameManager.dataManager.player.guildRole < 1 ) 
		{
			return;
		}
		Player player = gameManager.dataManager.player;

		GuildSendEmailPostData myData = new GuildSendEmailPostData ();

		myData.guildId = player.guildId + "";
		myData.playerId = gameManager.dataManager.player.playerId + "";
		myData.title = titleLB.value+"";
		myData.content = infoLB.value+"";

		StartCoroutine (HttpHelper.sendGuildEmail(this,myData,sendGuildEmailFromWWW));
	}
	public void OnClose() {
		gameManager.uiController.closeThirdLayer();
	}
	public void sendGuildEmailFromWWW (GuildAdministrationReturnData returnData)
	{
		OnClose ();
	}


	public void JudgeTitleLenght()
	{
		CommonMethod.JudgeInputLenght (titleLB, 20);
	}

	public void JudgeInfoLenght()
	{
		CommonMethod.JudgeInputLenght (infoLB, 200);
	}
}
