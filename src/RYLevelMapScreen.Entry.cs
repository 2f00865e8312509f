/*
 * Runs the level map screen's lifecycle hooks. On entry it decides which icons to show (native ad,
 * refer-friend, special offer), starts the heart pulse and launches config and coroutine work.
 * When the entry animation completes, the rest of the setup waits for the chunk manager's
 * StartGame callback, which runs the sync checks and schedules PrePointerChecks. When a popup
 * closes, the screen refreshes its indicators and offer icon and may show an interstitial after a
 * shop or chef screen that ended without a purchase. Cloud-sync state passes between CheckForSync
 * and CanDisplaySyncDialogue through PlayerPrefs keys and the displayedSyncDialogue field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using MiniJSON;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;

public partial class RYLevelMapScreen : global::Almevia.UserInterface.RYUserInterface
{
    /// <summary>
    /// Sets every icon, flag and animation for this visit first and calls the base implementation
    /// last, so the base class sees the screen fully configured.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        this.m_isDoneUpdatingLevelPointer = false;
        base.StartCoroutine(this.fetchUpdatedAnnouncementConfig());
        this.AnnouncementIndicator.SetActive(RYAnnouncementManager.Instance.ShowIndicator);
        this.iPhonXtapBlockerImage.gameObject.SetActive(RYUtilities.IsDeviceIPhoneX());
        RYAdsManager.SharedInstance().InitilizeNativeAds(base.gameObject.transform.parent);
        this.OnInternetConnected();
        // The level-range config is read as a dictionary whose keys are level numbers held as
        // strings and whose values are booleans. Any other shape leaves KeyofDict empty.
        object adsDisplayDetails = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForNativeAdsInLevelMap);
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        List<string> KeyofDict = new List<string>();
        if (adsDisplayDetails != null)
        {
            dictionary = (adsDisplayDetails as Dictionary<string, object>);
            if (dictionary != null)
            {
                KeyofDict = new List<string>(dictionary.Keys);
            }
        }
        // Adjacent keys, in dictionary enumeration order, form inclusive ranges tested against the
        // next level (LevelProgress.Count + 1). Example: keys "1","10","20" with 4 levels done
        // gives next level 5, which falls in [1,10]; if key "1" maps to true, islevelSet becomes
        // true. With fewer than two keys the body never runs and islevelSet keeps its earlier
        // value.
        for (int i = 0; i < KeyofDict.Count - 1; i++)
        {
            // Convert.ToInt32 throws FormatException if a config key is not numeric.
            int KeyOfFirstIndex = System.Convert.ToInt32(KeyofDict[i]);
            int KeyOfSecondIndex = System.Convert.ToInt32(KeyofDict[i + 1]);
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= KeyOfFirstIndex && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= KeyOfSecondIndex)
            {
                if (System.Convert.ToBoolean(dictionary[KeyofDict[i]]) == true)
                {
                    islevelSet = true;
                    break;
                }
            }
            // Reached when the range misses or its value is false. Later pairs can still set the
            // flag to true and break.
            islevelSet = false;
        }

        // A missing value for "native ads required" counts as false.
        object inInfo = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eNativeAdsRequiredInLevelMap);
        bool flag2 = inInfo != null && Convert.ToBoolean(inInfo);
        // The native ad icon needs all three: an ad available for the level map area, the config
        // switch on, and the player's level inside an enabled range.
        if (RYNativeAdsManager.SharedInstance().isNativeAdsAvailable(AdsDisplayArea.eNativeAdsOnLevelMap) && flag2 != false && islevelSet)
        {
            adsIndex = RYNativeAdsManager.SharedInstance().GetNativeAdsIndex(AdsDisplayArea.eNativeAdsOnLevelMap);
            RYNativeAdsLoadandCache nativeAdsDetails = RYNativeAdsManager.SharedInstance().GetNativeAdsDetails(adsIndex, AdsDisplayArea.eNativeAdsOnLevelMap);
            // The button appears only once the icon image has loaded. Otherwise it stays hidden
            // for this visit.
            if (nativeAdsDetails.isIconImageLoaded())
            {
                mNativeAdsButton.gameObject.SetActive(true);
                mNativeAdsButton.GetComponent<Image>().sprite = nativeAdsDetails.GetIconImage();
            }
            else
            {
                mNativeAdsButton.gameObject.SetActive(false);
            }
        }
        else
        {
            mNativeAdsButton.gameObject.SetActive(false);
        }

        mSpecialEventButton.gameObject.SetActive(false);
        this.isSpecialEventIconDisplay = false;
        this.mSpecialEventIndicator.gameObject.SetActive(false);
        // Snapshot of the purchase count at entry. OnPopUpClosed compares it with a fresh count to
        // tell whether a shop popup ended in a purchase.
        this.iapCountOfStart = RYUserConfigManager.SharedInstance().GetIAPCount();
        // "SetValue" defaults to 1, so the auto team-selection coroutine starts on the first
        // visit. Storing 0 in PlayerPrefs keeps it from starting again on later visits.
        if (PlayerPrefs.GetInt("SetValue", 1) == 1)
        {
            base.StartCoroutine(autoOpenTeamSelectionForChefUpgrade());
            PlayerPrefs.SetInt("SetValue", 0);
        }
        RYLocalizationManager.SharedInstance().SetTextMat(this.currentEnergyText, FontMatType.eBlackBorder, null);
        this.mExclamationMarkOnReferFriendButton.gameObject.SetActive(false);
        bool flag3 = RYUtilityManagerController.ShouldEnableReferFriend();
        // The refer-friend feature needs both the config switch and the local enable check.
        bool flag4 = Convert.ToBoolean(RYConfigManager.SharedInstance().checkReferFriendFeatureRequired()) && flag3;
        int num4 = Convert.ToInt32(RYConfigManager.SharedInstance().getLevelForWhichReferFriendFeatureRequired());
        // Example: the config requires level 8 and 7 levels are done, so 7 + 1 >= 8 and the button
        // is shown.
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= num4 && flag4)
        {
            this.mReferFriendButton.gameObject.SetActive(true);
            this.isReferFriendIconDisplay = true;
            // Scale is restored to one and the animation counter reset to zero before
            // ReferFriendSpineAnimation starts, so each visit begins from the same state.
            this.mReferFriendButton.transform.localScale = Vector3.one;
            this.mReferFriendSpine.AssignGiftLevelMapProperties();
            this.mReferFriendSpine.PlaySpineAnimation("idle", true, null);
            this.m_referFriendAnimCount = 0;
            base.StartCoroutine(this.ReferFriendSpineAnimation());
        }
        else
        {
            this.mReferFriendButton.gameObject.SetActive(false);
            this.isReferFriendIconDisplay = false;
        }
        this.LoadChefSpineAsset();
        // Set before the heart pulse starts.
        this.isAnimating = true;
        this.StartHeartAnimation();
        this.m_TipsString.text = RYLocalizationManager.SharedInstance().getLocalizedString("downloading_new_content");
        this.m_textNew.text = RYLocalizationManager.SharedInstance().getLocalizedString("newgamealert_icon_new");
        this.m_isHelpUIFromTutorials = false;
        // Recomputed on each entry; OnPopUpClosed recomputes it again.
        this.isChefBoxShow = RYUserConfigManager.SharedInstance().CanShowChefBox();
        this.CheckForUnlimitedLives();
        this.m_specialOfferBOBSpine.gameObject.SetActive(false);
        this.m_specialOfferMelonSpine.gameObject.SetActive(false);
        this.CheckForCustomMaxAttempts();
        this.UpdateSuppotCount(PlayerPrefs.GetInt("CustomerSupportMailCount", 0));
        mSpecialEventStarsParent.SetActive(false);
        SetRoundRobinStatus();
        RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = false;
        CheckSpecialEvent();
        OnSubscriptionInitialized();
        SetSubscriptionHeartUI();
        base.OnDialogueEntryAnimationStarted();
    }
	
    /// <summary>
    /// DOKill(false) stops running tweens on the heart without completing them. Without it, a
    /// second entry would start another endless pulse on top of the first.
    /// </summary>
    private void StartHeartAnimation()
    {
        HeartImage.DOKill(false);
        IncreaseHeartSize();
    }

    /// <summary>
    /// IncreaseHeartSize and DecreaseHeartSize restart each other through OnComplete, forming an
    /// endless loop. Each cycle scales to 1.15 over 0.5 s and back to 1 over 1 s, 1.5 s in total;
    /// only DOKill ends it.
    /// </summary>
    private void IncreaseHeartSize()
    {
        HeartImage.DOScale(1.15f, 0.5f).OnComplete(new TweenCallback(this.DecreaseHeartSize));
    }

    private void DecreaseHeartSize()
    {
        HeartImage.DOScale(1f, 1f).OnComplete(new TweenCallback(this.IncreaseHeartSize));
    }

    /// <summary>
    /// An index of -1 means no offer should open by itself, and PrePointerChecks runs at once.
    /// Otherwise the coroutine waits mWait02, opens that offer as an auto launch and records the
    /// round-robin date instead.
    /// </summary>
    private IEnumerator CheckForOfferPacks()
    {
        bool displayedOfferUI = false;
        int specialOfferIndex = RYSpecialOfferManagerBundle.SharedInstance().GetIndexOfSpecialOfferToAutoDisplay();
        if (specialOfferIndex > -1)
        {
            yield return mWait02;
            displayedOfferUI = true;
            OnClickSpecialOffersButtonAutoLaunch(true, specialOfferIndex);
        }

        if(displayedOfferUI==false)
            PrePointerChecks();

        else
        {
            // The local date at midnight, formatted by the current culture, is stored so the
            // round-robin offer is tied to today's date.
            string dateString = DateTime.Now.Date.ToString();
            PlayerPrefs.SetString("RoundRobinDateString", dateString);
            m_roundRobinShown = true;
        }
    }

    /// <summary>
    /// Opens the ad popup for the adsIndex chosen during entry.
    /// </summary>
    public void OnClickAdsButton()
    {
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        dictionary["ads_index"] = adsIndex;
        dictionary["ads_display_area"] = AdsDisplayArea.eNativeAdsOnLevelMap;
        RYUserInterface.UserInterfaceCommunicationData inData = new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, dictionary);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AdsDisplayPopUp, adsIndex);
    }

    private void CheckForCustomMaxAttempts()
    {
        RYRobinHoodEventManager.SharedInstance().CheckForCustomMaxAttempts();
    }

    /// <summary>
    /// Combo offers use the melon spine with combo skins, and every other offer type uses the BOB
    /// spine. Exactly one of the two is active afterwards.
    /// </summary>
    private void SetUpSpecialOfferSpine()
    {
        if (RYSpecialOfferManagerBundle.SharedInstance().LevelmapOfferToShow().mOfferType==RYSpecialOfferManagerBundle.OfferType.eCombos)
        {
            m_specialOfferBOBSpine.gameObject.SetActive(false);
            m_specialOfferMelonSpine.gameObject.SetActive(true);
            m_specialOfferMelonSpine.AssignSpecialOfferUIProperties();
            m_specialOfferMelonSpine.PlayAnimation(RYSpecialOfferManagerBundle.SharedInstance().GetComboPackSkinName(false, true), RYSpecialOfferManagerBundle.SharedInstance().GetComboPackSkinName(true, false));
        }
        else
        {
            m_specialOfferBOBSpine.gameObject.SetActive(true);
            m_specialOfferMelonSpine.gameObject.SetActive(false);
            m_specialOfferBOBSpine.AssignSpecialOfferUIProperties();
            m_specialOfferBOBSpine.PlayAnimation(RYSpecialOfferManagerBundle.SharedInstance().GetSpecialOfferAnimationName(), RYSpecialOfferManagerBundle.SharedInstance().GetSpecialOfferSkinName());
        }
    }

    /// <summary>
    /// Clears the level-map flag for the offer being shown, then raises the offer event so
    /// listeners can update.
    /// </summary>
    public void HideSpecialOfferIcon()
    {
        RYSpecialOfferManagerBundle.SharedInstance().IS_OFFER_SHOWING_LEVELMAP = false;
        GameEventManager.Instance.onEventOfferPackShow();
        isSpecialOfferShow = false;

    }

    /// <summary>
    /// An auto launch bypasses m_canTakeButtonsClick, so it works while taps are blocked. The
    /// level-map offer timer is paused here; entry and OnPopUpClosed resume it.
    /// </summary>
    public void OnClickSpecialOffersButtonAutoLaunch(bool isFromAutoLaunch,int offerIndex)
    {
        if (!(this.m_canTakeButtonsClick || isFromAutoLaunch))
        {
            return;
        }
        RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = true;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
        RYAnalyticsEventManager.SharedInstance().ButtonTaps("StarterPack Button");
        this.ResetAnimation();
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        // The "auto_launch" key exists only for automatic opens. Its absence marks a tap.
        if (isFromAutoLaunch)
        {
            dictionary.Add("auto_launch", true);
        }
        dictionary.Add("offer_index", offerIndex);
        RYUserInterface.UserInterfaceCommunicationData inData= new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral,dictionary);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialOfferBundle, inData);
    }

    /// <summary>
    /// Requires m_canTakeButtonsClick, like the other button handlers in this file.
    /// </summary>
    public void OnClickSpecialOffersButton()
    {
        if (!this.m_canTakeButtonsClick)
        {
            return;
        }
        RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = true;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
        RYAnalyticsEventManager.SharedInstance().ButtonTaps("StarterPack Button");
        this.ResetAnimation();
        Dictionary<string, object> dictionary = new Dictionary<string, object>();
        // The tap opens the last offer. Example: 3 current offers give index 2; no offers give -1.
        dictionary.Add("offer_index", RYSpecialOfferManagerBundle.SharedInstance().GetCurrentOfferCount()-1);
        RYUserInterface.UserInterfaceCommunicationData inData= new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral,dictionary);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialOfferBundle, inData);
    }

    /// <summary>
    /// Clears the "enable_gc_login" flag before the login test, so it triggers at most one sync
    /// check even when Game Center is not logged in.
    /// </summary>
    private void CheckLoginToGameCenter()
    {
        int int2 = PlayerPrefs.GetInt("enable_gc_login", 0);
        if (int2 == 1)
        {
            PlayerPrefs.SetInt("enable_gc_login", 0);
            if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn())
            {

                CheckForSync();

            }
        }
    }

    /// <summary>
    /// Continues only while the player has not pressed sync continue and "should_check_sync" is 1.
    /// It also needs either a Facebook user or a Game Center id.
    /// </summary>
    public void CheckForSync()
    {
        int int2 = PlayerPrefs.GetInt("sync_continue_clicked", 0);
        bool flag = PlayerPrefs.GetInt("should_check_sync", 0) == 1;
        displayedSyncDialogue = false;
        if (int2 != 1)
        {
            if (flag)
            {
                bool flag2 = (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null) || (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);
                if (flag2)
                {
                    // CheckBestGame answers through this callback. On success, the "quick_data"
                    // string is parsed as JSON and the cloud level, stars and gold are stored in
                    // PlayerPrefs for CanDisplaySyncDialogue to read.
                    RYServerInterface.SharedInstance().CheckBestGame(delegate (RYServerResponse resp)
                    {
                        if (resp.m_status == eResponseStatus.Success)
                        {
                            if (resp.m_data != null)
                            {
                                Dictionary<string, object> dictionary = resp.m_data as Dictionary<string, object>;
                                if (dictionary != null && dictionary.ContainsKey("quick_data"))
                                {
                                    Dictionary<string, object> dictionary2 = (Dictionary<string, object>)Json.Deserialize(dictionary["quick_data"].ToString());
                                    if (dictionary2 != null)
                                    {

                                        // "level" is read without a key check, so a quick_data
                                        // missing it throws KeyNotFoundException. "star" and
                                        // "gold" default to 0.
                                        int @int = Convert.ToInt32(dictionary2["level"]);
                                        int int3 = (!dictionary2.ContainsKey("star")) ? 0 : Convert.ToInt32(dictionary2["star"]);
                                        int int4 = (!dictionary2.ContainsKey("gold")) ? 0 : Convert.ToInt32(dictionary2["gold"]);
                                        PlayerPrefs.SetInt("GameSync_HasCloudProgress", 1);

                                        PlayerPrefs.SetInt("GameSync_CloudLevel", @int);
                                        PlayerPrefs.SetInt("GameSync_Stars", int3);
                                        PlayerPrefs.SetInt("GameSync_GOldBars", int4);
                                    }
                                }
                            }
                        }
                        else if (resp.m_status == eResponseStatus.Failure)
                        {
                            // On a failed response, the local progress is posted to the server
                            // instead.
                            RYGameSyncManager.SharedInstance().PostUserProgressToServer();
                        }
                    });
                }
                // displayedSyncDialogue was reset above, so this call runs on every path that
                // reaches here. It reads GameSync_HasCloudProgress as stored when it runs, which
                // can be before this request's callback has written it.
                if (!displayedSyncDialogue)
                {
                    CanDisplaySyncDialogue();
                }

            }
        }
    }

    /// <summary>
    /// Shows the sync dialogue only when continue was not pressed, the current UI is the level map,
    /// the player has a Facebook or Game Center identity, and cloud progress is flagged. When
    /// fromPrePointer is true and no dialogue is shown, control passes back to PrePointerChecks.
    /// </summary>
    public void CanDisplaySyncDialogue(bool fromPrePointer = false)
    {
        int int2 = PlayerPrefs.GetInt("sync_continue_clicked", 0);
        int int3 = PlayerPrefs.GetInt("GameSync_HasCloudProgress", 0);
        RYUserInterface currentInterface = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
        bool flag3 = int2 != 1 && currentInterface != null && currentInterface.UI_STATE == UserInterfaceStates.LevelMap;
        bool flag = (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYFacebookManager.SharedInstance().CurrentUser != null) || (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() && RYGameCenterManager.SharedInstance().GetGameCenterId() != null);
        if (flag && flag3 != false)
        {
            if (int3 == 1)
            {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                dictionary["alert_type"] = SimpleAlertTypes.eGameSyncDialogue;
                // The dictionary selects the sync alert type and the BOB animation for the simple
                // dialogue.
                dictionary["bob_animation_name"] = "choose_01";
                displayedSyncDialogue = true;
                RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
            }
            else if (fromPrePointer)
            {
                PrePointerChecks();
            }
        }
        else
        {
            // Without a login or the level map showing, the cloud-progress flag is cleared. A
            // later call then shows nothing until CheckForSync stores fresh data.
            PlayerPrefs.SetInt("GameSync_HasCloudProgress", 0);
            if (fromPrePointer)
            {
                PrePointerChecks();
            }
        }
    }

    /// <summary>
    /// Loads the chef skeleton data once more than two levels are done, for example a count of 3.
    /// </summary>
    private void LoadChefSpineAsset()
    {
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count > 2)
        {
            RYCellDisplayManager.SharedInstance().getUIBobSpineData().GetSkeletonData(false);
        }
    }

    /// <summary>
    /// Starts level map music only if it is not already playing, so returning from a popup does not
    /// restart the track. Everything inside the StartGame callback waits for that coroutine, while
    /// the pay-gate loop and manager calls below run at once.
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        base.OnDialogueEntryAnimationCompleted();
        if (!RYSoundManager.SharedInstance().IsBGMusicPlaying(AudioClips.level_map))
        {
            RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, true, 0f, 0.6f);
        }
        RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(false);
        this.CheckForRewardsByReferral();
        base.StartCoroutine(RYChunkManager.SharedInstance().StartGame(delegate (bool resp)
        {
            // OnEnable is called directly here to rerun its setup after chunks have loaded.
            this.OnEnable();
            bool flag = RYConfigManager.SharedInstance().checkForOnlineSupport();
            if (flag)
            {
                RYServerInterface.SharedInstance().CheckRepetiveNetwork();
            }
            CheckForSync();
            this.CheckLoginToGameCenter();
            // Records the city title position once chunk loading has finished.
            this.m_CityTitleTextPos = this.m_CityTitleText.transform.position;

            // Rate-us becomes the next dialogue unless the player arrived from a new world unlock.
            if (!this.m_fromNewWorldUnlock)
            {
                mNxtDialogue = NextDialogueEnums.eRateUs;
            }
            // CancelInvoke drops any pending PrePointerChecks, so only one call is queued; it
            // fires 0.5 s later.
            base.CancelInvoke("PrePointerChecks");
            base.Invoke("PrePointerChecks", 0.5f);
            this.ResetAnimation();
            this.StartAnimation();
        }));
        // Reveals the pay-gate sprite for each gate at or below the next level. Example: next
        // level 31 with gates [20, 40] reveals only gate 20.
        int count = RYUserConfigManager.SharedInstance().LevelProgress.Count+1;
        List <int> payGateLevel = RYPayGateManager.SharedInstance().PayGateLevel();
        for (int i = 0; i < payGateLevel.Count; i++)        // will show up the payGateCollectible sprite
        {
            if (count >= payGateLevel[i])
            {
                RYChunkManager.SharedInstance().checkForShowPlayGateSprite(payGateLevel[i]);
            }
        }
        RYRobinHoodEventManager.SharedInstance().SendUserEvent();
        RYSpecialOfferManagerBundle.SharedInstance().CheckForSpecialOffers();
        WatchSDK_UI.SharedInstance().SendAppleWatchDeviceToken();
        RYLocalNotificationDetails.SharedInstance();
        // The one-shot prompt flag is cleared before the login dialogue opens, so the prompt is
        // shown once.
        if (RYAlmeviaExtraDataHolderManager.SharedInstance().SHOULD_DISPLAY_SUBSCRIPTION_LOGIN_PROMPT)
        {
            RYAlmeviaExtraDataHolderManager.SharedInstance().SHOULD_DISPLAY_SUBSCRIPTION_LOGIN_PROMPT = false;
            RYSubscriptionManager.SharedInstance().DisplaySubscriptionLoginDialogue();
        }
    }

    /// <summary>
    /// Updates the highlight at once from the cached reward values, then again if the fetch reports
    /// success.
    /// </summary>
    private void CheckForRewardsByReferral()
    {
        RYReferralLinkManager.SharedInstance().FetchCreditRewards(delegate (bool resp)
        {
            if (resp)
            {
                this.CheckForReferralNotificationHighlight();
            }
        });
        this.CheckForReferralNotificationHighlight();
    }

    private void CheckForReferralNotificationHighlight()
    {
        // The exclamation mark shows while either the install reward or the referral reward is
        // above zero.
        if (RYReferralLinkManager.SharedInstance().GET_INSTALL_REWARD > 0 || RYReferralLinkManager.SharedInstance().GET_REFERRAL_REWARD > 0)
        {
            this.mExclamationMarkOnReferFriendButton.gameObject.SetActive(true);
        }
        else
        {
            this.mExclamationMarkOnReferFriendButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// After the first check, the loop only waits mWait1Sec each pass. It runs until the coroutine
    /// is stopped.
    /// </summary>
    private IEnumerator executeEveryOneMin()
    {
        if (RYGiftManager.SharedInstance().IsTimedGiftBoxIsAvailable())
        {
            int num = RYGiftManager.SharedInstance().LAST_GIFT_LEVEL;
        }
        for (; ; )
        {
            yield return this.mWait1Sec;
        }
    }

    /// <summary>
    /// Opens the Facebook inbox only while taps are accepted; ResetAnimation runs before the popup
    /// opens.
    /// </summary>
    public void onClickFbMsgButton()
    {
        if (this.m_canTakeButtonsClick)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            this.ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBMessageInBox, null);
        }
    }

    /// <summary>
    /// Same tap gate and sequence as the other buttons, opening the announcements UI.
    /// </summary>
    public void onClickAnnouncementButton()
    {
        if (m_canTakeButtonsClick)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            this.ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.Annoucements, null);
        }

    }

    /// <summary>
    /// Same tap gate and sequence, opening the Facebook invite dialogue.
    /// </summary>
    public void onClickFbInviteButton()
    {
        if (this.m_canTakeButtonsClick)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false, 0f, 1f, 1f);
            this.ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBInviteDialogue, null);
        }
    }

    /// <summary>
    /// "n0" adds group separators and no decimals in the current culture; for example 12345 becomes
    /// "12,345" in en-US. The icon's scale is reset to one after each punch, so repeated updates do
    /// not leave it off-size.
    /// </summary>
    private void UpdateStarsCurrency(long totalStars)
    {
        if (StarCurrencyText != null)
        {
            StarCurrencyText.text = totalStars.ToString("n0");
        }

        m_starCurrencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f)
        .OnComplete(() =>
        {
            m_starCurrencyIcon.transform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// Same formatting and punch-and-reset as the star counter, for gold bars.
    /// </summary>
    private void UpdateGoldCurrency(long totalGoldbars)
    {
        if(GoldCurrencyText!=null)
        {
            GoldCurrencyText.text = totalGoldbars.ToString("n0");
        }
        m_goldCurrencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f)
        .OnComplete(() =>
        {
            m_goldCurrencyIcon.transform.localScale = Vector3.one;
        });
    }
    /// <summary>
    /// Writes the same value to both energy labels so they stay in step.
    /// </summary>
    private void EventSetEnergyText(string value)
    {
        currentEnergyText.text = value;
		m_Heart_Sub_Value_text.text = value;
    }

    /// <summary>
    /// A null or empty timer string means energy is full. The heart button is disabled and the
    /// localized "full" text is shown in place of a countdown.
    /// </summary>
    private void EventSetEnergyTimerText(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            HeartButton.interactable = false;
            timeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("full");
        }
        else
        {
            HeartButton.interactable = true;
            timeText.text = value;
        }
    }

    /// <summary>
    /// Runs each time a popup closes over the level map; inData names the closing screen and may
    /// carry extra data.
    /// </summary>
    public override void OnPopUpClosed(RYUserInterface.UserInterfaceCommunicationData inData)
    {
        this.mProgressButton.SetActive(false);
        this.mExtraLevelButton.SetActive(false);
        this.AnnouncementIndicator.SetActive(RYAnnouncementManager.Instance.ShowIndicator);
        // A fresh purchase count, compared with iapCountOfStart below to detect a purchase made in
        // the popup.
        this.iapCountOfStartOnPopUpClosed = RYUserConfigManager.SharedInstance().GetIAPCount();
        RYSpecialOfferManagerBundle.SharedInstance().PAUSE_TIMER_LEVELMAP = false;
        // The offer icon is hidden by scaling it to zero, not by deactivating it.
        if (CanShowSpecialOfferIcon(false))
        {
            SetUpSpecialOfferSpine();
            GameEventManager.Instance.onEventOfferPackShow();
            this.SpecialOfferButton.gameObject.transform.localScale = Vector3.one;
        }
        else
        {
            this.SpecialOfferButton.gameObject.transform.localScale = Vector3.zero;
        }

        RYEnvtCamController.SharedInstance().resetValues();
        this.isChefBoxShow = RYUserConfigManager.SharedInstance().CanShowChefBox();

        // The Game Center and sync checks are skipped only when team selection with goal closes
        // with data.
        bool flag4 = true;
        if (inData != null)
        {
            UserInterfaceStates sourceState = inData.mSourceState;
            if (sourceState == UserInterfaceStates.TeamSelectionWithGoal)
            {
                if (inData.mOtherData != null)
                {
                    flag4 = false;
                }
            }
        }

        if (flag4)
        {
            CheckLoginToGameCenter();
            CheckForSync();

        }
        CheckForUnlimitedLives();
        this.StartAnimation();
        RYChunkManager.SharedInstance().UpdateFbData();
        RYChunkManager.SharedInstance().EventAfterGiftClameClosed();

        // A "sucessfulUnlock" of 1 from any screen except the chef screen reveals the pay-gate
        // sprites and presses the current level after a short wait.
        if (inData != null && inData.mOtherData != null && inData.mSourceState != UserInterfaceStates.ChefDescriptionScreen)
        {
            // The cast throws InvalidCastException if mOtherData is not a Dictionary<string,
            // object>.
            Dictionary<string, object> dictionary = (Dictionary<string, object>)inData.mOtherData;
            if (dictionary.ContainsKey("sucessfulUnlock"))
            {
                int num = Convert.ToInt32(dictionary["sucessfulUnlock"]);
                if (num == 1)
                {
                    int count = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
                    List<int> payGateLevel = RYPayGateManager.SharedInstance().PayGateLevel();
                    for (int i = 0; i < payGateLevel.Count; i++)        // will show up the payGateCollectible sprite
                    {
                        if (count >= payGateLevel[i])
                        {
                            RYChunkManager.SharedInstance().checkForShowPlayGateSprite(payGateLevel[i]);
                        }
                    }
                    base.StartCoroutine(autoClickOnLevel());
                }
            }

        }

        // From the chef screen, "Ads_Display" 1 sets isChefButtonClosed, and any other number
        // clears it. A missing key leaves the previous value.
        if (inData != null && inData.mOtherData != null && inData.mSourceState == UserInterfaceStates.ChefDescriptionScreen)
        {
            Dictionary<string, object> dictionary = (Dictionary<string, object>)inData.mOtherData;
            if (dictionary.ContainsKey("Ads_Display"))
            {
                if (Convert.ToInt32(dictionary["Ads_Display"]) == 1)
                    isChefButtonClosed = true;
                else
                    isChefButtonClosed = false;
            }
        }

        //In App Purchase Ads
        object inInfo = null;
        bool flagInitial = false;

        // A missing config value counts as false. The result is stored in AdsRequiredInIap.
        m_adDisplayDetails = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eInterestitialAdsRequiredInIapGold);
        AdsRequiredInIap = m_adDisplayDetails != null && Convert.ToBoolean(m_adDisplayDetails);

        inInfo = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eInterestitialAdsRequiredInChefScreen);
        flagInitial = (inInfo != null && Convert.ToBoolean(inInfo));

        // The interstitial plays after the gold shop closes only with no new purchase, the config
        // switch on, the last purchase not failed, and an ad available. Example: iapCountOfStart 2
        // with a count still 2 shows the ad; a count of 3 shows none.
        if (inData != null && inData.mSourceState == UserInterfaceStates.ShopGoldbarUIScreen && iapCountOfStart == iapCountOfStartOnPopUpClosed && AdsRequiredInIap && !RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL)
        {
            if (RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen))
            {
                RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, delegate (bool response, bool value)
                {
                    // "music_enabled" defaults to 1, so music is restarted after the ad unless the
                    // player turned it off.
                    bool flag5 = (PlayerPrefs.GetInt("music_enabled", 1) == 0) ? false : true;
                    if (flag5)
                    {
                        PlayerPrefs.SetInt("music_enabled", 1);
                        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
                    }
                    // The ad interaction is logged only when the callback reports true.
                    if (response)
                    {
                        RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen);
                    }
                }, AdsDisplayArea.eInterestitialInIAPScreen, "Levelmap_IAP_GoldCancel");
            }
        }
        else if (inData != null && inData.mSourceState == UserInterfaceStates.ShopStarUIScreen && iapCountOfStart == iapCountOfStartOnPopUpClosed && AdsRequiredInIap && !RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL)
        {
            // Same rules and callback as the gold branch, for the star shop, with its own
            // placement tag.
            if (RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen))
            {
                RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, delegate (bool response, bool value)
                {
                    bool flag5 = (PlayerPrefs.GetInt("music_enabled", 1) == 0) ? false : true;
                    if (flag5)
                    {
                        PlayerPrefs.SetInt("music_enabled", 1);
                        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
                    }
                    if (response)
                    {
                        RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInIAPScreen);
                    }
                }, AdsDisplayArea.eInterestitialInIAPScreen, "Levelmap_IAP_StarCancel");
            }
        }

        if (inData != null && inData.mOtherData != null && inData.mSourceState == UserInterfaceStates.ChefDescriptionScreen)
        {
            // The chef-screen interstitial needs the config switch, the close flag set from
            // "Ads_Display", and no chef purchase made in that screen.
            if (flagInitial && isChefButtonClosed && !RYAdsManager.SharedInstance().IS_CHEF_PURCHASED_IN_CHEFSCREEN && RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInChefScreen))
            {
                RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eInterstitial, delegate (bool response, bool value)
                {
                    bool flag5 = (PlayerPrefs.GetInt("music_enabled", 1) == 0) ? false : true;
                    if (flag5)
                    {
                        PlayerPrefs.SetInt("music_enabled", 1);
                        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
                    }
                    if (response)
                    {
                        RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eInterstitial, AdsDisplayArea.eInterestitialInChefScreen);
                    }
                }, AdsDisplayArea.eInterestitialInChefScreen, "Levelmap_ChefScreen");
            }


        }
        // The chef-purchase flag is cleared after every close, so it affects only the close that
        // follows it.
        RYAdsManager.SharedInstance().IS_CHEF_PURCHASED_IN_CHEFSCREEN = false;
        // The baseline moves to the current count, so a purchase seen now does not block ads on
        // later closes.
        this.iapCountOfStart = this.iapCountOfStartOnPopUpClosed;
        CheckForReferralNotificationHighlight();
        OnSubscriptionInitialized();
        // The base implementation runs last, after all level-map state above is refreshed.
        base.OnPopUpClosed(inData);
    }

    /// <summary>
    /// Waits mWait07, then presses the player's current level as if tapped.
    /// </summary>
    private IEnumerator autoClickOnLevel()
    {
        yield return mWait07;
        LevelPressed(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
    }
}
