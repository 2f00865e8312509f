using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Dust and confetti effects on the UI base, with name lists cached from the public asset field.
/// </summary>
public class RYSpineSpecialEventDustEffect : RYSpineAnimationUIModel
{

	// Dust effect data asset
	public SkeletonDataAsset m_dustEffect;

	//Cached callbacks
	private Action<bool> mCallback;

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all UI spine properties
	public void AssignSpineProperties()
	{
		AnimationModel = m_dustEffect;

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
	public void PlayAnimation(string animName, bool toLoop, Action<bool> inCallback = null)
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
				base.PlayAnimation (animName, OnLoopCycleComplete, toLoop, 1.0f, false);
			}
		}
	}

	// Play the dust animation for the stage indicator board
	public void PlayDustAnimationForStageIndicatorBoard()
	{
		if (AnimationModel != null && mAnimations.Contains ("dust"))
		{
			// Passing null leaves the base's cached completion handler in place, so a callback
			// still pending from PlayAnimation fires when this finishes.
			base.PlayAnimation ("dust", null, false, 1.0f, false);
		}
	}

	// Play the confetti animation
	public void PlayConfettiAnimation()
	{
		if (AnimationModel != null && mAnimations.Contains ("confetti"))
		{
			// Same as dust: a pending callback from PlayAnimation fires when the confetti
			// completes.
			base.PlayAnimation ("confetti", null, false, 1.0f, false);
		}
	}

	// On Animation Loop Complete
	private void OnLoopCycleComplete(bool inStatus)
	{
		if (mCallback != null)
		{
			// Cleared after it runs, so each stored callback fires at most once.
			mCallback (true);

			// Clear the callback after it's done
			mCallback = null;
		}
	}
}
