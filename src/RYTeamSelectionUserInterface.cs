/*
 * Runs the team selection dialog shown before a level. It lists the level's goals, fills five card
 * stacks with chefs grouped by ingredient type, and can show a Facebook high-score strip. When
 * play is pressed it stores the chosen chefs and opens the game scene. Entry runs in two phases:
 * OnDialogueEntryAnimationStarted lays out the panels and fills the goals and slots, then
 * OnDialogueEntryAnimationCompleted starts timed coroutines that spread the cards and, while
 * tutorial 23 is current, keep shuffling one stack under a hand pointer. The takeToGamePlay flag
 * is shared by the play, back, card, login and invite handlers, so once leaving has started they
 * take no further action. On special-event screens the chefs come from the event, level numbers
 * are stage-relative, and card shuffling is off.
 */
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;

/// <summary>
/// Overrides the RYUserInterface lifecycle hooks and forwards to their base versions.
/// OnBackButtonClick reaches its base only when no tutorial chef move or exit to gameplay is under
/// way.
/// </summary>
public class RYTeamSelectionUserInterface : RYUserInterface
{

    /// <summary>
    /// Inspector references for one goal box: its icon, its count text and the parent object that
    /// updateGoals shows or hides.
    /// </summary>
    [Serializable]
    public class UiGoalDetails
    {
        [SerializeField]
        public Image m_mainSprite;
        [SerializeField]
        public TextMeshProUGUI m_goalCount;
        [SerializeField]
        public GameObject m_parent;
    }

    [SerializeField]
    private TextMeshProUGUI m_goalsText;
    [SerializeField]
    private TextMeshProUGUI m_levelText, m_levelText1;
    [SerializeField]
    private TextMeshProUGUI m_teamSelectionText;
    [SerializeField]
    private GameObject m_goalBox1,m_goalBox2,m_goalBox3;
    [SerializeField]
    private GameObject m_teamSelectionPart;
    /// <summary>
    /// The three goal boxes, filled from index 0 upward by updateGoals. The summed recipe goal
    /// takes index 0 whenever the level has one.
    /// </summary>
    [SerializeField]
    private UiGoalDetails[] m_goalDetails = new UiGoalDetails[3];
    /// <summary>
    /// Five stacks indexed by ingredient: 0 spices, 1 fruits, 2 veggies, 3 milk products, 4 meat.
    /// updateAllSlots fills them in this order, selectedChefs reads them in it, and the level 3
    /// tutorial targets stack 2.
    /// </summary>
    [SerializeField]
    private RYCardsStack[] m_cardStacks = new RYCardsStack[5];

    [SerializeField]
    private RectTransform m_goldenCrown;

    [SerializeField]
    private RectTransform m_titlePanelTrans;
    [SerializeField]
    private RectTransform m_bgPanelTrans;
    [SerializeField]
    private RectTransform m_goalHolderTrans;
    [SerializeField]
    private UnityEngine.UI.Image m_goalHolderImage;
    [SerializeField]
    private TextMeshProUGUI m_goalHolderText;
    [SerializeField]
    private RectTransform m_teamSelectionPartTrans;
    [SerializeField]
    private RectTransform m_rustleUpBtnTrans;
    [SerializeField]
    private GameObject m_highEndGoalPanel;
    [SerializeField]
    private GameObject m_goalHolderNewDesign;
    [SerializeField]
    private TextMeshProUGUI m_highEndgoalHolderText;
    [SerializeField]
    private TextMeshProUGUI m_highEndgoalDescText;

    [SerializeField]
    private TextMeshProUGUI m_highEndgoalHolderTextNewDesign;
    [SerializeField]
    private TextMeshProUGUI m_highEndgoalDescTextNewDesign;

    

    [SerializeField]
    private RYContextGoalSpine m_contextGoalSpine;
    [SerializeField]
    private RYContextGoalSpine m_contextGoalSpineNewDesign;
    [SerializeField]
    private RYSpineUISocialGift m_spineUISocialGift;

    [SerializeField]
    private RectTransform m_mainParentPanel;
    [SerializeField]
    private GameObject m_stageNumberBG;
    [SerializeField]
    private TextMeshProUGUI m_stageText;
    [SerializeField]
    private TextMeshProUGUI m_levelNumberText;
    [SerializeField]
    private TextMeshProUGUI m_playText;
    [SerializeField]
    private TextMeshProUGUI m_highScoreText;
    [SerializeField]
    private TextMeshProUGUI m_goalsHighEndText;

    /**************** HighScore ****************/
    [SerializeField]
    private GameObject m_loginButton;
    [SerializeField]
    private GameObject m_loadingObjOuter;
    [SerializeField]
    private GameObject m_loadingObjInner;
    [SerializeField]
    private GameObject m_inviteContentOuter;
    [SerializeField]
    private GameObject m_inviteContentInner;
    [SerializeField]
    private GameObject m_inviteButton;
    [SerializeField]
    private RYUIScreenHighScoreCell m_highScoreCellPrefab;
    [SerializeField]
    private ScrollRect m_scrollRect;
    [SerializeField]
    private HorizontalLayoutGroup m_horizontalLayoutGroup;
    [SerializeField]
    private RectTransform m_highScoreCellMainParent;
    [SerializeField]
    private RectTransform m_highScoreCellParentPanel;
    [SerializeField]
    private RectTransform m_border;
    [SerializeField]
    private GameObject m_inviteButtonContentHolder;
    [SerializeField]
    private GameObject m_socialMainObject;
    [SerializeField]
    private TextMeshProUGUI m_connectText;
    [SerializeField]
    private TextMeshProUGUI m_playwithFriendsText, m_inviteTextOuter, m_inviteTextInner;
    /// <summary>
    /// True while the invite spinner runs. OnClickFacebookLogin and OnClickFBInviteButton ignore
    /// taps until EnableLoading(false) clears it.
    /// </summary>
    private bool m_isLoadingEnabled = false;
    [SerializeField]
    private Image m_highScoreloading;
    [SerializeField]
    private Image m_titlePanelImage;
    [SerializeField]
    private Image m_BGPanelImage;
    [SerializeField]
    private TextMeshProUGUI m_UserDDAFactorText;
    [SerializeField]
    private TextMeshProUGUI m_MaxAttemptText;
    [SerializeField]
    private TextMeshProUGUI m_UserTypeText;

    /// <summary>
    /// Leaderboard cells built by CreateCells, in rank order. Index 0 is rank 1 and receives the
    /// golden crown.
    /// </summary>
    private List<RYUIScreenHighScoreCell> m_highScoreCellList = new List<RYUIScreenHighScoreCell>();
    /// <summary>
    /// The crown's parent before SetInviteButtonPosition first moves it into a cell. It is captured
    /// only once so that ClearAllFriendsCell can always return the crown to its original place.
    /// </summary>
    private Transform m_goldenCrownOriginalParent;
    [SerializeField]
    private RectTransform mHighScoreBGPanel, mSocialBGPanel, mHighScoreBorder, mSocialObjBorder, mPlayWithFriendsRect, mButtonConnect;
    /// <summary>
    /// Reset on every UpdateDetails call. It is set only when the level map opened this dialog with
    /// a true flag, and in that case a back press also runs the level map's PrePointerChecks.
    /// </summary>
    private bool m_isFromAutoPopUp = false;
    /**************** HighScore ****************/

    [SerializeField]
    private GameObject mTutorialHand;
    /// <summary>
    /// The stack that the tutorial 23 hand pointer works on, or -1 when there is none. It is reset
    /// on each entry.
    /// </summary>
    private int mCardStackSelectedForTutorial = -1;
    /// <summary>
    /// Becomes true once the dialog is leaving for gameplay. From then on shuffles, back, play,
    /// login and invite are ignored, and OnDialogueExitAnimationCompleted opens the game scene.
    /// </summary>
    private bool takeToGamePlay = false;

    /// <summary>
    /// Per-ingredient card lists filled by addChefToTheSlot. They are cleared before every rebuild
    /// and after exit so that cards are never added twice.
    /// </summary>
    private List<RYChefCard> m_bracolliCardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_meatCardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_cheeseCardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_spiceardSlot = new List<RYChefCard>();
    private List<RYChefCard> m_strawberryCardSlot = new List<RYChefCard>();

    /// <summary>
    /// True while the level 3 tutorial chef flies to stack 2. OnBackButtonClick does nothing during
    /// that time.
    /// </summary>
    private bool m_tutorialAnimating = false;

    [SerializeField]
    private GameObject m_playButtonPart;

    /// <summary>
    /// GameEventManager raises this. A false status rebuilds the stacks from the current chef data
    /// through RefreshSlots.
    /// </summary>
    private void OnSubscriptionInfoUIEnabled(bool status)
    {
        if (status == false)
        {
            RefreshSlots();
        }
    }

