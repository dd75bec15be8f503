/*
 * Confirms and applies the player's special props. ShowAll records the prop code and owning bag,
 * then writes a confirmation text chosen by the prop's useType, or closes with a prompt when the
 * target map is unknown. OnClickUse or OnClickUseTen posts the use through the HttpHelper
 * coroutine for that useType, and the reply comes back to usePropsFromWWW. That callback applies
 * the returned player data, then jumps maps or refreshes the bag by prop code before closing.
 * ShowAll has to run first, because the click handlers and the callback read myPropCode and bag.
 */
using UnityEngine;
using Com.Belveza.Sgyy.Init;
using Nortadex.Www.System;
using Nortadex.Map;
using System.Collections.Generic;
using Com.Belveza.Sgyy.Http;

public class UseSpecialPropPage : HintBase
{
    private static Dictionary<string, int> ql;
    public UILabel infoLB;
    public GameObject useBT;
    public BagPage bag;
    /// <summary>
    /// Set by ShowAll. It keys both propDic, for the use type, and playerProps, for the owned item.
    /// </summary>
    string myPropCode;

    // Use this for initialization
    new void Start()
    {
        base.Start();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClose()
    {
        // Closes only when a third-layer page is open, so a call with none open does nothing.
        if (gameManager.uiController.thirdLayerObject != null)
        {

            gameManager.uiController.closeThirdLayer();
        }
    }

    //显示具体物品
    public void ShowAll(string propCode, BagPage bag)
    {
        myPropCode = propCode;
        this.bag = bag;
        if (gameManager.propDic[propCode].useType == "backCity")
        {
            // birthPosition is split at the colon, and the part before the first colon must be a
            // key of mapSizeDic; for example, "A:B" is looked up as "A". If it is missing, a
            // prompt replaces this page.
            if (string.IsNullOrEmpty(dataManager.player.birthPosition) || !gameManager.mapSizeDic.ContainsKey(dataManager.player.birthPosition.Split(':')[0]))
            {
                string PromptMsg = "回城" + WarningInterface.MAP_NULL;
                GameObject PromptWindow = gameManager.uiController.showPopup("Prefabs/page/prompt");
                PromptWindow.GetComponent<PromptShow>().ShowAll(PromptMsg, true);
                OnClose();
                return;
            }
            infoLB.text = UsePropType.BACKCITY + "[ff4400]" + gameManager.mapSizeDic[dataManager.player.birthPosition.Split(':')[0]].name + "[-] ";
        }
        else if (gameManager.propDic[propCode].useType == "teleport")
        {
            if (string.IsNullOrEmpty(dataManager.player.markPosition))
            {
                OnClose();
                return;
            }

            string key = dataManager.player.markPosition;
            // The map key is the first four characters of markPosition followed by "00", so a mark
            // starting "123456" looks up "123400". A mark shorter than four characters throws
            // here.
            key = key.Substring(0, 4) + "00";
            if (gameManager.mapSizeDic.ContainsKey(key))
            {
                key = UsePropType.TELEPROT + "[ff4400]" + gameManager.mapSizeDic[key].name + "[-] ";
            }
            else
            {
                Debug.Log(key + "跳了出去了标记点出错");
                string PromptWindow = "标记点出错,请从新标记";
                OnClose();
                GameObject PromptShow = gameManager.uiController.showPopup("Prefabs/page/prompt");
                PromptShow.GetComponent<PromptShow>().ShowAll(PromptWindow, true);
                return;
            }
            infoLB.text = key;

        }
        else if (gameManager.propDic[propCode].useType == "addPlayerVitality")
        {
            infoLB.text = UsePropType.ADDPLAYERVITALITY;
        }
        else if (gameManager.propDic[propCode].useType == "hide")
        {
            infoLB.text = "使用隐身符可" + gameManager.propDic[propCode].useValue + "步不遇敌，是否确定使用？";
        }

    }

    private void usePropsFromWWW(UseSpecialPropReturnData returnData)
    {
        Debug.Log("usePropsFromWWW+++++++++");
        UpdatePlayer uPlayer = new UpdatePlayer();
        uPlayer.UpdateData(returnData.data);
        // Branches on the prop code, not the use type; an unlisted code only applies the player
        // data and closes.
        switch (this.myPropCode)
        {
            case "dj_sxf": //使用了特殊道具--传送符
                Debug.Log(dataManager.player.markPosition);
                gameManager.uiController.closeSecondLayer();
                Operation oIF = new Operation();
                oIF.taskType = "jumpToMap";
                // markPosition must contain a colon. The part before it becomes the operation tag,
                // and the part after it becomes the data.
                string[] tag = dataManager.player.markPosition.Split(':');
                oIF.tag = tag[0];
                oIF.data = tag[1];
                gameManager.taskExecutor.doOperation(oIF, null);
                break;
            case "dj_hcf": //使用了特殊道具--回城符  
                Debug.Log(dataManager.player.birthPosition);
                gameManager.uiController.closeSecondLayer();
                Operation oIF2 = new Operation();
                oIF2.taskType = "jumpToMap";
                string[] tag2 = dataManager.player.birthPosition.Split(':');
                oIF2.tag = tag2[0];
                oIF2.data = tag2[1];
                gameManager.taskExecutor.doOperation(oIF2, null);
                break;
            case "dj_ysf": //使用了特殊道具--隐身符  
                gameManager.hero.useYSH();
                bag.flag = true;
                // The scroll position is saved before the bag list is rebuilt and restored
                // afterward, so the list stays where the player was.
                float ysf_position = bag.scrollBar.value;
                // A positive currentType reloads through initProps(1); zero or below reloads
                // everything.
                if (bag.currentType > 0)
                {
                    bag.initProps(1);
                }
                else
                {
                    bag.initAll();
                }
                bag.scrollBar.value = ysf_position;
                // The item detail is reopened only while some of the item remain, so using the
                // last one leaves no detail shown.
                if (gameManager.dataManager.playerProps[this.myPropCode].num > 0)
                {
                    bag.showInfo(gameManager.dataManager.playerProps[this.myPropCode]);
                }
                break;
            case "dj_tili": //使用了特殊道具--体力药剂   
                bag.flag = true;
                float tili_position = bag.scrollBar.value;
                if (bag.currentType > 0)
                {
                    bag.initProps(1);
                }
                else
                {
                    bag.initAll();
                }
                bag.scrollBar.value = tili_position;
                if (gameManager.dataManager.playerProps[this.myPropCode].num > 0)
                {
                    bag.showInfo(gameManager.dataManager.playerProps[this.myPropCode]);
                }
                break;
        }

        OnClose();
    }

    public void OnClickUse()
    {
        Debug.Log("On Use");
        UseSpecialPropPostData requestData = new UseSpecialPropPostData();
        requestData.playerId = gameManager.dataManager.player.playerId + "";
        requestData.playerPropId = gameManager.dataManager.playerProps[this.myPropCode].playerPropId + "";
        // 如果是回城道具  
        if (gameManager.propDic[this.myPropCode].useType == "backCity")
        {
            StartCoroutine(HttpHelper.useBackCity(this, requestData, usePropsFromWWW));
        }
            //是传送道具
        else if (gameManager.propDic[this.myPropCode].useType == "teleport")
        {
            StartCoroutine(HttpHelper.useTeleport(this, requestData, usePropsFromWWW));
        }
            //是增加体力道具
        else if (gameManager.propDic[this.myPropCode].useType == "addPlayerVitality")
        {
            int reVitality = gameManager.dataManager.player.vitality.Value;
            // One use is counted as 10 vitality against the 500 cap: at 490 the use goes ahead,
            // but at 495 the 505 total is refused.
            if ((reVitality + 10) > 500)
            {
                CommonMethod.ShowPrompt("使用后将超过体力上限（500），请减少使用数量");
            }
            else
            {
                // Only the vitality request sets num; the other use types post without it.
                requestData.num = 1 + "";
                StartCoroutine(HttpHelper.useAddPlayerVitality(this, requestData, usePropsFromWWW));
            }
        }
        else if (gameManager.propDic[this.myPropCode].useType == "hide")
        {
            StartCoroutine(HttpHelper.useHide(this, requestData, usePropsFromWWW));
        }
    }

    public void OnClickUseTen()
    {
        // Ten uses count as 100 vitality, so 400 is the highest value that passes. The cap is
        // checked before the use type, yet only an addPlayerVitality prop sends a request.
        int reVitality = gameManager.dataManager.player.vitality.Value;
        if ((reVitality + 100) <= 500)
        {

            UseSpecialPropPostData requestData = new UseSpecialPropPostData();
            requestData.playerId = gameManager.dataManager.player.playerId + "";
            requestData.num = 10 + "";
            requestData.playerPropId = gameManager.dataManager.playerProps[this.myPropCode].playerPropId + "";
            if (gameManager.propDic[this.myPropCode].useType == "addPlayerVitality")
            {
                StartCoroutine(HttpHelper.useAddPlayerVitality(this, requestData, usePropsFromWWW));
            }
        }
        else
        {
            CommonMethod.ShowPrompt("使用后将超过体力上限（500），请减少使用数量");
        }
    }
}
