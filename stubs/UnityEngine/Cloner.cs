// Stand-in for the Unity engine: Object.Instantiate, cloning a hierarchy and its serialized fields with references remapped.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	static class Cloner
	{
		static readonly Assembly s_stubs = typeof(Object).Assembly;
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static Object Clone(Object original, Transform parent, bool worldStays, (Vector3 pos, Quaternion rot)? at)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var o = (Object)NewOf(original.GetType());
				map[original] = o;
				CopyFields(original, o, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			GameObject clone = CloneTree(src, map);
			foreach (var pair in new List<KeyValuePair<object, object>>(map))
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
			clone.name = src.name + "(Clone)";
			Transform t = clone.transform;
			if (parent != null) { t.m_parent = parent; parent.m_children.Add(t); }
			if (at != null) { t.position = at.Value.pos; t.rotation = at.Value.rot; }
			else if (worldStays && parent != null) { t.position = src.transform.position; t.rotation = src.transform.rotation; }
			bool live = parent == null ? !Engine.BuildingAssets : parent.gameObject.m_live;
			if (live)
			{
				Engine.SetLive(clone, true);
				if (clone.activeInHierarchy) Engine.Activate(clone);
			}
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			var g = new GameObject(src.name, false) { tag = src.tag, m_activeSelf = src.m_activeSelf };
			map[src] = g;
			foreach (Component c in src.m_components)
			{
				if (c.m_destroyed) continue;
				var n = (Component)NewOf(c.GetType());
				map[c] = n;
				g.AttachRaw(n);
				if (c is Behaviour b) ((Behaviour)n).m_enabled = b.m_enabled;
				if (c is Transform st)
				{
					var nt = (Transform)n;
					nt.localPosition = st.localPosition; nt.localRotation = st.localRotation; nt.localScale = st.localScale;
					if (st is RectTransform sr && nt is RectTransform nr)
					{
						nr.anchorMin = sr.anchorMin; nr.anchorMax = sr.anchorMax; nr.pivot = sr.pivot; nr.sizeDelta = sr.sizeDelta;
					}
				}
			}
			foreach (Transform child in src.transform.m_children)
			{
				Transform ct = CloneTree(child.gameObject, map).transform;
				ct.m_parent = g.transform;
				g.transform.m_children.Add(ct);
			}
			return g;
		}

		static object NewOf(Type t)
		{
			return t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
		}

		static bool EngineBase(Type t)
		{
			return t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
				|| t == typeof(ScriptableObject) || typeof(Transform).IsAssignableFrom(t);
		}

		static readonly Dictionary<Type, FieldInfo[]> s_fields = new Dictionary<Type, FieldInfo[]>();
		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			Type type = src.GetType();
			if (!s_fields.TryGetValue(type, out FieldInfo[] fields))
			{
				var list = new List<FieldInfo>();
				for (Type t = type; t != null && !EngineBase(t); t = t.BaseType)
					list.AddRange(t.GetFields(Fields).Where(f => !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) && Copied(f)));
				s_fields[type] = fields = list.ToArray();
			}
			foreach (FieldInfo f in fields) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		// Unity's rules for the game's fields (public or [SerializeField], of a serializable type); the stand-ins' own fields are all kept.
		static bool Copied(FieldInfo f)
		{
			if (f.DeclaringType.Assembly == s_stubs) return true;
			return !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType);
		}

		static bool Serializable(Type t)
		{
			// Jagged arrays and lists of lists pass this test and are copied, whereas Unity does
			// not serialize nested collections and does not carry them into its clones.
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			return Ser(t) && Ours(t) || t.Assembly == s_stubs;
		}

#pragma warning disable SYSLIB0050
		static bool Ser(Type t) { return t.IsSerializable; }
#pragma warning restore SYSLIB0050
		static bool Ours(Type t) { return !(t.Namespace ?? "").StartsWith("System") && !t.Assembly.GetName().Name.StartsWith("System") && t.Assembly != typeof(object).Assembly; }

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string) return v;
			Type t = v.GetType();
			if (t.IsValueType) return v;
			if (map.TryGetValue(v, out object m)) return m;
			if (v is Object) return v;
			if (v is Delegate d)
			{
				Delegate result = null;
				foreach (Delegate one in d.GetInvocationList())
					result = Delegate.Combine(result, one.Target != null && map.TryGetValue(one.Target, out object nt)
						? Delegate.CreateDelegate(t, nt, one.Method) : one);
				return result;
			}
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			if (t.IsGenericType && (v is IList || v is IDictionary))
			{
				object n = Activator.CreateInstance(t);
				map[v] = n;
				if (v is IList l) foreach (object e in l) ((IList)n).Add(CopyValue(e, map));
				else foreach (DictionaryEntry e in (IDictionary)v) ((IDictionary)n)[CopyValue(e.Key, map)] = CopyValue(e.Value, map);
				return n;
			}
			if (Ser(t) && Ours(t) || t.Assembly == s_stubs)
			{
				object n = NewOf(t);
				// Mapping the copy before filling it keeps shared and circular references shared
				// in the clone, whereas Unity's serializer copies plain serializable classes by
				// value, so two fields sharing one instance get separate copies there.
				map[v] = n;
				CopyFields(v, n, map);
				return n;
			}
			return v;
		}
	}
}
