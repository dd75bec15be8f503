/*
 * Reply wrapping base data, shared by all four mail callbacks.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
	public class GetMailReturnData : ReturnBaseData
	{
		public BaseData data {
			get;
			set;
		}
	}
}
