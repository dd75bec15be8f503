/*
 * Buff record linking a source hero to a target hero under buffCode, with a key, integer and
 * percent values, two round counters and an optional widget GameObject. The parameterless
 * constructor leaves every field at its default and id at 0. The other sets id, both hero ids,
 * buffCode and effecTime. The private values are read and written only through the get/set pairs.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
	public class BuffData : Data
	{
		//类型key
		private string key;
		//intvalue
		private int intValue;
		//doubleValue
		private int percentValue;
		//存留时间
		private int lastRounds;
		//作用后剩余回合
		private int skillLastRounds;

		//预设体
		public GameObject dataWidget;

		public bool nextAction;//是否具有后续作用

		public List<string> deleteBuffs;

		public int toId;//受击英雄id
		public int fromId;//发动攻击英雄
		/// <summary>
		/// HeroAtt.removeBuff matches buffs by this code and destroys dataWidget when it is set;
		/// HeroAtt.getState reads intValue from buffs whose code starts with "Spe".
		/// </summary>
		public string buffCode;//攻击状态码

		public int effecTime;//作用时间
		public int time;//持续多久

		public BuffData ()
		{
		}

		public BuffData (int id, int fromId,int toId, string buffCode, int effecTime=0) : base(id)
		{
			this.toId = toId;
			this.fromId = fromId;
			this.buffCode = buffCode;
			this.effecTime = effecTime;
		}

		public int getSkillLastRounds() {
			return skillLastRounds;
		}
		
		public void setSkillLastRounds(int skillLastRounds) {
			this.skillLastRounds = skillLastRounds;
		}
		
		public string getKey() {
			return key;
		}
		
		public void setKey(string key) {
			this.key = key;
		}
		
		public int getIntValue() {
			return intValue;
		}
		
		public void setIntValue(int intValue) {
			this.intValue = intValue;
		}
		
		public int getPercentValue() {
			return percentValue;
		}
		
		public void setPercentValue(int percentValue) {
			this.percentValue = percentValue;
		}

		public int getLastRounds() {
			return lastRounds;
		}
		
		public void setLastRounds(int lastRounds) {
			this.lastRounds = lastRounds;
		}


	}
}
