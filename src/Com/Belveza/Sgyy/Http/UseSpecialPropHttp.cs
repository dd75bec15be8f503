/*
 * Holds request paths and payload types for using special props and for preparing a teleport. A
 * prop-use request sends the player id, the prop's id on the player and a count, all as strings.
 * The teleport preparation sends only the player id, and its reply carries a single string in
 * data.
 */
using LitJson;
using Nortadex.Www.System;

using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http
{
	public  class UseSpecialPropConstant
	{
		public static readonly string backCity = "UsePropController/backCity";
		public static readonly string teleport = "UsePropController/teleport";
		public static readonly string hide = "UsePropController/hide";
		public static readonly string addPlayerVitality="UsePropController/addPlayerVitality";
		
	}

	/**
	 *使用特殊道具的Post数据
	 */	
	public class UseSpecialPropPostData : Nortadex.Www.System.PostBaseData
	{
		/**  玩家id */
		public string playerId { get; set; }
		
		/**  道具在玩家身上的id */
		public string playerPropId { get; set; }
		
		/**  道具数量 */
		public string num { get; set; }
	}
	
	public class ReadyUseTeleportConstant
	{
		public static readonly string prepareTeleport = "/UsePropController/prepareTeleport";
	}
	
	public class ReadyUseTeleportPostData : Nortadex.Www.System.PostBaseData
	{
		public string playerId { get; set; }
	}
	
	public class ReadyUseTeleportReturnData : Nortadex.Www.System.ReturnBaseData
	{
		/// <summary>
		/// The data.是时间
		/// </summary>
		public string data{ get; set; }
	}

}
