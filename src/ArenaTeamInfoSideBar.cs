/*
 * Filter buttons for the hero picker: each clears the listed heroes and rebuilds them for a
 * category number, with 0 for all; mage passes 4 and wizard 3, out of button order.
 */
using UnityEngine;

public class ArenaTeamInfoSideBar : MonoBehaviour 
{
    public HeroTeamInfo heroTeamChange;

    public void OnSelectAll()//全部 
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(0);
    }
    public void OnSelectAttacker() //攻击
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(1);
    }
    public void OnSelectDefender()//防守
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(2);
    }
    public void OnSelectMage()//法师
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(4);
    }
    public void OnSelectWizard()//术士
    {
        heroTeamChange.deleteAllHeros();
        heroTeamChange.initHeros(3);
    }
    
}
