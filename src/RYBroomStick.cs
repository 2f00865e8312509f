using UnityEngine;
using DG.Tweening;

/// <summary>
/// Pooled broom that sweeps the board along the zigzag path, two rows per 0.8 s as the cells fly
/// off, then hides itself and is free again.
/// </summary>
public class RYBroomStick : RYPooledPiece
{
	public void startSweeping(Vector3[] path)
	{
		take();
		transform.DOPath(path, 0.4f * path.Length + 1f, PathType.Linear, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(free);
	}
}
