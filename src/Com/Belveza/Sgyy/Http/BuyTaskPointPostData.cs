/*
 * Request body for the task point calls, carrying only the player id.
 */
using System;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http {
	
	public class BuyTaskPointPostData : PostBaseData
	{
		public String playerId { get; set; }
	}
}
