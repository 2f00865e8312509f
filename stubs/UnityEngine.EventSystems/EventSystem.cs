// Stand-in for UnityEngine.EventSystems: UIBehaviour, EventSystem (current, selection), event data, the pointer handler
// interfaces and ExecuteEvents, so that a click from the start reaches the object's handlers.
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

		public void SetSelectedGameObject(GameObject selected)
		{
			m_CurrentSelected = selected;
		}

		protected override void OnEnable() { current = this; }
		protected override void OnDisable() { s_Systems.Remove(this); }
	}

	public class BaseEventData
	{
		private readonly EventSystem m_EventSystem;
		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public InputButton button { get; set; }
		public Vector2 position { get; set; }
		public int clickCount { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public static class ExecuteEvents
	{
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

		public static readonly EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown((PointerEventData)d);
		public static readonly EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp((PointerEventData)d);
		public static readonly EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick((PointerEventData)d);

		// Calls the handler on every enabled component of the object that implements T; true when one was found.
		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler
		{
			if (target == null || !target.activeInHierarchy) return false;
			bool found = false;
			foreach (Component c in target.GetComponents<Component>())
			{
				if (!(c is T) || (c is Behaviour b && !b.enabled)) continue;
				functor((T)(object)c, eventData);
				found = true;
			}
			return found;
		}
	}
}
