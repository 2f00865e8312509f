// Stand-in for spine-unity (Esoteric Software), namespace Spine.Unity: the data and atlas assets, the
// SkeletonRenderer/SkeletonAnimation/SkeletonGraphic components and the inspector attributes. The components keep
// the skeleton and run its AnimationState on the frame clock; nothing is drawn.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public Material[] materials = { new Material(Shader.Find("Spine/Skeleton")) };

		// Drops the loaded atlas; it has nothing loaded here.
		public void Clear() { }
	}

	// A blank asset: no skeleton file, one atlas with one material.
	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets = { CreateInstance<AtlasAsset>() };
		[NonSerialized] SkeletonData mData;
		[NonSerialized] AnimationStateData mStateData;

		/// <summary>
		/// In spine-unity a missing or unreadable skeleton file gives null, with a logged error
		/// unless quiet is set. This stub ignores quiet and never returns null: it always makes
		/// empty data once and keeps it until Clear.
		/// </summary>
		public SkeletonData GetSkeletonData(bool quiet)
		{
			return mData ?? (mData = new SkeletonData());
		}

		public AnimationStateData GetAnimationStateData()
		{
			return mStateData ?? (mStateData = new AnimationStateData(GetSkeletonData(true)));
		}

		public void Clear()
		{
			mData = null;
			mStateData = null;
		}

		// Puts the shader on every atlas material.
		public void ChangeShader(Shader shader)
		{
			foreach (AtlasAsset atlas in atlasAssets)
				foreach (Material m in atlas.materials) m.shader = shader;
		}
	}

	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;
		[NonSerialized] public Skeleton skeleton;

		public Skeleton Skeleton { get { Initialize(false); return skeleton; } }

		// Builds the skeleton from the data asset (again, with overwrite) and puts on the initial skin.
		public virtual void Initialize(bool overwrite)
		{
			if (skeleton != null && !overwrite) return;
			skeleton = null;
			if (skeletonDataAsset == null) return;
			skeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
			if (!string.IsNullOrEmpty(initialSkinName)) skeleton.Skin = skeleton.Data.FindSkin(initialSkinName);
		}

		protected virtual void Awake() { Initialize(false); }
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		public float timeScale = 1f;
		public bool loop;
		[SerializeField] string _animationName;
		[NonSerialized] AnimationState mState;

		public AnimationState state { get { Initialize(false); return mState; } }
		public AnimationState AnimationState { get { return state; } }

		// The animation on track 0; setting a name plays it, setting null clears the track.
		public string AnimationName
		{
			get { TrackEntry e = state?.GetCurrent(0); return e == null ? _animationName : e.Animation.Name; }
			set
			{
				_animationName = value;
				if (mState == null) return;
				if (string.IsNullOrEmpty(value)) mState.ClearTrack(0);
				else mState.SetAnimation(0, value, loop);
			}
		}

		public override void Initialize(bool overwrite)
		{
			if (skeleton != null && !overwrite) return;
			base.Initialize(overwrite);
			mState = skeleton == null ? null : new AnimationState(skeleton.Data);
			if (mState != null && !string.IsNullOrEmpty(_animationName)) mState.SetAnimation(0, _animationName, loop);
		}

		/// <summary>
		/// In spine-unity this step also applies the animation state to the skeleton's bones. This
		/// stub only advances the tracks' times and fires their Start and Complete events.
		/// </summary>
		public void Update(float deltaTime)
		{
			if (mState != null) mState.Update(deltaTime * timeScale);
		}

		void Update() { Update(Time.deltaTime); }
	}

	public class SkeletonGraphic : MaskableGraphic
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName, startingAnimation;
		public bool startingLoop;
		public float timeScale = 1f;
		[NonSerialized] Skeleton mSkeleton;
		[NonSerialized] AnimationState mState;

		public SkeletonDataAsset SkeletonDataAsset { get { return skeletonDataAsset; } }
		public Skeleton Skeleton { get { Initialize(false); return mSkeleton; } }
		public SkeletonData SkeletonData { get { return Skeleton?.Data; } }
		public AnimationState AnimationState { get { Initialize(false); return mState; } }

		public void Initialize(bool overwrite)
		{
			if (mSkeleton != null && !overwrite) return;
			mSkeleton = null;
			mState = null;
			if (skeletonDataAsset == null) return;
			mSkeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
			if (!string.IsNullOrEmpty(initialSkinName)) mSkeleton.Skin = mSkeleton.Data.FindSkin(initialSkinName);
			mState = new AnimationState(mSkeleton.Data);
			if (!string.IsNullOrEmpty(startingAnimation)) mState.SetAnimation(0, startingAnimation, startingLoop);
		}

		protected override void Awake() { base.Awake(); Initialize(false); }

		public void Update(float deltaTime)
		{
			if (mState != null) mState.Update(deltaTime * timeScale);
		}

		void Update() { Update(Time.deltaTime); }
	}

	public static class SkeletonExtensions
	{
		public static void SetColor(this Skeleton skeleton, Color color)
		{
			skeleton.R = color.r; skeleton.G = color.g; skeleton.B = color.b; skeleton.A = color.a;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class SpineAnimation : PropertyAttribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SpineSkin : PropertyAttribute { }
}
