// Stand-in for the engine's UI module CanvasGroup (namespace UnityEngine): the group alpha is kept; nothing is drawn.
namespace UnityEngine
{
	public sealed class CanvasGroup : Behaviour
	{
		[SerializeField] private float m_Alpha = 1f;
		public float alpha { get { return m_Alpha; } set { m_Alpha = Mathf.Clamp01(value); } }
	}
}
