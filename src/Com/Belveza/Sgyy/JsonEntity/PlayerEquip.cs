/*
 * Holds one owned equipment stack: a nullable id, an equipment code and a nullable count.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerEquip
    {
        public PlayerEquip()
        {
        }

        public int? playerEquipId { get; set; }
        public string equipCode { get; set; }
        public int? num { get; set; }
    }
}
