/*
 * Type filter buttons for PointRaceTeamInfoPage: each one clears the grid and rebuilds it with a
 * type code (0 for all, 1, 2, 4 for Mage, 3 for Wizard).
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;

public class PointRaceTeamInfoSideBar : MonoBehaviour {

    public PointRaceTeamInfoPage heroTeamChange;


    public void OnSelectAll()
    {
        // initHeros destroys the grid as well, and the saved scroll position is left as is, so it
        // is restored after a filter change when above 0.
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(0);
    }

    public void OnSelectAttacker()
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(1);
    }

    public void OnSelectDefender()
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(2);

    }

    public void OnSelectMage()
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(4);
    }

    public void OnSelectWizard()
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(3);
    }
}
