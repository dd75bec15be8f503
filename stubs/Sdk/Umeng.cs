// Stand-in for the Umeng analytics SDK (Umeng.Analytics, Umeng.GA): it sends nothing here.
namespace Umeng
{
	public class Analytics
	{
		public static void SetLogEnabled (bool value)
		{
		}

		public static void StartWithAppKeyAndChannelId (string appKey, string channelId)
		{
		}
	}

	public class GA
	{
		public static void StartLevel (string level)
		{
		}

		public static void FinishLevel (string level)
		{
		}
	}
}
