/*
 * Holds the relative paths of the player task endpoints and the request and reply shapes used with
 * them. Callers fill the post data with the player id, add a reward code when claiming, and read
 * task lists or reward changes from the reply's data.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Http{
	/// <summary>
	/// 获取任务接口的URL常量
	/// </summary>
	public class GetTaskProcessConstant{
		
		/// 获取日常任务
		public static readonly string getDailyTask = "PlayerTaskController/getDailyTask";
		
		/// 获取成就任务
		public static readonly string getAchieveTask = "PlayerTaskController/getAchieveTask";
		
		/// 获取任务奖励
		public static readonly string getTaskRewards = "PlayerTaskController/getDailyAchieve";

    /// 获取成就任务
    public static readonly string getAchieve = "PlayerTaskController/getAchieve";
	}
	
	/// <summary>
	/// 当返回错误的信息的时候(包括message)返回什么样子的 数据
	/// </summary>
	
	public class GetTaskProcessReturnData : ReturnBaseData{
		
		/// <summary>
		/// Typed as the shared BaseData, so callers read the task list, the player update and the
		/// change info straight from it.
		/// </summary>
		public BaseData data{ get; set;}

	}
	
	public class GetTaskProcessPostData : PostBaseData{
		
		public string playerId{get; set;}
		
	}
	
	public class GetTaskRewardsPostData : PostBaseData{
		
		public string playerId{get; set;}
		
		/// <summary>
		/// TaskGridItem builds this payload but returns without sending it when the code is null or
		/// empty.
		/// </summary>
		public string rewardCode{get; set;}
		
	}

}
