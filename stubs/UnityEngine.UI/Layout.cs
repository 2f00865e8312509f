// Stand-in for UnityEngine.UI scrolling and layout (ScrollRect, LayoutGroup, Horizontal/Vertical/GridLayoutGroup): settings
// and the scroll position are kept; no layout is computed.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour
	{
		[SerializeField] private Vector2 m_NormalizedPosition;
		public Vector2 normalizedPosition { get { return m_NormalizedPosition; } set { m_NormalizedPosition = value; } }
	}

	public abstract class LayoutGroup : UIBehaviour { }

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		[SerializeField] protected float m_Spacing;
		public float spacing { get { return m_Spacing; } set { m_Spacing = value; } }
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class GridLayoutGroup : LayoutGroup
	{
		[SerializeField] protected int m_ConstraintCount = 2;
		public int constraintCount { get { return m_ConstraintCount; } set { m_ConstraintCount = Mathf.Max(1, value); } }
	}
}
