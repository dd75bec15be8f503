/*
 * Holds one purchasable ware: code, title, type, description, money amount, gold and bonus gold,
 * with nullable numbers.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class VipWare
    {
        public VipWare()
        {
        }

        public string waresCode { get; set; }
        public string title { get; set; }
        public int? type { get; set; }
        public string desc { get; set; }
        public int? money { get; set; }
        public int? gold { get; set; }
        public int? giftGold { get; set; }
    }

}
