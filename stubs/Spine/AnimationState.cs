// Stand-in for the Spine runtime (Esoteric Software), namespace Spine: AnimationState and TrackEntry. Tracks play
// their entries by time (advanced by the owning component each frame), start queued entries, and fire Start (the
// entry's own listeners first) and Complete (at the end of every loop).
using System.Collections.Generic;

namespace Spine
{
	public class TrackEntry
	{
		public Animation Animation { get; internal set; }
		public bool Loop { get; set; }
		public float TrackTime { get; set; }
		public float TimeScale { get; set; } = 1f;
		public float Delay { get; set; }
		public int TrackIndex { get; internal set; }
		public TrackEntry Next { get; internal set; }
		internal bool started;
		internal int completions;

		public event AnimationState.TrackEntryDelegate Start;
		internal void OnStart() { Start?.Invoke(this); }
	}

	public class AnimationState
	{
		public delegate void TrackEntryDelegate(TrackEntry trackEntry);

		public event TrackEntryDelegate Start, Complete;

		readonly SkeletonData mData;
		readonly List<TrackEntry> mTracks = new List<TrackEntry>();

		public float TimeScale { get; set; } = 1f;

		public AnimationState(SkeletonData data) { mData = data; }

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < mTracks.Count ? mTracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			while (mTracks.Count <= trackIndex) mTracks.Add(null);
			TrackEntry entry = NewEntry(trackIndex, animationName, loop);
			mTracks[trackIndex] = entry;
			return entry;
		}

		// Starts the animation at a random point of its first loop, so copies of one skeleton do not move in step.
		public TrackEntry SetAnimation(int trackIndex, bool randomize, string animationName, bool loop)
		{
			TrackEntry entry = SetAnimation(trackIndex, animationName, loop);
			if (randomize) entry.TrackTime = UnityEngine.Random.Range(0f, entry.Animation.Duration);
			return entry;
		}

		// Queues the animation after the last entry of the track; delay <= 0 means when that entry's loop ends.
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			TrackEntry last = GetCurrent(trackIndex);
			if (last == null) return SetAnimation(trackIndex, animationName, loop);
			while (last.Next != null) last = last.Next;
			TrackEntry entry = NewEntry(trackIndex, animationName, loop);
			if (delay <= 0f)
			{
				float d = last.Animation.Duration;
				delay += last.Loop && d > 0f ? d * (1 + (int)(last.TrackTime / d)) : System.Math.Max(d, last.TrackTime);
			}
			entry.Delay = delay;
			last.Next = entry;
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex < mTracks.Count) mTracks[trackIndex] = null;
		}

		public void ClearTracks()
		{
			mTracks.Clear();
		}

		TrackEntry NewEntry(int trackIndex, string animationName, bool loop)
		{
			return new TrackEntry { Animation = mData.FindAnimation(animationName), Loop = loop, TrackIndex = trackIndex };
		}

		// Moves every track on by delta seconds, firing Start for new entries and Complete for each loop that ends.
		public void Update(float delta)
		{
			for (int i = 0; i < mTracks.Count; i++)
			{
				TrackEntry e = mTracks[i];
				if (e == null) continue;
				if (!e.started)
				{
					e.started = true;
					e.OnStart();
					Start?.Invoke(e);
				}
				e.TrackTime += delta * TimeScale * e.TimeScale;
				float d = e.Animation.Duration;
				int done = d <= 0f ? 1 : (int)(e.TrackTime / d);
				if (!e.Loop) done = System.Math.Min(done, 1);
				while (e.completions < done && mTracks.Count > i && mTracks[i] == e)
				{
					e.completions++;
					Complete?.Invoke(e);
				}
				TrackEntry next = e.Next;
				if (mTracks.Count > i && mTracks[i] == e && next != null && e.TrackTime >= next.Delay)
				{
					mTracks[i] = next;
					next.TrackTime = e.TrackTime - next.Delay;
					next.started = true;
					next.OnStart();
					Start?.Invoke(next);
				}
			}
		}
	}
}
