/*
 * Holds fixed UI strings: the default-server key, a pool of red-packet captions, and the tips
 * shown at the end of a fight.
 */
namespace Com.Belveza.Sgyy.Init
{
	public class FixedString
	{
		public static readonly string DEFAULTSERVER="defaultServer";

		public static readonly string[]REDPAGE_LABEL= new string[]{"爽歪歪罗","做梦都会笑","今天发达啦","我是手气王","萌萌哒呀"};
		public static readonly string[] FIGHTEND_LABEL=new string[]{
			"主公升级后，记得要给武将升级",
			"竞技场中，武将的装备比等级更重要",
			"武将等级比对手差太多，战斗很难胜利",
			"推关失败时，首先要检查武将等级是否太低",
			"武将的装备很重要，直接决定战斗能力",
			"武将升星，会大幅提升其战斗能力",
			"战斗时，释放大招的时机很重要",
			"完成日常任务，主公可以快速升级",
			"有空多打野，比练兵获得的奖励更多"
		};

	}
}
