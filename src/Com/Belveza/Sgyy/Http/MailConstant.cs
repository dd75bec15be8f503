/*
 * Path strings for the four mail actions: listing a player's mail, loading one mail, delMail, and
 * reward pickup.
 */
using System;

namespace Com.Belveza.Sgyy.Http
{
	public class MailConstant
	{
		public static readonly String getMail = "EmailController/loadMailByPlayerId";

		public static readonly String getMailInfo = "EmailController/loadMailById";

		public static readonly String delectMail = "EmailController/delMail";

		public static readonly String pickUpReward = "EmailController/pickUpReward";

	}
}
