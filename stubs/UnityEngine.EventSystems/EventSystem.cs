// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem (current, selection), event data and the pointer handler
// interfaces.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void OnDisable() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		private static readonly List<EventSystem> s_Systems = new List<EventSystem>();
		private GameObject m_CurrentSelected;

		public static EventSystem current
		{
			get { s_Systems.RemoveAll(s => s == null); return s_Systems.Count > 0 ? s_Systems[s_Systems.Count - 1] : null; }
			set { s_Systems.Remove(value); if (value != null) s_Systems.Add(value); }
		}

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

		/// <summary>
		/// This stub only stores the object, whereas Unity's EventSystem also sends deselect and
		/// select events to the old and new selection.
		/// </summary>
		public void SetSelectedGameObject(GameObject selected)
		{
			m_CurrentSelected = selected;
		}

		protected override void OnEnable() { current = this; }
		protected override void OnDisable() { s_Systems.Remove(this); }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public InputButton button { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}
