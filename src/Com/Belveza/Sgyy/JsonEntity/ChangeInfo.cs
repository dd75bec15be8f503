/*
 * Carries changed player values as nullable ints: level, experience, hero experience, troops and
 * silver. It also holds a list of Reward items, and unset members stay null.
 */
using System.Collections.Generic;

namespace Com.Belveza.Sgyy.JsonEntity
{
    public class ChangeInfo
    {
        public ChangeInfo()
        {
        }

        public int? playerLevel { get; set; }
        public int? playerExp { get; set; }
        public int? heroExp { get; set; }
        public int? troopsNumber { get; set; }
        public int? silver { get; set; }
        public List<Reward> rewards { get; set; }
    }

}
