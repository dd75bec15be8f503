/*
 * Request and response shapes for the hero recruit call: a constant holds the endpoint path, the
 * post data carries the player id and prop id, and the return data wraps a BaseData payload.
 */
using System.Runtime.CompilerServices;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
	public class HeroListRecruitConstant
	{
		public readonly static string confirm;

		static HeroListRecruitConstant()
		{
			HeroListRecruitConstant.confirm = "PlayerHeroController/recruit";
		}

		public HeroListRecruitConstant()
		{
		}
	}

	public class HeroListRecruitPostData : PostBaseData
	{
		public string playerId
		{
			get;
			set;
		}

		public string playerPropId
		{
			get;
			set;
		}

		public HeroListRecruitPostData()
		{
		}
	}

	public class HeroListRecruitReturnData : ReturnBaseData
	{
		public BaseData data
		{
			get;
			set;
		}

		public HeroListRecruitReturnData()
		{
		}
	}
}
