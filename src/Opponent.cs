/*
 * One opponent card on the arena page: ShowAll stores the opponent and fills in level, name, rank,
 * power and portrait, and both click handlers pass that stored PlayerPvp to Arena.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class Opponent : ManagerFinder
{
    public Arena arena;
    public UILabel level;
    public UILabel playerName;
    public UILabel rank;
    public UILabel power;
    //对手的图片
    public GameObject head;

    /// <summary>
    /// Starts as an empty PlayerPvp, so a click before ShowAll still passes an object.
    /// </summary>
    public PlayerPvp playerPvp = new PlayerPvp();

    public void OnOpponentSpriteClick()
    {
        arena.OnOpponentSpriteClick(playerPvp);
    }
    public void OnOpponentchallengesClick()
    {
        arena.OnOpponentchallengesClick(playerPvp);
    }
    /// <summary>
    ///显示对手自己的信息和队伍信息
    /// </summary>
    /// <param name="playerPvp"></param>
    public void ShowAll(PlayerPvp playerPvp)
    {
        this.playerPvp = playerPvp;
        
        if (head.transform.childCount > 0)
        {
            Destroy(head.transform.GetChild(0).gameObject);
        }
        // The portrait name is the head value with _head appended.
        string hp = playerPvp.head + "_head";
        HeroPictrueShow.ShowHeroPictrue(hp, head, false);
        
        level.text = playerPvp.level + "";
        playerName.text = playerPvp.nickName;
        rank.text = playerPvp.currentRank + "";//对手的排名
        power.text = playerPvp.playerFormation.sumPowerValue + "";//对手的总战斗力
    
    }


   
}
