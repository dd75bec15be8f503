/*
 * Holds an arena entry as public fields: identity, ranks, remaining tries and a formation. Its
 * opponents are a list of the same type, so entries can nest.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerPvp
    {
        public PlayerPvp()
        {
        }

        public int? playerId;
        public string nickName;
        public int? level;
        public string guildName;
        public string head;
        public int? wtime;
        public int? currentRank;
        public int? histroyRank;
        public int? leftTimes;
        public PlayerFormation playerFormation;
        public List<PlayerPvp> opponents;
    }

}
