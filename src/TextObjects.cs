using UnityEngine;
using TMPro;

/// <summary>
/// Chef upgrade screen: the star requirement and next-upgrade texts.
/// </summary>
[System.Serializable]
public class TextObjects
{
	public TextMeshProUGUI mStarRequired;
	public TextMeshProUGUI mLevelPassDesc;
}
