/*
 * Runs the fight one actor at a time and records each step for playback. fight records the opening
 * roster, applies the PVE round cap and builds a new FightSequence. Each fightByOnAction call then
 * takes the next actor from that sequence, runs and records its action through ManagerAction,
 * ManagerBuff and RecordEditor, may queue a big skill, and hands the records to FightLogic.
 * Positions 1 to 5 are the left side and 6 to 10 the right; each side has a skill-point pool
 * capped at 100 and a rotating index naming its next big-skill candidate.
 */
using System;
using System.Collections.Generic;
using mmvc.manager;

namespace Com.Belveza.Sgyy.Fight
{
    public class ManagerFight
    {
        private FightData fightData;

        /// <summary>
        /// Starts at 1 and is raised by fightByOnAction each time the sequence reports a new round.
        /// </summary>
        public int round;

        /// <summary>
        /// The upper round limit comes from SystemManagerController and is replaced by 10 in PVE;
        /// victoryCheck gives the defender the win once round exceeds it.
        /// </summary>
        private int maxRound;

        /// <summary>
        /// Skill-point pools for positions 1-5 and 6-10; updateSkillNumber caps them at 100, and
        /// big skills spend from them.
        /// </summary>
        private int leftSkillNumber;
        private int rightSkillNumber;

        /// <summary>
        /// Rotating big-skill candidates: through moveIndex, leftIndex cycles 1-5 and rightIndex
        /// cycles 6-10.
        /// </summary>
        private int leftIndex;
        private int rightIndex;

        private int result;


        public ManagerFight(FightData fightData)
        {
            this.fightData = fightData;
            this.round = 1;

            this.maxRound = SystemManagerController.instance.Fight_MaxRound;

            this.leftSkillNumber = 0;
            this.rightSkillNumber = 0;
            
            this.leftIndex = 1;
            this.rightIndex = 6;

            this.result = 0;
        }

        public int getLeftSkillNumber()
        {
            return leftSkillNumber;
        }

        public int getRightSkillNumber()
        {
            return rightSkillNumber;
        }

        /// <summary>
        /// Records the starting roster, then sets up a new FightSequence over the current heroes
        /// for fightByOnAction to walk.
        /// </summary>
        public int fight(int fightType)
        {
            fightData.getRecordEditor().init(fightData.getCurrentHeros());

            if (fightType == (int)FightMode.PVE)
            {
                maxRound = 10;
            }

            //init fightsequence
            FightLogic.instance.fightSequence = new FightSequence(fightData.getCurrentHeros());

            return result;
        }

