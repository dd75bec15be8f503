/*
 * Empty bodies for the TestController/getProps route; the reply carries only errCode and errMsg.
 */
using Nortadex.Www.System;

namespace Nortadex.Www.TestGetProps
{
    public class PostData : PostBaseData
    {
    }

    public class ReturnData : ReturnBaseData
    {
    }
}
