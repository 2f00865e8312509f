using System;
using Spine.Unity;

/// <summary>
/// Journal cover and star spines; the callback gets the end of the animation.
/// </summary>
public class RYJournalSpine : RYSpineAnimationUIModel
{
	public void AssignJournalSpineProperties()
	{
		if (AnimationModel == null)
		{
			AnimationModel = GetComponent<SkeletonGraphic>().skeletonDataAsset;
		}
	}

	public void PlaySpineAnimation(string animName, bool loop, Action<bool> callback = null)
	{
		Action<bool> once = callback;
		PlayAnimation(animName, (val) =>
		{
			Action<bool> cb = once;
			once = null;
			if (cb != null)
			{
				cb(val);
			}
		}, loop);
	}
}
