using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Chef upgrade screen: the centre chef and the vine, glow and background art around it.
/// </summary>
[System.Serializable]
public class CenterObjects
{
	public RYChefUI mCenterChef;
	public CanvasGroup mCenterChefAlpha;
	public SkeletonGraphic mVine;
	public Image mMaskingBG;
	public Image mBGGlow;
	public Image mBGGlow1;
	public Image mBGImage;
}
