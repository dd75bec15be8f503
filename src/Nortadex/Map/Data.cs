/*
 * Starting setup: the first map tag, the hero list and the hero's birth point.
 */
using System.Collections.Generic;
using Nortadex.Util;

namespace Nortadex.Map {
	public class Data {
        public Data(){}
        public string firstMapTag { get; set; }
        public List<string> heros { get; set; }
        public Point heroBirthPoint { get; set; }
	}
}
