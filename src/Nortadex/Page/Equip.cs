/*
 * One equipment item, as stored in the dictionary that the scene Equip component parses from
 * TextData/equip with LitJson. The prices and values are nullable ints, so a key absent from the
 * JSON leaves them null rather than zero, letting callers tell "not set" from a real 0.
 */
using System;

namespace Nortadex.Page
{
    public class Equip
    {
        public Equip() { }
        public int equipOrder { get; set; }
        public String equipCode { get; set; }
        public String equipName { get; set; }
        public String intro { get; set; }
        public int equipType { get; set; }
        public int equipQuality { get; set; }
        public int starLevel { get; set; }
        public String exclusiveHeroCode { get; set; }
        public String[] heroAttributes { get; set; }
        public int[] intValues { get; set; }
        public int? honorPrice { get; set; }
        public int? silverPrice { get; set; }
        public int? goldPrice { get; set; }
        public int? guildPrice { get; set; }
        public int? sellSilverPrice { get; set; }
        public int? sellGoldPrice { get; set; }
        public int? physicalValue { get; set; }
        public int? magicalValue { get; set; }
    }
}
