using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One friend's row on the team selection screen's level leaderboard: rank, name, score and
/// profile picture (requested here, delivered later through OnProfilePictureArrived).
/// </summary>
public class RYUIScreenHighScoreCell : MonoBehaviour
{
	[SerializeField] Image m_profilePic;
	[SerializeField] TextMeshProUGUI m_rankText;
	[SerializeField] TextMeshProUGUI m_nameText;
	[SerializeField] TextMeshProUGUI m_scoreText;
	string m_id;

	public string FB_ID { get { return m_id; } }

	public void InitializeCell(RYLeaderboardFriendInfo info, int rank)
	{
		m_id = info.GetFbId;
		m_rankText.text = rank.ToString();
		m_scoreText.text = info.GetScore.ToString("n0");
		bool isMe = RYFacebookManager.SharedInstance().CurrentUser != null && m_id == RYFacebookManager.SharedInstance().CurrentUser.mFbID;
		m_nameText.text = isMe ? RYLocalizationManager.SharedInstance().getLocalizedString("you") : info.GetName;
		RYFacebookManager.SharedInstance().GetFacebookProfilePic(m_id);
	}

	public void OnProfilePictureArrived(Texture2D image)
	{
		m_profilePic.sprite = Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));
	}
}
