// Stand-in for FancyScrollView's ScrollPositionController: keeps the scroll position, scrolls to an item over a duration
// on the frame clock, and reports the position and the selected item to its listeners.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace FancyScrollView
{
	public class ScrollPositionController : UIBehaviour
	{
		public enum MovementType { Unrestricted, Elastic, Clamped }

		public MovementType movementType = MovementType.Elastic;
		[SerializeField] private float scrollSensitivity = 1f;
		[SerializeField] private int dataCount;
		public float currentScrollPosition;

		private bool autoScrolling;
		private float autoScrollTime, autoScrollDuration, startPosition, endPosition;
		private Action<float> onUpdatePosition;
		private Action<int> onItemSelected;

		public bool IsScrolling { get { return autoScrolling; } }
		public void OnUpdatePosition(Action<float> callback) { onUpdatePosition = callback; }
		public void OnItemSelected(Action<int> callback) { onItemSelected = callback; }
		public void SetDataCount(int count) { dataCount = count; }
		public void SetScrollSensitivity(float sensitivity) { scrollSensitivity = sensitivity; }

		public void UpdatePosition(float position)
		{
			autoScrolling = false;
			SetPosition(position);
		}

		// Scrolls the shortest way to the item (around the ends when unrestricted); the item is reported selected as it starts.
		public void ScrollTo(int index, float duration)
		{
			endPosition = index;
			if (movementType == MovementType.Unrestricted && dataCount > 0)
			{
				float diff = Mathf.Repeat(index - currentScrollPosition, dataCount);
				endPosition = currentScrollPosition + (diff > dataCount * 0.5f ? diff - dataCount : diff);
			}
			startPosition = currentScrollPosition;
			autoScrollTime = 0f;
			autoScrollDuration = duration;
			autoScrolling = true;
			if (onItemSelected != null) onItemSelected(dataCount > 0 ? (int)Mathf.Repeat(Mathf.Round(endPosition), dataCount) : index);
			if (duration <= 0f) UpdatePosition(endPosition);
		}

		private void Update()
		{
			if (!autoScrolling) return;
			autoScrollTime += Time.deltaTime;
			float t = Mathf.Clamp01(autoScrollTime / autoScrollDuration);
			t = 1f - (1f - t) * (1f - t) * (1f - t);
			autoScrolling = t < 1f;
			SetPosition(Mathf.Lerp(startPosition, endPosition, t));
		}

		private void SetPosition(float position)
		{
			if (movementType != MovementType.Unrestricted && dataCount > 0) position = Mathf.Clamp(position, 0f, dataCount - 1);
			currentScrollPosition = position;
			if (onUpdatePosition != null) onUpdatePosition(position);
		}
	}
}
