using Almevia;

/// <summary>
/// Pooled pizza slice taken off a pizza blocker; flies from where the caller placed it to the pizza goal slot.
/// </summary>
public class RYPizzaPiece : RYGenericGoalCollection
{
	public void StartAnimation()
	{
		begin(transform.position);
		flyTo(goalPosition(GoalType.eBlockers, (int)IngredientBlockers.ePizza), 0.8f);
	}
}
