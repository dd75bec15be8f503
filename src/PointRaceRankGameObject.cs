/*
 * One row of a point race ranking. ShowAll writes the fight count, points, nickname and rank as
 * text, and loads the head picture named by head plus "_head". SetFenGe toggles the separator only
 * when one is assigned.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class PointRaceRankGameObject : ManagerFinder {
	
	public GameObject head;
	public UILabel numberLB;
	public UILabel pointLB;
	public UILabel nickName;
	public UILabel rankLB;
	public GameObject fenGe;
	
	public void ShowAll (PlayerRanking playerRanking)
	{
		numberLB.text=playerRanking.fightTimes+string.Empty;
		pointLB.text=playerRanking.point+string.Empty;
		nickName.text=playerRanking.nickname+string.Empty;
		rankLB.text=playerRanking.rank+string.Empty;
		HeroPictrueShow.ShowHeroPictrue(playerRanking.head+"_head",head,true);
	}
	
	public void SetFenGe(bool isShow)
	{
		if(fenGe!=null)
		{
			fenGe.SetActive(isShow);
		}
	}
}
