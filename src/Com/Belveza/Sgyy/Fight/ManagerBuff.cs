/*
 * Creates, ticks and expires buffs stored in HeroData.buffs. addBuff turns one entry of a skill's
 * parallel arrays into a BuffData. checkBuff runs for the hero who just acted: it counts every
 * buff down, applies summed troopsNumber buffs as damage or healing, reverts expired attribute
 * buffs and drops expired entries. It leaves actor, _value and delBuffs set for RecordEditor to
 * read, and the next checkBuff or checkSpecialBuff overwrites them.
 */
using System;
using System.Collections.Generic;
using mmvc.manager;

namespace Com.Belveza.Sgyy.Fight
{
    public class ManagerBuff
    {
        private FightData fightData;

        private int actor;

        private int? _value;

        private List<string> delBuffs;

        public ManagerBuff(FightData fightData)
        {
            this.fightData = fightData;
        }

        public int getActor()
        {
            return actor;
        }

        public int? getValue()
        {
            return _value;
        }

        public List<string> getDelBuffs()
        {
            return delBuffs;
        }

        public void addBuff(HeroData h2, SkillData skill, int i,bool isSelf)
        {
            BuffData buff = new BuffData();
            
            buff.buffCode = skill.skillCode;
            
            // Index i selects matching entries from reflectHeroAttributes and from intValues or
            // percentValues; intValues wins whenever it is non-null.
            buff.setKey(skill.reflectHeroAttributes[i]);

            if (skill.intValues != null)
            {
                buff.setIntValue(skill.intValues[i]);
            }
            else
            {
                buff.setPercentValue(skill.percentValues[i]);
            }
            
            // checkBuff runs on the acting hero right after its action in
            // ManagerFight.fightByOnAction, so a self buff other than troopsNumber gets one extra
            // round to absorb that immediate tick: affectRounds 2 is stored as 3 and leaves 2
            // after the cast turn.
            if(isSelf && buff.getKey().ToLower() != "troopsnumber")
            {
                buff.setLastRounds(skill.affectRounds + 1);

                buff.setSkillLastRounds(skill.affectRounds + 1);
            }
            else
            {
                buff.setLastRounds(skill.affectRounds);

                buff.setSkillLastRounds(skill.affectRounds);
            }

            if (h2.buffs == null)
            {
                h2.buffs = new List<BuffData>();
            }

            h2.buffs.Add(buff);
        }

        /// <summary>
        /// key 实际上是位置
        /// </summary>
        /// <param name="position"></param>
        /// <param name="hero"></param>
        public void checkBuff(int position, HeroData hero)
        {
            // Per-call results start empty, so actor 0, a null value and null delBuffs mean
            // nothing happened for this hero.
            actor = 0;
            _value = null;
            
            delBuffs = null;

            if (hero.buffs == null || hero.buffs.Count == 0)
            {
                return;
            }

            List<BuffData> buffList = hero.buffs;
            
            //先回合数减一
            for (int i = 0; i < hero.buffs.Count; i++)
            {
                BuffData buff = buffList[i];

                buff.setLastRounds(buff.getLastRounds() - 1);

                // SpecialBuff is only counted down here; removeBuffs still drops it when it
                // reaches zero.
                if (buff.getKey().ToLower() == "specialbuff")
                {
                    continue;
                }

                // Every troopsNumber buff adds its integer value on every tick, not only on
                // expiry; values of -50 and 20 sum to -30.
                if (buff.getKey().ToLower() == "troopsnumber")
                {
                    actor = position;

                    if (_value == null)
                    {
                        _value = 0;
                    }
                    
                    _value += buff.getIntValue();
                }
                //缓存到了最后一回合后减去增加的属性
                else if (buff.getLastRounds() <= 0)
                {
                    // An expired attribute buff subtracts its own integer and percent values
                    // through ManagerHero.updateAttribute, using the same position in the current
                    // roster.
                    actor = position;
                    
                    buffStatusBack(position, buff);
                }
            }

            if (_value != null)
            {
                // updateTroopsNumber subtracts its argument, so the cure branch negates the
                // FightFormula result: a cure result of 30 raises troops by 30.
                if (_value != null && _value < 0)
                {
                    _value = FightFormula.realDamage(hero, (int)_value);
                    fightData.getManagerHero().updateTroopsNumber(hero, (int)_value);
                }
                else
                {
                    _value = FightFormula.realCure(hero, (int)_value);
                    fightData.getManagerHero().updateTroopsNumber(hero, -(int)_value);
                }
            }
            
            delBuffs = removeBuffs(hero.buffs);
        }
        
        public int getState(HeroData hero)
        {
            int state = 99;

            if (hero.buffs != null)
            {
                foreach (BuffData b in hero.buffs)
                {
                    // Matching here is exact, unlike the lower-cased keys in checkBuff. The
                    // smallest SpecialBuff value wins, so values 3 and 2 give state 2.
                    if (b.getKey().Equals("SpecialBuff") && state > b.getIntValue())
                    {
                        state = b.getIntValue();
                    }
                }
            }

            // 99 only marks that no SpecialBuff was found, which maps to state 1, the state
            // RecordEditor notes as able to attack.
            if (state == 99)
            {
                state = 1;
            }

            return state;
        }

        public List<string> checkSpecialBuff(HeroData hero)
        {
            // removeBuffs appends to delBuffs, so the list is cleared first to report only this
            // call's removals.
            delBuffs = null;

            List<BuffData> buffList = hero.buffs;

            if (buffList != null)
            {
                for (int i = 0; i < hero.buffs.Count; i++)
                {
                    BuffData buff = buffList[i];

                    if (buffList[i].getKey().Equals("SpecialBuff"))
                    {
                        buff.setLastRounds(buff.getLastRounds() - 1);
                    }
                }

                return removeBuffs(buffList);
            }
            return null;
        }

        /// <summary>
        /// Walks backwards so that removing an entry does not shift the ones still to visit. Only
        /// entries whose count is exactly zero are removed, each adding its buffCode to delBuffs.
        /// </summary>
        public List<string> removeBuffs(List<BuffData> buffList)
        {
            //最后移除buff
            for (int i = buffList.Count - 1; i >= 0; i--)
            {
                BuffData buff = buffList[i];
                
                if (buff.getLastRounds() == 0)
                {
                    if (delBuffs == null)
                    {
                        delBuffs = new List<string>();
                    }
                    
                    delBuffs.Add(buff.buffCode);
                    
                    buffList.Remove(buff);
                }
            }

            return delBuffs;
        }

        /// <summary>
        /// key2 indexes both the original and the current roster dictionaries, and the negated
        /// values reverse the buff's integer or percent change.
        /// </summary>
        private void buffStatusBack(int key2, BuffData buff)
        {
            fightData.getManagerHero().updateAttribute(fightData.getOriginalHeros()[key2], fightData.getCurrentHeros()[key2], buff.getKey(), -buff.getIntValue(), -buff.getPercentValue());
        }

        private void buffStatusContinue(int key2, BuffData buff)
        {
            fightData.getManagerHero().updateAttribute(fightData.getOriginalHeros()[key2], fightData.getCurrentHeros()[key2], buff.getKey(), buff.getIntValue(), buff.getPercentValue());
        }
    }
}
