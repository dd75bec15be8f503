/*
 * Detail page for an arena opponent or a stage opponent. The PlayerPvp overloads show power, rank,
 * guild, name and portrait. The PassOppo overloads relabel the rank as the current stage and can
 * add troop bars and hero levels. Both paths draw heroes from a '|'-separated code list through
 * ShowHeros. OnReadyToFightClick branches on isPlayerPass: a stage opponent opens the team-change
 * page, while an arena opponent posts a fight request that uses the ranks and ids stored in myPvp
 * and PP.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Fight;

public class OpponentInfo : ManagerFinder
{
    //此人战斗力
    public UILabel powerValue;
    //排名
    public UILabel rank;
    //工会名称
    public UILabel gonghui;
    //6个武将头像图片精灵
    public UISprite[] heroSprite;
    //对手的名称
    public UILabel opponentName;
    //对手的等级
    public UILabel opponentLevel;
    //图片
    public GameObject playerSprite;
    public UISprite[] green;
    public Arena arena;

    /// <summary>
    /// Set from outside when the page is a popup from the rank list; OnClose then closes the popup
    /// instead of the third layer.
    /// </summary>
    public bool isRankList;
    private bool isPlayerPass;//是否通关的玩家

    /// <summary>
    /// Sum of stage-opponent hero power; it grows with each call of the hero-list ShowAll.
    /// </summary>
    private int fightHerosPV;
    private PlayerPvp PP = new PlayerPvp();//对手
    private PlayerPvp myPvp = new PlayerPvp();//自己
    private PassOppo fightPassOppo;

    /// <summary>
    /// 显示对方的具体信息
    /// </summary>
    /// <param name="playerPvp"></param>
    public void ShowAll(PlayerPvp playerPvp,PlayerPvp myPlayerPvp)
    {
        myPvp = myPlayerPvp;
        Debug.Log(myPvp.currentRank);
        ShowAll(playerPvp);
    }
    public void ShowAll(PlayerPvp playerPvp)
    {
        gonghui.text = "";
        //先隐藏武将图片精灵
        for (int i = 0; i < 5; i++)
        {
            // Only the first five sprites are hidden here.
            heroSprite[i].gameObject.SetActive(false);
        }
        PP = playerPvp;
        // Power and rank values go in the first child of their label objects, so the labels keep
        // their own captions.
        powerValue.transform.GetChild(0).GetComponent<UILabel>().text = playerPvp.playerFormation.sumPowerValue + "";
        rank.transform.GetChild(0).GetComponent<UILabel>().text = (int)playerPvp.currentRank + "";
        gonghui.text = playerPvp.guildName;
        opponentName.text = playerPvp.nickName;
        if (playerPvp.level != null)
        {
            opponentLevel.text = playerPvp.level + "";
        }

        // A ranked row's head may be missing or unknown; the prefab's picture then stays.
        if (playerPvp.head != null && gameManager.heroInfoDict.ContainsKey(playerPvp.head))
        {
            HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[playerPvp.head].headPrefix , playerSprite, true);
        }
        // Segment i fills sprite i, and an empty segment, such as one after a trailing '|', leaves
        // that sprite hidden.
        string[] playerHeroCodes = playerPvp.playerFormation.playerHeroCodes.Split('|');
        for (int i = 0; i < playerHeroCodes.Length; i++)
        {
            if (string.IsNullOrEmpty(playerHeroCodes[i])) continue;
            ShowHeros(heroSprite[i], playerHeroCodes[i]);
        }
        
    }
    /// <summary>
    ///显示关卡对手的具体信息 
    /// </summary>
    /// <param name="passOppo"></param>
    public void ShowAll(PassOppo passOppo)
    {
        gonghui.text = "";
        //先隐藏武将图片精灵
        for (int i = 0; i < 5; i++)
        {
            heroSprite[i].gameObject.SetActive(false);
        }
        powerValue.gameObject.SetActive(false);
        // The rank label's caption is reused to read as the current stage, and its child shows
        // passLevel.
        rank.GetComponent<UILabel>().text = "当前关卡：";
        rank.transform.GetChild(0).GetComponent<UILabel>().text = passOppo.passLevel + "";
        gonghui.text = passOppo.guildName;
        opponentName.text = passOppo.nickname;
        if (passOppo.level != null)
        {
            opponentLevel.text = passOppo.level.Value + "";
        }

        // Unlike the PlayerPvp path, the head is looked up without a check, so it must exist in
        // heroInfoDict.
        HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[passOppo.head].headPrefix, playerSprite, true);
        string[] passOppoHeroCodes = passOppo.oppoHeros.Split('|');
        for (int i = 0; i < passOppoHeroCodes.Length; i++)
        {
            if (string.IsNullOrEmpty(passOppoHeroCodes[i])) continue;
            ShowHeros(heroSprite[i], passOppoHeroCodes[i]);
        }
    }
    public void ShowAll(PassOppo passOppo,List<PassOppoheros> listPassOppoheros)
    {
        // Bars, levels and power are set first. The ShowAll(passOppo) that follows leaves green
        // alone, and ShowHeros reactivates the sprites.
        for (int i = 0; i < listPassOppoheros.Count; ++i)
        {
            PassOppoheros poh = listPassOppoheros[i];
            green[i].gameObject.SetActive(true);
            // The troop number is scaled by 10000 into the slider, so 7500 gives 0.75.
            green[i].GetComponent<UISlider>().value = (float)(poh.passTroopsNumber / 10000f);
            heroSprite[i].transform.GetChild(2).GetComponent<UILabel>().text = listPassOppoheros[i].heroLevel + "";
            fightHerosPV += (int)listPassOppoheros[i].powerValue;
        }
        // Marks the page as a stage challenge, so the ready button opens the team page instead of
        // posting a fight.
        isPlayerPass = true;
        ShowAll(passOppo);
        fightPassOppo = passOppo;
    }

    public void OnClose()
    {
        if (isRankList)
        {
            gameManager.uiController.closePopupObject();
        }
        else
        {
            gameManager.uiController.closeThirdLayer();
        }
    }
    /// <summary>
    /// 开始挑战，准备进入战斗
    /// </summary>
    public void OnReadyToFightClick()
    {
        Debug.Log("On readytoFight");
        if (isPlayerPass)
        {
            string oppoHeros = "";
            string heroPV = "";
            // A zero power total is sent as an empty string.
            if (fightHerosPV > 0)
                heroPV = "" + fightHerosPV;
            if (fightPassOppo != null)
                oppoHeros = fightPassOppo.oppoHeros;
            GameObject heroTeamChange = gameManager.uiController.showThirdLayerPage("heroPvpTeamChange_4_3_2");
            heroTeamChange.GetComponent<HeroTeamInfo>().ShowAll(true, oppoHeros, heroPV);
        }
        else
        {
            gameManager.uiState = GameManagerController.UIState.PVP_START;
            OnReadyToFightPostData postData = new OnReadyToFightPostData();
            postData.playerId = gameManager.dataManager.player.playerId + "";
            // myPvp is the player's standing the arena or the arena board handed to ShowAll.
            postData.rank = (int)myPvp.currentRank + "";
            postData.oppoPlayerId = (int)PP.playerId+"";
            postData.oppoRank = (int)PP.currentRank + "";
            StartCoroutine(HttpHelper.fight_Pvp(this, postData, this.ReadyToFightFromWWW));
        }
    }
    private void ReadyToFightFromWWW(Com.Belveza.Sgyy.Fight.ReturnData returnData)
    {
        Debug.Log("readyFightFromWWW+++++++++");
        // The fight result is stored on FightLogic before startPvpFight gets the reply.
        FightLogic.instance.result = returnData.data.fightEnd.result;

        FightLogic.instance.startPvpFight(gameManager, dataManager, returnData);
    }

    /// <summary>
    /// 显示武将图片
    /// </summary>
    /// <param name="grandpa"></param>
    /// <param name="heroCode"></param>
    private void ShowHeros(UISprite grandpa, string heroCode)
    {
        string heroId;
        int heroStar = 1;//对方上阵卡牌的星级
        
        // A code that is already a known hero id has no star digit and keeps star 1. Otherwise the
        // last character is the star, so 10013 gives hero 1001 with 3 stars. int.Parse throws if
        // that character is not a digit.
        if (gameManager.heroInfoDict.ContainsKey(heroCode))//传过来的对手的卡牌编号没有星级
        {
            heroId = heroCode;
            Debug.Log("传过来的heroCode出错，没有星级");
        }
        else//对面上阵卡牌带有星级
        {
            heroId = heroCode.Substring(0, heroCode.Length - 1);
            heroStar = int.Parse(heroCode.Substring(heroCode.Length - 1));
        }

        grandpa.gameObject.SetActive(true);
        //设置图片
        
        string propId = "hs_" + heroId;
        // The frame sprite uses the item quality of hs_ plus the hero id; without that item, the
        // previous sprite name stays.
        if (gameManager.propDic.ContainsKey(propId))
        {
            grandpa.spriteName = "m0_wjk" + gameManager.propDic[propId].propQuality;
            
        }
        // Child 0 holds the portrait and child 1 the star row, and the PassOppo path also uses
        // child 2 for the level.
        HeroPictrueShow.ShowHeroPictrue(gameManager.heroInfoDict[heroId].headPrefix, grandpa.transform.GetChild(0).gameObject, false);

        GameObject showStarImage = Instantiate(Resources.Load("Prefabs/page/common/star")) as GameObject;

        MyUtil.initOneObject(showStarImage, grandpa.transform.GetChild(1).gameObject);
        showStarImage.GetComponent<StarWidget>().showStar(heroStar);
    }
}
