/*
 * Request paths, request body and reply shape for the recruit screens. Each recruit call posts
 * only the player id, and every reply is read as RecruitGeneralsReturnData, whose data carries the
 * free count, the paid single-recruit wait and the special hero offer with its price, timer and
 * drops.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using System.Collections.Generic;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class RecruitGeneralsConstant {
		//招募界面数据的获取
		public static readonly string prepareRecruit = "PlayerHeroController/prepareRecruit";
		//免费招募
		public static readonly string freeRecruit = "PlayerHeroController/freeRecruit";
		//1次银币招募
		public static readonly string oneGoldRecruit = "PlayerHeroController/recruitOneTime";
		//10次银币招募
		public static readonly string recruitTenTime = "PlayerHeroController/recruitTenTime";
		//查看本次神将招募的英雄
		public static readonly string getSpeHero = "PlayerHeroController/getSpeHero";
		//进行神将招募
		public static readonly string recruitSpe = "PlayerHeroController/recruitSpe";
	}
	
	/**
	 * 招募英雄的上传数据
	 */ 
	public class RecruitGeneralsPostData : PostBaseData
	{
		public string playerId {
			get;
			set;
		}
	}
	
	/*
	 * 招募英雄数据
	 */ 
	public class RecruitGeneralsReturnData : ReturnBaseData
	{
		/// <summary>
		/// new hides the base data member, so these typed fields are only seen through a
		/// RecruitGeneralsReturnData reference.
		/// </summary>
		public new RecruitGeneralsRData data {
			get;
			set;
		}	
	}
	
	public class RecruitGeneralsRData : BaseData
	{
		/**
		 * 玩家免费招募的次数
		 */ 
		public int? freeRecurit {
			get;
			set;
		}
		
		/**
		 * 玩家金币开启招募的时间
		 **/
		public int? goldRecurit {
			get;
			set;
		}

		/**
		 * 一键领取神将的英雄code
		 */ 
		public string heroCode {
			get;
			set;
		}

		/**
		 * 掉落的物品
		 */ 
		public List<Reward> rewards {
			get;
			set;
		}

		/**
		 * 神将一键领取的价格
		 */ 
		public int? gold {
			get;
			set;
		}

		/**
		 * 神将一键领取的时间
		 */
		public int? etime {
			get;
			set;
		}
	}
}
