/// <summary>
/// Pooled cup cake collected from a blocker cell; flies to that blocker's goal slot.
/// </summary>
public class RYCupCakeCollection : RYGenericGoalCollection
{
}
