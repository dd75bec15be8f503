/*
 * Delays a callback on a GameObject. creat reuses or adds one ActionDelayTime, zeroes its elapsed
 * time and stores the delay and callback. Update then adds Time.deltaTime each frame until the
 * total reaches delayTime, and fires the callback once.
 */
using UnityEngine;

namespace Com.Belveza.Sgyy.Fight
{
	public class ActionDelayTime : MonoBehaviour {

		private float delayTime;

		private float time = 0;

		private Util.delegate_void onFinishBack;

		public static ActionDelayTime creat(GameObject go,float time,Util.delegate_void onFinishBack)
		{
			ActionDelayTime actionDelayTime = go.GetComponent<ActionDelayTime> ();
			if (actionDelayTime == null) 
			{
				actionDelayTime = go.AddComponent<ActionDelayTime>();
			}

			// Calling creat again on the same object restarts the count and replaces any pending
			// callback.
			actionDelayTime.time = 0;
			actionDelayTime.delayTime = time;
			actionDelayTime.onFinishBack = onFinishBack;
			actionDelayTime.enable = true;
			return actionDelayTime;
		}

		private bool enable = true;

		void Update () {

			if(!enable)
			{
				return;
			}
			time+=Time.deltaTime;
			if(time>=delayTime)
			{
				if(onFinishBack!=null)
				{
					// enable is cleared before the call, so a callback that calls creat on the
					// same object re-arms the timer instead of having it switched off afterwards.
					enable = false;
					onFinishBack();
				}
			}
		}
	}
}
