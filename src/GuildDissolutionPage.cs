/*
 * Dissolves the guild only after the player types its exact name: OnClick_dissolution compares the
 * input with the cached guildName and posts the request, and the reply updates local player data
 * and closes the second UI layer.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using LitJson;
/// <summary>
/// 公会解散页面
/// </summary>
public class GuildDissolutionPage : ManagerFinder {

	public UIInput name;
	public void OnClick_dissolution() {
		Player p = gameManager.dataManager.player;
		// Empty input or an empty cached name sends nothing, and a mismatched name is ignored
		// without a prompt.
		if(!string.IsNullOrEmpty(name.value) && !string.IsNullOrEmpty(p.guildName)) {
			if(p.guildName == name.value) {
				GuildDissolutionPostData gp = new GuildDissolutionPostData();
				gp.playerId = p.playerId + "";
				gp.guildId = p.guildId + "";
				gp.guildName = name.value;

				StartCoroutine (HttpHelper.dissolution(this,gp,guildDissolutionFromWWW));
			}
		}
	}
	public void guildDissolutionFromWWW (GuildAdministrationReturnData returnData)
    {
		UpdatePlayer up = new UpdatePlayer();
    	up.UpdateData(returnData.data);
		gameManager.uiController.closeSecondLayer ();
	}
	public void OnClose() {
		gameManager.uiController.closeThirdLayer();
	}
}
