using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

using Almevia;
using Almevia.UserInterface;
#if UNITY_IOS
#elif UNITY_ANDROID
#endif


public partial class RYLevelMapScreen : RYUserInterface
{
	void ColorUpdate(float val)
	{
		m_CityTitleText.color = new Color(1, 0.84f, 0, val);
	}

	void NameAtCenter()
	{
		float time = 0.3f;
		Vector3 endPos = new Vector3(m_CityTitleTextPos.x, m_CityTitleTextPos.y + 2, m_CityTitleTextPos.z);
		m_CityTitleText.gameObject.transform.DOMove(endPos, 1.5f).SetDelay(1.0f).SetEase(Ease.Linear);
		DOVirtual.Float(1, 0, 1, ColorUpdate).SetDelay(1.0f).OnComplete(NameAnimnConmpleate);
	}

	void NameAnimnConmpleate()
	{
		m_CityTitleText.gameObject.transform.DOKill();
		m_CityTitleText.gameObject.SetActive(false);
		isNameAnimating = false;
	}

	bool IsShowExclamationMark()
	{
		bool isShow = false;
		List<int> allChefIds = RYChefDetailManager.SharedInstance().GetAllChefIds();
		for (int i = 0; i < allChefIds.Count; i++)
		{
			if (RYChefDetailManager.SharedInstance().CanDisplayChef(allChefIds[i])
				&& !RYUserConfigManager.SharedInstance().GetChefDisplayForOneTime(allChefIds[i]))
			{
				isShow = true;
				break;
			}
		}
		return isShow;
	}
	#region eventhandlers

