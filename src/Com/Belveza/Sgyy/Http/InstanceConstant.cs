/*
 * Names the instance routes (list, difficulty list, detail, quick fight) and the request and reply
 * shapes they use. InstanceRData describes the difficulty list reply: open flags, remaining tries,
 * a quick flag, per-difficulty entries and rewards. All of its numbers are nullable, so fields the
 * server leaves out stay null.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class InstanceConstant
	{
		public static readonly string instanceList = "PlayerInstanceController/instanceList";
		public static readonly string diffList = "PlayerInstanceController/diffList";
		public static readonly string instanceDetail = "PlayerInstanceController/instanceDetail";
		public static readonly string quickFight = "PlayerInstanceController/quickFight";
	}
	//请求的参数构造
	public class InstancePostData : PostBaseData
	{
		/// <summary>
		/// playerId and type are set for the difficulty list, while diff also goes with
		/// instanceDetail.
		/// </summary>
		public string playerId { get; set; }

		public string type { get; set; }

		/// <summary>
		/// Sent as a 1-based difficulty; InstanceChangeModular posts its zero-based slot index plus
		/// one.
		/// </summary>
		public string diff { get; set; }
	}

	//请求的返回结果构造
	public class InstanceReturnData : ReturnBaseData
	{
		public InstanceRData data { get; set; }
	}

	//请求关卡列表时返回的数据结构。
	public class InstanceRData : BaseData
	{
		public int?[] isOpens { get; set; }
		/// <summary>
		/// InstanceChangePage shows a null value the same way as zero: no tries left today.
		/// </summary>
		public int? leftTimes { get; set; }
		public int? isQuick { get; set; }
		public List<InstanceData> diffList  { get; set; }
		public List<Reward> rewards { get; set; }
	}
}
