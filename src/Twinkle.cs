/*
 * Blinks the target, showing it for the first second of every two seconds of game time.
 */
using UnityEngine;

public class Twinkle : MonoBehaviour
{
	
	public GameObject target;
	
	private void Update ()
	{
		                    
		if (Time.time % 2 < 1) {
			target.SetActive (true);
		} else {
			target.SetActive (false);
		}
		
	}
}
