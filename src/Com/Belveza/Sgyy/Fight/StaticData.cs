/*
 * Holds fight tuning constants as public static fields, plus two lookup tables that stay empty
 * until initData fills them.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
    public class StaticData
    {
        //命中参数
        public static double PHYSICAL_HIT_RATE = 0.2;
        /// <summary>
        /// Used by ManagerHero's miss checks: with 0.2, a defender stat equal to the attacker's
        /// divides the hit threshold by 1.2.
        /// </summary>
        public static double MAGICAL_HIT_RATE = 0.2;

        //等级补正参数
        public static double LEVEL_ADD = 0.1;

        //等级差缓释参数
        public static double LEVEL_DIFF = 0.15;

        //攻击应对系数
        public static double PHYSICAL_REDUCE = 0.008;
        public static double MAGICAL_REDUCE = 0.008;

        //兵种压制系数
        public static double ARMY_RESTRAINT = 0.05;

        //普攻系数
        public static double NORMAL_ATTACK = 1.0;

        //部队系数
        public static double MAX_TROOPS1 = 10;
        public static double MAX_TROOPS2 = 300;

        //技能伤害系数
        public static double PHYSICAL_SKILL_ATTACK1 = 1.0;
        public static double PHYSICAL_SKILL_ATTACK2 = 1.00;
        public static double PHYSICAL_SKILL_ATTACK3 = 1.00;
        public static double PHYSICAL_BIGSKILL_ATTACK1 = 0.80;
        public static double PHYSICAL_BIGSKILL_ATTACK2 = 0.80;
        public static double PHYSICAL_BIGSKILL_ATTACK3 = 0.80;

        public static double MAGICAL_SKILL_ATTACK1 = 1.0;
        public static double MAGICAL_SKILL_ATTACK2 = 1.00;
        public static double MAGICAL_SKILL_ATTACK3 = 1.00;
        public static double MAGICAL_BIGSKILL_ATTACK1 = 0.80;
        public static double MAGICAL_BIGSKILL_ATTACK2 = 0.80;
        public static double MAGICAL_BIGSKILL_ATTACK3 = 0.80;

        public static double CURE_SKILL_ATTACK1 = 0.45;

        //普攻序列， 六种序列
        public static Dictionary<int, int[]> NORMAL = new Dictionary<int, int[]>();

        //开启技能标志，1级，10级，20级，40级
        public static Dictionary<int, int> ACTIVE_SKILL_BYLEVEL = new Dictionary<int, int>();

        //开启所有英雄技能，上场时就有技能和必杀
        public static bool ACTIVE_ALL_SKILLS = false;

        /// <summary>
        /// Clears before adding, so repeated calls do not throw on the duplicate keys that
        /// Dictionary.Add rejects.
        /// </summary>
        public static void initData()
        {
            NORMAL.Clear();
            // Keys 1-5 list right-side positions starting with the key plus five, and keys 6-10
            // list left-side positions starting with the key minus five; the remaining positions
            // follow in ascending order.
            NORMAL.Add(1, new int[] { 6, 7, 8, 9, 10 });
            NORMAL.Add(2, new int[] { 7, 6, 8, 9, 10 });
            NORMAL.Add(3, new int[] { 8, 6, 7, 9, 10 });
            NORMAL.Add(4, new int[] { 9, 6, 7, 8, 10 });
            NORMAL.Add(5, new int[] { 10, 6, 7, 8, 9 });
            NORMAL.Add(6, new int[] { 1, 2, 3, 4, 5 });
            NORMAL.Add(7, new int[] { 2, 1, 3, 4, 5 });
            NORMAL.Add(8, new int[] { 3, 1, 2, 4, 5 });
            NORMAL.Add(9, new int[] { 4, 1, 2, 3, 5 });
            NORMAL.Add(10, new int[] { 5, 1, 2, 3, 4 });

            ACTIVE_SKILL_BYLEVEL.Clear();
            // Keyed 1 to 4, with the levels named in the comment above as values.
            ACTIVE_SKILL_BYLEVEL.Add(1, 1);
            ACTIVE_SKILL_BYLEVEL.Add(2, 10);
            ACTIVE_SKILL_BYLEVEL.Add(3, 20);
            ACTIVE_SKILL_BYLEVEL.Add(4, 40);
        }
    }
}
