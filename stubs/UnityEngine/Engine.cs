// Stand-in for the Unity engine: the player loop (messages, coroutines, invokes, destruction, scene loads) and its control surface.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledTime { get; internal set; }
		/// <summary>
		/// This advances only with the frames run here, by FrameTime each, so it never changes
		/// inside a frame, whereas Unity's realtimeSinceStartup follows the real clock.
		/// </summary>
		public static float realtimeSinceStartup { get { return unscaledTime; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public static class Engine
	{
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<(MonoBehaviour owner, string method, float due, float repeat)> s_invokes = new List<(MonoBehaviour, string, float, float)>();
		static readonly List<(Object obj, float due)> s_destroyQueue = new List<(Object, float)>();
		static readonly List<Component> s_deferred = new List<Component>();
		static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
		internal static readonly Dictionary<int, (string name, Action builder)> s_scenes = new Dictionary<int, (string, Action)>();
		internal static readonly Dictionary<string, Func<GameObject>> s_prefabBuilders = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, Func<Object>> s_assetBuilders = new Dictionary<string, Func<Object>>(StringComparer.OrdinalIgnoreCase);
		internal static (int index, bool additive, AsyncOperation op)? s_pendingScene;
		static int s_assetDepth, s_deferDepth;
		static bool s_inFrame;

		public static float FrameTime { get; set; } = 1f / 30f;
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		public static bool LogToConsole { get; set; }
		public static bool QuitRequested { get; internal set; }
		public static string ResourcesPath { get; set; } = Environment.GetEnvironmentVariable("GAME_RESOURCES") ?? FindUp("src/Resources");
		public static string DataPath { get; set; } = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "cooking-game");
		public static string StreamingAssetsPath { get; set; } = Environment.GetEnvironmentVariable("GAME_STREAMING_ASSETS") ?? FindUp("src/StreamingAssets");
		public static IEnumerable<GameObject> LiveObjects { get { return s_objects.Where(g => !g.m_destroyed).ToList(); } }

		static string FindUp(string rel)
		{
			for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, rel))) return Path.Combine(d.FullName, rel);
			return Path.Combine(AppContext.BaseDirectory, rel);
		}

		public static void Reset()
		{
			foreach (GameObject g in s_objects.ToList()) Kill(g, false);
			s_objects.Clear(); s_behaviours.Clear(); s_coroutines.Clear(); s_invokes.Clear(); s_destroyQueue.Clear(); s_deferred.Clear();
			Resources.s_cache.Clear();
			s_pendingScene = null; s_assetDepth = s_deferDepth = 0;
			UnityEngine.SceneManagement.SceneManager.s_active = new UnityEngine.SceneManagement.Scene(-1, "");
			Time.time = Time.deltaTime = Time.unscaledTime = 0; Time.frameCount = 0; Time.timeScale = 1f;
			Input.Clear();
			PlayerPrefs.Load();
			Exceptions.Clear();
			QuitRequested = false;
			Random.InitState(0);
		}

		/// <summary>The program ends: OnApplicationQuit to the live behaviours (once), then PlayerPrefs to disk.</summary>
		public static void Quit()
		{
			if (QuitRequested) return;
			QuitRequested = true;
			Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}

		public static void RegisterScene(int buildIndex, string name, Action builder) { s_scenes[buildIndex] = (name, builder); }
		public static void RegisterPrefab(string resourcesPath, Func<GameObject> builder) { s_prefabBuilders[resourcesPath] = builder; }
		public static void RegisterAsset(string resourcesPath, Func<Object> builder) { s_assetBuilders[resourcesPath] = builder; }
		public static GameObject NewPrefab(string name) { var g = new GameObject(name, false); g.AttachRaw(new Transform()); return g; }
		public static void SetMouse(Vector3 screenPosition, bool buttonDown) { Input.SetMouse(screenPosition, buttonDown); }
		public static void PressKey(KeyCode key) { Input.Press(key); }

		public static void RunSeconds(float seconds) { for (float end = Time.unscaledTime + seconds - FrameTime * 0.5f; Time.unscaledTime < end;) RunFrame(); }
		public static void RunFrame()
		{
			if (s_inFrame) throw new InvalidOperationException("RunFrame called from inside a frame");
			s_inFrame = true;
			try
			{
				Time.frameCount++;
				Time.unscaledTime += FrameTime;
				Time.deltaTime = FrameTime * Time.timeScale; Time.time += Time.deltaTime;
				if (s_pendingScene != null) LoadPendingScene();
				Input.MouseMessages();
				// No FixedUpdate or physics step runs in this loop, so fixedDeltaTime is only
				// kept, whereas in Unity FixedUpdate runs on that fixed step before Update.
				foreach (MonoBehaviour mb in s_behaviours.ToList())
					if (mb.m_onEnabled && !mb.m_started && !mb.m_destroyed) { mb.m_started = true; Call(mb, "Start"); }
				foreach (MonoBehaviour mb in s_behaviours.ToList())
					if (mb.m_onEnabled && mb.m_started && !mb.m_destroyed) Call(mb, "Update");
				RunInvokes();
				StepCoroutines(false);
				foreach (MonoBehaviour mb in s_behaviours.ToList())
					if (mb.m_onEnabled && mb.m_started && !mb.m_destroyed) Call(mb, "LateUpdate");
				StepCoroutines(true);
				foreach (var d in s_destroyQueue.ToList())
					if (Due(Time.time, d.due)) { s_destroyQueue.Remove(d); DestroyNow(d.obj); }
				s_behaviours.RemoveAll(b => b.m_destroyed);
				s_objects.RemoveAll(g => g.m_destroyed);
				Input.EndFrame();
				// PlayerPrefs go to disk once a second of frames (and at quit), not on every frame that sets one.
				if (Time.frameCount % Math.Max(1, (int)Math.Round(1f / FrameTime)) == 0)
					PlayerPrefs.Flush();
			}
			finally { s_inFrame = false; }
		}

		// ---- scenes
		internal static void LoadPendingScene()
		{
			var p = s_pendingScene.Value;
			s_pendingScene = null;
			if (!p.additive)
				foreach (GameObject g in s_objects.ToList())
					if (g.transform.m_parent == null && !g.m_keep && !g.m_destroyed) DestroyNow(g);
			var scene = s_scenes[p.index];
			UnityEngine.SceneManagement.SceneManager.s_active = new UnityEngine.SceneManagement.Scene(p.index, scene.name);
			Build(scene.builder);
			if (p.op != null) p.op.Finish();
		}
		static void Build(Action builder)
		{
			s_deferDepth++;
			try { builder(); }
			catch (Exception e) { Report(e); }
			finally { s_deferDepth--; }
			if (s_deferDepth > 0) return;
			var list = s_deferred.ToList();
			s_deferred.Clear();
			foreach (Component c in list)
				if (!c.m_destroyed && c.m_gameObject.m_live && c.m_gameObject.activeInHierarchy) Awaken(c);
		}

		internal static bool BuildingAssets { get { return s_assetDepth > 0; } }
		internal static GameObject BuildPrefab(Func<GameObject> builder)
		{
			s_assetDepth++;
			try { return builder(); }
			finally { s_assetDepth--; }
		}

		// ---- object life
		internal static void Register(GameObject g) { s_objects.Add(g); }
		internal static void SetLive(GameObject g, bool live)
		{
			foreach (GameObject x in Tree(g))
			{
				if (x.m_live == live) continue;
				x.m_live = live;
				if (live) s_objects.Add(x); else s_objects.Remove(x);
			}
		}
		static List<GameObject> Tree(GameObject g)
		{
			var list = new List<GameObject> { g };
			for (int i = 0; i < list.Count; i++) list.AddRange(list[i].transform.m_children.Select(t => t.gameObject));
			return list;
		}

		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb)) return;
			if (s_deferDepth > 0) { if (!s_deferred.Contains(c)) s_deferred.Add(c); return; }
			if (!mb.m_awoken)
			{
				mb.m_awoken = true;
				s_behaviours.Add(mb);
				Call(mb, "Awake");
			}
			if (mb.m_enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.m_gameObject.activeInHierarchy)
			{
				mb.m_onEnabled = true;
				Call(mb, "OnEnable");
			}
		}
		internal static void Activate(GameObject g)
		{
			foreach (GameObject x in Tree(g))
				if (x.activeInHierarchy)
					foreach (Component c in x.m_components.ToList()) Awaken(c);
		}
		internal static void Deactivate(GameObject g)
		{
			foreach (GameObject x in Tree(g))
				if (x.activeInHierarchy)
					foreach (Component c in x.m_components.ToList())
						if (c is MonoBehaviour mb) Disable(mb);
		}
		static void Disable(MonoBehaviour mb)
		{
			StopCoroutines(mb, k => true);
			if (!mb.m_onEnabled) return;
			mb.m_onEnabled = false;
			Call(mb, "OnDisable");
		}
		internal static void EnableChanged(MonoBehaviour mb, bool on)
		{
			if (on) Awaken(mb);
			else if (mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
		}

		internal static void QueueDestroy(Object obj, float t)
		{
			if (obj is null) return;
			if (obj is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
			s_destroyQueue.Add((obj, Time.time + t));
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.m_destroyed) return;
			if (obj is GameObject g) Kill(g, true);
			else if (obj is Component c)
			{
				if (c is Transform) return;
				if (c is MonoBehaviour mb) End(mb, true);
				c.m_destroyed = true;
				c.m_gameObject?.m_components.Remove(c);
			}
			else obj.m_destroyed = true;
		}
		static void Kill(GameObject g, bool messages)
		{
			if (g.m_destroyed) return;
			List<GameObject> tree = Tree(g);
			if (messages)
				foreach (GameObject x in tree)
					foreach (Component c in x.m_components.ToList())
						if (c is MonoBehaviour mb) End(mb, x.m_live);
			g.transform.m_parent?.m_children.Remove(g.transform);
			foreach (GameObject x in tree)
			{
				x.m_destroyed = true;
				foreach (Component c in x.m_components) c.m_destroyed = true;
			}
		}
		static void End(MonoBehaviour mb, bool messages)
		{
			if (mb.m_destroyed) return;
			if (messages && mb.m_onEnabled) { mb.m_onEnabled = false; Call(mb, "OnDisable"); }
			StopCoroutines(mb, k => true);
			s_invokes.RemoveAll(i => i.owner == (object)mb);
			if (messages && mb.m_awoken) Call(mb, "OnDestroy");
			mb.m_destroyed = true;
		}

		// ---- messages
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (s_methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return s_methods[(type, name)] = m;
		}
		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
				// Any message whose method returns an IEnumerator is run here as a coroutine,
				// including Awake, Update and LateUpdate, whereas Unity does this for Start but
				// reports an error for Update or Awake written as coroutines.
				if (r is IEnumerator e && mb.m_gameObject.activeInHierarchy) StartCoroutine(mb, e);
			}
			catch (Exception e) { Report(e is TargetInvocationException t ? t.InnerException : e); }
			return true;
		}
		internal static bool Send(MonoBehaviour mb, string name, object arg) { return !mb.m_destroyed && Call(mb, name, arg); }
		public static void Broadcast(string message, object arg = null)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToList())
				if (!mb.m_destroyed && mb.m_gameObject.m_live && mb.m_gameObject.activeInHierarchy) Call(mb, message, arg);
		}
		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// ---- invokes
		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) { s_invokes.Add((mb, method, Time.time + time, repeat)); }
		internal static void CancelInvoke(MonoBehaviour mb, string method) { s_invokes.RemoveAll(i => i.owner == (object)mb && (method == null || i.method == method)); }
		static void RunInvokes()
		{
			foreach (var inv in s_invokes.ToList())
			{
				if (!Due(Time.time, inv.due) || !s_invokes.Contains(inv)) continue;
				s_invokes.Remove(inv);
				if (inv.owner.m_destroyed) continue;
				if (inv.repeat >= 0) s_invokes.Add((inv.owner, inv.method, inv.due + Math.Max(inv.repeat, 1e-4f), inv.repeat));
				if (!Call(inv.owner, inv.method)) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
			}
		}

		// ---- coroutines
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (mb.m_destroyed || mb.m_gameObject == null || !mb.m_gameObject.m_live || !mb.m_gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { m_owner = mb, m_routine = routine };
			s_coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in s_coroutines.Where(c => c.m_owner == (object)mb && which(c)).ToList()) Stop(c);
		}
		static void Stop(Coroutine c)
		{
			c.m_done = true;
			s_coroutines.Remove(c);
			if (c.m_wait is Coroutine child && child.m_nested) Stop(child);
		}
		/// <summary>
		/// The tolerance lets a wait end up to 0.1 ms early, unlike Unity's plain comparison; a
		/// one-second wait at 30 frames a second thus ends on the thirtieth frame even when the
		/// float sum of the frame steps falls a little short of 1.
		/// </summary>
		static bool Due(float now, float at) { return now + 1e-4f >= at; }
		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || c.m_frame == Time.frameCount) return false;
			switch (w)
			{
				case null: return true;
				case WaitForSeconds _: return Due(Time.time, c.m_until);
				case Coroutine k: return k.m_done;
				case CustomYieldInstruction y: return !y.keepWaiting;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_coroutines.ToList())
			{
				if (c.m_done) continue;
				if (c.m_owner.m_destroyed) { Stop(c); continue; }
				if (Ready(c, endOfFrame)) Advance(c);
			}
		}
		static void Advance(Coroutine c)
		{
			c.m_frame = Time.frameCount;
			bool more;
			try { more = c.m_routine.MoveNext(); }
			catch (Exception e) { Report(e); more = false; }
			if (!more || c.m_done) { Stop(c); return; }
			object w = c.m_routine.Current;
			if (w is IEnumerator nested && !(w is CustomYieldInstruction))
			{
				Coroutine k = StartCoroutine(c.m_owner, nested);
				if (k != null) k.m_nested = true;
				w = k;
			}
			c.m_wait = w;
			if (w is WaitForSeconds s) c.m_until = Time.time + s.m_Seconds;
		}
	}
}
