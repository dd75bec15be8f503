/*
 * Clicks run clickBack only after animFinished has been called; earlier clicks are ignored.
 */
using UnityEngine;

public class OnPoemDialogClick : ManagerFinder
{

	private bool isFinished = false;
	
	public EventDelegate.Callback  clickBack;
	
	public void animFinished(){
	
		isFinished = true;
		
	}
	
	private void OnClick ()
	{
		
		if(isFinished && clickBack != null){
		
			clickBack();
			
		}
		
		
	}
}
