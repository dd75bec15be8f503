/*
 * Server reply whose data carries an encounter code, the enemy player and the list of enemy
 * heroes.
 */
using System.Collections.Generic;
using Nortadex.Www.System;

using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Fight
{
    public class FightReturnData
    {
        public string encounterCode;
        public Player enemyPlayer;
        public List<HeroData> enemyHeros;
    }

    public class ReturnHeroListData : ReturnBaseData
    {
        public FightReturnData data;
    }
}
