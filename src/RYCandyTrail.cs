using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled trail that follows a moving candy along the same path at the same speed, then hides
/// itself and is free again.
/// </summary>
public class RYCandyTrail : RYPooledPiece
{
	public void startAnimation(List<Vector3> positions, float speed)
	{
		take();
		transform.DOPath(positions.ToArray(), speed).SetSpeedBased().SetEase(Ease.Linear).OnComplete(free);
	}
}
