/*
 * Rewires the buttons of privilege widgets when the player lacks a privilege. A VIP-level
 * shortfall turns the button into an upgrade link that fetches privilege data and opens the VIP
 * page. A gold shortfall turns it into a link to the VIP shop.
 */
using Com.Belveza.Sgyy;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Nortadex.Page;

/// <summary>
/// 挂载了特权窗口的物件没有特权时调用的方法都放在这个脚本里面
/// </summary>
public class PermitBuyFather : ManagerFinder
{
    /// <summary>
    /// unlimitedTreat 提升VIP时调用
    /// </summary>
    public void ShowNotLeftTime(UIButton btn)
    {
        var vipLevel = gameManager.dataManager.player.vipLevel;
        // At VIP level 12 or above, the button is disabled and its sprite takes the disabled
        // colour. A missing level counts as below 12.
        if (vipLevel.HasValue && !(vipLevel.Value < 12))
        {
            btn.enabled = false;
            var sprite = btn.GetComponentInChildren<UISprite>();
            sprite.color = btn.disabledColor;
        }
        else
        {
            btn.onClick.Clear();
            var label = btn.GetComponentInChildren<UILabel>();
            label.text = "提升VIP";
            // Handlers are attached by method name, so renaming GoToVipReward or GoToVipShop
            // breaks the link.
            btn.onClick.Add(new EventDelegate(this, "GoToVipReward"));
        }
    }

    public void GoToVipReward()
    {
        var postData = new PrivilegePostData();
        postData.playerId = gameManager.dataManager.player.playerId + string.Empty;
        StartCoroutine(HttpHelper.privilege(this, postData, getVipPermitsFromWWW));
    }

    //从http获取会员购买信息
    private void getVipPermitsFromWWW(VipShopReturnData returnData)
    {
        var vipInfo =
            gameManager.uiController.showThirdLayerPage("VIPInfo_5_3_1");
        var vipRewards = vipInfo.GetComponent<VipRewards>();
        vipRewards.getVipPermitsFromWWW(returnData);
        if (returnData.data.vipInfo != null)
        {
            var level = returnData.data.vipInfo.level;
            // The next level's info is shown only for a known level above zero.
            // SetIsVipShop(false) is applied last either way.
            if (level != null && level > 0) vipRewards.ShowNextVipInfo();
        }

        vipRewards.SetIsVipShop(false);
    }

    /// <summary>
    /// unlimitedTreat 金币不足时调用
    /// </summary>
    public void ShowNotGold(UIButton btn)
    {
        btn.onClick.Clear();
        btn.onClick.Add(new EventDelegate(this, "GoToVipShop"));
    }

    private void GoToVipShop()
    {
        CommonMethod.GoToVipShop();
    }
}
