/*
 * Request and reply shapes and path constants for the VIP shop: listing wares, paying, VIP
 * permits, preparing a payment and picking up VIP rewards.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
    public class VipShopConstant
    {
        public static readonly string getVipShop = "PlayerPayController/waresList";
        public static readonly string onBuyClick = "PlayerPayController/pay";
        public static readonly string privilege = "PlayerPayController/getVipPermits";
        public static readonly string preparePay = "PlayerPayController/preparePay";
        public static readonly string pickupVipReward = "PlayerActiveController/pickupVipReward";
    }

    #region Vip商城请求参数
    public class VipShopPostData : PostBaseData
    {
        public string playerId { get; set; }
    }

    public class PrivilegePostData : PostBaseData
    {
        public string playerId { get; set; }
    }

    public class PickVipRewardPostData : VipShopPostData
    {
        public string vipGiftCode { get; set; }
    }

    /// <summary>
    /// Sent to preparePay with the chosen ware's code before the buy confirmation is shown.
    /// </summary>
    public class VipBuyWarePostData : PostBaseData
    {
        public string playerId { get; set; }

        public string waresCode { get; set; }
    }
    #endregion

    #region Vip商城返回数据
    public class VipShopReturnData : ReturnBaseData
    {
        public VipShopRData data { get; set; }
    }

    public class VipShopRData : BaseData
    {
        /// <summary>
        /// A non-empty msg from the pre-pay check is shown as a prompt instead of the confirmation
        /// window.
        /// </summary>
        public string msg { get; set; }
    }
    #endregion
}
