/*
 * Reply shape for the task point calls: base data plus a nullable gold price.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http {
	public class BuyTaskPointReturnData :ReturnBaseData
	{
		public BuyTaskPointR data { get; set; }
	}

	public class BuyTaskPointR :BaseData{
	
		public int? gold{ get; set; }
	}
}
