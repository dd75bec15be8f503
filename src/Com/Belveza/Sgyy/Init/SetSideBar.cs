/*
 * Selects tab num on a side bar: the child UIToggle at index num is set on and every other child's
 * is set off, so an out-of-range num turns all of them off.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Init
{
	public class SetSideBar
	{
		public static void SetLabelBig (int num ,GameObject sideBar)
		{
			for(int i =0;i < sideBar.transform.childCount ;i++)
			{
				if(i == num)
				{
					sideBar.transform.GetChild(num).GetComponent<UIToggle>().Set(true);
				}
				else
				{
					sideBar.transform.GetChild(i).GetComponent<UIToggle>().Set(false);
				}
			}
			
		}
	}

}
