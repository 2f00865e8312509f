using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chef upgrade screen: one upgrade step of an evolve level on the meter.
/// </summary>
[System.Serializable]
public class UpgradeLevel
{
	public int mUpgradeLevel;
	public Image mBaseImage;
}
