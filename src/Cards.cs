/// <summary>
/// A skill card offered on the chef upgrade screen's card base.
/// </summary>
public class Cards
{
}
