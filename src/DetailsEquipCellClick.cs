/*
 * Button handlers that each ask the linked HeroAttribute to show the equipment change view for one
 * fixed slot number, from 1 to 6.
 */
using UnityEngine;

public class DetailsEquipCellClick : MonoBehaviour
{
    public HeroAttribute heroInfo;

    public void ShowWeapon()
    {
        heroInfo.GetComponent<HeroAttribute>().ShowEquipChange(1);//武器
    }

    public void ShowArmor()
    {
        heroInfo.GetComponent<HeroAttribute>().ShowEquipChange(2);//铠甲，盔甲，盾
    }

    public void ShowHelmet()
    {
        heroInfo.GetComponent<HeroAttribute>().ShowEquipChange(3);//帽子
    }

    public void ShowOrnaments()
    {
        heroInfo.GetComponent<HeroAttribute>().ShowEquipChange(4);//首饰，饰品
    }

    public void Showbook()
    {
        heroInfo.GetComponent<HeroAttribute>().ShowEquipChange(5);//书
    }

    public void Showhorse()
    {
        heroInfo.GetComponent<HeroAttribute>().ShowEquipChange(6);//坐骑，战车，大象
    }
}
