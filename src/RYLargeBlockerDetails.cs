using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// A large blocker read from a level layout: type, strength, the id shared by its cells, its size,
/// and for rainbow cakes the layer order, for bottles and jam jars one EssenceBottle per bottle.
/// </summary>
public class RYLargeBlockerDetails
{
	IngredientBlockers m_id;
	int m_strength;
	int m_uniqueId;
	IngredientsType m_collectibleType;
	List<IngredientsType> m_ingredientOrder;
	EssenceBottle[] m_bottles;
	LargeBlockerSize m_size;

	public RYLargeBlockerDetails(IngredientBlockers id, int strength, int uniqueId, IngredientsType collectibleType, List<object> ingredientOrder, List<object> bottleOrder, List<object> bottleStrengthOrder, LargeBlockerSize size)
	{
		m_id = id;
		m_strength = strength;
		m_uniqueId = uniqueId;
		m_collectibleType = collectibleType;
		m_size = size;
		if (ingredientOrder != null)
		{
			m_ingredientOrder = ingredientOrder.ConvertAll(o => (IngredientsType)Convert.ToInt32(o));
		}
		int count = bottleOrder != null ? bottleOrder.Count : 0;
		m_bottles = new EssenceBottle[count];
		for (int i = 0; i < count; i++)
		{
			m_bottles[i] = new EssenceBottle { mIngType = (IngredientsType)Convert.ToInt32(bottleOrder[i]), mCount = (bottleStrengthOrder != null && i < bottleStrengthOrder.Count) ? Convert.ToInt32(bottleStrengthOrder[i]) : 1 };
		}
	}

	public IngredientBlockers ID { get { return m_id; } }
	public int STRENGTH { get { return m_strength; } }
	public int UNIQUE_ID { get { return m_uniqueId; } }
	public IngredientsType COLLLECTIBLE_TYPE { get { return m_collectibleType; } }
	public List<IngredientsType> INGREDIENT_ORDER { get { return m_ingredientOrder; } }
	public EssenceBottle[] ESSENCE_BOTTLES { get { return m_bottles; } }
	public LargeBlockerSize BLOCKER_SIZE { get { return m_size; } }
}
