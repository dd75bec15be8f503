/*
 * Dialog for buying extra PvP challenges. OnClickShowAll requests the purchases used, the cap and
 * the gold price, and BuyPvpNumBeforeFromWWW writes them to the labels and decides whether the buy
 * button is usable. OnClickBuyPvpNum sends the purchase. Its callback passes the reply to
 * UpdatePlayer, pushes the new remaining count into the Arena component on the current
 * second-layer object, and closes this third-layer page. That step needs the Arena page to be the
 * second-layer object when the reply arrives.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Http;

public class BuyPvpNum :PermitBuyFather
{


	public UILabel number;

	public UILabel currNum;

	public UIButton buyPvpNum;

	public UILabel needGold;

	/// <summary>
	/// Shown unchanged in currNum; nothing in this class assigns it, so its value is set from
	/// outside the class.
	/// </summary>
	public int currNumBer;
	public GameObject notLeftTimeLB;
	public GameObject LbOne;
	public GameObject LbTwo;

	/// <summary>
	/// 关闭页面
	/// </summary>
	public void OnClose ()
	{
		gameManager.uiController.closeThirdLayer ();
	}

	/// <summary>
	/// 挑战次数跳转
	/// </summary>
	public void OnClickShowAll ()
	{
		BuyPvpPostData returnData = new BuyPvpPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine (HttpHelper.buyPvpNumberBefore (this, returnData, BuyPvpNumBeforeFromWWW));
	}

	public void BuyPvpNumBeforeFromWWW (BuyPvpReturnData returnData)
	{
		Debug.Log ("BuyPvpNumBeforeFromWWW+++++++++");
		number.text = returnData.data.playerPermit.pvpBuy.Value + "/" + returnData.data.playerPermit.pvpBuyMax.Value;
		currNum.text = currNumBer + "";
		needGold.text = returnData.data.gold + "";

		// When purchases used reach the cap, e.g. 5/5, the button goes to ShowNotLeftTime. Below
		// vip level 12, the no-times label also replaces LbOne and LbTwo.
		if (returnData.data.playerPermit.pvpBuy.Value >= returnData.data.playerPermit.pvpBuyMax.Value) {
            if (gameManager.dataManager.player.vipLevel < 12)
            {
				notLeftTimeLB.gameObject.SetActive (true);
				LbOne.gameObject.SetActive (false);
				LbTwo.gameObject.SetActive (false);
			}
			//没有剩余次数
			ShowNotLeftTime (buyPvpNum);
		} else {
            // Gold is compared only while purchases remain. With 3/5 used and a price of 50, a
            // player holding 40 gold goes to ShowNotGold.
            if (gameManager.dataManager.player.gold < returnData.data.gold.Value)
            {
				//元宝不足
				ShowNotGold (buyPvpNum);
			} else {
				//可以购买
				buyPvpNum.isEnabled = true;
			}
		}
	}

	/// <summary>
	/// 挑战次数
	/// </summary>
	public void OnClickBuyPvpNum ()
	{
		Debug.Log ("On BuyVitality");
		BuyPvpPostData returnData = new BuyPvpPostData ();
		returnData.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine (HttpHelper.buyPvpNumber (this, returnData, BuyPvpNumFromWWW));

	}

	void BuyPvpNumFromWWW (BuyPvpReturnData returnData)
	{
		Debug.Log ("BuyVitalityFromWWW+++++++++");

		UpdatePlayer up = new UpdatePlayer ();
		up.UpdateData (returnData.data);

		// The displayed count and PvP1.leftTimes are both taken from pvpLeft, so the arena label
		// and its stored value match.
		gameManager.uiController.secondLayerObject.GetComponent<Arena> ().SetPvpNum (returnData.data.playerPermit.pvpLeft.Value);
		gameManager.uiController.secondLayerObject.GetComponent<Arena> ().PvP1.leftTimes = returnData.data.playerPermit.pvpLeft;
		OnClose ();
	}
}
