using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Almevia;
using Almevia.UserInterface;

public partial class RYLevelMapScreen : RYUserInterface
{
	void OnDisable()
	{
		GameEventManager.Instance.LevelPressed -= LevelPressed;
		GameEventManager.Instance.EventSetEnergyText -= EventSetEnergyText;
		GameEventManager.Instance.EventSetEnergyTimerText -= EventSetEnergyTimerText;
		GameEventManager.Instance.UpdateStarsCurrency -= UpdateStarsCurrency;
		GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
		GameEventManager.Instance.EventPlayCityNameAnim -= EventPlayCityNameAnim;
		GameEventManager.Instance.EventUpdateSpecialOfferTimer -= UpdateTimerText;
		GameEventManager.Instance.EventUpdateLocalStarterPackTimer -= UpdateTimerText;
		GameEventManager.Instance.EventCompleateSpecialOfferTimer -= CompletedTimer;
		GameEventManager.Instance.EventCompleateLocalStarterPackTimer -= CompletedTimer;
		GameEventManager.Instance.EventUpdateUnlimitedLivesTimer -= UpdateUnlimitedLivesTimerText;
		GameEventManager.Instance.EventCompleteUnlimitedLivesTimer -= CompleteUnlimitedLivesTimerText;
		GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
		GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
		GameEventManager.Instance.SpecialEventTimerText -= OnSpecialEventTimerUpdate;
		GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
		GameEventManager.Instance.EventSubscriptionInitialized -= OnSubscriptionInitialized;
		GameEventManager.Instance.SubscriptionFreeTrialTimerLevelMap -= OnSubscriptionFreeTrialTimerLevelMap;
		GameEventManager.Instance.SubscriptionFreeTrialTimerFinished -= OnSubscriptionFreeTrialTimerFinished;
		GameEventManager.Instance.EventSubscriptionActivated -= OnEventSubscriptionActivated;
		GameEventManager.Instance.EventServerTimeUpdated -= CheckSpinTimer;
		GameEventManager.Instance.EventServerTimeUpdated -= CheckSpecialEvent;
		CancelInvoke("CheckButtonState");
	}

	#region Network

