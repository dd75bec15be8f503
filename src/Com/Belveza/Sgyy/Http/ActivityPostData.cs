/*
 * Request and reply shapes for the activity and red packet endpoints, with their path constants.
 * The post data types inherit from each other, so a reward claim carries playerId, activeCode and
 * rewardCode together. One reply type, GetActivityRData, serves the list, case and reward calls,
 * and callers read only the fields their call uses.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Http
{
	public class GetActivityConstant
	{
		public static readonly string loadActive = "PlayerActiveController/loadActive";
		public static readonly string loadActiveCase = "PlayerActiveController/loadActiveCase";
		public static readonly string getActiveRewards = "PlayerActiveController/pickupActiveReward";
	}

	public class GetActivityListPostData : PostBaseData
	{
		public string playerId { get; set; }
	}

	public class GetActivityPostData : GetActivityListPostData
	{
		public string activeCode { get; set; }
	}

	public class GetActiveRewardsPostData : GetActivityPostData
	{
		public string rewardCode { get; set; }
	}

	public class GetActivityReturnData : ReturnBaseData
	{
		public GetActivityRData data { get; set; }
	}

	public class GetActivityRData : BaseData
	{
		/// <summary>
		/// Case rows are built from activeCase, the code list from activeList, and the detail
		/// header from active.
		/// </summary>
		public List<ActivityContent> activeCase { get; set; }
		public List<string> activeList { get; set; }
		public ActivictInfoData active { get; set; }
	}

	public class ActivictInfoData
	{
		public int? activeType { get; set; }

		public string activeName { get; set; }
		public string dateDesc { get; set; }
		public string intro { get; set; }
		public string limitDesc { get; set; }
	}

	public class GetRedPacketConstant
	{
		public static readonly string redPacketComming = "RedPacketController/redPacketComming";
		public static readonly string getRedPacket = "RedPacketController/getRedPacket";
	}

	public class GetRedPacketPostData : PostBaseData
	{
		public string playerId { get; set; }
	}

	public class GetRedPacketReturnData : ReturnBaseData
	{
		public GetRedPacketRData data { get; set; }
	}

	public class GetRedPacketRData : BaseData
	{
		/// <summary>
		/// Claim replies list rewards whose num values RedEnvelopePage sums. The check reply uses
		/// redPacket, and a null there leads to the nothing-received view.
		/// </summary>
		public List<Reward> rewards { get; set; }

		public RedPacketData redPacket { get; set; }
	}

	public class RedPacketData
	{
		//reward玩家的人名
		public string nickName { get; set; }

		//reward的玩家的头像
		public string head { get; set; }

		//描述信息
		public string subDesc { get; set; }

		public string desc { get; set; }
	}
}
