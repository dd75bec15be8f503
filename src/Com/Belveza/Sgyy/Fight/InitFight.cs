/*
 * Prepares the heroes in a FightData before a fight, changing its current-hero dictionary in
 * place. Setup runs in a fixed order. Active skills are trimmed by hero level unless
 * StaticData.ACTIVE_ALL_SKILLS is set, fate bonuses are applied for each side, passive skills are
 * applied, the heroes are reordered by speed, and last, troop counts are set from leadership and
 * level. Fates and passives pick their targets through the shared FindHeros and change attributes
 * through FightData's ManagerHero, passing the original and the current copy of each hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using mmvc.manager;
namespace Com.Belveza.Sgyy.Fight
{
    public class InitFight
    {
        private FightData fightData;
        public InitFight(FightData fightData)
        {
            this.fightData = fightData;
        }

        public Dictionary<int, HeroData> initHerosBeforeFight()
        {
            // Skills are trimmed before passives load, so only the passive skills a hero keeps at
            // its level take effect. Speed sorting and troop counting come after fates and
            // passives, so they use any speed or leadership those bonuses changed.
            generateTroopsNumber(false);

            if (!StaticData.ACTIVE_ALL_SKILLS)
            {
                loadActiveSkills();
            }
            loadFate();
            loadAllPassiveSkill();

            sortBySpeed();
            generateTroopsNumber(true);
            return null;
        }
        //加载命格
        private void loadFate()
        {
            //左边
            List<FateData> leftFates = this.getAffectFates(true);
            this.updateHerosByFate(leftFates, true);
            //右边
            List<FateData> rightFates = this.getAffectFates(false);
            this.updateHerosByFate(rightFates, false);
        }

        private List<FateData> getAffectFates(bool leftSide)
        {
            // Hero codes come from all current heroes on the side, because no troop filter applies
            // here.
            List<string> currHeroCodes = FightSide.getHeroCodeBySide(leftSide, this.fightData.getCurrentHeros());
            List<FateData> validFates = new List<FateData>();
            foreach (var f in DataManager.instance.fateList)
            {
                List<string> fateHeros = new List<string>();
                foreach (var hc in f.getHeroCodes())
                {
                    fateHeros.Add(hc);
                }
                int num = 0;
                foreach (var fh in fateHeros)
                {
                    //当前阵容里包含此命格中的武将则添加此命格
                    if (currHeroCodes.Contains(fh))
                    {
                        num++;
                    }
                }
                // A fate counts only when every one of its hero codes is on the side, e.g. a fate
                // naming three heroes needs all three present; a fate that lists no heroes
                // matches, since 0 equals 0.
                if (num == fateHeros.Count)
                {
                    validFates.Add(f);
                }
            }
            return validFates;
        }

        //根据速度排序
        private void sortBySpeed()
        {
            // Sorts the positions fastest first, e.g. speeds 90, 150 and 120 put the positions in
            // the order 150, 120, 90. Heroes with equal speed may come in either order, because
            // Array.Sort is not stable.
            HeroAttributeComparator comparator = new HeroAttributeComparator(this.fightData.getCurrentHeros(), "speed", "max");
            Dictionary<int, HeroData> newMap = new Dictionary<int, HeroData>();
            int[] array1 = new int[this.fightData.getCurrentHeros().Count];
            this.fightData.getCurrentHeros().Keys.CopyTo(array1, 0);
            Array.Sort(array1, comparator);
            foreach (var i in array1)
            {
                newMap.Add(i, this.fightData.getCurrentHeros()[i]);
            }
            // The same dictionary object is cleared and refilled in sorted order instead of being
            // replaced, so enumerating it afterwards walks the heroes fastest first.
            this.fightData.getCurrentHeros().Clear();
            foreach (var j in newMap)
            {
                this.fightData.getCurrentHeros().Add(j.Key, j.Value);
            }
            newMap.Clear();
            newMap = null;
        }

        private static string[] takeSkills(string[] skills, int count)
        {
            // Copies the first count skills, or all of them when there are fewer, e.g. three
            // skills with count 4 give all three.
            int n = Math.Min(count, skills.Length);
            string[] result = new string[n];
            Array.Copy(skills, result, n);
            return result;
        }

        //根据武将等级加载主动技
        private void loadActiveSkills()
        {
            foreach (var k in this.fightData.getCurrentHeros())
            {
                HeroData hero = k.Value;
                if (hero.skills == null || hero.skills.Length < 1)
                {
                    continue;
                }
                string[] newSkills = null;
                // Skills are unlocked by level: 1 below 10, 2 below 20, 3 below 40, and 4 from 40
                // up. Whenever a level band asks for more skills than the hero has, the hero
                // keeps all the skills it has.
                if (hero.heroLevel < 10)
                {
                    newSkills = takeSkills(hero.skills, 1);
                }
                else if (hero.heroLevel < 20)
                {
                    newSkills = takeSkills(hero.skills, 2);
                }
                else if (hero.heroLevel < 40)
                {
                    newSkills = takeSkills(hero.skills, 3);
                }
                else
                {
                    newSkills = takeSkills(hero.skills, 4);
                }
                // The hero's skill array is replaced by the shorter copy, so later steps,
                // including loadAllPassiveSkill and skill choice in ManagerAction, see only the
                // kept skills.
                hero.skills = newSkills;
            }
        }
        /// <summary>
        /// 加载所有被动技能 
        /// </summary>
        private void loadAllPassiveSkill()
        {
            foreach (var h in this.fightData.getCurrentHeros())
            {
                int key = h.Key;
                HeroData hero = h.Value;
               
                if (hero.skills != null && hero.skills.Length > 0)
                {
                    foreach (var s in hero.skills)
                    {
                        if (DataManager.instance.skillList.ContainsKey(s))
                        {
                            SkillData skill = DataManager.instance.skillList[s];
                            // A skill counts as passive when affectRounds is 999; skill codes
                            // missing from DataManager's skillList are skipped.
                            if (skill.affectRounds == 999)
                            {
                                this.updateByPassiveSkill(skill, key);
                            }
                        }
                    }
                }
            }
        }

        private void updateByPassiveSkill(SkillData skill, int key)
        {
            // Effect index i applies reflectHeroAttributes[i] with intValues[i] and with
            // percentValues[i], or 0 when percentValues is null, so these arrays must be at least
            // as long as affectFunctions.
            for (int i = 0; i < skill.affectFunctions.Length; i++)
            {
                // Targets are looked up again for every effect, with no side flag and the owner's
                // position, so the team comes from the position. Each target position must exist
                // in both the original and the current hero maps.
                List<int> affectHeroKeys = fightData.getFindHeros().findHerosPosition(skill.reflectFindHero, this.fightData.getCurrentHeros(),
                    null, null, skill, key);
                if (affectHeroKeys != null)
                {
                    foreach (var p in affectHeroKeys)
                    {
                        this.fightData.getManagerHero().updateAttribute(this.fightData.getOriginalHeros()[p],
                            this.fightData.getCurrentHeros()[p],
                            skill.reflectHeroAttributes[i], skill.intValues[i],
                            skill.percentValues == null ? 0 : skill.percentValues[i]);
                    }
                }
            }
        }

        private void updateHerosByFate(List<FateData> fates, bool leftSide)
        {
            foreach (var f in fates)
            {
                string[] reflectHeros = f.getReflectFindHeros();
                int[] intValues = f.getIntValues();
                int[] percentValues = f.getPercentValues();
                string[] attributes = f.getReflectHeroAttributes();
                // The fate's arrays run in parallel: index i pairs a finder name with an attribute
                // and its flat and percent amounts, and a missing value array counts as 0.
                for (int i = 0; i < reflectHeros.Length; i++)
                {
                    string reflectHero = reflectHeros[i];
                    int intValue = intValues == null ? 0 : intValues[i];
                    int percentValue = percentValues == null ? 0 : percentValues[i];
                    string attribute = attributes[i];
                    // The side flag is given, so finders pick the team by side rather than by the
                    // position argument.
                    List<int> heroPs = this.fightData.getFindHeros().findHerosPosition(reflectHero, this.fightData.getCurrentHeros(),
                        f, leftSide, null, 0);
                    if (heroPs != null)
                    {
                        foreach (var p in heroPs)
                        {
                            HeroData hero = this.fightData.getOriginalHeros()[p];
                            HeroData currHero = this.fightData.getCurrentHeros()[p];
                            this.fightData.getManagerHero().updateAttribute(hero, currHero, attribute
                                    , intValue, percentValue);
                        }
                    }
                }
            }
        }

        private void generateTroopsNumber(bool updateCurr)
        {
            foreach (var hero in this.fightData.getCurrentHeros().Values)
            {
                if (updateCurr)
                {
                    // Only the final call changes troops. In Pass fights, troopsNumber is read as
                    // a share out of 10000 of the new maximum, e.g. max 5000 and stored 8000 give
                    // 5000 * 8000 / 10000 = 4000.
                    if (FightLogic.instance.fightEnterType == FightEnterType.Pass)
                    {
                        hero.maxTroopsNumber = countTroopsNumber(hero.leadership, hero.heroLevel);
                        hero.troopsNumber = hero.maxTroopsNumber * hero.troopsNumber / 10000;
                    }
                    else if (FightLogic.instance.fightEnterType == FightEnterType.GuildInstance)
                    {
                        // Guild instance fights keep both troop values as they came in.
                        continue;
                    }
                    else
                    {
                        // Every other fight type starts each hero at its full computed maximum.
                        hero.maxTroopsNumber = countTroopsNumber(hero.leadership, hero.heroLevel);
                        hero.troopsNumber = hero.maxTroopsNumber;
                    }
                }
            }
        }

        public int countTroopsNumber(int leadership, int heroLevel)
        {
            // The level factor uses float division, so level 25 gives 1 + 2.5 = 3.5 rather than 3;
            // the cast to int truncates the product toward zero.
            double d = ((float)leadership * StaticData.MAX_TROOPS1 + StaticData.MAX_TROOPS2) * (1 + heroLevel / 10f);
            return (int)d;
        }
    }
}
