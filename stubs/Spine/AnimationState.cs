// Stand-in for Spine's AnimationState (spine-csharp): tracks that play named animations. Nothing is drawn, but the
// fight code goes on from Complete, so every animation plays for a fixed 1 s (scaled by the caller's timeScale),
// Complete fires at the end of each play (each loop too), and a queued AddAnimation entry starts when its delay is up.
// Event is never raised: the caller's Complete handler raises the attack key itself when no Spine event came.
using System.Collections.Generic;

namespace Spine
{
	public delegate void CompleteDelegate (AnimationState state, int trackIndex, int loopCount);
	public delegate void EventDelegate (AnimationState state, int trackIndex, Event e);

	public class AnimationState
	{
		const float Duration = 1f;

		class Entry
		{
			public string name;
			public bool loop;
			public float delay;
			public float time;
		}

		// Per track: the playing entry first, then the queued ones; each delay counts from the start of the one before.
		Dictionary<int, List<Entry>> tracks = new Dictionary<int, List<Entry>> ();

		public event CompleteDelegate Complete;
		public event EventDelegate Event;

		public void SetAnimation (int trackIndex, string animationName, bool loop)
		{
			tracks [trackIndex] = new List<Entry> { new Entry { name = animationName, loop = loop } };
		}

		// A delay of 0 or less counts from the end of the entry before, as in Spine.
		public void AddAnimation (int trackIndex, string animationName, bool loop, float delay)
		{
			List<Entry> track;
			if (!tracks.TryGetValue (trackIndex, out track) || track.Count == 0)
				SetAnimation (trackIndex, animationName, loop);
			else
				track.Add (new Entry { name = animationName, loop = loop, delay = delay <= 0 ? delay + Duration : delay });
		}

		public void ClearTracks ()
		{
			tracks.Clear ();
		}

		// True until the first play of each track's entry ends, or while an entry is queued.
		internal bool busy {
			get {
				foreach (List<Entry> track in tracks.Values)
					if (track.Count > 1 || (track.Count == 1 && track [0].time < Duration))
						return true;
				return false;
			}
		}

		public void Update (float delta)
		{
			foreach (int index in new List<int> (tracks.Keys)) {
				List<Entry> track;
				if (!tracks.TryGetValue (index, out track) || track.Count == 0)
					continue;
				Entry entry = track [0];
				int before = (int)(entry.time / Duration);
				entry.time += delta;
				int after = (int)(entry.time / Duration);
				if (!entry.loop)
					after = System.Math.Min (after, 1);
				// A handler may set or clear the tracks: then this entry plays no more.
				for (int n = before + 1; n <= after && playing (index, entry); n++)
					if (Complete != null)
						Complete (this, index, n);
				if (playing (index, entry) && track.Count > 1 && entry.time >= track [1].delay) {
					track.RemoveAt (0);
					track [0].time = entry.time - track [0].delay;
				}
			}
		}

		bool playing (int index, Entry entry)
		{
			List<Entry> track;
			return tracks.TryGetValue (index, out track) && track.Count > 0 && track [0] == entry;
		}
	}
}
