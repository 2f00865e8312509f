/*
 * A language-selection screen. When its entry animation starts, it fills its two title texts with
 * the localized "languages" string and shows a tick mark beside the current language. Each
 * language button passes its language to DisplayConfirmationDialogue. That method acts only when
 * the language differs from the current one: it builds a data dictionary and asks the shared
 * simple dialogue to show a slide-in confirmation that carries the chosen language. While enabled,
 * the screen listens for the simple dialogue's close event through the game event manager
 * singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class RYUIScreenLanguage : Almevia.UserInterface.RYUserInterface
{

	/// <summary>
	/// One tick-mark object per language. SetUpUIElements shows at most one of them, matching the
	/// current language.
	/// </summary>
	[SerializeField] GameObject m_tickMark_English;
	[SerializeField] GameObject m_tickMark_German;
	[SerializeField] GameObject m_tickMark_Italian;
	[SerializeField] GameObject m_tickMark_Spanish;
	[SerializeField] GameObject m_tickMark_French;
	[SerializeField] GameObject m_tickMark_Japanese;
	[SerializeField] GameObject m_tickMark_Chinese;
	[SerializeField] GameObject m_tickMark_Thai;
	[SerializeField] GameObject m_tickMark_Korean;
	[SerializeField] GameObject m_tickMark_SimplChinese;
	[SerializeField] GameObject m_tickMark_Portuguese;
	[SerializeField] GameObject m_tickMark_Turkish;

	[SerializeField,Header("Localization_Text")] TextMeshProUGUI m_titleText;

	[SerializeField] TextMeshProUGUI m_titleText1;

    private void OnEnable()
    {
		// Removing before adding keeps the handler from being attached twice if OnEnable runs
		// again, since removing a handler that is not attached does nothing.
		GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
		GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimplerDIalogurClose;
    }


    private void OnDisable()
    {
		// Detaching here stops the singleton's event from calling into a disabled screen.
		GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimplerDIalogurClose;
	}

    public void OnSimplerDIalogurClose(int alertType)
    {
		// The event delivers the alert type as an int, so it is cast back to the alert enum before
		// matching.
		switch ((Almevia.SimpleAlertTypes)alertType)
		{
			case Almevia.SimpleAlertTypes.eShowLanguageSettingsConfirmation:
				
				break;
		}
	}
    public override void OnDialogueEntryAnimationStarted()
    {
		// Strings and ticks are rebuilt on every entry, so a language changed since the last visit
		// is shown correctly.
		AssignStrings();
		SetUpUIElements();
		base.OnDialogueEntryAnimationStarted();
	}


	private void AssignStrings()
    {
		// Only the first title gets the title material. The second title receives the same string
		// but keeps its own material.
		RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, Almevia.FontMatType.eTitleMat, null);
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("languages");
		m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("languages");


	}


	private void UpdateTMPFontAsset()
	{
		m_titleText.UpdateFontAsset();
	}



	private void SetUpUIElements()
    {
		// Every tick is hidden first so that a tick from an earlier language does not stay visible
		// beside the new one.
		m_tickMark_English.SetActive(false);
		m_tickMark_German.SetActive(false);
		m_tickMark_Italian.SetActive(false);
		m_tickMark_Spanish.SetActive(false);
		m_tickMark_French.SetActive(false);
		m_tickMark_Japanese.SetActive(false);
		m_tickMark_Chinese.SetActive(false);
		m_tickMark_Thai.SetActive(false);
		m_tickMark_Korean.SetActive(false);
		m_tickMark_SimplChinese.SetActive(false);
		m_tickMark_Portuguese.SetActive(false);
		m_tickMark_Turkish.SetActive(false);

		// A language value with no case below leaves every tick hidden.
		switch (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE)
		{
			case Almevia.Languages.eEnglish:
				m_tickMark_English.SetActive(true);
				break;

			case Almevia.Languages.eGerman:
				m_tickMark_German.SetActive(true);
				break;

			case Almevia.Languages.eItalian:
				m_tickMark_Italian.SetActive(true);
				break;

			case Almevia.Languages.eSpanish:
				m_tickMark_Spanish.SetActive(true);
				break;

			case Almevia.Languages.eFrench:
				m_tickMark_French.SetActive(true);
				break;

			case Almevia.Languages.eJapanese:
				m_tickMark_Japanese.SetActive(true);
				break;

			case Almevia.Languages.eChinese:
				m_tickMark_Chinese.SetActive(true);
				break;

			case Almevia.Languages.eThai:
				m_tickMark_Thai.SetActive(true);
				break;

			case Almevia.Languages.eKorean:
				m_tickMark_Korean.SetActive(true);
				break;

			case Almevia.Languages.eSimplifiedChinese:
				m_tickMark_SimplChinese.SetActive(true);
				break;

			case Almevia.Languages.ePortuguese:
				m_tickMark_Portuguese.SetActive(true);
				break;

			case Almevia.Languages.eTurkish:
				m_tickMark_Turkish.SetActive(true);
				break;

		}
	}

	/// <summary>
	/// Each button handler only forwards its own enum value to DisplayConfirmationDialogue.
	/// </summary>
	public void OnClickEnglish()
    {
		DisplayConfirmationDialogue(Almevia.Languages.eEnglish);
	}

	public void OnClickGerman()
    {
		DisplayConfirmationDialogue(Almevia.Languages.eGerman);
	}

	public void OnClickItalian()
    {
		DisplayConfirmationDialogue(Almevia.Languages.eItalian);
	}

	public void OnClickSpanish()
    {
		DisplayConfirmationDialogue(Almevia.Languages.eSpanish);
	}

	public void OnClickFrench()
    {
		DisplayConfirmationDialogue(Almevia.Languages.eFrench);
	}
	public void OnClickJapanese()
	{
		DisplayConfirmationDialogue(Almevia.Languages.eJapanese);
	}
	public void OnClickChinese()
	{
		DisplayConfirmationDialogue(Almevia.Languages.eChinese);
	}
	public void OnClickThai()
	{
		DisplayConfirmationDialogue(Almevia.Languages.eThai);
	}
	public void OnClickKorean()
	{
		DisplayConfirmationDialogue(Almevia.Languages.eKorean);
	}
	public void OnClickSimplifiedChinese()
	{
		DisplayConfirmationDialogue(Almevia.Languages.eSimplifiedChinese);
	}
	public void OnClickPortuguese()
	{
		DisplayConfirmationDialogue(Almevia.Languages.ePortuguese);
	}
	public void OnClickTurkish()
	{
		DisplayConfirmationDialogue(Almevia.Languages.eTurkish);
	}

	/// <summary>
	/// For example, if the current language is English, OnClickGerman shows the dialogue carrying
	/// eGerman, while OnClickEnglish does nothing. This method never changes CURRENT_LANGUAGE
	/// itself.
	/// </summary>
	public void DisplayConfirmationDialogue(Almevia.Languages lan)
	{
		if (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE != lan)
		{
			Dictionary<string, object> dialogueData = new Dictionary<string, object>();
			dialogueData[Almevia.AlertDataFields.eALERT_TYPE] = Almevia.SimpleAlertTypes.eCommonSlideInPanel;
			dialogueData[Almevia.AlertDataFields.eTITLE] = "language_setting";
			dialogueData[Almevia.AlertDataFields.eDESC] = "language_setting_desc";
			// Besides the enum-keyed fields, the dialogue also reads these plain string keys for
			// its animation name and whether its close button is enabled.
			dialogueData["bob_animation_name"] = "encouraging";
			dialogueData["should_enable_closebtn"] = true;

			// The chosen language travels in this record, together with the Language screen state
			// and a neutral status. In this dictionary it is the only field that identifies which
			// button was pressed.
			Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData sendData = new Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData(Almevia.UserInterface.UserInterfaceStates.Language, Almevia.UserInterface.AlertStatus.eNuetral, lan);
			dialogueData[Almevia.AlertDataFields.eUSER_COMUNICATION_DATA] = sendData;

			// The dialogue is shown through the interface manager's shared simple-dialogue
			// instance rather than one owned by this screen.
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dialogueData);
		}
	}

}
