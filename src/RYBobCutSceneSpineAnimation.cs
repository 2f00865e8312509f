using System;
using Spine.Unity;

/// <summary>
/// Bob's intro cut scene on the first launch; the callback gets true when the scene has played through.
/// </summary>
public class RYBobCutSceneSpineAnimation : RYSpineAnimationUIModel
{
	SkeletonDataAsset m_bobSkeletonData;
	string m_animName;

	public void AssignSpine(SkeletonDataAsset data)
	{
		m_bobSkeletonData = data;
	}

	public void AssignSpineProperties()
	{
		AnimationModel = m_bobSkeletonData;
		string[] names = GetAnimationNames();
		m_animName = names.Length > 0 ? names[0] : null;
	}

	public void PlayBobCutSceneAnimation(Action<bool> callback)
	{
		if (m_animName != null)
		{
			PlayAnimation(m_animName, callback, false);
		}
	}
}
