/*
 * Request and response shapes for buying a prop. Player id, prop code and quantity are sent as
 * strings, and the reply wraps player data.
 */
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class BuyPropPostData : PostBaseData
    {
        public string playerId { get; set; }
        public string propCode { get; set; }
        public string num { get; set; }

    }

    public class BuyPropReturnData : ReturnBaseData
    {
        public BaseData data { get; set; }
    }

}
