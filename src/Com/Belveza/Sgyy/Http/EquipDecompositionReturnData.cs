/*
 * Reply shared by decompose and honor requests; both callbacks read data.changeInfo.
 */
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class EquipDecompositionReturnData : ReturnBaseData
    {
        public JsonEntity.BaseData data { get; set; }
    }
}
