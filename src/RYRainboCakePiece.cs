using Almevia;

/// <summary>
/// Pooled cake layer taken off a rainbow cake or essence bottle; flies from where the caller placed it
/// to that blocker's goal slot.
/// </summary>
public class RYRainboCakePiece : RYGenericGoalCollection
{
	public void StartAnimation(IngredientsType ingType)
	{
		begin(transform.position);
		flyTo(goalPosition(GoalType.eBlockers, (int)IngredientBlockers.eRainbowCake, (int)IngredientBlockers.eEssenceBottle), 0.8f);
	}
}
