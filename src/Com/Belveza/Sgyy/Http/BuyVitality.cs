/*
 * Request and reply shapes for the two vitality-buy calls. The pre-check reply adds the gold cost
 * to BaseData, and the purchase reply carries only BaseData. Both requests send just the player id
 * as a string.
 */
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{	
	public class BuyVitalityBeforeConstant
	{
		
		public static readonly string buyVitalityBefore = "/PlayerPermitController/vitalityBuyBefore";
	}
	public class BuyVitalityBeforePostData:PostBaseData{
		public string playerId{get;set;}
	}
	
	public class BuyVitalityBeforeReturnData:ReturnBaseData{
	   public BuyVitalityBeforeR data{get;set;}
	}
	
	public class BuyVitalityBeforeR:BaseData{
		/// <summary>
		/// Nullable. BuyVitality reads .Value, so a reply without gold throws.
		/// </summary>
		public int? gold{get;set;}
		
	}
	public class BuyVitalityConstant
	{
		
		public static readonly string buyVitality = "PlayerPermitController/vitalityBuy";
	}
	public class BuyVitalityPostData:PostBaseData{
		public string playerId{get;set;}
	}
	
	public class BuyVitalityReturnData:ReturnBaseData{
	   public BaseData data{get;set;}
	}
}
