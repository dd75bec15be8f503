/*
 * Request body for selling an item, carrying player id, item record id and quantity as strings.
 */
using UnityEngine;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class SellPropPostData : PostBaseData
	{
		/**
		 * 玩家的主键
		 */
		public string playerId { get; set; }
		//道具的ID主键
		public string playerPropId {get;set;}

		public string num {
			get;
			set;
		}
	}
}
