/*
 * Holds the heroes of one fight by board position, along with the helper objects that run it. The
 * constructor first builds the managers, each given this FightData. It then places the left list
 * at positions from 1 and the right list from 6, and builds a working HeroData for every hero.
 * start prepares the heroes and then runs the fight.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.Fight
{
    public class FightData
    {
        /// <summary>
        /// key：卡牌位置
        /// value：每个卡牌位置上的英雄信息
        /// </summary>
        private Dictionary<int, HeroData> originalHeros = new Dictionary<int, HeroData>();

        /// <summary>
        /// Same keys as originalHeros; each value is a new HeroData constructed from the matching
        /// original.
        /// </summary>
        private Dictionary<int, HeroData> currentHeros = new Dictionary<int, HeroData>();

        /// <summary>
        /// 战前准备
        /// </summary>
        private InitFight initFight;

        private ManagerFight managerFight;
        private ManagerHero managerHero = new ManagerHero();
        private ManagerAction managerAction;
        private ManagerBuff managerBuff;
        private FindHeros findHeros = new FindHeros();
        private RecordEditor recordEditor = new RecordEditor();

        /// <summary>
        /// 设置好数据，准备战斗
        /// </summary>
        /// <param name="leftList">我方战平卡牌的数据</param>
        /// <param name="rightList">敌方战平卡牌的数据</param>
        public FightData(List<HeroData> leftList, List<HeroData> rightList)
        {
            initFight = new InitFight(this);
            managerHero = new ManagerHero();
            managerFight = new ManagerFight(this);
            managerAction = new ManagerAction(this);
            managerBuff = new ManagerBuff(this);

            // Left heroes take keys 1 to Count, so three heroes get 1, 2 and 3. More than five
            // would reach key 6 and collide with the right side's first key, making Add throw.
            for (int i = 1; i < leftList.Count + 1; i++)
            {
                originalHeros.Add(i, leftList[i-1]);
            }
            // Right heroes start at key 6, so two heroes get 6 and 7; FightSide treats keys 6 and
            // above as the right side.
            for (int i = 6; i < rightList.Count + 6; i++)
            {

                originalHeros.Add(i, rightList[i-6]);
            }

            foreach (KeyValuePair<int, HeroData> item in originalHeros)
            {
                int p = item.Key;
                HeroData h = new HeroData(item.Value,false);
                currentHeros.Add(p, h);
            }
        }

        public InitFight getInitFight()
        {
            return initFight;
        }

        public RecordEditor getRecordEditor()
        {
            return recordEditor;
        }

        /// <summary>
        /// Heroes are prepared before the fight manager runs; the return value is always 0.
        /// </summary>
        public int start(int fightType)
        {
            initFight.initHerosBeforeFight();

            managerFight.fight(fightType);

            return 0;
        }

        public ManagerBuff getManagerBuff()
        {
            return managerBuff;
        }

        public ManagerHero getManagerHero()
        {
            return managerHero;
        }

        public ManagerFight getManagerFight()
        {
            return managerFight;
        }

        public FindHeros getFindHeros()
        {
            return findHeros;
        }

        public ManagerAction getManagerAction()
        {
            return managerAction;
        }

        public Dictionary<int, HeroData> getOriginalHeros()
        {
            return originalHeros;
        }

        public Dictionary<int, HeroData> getCurrentHeros()
        {
            return currentHeros;
        }
    }
}
