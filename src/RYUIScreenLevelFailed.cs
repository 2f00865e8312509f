/*
 * Shows the level-failed popup, charges lives for the attempt, and sends the player either back
 * into the level or out to the map or event screen. OnDialogueEntryAnimationStarted calls
 * InitializeScreen, which resets the screen's state, spends energy and resets the win streak if a
 * move was made, and fills in localized texts. It then chooses the low-end goal list or the
 * high-end animated context, pops the items in with tweens, and may start a tutorial.
 * OnClickTryAgain and OnBackButtonClick are the two exits. The tutorial path stores the Try Again
 * button's parent and sibling index before a coroutine moves it, and OnClickTryAgain puts it back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia.UserInterface;
using DG.Tweening;
using Almevia;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The popup is driven from the base class's entry hook and the two click handlers; other managers
/// are reached only through their shared singletons.
/// </summary>
public class RYUIScreenLevelFailed : RYUserInterface
{
    /// <summary>
    /// Grows from zero scale in AnimatePopUp, so ScaleItemsToZero must run first on every showing.
    /// </summary>
    [SerializeField]
    RectTransform m_itemPanel;

    [SerializeField]
    RectTransform m_buttonTryAgain;

    /// <summary>
    /// Goal icon slots, read by fixed index 0 to 2 in ScaleItemsToZero, AnimatePopUp and
    /// updateGoals, so the array must hold at least three entries.
    /// </summary>
    [SerializeField]
    Image[] m_mainSprite;

    /// <summary>
    /// Check marks that pair with m_mainSprite by slot index; updateGoals writes the same index
    /// into both arrays.
    /// </summary>
    [SerializeField]
    Image[] m_goalDoneCheckSprite;

    [SerializeField]
    Sprite m_goalDoneCheck;

    [SerializeField]
    Sprite m_goalNotDoneCheck;

    [SerializeField]
    Image m_titlePanelImage;

    [SerializeField]
    Image m_BGPanelImage;

    [SerializeField]
    Image m_HighEndProgressBG;
    
    [SerializeField]
    Image m_LowEndProgressBG;

    [SerializeField]
    Image m_specialEventContextImage;

    [Header("Localization_Text")]
    [SerializeField]
    TextMeshProUGUI m_titleText;

    [SerializeField]
    TextMeshProUGUI m_titleText1;

    [SerializeField]
    TextMeshProUGUI m_levelFaliedText;

    [SerializeField]
    TextMeshProUGUI m_yourProgressText;

    [SerializeField]
    TextMeshProUGUI m_tryAgainText;

    /// <summary>
    /// Fetched and set fully opaque in InitializeScreen, so it is only valid after the first
    /// showing.
    /// </summary>
    CanvasGroup mCanvasGroup;

    [SerializeField]
    GameObject m_lowEndHolder;

    [SerializeField]
    GameObject m_highEndHolder;

    [SerializeField]
    RYContextGoalSpine m_contextGoalSpine;

    [SerializeField]
    TextMeshProUGUI m_highEndFailDescText;

    /// <summary>
    /// Both flags make OnBackButtonClick return early. The tutorial flag is set in CheckForTutorial
    /// and the close flag in OnBackButtonClick. InitializeScreen clears both.
    /// </summary>
    bool m_isTutorialRunning = false;
    bool m_isUICloseAnimationRunning = false;

    /// <summary>
    /// Where the Try Again button sat before the tutorial coroutine moved it under the tutorial
    /// layer. OnClickTryAgain uses these two to restore it.
    /// </summary>
    Transform m_chefUpgradeButtonParent;
    int m_chefUpgradeButtonSiblingIndex;

    static TweenCallback exe;

    void InitializeScreen()
    {
        // These are reset on each showing, because the back button checks them.
        m_isTutorialRunning = false;
        m_isUICloseAnimationRunning = false;

        // Clearing the quit marker here means it stays true only if OnClickTryAgain sets it on the
        // no-energy path after this point.
        RYEnergyController.SharedInstance().IS_LEVEL_FAIL_QUIT = false;

        //Setting Images
        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite(false);
        // Both progress backgrounds get the same description-panel sprite, so the low-end and
        // high-end layouts match whichever is shown.
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite(false);
        m_HighEndProgressBG.sprite = RYCellDisplayManager.SharedInstance().GetDescriptionPanelSprite();
        m_LowEndProgressBG.sprite = RYCellDisplayManager.SharedInstance().GetDescriptionPanelSprite();
        mCanvasGroup = GetComponent<CanvasGroup>();
        mCanvasGroup.alpha = 1f;


        // The fail sound is started before the background music is stopped, so the stop call does
        // not cut it off.
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_failed_01);

        RYSoundManager.SharedInstance().StopAllBGMusic();

        RYGamePlayer.SharedInstance().isInGridGamePlay = false;

        // Logging the energy spend events
        if (RYGamePlayer.SharedInstance().USER_MADE_MOVE)
        {
            // Energy is spent only when a move was made, so quitting without playing costs
            // nothing. On an event screen the heart type decides the kind of energy: normal hearts
            // spend regular energy unless unlimited lives are on, while any other heart type
            // always spends event energy. Outside events, regular energy is spent unless unlimited
            // lives are on.
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                // The event stores the heart type as a generic object; it is converted to an int
                // and then cast to the enum.
                HeartType heartType = (HeartType)System.Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));
                if (heartType == HeartType.eNormalHeart)
                {
                    if (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
                    {
                        GameEventManager.Instance.onEventReduceEnergySuccess();
                    }
                }
                else
                {
                    GameEventManager.Instance.OnSpecialEventReduceEnergySuccess();
                }
                // The event manager is told of the failure only on the path where a move was made,
                // inside the event branch.
                RYSpecialEventManager.SharedInstance().LevelFailed();
            }
            else
            {
                if (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
                {
                    GameEventManager.Instance.onEventReduceEnergySuccess();
                }
            }

            //reseting the win streak on level fail, only if user made atleast one move.
            RYUserConfigManager.SharedInstance().SetWinStreakCount(0);
        }

        // The title material is applied before the text is set, so both title labels show the same
        // level string.
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // Event levels are numbered with an offset of 10000 and run on across stages. Example:
            // if CURRENT_LEVEL is 10025, the count up to the current stage is 30 and the selected
            // stage holds 10, then 20 is subtracted to give 10005, and 5 is shown. With stage
            // index 0 nothing is subtracted, so 10025 shows as 25.
            int currentmappedLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            if (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX > 0)
            {
                currentmappedLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
            }
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (currentmappedLevel - 10000).ToString();
			m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (currentmappedLevel - 10000).ToString();
		}
        else
        {
            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
			m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString();
		}


        // Not used on the special-event title path; the "level" key above supplies the title word
        // for both branches.
        m_levelFaliedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level_failed");
        m_yourProgressText.text = RYLocalizationManager.SharedInstance().getLocalizedString("your_progress");
        // Event levels get a start-over label because their Try Again path goes through
        // LevelFailedTryAgain on the event manager.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            m_tryAgainText.text = RYLocalizationManager.SharedInstance().getLocalizedString("event_start_over");
        }
        else
        {
            m_tryAgainText.text = RYLocalizationManager.SharedInstance().getLocalizedString("try_again");
        }

        // The order matters. Scales are zeroed before AnimatePopUp tweens them up to one.
        // AssignUIAlignment runs in between, so goal slots it hides stay hidden while the visible
        // ones grow. CheckForTutorial runs last, and its coroutine waits one second, after the
        // button's tween has ended at 0.6 seconds.
        ScaleItemsToZero();
        AssignUIAlignment();
        AnimatePopUp();

        // Check for any tutorial.
        CheckForTutorial();
    }
    /// <summary>
    /// Low-end devices and small resolutions get the static goal list; all others get an animated
    /// context character with a description text, or the event icon on event screens.
    /// </summary>
    void AssignUIAlignment()
    {
        // The spine is hidden first so that only the non-event high-end branch turns it back on.
        m_contextGoalSpine.gameObject.SetActive(false);

        if (RYUtilities.IS_LOW_END || RYUtilities.DEVICE_RESOLUTION == DeviceResolution.eSmallResolution)
        {
            m_lowEndHolder.SetActive(true);
            m_highEndHolder.SetActive(false);
            updateGoals();

        }
        else
        {
            // Defaults that every high-end path overwrites: the event branch sets the description
            // key, and each switch case, including default, sets both keys. So the description
            // lookup never gets an empty key.
            string storyReactKey = "blocker_failed";
            string descTextKey = string.Empty;

            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                m_contextGoalSpine.gameObject.SetActive(false);
                m_specialEventContextImage.gameObject.SetActive(true);
                // The asset must load as a Texture2D; the as cast yields null for anything else,
                // and reading its width would then throw.
                Texture2D endGameIcon = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eSpecialEventAssetBundle, "level_end_game_icon") as Texture2D;
                // Builds a sprite over the whole texture with a centered pivot, and does so again
                // on every showing.
                m_specialEventContextImage.sprite = Sprite.Create(endGameIcon, new Rect(0f, 0f, endGameIcon.width, endGameIcon.height), new Vector2(0.5f, 0.5f));
                descTextKey = "event_level_fail_alert";
            }
            else
            {
                // Each context goal type maps to a spine reaction key and a description key;
                // unlisted types fall back to the cooking pair in default.
                ContextGoalType contextType = RYGridConfigManger.Instance().GetContextGoalType();

                m_specialEventContextImage.gameObject.SetActive(false);

                switch (contextType)
                {
                    case ContextGoalType.eCookingDishes:
                        storyReactKey = "cooking_failed";
                        descTextKey = "cooking_failed_desc";
                        break;
                    case ContextGoalType.eCollectYummies:
                        storyReactKey = "collectable_failed";
                        descTextKey = "collectable_failed_desc";
                        break;
                    case ContextGoalType.eCleanTheKitchen:
                        storyReactKey = "blocker_failed";
                        descTextKey = "blocker_failed_desc";
                        break;
                    case ContextGoalType.eCupCakeCollection:
                        storyReactKey = "cake_failed";
                        descTextKey = "cake_failed_desc";
                        break;
                    case ContextGoalType.eChickenCollection:
                        storyReactKey = "chik_failed";
                        descTextKey = "chik_failed_desc";
                        break;
                    case ContextGoalType.ePumpkinCollection:
                        storyReactKey = "pumpkin_fair_closed";
                        descTextKey = "pumpkin_failed_desc";
                        break;
                    case ContextGoalType.eChocklateCollection:
                        storyReactKey = "chocolate_fair_closed";
                        descTextKey = "chocolate_failed_desc";
                        break;
                    case ContextGoalType.eHiddenCollection:
                        storyReactKey = "candy_failed";
                        descTextKey = "candy_failed_desc";
                        break;
                    case ContextGoalType.eBlueBerryCollection:
                        storyReactKey = "blue_berry_closed";
                        descTextKey = "blueberry_failed_desc";
                        break;
                    case ContextGoalType.ePizzaCollection:
                        storyReactKey = "pizza_failed";
                        descTextKey = "pizza_failed_desc";
                        break;
                    case ContextGoalType.eCookies:
                        storyReactKey = "cookie_failed";
                        descTextKey = "cookie_failed_desc";
                        break;
                    case ContextGoalType.eCollectCrabs:
                        storyReactKey = "crab_failed";
                        descTextKey = "crab_failed_desc";
                        break;
                    case ContextGoalType.eCollectWobblyJellies:
                        storyReactKey = "wobblee_failed";
                        descTextKey = "wobbly_failed_desc";
                        break;
                    case ContextGoalType.eCollectDonuts:
                        storyReactKey = "donut_failed";
                        descTextKey = "donut_failed_desc";
                        break;
                    case ContextGoalType.eCollectGroceryBags:
                        storyReactKey = "grocery_failed";
                        descTextKey = "grocery_failed_desc";
                        break;
                    case ContextGoalType.eCollectBreadSlices:
                        storyReactKey = "bread_failed";
                        descTextKey = "bread_failed_desc";
                        break;
                    case ContextGoalType.eCollectPopcornBoxes:
                        storyReactKey = "popcorn_failed";
                        descTextKey = "popcorn_failed_desc";
                        break;
                    case ContextGoalType.eCollectJamJars:
                        storyReactKey = "jar_failed";
                        descTextKey = "jamjar_failed_desc";
                        break;
                    case ContextGoalType.eCollectMussels:
                        storyReactKey = "mussels_failed";
                        descTextKey = "mussels_failed_desc";
                        break;
                    default:
                        storyReactKey = "cooking_failed";
                        descTextKey = "cooking_failed_desc";
                        break;

                }
                // Properties are assigned before the animation plays, both with the same reaction
                // key.
                m_contextGoalSpine.gameObject.SetActive(true);
                m_contextGoalSpine.AssignContextGoalUIProperties(storyReactKey);
                m_contextGoalSpine.PlayAnimation(storyReactKey);
            }
            // Set in both high-end branches, so the event alert and the context descriptions share
            // one text field.
            m_highEndFailDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString(descTextKey);
            
            m_lowEndHolder.SetActive(false);
            m_highEndHolder.SetActive(true);
        }
      
    }

    /// <summary>
    /// All three slots are zeroed even when updateGoals later hides some of them, so no slot is
    /// ever left at full size before its tween.
    /// </summary>
    void ScaleItemsToZero()
    {
        m_mainSprite[0].transform.localScale = new Vector3(0f, 0f, 0f);
        m_mainSprite[1].transform.localScale = new Vector3(0f, 0f, 0f);
        m_mainSprite[2].transform.localScale = new Vector3(0f, 0f, 0f);
        m_itemPanel.localScale = new Vector3(0f, 0f, 0f);
        m_buttonTryAgain.localScale = new Vector3(0f, 0f, 0f);
    }
    void AnimatePopUp()
    {

        // Every failure shown here is reported to analytics with the reason "Out of Moves",
        // together with the near-miss flag.
        RYAnalyticsEventManager.SharedInstance().LevelOverEvents(
            RYGamePlayer.SharedInstance().CURRENT_LEVEL,
            false,
            "Out of Moves",
            RYGamePlayer.SharedInstance().IS_NEAR_MISS
        );
        // Tweening anims
        m_itemPanel.DOScale(Vector3.one, 0.5f).SetDelay(0.1f).SetEase(Ease.OutBack);
        // Timings form a stagger. The panel grows from 0.1 to 0.6 s, and the icons from 0.2 to
        // 0.4, 0.3 to 0.5 and 0.4 to 0.6 s. The button runs alongside the last icon. OutBack
        // overshoots slightly before settling at one.
        m_mainSprite[0].transform.DOScale(Vector3.one, 0.2f).SetDelay(0.2f).SetEase(Ease.OutBack);
        m_mainSprite[1].transform.DOScale(Vector3.one, 0.2f).SetDelay(0.3f).SetEase(Ease.OutBack);
        m_mainSprite[2].transform.DOScale(Vector3.one, 0.2f).SetDelay(0.4f).SetEase(Ease.OutBack);
        m_buttonTryAgain.DOScale(Vector3.one, 0.2f).SetDelay(0.4f).SetEase(Ease.OutBack);

    }
    /// <summary>
    /// Fills the low-end goal slots. All recipe goals share slot 0, and every other goal takes the
    /// next free slot in list order. COUNT is read as what is still left, so 0 shows the done
    /// check. Slots are then laid out by how many were used.
    /// </summary>
    void updateGoals()
    {
        List<GoalDetail> m_goalsDetail = RYGamePlayer.SharedInstance().GOAL_DETAILS;
        for (int i = 0; i < 3; i++)
        {
            // All slots start hidden; only those filled below are turned on.
            m_mainSprite[i].gameObject.SetActive(false);
        }

        // Writes by this counter have no bound check, so the goal list must yield no more slots
        // than both arrays hold.
        int activeCoutner = 0;
        int recipeGoalTotalCount = 0;
        bool recipeGoalExist = false;
        //recipe goals
        for (int i = 0; i < m_goalsDetail.Count; i++)
        {
            // Recipe counts are summed. Example: recipes with 2 and 0 left give a total of 2, so
            // slot 0 gets the not-done mark; only when every recipe is at 0 does it get the done
            // check.
            if (m_goalsDetail[i].GOAL_TYPE == GoalType.eRecipe)
            {
                recipeGoalExist = true;
                recipeGoalTotalCount += m_goalsDetail[i].COUNT;
            }
        }
        if (recipeGoalExist)
        {
            m_mainSprite[0].gameObject.SetActive(true);
            // Recipe goals use subtype 0 for their icon, whatever subtypes the separate recipe
            // goals carry.
            m_mainSprite[0].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eRecipe, 0, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
            activeCoutner++;

            if (recipeGoalTotalCount == 0)
            {
                m_goalDoneCheckSprite[0].sprite = m_goalDoneCheck;
            }
            else
            {
                m_goalDoneCheckSprite[0].sprite = m_goalNotDoneCheck;
            }
        }


        // Non-recipe goals fill slots after slot 0 when recipes exist, and start at slot 0
        // otherwise.
        for (int i = 0; i < m_goalsDetail.Count; i++)
        {
            if (m_goalsDetail[i].GOAL_TYPE != GoalType.eRecipe)
            {
                m_mainSprite[activeCoutner].gameObject.SetActive(true);
                m_mainSprite[activeCoutner].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(m_goalsDetail[i].GOAL_TYPE, m_goalsDetail[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                int goalCount = m_goalsDetail[i].COUNT;
                if (goalCount == 0)
                {
                    m_goalDoneCheckSprite[activeCoutner].sprite = m_goalDoneCheck;
                }
                else
                {
                    m_goalDoneCheckSprite[activeCoutner].sprite = m_goalNotDoneCheck;
                }
                activeCoutner++;
            }
        }

        // alignment of goals
        if (activeCoutner == 3)
        {
            // Three slots are spread 170 units apart around the centre, keeping each slot's y.
            m_mainSprite[0].transform.localPosition = new Vector3(-170f, m_mainSprite[0].transform.localPosition.y, 0f);
            m_mainSprite[1].transform.localPosition = new Vector3(0f, m_mainSprite[1].transform.localPosition.y, 0f);
            m_mainSprite[2].transform.localPosition = new Vector3(170f, m_mainSprite[2].transform.localPosition.y, 0f);
        }
        else if (activeCoutner == 2)
        {
            // Two slots sit at -100 and 100. Example: one recipe group plus one other goal gives
            // counter 2, so slot 2 is hidden.
            m_mainSprite[0].transform.localPosition = new Vector3(-100f, m_mainSprite[0].transform.localPosition.y, 0f);
            m_mainSprite[1].transform.localPosition = new Vector3(100f, m_mainSprite[1].transform.localPosition.y, 0f);
            m_mainSprite[2].gameObject.SetActive(false);
        }
        else if (activeCoutner == 1)
        {
            // A single goal is centered. With zero active slots none of these branches runs, and
            // all slots stay hidden from the start of the method.
            m_mainSprite[0].transform.localPosition = new Vector3(0f, m_mainSprite[0].transform.localPosition.y, 0f);
            m_mainSprite[1].gameObject.SetActive(false);
            m_mainSprite[2].gameObject.SetActive(false);
        }

    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // Any tutorial still open from gameplay is closed before InitializeScreen, because
        // CheckForTutorial may start a new one.
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();
        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Restarts the level when there is enough energy of the right kind, and otherwise opens the
    /// matching get-more-lives popup.
    /// </summary>
    public void OnClickTryAgain()
    {
        try
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            // Tutorial 407 is the one that moved the button in tutorialDisplayEvolve, so its saved
            // parent and sibling index are restored; any other tutorial is ended.
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
            {
                if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 407)
                {
                    RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    // SetParent keeps the world position by default, and the sibling index puts
                    // the button back in its original draw order.
                    m_buttonTryAgain.transform.SetParent(m_chefUpgradeButtonParent);
                    m_buttonTryAgain.transform.SetSiblingIndex(m_chefUpgradeButtonSiblingIndex);
                }
                else
                {
                    RYTutorialManager.SharedInstance().EndTutorial(false);
                }
            }

            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                // The event manager is notified before any energy check. If the event returns no
                // heart type, neither branch below runs and no screen change happens.
                RYSpecialEventManager.SharedInstance().LevelFailedTryAgain();
                object heartType = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType);
                if (heartType != null)
                {
                    if ((HeartType)System.Convert.ToInt32(heartType) == HeartType.eSpecialEventHeart)
                    {

                        // Special hearts are checked against the event's own energy controller;
                        // all other heart types use regular energy.
                        if (RYSpecialEventEnergyController.SharedInstance().HAS_SUFFICENT_ENERGY)
                        {
                            RYGameSceneManager.SharedInstance().ResetGameScene(true);
                            RYGamePlayer.SharedInstance().CURRENT_LEVEL = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                            // Event levels reload with the event's list of usable chefs.
                            RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(RYSpecialEventDetailManager.SharedInstance().GetAvailableChefsToUse(), true);
                            // The GameScene is opened with a "FromTryAgainScreen" entry so it can
                            // tell this restart apart from other entries.
                            Dictionary<string, int> editedSaveState = new Dictionary<string, int> { };
                            editedSaveState.Add("FromTryAgainScreen", 0);
                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene, editedSaveState);
                        }
                        else
                        {
                            // Event hearts have their own lives popup; regular hearts use
                            // GetMoreLivesPopUp below.
                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventGetMoreLivesPopUp);
                        }
                    }

                    else
                    {
                        if (RYEnergyController.SharedInstance().HasSufficientEnergy())
                        {
                            RYGameSceneManager.SharedInstance().ResetGameScene(true);
                            RYGamePlayer.SharedInstance().CURRENT_LEVEL = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                            RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(RYSpecialEventDetailManager.SharedInstance().GetAvailableChefsToUse(), true);
                            Dictionary<string, int> editedSaveState = new Dictionary<string, int> { };
                            editedSaveState.Add("FromTryAgainScreen", 0);
                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene, editedSaveState);
                        }
                        else
                        {
                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp);
                        }
                    }
                }

            }
            else
            {
                // Unlike the event paths, no chef list is updated here before the level reloads.
                if (RYEnergyController.SharedInstance().HasSufficientEnergy())
                {
                    RYGameSceneManager.SharedInstance().ResetGameScene(true);
                    RYGamePlayer.SharedInstance().CURRENT_LEVEL = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                    Dictionary<string, int> editedSaveState = new Dictionary<string, int> { };
                    editedSaveState.Add("FromTryAgainScreen", 0);
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene, editedSaveState);
                }
                else
                {
                    // Records which level was quit and raises the quit marker before the lives
                    // popup, so later code can tell the popup was reached from a failed level.
                    // InitializeScreen clears the marker on the next showing.
                    RYEnergyController.SharedInstance().LAST_LEVEL_FAIL_QUIT = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                    RYEnergyController.SharedInstance().IS_LEVEL_FAIL_QUIT = true;
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp);
                }
            }
            // Runs only after a try block that finishes without an exception; it clears sound
            // effects after the navigation call above.
            RYSoundManager.SharedInstance().CleareAllSFX();

        }
        catch
        {
            // Any exception in the try block ends up here and only this line is logged, whatever
            // its type; steps after the throw, such as clearing sound effects, are skipped.
            RYUtilities.LogText("Almevia : Unity Reporting : RYUIScreenLevelFailed : OnClickTryAgain : NullReferenceException");
        }

    }
    public override void OnBackButtonClick()
    {

        // Ignored while a tutorial holds the screen or a close is already under way.
        if (m_isTutorialRunning || m_isUICloseAnimationRunning)
        {
            return;
        }

        // Set before the tween starts, so repeated presses in the next 0.2 seconds do nothing; it
        // stays set until the next InitializeScreen.
        m_isUICloseAnimationRunning = true;

        RYEnergyController.SharedInstance().IS_LEVEL_FAIL_QUIT = false;
        // The loading percentage is hidden and the common splash shown straight away, so both
        // cover the 0.2 second wait before the screen changes.
        RYGamePlayer.SharedInstance().SetShowLoadingPrecentage(false);
        RYUserInterfaceManager.SharedInstance().SetCommonSplashActive(true);
        // The tween serves as a 0.2 second timer; its OnComplete callback does the reset and
        // navigation.
        transform.DOLocalMoveZ(transform.position.z, 0.2f).OnComplete(() =>
        {
            // Passes false, where the Try Again paths pass true, since the player is leaving the
            // level.
            RYGameSceneManager.SharedInstance().ResetGameScene(false);
            // Played inside the callback, so the CleareAllSFX call below, which runs first, does
            // not cut off this tap sound.
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventScreen, null);
            }
            else
            {
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap);
            }
        });


        RYSoundManager.SharedInstance().CleareAllSFX();

    }

    // This method will check for any tutorial details.
    void CheckForTutorial()
    {
        // Checking the tutorial count based on the completed level.
        if (RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1 && RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
        {
            // Asks the tutorial manager to load any tutorial tied to this screen state and level;
            // CURRENT_TUTORIAL is read right after.
            RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UI_STATE, RYGamePlayer.SharedInstance().CURRENT_LEVEL);

            RYTutorialDetail currentTutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
            if (currentTutorial != null)
            {
                var tutorialType = currentTutorial.TUTORIAL_TYPE;

                switch (tutorialType)
                {
                    case TutorialType.eChefEvolvAndUpgradeTutorial:
                        {
                            // The first-fail and no-replay check is repeated here, together with
                            // Bob's evolve level being at most 2 and his upgrade level being 0; if
                            // any part fails, the tutorial is ended so it does not stay pending.
                            if (currentTutorial.TUTORIAL_ID == 407)
                            {
                                int chefsEvolvLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(ChefType.eBob);
                                int chefsUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(ChefType.eBob);
                                if (chefsEvolvLevel <= 2 && chefsUpgradeLevel == 0 && RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1 && RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
                                {
                                    // The order matters. The flag blocks the back button, the
                                    // overlay is shown at full strength, the button's place is
                                    // stored, and only then does the coroutine move the button.
                                    m_isTutorialRunning = true;
                                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1f);
                                    SetUpChefUpgradeButtonTut();
                                    StartCoroutine(tutorialDisplayEvolve());
                                }
                                else
                                {
                                    RYTutorialManager.SharedInstance().EndTutorial(false);
                                }
                            }
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Must run before tutorialDisplayEvolve moves the button; OnClickTryAgain reads these two
    /// fields to put it back.
    /// </summary>
    void SetUpChefUpgradeButtonTut()
    {
        m_chefUpgradeButtonParent = m_buttonTryAgain.transform.parent;
        m_chefUpgradeButtonSiblingIndex = m_buttonTryAgain.transform.GetSiblingIndex();
    }


    IEnumerator tutorialDisplayEvolve()
    {
        // The one-second wait outlasts the button's pop-in tween, which ends at 0.6 seconds, so
        // the button is full size before it moves.
        yield return new WaitForSeconds(1);
        // Moved under the tutorial object's transform. SetParent keeps the world position by
        // default, so the button stays where it was on screen.
        m_buttonTryAgain.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
        // The pointing hand is placed at a fixed offset of 500 units below the centre and uses the
        // chef evolve button animation element.
        RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(0, -500, 0), TutorialHandAnimElements.eChefEvolvChangeBtnTeamSelection);

    }
}
