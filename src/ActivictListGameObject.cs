/*
 * One activity list entry: ShowAll stores an activity code and the owning Activity, and a click
 * asks that Activity to load the code's details.
 */
using Com.Belveza.Sgyy.Init;
using UnityEngine;

public class ActivictListGameObject : ManagerFinder {
	private string activictCode;
	private Activity activity;

	public void ShowAll(string code, Activity activity) {
		this.activictCode = code;
		this.activity = activity;
		if (!string.IsNullOrEmpty(this.activictCode)) {
			HeroPictrueShow.ShowRCHead(base.gameObject, this.activictCode);
		}
	}

	public void OnClick_ShowInfo() {
		if (!string.IsNullOrEmpty(this.activictCode)) {
			this.activity.ShowActivityInfo(this.activictCode);
		}
	}

}
