using UnityEngine;
using Almevia;

/// <summary>
/// Pooled pumpkin collected from a pumpkin blocker; flies to the blocker's goal slot.
/// </summary>
public class RYPumpkinCollection : RYGenericGoalCollection
{
	public void startAnimation(Vector3 pos, IngredientBlockers type)
	{
		begin(pos);
		flyTo(goalPosition(GoalType.eBlockers, (int)type), 0.8f);
	}
}
