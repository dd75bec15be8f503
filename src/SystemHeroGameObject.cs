/*
 * Draws a system hero's head and, on request, fetches and opens its detail popup. ShowAll stores
 * the hero and builds the head under heroPicture at level 1 with one star. ShowHeroInfo depends on
 * that stored hero for its request, and showSysHeroFromWWW handles the reply.
 */
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;
using System;
using UnityEngine;

public class SystemHeroGameObject : ManagerFinder
{
    public GameObject heroPicture;

    private PlayerHero my_playerHero = null;

    public SystemHeroGameObject()
    {
    }

    public void ShowAll(PlayerHero playerHero)
    {
        my_playerHero = playerHero;
        GameObject headObj = UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(headObj, heroPicture);
        AllHeadWidget allHeadWidget = headObj.GetComponent<AllHeadWidget>();
        allHeadWidget.ShowHead(playerHero.heroCode, ItemPictureWidget.HeadPictureShowType.hero, ItemPictureWidget.HeadNumType.Level, 1);
        YouWantHeadType youWantHeadType = new YouWantHeadType();
        youWantHeadType.starLevel = 1;
        youWantHeadType.postionFather = headObj;
        youWantHeadType.name = this.gameManager.heroInfoDict[playerHero.heroCode].heroName;
        youWantHeadType.headType = YouWantHeadType.HeadType.Name_Star;
        allHeadWidget.HeadFactory(youWantHeadType);
    }

    public void ShowHeroInfo()
    {
        SysHeroInfoPostData data = new SysHeroInfoPostData();
        data.playerId = this.gameManager.dataManager.player.playerId + "";
        // my_playerHero is only set by ShowAll, so calling this before ShowAll leaves it null.
        data.heroCode = this.my_playerHero.heroCode;
        base.StartCoroutine(HttpHelper.getSysHero(this, data, new HttpRequest<HeroListReturnData>.HttpResponse(this.showSysHeroFromWWW)));
    }

    private void showSysHeroFromWWW(HeroListReturnData returnData)
    {
        // No popup opens when the reply carries no sysHero.
        if (returnData.data.sysHero != null)
        {
            GameObject heroInfo = base.gameManager.uiController.showPopup("Prefabs/page/heroInfoDetails_3_2_7");
            heroInfo.GetComponent<AttributeDetails>().ShowInfo(returnData.data.sysHero, true);
        }
    }
}
