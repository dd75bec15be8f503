/*
 * Holds the request path used to sell a player's equipment.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Http
{
	public class SellEquipConstant
	{
		/**
		 * 出售装备
		 *参数：成功返回：{success:true,data:{}}
		 */
		public static readonly string sell = "PlayerEquipController/sell";
	}
}
