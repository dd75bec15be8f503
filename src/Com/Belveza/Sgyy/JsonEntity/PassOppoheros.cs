/*
 * Holds the stats of one opponent hero: ids, code, level, name, quality and stars, troop counts,
 * power, combat attributes and skill strings. It also holds side, gender, type and army values and
 * a skill-rate bonus.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PassOppoheros
    {
        public PassOppoheros()
        {
        }

        public int? passOppoHeroId { get; set; }
        /// <summary>
        /// Same name and type as PassOppo.passOppoId, but the class enforces no link between them.
        /// </summary>
        public int? passOppoId { get; set; }
        public string heroCode { get; set; }
        public int? heroLevel { get; set; }
        public string heroName { get; set; }
        /// <summary>
        /// A public field placed among properties; heroSide through addSkillRate below are also
        /// fields.
        /// </summary>
        public int? heroQuality;
        public int? starLevel { get; set; }
        public int? maxTroopsNumber { get; set; }
        public int? passTroopsNumber { get; set; }
        public int? powerValue { get; set; }
        public int? skillValueNumber { get; set; }
        public int? strength { get; set; }
        public int? intelligence { get; set; }
        public int? leadership { get; set; }
        public int? speed { get; set; }
        public int? criticalRate { get; set; }
        public int? castRate { get; set; }
        public int? physicalDefense { get; set; }
        public int? physicalAttackValue { get; set; }
        public int? magicalAttackValue { get; set; }
        public int? magicalDefense { get; set; }
        public string attackSkillSeqs { get; set; }
        public string skills { get; set; }
        public int? heroSide;
        public int? gender;
        public int? heroType;
        public int? armyType;
        public int? addSkillRate;
    }

}
