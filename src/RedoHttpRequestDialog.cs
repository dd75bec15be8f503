/*
 * Dialog that sets the system manager's isShowing flag while it is open. OK kills the process.
 * Cancel clears the flag, destroys the dialog and then runs onClose if one is set.
 */
using UnityEngine;



public class RedoHttpRequestDialog : ManagerFinder
{
	

	public UILabel labelContent;
	public UILabel labelBtn;
	public EventDelegate.Callback onClose;

	public RedoHttpRequestDialog ()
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
		
		if(onClose != null){
			
			onClose();
			
		}

	}






}
