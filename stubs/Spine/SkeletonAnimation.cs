// Stand-in for Spine's SkeletonAnimation (spine-unity): the component that plays a skeleton's animations. It draws
// nothing: Update moves its AnimationState on by game time scaled by timeScale, and until a play ends the first time
// the start keeps running frames, since the fight waits for it.
using UnityEngine;

public class SkeletonAnimation : MonoBehaviour
{
	public float timeScale = 1;
	public Spine.Skeleton skeleton = new Spine.Skeleton ();
	public Spine.AnimationState state = new Spine.AnimationState ();

	System.Func<bool> busy;

	void Awake ()
	{
		busy = () => state.busy && enabled && gameObject.activeInHierarchy;
		EngineHost.Engine.BusyChecks.Add (busy);
	}

	void OnDestroy ()
	{
		EngineHost.Engine.BusyChecks.Remove (busy);
	}

	void Update ()
	{
		state.Update (Time.deltaTime * timeScale);
	}
}
