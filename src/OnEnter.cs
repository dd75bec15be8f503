/*
 * Loads the "level_1" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class OnEnter : MonoBehaviour
{
	public OnEnter ()
	{
	}

	void OnClick ()
	{

		Application.LoadLevel ("level_1");

	}
}
