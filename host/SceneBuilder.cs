// The engine's part of loading a scene: what a Unity scene file would hold. It creates objects with the game's
// real components and sets their serialized fields, the way the inspector would, to objects it creates.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneBuilder
{
	/// <summary>How many elements a serialized array or list of objects gets when nothing more specific is set.</summary>
	public const int DefaultArrayLength = 10;
	/// <summary>How deep the wiring follows newly created components of the game's own.</summary>
	public const int MaxDepth = 3;

	static readonly Assembly s_game = typeof(RYFirstSceneManager).Assembly;

	/// <summary>What an object with a component of the first kind holds beside it, because the component looks it up with GetComponent.</summary>
	static readonly (Type kind, Type[] with)[] s_companions =
	{
		(typeof(RYSpineAnimationUIModel), new[] { typeof(RectTransform), typeof(Spine.Unity.SkeletonGraphic) }),
		(typeof(RYSpineUIAnimationModel), new[] { typeof(RectTransform), typeof(Spine.Unity.SkeletonGraphic) }),
		(typeof(RYContextGoalSpine), new[] { typeof(Spine.Unity.SkeletonGraphic) }),
		(typeof(RYJournalSpine), new[] { typeof(Spine.Unity.SkeletonGraphic) }),
		(typeof(RYSpineAnimationModel), new[] { typeof(Spine.Unity.SkeletonAnimation), typeof(MeshRenderer) }),
		(typeof(RYHintBobController), new[] { typeof(Spine.Unity.SkeletonAnimation) }),
		(typeof(RYIngredientPieceNew), new[] { typeof(Spine.Unity.SkeletonAnimation) }),
		(typeof(cellSpinAnimationModel), new[] { typeof(MeshRenderer) }),
		(typeof(RYChefAnimation), new[] { typeof(MeshRenderer) }),
		(typeof(RYMoveWater), new[] { typeof(MeshRenderer) }),
		(typeof(Almevia.UserInterface.RYUserInterface), new[] { typeof(RectTransform), typeof(CanvasGroup) }),
		(typeof(Selectable), new[] { typeof(RectTransform), typeof(Image) }),
		(typeof(Graphic), new[] { typeof(RectTransform) }),
		(typeof(RYTMPCurvedText), new[] { typeof(TMPro.TextMeshProUGUI) }),
		(typeof(SkillCardStars), new[] { typeof(Image) }),
		(typeof(RYChefUpgradeUI), new[] { typeof(RectTransform) }),
		(typeof(RYScoreAnimation), new[] { typeof(RectTransform) }),
		(typeof(RYAchievementPanel), new[] { typeof(RectTransform) }),
		(typeof(RYDailyLoginCell), new[] { typeof(RectTransform) }),
	};

	/// <summary>Adds a component of type t to go, with the companions its kind needs.</summary>
	public static Component Add(GameObject go, Type t)
	{
		if (t == typeof(Transform))
			return go.transform;
		AddCompanions(go, t);
		return go.GetComponent(t) ?? go.AddComponent(t);
	}

	/// <summary>Adds to go what the components it already has need beside them.</summary>
	static void AddCompanions(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
			AddCompanions(go, c.GetType());
	}

	static void AddCompanions(GameObject go, Type t)
	{
		foreach (var c in s_companions)
			if (c.kind.IsAssignableFrom(t))
				foreach (Type w in c.with)
					if (go.GetComponent(w) == null)
						go.AddComponent(w);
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
		WireAll(go);
		go.SetActive(true);
		return go;
	}

	/// <summary>A prefab asset (not live, as Resources.Load hands it out) holding the given components, wired.</summary>
	public static GameObject Prefab(string name, params Type[] components)
	{
		return PrefabAt("__scene/" + (s_prefabs++) + "/" + name, null, components);
	}

	/// <summary>The field of target's class or its bases.</summary>
	public static FieldInfo Field(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
			if (t.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f)
				return f;
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>Sets a serialized field by name, as the inspector would.</summary>
	public static void Set(object target, string field, object value)
	{
		Field(target, field).SetValue(target, value);
	}

	/// <summary>The serialized fields of t's game classes (t and its game base classes).</summary>
	static IEnumerable<FieldInfo> SerializedFields(Type t)
	{
		for (; t != null && t.Assembly == s_game; t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
					yield return f;
	}

	/// <summary>Wires every component of go.</summary>
	public static void WireAll(GameObject go)
	{
		foreach (Component c in go.GetComponents<Component>())
			Wire(c, go, 0);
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
				// A sized array keeps its size; its empty slots are filled like an unsized one's.
				Array a = cur != null && ((Array)cur).Length > 0 ? (Array)cur : Array.CreateInstance(ft.GetElementType(), DefaultArrayLength);
				for (int i = 0; i < a.Length; i++)
					if (ft.GetElementType().IsValueType)
						a.SetValue(WireValue(a.GetValue(i), Holder(target, f, owner, depth), depth), i);
					else if (a.GetValue(i) == null || (a.GetValue(i) is UnityEngine.Object u && !u))
						a.SetValue(Make(ft.GetElementType(), f.Name + "_" + i, Holder(target, f, owner, depth), depth), i);
				f.SetValue(target, a);
			}
			else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) && Wireable(ft.GetGenericArguments()[0]))
			{
				if (cur != null && ((IList)cur).Count > 0)
					continue;
				IList l = (IList)Activator.CreateInstance(ft);
				for (int i = 0; i < DefaultArrayLength; i++)
					l.Add(Make(ft.GetGenericArguments()[0], f.Name + "_" + i, Holder(target, f, owner, depth), depth));
				f.SetValue(target, l);
			}
			else if (Wireable(ft) && ft.IsValueType)
				f.SetValue(target, WireValue(cur, Holder(target, f, owner, depth), depth));
			else if (Wireable(ft) && (cur == null || (cur is UnityEngine.Object u && u == null)))
				f.SetValue(target, Make(ft, f.Name, Holder(target, f, owner, depth), depth));
		}
	}

	/// <summary>The words that name a GameObject as holding others (m_singleCreditHolder, m_warningCallOut, TaskObj).</summary>
	static readonly string[] s_holderWords = { "object", "obj", "holder", "parent", "callout", "content" };

	/// <summary>A field's name in lower-case words, without its m_ or m prefix: m_warningCallOut is warning, call, out.</summary>
	static string[] Words(string name)
	{
		return Regex.Matches(Regex.Replace(name, "^m_?(?=[A-Z_])", ""), "[A-Z]?[a-z0-9]+|[A-Z]+(?![a-z])").Select(m => m.Value.ToLowerInvariant()).ToArray();
	}

	/// <summary>What a GameObject field's name says it holds things of (warning for m_warningCallOut, unlimited lives for
	/// m_unlimitedLivesObject), or null when its name does not end in a holder's word.</summary>
	static string[] Subject(FieldInfo holder)
	{
		string[] w = Words(holder.Name);
		for (int n = 1; n <= Math.Min(2, w.Length - 1); n++)
			if (s_holderWords.Contains(string.Concat(w.Skip(w.Length - n))))
				return w.Take(w.Length - n).ToArray();
		return null;
	}

	/// <summary>Whether a serializable group's (a dialogue's panel, a journal task) GameObject field holds the group's other
	/// parts: the group's main object (mMainObject, m_mainGameObject) or the one named after the group (TaskObj in a Task).</summary>
	static bool HoldsGroup(object target, FieldInfo holder)
	{
		return !(target is Component) && holder.FieldType == typeof(GameObject)
			&& (Words(holder.Name).Contains("main") || string.Concat(Subject(holder) ?? new string[0]) == target.GetType().Name.ToLowerInvariant());
	}

	/// <summary>Whether a GameObject field's name says it holds a text, image or button: the part is named after the holder's
	/// whole name (m_RewardScreenDayText in m_RewardScreen), or it is a text named with the first words of what a holder
	/// holds (m_warningText in m_warningCallOut, m_unlimitedText in m_unlimitedLivesObject, m_DayText in m_DayContent).</summary>
	static bool HoldsByName(FieldInfo holder, FieldInfo part)
	{
		if (holder.FieldType != typeof(GameObject) || !typeof(Graphic).IsAssignableFrom(part.FieldType) && !typeof(Selectable).IsAssignableFrom(part.FieldType))
			return false;
		string[] h = Words(holder.Name), p = Words(part.Name), s = Subject(holder) ?? new string[0];
		string named = string.Concat(p.Take(p.Length - 1));
		return p.Length > h.Length && p.Take(h.Length).SequenceEqual(h)
			|| p.Last() == "text" && Enumerable.Range(1, s.Length).Any(n => string.Concat(s.Take(n)) == named);
	}

	/// <summary>The object that field's new objects are made under: the GameObject field of target that holds it (made first
	/// when it holds nothing yet, under its own holder), so that the game's hiding the holder hides them; else owner.</summary>
	static GameObject Holder(object target, FieldInfo field, GameObject owner, int depth)
	{
		FieldInfo holder = SerializedFields(target.GetType()).Where(h => h != field && h.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) < 0)
			.Where(h => HoldsByName(h, field) || HoldsGroup(target, h) && !HoldsGroup(target, field))
			.OrderByDescending(h => HoldsByName(h, field) ? Words(h.Name).Length : 0).FirstOrDefault();
		if (holder == null)
			return owner;
		if (!(holder.GetValue(target) is GameObject go) || !go)
		{
			go = (GameObject)Make(typeof(GameObject), holder.Name, Holder(target, holder, owner, depth), depth);
			holder.SetValue(target, go);
		}
		return go;
	}

	/// <summary>A struct's fields are wired on a boxed copy, which is then stored back.</summary>
	static object WireValue(object boxed, GameObject owner, int depth)
	{
		Wire(boxed, owner, depth + 1);
		return boxed;
	}

	static bool Wireable(Type t)
	{
		if (typeof(UnityEngine.Object).IsAssignableFrom(t))
			return !t.IsAbstract;
		// The game's [Serializable] classes and structs, which Unity creates and fills whatever the scene holds.
		return (t.IsValueType ? !t.IsPrimitive && !t.IsEnum : t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
			&& t.Assembly == s_game && (t.Attributes & TypeAttributes.Serializable) != 0;
	}

	static IEnumerable<Component> GameComponents(GameObject root)
	{
		return root.GetComponentsInChildren<Component>(true).Where(c => c.GetType().Assembly == s_game).ToList();
	}

	/// <summary>Fields the game fills itself at run time hold nothing in the scene: undoes what wiring put there.</summary>
	public static void Unwire(Component target, params string[] fields)
	{
		foreach (string field in fields)
		{
			object cur = Field(target, field).GetValue(target);
			foreach (object o in cur is IEnumerable e && !(cur is Component) ? e.Cast<object>() : new[] { cur })
			{
				GameObject go = o is Component c && c != null ? c.gameObject : o as GameObject;
				if (go != null && go != target.gameObject)
					UnityEngine.Object.DestroyImmediate(go);
			}
			Set(target, field, null);
		}
	}

	/// <summary>The buttons the inspector would have linked to the handlers of target (public, no arguments, named
	/// On…Click/Button/Btn/Tap): one Button per handler, named after it, under parent. A listener bound to a prefab's
	/// component moves to the clone's component when the prefab is instantiated. links name the button field (Button,
	/// GameObject or another component of the button's object) of a handler whose name does not say it.</summary>
	public static void HandlerButtons(Component target, GameObject parent, params (string handler, string field)[] links)
	{
		foreach (MethodInfo m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
		{
			string n = m.Name;
			if (m.ReturnType != typeof(void) || m.GetParameters().Length > 0 || m.DeclaringType.Assembly != s_game || !n.StartsWith("On", StringComparison.OrdinalIgnoreCase)
				|| !new[] { "Click", "Button", "Btn", "Tap" }.Any(w => n.Contains(w)) && !links.Any(l => l.handler == n) || parent.transform.Find(n) != null)
				continue;
			// A Button field named in the handler's name (SettingButton for OnClickSettingButton) is that handler's button.
			string link = links.FirstOrDefault(l => l.handler == n).field;
			FieldInfo field = link != null ? Field(target, link) : SerializedFields(target.GetType()).FirstOrDefault(f => f.FieldType == typeof(Button) && f.Name.TrimStart('m', '_').Length >= 4
				&& n.IndexOf(f.Name.TrimStart('m', '_'), StringComparison.OrdinalIgnoreCase) >= 0);
			Button button = (field?.GetValue(target) as Component)?.GetComponent<Button>() ?? (field?.GetValue(target) as GameObject)?.GetComponent<Button>();
			if (button == null)
			{
				button = Child(parent, field?.Name ?? n, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
				field?.SetValue(target, field.FieldType == typeof(GameObject) ? button.gameObject : (object)button.GetComponent(field.FieldType));
			}
			button.onClick.AddListener((UnityAction)Delegate.CreateDelegate(typeof(UnityAction), target, m));
		}
	}

	/// <summary>Makes button (given an Image and a Button if it has none) call target's handler with a fixed argument, as the
	/// inspector sets a listener with a static int.</summary>
	public static void ArgumentButton(GameObject button, Component target, string handler, int argument)
	{
		ArgumentCall call = (ArgumentCall)Add(button, typeof(ArgumentCall));
		call.target = target;
		call.handler = handler;
		call.argument = argument;
		((Button)Add(button, typeof(Button))).onClick.AddListener(call.Invoke);
	}

	/// <summary>Gives a serialized array of objects n empty slots, for Fill to fill (what the inspector shows as its size).</summary>
	public static void Slots(Component target, int n, params string[] fields)
	{
		foreach (string field in fields)
			Set(target, field, Array.CreateInstance(Field(target, field).FieldType.GetElementType(), n));
	}

	/// <summary>Fills the empty slots of serialized arrays of objects (sized in the class or by Slots) with new children,
	/// in every game component under root, as wiring does for arrays that hold nothing.</summary>
	public static void Fill(GameObject root)
	{
		foreach (Component c in GameComponents(root))
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				Type e = f.FieldType.IsArray ? f.FieldType.GetElementType() : null;
				if (e == null || !typeof(UnityEngine.Object).IsAssignableFrom(e) || e.IsAbstract || !(f.GetValue(c) is Array a))
					continue;
				for (int i = 0; i < a.Length; i++)
				{
					if (a.GetValue(i) is UnityEngine.Object o && o)
						continue;
					if (e != typeof(GameObject) && !typeof(Component).IsAssignableFrom(e))
					{
						a.SetValue(Resources.Load(f.Name + "_" + i, e), i);
						continue;
					}
					GameObject go = Child(c.gameObject, f.Name + "_" + i, e == typeof(Transform) || e == typeof(GameObject) ? Type.EmptyTypes : new[] { e });
					a.SetValue(e == typeof(GameObject) ? go : (object)go.GetComponent(e), i);
					WireAll(go);
				}
			}
	}

	/// <summary>A field of a game class that one of the object's ancestors has is a link up to that ancestor (the chef
	/// upgrade view's description screen is the screen it is in), not a new object: wiring made one, undo it.</summary>
	public static void BackReferences(GameObject root)
	{
		foreach (Component c in GameComponents(root))
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (!c || f.FieldType.Assembly != s_game || !(f.GetValue(c) is Component v) || !v || v.transform.parent != c.transform || v.name != f.Name)
					continue;
				Component up = null;
				for (Transform t = c.transform; t != null && up == null; t = t.parent)
					up = t.GetComponent(f.FieldType);
				if (up != null)
				{
					f.SetValue(c, up);
					UnityEngine.Object.DestroyImmediate(v.gameObject);
				}
			}
	}

	/// <summary>Adds to every object under root (active or not) the components its game classes take from their own object,
	/// and gives each Spine component its data asset; then does the same in the prefabs the game components reference.</summary>
	public static void Companions(GameObject root)
	{
		Companions(root, new HashSet<GameObject>());
	}

	static void Companions(GameObject root, HashSet<GameObject> seen)
	{
		while (root.transform.parent != null)
			root = root.transform.parent.gameObject;
		if (!seen.Add(root))
			return;
		foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
		{
			AddCompanions(t.gameObject);
			// A Spine component always has its skeleton data asset (blank art, named after the object).
			Spine.Unity.SkeletonDataAsset data = Resources.Load<Spine.Unity.SkeletonDataAsset>(t.name + "_SkeletonData");
			foreach (Spine.Unity.SkeletonRenderer r in t.GetComponents<Spine.Unity.SkeletonRenderer>().Where(r => r.skeletonDataAsset == null))
				r.skeletonDataAsset = data;
			foreach (Spine.Unity.SkeletonGraphic g in t.GetComponents<Spine.Unity.SkeletonGraphic>().Where(g => g.skeletonDataAsset == null))
				g.skeletonDataAsset = data;
			foreach (Component c in t.GetComponents<Component>().Where(c => c.GetType().Assembly == s_game))
				foreach (FieldInfo f in SerializedFields(c.GetType()))
				{
					object v = f.GetValue(c);
					foreach (object o in v is IEnumerable e && !(v is Component) && !(v is string) ? e.Cast<object>() : new[] { v })
					{
						GameObject go = o is Component oc && oc ? oc.gameObject : o as GameObject;
						if (go)
							Companions(go, seen);
					}
				}
		}
	}

	/// <summary>Fields that hold a prefab the code instantiates (named without "prefab", so wiring would not make one).</summary>
	public static void PrefabFields(Component target, params string[] fields)
	{
		foreach (string field in fields)
		{
			Set(target, field, PrefabOf(Field(target, field).FieldType, field));
		}
	}

	/// <summary>A prefab registered at path (not live, as Resources.Load hands it out): build adds what the code looks up,
	/// then the rest is wired.</summary>
	public static GameObject PrefabAt(string path, Action<GameObject> build, params Type[] components)
	{
		Engine.RegisterPrefab(path, () =>
		{
			GameObject go = new GameObject(path.Split('/').Last());
			foreach (Type t in components)
				Add(go, t);
			build?.Invoke(go);
			WireAll(go);
			BackReferences(go);
			Fill(go);
			Companions(go);
			return go;
		});
		return (GameObject)Resources.Load(path);
	}

	/// <summary>A child of parent with the given components.</summary>
	public static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject go = new GameObject(name, components);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	static int s_prefabs;

	/// <summary>What a field of type t holding a prefab gets: the prefab, or its component t.</summary>
	static object PrefabOf(Type t, string name)
	{
		GameObject asset = t == typeof(GameObject) || t == typeof(Transform) ? Prefab(name) : Prefab(name, t);
		return t == typeof(GameObject) ? asset : (object)asset.GetComponent(t);
	}

	static object Make(Type t, string name, GameObject owner, int depth)
	{
		if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t)))
			return PrefabOf(t, name);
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

/// <summary>A listener with a fixed int argument on a button (the inspector's persistent call); copied with its target.</summary>
public class ArgumentCall : MonoBehaviour
{
	public Component target;
	public string handler;
	public int argument;

	public void Invoke()
	{
		((Action<int>)Delegate.CreateDelegate(typeof(Action<int>), target, handler))(argument);
	}
}

/// <summary>On an object the game makes one of per entry of a list (an achievement's cell): adds the object's place in the
/// list to the names of its buttons (OnClickClaim_0, OnClickClaim_1…), so that each is reachable by name.</summary>
public class PlaceNamedButtons : MonoBehaviour
{
	void Awake()
	{
		foreach (Button button in GetComponentsInChildren<Button>(true))
			button.name += "_" + transform.GetSiblingIndex();
	}
}
