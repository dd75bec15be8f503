/*
 * An equipment cell in the bag grid: ShowAll stores the owned equipment and builds an allHead
 * widget under the cell with its picture, count and star row. OnClick passes the stored equipment
 * to the assigned handler, if there is one.
 */
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class OnPageEquipItemClick : ManagerFinder
{
    public delegate void EquipItemClickEvent(PlayerEquip equ);

    public PlayerEquip playerEquip;
    public EquipItemClickEvent equipItemClickEvent;
    public void OnClick()
    {
        if (equipItemClickEvent != null)
        {
            equipItemClickEvent(playerEquip);
        }
    }
    public void ShowAll(PlayerEquip playerEquip1)
    {
        playerEquip = playerEquip1;
        var equip = gameManager.equipDic[playerEquip.equipCode];
        var obj = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
        MyUtil.initOneObject(obj, gameObject);
        AllHeadWidget all = obj.GetComponent<AllHeadWidget>();
        // num.Value needs a non-null count; BagPage only creates these cells for positive counts.
        all.ShowHead(playerEquip.equipCode, ItemPictureWidget.HeadPictureShowType.Equip, ItemPictureWidget.HeadNumType.Num, playerEquip.num.Value);
		Com.Belveza.Sgyy.JsonEntity.YouWantHeadType x = new Com.Belveza.Sgyy.JsonEntity.YouWantHeadType ();
		x.starLevel = equip.starLevel;
		x.postionFather = obj;
		x.headType = Com.Belveza.Sgyy.JsonEntity.YouWantHeadType.HeadType.Star;
		all.HeadFactory (x);
    }
}
