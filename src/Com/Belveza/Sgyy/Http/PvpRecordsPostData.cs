/*
 * Defines the request body for listing fight records, which carries the player id as text, and the
 * reply wrapper whose BaseData payload holds the records.
 */
using Com.Belveza.Sgyy.JsonEntity;


namespace Com.Belveza.Sgyy.Http
{
    public class PvpRecordsPostData : Nortadex.Www.System.PostBaseData
    {
        
        public string playerId { get; set; }
			
    }
    public class PvpRecordsReturnData : Nortadex.Www.System.ReturnBaseData
    {
        public BaseData data { get; set; }
    }
}
