/*
 * Skill definition: code, name, effect texts, intros, active rounds, use points, buff type, AI
 * rule, trigger rate, cooldown, sounds, and parallel effect arrays. The static getBuffCode maps a
 * skill code to its configured buffType through the shared DataManager skill table.
 */
namespace Com.Belveza.Sgyy.Fight
{
	public class SkillData
	{

		/**
		 * 编码
		 */
		public string skillCode;

		/**
		 * 技能名称
		 */
		public string skillName;

		/**
		 * 技能效果
		 */
		public string skillEffect;

		/**
		 * 配置的文本效果
		 */
		public string[] skillTextEffect;
		
		/**
		 * 简介
		 */
		public string intro;
		
		/**
		 * buff效果简介
		 */
		public string introBuff;
		
		/**
		 * 技能生效回合数
		 */
		public int affectRounds;

		/**
		 * 主动技能使用点数
		 */
		public int usePoint;
		
		/**
		 * buff类型
		 */
		public string buffType;
		/**
		 * ai使用概率
		 */
		public string aiRule;
		
		public string reflectFindHero;
		public string reflectByHeroAttribute;
		public string reflectByValue;


		/*
		 * 效果
		 */
		public string[] affectFunctions;//效果发生的目标
		public string[] reflectHeroAttributes;//反射函数，给英雄char，且可执行函数
		public int[] intValues;//效果内部数值
		public int[] percentValues;//作用比例数值

		/**
		 * 出发几率
		 */
		
		public int skillRate;
		
		/**
		 * 冷却回合数
		 */
		public int cdRounds;

		//攻击声音
		public string attackSound;
		public string bigSkillSound;

		public SkillData ()
		{
		}

		public static string getBuffCode(string skillCode)
		{
			// Looks the code up in DataManager.instance.skillList and returns that entry's
			// buffType.
			if(mmvc.manager.DataManager.instance.skillList.ContainsKey(skillCode))
			{
				SkillData sk = mmvc.manager.DataManager.instance.skillList[skillCode];
				return sk.buffType;
			}
			// Codes not in skillList come back unchanged.
			return skillCode;
		}
		
		
	}
}
