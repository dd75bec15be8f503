/*
 * Two VIP shop components. VipConfirmBuy confirms a purchase. For the JIEJING SDK or free mode it
 * buys through the server; otherwise it starts an SDK payment, and either way the VipShop on the
 * second layer is refreshed. VipRewards shows the privileges and gift of one VIP level at a time.
 * The arrows page it between levels 1 and 12 over the server's myPermits list, and the player can
 * claim that level's gift.
 */
using UnityEngine;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using mmvc.manager;
using Nortadex.Monotype.Scripts;

public class VipConfirmBuy : ManagerFinder
{
	public UILabel info;
	public UIButton Confirm;
	public UIButton Cancel;
	private string myVipWareCode;
	
	private Com.Belveza.Sgyy.JsonEntity.VipWare  vipWare;
	public void ShowAll(string str, Com.Belveza.Sgyy.JsonEntity.VipWare vipWare)
	{
		// ShowAll must run before the buttons work. It finds the label and buttons by child path
		// under centerPanel, then appends handlers to their onClick lists.
		info = transform.FindChild ("centerPanel").FindChild ("top").GetChild (0).GetComponent<UILabel> ();
		Confirm = transform.FindChild ("centerPanel").FindChild ("confirm").GetComponent<UIButton> ();
		Cancel = transform.FindChild ("centerPanel").FindChild ("cancel").GetComponent<UIButton> ();
		this.vipWare = vipWare;
		info.text = str;
		myVipWareCode = vipWare.waresCode;
		// The handlers are bound by method name, so renaming OnClickConfirm or OnClose breaks the
		// buttons without any compile error.
		EventDelegate ed = new EventDelegate(this, "OnClickConfirm");
		Confirm.onClick.Add(ed);
		EventDelegate ed1 = new EventDelegate(this, "OnClose");
		Cancel.onClick.Add(ed1);
	}


	private void buyWareFromWWW(VipShopReturnData returnData)
	{
		// Passes the server result to the open VipShop page, then closes this popup.
		gameManager.uiController.secondLayerObject.GetComponent<VipShop>().buyWareFromWWW(returnData);
		OnClose();
	}
	public void OnClickConfirm()
	{
		if (SdkMgr.instance.sdkType == SdkEnum.JIEJING || SystemManagerController.instance.freeMode)
		{
			VipBuyWarePostData vbwPD = new VipBuyWarePostData();
			vbwPD.playerId = gameManager.dataManager.player.playerId + "";
			vbwPD.waresCode = myVipWareCode;
			StartCoroutine(HttpHelper.vipBuyWare(this, vbwPD, buyWareFromWWW));
			// This refresh starts right after the request coroutine begins, not in its callback.
			gameManager.uiController.secondLayerObject.GetComponent<VipShop>().OnClickShowAll();//刷新充值页面
		}
		else
		{
			// money is in hundredths, so 600 is passed to pay as 6. The order string joins the
			// server code, player id and ware code with '|'.
			int money = vipWare.money.Value;
			SdkMgr.instance.sdk.pay(
					Coming,
					vipWare.title,
					money / 100f,
					0,
					gameManager.dataManager.player.playerId.ToString(),
					gameManager.dataManager.player.nickname,
					gameManager.dataManager.player.level + "",
					gameManager.dataManager.player.serCode + "|" + gameManager.dataManager.player.playerId + "|" + vipWare.waresCode,
					string.Empty);

			// The popup closes at once; Coming refreshes the shop when the SDK reports back.
			gameManager.uiController.closePopupObject();
		}

	}
	void Coming(SdkEvent se,object data){
		gameManager.uiController.secondLayerObject.GetComponent<VipShop>().OnClickShowAll();//充值完成刷新充值页面
	}
	public void OnClose()
	{
		gameManager.uiController.closePopupObject();
	}
}

/// <summary>
/// vipLevelNum holds the shown level, and myPermits[vipLevelNum-1] holds that level's data.
/// </summary>
public class VipRewards : ManagerFinder
{
	public UILabel vipLevel;//左上角的vip
	public UILabel nextLevel;//下面的再充值xx元成为VIP2

	//vip特权部分
	public UILabel title;
	public UILabel privilege;//累计充值280元即可享受该级特权
	public UILabel privilegeInfo;//Vip特权介绍

	//vip奖励部分
	public UILabel rewasTitle;
	public UIAtlas zbAtlas;
	public UIAtlas wpAtlas;
	public UILabel currGold;//当前持有元宝
	private List<VipPermit> myPermits = new List<VipPermit>();
	private bool isVipShop = true;
	public UnityEngine.GameObject leftArrow;
	public UnityEngine.GameObject rightArrow;

