/// <summary>
/// State of a colour eater (rat): moves between jumps, moves left until the next jump, and
/// ingredients it may still eat.
/// </summary>
public class ColorEaterData
{
	public int m_movesToJump;
	public int m_remainingMovesToBlockerUpdate;
	public int m_remainingIngredientLeftToEat;
	public int m_blockerBehaviour;
	public bool m_isNoisyRat;
}
