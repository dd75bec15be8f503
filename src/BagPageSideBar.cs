/*
 * Tab handlers for the bag page: each one clears bagPage's grid, sets its flag so the first new
 * cell is selected, and refills it with everything, with equipment only, or with props of type 1,
 * 2 or 3.
 */
using UnityEngine;
using Nortadex.Page;
using Com.Belveza.Sgyy.Init;
using Com.Belveza.Sgyy.JsonEntity;

public class BagPageSideBar : MonoBehaviour
{
	public BagPage bagPage;
	//被选中显示全部
	public void OnSelectAll()
	{
		bagPage.deleteAllProps ();
		bagPage.flag = true;
		bagPage.initAll ();
	}
	//按钮被按下显示装备
	public void OnSelectEquip()
	{
		bagPage.deleteAllProps ();
		bagPage.flag = true;
		// Stored only as a marker; initEquip does not read currentType.
		bagPage.currentType = 4;
		bagPage.initEquip ();
	}
	//按钮按下显示道具
	public void OnSelectProps()
	{
		OnShow (1);
	}
	//显示宝石
	public void OnSelectStone()
	{
		OnShow (2);
	}
	//显示特殊
	public void OnSelectSpecial()
	{
		OnShow (3);
	}

	private void OnShow(int num)
	{
		bagPage.deleteAllProps ();
		bagPage.flag = true;
		bagPage.initProps (num);
        CommonMethod.RefreshGridArrangement(bagPage.propGrid, 19);

	}
    /// <summary>
    /// 熔炼按钮被点击
    /// </summary>
    public void ShowMelting()
    {
        ManagerFinder.instance.uiController.showMelting();
    }
}
