/*
 * Defines the request paths for the guild-instance server calls and the data shapes posted to and
 * returned from them. The post classes extend PostBaseData and carry every id as a string. The
 * return type wraps a GuildIRData payload that can hold instance lists, fight setup, dropped
 * rewards and damage rankings. GuildInstanceGameObject, for example, fills a
 * GuildInstanceInfoPostData with player, guild and instance ids and receives a
 * GuildInstanceReturnData through HttpHelper.getGuildInstanceInfo.
 */
using System.Collections.Generic;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.JsonEntity;
using System;
using Nortadex.Www.System;
using Nortadex;

namespace Com.Belveza.Sgyy.Http
{
    public class GuildInstanceConstant
    {
        public static readonly String getInfo = "GuildInstanceController/getInfo";
        public static readonly String getInstanceInfo = "GuildInstanceController/getInstanceInfo";
        public static readonly String damageRanking = "GuildInstanceController/damageRanking";
        public static readonly String damageHistoryRanking = "GuildInstanceController/damageHistoryRanking";

		/// <summary>
		/// 开启副本
		/// </summary>
		public static readonly String openGuildInstance = "GuildInstanceController/openGuildInstance";

        /// <summary>
        /// 战斗开始
        /// </summary>
        public static readonly String fightStart = "GuildInstanceController/fightStart";
        /// <summary>
        /// 战斗中
        /// </summary>
        public static readonly String fight = "GuildInstanceController/fight";
        /// <summary>
        /// 战斗结束
        /// </summary>
        public static readonly String fightEnd = "GuildInstanceController/fightEnd";
        /// <summary>
        /// 领取副本奖励
		/// </summary>
		public static readonly String instanceReward = "GuildInstanceController/instanceReward";
    }
    /// <summary>
    /// Callers fill these ids with numeric values joined to "" so a null number is sent as an empty
    /// string.
    /// </summary>
    public class GuildInstancePostData : PostBaseData
    {
        public String playerId { get; set; }
        public String guildId { get; set; }
        /** 副本难度，0为困难，1为普通 */
        public String diff { get; set; }
    }
    /// <summary>
    /// 公会副本信息
    /// </summary>
    public class GuildInstanceInfoPostData : GuildInstancePostData
    {
		public String instanceId { get ; set; }
    }
    /// <summary>
    /// 副本结算
    /// </summary>
    public class GuildInstanceRewardsPostData : PostBaseData
    {
		public String playerId { get; set; }
		public String instanceId { get; set; }
    }
    /// <summary>
    /// 战斗结束
    /// </summary>
    public class GuildInstanceFightEndPostData : GuildInstancePostData
    {
        /// <summary>
        /// Inherits playerId, guildId and diff from GuildInstancePostData, so a fight-end request
        /// carries those alongside the instance id, opponent arrays, damage and result.
        /// </summary>
        public string instanceId;
        public string[] oppoHeroCodes;
        public string[] oppoTroopsNumbers;
        public string damage;
        public string result;
    }
    public class GuildInstanceReturnData : ReturnBaseData
    {
        public GuildIRData data { get; set; }
	}
	/// <summary>
	/// Every member is a reference or a nullable int, so any value the server leaves out stays null
	/// and readers must check before use.
	/// </summary>
	public class GuildIRData : BaseData {
		public List<GuildInstanceData> guildInstanceList { get; set; }
		public GuildInstanceData guildInstance { get; set; }
		/// <summary>
		/// 当前掉落奖励,玩家可能跳过动画，所以不判断副本通关奖励的重复领取
		/// </summary>
		public List<Reward> rewards { get; set; }
		/// <summary>
		/// Maps a string key to a list of rewards.
		/// </summary>
		public Dictionary<String, List<Reward> > guildRewards ;
		/// <summary>
		/// 公会经验，在公会副本结束时掉落，全体成员发放
		/// </summary>
		public int? guildExp { get; set; }
		/// <summary>
		/// 公会拿最高伤害
		/// </summary>
		public List<GuildRankDamage> guildDamage { get; set; }
		/// <summary>
		/// 世界最大公会伤害
		/// </summary>
		public List<GuildRankDamage> worldGuildDamage { get; set; }
		public string encounterCode { get; set; }
		public List<HeroData> enemyHeros { get; set; }
		/// <summary>
		/// instanceId and result arrive as nullable ints here, although the post classes send them
		/// as strings.
		/// </summary>
		public int? instanceId { get; set; }
		public int? result { get; set; }
		public int? playerPermitLeft ;
		public String waitMsg { get; set; } 
    }
	/// <summary>
	/// One row of a damage ranking, shared by the guild and world lists above.
	/// </summary>
	public class GuildRankDamage {
		public int? playerId { get; set; }
		public int? damage { get; set; }
		public String head { get; set; }
		public String nickname { get; set; }
		public int? historyDamage { get; set; }
	}
}
