// The engine's part of loading a scene: what a Unity scene file would hold. It creates objects with the game's
// real components and sets their serialized fields, the way the inspector would, to objects it creates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class SceneBuilder
{
	/// <summary>How many elements a serialized array or list of objects gets when nothing more specific is set.</summary>
	public const int DefaultArrayLength = 10;
	/// <summary>How deep the wiring follows newly created components of the game's own.</summary>
	public const int MaxDepth = 3;

	static readonly Assembly s_game = typeof(RYFirstSceneManager).Assembly;

	/// <summary>What a prefab of a component of the first kind holds beside it, because the component looks it up with GetComponent.</summary>
	static readonly (Type kind, Type[] with)[] s_companions =
	{
		(typeof(RYSpineAnimationUIModel), new[] { typeof(RectTransform), typeof(Spine.Unity.SkeletonGraphic) }),
		(typeof(RYSpineUIAnimationModel), new[] { typeof(RectTransform), typeof(Spine.Unity.SkeletonGraphic) }),
		(typeof(RYSpineAnimationModel), new[] { typeof(Spine.Unity.SkeletonAnimation), typeof(MeshRenderer) }),
		(typeof(Almevia.UserInterface.RYUserInterface), new[] { typeof(RectTransform), typeof(CanvasGroup) }),
		(typeof(UnityEngine.UI.Selectable), new[] { typeof(RectTransform), typeof(UnityEngine.UI.Image) }),
		(typeof(UnityEngine.UI.Graphic), new[] { typeof(RectTransform) }),
	};

	/// <summary>Adds a component of type t to go, with the companions its kind needs.</summary>
	public static Component Add(GameObject go, Type t)
	{
		if (t == typeof(Transform))
			return go.transform;
		foreach (var c in s_companions)
			if (c.kind.IsAssignableFrom(t))
				foreach (Type w in c.with)
					if (go.GetComponent(w) == null)
						go.AddComponent(w);
		return go.GetComponent(t) ?? go.AddComponent(t);
	}

	/// <summary>An inactive object under parent (or a root), so that its components' fields are set before Awake.</summary>
	public static GameObject Create(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent, false);
		foreach (Type t in components)
			Add(go, t);
		return go;
	}

	/// <summary>Creates a live root object with the given components, wires their fields and activates it.</summary>
	public static GameObject Root(string name, params Type[] components)
	{
		GameObject go = Create(name, null, components);
		foreach (Component c in go.GetComponents<Component>())
			Wire(c, go, 0);
		go.SetActive(true);
		return go;
	}

	/// <summary>A prefab asset (not live, as Resources.Load hands it out) holding the given components, wired.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		string path = "__scene/" + name + "_" + (s_prefabs++);
		Engine.RegisterPrefab(path, () =>
		{
			GameObject p = new GameObject(name);
			foreach (Type t in components)
				Add(p, t);
			foreach (Component c in p.GetComponents<Component>())
				Wire(c, p, 0);
			return p;
		});
		return (GameObject)Resources.Load(path);
	}

	/// <summary>Sets a serialized field by name, as the inspector would.</summary>
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	static IEnumerable<FieldInfo> SerializedFields(Type t)
	{
		for (; t != null && t.Assembly == s_game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
					yield return f;
	}

	/// <summary>Sets each serialized field of target that holds nothing to a new object under owner.</summary>
	public static void Wire(object target, GameObject owner, int depth)
	{
		if (target == null || depth > MaxDepth || target.GetType().Assembly != s_game)
			return;
		foreach (FieldInfo f in SerializedFields(target.GetType()))
		{
			Type ft = f.FieldType;
			object cur = f.GetValue(target);
			if (ft.IsArray && Wireable(ft.GetElementType()))
			{
				if (cur != null && ((Array)cur).Length > 0)
					continue;
				Array a = Array.CreateInstance(ft.GetElementType(), DefaultArrayLength);
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Make(ft.GetElementType(), f.Name + "_" + i, owner, depth), i);
				f.SetValue(target, a);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Wireable(ft.GetGenericArguments()[0]))
			{
				if (cur != null && ((IList)cur).Count > 0)
					continue;
				IList l = (IList)Activator.CreateInstance(ft);
				for (int i = 0; i < DefaultArrayLength; i++)
					l.Add(Make(ft.GetGenericArguments()[0], f.Name + "_" + i, owner, depth));
				f.SetValue(target, l);
			}
			else if (Wireable(ft) && (cur == null || (cur is UnityEngine.Object u && u == null)))
				f.SetValue(target, Make(ft, f.Name, owner, depth));
		}
	}

	static bool Wireable(Type t)
	{
		if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			return !t.IsAbstract;
		return t.IsClass && t.Assembly == s_game && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null;
	}

	static int s_prefabs;

	static object Make(Type t, string name, GameObject owner, int depth)
	{
		bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
		if (prefab && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
		{
			GameObject asset = t == typeof(GameObject) || t == typeof(Transform) ? Prefab(name) : Prefab(name, t);
			return t == typeof(GameObject) ? asset : (object)asset.GetComponent(t);
		}
		if (t == typeof(GameObject))
			return Create(name, owner.transform).Activate();
		if (typeof(Component).IsAssignableFrom(t))
		{
			GameObject go = Create(name, owner.transform);
			Component c = Add(go, t);
			Wire(c, go, depth + 1);
			go.SetActive(true);
			return c;
		}
		if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			return Resources.Load(name, t);
		object o = Activator.CreateInstance(t);
		Wire(o, owner, depth + 1);
		return o;
	}

	static GameObject Activate(this GameObject go)
	{
		go.SetActive(true);
		return go;
	}
}
