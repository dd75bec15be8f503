/*
 * Post body naming a player, a map tag and x and y, all sent as strings.
 */
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Fight
{

    public class MineFightPostData : PostBaseData {
        public string playerId { get; set; }
        public string mapTag { get; set; }
        public string x { get; set; }
        public string y { get; set; }
    }
}