        //按攻击动作顺序依次播放
        public void fightByOnAction()
        {
            int result = 0;
            bool roundEnd = false;

            bool callNextRound;
            // A negative value is a big skill that find queued with insert(-k), so -7 means
            // position 7 casts its big skill; 0 without callNextRound means there is nothing to
            // run.
            int cur = FightLogic.instance.fightSequence.getCurrActionHero(out callNextRound);


            List<FightAction> actions = new List<FightAction>();

            if (cur < 0)
            {
                roundEnd = true;
                cur = -cur;
            }
            else if (cur == 0 && !callNextRound)
            {
                // No actor and no round change, so no record is produced.
                return;
            }

            //next
            if (callNextRound)
            {
                // The sequence is reset before acting; the round counter itself only advances
                // further down, once this actor's result is known.
                FightLogic.instance.fightSequence.resetSequence();
            }

            if (roundEnd)
            {
                fightData.getManagerAction().clear();

                // Big-skill turn. If prepareBigSkillAction refuses and the left side is
                // player-controlled, a record is still made so playback shows the turn; otherwise
                // nothing is recorded.
                bool isSkill = fightData.getManagerAction().prepareBigSkillAction(cur, fightData.getCurrentHeros()[cur]);

                if (isSkill)
                {
                    fightData.getManagerAction().action();

                    fightData.getManagerBuff().checkBuff(cur, fightData.getCurrentHeros()[cur]);

                    //record lastest
                    actions.Add(fightData.getRecordEditor().action(fightData.getManagerAction(), fightData.getManagerBuff()));
                    
                    result = victoryCheck();
                }
                else if(FightLogic.instance.isControl && cur<6)
                {
                    //被晕了 也有一段录像

                    actions.Add(fightData.getRecordEditor().action(fightData.getManagerAction(), fightData.getManagerBuff()));

                    UnityEngine.Debug.LogWarning("被晕了 也有一段录像 " +cur);
                }
            }
            else if (cur != 0)
            {
                fightData.getManagerAction().clear();

                // Normal turn: buffs tick and a record is made whether or not prepareAction
                // succeeds, but only a successful action can end the fight through victoryCheck.
                bool isSkill = fightData.getManagerAction().prepareAction(cur, fightData.getCurrentHeros()[cur]);
                
                if (isSkill)
                {
                    //执行技能并设置标志位
                    fightData.getManagerAction().action();

                    //检查buff
                    fightData.getManagerBuff().checkBuff(cur, fightData.getCurrentHeros()[cur]);

                    //record lastest
                    actions.Add(fightData.getRecordEditor().action(fightData.getManagerAction(), fightData.getManagerBuff()));
                    
                    result = victoryCheck();
                }
                else
                {
                    //检查buff
                    fightData.getManagerBuff().checkBuff(cur, fightData.getCurrentHeros()[cur]);

                    //record lastest
                    actions.Add(fightData.getRecordEditor().action(fightData.getManagerAction(), fightData.getManagerBuff()));
                }

                //检查必杀技
                if (result == 0)
                {
                    // After a turn that did not decide the fight, the acting side may get its big
                    // skill; under player control only the right side does this automatically.
                    bool isLeft = true;
                    if (cur > 5) isLeft = false;

                    if (!FightLogic.instance.isControl || (FightLogic.instance.isControl && !isLeft))
                    {
                        // find returns the side's next eligible hero only when that side's pool
                        // covers the skill's usePoint.
                        int? k = find(isLeft);

                        if (k != null)
                        {
                            // Queued as a negative position so that a later getCurrActionHero call
                            // returns it on the roundEnd path.
                            FightLogic.instance.fightSequence.insert(-(int)k);

                            HeroData hero = fightData.getCurrentHeros()[(int)k];

                            SkillData skill = DataManager.instance.skillList[hero.skills[0]];

                            //由于必杀，MP pool还未增加，扣除MP点应该根据先前进入pool还是后者 进入pool有先后之分
                            //而必杀技实际上来讲一定进入pool,但是为了显示的将这次变化反映到正在播放的动画上
                            //所以实际上应该是按播放的顺序排列，而实际上pool早已被改变
                            int realChange = fightData.getManagerFight().updateSkillNumber((int)k, -skill.usePoint);

                            // Only the left side shows the spend on its bar through
                            // event_MLAction, and setIsRemoveML marks whether that was shown.
                            if (isLeft)
                            {
                                FightLogic.instance.fightView.event_MLAction((int)k, realChange);
                                hero.setIsRemoveML(true);
                            }
                            else
                            {
                                hero.setIsRemoveML(false);
                            }

                            //2、移除idleIndex
                            moveIndex(isLeft);

                            // moveIndex has just moved this side's candidate on; the hero's
                            // widget, if found, is marked as waiting for its queued big skill.
                            SkillWidget skillWidget = FightLogic.instance.fightView.getSkillWidget((int)k);

                            if (skillWidget != null)
                            {
                                skillWidget.isSkillWait = true;
                            }
                        }
                    }
                }

            }

            // A decided fight is reported at once; the records gathered in this call are still
            // pushed below.
            if (result != 0)
            {
                FightLogic.instance.fightResult(result);
            }
            else if (callNextRound)
            {
                this.round++;

                // Past the cap victoryCheck always returns -1. Pending records are pushed, or the
                // result is shown directly when there are none.
                if (this.round > maxRound)
                {
                    result = victoryCheck();

                    FightLogic.instance.fightResult(result);

                    if (actions.Count > 0)
                    {
                        FightLogic.instance.pushFightAction(actions.ToArray(), true);
                    }
                    else
                    {
                        FightLogic.instance.showFightResult();
                    }

                    return;
                }
                
                // The new round number is recorded only while the cap has not been passed.
                actions.Add(fightData.getRecordEditor().nextRound(this.round));
            }

            if (actions.Count > 0)
            {
                FightLogic.instance.pushFightAction(actions.ToArray(), true);
            }
            else
            {
                // This step produced no record (a big-skill turn that recorded nothing), so the
                // next actor is taken at once by recursion.
                fightByOnAction();
            }
        }

        private FightAction singleRoundBuff()
        {
            foreach (KeyValuePair<int, HeroData> key in fightData.getCurrentHeros())
            {
                HeroData hero = key.Value;

                if (hero.troopsNumber <= 0)
                {
                }
                else if (hero.buffs != null && hero.buffs.Count > 0)
                {
                    fightData.getManagerBuff().checkBuff(key.Key, hero);

                    if (fightData.getManagerHero().checkIsDead(hero))
                    {
                        fightData.getOriginalHeros().Remove(key.Key);
                    }

                    if (fightData.getManagerBuff().getActor() != 0)
                    {
                        fightData.getRecordEditor().buff(fightData.getManagerBuff());
                    }
                }
            }

            return fightData.getRecordEditor().buffRound();
        }