	public void PrePointerChecks()
	{
		m_prePointerCheckExecuting = true;
		if (mNxtDialogue == NextDialogueEnums.eReferralRewards)
		{
			RYUtilityManagerController.CheckForWelcomeBack();
		}

		switch (mNxtDialogue)
		{
		case NextDialogueEnums.eRateUs:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eRateUs");
			mNxtDialogue++;
			StartCoroutine(CheckForRateUs());
			break;
		case NextDialogueEnums.eDailyLogin:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : Daily login bonus");
			mNxtDialogue++;
			StartCoroutine(CheckForDailyLogin());
			break;
		case NextDialogueEnums.eVersionUpgrade:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eGenericVersionUpgrade");
			mNxtDialogue++;
			StartCoroutine(CheckForGenericVersionUpgrade());
			break;
		case NextDialogueEnums.eReferralRewards:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eReferralRewards");
			mNxtDialogue++;
			StartCoroutine(CheckForReferralRewards());
			break;
		case NextDialogueEnums.eFreeCreditNotification:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eFreeCreditNotification");
			mNxtDialogue++;
			StartCoroutine(CheckForFreeCreditNotificationRewards());
			break;
		case NextDialogueEnums.eFreeCreditRewards:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eFreeCreditRewards");
			mNxtDialogue++;
			StartCoroutine(CheckForFreeCreditRewards());
			break;
		case NextDialogueEnums.eAchievementsAutoOpen:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eAchievementsAutoOpen");
			mNxtDialogue++;
			StartCoroutine(CheckForAchievementAutoOpen());
			break;
		case NextDialogueEnums.ePushNotification:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : ePushNotification");
			mNxtDialogue++;
			StartCoroutine(CheckForPushDialogue());
			break;
		case NextDialogueEnums.eSpecialoffers:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eSpecialoffers");
			mNxtDialogue++;
			StartCoroutine(CheckForOfferPacks());
			break;
		case NextDialogueEnums.eAutoChefUpgrade:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eAutoChefUpgrade");
			mNxtDialogue++;
			StartCoroutine(CheckForChefUpgrade());
			break;
		case NextDialogueEnums.eFacebookLogin:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eFacebookLogin");
			mNxtDialogue++;
			StartCoroutine(CheckForFacebookLogin());
			break;
		case NextDialogueEnums.eFriendBeaten:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eFriendBeaten");
			mNxtDialogue++;
			StartCoroutine(CheckForFriendBeaten());
			break;
		case NextDialogueEnums.eNewGameAlert:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eNewGameAlert");
			mNxtDialogue++;
			StartCoroutine(CheckForNewGameAlert());
			break;
		case NextDialogueEnums.eSpecialChefUnlock:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eSpecialChefUnlock");
			mNxtDialogue++;
			StartCoroutine(CheckForSpecialChefUnlock());
			break;
		case NextDialogueEnums.eSpecialSingleChefUnlock:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eSpecialSingleChefUnlock");
			mNxtDialogue++;
			StartCoroutine(CheckForSpecialSingleChefUnlock());
			break;
		case NextDialogueEnums.eGiftTutorial:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eGiftTutorial");
			mNxtDialogue++;
			StartCoroutine(CheckForGiftTutorial());
			break;
		case NextDialogueEnums.eSpecialEvent:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eSpecialEvent");
			mNxtDialogue++;
			StartCoroutine(CheckForSpecialEventAutoPopUp());
			break;
		case NextDialogueEnums.eBoosterUnlock:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eBoosterUnlock");
			mNxtDialogue++;
			StartCoroutine(CheckForBoosterUnlock());
			break;
		case NextDialogueEnums.eAfter220Level:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eAfter220Level");
			mNxtDialogue++;
			StartCoroutine(CheckForMoreLevelsToCome());
			break;
		case NextDialogueEnums.eSubscriptionExpire:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eSubscriptionExpire");
			mNxtDialogue++;
			StartCoroutine(CheckForSubscriptionInfo());
			break;
		case NextDialogueEnums.eSubscriptionDialyLoginGold:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eSubscriptionDialyLoginGold");
			mNxtDialogue++;
			StartCoroutine(CheckForSubscriptionDialyLoginGold());
			break;
		case NextDialogueEnums.eChefTutorialCheck:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eChefTutorialCheck");
			mNxtDialogue++;
			StartCoroutine(CheckForTutorials(true));
			break;
		case NextDialogueEnums.eNewWorldUnlock:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eNewWorldUnlock");
			mNxtDialogue++;
			StartCoroutine(CheckNewWorldUnlock());
			break;
		case NextDialogueEnums.eDeeplinkRewardDialogue:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eDeeplinkRewardDialogue");
			mNxtDialogue++;
			CheckForDeeplinkRewardDialogue();
			break;
		case NextDialogueEnums.eGameSyncDialogue:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eGameSyncDialogue");
			mNxtDialogue++;
			CanDisplaySyncDialogue(true);
			break;
		case NextDialogueEnums.eTeamSelectionFromWorldUnlock:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eTeamSelectionFromWorldUnlock");
			mNxtDialogue++;
			TeamSelectionFromWorldUnlock();
			break;
		case NextDialogueEnums.eJournalDayComplete:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eJournalDayComplete");
			mNxtDialogue++;
			StartCoroutine(JournalAutoOpenCheck());
			break;
		case NextDialogueEnums.eNone:
			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : eNone");
			int levelNumber = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
			if (RYChunkManager.SharedInstance() != null && !RYChunkManager.SharedInstance().CheckForNewWorldOpen(levelNumber))
			{
				mEventBlocker.raycastTarget = false;
			}
			else
			{
				mEventBlocker.raycastTarget = true;
			}

			RYLocalNotificationManager.SharedInstance().ClearAllLocalNotifications("RYLevelMap : PrePointer");
			RYLocalNotificationManager.SharedInstance().CancelAllNotification("RYLevelMap : PrePointer");
			RYSocialItemManager.SharedInstance().ValidateDateForGifts();

			RYUtilities.LogText("RYLevelMapScreeen : PrePointerChecks : RYChunkManager : UpdateLevelPointer");
			if (RYChunkManager.SharedInstance() != null)
			{
				if (!m_isDoneUpdatingLevelPointer)
				{
					RYChunkManager.SharedInstance().UpdateLevelPointer();
					m_isDoneUpdatingLevelPointer = true;
				}
				else
				{
					PointerMoveCompleted();
				}
			}
            m_prePointerCheckExecuting = false;
			break;
		}
	}

