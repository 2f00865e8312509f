using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled broom that sweeps the board along the zigzag path, two rows per 0.8 s as the cells fly
/// off, then hides itself and is free again.
/// </summary>
public class RYBroomStick : MonoBehaviour
{
	bool m_isInUse = false;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void startSweeping(Vector3[] path)
	{
		m_isInUse = true;
		gameObject.SetActive(true);
		transform.DOPath(path, 0.4f * path.Length + 1f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(() =>
		{
			gameObject.SetActive(false);
			m_isInUse = false;
		});
	}
}
