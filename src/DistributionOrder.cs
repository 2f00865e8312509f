using Almevia;

/// <summary>
/// A spawn slot of the grid refill and the ingredient chosen for it.
/// </summary>
public class DistributionOrder
{
	public int m_indexInList;
	public IngredientsType m_ingredientToPlace;

	public DistributionOrder(int inIndexInList, IngredientsType inIngredientToPlace)
	{
		m_indexInList = inIndexInList;
		m_ingredientToPlace = inIngredientToPlace;
	}
}
