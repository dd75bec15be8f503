using Nortadex.Www.System;
using System.Collections.Generic;

namespace Nortadex.Www.GetAllInfo
{
    /// <summary>
    /// Asks for the resource version and the packages of a platform (e.g. "andriod").
    /// </summary>
    public class PostData : PostBaseData
    {
        public string platform;

        public PostData(string platform)
        {
            this.platform = platform;
        }
    }

    public class ReturnData : ReturnBaseData
    {
        public Data data;

        public class Data
        {
            public string version;
            public List<Resc> resc;
        }
    }

    /// <summary>
    /// One downloadable resource package (a zip); fileSize is in bytes.
    /// </summary>
    public class Resc
    {
        public string fileName;
        public string fileMd5;
        public int fileSize;
        public int fileType;
        public string fileVersion;
    }

    /// <summary>
    /// One entry of a package's md5 list: an unpacked file and its md5.
    /// </summary>
    public class DownloadFileDescription
    {
        public string file;
        public string md5;
    }
}
