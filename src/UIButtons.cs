using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chef upgrade screen: its upgrade and chef box buttons.
/// </summary>
[System.Serializable]
public class UIButtons
{
	public Button mUpgradeButton;
	public Button mChefBoxButton;
}
