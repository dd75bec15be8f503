/*
 * Holds a player's pass progress: current level and reward, difficulty and reset count, all
 * nullable.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerPass
    {
        public PlayerPass()
        {
        }

        public int? playerId { get; set; }
        public int? currentLevel { get; set; }
        public int? currentReward { get; set; }
        public int? difficulty { get; set; }
        public int? resetTimes { get; set; }
    }

}
