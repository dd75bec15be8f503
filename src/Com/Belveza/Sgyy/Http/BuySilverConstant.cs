/*
 * Path strings for the silver purchase query and the silver purchase, each held in its own class.
 */
using System;

namespace Com.Belveza.Sgyy.Http {
	
	public class BuySilverBeforeConstant {

		public static readonly String silverBuyBefore = "PlayerPermitController/silverBuyBefore";
	}
	
	public class BuySilverConstant {

		public static readonly String silverBuy = "PlayerPermitController/silverBuy";
	}
}
