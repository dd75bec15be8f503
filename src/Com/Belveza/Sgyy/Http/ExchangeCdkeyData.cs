/*
 * Holds the route plus the request and reply shapes for redeeming a code. The post carries the
 * player id and the code text, and the reply carries a BaseData payload that SetMenu passes to
 * UpdatePlayer.
 */
using UnityEngine;
using System;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;


namespace Com.Belveza.Sgyy.Http
{
    /// <summary>
    /// 兑换CDKEY的常量
    /// </summary>
    public class ExchangeCdkeyConstant
    {
        public static readonly String exchangeCdkey = "CdkeyRedeemController/exchangeCdkey";


    }

    /// <summary>
    /// 兑换CDKEY的请求参数
    /// </summary>
    public class ExchangeCdkeyPostData : PostBaseData
    {

        public String playerId { get; set; }
        /// <summary>
        /// SetMenu copies this straight from the input label, without trimming.
        /// </summary>
        public String cdkeynum { get; set; }
    }

    /// <summary>
    /// 兑换CDKEY的返回参数
    /// </summary>
    public class ExchangeCdkeyReturnData : ReturnBaseData
    {

        public BaseData data { get; set; }



    }

}
