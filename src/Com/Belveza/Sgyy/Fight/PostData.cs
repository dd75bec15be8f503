/*
 * Request body adding playerId and task strings to PostBaseData.
 */
using LitJson;

namespace Com.Belveza.Sgyy.Fight
{
	public class PostData : Nortadex.Www.System.PostBaseData
	{
		public PostData ()
		{
		}

		public string playerId{ get; set; }

		public string task{ get; set; }
	}

}
