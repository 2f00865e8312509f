using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Chef upgrade screen: texts and icons animated when a chef is upgraded.
/// </summary>
[System.Serializable]
public class TextAnims
{
	public TextMeshProUGUI mMainHeader;
	public TextMeshProUGUI mCookingSpeedText;
	public TextMeshProUGUI mCookingSpeedValue;
	public TextMeshProUGUI mPowerText;
	public TextMeshProUGUI mPowerValue;
	public Image mBoosetAnimSpeed;
	public Image mBoosetAnimPower;
}
