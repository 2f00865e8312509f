using Spine.Unity;
using UnityEngine;

/// <summary>
/// Bob and the cut-scene characters shown by the kitchen appliance after a level; each plays its
/// cut-scene animation at the given time scale (0 holds the first frame).
/// </summary>
public class RYHintBobController : RYSpineAnimationModel
{
	public enum ItemAnimType
	{
		eBob,
		eGingiMan,
		eHumpy,
		eGummyBear
	}

	[SerializeField] Renderer m_renderer;

	public void AssignCutSceneItemProperties(ItemAnimType itemType)
	{
		if (SpineAnimationComponent == null)
		{
			SpineAnimationComponent = GetComponent<SkeletonAnimation>();
		}
		if (AnimationModel == null)
		{
			AnimationModel = SpineAnimationComponent.skeletonDataAsset;
		}
	}

	public void PlayCutSceneItemAnimation(string animName, bool loop, float timeScale)
	{
		PlayAnimation(animName, null, loop, timeScale);
	}

	public void ChangeSortingOrder(int order)
	{
		if (m_renderer != null)
		{
			m_renderer.sortingOrder = order;
		}
	}
}
