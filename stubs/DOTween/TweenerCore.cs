// Stand-in for DOTween (Demigiant), DG.Tweening.Core and DG.Tweening.Plugins.Options: the getter/setter
// delegates, the value tweener that drives one value through them, and the path a DOPath tween follows.
using System;
using UnityEngine;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);

	// Tweens one value from where it is when the tween starts (after its delay) to endValue.
	public class TweenerCore<T> : Tweener
	{
		static readonly Func<T, T, float, T> sLerp;
		static readonly Func<T, T, T> sAdd;

		internal DOGetter<T> getter;
		internal DOSetter<T> setter;
		internal T startValue, endValue;
		internal Func<T, T, float, T> lerp = sLerp;
		internal Action<TweenerCore<T>> onStartup;
		bool mFromSet;

		static TweenerCore()
		{
			object l = null, a = null;
			if (typeof(T) == typeof(float)) { l = (Func<float, float, float, float>)((x, y, t) => x + (y - x) * t); a = (Func<float, float, float>)((x, y) => x + y); }
			else if (typeof(T) == typeof(Vector2)) { l = (Func<Vector2, Vector2, float, Vector2>)((x, y, t) => x + (y - x) * t); a = (Func<Vector2, Vector2, Vector2>)((x, y) => x + y); }
			else if (typeof(T) == typeof(Vector3)) { l = (Func<Vector3, Vector3, float, Vector3>)((x, y, t) => x + (y - x) * t); a = (Func<Vector3, Vector3, Vector3>)((x, y) => x + y); }
			else if (typeof(T) == typeof(Color)) { l = (Func<Color, Color, float, Color>)((x, y, t) => x + (y - x) * t); a = (Func<Color, Color, Color>)((x, y) => x + y); }
			else if (typeof(T) == typeof(Quaternion)) { l = (Func<Quaternion, Quaternion, float, Quaternion>)((x, y, t) => Quaternion.Slerp(x, y, t)); a = (Func<Quaternion, Quaternion, Quaternion>)((x, y) => x * y); }
			// Other types get no lerp or add here, so tweening them fails at first render; DOTween
			// has plugins for int, Vector4, Rect, string and more.
			sLerp = (Func<T, T, float, T>)l;
			sAdd = (Func<T, T, T>)a;
		}

		internal static TweenerCore<T> Make(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
		{
			TweenerCore<T> t = new TweenerCore<T> { target = target, getter = getter, setter = setter, endValue = endValue, duration = duration };
			DOTween.Add(t);
			return t;
		}

		internal override void Startup()
		{
			if (!mFromSet)
			{
				startValue = getter();
				if (isRelative) endValue = sAdd(startValue, endValue);
			}
			if (onStartup != null) onStartup(this);
		}

		internal override void SetFrom()
		{
			T current = getter();
			startValue = isRelative ? sAdd(current, endValue) : endValue;
			endValue = current;
			mFromSet = true;
			setter(startValue);
		}

		internal override void Render(int loop, float f)
		{
			float e = Eased(loop, f);
			if (loopType == LoopType.Incremental) e += loop;
			setter(lerp(startValue, endValue, e));
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	// A DOPath tween's route: the start point and the waypoints, sampled into a polyline walked by length.
	public class PathOptions
	{
		readonly Vector3[] mWaypoints;
		readonly PathType mType;
		readonly int mResolution;
		Vector3[] mPoints;
		float[] mDistances;

		internal PathOptions(Vector3[] waypoints, PathType type, int resolution)
		{
			mWaypoints = waypoints;
			mType = type;
			mResolution = Math.Max(1, resolution);
		}

		internal float Length { get { return mDistances[mDistances.Length - 1]; } }

		internal void Build(Vector3 start)
		{
			Vector3[] p = new Vector3[mWaypoints.Length + 1];
			p[0] = start;
			Array.Copy(mWaypoints, 0, p, 1, mWaypoints.Length);
			if (mType == PathType.Linear) mPoints = p;
			else
			{
				mPoints = new Vector3[(p.Length - 1) * mResolution + 1];
				for (int i = 0; i < p.Length - 1; i++)
				{
					Vector3 p0 = p[Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[Math.Min(i + 2, p.Length - 1)];
					for (int j = 0; j < mResolution; j++)
					{
						float t = (float)j / mResolution;
						mPoints[i * mResolution + j] = 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (t * t) + (3f * p1 - p0 - 3f * p2 + p3) * (t * t * t));
					}
				}
				mPoints[mPoints.Length - 1] = p[p.Length - 1];
			}
			mDistances = new float[mPoints.Length];
			for (int i = 1; i < mPoints.Length; i++) mDistances[i] = mDistances[i - 1] + Vector3.Distance(mPoints[i - 1], mPoints[i]);
		}

		internal Vector3 Evaluate(float f)
		{
			if (mPoints.Length == 1 || Length <= 0f) return mPoints[mPoints.Length - 1];
			float d = Math.Clamp(f, 0f, 1f) * Length;
			int i = 1;
			while (i < mPoints.Length - 1 && mDistances[i] < d) i++;
			float seg = mDistances[i] - mDistances[i - 1];
			return seg <= 0f ? mPoints[i] : mPoints[i - 1] + (mPoints[i] - mPoints[i - 1]) * ((d - mDistances[i - 1]) / seg);
		}
	}
}
