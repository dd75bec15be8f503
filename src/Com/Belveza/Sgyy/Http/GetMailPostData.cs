/*
 * Request bodies for the mail calls, with every id sent as a string. Listing needs only the player
 * id. Reading and reward pickup add the mail id, and DelectMailPostData also sends the mail state
 * id.
 */
using System;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class GetMailPostData : PostBaseData
	{
		public String playerId {
			get;
			set;
		}
	}

	public class GetMailInfoPostData : PostBaseData
	{
		public String playerId {
			get;
			set;
		}
		
		public String playerMailId {
			get;
			set;
		}
	}

	public class DelectMailPostData : PostBaseData
	{
		public String playerId {
			get;
			set;
		}
		
		public String playerMailId {
			get;
			set;
		}

		public String playerMailStateId {
			get;
			set;
		}
	}

	public class PickUpRewardPostData : PostBaseData
	{
		public String playerId {
			get;
			set;
		}
		
		public String playerMailId {
			get;
			set;
		}	
	}
}
