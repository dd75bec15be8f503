/*
 * Server reply types: ReturnData carries a FightEnd, which wraps a FightRecord. The FightRecord
 * holds the result, gold, rank figures, an optional record id, the FightAction list and prize
 * data.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class ReturnData:Nortadex.Www.System.ReturnBaseData
	{

		public FightEnd data;
	}

	
	public class FightRecord
	{
		//胜负
		public int result;
		//消耗金币
		public int gold;
		//名次
		public int rank;
		//历史名次
		public int historyRank;
		public int? recordId;
		
		public FightAction[] fightRecords;


		public Com.Belveza.Sgyy.JsonEntity.BaseData prizeData;
	}

	public class FightEnd
	{
		public FightRecord fightEnd;
	}

}
