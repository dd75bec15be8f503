/*
 * Holds the server routes for raising a hero's star level and for decomposing a hero, plus the
 * request body naming player and hero and the reply carrying a generic data payload.
 */
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;


namespace Com.Belveza.Sgyy.Http
{
    public class HeroUpgradeStarConstant
    {
        public static readonly string upgradeStar = "PlayerHeroController/upgradeStar";
        public static readonly string decompose = "PlayerHeroController/decompose";
    }

    //请求的参数构造
    public class HeroUpgradeStarPostData : PostBaseData
    {
        public string playerId { get; set; }

        public string playerHeroId { get; set; }
    }

    //请求返回的结果构造
    public class HeroUpgradeStarReturnData : ReturnBaseData
    {
        public BaseData data { get; set; }
    }
}
