/*
 * Loads the "login" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class OnFindPassword : MonoBehaviour
{
	public OnFindPassword ()
	{
	}

	void OnClick ()
	{
		Application.LoadLevel ("login");
	}
}
