/*
 * Confirmation dialog that sets the system manager's isShowing flag while it is open. OK clears
 * the flag, destroys the dialog and kills the running process. Cancel clears the flag and destroys
 * the dialog.
 */
using UnityEngine;

public class ExitDialog : ManagerFinder
{
	public ExitDialog ()
	{
	}

	void Start ()
	{

		SystemManagerController.instance.isShowing = true;

	}

	public void OnClickOK ()
	{
		Debug.Log ("onClickOK");
		SystemManagerController.instance.isShowing = false;

		Destroy (gameObject);  

		System.Diagnostics.Process.GetCurrentProcess ().Kill ();

	}

	public void OnClickCancel ()
	{

		SystemManagerController.instance.isShowing = false;

		Destroy (gameObject);  

	}

}
