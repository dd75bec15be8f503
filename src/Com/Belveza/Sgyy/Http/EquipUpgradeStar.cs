/*
 * Shows the star-upgrade page for one equipped item and submits the upgrade. ShowAll reads the
 * star level from the last character of the equip code. It then fills owned counts, current and
 * next-star attributes, stone cost and star icons, and stores the hero, code and type.
 * OnClickUpStar repeats the star, quality, item and stone checks locally, then posts the request.
 * equipUpStarFromWWW applies the returned data and then either redraws for the next code or
 * returns to the equipment page through OnClose. ShowAll must run first, because the other methods
 * read the fields it stores.
 */
using System;
using LitJson;
using UnityEngine;

using Nortadex.Www.System;
using Com.Belveza.Sgyy.JsonEntity;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.Fight;

public class EquipUpgradeStar : ManagerFinder 
{
	
	//左侧装备图片
	public GameObject[] equipPictures;
	//左侧装备信息
	public UILabel[] leftEquipInfo;
	//右侧装备信息
	public UILabel[] rightEquipInfo;
	//拥有升阶石数量
	public UILabel haveQHSNumLB;
	//拥有装备数量
	public UILabel haveEquipNumLB;
	//下方道具图片
	public GameObject propPicture;
	//升阶石需求数量
	public UILabel needQHSNumber;
	//装备需求图片
	public GameObject needEquip;
	//星级装备的星级
	public GameObject needEquipStar;
	//特效obj
	private GameObject effectObj;
	//需要多少个强化石
	private int QHSneedNum = 0;

	//是否为升品之后的页面
	private bool isAfterUpStar = false;

