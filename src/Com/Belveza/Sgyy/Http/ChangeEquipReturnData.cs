/*
 * Reply to an equipment change; ChangeEquip hands its data to UpdatePlayer.
 */
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class ChangeEquipReturnData : ReturnBaseData
    {
        public JsonEntity.BaseData data { get; set; }
    }

}
