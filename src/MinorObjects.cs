using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Chef upgrade screen: the minor-upgrade panel with its speed and power values.
/// </summary>
[System.Serializable]
public class MinorObjects
{
	public CanvasGroup mMainPanel;
	public Image mBoosetAnimSpeed;
	public Image mBoosetAnimPower;
	public TextMeshProUGUI mCookingSpeedValue;
	public TextMeshProUGUI mPowerValue;
	public TextMeshProUGUI mChefUpgarde;
}
