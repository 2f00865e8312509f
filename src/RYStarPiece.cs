using UnityEngine;
using DG.Tweening;
using Almevia;

/// <summary>
/// Pooled star that flies from a cell to the star counter, then hides itself and is free again.
/// </summary>
public class RYStarPiece : RYPooledPiece
{
	public void StartAnimationNew(Vector3 srcPos, Vector3 destPos, RewardTypes type, bool playSound)
	{
		transform.DOKill(false);
		transform.position = srcPos;
		take();
		Vector3 mid = (srcPos + destPos) / 2 + new Vector3(0.7f, 0f, 0f);
		transform.DOPath(new Vector3[] { srcPos, mid, destPos }, 0.8f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InSine).OnComplete(() =>
		{
			if (playSound)
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_collectible_generic_01);
			}
			free();
		});
	}
}
