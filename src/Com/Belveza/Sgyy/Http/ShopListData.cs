/*
 * Defines the two shop routes and the request and reply types used both to fetch a shop listing
 * and to force a refresh. One post type serves both cases: ShopFather leaves isRefresh at its
 * default "0" to get the listing, while ConfirmRefurbishPage sets it to "1".
 */
using UnityEngine;
using System;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;


namespace Com.Belveza.Sgyy.Http
{
    /// <summary>
    /// 商店列表的常量
    /// </summary>
    public class ShopListConstant
    {
        public static readonly String refreshShop = "ShopController/refreshShop";
        public static readonly String shopList = "ShopController/shopList";
    }

    /// <summary>
    /// 商店列表的请求参数
    /// </summary>
    public class ShopListPostData : PostBaseData
    {
        /// <summary>
        /// Sent as a string flag, not a bool; it defaults to "0".
        /// </summary>
        public String isRefresh = "0";

        public String playerId { get; set; }
        public String shopType { get; set; }
    }

    /// <summary>
    /// 商店列表的返回参数
    /// </summary>
    public class ShopListReturnData : ReturnBaseData
    {
        public ShopRData data { get; set; }
    }

    /// <summary>
    /// 商店列表的返回数据
    /// </summary>
    public class ShopRData : BaseData
    {
        /// <summary>
        /// The reply carries the shop type as a number, while the request sends it as a string.
        /// </summary>
        public int shopType { get; set; }
    }

}
