using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
	/// <summary>
	/// One server-sent fight step. Nullable fields are optional and may be absent from the JSON.
	/// </summary>
	public class FightAction
	{
		// type values: hero setup, one hero's action, round end (RecordEditor builds them).
		public const int ACTION_OP_HEROADD = 1;
		public const int ACTION_OP_ATTACK = 2;
		public const int ACTION_OP_ROUND = 4;

		public int type;//类型
		public Dictionary<string,HeroData> heros;//英雄信息
		public BuffAction[] heroBuffs;//buff操作
		public string desc;//描述

		public int? actor;
		public int? state;
		public string action;
		public int[] affect;
		public string[] value;
		//兵力条
		public int? lBar;
		public int? rBar;
		public int[] crit;
		public int? buff;
		public string allValue;
		public List<string> del;
		public int? round;
		public int? buffValue;
		
	}
}
