using UnityEngine;
using Almevia;

/// <summary>
/// Pooled cup cake collected from a blocker cell; flies to that blocker's goal slot.
/// </summary>
public class RYCupCakeCollection : RYGenericGoalCollection
{
	public void startAnimation(Vector3 pos, IngredientBlockers type, IngredientsType ingType, RYCell cell)
	{
		begin(pos);
		flyTo(goalPosition(GoalType.eBlockers, (int)type), 0.8f, null);
	}
}
