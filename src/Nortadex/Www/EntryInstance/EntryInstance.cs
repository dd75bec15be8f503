using Nortadex.Www.System;

namespace Nortadex.Www.EntryInstance
{
    /// <summary>
    /// worldPosition is where the player stands now, as "mapTag:point".
    /// </summary>
    public class PostData : PostBaseData
    {
        public string playerId;
        public string instanceCode;
        public string worldPosition;
    }

    public class ReturnData : ReturnBaseData
    {
        public Data data;

        public class Data
        {
            /// <summary>
            /// Where the instance starts, as "mapTag:point".
            /// </summary>
            public string instancePosition;
        }
    }
}
