/*
 * Dialog that builds one button per "label:order" string and reports the chosen order through the
 * selectBack delegate. setBtnData reuses the prefab button for the first entry, clones it under
 * the table for the rest, and names each button by its index. OnBtnClcik uses that name to look up
 * the button's stored order.
 */
using UnityEngine;

public class MultiSelectDialog : ManagerFinder
{
	private int[] orders;
	public delegate void MultiSelectBack (int select);

	public UILabel lbContent;
	public UITable table;
	public UIButton btnPre;
	public MultiSelectBack selectBack;

	public MultiSelectDialog ()
	{
	}

	public void setThreeButton ()
	{
	}

	public void setFourButton ()
	{
	}

	private void OnSelectClick (int order)
	{

		if (selectBack != null) {
			selectBack (order + 1);
		}


	}

	public void setBtnData (string content, string[] btnStrs)
	{

		int count = btnStrs.Length;
		GameObject btn = null;

		lbContent.text = content;

		orders = new int[count];

		for (int i = 0; i < count; i++) {
		
			if (i > 0) {
				btn = (GameObject)GameObject.Instantiate (btnPre.gameObject);
				MyUtil.initOneObject (btn, table.gameObject);
			} else {
				btn = btnPre.gameObject;
			}

			string[] strs = btnStrs [i].Split (':');

			btn.GetComponentInChildren<UILabel> ().text = strs [0];

			// The order is stored zero-based and OnSelectClick adds one back, so "Yes:2" stores 1
			// here and a click on that button reports 2.
			orders [i] = int.Parse (strs [1]) - 1;
			
			btn.name = i+"";
		}

		if(count == 4){
			// Four buttons get a vertical padding of 10 and three get 15; any other count keeps
			// the current padding.
			table.padding = new Vector2(table.padding.x,10);
		}else if(count == 3){
			table.padding = new Vector2(table.padding.x,15);			
		}

		table.Reposition ();

	}

	public void OnBtnClcik (GameObject go)
	{
	
		int order = orders[int.Parse(go.name)];
		
		OnSelectClick (order);
	}
}
