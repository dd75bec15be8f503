/*
 * Reply shape for the PvP purchase calls: base data plus a nullable gold price.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http {
	public class BuyPvpReturnData : ReturnBaseData
	{
		public BuyPvpR data { get; set; }
	}

	public class BuyPvpR :BaseData{

		public int? gold{ get; set; }
	}
}
