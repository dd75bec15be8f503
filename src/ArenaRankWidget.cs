/*
 * Shows the current and history arena ranks. flush needs a PlayerPvp, because any other data casts
 * to null and the field read throws.
 */
using UnityEngine;

using mmvc.view;

using Com.Belveza.Sgyy.JsonEntity;
public class ArenaRankWidget:Widget 
{
	public UILabel labelCurrRank;
	public UILabel labelHistoryRank;

	public  override void flush(object data){
		PlayerPvp playerPvp = data as PlayerPvp;
		labelCurrRank.text = playerPvp.currentRank +"";
		labelHistoryRank.text =playerPvp.histroyRank+"";
	}
}
