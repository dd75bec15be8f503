/*
 * Request and response shapes for the point race calls. Requests carry the player id, and may also
 * carry a list of hero ids or a section as text. Responses wrap a PointRaceRData, or for a fight a
 * PointRaceFightRData that extends FightEnd with both sides' names, hero codes and power. Nullable
 * ints let pages tell a missing field from zero.
 */
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Fight;
using FightEnd = Com.Belveza.Sgyy.Fight.FightEnd;
using Nortadex.Www.System;
namespace Com.Belveza.Sgyy.Http
{
    public class PointRacePostData:PostBaseData
    {
	   public string  playerId{get;set;}
    }
    public class PointRaceTeamPostData:PointRacePostData
    {
	    public string[] playerHeroIds {get;set;}	
	}
    public class PointRaceRankPostData:PointRacePostData
    {
	    public string section{get;set;}
	}	
	public class PointRaceReturnData:ReturnBaseData
	{
		public PointRaceRData data{get;set;}
	}
	
	public class PointRaceRData:BaseData
	{
		public string stime {get;set;}
		public string etime {get;set;}
		public int? status {get;set;}
		/// <summary>
		/// Tier code; the pages map 30, 40, 50, 60 and 70 to the five tiers.
		/// </summary>
		public int? section {get;set;}
		public int? leftTimes {get;set;}
		public PlayerHero[] formation {get;set;}
		public PointRaceInfoData pointRace {get;set;}
		public int? type {get;set;}
		public PlayerRanking playerRank {get;set;}	
	}
	
	public class PointRaceInfoData
	{
		public int? section {get;set;}
		public int? fightTimes {get;set;}
		public int? point {get;set;}
		public int? rank {get;set;}
		public int? sumPowerValue {get;set;}
	}
	
	public class PointRaceFightReturnData:ReturnBaseData
	{
		public PointRaceFightRData data{get;set;}
	}
	
	public class PointRaceFightRData:FightEnd
	{
		public string leftName {get;set;}
		public string rightName {get;set;}
		public string leftHeros {get;set;}
		public string rightHeros {get;set;}
		public string leftPower {get;set;}
		public string rightPower {get;set;}
		public int? status {get;set;}
		public Player player {get;set;}	
    }
}
