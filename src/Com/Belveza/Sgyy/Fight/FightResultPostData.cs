/*
 * Post body for a fight result; encounterCode and enemyPlayerId are read from FightLogic.instance
 * each time they are accessed, not stored here.
 */
using Nortadex.Www.System;

using Com.Belveza.Sgyy.JsonEntity;

namespace Com.Belveza.Sgyy.Fight
{
    public class FightResultPostData : PostBaseData {
        public string encounterCode {get{return FightLogic.instance.encounterCode;}}
        public string enemyPlayerId {get{return FightLogic.instance.enemyPlayerId;}}
		public string playerId;
        public string result;
		public string guildId;    
    }
}
