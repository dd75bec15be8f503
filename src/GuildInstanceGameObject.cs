/*
 * Renders one guild instance entry and lets the player open its detail page. ShowAll caches the
 * data and sets up the button from isOpen: 0 greys out and disables it, 2 relabels it, and other
 * values leave it as it is. OnClick_Dekaron requests the instance info only when isOpen is above 0
 * and an instance id exists. The callback then opens the info page with the reply.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Http;
using UnityEngine;
using LitJson;
/// <summary>
/// 副本组件
/// </summary>
public class GuildInstanceGameObject : ManagerFinder {
    public UILabel nameLB;
	public UILabel gameNumLB;
	public GameObject head;
	public UIButton dekaronBTN;

	/// <summary>
	/// Set only when ShowAll receives data, so OnClick_Dekaron depends on ShowAll having run with a
	/// non-null entry.
	/// </summary>
	private GuildInstanceData my_guildInstanceData;
    public void ShowAll(GuildInstanceData guildInstanceData){
		if(guildInstanceData != null) {
			my_guildInstanceData = guildInstanceData;
			nameLB.text = my_guildInstanceData.name;
			gameNumLB.text = "攻打条件："+ my_guildInstanceData.limitDesc;
			if(!string.IsNullOrEmpty(my_guildInstanceData.pic) && gameManager.heroInfoDict.ContainsKey(my_guildInstanceData.pic)){
				HeroPictrueShow.ShowHeroPictrue(my_guildInstanceData.pic+"_head", head,false);
			}
			if(my_guildInstanceData.isOpen == 0) {
				dekaronBTN.GetComponentInChildren<UISprite>().color = dekaronBTN.disabledColor;
				dekaronBTN.enabled = false;
				dekaronBTN.GetComponentInChildren<UILabel>().text = "开启";
			} else if(my_guildInstanceData.isOpen == 2) {
				dekaronBTN.GetComponentInChildren<UILabel>().text = "开启";
			}
		}
	}
	
	public void OnClick_Dekaron() {
		if(my_guildInstanceData.isOpen > 0 && my_guildInstanceData.instanceId != null) {
			GuildInstanceInfoPostData p = new GuildInstanceInfoPostData();
			p.playerId = gameManager.dataManager.player.playerId + "";
			p.guildId = gameManager.dataManager.player.guildId + "";
			p.instanceId = my_guildInstanceData.instanceId + "";
			StartCoroutine (HttpHelper.getGuildInstanceInfo(this,p,getGuildInstanceInfoFromWWW));
			
		}
	}
	private void getGuildInstanceInfoFromWWW(GuildInstanceReturnData returnData) {
		GameObject guildInstanceInfo = gameManager.uiController.showThirdLayerPage("guildInstanceInfo_2_1_1");
		guildInstanceInfo.GetComponent<GuildInstanceInfoPage>().getGuildInstanceInfoFromWWW(returnData);
	}
}
