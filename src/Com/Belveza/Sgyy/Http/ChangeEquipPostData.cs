/*
 * Request paths and the form payload for putting equipment on and taking it off.
 * ChangeEquipConstant holds the controller paths as static strings. ChangeEquipPostData carries
 * ids as strings, and ChangeEquip.OnClickChange fills only playerId, playerHeroId and
 * playerEquipId.
 */
using System;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    /// <summary>
    /// 请求url
    /// </summary>
    public class ChangeEquipConstant
    {
        public static readonly string change = "PlayerEquipController/putOn";
        public static readonly string putOff = "PlayerEquipController/putOff";
        public static readonly string putOnAll = "PlayerEquipController/putOnAll";
        public static readonly string putOffAll = "PlayerEquipController/putOffAll";
    }

    public class ChangeEquipPostData : PostBaseData
    {
        public String playerId { get; set; }

        public String equipCode { get; set; }

        public String playerHeroId { get; set; }

        /// <summary>
        /// 穿装备
        /// </summary>
        public String playerEquipId { get; set; }

        /// <summary>
        /// 一键穿装备
        /// </summary>
        public String[] equipCodes { get; set; }

        public String[] playerEquipIds { get; set; }
    }
}
