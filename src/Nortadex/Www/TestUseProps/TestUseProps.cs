/*
 * Empty bodies for the TestController/useProps route; the reply carries only errCode and errMsg.
 */
using Nortadex.Www.System;

namespace Nortadex.Www.TestUseProps
{
    public class PostData : PostBaseData
    {
    }

    public class ReturnData : ReturnBaseData
    {
    }
}
