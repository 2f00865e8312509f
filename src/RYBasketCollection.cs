/// <summary>
/// Pooled candy basket collected from a cell; flies to the basket goal slot.
/// </summary>
public class RYBasketCollection : RYGenericGoalCollection
{
}
