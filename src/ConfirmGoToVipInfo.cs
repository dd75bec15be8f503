/*
 * Confirm dialog that asks the server for VIP privilege data when confirmed, opens the VIP info
 * page with the reply, and then closes itself.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;


public class ConfirmGoToVipInfo : ConfirmFather {

	public void ShowAll(string str) {
		base.ShowAll(str);
		// NGUI binds the handler by method name, so OnClickConfirm must stay public and keep that
		// exact name.
		EventDelegate OnClickConfirmBtn = new EventDelegate(this, "OnClickConfirm"); 
		Confirm.onClick.Add(OnClickConfirmBtn);
	}

	/// <summary>
	/// 请求VIP权限
	/// </summary>
	public void OnClickConfirm()
	{
		PrivilegePostData privilegePostData = new PrivilegePostData();
		privilegePostData.playerId = gameManager.dataManager.player.playerId + "";
		StartCoroutine(HttpHelper.privilege(this, privilegePostData, getVipPermitsFromWWW));
	}

	private void getVipPermitsFromWWW(VipShopReturnData returnData){
		GameObject vipRewards = gameManager.uiController.showThirdLayerPage ("VIPInfo_5_3_1");
		VipRewards vipRewardsCS = vipRewards.GetComponent<VipRewards>();
		vipRewardsCS.getVipPermitsFromWWW(returnData);
		//第二个使用上一次此时出现的界面的变量，故需要更换显示哪一个界面
		if (returnData.data.vipInfo != null) {
			// A level above zero switches the page to its next-level view; a null vipInfo or level
			// leaves the default view.
			if (returnData.data.vipInfo.level != null && returnData.data.vipInfo.level>0) {
				vipRewardsCS.ShowNextVipInfo ();
			}
		}
		//最后打开的界面是表示从vipshop跳出到vipInfo还是从vipInfo直接跳转,这个参数影响关闭界面。
		vipRewardsCS.SetIsVipShop(false);
		//为了关闭所有界面，最后一个界面做关闭动作
		OnClose ();
	}
}
