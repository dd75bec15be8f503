/*
 * Hero state as carried in fight data, such as FightAction.heros and the test fight reply:
 * identity, stats, troops, skills, buffs and per-turn counters. The two-argument constructor
 * copies another HeroData, taking either a short record subset or the full stat set.
 * troopsLeftRate expresses remaining troops in hundredths of a percent.
 */
using LitJson;
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
	public class HeroData
	{
		public int actionCountInTurn = 0;
		private bool m_isRemoveML=false;//攻击后删除masterLevel

		//玩家英雄id
		public int? playerHeroId;
		//玩家id
	    public int playerId;
		//初始英雄编码
	    public string initHeroCode;
		//英雄编码
	    public string heroCode;
		//英雄名称
	    public string heroName;
		
		public int heroType;//英雄类型
		
		public int heroQuality;//品质
		
		public int heroSide;//阵营
		
		public int gender;//性别
		//英雄星级
	    public int starLevel;
		//英雄等级
	    public int heroLevel;
		//经验
	    public int exp;//英雄兵种 1步兵、2骑兵、3弓兵
	    public int armyType;
		//英雄战力值
	    public int powerValue;
		//英雄最大带兵数
	    public int maxTroopsNumber;
		//武力
	    public int strength;
		//智力
	    public int intelligence;
		//统帅
	    public int leadership;
		//速度
	    public int speed;
		//暴击率
	    public int criticalRate;
		//追加战法概率
	    public int addSkillRate;
		//物理护甲值
	    public int physicalDefense;
		//物理攻击值
	    public int physicalAttackValue;
		//谋略护甲值
	    public int magicalDefense;
		//谋略攻击值
	    public int magicalAttackValue;
		//军略
		public int[] attackSkillSeqs;
		//技能编码
	    public string[] skills;
		//当前使用技能索引
	    public int? currentAttackSkillIndex;
		//当前英雄带兵数
	    public int troopsNumber;

		public List<BuffData> buffs;

		public HeroData ()
		{
		}

		/// <summary>
		/// Arrays such as skills and attackSkillSeqs are assigned by reference, so both objects
		/// share them. buffs, actionCountInTurn and m_isRemoveML are not copied.
		/// </summary>
		public HeroData (HeroData hero, bool recordFlag)
		{

			this.heroQuality = hero.heroQuality;
			// recordFlag true copies only code, player hero id, name, army type, level, troop
			// counts and skills; heroQuality is copied in both branches.
			if(recordFlag)
			{
				this.heroCode = hero.heroCode;
				this.playerHeroId = hero.playerHeroId;
				this.heroName = hero.heroName;
				this.armyType = hero.armyType;
				this.heroLevel = hero.heroLevel;
				this.maxTroopsNumber = hero.maxTroopsNumber;
				this.troopsNumber = hero.troopsNumber;
				this.skills = hero.skills;
			}
			else
			{
				this.playerHeroId = hero.playerHeroId;
				this.initHeroCode = hero.initHeroCode;
				this.heroCode = hero.heroCode;
				this.heroType = hero.heroType;
				this.armyType = hero.armyType;
				this.heroQuality = hero.heroQuality;
				this.heroLevel = hero.heroLevel;
				this.starLevel = hero.starLevel;
				this.heroSide = hero.heroSide;
				this.gender = hero.gender;
				this.strength = hero.strength;
				this.intelligence = hero.intelligence;
				this.leadership = hero.leadership;
				this.speed = hero.speed;
				this.physicalDefense = hero.physicalDefense;
				this.physicalAttackValue = hero.physicalAttackValue;
				this.magicalDefense = hero.magicalDefense;
				this.magicalAttackValue = hero.magicalAttackValue;
				this.maxTroopsNumber = hero.maxTroopsNumber;
				this.troopsNumber = hero.troopsNumber;
				this.skills = hero.skills;
				this.heroName = hero.heroName;
				this.attackSkillSeqs = hero.attackSkillSeqs;
				this.exp = hero.exp;
				this.criticalRate = hero.criticalRate;
				this.addSkillRate = hero.addSkillRate;
			}
		}

		public bool isRemoveML() {
			return m_isRemoveML;
		}
		
		public void setIsRemoveML(bool b) {
			m_isRemoveML = b;
		}

		//兵力剩余比
		public int troopsLeftRate {
			get {

				if(troopsNumber>0)
				{
					// 10000L makes the product long, so large troop counts cannot overflow int;
					// e.g. 250 of 1000 troops gives 2500. maxTroopsNumber must be nonzero when
					// troopsNumber is positive.
					long rate = troopsNumber*10000L/maxTroopsNumber;
					// A positive troop count that rounds down to 0, such as 1 of 20000, reports 1,
					// so any remaining troops yield a nonzero rate.
					if(rate==0)
					{
						rate = 1;
					}
					return (int)rate;
				}
				// Zero or negative troops give 0.
				return 0;
			}
		}

		public override string ToString ()
		{
			return "HeroData [heroName=" + heroName + "]";
		}
	}
}
