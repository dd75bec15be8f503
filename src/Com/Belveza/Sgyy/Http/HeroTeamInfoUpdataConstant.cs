/*
 * Holds the relative request path for editing an existing player formation.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Http
{
    public class HeroTeamInfoUpdataConstant
    {
        public static readonly string changeHeroTeamUpdata = "PlayerFormationController/edit";
    }
}
