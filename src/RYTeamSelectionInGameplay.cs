using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// The in-game team selection (TeamSelectionInGameplay), opened by the game screen's Upgrade chef button before the
/// first move: a button per chef of the current level, each opening the chef screen for its upgrade. Closing saves the
/// team as the level's chefs and under the per-colour chef keys, and tells the game screen, which gives the board its
/// chefs again and hands the board back.
/// </summary>
public class RYTeamSelectionInGameplay : RYUserInterface
{
	[SerializeField] Button[] m_chefButtons = new Button[5];
	[SerializeField] TextMeshProUGUI[] m_chefNameTexts = new TextMeshProUGUI[5];

	List<int> m_chefIds = new List<int>();

	void Start()
	{
		for (int i = 0; i < m_chefButtons.Length; i++)
		{
			m_chefButtons[i].onClick.AddListener(OnClickChef);
		}
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		m_chefIds = new List<int>(RYGamePlayer.SharedInstance().CurrentChefList);
		for (int i = 0; i < m_chefButtons.Length; i++)
		{
			m_chefButtons[i].gameObject.SetActive(i < m_chefIds.Count);
			m_chefNameTexts[i].gameObject.SetActive(i < m_chefIds.Count);
			if (i < m_chefIds.Count)
			{
				m_chefNameTexts[i].text = RYLocalizationManager.SharedInstance().getLocalizedString(RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_chefIds[i], ChefParam.eChefName).ToString());
			}
		}
		base.OnDialogueEntryAnimationStarted();
	}

	/// <summary>
	/// The chef screen, told it opens from here, shows the chefs with their upgrades.
	/// </summary>
	void OnClickChef()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, new UserInterfaceCommunicationData(UI_STATE));
	}

	/// <summary>
	/// However the screen closes, the team is saved and the game screen gets this screen's close data.
	/// </summary>
	public override void OnDialogueExitAnimationCompleted()
	{
		for (int i = 0; i < m_chefIds.Count; i++)
		{
			PlayerPrefs.SetInt(ColourKey((IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_chefIds[i], ChefParam.eIngredientType))), m_chefIds[i]);
		}
		RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(m_chefIds);
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eOk, new Dictionary<string, object>()));
		base.OnDialogueExitAnimationCompleted();
	}

	/// <summary>
	/// The saved chef key of an ingredient's colour.
	/// </summary>
	static string ColourKey(IngredientsType inType)
	{
		switch (inType)
		{
			case IngredientsType.eFruits:
				return RYConstants.kRYRedChefSelected;
			case IngredientsType.eMeat:
				return RYConstants.kRYPinkChefSelected;
			case IngredientsType.eVeggies:
				return RYConstants.kRYGreenChefSelected;
			case IngredientsType.eMilkProducts:
				return RYConstants.kRYYellowChefSelected;
			default:
				return RYConstants.kRYBrownChefSelected;
		}
	}
}
