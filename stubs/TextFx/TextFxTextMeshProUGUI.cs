// Stand-in for TextFx (TextFxTextMeshProUGUI, its AnimationManager, ContinueType): an animation plays on the frame clock
// for its duration after its delay (a looping one holds until ContinuePastLoop) and then fires its completion callback.
using System;
using TMPro;
using UnityEngine;

namespace TextFx
{
	public enum ContinueType { None, Instant, EndOfLoop }

	public class TextFxTextMeshProUGUI : TextMeshProUGUI
	{
		[SerializeField] internal float m_animationDuration = 1f;
		[SerializeField] internal bool m_loopsUntilContinued;
		internal bool m_playing, m_holding, m_continued;
		internal float m_timeLeft;
		internal Action m_onFinished;

		public TextFxAnimationManager AnimationManager { get { return new TextFxAnimationManager(this); } }

		private void Update()
		{
			if (!m_playing || m_holding) return;
			m_timeLeft -= Time.deltaTime;
			if (m_timeLeft > 0f) return;
			if (m_loopsUntilContinued && !m_continued) { m_holding = true; return; }
			m_playing = false;
			Action done = m_onFinished;
			m_onFinished = null;
			if (done != null) done();
		}
	}

	// A view of its text's animation state (kept on the component, so clones get their own).
	public class TextFxAnimationManager
	{
		private readonly TextFxTextMeshProUGUI m_text;
		internal TextFxAnimationManager(TextFxTextMeshProUGUI text) { m_text = text; }

		public void ResetAnimation()
		{
			m_text.m_playing = m_text.m_holding = m_text.m_continued = false;
			m_text.m_onFinished = null;
		}

		public void PlayAnimation(float delay = 0f, int starting_action_index = 0, Action animation_complete_callback = null)
		{
			ResetAnimation();
			m_text.m_playing = true;
			m_text.m_timeLeft = Mathf.Max(0f, delay) + m_text.m_animationDuration;
			m_text.m_onFinished = animation_complete_callback;
		}

		public void ContinuePastLoop(ContinueType continueType = ContinueType.Instant, float instantLerpDuration = 0.5f, bool passAllLoops = false)
		{
			if (!m_text.m_playing) return;
			m_text.m_continued = true;
			if (!m_text.m_holding) return;
			m_text.m_holding = false;
			m_text.m_timeLeft = continueType == ContinueType.Instant ? instantLerpDuration : 0f;
		}
	}
}
