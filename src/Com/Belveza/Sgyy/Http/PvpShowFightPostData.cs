/*
 * Defines the request body for replaying a fight, which names the player and the record id as
 * strings, and a reply wrapper with a BaseData payload.
 */
using Com.Belveza.Sgyy.JsonEntity;


namespace Com.Belveza.Sgyy.Http
{
    public class PvpShowFightPostData : Nortadex.Www.System.PostBaseData
    {
        
        public string playerId { get; set; }
			
        public string playerRecordId { get; set; }

    }
    public class PvpShowFightReturnData : Nortadex.Www.System.ReturnBaseData
    {
        public BaseData data { get; set; }
    }
}
