using System;
using System.Collections.Generic;
using Spine;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Social login animation using the shared data from RYCellDisplayManager, with a query for what is
/// playing.
/// </summary>
public class RYSpineUISocialLogin : RYSpineAnimationUIModel
{

	// Social login data asset
	private SkeletonDataAsset m_uiSocialLoginAsset;

	//Cached callbacks
	private Action<bool> mCallback;

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all UI spine properties
	public void AssignSocialLoginUIProperties()
	{
		m_uiSocialLoginAsset = RYCellDisplayManager.SharedInstance().GetUISocialLoginSpineData();

		AnimationModel = m_uiSocialLoginAsset;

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

	// Get the name of the animation playing on the first track
	public string getCurrentAnimationName()
	{
		// Returned as is when nothing plays on track 0 or the lookup throws.
		string currentName = string.Empty;

		// Before a model is assigned, the component is null. The catch turns that, and any other
		// failure, into an empty name.
		try
		{
			if (SpineAnimationComponent.AnimationState != null)
			{
				// Track 0 is the only track the base plays on.
				TrackEntry entry = SpineAnimationComponent.AnimationState.GetCurrent (0);

				if (entry != null)
				{
					currentName = entry.Animation.Name;
				}
			}
		}
		catch
		{
		}

		return currentName;
	}

	// Play the looping jump animation
	public void PlayJumpAnimation(string animName, Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			if (inCallback != null)
			{
				// A null callback keeps the earlier one.
				mCallback = inCallback;
			}

			// Check if Animation name exists
			if (mAnimations.Contains (animName))
			{
				// Always loops. The callback is cleared after the first cycle, so it fires once.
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
