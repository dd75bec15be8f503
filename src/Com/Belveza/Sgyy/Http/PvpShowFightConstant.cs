/*
 * Holds two relative request paths for replaying one recorded fight, one per controller.
 */
namespace Com.Belveza.Sgyy.Http
{
    public class PvpShowFightConstant
    {
        public static readonly string PvpFightShow = "PlayerRecordController/watchRecord";
        public static readonly string watchRecord = "PlayerPointRaceController/watchRecord";
    }
}
