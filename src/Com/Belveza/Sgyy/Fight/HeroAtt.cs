/*
 * Battle attributes of one hero on top of Data, plus its active BuffData list and facing
 * direction. creatTestAtt fills random stats, and getState picks a display state from "Spe" buffs.
 * removeBuff drops one buff by code together with its widget.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
	public class HeroAtt:Data
	{
		public string[] skills;
		public string code;
		public string heroid;
		public int armyType;

		public string heroName;
		//最高级为30级
		public int level;

		public int heroQuality;

		public int hp;
		
		//血量
		public int hpmax;
		public int attack;
		public int defend;
		public float attackSpeed;
		public float attackTime;
				
		public List<BuffData> buffList = new List<BuffData>();

		public Hero.HeroDir heroDir = Hero.HeroDir.Right;
		
		public HeroAtt(int id):base(id)
		{
			
		}
		
		public void creatTestAtt()
		{
			// Unity's int Random.Range excludes the upper bound: hpmax runs 100 to 399, attack 40
			// to 199 and defend 10 to 49. attackSpeed is a whole number from 1 to 3.
			hpmax = UnityEngine.Random.Range (100, 400);
			attack = UnityEngine.Random.Range (40, 200);
			defend = UnityEngine.Random.Range (10, 50);
			hp = hpmax;
			attackSpeed = UnityEngine.Random.Range (1, 4);
		}

		//获取状态，buff状态
		public int getState()
		{
			// 99 marks that no special buff has been seen. The smallest intValue among buffs whose
			// buffCode starts with "Spe" wins, e.g. values 5 and 3 give 3.
			int state = 99;
			foreach(BuffData data in this.buffList)
			{				
				//特殊属性
				if(data.buffCode.StartsWith("Spe"))
				{
					//属性ID小则为最高优先级，显示状态
					if(state>data.getIntValue())
					{
						state = data.getIntValue();
					}
				}

			}
			// With no such buff, or a minimum of exactly 99, the state falls back to 1; intValues
			// above 99 never win.
			if(state==99)
			{
				state = 1;
			}

			return state;
		}

		public void removeBuff(BuffData buff)
		{
			BuffData data = null;
			foreach(BuffData d in buffList)
			{
				// Only the first buff with a matching buffCode is removed; the argument itself
				// need not be in the list.
				if(d.buffCode==buff.buffCode)
				{
					data = d; 
					break;
				}
			}
			if(data!=null)
			{
				// The widget's GameObject is destroyed before the buff leaves the list.
				if(data.dataWidget!=null)
				{
					GameObject.Destroy(data.dataWidget.gameObject);
				}
				buffList.Remove(data);
			}
		}
		
	}
}
