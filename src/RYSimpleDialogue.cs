/*
 * Hosts many modal alert layouts under one root and shows one of them at a time: version upgrade,
 * gift, welcome back, no network, quit, success, failure, slide-in, purchase success, game sync,
 * low memory, info and subscription login. Callers pass a dictionary with an "alert_type" key and
 * optional content keys to DisplaySimpleDialogue. If the root is already active, a coroutine waits
 * until the current alert is released; otherwise UpdateDetails runs at once. UpdateDetails hides
 * every layout, activates the chosen one, points the shared title, description, close-button and
 * reward references at it, and starts an entry animation. The OK, close and back handlers credit
 * rewards or run side effects per alert type, then CloseSimpleDailogue plays an exit animation
 * whose callback DisableGO sets mAlertStype back to eNone and deactivates the root 0.2 seconds
 * later.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Almevia;
using Almevia.UserInterface;
using System.Collections.Generic;
using DG.Tweening;
using System.Collections;
using System;
using TMPro;

/// <summary>
/// Only one alert is active at a time. mAlertStype records which one, and every show, close and
/// button handler branches on it.
/// </summary>
public class RYSimpleDialogue : MonoBehaviour
{
	/// <summary>
	/// Alert that currently owns the dialogue; eNone means the dialogue is free.
	/// DisplaySimpleDialogue drops a request of the same type, showDialog waits for eNone, and only
	/// DisableGO sets it back to eNone.
	/// </summary>
	SimpleAlertTypes mAlertStype = SimpleAlertTypes.eNone;

	/// <summary>
	/// Widgets for the version upgrade layout. Its reward row is shown only when "should_reward" is
	/// 1, and its close button depends on the upgrade type.
	/// </summary>
	[System.Serializable]
	class VersionUpgrade
	{
		[SerializeField]
		public TextMeshProUGUI mUpdateGameDescText;
		[SerializeField]
		public TextMeshProUGUI mWhatsNew;
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mVersionNumber;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public RewardDetails mRewardsDeatils;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public TextMeshProUGUI mOkButtonText;
		[SerializeField]
		public Image m_mainImage;
	}

	[SerializeField]
	VersionUpgrade VersionUpgradeDialogue;

	/// <summary>
	/// Gift layout. Its content is filled by mDialogue.UpdateDialogue from the FreeCredit passed
	/// under "free_credit", so UpdateDetails does not point the shared title or description
	/// references at it.
	/// </summary>
	[System.Serializable]
	class CustomerSupportGift
	{
		[SerializeField]
		public GameObject mMainObject;		
		[SerializeField]
		public Image m_mainImage;
		public RYGiftFromUsSimpleDialogue mDialogue;
	}

	[SerializeField]
	CustomerSupportGift SupportGiftDialogue;

	/// <summary>
	/// Welcome back layout. Its OK handler credits mRewardCount of the chosen currency, and the
	/// back button routes to that same handler.
	/// </summary>
	[System.Serializable]
	class WelcomeBack // You miss me Dialogue
	{
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mWelcomeBackDesc;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public RewardDetails mRewardsDeatils;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public TextMeshProUGUI mOkButtonText;
		[SerializeField]
		public Image m_mainImage;
	}

	[SerializeField]
	WelcomeBack WelcomeBackDialogue;

	/// <summary>
	/// No-network layout. mRetry and mLoadingObject are swapped by AnimateLoading, and the close
	/// button is shown only when checkForOnlineSupport returns false.
	/// </summary>
	[System.Serializable]
	class NoNetwork
	{
		[SerializeField]
		public Image m_titlePanel;
		[SerializeField]
		public Image m_bgPanel;
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mDescText;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public TextMeshProUGUI mRetry;
		[SerializeField]
		public GameObject mLoadingObject;
		[SerializeField]
		public Image m_mainImage;
		[SerializeField]
		public Button mCloseButton;
	}

	[SerializeField]
	NoNetwork NetworkDialogue;

	/// <summary>
	/// Quit-confirmation layout. Its OK path stops music, schedules a local notification and quits
	/// the application.
	/// </summary>
	[System.Serializable]
	class AndroidQuit
	{
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mQuitDesc;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public TextMeshProUGUI mOkButtonText;
		[SerializeField]
		public TextMeshProUGUI mEndGameText;
		[SerializeField]
		public RYSpineUIBOB m_rySpineUIBOB;
	}

	[SerializeField]
	AndroidQuit AndroidQuitDialogue;


	/// <summary>
	/// Success layout. Its OK handler deletes the pending upgrade-reward PlayerPrefs key for the
	/// rewarded currency before crediting mRewardCount.
	/// </summary>
	[System.Serializable]
	class CommonSuccess  // For Success Messages in network/Request
	{
		[SerializeField] 
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mSuccessDesc;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public RewardDetails mRewardsDeatils;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public TextMeshProUGUI mOkButtonText;
		[SerializeField]
		public Image m_mainImage;
	}

	[SerializeField]
	CommonSuccess SuccessDialogue;

	/// <summary>
	/// Failure layout. mFbImage is shown only when the request dictionary contains the key
	/// "fb_failed_dialogue", whatever its value.
	/// </summary>
	[System.Serializable]
	class CommonFailure  // For Failure Messages in network/Request
	{
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mFailuresDesc;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public GameObject mFbImage;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public Image m_mainImage;
	}

	[SerializeField]
	CommonFailure FailureDialogue;



	/// <summary>
	/// One reward row: icon, count text and optional labels. The reward section at the end of
	/// UpdateDetails fills it with a currency sprite and the formatted count.
	/// </summary>
	[System.Serializable]
	class RewardDetails
	{
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public Image mRewardImage;
		[SerializeField]
		public TextMeshProUGUI mRewardTextinGreen;
		[SerializeField]
		public TextMeshProUGUI mRewardCountText;
		[SerializeField]
		public TextMeshProUGUI mLevelText;
	}

	/// <summary>
	/// Reward row of the layout being shown. It is assigned only by the upgrade, welcome back,
	/// success, slide and purchase cases, and it is never cleared, so other layouts keep the
	/// reference left by an earlier alert.
	/// </summary>
	private RewardDetails mCurrentRewardRef;

	/// <summary>
	/// One column of the game sync layout. The cloud column is filled from PlayerPrefs values and
	/// the local column from the live user config.
	/// </summary>
	[System.Serializable]
	class LoadGameDetails
    {
        [SerializeField]
        public TextMeshProUGUI mDescription;
        [SerializeField]
        public TextMeshProUGUI mGoldBarCount;
        [SerializeField]
        public TextMeshProUGUI mStarsCount;
        [SerializeField]
        public TextMeshProUGUI mButtonText;
        [SerializeField]
        public TextMeshProUGUI mLevelText;
        [SerializeField]
        public TextMeshProUGUI mLevelNumberText;
    }
    
	/// <summary>
	/// Slide-in panel layout. The three plain fields are runtime state reset every time the panel
	/// is shown: the balance before the reward, a claim guard and an animation guard.
	/// </summary>
	[System.Serializable]
	class CommonSlideDialogue
	{
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mDescriptionText;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public TextMeshProUGUI mOkButtonText;
		[SerializeField]
		public RYSpineUIBOB m_rySpineUIBOB;
		[SerializeField]
		public RewardDetails mRewardsDeatils;
		[SerializeField]
		public Button m_continueButton;
		[SerializeField]
		public Transform m_currencyTopObj;
		[SerializeField]
		public Image m_currencyTopImage;
		[SerializeField]
		public TextMeshProUGUI m_currencyTopText;
		[SerializeField]
		public ParticleSystem m_purchaseSuccesEffect;
		/// <summary>
		/// Balance read when the panel is shown. It is the start value of the count-up tween that
		/// runs after the reward is claimed.
		/// </summary>
		public long m_lastCurrencyValue;
		/// <summary>
		/// Set on the first OK press, so a second press before the panel closes credits nothing.
		/// </summary>
		public bool m_rewardClaimed;
		/// <summary>
		/// Stops the particle effect and punch tween from starting twice during one showing.
		/// </summary>
		public bool m_rewardAnimation;
	}

	[SerializeField]
	CommonSlideDialogue SlideDialogue;

	/// <summary>
	/// Purchase success layout. It is either a single-item block or up to five reward slots taken
	/// from m_iapRewardsObject, each matched by creditType. The code reads plus icons at indices 0
	/// to 3, so four separators sit between at most five visible slots.
	/// </summary>
	[System.Serializable]
	class CommonIAPSuccessDialogue
	{
		[SerializeField]
		public TextMeshProUGUI mHeaderText;
		[SerializeField]
		public TextMeshProUGUI mDescriptionText;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public TextMeshProUGUI mOkButtonText;
		[SerializeField]
		public RYSpineUIBOB m_rySpineUIBOB;
		[SerializeField]
		public RewardDetails mRewardsDeatils;
		[SerializeField]
		public Image m_purchasedStarImage;
		[SerializeField]
		public Image m_purchasedGoldImage;
		[SerializeField]
		public Button m_continueButton;
		[SerializeField]
		public IAPRewardDetail[] m_iapRewardsObject;
		[SerializeField]
		public GameObject[] m_iapRewardsPlusIcon;
		[SerializeField]
		public Image mIAPImageHolder;
		[SerializeField]
		public Image mChefImageHolder;
		[SerializeField]
		public IAPSingleItemDetail mSingleItemObj;
	}

	[SerializeField]
	CommonIAPSuccessDialogue IAPSuccessDialogue;

	/// <summary>
	/// One purchase slot. creditType decides which value fills it: star count, gold count, chef
	/// sprite or a combo item count.
	/// </summary>
	[System.Serializable]
	class IAPRewardDetail
	{
        public IAPCreditType creditType;
		[SerializeField]
		public GameObject mMainObject;
		[SerializeField]
		public TextMeshProUGUI mRewardCount;
		[SerializeField]
		public Image m_objImage;
	}

	/// <summary>
	/// Block used instead of the slot row when "single_item_purchase" is true. It shows one
	/// currency, an optional unlimited-lives badge and an optional first-purchase bonus.
	/// </summary>
	[System.Serializable]
	class IAPSingleItemDetail
	{
		[SerializeField]
		public GameObject m_singleItemMainObject;
		[SerializeField]
		public GameObject m_singleItemParentObject;
		[SerializeField]
		public GameObject m_singleItemHeartObject;
		[SerializeField]
		public TextMeshProUGUI m_singleItemHeartDuration;
		[SerializeField]
		public TextMeshProUGUI m_singleItemUnlimitedText;
		[SerializeField]
		public Image m_singleItemPurchasedImage;
		[SerializeField]
		public TextMeshProUGUI m_singleItemRewardCount;
		[SerializeField]
		public GameObject m_singleItemPlusIcon;
		[SerializeField]
		public GameObject m_singleItemExtraCountObj;
		[SerializeField]
		public Image m_singleItemExtraCountImage;
		[SerializeField]
		public TextMeshProUGUI m_singleItemBonusText;
		[SerializeField]
		public TextMeshProUGUI m_singleItemExtraCount;
	}


    /// <summary>
    /// Game sync layout comparing cloud progress with local progress. The back button forwards to
    /// mGameSynButtonScript.OnClickContinueGame instead of closing the layout.
    /// </summary>
    [System.Serializable]
    class GameSyncDialogue
	{
        [SerializeField]
        public TextMeshProUGUI mHeaderText;
        [SerializeField]
        public TextMeshProUGUI mOrText;
        [SerializeField]
        public TextMeshProUGUI mAlertText;
        [SerializeField]
        public GameObject mMainObject;
        [SerializeField]
        public Button mCloseButton;
        [SerializeField]
        public RYSpineUIBOB mRySpineUIBOB;
        [SerializeField]
        public LoadGameDetails mCloudGameDetails;
        [SerializeField]
        public LoadGameDetails mLocalGameDetails;
        [SerializeField]
        public GameObject m_calloutObject;
        [SerializeField]
        public TextMeshProUGUI mCallOutText;
        [SerializeField]
        public GameSyncButtonClickEvents mGameSynButtonScript;
    }



    [SerializeField]
    GameSyncDialogue SyncGameDialogue;

	/// <summary>
	/// Second reward row for combo offers. The second combo switch in UpdateDetails runs only while
	/// this is non-null.
	/// </summary>
	RewardDetails mCurrentRewardRef1;


    /// <summary>
    /// mTitle, mDesc, mOkButtonText and mCloseButton are re-pointed by each layout case in
    /// UpdateDetails. Cases that do not set one leave the previous layout's reference in place.
    /// </summary>
    TextMeshProUGUI mTitle;

	TextMeshProUGUI mDesc;

	TextMeshProUGUI mOkButtonText;

	Button mCloseButton;

	/// <summary>
	/// Free offer id. The value -1 means no offer, and the gift OK handler redeems on the server
	/// only when it is not -1.
	/// </summary>
	int mOfferId = -1;

	/// <summary>
	/// Reward read from "reward_type". The two combo fields are refreshed only when it is
	/// eFreeOfferCombo; otherwise they keep earlier values but are not read.
	/// </summary>
	RewardTypes mRewardType = RewardTypes.eNone;
	RewardTypes mRewardTypeCombo1 = RewardTypes.eNone;
	RewardTypes mRewardTypeCombo2 = RewardTypes.eNone;

	/// <summary>
	/// Counts paired with the three reward types above. A missing key gives 0.
	/// </summary>
	int mRewardCount;
	int mRewardCountCombo1;
	int mRewardCountCombo2;

	/// <summary>
	/// Value 1 means the alert grants its reward; any other value, including the default 0, does
	/// not.
	/// </summary>
	int mShouldRewardUser;

    /// <summary>
    /// Sets close-button visibility on the slide and info layouts. On the slide panel it also
    /// decides whether the back button closes the panel or acts like OK.
    /// </summary>
    bool mShouldEnableCloseBtn = false;

    /// <summary>
    /// Payload from another screen. When the slide panel has no reward, OK uses it to switch
    /// language if it comes from the Language state.
    /// </summary>
    Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData usercomunicationData;

	/// <summary>
	/// Root transform that is scaled. Non-slide alerts pop from zero to one on entry and shrink
	/// back to zero on close.
	/// </summary>
	[SerializeField]
	Transform mHolder;

    /// <summary>
    /// Low memory layout. It fills only the title and description and uses the default pop
    /// animation.
    /// </summary>
    [System.Serializable]
    class LowMemoryWarning
    {
        [SerializeField]
        public TextMeshProUGUI mHeaderText;
        [SerializeField]
        public TextMeshProUGUI mDescText;
        [SerializeField]
        public GameObject mMainObject;
    }

    [SerializeField]
    LowMemoryWarning LowMemoryWarningDialogue;
	/// <summary>
	/// Analytics source label passed with slide-panel rewards. It defaults to "unknown" when the
	/// key is missing.
	/// </summary>
	string reward_reason = "unknown";

    /// <summary>
    /// Info layout. m_timerText is written by the special event timer callbacks whether or not the
    /// timer parent is visible.
    /// </summary>
    [System.Serializable]
    class InFoScreen
    {
        [SerializeField]
        public Image m_titlePanel;
        [SerializeField]
        public Image m_bgPanel;
        [SerializeField]
        public TextMeshProUGUI mHeaderText;
        [SerializeField]
        public TextMeshProUGUI mInfoDesc;
        [SerializeField]
        public GameObject mMainObject;
        [SerializeField]
        public TextMeshProUGUI mOkButtonText;
        [SerializeField]
        public Image m_mainImage;
		[SerializeField]
		public GameObject m_infoTimerParent;
		[SerializeField]
		public Button mCloseButton;
		[SerializeField]
		public TextMeshProUGUI m_timerText;//dhm
    }

    [SerializeField]
    InFoScreen m_infoScreen;

	/// <summary>
	/// Subscription login layout. It uses the sliding animation component on its main object for
	/// entry and exit.
	/// </summary>
	[System.Serializable]
    class Subscription_Login_Screen
    {
        [SerializeField]
        public TextMeshProUGUI mHeaderText;
        [SerializeField]
        public TextMeshProUGUI mDescriptionText;
        [SerializeField]
        public GameObject mMainObject;
        [SerializeField]
        public TextMeshProUGUI mOkButtonText;
        [SerializeField]
        public RYSpineUIBOB m_rySpineUIBOB;
    }

    [SerializeField]
    Subscription_Login_Screen m_sbuLoginScreen;

    /// <summary>
    /// True from the start of a close until setObjectFalse runs 0.2 seconds after the exit
    /// animation ends.
    /// </summary>
    public bool CLOSE_ANIM_STATUS
    {
        get
        {
            return mCloseAnimationRunning;
        }
    }

	/// <summary>
	/// Tint behind the dialogue. It is turned off when the request's "hide_overlay" value is true.
	/// </summary>
	[SerializeField]
	Image m_overlayTint;

	/// <summary>
	/// Animation component of the last slide-style layout shown. CloseSimpleDailogue calls
	/// ExitAnimation on whatever this holds, so it must have been set by the matching UpdateDetails
	/// case.
	/// </summary>
	RYSlidingAnimationWithBob mSlidingAnimation;

	/// <summary>
	/// True whenever the "from_level_map" key is present, even if its value is false. It stops the
	/// slide panel's currency bar and reward animation.
	/// </summary>
	bool isOnLevelMap = false;
	/// <summary>
	/// Flag kept for other screens through IS_VERSION_UPGRADESHOWN_LVLMAP; nothing in this class
	/// reads it.
	/// </summary>
	bool m_versionUpgdLevelMapShown = false;

    /// <summary>
    /// Each handler is removed before it is added, so enabling the object more than once never
    /// subscribes the same handler twice.
    /// </summary>
    void OnEnable()
	{
        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
		GameEventManager.Instance.EventCompletedForSpecialEventTimer += OnSpecialEventTimerComplete;
        GameEventManager.Instance.SpecialEventTimerTextWithDHM -= OnSpecialEventTimerUpdate;
        GameEventManager.Instance.SpecialEventTimerTextWithDHM += OnSpecialEventTimerUpdate;
	}

	/// <summary>
	/// Unsubscribes on disable, so timer events stop writing text while the dialogue is inactive.
	/// </summary>
	void OnDisable()
	{
        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= OnSpecialEventTimerComplete;
		GameEventManager.Instance.SpecialEventTimerTextWithDHM -= OnSpecialEventTimerUpdate;
	}

    /// <summary>
    /// At timer completion the info timer shows zero minutes and seconds followed by the localized
    /// "left" word.
    /// </summary>
    void OnSpecialEventTimerComplete()
    {
        if(m_infoScreen != null)
	    {
		    m_infoScreen.m_timerText.text = "00M : 00S " + RYLocalizationManager.SharedInstance().getLocalizedString("left");
	    }
    }

    /// <summary>
    /// Receives the formatted day/hour/minute string from the event manager and shows it unchanged.
    /// </summary>
    void OnSpecialEventTimerUpdate(string timer)
    {
        
		if (m_infoScreen != null)
		{
			m_infoScreen.m_timerText.text = timer;
		}
    }


	/// <summary>
	/// Reads the quit layout's own active flag, so it can still be true while the root is inactive.
	/// </summary>
	public bool IsQuitDialogueInView
	{
		get
		{
			return AndroidQuitDialogue.mMainObject.activeSelf;
		} 	
		
	}
	
	public bool IS_VERSION_UPGRADESHOWN_LVLMAP
	{
		get
		{
			return m_versionUpgdLevelMapShown;
		}
		set
		{
			m_versionUpgdLevelMapShown = value;
		}
	}
	/// <summary>
	/// Entry point for showing an alert. A request whose type equals the current alert is dropped,
	/// and a request with no type is dropped while the dialogue is idle. While the root is active,
	/// showDialog queues the request; otherwise the shown event fires, the type is claimed and
	/// UpdateDetails fills the layout.
	/// </summary>
	public void DisplaySimpleDialogue(object data) 
	{
		// Anything that is not a string-keyed dictionary becomes null, so the type stays eNone.
		Dictionary<string,object> formattedData = data as Dictionary<string,object>;
		
		SimpleAlertTypes inAlertType = SimpleAlertTypes.eNone;
		
		// Convert.ToInt32 accepts boxed enums, ints, longs or numeric strings stored under
		// "alert_type".
		if(formattedData != null && formattedData.ContainsKey("alert_type"))
			inAlertType = (SimpleAlertTypes) Convert.ToInt32(formattedData["alert_type"]);
		
        if (mAlertStype == inAlertType)
			return;

        // An active root means an alert is showing or still running its close, so the request must
        // wait.
        if (gameObject.activeSelf)
        {
            StartCoroutine(showDialog(data));
        }
        else
        {
            // The shown event fires before the eNone check, so it is raised with 0 cast from eNone
            // as well.
            GameEventManager.Instance.onSimpleDialogueShown((int)inAlertType);

            // if any alert is there
            if (inAlertType != SimpleAlertTypes.eNone)
            {
                mAlertStype = inAlertType;

                // For the network alert, the close button appears only when checkForOnlineSupport
                // returns false.
                if (inAlertType == SimpleAlertTypes.eNoNetwork)
                {
                    bool onlineMode = RYConfigManager.SharedInstance().checkForOnlineSupport();
                    if (!onlineMode)
                    {
                        NetworkDialogue.mCloseButton.gameObject.SetActive(true);
                    }
                    else
                    {
                        NetworkDialogue.mCloseButton.gameObject.SetActive(false);
                    }
                }
                // UpdateDetails calls ResetUI, which reactivates the root, so this path does not
                // need to activate it.
                UpdateDetails(formattedData);
            }
        }
	}
	
	/// <summary>
	/// Deferred show. The coroutine resumes on the first frame where DisableGO has released
	/// mAlertStype, then runs the same steps as the direct path.
	/// </summary>
	IEnumerator showDialog(object data)
    {
        yield return new WaitUntil(() => mAlertStype == SimpleAlertTypes.eNone);
        
        // DisableGO sets eNone 0.2 seconds before setObjectFalse clears the close flag, so this
        // coroutine can resume while the flag is still true. Clearing it here lets the new alert
        // be closed. The pending setObjectFalse then sees a claimed type and leaves the root
        // active.
        mCloseAnimationRunning = false;

		Dictionary<string,object> formattedData = data as Dictionary<string,object>;

		SimpleAlertTypes inAlertType = SimpleAlertTypes.eNone;

		if(formattedData != null && formattedData.ContainsKey("alert_type"))
			inAlertType = (SimpleAlertTypes) Convert.ToInt32(formattedData["alert_type"]);
		
        GameEventManager.Instance.onSimpleDialogueShown((int)inAlertType);
       

        // if any alert is there
        if (inAlertType != SimpleAlertTypes.eNone)
        {
            mAlertStype = inAlertType;

            // For the network alert with online support off, this waits one frame and then
            // continues to UpdateDetails.
            if (inAlertType == SimpleAlertTypes.eNoNetwork)
            {
                bool onlineMode = RYConfigManager.SharedInstance().checkForOnlineSupport();
                if (!onlineMode)
                {
                    yield  return null;
                }
            }
            UpdateDetails(formattedData);
        }
	}

    /// <summary>
    /// Hides every layout, restores the retry label over the spinner, and activates the root, so
    /// exactly one layout is visible after the switch in UpdateDetails.
    /// </summary>
    void ResetUI()
	{
		VersionUpgradeDialogue.mMainObject.gameObject.SetActive(false);
		SupportGiftDialogue.mMainObject.gameObject.SetActive(false);
		NetworkDialogue.mMainObject.gameObject.SetActive(false);
		AndroidQuitDialogue.mMainObject.gameObject.SetActive(false);
		WelcomeBackDialogue.mMainObject.gameObject.SetActive(false);
		SuccessDialogue.mMainObject.gameObject.SetActive(false);
		FailureDialogue.mMainObject.gameObject.SetActive(false);
		SlideDialogue.mMainObject.gameObject.SetActive(false);
		IAPSuccessDialogue.mMainObject.gameObject.SetActive (false);
        SyncGameDialogue.mMainObject.SetActive(false);
        NetworkDialogue.mRetry.gameObject.SetActive(true);
		NetworkDialogue.mLoadingObject.gameObject.SetActive(false);
        m_infoScreen.mMainObject.gameObject.SetActive(false);
		LowMemoryWarningDialogue.mMainObject.SetActive(false);
		m_sbuLoginScreen.mMainObject.SetActive (false);
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Reads every optional key with a default, shows the layout for mAlertStype, fills the reward
	/// row and starts the entry animation. Numbers go through Convert.ToInt32, but "hide_overlay",
	/// "should_enable_closebtn", "showTimer" and "single_item_purchase" are unboxed as bool
	/// directly, and "free_credit", the sprites and the communication data are cast directly, so a
	/// value of another type throws.
	/// </summary>
	public void UpdateDetails(Dictionary<string, object> formattedData)
	{
		ResetUI();

		// Title and description are localization keys. A missing key shows the literal placeholder
		// text instead.
		string inTitle = (formattedData == null ||  !formattedData.ContainsKey("title")) ? "key not present" : RYLocalizationManager.SharedInstance().getLocalizedString(formattedData["title"].ToString());
		string inDesc = (formattedData == null ||  !formattedData.ContainsKey("desc")) ? "key not present" : RYLocalizationManager.SharedInstance().getLocalizedString(formattedData["desc"].ToString());
		mRewardType = (formattedData == null ||  !formattedData.ContainsKey("reward_type")) ? RewardTypes.eNone : (RewardTypes)(Convert.ToInt32(formattedData["reward_type"]));
		mRewardCount = (formattedData == null ||  !formattedData.ContainsKey("reward_count")) ? 0 : (Convert.ToInt32(formattedData["reward_count"]));
		// The combo item types and counts are read only for combo offers.
		if (mRewardType == RewardTypes.eFreeOfferCombo)
		{
			mRewardTypeCombo1 = (formattedData == null ||  !formattedData.ContainsKey("combo_item1")) ? RewardTypes.eNone : (RewardTypes)(Convert.ToInt32(formattedData["combo_item1"]));
			mRewardCountCombo1 = (formattedData == null ||  !formattedData.ContainsKey("combo_item1_count")) ? 0 : (Convert.ToInt32(formattedData["combo_item1_count"]));
			mRewardTypeCombo2 = (formattedData == null ||  !formattedData.ContainsKey("combo_item2")) ? RewardTypes.eNone : (RewardTypes)(Convert.ToInt32(formattedData["combo_item2"]));
			mRewardCountCombo2 = (formattedData == null ||  !formattedData.ContainsKey("combo_item2_count")) ? 0 : (Convert.ToInt32(formattedData["combo_item2_count"]));
        }
		FreeCredit inCreditData = (formattedData == null ||  !formattedData.ContainsKey("free_credit")) ? null : (FreeCredit)formattedData["free_credit"];
		VersionUpgradeType inVersionType = (formattedData == null ||  !formattedData.ContainsKey("upgrade_type")) ? VersionUpgradeType.eNormal : (VersionUpgradeType)(Convert.ToInt32(formattedData["upgrade_type"]));
		mOfferId = (formattedData == null ||  !formattedData.ContainsKey("offer_id")) ? -1 : (Convert.ToInt32(formattedData["offer_id"]));
		mShouldRewardUser = (formattedData == null ||  !formattedData.ContainsKey("should_reward")) ? 0 : (Convert.ToInt32(formattedData["should_reward"]));
		// Animation name for the slide-style layouts. It falls back to "sad" when the key is
		// missing.
		string inAnimationName = (formattedData == null ||  !formattedData.ContainsKey("bob_animation_name")) ? "sad" : (formattedData["bob_animation_name"].ToString());
		reward_reason = (formattedData == null ||  !formattedData.ContainsKey("reward_reason")) ? "unknown" : (formattedData["reward_reason"].ToString());
		Sprite inPurchasedItemStarSprite = (formattedData == null ||  !formattedData.ContainsKey("purchased_item_star")) ? null : (Sprite)(formattedData["purchased_item_star"]);
		Sprite inPurchasedItemGoldSprite = (formattedData == null ||  !formattedData.ContainsKey("purchased_item_gold")) ? null : (Sprite)(formattedData["purchased_item_gold"]);
		// When "next_version" is missing, the version label shows the text "next_version".
		string inVersionNumber = (formattedData == null ||  !formattedData.ContainsKey("next_version")) ? "next_version" : (formattedData["next_version"].ToString());
		bool enableOverlay = (formattedData == null ||  !formattedData.ContainsKey("hide_overlay")) ? false : (bool)formattedData["hide_overlay"];
		// Only the key's presence is tested; a stored false still sets isOnLevelMap.
		isOnLevelMap = (formattedData == null ||  !formattedData.ContainsKey("from_level_map")) ? false : true;
        mShouldEnableCloseBtn = (formattedData == null ||  !formattedData.ContainsKey("should_enable_closebtn")) ? false : (bool)formattedData["should_enable_closebtn"];
        usercomunicationData = (formattedData == null ||  !formattedData.ContainsKey("user_comunication_data")) ? null : (Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData)(formattedData["user_comunication_data"]);

       
		// The overlay stays on unless "hide_overlay" holds true.
		m_overlayTint.enabled = !enableOverlay;

        // The OK label key is localized later and is used only by the info layout.
        string inOkButtonText = (formattedData == null ||  !formattedData.ContainsKey("ok_btn_text")) ? "continue" : (formattedData["ok_btn_text"].ToString());
        bool inShowTimer = (formattedData == null || !formattedData.ContainsKey("showTimer")) ? false : (bool)formattedData["showTimer"];

        // Maps combo item ids, as strings, to counts. It is used only by the multi-slot purchase
        // path.
        Dictionary<string,object> inComboIapItems = (formattedData == null || !formattedData.ContainsKey("combo_items_decn")) ? null : formattedData["combo_items_decn"] as Dictionary<string,object>;

        int inPurchasedCount_star = (formattedData == null ||  !formattedData.ContainsKey("iapItemCount_star")) ? 0 : (Convert.ToInt32(formattedData["iapItemCount_star"]));
	    int inPurchasedCount_gold = (formattedData == null ||  !formattedData.ContainsKey("iapItemCount_gold")) ? 0 : (Convert.ToInt32(formattedData["iapItemCount_gold"]));
        int inPurchasedChefId = (formattedData == null ||  !formattedData.ContainsKey("chefIdOfPurchase")) ? 0 : (Convert.ToInt32(formattedData["chefIdOfPurchase"]));
	       
        int inExtraCreditCount = (formattedData == null || !formattedData.ContainsKey("extra_credit_count")) ? 0 : (Convert.ToInt32(formattedData["extra_credit_count"]));
        bool isSingleItemPurchase = (formattedData == null || !formattedData.ContainsKey("single_item_purchase")) ? false : (bool)formattedData["single_item_purchase"];
        int unlimited_heart_duration = (formattedData == null || !formattedData.ContainsKey("unlimited_heart_duration")) ? 0 : (Convert.ToInt32(formattedData["unlimited_heart_duration"]));

   
		// If this is called while no alert is claimed, ResetUI has already activated the root with
		// every layout hidden and nothing is filled.
		if(mAlertStype != SimpleAlertTypes.eNone)
        {

			// Starts from zero scale so the default pop-in grows the holder. Slide-style layouts
			// set it back to one at the end.
			mHolder.localScale = Vector3.zero;

			switch(mAlertStype)
			{
				
			// Version upgrade: the OK label is fixed to the upgrade text. A forced upgrade hides
			// the close button, a normal upgrade shows it, and any other upgrade type leaves it as
			// it was.
			case SimpleAlertTypes.eVersionUpgrade:
				RYLocalizationManager.SharedInstance().SetTextMat(VersionUpgradeDialogue.mHeaderText,FontMatType.eTitleMat,null);
				VersionUpgradeDialogue.mMainObject.gameObject.SetActive(true);
				mCloseButton = VersionUpgradeDialogue.mCloseButton;
				mOkButtonText = VersionUpgradeDialogue.mOkButtonText;
				mTitle = VersionUpgradeDialogue.mHeaderText;
				mDesc = VersionUpgradeDialogue.mUpdateGameDescText;
				mCurrentRewardRef = VersionUpgradeDialogue.mRewardsDeatils;
                    VersionUpgradeDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/chr_02");
				mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("version_upgrade_now");
				mTitle.text = inTitle;
				mDesc.text = inDesc;
				VersionUpgradeDialogue.mWhatsNew.text = RYLocalizationManager.SharedInstance().getLocalizedString("whats_new");
				VersionUpgradeDialogue.mVersionNumber.text = inVersionNumber;
				// The reward row is visible only when the user is to be rewarded. The reward
				// section below may still hide it again for unknown reward types.
				if(mShouldRewardUser == 1)
				{
					mCurrentRewardRef.mMainObject.gameObject.SetActive(true);
				}
				else
				{
					mCurrentRewardRef.mMainObject.gameObject.SetActive(false);
				}
				if (inVersionType == VersionUpgradeType.eForced)
				{
					mCloseButton.gameObject.SetActive (false);
				}
                else if (inVersionType == VersionUpgradeType.eNormal)
                {
                    mCloseButton.gameObject.SetActive (true);
                }
				
				break;

			// The gift layout is filled by its own component. The shared title, description and
			// reward references are not reassigned here.
			case SimpleAlertTypes.eCreditFreeOffer:
                    SupportGiftDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/gift_for_us");
                    SupportGiftDialogue.mDialogue.UpdateDialogue(inCreditData);
                    SupportGiftDialogue.mMainObject.SetActive(true);
				
				break;
				
			// Welcome back: the OK label reads "collect". The reward row is filled later from
			// "reward_type" and "reward_count".
			case SimpleAlertTypes.eWelcomeBack:
				RYLocalizationManager.SharedInstance().SetTextMat(WelcomeBackDialogue.mHeaderText,FontMatType.eTitleMat,null);
				WelcomeBackDialogue.mMainObject.SetActive(true);
                    WelcomeBackDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/gift_for_us");
				mCloseButton = WelcomeBackDialogue.mCloseButton;
				mOkButtonText = WelcomeBackDialogue.mOkButtonText;
				mTitle = WelcomeBackDialogue.mHeaderText;
				mDesc = WelcomeBackDialogue.mWelcomeBackDesc;
				mCurrentRewardRef = WelcomeBackDialogue.mRewardsDeatils;
				mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");
				mTitle.text = inTitle;
				mDesc.text = inDesc;

				break;
			
			// Success: same wiring as welcome back, with its own reward row and the same OK label.
			case SimpleAlertTypes.eCommonSuccess:
				RYLocalizationManager.SharedInstance().SetTextMat(SuccessDialogue.mHeaderText,FontMatType.eTitleMat,null);
				SuccessDialogue.mMainObject.SetActive(true);
                    SuccessDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/gift_for_us");
				mCloseButton = SuccessDialogue.mCloseButton;
				mOkButtonText = SuccessDialogue.mOkButtonText;
				mTitle = SuccessDialogue.mHeaderText;
				mDesc = SuccessDialogue.mSuccessDesc;
				mCurrentRewardRef = SuccessDialogue.mRewardsDeatils;
				mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");
				mTitle.text = inTitle;
				mDesc.text = inDesc;

				break;
			
			// Failure: no OK label and no reward row are assigned. The extra image is shown only
			// when "fb_failed_dialogue" is present.
			case SimpleAlertTypes.eCommonFailure:
				RYLocalizationManager.SharedInstance().SetTextMat(FailureDialogue.mHeaderText,FontMatType.eTitleMat,null);
				FailureDialogue.mMainObject.SetActive(true);
				mCloseButton = FailureDialogue.mCloseButton;
				mTitle = FailureDialogue.mHeaderText;
				mDesc = FailureDialogue.mFailuresDesc;
				mTitle.text = inTitle;
				mDesc.text = inDesc;
                FailureDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/no_network");
				if((formattedData != null && formattedData.ContainsKey("fb_failed_dialogue")))
					FailureDialogue.mFbImage.SetActive(true);
				else
					FailureDialogue.mFbImage.SetActive(false);
				
				break;
				
			// No network: the panel sprites are requested with false, while the info layout passes
			// true.
			case SimpleAlertTypes.eNoNetwork:
                NetworkDialogue.m_titlePanel.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
                NetworkDialogue.m_bgPanel.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);
                RYLocalizationManager.SharedInstance().SetTextMat(NetworkDialogue.mHeaderText, FontMatType.eTitleMat, null);
				NetworkDialogue.mMainObject.SetActive(true);
                NetworkDialogue.m_mainImage.sprite = Resources.Load<Sprite>("Sprites/no_network");
				mTitle = NetworkDialogue.mHeaderText;
				mDesc = NetworkDialogue.mDescText;
				mTitle.text = inTitle;
				mDesc.text = inDesc;
				NetworkDialogue.mRetry.text = RYLocalizationManager.SharedInstance().getLocalizedString("retry");
				NetworkDialogue.mMainObject.SetActive(true);
				break;
				
			// Turning the animated character off and on again restarts it before its properties
			// are assigned and the "sad" animation plays.
			case SimpleAlertTypes.eAndroidQuit:
				RYLocalizationManager.SharedInstance().SetTextMat(AndroidQuitDialogue.mHeaderText,FontMatType.eTitleMat,null);
				AndroidQuitDialogue.mMainObject.SetActive(true);
				AndroidQuitDialogue.m_rySpineUIBOB.gameObject.SetActive(false);
				AndroidQuitDialogue.m_rySpineUIBOB.gameObject.SetActive(true);
				AndroidQuitDialogue.m_rySpineUIBOB.AssignUIBOBProperties();
				AndroidQuitDialogue.m_rySpineUIBOB.PlayUIBOBAnimation("sad");
				mCloseButton = AndroidQuitDialogue.mCloseButton;
				mOkButtonText = AndroidQuitDialogue.mOkButtonText;
				mTitle = AndroidQuitDialogue.mHeaderText;
				mDesc = AndroidQuitDialogue.mQuitDesc;
				AndroidQuitDialogue.mEndGameText.text = RYLocalizationManager.SharedInstance().getLocalizedString("end_game");
				AndroidQuitDialogue.mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_on");
				mTitle.text = inTitle;
				mDesc.text = inDesc;
				AndroidQuitDialogue.mMainObject.SetActive(true);
				break;
			// Slide panel: the reward guards and the currency bar scale are reset on every
			// showing, so an earlier claim does not carry over.
			case SimpleAlertTypes.eCommonSlideInPanel:
				    mSlidingAnimation = SlideDialogue.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
                    mCurrentRewardRef = SlideDialogue.mRewardsDeatils;
				    mSlidingAnimation.initializeAlertPanel(inAnimationName);
				    SlideDialogue.m_currencyTopObj.localScale = Vector3.zero;
				    SlideDialogue.m_rewardClaimed = false;
				    SlideDialogue.m_rewardAnimation = false;
				// With a reward, the plain continue button is hidden and the reward row reads
				// "collect". Off the level map, the currency bar grows in after 0.5 seconds.
				if(mShouldRewardUser == 1)
				{
					SlideDialogue.m_continueButton.gameObject.SetActive(false);
					mCurrentRewardRef.mMainObject.SetActive(true);
                    mCurrentRewardRef.mRewardTextinGreen.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");

                    if (!isOnLevelMap)
                    {
                        SlideDialogue.m_currencyTopObj.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutExpo);
                    }

				    // check rewards only if needed
					switch (mRewardType)
					{
					case RewardTypes.eGoldBars:
						SlideDialogue.m_currencyTopImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
						SlideDialogue.m_lastCurrencyValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
						SlideDialogue.m_currencyTopText.text = SlideDialogue.m_lastCurrencyValue.ToString("n0");
						break;
					case RewardTypes.eStars:
						SlideDialogue.m_currencyTopImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
						SlideDialogue.m_lastCurrencyValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
						SlideDialogue.m_currencyTopText.text = SlideDialogue.m_lastCurrencyValue.ToString("n0");
						break;

					default:
						break;
					}

				}
				else
				{
					// Without a reward, only the continue button and its label are shown.
					SlideDialogue.m_continueButton.gameObject.SetActive(true);
					mCurrentRewardRef.mMainObject.SetActive(false);
					SlideDialogue.mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
				}
				SlideDialogue.mMainObject.SetActive(true);
				mCloseButton = SlideDialogue.mCloseButton;
                // The close button's visibility comes directly from "should_enable_closebtn",
                // which defaults to hidden.
                mCloseButton.gameObject.SetActive(mShouldEnableCloseBtn);
                mOkButtonText = SlideDialogue.mOkButtonText;
                mTitle = SlideDialogue.mHeaderText;
				mDesc = SlideDialogue.mDescriptionText;
				mTitle.text = inTitle;
				mDesc.text = inDesc;
				break;
			// Purchase success: with a reward, only the continue button is hidden. Without one,
			// the reward row is also hidden and the label reads "continue".
			case SimpleAlertTypes.eCommonIAPSuccessDialogue:
				    mSlidingAnimation = IAPSuccessDialogue.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
                    mCurrentRewardRef = IAPSuccessDialogue.mRewardsDeatils;
				    mSlidingAnimation.initializeAlertPanel(inAnimationName);

				if(mShouldRewardUser == 1)
				{
					IAPSuccessDialogue.m_continueButton.gameObject.SetActive(false);
                    mCurrentRewardRef.mRewardTextinGreen.text = RYLocalizationManager.SharedInstance().getLocalizedString("collect");
				}
				else
				{
					IAPSuccessDialogue.m_continueButton.gameObject.SetActive(true);
					mCurrentRewardRef.mMainObject.SetActive(false);
					IAPSuccessDialogue.mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
				}
				IAPSuccessDialogue.mMainObject.SetActive(true);
				mCloseButton = IAPSuccessDialogue.mCloseButton;
					mOkButtonText = IAPSuccessDialogue.mOkButtonText;
					mTitle = IAPSuccessDialogue.mHeaderText;
					mDesc = IAPSuccessDialogue.mDescriptionText;
					mTitle.text = inTitle;
					mDesc.text = inDesc;
                    // Single-item purchase: all multi-slot entries and the first four plus icons
                    // are hidden before the single block is shown.
                    if(isSingleItemPurchase)
                    {
                        for(int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                        {
                            IAPSuccessDialogue.m_iapRewardsObject[i].mMainObject.SetActive(false);
                            if (i < 4)
                            {
                                IAPSuccessDialogue.m_iapRewardsPlusIcon[i].SetActive(false);
                            }
                        }

                        IAPSuccessDialogue.mSingleItemObj.m_singleItemMainObject.SetActive(true);
                        IAPSuccessDialogue.mSingleItemObj.m_singleItemHeartObject.SetActive(false);
                        IAPSuccessDialogue.mSingleItemObj.m_singleItemParentObject.SetActive(true);

                        // A positive gold count wins; otherwise the star sprite and star count are
                        // shown, even when the star count is 0.
                        if (inPurchasedCount_gold > 0)
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPurchasedImage.sprite = inPurchasedItemGoldSprite;
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountImage.sprite = RYCellDisplayManager.SharedInstance().GetIAPSucessExtraCountSprites(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemRewardCount.text = inPurchasedCount_gold.ToString();
                            
                        }
                        else
                        {
                             IAPSuccessDialogue.mSingleItemObj.m_singleItemPurchasedImage.sprite = inPurchasedItemStarSprite;
                             IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountImage.sprite = RYCellDisplayManager.SharedInstance().GetIAPSucessExtraCountSprites(false);
                             IAPSuccessDialogue.mSingleItemObj.m_singleItemRewardCount.text = inPurchasedCount_star.ToString();
                        }
                        // Unlimited lives are shown in hours, for example 24 as "24H".
                        if(unlimited_heart_duration > 0)
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemHeartObject.SetActive(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemHeartDuration.text = unlimited_heart_duration.ToString() + "H";
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemUnlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited_lives");
                        }

                        // With a first-purchase bonus, the item moves left to x -300, the plus
                        // sits at x 0 and the bonus at x 200. Without a bonus, the item is
                        // centered at x 0.
                        if(inExtraCreditCount > 0)
                        {
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountObj.SetActive(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCount.text = inExtraCreditCount.ToString();
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountObj.transform.localPosition = new Vector3(200,-30,0);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemBonusText.text = RYLocalizationManager.SharedInstance().getLocalizedString("first_purchase_bonus");
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPlusIcon.SetActive(true);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemPlusIcon.transform.localPosition = new Vector3(0,40,0);
                            IAPSuccessDialogue.mSingleItemObj.m_singleItemParentObject.transform.localPosition = new Vector3(-300,-30,0);
                           
                        }
                        else
                        {
                             IAPSuccessDialogue.mSingleItemObj.m_singleItemExtraCountObj.SetActive(false);
                             IAPSuccessDialogue.mSingleItemObj.m_singleItemPlusIcon.SetActive(false);
                             IAPSuccessDialogue.mSingleItemObj.m_singleItemParentObject.transform.localPosition = new Vector3(0,-30,0);
                        }
                    }
                    else
                    {
                        // Multi-slot purchase: slots are collected in array order into
                        // purchasedItembj, and that list's order decides the left-to-right layout
                        // below.
                        IAPSuccessDialogue.mSingleItemObj.m_singleItemMainObject.SetActive(false);
                        List<IAPRewardDetail> purchasedItembj = new List<IAPRewardDetail>();
                        for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++ )
                        {
                            IAPSuccessDialogue.m_iapRewardsObject[i].mMainObject.SetActive(false);
                            if(i < 4)
                            {
                                IAPSuccessDialogue.m_iapRewardsPlusIcon[i].SetActive(false);
                            }
                            // The bonus is added to the star total every time a star slot is met.
                            // For example, 100 stars with a bonus of 20 shows "120". A slot is
                            // listed only when its total is positive.
                            if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eIAPitemStar)
                            {
                                inPurchasedCount_star += inExtraCreditCount;
                                if (inPurchasedCount_star > 0)
                                {
                                    IAPSuccessDialogue.m_purchasedStarImage.sprite = inPurchasedItemStarSprite;
                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = inPurchasedCount_star.ToString();
                                    purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                }
                            }

                            // Gold follows the same rule as stars, with the same bonus added to
                            // the gold total.
                            if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eIAPitemGold)
                            {
                                inPurchasedCount_gold += inExtraCreditCount;
                                if (inPurchasedCount_gold > 0)
                                {
                                    IAPSuccessDialogue.m_purchasedGoldImage.sprite = inPurchasedItemGoldSprite;
                                    IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = inPurchasedCount_gold.ToString();
                                    purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                }
                                    
                            }
                            
                        }

                        // A non-zero chef id adds every chef-type slot, with that chef's sprite.
                        if (inPurchasedChefId != 0)
                        {
                            for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                            {
                                if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eChef)
                                {
                                    IAPSuccessDialogue.m_iapRewardsObject[i].m_objImage.sprite = RYCellDisplayManager.SharedInstance().getCharacterSprite(inPurchasedChefId, 1);
                                    purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                }
                            }
                        }

                        // Each entry's key is parsed as a combo item id and its value as a count.
                        // A zero id or a count of 0 or less is skipped, and ids outside the switch
                        // are ignored.
                        if(inComboIapItems != null)
                        {
                            foreach (KeyValuePair<string, object> itrinComboIapItems in inComboIapItems)
                            {
                                int comboitemid = Convert.ToInt32(itrinComboIapItems.Key);
                                int comboitemcount = Convert.ToInt32(itrinComboIapItems.Value);

                                if (comboitemid != 0 && comboitemcount > 0)
                                    {
                                    ComboIAPItems comboItemType = (ComboIAPItems)comboitemid;

                                    switch (comboItemType)
                                    {
                                        // Each combo case fills only the first slot of the
                                        // matching credit type; the inner break leaves the loop
                                        // after that slot.
                                        case ComboIAPItems.ePicker:
                                            {
                                                for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                                {
                                                    if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.ePicker)
                                                    {
                                                        IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = comboitemcount.ToString();
                                                        purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                        break;
                                                    }
                                                }
                                                break;
                                            }
                                        case ComboIAPItems.eSwapper:
                                            {
                                                for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                                {
                                                    if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eSwaper)
                                                    {
                                                        IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = comboitemcount.ToString();
                                                        purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                        break;
                                                    }
                                                }
                                                break;
                                            }
                                        case ComboIAPItems.eColorBomb:
                                            {
                                                for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                                {
                                                    if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eColorBomb)
                                                    {
                                                        IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = comboitemcount.ToString();
                                                        purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                        break;
                                                    }
                                                }
                                            break;
                                            }
                                        case ComboIAPItems.eMagicBowl:
                                            {
                                                for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                                {
                                                    if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eMagicWand)
                                                    {
                                                        IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = comboitemcount.ToString();
                                                        purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                        break;
                                                    }
                                                }
                                                break;
                                            }
                                        // Unlimited lives counts are in hours, so 3 is shown as
                                        // "3H".
                                        case ComboIAPItems.eUnlimitedLives:
                                            {
                                                for (int i = 0; i < IAPSuccessDialogue.m_iapRewardsObject.Length; i++)
                                                {
                                                    if (IAPSuccessDialogue.m_iapRewardsObject[i].creditType == IAPCreditType.eUnlimitedHeart)
                                                    {
                                                        IAPSuccessDialogue.m_iapRewardsObject[i].mRewardCount.text = comboitemcount.ToString() + "H";
                                                        purchasedItembj.Add(IAPSuccessDialogue.m_iapRewardsObject[i]);
                                                        break;
                                                    }
                                                }
                                                break;
                                            }
                                        }
                                }
                            }
                        }
                        
                        // At most five slots are shown. Entries past the fifth stay hidden because
                        // the placement loops stop at j.
                        int j = purchasedItembj.Count;
                        j = j <= 5 ? j : 5;
                        Vector3[] points = new Vector3[j];
                        Vector3[] points2 = new Vector3[0];
                        // points2 holds one plus-icon position per gap, so it stays empty for zero
                        // or one slot.
                        if (j > 1)
                        {
                            points2 = new Vector3[j - 1];
                        }
                        // Fixed layouts spaced about 212 units apart around x 1153. For example,
                        // three slots sit at 941, 1153 and 1365, with plus icons at -105 and 109
                        // in their own space.
                        switch (j)
                        {
                            case 1:
                                points[0] = new Vector3(1153f, 110f, 0f);
                                break;
                            case 2:
                                points[0] = new Vector3(1052f, 110f, 0f);
                                points[1] = new Vector3(1264f, 110f, 0f);
                                points2[0] = new Vector3(6f, 78f, 0f);
                                break;
                            case 3:
                                points[0] = new Vector3(941f, 110f, 0f);
                                points[1] = new Vector3(1153f, 110f, 0f);
                                points[2] = new Vector3(1365f, 110f, 0f);
                                points2[0] = new Vector3(-105f, 78f, 0f);
                                points2[1] = new Vector3(109f, 78f, 0f);
                                break;
                            case 4:
                                points[0] = new Vector3(837f, 110f, 0f);
                                points[1] = new Vector3(1052f, 110f, 0f);
                                points[2] = new Vector3(1264f, 110f, 0f);
                                points[3] = new Vector3(1476f, 110f, 0f);
                                points2[0] = new Vector3(-205f, 78f, 0f);
                                points2[1] = new Vector3(6f, 78f, 0f);
                                points2[2] = new Vector3(220f, 78f, 0f);
                                break;
                            case 5:
                                points[0] = new Vector3(726f, 110f, 0f);
                                points[1] = new Vector3(941f, 110f, 0f);
                                points[2] = new Vector3(1153f, 110f, 0f);
                                points[3] = new Vector3(1365f, 110f, 0f);
                                points[4] = new Vector3(1575f, 110f, 0f);
                                points2[0] = new Vector3(-316f, 78f, 0f);
                                points2[1] = new Vector3(-105f, 78f, 0f);
                                points2[2] = new Vector3(109f, 78f, 0f);
                                points2[3] = new Vector3(324f, 78f, 0f);
                                break;
                        }

                        // Shows and places the first j listed slots, then turns on the j-1 plus
                        // icons between them.
                        for (int i = 0; i < j; i++)
                        {
                            purchasedItembj[i].mMainObject.SetActive(true);
                            purchasedItembj[i].mMainObject.transform.localPosition = points[i];
                        }
                        for (int i = 0; i < j - 1; i++)
                        {
                            IAPSuccessDialogue.m_iapRewardsPlusIcon[i].SetActive(true);
                            IAPSuccessDialogue.m_iapRewardsPlusIcon[i].transform.localPosition = points2[i];
                        }
                    }
					break;

            // Game sync: the alert line uses rich-text size and color tags around two localized
            // strings.
            case SimpleAlertTypes.eGameSyncDialogue:
                    mSlidingAnimation = SyncGameDialogue.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
                
                        SyncGameDialogue.mOrText.text = RYLocalizationManager.SharedInstance().getLocalizedString("or");
                        string alertString = RYLocalizationManager.SharedInstance().getLocalizedString("alert");
                        string alertString1 = RYLocalizationManager.SharedInstance().getLocalizedString("game_sync_alert_desc");
                        SyncGameDialogue.mCallOutText.text = RYLocalizationManager.SharedInstance().getLocalizedString("game_sync_callout_desc");
                        SyncGameDialogue.mAlertText.text = string.Format("<size=45><color=#D648C0ff>{0}</color></size> <color=#AF91B2FF>{1}</color>", alertString, alertString1);

                        mSlidingAnimation.initializeAlertPanel(inAnimationName);
                        SyncGameDialogue.mMainObject.SetActive(true);

                        // The callout starts at zero scale and grows in after 0.5 seconds.
                        SyncGameDialogue.m_calloutObject.transform.localScale = Vector3.zero;
                        mCloseButton = SyncGameDialogue.mCloseButton;
                        SyncGameDialogue.mHeaderText.text = RYLocalizationManager.SharedInstance().getLocalizedString("game_sync_in_progress");
                        SyncGameDialogue.mCloudGameDetails.mButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("load_game");
                        SyncGameDialogue.mCloudGameDetails.mDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString("gamesync_cloud_desc");
                        SyncGameDialogue.mCloudGameDetails.mLevelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level");
                        // Cloud values come from PlayerPrefs and read 0 when the keys are missing.
                        // The local level is the number of entries in LevelProgress.
                        SyncGameDialogue.mCloudGameDetails.mLevelNumberText.text = PlayerPrefs.GetInt("GameSync_CloudLevel").ToString();
                        SyncGameDialogue.mCloudGameDetails.mGoldBarCount.text = PlayerPrefs.GetInt("GameSync_GOldBars").ToString("n0");
                        SyncGameDialogue.mCloudGameDetails.mStarsCount.text = PlayerPrefs.GetInt("GameSync_Stars").ToString("n0");

                        SyncGameDialogue.mLocalGameDetails.mButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("keep_current_game");
                        SyncGameDialogue.mLocalGameDetails.mDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString("gamesync_local_desc");
                        SyncGameDialogue.mLocalGameDetails.mLevelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level");
                        SyncGameDialogue.mLocalGameDetails.mLevelNumberText.text = RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString();
                        SyncGameDialogue.mLocalGameDetails.mGoldBarCount.text = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars).ToString("n0");
                        SyncGameDialogue.mLocalGameDetails.mStarsCount.text = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars).ToString("n0");

                        SyncGameDialogue.m_calloutObject.transform.DOScale(Vector3.one, 0.3f).SetDelay(0.5f).SetEase(Ease.OutBack);
                break;

			case SimpleAlertTypes.eLowMemoryWarning:
				RYLocalizationManager.SharedInstance().SetTextMat(LowMemoryWarningDialogue.mHeaderText, FontMatType.eTitleMat, null);
                LowMemoryWarningDialogue.mMainObject.SetActive(true);
	            mTitle = LowMemoryWarningDialogue.mHeaderText;
	            mDesc = LowMemoryWarningDialogue.mDescText;
				mTitle.text = inTitle;
				mDesc.text = inDesc;
				break;
            // Info screen: the icon texture comes from an asset bundle and is wrapped in a sprite
            // covering the whole texture, with a centered pivot.
            case SimpleAlertTypes.eInfoScreen:
                m_infoScreen.m_titlePanel.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(true);
                m_infoScreen.m_bgPanel.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(true);
                RYLocalizationManager.SharedInstance().SetTextMat(m_infoScreen.mHeaderText, FontMatType.eTitleMat, null);
                m_infoScreen.mMainObject.SetActive(true);
                var infoIcon = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eSpecialEventAssetBundle, "info_icon") as Texture2D;
                m_infoScreen.m_mainImage.sprite = Sprite.Create(infoIcon, new Rect(0, 0, infoIcon.width, infoIcon.height), new Vector2(0.5f, 0.5f));
				mOkButtonText = m_infoScreen.mOkButtonText;
				mTitle = m_infoScreen.mHeaderText;
				mDesc = m_infoScreen.mInfoDesc;
				// The OK label is the localized "ok_btn_text" key, which defaults to "continue".
				mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString(inOkButtonText);

				mCloseButton = m_infoScreen.mCloseButton;
				mCloseButton.gameObject.SetActive(mShouldEnableCloseBtn);

				mTitle.text = inTitle;
                mDesc.text = inDesc;

				// The timer parent is shown only when "showTimer" holds true. The timer text keeps
				// updating from the event callbacks either way.
				if (inShowTimer)
				{
					m_infoScreen.m_infoTimerParent.SetActive(true);
				}
				else
				{
					m_infoScreen.m_infoTimerParent.SetActive(false);
				}

                break;
			// Subscription login: fixed "continue" label and a sliding entry with the requested
			// animation name.
			case SimpleAlertTypes.eSubLoginScreen:
				m_sbuLoginScreen.mMainObject.SetActive(true);
				mTitle = m_sbuLoginScreen.mHeaderText;
				mDesc = m_sbuLoginScreen.mDescriptionText;
				m_sbuLoginScreen.mOkButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
				mTitle.text = inTitle;
				mDesc.text = inDesc;

				mSlidingAnimation = m_sbuLoginScreen.mMainObject.GetComponent<RYSlidingAnimationWithBob>();
				mSlidingAnimation.initializeAlertPanel(inAnimationName);
				break;
			}
		}
	    
	    // The slide panel shows the bare count and other layouts prefix "+". For example, 50 is
	    // shown as "50" or "+50".
	    string text;

		if(mAlertStype == SimpleAlertTypes.eCommonSlideInPanel)
		{
			text = "{0}";
		}
		else
		{
			text = "+{0}";
		}

		// Gold, stars and lives show the reward row with their sprite and count. Other single
		// types hide the row if one is set.
		if(mRewardType != RewardTypes.eFreeOfferCombo && mRewardType != RewardTypes.eNone)
		{
			switch(mRewardType)
			{
							
			case RewardTypes.eGoldBars:
			    mCurrentRewardRef.mMainObject.SetActive(true);
					mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
					mCurrentRewardRef.mRewardCountText.text = String.Format(text,mRewardCount.ToString());
                    break;
                
			case RewardTypes.eStars:
				mCurrentRewardRef.mMainObject.SetActive(true);
					mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
					mCurrentRewardRef.mRewardCountText.text = String.Format(text,mRewardCount.ToString());
					break;
			case RewardTypes.eLives:
				mCurrentRewardRef.mMainObject.SetActive(true);
					mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eLives);
					mCurrentRewardRef.mRewardCountText.text = String.Format(text,mRewardCount.ToString());
					break;
			default:
				if(mCurrentRewardRef != null){
					mCurrentRewardRef.mMainObject.SetActive(false);
				}			
				break;

			}
		} else if (mRewardType == RewardTypes.eFreeOfferCombo)
		{
			switch(mRewardTypeCombo1)
			{
							
			case RewardTypes.eGoldBars:
			    mCurrentRewardRef.mMainObject.SetActive(true);
				mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
					mCurrentRewardRef.mRewardCountText.text = String.Format(text,mRewardCountCombo1.ToString());
                    break;
                
			case RewardTypes.eStars:
					mCurrentRewardRef.mMainObject.SetActive(true);
					mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
					mCurrentRewardRef.mRewardCountText.text = String.Format(text,mRewardCountCombo1.ToString());
					break;
			case RewardTypes.eLives:
					mCurrentRewardRef.mMainObject.SetActive(true);
					mCurrentRewardRef.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eLives);
					mCurrentRewardRef.mRewardCountText.text = String.Format(text, mRewardCountCombo1.ToString());
					break;
			default:
				if(mCurrentRewardRef != null){
					mCurrentRewardRef.mMainObject.SetActive(false);
				}			
					break;
				
			}

			if(mCurrentRewardRef1 != null)
			switch(mRewardTypeCombo2)
			{
				
			case RewardTypes.eGoldBars:
				// mCurrentRewardRef1 is never assigned in the code shown, so the second combo item
				// is skipped while it is unset.
				mCurrentRewardRef1.mMainObject.SetActive(true);
				mCurrentRewardRef1.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eGoldBars);
				mCurrentRewardRef1.mRewardCountText.text = String.Format(text,mRewardCountCombo2.ToString());
				break;
				
			case RewardTypes.eStars:
				mCurrentRewardRef1.mMainObject.SetActive(true);
					mCurrentRewardRef1.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eStars);
					mCurrentRewardRef1.mRewardCountText.text = String.Format(text,mRewardCountCombo2.ToString());
					break;
			case RewardTypes.eLives:
					mCurrentRewardRef1.mMainObject.SetActive(true);
					mCurrentRewardRef1.mRewardImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForReward(RewardTypes.eLives);
					mCurrentRewardRef1.mRewardCountText.text = String.Format(text,mRewardCountCombo2.ToString());
					break;
			default:
				if(mCurrentRewardRef1 != null){
					mCurrentRewardRef1.mMainObject.SetActive(false);
				}			
					break;
				
			}
		}

		// Stops any tween still running on the holder, such as an earlier shrink, before the new
		// entry.
		mHolder.DOKill();

        // Slide-style layouts run their own entry animation at full holder scale. Others grow the
        // holder from zero to one over 0.5 seconds with an overshooting ease.
        switch (mAlertStype)
        {
            case SimpleAlertTypes.eCommonSlideInPanel:
			case SimpleAlertTypes.eCommonIAPSuccessDialogue:
			case SimpleAlertTypes.eGameSyncDialogue:
			case SimpleAlertTypes.eSubLoginScreen:
                mHolder.localScale = Vector3.one;
                mSlidingAnimation.EntryAnimation();
                break;
            default:
                mHolder.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
                break;
        }

	}
	
	/// <summary>
	/// Clears the image references set by UpdateDetails on the non-slide layouts. Called from
	/// DisableGO when an alert is released.
	/// </summary>
	void DeferenceLoadedSprites()
	{
		FailureDialogue.m_mainImage.sprite = null;
		NetworkDialogue.m_mainImage.sprite = null;
		VersionUpgradeDialogue.m_mainImage.sprite = null;
		SupportGiftDialogue.m_mainImage.sprite = null;
		WelcomeBackDialogue.m_mainImage.sprite = null;
		SuccessDialogue.m_mainImage.sprite = null;
		FailureDialogue.m_mainImage.sprite = null;
		NetworkDialogue.m_mainImage.sprite = null;
        m_infoScreen.m_mainImage.sprite = null;
    }
	/// <summary>
	/// Runs the OK action for the current alert and then closes it. A rewarded slide panel off the
	/// level map closes from the end of its punch animation instead.
	/// </summary>
	public void OnOKButtonClick()
	{
		// New balance after a slide-panel reward. It is the end value of the count-up tween and
		// stays 0 for every other case.
		long inGoldValue = 0;

		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

		switch (mAlertStype)
		{
		case SimpleAlertTypes.eCreditFreeOffer:{

			// Gift redemption is asynchronous: the balance is credited only in the callback on a
			// successful response. The dialogue closes below without waiting for that response.
			if(mOfferId != -1)
			{
				                // claim free offer.
				                RYServerInterface.SharedInstance().RedeemFreeOffer(mOfferId,(RYServerResponse resp)=> {
				                    if (resp.m_status == eResponseStatus.Success)
				                    {
				                        RYUtilities.LogText("The User is been Credited");

									// A single reward credits gold or stars and logs its source.
									// Lives credit nothing here.
									if (mRewardType != RewardTypes.eFreeOfferCombo && mRewardType != RewardTypes.eNone)
									{
										switch(mRewardType)
										{
											case RewardTypes.eGoldBars:
												RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount,true);
												RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCount,"Free Credit");
												break;
											case RewardTypes.eStars: 
												RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount,true);
												// The level label is LevelProgress.Count + 1 padded
												// to three digits. For example, 7 finished levels
												// give "Level_008".
												RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCount,"Free Credit","Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count+1).ToString("D3"));
												break;
											case RewardTypes.eLives:
												
												break;
										default:
											if(mCurrentRewardRef != null)
												mCurrentRewardRef.mMainObject.SetActive(false);
											break;
										}
									}
									else if (mRewardType == RewardTypes.eFreeOfferCombo)
									{
										// A combo offer credits both combo items independently.
										// Lives and unknown types are skipped.
										switch(mRewardTypeCombo1)
										{
											case RewardTypes.eGoldBars:
												RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCountCombo1,true);
												RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCountCombo1,"Free Credit");
												break;
											case RewardTypes.eStars:
												RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCountCombo1,true);
												RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCountCombo1,"Free Credit","Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count+1).ToString("D3"));
												break;
											case RewardTypes.eLives:
												
												break;
											default:
												break;
										}

										switch(mRewardTypeCombo2)
										{
											case RewardTypes.eGoldBars:
												RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCountCombo2,true);
												RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCountCombo2,"Free Credit");
												break;
											case RewardTypes.eStars:
												RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCountCombo2,true);
												RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCountCombo2,"Free Credit","Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count+1).ToString("D3"));
												break;
											case RewardTypes.eLives:
												
												break;
											default:
												break;
										}
                                    }

                                    } else{
                                        RYUtilities.LogText("The User Credit failed");
                                    }
                                });
			     }
				break;
			}

		// Success: removes the pending upgrade-reward key for the rewarded currency, then adds
		// mRewardCount to that balance.
		case SimpleAlertTypes.eCommonSuccess:

                    switch (mRewardType)
				    {
                        case RewardTypes.eGoldBars:
							PlayerPrefs.DeleteKey("forced_upgrade_version_gold");
						RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount,true);
							RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCount,"Forced Upgrade Credit");
                            break;
                            case RewardTypes.eStars: 
							PlayerPrefs.DeleteKey("forced_upgrade_version_stars");
                            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount,true);
							RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCount,"Forced Upgrade Credit","Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count+1).ToString("D3"));
                            break;
                        case RewardTypes.eLives:
							break;
                    default:
                        break;

                    }

            break;

        // Welcome back: adds mRewardCount to gold or stars. Lives and other types grant nothing.
        case SimpleAlertTypes.eWelcomeBack:

            switch (mRewardType)
            {
                case RewardTypes.eGoldBars:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount,true);
							RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCount,"Welcome Back Credit");
                            break;
                case RewardTypes.eStars:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount,true);
							RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCount,"Welcome Back Credit","Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count+1).ToString("D3"));
                            break;
				case RewardTypes.eLives:
					break;
                default:
                    break;

      }
					break;

        // Version upgrade: opens the store page and, when rewarding, stores the reward count under
        // a PlayerPrefs key per currency. The success case deletes the same keys when it credits
        // that currency.
        case SimpleAlertTypes.eVersionUpgrade:
				
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.ZaldaLia.fantasticchefs");
			
				if(mShouldRewardUser == 1)
				{
					 switch (mRewardType)
				    {
                        case RewardTypes.eGoldBars:
							PlayerPrefs.SetInt("forced_upgrade_version_gold", mRewardCount);
                            break;
                        case RewardTypes.eStars:
							PlayerPrefs.SetInt("forced_upgrade_version_stars",mRewardCount);
                            break;
                        case RewardTypes.eLives:
                            break;
                        default:
                            break;

                    }
				}
				else
				{
					// Without a reward, the upgrade layout's reward row is hidden.
					mCurrentRewardRef.mMainObject.gameObject.SetActive(false);
				}
				
			
			break;
			
		// Slide panel: the reward is credited once per showing, guarded by m_rewardClaimed.
		case SimpleAlertTypes.eCommonSlideInPanel:
			if(mShouldRewardUser == 1 && !SlideDialogue.m_rewardClaimed)
			{
				SlideDialogue.m_rewardClaimed = true;
				switch (mRewardType)
				{
					case RewardTypes.eGoldBars:
						// For example, a balance of 1000 and a reward of 250 store 1250 here. This
						// value is also the end of the count-up below.
						inGoldValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + mRewardCount;
						RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars,inGoldValue,true);
						RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(mRewardCount,reward_reason);
						break;
					case RewardTypes.eStars: 
						inGoldValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + mRewardCount;
						RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars,inGoldValue,true);
						RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(mRewardCount,reward_reason,"Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count+1).ToString("D3"));
						break;
					case RewardTypes.eLives:
						break;

					default:
						break;

				}
			}else if(usercomunicationData != null)
            {
                if (usercomunicationData.mSourceState == UserInterfaceStates.Language)
                {
                    if (usercomunicationData.mOtherData != null)
                    {
                        RYLocalizationManager.SharedInstance().SetLocalizationLanguage((Languages)Convert.ToInt32(usercomunicationData.mOtherData));
                        RYAssetBundleManager.SharedInstance().CleanCache();
                        GameEventManager.Instance.OnEventLanguageChange();

						SceneManager.LoadScene(1);
                    }
                }
            }
                    break;
		// Quit: when the user is above the level threshold, the first quit writes the two flags,
		// which are never set again. A local notification is scheduled before the application
		// exits.
		case SimpleAlertTypes.eAndroidQuit:
		{
			RYSoundManager.SharedInstance().StopAllBGMusic();

			var isAboveLevelThreshold = RYConfigManager.SharedInstance().IsAboveLevelThreshHold();
            if (isAboveLevelThreshold && PlayerPrefs.GetInt("FirstTimeQuit") == 0)
            {
				PlayerPrefs.SetInt("LoadFirst",0);
                PlayerPrefs.SetInt("FirstTimeQuit", 1);
            }
            // Schedule notification for android;
            RYLocalNotificationManager.SharedInstance().ScheduleLocalNotification();
            Application.Quit();
			break;
		}
		}

		// A rewarded slide panel off the level map plays the particle effect, punches the currency
		// bar for 1 second and closes when that punch completes. Meanwhile the bar text counts
		// from the cached balance to inGoldValue.
		bool isCommonSlideAndRewarded = false;
		if(mAlertStype == SimpleAlertTypes.eCommonSlideInPanel)
		{
			if(mShouldRewardUser == 1)
			{
				if(!isOnLevelMap)
				{
				isCommonSlideAndRewarded = true;
				// A second OK press during the animation skips this block.
				// isCommonSlideAndRewarded is still true, so no close is requested twice.
				if(!SlideDialogue.m_rewardAnimation)
				{
					SlideDialogue.m_rewardAnimation = true;
					SlideDialogue.m_purchaseSuccesEffect.Play();
						SlideDialogue.m_currencyTopObj.DOPunchScale(new Vector3 (0.1f, 0.1f, 0.1f), 1f, 10, 1f).OnComplete (delegate()
						{
							CloseSimpleDailogue (mAlertStype);
						});
					DOVirtual.Float((float)SlideDialogue.m_lastCurrencyValue, (float)inGoldValue,1f,delegate(float val)
						{
                            // The tweened float is truncated to int before formatting, so 1249.7
                            // is shown as "1,249" in a culture that uses commas.
                            int v = (int)val;
                            SlideDialogue.m_currencyTopText.text = v.ToString("n0");
						});
					}
				}
			}
		}
	    
		// Every path except the animated slide reward closes right away.
		if(isCommonSlideAndRewarded != true){
			CloseSimpleDailogue(mAlertStype);
		}
	}
	
	/// <summary>
	/// Guards CloseSimpleDailogue against a second close during an exit. It is cleared by
	/// setObjectFalse, by showDialog, or by back-button cases that keep the alert open.
	/// </summary>
	bool mCloseAnimationRunning = false;
	
    /// <summary>
    /// Tells the level map screen, if one is in the hierarchy, that the close button was pressed;
    /// any exception there is swallowed. Then it closes the current alert, passing whether the call
    /// came from the back button.
    /// </summary>
    public void OnCloseButtonClick(bool fromBackButton = false)
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		RYLevelMapScreen inObj = null;
		try
		{
			inObj = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
			inObj.SimpleDialogueCloseButtonPressed();
		}
		catch
		{
		}
		CloseSimpleDailogue(mAlertStype,fromBackButton);
	}

	/// <summary>
	/// Plays the tap sound and runs the OK handler, so the sound plays twice.
	/// </summary>
	public void OnEndGameClick()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		OnOKButtonClick();
    }

	/// <summary>
	/// Starts the retry spinner only when a loading object is assigned.
	/// </summary>
	public void OnNetworkRetryClicked()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		if(NetworkDialogue.mLoadingObject!= null)
		{
			StartCoroutine(AnimateLoading());
		}
	}

	

	/// <summary>
	/// Asks the server interface to recheck the network, then swaps the retry label for a spinner
	/// for 5 seconds. The spinner turns -360 degrees every 0.5 seconds and loops forever until it
	/// is killed.
	/// </summary>
	IEnumerator AnimateLoading()
	{
		// keep things going
		RYServerInterface.SharedInstance().CheckRepetiveNetworkRepete(true);

		NetworkDialogue.mRetry.gameObject.SetActive(false);
		NetworkDialogue.mLoadingObject.gameObject.SetActive(true);

		// Kills any running rotation first, so a second retry does not stack tweens on the
		// spinner.
		NetworkDialogue.mLoadingObject.transform.DOKill();

		NetworkDialogue.mLoadingObject.transform.DORotate(new Vector3(0,0,-360),0.5f,RotateMode.Fast).SetRelative().SetLoops(-1);
		yield return new WaitForSeconds(5f);
		NetworkDialogue.mLoadingObject.transform.DOKill();
		NetworkDialogue.mLoadingObject.gameObject.SetActive(false);
    	NetworkDialogue.mRetry.gameObject.SetActive(true);
	}
	/// <summary>
	/// Runs back-button side effects per alert type. CloseSimpleDailogue calls it after choosing
	/// the exit, and most cases act only when fromBack is true.
	/// </summary>
	void OnClosingSimpleDialogue(SimpleAlertTypes inAlertType,bool fromBack = false)
	{
		switch (inAlertType)
		{
            case SimpleAlertTypes.eGameSyncDialogue:
                if(fromBack)
                {
                    SyncGameDialogue.mGameSynButtonScript.OnClickContinueGame();
                }
                break;
			// Back on welcome back runs OK, which credits the reward. Its own close request does
			// nothing because mCloseAnimationRunning is already true.
			case SimpleAlertTypes.eWelcomeBack:
				if(fromBack)
				{
                             OnOKButtonClick();
				}
				
				break;
			// Back on no network acts like pressing retry.
			case SimpleAlertTypes.eNoNetwork:
				if(fromBack)
				{
					OnNetworkRetryClicked();
				}
				
				break;
			// Back on version upgrade quits only when the "version_upgrade_no" key exists.
			case SimpleAlertTypes.eVersionUpgrade:
				if(fromBack && PlayerPrefs.HasKey("version_upgrade_no"))
				{
					Application.Quit();
				}
				
				break;

			// Back on the gift alert lets the gift component continue. CloseSimpleDailogue has
			// already left the alert open for this case.
			case SimpleAlertTypes.eCreditFreeOffer:
				if(fromBack)
				{
						SupportGiftDialogue.mDialogue.OnClickContinue();
				}
				
			break;

			// Back on the slide panel acts like OK when the close button is disabled or a reward
			// is pending. CloseSimpleDailogue has cleared the close flag for those cases, so OK
			// can close the panel.
			case SimpleAlertTypes.eCommonSlideInPanel:
				 if(fromBack){
						if(mShouldEnableCloseBtn != true || mShouldRewardUser == 1)
						{
							OnOKButtonClick();
						}
				 }
			break;
			default:
				break;
				
        	}
	}

	/// <summary>
	/// Closes only when inType matches the current alert and no close is running, so a stale or
	/// repeated request does nothing. The exit animation ends in DisableGO, which releases the
	/// dialogue.
	/// </summary>
	public void CloseSimpleDailogue(SimpleAlertTypes inType = SimpleAlertTypes.eNone,bool fromBack = false)
	{
		if(mAlertStype == inType && mCloseAnimationRunning != true)
		{
            // Full scale is set before killing tweens, so an interrupted entry still shrinks from
            // full size.
            mHolder.localScale = Vector3.one;
			mHolder.DOKill();

			bool executeGameEvent = true;

			// An inactive root skips the animation and the back-button handling. Only the closed
			// event below may still fire.
			if (gameObject.activeSelf)
			{
				mCloseAnimationRunning = true;

				switch (inType)
				{
				// On back, a slide panel with the close button disabled or a pending reward is not
				// closed here. The flag is cleared so OnClosingSimpleDialogue can route to OK.
				case SimpleAlertTypes.eCommonSlideInPanel:
					if(fromBack)
					{
						if(mShouldEnableCloseBtn != true)
						{
							executeGameEvent = false;
							mCloseAnimationRunning = false;
							break;
						}
						else if(mShouldRewardUser == 1)
						{
							executeGameEvent = false;
							mCloseAnimationRunning = false;
							break;
						}
					}
					mSlidingAnimation.ExitAnimation(DisableGO);
					break;
					
				case SimpleAlertTypes.eCommonIAPSuccessDialogue:
					mSlidingAnimation.ExitAnimation(DisableGO);
					break;
                    // On back, game sync stays open and its continue handler runs instead.
                    // Otherwise it slides out.
                    case SimpleAlertTypes.eGameSyncDialogue:
                    if(fromBack)
                    {
                        executeGameEvent = false;
                        mCloseAnimationRunning = false;
                        
                    }
                    else
                    {
                       
                    mSlidingAnimation.ExitAnimation(DisableGO);
                    }
                    break;

				case SimpleAlertTypes.eSubLoginScreen:
					mSlidingAnimation.ExitAnimation(DisableGO);
					break;

				// Back closes the network alert only when online support is off and the network
				// layout is visible. In online mode the alert stays and back triggers a retry.
				case SimpleAlertTypes.eNoNetwork:
					{
						bool onlineMode = RYConfigManager.SharedInstance().checkForOnlineSupport();

						if (fromBack)
						{
							if(onlineMode != true)
							{
								if(NetworkDialogue.mMainObject.activeSelf)
									mHolder.DOScale(Vector3.zero,0.2f).OnComplete(DisableGO);
							}
							else
							{
								executeGameEvent = false;
								mCloseAnimationRunning = false;
							}
						}else{

                            if (NetworkDialogue.mMainObject.activeSelf)
                                mHolder.DOScale(Vector3.zero, 0.2f).OnComplete(DisableGO);
						}
						break;
					}
			// Back leaves the gift alert open for the gift component to handle. A normal close
			// shrinks it.
			case SimpleAlertTypes.eCreditFreeOffer:{
						if(fromBack)
						{
							executeGameEvent = false;
							mCloseAnimationRunning = false;
						}
						else{
							mHolder.DOScale(Vector3.zero,0.2f).OnComplete(DisableGO);
						}

				break;
			}
				// All other alerts shrink the holder to zero in 0.2 seconds and then release the
				// dialogue.
				default:
					mHolder.DOScale(Vector3.zero,0.2f).OnComplete(DisableGO);
					break;
				}
				OnClosingSimpleDialogue(inType,fromBack);
			}
		
		
			// The closed event fires as soon as the close starts, not when the animation ends. It
			// is skipped for welcome back and for back presses that kept the alert open.
			if(mAlertStype == inType && mAlertStype != SimpleAlertTypes.eWelcomeBack)
			{
				if(executeGameEvent)	
					GameEventManager.Instance.onSimpleDialogueClosed((int) inType);
			}
		}
	}

	/// <summary>
	/// Exit-animation callback. It drops the loaded images and frees mAlertStype so a waiting
	/// showDialog can proceed, then deactivates the root after a delay.
	/// </summary>
	void DisableGO()
    {
        DeferenceLoadedSprites();
        mAlertStype = SimpleAlertTypes.eNone;
		
		StartCoroutine(setObjectFalse());
	}
	
	/// <summary>
	/// After 0.2 seconds, deactivates the root only if no new alert has claimed the dialogue in
	/// that time. The close flag is cleared either way.
	/// </summary>
	IEnumerator setObjectFalse()
	{
		yield return new WaitForSeconds(0.2f);
		
		
		if(mAlertStype == SimpleAlertTypes.eNone)
		{
			gameObject.SetActive(false);
		}
		mCloseAnimationRunning = false;
		
	}

	/// <summary>
	/// True when any of the ten listed layouts is active. The network, purchase success and low
	/// memory layouts are not checked.
	/// </summary>
	bool isAnyEnabled()
	{
		bool retvalue = false;
		if(VersionUpgradeDialogue.mMainObject.activeSelf || 
		   SupportGiftDialogue.mMainObject.activeSelf || 
		   AndroidQuitDialogue.mMainObject.activeSelf || 
		   WelcomeBackDialogue.mMainObject.activeSelf || 
		   SuccessDialogue.mMainObject.activeSelf || 
		   FailureDialogue.mMainObject.activeSelf || 
		   SlideDialogue.mMainObject.activeSelf ||
           SyncGameDialogue.mMainObject.activeSelf ||
               m_sbuLoginScreen.mMainObject.activeSelf ||
               m_infoScreen.mMainObject.activeSelf)
		{
			retvalue = true;
		}
		return retvalue;
	}

	/// <summary>
	/// Hands input back to the level map by calling PrePointerChecks when that screen can be found;
	/// lookup exceptions are swallowed.
	/// </summary>
	void SwitchControlToLevelMap()
	{
		   RYLevelMapScreen inObj = null;
		   try
		   {
			   inObj = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
		   }
		   catch
		   {
		   }
		   if(inObj!= null)
		   {
			   inObj.PrePointerChecks();
		   }
	}

	/// <summary>
	/// Turns a deep link offer into a gift alert. It needs a non-negative "offer_id" and at least
	/// one reward item with a positive count; otherwise control returns to the level map. A null
	/// dictionary, or one without "offer_id", does nothing at all.
	/// </summary>
	public void DisplayDeeplinkRewardDialogue(Dictionary<string, object> inOfferDetails)
        {
		Dictionary<string, object> freeOffer = (Dictionary<string, object>)inOfferDetails;

		if (freeOffer != null && freeOffer.ContainsKey("offer_id"))
		{
			Dictionary<string, object> eachOffer = freeOffer;
			
if(eachOffer != null)
{
			int offerID = (!eachOffer.ContainsKey("offer_id")) ? -1 : Convert.ToInt32(eachOffer["offer_id"]);
			
				if (offerID != -1) // this is for direct claim request no free offer message display
				{
					string offerDes = (!eachOffer.ContainsKey("offer_desc") ? string.Empty : eachOffer["offer_desc"].ToString());
					string OfferTitle = (!eachOffer.ContainsKey("offer_title") ? string.Empty : eachOffer["offer_title"].ToString());
					// Reward ids are parsed from the string keys. Two keys that parse to the same
					// number, such as "1" and "01", make Add throw.
					Dictionary<AppleWatchRewardType,int> tempRewardStructure = new Dictionary<AppleWatchRewardType, int>();
					
					Dictionary<string,object> itrRewards = (!eachOffer.ContainsKey("reward_items") ? null : eachOffer["reward_items"] as Dictionary<string,object>);
					
					if(itrRewards != null)
					{
					int itrRewardSubCount  = 0;
						foreach (KeyValuePair<string, object> items2 in itrRewards)
						{
							itrRewardSubCount = Convert.ToInt32(items2.Value);
						if (itrRewardSubCount > 0)
						{
							tempRewardStructure.Add((AppleWatchRewardType)Convert.ToInt32(items2.Key), itrRewardSubCount);
						}
						}
					}
					
					// If every reward count was 0 or less, no alert is shown and the level map
					// regains control.
					if (tempRewardStructure.Count > 0)
					{
						FreeCredit freecredit = new FreeCredit(offerID, OfferTitle, offerDes, FreeCreditType.eDeepLinkOffer, tempRewardStructure);
						
						if(freecredit != null)
						{
							Dictionary<string, object> formattedData = new Dictionary<string, object>();
							// The alert type is stored as an enum value. DisplaySimpleDialogue
							// reads it back through Convert.ToInt32.
							formattedData["alert_type"] = SimpleAlertTypes.eCreditFreeOffer;
							formattedData["free_credit"] = freecredit;
							DisplaySimpleDialogue(formattedData);
						}
						else
						{
							SwitchControlToLevelMap();
						}

					}
					else
					{
						SwitchControlToLevelMap();
					}
				}
				else
				{
						SwitchControlToLevelMap();
				}
			}
		    else
			{
					SwitchControlToLevelMap();
			}
		}
	}
}
