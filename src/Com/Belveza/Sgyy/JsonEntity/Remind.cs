/*
 * Holds nullable per-player counters for daily, achievement, pvp, activity, mail, sign-in, mine
 * and two message kinds. Each is null until assigned.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class Remind
    {
        public Remind()
        {
        }

        public int? playerId { get; set; }
        public int? daily { get; set; }
        public int? achieve { get; set; }
        public int? pvp { get; set; }
        public int? active { get; set; }
        public int? mail { get; set; }
        public int? signin { get; set; }
        public int? mine { get; set; }
        public int? pmsg { get; set; }
        public int? gmsg { get; set; }
    }

}
