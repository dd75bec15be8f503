/*
 * The first click completes the typewriter text. Once the typewriter reports it has finished, a
 * click runs clickBack, or destroys the dialog if no callback is set.
 */
using UnityEngine;

public class OnDialogClick : ManagerFinder
{
	public GameObject avatarRoot;
	public UILabel content;
	public UILabel heroName;

	private bool isFinished = false;

	public EventDelegate.Callback clickBack;

	private void Start ()
	{

		content.GetComponent<TypewriterEffect> ().onFinished.Add (new EventDelegate (delegate() {
			
			isFinished = true;
			
		}));
	}

	public void OnClick ()
	{

		if (!isFinished) {

			content.GetComponent<TypewriterEffect> ().Finish ();

		} else {

			if (clickBack != null) {

				clickBack ();

			} else {

				Destroy (gameObject);   

			}

		}
	}
}
