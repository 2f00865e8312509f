// Stand-in for the Unity engine: Transform and RectTransform (the hierarchy, local and world placement).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal readonly List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get { return m_parent; } set { SetParent(value, true); } }
		/// <summary>
		/// root, IsChildOf, lossyScale, TransformPoint and InverseTransformPoint are internal here,
		/// whereas Unity makes them public.
		/// </summary>
		internal Transform root { get { Transform t = this; while (t.m_parent != null) t = t.m_parent; return t; } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }
		public IEnumerator GetEnumerator() { return m_children.ToList().GetEnumerator(); }
		public int GetSiblingIndex() { return m_parent == null ? 0 : m_parent.m_children.IndexOf(this); }
		public void SetSiblingIndex(int index)
		{
			if (m_parent == null) return;
			m_parent.m_children.Remove(this);
			m_parent.m_children.Insert(Mathf.Clamp(index, 0, m_parent.m_children.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		internal bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.m_parent) if (t == p) return true; return false; }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = part == ".." ? t.m_parent : t.m_children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_parent || (p != null && p.IsChildOf(this))) return;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 scale = lossyScale;
			bool wasActive = gameObject.activeInHierarchy, wasLive = gameObject.m_live;
			if (wasActive && wasLive && p != null && (!p.gameObject.activeInHierarchy || !p.gameObject.m_live)) Engine.Deactivate(gameObject);
			m_parent?.m_children.Remove(this);
			m_parent = p;
			p?.m_children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (p != null && p.gameObject.m_live != wasLive) Engine.SetLive(gameObject, p.gameObject.m_live);
			if (gameObject.m_live && gameObject.activeInHierarchy && !(wasActive && wasLive)) Engine.Activate(gameObject);
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		internal void MoveTo(Transform t)
		{
			t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
			t.m_parent = m_parent;
			if (m_parent != null) m_parent.m_children[m_parent.m_children.IndexOf(this)] = t;
			foreach (Transform c in m_children) { c.m_parent = t; t.m_children.Add(c); }
			m_children.Clear(); m_parent = null;
			GameObject g = gameObject;
			g.m_components.Remove(this);
			g.AttachRaw(t);
			m_destroyed = true;
		}

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.TransformPoint(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		internal Vector3 lossyScale { get { return m_parent == null ? localScale : Vector3.Scale(m_parent.lossyScale, localScale); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 w = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return m_parent == null ? w : m_parent.TransformPoint(w);
		}
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_parent != null) p = m_parent.InverseTransformPoint(p);
			Vector3 l = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(Div(l.x, localScale.x), Div(l.y, localScale.y), Div(l.z, localScale.z));
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 anchoredPosition
		{
			// This is just the local x and y here, whereas Unity measures it from the anchor
			// reference point, so the two agree only when the anchors sit at the parent's pivot.
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		Vector2 ParentSize { get { return m_parent is RectTransform p ? p.rect.size : new Vector2(Screen.width, Screen.height); } }
		public Rect rect
		{
			get
			{
				Vector2 size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ParentSize);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
		public Vector2 offsetMin
		{
			get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
			set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Vector2.Scale(d, Vector2.one - pivot); }
		}
		public Vector2 offsetMax
		{
			get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
			set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Vector2.Scale(d, pivot); }
		}
	}
}
