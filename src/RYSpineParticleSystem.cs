using System;
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Particle effect on the UI base that switches to the star skin as soon as it is assigned.
/// </summary>
public class RYSpineParticleSystem : RYSpineAnimationUIModel
{

	// Particle data asset
	[SerializeField] private SkeletonDataAsset m_uiSocialGiftAsset;

	//Cached callbacks
	private Action<bool> mCallback;

	// List of Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	// Assigning all UI spine properties
	public void AssignParticleSystemProperties()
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

		// Runs after the lists are filled, because ChangeSkin checks the skin name against mSkins.
		ChangeSkin ();
	}

	// Play the particular Animation
	public void PlaySpineAnimation(string animName, bool canLoop, Action<bool> inCallback = null)
	{
		if (AnimationModel != null)
		{
			if (inCallback != null)
			{
				mCallback = inCallback;
			}

			// Check if Animation name exists
			if (mAnimations.Contains (animName))
			{
				base.PlayAnimation (animName, OnLoopCycleComplete, canLoop, 1.0f, false);
			}
		}
	}

	// Change to the star skin
	public void ChangeSkin()
	{
		if (AnimationModel != null)
		{
			// Only this skin is ever applied. If the data lacks it, the current skin stays.
			string skinName = "star_01";

			// Check if skin name exists
			if (mSkins.Contains (skinName))
			{
				base.ChangeSkin (skinName);
				// The rebuild applies the skin and clears track 0, so any animation must be
				// started after this.
				base.ReInitialize (true);
			}
		}
	}

	// On Animation Loop Complete
	private void OnLoopCycleComplete(bool inStatus)
	{
		if (mCallback != null)
		{
			// Cleared after the first completion, so a looping effect reports only its first
			// cycle.
			mCallback (true);

			// Clear the callback after it's done
			mCallback = null;
		}
	}

	// Set the alpha of the animation
	public void FadeAlphaToZero(float val)
	{
		// Resets RGB to white, replacing any tint; only alpha comes from the argument. For
		// example, 0.5 gives half transparency.
		SpineAnimationComponent.color = new Color (1f, 1f, 1f, val);
	}
}
