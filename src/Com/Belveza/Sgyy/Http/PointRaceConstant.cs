/*
 * Request paths for the point race feature: each is a read-only static string made of
 * PlayerPointRaceController followed by one action name.
 */
namespace Com.Belveza.Sgyy.Http
{
		public class PointRaceConstant
		{
			public static readonly string prepareInfo="PlayerPointRaceController/prepareInfo";
			public static readonly string main="PlayerPointRaceController/main";
			public static readonly string formation="PlayerPointRaceController/formation";
			public static readonly string fight="PlayerPointRaceController/fight";
			public static readonly string ranking="PlayerPointRaceController/ranking";
			/// <summary>
			/// 历史赛段
			/// </summary>
			public static readonly string historyRanking="PlayerPointRaceController/historyRanking";
		
		}		
	
}
