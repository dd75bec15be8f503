/*
 * Shows the content text of the pending level story and lets a tap skip the text tween. One second
 * after the tween ends or is skipped, it loads the "main" scene. Both handlers return early while
 * the tween is disabled, and OnShowTextEnd disables it, so the load coroutine starts at most once.
 */
using System.Collections;

using UnityEngine;

public class LoadLevelStart : ManagerFinder
{
	public UILabel content;
	public TweenTransform textTrans;
	public Transform endPos;

	public LoadLevelStart ()
	{
	}

	void Start ()
	{
		
		string level = dataManager.checkLevelStory ();

		if (level != null) {
		
			Nortadex.Entity.LevelStroy.Data data = dataManager.levelStoryDic [level];

			content.text = data.content;
			
		}

	}

	public void OnScreenClick ()
	{

		if (!textTrans.enabled) {
		
			return;
			
		}

		Debug.Log ("OnScreenClick ");
		// Moving the text to its end position makes the skipped text look finished before the
		// shared end step runs.
		textTrans.gameObject.transform.position = endPos.position;

		OnShowTextEnd ();
		
	}

	public void OnShowTextEnd ()
	{

		if (!textTrans.enabled) {
		
			return;
			
		}

		textTrans.enabled = false;
		StartCoroutine (loadLevelStart ());

	}

	IEnumerator loadLevelStart ()
	{
		yield return new WaitForSeconds (1f);

		Application.LoadLevel ("main");
	}

}
