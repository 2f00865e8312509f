using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Social gift animation using the shared data from RYCellDisplayManager.
/// </summary>
public class RYSpineUISocialGift : RYSpineAnimationUIModel
{

	// Social gift data asset
	private SkeletonDataAsset m_uiSocialGiftAsset;

	//Cached callbacks
	private Action<bool> mCallback;

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all UI spine properties
	public void AssignSocialGiftUIProperties()
	{
		// Fetched from the manager on every call, so each assignment picks up the manager's
		// current data.
		m_uiSocialGiftAsset = RYCellDisplayManager.SharedInstance().GetUISocialGiftSpineData();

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

	// Play the looping jump animation
	public void PlayJumpAnimation(Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			// The data's only expected animation name. If the data lacks it, nothing plays.
			string animName = "animation";

			if (inCallback != null)
			{
				mCallback = inCallback;
			}

			// Check if Animation name exists
			if (mAnimations.Contains (animName))
			{
				// Loops, but the callback is cleared after its first call, so it reports only the
				// first cycle.
				base.PlayAnimation (animName, OnLoopCycleComplete, true, 1.0f, false);
			}
		}
	}

	// On Animation Loop Complete
	private void OnLoopCycleComplete(bool inStatus)
	{
		if (mCallback != null)
		{
			mCallback (true);

			// Clear the callback after it's done
			mCallback = null;
		}
	}
}
