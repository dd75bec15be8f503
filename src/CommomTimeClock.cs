/*
 * Counts a number of seconds down each frame and shows what is left as hours:minutes:seconds,
 * hiding the label at zero or below.
 */
using UnityEngine;

public class CommomTimeClock : ManagerFinder{

	public UILabel labelTimeLB;
	
	private double time;

	public void startTime (int time) {
		this.time = time;
		if (time > 0) {
			showTime ();
			labelTimeLB.gameObject.SetActive (true);
		} else {
			labelTimeLB.gameObject.SetActive (false);
		}
	}
	
	void Update () {
		if (time > 0) {
			time -= Time.deltaTime;
			showTime ();
		}
	}
	
	private void showTime () {
		if(time > 0) {
			labelTimeLB.gameObject.SetActive (true);
			// Truncates, so 3661.7 s left shows 01:01:01; hours are not capped, so 100 or more
			// show three digits.
			int totalSeconds = (int)time;
			int totalMinutes = totalSeconds / 60;
			int seconds = totalSeconds % 60;
			int totalHours = totalMinutes / 60;
			int minutes = totalMinutes % 60;
			
			labelTimeLB.text = (totalHours < 10 ? "0" + totalHours : "" + totalHours) +":"
				+ (minutes < 10 ? "0" + minutes : "" + minutes) + ":" + (seconds < 10 ? "0" + seconds : "" + seconds);
		} else {
			labelTimeLB.gameObject.SetActive (false);
		}
	}
}
