/*
 * Describes the request for changing a player's nickname: its relative endpoint path, the posted
 * player id and new name, and the data payload of the reply.
 */
using System;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class EditNickNameConstant
    {
        public static readonly String editNickName = "PlayerController/editNickName.do";
    }

    public class EditNickNamePostData : PostBaseData
    {
        public String playerId { get; set; }
        public String nickName { get; set; }
    }

    public class EditNickNameReturnData : ReturnBaseData
    {
        public JsonEntity.BaseData data { get; set; }
    }
}
