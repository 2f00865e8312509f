/*
 * Fills one leaderboard row from a friend's record and rank, puts a crown on rank 1, and
 * highlights the row of the current Facebook user. The profile picture is requested through
 * RYFacebookManager using the row's id, and is applied when OnProfilePictureArrived receives the
 * texture.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class RYSpecialEventLEaderBoardCell : MonoBehaviour {

	[SerializeField]
	private Image m_profilePic;
	[SerializeField]
	private TextMeshProUGUI m_userRank;
	[SerializeField]
	private TextMeshProUGUI m_userScore;
	[SerializeField]
	private TextMeshProUGUI m_playerName;
    [SerializeField]
    private Image mCrownImage;
    [SerializeField]
    private Sprite mGoldBorder;
    [SerializeField]
    private Image mNormalBorder;

    [SerializeField] private Image mCurrentUserCell;

    private string m_id;

    /// <summary>
    /// Holds the id stored by InitializeCell; null before that call.
    /// </summary>
    public string FB_ID{
		get{
			return m_id;
		}
	}
    public void InitializeCell(RYLeaderboardFriendInfo leaderbordFriendInfo, int rank)
    {
        m_userRank.text = rank.ToString();
        m_playerName.text = leaderbordFriendInfo.GetName;
        // "n0" formats with group separators and no decimals, e.g. 1234567 becomes "1,234,567"
        // under an English culture.
        m_userScore.text = leaderbordFriendInfo.GetScore.ToString("n0");
        m_id = leaderbordFriendInfo.GetFbId;

        if (rank == 1)
        {
            mCrownImage.gameObject.SetActive(true);
        }
        else {
            mCrownImage.gameObject.SetActive(false);
        }

        // Checks CurrentUser for null before comparing ids, so rows render with no signed-in user.
        if (RYFacebookManager.SharedInstance().CurrentUser != null &&  m_id == RYFacebookManager.SharedInstance().CurrentUser.mFbID)
        {
            m_playerName.text = RYLocalizationManager.SharedInstance().getLocalizedString("you");
            mNormalBorder.sprite = mGoldBorder;
            Color c = new Color(255, 0, 0, 255);
            mCurrentUserCell.color  = c;

        }
        RYFacebookManager.SharedInstance().GetFacebookProfilePic(m_id);
	}

    
  

    public void OnProfilePictureArrived(Texture2D image) {
        
      
        // The sprite covers the whole texture, with a centered pivot.
        Sprite newSprite =Sprite.Create(image, new Rect(0, 0, image.width, image.height), new Vector2(0.5f, 0.5f));;
        m_profilePic.sprite = newSprite;
    }

	void Start () {
		
	}


	void Update () {
		
	}

    
}
