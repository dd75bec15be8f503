/*
 * VIP shop page. OnClickShowAll requests the ware list, and showAll runs UpdateData, shows gold
 * and VIP level, and rebuilds a grid of ware entries. Clicking an entry goes through OnClickBuy to
 * BuyBefore, which stores the ware in currVipWare and calls preparePay. The reply either opens a
 * confirmation popup for that ware or shows the server's message, then clears currVipWare.
 * buyWareFromWWW runs UpdateData and reloads the list, and ShowVipInfo opens the permits page with
 * the vpInfo saved by the last showAll.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;

public class VipShop:ManagerFinder
{
	public GameObject scrollView;
	GameObject vipShopGrid;
	public UILabel vipLevel;
	public UILabel nextLevel;
	public UILabel currGold;
    public VipInfo vpInfo;
	VipWare currVipWare;
	List<VipWare> myListWare = new List<VipWare>();

	public void showAll(VipShopReturnData returnData)
	{
        UpdatePlayer up = new UpdatePlayer();
        up.UpdateData(returnData.data);
        currGold.text = gameManager.dataManager.player.gold + string.Empty;
		VipInfo vipInfo = returnData.data.vipInfo;
        // Stored so ShowVipInfo can pass it to the permits page later.
        vpInfo = returnData.data.vipInfo;
		vipLevel.text = "VIP" + vipInfo.level;
		//更新充值VIP信息
		gameManager.dataManager.player.vipLevel = vipInfo.level;
        //设置提示，距离下一级VIP还有多少
        if(vipInfo.level == 12 || vipInfo.pay == 0)
        {
            this.nextLevel.gameObject.SetActive(false);
        }
        else{
            this.nextLevel.gameObject.SetActive(true);
            this.nextLevel.text = "再充值" + (vipInfo.pay / 100) + "元成为VIP" + vipInfo.nextLevel;
        }

        deleteAllVipIte();
		vipShopGrid = Instantiate(Resources.Load("Prefabs/page/vip/gridVipShop")) as GameObject;
		MyUtil.initOneObject(vipShopGrid,scrollView);
		myListWare = returnData.data.waresList;
		for(int i = 0;i < myListWare.Count;i ++)
		{
			GameObject vipObj = Instantiate(Resources.Load("Prefabs/page/vip/vipGameObject")) as GameObject;
			MyUtil.initOneObject(vipObj,vipShopGrid);
			vipObj.GetComponent<VipShopGameObject>().vipWare = myListWare[i];
			vipObj.GetComponent<VipShopGameObject>().inListNum = i;
			// Dividing by 100f keeps fractions, so money 650 shows as 6.5.
			vipObj.transform.FindChild("money").GetComponent<UILabel>().text = myListWare[i].money.Value / 100f + "元";
            // Ware types 1, 2 and 3 each pick a background sprite; other types keep the prefab's
            // sprite.
            if (myListWare[i].type == 1)
            {
                vipObj.transform.FindChild("picture").GetChild(0).GetComponent<UISprite>().spriteName = "xt_lb1";
            }
            else if (myListWare[i].type == 2)
            {
                vipObj.transform.FindChild("picture").GetChild(0).GetComponent<UISprite>().spriteName = "xt_lb3";
            }
            else if (myListWare[i].type == 3)
            {
                vipObj.transform.FindChild("picture").GetChild(0).GetComponent<UISprite>().spriteName = "xt_lb2";
            }

            if (myListWare[i].type.Value == 2)
            {
                // Type 2 titles get the limited-purchase suffix.
                vipObj.transform.FindChild("name").GetComponent<UILabel>().text = myListWare[i].title + "(限购一次)";
            }
            else
            {
                vipObj.transform.FindChild("name").GetComponent<UILabel>().text = myListWare[i].title + string.Empty;
            }

            vipObj.transform.FindChild("getGold").FindChild("Label").GetComponent<UILabel>().text = "额外赠送";

            // The bonus block is hidden only when giftGold is present and zero or less. A missing
            // giftGold keeps the block showing with an empty count.
            if (myListWare[i].giftGold.HasValue && myListWare[i].giftGold.Value <= 0)
            {
                vipObj.transform.FindChild("getGold").gameObject.SetActive(false);
            }
            else
            {
                vipObj.transform.FindChild("getGold").FindChild("Sprite").GetChild(0).GetComponent<UILabel>().text = myListWare[i].giftGold + string.Empty;
            }

            //月卡的红包提示
            if (myListWare[i].type == 1)
            {
                vipObj.GetComponent<VipShopGameObject>().SerCardRewadShow();
            }
		}

		// With more than four entries the grid's UIAnchor is turned off; four or fewer keep it on.
		if(vipShopGrid.transform.childCount > 4)
		{
			vipShopGrid.GetComponent<UIAnchor>().enabled = false;
		}
		else
		{
			vipShopGrid.GetComponent<UIAnchor>().enabled = true;
		}
	}

    #region VIP网络请求交互
    public void OnClickShowAll()
	{
		VipShopPostData vspd = new VipShopPostData();
		vspd.playerId = gameManager.dataManager.player.playerId + string.Empty;
		StartCoroutine(HttpHelper.getVipShop(this,vspd,showAll));
	}

    public void deleteAllVipIte()
    {
        if (vipShopGrid != null)
        {
            Destroy(vipShopGrid);
        }
    }

	public void OnClose()
	{
        gameManager.uiController.closeSecondLayer();
        gameManager.uiController.excuteUIEventHint();
	}

    public void OnClickBuy(VipWare vipWare, int num)
    {
        BuyBefore(vipWare);
    }

    public void buyWareFromWWW(VipShopReturnData returnData)
    {
        UpdatePlayer up = new UpdatePlayer();
        up.UpdateData(returnData.data);
        // After a purchase reply the whole page is requested again, which rebuilds the grid.
        OnClickShowAll();
    }

    #region VIP权限页
    public void ShowVipInfo()
    {
        PrivilegePostData data = new PrivilegePostData();
        data.playerId = gameManager.dataManager.player.playerId + string.Empty;
        StartCoroutine(HttpHelper.privilege(this, data, getVipPermitsFromWWW));
    }

    void getVipPermitsFromWWW(VipShopReturnData returnData)
    {
        GameObject permitInfo = gameManager.uiController.showThirdLayerPage("VIPInfo_5_3_1");
        //如果想显示玩家的特权
        permitInfo.GetComponent<VipRewards>().ShowAll(vpInfo);
        permitInfo.GetComponent<VipRewards>().getVipPermitsFromWWW(returnData);
    }
    #endregion
    #endregion

    #region 购买Vip项目
    void BuyBefore(VipWare vipWare)
    {
        // currVipWare holds the ware across the asynchronous pre-pay call; buyBeforeFromWWW
        // ignores a reply when it is null.
        currVipWare = vipWare;
        VipBuyWarePostData postData = new VipBuyWarePostData();
        postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
        postData.waresCode = vipWare.waresCode;
        StartCoroutine(HttpHelper.preparePay(this, postData, buyBeforeFromWWW));
    }

    void buyBeforeFromWWW(VipShopReturnData returnData)
    {
        if (currVipWare != null)
        {
            string msg;
            if (string.IsNullOrEmpty(returnData.data.msg))
            {
                // The message carries the ware's price and title. VipConfirmBuy is added to the
                // generic confirm prefab at runtime and given the message and the ware.
                msg = "是否花费 [fff954]" + currVipWare.money / 100 + "元[-] 购买 [fff954]" + currVipWare.title + "[-] ?";
                GameObject confirmWin = gameManager.uiController.showPopup("Prefabs/page/ConfirmRecruit");
                confirmWin.AddComponent("VipConfirmBuy");
                confirmWin.GetComponent<VipConfirmBuy>().ShowAll(msg, currVipWare);
            }
            else
            {
                CommonMethod.ShowPrompt(returnData.data.msg);
            }
            // Cleared after either branch, so a repeated reply can't reopen the confirmation for
            // the same ware.
            currVipWare = null;
        }
    }
    #endregion
}
