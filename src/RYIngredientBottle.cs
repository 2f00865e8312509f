using UnityEngine;
using TMPro;

/// <summary>
/// One bottle or jar of an essence-bottle / jam-jar large blocker: its spine and its count text.
/// </summary>
public class RYIngredientBottle : MonoBehaviour
{
	public cellSpinAnimationModel spinModel;
	public TextMeshPro m_BlockerCountText;
	[SerializeField] Renderer m_renderer;

	/// <summary>
	/// Draws the bottle at the given order and its count just above it.
	/// </summary>
	public void ChangeOrder(int order)
	{
		if (m_renderer != null)
		{
			m_renderer.sortingOrder = order;
		}
		m_BlockerCountText.sortingOrder = order + 1;
	}
}
