using System;
using System.Collections.Generic;
using Almevia;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Chef animation using the shared data from RYCellDisplayManager, with the skin picked by the
/// chef's evolve level.
/// </summary>
public class RYSpineUIBOB : RYSpineAnimationUIModel
{

	// BOB data assest
	private SkeletonDataAsset m_bobDataAsset;

	// List of BOB Animations
	private List<string> mAnimations = new List<string>();

	// List of Skins
	private List<string> mSkins = new List<string>();

	//Cached callbacks
	private Action<bool> mCallback;

	// Assigning all UI spine properties
	public void AssignUIBOBProperties(){

		// Store the Sprite sheet data asset to an object from RYCellDisplayManager
		m_bobDataAsset = RYCellDisplayManager.SharedInstance().getUIBobSpineData();

		// Assigning all Spine Bob properties
		AnimationModel = m_bobDataAsset;

		// Collecting all the animation and skin names
		string[] animNames = new string[base.GetAnimationNames().Length];	
		string[] skinNames = new string[base.GetSkinNames().Length];	

		animNames = base.GetAnimationNames();
		skinNames = base.GetSkinNames();

		// The lists are rebuilt on every call so repeated calls do not duplicate names. Play and
		// skin requests are checked against them.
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

		// Change the skins to default
		ChangeBobSkin ();

	}

	// Play the particular Animation
	public void PlayUIBOBAnimation (string inAnimationName, bool inLoop = false,  Action<bool> inCallback = null)
	{
		// Check if the current SpineAnimationModel is not null
		if (AnimationModel != null)
		{
			string localAnimationNeeded = inAnimationName;

			if(inCallback != null)
			{ 
				// The callback is stored before the name check. If the name is missing, it stays
				// pending and fires on the next animation that completes.
				mCallback = inCallback;
			}

			// Check if Animation name exists
			if (mAnimations.Contains (localAnimationNeeded))
			{
				// The loop flag doubles as setUpPose. Looping animations start from the setup
				// pose; one-shots continue from the current pose.
				base.PlayAnimation (localAnimationNeeded, OnLoopCycleComplete, inLoop, 1.0f, inLoop);
			}
		}

	}
		
	// On Animation Loop Complete
	private void OnLoopCycleComplete (bool inStatus)
	{
		// Cleared after the first call, so a looping animation reports only its first cycle.
		if (mCallback != null)
		{
			mCallback (true);

			// Clear the callback after it's done
			mCallback = null;
		}
	}

	// Change the skin of BOB based on Chef Evolve levels
	public void ChangeBobSkin(){

		// Check if the current SpineAnimationModel is not null
		if (AnimationModel != null)
		{
			string skinName = this.GetBobSkinName ();

			// Check if skin name exists
			if (mSkins.Contains (skinName))
			{
				base.ChangeSkin(skinName);
				// The rebuild applies the stored skin but drops the animation on track 0, so play
				// again afterwards.
				base.ReInitialize();
			}
		}

	}

	//Get BOB Skin Name
	private string GetBobSkinName()
	{
		//Get the evolved level of the current Chef and use the corresponding skins
		const string levelPrefix = "level_";
		// Two-digit padding: level 3 gives "level_03" and level 12 gives "level_12". If no skin
		// matches, the current skin stays.
		int level = RYUserConfigManager.SharedInstance ().GetChefEvolveLevel (ChefType.eBob);

		//Forming the skin name
		string skinName = levelPrefix + level.ToString ("D2");

		return skinName;
	}

}
