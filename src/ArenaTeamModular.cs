/*
 * Draws the player's arena formation as head icons with stars in fixed slots, and forwards a click
 * to Arena so the team can be changed. The formation arrives as a '|'-separated code string whose
 * codes may carry a trailing digit.
 */
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;

public class ArenaTeamModular : ManagerFinder
{
    public Arena arena;
    //Partner们的位置（1~5）在pvp布局中
    public GameObject[] pictures;
    public PlayerFormation playerFormation;

    public void ShowAll(PlayerFormation playerFormation)
    {
        this.playerFormation = playerFormation;
        for (int i = 0; i < pictures.Length; i++)
        {
            // Old heads are removed first; Destroy takes effect at the end of the frame, and only
            // the first child of each slot is removed.
            if (pictures[i].transform.childCount > 0)
                Destroy(pictures[i].transform.GetChild(0).gameObject);
        }
        string[] playerHeroCodes = playerFormation.playerHeroCodes.Split('|');
        for (int i = 0;i< playerHeroCodes.Length;i++)
        {
            // A code not found among the player's heroes loses its last character, so 10013
            // becomes 1001. An empty code ends the method before any head is drawn, which leaves
            // the slots cleared.
            if (!gameManager.dataManager.playerHeros.ContainsKey(playerHeroCodes[i]))
            {
                if (!string.IsNullOrEmpty(playerHeroCodes[i]))
                {
                    playerHeroCodes[i] = playerHeroCodes[i].Substring(0, playerHeroCodes[i].Length - 1);

                }
                else
                    return;
            }
        }
        for (int i = 0; i < playerHeroCodes.Length; i++)
        {
            GameObject showAllHead = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
            // Segment i goes into slot i, so pictures needs one entry per segment.
            MyUtil.initOneObject(showAllHead, pictures[i]);
            AllHeadWidget allHeadWidget = showAllHead.GetComponent<AllHeadWidget>();
            allHeadWidget.ShowHead(playerHeroCodes[i], ItemPictureWidget.HeadPictureShowType.hero);
            YouWantHeadType youWantHeadType = new YouWantHeadType();
            youWantHeadType.starLevel = (int)gameManager.dataManager.playerHeros[playerHeroCodes[i]].starLevel;
            youWantHeadType.postionFather = showAllHead;
            youWantHeadType.headType = YouWantHeadType.HeadType.Star;
            allHeadWidget.HeadFactory(youWantHeadType);
        }
    }

    public void OnClick()
    {
        arena.OnHeroPictrueClick(playerFormation);
    }
}
