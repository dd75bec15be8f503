/*
 * Holds one row of a ranking list: identity, guild, rank, level, hero codes and power. It also
 * counts chapters, tasks, mining, guild experience, tower level, points and fights.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerRanking
    {
        public PlayerRanking()
        {
        }

        public string nickname { get; set; }
        public string head { get; set; }
        public string guildName { get; set; }
        /// <summary>
        /// Any number here may be null, so test HasValue before reading one.
        /// </summary>
        public int? rank { get; set; }
        public int? level { get; set; }
        public string heroCodes { get; set; }
        public int? sumPowerValue { get; set; }
        public int? playerId { get; set; }
        public int? heroSum { get; set; }
        public int? chap { get; set; }
        public int? taskSum { get; set; }
        public int? main { get; set; }
        public int? sub { get; set; }
        public int? hide { get; set; }
        public int? robMineTimesSum { get; set; }
        public int? robMineVictorySum { get; set; }
        public string taskText { get; set; }
        public int? guildId { get; set; }
        public string guildSymbol { get; set; }
        public int? guildExp { get; set; }
        public int? weekExp { get; set; }
        public int? towerLevel { get; set; }
        public int? point { get; set; }
        public int? fightTimes { get; set; }
    }

}
