using Almevia.UserInterface;
using TMPro;
using UnityEngine;

/// <summary>
/// The new-game notice that the level map opens from its new-game button (data null) or from its start-up checks
/// (data 1): a title, a text and a close, which hands the map's start-up checks on when they opened it.
/// </summary>
public class RYUIScreenNewGameAlert : RYLevelMapCheckScreen
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_descText;

	public override void UpdateDetails(object data)
	{
		m_isFromPrePointerCheck = data != null;
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("newgamealert_title");
		m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString("newgamealert_desc");
		base.UpdateDetails(data);
	}

	public override void OnBackButtonClick()
	{
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE));
		base.OnBackButtonClick();
	}
}
