/*
 * Server route paths for fetching the side reminder and the top system notice.
 */
namespace Com.Belveza.Sgyy.Http
{
	public class NoticeAndRemindConstant
	{
		
		/**
		 * 显示界面左侧的提醒通知
		 */
		public static readonly string showRemind = "PlayerRemindController/playerRemind";
		
		/**
		 * 显示界面顶部的系统通知
		 */
		public static readonly string showNotice = "PlayerRemindController/playerNotice";
	}
}
