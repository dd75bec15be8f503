/*
 * Holds one message: its text, sender nickname, head and level, a time string and type, and
 * optional ids for a record, player, guild or mine.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class Msg
    {
        public Msg()
        {
        }

        public string msg { get; set; }
        public string nickname { get; set; }
        public string head { get; set; }
        public int? level { get; set; }
        public string time { get; set; }
        public int? type { get; set; }
        public int? playerRecordId { get; set; }
        public int? playerId { get; set; }
        public int? guildId { get; set; }
        public int? mineId { get; set; }
        /// <summary>
        /// A string, unlike the other ids here, which are nullable ints.
        /// </summary>
        public string toId { get; set; }
    }

}
