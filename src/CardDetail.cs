using Almevia;

/// <summary>
/// One skill card shown for a chef's next upgrade: its type and name index (which pick the
/// sprites), its name, and the progress toward completing it.
/// </summary>
public class CardDetail
{
	private SkillCardType m_cardType;
	private int m_cardNameIndex;
	private string m_skillName;
	private int m_currentValue;
	private int m_outOfValue;

	public CardDetail(SkillCardType inCardType, int inCardNameIndex, string inSkillName, int inCurrentValue, int inOutOfValue)
	{
		m_cardType = inCardType;
		m_cardNameIndex = inCardNameIndex;
		m_skillName = inSkillName;
		m_currentValue = inCurrentValue;
		m_outOfValue = inOutOfValue;
	}

	public SkillCardType GetCardType()
	{
		return m_cardType;
	}

	public int GetCardNameIndex()
	{
		return m_cardNameIndex;
	}

	public string GetSkillName()
	{
		return m_skillName;
	}

	public int GetCurrentValue()
	{
		return m_currentValue;
	}

	public int GetOutOfValue()
	{
		return m_outOfValue;
	}

	/// <summary>
	/// A card is complete once its current value reaches the value it is counted out of.
	/// </summary>
	public bool GetCompleateStatus()
	{
		return m_currentValue >= m_outOfValue;
	}
}
