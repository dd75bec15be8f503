/*
 * Defines the training request path, its post fields (player id, vitality to spend, guild id) and
 * a reply that wraps a BaseData.
 */
using UnityEngine;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;



using LitJson;

namespace Com.Belveza.Sgyy.Http
{
	public  class TrainingConstant
	{
		public static readonly string training = "PlayerController/training";
	}

	/**
	 * 练兵操作的Post数据
	 */	
	public class TrainingPostData : Nortadex.Www.System.PostBaseData
	{
		
		/**  玩家id */
		public string playerId { get; set; }
		
		public string useVitality{get;set;}
		
		public string guildId{get;set;}
		
	}
	
	
	/**
	 * 练兵操作的返回数据
	 */	
	public class TrainingReturnData : Nortadex.Www.System.ReturnBaseData
	{
		public BaseData data{get;set;}
	}
	
}
