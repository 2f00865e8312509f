using System;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled charcoal that flies from one point to a cell over the given time, hides itself, is free
/// again, and reports arrival to the callback.
/// </summary>
public class RYCharcoalPiece : RYPooledPiece
{
	public void startAnimation(Vector3 fromPos, Vector3 toPos, float time, Action<bool> callback)
	{
		transform.DOKill(false);
		transform.position = fromPos;
		take();
		transform.DOMove(toPos, time).SetEase(Ease.InSine).OnComplete(() =>
		{
			free();
			if (callback != null)
			{
				callback(true);
			}
		});
	}
}