    /// <summary>
    /// Runs only while tutorial 23 is current. It hides the social strip and the play button,
    /// points the hand at the first stack that holds more than one card, and shuffles that stack
    /// once per second. The hidden controls come back once the tutorial is no longer current.
    /// </summary>
    private IEnumerator AnimateFlippingAnimation()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            int tid = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID;
            if (tid == 23)
            {
                // Four short waits before a stack is picked. tutorialFlow has already waited one
                // second and shown the tutorial by this point.
                yield return RYConstants.kPointOneSeconds;
                yield return RYConstants.kPointOneSeconds;
                yield return RYConstants.kPointOneSeconds;
                yield return RYConstants.kPointOneSeconds;

                int totalStacksWithMultipleCards = 0;
                for(int i =0; i < m_cardStacks.Length; i++)
                {
                    if (m_cardStacks[i].TOTAL_CARDS > 1)
                    {
                        totalStacksWithMultipleCards++;
                    }
                }

                // Both branches pick the lowest-index stack whose TOTAL_CARDS is above 1. The
                // value stays -1 when no stack qualifies, and then no hand is shown.
                int cardStackIndexToShuffle = -1;
                if (totalStacksWithMultipleCards > 1)
                {
                    for (int i = 0; i < m_cardStacks.Length; i++)
                    {
                        if (m_cardStacks[i].TOTAL_CARDS > 1)
                        {
                            cardStackIndexToShuffle = i;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < m_cardStacks.Length; i++)
                    {
                        if (m_cardStacks[i].TOTAL_CARDS > 1)
                        {
                            cardStackIndexToShuffle = i;
                            break;
                        }
                    }
                }

                // turn off social stuffs and rustle up button
                bool wasSocialSectionActive = false;
                // Recorded before hiding, so that the social strip is restored only if it was
                // visible. The rustle-up button is restored either way.
                if (m_socialMainObject.activeSelf == true)
                {
                    wasSocialSectionActive = true;
                }

                m_socialMainObject.SetActive(false);
                m_rustleUpBtnTrans.gameObject.SetActive(false);
                if (cardStackIndexToShuffle > -1)
                {
                    mCardStackSelectedForTutorial = cardStackIndexToShuffle;
                    // The stack's most recently unlocked chef. The loop below uses it as its stop
                    // condition.
                    int latestChefId = m_cardStacks[cardStackIndexToShuffle].GetRecentlyUnlockedChefId();
                    mTutorialHand.gameObject.transform.position = m_cardStacks[cardStackIndexToShuffle].gameObject.transform.position;
                    mTutorialHand.gameObject.SetActive(true);
                    bool canAnimateHand = true;

                    // Once per second while the dialog object is active, the hand pulses and the
                    // stack is shuffled. After tutorial 23 stops being current, the controls are
                    // shown again, but the loop ends only when the stack's SELECTED_CHEF_ID equals
                    // latestChefId. Until then shuffling continues.
                    while (gameObject.activeSelf)
                    {
                        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 23)
                        {
                            canAnimateHand = true;
                        }
                        else
                        {
                            canAnimateHand = false;
                        }
                        if (canAnimateHand == false)
                        {
                            // turn back social stuffs and rustle up button
                            if (wasSocialSectionActive == true)
                            {
                                m_socialMainObject.SetActive(true);
                            }
                            m_rustleUpBtnTrans.gameObject.SetActive(true);
                            if (latestChefId == m_cardStacks[cardStackIndexToShuffle].SELECTED_CHEF_ID)
                            {
                                break;
                            }
                        }
                        mTutorialHand.transform.DOPunchScale(Vector3.one * -0.1f, 0.8f, 0, 1f).SetRelative();
                        // onCardStackClick checks SHUFFLING and takeToGamePlay. A tick that lands
                        // mid-shuffle, or after play was pressed, therefore only sets the
                        // analytics flag.
                        onCardStackClick(cardStackIndexToShuffle);
                        yield return RYConstants.kOneSeconds;
                    }
                    mTutorialHand.SetActive(false);
                }

                // turn back social stuffs and rustle up button
                if (wasSocialSectionActive == true)
                {
                    m_socialMainObject.SetActive(true);
                }
                m_rustleUpBtnTrans.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Handler for EventTutorialDialogAnimationCompleted. It stops the pulsing tutorial dialog and
    /// grows the play button back to full size, undoing the zero scale set on entry for levels 2
    /// and 3.
    /// </summary>
    private void tutorialDialogAnimationComplete()
    {
        if (gameObject.activeSelf)
        {
            RYUserInterfaceManager.SharedInstance().mTutorials.animatePlusatingDialog(false);
            ScaleUpButton();
        }
    }

    private void OnDisable()
    {
        // Mirrors OnEnable so that a hidden dialog no longer reacts to these events.
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= tutorialDialogAnimationComplete;
        GameEventManager.Instance.SubscriptionInfoUIEnable -= OnSubscriptionInfoUIEnabled;
    }

    /// <summary>
    /// Each handler is removed before it is added, so repeated enables leave exactly one
    /// subscription per event.
    /// </summary>
    private void OnEnable()
    {
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= tutorialDialogAnimationComplete;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted += tutorialDialogAnimationComplete;
        GameEventManager.Instance.SubscriptionInfoUIEnable -= OnSubscriptionInfoUIEnabled;
        GameEventManager.Instance.SubscriptionInfoUIEnable += OnSubscriptionInfoUIEnabled;
    }

    /// <summary>
    /// Resets the per-visit state and fills the dialog as its entry animation starts.
    /// updateAllSlots must run before clubAllCards and positionTeamSelectionText, because both read
    /// the stacks it initialises.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        // Hides any spinner left from an earlier visit. DisplayLeaderBoard starts it again if the
        // leaderboard is requested.
        EnableHighScoreLoading(false);
        // for tutorial
        mCardStackSelectedForTutorial = -1;

        // for tutorial
        m_UserDDAFactorText.gameObject.SetActive(false);
        m_MaxAttemptText.gameObject.SetActive(false);
        m_UserTypeText.gameObject.SetActive(false);

        m_inviteTextOuter.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");
        m_inviteTextInner.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");

        // The play text gets the black-border material, with Chinese, Japanese and Simplified
        // Chinese passed to SetTextMat as the forced-language list.
        List<Languages> forcedFaceArialLanguages = new List<Languages>();
        forcedFaceArialLanguages.Add(Languages.eChinese);
        forcedFaceArialLanguages.Add(Languages.eJapanese);
        forcedFaceArialLanguages.Add(Languages.eSimplifiedChinese);

        RYLocalizationManager.SharedInstance().SetTextMat(m_playText, FontMatType.eBlackBorder, forcedFaceArialLanguages);

        SetUpUIAlignments();
        // Default for crown
        m_goldenCrown.localScale = Vector3.zero;
        // The crown stays hidden at scale zero until SetInviteButtonPosition attaches it to the
        // first leaderboard cell and scales it up.
        m_goldenCrown.gameObject.SetActive(false);

        // On levels 2 and 3 the play button starts at scale zero and grows when the tutorial
        // dialog finishes animating. Any running scaleDownButton tween, which carries the id
        // rustleUpButtonAnim, is killed first so it cannot shrink the button after the new scale
        // is set.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2 || RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3)
        {
            DOTween.Kill("rustleUpButtonAnim", false);
            m_playButtonPart.transform.localScale = Vector3.zero;
        }
        else
        {
            DOTween.Kill("rustleUpButtonAnim", false);
            m_playButtonPart.transform.localScale = Vector3.one;
        }

        // Clears the exit flag and slot lists from the previous visit, so a reopened dialog
        // neither starts in the leaving state nor duplicates cards.
        takeToGamePlay = false;
        m_tutorialAnimating = false;
        m_bracolliCardSlot.Clear();
        m_meatCardSlot.Clear();
        m_cheeseCardSlot.Clear();
        m_spiceardSlot.Clear();
        m_strawberryCardSlot.Clear();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01);
        // The header and the card area appear only above level 3. On lower levels only the goals
        // and the play button show.
        m_teamSelectionText.gameObject.SetActive(RYGamePlayer.SharedInstance().CURRENT_LEVEL > 3);
        m_highScoreText.text = RYLocalizationManager.SharedInstance().getLocalizedString("high_scores");
        m_playText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play");
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3)
        {
            m_teamSelectionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("team_up");
        }
        else
        {
            m_teamSelectionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("team_selection_header");
        }

        updateGoals();
        updateAllSlots();

        // The stacks are clubbed together here. spreadAllTheCardsOfStack spreads them 0.6 s after
        // the entry animation completes.
        for(int i = 0; i < 5; i++)
        {
            m_cardStacks[i].clubAllCards();
        }
        m_teamSelectionPart.SetActive(RYGamePlayer.SharedInstance().CURRENT_LEVEL > 3);
        // Placed after updateAllSlots because it reads TOTAL_CARDS from stacks 1 to 3.
        positionTeamSelectionText();

        animateGoalBoxes();
        CheckForTutorial();
        // Runs last, after CheckForTutorial has set up the tutorial for this level.
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Picks between the classic and the new layout and sets panel positions, sizes and the
    /// leaderboard section. The goal-type spine and texts are set only on the new layout.
    /// </summary>
    private void SetUpUIAlignments()
    {
        m_titlePanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUITitlePanlelSprite();
        m_BGPanelImage.sprite = RYCellDisplayManager.SharedInstance().GetUIBGPanelSprite();

        // Resets the invite spinner and hides the login, invite and leaderboard views.
        // InitializeHighScore then shows whichever of them applies.
        EnableLoading(false);
        m_horizontalLayoutGroup.spacing = 0;
        m_loginButton.SetActive(false);
        m_inviteButton.SetActive(false);
        m_scrollRect.gameObject.SetActive(false);
        // Leaderboard visibility comes from configuration for the current level. When it is shown,
        // InitializeHighScore starts either the login prompt or the leaderboard request.
        bool showLeaderBoard = RYConfigManager.SharedInstance().canShowLeaderBoard(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        if (showLeaderBoard == true)
        {
            m_socialMainObject.SetActive(true);
            InitializeHighScore();
            m_mainParentPanel.anchoredPosition = Vector2.zero;
        }
        else
        {
            m_socialMainObject.SetActive(false);
            // The classic layout moves the main panel down 110 units when there is no leaderboard.
            // The new layout below overwrites this position with -35 or -200.
            m_mainParentPanel.anchoredPosition = new Vector2(0f, -110f);
        }

        // Specific changes for Special Event
        m_titlePanelTrans.gameObject.SetActive(true);
        m_goalHolderNewDesign.SetActive(false);
        m_stageNumberBG.SetActive(false);
        m_stageText.text = string.Empty;
        m_levelNumberText.text = string.Empty;

        // Low-end devices and small-resolution screens keep the classic layout with the title
        // panel and the framed goal holder. All other devices hide the title panel and use the new
        // goal holder with an animated goal spine and a level number text.
        bool isSmallResolutionDevice = (RYUtilities.DEVICE_RESOLUTION == DeviceResolution.eSmallResolution) ? true : false;
        if (RYUtilities.IS_LOW_END || isSmallResolutionDevice)
        {
            m_titlePanelTrans.anchoredPosition = new Vector2(0, 708);
            m_bgPanelTrans.anchoredPosition = new Vector2(0, 104);
            m_bgPanelTrans.sizeDelta = new Vector2(970f, 1298f);
            m_teamSelectionText.transform.localPosition = new Vector2(0, 218);
            
            m_highEndGoalPanel.SetActive(false);

            m_goalHolderText.gameObject.SetActive(true);
            m_goalHolderImage.enabled = true;

            m_goalHolderTrans.sizeDelta = new Vector2(736, 256);
            m_goalHolderTrans.anchoredPosition = new Vector2(0, 403);

            m_teamSelectionPartTrans.anchoredPosition = new Vector2(10f, -37f);
            m_rustleUpBtnTrans.anchoredPosition = new Vector2(0, -387f);
        }
        else
        {
            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                int levelForSpecialEvents = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                if (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX > 0)
                {
                    // For stages after the first, subtracts the levels that come before the
                    // selected stage. For example, with CURRENT_LEVEL 10025, 30 levels up to the
                    // current stage and 10 in the selected stage, the result is 10025 - (30 - 10)
                    // = 10005.
                    levelForSpecialEvents = RYGamePlayer.SharedInstance().CURRENT_LEVEL - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
                }

                m_stageNumberBG.SetActive(true);
                // SELECTED_STAGE_INDEX counts from zero, so index 1 displays as Stage 2.
                m_stageText.text = RYLocalizationManager.SharedInstance().getLocalizedString("stage") + " " + (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX + 1);
                // Event levels are shown offset by 10000, so 10005 is displayed as Level 5.
                m_levelNumberText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (levelForSpecialEvents - 10000);
            }
            else
            {
                m_levelNumberText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            }
            if (showLeaderBoard)
            {
                // With the new layout the main panel sits 35 units lower when the leaderboard
                // shows and 200 units lower when it does not.
                m_mainParentPanel.anchoredPosition = new Vector2(0f, -35f);
            }
            else
            {
                m_mainParentPanel.anchoredPosition = new Vector2(0f, -200f);
            }

            m_titlePanelTrans.gameObject.SetActive(false);
            m_bgPanelTrans.anchoredPosition = new Vector2(0, 69);
            m_bgPanelTrans.sizeDelta = new Vector2(970f, 1158f);

            m_goalHolderNewDesign.SetActive(true);
            m_goalHolderImage.enabled = false;

            m_goalHolderTrans.sizeDelta = new Vector2(736, 200);
            m_goalHolderTrans.anchoredPosition = new Vector2(0, 423);

            m_highEndGoalPanel.SetActive(false);
            
            m_teamSelectionPartTrans.anchoredPosition = new Vector2(10, -6);
            m_rustleUpBtnTrans.anchoredPosition = new Vector2(0, -350f);

            // Placeholders only: every case of the switch below, including the default, overwrites
            // both values.
            string goalAnimName = "blockers";
            string goalChocolateBreadCount = "";
            // Maps the level's context goal type to a spine animation name and a localization key
            // for the goal description. Unlisted types fall back to the cooking pair.
            switch (RYGridConfigManger.Instance().GetContextGoalType())
            {
                case ContextGoalType.eCookingDishes:
                    {
                        goalAnimName = "cooking";
                        goalChocolateBreadCount = "cooking_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectYummies:
                    {
                        goalAnimName = "collectable";
                        goalChocolateBreadCount = "collectable_goal_desc";
                    }
                    break;
                case ContextGoalType.eCleanTheKitchen:
                    {
                        goalAnimName = "blockers";
                        goalChocolateBreadCount = "blocker_goal_desc";
                    }
                    break;
                case ContextGoalType.eCupCakeCollection:
                    {
                        goalAnimName = "cake";
                        goalChocolateBreadCount = "cake_goal_desc";
                    }
                    break;
                case ContextGoalType.eChickenCollection:
                    {
                        goalAnimName = "chik";
                        goalChocolateBreadCount = "chik_goal_desc";
                    }
                    break;
                case ContextGoalType.ePumpkinCollection:
                    {
                        goalAnimName = "pumpkin_fair";
                        goalChocolateBreadCount = "pumpkin_goal_desc";
                    }
                    break;
                case ContextGoalType.eChocklateCollection:
                    {
                        goalAnimName = "chocolate_fair";
                        goalChocolateBreadCount = "chocolate_goal_desc";
                    }
                    break;
                case ContextGoalType.eHiddenCollection:
                    {
                        goalAnimName = "candy";
                        goalChocolateBreadCount = "candy_goal_desc";
                    }
                    break;
                case ContextGoalType.eBlueBerryCollection:
                    {
                        goalAnimName = "blueberry_fair";
                        goalChocolateBreadCount = "blueberry_goal_desc";
                    }
                    break;
                case ContextGoalType.ePizzaCollection:
                    {
                        goalAnimName = "pizza";
                        goalChocolateBreadCount = "pizza_goal_desc";
                    }
                    break;
                case ContextGoalType.eCookies:
                    {
                        goalAnimName = "cookie";
                        goalChocolateBreadCount = "cookie_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectCrabs:
                    {
                        goalAnimName = "carb_collected";
                        goalChocolateBreadCount = "crab_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectWobblyJellies:
                    {
                        goalAnimName = "wobblee_play";
                        goalChocolateBreadCount = "wobbly_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectDonuts:
                    {
                        goalAnimName = "donut_collected";
                        goalChocolateBreadCount = "donut_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectGroceryBags:
                    {
                        goalAnimName = "grocery";
                        goalChocolateBreadCount = "grocery_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectBreadSlices:
                    {
                        goalAnimName = "bread_collected";
                        goalChocolateBreadCount = "bread_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectPopcornBoxes:
                    {
                        goalAnimName = "popcorn";
                        goalChocolateBreadCount = "popcorn_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectJamJars:
                    {
                        goalAnimName = "jar";
                        goalChocolateBreadCount = "jamjar_goal_desc";
                    }
                    break;
                case ContextGoalType.eCollectMussels:
                    {
                        goalAnimName = "mussels";
                        goalChocolateBreadCount = "mussels_goal_desc";
                    }
                    break;
                default:
                    {
                        goalAnimName = "cooking";
                        goalChocolateBreadCount = "cooking_goal_desc";
                    }
                    break;
            }
            m_highEndgoalDescTextNewDesign.text = RYLocalizationManager.SharedInstance().getLocalizedString(goalChocolateBreadCount);
            m_highEndgoalHolderTextNewDesign.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals");
            // The spine is configured for the animation name before that animation is played.
            m_contextGoalSpineNewDesign.AssignContextGoalUIProperties(goalAnimName);
            m_contextGoalSpineNewDesign.PlayAnimation(goalAnimName);
        }
    }

    /// <summary>
    /// Grows the play button back to full scale over 0.3 s. It has no tween id, so the DOTween.Kill
    /// calls on entry do not stop it.
    /// </summary>
    private void ScaleUpButton()
    {
        m_playButtonPart.transform.DOScale(Vector3.one, 0.3f);
    }
    /// <summary>
    /// From() makes each goal parent start at zero scale and bounce out to its current scale. All
    /// three parents are tweened, including the ones updateGoals left inactive.
    /// </summary>
    private void animateGoalBoxes()
    {
        for(int i = 0; i < 3; i++)
        {
            m_goalDetails[i].m_parent.transform.DOScale(Vector3.zero, 0.2f).From().SetEase(Ease.OutBounce);
        }
    }

    /// <summary>
    /// Asks the tutorial manager to start any tutorial for this dialog state and level, and sets
    /// the pulsing dialog to off.
    /// </summary>
    private void CheckForTutorial()
    {
        RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.TeamSelectionWithGoal, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        RYUserInterfaceManager.SharedInstance().mTutorials.animatePlusatingDialog(false);
    }

    /// <summary>
    /// After the entry animation, pops up the cards above level 3, then starts the timed card and
    /// tutorial coroutines.
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL > 3)
        {
            // Cards are squashed to zero height so that animateStack can pop them up. At level 3
            // and below the card area is hidden, so this step is skipped.
            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].gameObject.transform.localScale = new Vector3(1, 0, 1);
            }
            popUpAllCards();
        }
        // The three coroutines run side by side: cards spread at 0.6 s, new-chef animations start
        // at 0.8 s, and the tutorial appears after 1 s.
        StartCoroutine(spreadAllTheCardsOfStack());
        StartCoroutine(newChefUnlockedAnimation());
        StartCoroutine(tutorialFlow());
        base.OnDialogueEntryAnimationCompleted();
    }

    /// <summary>
    /// Waits 0.8 s, after the spread has started, then lets each stack play its new-unlock
    /// animation.
    /// </summary>
    private IEnumerator newChefUnlockedAnimation()
    {
        yield return new WaitForSeconds(0.8f);
        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].showNewUnlockedChefAnimation();
        }
    }

    /// <summary>
    /// Waits 0.6 s, then fans out every stack's cards after the clubbing done on entry.
    /// </summary>
    private IEnumerator spreadAllTheCardsOfStack()
    {
        yield return new WaitForSeconds(0.6f);
        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].spreadAllCards();
        }
    }

    /// <summary>
    /// Does nothing unless a tutorial is current. For tutorial 23 the play button and social strip
    /// are hidden at once, before the one-second wait, so they cannot be tapped before the hand
    /// appears.
    /// </summary>
    private IEnumerator tutorialFlow()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 23)
            {
                m_rustleUpBtnTrans.gameObject.SetActive(false);
                m_socialMainObject.gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(1);
            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
            // Started after DisplayTheCurrentTutorial. AnimateFlippingAnimation checks the
            // tutorial id again and only acts for tutorial 23.
            StartCoroutine(AnimateFlippingAnimation());
        }
    }
    /// <summary>
    /// Runs each stack's pop-up animation. Callers first squash the stacks to zero height.
    /// </summary>
    private void popUpAllCards()
    {
        for (int i = 0; i < 5; i++)
        {
            m_cardStacks[i].animateStack();
        }
    }

    /// <summary>
    /// Writes the level label and fills up to three goal boxes from GOAL_DETAILS, then positions
    /// the boxes by how many were filled. Any exception is caught and only logged, so the boxes
    /// stay as far as setup got.
    /// </summary>
    private void updateGoals()
    {
        try
        {
            RYLocalizationManager.SharedInstance().SetTextMat(m_levelText, FontMatType.eTitleMat);
            m_goalsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals");
            m_goalsHighEndText.text = RYLocalizationManager.SharedInstance().getLocalizedString("goals");

            if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                int levelForSpecialEvents = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                if (RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX > 0)
                {
                    levelForSpecialEvents = RYGamePlayer.SharedInstance().CURRENT_LEVEL - (RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage() - RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
                }

                // Same stage-relative level and 10000 offset as in SetUpUIAlignments. Both level
                // labels show the same text.
                m_levelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (levelForSpecialEvents - 10000);
                m_levelText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + (levelForSpecialEvents - 10000);
            }
            else
            {
                m_levelText.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL;
                m_levelText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("level") + " " + RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            }

            List<GoalDetail> goals = RYGamePlayer.SharedInstance().GOAL_DETAILS;
            int goalUiIndex = 0;
            for (int i = 0; i < 3; i++)
            {
                // All three goal boxes start hidden. Only the ones filled below are shown again.
                m_goalDetails[i].m_parent.SetActive(false);
            }
            // Recipe goals are summed into one count shown in the first box. For example, recipe
            // goals of 3 and 2 plus one other goal of 10 show recipe 5 in box 0 and the other
            // goal, 10, in box 1.
            int recipePanelCount = 0;
            for (int i = 0; i < goals.Count; i++)
            {
                if (goals[i].GOAL_TYPE == GoalType.eRecipe)
                {
                    recipePanelCount += goals[i].COUNT;
                }
            }

            if (recipePanelCount > 0)
            {
                m_goalDetails[0].m_parent.SetActive(true);
                // The recipe icon uses subtype 0 and the current level's ingredient set.
                m_goalDetails[goalUiIndex].m_mainSprite.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eRecipe, 0, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                m_goalDetails[goalUiIndex].m_goalCount.text = recipePanelCount + "";
                goalUiIndex++;
            }

            for (int i = 0; i < goals.Count; i++)
            {
                // Non-recipe goals with a zero count are skipped, and each remaining goal takes
                // the next free box.
                if (goals[i].COUNT > 0 && goals[i].GOAL_TYPE != GoalType.eRecipe)
                {
                    m_goalDetails[goalUiIndex].m_parent.SetActive(true);
                    m_goalDetails[goalUiIndex].m_mainSprite.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(goals[i].GOAL_TYPE, goals[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                    m_goalDetails[goalUiIndex].m_goalCount.text = goals[i].COUNT + "";
                    goalUiIndex++;
                }
            }

            m_goalBox1.gameObject.SetActive(true);
            m_goalBox2.gameObject.SetActive(true);
            m_goalBox3.gameObject.SetActive(true);

            // Boxes are centred by count: three at x -200, 0 and 200; two at -80 and 80 with the
            // third hidden; one at 0 with the others hidden. With no goals, none of the branches
            // runs, so all three boxes stay active at their earlier positions.
            if (goalUiIndex == 3)
            {
                m_goalBox1.transform.localPosition = new Vector3(-200, m_goalBox1.transform.localPosition.y);
                m_goalBox2.transform.localPosition = new Vector3(0, m_goalBox2.transform.localPosition.y);
                m_goalBox3.transform.localPosition = new Vector3(200, m_goalBox3.transform.localPosition.y);
            }
            else if (goalUiIndex == 2)
            {
                m_goalBox1.transform.localPosition = new Vector3(-80, m_goalBox1.transform.localPosition.y);
                m_goalBox2.transform.localPosition = new Vector3(80, m_goalBox2.transform.localPosition.y);
                m_goalBox3.gameObject.SetActive(false);
            }
            else if(goalUiIndex == 1)
            {
                m_goalBox1.transform.localPosition = new Vector3(0, m_goalBox1.transform.localPosition.y);
                m_goalBox2.gameObject.SetActive(false);
                m_goalBox3.gameObject.SetActive(false);
            }
        }
        catch
        {
            RYUtilities.LogText("Almevia : Unity Reporting : RYTeamSelectionUserInterface : updateGoals : NullReferenceException");
        }
    }

    /// <summary>
    /// Rebuilds the stacks after chef data changes while the dialog is open. It clubs and then
    /// immediately spreads the cards, without the timed delays used on entry.
    /// </summary>
    public void RefreshSlots()
    {
        if (gameObject != null)
        {
            m_bracolliCardSlot.Clear();
            m_meatCardSlot.Clear();
            m_cheeseCardSlot.Clear();
            m_spiceardSlot.Clear();
            m_strawberryCardSlot.Clear();

            // reset false passes 0 to IntializeStack, whereas a normal entry passes 1.
            updateAllSlots(false);

            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].clubAllCards();
            }

            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].spreadAllCards();
            }
        }
    }

    /// <summary>
    /// Fills the per-type slot lists, then initialises each stack from its list. A type with no
    /// chef in the list gets a single card for a locked chef instead. reset is passed to
    /// IntializeStack as 1 or 0.
    /// </summary>
    private void updateAllSlots(bool reset = true)
    {
        List<int> allChefIds = RYChefDetailManager.SharedInstance().GetAllChefIds();

        List<int> unlockedChefs = new List<int>();
        if (allChefIds != null)
        {
            for (int i = 0; i < allChefIds.Count; i++)
            {
                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(allChefIds[i]))
                {
                    unlockedChefs.Add(allChefIds[i]);
                }
            }
        }

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // On special-event screens the slots come from the event's chef details rather than
            // the unlocked list. Every chef_type entry that is not -1 is placed, whether that chef
            // is unlocked or not, and entries that are not dictionaries are skipped.
            List<object> chefDetailsList = (List<object>)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eChefDetails);
            int chefDetailsListCount = chefDetailsList.Count;
            int currentId = 0;
            Dictionary<string, object> currentElement;
            List<int> youPickedTheseChefs = new List<int>();

            for (int i = 0; i < chefDetailsListCount; i++)
            {
                currentElement = chefDetailsList[i] as Dictionary<string, object>;
                if (currentElement != null)
                {
                    currentId = Convert.ToInt32(currentElement["chef_type"]);
                    if (currentId != -1)
                    {
                        youPickedTheseChefs.Add(currentId);
                    }
                }
            }

            for (int i = 0; i < youPickedTheseChefs.Count; i++)
            {
                // A chef's slot comes from its eIngredientType data, converted to IngredientsType.
                IngredientsType type = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(youPickedTheseChefs[i], ChefParam.eIngredientType));
                addChefToTheSlot(youPickedTheseChefs[i], type);
            }
        }
        else
        {
            for (int i = 0; i < unlockedChefs.Count; i++)
            {
                IngredientsType type = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(unlockedChefs[i], ChefParam.eIngredientType));
                addChefToTheSlot(unlockedChefs[i], type);
            }
        }

        // sorted all the non unlocked chefs
        List<int> lockedChefs = new List<int>();

        if (allChefIds != null)
        {
            for (int i = 0; i < allChefIds.Count; i++)
            {
                if (!RYChefDetailManager.SharedInstance().IsCharacterUnlocked(allChefIds[i]))
                {
                    lockedChefs.Add(allChefIds[i]);
                }
            }
        }

        // Holds one locked chef id per entry of ingredientTypes, in that array's order, with -1
        // for a type that has no locked chef.
        List<int> selectedToBeDisplayedLocked = new List<int>();

        // The order is meat, fruits, veggies, milk products, spices. Index 0 therefore feeds stack
        // 4 and index 4 feeds stack 0 in the calls below.
        IngredientsType[] ingredientTypes = new IngredientsType[] { IngredientsType.eMeat, IngredientsType.eFruits, IngredientsType.eVeggies, IngredientsType.eMilkProducts, IngredientsType.eSpices };

        for (int i = 0; i < ingredientTypes.Length; i++)
        {
            List<int> filteredChefInds = new List<int>();
            for (int j = 0; j < lockedChefs.Count; ++j)
            {
                IngredientsType type = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(lockedChefs[j], ChefParam.eIngredientType));
                if(type == ingredientTypes[i])
                {
                    filteredChefInds.Add(lockedChefs[j]);
                }
            }

            // Stays -1 when no locked chef has this type. The value is used only when that type
            // also has no chef card in its slot list.
            int toBeaddedChefId = -1;
            if (filteredChefInds.Count > 0)
            {
                for (int j = filteredChefInds.Count - 1; j >= 0; j--)
                {
                    IngredientsType firstElementType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(filteredChefInds[j], ChefParam.eIngredientType));
                    int firstElementUnlockLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(filteredChefInds[j], ChefParam.eChefUnlockLevel));
                    toBeaddedChefId = filteredChefInds[j];
                    for (int k = j - 1; k >= 0; k--)
                    {
                        IngredientsType secondElementType = (IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(filteredChefInds[k], ChefParam.eIngredientType));
                        int secondElementUnlockLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(filteredChefInds[k], ChefParam.eChefUnlockLevel));
                        if (firstElementType == secondElementType && secondElementUnlockLevel < firstElementUnlockLevel)
                        {
                            toBeaddedChefId = filteredChefInds[k];
                        }
                    }
                }
            }

            selectedToBeDisplayedLocked.Add(toBeaddedChefId);
        }

        // Each stack gets its real card list when that list is non-empty, and otherwise a single
        // card built from the locked chef picked above. The count argument is always the real list
        // size, so it is 0 when the placeholder card is passed.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            List<int> allowedChefTypes = RYSpecialEventDetailManager.SharedInstance().GetAvailableChefsToUse();

            int allowedChefTypesCount = allowedChefTypes.Count;

            // Indexed like m_cardStacks, from 0 spices to 4 meat. In events a type's flag stays
            // true only when none of the event's allowed chefs has that type; outside events the
            // flag passed is always false.
            bool[] enableTutorialButton = { true, true, true, true, true };

            for (int i = 0; i < allowedChefTypesCount; i++)
            {
                switch ((IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(allowedChefTypes[i], ChefParam.eIngredientType)))
                {
                    case IngredientsType.eSpices:
                        enableTutorialButton[0] = false;
                        break;
                    case IngredientsType.eFruits:
                        enableTutorialButton[1] = false;
                        break;
                    case IngredientsType.eVeggies:
                        enableTutorialButton[2] = false;
                        break;
                    case IngredientsType.eMilkProducts:
                        enableTutorialButton[3] = false;
                        break;
                    case IngredientsType.eMeat:
                        enableTutorialButton[4] = false;
                        break;
                }
            }

            m_cardStacks[4].IntializeStack((m_meatCardSlot.Count > 0) ? m_meatCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[0], IngredientsType.eMeat) }, m_meatCardSlot.Count, IngredientsType.eMeat, (reset ? 1 : 0), enableTutorialButton[4]);
            m_cardStacks[1].IntializeStack((m_strawberryCardSlot.Count > 0) ? m_strawberryCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[1], IngredientsType.eFruits) }, m_strawberryCardSlot.Count, IngredientsType.eFruits, (reset ? 1 : 0), enableTutorialButton[1]);
            m_cardStacks[2].IntializeStack((m_bracolliCardSlot.Count > 0) ? m_bracolliCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[2], IngredientsType.eVeggies) }, m_bracolliCardSlot.Count, IngredientsType.eVeggies, (reset ? 1 : 0), enableTutorialButton[2]);
            m_cardStacks[3].IntializeStack((m_cheeseCardSlot.Count > 0) ? m_cheeseCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[3], IngredientsType.eMilkProducts) }, m_cheeseCardSlot.Count, IngredientsType.eMilkProducts, (reset ? 1 : 0), enableTutorialButton[3]);
            m_cardStacks[0].IntializeStack((m_spiceardSlot.Count > 0) ? m_spiceardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[4], IngredientsType.eSpices) }, m_spiceardSlot.Count, IngredientsType.eSpices, (reset ? 1 : 0), enableTutorialButton[0]);

        }
        else
        {
            m_cardStacks[4].IntializeStack((m_meatCardSlot.Count > 0) ? m_meatCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[0], IngredientsType.eMeat) }, m_meatCardSlot.Count, IngredientsType.eMeat, (reset ? 1 : 0), false);
            m_cardStacks[1].IntializeStack((m_strawberryCardSlot.Count > 0) ? m_strawberryCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[1], IngredientsType.eFruits) }, m_strawberryCardSlot.Count, IngredientsType.eFruits, (reset ? 1 : 0), false);
            m_cardStacks[2].IntializeStack((m_bracolliCardSlot.Count > 0) ? m_bracolliCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[2], IngredientsType.eVeggies) }, m_bracolliCardSlot.Count, IngredientsType.eVeggies, (reset ? 1 : 0), false);
            m_cardStacks[3].IntializeStack((m_cheeseCardSlot.Count > 0) ? m_cheeseCardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[3], IngredientsType.eMilkProducts) }, m_cheeseCardSlot.Count, IngredientsType.eMilkProducts, (reset ? 1 : 0), false);
            m_cardStacks[0].IntializeStack((m_spiceardSlot.Count > 0) ? m_spiceardSlot : new List<RYChefCard>() { createCardById(selectedToBeDisplayedLocked[4], IngredientsType.eSpices) }, m_spiceardSlot.Count, IngredientsType.eSpices, (reset ? 1 : 0), false);
        }

    }

    /// <summary>
    /// Builds a card for one chef without adding it to any slot. The card holds the localized chef
    /// name, the player's evolve level for that chef, the booster range read from upgrade data at
    /// the player's upgrade and evolve levels, and the booster kind.
    /// </summary>
    private RYChefCard createCardById(int chefId, IngredientsType inType)
    {
        string cheafName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName) as string;
	
        //Check if the chef is an evolution or normal
        int chefEvolutionLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        int chefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
        int mulValue = RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, chefUpgradeLevel, chefEvolutionLevel);
        int boosterType = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eBoosterType));
        IngredientBoosters boosterEnum;
        // Booster data 1 to 12 maps to a booster kind. Both 0 and any value outside that range
        // give eNone.
        switch (boosterType)
        {
            case 0:
                boosterEnum = IngredientBoosters.eNone;
                break;
            case 1:
                boosterEnum = IngredientBoosters.eHorizontalBooster;
                break;
            case 2:
                boosterEnum = IngredientBoosters.eVerticalBooster;
                break;
            case 3:
                boosterEnum = IngredientBoosters.eConverterBooster;
                break;
            case 4:
                boosterEnum = IngredientBoosters.e3MovesBooster;
                break;
            case 5:
                boosterEnum = IngredientBoosters.eBomberBooster;
                break;
            case 6:
                boosterEnum = IngredientBoosters.eCrossBlaster;
                break;
            case 7:
                boosterEnum = IngredientBoosters.eMultipleIngredientConverter;
                break;
            case 8:
                boosterEnum = IngredientBoosters.ePestBuster;
                break;
            case 9:
                boosterEnum = IngredientBoosters.eExtraMatchBooster;
                break;
            case 10:
                boosterEnum = IngredientBoosters.eIngredientRotator;
                break;
            case 11:
                boosterEnum = IngredientBoosters.eDiagonalBooster;
                break;
            case 12:
                boosterEnum = IngredientBoosters.eMagicalHatBooster;
                break;
            default:
                boosterEnum = IngredientBoosters.eNone;
                break;
        }
        RYChefCard tmpCard = new RYChefCard(chefId, RYLocalizationManager.SharedInstance().getLocalizedString(cheafName), chefEvolutionLevel, boosterEnum, inType, mulValue);
        return tmpCard;
    }

    /// <summary>
    /// Builds the same card as createCardById and appends it to the slot list for inType. An
    /// ingredient type outside the five listed cases is not added to any list.
    /// </summary>
    private void addChefToTheSlot(int chefId, IngredientsType inType, bool lockedChef = false)
    {
        string cheafName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName) as string;
	
        //Check if the chef is an evolution or normal
        int chefEvolutionLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)chefId);
        int chefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)chefId);
        int mulValue = RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefId, ChefParam.eBoosterRange, chefUpgradeLevel, chefEvolutionLevel);

        int boosterType = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eBoosterType));
        IngredientBoosters boosterEnum;
        switch(boosterType)
        {
            case 0:
                boosterEnum = IngredientBoosters.eNone;
                break;
            case 1:
                boosterEnum = IngredientBoosters.eHorizontalBooster;
                break;
            case 2:
                boosterEnum = IngredientBoosters.eVerticalBooster;
                break;
            case 3:
                boosterEnum = IngredientBoosters.eConverterBooster;
                break;
            case 4:
                boosterEnum = IngredientBoosters.e3MovesBooster;
                break;
            case 5:
                boosterEnum = IngredientBoosters.eBomberBooster;
                break;
            case 6:
                boosterEnum = IngredientBoosters.eCrossBlaster;
                break;
            case 7:
                boosterEnum = IngredientBoosters.eMultipleIngredientConverter;
                break;
            case 8:
                boosterEnum = IngredientBoosters.ePestBuster;
                break;
            case 9:
                boosterEnum = IngredientBoosters.eExtraMatchBooster;
                break;
            case 10:
                boosterEnum = IngredientBoosters.eIngredientRotator;
                break;
            case 11:
                boosterEnum = IngredientBoosters.eDiagonalBooster;
                break;
            case 12:
                boosterEnum = IngredientBoosters.eMagicalHatBooster;
                break;
            default:
                boosterEnum = IngredientBoosters.eNone;
                break;
        }
        RYChefCard tmpCard = new RYChefCard(chefId, RYLocalizationManager.SharedInstance().getLocalizedString(cheafName), chefEvolutionLevel, boosterEnum, inType, mulValue);

        switch (inType)
        {
            case IngredientsType.eFruits:
                m_strawberryCardSlot.Add(tmpCard);
                break;
            case IngredientsType.eMeat:
                m_meatCardSlot.Add(tmpCard);
                break;
            case IngredientsType.eMilkProducts:
                m_cheeseCardSlot.Add(tmpCard);
                break;
            case IngredientsType.eSpices:
                m_spiceardSlot.Add(tmpCard);
                break;
            case IngredientsType.eVeggies:
                m_bracolliCardSlot.Add(tmpCard);
                break;
        }
    }

    /// <summary>
    /// Shuffles the tapped stack unless it is already shuffling or the dialog is leaving. On
    /// special-event screens it returns at once. In the other cases the analytics team-changed flag
    /// is set, even when no shuffle starts.
    /// </summary>
    public void onCardStackClick(int index)
    {
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            return;
        }

        if (m_cardStacks[index].SHUFFLING == false && takeToGamePlay == false)
        {
            m_cardStacks[index].Shuffle((int id) =>
            {
            });
        }

        RYAnalyticsEventManager.SharedInstance().m_isChefTeamChanged = true;
    }

    /// <summary>
    /// Resets the special-event or chunk manager values for the mode in use, then switches the UI
    /// to the game scene.
    /// </summary>
    private void TakeToGamePlay()
    {
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            RYSpecialEventManager.SharedInstance().ResetValues();
        }
        else
        {
            RYChunkManager.SharedInstance().ResetValues();
        }
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene);
    }

    /// <summary>
    /// Stores the chosen chefs, then, when leaving for gameplay, switches to the game scene.
    /// selectedChefs runs before the base call and the scene switch, so the chefs are already
    /// stored when gameplay opens.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        if(takeToGamePlay)
        {
            // The gamePlay = 1 entry is attached as close-callback data before
            // base.OnDialogueExitAnimationCompleted runs.
            Dictionary<string, object> outData = new Dictionary<string, object>();
            outData.Add("gamePlay", 1);
            SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eOk, outData));
        }
        selectedChefs();
        base.OnDialogueExitAnimationCompleted();
        if(takeToGamePlay)
        {
            TakeToGamePlay();
        }

        // The slot lists are emptied only after selectedChefs has read the stacks.
        m_strawberryCardSlot.Clear();
        m_bracolliCardSlot.Clear();
        m_cheeseCardSlot.Clear();
        m_spiceardSlot.Clear();
        m_meatCardSlot.Clear();
    }

    public override void OnDialogueExitAnimationStarted()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_close_01);
        base.OnDialogueExitAnimationStarted();
    }

    /// <summary>
    /// Saves each stack's selected chef to PlayerPrefs under a per-stack key and passes the
    /// selection to RYGamePlayer. A stack whose selection is -1 is neither saved nor added to the
    /// list.
    /// </summary>
    private void selectedChefs()
    {
        List<int> chefIds = new List<int>();
        for (int i = 0; i < 5; i++)
        {
            int chefId = m_cardStacks[i].SELECTED_CHEF_ID;
            switch (i)
            {
                // Key per stack index: 4 pink_chef, 2 green_chef, 1 red_chef, 3 yellow_chef, 0
                // brown_chef. Keys already stored stay unchanged for stacks reporting -1.
                case 4:
                    if (chefId != -1)
                    {
                        PlayerPrefs.SetInt("pink_chef", chefId);
                    }
                    break;
                case 2:
                    if (chefId != -1)
                    {
                        PlayerPrefs.SetInt("green_chef", chefId);
                    }
                    break;
                case 1:
                    if (chefId != -1)
                    {
                        PlayerPrefs.SetInt("red_chef", chefId);
                    }
                    break;
                case 3:
                    if (chefId != -1)
                    {
                        PlayerPrefs.SetInt("yellow_chef", chefId);
                    }
                    break;
                case 0:
                    if (chefId != -1)
                    {
                        PlayerPrefs.SetInt("brown_chef", chefId);
                    }
                    break;
            }
            if (chefId != -1)
            {
                chefIds.Add(chefId);
            }
        }

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // Events use the event's allowed chefs, passed with true, instead of the on-screen
            // selection. PlayerPrefs is still written above.
            RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(RYSpecialEventDetailManager.SharedInstance().GetAvailableChefsToUse(), true);
        }
        else
        {
            RYGamePlayer.SharedInstance().UpdateCurrentLevelChefs(chefIds);
        }
    }

    /// <summary>
    /// Ignored during the level 3 chef move and after play was pressed. Otherwise every stack stops
    /// shuffling and the tutorial ends before the dialog closes.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if(m_tutorialAnimating == false && takeToGamePlay == false)
        {
            if (m_isFromAutoPopUp == true)
            {
                RYLevelMapScreen screen = null;
                try
                {
                    // The lookup and cast throw when no level map is in the hierarchy. The empty
                    // catch leaves screen null, so PrePointerChecks is then skipped.
                    GameObject leveLMapObj = ((Component)RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap)).gameObject;
                    screen = leveLMapObj.gameObject.GetComponent<RYLevelMapScreen>();
                }
                catch { }

                if (screen != null)
                {
                    screen.PrePointerChecks();
                }
            }

            for (int i = 0; i < m_cardStacks.Length; ++i)
            {
                m_cardStacks[i].stopShuffling();
            }
            RYTutorialManager.SharedInstance().EndTutorial();
            base.OnBackButtonClick();
        }
    }

    /// <summary>
    /// Level 3 tutorial route taken from the play button. It hides the hand and stack 2's selected
    /// chef, pops up the normally hidden card area, then flies the tutorial chef onto stack 2.
    /// </summary>
    private void forcedTutorialClosed(int id)
    {
        mTutorialHand.SetActive(false);
        // Hidden while the tutorial chef model lands on that stack, and shown again in
        // chefAnimationCompleted.
        m_cardStacks[2].SELECTED_CHEF.gameObject.SetActive(false);
        if (gameObject.activeSelf)
        {
            // Set only while the dialog is active. chefAnimationCompleted clears it when the
            // flight ends.
            m_tutorialAnimating = true;
            m_teamSelectionPart.SetActive(true);
            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].gameObject.transform.localScale = new Vector3(1, 0, 1);
            }
            popUpAllCards();
        }
        moveTutorialChef();
    }

    /// <summary>
    /// Switches the tutorial UI to its dialogue message and booster animation, then tweens the chef
    /// model along a three-point path onto stack 2 over 0.8 s.
    /// </summary>
    private void moveTutorialChef()
    {
        RYTutorialInterface tutUI = RYUserInterfaceManager.SharedInstance().mTutorials;
        tutUI.UpdateDetails(new TutorialUIRelatedData(TutorialScreenCommand.eTutorialMessage, new List<TutorialElements>() { TutorialElements.eTutorialDialogue }));

        RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(new TutorialUIRelatedData(TutorialScreenCommand.eChefAnimation, new List<object>() { ChefAnimationStatus.eBoosterAnim, false }));

        Vector3[] chefMovePathWaypoints = new Vector3[3];
        chefMovePathWaypoints[0] = tutUI.mChefModel.gameObject.transform.position;
        chefMovePathWaypoints[2] = m_cardStacks[2].transform.position + new Vector3(0, 0.5f, 0);
        // The midpoint x is the average of the two ends, and its y is the higher end's y plus 0.5,
        // so the path arcs upward. For example, a start at (0, 2) and an end at (2, -0.5) give a
        // midpoint of (1, 2.5, 0).
        chefMovePathWaypoints[1] = new Vector3((chefMovePathWaypoints[0].x + chefMovePathWaypoints[2].x) / 2, ((chefMovePathWaypoints[0].y > chefMovePathWaypoints[2].y) ? chefMovePathWaypoints[0].y : chefMovePathWaypoints[2].y) + 0.5f, 0);

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
        tutUI.mChefModel.gameObject.transform.DOPath(chefMovePathWaypoints, 0.8f).OnComplete(chefAnimationCompleted);

        // Starts at 0.4 s and lasts 0.4 s, so the shrink to 0.3 ends together with the 0.8 s path.
        tutUI.mChefModel.gameObject.transform.DOScale(new Vector3(0.3f, 0.3f, 0.0f), 0.4f).SetDelay(0.4f);
    }

    /// <summary>
    /// Called when the path tween ends. It marks the tutorial step executed, shows stack 2's chef
    /// again and leaves for gameplay after a short pause.
    /// </summary>
    private void chefAnimationCompleted()
    {
        m_tutorialAnimating = false;
        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
        m_cardStacks[2].SELECTED_CHEF.gameObject.SetActive(true);
        StartCoroutine(getInGameScene());
    }

    /// <summary>
    /// After 0.7 s it sets takeToGamePlay, so the exit behaves as if play had been pressed.
    /// </summary>
    private IEnumerator getInGameScene()
    {
        yield return new WaitForSeconds(0.7f);
        takeToGamePlay = true;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        StartCoroutine(exitTeamSelectionUI());
    }

    /// <summary>
    /// Closes through base.OnBackButtonClick rather than this class's override. That skips the
    /// override's guards, the shuffle stop and EndTutorial. With takeToGamePlay set, the chefs
    /// animate for 1 s first; otherwise the wait is 0.1 s.
    /// </summary>
    private IEnumerator exitTeamSelectionUI()
    {
        if (takeToGamePlay)
        {
            for (int i = 0; i < 5; i++)
            {
                m_cardStacks[i].animateChefs();
            }
            yield return new WaitForSeconds(1f);

            RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            base.OnBackButtonClick();
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
            RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            base.OnBackButtonClick();
        }
    }

    /// <summary>
    /// True only when a tutorial is current and the level is 3. OnRustUpButton then takes the
    /// forced tutorial route instead of leaving at once.
    /// </summary>
    private bool isTutorialIsRunning()
    {
        bool isForced = false;
        RYTutorialDetail currentTutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (currentTutorial != null)
        {
            if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 3)
            {
                isForced = true;
            }
        }
        return isForced;
    }

    /// <summary>
    /// The rustleUpButtonAnim id lets OnDialogueEntryAnimationStarted kill this shrink on the next
    /// visit.
    /// </summary>
    private void scaleDownButton()
    {
        m_playButtonPart.transform.DOScale(Vector3.zero, 0.3f).SetEase(Ease.OutBounce).SetId("rustleUpButtonAnim");
    }

    /// <summary>
    /// Play button handler. It runs once per visit, because the first normal press sets
    /// takeToGamePlay and later presses are ignored. Analytics records the press on either route.
    /// </summary>
    public void OnRustUpButton()
    {
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // Cleared on special-event screens before the takeToGamePlay check, so even a repeated
            // press clears it.
            RYSpecialEventManager.SharedInstance().ANIMATE_LAST_UNLOCKED_APPIANCE = false;
        }
        if (takeToGamePlay == false)
        {
            if (isTutorialIsRunning() == false)
            {
                takeToGamePlay = true;
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
                StartCoroutine(exitTeamSelectionUI());
            }
            else
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
                forcedTutorialClosed(0);
                scaleDownButton();
            }

            RYAnalyticsEventManager.SharedInstance().PlayClickOnTeamSelection(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        }
    }

    /// <summary>
    /// Raises the header by 10 units per card in the tallest of stacks 1 to 3. For example, a
    /// maximum of 3 cards gives y = 224. Counts of 0 or above 5 give 194.
    /// </summary>
    private void positionTeamSelectionText()
    {
        int maxCards = m_cardStacks[1].TOTAL_CARDS;
        maxCards = (maxCards > m_cardStacks[2].TOTAL_CARDS) ? maxCards : m_cardStacks[2].TOTAL_CARDS;
        maxCards = (maxCards > m_cardStacks[3].TOTAL_CARDS) ? maxCards : m_cardStacks[3].TOTAL_CARDS;

        Vector3 localPos = m_teamSelectionText.gameObject.transform.localPosition;
        switch (maxCards)
        {
            case 5:
                localPos.y = 244;
                break;
            case 4:
                localPos.y = 234;
                break;
            case 3:
                localPos.y = 224;
                break;
            case 2:
                localPos.y = 214;
                break;
            case 1:
                localPos.y = 204;
                break;
            case 0:
                localPos.y = 194;
                break;
            default:
                localPos.y = 194;
                break;
        }
        m_teamSelectionText.gameObject.transform.localPosition = localPos;
    }

    public void OnClickFacebookLogin()
    {
        // Opens the Facebook login pop-up with the value 3. OnPopUpClosed handles its result.
        if (!m_isLoadingEnabled && takeToGamePlay == false) // If not currently loading for the initial fb launch
        {
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 3);
        }
    }

    /// <summary>
    /// When the login pop-up reports fbLoginClose = 1, the login button is hidden and the
    /// high-score section is built again, which now takes the logged-in path. Other results leave
    /// the dialog unchanged.
    /// </summary>
    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        base.OnPopUpClosed(inData);
        if (inData != null && inData.mOtherData != null)
        {
            Dictionary<string, object> recievedDict = inData.mOtherData as Dictionary<string, object>;
            if (recievedDict != null && recievedDict.ContainsKey("fbLoginClose"))
            {
                int isLoggedIn = Convert.ToInt32(recievedDict["fbLoginClose"]);
                if (isLoggedIn == 1)
                {
                    m_loginButton.SetActive(false);
                    InitializeHighScore();
                }
            }
        }
    }

    /// <summary>
    /// Invite Friends
    /// </summary>
    public void OnClickFBInviteButton()
    {
        // The spinner stays on until the invite callback or the no-network path turns it off, so
        // further taps are ignored meanwhile.
        if (!m_isLoadingEnabled && takeToGamePlay == false) // If not currently loading for the initial fb launch
        {
            EnableLoading(true);
            this.StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool isNetworkAvailable) =>
            {
                if (isNetworkAvailable)
                {
                    RYFacebookManager.SharedInstance().InviteFriends((bool responce, int invite_count) =>
                    {
                        EnableLoading(false);
                        if (responce == true) 
                        {
                            // Analytics records the invite only when the invite callback reports
                            // success.
                            RYAnalyticsEventManager.SharedInstance().FacebookInvite();
                        }
                    });
                }
                else
                {
                    EnableLoading(false);
                    displayNoNetworkDialogue();
                }
            }));
        }
    }

    /// <summary>
    /// Swaps the invite content for two spinning loaders, or back again. Existing tweens are killed
    /// first so that repeated calls never stack infinite rotations.
    /// </summary>
    private void EnableLoading(bool enable)
    {
        m_isLoadingEnabled = enable;
        m_loadingObjOuter.SetActive(enable);
        m_loadingObjInner.SetActive(enable);
        m_inviteContentOuter.SetActive(!enable);
        m_inviteContentInner.SetActive(!enable);
        m_loadingObjOuter.transform.DOKill();
        m_loadingObjInner.transform.DOKill();
        if (enable)
        {
            // A relative -360 degree turn each second, repeated without end (-1 loops), until
            // DOKill stops it.
            m_loadingObjOuter.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
            m_loadingObjInner.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }

    /// <summary>
    /// Logged-in players get the leaderboard request. Other players see the connect button, the
    /// play-with-friends text and the jumping social gift animation.
    /// </summary>
    private void InitializeHighScore()
    {
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN == true) // Means User Already Logged In
        {
            m_playwithFriendsText.gameObject.SetActive(false);
            DisplayLeaderBoard();
        }
        else
        {
            m_scrollRect.gameObject.SetActive(false);
            m_inviteButton.SetActive(false);
            m_loginButton.SetActive(true);
            m_playwithFriendsText.gameObject.SetActive(true);
            m_connectText.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");
            m_playwithFriendsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");
            m_spineUISocialGift.gameObject.SetActive(true);
            m_spineUISocialGift.AssignSocialGiftUIProperties();
            m_spineUISocialGift.PlayJumpAnimation();
        }
    }

    /// <summary>
    /// Checks the network, requests the friend leaderboard and then shows either the cells or the
    /// invite button. The profile picture handler is removed before it is added, so repeated calls
    /// keep a single subscription.
    /// </summary>
    private void DisplayLeaderBoard()
    {
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate -= AssignProfilePics;
        RYFacebookManager.SharedInstance().OnProfilePicReceivedDelegate += AssignProfilePics;
        EnableHighScoreLoading(true);
        this.StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((bool isNetworkAvailable) =>
        {
            if (isNetworkAvailable)
            {
                RYSocialItemManager.SharedInstance().GetUserLeaderboard((bool response, List<RYLeaderboardFriendInfo> friendInfo) =>
                {
                    EnableHighScoreLoading(false);
                    // A failed request, an empty friend list and a missing network all end the
                    // same way: the invite button shows and the list hides.
                    if (!response)
                    {
                        if (m_inviteButton != null)
                        {
                            m_inviteButton.SetActive(true);
                            m_scrollRect.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        if (m_inviteButton != null)
                        {
                            m_horizontalLayoutGroup.spacing = 0;
                            if (friendInfo.Count > 0)
                            {
                                m_scrollRect.gameObject.SetActive(true);
                                m_inviteButton.SetActive(false);
                                // A copy of the received list is passed, so RemoveDuplicates never
                                // filters the caller's list in place.
                                CreateCells(new List<RYLeaderboardFriendInfo>(friendInfo));
                            }
                            else
                            {
                                m_inviteButton.SetActive(true);
                                m_scrollRect.gameObject.SetActive(false);
                            }
                        }
                    }
                });
            }
            else
            {
                EnableHighScoreLoading(false);
                m_inviteButton.SetActive(true);
                m_scrollRect.gameObject.SetActive(false);
            }
        }));

    }

    /// <summary>
    /// Shows or hides the leaderboard spinner, killing the old rotation first. Nothing happens when
    /// no spinner image is assigned.
    /// </summary>
    private void EnableHighScoreLoading(bool isEnable)
    {
        if (m_highScoreloading != null)
        {
            m_highScoreloading.gameObject.SetActive(isEnable);
            m_highScoreloading.transform.DOKill();
            if (isEnable == true)
            {
                m_highScoreloading.transform.DORotate(new Vector3(0, 0, -360), 1, RotateMode.Fast).SetRelative().SetLoops(-1);
            }
        }
    }

    /// <summary>
    /// Keeps the first entry for each Facebook id, in order. For example, ids A, B, A become A, B.
    /// Lists of zero or one entry are returned as they are, with no copy made.
    /// </summary>
    private List<RYLeaderboardFriendInfo> RemoveDuplicates(List<RYLeaderboardFriendInfo> leaderbordFriendInfo)
    {
        List<RYLeaderboardFriendInfo> leaderboardList = new List<RYLeaderboardFriendInfo>();

        if (leaderbordFriendInfo.Count > 1)
        {
            for (int i = 0; i < leaderbordFriendInfo.Count; i++)
            {
                if (!leaderboardList.Exists(a => a.GetFbId == leaderbordFriendInfo[i].GetFbId))
                {
                    leaderboardList.Add(leaderbordFriendInfo[i]);
                }
            }
        }
        else
        {
            leaderboardList = leaderbordFriendInfo == null ? leaderboardList : leaderbordFriendInfo;
        }
        return leaderboardList;
    }

    /// <summary>
    /// Replaces the leaderboard cells, one per unique friend, ranked from 1. Scrolling stays off
    /// until SetInviteButtonPosition runs 0.2 s later and reads the widths of the newly parented
    /// cells.
    /// </summary>
    private void CreateCells(List<RYLeaderboardFriendInfo> leaderbordFriendInfo)
    {
        leaderbordFriendInfo = RemoveDuplicates(leaderbordFriendInfo);
        ClearAllFriendsCell();
        m_scrollRect.enabled = false;
        m_highScoreCellMainParent.localPosition = Vector3.zero;
        for (int i = 0, iLen = leaderbordFriendInfo.Count; i < iLen; ++i)
        {
            RYUIScreenHighScoreCell tmpCell = GameObject.Instantiate(m_highScoreCellPrefab) as RYUIScreenHighScoreCell;
            tmpCell.transform.position = m_highScoreCellParentPanel.position;
            tmpCell.transform.SetParent(m_highScoreCellParentPanel);
            tmpCell.transform.localScale = Vector3.one;
            m_highScoreCellList.Add(tmpCell);
            tmpCell.InitializeCell(leaderbordFriendInfo[i], (i + 1));
        }
        // Cancelling first means repeated calls leave a single pending layout pass.
        CancelInvoke("SetInviteButtonPosition");
        this.Invoke("SetInviteButtonPosition", 0.2f);
    }

    /// <summary>
    /// Turns scrolling back on and sets the layout spacing from the content and border widths, then
    /// puts the crown on the first cell.
    /// </summary>
    private void SetInviteButtonPosition()
    {
        m_scrollRect.enabled = true;
        m_horizontalLayoutGroup.spacing = 0f;
        float lScrollRectWidth = 350;
        float lBorderRectWidth = m_border.rect.width;
        float lContentRectWidth = m_highScoreCellMainParent.rect.width;

        // When the content is at least as wide as the border, the spacing is 350 - 50 = 300.
        // Otherwise the spacing fills the leftover width minus 50; for example, a 600-wide border
        // and 400-wide content give 150.
        if (lContentRectWidth >= lBorderRectWidth)
        {
            m_horizontalLayoutGroup.spacing = lScrollRectWidth - 50f;
        }
        else
        {
            m_horizontalLayoutGroup.spacing = lBorderRectWidth - lContentRectWidth - 50;
        }
        InnerInviteHideShow(true);

        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            // The crown's parent is recorded only once, so moving the crown between cells on later
            // refreshes never replaces the original parent.
            if (m_goldenCrownOriginalParent == null)
            {
                m_goldenCrownOriginalParent = m_goldenCrown.parent;
            }
            m_goldenCrown.SetParent(m_highScoreCellList[0].gameObject.transform);
            m_goldenCrown.anchoredPosition = new Vector2(100f, 0);
            m_goldenCrown.gameObject.SetActive(true);
            m_goldenCrown.gameObject.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        }
    }

    /// <summary>
    /// Delegate handler that gives a downloaded picture to every cell whose FB_ID matches. Pictures
    /// for ids with no cell are ignored.
    /// </summary>
    private void AssignProfilePics(string inFbId, Texture2D inPic)
    {
        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            for (int i = 0; i < m_highScoreCellList.Count; i++)
            {
                RYUIScreenHighScoreCell cell = m_highScoreCellList[i];
                if (cell != null)
                {
                    if (inFbId != null && inFbId.Equals(cell.FB_ID))
                    {
                        cell.OnProfilePictureArrived(inPic);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets the scroll position and destroys every cell. The crown is moved back to its original
    /// parent first, because it is a child of the first cell and would otherwise be destroyed along
    /// with it.
    /// </summary>
    private void ClearAllFriendsCell()
    {
        m_scrollRect.enabled = false;
        m_highScoreCellMainParent.localPosition = Vector3.zero;
        if (m_goldenCrownOriginalParent != null)
        {
            m_goldenCrown.SetParent(m_goldenCrownOriginalParent, false);
            m_goldenCrown.gameObject.SetActive(false);
        }
        if (m_highScoreCellList != null && m_highScoreCellList.Count > 0)
        {
            for (int i = m_highScoreCellList.Count - 1; i >= 0; --i)
            {
                GameObject.DestroyImmediate(m_highScoreCellList[i].gameObject);
            }
            m_highScoreCellList.Clear();
        }
    }

    private void InnerInviteHideShow(bool isShow)
    {
        m_inviteButtonContentHolder.SetActive(isShow);
    }

    /// <summary>
    /// On iPhone X-class devices, moves the social and high-score panels with fixed offsets before
    /// the base handling. It then works out whether the level map opened this dialog as an
    /// automatic pop-up.
    /// </summary>
    public override void UpdateDetails(object data)
    {
        if (RYUtilities.IsDeviceIPhoneX())
        {
            mPlayWithFriendsRect.offsetMax = new Vector2(0, 15);
            mPlayWithFriendsRect.offsetMin = new Vector2(0, 30);
            mButtonConnect.offsetMax = new Vector2(0, 0);
            mButtonConnect.offsetMin = new Vector2(0, 45);
            mHighScoreBGPanel.offsetMax = new Vector2(311, -515);
            mHighScoreBGPanel.offsetMin = new Vector2(-311, -600);
            mSocialBGPanel.offsetMax = new Vector2(490, -590);
            mSocialBGPanel.offsetMin = new Vector2(-490, -910);
            mSocialObjBorder.offsetMax = new Vector2(0, 288);
            mSocialObjBorder.offsetMin = new Vector2(0, 268);
            mHighScoreBorder.offsetMax = new Vector2(0, -80);
            mHighScoreBorder.offsetMin = new Vector2(0, 145);
        }

        base.UpdateDetails(data);

        m_isFromAutoPopUp = false;

        // Darkens the pop-up background to 0.85 alpha while this dialog is shown.
        RYUserInterfaceManager.SharedInstance().UpdatePopUpBgAlpha(0.85f);

        if (data != null)
        {
            UserInterfaceCommunicationData lUIData;
            lUIData = data as UserInterfaceCommunicationData;
            UserInterfaceStates lPrevState = lUIData.mSourceState;

            switch (lPrevState)
            {
                case UserInterfaceStates.LevelMap:
                    // Only the LevelMap source is checked, and only when its extra data converts
                    // to true does m_isFromAutoPopUp get set.
                    if (lUIData.mOtherData != null && Convert.ToBoolean(lUIData.mOtherData) == true)
                    {
                        m_isFromAutoPopUp = true;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the shared simple dialogue with the no-network alert type and its title and
    /// description keys. It is used when the invite flow finds no connection.
    /// </summary>
    private void displayNoNetworkDialogue()
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        data["alert_type"] = SimpleAlertTypes.eNoNetwork;
        data["title"] = "no_network_title";
        data["desc"] = "no_network_desc";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(data);
    }

}
