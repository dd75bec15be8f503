/*
 * Relative request paths for the login flow: starting the game, checking the passport, and
 * fetching the notice.
 */
namespace Com.Belveza.Sgyy.Http

{
	public class LoginConstant
	{
		public static readonly string startGame = "GameController/startGame";//登录
		public static readonly string checkLogin = "PassportController/checkLogin";//获取服务器列表
		public static readonly string notice = "GameController/notice";//游戏公告
	}
}
