/*
 * Dialog for trading gold for silver. Start shows an amount derived from the player level.
 * OnClickShowAll asks for the purchases used, the cap and the gold price, and the reply enables or
 * blocks the buy button. OnClickBuySilver sends the purchase. Its reply is applied to the player,
 * and then OnClickShowAll runs again, so the counts and price refresh while the dialog stays open.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class BuySilver : PermitBuyFather
{

	public UILabel currSilver;
	
	public UILabel number;
	
	public UIButton buySilver;
	
	public UILabel needGold;

	public UILabel pickSliver;
	public GameObject notLeftTimeLB;
	public GameObject LbOne;
	public GameObject LbTwo;

	void Start ()
	{
        // The shown amount is (level + 50) * 40, so a level 10 player sees 2400.
        pickSliver.text = ((gameManager.dataManager.player.level.Value+50)*40) + "";
	}
	/// <summary>
	/// 关闭页面
	/// </summary>
	public void OnClose ()
	{
		gameManager.uiController.closeSecondLayer ();
	}
	
	/// <summary>
	/// 购买银币页面
	/// </summary>
	public void OnClickShowAll ()
	{
		BuySilverBeforePostData returnData = new BuySilverBeforePostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine (HttpHelper.buySilverBefore (this, returnData, BuySilverBeforeFromWWW));
	}

	public void BuySilverBeforeFromWWW(BuySilverBeforeReturnData returnData){
		
		currSilver.text = gameManager.dataManager.player.silver +"";
		number.text = returnData.data.playerPermit.silverBuy.Value +"/"+ returnData.data.playerPermit.silverBuyMax.Value;
		needGold.text = returnData.data.gold + "";

		// The cap is checked before gold. A full count goes to ShowNotLeftTime, and below vip
		// level 12 the no-times label is swapped in. Otherwise too little gold goes to
		// ShowNotGold; if neither applies, the button is enabled.
		if(returnData.data.playerPermit.silverBuy.Value >= returnData.data.playerPermit.silverBuyMax.Value){
            if (gameManager.dataManager.player.vipLevel < 12)
            {
				notLeftTimeLB.gameObject.SetActive (true);
				LbOne.gameObject.SetActive (false);
				LbTwo.gameObject.SetActive (false);
			}
			//没有剩余次数
			ShowNotLeftTime (buySilver);
		}else{
            if (gameManager.dataManager.player.gold < returnData.data.gold.Value)
            {
				//元宝不足
				ShowNotGold (buySilver);
			} else {
				//可以购买
				buySilver.isEnabled = true;
			}
		}


	}
	
	/// <summary>
	/// 购买银币
	/// </summary>
	public void OnClickBuySilver ()
	{
		BuySilverPostData returnData = new BuySilverPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine (HttpHelper.buySilver (this, returnData, buySilverFromWWW));
	}
	
	void buySilverFromWWW (BuySilverReturnData returnData)
	{
		UpdatePlayer up = new UpdatePlayer ();
		up.UpdateData (returnData.data);
		OnClickShowAll ();
	}
}
