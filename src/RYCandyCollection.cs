using UnityEngine;
using Almevia;

/// <summary>
/// Pooled candy collected from a candy basket cell; flies to the basket goal slot.
/// </summary>
public class RYCandyCollection : RYGenericGoalCollection
{
	public override void startAnimation(Vector3 pos, IngredientBlockers type, IngredientsType ingType, RYCell cell)
	{
		begin(pos);
		flyTo(goalPosition(GoalType.eBlockers, (int)type), 0.6f);
	}
}
