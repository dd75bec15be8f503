/*
 * Accumulates per-side fight statistics keyed by hero id. The constructor builds one four-slot
 * array per hero. heroHurt, heroAddHp and heroHpUpdate each change one slot, and ignore ids that
 * were not in the initial hero map. deadCount and leftHp are recomputed from the current-hp slot
 * on every read.
 */
using System;
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
	//战斗数据统计
	public class FightSideRecord
	{
		//当前、总血量
		public int hpCount;
		//受伤
		public int hurtCount;
		//加血
		public int addCount;

		//英雄数量
		public bool leftSide;//是否在左方
		public int heroCount;
		//存储英雄受到的总伤害，boss加血
		public Dictionary<int,int[]> heroHurtCount;

		public FightSideRecord (bool left,int hpCount,Dictionary<int,Hero> heros)
		{
			leftSide = left;
			this.hpCount = hpCount;
			heroCount = heros.Count;

			heroHurtCount = new Dictionary<int,int[]>();

			List<int> keys = new List<int>();
			foreach(int k in heros.Keys)
			{
				keys.Add(k);
			}
			keys.Sort();
			// Keys are added in ascending id order. Each array is [total hurt, current hp, total
			// healing, hp max], with current hp starting at att.hpmax.
			foreach(int k in keys)
			{
				//当前血量，血量上限
				heroHurtCount.Add(k,new int[]{0,heros[k].att.hpmax,0,heros[k].att.hpmax});
			}
		}

		/// <summary>
		/// Counts heroes whose current hp is 0 or below.
		/// </summary>
		public int deadCount
		{
			get{
				int index = 0;
				foreach(int[] count in heroHurtCount.Values)
				{
					if(count[1]<=0)
					{
						index++;
					}
				}

				return index;
			}
		}

		/// <summary>
		/// Sums current hp over living heroes only, so negative values do not lower the total; e.g.
		/// 120, 0 and -30 give 120.
		/// </summary>
		public int leftHp
		{
			get{
				int hp = 0;
				foreach(int[] count in heroHurtCount.Values)
				{
					if(count[1]>0)
					{
						hp+=count[1];
					}
				}

				return hp;
			}
		}

		//英雄受伤害
		public void heroHurt(int from,int hurt)
		{
			if(heroHurtCount.ContainsKey(from))
			{
				// Only the hurt slot and the side's hurtCount grow here; current hp in slot 1 is
				// untouched and moves only through heroHpUpdate.
				heroHurtCount[from][0]+=hurt;
				hurtCount+=hurt;
			}
		}
		
		//英雄加血
		public void heroAddHp(int to,int hp)
		{
			if(heroHurtCount.ContainsKey(to))
			{
				heroHurtCount[to][2]+=hp;
				addCount+=hp;
			}
		}
		//英雄血量增减
		public void heroHpUpdate(int to,int hp)
		{
			if(heroHurtCount.ContainsKey(to))
			{
				// hp is a signed delta: -50 on 200 leaves 150, and nothing clamps the result to 0
				// or to hp max.
				heroHurtCount[to][1]+=hp;
			}
		}
	}
}
