/*
 * Two-button dialog that reports orderWhenOK or orderWhenCancel through the MultiSelectBack
 * delegate type, and does nothing when no callback is set.
 */
using UnityEngine;

public class SelectDialog : ManagerFinder
{
	public MultiSelectDialog.MultiSelectBack selectBack;

	public UILabel lbContent;
	public UILabel lbOK;
	public UILabel lbCancel;

	public int orderWhenOK;
	public int orderWhenCancel;

	public void OnClickOK ()
	{
		if (selectBack != null) {
			selectBack (orderWhenOK);
		}

	}

	public void OnClickCancel ()
	{
		if (selectBack != null) {
			selectBack (orderWhenCancel);
		}	

	}

}
