using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Level over animation on the UI base, with a one-shot completion callback.
/// </summary>
public class RYSpineLevelOver : RYSpineAnimationUIModel
{

	// Level over data asset
	[SerializeField]
	private SkeletonDataAsset mLeoSpineAsset;

	//Cached callbacks
	private Action<bool> mCallback;

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all UI spine properties
	public void AssignLevelOverProperties()
	{
		AnimationModel = mLeoSpineAsset;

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
	public void PlayLevelOverAnimation(string inAnimationName, bool inLoop = false, Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			string localAnimationNeeded = inAnimationName;

			// A null callback keeps the previously stored one.
			if (inCallback != null)
			{
				mCallback = inCallback;
			}

			// Check if Animation name exists
			if (mAnimations.Contains (localAnimationNeeded))
			{
				// Unknown names are skipped, but the callback was already stored and waits for the
				// next completion.
				base.PlayAnimation (localAnimationNeeded, OnLoopCycleComplete, inLoop, 1.0f, false);
			}
		}
	}

	// On Animation Loop Complete
	private void OnLoopCycleComplete(bool inStatus)
	{
		// Cleared after it runs, so each stored callback fires at most once.
		if (mCallback != null)
		{
			mCallback (true);

			// Clear the callback after it's done
			mCallback = null;
		}
	}
}
