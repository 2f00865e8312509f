using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Slide-in panel of the simple dialogue with Bob beside it: the panel slides in from the left while
/// Bob plays the dialogue's animation, and slides back out before the dialogue is hidden.
/// </summary>
public class RYSlidingAnimationWithBob : MonoBehaviour
{
	[SerializeField] RectTransform m_panel;
	[SerializeField] RYSpineUIBOB m_bob;
	const float kSlideDistance = 1500f;
	Vector3 m_restPosition;
	bool m_restKnown = false;
	string m_animName;

	public void initializeAlertPanel(string animName)
	{
		m_animName = animName;
		if (!m_restKnown)
		{
			m_restPosition = m_panel.localPosition;
			m_restKnown = true;
		}
		m_panel.DOKill(false);
		m_panel.localPosition = m_restPosition - new Vector3(kSlideDistance, 0f, 0f);
	}

	public void EntryAnimation()
	{
		m_panel.DOLocalMove(m_restPosition, 0.5f).SetEase(Ease.OutBack);
		if (m_bob != null && !string.IsNullOrEmpty(m_animName))
		{
			m_bob.AssignUIBOBProperties();
			m_bob.PlayUIBOBAnimation(m_animName, true);
		}
	}

	public void ExitAnimation(Action onComplete)
	{
		m_panel.DOKill(false);
		m_panel.DOLocalMove(m_restPosition - new Vector3(kSlideDistance, 0f, 0f), 0.4f).SetEase(Ease.InBack).OnComplete(() =>
		{
			if (onComplete != null)
			{
				onComplete();
			}
		});
	}
}
