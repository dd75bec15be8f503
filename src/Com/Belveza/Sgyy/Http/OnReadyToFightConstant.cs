/*
 * Route and message shapes for starting an arena fight: the post carries the player's and
 * opponent's ids and ranks as strings plus hero ids, and the reply wraps BaseData.
 */
using UnityEngine;
using Nortadex.Www.System;
using Nortadex.Www;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
     public class OnReadyToFightConstant
    {
         public static readonly string onReady = "PlayerPvpController/startFight";
     }
 
    /// <summary>
    /// OpponentInfo fills playerId, rank, oppoPlayerId and oppoRank from its stored PlayerPvp
    /// values.
    /// </summary>
    public class OnReadyToFightPostData : PostBaseData
    {
        //玩家id
         public string playerId { get; set; }
        /// <summary>
        /// 自己排名
        /// </summary>
         public string rank { get; set; }
        /// <summary>
        /// 对手的playerId
        /// </summary>
         public string oppoPlayerId { get; set; }
        /// <summary>
        /// 选择的对手的排名
        /// </summary>
         public string oppoRank { get; set; }
        /// <summary>
        /// 此次pvp选择的角色id（不是formationName，每次都要判断）
        /// </summary>
         public string[] playerHeroIds { get; set; }
     }
 
    public class OnReadyToFightReturnData : ReturnBaseData
     {
         public BaseData data { get; set; }
     }
}
