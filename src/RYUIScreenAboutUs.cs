using Almevia.UserInterface;
using TMPro;
using UnityEngine;

/// <summary>
/// The About Us screen that Settings opens: its title and the game's name and version, and a close.
/// </summary>
public class RYUIScreenAboutUs : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_descText;

	public override void UpdateDetails(object data)
	{
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("about_us");
		m_descText.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("about_us_desc"), Almevia.RYConstants.kProductName, Application.version);
		base.UpdateDetails(data);
	}

	public override void OnBackButtonClick()
	{
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE));
		base.OnBackButtonClick();
	}
}
