/// <summary>
/// A friend's progress on the level map: Facebook id and the last level finished.
/// </summary>
public class RYFriendLevelInfo
{
	string m_friendId;
	int m_level;

	public RYFriendLevelInfo(string friendId, int level)
	{
		m_friendId = friendId;
		m_level = level;
	}

	public string GetFriendId { get { return m_friendId; } }
	public int GetLevel { get { return m_level; } }
}
