/*
 * Drives a SkeletonGraphic on the same GameObject, playing one animation at a time and reporting
 * each completion through a cached callback. AnimationModel must be set first: it fetches the
 * component, installs the asset with the "default" skin and initializes it. PlayAnimation does
 * nothing until both the component and the asset exist. PlayAnimation also records the animation
 * as the component's starting one, so ReInitialize restarts it. HandleCompleteDelegate returns the
 * skeleton to its setup pose after every completion, and OnDestroy detaches that handler.
 */
using UnityEngine;
using System;
using Spine;
using Spine.Unity;
using Almevia;
using UnityEngine.UI;

public class RYSpineUIAnimationModel : MonoBehaviour {

	# region Declarations

	// Animation Name to be set from Spine Animation
	[SpineAnimation]
	private string mAnimationName;

	// Animation Model
	private SkeletonDataAsset mModelDataAsset;

	// Model skin name
	[SpineSkin]
	private string mModelSkin = "default";
	
	// Should the current animation be loop
	private bool mAnimationShouldLoop = false;

	// Animation Time Scale
	private float mAnimationTimeScale = 1.0f;

	// Spine Animation Monobehaviour
	private SkeletonGraphic mSpineAnimationComponent;

	// Cached callback
	private Action<bool> mOnLoopAnimComplete;


	#endregion

	#region Getter Setter Methods

	protected SkeletonDataAsset AnimationModel
	{
		set
		{
			// The component is fetched once and reused, so a SkeletonGraphic must be on this
			// GameObject.
			if (mSpineAnimationComponent == null)
			{
				mSpineAnimationComponent = GetComponent<SkeletonGraphic>();
			}

			mSpineAnimationComponent.startingAnimation = null;
			mSpineAnimationComponent.initialSkinName = null;

			mSpineAnimationComponent.skeletonDataAsset = value;
			mModelDataAsset = value;

			// Initialize(true) applies this skin name, so every new asset starts on its "default"
			// skin. The starting animation stays cleared, so nothing plays until PlayAnimation.
			mSpineAnimationComponent.initialSkinName = "default";
			mSpineAnimationComponent.Initialize (true);
		}

		get
		{
			return mModelDataAsset;
		}
	}

	protected SkeletonGraphic SpineAnimationComponent
	{
		get
		{
			return mSpineAnimationComponent;
		}
	}

	#endregion

	#region Monobehaviour Methods
	public void OnDestroy()
	{
		// The checks skip unsubscribing when no asset was ever assigned or the animation state
		// does not exist.
		if(mSpineAnimationComponent != null && mSpineAnimationComponent.AnimationState != null)
		{
			mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
		}
	}

	#endregion

	#region Public Methods

	protected void PlayAnimation(string inAnimName, Action<bool> inOnAnimLoopComplete, bool inLoop = false, float inTimeScale = 1.0f, bool setUpPose = true)
	{
		if (mSpineAnimationComponent != null && mModelDataAsset != null)
		{
			// A null callback keeps the one cached by an earlier call, so that one still fires for
			// the new animation.
			if(inOnAnimLoopComplete != null)
			{
				mOnLoopAnimComplete = inOnAnimLoopComplete;
			}

			mAnimationName = inAnimName;
			mAnimationTimeScale = inTimeScale;
			mAnimationShouldLoop = inLoop;

			// Storing these on the component means a later ReInitialize, through Initialize(true),
			// starts the same animation with the same looping.
			mSpineAnimationComponent.startingAnimation = mAnimationName;
			mSpineAnimationComponent.startingLoop = mAnimationShouldLoop;
			mSpineAnimationComponent.timeScale = mAnimationTimeScale;

			if (setUpPose)
				mSpineAnimationComponent.Skeleton.SetToSetupPose();

			// All tracks are cleared, not only track 0, before the new animation is set on track
			// 0.
			mSpineAnimationComponent.AnimationState.ClearTracks();
			mSpineAnimationComponent.AnimationState.SetAnimation(0, mAnimationName, mSpineAnimationComponent.startingLoop);

			// Removing before adding keeps a single subscription however often PlayAnimation runs.
			mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
			mSpineAnimationComponent.AnimationState.Complete += HandleCompleteDelegate;
		}
	}

	protected void ChangeSkin(string inSkinName)
	{
		if (mSpineAnimationComponent != null)
		{
			mModelSkin = inSkinName;
			mSpineAnimationComponent.Skeleton.SetToSetupPose();
			mSpineAnimationComponent.Skeleton.Skin = mSpineAnimationComponent.Skeleton.Data.FindSkin(mModelSkin);

			mSpineAnimationComponent.initialSkinName = mModelSkin;
		}
	}

	protected string[] GetAnimationNames()
	{
		Spine.Animation[] inAnims = null;

		if (mSpineAnimationComponent != null)
		{
			inAnims = mSpineAnimationComponent.SkeletonData.Animations.Items;
		}

		// Count bounds the copy because the Items backing array may have spare slots past the last
		// animation.
		string[] inAnimsName = new string[mSpineAnimationComponent.SkeletonData.Animations.Count];

		for (int i = 0; i < inAnimsName.Length; i++)
		{
			inAnimsName[i] = inAnims [i].Name;
		}

		return inAnimsName;
	}

	protected string[] GetSkinNames()
	{
		Spine.Skin[] inSkin = null;

		if (mSpineAnimationComponent != null)
		{
			inSkin = mSpineAnimationComponent.Skeleton.Data.Skins.Items;
		}

		string[] inSkinNames = new string[mSpineAnimationComponent.Skeleton.Data.Skins.Count];

		for (int i = 0; i < inSkinNames.Length; i++)
		{
			inSkinNames[i] = inSkin[i].Name;
		}

		return inSkinNames;
	}

	protected Slot[] GetSlots()
	{
		Slot[] inSlots = null;

		if (mSpineAnimationComponent != null)
		{
			// Returns the backing array itself, which can be longer than Slots.Count, or null when
			// no component has been fetched.
			inSlots = mSpineAnimationComponent.Skeleton.Slots.Items;
		}

		return inSlots;
	}

	#endregion

	#region Private Methods

	private void HandleCompleteDelegate(TrackEntry inEntry)
	{
		if(mOnLoopAnimComplete != null)
		{
			mOnLoopAnimComplete(true);
		}

		// This runs after the callback on every completion and puts bones and slots back in the
		// setup pose; with a looping animation it happens at the end of each cycle.
		mSpineAnimationComponent.Skeleton.SetToSetupPose ();
	}

	public void ReInitialize()
	{
		mSpineAnimationComponent.Initialize (true);
	}
	#endregion
}
