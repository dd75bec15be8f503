namespace Com.Belveza.Sgyy.Http
{
	/// <summary>
	/// 玩家远征Http相关
	/// </summary>
	public class PlayerPassConstant
	{
		/// <summary>
		/// 获取玩家远征信息
		/// </summary>
		public static readonly string playerPass = "PlayerPassController/getInfo";
		/// <summary>
		/// 战斗准备
		/// </summary>
		public static readonly string prepareFight = "PlayerPassController/prepareFight";
		/// <summary>
		/// 领取奖励
		/// </summary>
		public static readonly string obtainReward = "PlayerPassController/obtainReward";
		/// <summary>
		/// 远征战斗结束
		/// </summary>
		public static readonly string passFightEnd = "PlayerPassController/passFightEnd";
		/// <summary>
		/// 远征 重置
		/// </summary>
		public static readonly string reset = "PlayerPassController/reset";
	}
	
	/// <summary>
	/// The request body carries only the player id, as a string.
	/// </summary>
	public class PlayerPassPostData : Nortadex.Www.System.PostBaseData
	{
		public string playerId { get; set; }
		
	}

	public class PlayerPassReturnData : Nortadex.Www.System.ReturnBaseData
	{
		/// <summary>
		/// The same shape is used for the getInfo, prepareFight, obtainReward and reset replies.
		/// </summary>
		public Com.Belveza.Sgyy.JsonEntity.BaseData data { get; set; }
	}
	
}
