using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Gift box on the UI base, with name lists cached from its serialized asset.
/// </summary>
public class RYSpineLevelMapGiftBoxUI : RYSpineAnimationUIModel
{

	// Gift box data asset
	[SerializeField] private SkeletonDataAsset m_uiSocialGiftAsset;

	//Cached callbacks
	private Action<bool> mCallback;

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all UI spine properties
	public void AssignGiftLevelMapProperties()
	{
		AnimationModel = m_uiSocialGiftAsset;

		// Collecting all the animation and skin names
		string[] animNames = new string[base.GetAnimationNames().Length];
		string[] skinNames = new string[base.GetSkinNames().Length];

		animNames = base.GetAnimationNames();
		skinNames = base.GetSkinNames();

		if (mAnimations != null)
		{
			mAnimations.Clear ();
		}

		if (mSkins != null)
		{
			mSkins.Clear ();
		}

		for (int i = 0; i < animNames.Length; i++)
		{
			mAnimations.Add (animNames [i]);
		}

		for (int i = 0; i < skinNames.Length; i++)
		{
			mSkins.Add (skinNames [i]);
		}
	}

	// Play the particular Animation
	public void PlaySpineAnimation(string animName, bool shouldLoop, Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			// Always overwritten, even with null, so a call without a callback drops the earlier
			// one.
			mCallback = inCallback;

			// Check if Animation name exists
			if (mAnimations.Contains (animName))
			{
				// setUpPose is false, so the new animation starts from whatever pose is showing.
				base.PlayAnimation (animName, OnLoopCycleComplete, shouldLoop, 1.0f, false);
			}
		}
	}

	// Change the skin if it exists
	public new void ChangeSkin(string skinName)
	{
		// Hides the base method and accepts only skins collected by AssignGiftLevelMapProperties.
		if (AnimationModel != null && mSkins.Contains (skinName))
		{
			base.ChangeSkin (skinName);
			// The rebuild applies the skin but clears track 0, so replay the animation afterwards.
			base.ReInitialize (true);
		}
	}

	// On Animation Loop Complete
	private void OnLoopCycleComplete(bool inStatus)
	{
		// Not cleared, so it fires on every completion, including every loop.
		if (mCallback != null)
		{
			mCallback (true);
		}
	}
}
