// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour, ScriptableObject).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		static int s_nextId;
		internal bool m_destroyed;
		readonly int m_id = ++s_nextId;
		string m_name = "";
		public string name
		{
			get { return this is Component c && c.m_gameObject != null ? c.m_gameObject.m_name : m_name; }
			set { if (this is Component c && c.m_gameObject != null) c.m_gameObject.m_name = value; else m_name = value; }
		}
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return o is Object u ? this == u : o == null && m_destroyed; }
		public override int GetHashCode() { return m_id; }
		static bool Dead(Object o) { return o is null || o.m_destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (Dead(a) && Dead(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null); }
		public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) { return Cloner.Clone(original, parent, worldPositionStays, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, false, (position, rotation)); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }

		public static void Destroy(Object obj) { Engine.QueueDestroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { Engine.QueueDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.m_keep = true;
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
		/// <summary>
		/// This is internal here, while Unity's FindObjectsOfType is public; it collects matching
		/// components, enabled or not, from active live objects only.
		/// </summary>
		internal static T[] FindObjectsOfType<T>() where T : Object
		{
			var list = new List<T>();
			foreach (GameObject go in Engine.LiveObjects)
			{
				if (!go.activeInHierarchy) continue;
				list.AddRange(go.m_components.OfType<T>());
			}
			return list.ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal bool m_activeSelf = true, m_live, m_keep;
		/// <summary>
		/// Any string is accepted here, while Unity throws when a tag not defined in its tag
		/// manager is assigned.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, Type.EmptyTypes) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
			AttachRaw(rect ? new RectTransform() : new Transform());
			m_live = !Engine.BuildingAssets;
			if (m_live) Engine.Register(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool live)
		{
			this.name = name;
			m_live = live;
		}
		internal void AttachRaw(Component c)
		{
			c.m_gameObject = this;
			if (c is Transform t) { m_components.Insert(0, t); m_transform = t; }
			else m_components.Add(c);
		}
		internal Transform m_transform;
		public Transform transform { get { return m_transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = m_transform; t != null; t = t.m_parent)
					if (!t.gameObject.m_activeSelf) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (m_activeSelf == value) return;
			bool was = activeInHierarchy;
			if (!value && was && m_live) Engine.Deactivate(this);
			m_activeSelf = value;
			if (value && activeInHierarchy && m_live) Engine.Activate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type.IsInstanceOfType(m_transform)) return m_transform;
				var rt = (Transform)Activator.CreateInstance(type, true);
				m_transform.MoveTo(rt);
				return rt;
			}
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(rc.m_Type) == null) AddComponent(rc.m_Type);
			var c = (Component)Activator.CreateInstance(type, true);
			AttachRaw(c);
			if (m_live && activeInHierarchy) Engine.Awaken(c);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return m_components.FirstOrDefault(c => !c.m_destroyed && type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return Components(typeof(T)).Cast<T>().ToArray(); }
		internal IEnumerable<Component> Components(Type type) { return m_components.Where(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToList(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return InChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		internal IEnumerable<Component> InChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			void Walk(Transform t)
			{
				if (!includeInactive && !t.gameObject.m_activeSelf) return;
				list.AddRange(t.gameObject.Components(type));
				foreach (Transform c in t.m_children.ToList()) Walk(c);
			}
			if (includeInactive || activeInHierarchy) Walk(m_transform);
			return list;
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool found = false;
			foreach (Component c in m_components.ToList())
				if (c is MonoBehaviour mb) found |= Engine.Send(mb, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			if (name.Contains('/'))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in Engine.LiveObjects.Where(g => g.transform.m_parent == null && g.activeSelf && g.name == parts[0]))
				{
					Transform t = parts.Length > 1 ? root.transform.Find(parts[1]) : root.transform;
					if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
				}
				return null;
			}
			return Engine.LiveObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Engine.LiveObjects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject?.transform; } }
		public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_gameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return m_gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return m_gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb && m_gameObject != null && m_gameObject.m_live && m_gameObject.activeInHierarchy && !m_destroyed)
					Engine.EnableChanged(mb, value);
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_started, m_onEnabled;
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
		}
		public void StopCoroutine(Coroutine routine) { Engine.StopCoroutines(this, c => c == routine); }
		public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutines(this, c => c.m_routine == routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => true); }

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// The instance is only constructed here, while Unity's CreateInstance also calls the new
		/// object's Awake and OnEnable.
		/// </summary>
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type, true); }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}
}
