/*
 * Intro screen for the pending level story. It plays the topic music, fills the order and title
 * labels, and stores the story's start point as the player's recorded position. It then shows the
 * "topicBegin" effect scaled up, and two seconds later loads "level_1_1".
 */
using System.Collections;

using Com.Belveza.Sgyy.Init;

using UnityEngine;

public class LoadLevelStory : ManagerFinder
{
	public UILabel order;
	public UILabel title;
	public GameObject effectPostion;
	
	private GameObject effectObj;

	public LoadLevelStory ()
	{
	}

	void Start ()
	{
		
		musicManager.Play ("topic_bgin");
		
		string level = dataManager.checkLevelStory ();

		if (level != null) {
		
			Nortadex.Entity.LevelStroy.Data data = dataManager.levelStoryDic [level];

			// The position is stored as "mapTag:birthPosition", the same shape OnLogin builds from
			// the saved preferences.
			dataManager.player.recordPosition = string.Format ("{0}:{1}", data.mapTag, data.birthPosition);

			order.text = data.order;
			title.text = data.title;  
			
		}

		if (effectObj == null) {
			effectObj = (GameObject)ShowLJEffect.ShowEffect (effectPostion.gameObject, "topicBegin", 10, true);
			effectObj.transform.localScale = new Vector3 (2.9f, 2.9f, 1);
		} else {
			effectObj.GetComponent<LJEffectGameObject> ().ShowAll ("topicBegin", 10, false);
		}

		StartCoroutine (loadLevelStory ());

	}

	IEnumerator loadLevelStory ()
	{
		yield return new WaitForSeconds (2f);

		Application.LoadLevel ("level_1_1");
	}

}
