using UnityEngine;
using Spine;
using Spine.Unity;
using System;

/// <summary>
/// Spine model of a grid cell, blocker or collectible. playAnimation starts a clip at a random
/// point (so neighbouring cells do not move in step); playAnimationNoRandom starts it from the first
/// frame. An optional start callback receives the name of each clip that starts.
/// </summary>
public class cellSpinAnimationModel : RYSpineAnimationModel
{
	private Action<string> mStartCallback;

	public void setSkeletonAsset(SkeletonDataAsset inAsset, RYCell inCell = null)
	{
		AnimationModel = inAsset;
		if (inAsset != null)
		{
			ReInitialize();
		}
	}

	public SkeletonDataAsset getSkeletonAsset()
	{
		return AnimationModel;
	}

	/// <summary>
	/// local is the loop flag.
	/// </summary>
	public void playAnimation(string inAnimName, bool local = false, Action<bool> inCallback = null, float inTimeScale = 1.0f, bool setUpPose = true)
	{
		PlayAnimation(true, inAnimName, CallbackFor(inAnimName, inCallback), local, inTimeScale, setUpPose, StartCallbackFor(inAnimName));
		ChangeTimeScale(inTimeScale);
	}

	/// <summary>
	/// local is the set-up-pose flag: true resets the skeleton to its set-up pose first.
	/// </summary>
	public void playAnimationNoRandom(string inAnimName, bool looping = false, Action<bool> inCallback = null, float inTimeScale = 1.0f, bool local = true)
	{
		PlayAnimation(false, inAnimName, CallbackFor(inAnimName, inCallback), looping, inTimeScale, local, StartCallbackFor(inAnimName));
		ChangeTimeScale(inTimeScale);
	}

	public void setStartCallback(Action<string> inCallback)
	{
		mStartCallback = inCallback;
	}

	public void changeSkin(string inSkinName)
	{
		ChangeSkin(inSkinName);
	}

	public void changecol(Color inColor)
	{
		ChangeColor(inColor);
	}

	/// <summary>
	/// Empty when nothing plays on track 0 or no model is assigned yet.
	/// </summary>
	public string getCurrentAnimationName()
	{
		if (SpineAnimationComponent == null || SpineAnimationComponent.AnimationState == null)
		{
			return string.Empty;
		}
		TrackEntry entry = SpineAnimationComponent.AnimationState.GetCurrent(0);
		return (entry != null && entry.Animation != null) ? entry.Animation.Name : string.Empty;
	}

	public void ChangeOrder(int inOrder)
	{
		MeshRenderer meshRenderer = GetComponent<MeshRenderer>();
		if (meshRenderer != null)
		{
			meshRenderer.sortingOrder = inOrder;
		}
	}

	/// <summary>
	/// The model keeps a clip's callback when a later clip comes without one: it is answered only while its own clip
	/// plays, so the idle loop after a hit does not repeat the hit's completion.
	/// </summary>
	private Action<bool> CallbackFor(string inAnimName, Action<bool> inCallback)
	{
		if (inCallback == null)
		{
			return null;
		}
		return (bool done) => { if (getCurrentAnimationName() == inAnimName) { inCallback(done); } };
	}

	private Action<bool> StartCallbackFor(string inAnimName)
	{
		if (mStartCallback == null)
		{
			return null;
		}
		return (bool started) => { if (mStartCallback != null) { mStartCallback(inAnimName); } };
	}
}
