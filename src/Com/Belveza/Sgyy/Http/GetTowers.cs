/*
 * Holds the relative paths of the tower endpoints and the request and reply shapes for them. A
 * reply wraps TowerRData, which carries rewards, an encounter code, enemy heroes and several
 * nullable counters, and a level request extends the basic player request.
 */
using Nortadex.Www.System;
using System.Collections.Generic;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Fight;

namespace Com.Belveza.Sgyy.Http{
	/// <summary>
	/// 塔服务端接口的URL常量
	/// </summary>
	public class TowerConstant{
		
		public static readonly string towerList = "PlayerTowerController/towerList";
		
		public static readonly string levelDetail = "PlayerTowerController/levelDetail";
		
		public static readonly string quickFight = "PlayerTowerController/quickFight";
    
		public static readonly string towerFight = "PlayerTowerController/towerFight";
    
    /// <summary>
    /// Unlike the other tower paths, this one is routed to the instance controller.
    /// </summary>
    public static readonly string towerFightEnd = "PlayerInstanceController/towerFightEnd";
    
	}
	
	/// <summary>
	/// 当返回错误的信息的时候(包括message)返回什么样子的 数据
	/// </summary>
	// 塔返回
	public class TowerReturnData: ReturnBaseData{
		
		public TowerRData data{ get; set; }
	}

	public class TowerRData : BaseData{		
		public List<Reward> rewards { get; set; }
		
		public int? level;
		
		public string encounterCode { get; set; }
		
		public List<HeroData> enemyHeros { get; set; }
		
		public int? num;
		
		public int? levelMax;
		
		public int? heroLevel;
	}	

	public class TowerPostData : PostBaseData{
		
		public string playerId{get; set;}
		
	}	

	
	/// <summary>
	/// Adds the target level to the player id; like the id, it is sent as a string.
	/// </summary>
	public class TowerInfoPostData : TowerPostData{
		
		public string level{ get; set;}		
		
	}
}
