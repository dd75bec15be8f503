/*
 * Holds VIP status: level, player id, next level, paid amount and month card date, all nullable
 * ints.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class VipInfo
    {
        public VipInfo()
        {
        }

        public int? level { get; set; }
        public int? playerId { get; set; }
        public int? nextLevel { get; set; }
        public int? pay { get; set; }
        public int? monthCardDate { get; set; }
    }

}
