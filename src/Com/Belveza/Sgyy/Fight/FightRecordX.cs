/*
 * Server reply wrapper whose data holds a result and a FightAction array.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class ReturnDataX:Nortadex.Www.System.ReturnBaseData
	{
		
		public FightRecordX data;
	}
	
	public class FightRecordX
	{
		//胜负
		public int result;
		public FightAction[] fightRecord;
	}

}
