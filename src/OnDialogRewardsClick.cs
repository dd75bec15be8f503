using UnityEngine;

/// <summary>
/// Rewards dialog that fires its callback once it is clicked and has been open over a second.
/// </summary>
public class OnDialogRewardsClick : ManagerFinder
{

	private bool isFinished = false;

	private float time = 0;

	private bool isBeClick = false;
	
	public EventDelegate.Callback  clickBack;
	
	private void Update ()
	{
		time += Time.deltaTime;
	
		// The callback fires every frame after both conditions hold, since neither is reset here.
		if (time > 1 && isBeClick) {
			
			if(clickBack != null){
				
				clickBack();
				
			}
			
		}

	}

	private void OnClick ()
	{
		isBeClick = true;

	}
}
