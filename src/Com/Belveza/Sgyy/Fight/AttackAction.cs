namespace Com.Belveza.Sgyy.Fight
{
	/// <summary>
	/// Attack step within a turn; actionTo and value may list several targets.
	/// </summary>
	public class AttackAction : FightAction
	{
		//战斗回合数
		public int turn;
		//战斗索引
		public int index;
		//可能出现多方共进
		public int[] actionTo;
		//攻击数值
		public int[] value;
		//攻击方
		public int actionFrom;

	}
}
