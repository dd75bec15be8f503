/*
 * One attack record: attacker and target hero ids, Att type, value, crit and an optional attack
 * action name. crit defaults to 0, and the constructor leaves nextAction false.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class AttData:Data
	{
		public bool nextAction;//是否具有后续作用
		public int toId;//受击英雄id
		public int fromId;//发动攻击英雄
		public Att attType;
		public int value;
		public int crit;
		public string attackAction;

		public AttData (int id, int fromId,int toId, Att attType, int value,int crit=0, string attackAction=null) : base(id)
		{
			this.toId = toId;
			this.fromId = fromId;
			this.attType = attType;
			this.value = value;
			this.attackAction = attackAction;
			this.crit = crit;
		}

	}
}
