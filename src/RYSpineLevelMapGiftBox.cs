using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Level map gift box on RYSpineAnimationModel, with name lists cached from its serialized asset.
/// </summary>
public class RYSpineLevelMapGiftBox : RYSpineAnimationModel
{

	// Gift box data asset
	[SerializeField] private SkeletonDataAsset m_uiSocialGiftAsset;

	//Cached callbacks
	private Action<bool> mCallback;

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all spine properties
	public void AssignGiftLevelMapProperties()
	{
		// The name lists are rebuilt after each assignment so later lookups match the asset just
		// loaded.
		AnimationModel = m_uiSocialGiftAsset;

		// Collecting all the animation and skin names
		string[] animNames = new string[GetAnimationNames().Length];
		string[] skinNames = new string[GetSkinNames().Length];

		animNames = GetAnimationNames();
		skinNames = GetSkinNames();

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
			// Always overwritten, even with null, so a call without a callback drops any earlier
			// one.
			mCallback = inCallback;

			// Check if Animation name exists
			if (mAnimations.Contains (animName))
			{
				// Names missing from the cached list are ignored without error.
				PlayAnimation (animName, OnLoopCycleComplete, shouldLoop, 1.0f, false, null);
			}
		}
	}

	// Change the skin if it exists
	public new void ChangeSkin(string skinName)
	{
		// Only skins collected by AssignGiftLevelMapProperties are accepted, so that method runs
		// first.
		if (AnimationModel != null && mSkins.Contains (skinName))
		{
			base.ChangeSkin (skinName);
			ReInitialize ();
		}
	}

	// On Animation Loop Complete
	private void OnLoopCycleComplete(bool inStatus)
	{
		// Never cleared, so the callback fires on every completion, including every loop.
		if (mCallback != null)
		{
			mCallback (true);
		}
	}
}
