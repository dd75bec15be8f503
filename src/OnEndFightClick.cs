/*
 * Logs a message when clicked and does nothing else.
 */
using Com.Belveza.Sgyy.Init;

using UnityEngine;

public class OnEndFightClick : ManagerFinder
{

	public OnEndFightClick ()
	{
	}



	void OnClick ()
	{

		Debug.Log ("gotoEnd true");


	}
}
