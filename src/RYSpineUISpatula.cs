using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Spatula animation whose name is a serialized field, so the inspector value overrides the
/// default.
/// </summary>
public class RYSpineUISpatula : RYSpineAnimationUIModel
{

	// Spatula data asset
	[SerializeField] private SkeletonDataAsset m_uiSocialGiftAsset;

	//Cached callbacks
	private Action<bool> mCallback;

	// Animation to be played
	[SerializeField] private string m_animName = "lifting_c2";

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all UI spine properties
	public void AssignSpatualProperties()
	{
		// Must run before PlaySpineAnimation, which checks the name against the lists filled here.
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

	// Play the looping spatula animation
	public void PlaySpineAnimation(Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			if (inCallback != null)
			{
				mCallback = inCallback;
			}

			// Check if Animation name exists
			if (mAnimations.Contains (m_animName))
			{
				// Plays only if the inspector name exists in the data. It loops, and the callback
				// fires once.
				base.PlayAnimation (m_animName, OnLoopCycleComplete, true, 1.0f, false);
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
