/*
 * A prop cell in the bag grid: ShowAll stores the owned prop and shows its picture and count in an
 * allHead widget, and OnClick hands the prop to bagPage.showInfo when bagPage is set.
 */
using Com.Belveza.Sgyy.JsonEntity;
using UnityEngine;

public class OnPageItemClick : ManagerFinder
{
    public PlayerProp playerProp;
    public PlayerEquip playerEquip;

    public BagPage bagPage;

    public void OnClick()
    {
        if (bagPage != null)
        {
            bagPage.showInfo(playerProp);
        }
    }

    public void ShowAll(PlayerProp playerProp1)
    {
        playerProp = playerProp1;
        var prop = gameManager.propDic[playerProp.propCode];
        var obj = (GameObject)Instantiate(Resources.Load("Prefabs/page/common/allHead"));
        MyUtil.initOneObject(obj, gameObject);
        AllHeadWidget all = obj.GetComponent<AllHeadWidget>();
        all.ShowHead(playerProp.propCode, ItemPictureWidget.HeadPictureShowType.Prop, ItemPictureWidget.HeadNumType.Num, playerProp.num.Value);
    }
}
