/*
 * Shows one inbox entry for a social gift and tracks whether it is selected. InitializeCell marks
 * the cell selected, stores the owning screen and gift info, and sets the header, description and
 * icon from the item type and status. It also requests the sender's profile picture, which arrives
 * later through OnProfilePictureArrived. Taps toggle selection and tell the owning screen so it
 * can update its select-all state.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class RYUIScreenInBoxFriendsDetailCell : MonoBehaviour
{
	[SerializeField]
	private TextMeshProUGUI m_headerText;
	[SerializeField]
	private TextMeshProUGUI m_descriptionText;
	[SerializeField]
	private Image m_profilePic;
	[SerializeField]
	private Image m_msgtypeImage;
	[SerializeField]
	private GameObject m_selectSprite;

	[SerializeField]
	private Sprite m_lifeRecievdSprite;
	[SerializeField]
	private Sprite m_lifeAskedSprite;

	private RYUIScreenFBInBox m_inboxFBUIScreen;
	private bool m_isSelected;
	private string m_id;
	private string m_objectID;
	private RYGiftInfo m_giftInfo;

	public bool IS_SELECTED { get { return m_isSelected; } }
	public string FB_ID { get { return m_id; } }
	public string FB_OBJECT_ID { get { return m_objectID; } }

	public RYGiftInfo ITEM_GIFT_INFO { get { return m_giftInfo; } }

	public void InitializeCell(RYUIScreenFBInBox inboxFBUIScreen, RYGiftInfo info)
	{
		// Every cell starts out selected when it is initialized.
		SelectCell (true);
		m_inboxFBUIScreen = inboxFBUIScreen;
		m_giftInfo = info;
		SetUIforType (info.GetItemType, info.GetItemStatus, info.GetFriendName, info.GetGender);
		m_id = info.GetFriendId;
		m_objectID = info.GetObjId;

		// A profile picture is requested for every friend id except "bob".
		if(!m_id.Equals("bob")){
			RYFacebookManager.SharedInstance().GetFacebookProfilePic (m_id);
		}
	}

	private void SetUIforType(SocialItem msgType, SocialItemStatus msgStatus, string name, Almevia.FbGenderType gender)
	{
		string headerTxt = string.Empty;
		string descriptionTxt = string.Empty;
		// Any gender other than eMale uses the female description key.
		string asked_key = gender == Almevia.FbGenderType.eMale ? "life_asked_desc_male" : "life_asked_desc_female";

		switch (msgType) 
		{
		case SocialItem.eLifes:
			switch (msgStatus) 
			{
			case SocialItemStatus.eApproved:
				{
					headerTxt = RYLocalizationManager.SharedInstance ().getLocalizedString ("life_recieved");
					m_msgtypeImage.sprite = m_lifeRecievdSprite;
					descriptionTxt = RYLocalizationManager.SharedInstance ().getLocalizedString ("life_recieved_desc");
				}
				break;
			case SocialItemStatus.eSent:
				{
					headerTxt = RYLocalizationManager.SharedInstance ().getLocalizedString ("life_asked");
					m_msgtypeImage.sprite = m_lifeAskedSprite;
					descriptionTxt = RYLocalizationManager.SharedInstance ().getLocalizedString (asked_key);
				}
				break;
			}
			break;
		// Moves items, and life items with other statuses, leave the header and description empty;
		// the name is still written into the description.
		case SocialItem.eMoves:
			break;
		}

		m_headerText.text = headerTxt;
		// The sender's name appears at size 35 in one color, followed by the localized description
		// in another.
		m_descriptionText.text = string.Format ("<size=35><color=#D9BA7BFF>{0}</color></size> <color=#DFACE2FF>{1}</color>", name, descriptionTxt);
	}

	public void OnProfilePictureArrived(Texture2D image){
		// The sprite covers the whole texture with a centered pivot; a 128x128 image gives
		// Rect(0,0,128,128).
		Sprite profileSprite = Sprite.Create (image,new Rect(0,0,image.width,image.height),new Vector2(0.5f,0.5f));
		m_profilePic.sprite = profileSprite;
	}

	public void OnClickFriendsCell(){
		m_isSelected = !m_isSelected;
		m_selectSprite.SetActive (m_isSelected);

		// Selecting asks the screen to recheck the selected cells, while deselecting removes its
		// select-all tick.
		if (m_inboxFBUIScreen != null) {
			if(m_isSelected){
				m_inboxFBUIScreen.CheckSelectedCells ();
			}else{
				m_inboxFBUIScreen.RemoveSelectAllTick ();
			}
		}

	}

	/// <summary>
	/// This sets the selection without notifying the owning screen.
	/// </summary>
	public void SelectCell(bool isSelected){
		m_isSelected = isSelected;
		m_selectSprite.SetActive (m_isSelected);
	}

}
