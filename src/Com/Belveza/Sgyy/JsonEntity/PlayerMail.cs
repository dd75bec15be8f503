/*
 * Holds one mail: sender, content, id, send time, title, reward code, type, read and pickup flags
 * and a state id. Its numbers are nullable.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerMail
    {
        public PlayerMail()
        {
        }

        public string sender { get; set; }
        public string mailContent { get; set; }
        public int? playerMailId { get; set; }
        public string sendTime { get; set; }
        public string mailTitle { get; set; }
        public string rewardCode { get; set; }
        public int? mailType { get; set; }
        public int? isRead { get; set; }
        public int? isPickup { get; set; }
        public int? playerMailStateId { get; set; }
    }

}
