/*
 * Edits the guild notice: ShowAll pre-fills the input, OnClick_Make posts non-empty text with the
 * player and guild ids, and the reply simply closes the page. Closing redraws MyGuildPage first,
 * whether or not an edit was sent.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using LitJson;
/// <summary>
/// 公会告示编辑
/// </summary>
public class MakeGuildNoticePage : ManagerFinder {

	public UIInput noticeLB;
	/// <summary>
	/// 弹出框显示
	/// </summary>
	public void ShowAll (string notice)
	{
		noticeLB.value = notice;
		// Sets both the input value and its label text so the field shows the notice at once.
		noticeLB.GetComponent<UILabel>().text = notice;
	}
	public void OnClick_Make()
	{
		Player player = gameManager.dataManager.player;
		// An empty notice sends nothing.
		if (!string.IsNullOrEmpty(noticeLB.value) ) {

			GuildEditNoticePostData myData = new GuildEditNoticePostData();
			myData.playerId = player.playerId + "";
			myData.guildId = player.guildId + "";
			myData.notice = noticeLB.value;

			StartCoroutine (HttpHelper.editNotice(this,myData,editNoticeFromWWW));
		}
	}
	public void editNoticeFromWWW (GuildAdministrationReturnData returnData)
	{
		OnClose();
	}
	public void OnClose() {
		gameManager.uiController.secondLayerObject.GetComponent<MyGuildPage>().ShowAll();
		gameManager.uiController.closeThirdLayer();
	}
	/// <summary>
	/// 输入框字符限制;
	/// </summary>
    public void JudgeInputLenght() {
        CommonMethod.JudgeInputLenght(noticeLB, 30);
    }
}
