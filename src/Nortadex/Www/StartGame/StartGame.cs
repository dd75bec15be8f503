/*
 * Start-game bodies: the request sends a passportId; the reply holds only errCode and errMsg.
 */
using Nortadex.Www.System;

namespace Nortadex.Www.StartGame
{
    public class PostData : PostBaseData
    {
        public string passportId;
    }

    public class ReturnData : ReturnBaseData
    {
    }
}
