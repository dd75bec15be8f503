/*
 * Request bodies for login: LoginPostData carries the fields sent when starting the game, and
 * LoginNoticePostData adds no fields.
 */
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class LoginPostData : PostBaseData
	{
		public string passportId { get; set; }
		public string serCode;
		public string channelUid;
		public string nickname{ get; set; }
	}

	public class LoginNoticePostData : PostBaseData
	{
	}
}
