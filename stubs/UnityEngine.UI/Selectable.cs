// Stand-in for UnityEngine.UI controls (Selectable, Button, Slider, Scrollbar, Dropdown, InputField): values are kept;
// a Button invokes onClick when clicked while active and interactable.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler
	{
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
		public Graphic targetGraphic
		{
			get { if (m_TargetGraphic == null) m_TargetGraphic = GetComponent<Graphic>(); return m_TargetGraphic; }
			set { m_TargetGraphic = value; }
		}
		public Image image { get { return targetGraphic as Image; } set { targetGraphic = value; } }

		/// <summary>
		/// Only the control's own flag counts here, whereas Unity's IsInteractable also answers
		/// false under a CanvasGroup that blocks interaction.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }

		// As in the engine, pressing a control makes it the event system's selected object.
		public virtual void OnPointerDown(PointerEventData eventData)
		{
			// Unity only selects on the left button; this stub selects for any button.
			if (IsActive() && IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject);
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable] public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	public class Slider : Selectable
	{
		[SerializeField] private float m_MinValue = 0f;
		[SerializeField] private float m_MaxValue = 1f;
		[SerializeField] private float m_Value;
		public virtual float value { get { return m_Value; } set { m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); } }
	}

	public class Scrollbar : Selectable
	{
		[SerializeField] private float m_Value;
		public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
	}

	public class Dropdown : Selectable
	{
		[SerializeField] private int m_Value;
		public int value { get { return m_Value; } set { m_Value = value; } }
	}

	public class InputField : Selectable
	{
	}
}
