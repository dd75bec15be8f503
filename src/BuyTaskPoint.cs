/*
 * Dialog for buying task points with gold. OnClickShowAll requests the purchases used, the cap and
 * the gold price. showBuyTaskPointFromWWW writes these with the player's current task points and
 * sets the buy button's state. OnClickBuy posts the purchase. BuyTaskPointFromWWW applies the
 * reply to the player and re-runs OnClickShowAll, so the labels show the new count.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

/// <summary>
/// 购买体力页面
/// </summary>

public class BuyTaskPoint : PermitBuyFather
{

	public UILabel currTaskPoint;
	
	public UILabel number;
	
	public UIButton buyTaskPonit;
	
	public UILabel needGold;
	public GameObject notLeftTimeLB;
	public GameObject LbOne;
	public GameObject LbTwo;
	
	public void showBuyTaskPointFromWWW(BuyTaskPointReturnData returnData){
		currTaskPoint.text = gameManager.dataManager.player.taskPoint +"";
		number.text = returnData.data.playerPermit.taskPointBuy.Value +"/"+ returnData.data.playerPermit.taskPointBuyMax.Value;
		
		needGold.text = returnData.data.gold + "";
        // A reached cap, e.g. 3/3, sends the button to ShowNotLeftTime even when gold would be
        // enough. Gold is compared with the price only below the cap.
        if (returnData.data.playerPermit.taskPointBuy.Value >= returnData.data.playerPermit.taskPointBuyMax.Value) {
            if (gameManager.dataManager.player.vipLevel < 12)
            {
				notLeftTimeLB.gameObject.SetActive (true);
				LbOne.gameObject.SetActive (false);
				LbTwo.gameObject.SetActive (false);
			}
			//没有剩余次数
			ShowNotLeftTime (buyTaskPonit);
		} else {
            if (gameManager.dataManager.player.gold < returnData.data.gold.Value)
            {
				//元宝不足
				ShowNotGold (buyTaskPonit);
			} else {
				//可以购买
				buyTaskPonit.isEnabled = true;
			}
		}
	}

	/// <summary>
	/// 体力跳转
	/// </summary>
	public void OnClickShowAll ()
	{
		BuyTaskPointPostData returnData = new BuyTaskPointPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine (HttpHelper.taskPointBuyBefore (this, returnData, showBuyTaskPointFromWWW));
	}
	
	
	/// <summary>
	/// 关闭页面
	/// </summary>
	public void OnClose ()
	{
		gameManager.uiController.closeSecondLayer ();
	}

	public void OnClickBuy ()
	{
		BuyTaskPointPostData returnData = new BuyTaskPointPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		
		StartCoroutine (HttpHelper.taskPointBuy (this, returnData, BuyTaskPointFromWWW));
	}




    /// <summary>
    /// 购买体力返回
    /// </summary>
    /// <param name="returnData"></param>
	public void BuyTaskPointFromWWW(BuyTaskPointReturnData returnData){
		UpdatePlayer up = new UpdatePlayer ();
		up.UpdateData(returnData.data);
		// Re-querying takes the new count and price from the server instead of from local data.
		OnClickShowAll();
	}


}
