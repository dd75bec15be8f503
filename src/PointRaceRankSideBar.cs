/*
 * Tier tab buttons: each handler forwards to the same-named method on the PointRaceRankPage
 * assigned in rankList, which does the loading and drawing.
 */
using UnityEngine;

public class PointRaceRankSideBar : MonoBehaviour {
	
	public PointRaceRankPage rankList;
	public void OnClickShowBRList()
	{
		rankList.OnClickShowBRList();
	}
    //白银
	public void OnClickShowSRList()
   {
   		
   	 	rankList.OnClickShowSRList();
   }
   //黄金
   public void OnClickShowGRList()
   {   	
   		rankList.OnClickShowGRList();
   }
   //白金
   public void OnClickShowWRList()
   {
   		rankList.OnClickShowWRList();
   }
   //钻石
   public void OnClickShowDRList()
   {
   		rankList.OnClickShowDRList();
   }
}
