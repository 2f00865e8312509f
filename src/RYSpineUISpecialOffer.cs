/// <summary>
/// Special offer spine on the level map, playing the offer's animation in the offer's skin.
/// </summary>
public class RYSpineUISpecialOffer : RYSpineAnimationUIModel
{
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