	IEnumerator CheckForReferralRewards()
	{
		int installReward = RYReferralLinkManager.SharedInstance().GET_INSTALL_REWARD;
		int referralReward = RYReferralLinkManager.SharedInstance().GET_REFERRAL_REWARD;
		bool canShow = false;
		canShow = (installReward > 0 || referralReward > 0);

		if (canShow)
		{
			yield return mWait02;
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ReferAFriend, UI_STATE);
		}
		else
		{
			PrePointerChecks();
		}
	}

	IEnumerator CheckForFreeCreditNotificationRewards()
	{
		RYAlmeviaExtraDataHolderManager.SharedInstance().CreditGiftThroungRewardNotif(false);
		if(RYAlmeviaExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_LOCALNOTIF != null)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit);
		}
		else if(m_prePointerCheckExecuting)
		{
			PrePointerChecks();
		}
	}

	IEnumerator CheckForFreeCreditRewards()
	{
		if(RYAlmeviaExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT != null)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GiftFromUsRewardCredit);
		}
		else
		{
			PrePointerChecks();
		}
	}
	#region CheckForPushDialogue
	public IEnumerator CheckForPushDialogue()
	{
		int pushStartLevel = RYConfigManager.SharedInstance().getPushStartLevel();
		int pushIntervalLevel = RYConfigManager.SharedInstance().getPushInterval();
		int pushRepeatTime = RYConfigManager.SharedInstance().getPushUIRepeatTime();
		int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		bool push_enabled = RYPushNotificationManager.isNotificationsEnabled();

		bool canShow = false;
		int push_alert_shown = PlayerPrefs.GetInt("push_alert_shown", 0); // 0 or not present, not shown, 1 shown
		int push_alert_shown_count = PlayerPrefs.GetInt("push_alert_shown_count", 0);
		int last_level_push_shown = PlayerPrefs.GetInt("push_alert_last_shown_level", 0);

		bool isAlreadyAllowed = RYPushNotificationManager.isNotificationsEnabled();

		canShow = (!isAlreadyAllowed &&
			push_alert_shown_count < pushRepeatTime &&
			last_level_push_shown < currentLevel &&
			push_alert_shown == 0 &&
			!push_enabled &&
			(currentLevel == pushStartLevel || (currentLevel % (pushStartLevel + pushIntervalLevel)) == 0));

		if (canShow)
		{
			PlayerPrefs.SetInt("push_alert_shown_count", push_alert_shown_count + 1);
			PlayerPrefs.SetInt("push_alert_last_shown_level", currentLevel);
			yield return mWait02;
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.PushNotificationScreen);
		}
		else
		{
			PrePointerChecks();
		}
	}
	#endregion CheckForPushDialogue

	#region CheckForFriendBeaten
	public IEnumerator CheckForFriendBeaten()
	{
		bool m_canShowLeaderBoard = RYConfigManager.SharedInstance().canShowLeaderBoard(RYUserConfigManager.SharedInstance().LevelProgress.Count);

		RYLeaderboardFriendInfo userInfo = RYGamePlayer.SharedInstance().USER_HIGHER_SCORE;
		RYLeaderboardFriendInfo friendInfo = RYGamePlayer.SharedInstance().FRIEND_HIGHER_SCORE;

		if (friendInfo != null && userInfo != null && m_canShowLeaderBoard != false)
		{
			yield return mWait03;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FriendsBeaten);
		}
		else
		{
			PrePointerChecks();
		}
	}
	#endregion CheckForFriendBeaten

	#region New Game Alerts - 1.3.6
	IEnumerator CheckForNewGameAlert()
	{
		if (PlayerPrefs.GetInt("NewGameAlertShownOnce", 0) == 0 &&
			RYConfigManager.SharedInstance().getLevelForNewGameAlert() <= (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) &&
			RYConfigManager.SharedInstance().isNewGameAlertShow())
		{
			PlayerPrefs.SetInt("NewGameAlertShownOnce", 1);
			yield return mWait03;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewGameAlertScreen, 1);
		}
		else
		{
			PrePointerChecks();
		}
	}
	#endregion New Game Alerts - 1.3.6

	#region CheckForRateUs
	public IEnumerator CheckForRateUs()
	{
		int rateusStartLevel = RYConfigManager.SharedInstance().getRateUsStartLevel();
		int rateusIntervalLevel = RYConfigManager.SharedInstance().getRateUsInterval();
		int rateusRewardCount = RYConfigManager.SharedInstance().getRateUsRewardCount();
		int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		int user_has_rated = PlayerPrefs.GetInt("rate_us", 0);

		bool canShow = false;
		if (RYUserConfigManager.SharedInstance().animateLevelCell())
		{
			canShow = (user_has_rated == 0 &&
				(currentLevel == rateusStartLevel || (currentLevel % (rateusStartLevel + rateusIntervalLevel)) == 0));
		}
		if (canShow)
		{
			yield return mWait03;
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RateUs);
		}
		else
		{
			PrePointerChecks();
		}
	}
	#endregion CheckForRateUs

	#region Version Upgrade handling

	public IEnumerator CheckForGenericVersionUpgrade()
	{
		if (RYUserConfigManager.SharedInstance().SHOULD_DISPLAY_VERSION_UPGRADE)
		{
			yield return mWait02;
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL);
		}
		else if (RYUserConfigManager.SharedInstance().IS_VERSION_UPGRADED)
		{
			yield return mWait02;
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(RYUserConfigManager.SharedInstance().VERSION_UPGRADE_SIMPLE_UI_DETAIL);
		}
		else
		{
			PrePointerChecks();
		}
	}

	#endregion Version Upgrade handling

	#region Achievements
	public IEnumerator CheckForAchievementAutoOpen()
	{
		if (RYAlmeviaExtraDataHolderManager.SharedInstance().ShouldShowAchievementDialogue())
		{
			yield return mWait02;
			Dictionary<string, object> data = new Dictionary<string, object>();
			data["from_prepointer"] = true;
			RYUserInterface.UserInterfaceCommunicationData userdata = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, data);
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AchievementUIScreen, userdata);
		}
		else
		{
			PrePointerChecks();
		}
		RYAlmeviaExtraDataHolderManager.SharedInstance().GAME_LAUNCH_NOTIFICATION_ID = -1;
	}
	#endregion Achievements

	#region NEW BOOSTER SCREEN
	public IEnumerator CheckForBoosterUnlock()
	{
		yield return mWait02;
		int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		int boosterId = -1;

		if (RYUserConfigManager.SharedInstance().animateLevelCell())
		{
			boosterId = RYVirtualItemDetailManager.SharedInstance().GetBoosterUnlockedAtLevel(currentLevel);
		}
		if (boosterId != -1)
		{
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewBoosterScreen, boosterId);
		}
		else
		{
			PrePointerChecks();
		}
	}
	#endregion NEW BOOSTER SCREEN

	#region LEVEL INDICATION
	IEnumerator CheckForMoreLevelsToCome()
	{
		float levelLimit = RYConfigManager.SharedInstance().getTotalLevelCount();
		float levelLimitCount = levelLimit / 20;
		int chunkCount = Convert.ToInt32(Mathf.Ceil(levelLimitCount));
		int totalLevelsCount = Mathf.Min(chunkCount, 23);
		totalLevelsCount = totalLevelsCount * 20;
		bool isMaxLevelPlayed = totalLevelsCount == RYAlmeviaExtraDataHolderManager.SharedInstance().LAST_LEVEL_COMPLETED;
		if (RYUserConfigManager.SharedInstance().LevelProgress.Count == totalLevelsCount && isMaxLevelPlayed != false)
		{
			yield return mWait02;
			m_isMoreLevelsIndication = true;
			Dictionary<string, object> uiData = new Dictionary<string, object>();
			uiData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
			uiData["title"] = "more_level_indication_title";
			uiData["desc"] = "more_level_indication_desc";
			uiData["bob_animation_name"] = "encouraging";
			RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(uiData);
			RYAlmeviaExtraDataHolderManager.SharedInstance().LAST_LEVEL_COMPLETED = 0;
		}
		else
		{
			PrePointerChecks();
		}
	}
	#endregion LEVEL INDICATION

	#region Subscription Backed UI
	IEnumerator CheckForSubscriptionInfo()
	{
		Dictionary<string, object> otherdata = new Dictionary<string, object>();
		otherdata.Add("from_prepointer", true);
		string _packName;
		string _LocString;
		#region Pack Expired
		if (RYSubscriptionManager.SharedInstance().CanShowSubscriptionExpiredUI())
		{
			yield return mWait02;
			otherdata.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);
			_packName = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
			_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_timeexpire");
			otherdata.Add("localized_title", string.Format(_LocString, _packName));
			_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_timeexpire");
			otherdata.Add("localized_desc", string.Format(_LocString, _packName));
			RYUserInterface.UserInterfaceCommunicationData dataToPass = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, otherdata);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, dataToPass);
		}
		#endregion Pack Expired
		#region FreeTrial Expired
		else if (RYSubscriptionManager.SharedInstance().CanShowFreeTrialExpiredUI())
		{
			yield return mWait02;
			otherdata.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);
			_packName = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
			_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_freetrialexpire");
			otherdata.Add("localized_title", _LocString);
			_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_freetrialexpire");
			otherdata.Add("localized_desc", string.Format(_LocString, _packName));
			RYUserInterface.UserInterfaceCommunicationData dataToPass = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, otherdata);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, dataToPass);
		}
		#endregion FreeTrial Expired
		#region Subscription Auto-Renew Backed
		else if (RYSubscriptionManager.SharedInstance().CanShowSubscriptnAutoRenewUI())
		{
			yield return mWait02;
			otherdata.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);
			_packName = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
			_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_packrenewd");
			otherdata.Add("localized_title", string.Format(_LocString, _packName));
			_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_packrenewd");
			otherdata.Add("localized_desc", string.Format(_LocString, _packName));
			RYUserInterface.UserInterfaceCommunicationData dataToPass = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, otherdata);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, dataToPass);
		}
		#endregion Subscription Auto-Renew Backed
		else
		{
			PrePointerChecks();
		}
	}
	/// <summary>
	/// on push notification call back, else content is same as CanShowSUbscriptionInfo()
	/// </summary>
	public void DisplayFreeTrialOverUI()
	{
		Dictionary<string, object> otherdata = new Dictionary<string, object>();
		otherdata.Add("from_prepointer", true);
		otherdata.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);

		string _packName = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
		string _LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_freetrialexpire");
		otherdata.Add("localized_title", _LocString);
		_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_freetrialexpire");
		otherdata.Add("localized_desc", string.Format(_LocString, _packName));
		RYUserInterface.UserInterfaceCommunicationData dataToPass = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, otherdata);
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, dataToPass);
	}
	/// <summary>
	/// This UI in all cases cases User can restore the Expired pack via starter-pack UI
	/// </summary>
	public void DisplaySubExpiredUI()
	{
		Dictionary<string, object> otherdata = new Dictionary<string, object>();
		otherdata.Add("from_prepointer", true);
		otherdata.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);

		string _packName = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
		string _LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_timeexpire");
		otherdata.Add("localized_title", string.Format(_LocString, _packName));
		_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_timeexpire");
		otherdata.Add("localized_desc", string.Format(_LocString, _packName));
		RYUserInterface.UserInterfaceCommunicationData dataToPass = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, otherdata);
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, dataToPass);
	}
	/// <summary>
	/// For Subscription Auto Renwed Pack Refresh, 
	/// New Expiry Date will be shown on app resume
	/// </summary>
	public void DisplayAutorenewdUI()
	{
		Dictionary<string, object> otherdata = new Dictionary<string, object>();
		otherdata.Add("from_prepointer", true);
		otherdata.Add("subscriptionPackType", RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE);
		string _packName = RYLocalizationManager.SharedInstance().getLocalizedString(RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_NAME);
		string _LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_header_packrenewd");
		otherdata.Add("localized_title", string.Format(_LocString, _packName));
		_LocString = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_desc_packrenewd");
		otherdata.Add("localized_desc", string.Format(_LocString, _packName));
		RYUserInterface.UserInterfaceCommunicationData dataToPass = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, otherdata);
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionInfo, dataToPass);
	}
	#endregion Subscription Backed UI

	#region Subscription Dialy Reward
	IEnumerator CheckForSubscriptionDialyLoginGold()
	{
		if (RYSubscriptionManager.SharedInstance().GoldAwardCountForCurrentDay() > 0)
		{
			yield return mWait02;
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionDialyLogin);
		}
		else
		{
			PrePointerChecks();
		}
	}
	#endregion Subscription Dialy Reward

	#endregion eventhandlers
}
