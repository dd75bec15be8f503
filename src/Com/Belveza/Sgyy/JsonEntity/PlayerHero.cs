/*
 * Holds the full state of one owned hero: id and code, level and experience, quality and stars,
 * power and combat stats, and skill and fate strings. It also keeps six starting equipment codes
 * and gender, side, type and army values. Every number is nullable and stays null until assigned.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerHero
    {
        public PlayerHero()
        {
        }

        public int? playerHeroId { get; set; }
        public string heroCode { get; set; }
        public int? heroLevel { get; set; }
        public int? exp { get; set; }
        public int? expUpgrade { get; set; }
        public int? heroQuality { get; set; }
        public int? starLevel { get; set; }
        public int? powerValue { get; set; }
        /// <summary>
        /// Four troop counts (max, rpg, pass and bf) are kept apart, and none is derived from
        /// another here.
        /// </summary>
        public int? maxTroopsNumber { get; set; }
        public int? rpgTroopsNumber { get; set; }
        public int? passTroopsNumber { get; set; }
        public int? bfTroopsNumber { get; set; }
        public int? skillValueNumber { get; set; }
        public int? strength { get; set; }
        public int? intelligence { get; set; }
        public int? leadership { get; set; }
        public int? speed { get; set; }
        public int? criticalRate { get; set; }
        public int? physicalDefense { get; set; }
        public int? physicalAttackValue { get; set; }
        public int? magicalAttackValue { get; set; }
        public int? physicalChange { get; set; }
        public int? magicalChange { get; set; }
        public int? addSkillRate { get; set; }
        public int? magicalDefense { get; set; }
        /// <summary>
        /// attackSkillSeqs, skills and fates are plain strings; this class parses nothing inside
        /// them.
        /// </summary>
        public string attackSkillSeqs { get; set; }
        public string skills { get; set; }
        public string fates { get; set; }
        /// <summary>
        /// One code per equipment slot, from weapon through horse.
        /// </summary>
        public string initEquipCodeWeapon { get; set; }
        public string initEquipCodeArmor { get; set; }
        public string initEquipCodeHelmet { get; set; }
        public string initEquipCodeAmulet { get; set; }
        public string initEquipCodeBook { get; set; }
        public string initEquipCodeHorse { get; set; }
        public int? gender { get; set; }
        public int? heroSide { get; set; }
        public int? heroType { get; set; }
        public int? armyType { get; set; }
    }

}
