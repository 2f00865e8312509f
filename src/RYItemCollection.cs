using UnityEngine;
using Almevia;
using DG.Tweening;

/// <summary>
/// Pooled collected item: it rises to the showcase spot pos, waits there, gives an allocated spot
/// back to RYGamePlayer, then flies to the item's goal slot.
/// </summary>
public class RYItemCollection : RYGenericGoalCollection
{
	public void startAnimation(Vector3 srcPos, IngredientsType itemType, Vector3 pos, bool isAllocatedPos, Vector3 scale)
	{
		begin(srcPos);
		transform.localScale = scale;
		transform.DOMove(pos, 0.6f).SetEase(Ease.OutSine).OnComplete(() =>
		{
			if (isAllocatedPos)
			{
				RYGamePlayer.SharedInstance().addToAvailablePosition(pos);
			}
			flyTo(goalPosition(GoalType.eIngredient, (int)itemType), 0.8f, 0.6f);
		});
	}
}
