/*
 * Holds two relative request paths for listing fight records, one per controller.
 */
namespace Com.Belveza.Sgyy.Http
{
    public class PvpRecordsConstant
    {
        public static readonly string showRecords = "PlayerRecordController/getPvpRecords";
        public static readonly string getRecords = "PlayerPointRaceController/getRecords";
    }
}
