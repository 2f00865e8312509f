using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled blast shown on a chopped cell after the level-complete screen: it grows from nothing
/// and fades out, then hides itself and is free again.
/// </summary>
public class RYFireBlast : RYPooledPiece
{
	[SerializeField] ParticleSystem m_partSystem;

	public void scales(Vector3 pos)
	{
		transform.DOKill(false);
		transform.position = pos;
		transform.localScale = Vector3.zero;
		take();
		if (m_partSystem != null)
		{
			m_partSystem.Play();
		}
		transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnComplete(free);
	}
}
