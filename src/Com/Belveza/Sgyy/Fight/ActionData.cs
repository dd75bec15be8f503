/*
 * Abstract fight step whose play gets a FightView, a value and a back delegate.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public abstract class ActionData
	{
		public ActionData ()
		{
		}

		public abstract void play(FightView fightView,object value, Util.delegate_void back);
	}
}
