/*
 * Ground-tile click handler. When the game allows input, it cancels any auto-walk target, posts
 * EndAutoWalk and sends the hero toward this tile's stored position.
 */
using Nortadex.Util;

using UnityEngine;

public class OnGrandClick : ManagerFinder
{

	public Point currPos;

	public OnGrandClick ()
	{
	}

	void OnClick ()
	{

		if (!gameManager.canDoOperate) {
			
			return;
		}
		
		WalkTargetPlace.INSTANCE.clear ();
		NotificationCenter.DefaultCenter ().PostNotification (this, NotificationEnum.EndAutoWalk);
		
		gameManager.hero.OnClickGrand (currPos);


	}
}
