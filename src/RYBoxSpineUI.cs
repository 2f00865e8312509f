using System;
using Almevia;

/// <summary>
/// Chef box spine on the upgrade screen, skinned by box type.
/// </summary>
public class RYBoxSpineUI : RYSpineAnimationUIModel
{
	public void AssignBoxProperties(ChefBoxes boxType)
	{
		AnimationModel = RYCellDisplayManager.SharedInstance().getBoxSpineData();
		ChangeSkin(RYCellDisplayManager.SharedInstance().GetBoxSkinName(boxType));
		ReInitialize();
	}

	public void PlayBoxAnimation(ChefBoxesAnimation anim, bool loop, Action<bool> callback = null)
	{
		string name = anim == ChefBoxesAnimation.eBoxIdel ? "idle" : anim.ToString().Substring(4).ToLower();
		PlayAnimation(name, callback, loop);
	}
}
