/*
 * Wraps a SkeletonGraphic found on the same GameObject so subclasses can swap in a skeleton asset,
 * play one animation at a time on track 0 and react when it completes. Setting AnimationModel must
 * come first: it fetches the component and initializes it from the asset, and PlayAnimation does
 * nothing while either the component or the asset is unset. PlayAnimation caches the completion
 * callback and hooks the animation state's Complete event, which HandleCompleteDelegate forwards
 * to that callback. The name, skin and slot helpers read from the skeleton built by that
 * initialization.
 */
using UnityEngine;
using System;
using Spine;
using Spine.Unity;
using Almevia;
using UnityEngine.UI;

public class RYSpineAnimationUIModel : MonoBehaviour {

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

	// Should the skeleton be reset to the setup pose before playing
	private bool mSetUpPose;

	// Animation Time Scale
	private float mAnimationTimeScale = 1.0f;

	// Spine Animation Monobehaviour
	private SkeletonGraphic mSpineAnimationComponent;

	// Cached callback
	private Action<bool> mOnLoopAnimComplete;

	// Cached start callback
	private Action<bool> mOnLoopAnimStart;


	#endregion

	#region Getter Setter Methods

	public SkeletonDataAsset AnimationModel
	{
		set
		{
			// The component is looked up once and then reused, so a SkeletonGraphic must already
			// be on this GameObject before the first assignment.
			if (mSpineAnimationComponent == null)
			{
				mSpineAnimationComponent = GetComponent<SkeletonGraphic>();
			}

			// Clearing the starting animation and skin keeps the following initialization from
			// starting an animation or applying a skin left over from the previous asset.
			mSpineAnimationComponent.startingAnimation = null;
			mSpineAnimationComponent.initialSkinName = null;

			mSpineAnimationComponent.skeletonDataAsset = value;
			mModelDataAsset = value;

			// The argument is not read; this ends in Initialize(true), which rebuilds the skeleton
			// and animation state from the new asset.
			ReInitialize (false);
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

	#region Public Methods

	public void PlayAnimation(string inAnimName, Action<bool> inOnAnimLoopComplete, bool inLoop = false, float inTimeScale = 1.0f, bool setUpPose = true)
	{
		if (mSpineAnimationComponent != null && mModelDataAsset != null)
		{
			// A null callback leaves the one cached by an earlier call in place, so that one keeps
			// firing for the new animation.
			if(inOnAnimLoopComplete != null)
			{
				mOnLoopAnimComplete = inOnAnimLoopComplete;
			}

			mSpineAnimationComponent.AnimationState.ClearTrack(0);

			mAnimationName = inAnimName;
			mAnimationTimeScale = inTimeScale;
			mAnimationShouldLoop = inLoop;
			mSetUpPose = setUpPose;

			if (setUpPose)
				mSpineAnimationComponent.Skeleton.SetToSetupPose();

			// Removing before adding keeps one subscription per handler however often
			// PlayAnimation runs; otherwise each call would add another and the callback would
			// fire several times per completion.
			mSpineAnimationComponent.AnimationState.Complete -= HandleCompleteDelegate;
			mSpineAnimationComponent.AnimationState.Complete += HandleCompleteDelegate;

			mSpineAnimationComponent.AnimationState.Start -= HandleStartDelegate;
			mSpineAnimationComponent.AnimationState.Start += HandleStartDelegate;

			mSpineAnimationComponent.timeScale = mAnimationTimeScale;
			// Complete fires at the end of every loop when inLoop is true, so the callback then
			// runs once per cycle.
			mSpineAnimationComponent.AnimationState.SetAnimation(0, mAnimationName, mAnimationShouldLoop);
		}
	}

	protected void ChangeSkin(string inSkinName)
	{
		if (mSpineAnimationComponent != null)
		{
			mModelSkin = inSkinName;
			mSpineAnimationComponent.Skeleton.Skin = mSpineAnimationComponent.Skeleton.Data.FindSkin(mModelSkin);
			// The reset to the setup pose runs after the skin change, so the slots take the new
			// skin's attachments and none of the old skin's stay.
			mSpineAnimationComponent.Skeleton.SetToSetupPose();

			mSpineAnimationComponent.initialSkinName = mModelSkin;
		}
	}

	protected string[] GetAnimationNames()
	{
		Spine.Animation[] inAnims = null;

		if (mSpineAnimationComponent != null)
		{
			inAnims = mSpineAnimationComponent.Skeleton.Data.Animations.Items;
		}

		// Count bounds the copy because the Items backing array can be longer than the list, and
		// its spare slots hold no animation.
		string[] inAnimsName = new string[mSpineAnimationComponent.Skeleton.Data.Animations.Count];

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
			// no component has been fetched yet.
			inSlots = mSpineAnimationComponent.Skeleton.Slots.Items;
		}

		return inSlots;
	}

	#endregion

	#region Private Methods

	private void HandleCompleteDelegate(TrackEntry inEntry)
	{
		// The track entry is ignored and true is always passed; the callback stays cached, so it
		// runs on every completion until replaced.
		if(mOnLoopAnimComplete != null)
		{
			mOnLoopAnimComplete(true);
		}
	}

	private void HandleStartDelegate(TrackEntry inEntry)
	{
		if(mOnLoopAnimStart != null)
		{
			mOnLoopAnimStart(true);
		}
	}

	protected void ReAssignTheModelAsset()
	{
		// Clearing the atlases and the data asset drops their cached data, so the Initialize(true)
		// below rebuilds the skeleton from the source assets; null atlas entries are skipped.
		if (mSpineAnimationComponent.skeletonDataAsset != null)
		{
			foreach (AtlasAsset atlasAsset in mSpineAnimationComponent.skeletonDataAsset.atlasAssets)
			{
				if (atlasAsset != null)
				{
					atlasAsset.Clear ();
				}
			}

			mSpineAnimationComponent.skeletonDataAsset.Clear ();
		}

		mSpineAnimationComponent.Initialize (true);
		mSpineAnimationComponent.enabled = true;
	}

	protected void ReInitialize(bool inStatus = true)
	{
		mSpineAnimationComponent.Initialize (true);
	}

	/// <summary>
	/// Tints the whole graphic; the alpha of inColor sets its opacity.
	/// </summary>
	public void ChangeColor(Color inColor)
	{
		mSpineAnimationComponent.color = inColor;
	}
	#endregion
}
