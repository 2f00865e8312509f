using UnityEngine;
using DG.Tweening;
using Almevia;

/// <summary>
/// Pooled particle that flies from the booster's cell (where the caller placed it) to a target
/// cell, then hides itself and is free again.
/// </summary>
public class RYPestBusterParticle : RYPooledPiece
{
	public void startAnimation(RYCell target, IngredientBoosters booster, IngredientsType ingType, IngredientSet ingSet)
	{
		take();
		transform.DOMove(target.transform.position, 0.5f).SetEase(Ease.InSine).OnComplete(free);
	}
}
