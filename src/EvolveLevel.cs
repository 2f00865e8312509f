using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chef upgrade screen: one evolve level of the upgrade meter with its upgrade steps.
/// </summary>
[System.Serializable]
public class EvolveLevel
{
	public int mEvolveLevel;
	public Image mGameObject;
	public Image mCompleteImage;
	public UpgradeLevel[] mUpgradeLevel;
}
