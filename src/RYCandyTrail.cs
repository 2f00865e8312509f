using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled trail that follows a moving candy along the same path at the same speed, then hides
/// itself and is free again.
/// </summary>
public class RYCandyTrail : MonoBehaviour
{
	bool m_isInUse = false;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startAnimation(List<Vector3> positions, float speed)
	{
		m_isInUse = true;
		gameObject.SetActive(true);
		transform.DOPath(positions.ToArray(), speed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(() =>
		{
			gameObject.SetActive(false);
			m_isInUse = false;
		});
	}
}
