/*
 * Loads the "login" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class OnRegist : MonoBehaviour
{
	public OnRegist ()
	{
	}

	void OnClick ()
	{
		Application.LoadLevel ("login");
	}
}
