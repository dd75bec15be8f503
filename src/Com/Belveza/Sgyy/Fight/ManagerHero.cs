/*
 * Stateless helpers over HeroData for the fight: a reflection-based attribute change used by
 * buffs, stepping through a hero's attack-skill sequence, clamping damage and healing to troop
 * counts, applying troop changes and rolling hit or miss from stat ratios.
 */
using mmvc.manager;
using System;
using Com.Belveza.Sgyy.Fight;
using System.Reflection;

namespace Com.Belveza.Sgyy.Fight
{
    public class ManagerHero
    {   
        public HeroData updateAttribute(HeroData originalHero, HeroData currentHero, string affectKey, int intValue, int percentValue)
        {
            Type fieldtype = typeof(HeroData);

            // affectKey must be the exact, case-sensitive name of a public int field of HeroData;
            // GetField returns null otherwise.
            FieldInfo fieldInfo = fieldtype.GetField(affectKey);
            
            int affectValue = fieldInfo.GetValue(currentHero) != null ? (int)fieldInfo.GetValue(currentHero) : 0;
            
            // A non-zero integer value wins; otherwise the percent applies to the original hero's
            // value with integer division, so an original 200 at 15 percent adds 30.
            if (intValue != 0)
            {
                affectValue += intValue;
            }
            else
            {
                int originalValue = fieldInfo.GetValue(originalHero) != null ? (int)fieldInfo.GetValue(originalHero) : 0;
                
                affectValue += (originalValue * percentValue) / 100;
            }

            // currentHero is changed in place; the returned reference is that same object.
            fieldInfo.SetValue(currentHero, affectValue);

            return currentHero;
        }

        /// <summary>
        /// attackSkillSeqs holds 1-based slots into skills, with 0 meaning no skill: seqs {1, 0, 2}
        /// select skills[1] at index 2 and return null at index 1.
        /// </summary>
        public SkillData judgeAttackSKill(HeroData h1)
        {
            int[] skillSeqs = h1.attackSkillSeqs;

            int? skillIndex = h1.currentAttackSkillIndex;

            if (skillIndex == null || skillSeqs == null)
            {
                return null;
            }

            if (skillSeqs[(int)skillIndex] == 0)
            {
                return null;
            }

            SkillData skill = DataManager.instance.skillList[h1.skills[skillSeqs[(int)skillIndex] - 1]];

            return skill;
        }

        public void moveCurrentSkillIndex(HeroData h1)
        {
            int[] skillSeqs = h1.attackSkillSeqs;

            // A null index counts as 0, and stepping past the last entry wraps to 0: with three
            // entries, 2 goes to 0.
            int index = h1.currentAttackSkillIndex != null ? (int)h1.currentAttackSkillIndex : 0;
            
            index++;

            if (index > skillSeqs.Length - 1)
            {
                h1.currentAttackSkillIndex = 0;
            }
            else
            {
                h1.currentAttackSkillIndex = index;
            }
        }

        /// <summary>
        /// 100 is neutral, and the factor moves opposite to the input with no clamp: 120 gives 0.8
        /// and 70 gives 1.3.
        /// </summary>
        public double generateDamageChange(int changeValue)
        {
            double factor = 1;

            if (changeValue > 100)
            {
                factor -= ((changeValue - 100) / 100.0);
            }
            else if (changeValue < 100)
            {
                factor += ((100 - changeValue) / 100.0);
            }
            return factor;
        }

        /// <summary>
        /// 回血，配置需要取整
        /// </summary>
        /// <param name="hero"></param>
        /// <param name="cureValue"></param>
        /// <returns></returns>
        public int generateRealCureValue(HeroData hero, int cureValue)
        {
            int damage = cureValue;

            // Healing is capped at the missing troops: max 1000, current 950 and a cure of 80 give
            // 50.
            if (cureValue > hero.maxTroopsNumber - hero.troopsNumber)
            {
                damage = hero.maxTroopsNumber - hero.troopsNumber;
            }

            return damage;
        }

        /// <summary>
        /// 受伤
        /// </summary>
        /// <param name="hero"></param>
        /// <param name="damage"></param>
        /// <returns></returns>
        public int generateRealDamage(HeroData hero, int damage)
        {
            int real = damage;

            // Damage is capped at the remaining troops.
            if (damage > hero.troopsNumber)
            {
                real = hero.troopsNumber;
            }

            return real;
        }

        public HeroData updateTroopsNumber(HeroData h2, double damage)
        {
            // Truncates the double toward zero before subtracting, so 12.9 removes 12 and a
            // negative value adds troops; there is no clamp.
            int realDamage = h2.troopsNumber - (int)damage;

            h2.troopsNumber = realDamage;

            return h2;
        }

        public bool checkIsDead(HeroData h2)
        {
            if (h2.troopsNumber <= 0)
            {
                return true;
            }

            return false;
        }

        public bool judgePhysicalHeroMiss(SkillData skill, HeroData h1, HeroData h2)
        {
            int attack1 = h1.strength;
            int dodge2 = h2.strength;

            // Stats at or below zero count as 1, so the ratio never divides by zero.
            if (attack1 <= 0) attack1 = 1;
            if (dodge2 <= 0) dodge2 = 1;

            bool isMiss = false;

            double skillHitRate = (skill.skillRate + h1.addSkillRate) / 100;

            // The threshold shrinks as the defender's strength grows relative to the attacker's.
            // With equal stats and a skill rate of 100 it is 1 / 1.2, about 0.83, and a random
            // draw above it is a miss.
            double missRate = skillHitRate / ((float)dodge2 / (float)attack1 * StaticData.PHYSICAL_HIT_RATE + 1);

            if (Util.randomDouble() > missRate)
            {
                isMiss = true;
            }
            return isMiss;
        }

        public bool judgeMagicHeroMiss(SkillData skill, HeroData h1, HeroData h2)
        {
            // Same rule as judgePhysicalHeroMiss, using intelligence and MAGICAL_HIT_RATE.
            int attack1 = h1.intelligence;
            int dodge2 = h2.intelligence;

            if (attack1 <= 0) attack1 = 1;
            if (dodge2 <= 0) dodge2 = 1;

            bool isMiss = false;

            double skillHitRate = (skill.skillRate + h1.addSkillRate) / 100;

            double missRate = skillHitRate / ((float)dodge2 / (float)attack1 * StaticData.MAGICAL_HIT_RATE + 1);

            double temp = Util.randomDouble();

            if (temp > missRate)
            {
                isMiss = true;
            }

            return isMiss;
        }
    }
}
