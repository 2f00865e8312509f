using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Chef upgrade screen: the star cost panel (player stars against stars needed).
/// </summary>
[System.Serializable]
public class StarBase
{
	public CanvasGroup mPanelHolder;
	public Image mStarImage;
	public ParticleSystem mStarEffectParticle;
	public TextMeshProUGUI mLeftSkillCount;
	public TextMeshProUGUI mRightSkillCount;
	public Image mTickImg;
	public GameObject mTargetObject;
}
