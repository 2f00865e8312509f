/// <summary>
/// State of a chocolate monster: chocolates eaten against its maximum, and for the jumping kind the
/// adjacent matches that wake it.
/// </summary>
public class ChocolateEaterData
{
	public int m_totalChocolateAteSoFar;
	public int m_maxChocolateToEat;
	public int m_awakeMatchCount;
	public int m_AwakeAdjacentMatchLeft;
	public bool m_IsAdjacentMatchMadeInThisTurn;
}
