/*
 * Response shape shared by the notice and start-game calls: LoginRData holds the notice title and
 * content, the session id and the guild skills map.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http

{
	public class LoginReturnData : ReturnBaseData
	{
		public LoginRData data { get; set; }
	}

	public class LoginRData : BaseData
	{ //登录
		public string title { get; set; }
		public string content { get; set; }

        public Dictionary<string, int> guildSkillsList { get; set; }

		public string jsessionid;
	}
}
