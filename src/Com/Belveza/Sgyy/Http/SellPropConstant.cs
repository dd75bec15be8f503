/*
 * Holds the request path used to sell a player's item.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Http
{
	public class SellPropConstant
	{
		/**
		 * 出售道具
		 *参数：成功返回：{success:true,data:{}}
		 */
		public static readonly string sell = "PlayerPropController/sell";
	}
}
