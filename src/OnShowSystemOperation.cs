/*
 * Toggles between two option panels. In main mode, a click hides opt, disables opt1's colliders
 * and slides opt2 down from y 242.6 to its origin over half a second. The next click disables
 * opt2's colliders and slides it back up; when that tween ends, opt1's colliders are enabled again
 * and opt is shown. The revealed panel's colliders are enabled only in the tween's finished
 * callback, and each tween component destroys itself when done.
 */
using UnityEngine;

public class OnShowSystemOperation : ManagerFinder
{
	public UISprite uiSprite;
	public GameObject opt1;
	public GameObject opt2;
	public GameObject opt;

	public bool isMainOperator = true;

	public OnShowSystemOperation ()
	{
	}

	void Start ()
	{
		setOptClickable (opt2, false);
	}

	void onFinished ()
	{
		
		
	}

	private void setOptClickable (GameObject obj, bool state)
	{
		
		Collider2D[] cols = obj.GetComponentsInChildren<Collider2D> ();

		foreach (Collider2D col in cols) {
			// The panel's own collider is left untouched; only colliders on its descendants are
			// switched.
			if (!col.gameObject.Equals (obj)) {

				col.enabled = state;

			}
		}

	}

	public void OnClick ()
	{
		
		
		if (isMainOperator) {
			
			opt.SetActive (false);
			
			setOptClickable (opt1, false);
			
			uiSprite.spriteName = "m2_2youannius";
			
			TweenPosition tp = opt2.AddComponent<TweenPosition> ();

			tp.from = new Vector3 (0, 242.6f, 0);
			tp.to = Vector3.zero;
			
			tp.duration = 0.5f;

			tp.AddOnFinished(delegate{
				
				setOptClickable (opt2, true);
				
				Destroy(tp);
				
			});

		} else {
			
			setOptClickable (opt2, false);
		
			uiSprite.spriteName = "m2_2youanniux";
				        
			TweenPosition tp = opt2.AddComponent<TweenPosition> ();
	
	        tp.to = new Vector3 (0, 242.6f, 0);
	        tp.from = Vector3.zero;
	           
	        tp.duration = 0.5f;
			
			tp.AddOnFinished(delegate{
				
				setOptClickable (opt1, true);
				
				Destroy(tp);
				
				opt.SetActive (true);
				
			});


		}
		
		// The mode flips as soon as the tween starts, not when it finishes.
		isMainOperator = !isMainOperator;

	}

}
