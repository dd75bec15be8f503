/*
 * Counts down the wait before the paid single recruit is free again and, when it runs out, asks
 * the recruit screen to reload its data. startTime resets the one-shot flag, so each countdown
 * triggers at most one refurbishAll.
 */
using UnityEngine;

public class FreeTimeClock : ManagerFinder{

	public UILabel labelTimeLB;
	
	private bool isFirstClick;
	
	private float time;

	public RecruitGenerals recruitGenerals;
	
	public void startTime (int time) {
		isFirstClick = true;
		this.time = time;
		if (time > 0) {
			showTime ();
			labelTimeLB.gameObject.SetActive (true);
		} else {
			// A start value of zero or less reloads the recruit screen at once, through the same
			// one-shot flag.
			labelTimeLB.gameObject.SetActive (false);
			if (isFirstClick) {
				isFirstClick = false;
				recruitGenerals.refurbishAll ();
			}
		}
	}
	
	void Update () {
		if (time > 0f) {
			time -= Time.deltaTime;
			showTime ();
		}
	}
	
	private void showTime () {
		if(time > 0f) {
			labelTimeLB.gameObject.SetActive (true);
			// Rounds up, so 0.3 s left still reads 00:00:01 rather than zero.
			int totalSeconds = Mathf.CeilToInt (time);
			int totalMinutes = totalSeconds / 60;
			int seconds = totalSeconds % 60;
			int totalHours = totalMinutes / 60;
			int minutes = totalMinutes % 60;
			
			labelTimeLB.text = (totalHours < 10 ? "0" + totalHours : "" + totalHours) +":"
				+ (minutes < 10 ? "0" + minutes : "" + minutes) + ":" + (seconds < 10 ? "0" + seconds : "" + seconds);
		} else {
			labelTimeLB.gameObject.SetActive (false);
			if (isFirstClick) {
				isFirstClick = false;
				recruitGenerals.refurbishAll ();
			}
		}
	}
}
