/*
 * Shows one saved formation card: hero heads with star levels in the pictures slots, plus the
 * formation's total power. ShowAll binds the PlayerFormation that the click handlers later forward
 * to HeroTeam, either to open the formation or to make it the default.
 */
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class TeamModular : ManagerFinder
{
    public int teamNumber;
    public UILabel teamName;
    public HeroTeam heroTeam;
    public GameObject[] pictures;
    public UILabel powerValue;
    public PlayerHero playerHero = new PlayerHero();
    public PlayerFormation playerFormation = new PlayerFormation();

    public void OnTeamClick()
    {
        // An active first head in the heroPictrue holder counts as a filled formation. Otherwise
        // the formation is passed only if it has an id; failing that, only the name is passed.
        if (transform.FindChild("heroPictrue").GetChild(0).GetChild(0).gameObject.activeSelf)
        {
            heroTeam.OnTeamClick(teamName.text, playerFormation);
        }
        else
        {
            if (playerFormation != null && playerFormation.playerFormationId != null)
            {
                heroTeam.OnTeamClick(teamName.text, playerFormation);
            }
            else
            {
                heroTeam.OnTeamClick(teamName.text);
            }
        }
    }

    public void OnSetDefaultTeamClick()
    {
        // Only a card showing a head can become the default; otherwise the click only logs.
        if (transform.FindChild("heroPictrue").GetChild(0).GetChild(0).gameObject.activeSelf)
        {
            heroTeam.OnChangeDefaultTeamClick(playerFormation);
        }
        else
        {
            Debug.Log("参数可能有错误，当前点击的阵容没有英雄");
        }
    }

    public void ShowAll(PlayerFormation playerFormation)
    {
        this.playerFormation = playerFormation;
        for (int i = 0; i < pictures.Length; i++)
        {
            // Heads from a previous call are destroyed, one per picture.
            if (pictures[i].transform.childCount > 0)
            {
                Destroy(pictures[i].transform.GetChild(0).gameObject);
            }
        }

        // Empty pieces are removed, and the number of codes must not exceed pictures.Length.
        string[] str = playerFormation.playerHeroCodes.Split(new char[] { '|' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int j = 0; j < str.Length; j++)
        {
            // A code that is not an owned hero loses its last character; for example, "abc1"
            // becomes "abc". The trimmed code must then be owned, because the loop below indexes
            // playerHeros with it.
            if (!gameManager.dataManager.playerHeros.ContainsKey(str[j]))
            {
                str[j] = str[j].Substring(0, str[j].Length - 1);
            }
        }

        int powerValueNum = 0;
        for (int i = 0; i < str.Length; i++)
        {
            GameObject all = GameObject.Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
            MyUtil.initOneObject(all, pictures[i]);
            AllHeadWidget allHead = all.GetComponent<AllHeadWidget>();
            allHead.ShowHead(str[i], ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.None, 0);
            YouWantHeadType headType = new YouWantHeadType();
            headType.starLevel = gameManager.dataManager.playerHeros[str[i]].starLevel.Value;
            headType.postionFather = all;
            headType.headType = YouWantHeadType.HeadType.Star;
            allHead.HeadFactory(headType);
            // The card's power is the sum of each hero's powerValue.
            powerValueNum += gameManager.dataManager.playerHeros[str[i]].powerValue.Value;
        }
        powerValue.text = powerValueNum + "";
    }
}
