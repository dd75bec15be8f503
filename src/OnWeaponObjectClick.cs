/*
 * Fills one entry of the equipment list and forwards clicks on it to the owning EquipShow. ShowAll
 * takes the owned equip and looks up its definition. It then adds a head picture with the owned
 * count and a star overlay, and writes the attribute lines. OnObjectClick hands the equip code
 * upward.
 */
using System;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;
using Nortadex.Page;

public class OnWeaponObjectClick : ManagerFinder
{
    public UnityEngine.GameObject btnPutOn;
	public String equipCode;
    public PlayerEquip playerEquip;
    public UILabel[] equipAttributes;
    public UILabel equipName;
    public UnityEngine.GameObject equipPicture;

	public void OnObjectClick()
	{
        if (playerEquip.equipCode != null)
        {
            // EquipShow must sit exactly four parents above this entry for this lookup to find it.
            transform.parent.parent.parent.parent.GetComponent<EquipShow>().OnWeaponObjectClick(playerEquip.equipCode);
        }
        else
        {
            UnityEngine.Debug.Log("参数错误：装备身上的装备Code没有赋值");
        }
	}

    public void ShowAll(PlayerEquip playerEquip)
    {
        this.playerEquip = playerEquip;
        var equip = gameManager.equipDic[playerEquip.equipCode];
        equipName.text = equip.equipName;

        var allHead = Instantiate(UnityEngine.Resources.Load("Prefabs/page/common/allHead")) as UnityEngine.GameObject;
        MyUtil.initOneObject(allHead, equipPicture);
        var equipHead = allHead.GetComponent<AllHeadWidget>();
        equipHead.ShowHead(playerEquip.equipCode, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.Num, playerEquip.num.Value);
        
        var postion = new YouWantHeadType();
        // The star overlay reads the last character of the code as a digit, so a code ending in 4
        // gives starLevel 4.
        postion.starLevel = int.Parse(playerEquip.equipCode.Substring(playerEquip.equipCode.Length - 1));
        postion.postionFather = allHead;
        postion.headType = YouWantHeadType.HeadType.Star;
        equipHead.HeadFactory(postion);

        var nameArray = new string[4];
        var valueArray = new int[4];
        var nameItemArray = new string[4];
        var basenew = new int[4];
        for (var i = 0; i < equip.heroAttributes.Length; i++)
        {
            nameArray[i] = equip.heroAttributes[i];
            valueArray[i] = equip.intValues[i];
            basenew[i] = valueArray[i];
            nameItemArray[i] = ShowEquipInfoName.ShowName(nameArray[i]);
        }
        // Only attributes with a name and a non-zero value are written; other labels keep their
        // prefab text.
        for (var i = 0; i < nameItemArray.Length; i++)
        {
            if (nameItemArray[i] != null && basenew[i] != 0)
            {
                equipAttributes[i].text = "[f9f6c1]" + nameItemArray[i] + "[-][ffc560] +" + basenew[i] + "[-]";
                // An exclusive fourth attribute moves to label 4 and clears label 3. Here the
                // exclusive hero must be in heroInfoDict, or the lookup throws.
                if (i == 3 && !equip.exclusiveHeroCode.Equals(string.Empty))
                {
                    equipAttributes[4].text = "[f9f6c1]专属[-][ffc560] " + gameManager.heroInfoDict[equip.exclusiveHeroCode].heroName + "[-] [f9f6c1]" + nameItemArray[i] + "[-][ffc560] +" + basenew[i] + "[-]";
                    equipAttributes[3].text = string.Empty;
                }
            }
        }
    }
}
