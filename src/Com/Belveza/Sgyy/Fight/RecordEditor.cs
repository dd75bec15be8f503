/*
 * Builds the replay as FightAction records: type 1 for the starting roster, 2 for one hero's
 * action, 3 for a batch of buff ticks and 4 for a new round. Each record is appended to
 * fightRecords and then returned or pushed to FightLogic. Per-hero buff ticks wait in heroBuffList
 * until buffRound flushes them.
 */
using System.Collections.Generic;
using mmvc.manager;

namespace Com.Belveza.Sgyy.Fight
{
    public class RecordEditor
    {
        private List<FightAction> fightRecords = new List<FightAction>();

        //关于buff行动需要 按回合存储
        private List<BuffAction> heroBuffList = new List<BuffAction>();
        

        public RecordEditor()
        {
        }

        //add to review check
        public List<FightAction> getFightRecords()
        {
            return fightRecords;
        }

        /// <summary>
        /// Keys become strings, so position 7 is stored under "7", and each hero is wrapped in a
        /// new HeroData built from the live one.
        /// </summary>
        public void init(Dictionary<int, HeroData> heros)
        {
            FightAction meta = new FightAction();
             
            meta.type = 1;

            Dictionary<string, HeroData> hd = new Dictionary<string, HeroData>();

            foreach (KeyValuePair<int, HeroData> p in heros)
            {
                int key = p.Key;

                HeroData h = new HeroData(p.Value, true);

                hd.Add(key + string.Empty, h);
            }

            meta.heros = hd;

            fightRecords.Add(meta);
            
            FightLogic.instance.pushHeros(meta);
        }

        /// <summary>
        /// Reads the results left by ManagerAction.action and ManagerBuff.checkBuff, so it must be
        /// called after both for the same actor.
        /// </summary>
        public FightAction action(ManagerAction managerAction, ManagerBuff managerBuff)
        {
            FightAction meta = new FightAction();

            meta.type = 2;
            meta.actor = managerAction.getActor();

            //1可攻击，2封印，3混乱
            meta.state = managerAction.getState();

            // State 2 gets no action name, a missing skill is recorded as "normal", and anything
            // else is recorded by skill code.
            if (managerAction.getState() == 2)
            {
                meta.action = null;
            }
            else if (managerAction.getSkill() == null)
            {
                meta.action = "normal";
            }
            else
            {
                meta.action = managerAction.getSkill().skillCode;
            }


            meta.affect = managerAction.getAffectHeros() == null ? null : managerAction.getAffectHeros().ToArray();
            meta.value = managerAction.getAffectValues() == null ? null : managerAction.getAffectValues().ToArray();

            // The skill bar change goes to lBar for actors 1-5 and to rBar otherwise, leaving the
            // other field unset.
            if (managerAction.getActor() <= 5)
            {
                meta.lBar = managerAction.getSkillNumberChange();
            }
            else
            {
                meta.rBar = managerAction.getSkillNumberChange();
            }

            meta.crit = managerAction.getAffectCrit() == null ? null : managerAction.getAffectCrit().ToArray();


            //buff
            meta.buff = managerAction.getNeedAddBuff();

            meta.buffValue = managerBuff.getValue();
            // The list object itself is kept; checkBuff later replaces it with null or a fresh
            // list rather than clearing it.
            meta.del = managerBuff.getDelBuffs();

            fightRecords.Add(meta);

            return meta;
        }
        
        public void buff(ManagerBuff managerBuff)
        {
            BuffAction meta = new BuffAction();
            
            meta.actor = managerBuff.getActor();
            // getValue is cast to int, so this needs a tick that summed at least one troopsNumber
            // buff.
            meta.value = (int)managerBuff.getValue();

            meta.del = managerBuff.getDelBuffs() == null ? null : managerBuff.getDelBuffs().ToArray();

            heroBuffList.Add(meta);
        }

        public FightAction buffRound()
        {
            // Returns null when no buff ticks were collected; otherwise a new list is started so
            // the next batch begins empty.
            if (heroBuffList != null && heroBuffList.Count > 0)
            {
                FightAction meta = new FightAction();
                meta.type = 3;
                meta.heroBuffs = heroBuffList.ToArray();

                fightRecords.Add(meta);

                UnityEngine.Debug.Log("------------------buffRound ----");

                heroBuffList = new List<BuffAction>();

                return meta;
            }

            return null;
        }

        public FightAction nextRound(int round)
        {
            FightAction meta = new FightAction();

            meta.type = 4;
            meta.round = round;

            fightRecords.Add(meta);

            return meta;
        }
    }
}
