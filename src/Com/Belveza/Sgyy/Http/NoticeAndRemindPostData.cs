/*
 * Request body for notice and reminder calls, carrying just the player id.
 */
using Nortadex.Www.System;


namespace Com.Belveza.Sgyy.Http
{
	//发送给服务端的所有属性信息
	public class NoticeAndRemindPostData :PostBaseData
	{
		public string playerId{ get; set; }
		
		
	}
	
}
