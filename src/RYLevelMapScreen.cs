/*
 * Runs the level map screen's top and bottom bars, currency and energy labels, spin button, and
 * special event button, star row and indicator. OnEnable subscribes its handlers to
 * GameEventManager, fills the labels with current values, starts map music when the preference
 * allows, and applies panel offsets for some devices. The spin button and the special event check
 * both need the "current_time_new" PlayerPrefs key; without it they listen for
 * EventServerTimeUpdated and react once server time arrives. When a special event expires, both
 * the timer-complete handler and CheckSpecialEvent can show a "time over" info dialogue, set
 * m_fromTimeExpiredDialoge and delete the event. Stars for multi-stage events are placed and
 * filled from the saved selected stage.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Almevia;
using Almevia.UserInterface;
using TMPro;

public partial class RYLevelMapScreen : RYUserInterface
{
    [SerializeField] private Image iPhonXtapBlockerImage;
    [SerializeField] Button mNativeAdsButton;
    [SerializeField] Button mSpecialEventButton;
    [SerializeField] GameObject mSpecialEventIndicator;
    [SerializeField] TextMeshProUGUI mSpecialEventIndicatorText;
    [SerializeField] TextMeshProUGUI mSpecialEventNameText;
    [SerializeField] Image mSpecialEventButtonImage;
    [SerializeField] Image mSpecialEventNamePanelImage;
    [SerializeField] GameObject mSpecialEventStarsParent;
    /// <summary>
    /// SetUpStarsOnAssetBundleLoad reads indices 0 to 2 whenever an event has more than one stage,
    /// so this array needs at least three images.
    /// </summary>
    [SerializeField] Image[] mSpecialEventStars;
    [SerializeField] public Image mEventBlocker;
    [SerializeField] TextMeshProUGUI mSpecialEventTimer;
    [SerializeField] RYSpineLevelMapGiftBoxUI mReferFriendSpine;
    [SerializeField] GameObject mFreeSpinAvailableIndicator;
    [SerializeField] GameObject mFreeSpinAvailableHandIndicator;
    [SerializeField] Button mSpinButton;
    [SerializeField] GameObject mTimerBackground;
    [SerializeField] Button starButton;
    [SerializeField] Button mReferFriendButton;
    [SerializeField] Button GoldButton;
    
    [SerializeField] Button HeartButton;
    [SerializeField] RectTransform HeartImage;
    [SerializeField] Image MeButton;
    [SerializeField] Button SettingButton;
    [SerializeField] Button AchivementButton;
    [SerializeField] GameObject AchievementButtonCountParent;
    [SerializeField] TextMeshProUGUI AchievementButtonCountText;
    [SerializeField] Button SupportButton;
    [SerializeField] GameObject SupportButtonCountParent;
    [SerializeField] TextMeshProUGUI SupportButtonCountText;
    [SerializeField] Button FBMsgButton;
    [SerializeField] GameObject AnnouncementIndicator;    
    [SerializeField] TextMeshProUGUI FbMsgButtonCountText;
    [SerializeField] TextMeshProUGUI mFreeSpinText;
    [SerializeField] TextMeshProUGUI mTimer;
    [SerializeField] TextMeshProUGUI mTimerText;
    [SerializeField] TextMeshProUGUI currentEnergyText;
    [SerializeField] TextMeshProUGUI timeText;
    [SerializeField] TextMeshProUGUI StarCurrencyText;
    [SerializeField] TextMeshProUGUI GoldCurrencyText;
    [SerializeField] GameObject mProgressButton;
    [SerializeField] GameObject mExtraLevelButton;
    [SerializeField] Button SpecialOfferButton;
    [SerializeField] Button FBButton;
    [SerializeField] RYSpineUISocialLogin FBButtonSpine;

    [SerializeField] TextMeshProUGUI m_CityTitleText;
    [SerializeField] GameObject m_SplashScreen;
    [SerializeField] public Image mSplashImage;
    [SerializeField] GameObject[] m_LoadingBlocks;
    // Unlimited Lives Icon
    [SerializeField] TextMeshProUGUI m_unlimitedText;
    [SerializeField] TextMeshProUGUI m_unlimitedLivesTimerText;

    private Vector3 m_CityTitleTextPos;

    [SerializeField] TextMeshProUGUI m_specialOfferTimerText;
    [SerializeField] private RYSpineUISpecialOfferBOB m_specialOfferBOBSpine;
    [SerializeField] private RYSpineUISpecialOfferMelon m_specialOfferMelonSpine;

    [SerializeField] TextMeshProUGUI m_TipsString;
    [SerializeField] TextMeshProUGUI m_loadingPercentageValue;
    [SerializeField] TextMeshProUGUI m_loadingCountWithOutOfCount;
    private bool m_canTakeButtonsClick = true;

    private bool isAnimating = true;
    private bool isEventOffershow;
    private bool isSpecialOfferShow;
    private bool isChefBoxShow;
    private bool isFBShow = true;

    [SerializeField] private GameObject m_goldCurrencyIcon;
    [SerializeField] private GameObject m_starCurrencyIcon;

    [SerializeField] private GameObject m_ScreenShotButtonEnglish;
    [SerializeField] private GameObject m_ScreenShotButtonOther;
    [SerializeField] private GameObject m_JournalButton;
    private bool isNameAnimating;

    [SerializeField] private RectTransform m_topPanelLevelMap;
    [SerializeField] private RectTransform m_bottomPanelChefHat;
    private bool m_isHelpUIFromTutorials;
    private bool m_roundRobinShown;
    /// <summary>
    /// When true and the special event bundle load fails, AssetBundleLoadSuccess clears it and runs
    /// PrePointerChecks again; a successful load also clears it.
    /// </summary>
    private bool m_specialEventPrePointerMove;
    /// <summary>
    /// Set to true by AssetBundleLoadSuccess when the special event bundle fails to load.
    /// </summary>
    private bool m_isSpecialEventAssetBundleDownloadError;
    private bool m_shouldShowTeamSelection;
    private bool isDialogueDisplayed;
    private bool m_simpleDialogueClosePressed;
    private bool m_fromSpecialEventAutoOpen;

    #region ECommerece
    private UserInterfaceStates m_offerScreen;
    #endregion

    [SerializeField] private GameObject mBottomPanel;
    [SerializeField] private GameObject mBottomBGPanel;
    [SerializeField] private GameObject mExclamationMark;
    [SerializeField] private GameObject mExclamationMarkOnReferFriendButton;
    [SerializeField] TextMeshProUGUI m_textNew;
    [SerializeField] private RectTransform mBottomBGLevelMap;
    [SerializeField] private RectTransform mSupportLevelMap;
    [SerializeField] private RectTransform mAnnouncementLevelMap;
    [SerializeField] private RectTransform mAchievementLevelMap;
    [SerializeField] private RectTransform mSettingLevelMap;
    [SerializeField] private GameObject m_subscriptionButton;
    [SerializeField] private TextMeshProUGUI m_sub_mode_text;
    [SerializeField] private TextMeshProUGUI m_sub_freetrial_timer_text;
    [SerializeField] private GameObject m_Heart_Subs_Parent;
    [SerializeField] private GameObject m_Heart_Normal_Parent;
    [SerializeField] private TextMeshProUGUI m_Heart_Sub_Value_text;
    [SerializeField] private GameObject m_Heart_Sub_Unlimited;

    private bool isActiveExtraLevels;
    private bool isSpinButtonRequired;
    /// <summary>
    /// Cache filled on the first call to SharedInstance.
    /// </summary>
    private static RYLevelMapScreen mGlobalRef;
    /// <summary>
    /// Set to true each time an expired special event is deleted, whether or not the expiry
    /// dialogue was shown.
    /// </summary>
    private bool m_fromTimeExpiredDialoge;
    private int iapCountOfStart;
    private object m_adDisplayDetails;
    private bool islevelSet;
    private bool AdsRequiredInIap;
    private bool m_isMoreLevelsIndication;
    private bool m_isDoneUpdatingLevelPointer;
    /// <summary>
    /// Cleared when the special event timer completes and at the start of every CheckSpecialEvent.
    /// </summary>
    private bool isSpecialEventIconDisplay;
    private bool isReferFriendIconDisplay;
    private bool isJournalIconDisplay;
    private bool m_fromNewWorldUnlock;
    private int m_referFriendAnimCount;
    private RYUserInterface.UserInterfaceCommunicationData m_teamSelectionUserData;
    private int adsIndex;
    private int dummyDays;
    private bool displayedSyncDialogue;
    private bool isChefButtonClosed;
    private int iapCountOfStartOnPopUpClosed;
    private NextDialogueEnums mNxtDialogue;
    private Transform mButtonParent;
    private int mButtonIndex;

    private bool m_spinHandIndicatorShown;
    public int LEVEL = 1;
    #region Class Objects
    /// <summary>
    /// These waits are built once and kept as fields, so a coroutine can yield them repeatedly
    /// without allocating a new WaitForSeconds each time.
    /// </summary>
    WaitForSeconds mWait01 = new WaitForSeconds(0.1f);
    WaitForSeconds mWait02 = new WaitForSeconds(0.2f);
    WaitForSeconds mWait002 = new WaitForSeconds(0.02f);
    WaitForSeconds mWait03 = new WaitForSeconds(0.3f);
    WaitForSeconds mWait04 = new WaitForSeconds(0.4f);
    WaitForSeconds mWait3Sec = new WaitForSeconds(3.0f);
    WaitForSeconds mWait07 = new WaitForSeconds(0.7f);
    WaitForSeconds mWait06 = new WaitForSeconds(0.6f);
    WaitForSeconds mWait05 = new WaitForSeconds(0.5f);
    WaitForSeconds mWait1Sec = new WaitForSeconds(1.0f);

    int timeLeft = 15;
    bool m_prePointerCheckExecuting = false;
    #endregion

    #region Activation functions
    /// <summary>
    /// Looks up the screen with FindObjectOfType only while the cache is null, then returns the
    /// cached reference. If no active instance exists yet, it returns null and searches again on
    /// the next call.
    /// </summary>
    public static RYLevelMapScreen SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = FindObjectOfType<RYLevelMapScreen>();
        }
        return mGlobalRef;
    }

    /// <summary>
    /// Subscribes the event handlers, fills the labels, starts music and sets the spin button and
    /// layout. It runs on every enable of the component, so each step has to be safe to repeat.
    /// </summary>
    void OnEnable()
    {
        // Removing the handler before adding it leaves exactly one subscription even when OnEnable
        // runs many times. A plain += would add a duplicate on each enable and fire the handler
        // once per copy.
        GameEventManager.Instance.LevelPressed -= LevelPressed;
        GameEventManager.Instance.LevelPressed += LevelPressed;

        GameEventManager.Instance.EventSetEnergyText -= EventSetEnergyText;
        GameEventManager.Instance.EventSetEnergyText += EventSetEnergyText;

        GameEventManager.Instance.EventSetEnergyTimerText -= EventSetEnergyTimerText;
        GameEventManager.Instance.EventSetEnergyTimerText += EventSetEnergyTimerText;

        GameEventManager.Instance.UpdateStarsCurrency -= UpdateStarsCurrency;
        GameEventManager.Instance.UpdateStarsCurrency += UpdateStarsCurrency;

        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
        GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;

        GameEventManager.Instance.EventPlayCityNameAnim -= EventPlayCityNameAnim;
        GameEventManager.Instance.EventPlayCityNameAnim += EventPlayCityNameAnim;

        // The special offer timer and the local starter pack timer share one label, so both update
        // events and both completion events point at the same pair of handlers.
        GameEventManager.Instance.EventUpdateSpecialOfferTimer -= UpdateTimerText;
        GameEventManager.Instance.EventUpdateSpecialOfferTimer += UpdateTimerText;

        GameEventManager.Instance.EventUpdateLocalStarterPackTimer -= UpdateTimerText;
        GameEventManager.Instance.EventUpdateLocalStarterPackTimer += UpdateTimerText;

        // Starts the shared offer timer label from an empty string until one of the timer events
        // fires.
        UpdateTimerText(string.Empty);

        GameEventManager.Instance.EventCompleateSpecialOfferTimer -= CompletedTimer;
        GameEventManager.Instance.EventCompleateSpecialOfferTimer += CompletedTimer;

        GameEventManager.Instance.EventCompleateLocalStarterPackTimer -= CompletedTimer;
        GameEventManager.Instance.EventCompleateLocalStarterPackTimer += CompletedTimer;


        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer -= UpdateUnlimitedLivesTimerText;
        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer += UpdateUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer -= CompleteUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer += CompleteUnlimitedLivesTimerText;

        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimpleDialogueClosed;

        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
        GameEventManager.Instance.EventCompletedForSpecialEventTimer += OnSpecialEventTimerComplete;

        GameEventManager.Instance.SpecialEventTimerText -= OnSpecialEventTimerUpdate;
        GameEventManager.Instance.SpecialEventTimerText += OnSpecialEventTimerUpdate;

        GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
        GameEventManager.Instance.EventForcedTutorialClicked += OnForcedtutClicked;

        GameEventManager.Instance.EventSubscriptionInitialized -= OnSubscriptionInitialized;
        GameEventManager.Instance.EventSubscriptionInitialized += OnSubscriptionInitialized;
        GameEventManager.Instance.SubscriptionFreeTrialTimerLevelMap -= OnSubscriptionFreeTrialTimerLevelMap;
        GameEventManager.Instance.SubscriptionFreeTrialTimerLevelMap += OnSubscriptionFreeTrialTimerLevelMap;
        GameEventManager.Instance.SubscriptionFreeTrialTimerFinished -= OnSubscriptionFreeTrialTimerFinished;
        GameEventManager.Instance.SubscriptionFreeTrialTimerFinished += OnSubscriptionFreeTrialTimerFinished;
        GameEventManager.Instance.EventSubscriptionActivated += OnEventSubscriptionActivated;
        GameEventManager.Instance.EventSubscriptionActivated -= OnEventSubscriptionActivated;
        // Called once directly, so the subscription display starts in the same state this handler
        // sets when the free trial timer finishes.
        OnSubscriptionFreeTrialTimerFinished();

        // Fills the energy and currency labels with current values instead of waiting for the next
        // update event; the energy timer label starts blank.
        EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
        EventSetEnergyTimerText(string.Empty);
        UpdateStarsCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eStars));
        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eGoldBars));



        // A missing key counts as 1, and any stored non-zero value is folded to 1. The switch
        // handles only 1, so a stored 0 leaves the music untouched.
        int switchIntForMusicState = PlayerPrefs.GetInt("music_enabled", 1) == 0 ? 0 : 1;
        switch (switchIntForMusicState)
        {
            case 1:
                {
                    // Writes 1 back, so a stored value such as 5 becomes 1 before the level map
                    // track starts.
                    PlayerPrefs.SetInt("music_enabled", 1);
                    RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
                    break;
                }
        }

        // The config value is converted with Convert.ToBoolean and decides the button's first
        // visibility. The field is reassigned further down from level progress, and that later
        // assignment does not change the button.
        isSpinButtonRequired = Convert.ToBoolean(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinButtonRequired));
        mSpinButton.gameObject.SetActive(isSpinButtonRequired);
        // With server time already stored, CheckButtonState runs now and then every second,
        // invoked by name. Without it, the button is hidden and CheckSpinTimer waits for the
        // server time event.
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            InvokeRepeating("CheckButtonState", 0, 1);
        }
        else
        {
            mSpinButton.gameObject.SetActive(false);
            GameEventManager.Instance.EventServerTimeUpdated -= CheckSpinTimer;
            GameEventManager.Instance.EventServerTimeUpdated += CheckSpinTimer;
        }

        RYJournalManager.SharedInstance().JournalSetup();
        isJournalIconDisplay = RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal();

        // Overwrites the config flag with a level-count test. For example, 12 LevelProgress
        // entries against a threshold of 10 gives true, and 9 entries gives false.
        isSpinButtonRequired = RYUserConfigManager.SharedInstance().LevelProgress.Count >= Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeSpinAvailable));

        // On iPhone X-style screens, the top panel is lowered by 80 units and the bottom chef-hat
        // panel and its background are raised. The support, announcement, achievement and setting
        // buttons each get the same offsets.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_topPanelLevelMap.offsetMax = new Vector2(0, -80);
            m_bottomPanelChefHat.offsetMax = new Vector2(0, 0);
            m_bottomPanelChefHat.offsetMin = new Vector2(0, 100);
            mBottomBGLevelMap.offsetMax = new Vector2(0, 70);

            mSupportLevelMap.offsetMax = new Vector2(0, -10);
            mSupportLevelMap.offsetMin = new Vector2(0, 80);

            mAnnouncementLevelMap.offsetMax = new Vector2(0, -10);
            mAnnouncementLevelMap.offsetMin = new Vector2(0, 80);
            mAchievementLevelMap.offsetMax = new Vector2(0, -10);
            mAchievementLevelMap.offsetMin = new Vector2(0, 80);

            mSettingLevelMap.offsetMax = new Vector2(0, -10);
            mSettingLevelMap.offsetMin = new Vector2(0, 80);
        }
        // This block runs after the iPhone X one. If both checks pass, the chef-hat panel ends
        // with these offsets of -16.
        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            m_bottomPanelChefHat.offsetMin = new Vector2(0, -16);
            m_bottomPanelChefHat.offsetMax = new Vector2(0, -16);
        }
    }

    /// <summary>
    /// Shows the spin button once the server time key exists. It stays subscribed, so it runs again
    /// on every later server time update.
    /// </summary>
    void CheckSpinTimer()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            mSpinButton.gameObject.SetActive(true);
        }
    }
    #endregion

    #region Timer Completed functions
    /// <summary>
    /// Always hides the special event button first. If the info screen was shown before, it shows
    /// the "time over" dialogue and deletes the event. Otherwise it deletes the event without a
    /// dialogue only when "SpecialEventTimer" is 1; any other value leaves the event in place.
    /// </summary>
    void OnSpecialEventTimerComplete()
    {
        mSpecialEventButton.gameObject.SetActive(false);
        isSpecialEventIconDisplay = false;
        
        if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 1)
        {
            Dictionary<string, object> dictSimpleDialogueData = new Dictionary<string, object> ();
            dictSimpleDialogueData["alert_type"] = SimpleAlertTypes.eInfoScreen;
            dictSimpleDialogueData["title"] = "thank_you";     
            dictSimpleDialogueData["desc"] = "event_desc_time_over";
            dictSimpleDialogueData["ok_btn_text"] = "continue";
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictSimpleDialogueData);

            m_fromTimeExpiredDialoge = true;

            RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
        }
        else
        {
            // GetInt without a default returns 0 for a missing key, so a missing key takes the
            // branch that keeps the event.
            if (PlayerPrefs.GetInt("SpecialEventTimer") == 1)
            {
                m_fromTimeExpiredDialoge = true;
                RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
            }
        }
    }

    void OnSpecialEventTimerUpdate(string timerValue)
    {
        mSpecialEventTimer.text = timerValue;
    }
    #endregion

    #region Special Event Button Check
    /// <summary>
    /// Hides the event button and star row and clears the icon flag before deciding anything, so
    /// every path starts from a hidden state. Without server time it only subscribes itself to
    /// EventServerTimeUpdated and runs again later.
    /// </summary>
    void CheckSpecialEvent()
    {
        mSpecialEventButton.gameObject.SetActive(false);
        mSpecialEventStarsParent.SetActive(false);
        isSpecialEventIconDisplay = false;        
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            if (RYSpecialEventManager.SharedInstance().IsSpecialEventActive())
            {

                string whatToDisplay = RYConfigManager.SharedInstance().getSpecialEventAssetBundleURL();

                // An empty bundle URL skips all handling of an active event, so its button stays
                // hidden.
                if (!string.IsNullOrEmpty(whatToDisplay))
                {
                    // A running event goes straight to LoadAssetBundleForSpecialEvent, which shows
                    // the icon. An ended event follows the same expiry rules as
                    // OnSpecialEventTimerComplete.
                    if (!RYSpecialEventManager.SharedInstance().EventOver())
                    {
                        LoadAssetBundleForSpecialEvent(true);
                    }
                    else
                    {
                        if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 1)
                        {

                            Dictionary<string, object> dictSimpleDialogueData = new Dictionary<string, object> ();
                            dictSimpleDialogueData["alert_type"] = SimpleAlertTypes.eInfoScreen;
                            dictSimpleDialogueData["title"] = "thank_you";                            
                            dictSimpleDialogueData["desc"] = "event_desc_time_over";
                            dictSimpleDialogueData["ok_btn_text"] = "continue";
                            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictSimpleDialogueData);

                            m_fromTimeExpiredDialoge = true;
                            RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
                        }
                        else
                        {
                            if (PlayerPrefs.GetInt("SpecialEventTimer") == 1)
                            {
                                m_fromTimeExpiredDialoge = true;
                                RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
                            }
                            else
                            {
                                // This branch only logs. For example, with minLevel 15 and 12
                                // LevelProgress entries it logs; with 8 or 15 entries it does
                                // nothing.
                                if (Convert.ToBoolean(RYConfigManager.SharedInstance().checkSpecialFeatureRequired()))
                                {
                                    // Convert.ToInt16 throws OverflowException for configured
                                    // values above 32767.
                                    int minLevel = Convert.ToInt16(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel());

                                    if (RYUserConfigManager.SharedInstance().LevelProgress.Count > 8 && RYUserConfigManager.SharedInstance().LevelProgress.Count < minLevel)
                                    {
                                        RYUtilities.LogText("Eligible to show the levels");
                                    }
                                }
                            }

                            
                        }
                    }
                }
            }
            else
            {
                // With no active event, the indicator is shown only when ShowSpecialEventIndicator
                // is true and UserDetails has no key equal to the event ID string.
                if (RYSpecialEventManager.SharedInstance().ShowSpecialEventIndicator())
                {
                    if (!RYUserConfigManager.SharedInstance().UserDetails.ContainsKey(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID).ToString()))
                    {
                        mSpecialEventIndicator.SetActive(true);
                        mSpecialEventIndicatorText.text = RYLocalizationManager.SharedInstance().getLocalizedString("generic_special_event");
                    }
                    else
                    {
                        mSpecialEventIndicator.SetActive(false);
                    }
                }
                else
                {
                    mSpecialEventIndicator.SetActive(false);
                }

                if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 1)
                {
                    string whatToDisplay = RYConfigManager.SharedInstance().getSpecialEventAssetBundleURL();
                    if (!string.IsNullOrEmpty(whatToDisplay))
                    {
                        // The callback ignores isLoaded. The expiry dialogue, the flag and the
                        // deletion happen whether or not the cached bundle loaded.
                        RYAssetBundleManager.SharedInstance().loadCachedAssetBundle(whatToDisplay, AlmeviaAssetBundle.eSpecialEvent, (bool isLoaded) =>
                        {
                            Dictionary<string, object> dictSimpleDialogueData = new Dictionary<string, object>();
                            dictSimpleDialogueData["alert_type"] = SimpleAlertTypes.eInfoScreen;
                            dictSimpleDialogueData["title"] = "thank_you";                        
                            dictSimpleDialogueData["desc"] = "event_desc_time_over";
                            dictSimpleDialogueData["ok_btn_text"] = "continue";
                            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictSimpleDialogueData);

                            m_fromTimeExpiredDialoge = true;
                            RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
                        }
                        );
                    }
                }
            }
        }
        else
        {
            // Same remove-then-add pattern as OnEnable, so repeated checks before server time
            // arrives leave a single retry handler.
            GameEventManager.Instance.EventServerTimeUpdated -= CheckSpecialEvent;
            GameEventManager.Instance.EventServerTimeUpdated += CheckSpecialEvent;
        }
    }

    /// <summary>
    /// Hides only the indicator object; the event button and stars keep their state.
    /// </summary>
    public void SetOffSpecialEventIndicator()
    {
        mSpecialEventIndicator.SetActive(false);
    }
    #endregion

    #region Special Event Button Check
    /// <summary>
    /// With one stage or none, nothing is changed here and the star row stays hidden from
    /// CheckSpecialEvent. Two stages place two stars at x -50 and 50. Three or more stages use
    /// three stars in an arc at (-75,-10), (0,10) and (75,-10), so counts above three look the same
    /// as three.
    /// </summary>
    void SetUpStarsOnAssetBundleLoad()
    {
        int stageCount = RYSpecialEventDetailManager.SharedInstance().GetSpecialEventStageCount();
        Vector3 starPosition = new Vector3(0, 0, 0);

        if (stageCount > 1)
        {
            int selectedStage = PlayerPrefs.GetInt("specialEventSelectedStage", 0);
            mSpecialEventStarsParent.SetActive(true);
            if (stageCount == 2)
            {
                mSpecialEventStars[0].gameObject.SetActive(true);
                mSpecialEventStars[1].gameObject.SetActive(true);
                mSpecialEventStars[2].gameObject.SetActive(false);
                starPosition.x = -50;
                starPosition.y = 0;
                mSpecialEventStars[0].transform.localPosition = starPosition;
                starPosition.x = 50;
                starPosition.y = 0;
                mSpecialEventStars[1].transform.localPosition = starPosition;
            }
            else
            {
                mSpecialEventStars[0].gameObject.SetActive(true);
                mSpecialEventStars[1].gameObject.SetActive(true);
                mSpecialEventStars[2].gameObject.SetActive(true);
                starPosition.x = -75;
                starPosition.y = -10;
                mSpecialEventStars[0].transform.localPosition = starPosition;
                starPosition.x = 0;
                starPosition.y = 10;
                mSpecialEventStars[1].transform.localPosition = starPosition;
                starPosition.x = 75;
                starPosition.y = -10;
                mSpecialEventStars[2].transform.localPosition = starPosition;
            }
            // Star i is filled when the saved stage is greater than i. For example, selectedStage
            // 2 fills stars 0 and 1 and leaves star 2 empty. The loop also sets the sprite on the
            // hidden third star when there are only two stages.
            for (int i = 0; i < 3; i++)
            {
                if (selectedStage > i)
                {
                    mSpecialEventStars[i].sprite = RYCellDisplayManager.SharedInstance().m_starsFill;
                }
                else
                {
                    mSpecialEventStars[i].sprite = RYCellDisplayManager.SharedInstance().m_starsEmpty;
                }
            }
        }
    }

    /// <summary>
    /// Handles the end of the special event bundle download. Success shows the icon, and failure
    /// resets the loading bar to 0, runs any pending pointer checks and records the error. Both
    /// outcomes clear IS_ASSET_BUNDLE_DOWNLOADING so another download can be started.
    /// </summary>
    void AssetBundleLoadSuccess(bool isSuccess)
    {
        if (isSuccess)
        {
            LoadAssetBundleForSpecialEvent(true);

            m_specialEventPrePointerMove = false;
        }
        else
        {
            EventProgressLoadingBar(0);

            if (m_specialEventPrePointerMove)
            {
                m_specialEventPrePointerMove = false;
                PrePointerChecks();
            }
            m_isSpecialEventAssetBundleDownloadError = true;
        }

        RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING = false;
    }

    /// <summary>
    /// On every call this clears the downloading flag and then calls DisplaySpecialEventIcon(true).
    /// </summary>
    void LoadAssetBundleForSpecialEvent(bool shouleDisplayEvent)
    {
        shouleDisplayEvent = true;
        string whatToDisplay = RYConfigManager.SharedInstance().getSpecialEventAssetBundleURL();

        RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING = false;

        if (shouleDisplayEvent)
        {
            DisplaySpecialEventIcon(true);
        }
    }
    #endregion

    /// <summary>
    /// Shows a common-failure dialogue with the mobile data and proxy title and description keys.
    /// Unlike the expiry dialogues, it passes no ok button text.
    /// </summary>
    void displayCheckYourMobileDataorProxy()
    {
        Dictionary<string, object> dictSimpleDialogueData = new Dictionary<string, object>();
        dictSimpleDialogueData["alert_type"] = SimpleAlertTypes.eCommonFailure;
        dictSimpleDialogueData["title"] = "no_mobile_data_proxy_title";
        dictSimpleDialogueData["desc"] = "no_mobile_data_proxy_desc";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictSimpleDialogueData);
    }
}
