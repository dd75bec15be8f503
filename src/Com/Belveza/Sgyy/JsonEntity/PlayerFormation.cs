/*
 * Holds one formation as public fields: ids, scene, default flag, hero ids and codes as strings,
 * and summed power.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class PlayerFormation
    {
        public PlayerFormation()
        {
        }

        public int? playerFormationId;
        public int? playerId;
        public int? scene;
        public int? isDefault;
        public string playerHeroIds;
        public string playerHeroCodes;
        public int? sumPowerValue;
    }

}
