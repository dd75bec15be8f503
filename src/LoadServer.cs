/*
 * Loads the "server" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class LoadServer : MonoBehaviour
{
	public LoadServer ()
	{
	}
	void OnClick ()
	{

		Application.LoadLevel ("server");

	}
}
