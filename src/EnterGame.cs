/*
 * Waits two seconds after the scene starts, then loads the "main" scene from a coroutine.
 */
using System.Collections;

using UnityEngine;

public class EnterGame : MonoBehaviour
{
	public EnterGame ()
	{
	}

	void Start ()
	{

		StartCoroutine (enterGame ());

	}

	private IEnumerator enterGame ()
	{
		yield return new WaitForSeconds (2f);

		Application.LoadLevel ("main");

	}

}
