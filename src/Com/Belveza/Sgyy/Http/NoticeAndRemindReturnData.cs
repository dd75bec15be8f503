/*
 * Response wrapper whose data holds the boss and red-packet flags.
 */
namespace Com.Belveza.Sgyy.Http
{
	//所返回服务器的所有信息
	public class NoticeAndRemindReturnData :Nortadex.Www.System.ReturnBaseData
	{
		public NoticeAndRemindRData data{ get; set; }
	}
}
