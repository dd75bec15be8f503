/*
 * Loads the "findPassword" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class LoadFindPassword : MonoBehaviour
{
	public LoadFindPassword ()
	{
	}

	void OnClick ()
	{
		Application.LoadLevel ("findPassword");
	}
}
