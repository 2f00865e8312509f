using Almevia;

/// <summary>
/// A cell's booster: the IngredientBoosters bit mask and its range.
/// </summary>
public class BoosterData
{
	public int m_boosterIndex;
	public int m_boosterRange;

	public BoosterData()
	{
	}

	public BoosterData(int inBoosterIndex, int inBoosterRange)
	{
		m_boosterIndex = inBoosterIndex;
		m_boosterRange = inBoosterRange;
	}

	public BoosterData(IngredientBoosters inBooster, int inBoosterRange) : this((int)inBooster, inBoosterRange)
	{
	}
}
