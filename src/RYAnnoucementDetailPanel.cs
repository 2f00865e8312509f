using UnityEngine;
using TMPro;

/// <summary>
/// Full view of one announcement over the announcements list; Close returns to the list.
/// </summary>
public class RYAnnoucementDetailPanel : MonoBehaviour
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_descriptionText;
	RYUIAnnoucements m_screen;

	public void Intialize(RYAnnouncementInfo info, RYUIAnnoucements screen)
	{
		m_screen = screen;
		m_titleText.text = info.Title;
		m_descriptionText.text = info.Description;
	}

	public void OnClickClose()
	{
		m_screen.CloseAnnouncementPanel();
	}
}
