/*
 * Plain record of a buff operation: actor, value and a del array.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class BuffAction
	{
		public int actor;
		public int value;
		public string[] del;
		public BuffAction()
		{
		}
	}
}
