/*
 * Holds one opponent entry: ids, pass level, player level, nickname, head and guild name, with all
 * its heroes packed into one string.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PassOppo
    {
        public PassOppo()
        {
        }

        public int? passOppoId { get; set; }
        public int? playerId { get; set; }
        public int? passLevel { get; set; }
        public int? level { get; set; }
        public string nickname { get; set; }
        public string head { get; set; }
        public string guildName { get; set; }
        public string oppoHeros { get; set; }
    }

}
