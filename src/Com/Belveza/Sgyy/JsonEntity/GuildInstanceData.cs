/*
 * Describes one guild instance: ids, difficulty, open flag, current and max level, display
 * strings, open experience and unlock limits. Its numbers are nullable and stay null when unset.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class GuildInstanceData
    {
        public GuildInstanceData()
        {
        }

        public int? instanceId { get; set; }
        public int? guildId { get; set; }
        public int? diff { get; set; }
        public int? isOpen { get; set; }
        public int? currentLevel { get; set; }
        public int? maxLevel { get; set; }
        public string name { get; set; }
        public string desc { get; set; }
        public string pic { get; set; }
        public int? openExp { get; set; }
        public string limitDesc { get; set; }
        public int? limitDiff { get; set; }
        public int? limitChap { get; set; }
        /// <summary>
        /// Hero codes and troop counts are single strings, not lists, so any splitting is left to
        /// the reader.
        /// </summary>
        public string heroCodes { get; set; }
        public string troopsNums { get; set; }
    }

}
