/*
 * Sidebar filter buttons for the hero list; each one first resets the bar value by passing -1 and
 * then redraws the list.
 */
using Com.Belveza.Sgyy.Init;
using System.Runtime.CompilerServices;
using UnityEngine;

public class HeroListSideBar : MonoBehaviour
{
	public HeroList heroList;

	public HeroListSideBar()
	{
	}

	public void OnSelectAll()
	{
		this.heroList.SetBarValueNum(-1f);
		this.heroList.deleteAllHeros();
		// Each filter rebuilds by clearing the list and then calling initHeros with a number: 0
		// all, 1 attacker, 2 defender, 4 mage, 3 wizard.
		this.heroList.initHeros(0);
	}

	public void OnSelectAttacker()
	{
		this.heroList.SetBarValueNum(-1f);
		this.heroList.deleteAllHeros();
		this.heroList.initHeros(1);
	}

	public void OnSelectDefender()
	{
		this.heroList.SetBarValueNum(-1f);
		this.heroList.deleteAllHeros();
		this.heroList.initHeros(2);
	}

	public void OnSelectMage()
	{
		this.heroList.SetBarValueNum(-1f);
		this.heroList.deleteAllHeros();
		this.heroList.initHeros(4);
	}

	public void OnSelectWizard()
	{
		this.heroList.SetBarValueNum(-1f);
		this.heroList.deleteAllHeros();
		this.heroList.initHeros(3);
	}

	public void OnSelectSysHero()
	{
		this.heroList.SetBarValueNum(-1f);
		// Unlike the other filters, this one does not call deleteAllHeros before ShowAllHeros.
		this.heroList.ShowAllHeros();
	}
}
