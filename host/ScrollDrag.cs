// The engine's part of a scroll view whose scrollbar the prefab links to a screen: the EventTrigger's BeginDrag and the
// scrollbar's OnValueChanged call the screen's handlers. Layout does nothing here, so a tap on the scrollbar stands for
// a drag of one page down the text.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>On the scrollbar of a scroll view: a tap begins a drag and moves the scrollbar one page from the top (1)
/// toward the end (0), each page through its value-changed handler. Copied with its target.</summary>
public class ScrollDrag : MonoBehaviour, IPointerDownHandler
{
	/// <summary>How far one drag moves the scrollbar: two drags reach the end.</summary>
	public const float Page = 0.5f;

	public Component target;
	public string beginDrag;
	public string valueChanged;

	/// <summary>Makes the scrollbar on bar (at the top) call target's handlers; the scrollbar.</summary>
	public static Scrollbar Add(GameObject bar, Component target, string beginDrag, string valueChanged)
	{
		ScrollDrag drag = bar.AddComponent<ScrollDrag>();
		drag.target = target;
		drag.beginDrag = beginDrag;
		drag.valueChanged = valueChanged;
		Scrollbar scrollbar = bar.GetComponent<Scrollbar>();
		scrollbar.value = 1f;
		return scrollbar;
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		Call(beginDrag);
		GetComponent<Scrollbar>().value -= Page;
		Call(valueChanged);
	}

	void Call(string handler)
	{
		((Action)Delegate.CreateDelegate(typeof(Action), target, handler))();
	}
}
