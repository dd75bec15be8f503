/*
 * Request and reply shapes for setting a teleport mark: the player id plus a markPosition that
 * MapPage builds as "tag:x,y".
 */
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{	
	public class MarkTeleportConstant
	{

		public static readonly string markTeleport = "UsePropController/markTeleport";
	}
	public class MarkTeleportPostData:PostBaseData{
		public string playerId{get;set;}
		public string markPosition{get;set;}
	}
	
	public class MarkTeleportReturnData:ReturnBaseData{
	   public BaseData data{get;set;}
	}
}
