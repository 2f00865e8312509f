/// <summary>
/// A snapshot of the recipe being cooked: its recipe id and the health still needed to serve it.
/// </summary>
public class GoalDetailTemp
{
	public int SubType;
	public int HEALTH;
}
