/*
 * Response type for the add-formation request; its payload is a single BaseData object.
 */
using UnityEngine;
using LitJson;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class HeroTeamInfoAddReturnData : ReturnBaseData
    {
        public BaseData data { get; set; }
    }
}
