/*
 * Loads the "enter" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class OnSelectServer : MonoBehaviour
{
	public OnSelectServer ()
	{
	}

	void OnClick ()
	{
		Application.LoadLevel ("enter");
	}
}
