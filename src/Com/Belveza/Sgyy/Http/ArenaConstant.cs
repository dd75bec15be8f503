/*
 * Request routes and message shapes for the arena page: the info and cooldown-refresh paths, a
 * post that carries the player id as a string, and a reply that wraps BaseData.
 */
using UnityEngine;
using Nortadex.Www.System;
using Nortadex.Www;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
    public class ArenaConstant
    {
        public static readonly string showArena = "PlayerPvpController/getInfo";
        public static readonly string refreshTime = "PlayerPvpController/refreshTime";
    }

    public class ArenaPostData : PostBaseData
    {
        public string playerId { get; set; }
    }

    public class ArenaReturnData : ReturnBaseData
    {
        public BaseData data { get; set; }
    }
}
