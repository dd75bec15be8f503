/*
 * Response to checkLogin: the passport id, the current client version and its download info, and
 * the servers that LoginPage turns into rows.
 */
using Nortadex.Www.System;
using Com.Belveza.Sgyy.Init;


public class ServerListData : ReturnBaseData
{
	public ServerList data;
    public class ServerList
    {
        public string passportId;
        public string downloadURL;
        public string version;
        public string size;
        public ServerData[] serverList;
    }
    public class ServerData
    {
        public string serCode;
        public string serName;
        public string httpIp;
        /// <summary>
        /// 0 marks maintenance and blocks selection; 1 and 2 choose the state sprite in
        /// ServerWidget.
        /// </summary>
        public int serStatus;
        public int httpPort;
    }
}
