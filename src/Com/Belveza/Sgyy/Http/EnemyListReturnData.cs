/*
 * Data shapes for mining enemy responses: a list of EnemyData rob entries, a view of mines with a
 * task point count, and a recorded fight requested by id and player id. The classes declared
 * outside the namespace sit in the global namespace and are used unqualified.
 */
using UnityEngine;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Fight;
using Com.Belveza.Sgyy.JsonEntity;

public class EnemyListReturnData : ReturnBaseData
{
	public EnemyList data;
}

public class EnemyList{
	public EnemyData[] robList;
}


public class EnemyData{
	public int id;
	public int attPlayerLevel;
	public int attPlayerId;
	public string attPlayerName;
	public string attPlayerHead;
	public string attPlayerGuild;
	public int hatred; //仇恨值
	public int robMineId;
	public int robbedNum; //抢过多少次
	public string mineCode;
	public string robDate;
}

/** 进入已被抢的矿 */

public class EnemyMineralsReturnData : ReturnBaseData
{
	public EnemyMineralsData data;
}

public class EnemyMineralsData{
	public MineralData[] mining;
	public int taskPoint;
}

/** 查看被抢矿的的录像 */ 
namespace Com.Belveza.Sgyy.Http
{
	public class EnemyVideoConstant
	{
		public static readonly string getMineVideo = "PlayerMiningController/getMineVideo";
	}
	
	
	public class EnemyVideoPostData : PostBaseData
	{
		public string id{ get; set;}
		public string playerId{ get; set; }

	}
	
	public class EnemyVideoReturnData : ReturnBaseData
	{
		public FightRecordX data;
	}
}
