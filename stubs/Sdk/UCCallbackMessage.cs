// Stand-in for the UC SDK's UCCallbackMessage: the component that receives the SDK's replies. UCSdk adds it to its own
// object; each reply of UCGameSdk goes to that object's InitResult, LoginResult, PayResult or ExitResult.
using UnityEngine;

public class UCCallbackMessage : MonoBehaviour
{
	static UCCallbackMessage instance;

	void Awake ()
	{
		instance = this;
	}

	internal static void Reply (string method, string result)
	{
		if (instance != null)
			instance.SendMessage (method, result);
	}
}
