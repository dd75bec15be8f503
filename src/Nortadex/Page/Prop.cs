/*
 * Record for one item, read from JSON into a string-keyed dictionary. The type, quality and use
 * fields are plain values. heroType and every price are nullable ints, so an item without a price
 * has null there rather than zero.
 */
namespace Nortadex.Page {
    public class Prop {
        public Prop() {
        }

        public string propCode { get; set; }

        public string propName { get; set; }

        public string intro { get; set; }

        public int propType { get; set; }

        public string useType { get; set; }

        public string useValue { get; set; }

        public int propQuality { get; set; }

        public int? heroType { get; set; }

        public int? honorPrice { get; set; }

        public int? silverPrice { get; set; }

        public int? goldPrice { get; set; }

        public int? guildPrice { get; set; }

        public int? sellSilverPrice { get; set; }

        public int? sellGoldPrice { get; set; }
    }
}
