using Nortadex.Www.System;

namespace Nortadex.Www.ExitInstance
{
    public class PostData : PostBaseData
    {
        public string playerId;
    }

    public class ReturnData : ReturnBaseData
    {
        public Data data;

        public class Data
        {
            /// <summary>
            /// The position sent with EntryInstance, as "mapTag:point".
            /// </summary>
            public string worldPosition;
        }
    }
}
