/*
 * Runs the special-event screen. On entry it picks the current stage from the event's stage list
 * and the player's level progress, and replaces the level map with a fresh copy from the
 * special-event asset bundle. It also binds the heart, timer and gold displays to normal or
 * special-event energy events, depending on the heart type. After entry, delayed coroutines mark
 * the map as loaded and then either open the stage reward screen or auto-click the next level
 * cell. The coroutines and click handlers share flags such as m_otherUIOpen, waitingTime and
 * m_teamSelectionOpen, so automatic actions stand down once the player opens something else.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;

public class RYUIScreenSpecialEvent : RYUserInterface {

	[SerializeField] private Button mLeaderBoardButton;
	[SerializeField] private Button mHeratButton;
	[SerializeField] private GameObject m_SplashScreen;
	[SerializeField] private TextMeshProUGUI m_loadingPercentageValue;
	[SerializeField] private TextMeshProUGUI m_loadingCountWithOutOfCount;
	[SerializeField] private GameObject[] m_LoadingBlocks;
	[SerializeField] private TextMeshProUGUI m_timerText;
    [SerializeField] private TextMeshProUGUI m_lifeCount;
    [SerializeField] private Image m_specialLifeImage;
	[SerializeField] private Sprite mNormalHeartImage;
	[SerializeField] private Sprite mSpecialHeartImage;
	[SerializeField] public Image mSplashImage;

    [SerializeField] private TextMeshProUGUI GoldCurrencyText;
	[SerializeField] private GameObject m_goldCurrencyIcon;
	[SerializeField] private GameObject m_heartParent;
    [SerializeField] private GameObject m_eventTimerParent;
    [SerializeField] private TextMeshProUGUI m_evntTimeRemainingText;
    [SerializeField] private GameObject m_progressEditButton;
    [SerializeField] private GameObject m_progressEditButton2;

    [SerializeField] private TextMeshProUGUI m_unlimitedText;
    [SerializeField] private TextMeshProUGUI m_unlimitedLivesTimerText;
    [SerializeField] private TextMeshProUGUI m_gobackText;
    [SerializeField] private Transform m_gobackButton;

    /// <summary>
    /// Level map instance created by InstantiateMaps. Any previous instance is destroyed before it
    /// is replaced, and MoveNextStage reinitializes this instance in place.
    /// </summary>
    private RySpecialEventLevelMap m_specialEventLevelMap;
    /// <summary>
    /// Selects between shared energy and special-event energy. InitializeScreen and
    /// CompleteUnlimitedLivesTimerText overwrite it from the event parameters.
    /// </summary>
    private HeartType m_heartType = HeartType.eSpecialEventHeart;
    private SpecialEventType m_eventType;
    private int BundleIndex;
    private List<RYAssetData> ryAssetData;
    private RYAssetData currentBundleType;
    /// <summary>
    /// Set by the handlers that open other screens or dialogs (the leaderboard button does not set
    /// it) and cleared only in InitializeScreen. AutoOpenDialogue checks it so it does not put the
    /// reward screen or an automatic level click on top of them.
    /// </summary>
    private bool m_otherUIOpen;
    /// <summary>
    /// Lets repeated taps on the level-map button start MoveToLevelMap only once per entry; cleared
    /// in InitializeScreen.
    /// </summary>
    private bool m_isLevelMapWait;
	/// <summary>
	/// Set by the time-over and reward-claim dialogs so that closing the info dialog goes on to the
	/// main level map.
	/// </summary>
	private bool m_isScreenAfterRewardClaim;
    /// <summary>
    /// Stays true until AutoOpenDialogue's first second has passed; while it is true, the level-map
    /// and back buttons do nothing. UpdateDetails sets it back to true.
    /// </summary>
    private bool waitingTime = true;
    /// <summary>
    /// Marks a level click that came from AutoOpenDialogue rather than the player, which lets
    /// OnClickLevelCell divert to the reward screen; it is cleared on the way through.
    /// </summary>
    private bool isAutoClick;
    /// <summary>
    /// Set when a level click opens team selection and cleared when any popup closes; while it is
    /// set, further level clicks are ignored.
    /// </summary>
    private bool m_teamSelectionOpen = false;
    #region RYUserInterface implementations

    /// <summary>
    /// Screen flags, energy bindings and stage selection are set up before InstantiateMaps builds
    /// the map. The load flag is cleared so OnClickLevelCell returns early until DelayedEnable sets
    /// it again.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        InitializeScreen();
        InitializeLevelStageDetail();
        RYSpecialEventManager.SharedInstance().IS_LEVELMAP_LOAD_COMPLTED = false;
		// A stored value of 1 is reported once to LevelFailed and then reset to 0, so re-entering
		// the screen does not report it again.
		if (PlayerPrefs.GetInt("SpecialEvent_EnergyReducedOnPause",0) == 1)
		{
			RYSpecialEventManager.SharedInstance().LevelFailed();
			PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause",0);
		}
        InstantiateMaps();
        base.OnDialogueEntryAnimationStarted();

        bool condition = RYConfigManager.SharedInstance().checkIfLeaderBoardButtonRequired();

        // The leaderboard button shows only when the user is logged in to Facebook and the config
        // check also returns true; if either is false, the button is hidden.
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN == true && condition != false)
            mLeaderBoardButton.gameObject.SetActive(true);
        else mLeaderBoardButton.gameObject.SetActive(false);

    }

    public override void OnDialogueEntryAnimationCompleted()
    {
		StartCoroutine(DelayedEnable());
        // The go-back button, scaled to zero in InitializeScreen, grows back in with an
        // overshooting ease after six seconds, while DelayedEnable runs alongside.
        m_gobackButton.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(6f);
        base.OnDialogueEntryAnimationCompleted();
    }


    /// <summary>
    /// Two seconds after the entry animation, hides the common splash, marks the map as loaded so
    /// level clicks are accepted, and starts AutoOpenDialogue. If the event timer has already run
    /// out, expiry handling runs straight away.
    /// </summary>
    IEnumerator DelayedEnable()
    {
        yield return new WaitForSeconds(2f);
        RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(false);
        RYSpecialEventManager.SharedInstance().IS_LEVELMAP_LOAD_COMPLTED = true;
        StartCoroutine(AutoOpenDialogue());

        if(RYSpecialEventManager.SharedInstance().CheckIfTimerExpired())
        {
            OnSpecialEventTimerComplete();
        }
    }

    public override void OnDialogueExitAnimationStarted()
    {
        // Turns the common splash back on while leaving; DelayedEnable turns it off again on the
        // next entry.
        RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
        base.OnDialogueExitAnimationStarted();
    }

    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        // Any popup closing restores the panels hidden by ResetAnimation and clears the
        // team-selection guard, so level cells respond again.
        SetAnimation();

        m_teamSelectionOpen = false;

        base.OnPopUpClosed(inData);
    }

    /// <summary>
    /// SetAnimation and ResetAnimation only switch the heart and event-timer panels between full
    /// and zero scale. ResetAnimation runs before each overlay screen is shown, and SetAnimation
    /// runs when a popup or simple dialog closes.
    /// </summary>
    public void SetAnimation()
    {
        m_heartParent.transform.localScale = Vector3.one;
        m_eventTimerParent.transform.localScale = Vector3.one;
    }

    public void ResetAnimation()
    {
        m_heartParent.transform.localScale = Vector3.zero;
        m_eventTimerParent.transform.localScale = Vector3.zero;

    }

    /// <summary>
    /// Picks the stage holding the next unplayed level. It adds up each stage's level count, capped
    /// at MAX_LEVEL_COUNT_PER_STAGE, and selects the first stage whose running total exceeds the
    /// number of completed levels. For example, with stages of 10, 15 and 10 levels, a cap of 12
    /// and 20 completed levels, the totals run 10 then 22, so stage 1 is chosen; with 32 or more
    /// completed, no total exceeds it and the last stage is set. It does nothing when STAGE_DETAILS
    /// is null or empty.
    /// </summary>
    void InitializeLevelStageDetail()
    {
        int calVal = 0;
        if (RYSpecialEventManager.SharedInstance().STAGE_DETAILS != null &&
                RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count > 0)
        {
            List<object> levels = null;
            Dictionary<string, object> stageObj = null;
            bool isSet = false;
            int leveCount = 0;
            for (int i = 0; i < RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count; i++)
            {
                stageObj = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[i] as Dictionary<string, object>;
                // Each stage entry must be a dictionary holding a levels list.
                levels = stageObj["levels"] as List<object>;
                leveCount = levels.Count;

                calVal += Mathf.Clamp(leveCount, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
                if (calVal > RYUserConfigManager.SharedInstance().LevelProgress.Count)
                {
                    RYSpecialEventManager.SharedInstance().SetStage(i);
                    isSet = true;
                    break;
                }
            }

            if (!isSet)
            {
                RYSpecialEventManager.SharedInstance().SetStage(RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count - 1);
            }
        }
    }

    /// <summary>
    /// Reads the event type and loads the LevelMap prefab from the special-event asset bundle. It
    /// then places a new instance as this screen's first child, so the screen's other UI draws over
    /// it, and initializes it with the event type.
    /// </summary>
    private void InstantiateMaps()
    {
        GameObject mapToLoad = null;
        m_eventType = (SpecialEventType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));

        mapToLoad = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eSpecialEventAssetBundle, "LevelMap") as GameObject;

        // Destroying the old map first keeps a single map under this screen when it is entered
        // again.
        if (m_specialEventLevelMap != null)
            Destroy(m_specialEventLevelMap.gameObject);
        GameObject mapObject = GameObject.Instantiate(mapToLoad);
        mapObject.transform.SetParent(gameObject.transform);
        mapObject.transform.SetSiblingIndex(0);
        mapObject.transform.localScale = Vector3.one;
        mapObject.transform.localPosition = Vector3.zero;

        m_specialEventLevelMap = mapObject.GetComponent<RySpecialEventLevelMap>();
        m_specialEventLevelMap.InitializeScreen(m_eventType);
    }

    public override void UpdateDetails(object data)
    {
        // Each time new data arrives, automatic actions must wait again, and the reward-showing
        // flag is cleared so AutoOpenDialogue may open the reward screen once more.
        waitingTime = true;
		RYAlmeviaExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = false;
        base.UpdateDetails(data);
    }

    /// <summary>
    /// After one second, re-enables the back and level-map buttons. It then totals the capped level
    /// counts of the stages before the selected one, so the next level can be passed as a number
    /// within the current stage. For example, earlier stages of 10 and 12 levels after capping and
    /// 25 completed levels give a total of 22 and an auto-click on level 25 + 1 - 22 = 4.
    /// </summary>
    IEnumerator AutoOpenDialogue()
    {
        yield return new WaitForSeconds(1f);
        waitingTime = false;
        int totalLevelsTillLastStage = 0;
        Dictionary<string, object> inData = null;
        for (int i = 0; i < RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX; i++)
        {
            inData = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[i] as Dictionary<string, object>;
            List<object> levelDetails = inData["levels"] as List<object>;
            int temp = levelDetails.Count;
            totalLevelsTillLastStage += Mathf.Clamp(temp, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
        }


        int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
        // When progress reaches the total for all levels up to the current stage and that stage's
        // key is not yet in user progress, the reward screen opens instead. This is skipped if the
        // player already opened another UI or a reward is already showing.
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= totalLevelCount)
        {
            string stageKeyx = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();
            if (!RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(stageKeyx) && !m_otherUIOpen
            && !RYAlmeviaExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING)
            {
                ResetAnimation();
				RYAlmeviaExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = true;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardOpenLevelMapScreen, null);
            }
        }
        else
        {
            // Waits four more seconds, then auto-opens the next level only if the player has not
            // opened anything meanwhile and auto-open is allowed.
            yield return new WaitForSeconds(4f);

            if (!m_otherUIOpen && RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN)
            {
                isAutoClick = true;
            	OnClickLevelCell(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 - totalLevelsTillLastStage);
            }
        }

        // Cleared once the checks finish, whichever branch ran, so later entries do not auto-click
        // unless CAN_AUTO_OPEN is set again.
        RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN = false;
    }


    /// <summary>
    /// Resets the per-entry flags and hides the progress-edit buttons and the go-back button. It
    /// then wires the life display to one of two energy sources, chosen from the event's heart
    /// type.
    /// </summary>
    void InitializeScreen()
    {
        // On devices the utility reports as iPhone X, the heart and timer panels move to fixed
        // local positions.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_heartParent.transform.localPosition = new Vector3(-438f, 1000f, 0f);
            m_eventTimerParent.transform.localPosition = new Vector3(55f, 948f, 0f);
        }

        RYSpecialEventManager.SharedInstance().OnSpecialEventUIOpen();
        m_isLevelMapWait = false;
        m_otherUIOpen = false;
        m_progressEditButton.SetActive(false);
        m_progressEditButton2.SetActive(false);

        m_progressEditButton.SetActive(false);
        m_progressEditButton2.SetActive(false);
        m_gobackButton.localScale = Vector3.zero;

        m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
        m_gobackText.text = RYLocalizationManager.SharedInstance().getLocalizedString("event_goback");
        m_heartType = (HeartType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));

        // Normal hearts follow the shared energy events and may switch to the unlimited-lives
        // display. Special hearts follow the special-event energy events and gold balance changes.
        // Each handler is removed before it is added, so repeated entries never subscribe it
        // twice.
        if (m_heartType == HeartType.eNormalHeart)
        {
            m_specialLifeImage.sprite = mNormalHeartImage;
            GameEventManager.Instance.EventSetEnergyText -= this.EventSetEnergyText;
            GameEventManager.Instance.EventSetEnergyText += this.EventSetEnergyText;
            GameEventManager.Instance.EventSetEnergyTimerText -= this.EventSetEnergyTimerText;
            GameEventManager.Instance.EventSetEnergyTimerText += this.EventSetEnergyTimerText;
            this.EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
            // An empty timer string shows the full text and disables the heart button until an
            // energy timer event supplies a countdown.
            this.EventSetEnergyTimerText(string.Empty);
            CheckForUnlimitedLives();
        }
        else
        {
            m_specialLifeImage.sprite = mSpecialHeartImage;
            GameEventManager.Instance.SpecialEventSetEnergyText -= this.EventSetEnergyText;
            GameEventManager.Instance.SpecialEventSetEnergyText += this.EventSetEnergyText;
            GameEventManager.Instance.SpecialEventSetEnergyTimerText -= this.EventSetEnergyTimerText;
            GameEventManager.Instance.SpecialEventSetEnergyTimerText += this.EventSetEnergyTimerText;
            GameEventManager.Instance.UpdateGoldCurrency -= this.UpdateGoldCurrency;
            GameEventManager.Instance.UpdateGoldCurrency += this.UpdateGoldCurrency;

            this.EventSetEnergyText(RYSpecialEventEnergyController.SharedInstance().CURRENT_ENERGY_STRING);
            this.EventSetEnergyTimerText(string.Empty);
            UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
            RYSpecialEventEnergyController.SharedInstance().CallDisplayUpdatedEnergy();
        }
    }

    /// <summary>
    /// Dialogue-close, unlimited-lives and event-timer handlers stay bound while the object is
    /// enabled, while the energy and gold handlers are bound in InitializeScreen; OnDisable removes
    /// both groups.
    /// </summary>
    void OnEnable()
    {


        GameEventManager.Instance.EventOnSimpleDialogueClose -= this.OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += this.OnSimpleDialogueClosed;

        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer -= this.UpdateUnlimitedLivesTimerText;
        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer += this.UpdateUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer -= this.CompleteUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer += this.CompleteUnlimitedLivesTimerText;

        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= this.OnSpecialEventTimerComplete;
        GameEventManager.Instance.EventCompletedForSpecialEventTimer += this.OnSpecialEventTimerComplete;
        GameEventManager.Instance.SpecialEventTimerText -= this.OnSpecialEventTimerUpdate;
        GameEventManager.Instance.SpecialEventTimerText += this.OnSpecialEventTimerUpdate;
    }

    void OnDisable()
    {

        GameEventManager.Instance.EventSetEnergyText -= this.EventSetEnergyText;
        GameEventManager.Instance.EventSetEnergyTimerText -= this.EventSetEnergyTimerText;
        GameEventManager.Instance.SpecialEventSetEnergyText -= this.EventSetEnergyText;
        GameEventManager.Instance.SpecialEventSetEnergyTimerText -= this.EventSetEnergyTimerText;
        GameEventManager.Instance.UpdateGoldCurrency -= this.UpdateGoldCurrency;
        GameEventManager.Instance.EventOnSimpleDialogueClose -= this.OnSimpleDialogueClosed;
        GameEventManager.Instance.EventUpdateUnlimitedLivesTimer -= this.UpdateUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompleteUnlimitedLivesTimer -= this.CompleteUnlimitedLivesTimerText;
        GameEventManager.Instance.EventCompletedForSpecialEventTimer -= this.OnSpecialEventTimerComplete;
        GameEventManager.Instance.SpecialEventTimerText -= this.OnSpecialEventTimerUpdate;
    }

    private void OnSpecialEventTimerUpdate(string timerValue)
    {
        m_evntTimeRemainingText.text = timerValue;
    }


    /// <summary>
    /// Shows 00:00:00, then handles the end of the event. If all levels up to the current stage are
    /// done but the stage key is missing from user progress, the reward screen opens once, guarded
    /// by the showing flag. If levels remain, a time-over dialog appears and the event is deleted.
    /// Both cases reset specialEventInfoShownOnce to 0; when the stage key is already recorded,
    /// nothing else happens.
    /// </summary>
    private void OnSpecialEventTimerComplete()
    {
        m_evntTimeRemainingText.text = "00:00:00";
        int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= totalLevelCount)
        {
            string stageKeyx = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();

            if (!RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(stageKeyx))
            {
                if (!RYAlmeviaExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING)
                {
                    ResetAnimation();
                    RYAlmeviaExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = true;
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardOpenLevelMapScreen, null);
                }
                PlayerPrefs.SetInt("specialEventInfoShownOnce",0);
            }
        }
        else
        {
            DisplayTimeCompletedForEvent();
            PlayerPrefs.SetInt("specialEventInfoShownOnce",0);
        }
    }


    private void UpdateUnlimitedLivesTimerText(string val)
    {
        m_unlimitedLivesTimerText.text = val;
    }

    /// <summary>
    /// Switches from the unlimited-lives display back to the normal energy count and timer. It
    /// re-reads the heart type so that it changes nothing for special-event hearts.
    /// </summary>
    private void CompleteUnlimitedLivesTimerText()
    {
        m_heartType = (HeartType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));

        if (m_heartType == HeartType.eNormalHeart)
        {
            m_unlimitedText.gameObject.SetActive(false);
            m_unlimitedLivesTimerText.text = string.Empty;
            m_unlimitedLivesTimerText.gameObject.SetActive(false);
            m_timerText.gameObject.SetActive(true);
            EventSetEnergyTimerText(string.Empty);
            m_lifeCount.gameObject.SetActive(true);
            EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
        }

    }

    /// <summary>
    /// Chooses between the unlimited-lives display and the normal count;
    /// EventUpdateUnlimitedLivesTimer events then fill the unlimited timer text.
    /// </summary>
    void CheckForUnlimitedLives()
    {
        if (RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
        {
            m_lifeCount.gameObject.SetActive(false);
            m_timerText.gameObject.SetActive(false);
            m_unlimitedText.gameObject.SetActive(true);
            m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
            m_unlimitedLivesTimerText.gameObject.SetActive(true);
        }
        else
        {
            CompleteUnlimitedLivesTimerText();
        }
    }

    /// <summary>
    /// Restores the panels on every close. Closing the info dialog moves to the main level map only
    /// when m_isScreenAfterRewardClaim is set; other alert types do nothing more.
    /// </summary>
    void OnSimpleDialogueClosed(int alertType)
    {
        SetAnimation();
        SimpleAlertTypes type = (SimpleAlertTypes)alertType;
        switch (type)
        {
            case SimpleAlertTypes.eReplaceCharacter:
                break;

            case SimpleAlertTypes.eInfoScreen:
                if (m_isScreenAfterRewardClaim)
                    OnClickLevelMapBtn();
                break;
			default:
				break;
        }
    }

    private void EventSetEnergyText(string value)
    {
        m_lifeCount.text = value;
    }

    /// <summary>
    /// An empty value means no refill countdown, so the localized full text shows and the heart
    /// button cannot be tapped. Any other value is shown as the countdown and enables the button.
    /// </summary>
    private void EventSetEnergyTimerText(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            m_timerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("full");
            mHeratButton.interactable = false;
        }
        else
        {
            m_timerText.text = value;
            mHeratButton.interactable = true;
        }
    }
    #endregion


    #region UI BUTTON CLICK EVENTS

    /// <summary>
    /// Marks another UI as open even when the tap is otherwise ignored, which stops
    /// AutoOpenDialogue from acting. During the first-second wait nothing else happens. After that,
    /// the first tap hides the panels, turns on the splash and leaves through MoveToLevelMap, and
    /// later taps are ignored until the next entry.
    /// </summary>
    public void OnClickLevelMapBtn()
    {
        m_otherUIOpen = true;
        if (waitingTime == false)
        {
            if (!m_isLevelMapWait)
            {
                m_isLevelMapWait = true;
                ResetAnimation();
                RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
                StartCoroutine(MoveToLevelMap());
            }
        }
    }

    /// <summary>
    /// Waits half a second after the splash is turned on, then closes the event UI and shows the
    /// main level map.
    /// </summary>
    IEnumerator MoveToLevelMap()
    {
        yield return new WaitForSeconds(0.5f);
        RYSpecialEventManager.SharedInstance().OnSpecialEventUIClose();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap, null);
    }


    /// <summary>
    /// Shows the balance with group separators (1234567 becomes 1,234,567 in an English culture),
    /// punches the gold icon, and sets its scale back to one when the punch finishes.
    /// </summary>
    void UpdateGoldCurrency(long  totalGoldbars)
    {
        if (GoldCurrencyText != null)
        {
            GoldCurrencyText.text = totalGoldbars.ToString("n0");
        }
        m_goldCurrencyIcon.transform.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1f, 10, 1f).OnComplete(() =>
        {
            m_goldCurrencyIcon.transform.localScale = Vector3.one;
        });
    }

    void OnClickNormalLifeButton()
    {

        GameEventManager.Instance.onEventReduceEnergySuccess();
    }

    void OnClickSpecialEventLifeButton()
    {
        GameEventManager.Instance.OnSpecialEventReduceEnergySuccess();
    }

    public void OnClickSpecialEventLeaderBoardButton()
    {
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventLeaderBoard, null);
    }

    /// <summary>
    /// Takes a level number within the current stage. Every call marks another UI as open, and the
    /// call is ignored while team selection is open or before the map has loaded.
    /// </summary>
    public void OnClickLevelCell(int levelNumber)
    {
        m_otherUIOpen = true;
        if (m_teamSelectionOpen)
            return;

        if (!RYSpecialEventManager.SharedInstance().IS_LEVELMAP_LOAD_COMPLTED)
            return;

        int totalLevelCount = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage();
        // For an automatic click on a completed stage whose key is missing from user progress, the
        // reward screen opens instead of a level. If the key is present, the click stops here. If
        // a reward is already showing, it falls through to the normal level path.
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= totalLevelCount && isAutoClick)
        {

            string stageKeyx = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();

            if (!RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(stageKeyx))
            {
				if (!RYAlmeviaExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING)
				{
					ResetAnimation();
					RYAlmeviaExtraDataHolderManager.SharedInstance().SPECIAL_EVNT_REWARD_SHOWING = true;
					RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.RewardOpenLevelMapScreen, null);
					return;
				}
            }
            else
            {
                isAutoClick = false;
                return;
            }
        }
        isAutoClick = false;

        // With enough energy, the level is set and team selection opens. Otherwise the
        // get-more-lives popup for the heart type opens, and nothing opens if the heart-type
        // parameter is null.
        if (RYSpecialEventManager.SharedInstance().HasSufficentEnergy())
        {
			// Tapping level 1 after a failure is reported to analytics as a restart, with the
			// stored selected level, the stage index and the fail count.
			if (PlayerPrefs.GetInt("specialEventIsFailed",0) == 1 && levelNumber == 1)
			{
				RYAnalyticsEventManager.SharedInstance().SpecialEventLevelRestart(PlayerPrefs.GetInt("specialEventSelectedLevel"),RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX,PlayerPrefs.GetInt("specialEventFailCount"));
			}

            RYSpecialEventManager.SharedInstance().SetLevel(levelNumber);
            ResetAnimation();	
            m_teamSelectionOpen = true;
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.TeamSelectionWithGoal, null);
        }
        else
        {
            System.Object heartType = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType);
            if(heartType != null)
            {
                var heartV = (HeartType)Convert.ToInt32(heartType);
                if (heartV == HeartType.eNormalHeart)
                {
                    ResetAnimation();
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp, null);
                }
                else
                {
                    ResetAnimation();
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventGetMoreLivesPopUp, null);
                }
            }
        }
		// Both energy paths record the tapped level and clear the failed flag, so the restart
		// report above fires only on the first tap after a failure.
		PlayerPrefs.SetInt("specialEventSelectedLevel",levelNumber);
		PlayerPrefs.SetInt("specialEventIsFailed",0);
    }

    public void OnClickProgressEdit(int val)
    {
        // Turns off automatic level opening so a pending AutoOpenDialogue does not click a level.
        RYSpecialEventManager.SharedInstance().CAN_AUTO_OPEN = false;
    }

    /// <summary>
    /// Shows the event info dialog with its timer. It does not set m_isScreenAfterRewardClaim, so
    /// closing it leads to the level map only if an earlier time-over or reward dialog set that
    /// flag.
    /// </summary>
    public void OnClickInfoButton()
    {
        m_otherUIOpen = true;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eInfoScreen;
        dict["title"] = "event_title";
        dict["desc"] = "event_desc";
        dict["ok_btn_text"] = "continue";
        dict["showTimer"] = true;
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
    }

    /// <summary>
    /// Shows the time-over dialog and deletes the special event. The flag set here makes closing
    /// the dialog move to the main level map.
    /// </summary>
    public void DisplayTimeCompletedForEvent()
    {
        m_otherUIOpen = true;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eInfoScreen;
        dict["title"] = "thank_you";
        dict["desc"] = "event_desc_time_over";
        dict["ok_btn_text"] = "continue";
        m_isScreenAfterRewardClaim = true;
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
        RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
    }

    /// <summary>
    /// Follows the same flow as DisplayTimeCompletedForEvent, but with the completion text.
    /// </summary>
    public void ShowDialogOnRewardClaim()
    {
        m_otherUIOpen = true;
        Dictionary<string, object> dict = new Dictionary<string, object>();
        dict["alert_type"] = SimpleAlertTypes.eInfoScreen;
        dict["title"] = "thank_you";
        dict["desc"] = "event_desc_complete";
        dict["ok_btn_text"] = "continue";
        m_isScreenAfterRewardClaim = true;
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
        RYSpecialEventManager.SharedInstance().DeleteSpecialEvent();
    }

    /// <summary>
    /// Back is ignored during the first-second wait; after that it takes the same path as the
    /// level-map button before the base handling runs.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if (waitingTime == false)
        {
            OnClickLevelMapBtn();
            base.OnBackButtonClick();
        }
    }

    /// <summary>
    /// Opens the gold shop with communication data carrying SpecialEventScreen and a neutral alert
    /// status.
    /// </summary>
    public void OnClickGoldButton()
    {
        m_otherUIOpen = true;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        RYAnalyticsEventManager.SharedInstance().ButtonTaps("ShopGold specialEvent Button");

        UserInterfaceCommunicationData data = new UserInterfaceCommunicationData(UserInterfaceStates.SpecialEventScreen, AlertStatus.eNuetral);
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.ShopGoldbarUIScreen, data);
    }

    /// <summary>
    /// Re-selects the stage from progress and reinitializes the existing map for it, setting
    /// SHOULD_SHOW_SPAN_ANIMATION first; the map is not rebuilt from the bundle. Normal-heart
    /// events also recheck unlimited lives.
    /// </summary>
    public void MoveNextStage()
    {
        InitializeLevelStageDetail();

        if (m_heartType == HeartType.eNormalHeart)
            CheckForUnlimitedLives();

        if (m_specialEventLevelMap != null)
        {
            RYSpecialEventManager.SharedInstance().SHOULD_SHOW_SPAN_ANIMATION = true;
            m_specialEventLevelMap.InitializeScreen(m_eventType);
        }
    }

    /// <summary>
    /// Opens the get-more-lives popup matching the heart type only when that energy is not full.
    /// When it is full, nothing happens and m_otherUIOpen stays unchanged.
    /// </summary>
    public void OnClickHealthButton()
    {
        switch (m_heartType)
        {
            case HeartType.eNormalHeart:
                {
                    if (!RYEnergyController.SharedInstance().IsEnergyFull())
                    {
                        m_otherUIOpen = true;
                        RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button Special Event");
                        ResetAnimation();
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp, "OnClickHealthButton");
                    }
                    break;
                }
            case HeartType.eSpecialEventHeart:
                {
                    if (!RYSpecialEventEnergyController.SharedInstance().IS_ENERGY_FULL)
                    {
                        m_otherUIOpen = true;
                        RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button Special Event");
                        ResetAnimation();
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventGetMoreLivesPopUp, "OnClickHealthButton");
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// On resume, an event timer that ran out while the app was paused is handled as if the timer
    /// event had fired.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if(pauseStatus == false && RYSpecialEventManager.SharedInstance().CheckIfTimerExpired()) 
        {
            OnSpecialEventTimerComplete();
        }
    }
    #endregion
}
