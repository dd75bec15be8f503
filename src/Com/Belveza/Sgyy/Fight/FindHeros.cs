/*
 * Picks the board positions that a skill, a fate or a basic attack affects. findHerosPosition is
 * the single entry point. It copies the hero dictionary without heroes whose troopsNumber is zero
 * or below, then uses reflection to call the method named "get" plus the requested finder name,
 * giving every finder the same five arguments. Finders work out a team either from the leftSide
 * flag or, when that flag is null, from the acting position; oppoSide treats positions up to 5 as
 * the left team. HeroAttributeComparator orders positions by a named int attribute, for the max
 * and min picks here and for the speed ordering in InitFight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class FindHeros
    {
        public FindHeros()
        {
        }

        //根据方法名选出对应的武将
        public List<int> findHerosPosition(string methodName, Dictionary<int, HeroData> currentHeros, FateData fate,
                bool? leftSide, SkillData skill, int? position)
        {
            List<int> AffectHeroKeys = null;
            // Callers must give a side, a position, or both. Some finders read only one of them
            // and cast it: getSelf and getStandard cast position, and getRelatedHeros casts
            // leftSide.
            if (leftSide == null && position == null)
            {
                throw new Exception("left side 和 position 均为空");
            }

            //把死去的武将排除再根据阵营或是技能获得武将
            Dictionary<int, HeroData> currentHeros1 = new Dictionary<int, HeroData>();
            // Filling a new dictionary means every finder works on a copy that holds only heroes
            // with troops above zero, so getBetray's Remove never touches the caller's map.
            foreach (var d in currentHeros)
            {
                if (d.Value.troopsNumber <= 0)
                {
                    continue;
                }
                currentHeros1.Add(d.Key, d.Value);
            }

            //调用其他方法
            Type type = GetType();
            // methodName must match a finder below exactly, e.g. "Standard" resolves to
            // getStandard. This GetMethod overload searches public members only, so the private
            // helpers are never found, and the parameter types must match this five-type list.
            MethodInfo methodInfo = type.GetMethod("get" + methodName,
                    new Type[] { typeof(Dictionary<int, HeroData>), typeof(FateData), typeof(bool?), typeof(SkillData), typeof(int?) });
            AffectHeroKeys = (List<int>)methodInfo.Invoke(this, new object[] { currentHeros1, fate, leftSide, skill, position });
            return AffectHeroKeys;
        }

        /// <summary>
        /// Returns the leftSide flag of the opposing team. A given side is negated; otherwise
        /// position decides, e.g. position 3 gives false (the enemy is the right team) and position
        /// 8 gives true.
        /// </summary>
        private bool oppoSide(bool? leftSide, int? position)
        {
            if (leftSide == null)
            {
                if (position.Value <= 5)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                if (leftSide == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Takes the team map from the side flag when there is one, otherwise from the actor's
        /// position through FightSide; when both are given, leftSide wins and position is ignored.
        /// </summary>
        private Dictionary<int, HeroData> getSide(Dictionary<int, HeroData> map, bool? leftSide, int? position)
        {
            if (leftSide != null)
            {
                return FightSide.getMapBySide((bool)leftSide, map);
            }
            else
            {
                return FightSide.getMapByPosition((int)position, map);
            }
        }

        //根据对应位置上的武将
        public List<int> getOpposite(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            List<int> list = new List<int>();
            // Mirrors the position onto the other team by adding or subtracting 5, e.g. 7 maps to
            // 2 and 3 maps to 8; the list stays empty when no living hero stands there.
            int opposePosition = 0;
            if (position > 5)
                opposePosition = (int)(position - 5);
            else
                opposePosition = (int)(position + 5);
            if (map.ContainsKey(opposePosition))
            {
                list.Add(opposePosition);
            }
            return list;
        }

        //根据我方所有武将
        public List<int> getOurTeam(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            List<int> list = new List<int>();
            Dictionary<int, HeroData> tempMap = this.getSide(map, leftSide, position);
            foreach (var d in tempMap)
            {
                list.Add(d.Key);
            }
            return list;
        }

        //根据对方所有武将
        public List<int> getEnemyTeam(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            List<int> list = new List<int>();
            // getSide gets the computed enemy flag and a null position, so the team always comes
            // from FightSide.getMapBySide.
            bool bl = this.oppoSide(leftSide, position);
            Dictionary<int, HeroData> tempMap = this.getSide(map, bl, null);
            foreach (var d in tempMap.Keys)
            {
                list.Add(d);
            }
            return list;
        }

        public List<int> getRelatedHeros(Dictionary<int, HeroData> allheros, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            List<int> list = new List<int>();
            // Both leftSide and fate must be non-null here; a position is added for each fate hero
            // code equal to its hero's heroCode.
            Dictionary<int, HeroData> map = FightSide.getMapBySide((bool)leftSide, allheros);
            foreach (var p in map)
            {
                foreach(var code in fate.getHeroCodes())
                {
                    if (p.Value.heroCode == code)
                    {
                        list.Add(p.Key);
                    }
                }
            }
            return list;
        }

        //自己
        public List<int> getSelf(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            List<int> list = new List<int>();
            // Returns the actor's own position without checking the map, so it comes back even for
            // a hero that the troop filter removed.
            list.Add((int)position);
            return list;
        }

        //普通攻击找武将
        public List<int> getStandard(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            List<int> list = new List<int>();
            // StaticData.NORMAL holds, for each attacking position, target positions in priority
            // order. The first one still alive is taken and the loop stops, so at most one
            // position comes back, or none when every listed target is gone.
            int[] standardAttack = StaticData.NORMAL[(int)position];
            if (standardAttack.Length > 0)
            {
                foreach (int i in standardAttack)
                {
                    if (map.ContainsKey(i))
                    {
                        list.Add(i);
                        break;
                    }
                }
            }
            return list;
        }

        public List<int> getByOurAbility(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            Dictionary<int, HeroData> tempMap = this.getSide(map, leftSide, position);
            List<int> list = this.getByAbility(tempMap, skill);
            return list;
        }

        public List<int> getByEnemyAbility(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            bool bl = this.oppoSide(leftSide, position);
            // bl is never null, so getSide selects by side even though position is passed along.
            Dictionary<int, HeroData> tempMap = this.getSide(map, bl, position);
            List<int> list = this.getByAbility(tempMap, skill);
            return list;
        }

        /// <summary>
        /// When reflectByValue is "max" or "min" (any case), returns the single position with the
        /// highest or lowest value of the attribute named by reflectByHeroAttribute. Any other
        /// reflectByValue returns every position whose field value, as text, equals it exactly.
        /// </summary>
        private List<int> getByAbility(Dictionary<int, HeroData> map, SkillData skill)
        {
            List<int> list = new List<int>();
            bool getTopOne = false;
            if (skill.reflectByValue != null && (skill.reflectByValue.ToLower() == "max" || skill.reflectByValue.ToLower() == "min"))
            {
                getTopOne = true;
            }

            Type type = typeof(HeroData);
            // In the matching branch the attribute must be a public field of HeroData; only the
            // comparator falls back to a property.
            FieldInfo fi = type.GetField((skill.reflectByHeroAttribute));
            foreach (var h in map)
            {
                if (getTopOne)
                {
                    list.Add(h.Key);
                }
                else
                {
                    if (fi.GetValue(h.Value) == null)
                    {
                        continue;
                    }
                    // Adding an empty string turns the boxed value into its ToString text, e.g. an
                    // int field holding 3 becomes "3" and matches reflectByValue "3"; the
                    // comparison is case-sensitive.
                    string str = fi.GetValue(h.Value) + string.Empty;
                    if (skill.reflectByValue.Equals(str))
                    {
                        list.Add(h.Key);
                    }
                }
            }
            List<int> listRe = new List<int>();
            if (getTopOne)
            {
                // The keys are copied, sorted with the comparator, and the first one is taken,
                // e.g. speeds 80, 120 and 95 with "max" put the 120 hero first; a single key needs
                // no sort.
                int[] array1 = new int[map.Count];
                map.Keys.CopyTo(array1, 0);
                if (array1.Length > 1)
                {
                    Array.Sort(array1, new HeroAttributeComparator(map, skill.reflectByHeroAttribute, skill.reflectByValue));
                }
                listRe.Add(array1[0]);
            }
            else
            {
                listRe.AddRange(list);
            }
            return listRe;
        }

        public List<int> getBetray(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {
            List<int> list = new List<int>();
            Dictionary<int, HeroData> tempMap = this.getSide(map, leftSide, position);
            // Dropping the actor's own position leaves only its allies as candidates; if none
            // remain, the actor itself is the target.
            tempMap.Remove((int)position);
            if (tempMap.Count == 0)
            {
                list.Add((int)position);
            }
            else
            {
                // rd counts down over the keys in dictionary order, and the key where it reaches
                // zero is chosen, so rd works as a 1-based index into the remaining allies, e.g.
                // rd 2 picks the second key.
                int rd = Util.randomInt(1, tempMap.Count);
                foreach (var k in tempMap.Keys)
                {
                    rd--;
                    if (rd == 0)
                    {
                        list.Add(k);
                        break;
                    }
                }
            }
            return list;
        }
        public List<int> getEnemyRandomThree(Dictionary<int, HeroData> map, FateData fate, bool? leftSide, SkillData skill, int? position)
        {

            List<int> teamList = new List<int>();
            bool bl = this.oppoSide(leftSide, position);
            Dictionary<int, HeroData> tempMap = this.getSide(map, bl, null);
            foreach (var d in tempMap.Keys)
            {
                teamList.Add(d);
            }
            // With three or fewer enemies alive, all of them come back in map order and nothing is
            // drawn.
            if (teamList.Count <= 3)
            {
                return teamList;
            }
            List<int> newList = new List<int>();
            for (int i = 0; i < 3; i++)
            {
                // Each drawn position is removed from teamList, so the three results are distinct
                // and the index range shrinks by one each pass.
                int idx = Util.randomInt(0, teamList.Count - 1);
                newList.Add(teamList[idx]);
                teamList.RemoveAt(idx);
            }
            return newList;
        }
    }
    /// <summary>
    /// Orders hero positions by an int attribute of the heroes they map to in the given dictionary;
    /// sortFlag "max" sorts highest first and anything else lowest first.
    /// </summary>
    public class HeroAttributeComparator : IComparer<int>
    {
        string heroAttribute;
        string sortFlag;
        Dictionary<int, HeroData> list;

        public HeroAttributeComparator(Dictionary<int, HeroData> list, string heroAttribute, string sortFlag)
        {
            this.list = list;
            this.heroAttribute = heroAttribute;
            this.sortFlag = sortFlag;
        }

        public int Compare(int i1, int i2)
        {
            // Both positions must be keys of the dictionary, because these lookups run before the
            // try block.
            HeroData one = list[i1];
            HeroData two = list[i2];
            try
            {
                Type type = typeof(HeroData);
                FieldInfo fi = type.GetField(heroAttribute);
                int attribute1 = 0, attribute2 = 0;
                // The attribute is read as a public field first, and as a property when no such
                // field exists; either one must hold an int, since the unboxing casts fail for any
                // other type.
                if (fi != null)
                {
                    attribute1 = (int)fi.GetValue(one);
                    attribute2 = (int)fi.GetValue(two);
                }
                else
                {
                    PropertyInfo pi = type.GetProperty(heroAttribute);
                    attribute1 = (int)pi.GetValue(one, null);
                    attribute2 = (int)pi.GetValue(two, null);
                }

                //降序
                if (sortFlag.ToLower() == "max")
                {
                    // The reversed difference sorts in descending order, e.g. values 80 and 120
                    // give 40, which places the 120 hero first.
                    return attribute2 - attribute1;
                }
                //升序
                else
                {
                    return attribute1 - attribute2;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a missing member, a non-int value or a null sortFlag, is
                // logged as a warning and the pair counts as equal.
                Debug.LogWarning(e.Message);
            }
            return 0;
        }
    }
}
