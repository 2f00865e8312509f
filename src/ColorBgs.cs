using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chef upgrade screen: backgrounds tinted by the chef's ingredient.
/// </summary>
[System.Serializable]
public class ColorBgs
{
	public Image mUpgradeUIGradientBg;
	public Image mCardBasePanel;
}
