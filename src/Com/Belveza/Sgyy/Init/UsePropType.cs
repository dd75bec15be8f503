/*
 * Confirmation texts for using props; the first two end in a newline for the text that follows.
 */
namespace Com.Belveza.Sgyy.Init 
{
	public class UsePropType 
	{
		public static readonly string BACKCITY = "您将使用一张回城符，回到\n";
		public static readonly string TELEPROT = "你将使用一张神行符，飞到\n";
		public static readonly string ADDPLAYERVITALITY = "使用鸡腿后将增加体力10点，是否确定使用？";
		public static readonly string HIDE = "使用隐身符可50步不遇敌，是否确定使用？";
	}
}