	/// <summary>
	/// Stays 0 until ShowAll sets it; the arrow handlers keep it between 1 and 12.
	/// </summary>
	private int vipLevelNum=0;

	public UnityEngine.GameObject[] rewards;//奖励框，包括框，图和数字
	public UnityEngine.GameObject[] labels;
	public ItemShowDetails[] isd;
	private string CurrRewardCode;
	public UIButton btnLQ;

	/// <summary>
	/// 流程图VIP特权奖励显示页面(vipInfo_4_23_2)
	/// </summary>
	/// <param name="vipInfo">Vip info.</param>
	public void ShowAll(VipInfo vipInfo)
	{		
		// Level 0 shows VIP1's titles and permit, while the corner label still reads VIP0.
		if(vipInfo.level.Value==0)
		{
			ShowVipLevel(1);
		}
		else
		{
			ShowVipLevel(vipInfo.level.Value);
		}
		vipLevel.text = "VIP" + vipInfo.level.Value;

		// The next-level hint is hidden at level 12 or when pay is 0; otherwise pay is divided by
		// 100 for display.
		if (vipInfo.level == 12 || vipInfo.pay == 0)
		{
			nextLevel.gameObject.SetActive(false);
		}
		else
		{
			nextLevel.gameObject.SetActive(true);
			nextLevel.text = "再充值" + vipInfo.pay / 100 + "元成为VIP" + vipInfo.nextLevel;
		}
		currGold.text = string.Empty +gameManager.dataManager.player.gold;

		if(vipInfo.level.Value==0)
		{
			vipLevelNum=1;
		}
		else
		{
			vipLevelNum=vipInfo.level.Value;
		}

		// Level 1 hides the left arrow, and 12 or above hides the right one; any other level
		// leaves both arrows as they were.
		if(vipLevelNum<=1)
		{
			leftArrow.gameObject.SetActive(false);
		}
		else if(vipLevelNum>=12)
		{
			rightArrow.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// In the VIP shop, which is the default, closing fetches the shop data again, and showVipAll
	/// redraws the shop before closing the third layer. Otherwise the third layer simply closes.
	/// </summary>
	public void OnClose()
	{
		//关闭界面
		if (isVipShop)
		{
			VipShopPostData vsPD = new VipShopPostData();
			vsPD.playerId = gameManager.dataManager.player.playerId + "";
			StartCoroutine(HttpHelper.getVipShop(this, vsPD, showVipAll));
		} else {
			gameManager.uiController.closeThirdLayer();
		}
	}

	public void OnRechargeClick()
	{
		if (isVipShop)
		{
			OnClose();
		} else {
			gameManager.uiController.showVipShop();
		}
	}

	public void showVipAll(VipShopReturnData returnData)
	{
		gameManager.uiController.secondLayerObject.GetComponent<VipShop>().showAll(returnData);
		gameManager.uiController.closeThirdLayer();
	}

	//顶部介绍，底部奖励的标题
	public void ShowVipLevel(int level)
	{

		title.text = "VIP" + level + "特权";
		rewasTitle.text = "VIP" + level + "礼包";
	}

	/// <summary>
	/// ShowAll must run first, because it sets vipLevelNum, which picks the permit. myPermits needs
	/// one entry per level, in order, so that index level-1 matches.
	/// </summary>
	public void getVipPermitsFromWWW(VipShopReturnData returnData)
	{
		if (returnData.data.vipInfo != null) {
			ShowAll(returnData.data.vipInfo);
		}

		myPermits = returnData.data.vipPermits;


		if(vipLevelNum>=1)           
		{
			ChangeVipInfoLB(myPermits[vipLevelNum-1]);	
		}
		else if(vipLevelNum==0)
		{
			// vipLevelNum is still 0 only if no vipInfo has been shown yet; the first permit is
			// used then.
			ChangeVipInfoLB(myPermits[vipLevelNum]);	
		}
	}

	//右下角的VIP文本信息
	public void ChangeVipInfoLB(VipPermit vipPermit)
	{
		string halfSentence = "每日可购买";
		// payTotal is in hundredths and uses integer division, so 28000 reads as 280.
		privilege.text = "累计充值 [ffc560]" + vipPermit.payTotal.Value / 100 + "元[-] 即可享受该级特权";

		//玩法1:VIP特权
		#region VIP特权

		string str1 = "1." + halfSentence + " [ffc000]" + vipPermit.vitalityBuyMax + "[-] 次体力\n";
		string str2 = "2." + halfSentence + " [ffc000]" + vipPermit.silverBuyMax + "[-] 次银币\n";
		string str3 = "3." + halfSentence + " [ffc000]" + vipPermit.pvpBuyMax + "[-] 次竞技次数\n";
		string str4 = "4." + halfSentence + " [ffc000]" + vipPermit.taskPointBuyMax + "[-] 次令牌\n";
		string str5 = string.Empty;
		string str6 = string.Empty;
		string str7 = string.Empty;
		string str8 = string.Empty;
		string str9 = string.Empty;
		string str10 = string.Empty;
		string str11 = string.Empty;//根据Vip不同等级动态生成的特权说明文本
		// Items 5 to 11 appear only when their permit flag is non-zero. Each is tinted [ffc000] at
		// one fixed level: mine at 5, recruiting at 6, expedition and smelting at 7, instance
		// rewards at 8, tower rewards at 9.
		if (vipPermit.instanceQuick == 0)
		{
			str5 = string.Empty;
		} else {
			str5 = "5.每日副本扫荡开启\n";
		}
		if (vipPermit.mine == 0) {
			str6 = string.Empty;
		} else {
			if (vipPermit.level == 5) {
				str6 = "6.[ffc000]VIP专属元宝矿开启[-]\n";
			} else {
				str6 = "6.VIP专属元宝矿开启\n";
			}
		}
		if (vipPermit.recruitSpe == 0) {
			str8 = string.Empty;
		} else {
			if (vipPermit.level == 6) {
				str8 = "7.[ffc000]三星神将招募开启[-]\n";
			} else {
				str8 = "7.三星神将招募开启\n";
			}
		}
		if (vipPermit.passReward == 0) {
			str7 = string.Empty;
		} else {
			if (vipPermit.level == 7) {
				str7 = "8.[ffc000]远征双倍奖励开启[-]\n";
			} else {
				str7 = "8.远征双倍奖励开启\n";
			}
		}
		if (vipPermit.meltImprove == 0) {
			str9 = string.Empty;
		} else {
			if (vipPermit.level == 7) {
				str9 = "9.[ffc000]装备完美熔炼开启[-]\n";
			} else {
				str9 = "9.装备完美熔炼开启\n";
			}
		}
		if (vipPermit.instanceReward == 0) {
			str10 = string.Empty;
		} else {
			if (vipPermit.level == 8) {
				str10 = "10.[ffc000]副本双倍奖励开启[-]\n";
			} else {
				str10 = "10.副本双倍奖励开启\n";
			}
		}
		if (vipPermit.towerReward == 0) {
			str11 = string.Empty;
		} else {
			if (vipPermit.level == 9) {
				str11 = "11.[ffc000]通天塔扫荡双倍奖励开启[-]";
			} else {
				str11 = "11.通天塔扫荡双倍奖励开启";
			}
		}

		// str8 (item 7) comes before str7 (item 8), so the numbering reads in order.
		privilegeInfo.text = str1 + str2 + str3 + str4 + str5 + str6 + str8 + str7 + str9 + str10 + str11;
		#endregion

		//玩法2：礼包展示
		#region VIP礼包
		//每次切换显示界面的时候把以前激活的都不显示
		for (int i = 0; i < rewards.Length; i++)
		{
			rewards[i].transform.GetChild(0).gameObject.SetActive(false);
			labels[i].gameObject.SetActive(false);
		}

		List<Reward> tempRewards = vipPermit.rewards;
		//先隐藏所有的弹出框
		for (int i = 0; i < isd.Length; i++)
		{
			// Null arguments reset every detail popup; the rewards shown below then set theirs
			// again.
			isd[i].ShowAll(null, null);
		}

		for (int i = 0; i < rewards.Length; i++)
		{
			// Heads left by earlier ShowReward calls under heroHead and under the icon are
			// destroyed, so switching levels does not stack them.
			GameObject heroHeads = rewards[i].transform.FindChild("heroHead").gameObject;
			if (heroHeads != null && heroHeads.transform.childCount > 0)
			{
				for (int j = 0; j < heroHeads.transform.childCount; j++)
				{
					DestroyObject(heroHeads.transform.GetChild(j).gameObject);
				}
			}
			GameObject headPic = rewards[i].transform.GetChild(0).gameObject;
			if (headPic.transform.childCount > 0)
			{
				for (int j = 0; j < headPic.transform.childCount; j++)
				{
					DestroyObject(headPic.transform.GetChild(j).gameObject);
				}
			}
		}

		// rewards and labels need a slot for every reward in the permit; isd may be shorter, which
		// the index check allows.
		for (int i = 0; i < tempRewards.Count; i++)
		{
			labels[i].gameObject.SetActive(true);
			rewards[i].transform.GetChild(0).gameObject.SetActive(true);
			UISprite us = rewards[i].transform.GetChild(0).GetComponent<UISprite>();
			us.spriteName = string.Empty;
			UILabel ul1 = labels[i].transform.GetChild(0).GetComponent<UILabel>();
			rewards[i].GetComponent<UISprite>().spriteName = "m0_icokuang";

			RewardsShowInBG.ShowReward(tempRewards[i], us, ul1, gameManager, rewards[i]);
			ul1.text = tempRewards[i].num + string.Empty;
			if (i < isd.Length)
			{
				isd[i].ShowAll(tempRewards[i].code, tempRewards[i].type);
			}
			
		}
		#endregion

		//玩法三：领取vip礼包
		CurrRewardCode = vipPermit.vipGiftCode;
		// pickUp 1 leaves the button greyed and disabled, 2 makes it claimable, and 3 marks it as
		// claimed. No value, or any other number, leaves the button as the previous level left it.
		if (vipPermit.pickUp.HasValue)
		{
			if (vipPermit.pickUp == 1)
			{
				//领取按钮置灰
				btnLQ.GetComponentInChildren<UISprite>().color = btnLQ.disabledColor;
				btnLQ.GetComponentInChildren<UILabel>().text = "领取";
				btnLQ.enabled = false;
			}
			else if (vipPermit.pickUp == 2)
			{
				//领取按钮颜色亮着
				btnLQ.GetComponentInChildren<UISprite>().color = Color.white;
				btnLQ.GetComponentInChildren<UILabel>().text = "领取";
				btnLQ.enabled = true;
			}
			else if (vipPermit.pickUp == 3)
			{
				//领取按钮置灰，字替换
				btnLQ.GetComponentInChildren<UISprite>().color = btnLQ.disabledColor;
				btnLQ.GetComponentInChildren<UILabel>().text = "已领取";
				btnLQ.enabled = false;
			}
		}

	}

	public void ShowNextVipInfo()
	{
		// The level goes up first and is then capped at 12. The left arrow is shown because a
		// lower level now exists.
		vipLevelNum++;
		leftArrow.gameObject.SetActive(true);
		if(vipLevelNum>=12)
		{
			vipLevelNum=12;
			rightArrow.gameObject.SetActive(false);
		}
		ShowVipLevel(vipLevelNum);
		ChangeVipInfoLB(myPermits[vipLevelNum-1]);
	
	}

	public void ShowLastVipInfo()
	{
		// The level goes down first and is then floored at 1. The right arrow is shown because a
		// higher level now exists.
		vipLevelNum--;
		rightArrow.gameObject.SetActive(true);
		if(vipLevelNum<=1)
		{
			vipLevelNum=1;
			leftArrow.gameObject.SetActive(false);
		}
		ShowVipLevel(vipLevelNum);
		ChangeVipInfoLB(myPermits[vipLevelNum -1]);
	}

	public void onclick_LQ()
	{
		// Claims the gift code of the level shown now; the reply goes to pickUpVipReward.
		PickVipRewardPostData pvrPostData = new PickVipRewardPostData();
		pvrPostData.playerId = gameManager.dataManager.player.playerId + "";
		pvrPostData.vipGiftCode = CurrRewardCode;
		StartCoroutine(HttpHelper.pickupVipReward(this, pvrPostData, pickUpVipReward));
	}

	public void pickUpVipReward(VipShopReturnData returnData)
	{
		UpdatePlayer up = new UpdatePlayer();
		up.UpdateData(returnData.data);
		// The reward popup appears only when the change carries rewards.
		if (returnData.data.changeInfo.rewards != null && returnData.data.changeInfo.rewards.Count > 0)
		{
			RewardsShowInBG.ShowAllRewardS(returnData.data.changeInfo, gameManager, null);
		}

		// Updates the cached permit so that paging away and back keeps the button greyed.
		RefreshAll(vipLevelNum);
	}


	/// <summary>
	/// Refreshs all.刷新当前显示的vip礼包的状态，领取以后显示已经领取，按钮置灰
	/// </summary>
	/// <param name="currLevel">Curr level.</param>
	private void RefreshAll(int currLevel)
	{
		// currLevel-1 is the same myPermits index the paging handlers use.
		myPermits[currLevel - 1].pickUp = 3;
		btnLQ.enabled = false;
		btnLQ.GetComponentInChildren<UISprite>().color = btnLQ.disabledColor;
		btnLQ.GetComponentInChildren<UILabel>().text = "已领取";
	}

	/// <summary>
	/// isVipShop decides what OnClose and OnRechargeClick do.
	/// </summary>
	public void SetIsVipShop(bool isVipShop)
	{
		this.isVipShop = isVipShop;
	}
}
