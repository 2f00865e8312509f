// Stand-in for DOTween (Demigiant), DG.Tweening: Tween, Tweener and Sequence with their timing (delay, loops,
// easing) and callbacks, and the chained settings (SetEase, SetDelay, SetLoops, OnComplete, …).
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object id, target;
		internal float duration, delay, position;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool active = true, started, isRelative, isSpeedBased, inSequence;
		internal TweenCallback onStart, onComplete;

		// Sets the tween to p seconds after its creation (delay included), starting and completing it on the way.
		internal void Goto(float p)
		{
			position = p;
			if (!active || p < delay) return;
			if (!started)
			{
				started = true;
				Startup();
				if (onStart != null) onStart();
				if (!active) return;
			}
			float t = p - delay;
			if (loops > 0 && t >= duration * loops)
			{
				Render(loops - 1, 1f);
				active = false;
				if (onComplete != null) onComplete();
				return;
			}
			int loop = duration > 0 ? (int)(t / duration) : 0;
			Render(loop, duration > 0 ? t / duration - loop : 1f);
		}

		internal float FullDuration { get { return delay + duration * Math.Max(1, loops); } }

		internal void Kill(bool complete)
		{
			if (complete && active && loops > 0) Goto(FullDuration);
			active = false;
		}

		internal virtual void Startup() { }

		// Shows the state at fraction f (0..1) of loop number loop.
		internal abstract void Render(int loop, float f);

		internal float Eased(int loop, float f)
		{
			if (loopType == LoopType.Yoyo && loop % 2 == 1) f = 1f - f;
			return EaseCurve.Evaluate(ease, f);
		}
	}

	public abstract class Tweener : Tween
	{
		internal abstract void SetFrom();
	}

	public sealed class Sequence : Tween
	{
		readonly List<KeyValuePair<float, Tween>> mParts = new List<KeyValuePair<float, Tween>>();

		internal Sequence() { ease = Ease.Linear; }

		// Takes t out of the frame loop and plays it after everything already in the sequence.
		public Sequence Append(Tween t)
		{
			t.inSequence = true;
			mParts.Add(new KeyValuePair<float, Tween>(duration, t));
			duration += t.FullDuration;
			return this;
		}

		/// <summary>
		/// Unlike a DOTween Sequence, this one ignores its own ease and loop type, so Yoyo replays
		/// forwards. It also skips any part that has already completed, so the second and later
		/// loops of a sequence do not replay its parts.
		/// </summary>
		internal override void Render(int loop, float f)
		{
			float time = f * duration;
			foreach (KeyValuePair<float, Tween> part in mParts)
			{
				Tween t = part.Value;
				if (time < part.Key || (t.started && !t.active)) continue;
				t.Goto(time - part.Key);
			}
		}
	}

	public static class TweenExtensions
	{
		public static void Kill(this Tween t, bool complete = false) { t.Kill(complete); }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops == 0 ? 1 : loops; return t; }
		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loopType = loopType; return t.SetLoops(loops); }
		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween { t.isRelative = isRelative; return t; }
		public static T SetSpeedBased<T>(this T t) where T : Tween { t.isSpeedBased = true; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		// Jumps the target to the given value now and tweens it back to where it was.
		public static T From<T>(this T t) where T : Tweener { t.SetFrom(); return t; }
	}

	// Robert Penner's easing curves for the eases the game names.
	internal static class EaseCurve
	{
		internal static float Evaluate(Ease e, float t)
		{
			const float c1 = 1.70158f, c3 = c1 + 1f;
			switch (e)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1f - MathF.Cos(t * MathF.PI / 2f);
				case Ease.OutSine: return MathF.Sin(t * MathF.PI / 2f);
				case Ease.InOutSine: return -(MathF.Cos(MathF.PI * t) - 1f) / 2f;
				case Ease.InQuad: return t * t;
				case Ease.OutQuad: return 1f - (1f - t) * (1f - t);
				case Ease.InOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - MathF.Pow(-2f * t + 2f, 3f) / 2f;
				case Ease.InExpo: return t <= 0f ? 0f : MathF.Pow(2f, 10f * t - 10f);
				case Ease.OutExpo: return t >= 1f ? 1f : 1f - MathF.Pow(2f, -10f * t);
				case Ease.InCirc: return 1f - MathF.Sqrt(1f - t * t);
				case Ease.OutCirc: return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
				case Ease.OutElastic: return t <= 0f || t >= 1f ? t : MathF.Pow(2f, -10f * t) * MathF.Sin((t * 10f - 0.75f) * (2f * MathF.PI / 3f)) + 1f;
				case Ease.InBack: return c3 * t * t * t - c1 * t * t;
				case Ease.OutBack: return 1f + c3 * MathF.Pow(t - 1f, 3f) + c1 * MathF.Pow(t - 1f, 2f);
				case Ease.InBounce: return 1f - OutBounce(1f - t);
				case Ease.OutBounce: return OutBounce(t);
				case Ease.InOutBounce: return t < 0.5f ? (1f - OutBounce(1f - 2f * t)) / 2f : (1f + OutBounce(2f * t - 1f)) / 2f;
			}
			return t;
		}

		static float OutBounce(float t)
		{
			const float n = 7.5625f, d = 2.75f;
			if (t < 1f / d) return n * t * t;
			if (t < 2f / d) return n * (t -= 1.5f / d) * t + 0.75f;
			if (t < 2.5f / d) return n * (t -= 2.25f / d) * t + 0.9375f;
			return n * (t -= 2.625f / d) * t + 0.984375f;
		}
	}
}
