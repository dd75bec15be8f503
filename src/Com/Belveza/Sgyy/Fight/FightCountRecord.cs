/*
 * Round count plus left and right FightSideRecord statistics for one fight.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class FightCountRecord
	{
		public int round;//回合数
		public FightSideRecord left;
		public FightSideRecord right;
	}
}
