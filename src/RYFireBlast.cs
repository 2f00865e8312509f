using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled blast shown on a chopped cell after the level-complete screen: it grows from nothing
/// and fades out, then hides itself and is free again.
/// </summary>
public class RYFireBlast : MonoBehaviour
{
	bool m_isInUse = false;
	[SerializeField] ParticleSystem m_partSystem;

	public bool isAvailable()
	{
		return !m_isInUse;
	}

	public void scales(Vector3 pos)
	{
		m_isInUse = true;
		transform.DOKill(false);
		transform.position = pos;
		transform.localScale = Vector3.zero;
		gameObject.SetActive(true);
		if (m_partSystem != null)
		{
			m_partSystem.Play();
		}
		transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
		{
			gameObject.SetActive(false);
			m_isInUse = false;
		});
	}
}
