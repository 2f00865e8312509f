using UnityEngine;
using DG.Tweening;
using Almevia;

/// <summary>
/// Pooled burst played where a star ingredient is collected: it pops up and shrinks away (towards
/// destPos unless that is zero), then hides itself and is free again. Without inPopUp it only
/// shrinks away (the cell's own blast already shows the pop).
/// </summary>
public class RYStarCollection : RYPooledPiece
{
	public void StartAnimation(Vector3 srcPos, Vector3 destPos, RewardTypes type, bool inPopUp = true)
	{
		transform.DOKill(false);
		transform.position = srcPos;
		transform.localScale = Vector3.one;
		take();
		Sequence s = DOTween.Sequence();
		if (inPopUp)
		{
			s.Append(transform.DOScale(Vector3.one * 1.5f, 0.3f));
		}
		s.Append(transform.DOScale(Vector3.zero, 0.4f));
		if (destPos != Vector3.zero)
		{
			transform.DOMove(destPos, 0.7f).SetEase(Ease.InSine);
		}
		s.OnComplete(() =>
		{
			free();
			transform.localScale = Vector3.one;
		});
	}
}
