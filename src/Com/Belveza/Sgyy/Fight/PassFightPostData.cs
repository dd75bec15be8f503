/*
 * Post body with hero ids and troop numbers as string arrays, one pair for the player and one for
 * the opponent.
 */
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Fight
{
    public class PassFightPostData : PostBaseData
    {
        public string playerId;
        public string[] heroIds;
        public string[] troopsNumbers;
        public string[] oppoHeroIds;
        public string[] oppoTroopsNumbers;
    }
}
