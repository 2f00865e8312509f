using Almevia;

/// <summary>
/// State of a spawning blocker (plant, bread toaster, popcorn machine): what it spawns, how many,
/// and its strength.
/// </summary>
public class PlantData
{
	public IngredientsType m_ingredientType;
	public int m_totalTomatoToSpawn;
	public int m_totalStrength;
	public bool m_grownUp;
}
