/*
 * Display data for one hero. Grand reads standPrefix, upPrefix and downPrefix as animation
 * sprite-name prefixes, using prefix + "_01" as the first frame. A null or empty standPrefix makes
 * it fall back to a directional prefix. standardImage is the resource name of an NPC's sprite.
 */
using System;

namespace Nortadex.Hero {
	public class HeroInfo {
		public HeroInfo() { }
		public String heroCode { get; set; }
		public int heroOrder { get; set; }
		public String heroName { get; set; }
		public String otherName { get; set; }
		public String lifeYear { get; set; }
		public int gender { get; set; }
		public int heroSide { get; set; }
		public int heroType { get; set; }
		public int heroQuality { get; set; }
		public int armyType { get; set; }
	    public String intro { get; set; }
		public String tale { get; set; }
		public String attackSound { get; set; }
		public String bigSkillSound { get; set; }
		public String standPrefix { get; set; }
		public String leftPrefix { get; set; }
		public String rightPrefix { get; set; }
		public String downPrefix { get; set; }
		public String upPrefix { get; set; }
		public String attackPrefix { get; set; }
		public String headPrefix { get; set; }
		public String talkPrefix { get; set; }
		public String cardPrefix { get; set; }
		public String actionImage { get; set; }
		public String standardImage { get; set; }
		public String displayRate { get; set; }
	}
}
