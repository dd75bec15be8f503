/*
 * Carries the player id and the hero ids sent when adding a new formation.
 */
using UnityEngine;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class HeroTeamInfoAddPostData : PostBaseData
    {
        public string playerId { get; set; }
        public string[] playerHeroIds { get; set; }
    }
}