	private int heroId1;
	private string equipCode1;
	/// <summary>
	/// Parsed from the last character of the equip code only, so a code ending in "2" gives star 2
	/// and only one-digit star levels fit.
	/// </summary>
	private int starLevel;
	private int equipType;
	private int currQuality;
	private string heroCode1;
	//展示
	public void ShowAll(string equipCode,string heroCode,int type,int quality)
	{
		currQuality = quality;
		this.heroCode1 = heroCode;
		//英雄编号
		this.heroId1 = gameManager.dataManager.playerHeros[heroCode].playerHeroId.Value;
		//装备编号：2_1_1  2-25——1~3星
		this.equipCode1 = equipCode;
		//装备枚举值
		this.equipType = type;
		//装备编号的最后一位 就是星级
		this.starLevel = int.Parse(equipCode.Substring( equipCode.Length - 1));
		//已有物品
		if (gameManager.dataManager.playerEquips.ContainsKey(equipCode))
		{
			haveEquipNumLB.text = "[5e0000]背包已有   [-]"+ gameManager.dataManager.playerEquips[equipCode].num;
		}
		else
		{
			haveEquipNumLB.text = "[5e0000]背包已有[-]   0";
		}
		//已有升阶石
		if (gameManager.dataManager.playerProps.ContainsKey("dj_qhs"))
		{
			haveQHSNumLB.text = "[5e0000]背包已有   [-]"+ gameManager.dataManager.playerProps["dj_qhs"].num;
		}
		else
		{
			haveQHSNumLB.text = "[5e0000]背包已有[-]   0";
		}

        // Every info row is hidden first, so rows left over from an item with more attributes
        // don't stay visible; the loops below re-enable one row per attribute.
        RemoveAll();
        //左侧装备  
		for (int i = 0; i < equipPictures.Length; i++)
         {
             GameObject obj = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
             MyUtil.initOneObject(obj, equipPictures[i].gameObject);
             AllHeadWidget headWidget = obj.GetComponent<AllHeadWidget>();
             headWidget.ShowHead(equipCode1, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.None);
             // Only the first two slots get a star badge: slot 0 shows the current star and slot 1
             // one star higher, for example 2 and 3.
             if(i < 2){
                YouWantHeadType starType = new YouWantHeadType();
                starType.starLevel = starLevel + i;
                starType.postionFather = obj;
                starType.headType = YouWantHeadType.HeadType.Star;
        		headWidget.HeadFactory(starType);
            }
         }

        //下方升阶石
        GameObject stoneObj = Instantiate(Resources.Load("Prefabs/page/common/allHead")) as GameObject;
        MyUtil.initOneObject(stoneObj, propPicture);
        AllHeadWidget stoneWidget = stoneObj.GetComponent<AllHeadWidget>();
        stoneWidget.ShowHead("dj_qhs", ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.None);
        //左侧信息
        for (int i = 0; i < gameManager.equipDic[equipCode].heroAttributes.Length; i++)
	    {
            leftEquipInfo[i].gameObject.SetActive(true); 
	        leftEquipInfo[i].text = ShowEquipInfoName.ShowName(gameManager.equipDic[equipCode].heroAttributes[i]);
            leftEquipInfo[i].transform.GetChild(0).GetComponent<UILabel>().text = " +"+gameManager.equipDic[equipCode].intValues[i];
            
	    }
        //新装备
        string newEquipCode = equipCode.Substring(0, equipCode.Length - 1) + (int.Parse(equipCode.Substring(equipCode.Length - 1)) + 1);
        //右侧信息
        for (int i = 0; i < gameManager.equipDic[newEquipCode].heroAttributes.Length; i++)
        {
            rightEquipInfo[i].gameObject.SetActive(true);
            rightEquipInfo[i].text = ShowEquipInfoName.ShowName(gameManager.equipDic[newEquipCode].heroAttributes[i]);
            rightEquipInfo[i].transform.GetChild(0).GetComponent<UILabel>().text = " +" + gameManager.equipDic[newEquipCode].intValues[i];
        }

        //需求升阶石
        int eqQ = gameManager.equipDic[equipCode].equipQuality; 
        // The stone cost is read at row quality − 2 and column star − 1, so quality 3 at star 2
        // reads QHS[1, 1]. The same value is kept in QHSneedNum for the stone check in
        // OnClickUpStar.
        needQHSNumber.text = "[5e0000]强化石[-]   X" + UpgradeStar.QHS[eqQ - 2, starLevel -1];
        QHSneedNum = UpgradeStar.QHS[eqQ - 2, starLevel - 1];
        //升阶所需材料
        needEquip.transform.FindChild("needNum").GetComponent<UILabel>().text = "[5e0000]" + gameManager.equipDic[equipCode].equipName + "[-]   X1";
        //设置星级所需材料星级
        int star = int.Parse(equipCode.Substring(equipCode.Length - 1));
        // Five star icons: the first star of them get the filled sprite and the rest the empty
        // one, so star 3 shows three filled and two empty.
        for (int i = 0; i < 5; i++)
        {
            if(star > i)
                needEquipStar.transform.GetChild(i).GetComponent<UISprite>().spriteName = "m0_xing1";
            else
                needEquipStar.transform.GetChild(i).GetComponent<UISprite>().spriteName = "m0_xing2";
        }

		//升品特效
		if(isAfterUpStar){
			// The effect plays only after an upgrade. The first time it is created on slot 0 at
			// 1.5 scale; later times the existing object is replayed.
			if(effectObj == null){
				effectObj = ShowLJEffect.ShowEffect(equipPictures[0], "powerUp",10, false);
				effectObj.transform.localScale = new Vector3(1.5f,1.5f,1f);
			}else{
				effectObj.GetComponent<LJEffectGameObject>().ShowAll("powerUp",10, false);
			}
		}
	}

    //清空
	public void RemoveAll()
    {
        // Hides four rows on each side, so both label arrays need at least four entries.
        for (int i = 0; i < 4; i++)
        {
            leftEquipInfo[i].gameObject.SetActive(false);
            rightEquipInfo[i].gameObject.SetActive(false);
        }
    }
	
	public void OnClose(){
		// Reopens the equipment page for the hero, type and quality stored by ShowAll.
		GameObject obj = gameManager.uiController.showForthLayerPage("equipChange_3_2_2");
		PlayerHero hero = gameManager.dataManager.playerHeros[heroCode1];
		obj.GetComponent<EquipShow>().ShowEquipInfo(equipType,hero , currQuality);
	}

