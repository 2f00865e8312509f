using UnityEngine;

/// <summary>
/// Chef upgrade screen: anchors whose positions the panels start from.
/// </summary>
[System.Serializable]
public class InitialPositions
{
	public Transform mHeaderPos;
	public Transform mInfoPos;
	public Transform mPowerPos;
	public Transform mCardBasePos;
	public Transform mBoxPanelPos;
	public Transform mAnimTextPos;
	public Transform mBoosterTextAnimPos;
}
