/*
 * Defines the server route for spending an experience item on a hero, the request body it takes
 * (player, hero, item id and count, all as strings) and the reply holding a generic data payload.
 */
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class HeroUpgradeLevelConstant
    {
        public static readonly string addHeroExp = "UsePropController/addHeroExp";
    }

    //请求的参数构造
    public class HeroUpgradeLevelPostData : PostBaseData
    {
        public string playerId { get; set; }

        public string playerHeroId { get; set; }

        public string playerPropId { get; set; }

        public string num { get; set; }
    }

    //请求返回的结果构造
    public class HeroUpgradeLevelReturnData : ReturnBaseData
    {
        public BaseData data { get; set; }
    }
}
