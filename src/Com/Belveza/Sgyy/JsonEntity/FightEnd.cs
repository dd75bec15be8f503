/*
 * Holds a fight outcome as public fields: nullable player id, result and record id, plus an
 * encounter code.
 */
namespace Com.Belveza.Sgyy.JsonEntity
{
    public class FightEnd
    {
        public FightEnd()
        {
        }

        public int? playerId;
        public int? result;
        public int? recordId;
        public string encounterCode;
    }

}
