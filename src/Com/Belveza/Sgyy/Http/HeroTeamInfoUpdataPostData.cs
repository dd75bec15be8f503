/*
 * Edit request body: the formation to change, the owning player, and the hero ids that make up its
 * lineup.
 */
using UnityEngine;
using Nortadex.Www.System;

namespace Com.Belveza.Sgyy.Http
{
    public class HeroTeamInfoUpdataPostData : PostBaseData
    {
        public string playerFormationId { get; set; }
        public string playerId { get; set; }
        public string[] playerHeroIds { get; set; }
    }
}
