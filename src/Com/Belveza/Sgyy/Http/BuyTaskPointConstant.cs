/*
 * Path strings for the task point purchase query and the task point purchase.
 */
using System;

namespace Com.Belveza.Sgyy.Http {

	public class BuyTaskPointConstant {

		public static readonly String taskPointBuyBefore = "PlayerPermitController/taskPointBuyBefore";

		public static readonly String taskPointBuy = "PlayerPermitController/taskPointBuy";
	}

}
