/*
 * Holds star-upgrade cost tables and a quality-to-frame helper. SXD, HS and QHS are 4×5 tables
 * read as [row, column]. RETURN_QHS has the same shape and lists the enhancement stones returned
 * for consumed equipment.
 */
namespace Com.Belveza.Sgyy.Init 
{
	public class UpgradeStar
	{
		public static readonly int[,] SXD = new int[,]{{10,20,40,80,999999999},{15,30,60,120,999999999},{20,40,80,160,999999999},{30,60,120,240,999999999}};		//升星所需升星丹个数
		public static readonly int[,] HS = new int[,]{{10,20,40,80,999999999},{15,30,60,120,999999999},{20,40,80,160,999999999},{30,60,120,240,999999999}};		//升星所需魂石个数
		public static readonly int[,] QHS = new int[,]{{10,20,9999,99999,999999999},{15,30,60,99999,999999999},{20,40,80,160,999999999},{30,60,120,240,999999999}};		//升星所需强化石个数
		public static readonly int[,] RETURN_QHS = new int[,]{		//升星所消耗装备 返还强化石个数
			{10,40,0,0,0},
			{15,60,180,0,0},
			{20,80,240,640,0},
			{30,120,360,960,0},
		};
		
		
		/// <summary>
		/// Levels 1 to 5 map to m0_wjk1 through m0_wjk5; any other value leaves the sprite
		/// unchanged.
		/// </summary>
		public static void ShowQuality(UISprite picture,int qualityLevel)	//根据品质，展示装备外框图片（方正的）
		{
			if (qualityLevel == 1) {
				picture.spriteName = "m0_wjk1";
			}else if (qualityLevel == 2) {
				picture.spriteName = "m0_wjk2";
			}else if (qualityLevel == 3) {
				picture.spriteName = "m0_wjk3";
			}else if (qualityLevel == 4) {
				picture.spriteName = "m0_wjk4";
			}else if (qualityLevel == 5) {
				picture.spriteName = "m0_wjk5";
			}
		}
	}
}
