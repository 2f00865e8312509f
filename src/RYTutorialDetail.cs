using System.Collections.Generic;
using Almevia;

/// <summary>
/// One tutorial step read from the tutorial config (RYTutorialDetailsManager.GetTutorialDetails).
/// </summary>
public class RYTutorialDetail
{
	int m_tutorialId;
	List<object> m_matchCells;
	int m_nextId;
	TutorialType m_tutorialType;
	MandatoryLevel m_mandatoryLevel;
	int m_chefId;
	bool m_canReverseMatch;
	string m_title;
	string m_description;
	bool m_requireChef;
	bool m_requireGesture;

	public RYTutorialDetail(int tutorialId, List<object> matchCells, int nextId, int levelNo, TutorialType tutorialType, MandatoryLevel mandatoryLevel, bool requireGesture, string title, string description, int imageId, TutorialPositions chefAlignment, Positions textAlignment, bool requireChef, int chefId, bool canReverseMatch)
	{
		m_tutorialId = tutorialId;
		m_matchCells = matchCells;
		m_nextId = nextId;
		m_tutorialType = tutorialType;
		m_mandatoryLevel = mandatoryLevel;
		m_chefId = chefId;
		m_canReverseMatch = canReverseMatch;
		m_title = title;
		m_description = description;
		m_requireChef = requireChef;
		m_requireGesture = requireGesture;
	}

	public int TUTORIAL_ID { get { return m_tutorialId; } }
	public List<object> MATCH_CELLS { get { return m_matchCells; } }
	public int NEXT_ID { get { return m_nextId; } }
	public TutorialType TUTORIAL_TYPE { get { return m_tutorialType; } }
	public MandatoryLevel MANDATORY_LEVEL { get { return m_mandatoryLevel; } }
	public int CHEF_ID { get { return m_chefId; } }
	public bool CAN_REVERSE_MATCH { get { return m_canReverseMatch; } }
	public string TITLE { get { return m_title; } }
	public string DESCRIPTION { get { return m_description; } }
	public bool REQUIRE_CHEF { get { return m_requireChef; } }
	/// <summary>
	/// The step moves on by the player's own move (a chain, a booster); without it a tap on its prompt moves it on.
	/// </summary>
	public bool REQUIRE_GESTURE { get { return m_requireGesture; } }
}
