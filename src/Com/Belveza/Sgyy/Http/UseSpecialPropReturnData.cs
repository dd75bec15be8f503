/*
 * Server reply to a special-prop use, carrying the returned player data in data.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using LitJson;

namespace Com.Belveza.Sgyy.Http
{
	 public class UseSpecialPropReturnData : ReturnBaseData
	{
        public BaseData data
        {
            get;
            set;
        }
	}
}
