/*
 * Static combat arithmetic: caps on healing and damage, and multipliers for critical hits, level,
 * defence, level gap and army type. Each multiplier equals 1 when it has no effect.
 */
namespace Com.Belveza.Sgyy.Fight
{
    public class FightFormula
    {
        /// <summary>
        /// 执行被打对象的结果
        /// </summary>
        public static int realCure(HeroData hero, int cureValue)
        {
            // Healing is capped at the missing troops: with 900 of 1000 troops, a cure of 300
            // yields 100.
            int finalCureValue = cureValue;
            if (cureValue > (hero.maxTroopsNumber - hero.troopsNumber))
            {
                finalCureValue = hero.maxTroopsNumber - hero.troopsNumber;
            }
            return finalCureValue;

        }

        public static int realDamage(HeroData hero, int damage)
        {
            int finalDamage = damage;
            // Damage is capped at the remaining troops: 80 damage against 50 troops yields 50.
            if (damage > hero.troopsNumber)
            {
                finalDamage = hero.troopsNumber;
            }
            return finalDamage;
        }

        /// <summary>
        /// 暴击比例
        /// </summary>
        /// <param name="hero"></param>
        /// <returns></returns>
        public static double critcalAdd(HeroData hero)
        {
            // A rate of zero or below never crits and skips the random draw.
            if (hero.criticalRate <= 0) return 1;

            //计算暴击公式
            double baozhongPR = (float)(hero.criticalRate) / (80 + hero.criticalRate);
            
            if (Util.randomDouble() < baozhongPR)
				return 1.5;
            else 
                return 1;
        }

        /// <summary>
        /// 计算与英雄等级相关的数值加成，等级加1，加成数值加1%
        /// </summary>
        /// <param name="hero"></param>
        /// <returns></returns>
        public static double levelAdd(HeroData hero)
        {
            // Grows linearly with level; level 0 gives exactly 1.
            double levelAdd = 1d + (float)hero.heroLevel * StaticData.LEVEL_ADD;
            return levelAdd;
        }

        /// <summary>
        /// 计算物理减伤
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public static double physicalReduce(HeroData hero)
        {
            if (hero.physicalDefense <= 0) return 1d;

            // Defence of 0 or below gives 1; when defence times PHYSICAL_REDUCE equals 1 the
            // factor is 0.5, halving the value.
            double physicalReduce = 1d/ ((float)hero.physicalDefense * StaticData.PHYSICAL_REDUCE + 1d);
            return physicalReduce;
        }

        /// <summary>
        /// 计算魔法减伤
        /// </summary>
        /// <param name="h"></param>
        /// <returns></returns>
        public static double magicalReduce(HeroData hero)
        {
            if (hero.magicalDefense <= 0) return 1d;

            // Same curve as physicalReduce, using MAGICAL_REDUCE.
            double magicalReduce = 1d/((float)hero.magicalDefense * StaticData.MAGICAL_REDUCE + 1d);

            return magicalReduce;
        }

        /// <summary>
        /// 等级差异，等级差1，减少5%伤害，计算时不考虑#行，最低5%
        /// </summary>
        /// <param name="h1">攻击者</param>
        /// <param name="h2">被攻击者</param>
        /// <param name="position">按此英雄的封面算的行</param>
        /// <returns></returns>
        public static double levelDiff(HeroData h1, HeroData h2, int position)
        {
            // Only a lower-level attacker is penalised; equal or higher level gives 1. The penalty
            // grows by LEVEL_DIFF per level of gap and is floored at 0.05.
            if (h1.heroLevel < h2.heroLevel)
            {
                double levelDiff = 1d - (float)(h2.heroLevel - h1.heroLevel) * StaticData.LEVEL_DIFF;
                if (levelDiff < 0.05d)
                {
                    return 0.05d;
                }
                return levelDiff;
            }
            return 1d;

        }

        /// <summary>
        /// 兵种克制，当前为每克制兵种1次，提升攻防5%
        /// </summary>
        /// <param name="h1"></param>
        /// <param name="h2"></param>
        /// <returns></returns>
        public static double armyRestraint(HeroData h1, HeroData h2)
        {
            return FightFormula.armyRestraint(h1.armyType, h2.armyType);
        }

        /// <summary>
        /// 兵种克制，当前为每克制兵种1次，提升攻防5%
        /// </summary>
        /// <param name="h1"></param>
        /// <param name="h2"></param>
        /// <returns></returns>
        public static double armyRestraint(int armyType1, int armyType2)
        {
            double k1 = 1d;
            // Army types form a cycle of four. A difference of 1 or -3 lowers the factor by
            // ARMY_RESTRAINT, -1 or 3 raises it, and 0 or ±2 gives 1. For example, types 1 and 2
            // give -1, a raise.
            int below = armyType1 - armyType2;
             if (below == 1 || below == -3) k1 -= StaticData.ARMY_RESTRAINT;
            else if (below == -1 || below == 3) k1 += StaticData.ARMY_RESTRAINT;
           
            return k1;
        }
    }
}
