/*
 * Data classes for the boss-fight endpoints. Each ...ReturnData class extends ReturnBaseData and
 * adds a typed data field for one response. The nested record classes carry rankings, rewards and
 * formations. An instance of the outer BossData class describes the boss itself and is reached
 * through BossInfoData.boss.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Init;
using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;

public class BossData
{
    
    public class ReturnBossInfoData : ReturnBaseData{
        
        public BossInfoData data;
        
    }

    public class BossInfoData{
        /// <summary>
        /// Countdown values read by FightBossPage: stime above zero keeps the event in Ready, etime
        /// drives the end clock while it is open, and wtime is the revive wait that blocks fighting
        /// while above zero.
        /// </summary>
        public int wtime;
        public int stime;
        public int etime;
        /// <summary>
        /// Per-hit values that FightBossPage adds onto boss.troopsNumber and replays one at a time
        /// on the boss widget.
        /// </summary>
        public int[] troopsNum;
        public RankData[] ranking;
        public RankData self;
        public BossData boss;
        public RankData maxDamage;
    }

    public class RankData{
        public int playerId;
        public int damage;
        public int rank;
        /// <summary>
        /// Kept on a base of 100: HurtRankWidget shows ability-100 as a percent, and FightBossPage
        /// stops offering boosts at 200.
        /// </summary>
        public int ability;
        public int gold;
        public string nickname;
        public long nextTime;
        public RewardData[] rewards;
    }

    public class RewardData{
        /// <summary>
        /// RewardListWidget reads only "silver", "gold" and "honor" here and ignores any other
        /// value.
        /// </summary>
        public string type;
        public string gold;
        public string code;
        public int num;
    }

    /// <summary>
    /// Boss stats; troopsNumber is summed up with troopsNum by FightBossPage, and zero counts as a
    /// finished boss.
    /// </summary>
    public int maxTroopsNumber;
    public int troopsNumber;
    public string initHeroCode;
    public string heroCode;
    public string heroName;
    public int heroLevel;


    public class LastFightData{
        public RankData lastFight;
        public RankData maxDamage;
        public RankData[] ranking;
        public RankData self;
    }

    public class LastFightReturnData : ReturnBaseData{
        
        public LastFightData data;
        
    }

    public class FormationHerosidReturnData : ReturnBaseData{
        
        public FormationHerosidData data;
        
    }

    public class FightReturnData : ReturnBaseData{
        
        public Com.Belveza.Sgyy.Fight.FightAction[] data;
        
    }
    public class FormationHerosidData{
        public string playerHeroIds;
    }
    public class FormationReturnData : ReturnBaseData{
        
        public FormationsData data;
        
    }
    public class FormationsData{
        
        public PlayerFormation[] formations;
        
    }
    public class PlayerFormationPostData : CommonPlayerPostData{
           
        public string[] playerHeroIds;
    }

    public class PlayerReturnData : ReturnBaseData{
        
        public PlayerData data;
    }
    public class PlayerData : BaseData{
        public int wtime;
        public int ability;
    }
}
