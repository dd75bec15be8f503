/*
 * Works out and records the outcome of one hero's turn in a fight. A turn starts with
 * prepareAction or prepareBigSkillAction. These read the hero's buff state, choose a skill or
 * none, and reset the per-turn lists. action then picks targets through FindHeros, rolls misses,
 * fills in the damage or healing for each target, updates the skill counter and applies the troop
 * changes. Skill effects run through release methods called by name through reflection. The lists
 * stay in step, so affectValues[j] and affectCrit[j] belong to affectHeros[j]. The getters expose
 * these results until clear resets them.
 */
using mmvc.manager;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
    public class ManagerAction
    {
        private FightData fightData;

        private int actor;
        /// <summary>
        /// Buff state from ManagerBuff.getState: 2 stops the turn, 1 allows skills, and 1 or 4 give
        /// a standard attack when no skill is set.
        /// </summary>
        private int state;
        private SkillData skill;
        private List<int> affectHeros;
        /// <summary>
        /// One string per target: empty when no value was set, "miss" when the hit was dodged, and
        /// otherwise a number, negative for damage and positive for healing.
        /// </summary>
        private List<string> affectValues;
        /// <summary>
        /// One flag per target: 1 when its hit or heal rolled a critical, otherwise 0.
        /// </summary>
        private List<int> affectCrit;
        private int skillNumberChange;
        private List<string> delSpecialBuffs;
        /// <summary>
        /// Set to 1 when any release method registered a buff this turn.
        /// </summary>
        private int needAddBuff;

        public ManagerAction(FightData fightData)
        {
            this.fightData = fightData;
        }

        public int getActor()
        {
            return this.actor;
        }

        public int getState()
        {
            return this.state;
        }

        public SkillData getSkill()
        {
            return this.skill;
        }

        public List<int> getAffectHeros()
        {
            return this.affectHeros;
        }

        public List<string> getAffectValues()
        {
            return this.affectValues;
        }

        public List<int> getAffectCrit()
        {
            return this.affectCrit;
        }

        public int getSkillNumberChange()
        {
            return this.skillNumberChange;
        }

        public List<string> getDelSpecialBuffs()
        {
            return this.delSpecialBuffs;
        }

        public int getNeedAddBuff()
        {
            return this.needAddBuff;
        }

        public void clear()
        {
            this.skill = null;
            this.affectHeros = null;
            // The list is emptied before the reference is dropped, so a list handed out earlier by
            // getAffectValues also becomes empty.
            if(this.affectValues != null)
            {
                this.affectValues.Clear();
            }
            this.affectValues = null;
            this.affectCrit = null;
            this.skillNumberChange = 0;
            this.delSpecialBuffs = null;
            this.needAddBuff = 0;
        }

        #region -- release damage --
        /// <summary>
        /// Uses physical damage for cavalry and infantry actors and magic damage for every other
        /// hero type, passing the effect and target indexes on unchanged.
        /// </summary>
        public void releaseDamage(int key, SkillData skill, int i, int j)
        {
            HeroData hero = this.fightData.getCurrentHeros()[key];
            if (hero.heroType == HeroType.CAVALRY || hero.heroType == HeroType.INFANTRY)
            {
                this.releasePhysical(key, skill, i, j);
            }
            else
            {
                this.releaseMagic(key, skill, i, j);
            }
        }
        #endregion

        #region -- do Action   --
        public bool prepareAction(int actor, HeroData hero)
        {
            this.actor = actor;
            this.state = this.fightData.getManagerBuff().getState(hero);
            // State 2 ends the turn before any list is reset, and the caller gets false.
            if (this.state == 2)
            {
                return false;
            }
            if (this.state == 1)
            {
                int round = this.fightData.getManagerFight().round;
                // In state 1 the second skill is used on even rounds, e.g. round 4 with skills [A,
                // B] uses B. On odd rounds, or with fewer than two skills, this.skill is left
                // unchanged, so it must already be null from clear for a normal attack to follow.
                if (round % 2 == 0 && hero.skills != null && hero.skills.Length > 1)
                {
                    this.skill = DataManager.instance.skillList[hero.skills[1]];
                }
            }
            else
            {
                // Any state other than 1 or 2 always gives a normal attack.
                this.skill = null;
            }
            this.needAddBuff = 0;
            this.affectHeros = new List<int>();
            this.affectValues = new List<string>();
            this.affectCrit = new List<int>();
            return true;
        }

        /// <summary>
        /// Uses the first skill, which needs a non-empty skill array, and only in state 1;
        /// otherwise it returns false and leaves the skill and lists untouched.
        /// </summary>
        public bool prepareBigSkillAction(int actor, HeroData hero)
        {
            this.state = this.fightData.getManagerBuff().getState(hero);
            if (this.state == 1)
            {
                this.skill = DataManager.instance.skillList[hero.skills[0]];
                this.actor = actor;
                this.needAddBuff = 0;
                this.affectHeros = new List<int>();
                this.affectValues = new List<string>();
                this.affectCrit = new List<int>();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Target lookup, miss rolls and crit flags must run before the damage step, because the
        /// release methods write into affectValues and affectCrit by target index.
        /// </summary>
        public void action()
        {
            //选择受击目标
            this.findAffectHeros();
            //判断命中或是闪避
            this.judgeAffectValueMiss();
            //生成暴击列表
            this.initAffectCrit();
            //让技能逻辑层来确定要怎样释放技能
            if (this.skill == null)
            {
                // A normal attack hits only the first position, so it needs at least one target
                // from findAffectHeros.
                this.normalAttack(this.actor, this.affectHeros[0]);
            }
            else
            {
                this.releaseSkill();
            }

            // A skill with a usePoint cost reports that cost as a negative change. Any other
            // action passes 5 to ManagerFight.updateSkillNumber and records any nonzero result.
            if (this.skill != null && this.skill.usePoint > 0)
            {
                this.skillNumberChange = -this.skill.usePoint;
                this.fightData.getCurrentHeros()[this.actor].setIsRemoveML(true);
            }
            else
            {
                HeroData hero = this.fightData.getCurrentHeros()[this.actor];
                int result = this.fightData.getManagerFight().updateSkillNumber(this.actor, 5);
                if (result != 0)
                {
                    // For positions below 5 under FightLogic control, the result is also pushed to
                    // the FightLogic hero's mlAction and the flag is set to true; every other case
                    // sets it to false.
                    if (this.actor < 5)
                    {
                        if (FightLogic.instance.isControl)
                        {
                            FightLogic.instance.getHero(this.actor).mlAction = result;
                            this.fightData.getCurrentHeros()[this.actor].setIsRemoveML(true);
                            this.skillNumberChange = result;
                        }
                        else
                        {
                            this.skillNumberChange = result;
                            this.fightData.getCurrentHeros()[this.actor].setIsRemoveML(false);
                        }
                    }
                    else
                    {
                        this.fightData.getCurrentHeros()[this.actor].setIsRemoveML(false);
                        this.skillNumberChange = result;
                    }
                }
            }
            //更新兵力数
            for (int i = 0; i < this.affectHeros.Count; i++)
            {
                HeroData hero = this.fightData.getCurrentHeros()[this.affectHeros[i]];
                // Entries that are empty, blank or "miss" change nothing. Others are parsed and
                // their negation is passed on, e.g. a stored "-120" calls updateTroopsNumber with
                // 120.
                if (this.affectValues[i] != null && !this.affectValues[i].Trim().Equals(string.Empty) && !this.affectValues[i].Equals("miss"))
                {
                    int d = int.Parse(this.affectValues[i]);
                    this.fightData.getManagerHero().updateTroopsNumber(hero, -d);
                }
                //如果发现兵力为0，则移除
                if (this.fightData.getManagerHero().checkIsDead(hero))
                {
                    // This loop removes a dead hero only from the original-hero map.
                    this.fightData.getOriginalHeros().Remove(this.affectHeros[i]);
                }
            }
        }





        /// <summary>
        /// Runs every effect of the skill on every target that did not miss, one target at a time.
        /// An effect name fun resolves to the public method "release" + fun that takes (int,
        /// SkillData, int, int), such as releasePhysical or releaseBuff. When a later effect writes
        /// affectValues[j], it replaces the value an earlier effect wrote for that target.
        /// </summary>
        public void releaseSkill()
        {
            //需要根据效果数组知道调用哪些方法
            Type type = this.GetType();
            for (int j = 0; j < this.affectValues.Count; j++)
            {
                if (this.affectValues[j].Equals("miss"))
                {
                    continue;
                }
                for (int i = 0; i < this.skill.affectFunctions.Length; i++)
                {
                    string fun = this.skill.affectFunctions[i];
                    System.Reflection.MethodInfo methodInfo = type.GetMethod("release" + fun,
                       new Type[] { typeof(int), typeof(SkillData), typeof(int), typeof(int) });
                    methodInfo.Invoke(this, new object[] { actor, skill, i, j });
                }
            }
        }

        /// <summary>
        /// Scores a basic attack on key2. Both attack values are raised to at least 1, summed, and
        /// multiplied by NORMAL_ATTACK and the level bonus. The defence factor is the mean of the
        /// physical and magical reductions, and army restraint, level difference and the crit
        /// factor are multiplied in.
        /// </summary>
        public void normalAttack(int key1, int key2)
        {
            HeroData actor = this.fightData.getCurrentHeros()[key1];
            HeroData affect = this.fightData.getCurrentHeros()[key2];
            //伤害值
            int phyAtt = actor.physicalAttackValue;
            int magAtt = actor.magicalAttackValue;
            if (phyAtt <= 0)
            {
                phyAtt = 1;
            }
            if (magAtt <= 0)
            {
                magAtt = 1;
            }
            double skillAtt = 1;
            //等级加成
            double addLevel = FightFormula.levelAdd(actor);
            //被击减伤
            double pro1 = FightFormula.physicalReduce(affect);
            double pro2 = FightFormula.magicalReduce(affect);
            double pro3 = FightFormula.levelDiff(actor, affect, key1);
            double pro4 = FightFormula.armyRestraint(actor, affect);
            //普通攻击伤害值
            double tempDamage = (phyAtt + magAtt) * StaticData.NORMAL_ATTACK * skillAtt * addLevel;
            //暴击加成
            double addCrit = FightFormula.critcalAdd(actor);
            //最终伤害
            int finalDamage = (int)(tempDamage * (pro1 + pro2) / 2
                    * pro4 * pro3 * addCrit);
            //实际减兵
            int realDelTroops = FightFormula.realDamage(affect,
                     finalDamage);
            // A basic attack has its single target in slot 0, and the value is stored negative,
            // e.g. 250 troops lost becomes "-250".
            this.affectValues[0] = -realDelTroops + string.Empty;
            // A crit factor above 1 means the crit roll succeeded, so the target's crit flag is
            // set.
            if (addCrit > 1)
            {
                this.affectCrit[0] = 1;
            }
        }

        /// <summary>
        /// Heals target j with effect i. Intelligence and magical attack are raised to at least 1
        /// and combined with intValues[i], using the big-skill constants when the skill costs
        /// points and the normal-skill constants otherwise.
        /// </summary>
        public void releaseCure(int key, SkillData skill, int i, int j)
        {
            int key2 = this.affectHeros[j];
            HeroData actor = this.fightData.getCurrentHeros()[key];
            HeroData affect = this.fightData.getCurrentHeros()[key2];

            int att = actor.intelligence;
            int magAtt = actor.magicalAttackValue;
            if (att <= 0)
            {
                att = 1;
            }
            if (magAtt <= 0)
            {
                magAtt = 1;
            }
            //等级加成
            double addLevel = FightFormula.levelAdd(actor);
            double addCrit = FightFormula.critcalAdd(actor);
            //治疗技能伤害值
            double skillAtt = 1;
            if (skill.usePoint > 0)
            {
                skillAtt = (skill.intValues[i] * StaticData.MAGICAL_BIGSKILL_ATTACK1 +
                        magAtt * StaticData.MAGICAL_BIGSKILL_ATTACK2 + att
                        * StaticData.MAGICAL_BIGSKILL_ATTACK3) * addLevel;
            }
            else
            {
                skillAtt = (skill.intValues[i] * StaticData.MAGICAL_SKILL_ATTACK1 +
                      magAtt * StaticData.MAGICAL_SKILL_ATTACK2 + att
                      * StaticData.MAGICAL_SKILL_ATTACK3) * addLevel;
            }

            // The heal is scaled by CURE_SKILL_ATTACK1, then FightFormula.realCure gives the
            // amount that is stored, kept positive.
            int cure = (int)(skillAtt * StaticData.CURE_SKILL_ATTACK1);
            int realCure = FightFormula.realCure(affect, cure);
           
            this.affectValues[j] = realCure + string.Empty;
            if (addCrit > 1)
            {
                
                this.affectCrit[j] = 1;
            }
        }

        /// <summary>
        /// Builds the same skill value as a heal, from intelligence and magical attack, then scales
        /// it by the target's magical reduction, the level difference, army restraint and the crit
        /// factor.
        /// </summary>
        public void releaseMagic(int key, SkillData skill, int i, int j)
        {
            int key2 = this.affectHeros[j];
            HeroData actor = this.fightData.getCurrentHeros()[key];
            HeroData affect = this.fightData.getCurrentHeros()[key2];

            int att = actor.intelligence;
            int magAtt = actor.magicalAttackValue;
            if (att <= 0)
            {
                att = 1;
            }
            if (magAtt <= 0)
            {
                magAtt = 1;
            }
            //等级加成
            double addLevel = FightFormula.levelAdd(actor);
            double pro1 = FightFormula.magicalReduce(affect);
            double pro2 = FightFormula.levelDiff(actor, affect, key);
            double pro3 = FightFormula.armyRestraint(actor, affect);
            //暴击加成
            double addCrit = FightFormula.critcalAdd(actor);
            //技能伤害值
            double skillAtt = 1;
            if (skill.usePoint > 0)
            {
                skillAtt = (skill.intValues[i] * StaticData.MAGICAL_BIGSKILL_ATTACK1 +
                        magAtt * StaticData.MAGICAL_BIGSKILL_ATTACK2 + att
                        * StaticData.MAGICAL_BIGSKILL_ATTACK3) * addLevel;
            }
            else
            {
                skillAtt = (skill.intValues[i] * StaticData.MAGICAL_SKILL_ATTACK1 +
                      magAtt * StaticData.MAGICAL_SKILL_ATTACK2 + att
                      * StaticData.MAGICAL_SKILL_ATTACK3) * addLevel;
            }

            //最终伤害
            int finalDamage = (int)(skillAtt * pro1
                    * pro3 * pro2 * addCrit);
            //实际减兵
            int realDelTroops = FightFormula.realDamage(affect,
                    finalDamage);
          
            this.affectValues[j] = -realDelTroops + string.Empty;
            if (addCrit > 1)
            {
                this.affectCrit[j] = 1;
            }
        }

        /// <summary>
        /// Physical counterpart of releaseMagic: strength and physical attack replace intelligence
        /// and magical attack, the PHYSICAL constants are used, and the target's physical reduction
        /// applies.
        /// </summary>
        public void releasePhysical(int key, SkillData skill, int i, int j)
        {
            int key2 = this.affectHeros[j];
            HeroData actor = this.fightData.getCurrentHeros()[key];
            HeroData affect = this.fightData.getCurrentHeros()[key2];

            int att = actor.strength;
            int phyAtt = actor.physicalAttackValue;
            if (att <= 0)
            {
                att = 1;
            }
            if (phyAtt <= 0)
            {
                phyAtt = 1;
            }
            //等级加成
            double addLevel = FightFormula.levelAdd(actor);
            double pro1 = FightFormula.physicalReduce(affect);
            double pro2 = FightFormula.levelDiff(actor, affect, key);
            double pro3 = FightFormula.armyRestraint(actor, affect);
            //技能伤害值
            double skillAtt = 1;
            if (skill.usePoint > 0)
            {
                skillAtt = (skill.intValues[i] * StaticData.PHYSICAL_BIGSKILL_ATTACK1 +
                        phyAtt * StaticData.PHYSICAL_BIGSKILL_ATTACK2 + att
                        * StaticData.PHYSICAL_BIGSKILL_ATTACK3) * addLevel;
            }
            else
            {
                skillAtt = (skill.intValues[i] * StaticData.PHYSICAL_SKILL_ATTACK1 +
                      phyAtt * StaticData.PHYSICAL_SKILL_ATTACK2 + att
                      * StaticData.PHYSICAL_SKILL_ATTACK3) * addLevel;
            }
            //暴击加成
            double addCrit = FightFormula.critcalAdd(actor);
             

            //最终伤害
            int finalDamage = (int)(skillAtt * pro1
                    * pro2 * pro3 * addCrit);
            //实际减兵
            int realDelTroops = FightFormula.realDamage(affect,
                    finalDamage);
          
            this.affectValues[j] = -realDelTroops + string.Empty;
            if (addCrit > 1)
            {
                this.affectCrit[j] = 1;
            }
        }

        /// <summary>
        /// Applies effect i to target j as an immediate stat change and, when the skill lasts for
        /// rounds, as a tracked buff; affectValues[j] keeps whatever earlier steps set.
        /// </summary>
        public void releaseBuff(int key, SkillData skill, int i, int j)
        {
            int key2 = this.affectHeros[j];
            HeroData affect = this.fightData.getCurrentHeros()[key2];
            if(affect.troopsNumber <= 0){
                Debug.LogWarning("------------死了 释放了一个buff");
            }
            // troopsNumber effects skip the immediate change here and are only handed to addBuff
            // when affectRounds is above 0. Other attributes change now by intValues[i] and
            // percentValues[i], with a missing array counting as 0.
            if (!skill.reflectHeroAttributes[i].ToLower().Equals("troopsnumber"))
            {
                //更新数值
                int intv = 0;
                int perv = 0;
                if (skill.intValues != null)
                {
                    intv = skill.intValues[i];
                }
                if (skill.percentValues != null)
                {
                    perv = skill.percentValues[i];
                }
                this.fightData.getManagerHero().updateAttribute(this.fightData.getOriginalHeros()[key2],
                    affect, skill.reflectHeroAttributes[i], intv,
                    perv);
            }
            // isA tells addBuff whether the caster is buffing itself.
            bool isA = false;
            if (key == key2)
            {
                isA = true;
            }
            // With affectRounds at 0 or below, no buff is tracked and needAddBuff stays as it was.
            if (skill.affectRounds > 0)
            {
                this.fightData.getManagerBuff().addBuff(affect, skill, i, isA);
                this.needAddBuff = 1;
            }
        }
        /// <summary>
        /// Only registers the buff, always with isA false, and changes no attribute right away.
        /// </summary>
        public void releaseSpecialBuff(int key, SkillData skill, int i, int j)
        {
            int key2 = this.affectHeros[j];
            HeroData affect = this.fightData.getCurrentHeros()[key2];
            if (skill.affectRounds > 0)
            {
                this.fightData.getManagerBuff().addBuff(affect, skill, i, false);
                this.needAddBuff = 1;
            }
        }

        /// <summary>
        /// Without a skill, states 1 and 4 use the standard target table and any other state picks
        /// a random ally through Betray; with a skill, its reflectFindHero names the finder. No
        /// side flag is passed, so the team comes from the actor's position.
        /// </summary>
        private void findAffectHeros()
        {
            //不是技能，统一打击敌人正中间军队
            if (this.skill == null)
            {
                if (this.state == 1 || state == 4)
                {
                    this.affectHeros = this.fightData.getFindHeros().findHerosPosition("Standard", this.fightData.getCurrentHeros(),
                            null, null, null, this.actor);
                }
                else
                {
                    this.affectHeros = this.fightData.getFindHeros().findHerosPosition("Betray", this.fightData.getCurrentHeros(),
                            null, null, null, this.actor);
                }
            }
            else
            {
                this.affectHeros = this.fightData.getFindHeros().findHerosPosition(this.skill.reflectFindHero, this.fightData.getCurrentHeros(),
                                null, null, this.skill, this.actor);
            }
        }

        private void judgeAffectValueMiss()
        {
            // Standard and Betray return at most one position, so without a skill the else branch
            // runs only when there is no target, and it never reads skill.
            if (this.skill == null && this.affectHeros.Count == 1)
            {
                this.affectValues.Add(string.Empty);
            }
            else
            {
                for (int i = 0; i < this.affectHeros.Count; i++)
                {
                    string affectType = this.skill.reflectFindHero;
                    // Finders aimed at the actor's own team never miss. Every other target rolls
                    // for a miss by the actor's type: physical for cavalry and infantry, magical
                    // otherwise.
                    if (affectType.Equals("Self")
                            || affectType.Equals("ByOurAbility")
                            || affectType.Equals("OurTeam"))
                    {
                        this.affectValues.Add(string.Empty);
                    }
                    else
                    {
                        HeroData actor = this.fightData.getCurrentHeros()[this.actor];
                        HeroData affect = this.fightData.getCurrentHeros()[this.affectHeros[i]];
                        bool miss;
                        if (actor.heroType == HeroType.CAVALRY || actor.heroType == HeroType.INFANTRY)
                        {
                            miss = this.fightData.getManagerHero().judgePhysicalHeroMiss(this.skill, actor, affect);
                        }
                        else
                        {
                            miss = this.fightData.getManagerHero().judgeMagicHeroMiss(skill, actor, affect);
                        }
                        if (miss)
                        {
                            this.affectValues.Add("miss");
                        }
                        else
                        {
                            this.affectValues.Add(string.Empty);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts every target's crit flag at 0 so the release methods can set affectCrit[j] by
        /// index.
        /// </summary>
        private void initAffectCrit()
        {
            foreach (var i in this.affectHeros)
            {
                this.affectCrit.Add(0);
            }
        }

        #endregion
    }
}
