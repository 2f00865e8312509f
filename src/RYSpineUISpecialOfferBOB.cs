/// <summary>
/// Special offer spine (BOB) on the level map, playing the offer's animation in the offer's skin.
/// </summary>
public class RYSpineUISpecialOfferBOB : RYSpineAnimationUIModel
{
	public void AssignSpecialOfferUIProperties()
	{
		AnimationModel = RYCellDisplayManager.SharedInstance().GetUISpecialOfferBOBSpineData();
	}

	public void PlayAnimation(string animName, string skinName)
	{
		if (AnimationModel != null && !string.IsNullOrEmpty(skinName))
		{
			ChangeSkin(skinName);
			ReInitialize();
		}
		PlayAnimation(animName, null, true);
	}
}
