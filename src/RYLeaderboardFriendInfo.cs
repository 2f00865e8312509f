/// <summary>
/// One row of a level leaderboard: the player's Facebook id, name and score.
/// </summary>
public class RYLeaderboardFriendInfo
{
	string m_fbId;
	string m_name;
	long m_score;

	public RYLeaderboardFriendInfo(string fbId, string name, long score)
	{
		m_fbId = fbId;
		m_name = name;
		m_score = score;
	}

	public string GetFbId { get { return m_fbId; } }
	public string GetName { get { return m_name; } }
	public long GetScore { get { return m_score; } }
}
