/*
 * Holds recruit data: the HS values, and the message shown when an already-owned recruited hero
 * becomes num soul stones.
 */
namespace Com.Belveza.Sgyy.Init 
{
	public class HeroRecruit
	{
		public static readonly int[] HS = new int[]{10,10,20,30};

		// -12 需要武将已经满了
		public static string ShowHSToStone (int num)	{					//展示招募武将时提示

			string text = "已拥有此武将，自动转化为灵魂石" +num +"个";
			
			return text;

		}
		
	

	}
}
