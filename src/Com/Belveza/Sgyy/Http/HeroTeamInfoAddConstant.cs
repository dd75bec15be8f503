/*
 * Holds the relative request path for adding a player formation.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Http
{
    public class HeroTeamInfoAddConstant
    {
        public static readonly string changeHeroTeamAdd = "PlayerFormationController/add";
    }
}
