/*
 * Once the dialog is clicked and more than one second has passed since creation or reset,
 * clickBack runs on every frame. This continues until reset clears both the click flag and the
 * timer.
 */
using UnityEngine;

public class OnNewTaskDialogClick : ManagerFinder
{
	
	private float time = 0;
	
	private bool isBeClick = false;
	
	public EventDelegate.Callback  clickBack;
	
	public UILabel taskName;
	
	private void Update ()
	{
		time += Time.deltaTime;
		
		if (time > 1 && isBeClick) {
		
			if(clickBack != null){
				
				clickBack();
				
			}
		}
		
	}

	public void reset(){
	
		time = 0;
		isBeClick = false;
		
	}

	private void OnClick ()
	{
		
		isBeClick = true;
		
	}
}
