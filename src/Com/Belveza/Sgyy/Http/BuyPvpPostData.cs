/*
 * Request body for the PvP purchase calls, carrying the player id as text.
 */
using System;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http {
	
	public class BuyPvpPostData : PostBaseData
	{
		public String playerId { get; set; }
	}
}
