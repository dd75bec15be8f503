/*
 * Type filter buttons for the HeroTeamInfo list: each one calls SetBarValueNum(-1), then rebuilds
 * the list with a type code, where 0 means all.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;

public class HeroTeamInfoSideBar : MonoBehaviour
{
    public HeroTeamInfo heroTeamInfo;

    public void OnSelectAll()
    {
        heroTeamInfo.SetBarValueNum(-1);
        heroTeamInfo.initHeros(0);
    }

    public void OnSelectAttacker()
    {
        heroTeamInfo.SetBarValueNum(-1);
        heroTeamInfo.initHeros(1);
    }

    public void OnSelectDefender()
    {
        heroTeamInfo.SetBarValueNum(-1);
        heroTeamInfo.initHeros(2);

    }

    /// <summary>
    /// Mage maps to type 4 and Wizard to 3, not following button order.
    /// </summary>
    public void OnSelectMage()
    {
        heroTeamInfo.SetBarValueNum(-1);
        heroTeamInfo.initHeros(4);
    }

    public void OnSelectWizard()
    {
        heroTeamInfo.SetBarValueNum(-1);
        heroTeamInfo.initHeros(3);
    }

   
}
