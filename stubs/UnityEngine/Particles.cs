// Stand-in for the Unity engine: ParticleSystem as plain state (nothing is simulated) and AnimationCurve.
using System;

namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		Color m_startColor = Color.white;
		public struct MinMaxGradient
		{
			public Color color { get; set; }
			public MinMaxGradient(Color color) { this.color = color; }
		}
		public struct MainModule
		{
			readonly ParticleSystem m_ps;
			internal MainModule(ParticleSystem ps) { m_ps = ps; }
			public MinMaxGradient startColor { get { return new MinMaxGradient(m_ps.m_startColor); } set { m_ps.m_startColor = value.color; } }
		}
		public MainModule main { get { return new MainModule(this); } }
		/// <summary>
		/// Play and Stop, with or without children, do nothing in this stub, whereas Unity starts
		/// and stops the particle simulation.
		/// </summary>
		public void Play() { }
		public void Play(bool withChildren) { }
		public void Stop() { }
		public void Stop(bool withChildren) { }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	// Evaluated piecewise-linearly between its keys.
	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys ?? new Keyframe[0]; }
		public float Evaluate(float t)
		{
			if (keys.Length == 0) return 0f;
			if (t <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (t <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, t));
			return keys[keys.Length - 1].value;
		}
	}
}
