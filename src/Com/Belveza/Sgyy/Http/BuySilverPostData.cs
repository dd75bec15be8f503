/*
 * Request bodies for the silver query and the silver purchase; each carries only the player id as
 * text.
 */
using System;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class BuySilverBeforePostData : PostBaseData
	{
		public String playerId { get; set; }
	}
	
	public class BuySilverPostData : PostBaseData
	{
		public String playerId { get; set; }
	}
}
