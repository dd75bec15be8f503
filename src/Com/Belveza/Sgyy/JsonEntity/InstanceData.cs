/*
 * Describes one instance: open flag, code, name, order, position, descriptive text, hero
 * restrictions, quick-completion conditions, reward code and leader hero.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class InstanceData
    {
        public InstanceData()
        {
        }

        public int? isOpen { get; set; }
        public string instanceCode { get; set; }
        public string instanceName { get; set; }
        public int? instanceOrder { get; set; }
        public string instancePosition { get; set; }
        public string storeDesc { get; set; }
        public string passDesc { get; set; }
        /// <summary>
        /// heroCodes, heroLimit and banHeroLimit are plain strings, and this class defines no
        /// format for them.
        /// </summary>
        public string heroCodes { get; set; }
        public int? numLimit { get; set; }
        public int? sideLimit { get; set; }
        public string heroLimit { get; set; }
        /// <summary>
        /// The three quickCond values are separate nullable ints, so any one may be null on its
        /// own.
        /// </summary>
        public int? quickCondDead { get; set; }
        public int? quickCondTroops { get; set; }
        public int? quickCondRounds { get; set; }
        public string rewardCode { get; set; }
        public string leaderHero { get; set; }
        public string banHeroLimit { get; set; }
    }

}
