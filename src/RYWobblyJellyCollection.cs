using UnityEngine;
using Almevia;

/// <summary>
/// Pooled wobbly jelly collected when its last layer breaks; flies to the jelly goal slot.
/// </summary>
public class RYWobblyJellyCollection : RYGenericGoalCollection
{
	public void startAnimation(Vector3 pos, IngredientsType ingType)
	{
		begin(pos);
		flyTo(goalPosition(GoalType.eBlockers, (int)IngredientBlockers.eWobblyJelly), 0.8f);
	}
}
