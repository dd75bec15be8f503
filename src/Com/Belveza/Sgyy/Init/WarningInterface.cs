/*
 * Holds warning texts, most labeled with a negative code in the comment above them, plus a builder
 * for the recruit confirmation.
 */
using System;

namespace Com.Belveza.Sgyy.Init
{
	public class WarningInterface	//提示信息类
	{

		// -1 当前升星已经达到最高
		public static readonly string EQUIP_FIVESTAR = "装备已经达到5星";
		public static readonly string STARBIGQ="装备星级已经达到上限";

		// -2 强化石不足
		public static readonly string NOQHS = "强化石不足";


		// -3 材料装备不足
		public static readonly string NOEQUIP ="需要装备不足";


		// -4 武将已经达到5星
		public static readonly string HERO_FIVESTAR="装备已经达到5星";


		// -5 升星丹不足
		public static readonly string NOSXD ="升星丹不足";

		// -6 魂石不足
		public static readonly string NOHS ="需要魂石不足";


		// -7 自身暂无排名
		public static readonly string PLAYERNORANK = "当前自身暂无排名";


		// -8 该阵容不能为空
		public static readonly string HEROTEAMINFO ="该阵容不能为空，请至少保留一位武将";


		// -9 元宝不足
		public static readonly string NOGOLD ="元宝不足";


		// -10 元宝不足,是否要去充值
		public static readonly string NOGOLD_BUY ="元宝不足，是否要去充值";


		// -11 金钱不足
		public static readonly string NOSILVER="金钱不足";

		/// <summary>
		/// Only heroName goes into the text, wrapped in an NGUI color tag: "是否需要招募新武将
		/// [ff4400]Name[-] ?".
		/// </summary>
		public static string RecruitHero (int num, string heroName)	//提示招募的武将
		{

			String text ="是否需要招募新武将 [ff4400]"+ heroName +"[-] ?";
			return text;
		}


		public static readonly string MUST_NEEDHERO = "必须上阵";

		public static readonly string MAP_NULL = "地图信息不正确";
	}
	
	



}
