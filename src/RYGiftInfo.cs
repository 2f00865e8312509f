using Almevia;

/// <summary>
/// One inbox item from a friend (a life sent or asked for): the request object id, the item, its
/// status and the sender.
/// </summary>
public class RYGiftInfo
{
	string m_objId;
	SocialItem m_itemType;
	SocialItemStatus m_itemStatus;
	string m_friendId;
	string m_friendName;
	FbGenderType m_gender;

	public RYGiftInfo(string objId, SocialItem itemType, SocialItemStatus itemStatus, string friendId, string friendName, FbGenderType gender)
	{
		m_objId = objId;
		m_itemType = itemType;
		m_itemStatus = itemStatus;
		m_friendId = friendId;
		m_friendName = friendName;
		m_gender = gender;
	}

	public string GetObjId { get { return m_objId; } }
	public SocialItem GetItemType { get { return m_itemType; } }
	public SocialItemStatus GetItemStatus { get { return m_itemStatus; } }
	public string GetFriendId { get { return m_friendId; } }
	public string GetFriendName { get { return m_friendName; } }
	public FbGenderType GetGender { get { return m_gender; } }
}
