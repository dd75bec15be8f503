/*
 * Holds one fight record: id and the opponent's nickname, head and hero codes. It keeps the time
 * both as a long timestamp and as a string, plus rank change, type, result and points.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerRecord
    {
        public PlayerRecord()
        {
        }

        public int? playerRecordId { get; set; }
        public string oppoNickname { get; set; }
        public string oppoHead { get; set; }
        public long? fightTimestamp { get; set; }
        public string fightTime { get; set; }
        public int? rankChange { get; set; }
        public string oppoHeroCodes { get; set; }
        public int? type { get; set; }
        public int? result { get; set; }
        public int? point { get; set; }

    }

}
