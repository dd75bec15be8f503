/*
 * Holds a content label for a system dialog and has no behaviour of its own.
 */
using UnityEngine;


public class SystemDialog : ManagerFinder
{
	
	public UILabel lbContent;
	
	public SystemDialog ()
	{
	}


}
