// Stand-in for UnityEngine.UI graphics (Graphic, MaskableGraphic, Image, Text): colour, material, sprite, fill and text are
// kept and read back; nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] protected Material m_Material;
		[SerializeField] private bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		/// <summary>
		/// With no material set this gives null, where Unity's Graphic gives its default material.
		/// </summary>
		public virtual Material material { get { return m_Material; } set { m_Material = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform { get { return transform as RectTransform; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;
		[SerializeField] private Sprite m_OverrideSprite;
		[SerializeField] private float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return m_OverrideSprite != null ? m_OverrideSprite : m_Sprite; } set { m_OverrideSprite = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] protected string m_Text = string.Empty;
		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }
	}
}
