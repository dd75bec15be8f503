/*
 * Drives the buy-vitality panel. OnClickShowAll asks the server for the current purchase state,
 * and BuyVitalityBeforeFromWWW fills the labels and decides whether the buy button can be used.
 * OnClickBuyVitality checks the 500 cap locally before posting a purchase. Its callback refreshes
 * the player and calls OnClickShowAll again, so after each buy the panel redraws from a fresh
 * server reply.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Task;
using Com.Belveza.Sgyy.Init;
public class BuyVitality : PermitBuyFather {
	public UILabel number;
	public UILabel currVitality;
	public UIButton buyVitality;
	public UILabel needGold;
	#region 点击事件
	public GameObject notLeftTimeLB;//购买体力已用完
	public GameObject LbOne;
	public GameObject LbTwo;
	public void OnClose(){
	  gameManager.uiController.closeSecondLayer ();
	}
    #endregion  
	#region 获取购买信息
	public void OnClickShowAll(){	
		BuyVitalityBeforePostData beforePostData = new BuyVitalityBeforePostData ();
		beforePostData.playerId = gameManager.dataManager.player.playerId + string.Empty;	
		StartCoroutine (HttpHelper.buyVitalityBefore (this, beforePostData, BuyVitalityBeforeFromWWW));	
	}
	public void BuyVitalityBeforeFromWWW(BuyVitalityBeforeReturnData returnData){		
		number.text = returnData.data.playerPermit.vitalityBuy.Value + "/" + returnData.data.playerPermit.vitalityBuyMax.Value;
		currVitality.text = gameManager.dataManager.player.vitality + string.Empty;
		needGold.text = returnData.data.gold + string.Empty;
		
		// Reaching the purchase limit is checked before gold. Below VIP level 12, the two normal
		// labels are swapped for the out-of-purchases label before ShowNotLeftTime handles the
		// button.
		if (returnData.data.playerPermit.vitalityBuy.Value >= returnData.data.playerPermit.vitalityBuyMax.Value) {
			if(gameManager.dataManager.player.vipLevel<12){
			notLeftTimeLB.gameObject.SetActive(true);
			LbOne.gameObject.SetActive(false);
			LbTwo.gameObject.SetActive(false);	
			}
			ShowNotLeftTime (buyVitality);
		} else if (gameManager.dataManager.player.gold.Value < returnData.data.gold.Value) {
			ShowNotGold (buyVitality);
		} else {			
			buyVitality.isEnabled = true;
		}
	}
	#endregion
	#region 购买体力
	public void OnClickBuyVitality(){
		int playerVitality = gameManager.dataManager.player.vitality.Value;
		// A purchase is counted as adding 60 here. 440 passes because 440 + 60 = 500, while 450
		// (510) is refused with a prompt and nothing is posted.
		if (playerVitality + 60  <= 500) {
			BuyVitalityPostData postData = new BuyVitalityPostData ();		
			postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
			StartCoroutine (HttpHelper.buyVitality (this, postData, BuyVitalityFromWWW));
		} else {
			CommonMethod.ShowPrompt("购买后将超过体力上限500");
		}
	}
	private void BuyVitalityFromWWW(BuyVitalityReturnData returnData){
		UpdatePlayer updatePlayer = new UpdatePlayer();
		updatePlayer.UpdateData(returnData.data);
		OnClickShowAll();
	}
	#endregion
}
