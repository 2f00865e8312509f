using UnityEngine;

/// <summary>
/// Curves that map a value to the gold and star rewards credited for it.
/// </summary>
[System.Serializable]
public class RewardCreditData
{
	public AnimationCurve goldRewardCurve;
	public AnimationCurve starRewardCurve;
}
