using Almevia;

/// <summary>
/// One chef card of a team-selection stack: the chef, its name, and its booster with the booster range.
/// </summary>
public class RYChefCard
{
	int m_chefId;
	string m_chefName;
	IngredientBoosters m_booster;
	int m_multiplier;

	public RYChefCard(int chefId, string chefName, int evolveLevel, IngredientBoosters booster, IngredientsType ingredientType, int multiplier)
	{
		m_chefId = chefId;
		m_chefName = chefName;
		m_booster = booster;
		m_multiplier = multiplier;
	}

	public int CHEF_ID { get { return m_chefId; } }
	public string CHEF_NAME { get { return m_chefName; } }
	public IngredientBoosters BOOSTER { get { return m_booster; } }
	public int MULTIPLIER { get { return m_multiplier; } }
}
