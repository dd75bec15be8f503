/*
 * Describes the request for changing a player's head picture: its relative endpoint path, the
 * posted player id and head code, and the data payload of the reply.
 */
using System;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class EditPlayerHeadConstant
    {
        public static readonly String editPlayerHead = "PlayerController/editPlayerHead.do";
    }

    public class EditPlayerHeadPostData : PostBaseData
    {
        public String playerId { get; set; }
        public String head { get; set; }
    }

    public class EditPlayerHeadReturnData : ReturnBaseData
    {
        public JsonEntity.BaseData data { get; set; }
    }
}
