namespace Nortadex.Www.System
{
    /// <summary>
    /// Base of every reply: errCode 0 is success; any other code comes with errMsg.
    /// </summary>
    public class ReturnBaseData
    {
        public int errCode;
        public string errMsg;
    }
}
