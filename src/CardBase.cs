using UnityEngine;

/// <summary>
/// Chef upgrade screen: one skill card slot.
/// </summary>
[System.Serializable]
public class CardBase
{
	public GameObject mTargetObject;
}
