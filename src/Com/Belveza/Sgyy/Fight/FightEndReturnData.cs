/*
 * A server reply whose payload is a single BaseData in data.
 */
using Nortadex.Www.System;

using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Fight
{

    public class FightEndReturnData : ReturnBaseData {
        public BaseData data { get; set; }
    }
}
