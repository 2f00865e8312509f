// Stand-in for DOTween (Demigiant), DG.Tweening: the static entry points (DOTween, DOVirtual), the enums and
// callbacks, and the hidden runner that advances every live tween by the frame clock.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate void TweenCallback<in T>(T value);

	public enum Ease { Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutCubic, InExpo, OutExpo, InCirc, OutCirc, OutElastic, InBack, OutBack, InBounce, OutBounce, InOutBounce }
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum RotateMode { Fast, LocalAxisAdd }
	public enum PathType { Linear, CatmullRom }
	public enum PathMode { Full3D }

	public static class DOTween
	{
		static readonly List<Tween> sTweens = new List<Tween>();
		static GameObject sRunner;

		internal static void Add(Tween t)
		{
			if (sRunner == null)
			{
				sTweens.Clear();    // the runner only goes with the whole world (Engine.Reset): so do its tweens
				sRunner = new GameObject("[DOTween]");
				sRunner.AddComponent<DOTweenRunner>();
				UnityEngine.Object.DontDestroyOnLoad(sRunner);
			}
			sTweens.Add(t);
		}

		// One frame: tweens made during it start counting on the next one. A tween whose target was destroyed, or
		// whose setter or callback threw, is killed.
		internal static void Tick(float dt)
		{
			int n = sTweens.Count;
			for (int i = 0; i < n; i++)
			{
				Tween t = sTweens[i];
				if (!t.active || t.inSequence) continue;
				if (t.target is UnityEngine.Object o && o == null) { t.active = false; continue; }
				try { t.Goto(t.position + dt); }
				catch (Exception e) { t.active = false; Engine.Report(e); }
			}
			sTweens.RemoveAll(t => !t.active || t.inSequence);
		}

		// Kills every live tween whose id or target is targetOrId; with complete, it first jumps to its end.
		public static int Kill(object targetOrId, bool complete = false)
		{
			return KillWhere(t => ReferenceEquals(t.target, targetOrId) || (t.id != null && t.id.Equals(targetOrId)), complete);
		}

		// Kills every live tween with both this target and this id.
		public static int Kill(object target, object id, bool complete = false)
		{
			return KillWhere(t => ReferenceEquals(t.target, target) && id.Equals(t.id), complete);
		}

		static int KillWhere(Func<Tween, bool> which, bool complete)
		{
			int count = 0;
			foreach (Tween t in sTweens.ToArray())
			{
				if (t.active && !t.inSequence && which(t))
				{
					t.Kill(complete);
					count++;
				}
			}
			return count;
		}

		public static Sequence Sequence()
		{
			Sequence s = new Sequence();
			Add(s);
			return s;
		}

		public static Tweener To(DG.Tweening.Core.DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			float v = startValue;
			return DG.Tweening.Core.TweenerCore<float>.Make(null, () => v, x => { v = x; setter(x); }, endValue, duration);
		}

		public static Tweener To(DG.Tweening.Core.DOGetter<Color> getter, DG.Tweening.Core.DOSetter<Color> setter, Color endValue, float duration)
		{
			return DG.Tweening.Core.TweenerCore<Color>.Make(null, getter, setter, endValue, duration);
		}
	}

	public static class DOVirtual
	{
		public static Tweener Float(float from, float to, float duration, TweenCallback<float> onVirtualUpdate)
		{
			return DOTween.To(x => onVirtualUpdate(x), from, to, duration);
		}
	}

	// The hidden object's component: its Update is the tweens' clock.
	internal class DOTweenRunner : MonoBehaviour
	{
		void Update()
		{
			DOTween.Tick(Time.deltaTime);
		}
	}
}
