// Stand-in for TextMeshPro (namespace TMPro): TMP_Text, TextMeshProUGUI, TextMeshPro, TMP_SubMesh and TextContainer keep their text,
// colours, size and material and read them back; nothing is laid out or drawn.
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		[SerializeField] protected string m_text = string.Empty;
		[SerializeField] protected float m_fontSize = 36f;
		[SerializeField] protected Color m_outlineColor = Color.black;

		public virtual string text { get { return m_text; } set { m_text = value ?? string.Empty; } }
		public void SetText(string sourceText) { text = sourceText; }
		public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
		public float fontSize { get { return m_fontSize; } set { m_fontSize = value; } }
		public Material fontSharedMaterial { get { return material; } set { material = value; } }
		public Color outlineColor { get { return m_outlineColor; } set { m_outlineColor = value; } }

		// Reloads the font asset's glyphs and materials for drawing, which the stand-in does not do.
		public void UpdateFontAsset() { }
	}

	public class TextMeshProUGUI : TMP_Text { }

	public class TextMeshPro : TMP_Text
	{
		[SerializeField] private int m_sortingOrder;
		public int sortingOrder { get { return m_sortingOrder; } set { m_sortingOrder = value; } }
	}

	// The extra mesh a text uses for a fallback font; its renderer carries the sorting order.
	public class TMP_SubMesh : MonoBehaviour
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class TextContainer : UIBehaviour
	{
		[SerializeField] private float m_width = 20f;
		public float width { get { return m_width; } set { m_width = value; } }
	}
}
