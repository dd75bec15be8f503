/*
 * Side-bar click targets. Each of the seven handlers forwards to the matching board handler on the
 * linked RankList, which does all the fetching and drawing.
 */
using UnityEngine;

public class RankListSideBar : ManagerFinder {
    public RankList rankList;

  public  void ArenaBarOnClick()
    {
      rankList.OnClickShowPvpRankList();
    }

   /// <summary>
   /// The pass bar opens the chapter board.
   /// </summary>
   public void PassBarOnClick()
   {
       rankList.OnClickShowChapRankList();
	}

   public void TaskBarOnClick()
   {
       rankList.OnClickShowTaskRankList();
   }

   public void HeroBarOnClick()
   {
       rankList.OnClickShowHeroRankList();
   }

   public void MineBarOnClick()
   {
       rankList.OnClickShowMineRankList();
   }
    public void GuildBarOnClick()
    {
        rankList.OnClickShowGuildRankList();
    }

    public void TowerBarOnClick()
    {
        rankList.OnClickShowTowerRankList();
    }
}
