/*
 * Lists the benefits of one VIP level: buy caps, reward and quick options, recruit and mine
 * values, a Reward list, a gift code and a pickup flag.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class VipPermit
    {
        public VipPermit()
        {
        }

        /// <summary>
        /// These three are public fields while the rest are properties; all of them are nullable.
        /// </summary>
        public int? meltImprove;
        public int? instanceReward;
        public int? towerReward;

        public int? level { get; set; }
        public int? payTotal { get; set; }
        public int? vitalityBuyMax { get; set; }
        public int? silverBuyMax { get; set; }
        public int? pvpBuyMax { get; set; }
        public int? taskPointBuyMax { get; set; }
        public int? instanceQuick { get; set; }
        public int? mine { get; set; }
        public int? recruitSpe { get; set; }
        public int? passReward { get; set; }
        public int? passQuick { get; set; }
        public List<Reward> rewards { get; set; }
        public string vipGiftCode { get; set; }
        public int? pickUp { get; set; }
    }

}
