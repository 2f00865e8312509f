using Spine.Unity;

/// <summary>
/// Goal-context spine on the team selection and level-failed screens; loops the animation named for
/// the level's goal.
/// </summary>
public class RYContextGoalSpine : RYSpineAnimationUIModel
{
	public void AssignContextGoalUIProperties(string animName)
	{
		if (AnimationModel == null)
		{
			AnimationModel = GetComponent<SkeletonGraphic>().skeletonDataAsset;
		}
	}

	public void PlayAnimation(string animName)
	{
		PlayAnimation(animName, null, true);
	}
}
