/*
 * Holds one reward item: type and code strings, a nullable count and a redeem flag.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class Reward
    {
        public Reward()
        {
        }

        public string type { get; set; }
        public string code { get; set; }
        public int? num { get; set; }
        public int? isRedeem { get; set; }
    }

}
