/*
 * Shop entry for one VIP ware. VipShop fills vipWare and inListNum, a click sends both to the
 * VipShop on the UI controller's second layer, and SerCardRewadShow reveals the card reward
 * marker.
 */
using UnityEngine;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class VipShopGameObject:ManagerFinder
{
	public VipWare vipWare;
	public GameObject cardReward;
	public UILabel leftLB;
	public int inListNum = -1;
	// Use this for initialization
    void Start()
    {
    }
	
	// Update is called once per frame
    void Update()
    {
	
    }
	public void OnVipObjClick()
	{
		gameManager.uiController.secondLayerObject.GetComponent<VipShop>().OnClickBuy(vipWare,inListNum);
	}

    //提示月红包
    public void ShowRedInfo()
    {
        CommonMethod.ShowPrompt("充值成功后，系统将会发送随机数量红包");
    }

    //设置红包提示信息
    public void SerCardRewadShow()
    {
        if (cardReward != null)
        {
            cardReward.gameObject.SetActive(true);
        }
    }
}
