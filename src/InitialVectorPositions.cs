using UnityEngine;

/// <summary>
/// Chef upgrade screen: the start positions read from InitialPositions when the screen opens.
/// </summary>
[System.Serializable]
public struct InitialVectorPositions
{
	public Vector3 mHeaderPos;
	public Vector3 mInfoPos;
	public Vector3 mPowerPos;
	public Vector3 mCardBasePos;
	public Vector3 mBoxPanelPos;
	public Vector3 mAnimTextPos;
	public Vector3 mBoosterTextAnimPos;
}
