/*
 * Request body for selling equipment: the player id, the equipment record id and the quantity, all
 * sent as strings.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class SellEquipPostData : PostBaseData
	{
		/**
		 * 玩家的主键
		 */
		public string playerId { get; set; }
		//装备的ID主键
		public string playerEquipId {get;set;}
		
		/// <summary>
		/// 要出售多少装备
		/// </summary>
		/// <value>The number.</value>
		public string num {
			get;
			set;
		}
	}
}
