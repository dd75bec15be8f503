/*
 * Holds one owned prop stack: a nullable id, a prop code and a nullable count.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerProp
    {
        public PlayerProp()
        {
        }

        public int? playerPropId { get; set; }
        public string propCode { get; set; }
        public int? num { get; set; }
    }

}