        /// <summary>
        /// Checks at most five positions from the side's current index, advancing past empty,
        /// defeated or skill-less heroes and those whose getState is not 1.
        /// </summary>
        private int? find(bool leftSide)
        {
            HeroData h1 = null;

            // Five tries cover the whole side once, so a side with no eligible hero returns null
            // with its index back where it started.
            for (int i = 0; i < 5; i++)
            {
                bool next = false;

                if (leftSide)
                {
                    h1 = fightData.getCurrentHeros().ContainsKey(leftIndex) ? fightData.getCurrentHeros()[leftIndex] : null;
                }
                else
                {
                    h1 = fightData.getCurrentHeros().ContainsKey(rightIndex) ? fightData.getCurrentHeros()[rightIndex] : null;
                }

                

                if (h1 == null || h1.troopsNumber <= 0)
                {
                    next = true;
                }
                //检查技能
                else if (h1.skills == null || h1.skills.Length == 0)
                {
                    next = true;
                }
                else if (h1.skills[0] == null || h1.skills[0].Trim().Equals(String.Empty))
                {
                    next = true;
                }
                else if (fightData.getManagerBuff().getState(h1) != 1)
                {
                    next = true;
                }

                if (next)
                {
                    moveIndex(leftSide);
                }
                else
                {
                    SkillData skill = DataManager.instance.skillList[h1.skills[0]];

                    bool condition = fightData.getManagerFight().checkSkillNumber(leftSide ? leftIndex : rightIndex, skill);

                    // An eligible hero short of points returns null without advancing, so it stays
                    // the candidate until the pool fills: a pool of 40 against usePoint 60 keeps
                    // leftIndex where it is.
                    if (!condition)
                    {
                        return null;
                    }

                    if (leftSide)
                    {
                        return leftIndex;
                    }
                    else
                    {
                        return rightIndex;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Positions up to 5 use the left pool, all others the right.
        /// </summary>
        public bool checkSkillNumber(int position, SkillData skill)
        {
            if (position <= 5)
            {
                if (this.leftSkillNumber >= skill.usePoint)
                {
                    return true;
                }
            }
            else
            {
                if (this.rightSkillNumber >= skill.usePoint)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 考虑到最大值的情况，返回实际的增值
        /// </summary>
        /// <param name="position"></param>
        /// <param name="number"></param>
        /// <returns></returns>
        public int updateSkillNumber(int position, int number)
        {
            // Only the upper cap is applied: a pool of 90 plus 25 becomes 100 and the method
            // returns 10, while deductions are returned unchanged.
            if (position <= 5)
            {
                this.leftSkillNumber += number;

                if (this.leftSkillNumber > 100)
                {
                    number -= (this.leftSkillNumber - 100);
                    this.leftSkillNumber = 100;
                }

                return number;
            }
            else
            {
                this.rightSkillNumber += number;

                if (this.rightSkillNumber > 100)
                {
                    number -= (this.rightSkillNumber - 100);
                    this.rightSkillNumber = 100;
                }

                return number;
            }
        }

        /// <summary>
        /// Wraps 5 back to 1 on the left and 10 back to 6 on the right.
        /// </summary>
        public void moveIndex(bool leftSide)
        {
            if (leftSide)
            {
                leftIndex++;

                if (leftIndex > 5)
                {
                    leftIndex = 1;
                }

            }
            else
            {
                rightIndex++;

                if (rightIndex > 10)
                {
                    rightIndex = 6;
                }
            }
        }

        /// <summary>
        /// Counts survivors in the original roster. It returns 0 while both sides have heroes and 1
        /// when the right side is empty (also when both are). It returns -1 when only the left side
        /// is empty or the round cap has been passed.
        /// </summary>
        public int victoryCheck()
        {
            List<HeroData> rightList = FightSide.getRightList(fightData.getOriginalHeros());

            List<HeroData> leftList = FightSide.getLeftList(fightData.getOriginalHeros());

            if (this.round <= maxRound)
            {
                if (rightList.Count > 0 && leftList.Count > 0)
                {
                    return 0;
                }
                else if (rightList.Count == 0)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }

            }
            else
            {
                UnityEngine.Debug.Log("超过最大回合数,防守方获胜");
                return -1;
            }
        }

        private void initTotalNumber()
        {
        }

        public void updateTotalNumber(int position, int number)
        {
        }

    }
}
