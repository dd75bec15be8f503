/*
 * JSON shapes of the mining responses. MineralData describes one mine and is reused for own mines,
 * search results, rob previews and single-mine replies. The list wrappers hold arrays of it,
 * MineralsPageData adds the modulus and notice lines, and MineralFightData carries the fight
 * actions of a rob.
 */
using UnityEngine;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Fight;

public class MineralData {
	public string guildName;
	public int mineId;
	public int time; //挖矿剩余时间
	public int level; //矿工的等级
	public int taskPoint; //消耗任务令的数量
	public int hatred; //仇恨值
	public string nickName; //矿工的昵称
	/// <summary>
	/// Pipe-separated; MineralsPage splits it on '|' to list heroes already at work.
	/// </summary>
	public string heroIds; //矿工的ids
	public string heroCodes; //矿工的codes
	/// <summary>
	/// Pipe-separated per-hero values, summed into one total before a rob.
	/// </summary>
	public string powerValue; //矿工的战斗力
	public int status;
	public int revenue; //收益多少
	public int etime;
	public int robbedTimes; //抢多少次
	public int robbedNum;//被抢的矿工属于被抢的次数
	public string output;//矿工的产能
	public int robMineLeft;//可以抢的次数
	public string mineLimit;//可挖矿的类型
	public string mineCode;//挖矿类型
}

public class MineralListReturnData : ReturnBaseData
{
	public MineralListData data;
}

public class MineralListData {
	public MineralData[] miningData;
	public int robmineLeft;
}

public class MineralsPageReturnData : ReturnBaseData
{
	public MineralsPageData data;
}

public class MineralsPageData{
	public MineralData[] mines;
	public int modulus;
	public string[] msg;
}

/** 进入别人的矿 */

public class MineralInfoReturnData : ReturnBaseData
{
	public MineralInfoData data;
}

public class MineralInfoData{
	public MineralData miningData;
}

public class MineralReturnData : ReturnBaseData
{
	public MineralData data;
}

public class MineralFightReturnData : ReturnBaseData {
	public MineralFightData data;
}

public class MineralFightData : BaseData {
	public FightAction[] fightRecords;
}
