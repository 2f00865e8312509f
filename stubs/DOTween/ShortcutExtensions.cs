// Stand-in for DOTween (Demigiant), DG.Tweening shortcuts: the DO… extension methods on Transform, RectTransform,
// Graphic (Image, Text, TextMeshPro), CanvasGroup, SpriteRenderer and Slider, and DOKill.
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static TweenerCore<T> To<T>(object target, DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration)
		{
			return TweenerCore<T>.Make(target, getter, setter, endValue, duration);
		}

		public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

		public static Tweener DOMove(this Transform t, Vector3 endValue, float duration) { return To(t, () => t.position, v => t.position = v, endValue, duration); }
		public static Tweener DOMoveX(this Transform t, float endValue, float duration) { return To(t, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), endValue, duration); }
		public static Tweener DOMoveY(this Transform t, float endValue, float duration) { return To(t, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), endValue, duration); }
		public static Tweener DOMoveZ(this Transform t, float endValue, float duration) { return To(t, () => t.position.z, v => t.position = new Vector3(t.position.x, t.position.y, v), endValue, duration); }
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
		{
			return To(t, () => t.localPosition, v => t.localPosition = snapping ? new Vector3(MathF.Round(v.x), MathF.Round(v.y), MathF.Round(v.z)) : v, endValue, duration);
		}

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration) { return To(t, () => t.localPosition.y, v => t.localPosition = new Vector3(t.localPosition.x, v, t.localPosition.z), endValue, duration); }
		public static Tweener DOLocalMoveZ(this Transform t, float endValue, float duration) { return To(t, () => t.localPosition.z, v => t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, v), endValue, duration); }
		public static Tweener DOAnchorPos(this RectTransform t, Vector2 endValue, float duration) { return To(t, () => t.anchoredPosition, v => t.anchoredPosition = v, endValue, duration); }

		public static Tweener DOScale(this Transform t, Vector3 endValue, float duration) { return To(t, () => t.localScale, v => t.localScale = v, endValue, duration); }
		public static Tweener DOScale(this Transform t, float endValue, float duration) { return t.DOScale(new Vector3(endValue, endValue, endValue), duration); }
		public static Tweener DOScaleY(this Transform t, float endValue, float duration) { return To(t, () => t.localScale.y, v => t.localScale = new Vector3(t.localScale.x, v, t.localScale.z), endValue, duration); }

		// Euler-angle rotation; Fast turns the short way round, LocalAxisAdd adds the angles to the local rotation.
		public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, false, endValue, duration, mode);
		}

		public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Rotate(t, true, endValue, duration, mode);
		}

		static Tweener Rotate(Transform t, bool local, Vector3 endValue, float duration, RotateMode mode)
		{
			local |= mode == RotateMode.LocalAxisAdd;
			TweenerCore<Vector3> tw = To(t, () => local ? t.localEulerAngles : t.eulerAngles, v => { if (local) t.localEulerAngles = v; else t.eulerAngles = v; }, endValue, duration);
			if (mode == RotateMode.LocalAxisAdd) tw.isRelative = true;
			tw.onStartup = x =>
			{
				if (x.isRelative) return;
				Vector3 s = x.startValue, e = x.endValue;
				x.endValue = new Vector3(s.x + Wrap(e.x - s.x), s.y + Wrap(e.y - s.y), s.z + Wrap(e.z - s.z));
			};
			return tw;
		}

		static float Wrap(float a)
		{
			a %= 360f;
			return a > 180f ? a - 360f : a < -180f ? a + 360f : a;
		}

		public static Tweener DOLocalRotateQuaternion(this Transform t, Quaternion endValue, float duration) { return To(t, () => t.localRotation, v => t.localRotation = v, endValue, duration); }

		// Punches and shakes swing around the start value and end back on it.
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			// The elasticity argument is ignored in this stub: the scale swings as a sine of
			// vibrato half-swings that shrinks linearly back to the start value. In DOTween,
			// elasticity sets how far the punch goes past the start when it bounces back.
			return Swing(t, () => t.localScale, v => t.localScale = v, punch, duration, Math.Max(1, vibrato), true);
		}

		public static Tweener DOPunchRotation(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
		{
			// Elasticity is ignored here as well, as in DOPunchScale.
			return Swing(t, () => t.localEulerAngles, v => t.localEulerAngles = v, punch, duration, Math.Max(1, vibrato), true);
		}

		public static Tweener DOShakeRotation(this Transform t, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool fadeOut = true)
		{
			// In this stub, randomness is ignored and the shake is a regular sine along strength
			// that fades only when fadeOut is set. DOTween's shake picks random directions
			// instead.
			return Swing(t, () => t.localEulerAngles, v => t.localEulerAngles = v, strength, duration, 2 * Math.Max(1, vibrato), fadeOut);
		}

		static Tweener Swing(Transform t, DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 amount, float duration, int halfSwings, bool fade)
		{
			TweenerCore<Vector3> tw = To(t, getter, setter, amount, duration);
			tw.isRelative = false;
			tw.onStartup = x => x.endValue = amount;
			tw.lerp = (s, a, f) => f >= 1f ? s : s + a * (MathF.Sin(f * MathF.PI * halfSwings) * (fade ? 1f - f : 1f));
			return tw;
		}

		// Follows the waypoints from the current position; with SetSpeedBased the duration is a speed in units per second.
		public static Tweener DOPath(this Transform t, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
		{
			// The pathMode and gizmoColor arguments are ignored in this stub. DOTween uses
			// gizmoColor to draw the path gizmo in the editor.
			PathOptions route = new PathOptions(path, pathType, resolution);
			TweenerCore<Vector3> tw = To(t, () => t.position, v => t.position = v, Vector3.zero, duration);
			tw.onStartup = x =>
			{
				route.Build(x.startValue);
				if (x.isSpeedBased) x.duration = x.duration > 0f ? route.Length / x.duration : 0f;
			};
			tw.lerp = (s, e, f) => route.Evaluate(f);
			return tw;
		}

		public static Tweener DOFade(this Graphic g, float endValue, float duration)
		{
			return To(g, () => g.color.a, a => { Color c = g.color; c.a = a; g.color = c; }, endValue, duration);
		}

		public static Tweener DOColor(this Graphic g, Color endValue, float duration) { return To(g, () => g.color, c => g.color = c, endValue, duration); }
		public static Tweener DOFillAmount(this Image i, float endValue, float duration) { return To(i, () => i.fillAmount, v => i.fillAmount = v, endValue, duration); }
		public static Tweener DOFade(this CanvasGroup g, float endValue, float duration) { return To(g, () => g.alpha, v => g.alpha = v, endValue, duration); }
		public static Tweener DOValue(this Slider s, float endValue, float duration) { return To(s, () => s.value, v => s.value = v, endValue, duration); }

		public static Tweener DOFade(this SpriteRenderer r, float endValue, float duration)
		{
			return To(r, () => r.color.a, a => { Color c = r.color; c.a = a; r.color = c; }, endValue, duration);
		}
	}
}
