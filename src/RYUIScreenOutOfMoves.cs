/*
 * Runs the out-of-moves popup shown during a level and what follows from it. When the entry
 * animation starts, InitializeScreen reads the out-of-moves config and fills the shared offer
 * state: the moves quantity, the gold cost, the boosters to credit and an unlimited-lives
 * duration. DisplayElements then lays that offer out in the UI. From there the player takes one of
 * three paths. Buying deducts gold, credits everything and closes with booster data. Skipping
 * deducts gold, saves progress and jumps to level complete. Going back sets m_isGotoLevelFail, so
 * that when the exit animation completes, OnGiveUpClicked records the failure and picks the next
 * screen. While the screen is enabled, the gold label follows the currency event.
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using TMPro;
using UnityEngine.UI;

using Almevia.UserInterface;
using DG.Tweening;

public class RYUIScreenOutOfMoves : RYUserInterface
{
    #region Properties
    /// <summary>
    /// Offer entries to lay out, in display order: extra moves first, then booster slots, then
    /// unlimited lives. DisplayElements later inserts plus-sign objects between them.
    /// </summary>
    List<GameObject> m_activeItems = new List<GameObject>();

    string m_extraMovesdFormat;
    int m_extraMovesCount;
    int m_extraMovesCost;
    /// <summary>
    /// Boosters granted on purchase, filled by SetUpElements from the config and read by
    /// OnAddFiveMovesBtnClick. It is cleared on each setup, so only the current offer is credited.
    /// </summary>
    List<BoosterToCredit> m_boosterToCredit = new List<BoosterToCredit>();

    [SerializeField]
    TextMeshProUGUI mSkipButtonText;
    [SerializeField]
    private TextMeshProUGUI m_moveCost;
    /// <summary>
    /// Cached on first use in InitializeScreen and used again by CloseEndGamePannel to restore the
    /// moves panel.
    /// </summary>
    RYGamePlayScreen m_gamePlayScreen;

    [SerializeField]
    RYSpineUIBOB m_rySpineUIBOB;

    [SerializeField]
    private Button mSkipLevelButton;

    [SerializeField]
    private Image mSkipLevelButtonDisableImage;
    [SerializeField]
    private Material m_grayScaleMaterial;

    [SerializeField]
    private TextMeshProUGUI m_LevelSkipAmountText;
    [SerializeField]
    private TextMeshProUGUI m_goldBarCount;

    [SerializeField]
    private TextMeshProUGUI m_SkipLevelTextLine2;

    /// <summary>
    /// In special events this callout starts at scale zero and grows only when a failed level would
    /// reset. Its tween then reveals m_closeButton.
    /// </summary>
    [SerializeField]
    private GameObject m_warningCallOut;

    [SerializeField]
    private GameObject m_featureCallout;
    [SerializeField]
    private Image m_calloutFeatureImage;

    float m_rectWidth;

    /// <summary>
    /// Moves added on purchase; it stays 0 when the config has no "moves_count" entry.
    /// </summary>
    int m_movesQuantity;

    /// <summary>
    /// Scaled to zero on entry in special events, and brought back to scale one either directly or
    /// after the warning callout tween.
    /// </summary>
    [SerializeField]
    private GameObject m_closeButton;

    #region SingleCredit
    [Header("Single Credit")]
    [SerializeField]
    GameObject m_singleCreditHolder;
    [SerializeField]
    TextMeshProUGUI m_singleExtraMovesCountText;
    #endregion


    #region MultipleCredit
    [Header("Multiple Credit")]
    [SerializeField]
    GameObject m_multipleCreditHolder;
    [SerializeField]
    GameObject[] m_plusTextItems;

    [SerializeField]
    GameObject m_extraMovesObject;
    [SerializeField]
    TextMeshProUGUI m_multipleExtraMovesCountText;

    /// <summary>
    /// SetUpElements indexes slots 0 and 1 directly, so this array needs at least two elements.
    /// </summary>
    [SerializeField]
    OutOfMovesBoosterCredit[] m_boosterObjectsArray;

    /// <summary>
    /// One booster slot in the multiple-credit layout: the root object that is positioned and
    /// shown, its icon and its "xN" count label.
    /// </summary>
    [System.Serializable]
    public struct OutOfMovesBoosterCredit
    {
        public GameObject m_mainGameObject;
        public Image m_boosterImage;
        public TextMeshProUGUI m_boosterCount;


    }

    [SerializeField]

    GameObject m_unlimitedLivesObject;
    [SerializeField]
    TextMeshProUGUI m_unlimitedLivesDurationText;

    #endregion

    /// <summary>
    /// True only when the unlimited-lives offer exists and has a positive duration;
    /// OnAddFiveMovesBtnClick grants lives only when this is set.
    /// </summary>
    bool m_unlimitedLivesAvailable;
    int m_unlimitedLifeDuration;
    #region Localization
    [SerializeField, Header("Localization_Text")]
    TextMeshProUGUI m_outOfMovesText,m_add5movesToText, m_playOnText, m_extraMovesInnerText, m_unlimitedText, m_warningText, m_calloutText;
    #endregion

    /// <summary>
    /// A booster type paired with the amount to add on purchase; it is also passed back in the
    /// close callback data.
    /// </summary>
    struct BoosterToCredit
    {
        public VirtualPurchaseItems m_boosterType;
        public int m_boosterCount;

        public BoosterToCredit(VirtualPurchaseItems boosterType, int boosterCount)
        {
            m_boosterType = boosterType;
            m_boosterCount = boosterCount;
        }

    }


    #endregion

    #region UserInterface
    /// <summary>
    /// Removing the handler before adding it keeps a single subscription even if OnEnable runs
    /// twice without OnDisable. The label is then filled at once from the stored balance rather
    /// than waiting for the next event.
    /// </summary>
    void OnEnable()
    {
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
        GameEventManager.Instance.UpdateGoldCurrency += UpdateGoldCurrency;
        UpdateGoldCurrency(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
        m_featureCallout.SetActive(false);
    }

    void OnDisable()
    {
        GameEventManager.Instance.UpdateGoldCurrency -= UpdateGoldCurrency;
    }

    /// <summary>
    /// The "n0" format gives thousands separators and no decimals, so 12345 shows as "12,345" under
    /// an English culture. A missing label is skipped.
    /// </summary>
    void UpdateGoldCurrency(long totalGoldbars)
    {
        if (m_goldBarCount != null)
        {
            m_goldBarCount.text = totalGoldbars.ToString("n0");
        }

    }

    /// <summary>
    /// m_extraMovesdFormat is stored as a format string instead of being assigned to a label.
    /// SetUpElements later fills it with the moves count, so this must run first.
    /// </summary>
    void AssignLocalizedText()
    {
        m_outOfMovesText.text = RYLocalizationManager.SharedInstance().getLocalizedString("out_of_moves");
        m_extraMovesdFormat = RYLocalizationManager.SharedInstance().getLocalizedString("add_{0}_moves_to");
        m_playOnText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_on");
        m_extraMovesInnerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("moves");
        m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
        m_warningText.text = RYLocalizationManager.SharedInstance().getLocalizedString("event_out_of_move_alert");

    }

    /// <summary>
    /// Called from OnDialogueEntryAnimationStarted each time the popup opens; it resets
    /// m_isGotoLevelFail and rebuilds the whole offer.
    /// </summary>
    void InitializeScreen()
    {
        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_outofmoves, true, 0f, 0.6f);

        // Deactivating and reactivating the character object makes Unity run its OnDisable and
        // OnEnable again before its properties are reassigned.
        m_rySpineUIBOB.gameObject.SetActive(false);
        m_rySpineUIBOB.gameObject.SetActive(true);

        if (m_gamePlayScreen == null)
            m_gamePlayScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene).gameObject.GetComponent<RYGamePlayScreen>();

        // Tells the gameplay screen the popup is up and hides its moves panel; CloseEndGamePannel
        // shows the panel again.
        m_gamePlayScreen.OutOfMovesShown(true);
        m_gamePlayScreen.setMovesPanleVisibility(false);

        m_rySpineUIBOB.AssignUIBOBProperties();

        m_isGotoLevelFail = false;

        // Localized text is assigned before SetUpElements so the moves format string is ready when
        // it is used.
        AssignLocalizedText();
        SetUpSkipButtonStates();

        //---- callout handling -------//

        int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

        // Adds one so that 1 means no failure has been recorded yet for this level. For example,
        // zero stored failures gives 1, and the callout can show on that first out-of-moves.
        int failLevelCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(currentLevel) + 1;
        // Number of extra-moves purchases counted in PlayerPrefs, incremented by
        // OnAddFiveMovesBtnClick. After any purchase the callout needs the repetition flag to
        // appear.
        int numExtraMovesLooseCount = PlayerPrefs.GetInt("Apsalar_Extra5MovesCount", 0);

        // The callout shows only when the feature and this level are enabled, when there has been
        // no prior purchase or repetition is allowed, and when this is the first fail or
        // repetition is allowed. OnDialogueEntryAnimationCompleted repeats the same test to move
        // the character aside.
        if (RYConfigManager.SharedInstance().CheckIfCalloutFeatureEnabled() == true && RYConfigManager.SharedInstance().CheckCalloutEnabledForLevel(currentLevel))
        {
            bool bCalloutRepetition = RYConfigManager.SharedInstance().CheckForCalloutRepetition(currentLevel);
            if (numExtraMovesLooseCount < 1 || bCalloutRepetition == true)
            {
                if (failLevelCount == 1 || bCalloutRepetition == true)
                {
                    m_featureCallout.SetActive(true);
                    int featureID = RYConfigManager.SharedInstance().GetFeatureForCallout(currentLevel);
                    string featureString = RYConfigManager.SharedInstance().GetFeatureCalloutString(currentLevel);

                    // The callout is switched back off for an invalid feature, but the text and
                    // sprite below are still assigned.
                    if (featureID == (int)GameFeatureType.eInvalid)
                    {
                        m_featureCallout.SetActive(false);
                    }

                    m_calloutText.text = RYLocalizationManager.SharedInstance().getLocalizedString(featureString);
                    // Most feature types take their sprite from the feature id. World unlocks look
                    // theirs up by level, and chef unlocks by the chef id configured for the
                    // level.
                    switch ((GameFeatureType)featureID)
                    {
                        case GameFeatureType.eFungus:
                        case GameFeatureType.eIcePops:
                        case GameFeatureType.eFrenchFries:
                        case GameFeatureType.eConeGirl:
                        case GameFeatureType.eDonut:
                        case GameFeatureType.eRats:
                        case GameFeatureType.eCupcakes:
                        case GameFeatureType.eSpiders:
                        case GameFeatureType.ePumpkins:
                        case GameFeatureType.eChocolateBox:
                        case GameFeatureType.eChocolateMonsters:
                        case GameFeatureType.eCrab:
                        case GameFeatureType.eBlueBerryJam:
                        case GameFeatureType.ePizzaBlocker:
                        case GameFeatureType.ePortalCells:
                        case GameFeatureType.eSpecialEvents:

                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().GetFeatureCalloutSprite(featureID);
                            break;
                        case GameFeatureType.eNewWorldUnlock:
                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().GetWorldUnlockForFeatureCallout(currentLevel);
                            break;
                        case GameFeatureType.eNewChefUnloack:
                            int chefId = RYConfigManager.SharedInstance().GetChefIdForCalloutDisplay(currentLevel);
                            ChefType chefType = (ChefType)chefId;
                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().getChefDiscoverSprite(chefType);
                            break;
                        default:
                            m_calloutFeatureImage.sprite = RYCellDisplayManager.SharedInstance().GetFeatureCalloutSprite(featureID);
                            break;

                    }

                }

            }

        }


        RYAnalyticsEventManager.SharedInstance().OutOfMoves(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("31");

        // Runs last, after localization, so the offer texts use the format string loaded above.
        SetUpElements();

    }

    /// <summary>
    /// Passing false hides the skip button and grays out its image. Passing true only clears the
    /// material and leaves the button's active state as it is.
    /// </summary>
    void ToggleSkipProperties(bool inStatus)
    {
        if(inStatus==false)
            mSkipLevelButton.gameObject.SetActive(inStatus);

        mSkipLevelButtonDisableImage.material = inStatus == false ? m_grayScaleMaterial : null;
    }

    /// <summary>
    /// The skip option appears only when every condition holds. The level has no tutorial, skipping
    /// is enabled in config, and the user has made at least one IAP. Enough levels are open, this
    /// is not a replay, failures have reached the configured threshold, and no special event is
    /// running.
    /// </summary>
    void SetUpSkipButtonStates()
    {
        bool enableSkipButton = RYConfigManager.SharedInstance().checkSkipButtonRequired()
            && RYUserConfigManager.SharedInstance().GetIAPCount() > 0;
        int skipButtonEnabledLevelCount = RYConfigManager.SharedInstance().getSkipButtonRequiredLevel();
        // Completed levels plus one; with 19 entries in LevelProgress this gives 20, which must be
        // at least the configured skip level.
        int levelOpen = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

        // use current level to determine progress
        int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(currentLevel);
        int failedAttempt = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(currentLevel);
        int skipButtonFailCount = RYConfigManager.SharedInstance().FailedAttemptsForSkipLevelOption();


        if (!RYGridConfigManger.Instance().LevelHasTutorial() && enableSkipButton && levelOpen >= skipButtonEnabledLevelCount && replayCount == 0 && failedAttempt >= skipButtonFailCount && RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN==false)
        {
            var levelSkipAmount = RYConfigManager.SharedInstance().getLevelSkipAmount();
            m_LevelSkipAmountText.text=levelSkipAmount.ToString();
            mSkipButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("skip");
            m_SkipLevelTextLine2.text = RYLocalizationManager.SharedInstance().getLocalizedString("skip_this_level");
            ToggleSkipProperties(true);

        }
        else
        {
            ToggleSkipProperties(false);
        }

    }

    /// <summary>
    /// Clears the per-opening offer state before SetUpElements fills it again. m_extraMovesCost is
    /// not reset here, so it keeps the last configured cost when the config lacks "gold_count".
    /// </summary>
    void ResetAllGlobalVariables()
    {
        m_activeItems.Clear();
        m_boosterToCredit.Clear();
        m_unlimitedLivesAvailable = false;
        m_unlimitedLifeDuration = 0;
		m_movesQuantity = 0;
    }

    /// <summary>
    /// When gold covers the cost, this deducts it and saves the level as passed with the replay
    /// count raised by one. It then closes through the base back handler, which skips this class's
    /// override and its give-up flow, and starts level complete after 0.3 seconds. Otherwise it
    /// opens the gold shop and tells it the out-of-moves popup is the caller.
    /// </summary>
    public void OnClickSkipLevelButton()
    {
        long totalGoldCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
        int levelSkipAmount = RYConfigManager.SharedInstance().getLevelSkipAmount();
        if (totalGoldCount >= levelSkipAmount)
        {
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, totalGoldCount - levelSkipAmount);
            m_LevelSkipAmountText.text = levelSkipAmount.ToString();
            int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            replayCount++;

            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(levelSkipAmount, "skip_level_outofmoves");
            RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation( GoldSinkLocation.eSkipALevel );

            // The level is saved with its current score and the replay count incremented above, so
            // later replay checks, such as SetUpSkipButtonStates, see it as played.
            RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL, replayCount, RYGamePlayer.SharedInstance().SCORE, 0, true);

            RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false);

            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

            base.OnBackButtonClick();
            RYGameSceneManager.SharedInstance().OnSkipToLevelComplete(0.3f);
            RYAnalyticsEventManager.SharedInstance().SkipLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, "out_of_moves");
        }
        else
        {
            UserInterfaceCommunicationData mScreenData = new UserInterfaceCommunicationData(UserInterfaceStates.OutOfMovesPopUp);

            RYUserInterfaceManager.SharedInstance().
                DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, mScreenData);
        }
    }

    /// <summary>
    /// Builds the offer from the config chosen by the current moves-purchase count. Each config key
    /// that is present adds an entry to m_activeItems, and DisplayElements then picks the layout
    /// from how many entries were added.
    /// </summary>
    private void SetUpElements()
    {
        ResetAllGlobalVariables();

        // Every holder, booster slot and plus sign starts hidden so that only the items added
        // below are shown again.
        m_singleCreditHolder.SetActive(false);
        m_multipleCreditHolder.SetActive(false);
        m_boosterObjectsArray[0].m_mainGameObject.SetActive(false);
        m_boosterObjectsArray[1].m_mainGameObject.SetActive(false);
        m_unlimitedLivesObject.gameObject.SetActive(false);
        for (int i = 0; i < m_plusTextItems.Length; i++)
        {
            m_plusTextItems[i].SetActive(false);
        }

        m_unlimitedLivesAvailable = RYUnlimitedLivesManager.SharedInstance().IsRobinHoodUnlimitedLivesAvailable();

        // Which config applies depends on how many times moves were already bought in this play,
        // so later offers can differ from the first.
        Dictionary<string, object> currentConfigDictionary = RYGridConfigManger.Instance().getCurrentOutOfMovesConfig(RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT);

        if (currentConfigDictionary.ContainsKey("moves_count"))
        {
            m_activeItems.Add(m_extraMovesObject);
            m_movesQuantity = System.Convert.ToInt32(currentConfigDictionary["moves_count"]);
            m_add5movesToText.text = string.Format(m_extraMovesdFormat, m_movesQuantity);
            m_singleExtraMovesCountText.text = "+" + m_movesQuantity.ToString();
            m_multipleExtraMovesCountText.text = "+" + m_movesQuantity.ToString();
            // Counts above five are tinted yellow; for example "moves_count" 10 shows "+10" in
            // yellow, while 5 shows "+5" in white.
            m_multipleExtraMovesCountText.color = m_movesQuantity > 5 ? new Color(1f, 0.95f, 0.21f, 1f) : Color.white;
        }

        if (currentConfigDictionary.ContainsKey("boosters"))
        {
            Dictionary<string, object> boosterInfoDict = currentConfigDictionary["boosters"] as Dictionary<string, object>;
            if (boosterInfoDict != null)
            {
                List<OutOfMovesBoosterCredit> mBoosterObjectList = new List<OutOfMovesBoosterCredit>();
                int unlockedBoosterCount = 0;
                foreach (KeyValuePair<string, object> pair in boosterInfoDict)
                {
                    // Keys are booster type ids stored as strings and values are amounts. Entries
                    // with a zero amount or a locked booster are skipped.
                    VirtualPurchaseItems boosterType = (VirtualPurchaseItems)System.Convert.ToInt32(pair.Key);
                    int boosterCount = System.Convert.ToInt32(pair.Value);

                    if (boosterCount > 0 && RYUserConfigManager.SharedInstance().isBoosterUnlocked(boosterType))
                    {
                        m_boosterObjectsArray[unlockedBoosterCount].m_boosterImage.sprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(boosterType);
                        // An amount of 1 shows no label, and 3 shows "x3".
                        if (boosterCount > 1)
                            m_boosterObjectsArray[unlockedBoosterCount].m_boosterCount.text = "x" + boosterCount.ToString();
                        else
                            m_boosterObjectsArray[unlockedBoosterCount].m_boosterCount.text = string.Empty;


                        mBoosterObjectList.Add(m_boosterObjectsArray[unlockedBoosterCount]);
                        m_boosterToCredit.Add(new BoosterToCredit(boosterType, boosterCount));
                        unlockedBoosterCount++;
                        // The clamp keeps the slot index at 0 or 1, within the two slots this
                        // layout uses, whatever number of boosters qualify.
                        unlockedBoosterCount = Mathf.Clamp(unlockedBoosterCount, 0, 1);

                    }
                }

                // At most two booster slot objects are added to the layout list.
                for (int i = 0; i < Mathf.Clamp(mBoosterObjectList.Count, 0, 2); i++)
                {
                    m_activeItems.Add(mBoosterObjectList[i].m_mainGameObject);
                }
            }



        }

        if (currentConfigDictionary.ContainsKey("gold_count"))
        {
            m_extraMovesCost = System.Convert.ToInt32(currentConfigDictionary["gold_count"]);
            m_moveCost.text = m_extraMovesCost.ToString();
        }

        // The lives offer is shown only with a positive duration; a zero or negative duration also
        // clears m_unlimitedLivesAvailable so no lives are granted on purchase.
        if (m_unlimitedLivesAvailable)
        {
            m_unlimitedLifeDuration = RYUnlimitedLivesManager.SharedInstance().RobinHoodUnlimitedLivesDuration();
            if (m_unlimitedLifeDuration > 0)
            {
                m_activeItems.Add(m_unlimitedLivesObject);
                m_unlimitedLivesDurationText.text = RYUtilities.GetTotalTimerForTimedGift(m_unlimitedLifeDuration);
                // Marks the lives offer as seen each time it is displayed.
                RYUnlimitedLivesManager.SharedInstance().LivesOfferViewd();
            }
            else
            {
                m_unlimitedLivesAvailable = false;
            }
        }

        DisplayElements();
    }

    /// <summary>
    /// A single entry uses the single-credit holder. With two or more, plus signs are placed
    /// between the entries and each object is placed on a fixed horizontal grid. With no entries,
    /// neither holder is shown.
    /// </summary>
    void DisplayElements()
    {
        int itemCount = m_activeItems.Count;

        if (itemCount == 1)
        {
            m_singleCreditHolder.SetActive(true);
        }
        else if (itemCount > 1)
        {
            m_multipleCreditHolder.SetActive(true);
            int k = 0;
            // Inserting from the back keeps earlier indices valid. For example, [Moves, Booster,
            // Lives] becomes [Moves, Booster, +0, Lives] and then [Moves, +1, Booster, +0, Lives].
            // That is five objects, placed at -260, -128, 0, 128 and 260.
            for (int i = (itemCount - 1); i > 0; i--)
            {
                m_activeItems.Insert(i, m_plusTextItems[k]);
                k++;
            }

            float[] positionArray = GetPredefiendPositoion(m_activeItems.Count);

            for (int i = 0; i < positionArray.Length; i++)
            {
                m_activeItems[i].transform.localPosition = new Vector3(positionArray[i], 0, 0);
                m_activeItems[i].SetActive(true);
            }

        }
    }

    /// <summary>
    /// Gives x positions for 3, 5 or 7 objects, matching 2, 3 or 4 offer entries after plus signs
    /// are added; any other count returns null.
    /// </summary>
    float[] GetPredefiendPositoion(int elementCount)
    {
        float[] positionArray = null;

        switch (elementCount)
        {
            case 3:
                positionArray = new float[] { -150, 0, 150 };
                break;
            case 5:
                positionArray = new float[] { -260, -128, 0, 128, 260 };
                break;
            case 7:
                positionArray = new float[] { -390, -260, -130, 0, 130, 260, 390 };
                break;
        }

        return positionArray;
    }

    /// <summary>
    /// Starts the sad character animation, then places the character and warning callout. In
    /// special events the warning appears only when a failure resets the level, which requires a
    /// level index above 1 within the stage or a replay. Elsewhere it repeats the callout test from
    /// InitializeScreen.
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        m_rySpineUIBOB.PlayUIBOBAnimation("sad", true, null);

        /*----------- coordinator UIBOB -------------*/

        var isSpecialEventEnabled = RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN;

        if (isSpecialEventEnabled)
        {
            bool bResetLevelOnFail = (bool)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
            // Subtracts the levels before the selected stage, then offsets by 10000. For example,
            // CURRENT_LEVEL 10012 with 20 levels up to this stage and 10 in it gives 10012 - 10 =
            // 10002, then 2, which is above 1.
            int currentLevelIndex = RYGamePlayer.SharedInstance().CURRENT_LEVEL - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
            currentLevelIndex = currentLevelIndex - 10000;
            int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            if (bResetLevelOnFail && (currentLevelIndex > 1 || replayCount > 0))
            {
                m_rySpineUIBOB.transform.localPosition = new Vector3(250, 50, 0);
                m_warningCallOut.SetActive(true);
                // After a one-second delay the callout scales up to 0.2 over one second. When that
                // finishes, the close button, which was zeroed at entry, grows to full size after
                // a further half second.
                m_warningCallOut.transform.DOScale(new Vector3(0.2f, 0.2f, 0.2f), 1.0f).SetDelay(1.0f).SetEase(Ease.OutBack).
                    OnComplete(() => m_closeButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.5f));
            }
            else
            {
                m_rySpineUIBOB.transform.localPosition = new Vector3(0, 50, 0);
                m_warningCallOut.SetActive(false);
                // Without the warning, the close button zeroed at entry is shown at once.
                m_closeButton.transform.localScale = Vector3.one;
            }
        }
        else
        {
            if (RYConfigManager.SharedInstance().CheckIfCalloutFeatureEnabled() == true)
            {
                int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                int failLevelCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(currentLevel) + 1;

                bool bCalloutRepetition = RYConfigManager.SharedInstance().CheckForCalloutRepetition(currentLevel);

                if (RYConfigManager.SharedInstance().CheckCalloutEnabledForLevel(currentLevel))
                {
                    int numExtraMovesLooseCount = PlayerPrefs.GetInt("Apsalar_Extra5MovesCount", 0);

                    if (numExtraMovesLooseCount < 1 || bCalloutRepetition == true)
                    {

                        // When the callout from InitializeScreen is showing, the character moves
                        // right to x 250. If this test fails, the position is left unchanged.
                        if (failLevelCount == 1 || bCalloutRepetition == true)
                        {
                            m_rySpineUIBOB.transform.localPosition = new Vector3(250, 50, 0);

                        }

                    }
                    else
                    {
                        m_rySpineUIBOB.transform.localPosition = new Vector3(0, 50, 0);
                        m_warningCallOut.SetActive(false);
                    }

                }


            }
            else
            {
                m_rySpineUIBOB.transform.localPosition = new Vector3(0, 50, 0);
                m_warningCallOut.SetActive(false);
            }
        }

        base.OnDialogueEntryAnimationCompleted();
    }

    /// <summary>
    /// Set by CloseEndGamePannel: true on back or give-up, false after a purchase. It is read when
    /// the exit animation completes.
    /// </summary>
    bool m_isGotoLevelFail = false;

    /// <summary>
    /// Base exit handling runs first; the give-up flow runs only when the popup was closed by going
    /// back.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        base.OnDialogueExitAnimationCompleted();

        if (m_isGotoLevelFail)
        {
            //----- exit dialog and goto level fail -----//
            OnGiveUpClicked();



        }

    }

    /// <summary>
    /// Tutorials are closed and the warning hidden before InitializeScreen rebuilds the screen. In
    /// special events the warning and close button start at scale zero so the entry-completed tween
    /// can reveal them.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();

        m_warningCallOut.SetActive(false);

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            m_warningCallOut.transform.localScale = Vector3.zero;
            m_closeButton.transform.localScale = Vector3.zero;
        }

        InitializeScreen();

        base.OnDialogueEntryAnimationStarted();
    }
    #endregion

    #region General



    /// <summary>
    /// Restores the moves panel and stores the close reason. It then hands the close callback data
    /// to the base class and closes through the base back handler. After a purchase the data lists
    /// the credited boosters, with "totalBoosterCount" followed by "boosterAddedCount_i" and
    /// "boosteType_i" for i from 0.
    /// </summary>
    void CloseEndGamePannel(bool val, Dictionary<int, BoosterToCredit> mBoosterStatusDict = null)
    {

        m_isGotoLevelFail = val;

        m_gamePlayScreen.setMovesPanleVisibility(true);

        if (!val && mBoosterStatusDict != null)
        {

            Dictionary<string, object> returnData = new Dictionary<string, object>();
            int dictollpdex = 0;
            int totalBoosterCount = mBoosterStatusDict.Count;
            returnData["totalBoosterCount"] = totalBoosterCount;
            foreach (KeyValuePair<int, BoosterToCredit> items in mBoosterStatusDict)
            {
                returnData["boosterAddedCount_" + dictollpdex] = items.Value.m_boosterCount;
                returnData["boosteType_" + dictollpdex] = items.Value.m_boosterType;

                dictollpdex = dictollpdex + 1;

            }

            UserInterfaceCommunicationData mNewScreenData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, returnData);
            SetPopUpCloseCallbackData(mNewScreenData);

        }
        else
        {
            UserInterfaceCommunicationData mNewScreenData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral);
            SetPopUpCloseCallbackData(mNewScreenData);

        }

        base.OnBackButtonClick();
    }

    /// <summary>
    /// Records the failure, saves play data and picks the next screen, which is level fail by
    /// default. Near-miss and ingredient failures keep level fail but update the PlayerPrefs hints
    /// that later screens read. Hit-point failures open the automatic chef upgrade when a chef is
    /// configured for the level.
    /// </summary>
    void OnGiveUpClicked()
    {

        RYTutorialManager.SharedInstance().EndTutorial();

        RYGamePlayer.SharedInstance().updateNearMissState();

        // Near-miss state is refreshed just before the failure count is updated so the count uses
        // the current IS_NEAR_MISS.
        RYUserConfigManager.SharedInstance().updateFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, RYGamePlayer.SharedInstance().IS_NEAR_MISS, RYGamePlayer.SharedInstance().GetPlayerCategoryType());

        if (RYUserConfigManager.SharedInstance().hasAlreadyPlayedLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL))
        {
            //We have updated the field value of  RYUserConfigManager.getFailedAttemptCountForLevel if Level has been already played
            int failCountOnReplay;
            // For a level already played, a separate replay failure count is also read,
            // incremented and stored.
            failCountOnReplay = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            failCountOnReplay++;
            RYUserConfigManager.SharedInstance().setBalancingFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, failCountOnReplay);
        }


        RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL, false);

        GameFailReason mFailReason;
        UserInterfaceStates mNewUIState = UserInterfaceStates.LevelFail;
        Dictionary<string, object> mNewScreenDataDict = new Dictionary<string, object>();

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            mFailReason = GameFailReason.eNone;
        }
        else
        {
            // Special events always go to level fail. Otherwise the reason counts only when the
            // reminder dialog may show for this failure count; if not, it becomes eNone.
            mFailReason = RYGamePlayer.SharedInstance().getLevelFailReason();

            int levelNumber = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

            // The reminder flag starts at -1, is set to 0 when the reminder may show, and is
            // raised to 1 below for ingredient failures with the color bomb unlocked.
            PlayerPrefs.SetInt("can_show_boosterReminderDialogue", -1);

            if (RYGridConfigManger.Instance().CanShowReminderDialog(levelNumber))
            {
                PlayerPrefs.SetInt("can_show_boosterReminderDialogue", 0);
            }
            else
            {
                mFailReason = GameFailReason.eNone;
            }
        }

        UserInterfaceCommunicationData mNewScreenData = null;

        switch (mFailReason)
        {
            case GameFailReason.eNone:
                mNewUIState = UserInterfaceStates.LevelFail;
                break;

            case GameFailReason.eNearMissGoal:

                // The booster-turn flag alternates when both boosters are unlocked. From 0 it
                // becomes 1 if the smasher is unlocked, otherwise it stays 0 with only the
                // swapper. From 1 it becomes 0 if the swapper is unlocked, otherwise 1 with only
                // the smasher. With neither unlocked it is unchanged.
                if (PlayerPrefs.GetInt("boosterTurn_may18", 0) == 0)
                {
                    if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
                        PlayerPrefs.SetInt("boosterTurn_may18", 1);

                    else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSwapper))
                        PlayerPrefs.SetInt("boosterTurn_may18", 0);
                }
                else
                {
                    if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSwapper))
                        PlayerPrefs.SetInt("boosterTurn_may18", 0);
                    else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
                        PlayerPrefs.SetInt("boosterTurn_may18", 1);
                }

                break;
            case GameFailReason.eIngredientGoalFail:

                if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb))
                {
                    PlayerPrefs.SetInt("can_show_boosterReminderDialogue", 1);
                }
                break;
            case GameFailReason.eHitPoints:

                PlayerPrefs.SetInt("can_show_boosterReminderDialogue", -1);

                mNewUIState = UserInterfaceStates.AutoChefUpgrade;
                int chefType = RYChefDetailManager.SharedInstance().GetChefForAutoUpgradeForLevelHitPoint(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                // Without a configured chef the flow falls back to level fail, with the default
                // data built below.
                if (chefType != (int)ChefType.eNone)
                {
                    mNewScreenData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eOk, chefType);
                }
                else
                {
                    mNewUIState = UserInterfaceStates.LevelFail;
                }
                break;
        }

        // Every path except a chef upgrade sends data with an empty dictionary and a neutral
        // status.
        if (mNewScreenData == null)
        {
            mNewScreenData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, mNewScreenDataDict);
        }

        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(mNewUIState, mNewScreenData);

    }

    /// <summary>
    /// Buys the offer when the gold balance after the cost is zero or more. It adds m_movesQuantity
    /// moves, credits each queued booster and grants unlimited lives when offered. It then resumes
    /// grid play, updates the purchase counters that choose the next config and the callout rule,
    /// and closes with the booster data. With too little gold it opens the gold shop instead.
    /// </summary>
    public void OnAddFiveMovesBtnClick()
    {
        int boosterBalanceCount = 0;

        long totalGoldCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);

        Dictionary<int, BoosterToCredit> mBoosterStatusDict = new Dictionary<int, BoosterToCredit>();


		// The cost is subtracted first and the result tested; for example, 100 bars against a cost
		// of 120 gives -20, so the shop opens and the balance is left alone.
		totalGoldCount = totalGoldCount - m_extraMovesCost;

        if (totalGoldCount >= 0)
        {
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, totalGoldCount);

	        RYGamePlayer.SharedInstance().addToTheRemainingMove(m_movesQuantity);

            Dictionary<VirtualPurchaseItems, int> itemsAdded = new Dictionary<VirtualPurchaseItems, int>();

            for (int i = 0; i < m_boosterToCredit.Count; i++)
            {

                boosterBalanceCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_boosterToCredit[i].m_boosterType);
                // Each booster is added on top of the user's current in-game count rather than
                // replacing it.
                RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(m_boosterToCredit[i].m_boosterType, boosterBalanceCount + m_boosterToCredit[i].m_boosterCount);
                mBoosterStatusDict[i] = m_boosterToCredit[i];
                itemsAdded.Add(m_boosterToCredit[i].m_boosterType, m_boosterToCredit[i].m_boosterCount);
            }

            if (itemsAdded.Count > 0)
            {
                RYAnalyticsEventManager.SharedInstance().BoosterSources("extra_moves", itemsAdded);
            }

            if (m_unlimitedLivesAvailable)
            {
                RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(m_unlimitedLifeDuration);
                RYUnlimitedLivesManager.SharedInstance().LivesOfferPurchased();
            }

            RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT += 1;
            GameEventManager.Instance.onUpdateRemainingMoves(RYGamePlayer.SharedInstance().REMAINING_MOVES);
            // The grid is set back to play after the moves are added and the remaining-moves event
            // has fired.
            RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePlay;
            // Raising the moves-purchase count makes the next out-of-moves offer use the following
            // config in SetUpElements.
            RYGamePlayer.SharedInstance().updateMovesPurchaseCount();

            //------- apsalar event handling for extra moves ------//
            int extraMovesCount = PlayerPrefs.GetInt("Apsalar_Extra5MovesCount", 0);
            extraMovesCount = extraMovesCount + 1;
            // This stored counter is what InitializeScreen and OnDialogueEntryAnimationCompleted
            // read to hide the callout after a first purchase.
            PlayerPrefs.SetInt("Apsalar_Extra5MovesCount", extraMovesCount);
            RYAnalyticsEventManager.SharedInstance().PlusFiveMovesPurchased(extraMovesCount);

            RYUserConfigManager.SharedInstance().AddGamePlayThrough("35");

            RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(m_extraMovesCost, "Extra Moves");
            RYUserConfigManager.SharedInstance().SetGoldSinkTimesAtLocation( GoldSinkLocation.eExtraMoves );

            // Closing with false leaves m_isGotoLevelFail unset, so the exit animation does not
            // start the give-up flow.
            CloseEndGamePannel(false, mBoosterStatusDict);

            RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_ingame, false, 0f, 0.6f);

        }
        else
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

            UserInterfaceCommunicationData mScreenData = new UserInterfaceCommunicationData(UserInterfaceStates.OutOfMovesPopUp);

            RYUserInterfaceManager.SharedInstance().
                DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, mScreenData);
        }
    }


    #endregion

    /// <summary>
    /// Back means giving up: it clears the force-quit and special-event energy PlayerPrefs flags,
    /// then closes with true so OnGiveUpClicked runs after the exit animation.
    /// </summary>
    public override void OnBackButtonClick()
    {
        PlayerPrefs.SetInt("ForceQuit_GamePlay", 0);

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause", 0);
        }
        CloseEndGamePannel(true);
    }

}
