/*
 * Data record with an id and a fail flag.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class FightResult : Data{

		/**
		 * 失败
		 */
		public bool fail;

		public FightResult (int id) : base(id)
		{
		}
	}
}
