using Almevia;

/// <summary>
/// One goal of a level: its type, the sub type (recipe id, ingredient, blocker, collectible or
/// hidden object value) and the count still to reach.
/// </summary>
public class GoalDetail
{
	private GoalType m_goalType;
	private int m_subType;
	private int m_count;

	public GoalDetail(GoalType inType, int inSubType, int inCount)
	{
		m_goalType = inType;
		m_subType = inSubType;
		m_count = inCount;
	}

	public GoalType GOAL_TYPE
	{
		get { return m_goalType; }
	}

	public int SubType
	{
		get { return m_subType; }
	}

	public int COUNT
	{
		get { return m_count; }
		set { m_count = value; }
	}
}
