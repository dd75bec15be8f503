/*
 * Request and response shapes for buying an item. Player id, equipment or prop code, quantity and
 * shop type are all sent as strings, and the reply carries player data.
 */
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class BuyItemPostData : PostBaseData
    {
        public string playerId { get; set; }
        public string equipCode { get; set; }
        public string propCode { get; set; }
        public string num { get; set; }
        public string shopType { get; set; }
    }

    public class BuyItemReturnData : ReturnBaseData
    {
        public BaseData data { get; set; }
    }
}
