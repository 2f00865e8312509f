// Stand-in for the Spine runtime (Esoteric Software), namespace Spine: skeleton data, skeleton, skins, slots and
// animations. No skeleton file is read: the data knows the animations and skins it has been asked for by name,
// each animation lasting one second.
using System.Collections;
using System.Collections.Generic;

namespace Spine
{
	public class ExposedList<T> : IEnumerable<T>
	{
		public T[] Items = new T[0];
		public int Count { get { return Items.Length; } }

		internal void Add(T item)
		{
			System.Array.Resize(ref Items, Items.Length + 1);
			Items[Items.Length - 1] = item;
		}

		public IEnumerator<T> GetEnumerator() { return ((IEnumerable<T>)Items).GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class Animation
	{
		public string name;
		public string Name { get { return name; } }
		public float Duration = 1f;

		internal Animation(string name) { this.name = name; }
	}

	public class Skin
	{
		public string Name { get; }

		internal Skin(string name) { Name = name; }
	}

	public class Slot { }

	public class SkeletonData
	{
		public ExposedList<Animation> Animations { get; } = new ExposedList<Animation>();
		public ExposedList<Skin> Skins { get; } = new ExposedList<Skin>();

		internal SkeletonData() { Skins.Add(new Skin("default")); }

		public Animation FindAnimation(string animationName)
		{
			foreach (Animation a in Animations) if (a.Name == animationName) return a;
			Animation created = new Animation(animationName);
			Animations.Add(created);
			return created;
		}

		public Skin FindSkin(string skinName)
		{
			foreach (Skin s in Skins) if (s.Name == skinName) return s;
			if (skinName == null) return null;
			Skin created = new Skin(skinName);
			Skins.Add(created);
			return created;
		}
	}

	// The mixing setup of a skeleton's animations (no mixes are set here).
	public class AnimationStateData
	{
		internal readonly SkeletonData data;

		internal AnimationStateData(SkeletonData skeletonData) { data = skeletonData; }
	}

	public class Skeleton
	{
		public SkeletonData Data { get; }
		public Skin Skin { get; set; }
		public ExposedList<Slot> Slots { get; } = new ExposedList<Slot>();
		public float R = 1f, G = 1f, B = 1f, A = 1f;

		public Skeleton(SkeletonData data)
		{
			Data = data;
			Skin = data.FindSkin("default");
		}

		// Bones and slots have no pose to return to here.
		public void SetToSetupPose() { }
	}
}
