/*
 * Holds the player's state: ids, currencies, level and experience, vitality, arena ranks, guild
 * membership, task text and map positions as strings. It also keeps its own hero, prop, equip and
 * formation lists. Most numbers are nullable and stay null when unset.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class Player
    {
        
        /// <summary>
        /// These first two are public fields; every other member is an auto-property.
        /// </summary>
        public string openStations;
        public int? syncPosition;
        public int? playerId { get; set; }
        public string serCode { get; set; }
        public string passportId { get; set; }
        public string leaderHero { get; set; }
        public string worldLeaderHero { get; set; }
        public int? silver { get; set; }
        public int? level { get; set; }
        public int? exp { get; set; }
        public int? expUpgrade { get; set; }
        public int? totalRpgTroopsNumber { get; set; }
        public int? vitality { get; set; }
        public int? gold { get; set; }
        public int? honor { get; set; }
        public int? taskPoint { get; set; }
        public int? diff { get; set; }
        public int? vipLevel { get; set; }
        // Best and current arena rank (0 = none), and the count of records received.
        public int topRank { get; set; }
        /// <summary>
        /// Plain int, unlike the nullable numbers around it, so an absent value reads as 0 and
        /// can't be told from a real 0.
        /// </summary>
        public int nowRank { get; set; }
        public int receivedRecord { get; set; }
        /// <summary>
        /// Codes, tasks and positions are single strings, and nothing here parses them.
        /// </summary>
        public string rpgHeroCodes { get; set; }
        public int? rpgAbility { get; set; }
        public string guildName { get; set; }
        public int? guildId { get; set; }
        public int? guildRole { get; set; }
        public int? guildPoint { get; set; }
        public string taskText { get; set; }
        public int? chap { get; set; }
        public string loginDate { get; set; }
        public string nickname { get; set; }
        public string head { get; set; }
        public string tasks { get; set; }
        public string recordPosition { get; set; }
        public string birthPosition { get; set; }
        public string markPosition { get; set; }

        /// <summary>
        /// Same types as the lists on BaseData but separate members; each is null until assigned.
        /// </summary>
        public List<PlayerHero> heros { get; set; }
        public List<PlayerProp> props { get; set; }
        public List<PlayerEquip> equips { get; set; }
        public List<PlayerFormation> formations { get; set; }
    }

}
