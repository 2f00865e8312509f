using Almevia;

/// <summary>
/// One bottle of an essence bottle or jam jar blocker: the ingredient that fills it and the
/// matches still needed.
/// </summary>
public class EssenceBottle
{
	public IngredientsType mIngType;
	public int mCount;
}
