/*
 * Counts per-player purchases and uses: free recruits, and buys of silver, vitality, pvp tries and
 * task points, each paired with a Max. It also counts pvp tries, worship and guild instance runs
 * left.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerBuy
    {
        public PlayerBuy()
        {
        }

        public int? playerId { get; set; }
        public int? freeRecruit { get; set; }
        public int? silverBuy { get; set; }
        /// <summary>
        /// Each Max sits beside its counter, but nothing here checks a counter against its Max.
        /// </summary>
        public int? silverBuyMax { get; set; }
        public int? vitalityBuy { get; set; }
        public int? vitalityBuyMax { get; set; }
        public int? pvpLeft { get; set; }
        public int? pvpBuy { get; set; }
        public int? pvpBuyMax { get; set; }
        public int? taskPointBuy { get; set; }
        public int? taskPointBuyMax { get; set; }
        public int? worshipLeft { get; set; }
        public int? worshipReceive { get; set; }
        public int? guildInstanceLeft { get; set; }
    }

}
