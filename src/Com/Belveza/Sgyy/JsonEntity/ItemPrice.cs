/*
 * Holds one shop item: type and code strings with a nullable discount and quantity.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class ItemPrice
    {
        public ItemPrice()
        {
        }

        public string type { get; set; }
        public string code { get; set; }
        public int? discount { get; set; }
        public int? num { get; set; }
    }

    
}
