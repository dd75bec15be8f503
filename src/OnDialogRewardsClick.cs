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
	
		// The callback fires once both conditions hold; the click flag is cleared when it fires.
		if (time > 1 && isBeClick) {
			isBeClick = false;
			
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
