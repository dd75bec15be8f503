using Com.Belveza.Sgyy.JsonEntity;


namespace Com.Belveza.Sgyy.Http
{
	/// <summary>
	/// Both values are nullable, so a flag the server leaves out stays null rather than 0.
	/// </summary>
	public class NoticeAndRemindRData:BaseData
	{
		public int? bossIsFight{ get; set; } // 世界boss是否有可挑战的boos 0、无 1、有
		public int? redPacket{ get; set; } // 红包来啦 0 无 1 有
	}

}
