/*
 * Silver reply shapes: the query reply adds a nullable gold price to base data, and the purchase
 * reply carries plain base data.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
	public class BuySilverBeforeReturnData : ReturnBaseData
	{
		public BuySilverBeforeR data { get; set; }
	}
	
	public class BuySilverBeforeR :BaseData{
		
		public int? gold{ get; set; }
	}
	
	public class BuySilverReturnData : ReturnBaseData
	{
		public BaseData data { get; set; }
	}
}
