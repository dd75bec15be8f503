/*
 * Keeps an auto-walk toggle and the hero's auto-walk in step. Turning it on picks the
 * highest-numbered task the player has that task system "1" also holds, and marks that task's
 * current order item as the walk target. It then reports arrival, walks to the house position,
 * warns of a cross-region target, or starts walking. Turning it off clears the target, posts
 * EndAutoWalk and stops the hero. The notification handlers set the toggle when walks start or end
 * elsewhere.
 */
using UnityEngine;

public class OnAutoMoveChange : ManagerFinder
{
	private UIToggle autoMoveSwitch;
	private void Start ()
	{

		autoMoveSwitch = this.gameObject.GetComponent<UIToggle> ();
		NotificationCenter.DefaultCenter ().AddObserver (this, NotificationEnum.StartAutoWalk);
		NotificationCenter.DefaultCenter ().AddObserver (this, NotificationEnum.EndAutoWalk);

	}

	private string findMaxTaskOrder ()
	{

		int maxOrder = 0;
		int key;

		string oKey = string.Empty;
		
		foreach (var entry in gameManager.dataManager.taskOrderDic) {
			
			if (gameManager.taskSystem ["1"].ContainsKey (entry.Key)) {
				
				// Keys compare as integers, so "10" beats "9"; an empty result means no key above
				// zero matched.
				key = int.Parse (entry.Key);
				
				if (key > maxOrder) {
					maxOrder = key;
					oKey = entry.Key;
				}
				
			}
			
		}

		return oKey;

	}

	public void OnClick ()
	{

		if (autoMoveSwitch.value) {
			
            string taskId = findMaxTaskOrder();

			if (taskId.Equals (string.Empty)) {
				
				return;	
				
			}
			
			// The player's progress number for the task, turned into a string, selects the order
			// item.
			Nortadex.Task.OrderItem item = gameManager.taskSystem ["1"] [taskId].orderDescMap [gameManager.dataManager.taskOrderDic [taskId].ToString ()];

			Nortadex.Util.WalkTargetPlace.INSTANCE.mark (item);
			
			Nortadex.Util.WalkTargetResult result = Nortadex.Util.WalkTargetPlace.INSTANCE.check (gameManager.grand.currMapWrapper.mapData.tag, gameManager.hero.currPos);
			
			if (result == Nortadex.Util.WalkTargetResult.REACHED) {
				
				gameManager.hero.excuteSingleTalkOperation ("已到达任务所在地图");
				
			} else if (result == Nortadex.Util.WalkTargetResult.TO_THIS_POS) {
				
				Nortadex.Util.Point targetPoint = new Nortadex.Util.Point (item.mapHousePos);

				gameManager.hero.OnClickGrand (targetPoint);
				
				
			} else {

				string mapTag = string.Empty;
				
				if (item.mapAreaPos != null) {
					// An area position wins over a city position. Only the first two characters of
					// the tag are compared with the current map's tag.
					mapTag = item.mapAreaPos.tag.Substring (0, 2);
				} else if (item.mapCityPos != null) {
					mapTag = item.mapCityPos.tag.Substring (0, 2);
				}
				
				if (mapTag.Equals (string.Empty)) {
					
					gameManager.hero.excuteSingleTalkOperation ("当前任务没有指引，请仔细查看任务说明并多方寻找线索");
					
				} else if (!mapTag.Equals (gameManager.grand.currMapWrapper.mapData.tag.Substring (0, 2))) {
					
					// The region name comes from the mapSizeDic entry keyed by the two-character
					// prefix plus "0000".
					gameManager.hero.excuteSingleTalkOperation ("由于任务已跨区域，请通过驿站前往[ff0000]" + gameManager.mapSizeDic [mapTag + "0000"].name + "[-]区域地图");
					
				} else {

					gameManager.hero.goToTheTargetPlace ();
					
				}
				
			}			

			

		} else {

			Nortadex.Util.WalkTargetPlace.INSTANCE.clear ();

			NotificationCenter.DefaultCenter ().PostNotification (this, NotificationEnum.EndAutoWalk);

			gameManager.hero.stopWalk ();
	
		}

	}

	public void StartAutoWalk (Notification note)
	{

		autoMoveSwitch.value = true;
	}

	public void EndAutoWalk (Notification note)
	{
        autoMoveSwitch.value = false;
		
	}

}
