/*
 * Loads the "regist" scene when this object receives an OnClick message.
 */
using UnityEngine;

public class LoadRegist : MonoBehaviour
{
	public LoadRegist ()
	{
	}

	void OnClick ()
	{
		Application.LoadLevel ("regist");
	}
}
