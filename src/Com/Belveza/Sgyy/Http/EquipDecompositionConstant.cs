/*
 * Paths and payloads for breaking an item down and for exchanging it for honor.
 * EquipToHonorPostData reuses the decompose ids and adds num, the count as a string.
 */
using System;
using Nortadex.Www.System;


namespace Com.Belveza.Sgyy.Http
{
    /// <summary>
    /// 请求url
    /// </summary>
    public class EquipDecompositionConstant
    {
        public static readonly string decompose = "PlayerEquipController/decompose";
        public static readonly string toHonor = "PlayerEquipController/toHonor";
    }

    public class EquipDecompositionPostData : PostBaseData
    {
        public String playerId { get; set; }

        public String playerEquipId { get; set; }
    }

    public class EquipToHonorPostData : EquipDecompositionPostData
    {
        public string num { get; set; }
    }
}
