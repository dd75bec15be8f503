namespace Nortadex.Www.System
{
    /// <summary>
    /// Server address and the route names that no other constant class holds.
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// "http://host:port/" and the first path segment; set from SystemManagerController, then
        /// to the chosen server's address.
        /// </summary>
        public static string url_server;
        public static string game_str;

        public static readonly string getAllInfo = "VersionsController/getAllInfo";
        public static readonly string finishTask = "PlayerTaskController/finishTask";
        public static readonly string fightTask = "PlayerTaskController/fightTask";
        public static readonly string mineFight = "PlayerRpgController/mineFight";
        public static readonly string mineFightEnd = "PlayerRpgController/mineFightEnd";
        public static readonly string passFightEnd = "PlayerPassController/passFightEnd";
        public static readonly string entryInstance = "PlayerInstanceController/entryInstance";
        public static readonly string exitInstance = "PlayerInstanceController/exitInstance";
        public static readonly string testGetProps = "TestController/getProps";
        public static readonly string testUseProps = "TestController/useProps";
        public static readonly string TestFight_getAllHeroCodes = "TestFightController/getAllHeroCodes";
        public static readonly string TestFight_PrepareFight = "TestFightController/prepareFight";

        /// <summary>
        /// url_server + game_str + "/" + command, then ";jsessionid=..." once logged in, then
        /// "?str=" + msg when there is a (already escaped) message.
        /// </summary>
        public static string getUrl(string command, string msg)
        {
            string url = url_server + game_str + "/" + command;
            if (!string.IsNullOrEmpty(GameManagerController.jsessionid))
            {
                url += ";jsessionid=" + GameManagerController.jsessionid;
            }
            if (msg != null)
            {
                url += "?str=" + msg;
            }
            return url;
        }
    }
}
