/*
 * Path strings for the PvP purchase query and the PvP purchase itself.
 */
using System;

namespace Com.Belveza.Sgyy.Http {
	
	public class BuyPvpConstant {

		public static readonly String pvpBuyBefore = "PlayerPermitController/pvpBuyBefore";
		public static readonly String pvpBuy = "PlayerPermitController/pvpBuy";
	}
	
}
