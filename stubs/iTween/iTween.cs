// Stand-in for iTween (Pixelplacement): the static calls with an argument Hashtable. Each call adds an iTween
// component to the object, which moves the value on the frame clock and calls onupdate/oncomplete by name.
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutExpo, linear, easeInOutElastic }
	public enum LoopType { none, loop }

	string mKind;
	Hashtable mArgs;
	float mTime, mDelay, mElapsed;
	EaseType mEase;
	LoopType mLoop;
	bool mStarted, mDone;
	[NonSerialized] Func<float, object> mApply;    // sets the value at progress p (0..1) and returns it
	[NonSerialized] Action mSetup;                 // reads the start values once the delay is over

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.Finish();
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = Get(args, "islocal", false);
		Vector3 s = Vector3.zero, e = Vector3.zero;
		Launch(target, "move", args, () => { s = local ? tr.localPosition : tr.position; e = Target(args, "position", s); },
			p => { Vector3 v = s + (e - s) * p; if (local) tr.localPosition = v; else tr.position = v; return v; });
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 s = Vector3.zero, e = Vector3.zero;
		Launch(target, "scale", args, () => { s = tr.localScale; e = Target(args, "scale", s); }, p => tr.localScale = s + (e - s) * p);
	}

	// Jumps to the given scale now and scales back to the current one.
	public static void ScaleFrom(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 e = tr.localScale, s = Target(args, "scale", e);
		tr.localScale = s;
		Launch(target, "scale", args, null, p => tr.localScale = s + (e - s) * p);
	}

	public static void RotateTo(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = Get(args, "islocal", false);
		Vector3 s = Vector3.zero, e = Vector3.zero;
		Launch(target, "rotate", args, () => { s = local ? tr.localEulerAngles : tr.eulerAngles; e = Shortest(s, Target(args, "rotation", s)); },
			p => SetEuler(tr, local, s + (e - s) * p));
	}

	public static void RotateFrom(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		bool local = Get(args, "islocal", false);
		Vector3 e = local ? tr.localEulerAngles : tr.eulerAngles, s = Shortest(e, Target(args, "rotation", e));
		SetEuler(tr, local, s);
		Launch(target, "rotate", args, null, p => SetEuler(tr, local, s + (e - s) * p));
	}

	// Amounts are whole turns, added to the local rotation.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 s = Vector3.zero, by = Target(args, "amount", Vector3.zero) * 360f;
		Launch(target, "rotate", args, () => s = tr.localEulerAngles, p => tr.localEulerAngles = s + by * p);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		PunchScale(target, Hash("amount", amount, "time", time));
	}

	// Swings the scale by amount with a decaying wobble and ends back on the start scale.
	public static void PunchScale(GameObject target, Hashtable args)
	{
		Transform tr = target.transform;
		Vector3 s = Vector3.zero, amount = Target(args, "amount", Vector3.zero);
		Launch(target, "punchscale", args, () => s = tr.localScale,
			p => tr.localScale = p >= 1f ? s : s + amount * (MathF.Pow(2f, -10f * p) * MathF.Sin(p * 2f * MathF.PI / 0.3f))).mEase = EaseType.linear;
	}

	// Tweens "from" to "to" (numbers or colours) and hands each value to onupdate.
	public static void ValueTo(GameObject target, Hashtable args)
	{
		object from = args["from"], to = args["to"];
		if (from is Color cf && to is Color ct) Launch(target, "value", args, null, p => cf + (ct - cf) * p);
		else
		{
			float f = Convert.ToSingle(from), t = Convert.ToSingle(to);
			Launch(target, "value", args, null, p => f + (t - f) * p);
		}
	}

	// The point at percent (0..1) along a Catmull-Rom curve through the path's points.
	public static Vector3 PointOnPath(Vector3[] path, float percent)
	{
		Vector3[] pts = new Vector3[path.Length + 2];
		Array.Copy(path, 0, pts, 1, path.Length);
		pts[0] = pts[1] + (pts[1] - pts[2]);
		pts[pts.Length - 1] = pts[pts.Length - 2] + (pts[pts.Length - 2] - pts[pts.Length - 3]);
		int sections = pts.Length - 3;
		int i = Math.Min((int)MathF.Floor(percent * sections), sections - 1);
		float u = percent * sections - i;
		Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	static iTween Launch(GameObject target, string kind, Hashtable args, Action setup, Func<float, object> apply)
	{
		foreach (iTween old in target.GetComponents<iTween>()) if (old.mKind == kind) old.Finish();
		iTween t = target.AddComponent<iTween>();
		t.mKind = kind;
		t.mArgs = args;
		t.mTime = Get(args, "time", 1f);
		t.mDelay = Get(args, "delay", 0f);
		t.mEase = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
		t.mLoop = args["looptype"] is LoopType l ? l : LoopType.none;
		t.mSetup = setup;
		t.mApply = apply;
		return t;
	}

	void Update()
	{
		if (mDone) return;
		if (mApply == null) { Finish(); return; }    // a copy made by Instantiate: its tween stays with the original
		if (mDelay > 0f) { mDelay -= Time.deltaTime; return; }
		if (!mStarted) { mStarted = true; if (mSetup != null) mSetup(); }
		mElapsed += Time.deltaTime;
		float p = mTime > 0f ? Math.Min(mElapsed / mTime, 1f) : 1f;
		object value = mApply(Ease(p));
		Call("onupdate", mKind == "value" ? value : null);
		if (p < 1f || mDone) return;
		if (mLoop == LoopType.loop) { mElapsed = 0f; mApply(Ease(0f)); }
		else Finish();
		Call("oncomplete", mArgs["oncompleteparams"]);
	}

	void Finish()
	{
		mDone = true;
		Destroy(this);
	}

	float Ease(float p)
	{
		if (mEase == EaseType.linear) return p;
		if (mEase == EaseType.easeOutExpo) return p >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * p);
		if (p <= 0f || p >= 1f) return p;
		const float c = 2f * MathF.PI / 4.5f;
		return p < 0.5f ? -(MathF.Pow(2f, 20f * p - 10f) * MathF.Sin((20f * p - 11.125f) * c)) / 2f
			: MathF.Pow(2f, -20f * p + 10f) * MathF.Sin((20f * p - 11.125f) * c) / 2f + 1f;
	}

	// Calls the method named by args[key] on the components of args[key + "target"] (default: this object).
	void Call(string key, object arg)
	{
		if (!(mArgs[key] is string name)) return;
		GameObject target = mArgs[key + "target"] as GameObject ?? gameObject;
		if (target == null) return;
		foreach (MonoBehaviour mb in target.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = null;
			for (Type ty = mb.GetType(); m == null && ty != null && ty != typeof(MonoBehaviour); ty = ty.BaseType)
				m = Array.Find(ty.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), x => x.Name == name && x.GetParameters().Length <= 1);
			if (m == null) continue;
			try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
		}
	}

	static T Get<T>(Hashtable args, string key, T fallback)
	{
		object v = args[key];
		if (v == null) return fallback;
		return v is T t ? t : (T)Convert.ChangeType(v, typeof(T));
	}

	// The value under key, or else the start value with any "x"/"y"/"z" entries put in.
	static Vector3 Target(Hashtable args, string key, Vector3 start)
	{
		if (args[key] is Vector3 v) return v;
		return new Vector3(Get(args, "x", start.x), Get(args, "y", start.y), Get(args, "z", start.z));
	}

	static Vector3 Shortest(Vector3 s, Vector3 e)
	{
		return new Vector3(s.x + Wrap(e.x - s.x), s.y + Wrap(e.y - s.y), s.z + Wrap(e.z - s.z));
	}

	static float Wrap(float a)
	{
		a %= 360f;
		return a > 180f ? a - 360f : a < -180f ? a + 360f : a;
	}

	static Vector3 SetEuler(Transform tr, bool local, Vector3 v)
	{
		if (local) tr.localEulerAngles = v; else tr.eulerAngles = v;
		return v;
	}
}
