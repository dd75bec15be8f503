/*
 * Holds one guild skill's display data: head, type, name and description strings, a nullable level
 * and limit, limit text and an open flag.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class GuildSkillData
    {
        public GuildSkillData()
        {
        }

        public string head { get; set; }
        public string type { get; set; }
        public string name { get; set; }
        public int? level { get; set; }
        public string desc { get; set; }
        public int? limit { get; set; }
        public string limitDesc { get; set; }
        public int? isOpen { get; set; }
    }

}
