using System;
using UnityEngine;
using DG.Tweening;
using Almevia;

/// <summary>
/// Pooled seed thrown by a toaster, popcorn machine or plant onto a target cell in an arc; it hides
/// itself on landing, is free again and reports to the callback. The caller changes the target.
/// </summary>
public class RYIngredientSeed : RYPooledPiece
{
	public void startAnimation(IngredientBlockers type, Vector3 fromPos, Vector3 toPos, float time, RYCell target, Action<bool> callback)
	{
		throwTo(fromPos, toPos, time, callback);
	}

	public void startAnimation(IngredientsType type, Vector3 fromPos, Vector3 toPos, float time, RYCell target, Action<bool> callback)
	{
		throwTo(fromPos, toPos, time, callback);
	}

	void throwTo(Vector3 fromPos, Vector3 toPos, float time, Action<bool> callback)
	{
		transform.DOKill(false);
		transform.position = fromPos;
		take();
		Vector3 top = (fromPos + toPos) / 2 + new Vector3(0f, 1f, 0f);
		transform.DOPath(new Vector3[] { fromPos, top, toPos }, time, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.Linear).OnComplete(() =>
		{
			free();
			if (callback != null)
			{
				callback(true);
			}
		});
	}
}
