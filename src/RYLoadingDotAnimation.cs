using UnityEngine;
using TMPro;

/// <summary>
/// Loading text of the game screen's loading panel: shows the percentage loaded.
/// </summary>
public class RYLoadingDotAnimation : MonoBehaviour
{
	[SerializeField] TextMeshProUGUI m_loadingText;

	public void UpdateLoadingText(float percentage)
	{
		m_loadingText.text = Mathf.RoundToInt(percentage) + "%";
	}
}
