/*
 * Describes one guild: id, name, symbol, member count and cap, limit flag and level, notice text
 * and current experience. All numbers are nullable and stay null when unset.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class GuildData
    {
        public GuildData()
        {
        }

        public int? guildId { get; set; }
        public string guildName { get; set; }
        public string guildSymbol { get; set; }
        public int? memberNum { get; set; }
        public int? memberMax { get; set; }
        public int? isLimit { get; set; }
        public int? limitLevel { get; set; }
        public string guildNotice { get; set; }
        public int? currentExp { get; set; }
    }

}