	/// <summary>
	/// Run on entry and on resume: with a connection the spin button may show; without one, when the
	/// game needs to be online, the no-network dialogue opens.
	/// </summary>
	void OnInternetConnected()
	{
		StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((isNetworkAvailable) =>
		{
			if (isNetworkAvailable)
			{
				if (isSpinButtonRequired)
				{
					CheckForSpinnerVisibility();
				}
			}
			else if (RYConfigManager.SharedInstance().checkForOnlineSupport())
			{
				displayNoNetworkDialogue();
			}
		}));
	}

	#endregion Network

	#region Pointer and dialogues

	/// <summary>
	/// The level pointer reached the next level: the pre-pointer pass is over and the map takes taps.
	/// </summary>
	public void PointerMoveCompleted()
	{
		m_prePointerCheckExecuting = false;
		m_canTakeButtonsClick = true;
		mEventBlocker.raycastTarget = false;
	}

	public void SimpleDialogueCloseButtonPressed()
	{
		m_simpleDialogueClosePressed = true;
	}

	/// <summary>
	/// A dialogue opened by a pre-pointer check was closed, so the next check runs.
	/// </summary>
	void OnSimpleDialogueClosed(int alertType)
	{
		m_simpleDialogueClosePressed = false;
		if (m_fromSpecialEventAutoOpen)
		{
			// The auto-opened event info was answered (OK or close): the checks go on, and the
			// event button opens the event from now on.
			m_fromSpecialEventAutoOpen = false;
			m_specialEventPrePointerMove = false;
		}
		if (m_prePointerCheckExecuting && RYUserInterfaceManager.SharedInstance().CURRENT_UI == this)
		{
			PrePointerChecks();
		}
	}

	public void UpdateSuppotCount(int inCount)
	{
		SupportButtonCountParent.SetActive(inCount > 0);
		SupportButtonCountText.text = inCount.ToString();
	}

	void UpdateAchievementCount()
	{
		int count = RYAchievementManager.SharedInstance().GetUnClaimedCount();
		AchievementButtonCountParent.SetActive(count > 0);
		AchievementButtonCountText.text = count.ToString();
	}

	void UpdateFbMsgCount()
	{
		FbMsgButtonCountText.gameObject.SetActive(false);
		if (!RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
		{
			return;
		}
		RYSocialItemManager.SharedInstance().GetSocialGiftsCount(delegate (bool response, int itemCount)
		{
			if (response && FbMsgButtonCountText != null)
			{
				FbMsgButtonCountText.gameObject.SetActive(itemCount > 0);
				FbMsgButtonCountText.text = itemCount.ToString();
			}
		});
	}

	/// <summary>
	/// The round-robin offer is shown at most once a day (see CheckForOfferPacks).
	/// </summary>
	void SetRoundRobinStatus()
	{
		m_roundRobinShown = PlayerPrefs.GetString("RoundRobinDateString", string.Empty) == DateTime.Now.Date.ToString();
	}

	#endregion Pointer and dialogues

	#region Tutorials

	/// <summary>
	/// The player tapped the button a level map tutorial points at; that tutorial is done.
	/// </summary>
	void TutorialWasInView()
	{
		m_isHelpUIFromTutorials = false;
		RYTutorialManager.SharedInstance().EndTutorial();
	}

	/// <summary>
	/// A tap on the forced tutorial's target while the level map is on top completes that step.
	/// </summary>
	void OnForcedtutClicked(int tutorialID)
	{
		if (RYUserInterfaceManager.SharedInstance().CURRENT_UI == this && RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
		{
			RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
			RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
		}
	}

	IEnumerator CheckForTutorials(bool fromPrePointer)
	{
		RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.LevelMap, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
		if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
		{
			yield return mWait02;
			m_isHelpUIFromTutorials = true;
			RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
		}
		else if (fromPrePointer)
		{
			PrePointerChecks();
		}
	}

	/// <summary>
	/// The level map tutorials 42 and 44 point the player at the chef upgrade button.
	/// </summary>
	IEnumerator CheckForChefUpgrade()
	{
		RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.LevelMap, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
		RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
		if (tutorial != null && (tutorial.TUTORIAL_ID == 42 || tutorial.TUTORIAL_ID == 44))
		{
			yield return mWait02;
			m_isHelpUIFromTutorials = true;
			RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
		}
		else
		{
			PrePointerChecks();
		}
	}

	/// <summary>
	/// Once, at the first level that has a gift box, a panel explains gift boxes.
	/// </summary>
	IEnumerator CheckForGiftTutorial()
	{
		int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		List<GiftType> gifts = RYGiftManager.SharedInstance().getGiftBoxesForLevel(currentLevel);
		if (gifts != null && gifts.Count > 0 && PlayerPrefs.GetInt("gift_tutorial_shown", 0) == 0)
		{
			yield return mWait02;
			PlayerPrefs.SetInt("gift_tutorial_shown", 1);
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
			dict["title"] = "gift_tutorial_title";
			dict["desc"] = "gift_tutorial_desc";
			dict["bob_animation_name"] = "encouraging";
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
		}
		else
		{
			PrePointerChecks();
		}
	}

	#endregion Tutorials

	#region Auto opened screens

	/// <summary>
	/// Once a day, from the level the Facebook button shows on, a player not logged in who has not
	/// had the login reward is asked to log in.
	/// </summary>
	IEnumerator CheckForFacebookLogin()
	{
		string today = DateTime.Now.Date.ToString();
		if (!RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYConfigManager.SharedInstance().GetFbLevelMapLoginstartLevel() <= RYUserConfigManager.SharedInstance().LevelProgress.Count
			&& PlayerPrefs.GetInt("FBLogin_Credited", 0) == 0 && PlayerPrefs.GetString("fb_login_prompt_date", string.Empty) != today)
		{
			yield return mWait02;
			PlayerPrefs.SetString("fb_login_prompt_date", today);
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 2);
		}
		else
		{
			PrePointerChecks();
		}
	}

	/// <summary>
	/// Special chefs that can now be shown and were never shown.
	/// </summary>
	List<int> GetNewSpecialChefs()
	{
		List<int> chefs = new List<int>();
		foreach (int chefId in RYChefDetailManager.SharedInstance().GetAllChefIds())
		{
			ChefSpecialType type = (ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefSpecialType));
			if (type == ChefSpecialType.eSpecial && RYChefDetailManager.SharedInstance().CanDisplayChef(chefId)
				&& !RYUserConfigManager.SharedInstance().GetChefDisplayForOneTime(chefId))
			{
				chefs.Add(chefId);
			}
		}
		return chefs;
	}

	/// <summary>
	/// Several special chefs unlocked together open the chef screen.
	/// </summary>
	IEnumerator CheckForSpecialChefUnlock()
	{
		List<int> chefs = GetNewSpecialChefs();
		if (chefs.Count > 1)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null));
		}
		else
		{
			PrePointerChecks();
		}
	}

	/// <summary>
	/// A single newly unlocked special chef is presented on its own screen.
	/// </summary>
	IEnumerator CheckForSpecialSingleChefUnlock()
	{
		List<int> chefs = GetNewSpecialChefs();
		if (chefs.Count == 1)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewChefOpenScreen, chefs[0]);
		}
		else
		{
			PrePointerChecks();
		}
	}

	/// <summary>
	/// While the special event is on, its info opens once by itself (as a tap on its button would).
	/// </summary>
	IEnumerator CheckForSpecialEventAutoPopUp()
	{
		if (isSpecialEventIconDisplay && RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN
			&& PlayerPrefs.GetInt("specialEventAutoPopUpShownOnce", 0) == 0)
		{
			yield return mWait02;
			m_fromSpecialEventAutoOpen = true;
			m_specialEventPrePointerMove = true;
			OnClickSpecialEventButton();
		}
		else
		{
			PrePointerChecks();
		}
	}

	/// <summary>
	/// Reaching the first level of a new world marks that the team selection opens after the world
	/// screen.
	/// </summary>
	IEnumerator CheckNewWorldUnlock()
	{
		int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		if (RYChunkManager.SharedInstance() != null && RYChunkManager.SharedInstance().CheckForNewWorldOpen(currentLevel))
		{
			m_fromNewWorldUnlock = true;
		}
		yield return null;
		PrePointerChecks();
	}

	void TeamSelectionFromWorldUnlock()
	{
		if (m_fromNewWorldUnlock)
		{
			m_fromNewWorldUnlock = false;
			m_shouldShowTeamSelection = true;
			m_teamSelectionUserData = null;
			StartCoroutine(autoOpenTeamSelection());
		}
		else
		{
			PrePointerChecks();
		}
	}

	/// <summary>
	/// When journal tasks were cleared since it was last seen, the journal opens by itself.
	/// </summary>
	IEnumerator JournalAutoOpenCheck()
	{
		if (RYJournalManager.SharedInstance().CanShowJournal() && RYJournalManager.SharedInstance().TASK_CLEARED)
		{
			yield return mWait02;
			RYJournalManager.SharedInstance().JOURNAL_AUTO_OPENED = true;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefJournal);
		}
		else
		{
			PrePointerChecks();
		}
	}

	#endregion Auto opened screens
}
