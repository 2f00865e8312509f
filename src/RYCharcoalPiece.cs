using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled charcoal that flies from one point to a cell over the given time, hides itself, is free
/// again, and reports arrival to the callback.
/// </summary>
public class RYCharcoalPiece : MonoBehaviour
{
	bool m_isInUse = false;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startAnimation(Vector3 fromPos, Vector3 toPos, float time, Action<bool> callback)
	{
		m_isInUse = true;
		transform.DOKill(false);
		transform.position = fromPos;
		gameObject.SetActive(true);
		transform.DOMove(toPos, time).SetEase(Ease.InSine).OnComplete(() =>
		{
			gameObject.SetActive(false);
			m_isInUse = false;
			if (callback != null)
			{
				callback(true);
			}
		});
	}
}
