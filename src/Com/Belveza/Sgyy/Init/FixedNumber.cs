/*
 * Holds fixed gameplay numbers: the vitality cap, one-click hero decomposition money amounts, and
 * the point-race attack time in seconds.
 */
namespace Com.Belveza.Sgyy.Init
{
	public class FixedNumber
	{
		public static readonly int MAX_VITALITY = 500;	//体力上限设置为500
		public static readonly int[]DECOMPOSITION_MONEY=new int[]{1000,4000,50,100};//一键分解武将可以得到的金钱数量
		public static readonly float POINTRACEFIGHT=6;//争霸进攻时间设置为6秒

	}

}
