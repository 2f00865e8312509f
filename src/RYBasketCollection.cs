using UnityEngine;
using Almevia;

/// <summary>
/// Pooled candy basket collected from a cell; flies to the basket goal slot.
/// </summary>
public class RYBasketCollection : RYGenericGoalCollection
{
	public void startAnimation(Vector3 pos, IngredientBlockers type, IngredientsType ingType, RYCell cell)
	{
		begin(pos);
		flyTo(goalPosition(GoalType.eBlockers, (int)type), 0.8f, null);
	}
}
