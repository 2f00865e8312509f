using UnityEngine;
using TMPro;

/// <summary>
/// One post in the announcements list (image or text-only prefab): title and short text; Read More
/// opens the screen's detail panel for it.
/// </summary>
public class RYAnnoucementBaseUnit : MonoBehaviour
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_descriptionText;
	RYAnnouncementInfo m_info;
	RYUIAnnoucements m_screen;

	public void Intialize(RYAnnouncementInfo info, RYUIAnnoucements screen)
	{
		m_info = info;
		m_screen = screen;
		RefreshPanel();
	}

	public void RefreshPanel()
	{
		if (m_info != null)
		{
			m_titleText.text = m_info.Title;
			m_descriptionText.text = m_info.Description;
		}
	}

	public void OnClickReadMore()
	{
		m_screen.DisplayLongDescriptionAnnouncementPanel(m_info);
	}
}