	//升阶完成
	private void equipUpStarFromWWW(EquipUpgradeStarReturnData returnData)
	{
        UpdatePlayer update = new UpdatePlayer();
        // The returned data is applied to local player data before anything is redrawn, so the
        // ShowAll call below reads the updated item and stone counts.
        update.UpdateData(returnData.data);

        isAfterUpStar = true;
        string newEquipCode = equipCode1.Substring(0, equipCode1.Length - 1) + (starLevel + 1) + "";
        // Upgrading ends after reaching star 5, or a star above quality + 1. For example, a
        // quality-3 item reaching star 4 gives 4 >= 4, so STARBIGQ is shown and the page closes. A
        // next code that is missing from equipDic also closes the page.
        if (starLevel + 1 >= 5)
        {
            UpError(WarningInterface.EQUIP_FIVESTAR);
            OnClose();
        }
        else if (starLevel + 1 >= gameManager.equipDic[equipCode1].equipQuality + 1)
        {
            UpError(WarningInterface.STARBIGQ);
            OnClose();
        }
        else if (gameManager.equipDic.ContainsKey(newEquipCode))
            ShowAll(newEquipCode, heroCode1,equipType,currQuality);
        else
            OnClose();
	}

	//点击页面的"升阶"按钮
	public void OnClickUpStar()
	{
		//先进行本地判断

        starLevel = int.Parse(equipCode1.Substring(equipCode1.Length - 1));
        // The checks run in order and stop at the first failure: star above 5, star at or above
        // quality + 1, no copy of this item owned, or fewer stones than QHSneedNum.
        if (starLevel > 5)//最大星级
        {
            UpError(WarningInterface.EQUIP_FIVESTAR);
        }
        else if (starLevel >= gameManager.equipDic[equipCode1].equipQuality + 1)//根据品阶来升阶
        {
            UpError(WarningInterface.STARBIGQ);
        }
        else if (!gameManager.dataManager.playerEquips.ContainsKey(equipCode1) || gameManager.dataManager.playerEquips[equipCode1].num == 0)//装备数量
        {
            UpError(WarningInterface.NOEQUIP);
        }
        else if (!gameManager.dataManager.playerProps.ContainsKey("dj_qhs") || gameManager.dataManager.playerProps["dj_qhs"].num < QHSneedNum)//强化石
        {
            UpError(WarningInterface.NOQHS);
        }
        else
        {
            //判断通过 提交数据
            EquipUpgradeStarPostData postData = new EquipUpgradeStarPostData();
            postData.playerId = gameManager.dataManager.player.playerId + "";
            postData.playerHeroId = heroId1 + "";
            // Ids are sent as strings; the equip id lookup is reached only after the check above
            // confirms this code is owned.
            postData.playerEquipId = gameManager.dataManager.playerEquips[equipCode1].playerEquipId + "";

            // The request runs as a coroutine on this component, with equipUpStarFromWWW passed as
            // its callback.
            StartCoroutine(HttpHelper.equipUpStar(this, postData, equipUpStarFromWWW));
        }
        

	}

	//错误信息弹出
    public void UpError(string str)
    {
        GameObject obj = this.gameManager.uiController.showPopup("Prefabs/page/prompt");
        PromptShow ps = obj.GetComponent<PromptShow>();
        ps.ShowAll(str, true);
    }

}

namespace Com.Belveza.Sgyy.Http
{
	public class EquipUpgradeStarConstant
	{
		/// <summary>
		/// Route for the star-upgrade request.
		/// </summary>
		public static readonly String equipUpStar = "PlayerEquipController/upgradeStar";
     
	}
}

namespace Com.Belveza.Sgyy.Http
{
	/// <summary>
	/// Request body for the upgrade; all three ids are sent as strings.
	/// </summary>
	public class EquipUpgradeStarPostData : PostBaseData
	{
		//玩家编号
		public String playerId { get; set; }

		//玩家装备编号
		public String playerEquipId { get; set; }

		//英雄编号
		public String playerHeroId { get; set; }

	}
}

namespace Com.Belveza.Sgyy.Http
{
	/// <summary>
	/// Server reply; its data is passed to UpdatePlayer.
	/// </summary>
	public class EquipUpgradeStarReturnData:ReturnBaseData
	{
		public BaseData data{get; set;}
	}
}
