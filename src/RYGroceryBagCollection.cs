using Almevia;

/// <summary>
/// Pooled grocery bag collected when a bag is filled; flies from where the caller placed it to the
/// grocery bag goal slot.
/// </summary>
public class RYGroceryBagCollection : RYGenericGoalCollection
{
	public void StartAnimation(IngredientsType ingType)
	{
		begin(transform.position);
		flyTo(goalPosition(GoalType.eBlockers, (int)IngredientBlockers.eGroceryBag), 0.8f, 0.2f, () => RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.UpdateGroceryBagObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS));
	}
}
