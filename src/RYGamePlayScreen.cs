/*
 * Runs the in-level HUD: the booster carousel, the moves counter, the three goal slots, the pause
 * menu, the hint or splash loading screen, an optional TV-framed cutscene and the chef-upgrade
 * button. OnDialogueEntryAnimationStarted builds the booster tray and resets the panels.
 * OnDialogueEntryAnimationCompleted clears the goal slots and starts asset bundle loading, whose
 * callbacks start either the cutscene through setTvStatusOn or LoadGame. Handlers registered in
 * OnEnable and removed in OnDisable receive move and objective changes from GameEventManager. Goal
 * slots 0 to 2 are indexed in step across textObjective_Count, objGoals, objGoalsBase, BaseGoals,
 * CompleateImg and prevCountValue, and slot 0 is reserved for the recipe total whenever a recipe
 * goal exists.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Almevia;
using Almevia.UserInterface;
using Almevia.SpineController;
using System;
using UnityEngine.Events;
using DG.Tweening;
using TMPro;
using TextFx;
using FancyScrollView;
using UnityEngine.UI;

/// <summary>
/// R y game play screen.
/// controls all the user interface of the game play screen.
/// all the scripts with respect to the GUI are written in this class
/// </summary>
public class RYGamePlayScreen:RYUserInterface
{   
	/// <summary>
	/// Pairs one TV border's RectTransform with its Image. prepareCutScene recolours and re-sprites
	/// every entry, and the offset setters move them. Entry 0 is moved vertically by
	/// SetTopTvBorderPos, and entries 1 and 2 are moved horizontally in opposite directions by
	/// SetSideTvBorderPos, so the array needs at least three entries.
	/// </summary>
	[System.Serializable]
	public class TVBorderData{
		public RectTransform mRect;
		public Image mImage;
	}

	public GameObject myPanel;

    [SerializeField]
    private Material m_grayScaleMat;
	[SerializeField]
	private CanvasGroup mHintPanel;
	[SerializeField]
	private CanvasGroup mLeftPanel;
	[SerializeField]
	private CanvasGroup mCenterPanel;
	[SerializeField]
	private CanvasGroup mRightPanel;
	[SerializeField]
	private Transform[] m_inGameBoostersPositions;
	[SerializeField]
	private GameObject mMovesPanel;	
	[SerializeField]
	private GameObject m_leftPanel;
    /// <summary>
    /// Booster cells taken from the scroll view's own cell list in InitializeBoosters. Nearly every
    /// booster method iterates this list, including Update every frame, so InitializeBoosters must
    /// run before those paths.
    /// </summary>
    private List<RYInGameUI> currentInGameBoosterUI;
	[SerializeField]
	private RYHintUITemplate mHintTemplate;	
	[SerializeField]
	private RYLoadingDotAnimation[] mLoadindTextAnimation;
	[SerializeField]
	private GameObject m_centeredPanel;
	[SerializeField]
	private RYGoalsPanelScreen m_goalScreen;
	[SerializeField]
	private RYLevelCompleteAlertScreen m_lvlCmpltAlertScreen;
	[SerializeField]
	private GameObject m_wrapZone;
    [SerializeField]
    private GameObject m_chefUpgradeButton;
    [SerializeField]
    private TextMeshProUGUI m_chefUpgradeButtonText;
    [SerializeField]
    private Image m_scrollPanelImage;
    [SerializeField]
    private RectTransform m_gamePlayPanel;
    [SerializeField]
    private Image m_topOverlayPanel;
    [SerializeField]
    private GameObject m_topOverlayPanelObject;
    [SerializeField]
    private GameObject mBoosterTrayImage;
    [SerializeField]
    private Sprite iPhoneXtraySprite;

    public RYBoosterMeter mProgressBarCollections;
    /// <summary>
    /// Tick images shown when a goal slot reaches zero. They are indexed in step with objGoals,
    /// objGoalsBase, BaseGoals and textObjective_Count, and setDefaultGoalsImg hides all of them.
    /// </summary>
    public Image[] CompleateImg;
    public TextMeshProUGUI textMoveCount;
    public Image[] objGoals;
    public Image[] objGoalsBorder;
    public Image[] objGoalsBase;
    public GameObject[] BaseGoals;
    [SerializeField]
    private TextMeshProUGUI m_movesText;
    [SerializeField]
    private RectTransform m_pauseBg;
    [SerializeField]
    private Button m_pauseBtnMusic;
    [SerializeField]
    private Button m_pauseBtnSound;
    [SerializeField]
    private RectTransform m_pauseBtnEndGame;
    [SerializeField]
    private RectTransform m_pauseBtnImage;
    [SerializeField]
    private Animator m_movePanelAnimator;
    [SerializeField]
    private Image m_moveCountBG;
    [SerializeField]
    private GameObject m_moveTextObj;
    [SerializeField]
    private Image m_parentPanelImage;
    [SerializeField]
    private TextMeshProUGUI m_CutSceneTextFx;
    [SerializeField]
    private TextMeshProUGUI m_SkipText;
    [SerializeField]
    private GameObject mSplashScreen;
    [SerializeField]
    private RYBoosterRadialEffect m_boosterGlowParticle;
    [SerializeField]
    private Sprite[] m_TvOnOffSprites;
    [SerializeField]
    private Image m_TvOnOffImage;
    [SerializeField]
    private TVBorderData[] m_TvBorders;
    [SerializeField]
    private Image[] m_MaskGridImg;
    [SerializeField]
    private GameObject m_TvImage;
    [SerializeField]
    private Image m_TvImageLeft;
    [SerializeField]
    private Image m_TvImageRight;
    [SerializeField]
    private Image m_TVImageShine;
    [SerializeField]
    private Image m_TvBorderGradient;
    [SerializeField]
    private GameObject m_TvMaskParent;
    [SerializeField]
    private Image m_TvBorderExtraLeft;
    [SerializeField]
    private Image m_TvBorderExtraRight;
    [SerializeField]
    private GameObject m_FullSkipButtonObj;
    [SerializeField]
    private TextMeshProUGUI m_TapToSkipText;
    [SerializeField]
    private GameObject m_TapToSkipTextParent;
    [SerializeField]
    private TextFxTextMeshProUGUI m_NewDishCookedText;
    [SerializeField]
    private TextFxTextMeshProUGUI m_ShuffleTextEffect;
    [SerializeField]
    public ScrollView m_scrollView;
    [SerializeField]
    public ScrollPositionController m_scrollController;
    /// <summary>
    /// One CellData per unlocked booster. Each cellID is the integer value of the booster's
    /// VirtualPurchaseItems entry, so data index i matches m_unlockedInGameBoosterIds[i].
    /// </summary>
    private List<CellData> m_boosterCellData;
    private ScrollViewContext context;
    private List<VirtualPurchaseItems> m_unlockedInGameBoosters;
    private List<int> m_unlockedInGameBoosterIds;
    [SerializeField]
    private RectTransform m_boosterPanelHighlight;
    /// <summary>
    /// True while the tray is, or is about to be, raised for the pre-first-move layout.
    /// MoveBoostersPanelDown only animates while it is true and clears it first.
    /// updateInGameBoosterPosition only places icons while it is false.
    /// </summary>
    public bool boosterTrayMovedUp;
    [SerializeField]
    public RectTransform mBoosterTray;
    [SerializeField]
    private RectTransform mHintLoadingTextObject;
    [SerializeField]
    private RectTransform mNewSplashHintTextObject;
    /// <summary>
    /// While true, animateBoosterUsagePrompt skips the glow and hint animation on the matching
    /// cell. OutOfMovesShown sets and clears it.
    /// </summary>
    private bool m_outOfMovesShown;
    private bool m_isPaused;
    /// <summary>
    /// Guard held during the pause open and close tweens. OnPauseClicked returns at once while it
    /// is set, so a fast second tap cannot start opposing tweens.
    /// </summary>
    private bool m_isPauseBtnAnimating;
    private bool m_isSoundOn;
    private bool m_isMusicOn;
    private bool m_isAnimatingMovePanel;
    private bool isInitialWaiting;
    private int lastMoveCount;
    private bool isCutSceneBeforePlay;
    private string[] totalCutsceneLines;
    /// <summary>
    /// Cutscene chosen for the level in OnDialogueEntryAnimationCompleted. It is forced to eNone
    /// when IsDeviceIPhoneX is true, and it selects the kitchen set, parallax timings and recipe
    /// creation paths.
    /// </summary>
    private CutSceneType cutSceneType;
    /// <summary>
    /// Set in UpdateDetails when the payload carries "FromTryAgainScreen". It skips the cutscene
    /// and is passed to getLoadingDelay.
    /// </summary>
    private bool isFromTryAgain;
    /// <summary>
    /// Base position for cutscene text lines. ResetCutScenePosCompleate moves the text back here
    /// after the cutscene.
    /// </summary>
    private Vector3 cutSceneTextPrevPos;
    private bool m_isEnabledByForce;
    private Hashtable tweenEffect;
    private List<GameObject> uiRefForAnim;
    private WaitForSeconds delayTimeForGoal;
    public Text TESTTEXT;
    /// <summary>
    /// Carousel position captured by DisableInGameAnimation and written back by
    /// EnableInGameAnimation, so the tray returns to where it was after a pause or pop-up.
    /// </summary>
    private float CachedScrollPosition;
    private Color m_bgColor;
    [SerializeField]
    private GameObject pBoosterUsageWhitePanel;
    /// <summary>
    /// Highlight created lazily from pBoosterUsageWhitePanel in displayBoosterUsageUI. It is reused
    /// after that and hidden by hideBoosterUsageUI.
    /// </summary>
    private GameObject mBoosterUsageWhitePanel;
    /// <summary>
    /// Percentage currently shown on the loading labels. It is eased toward
    /// mCurrentAssetBundleProgress and capped at 100.
    /// </summary>
    private float mCurrentDisplayedPercentage;
    /// <summary>
    /// Target percentage for the loading labels. DownloadProgressUpdate fills it from completed
    /// bundles, and LoadGame pushes it to 110.01 so the eased display reaches the cap quickly.
    /// </summary>
    private float mCurrentAssetBundleProgress;
    private int mTotalAssetsDownloadedSoFar;
    private int mTotalAssetsToDownload;
    private float mLoadProgress;
    /// <summary>
    /// Sum of frame times across LoadGame's steps. It is compared with the configured loading delay
    /// and reset to 0 once loading finishes.
    /// </summary>
    private float totalTime;
    [SerializeField]
    private GameObject pBoosterpanel;
    /// <summary>
    /// Full-screen dim sprite created lazily and reused for every booster use.
    /// </summary>
    private GameObject mBoosterpanel;
    [SerializeField]
    private Image mMainBoosterSprite;
    [SerializeField]
    private Image mMainBoosterBackgroundSprite;
    [SerializeField]
    private TextMeshProUGUI mMainBoosterDescription;
    /// <summary>
    /// Records that displayBoosterUsageUI hid an active health bar, so hideBoosterUsageUI shows it
    /// again only in that case.
    /// </summary>
    private bool mDisplayHealthBar;
    /// <summary>
    /// Set only when DisableChefUpgradeButtonOnBoosterUsage actually hid a visible button.
    /// EnableChefUpgradeButtonOnBoosterUsage restores the button only then.
    /// </summary>
    private bool mChefUpgradeBtnDisabledForBoosterUsage;
    /// <summary>
    /// Parent and sibling index saved before tutorials move the upgrade button under the tutorial
    /// layer. OnclickUpgradeChefButton uses them to put it back.
    /// </summary>
    private Transform m_chefUpgradeButtonParent;
    private int m_chefUpgradeButtonSiblingIndex;
    /// <summary>
    /// Tap gate for the upgrade button on tutorial levels. It is cleared on entry and opened by
    /// UpgradeButtonCanTakeTap(true).
    /// </summary>
    private bool m_canUpgradeBtnTakeTap;
    /// <summary>
    /// Count labels for the three goal slots. setDefaultGoalsImg iterates this array's length, so
    /// the other per-slot arrays must be at least as long.
    /// </summary>
    public TextMeshProUGUI[] textObjective_Count = new TextMeshProUGUI[3];

	/// <summary>
	/// Holds all the in-game boosters that user can access in the game
	/// </summary>
	private List<VirtualPurchaseItems> m_totalInGameBoosters = new List<VirtualPurchaseItems>(){VirtualPurchaseItems.eSmasher,VirtualPurchaseItems.eColorBomb,VirtualPurchaseItems.eSwapper,VirtualPurchaseItems.eMagicWand};
    /// <summary>
    /// Whether the cutscene is framed by the TV overlay. It is recomputed before each cutscene and
    /// read by the switch-on, switch-off and reset steps.
    /// </summary>
    private bool m_shouldShowTV = true;
    /// <summary>
    /// Moves-left threshold for the warning animation. For example, 3 moves left gives an animator
    /// speed of 1 + (5 − 3) × 0.15 = 1.3.
    /// </summary>
    private int m_animateFromMoveCount = 5;
    /// <summary>
    /// Moves background colour. InitializePauseElements replaces it with the level's grid colour,
    /// and it is the colour the background returns to when the warning stops.
    /// </summary>
    private Color m_startColor = new Color(0.341f, 0.353f, 0.553f, 1f);
    private Color m_transitionColor = new Color(0.084f, 0.066f, 0.309f, 1f);
    private Color m_endColor = new Color(1f, 0f, 0.431f, 1f);
    /// <summary>
    /// Count currently shown in each goal slot. Handlers compare it with the incoming COUNT to
    /// decide whether to redraw, and they clamp it at 0.
    /// </summary>
    private int[] prevCountValue = new int[3];
    /// <summary>
    /// Hint id chosen by CheckForHints for DisplayHintDetails; -1 means no hint.
    /// </summary>
    private int mHintSelectedForDisplay = -1;
    /// <summary>
    /// Gate read by EnableUpgradeChefButton. When false, the button stays hidden unless the call is
    /// forced. UpdateDetails resets it to true.
    /// </summary>
    private bool m_chefEvlBtnFromPauseToResume = true;
    /// <summary>
    /// Blocker goals that UpdateObjectives does not redraw through SetObjGoals. Their slots are
    /// stepped by the type-specific handlers instead.
    /// </summary>
    private IngredientBlockers[] mBlockerDoesntRequireImmediateGoalUpdate = new IngredientBlockers[]{IngredientBlockers.eWobblyJelly, IngredientBlockers.eRainbowCake, IngredientBlockers.eGroceryBag, IngredientBlockers.ePizza, IngredientBlockers.eCrabCrate, IngredientBlockers.eMovingCounterBlocker, IngredientBlockers.eStagnantCounterBlocker, IngredientBlockers.eNormalCounterBlocker, IngredientBlockers.eColorMovingCounterBlocker, IngredientBlockers.eColorStagnantCounterBlocker, IngredientBlockers.eColorNormalCounterBlocker, IngredientBlockers.eStationaryChickenEgg, IngredientBlockers.ePumpkin, IngredientBlockers.eBread, IngredientBlockers.eEssenceBottle, IngredientBlockers.eJamJarStack, IngredientBlockers.ePopCorn, IngredientBlockers.eMussels, IngredientBlockers.eJamJarQueue};
    /// <summary>
    /// Multiplier on deltaTime for easing the loading percentage. It is set to 1 on entry and to 3
    /// at the end of LoadGame.
    /// </summary>
    private float mDisplayProgressSpeed = 0.1f;
    private InGameUIDisplay mCurrentSelectedBoosterType = InGameUIDisplay.eNone;

    //gets list of unlocked boosters
    public List<int> UnlockedBoosters{
        get{
            return m_unlockedInGameBoosterIds;
        }
    }
    /// <summary>
    /// Initializes the boosters to be shown in the UI to the user 
    /// </summary>
    public void InitializeBoosters(){
        // Both unlocked lists are rebuilt from scratch on every call, so re-entering a level never
        // duplicates entries. Their order follows m_totalInGameBoosters, filtered by unlock state.
        m_unlockedInGameBoosters=new List<VirtualPurchaseItems>();
        m_unlockedInGameBoosterIds=new List<int>();
        foreach (VirtualPurchaseItems t in m_totalInGameBoosters)
        {
            if (IsBoosterUnlocked(t))
            {
                m_unlockedInGameBoosters.Add(t);
            }
        }
        foreach(VirtualPurchaseItems t in m_unlockedInGameBoosters){
            int id = (int)t;
            m_unlockedInGameBoosterIds.Add(id);
        }
        // Builds the scroll view's data from the unlocked ids. Index i carries cellID =
        // m_unlockedInGameBoosterIds[i].
        m_boosterCellData = Enumerable.Range(0, m_unlockedInGameBoosterIds.Count)
        .Select(i => new CellData { cellID = m_unlockedInGameBoosterIds[i] })
        .ToList();

        currentInGameBoosterUI=new List<RYInGameUI>();
        // The working list is the scroll view's own cells. Its length is the scroll view's cell
        // count, which need not equal the unlocked booster count, so the loop below maps booster
        // types onto those cells cyclically.
        currentInGameBoosterUI=m_scrollView.getList();
        context = new ScrollViewContext();
        // Selection changes from the scroll view are routed to HandleSelectedIndexChanged, and the
        // scroll view is then synced to the context's current selected index.
        context.OnSelectedIndexChanged = HandleSelectedIndexChanged;
        m_scrollView.UpdateData(m_boosterCellData,context);
        m_scrollView.UpdateSelection(context.SelectedIndex);       
     
        // With more than three boosters the carousel loops and scrolls without limits. With three
        // or fewer it stays bounded with elastic edges.
        if(m_unlockedInGameBoosterIds.Count>3){
            m_scrollView.loop=true;
            m_scrollController.movementType=ScrollPositionController.MovementType.Unrestricted;
        }else{
            m_scrollView.loop=false;
            m_scrollController.movementType=ScrollPositionController.MovementType.Elastic;
        }

        // Cell offset by booster count: 0 or 1 booster uses 0.5, two use 0.38, three use 0.26.
        // Four or more keep 0.5, set the cell interval to 0.21 and show the backing panel image,
        // which stays hidden for fixed layouts.
        switch(m_unlockedInGameBoosterIds.Count){
            case 0:
                m_scrollPanelImage.enabled=false;
                m_scrollView.cellOffset=0.5f;
                break;
            case 1:
                m_scrollPanelImage.enabled=false;
                m_scrollView.cellOffset=0.5f;
                break;
            case 2:
                m_scrollPanelImage.enabled=false;
                m_scrollView.cellOffset=0.38f;
                break;
            case 3:
                m_scrollPanelImage.enabled=false;
                m_scrollView.cellOffset=0.26f;
                break;
            default:
                m_scrollPanelImage.enabled=true;
                m_scrollView.cellOffset=0.5f;
                m_scrollView.cellInterval=0.21f;
                break;
        }

        // tempBooster walks the unlocked ids and wraps to 0, so every cell receives a type. With
        // two unlocked (smasher, swapper) and five cells, the cells become picker, swapper,
        // picker, swapper, picker.
        int tempBooster = 0;

        // With no unlocked boosters, indexing id 0 would fail, so the mapping is skipped and the
        // cells keep whatever type they had.
        if(m_unlockedInGameBoosterIds.Count>0){
            for( int i=0;i<currentInGameBoosterUI.Count;i++){
                switch((VirtualPurchaseItems)m_unlockedInGameBoosterIds[tempBooster]){
                    case VirtualPurchaseItems.eSmasher:
                        currentInGameBoosterUI[i].m_currentInGameType=InGameUIDisplay.ePicker;
                        break;
                    case VirtualPurchaseItems.eColorBomb:
                          currentInGameBoosterUI[i].m_currentInGameType=InGameUIDisplay.eColorBomb;
                          break;
                    case VirtualPurchaseItems.eSwapper:
                          currentInGameBoosterUI[i].m_currentInGameType=InGameUIDisplay.eSwapper;
                          break;
                    case VirtualPurchaseItems.eMagicWand:
                          currentInGameBoosterUI[i].m_currentInGameType=InGameUIDisplay.eMagicWand;
                          break;
                    }
                if(tempBooster<m_unlockedInGameBoosterIds.Count-1){
                        tempBooster++;
                    }else{
                        tempBooster=0;
                    }        
            }
        }

        // Every cell is activated whatever the unlocked count. Icon placement for short lists
        // happens later in updateInGameBoosterPosition.
        for(int i=0;i<currentInGameBoosterUI.Count;i++){
            currentInGameBoosterUI[i].gameObject.SetActive(true);
        }
        
    }

    //gettong called when the selected index of the scrollview changes. calls the corresponding booster key when clicked on the image
    private void HandleSelectedIndexChanged(int index)
    {
        // A selection change counts as a tap only when the scroll view reports that scrolling is
        // not allowed. The index is used directly on currentInGameBoosterUI, so it must be below
        // that list's count.
        if(!m_scrollView.IsScrollingAllowed){
            currentInGameBoosterUI[index].OnBooster_PickerClicked();
        }
        
    }

    //checks whether a particular booster is unlocked yet or not
    public bool IsBoosterUnlocked(VirtualPurchaseItems item){
        return RYUserConfigManager.SharedInstance().isBoosterUnlocked(item);
    }

    /// <summary>
    /// Becomes true as soon as ShowPauseMenu starts. It becomes false only when HidePauseMenu's
    /// last tween completes.
    /// </summary>
    public bool PAUSED{
        get{return m_isPaused;}
    }

    /// <summary>
    /// gives the inhouse UI GameObject for each in - game booster
    /// </summary>
    /// <returns>The in game booster UI object.</returns>
    /// <param name="item">Item.</param>
    public GameObject  getInGameBoosterUI(InGameUIDisplay item,GameObject gb=null)
    {
        // Returns the first cell of the requested type, or null when none matches. When gb is
        // given, only the cell whose GameObject is gb qualifies. Looped carousels repeat types
        // across cells, so passing gb selects the exact tapped copy.
        GameObject temp = null;
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            bool cmp = true;
            if (gb == null)
            {
                cmp = false;
            }
            
          if (currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE == item  )
            {
                if (cmp)
                {
                    if (currentInGameBoosterUI[i].transform.gameObject == gb)
                    {
                        temp = currentInGameBoosterUI[i].gameObject;
                        break;

                    }
                }
                else
                {

                    temp = currentInGameBoosterUI[i].gameObject;
                    break;
                }

            }
        }
        return temp;
    }

    
    /// <summary>
    /// Dims every cell of another type to alpha 0.13 through the CanvasGroup on its first child,
    /// which must exist. getShowAllBoosters sets all of them back to 1.
    /// </summary>
    public void getHideAllExcept(InGameUIDisplay item){
        for(int i=0;i<currentInGameBoosterUI.Count;i++){
            if(currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE != item){
                var CG=currentInGameBoosterUI[i].gameObject.transform.GetChild(0).GetComponent<CanvasGroup>();
                CG.alpha=0.13f;                           
            }

        }
    }

    public void getShowAllBoosters(){
        GameObject temp=null;
        for(int i=0;i<currentInGameBoosterUI.Count;i++){            
            var CG=currentInGameBoosterUI[i].gameObject.transform.GetChild(0).GetComponent<CanvasGroup>();
            CG.alpha=1;
        }
    }

    /// <summary>
    /// //shows boost glow animation for corresponding booster when out of moves happens
    /// </summary>
    /// <param name="item">Item.</param>
    public void animateBoosterUsagePrompt(VirtualPurchaseItems item){
        // Maps the purchase item to a display type and a carousel index: colour bomb 1, smasher 0,
        // swapper 2, magic wand 3. Any other item falls back to the picker type with index 2.
        InGameUIDisplay temp=InGameUIDisplay.ePicker;
        int temp2=2;
        switch(item){
            case VirtualPurchaseItems.eColorBomb:
               temp=InGameUIDisplay.eColorBomb;
                temp2=1;
                break;
             case VirtualPurchaseItems.eSmasher:
                temp=InGameUIDisplay.ePicker;
                temp2=0;
                break;
             case VirtualPurchaseItems.eSwapper:
                temp=InGameUIDisplay.eSwapper;
                temp2=2;
                break;
             case VirtualPurchaseItems.eMagicWand:
                temp=InGameUIDisplay.eMagicWand;
                temp2=3;
                break;
             default:
                break;
        }
        // Shared flag that lets only the first prompt move the carousel selection. It is cleared
        // when the level UI opens and after the out-of-moves pop-up closes.
        if (!RYAlmeviaExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING)
        {
            m_scrollView.UpdateSelection(temp2);
            RYAlmeviaExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING = true;
        }
        // Every cell's icon scale is reset to one first. The glow is then attached to each active
        // cell of the target type. When a type repeats, the particle is re-initialised per match
        // and ends on the last one. Nothing glows while the out-of-moves flag is set.
        for (int i=0;i<currentInGameBoosterUI.Count;i++){

            currentInGameBoosterUI[i].transform.GetChild(0).transform.localScale=Vector3.one;

            if (currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE == temp && !m_outOfMovesShown && currentInGameBoosterUI[i].gameObject.activeSelf)
            {
                m_boosterGlowParticle.Initialize(currentInGameBoosterUI[i].transform.GetChild(0).GetChild(0));
                m_boosterGlowParticle.gameObject.SetActive(true);
                m_boosterGlowParticle.Play();
                currentInGameBoosterUI[i].animateHintOnBooster();
            }
        }
                
    }

    /// <summary>
    /// Hides the glow particle while the out-of-moves pop-up is up, and reactivates the object
    /// (without playing it) when the pop-up is cleared.
    /// </summary>
    public void OutOfMovesShown(bool val){   
        m_boosterGlowParticle.gameObject.SetActive(!val);     
        m_outOfMovesShown=val;
    }

    /// <summary>
    /// Animates the in game booster count text.
    /// </summary>
    /// <param name="item">Item.</param>
    public void animateInGameBoosterCountText(InGameUIDisplay item){
        // Plays the count animation on every cell of the type, including repeated copies in a
        // looped carousel.
        for(int i=0;i<currentInGameBoosterUI.Count;i++){
            if(currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE == item){
                currentInGameBoosterUI[i].animateCountOnce();
            }
        }
    }

    /// <summary>
    /// initializes the components of the user interface when the screen first appears
    /// </summary> 
    private void OnEnable()
    {
        // Each handler is removed before it is added, so enabling the screen again never registers
        // a delegate twice. A double registration would decrement goal slots twice per event.
        m_isPaused=false;
		changeHintPanelAlpha(0f);
        mLoadProgress=0;
        m_centeredPanel.gameObject.SetActive(true);
		m_wrapZone.SetActive(false);
		GameEventManager.Instance.UpdateRemainingMoves-=UpdateRemainingMoves;
		GameEventManager.Instance.UpdateRemainingMoves+=UpdateRemainingMoves;
		GameEventManager.Instance.UpdateObjectives-=UpdateObjectives;
		GameEventManager.Instance.UpdateObjectives+=UpdateObjectives;
        GameEventManager.Instance.EventOnSimpleDialogueClose-=OnCloseSimpleDialogue;
        GameEventManager.Instance.EventOnSimpleDialogueClose+=OnCloseSimpleDialogue;
        GameEventManager.Instance.ItemObjectivesUpdate -= UpdateItemObjectives;
        GameEventManager.Instance.ItemObjectivesUpdate += UpdateItemObjectives;
        GameEventManager.Instance.CollectibleObjectivesUpdate -= UpdateCollectibleObjectives;
        GameEventManager.Instance.CollectibleObjectivesUpdate += UpdateCollectibleObjectives;
        GameEventManager.Instance.CounterBlockerObjectivesUpdate-=UpdateCounterBlockerObjectives;
        GameEventManager.Instance.CounterBlockerObjectivesUpdate+=UpdateCounterBlockerObjectives;
		GameEventManager.Instance.ChickenEggObjectiveUpdate-=UpdateChickenEggBlockerObjectives;
		GameEventManager.Instance.ChickenEggObjectiveUpdate+=UpdateChickenEggBlockerObjectives;
		GameEventManager.Instance.StarsObjectivesUpdate-=UpdateStarsObjectives;
		GameEventManager.Instance.StarsObjectivesUpdate+=UpdateStarsObjectives;
        GameEventManager.Instance.InitializeObjectives-=initializeObjectives;
        GameEventManager.Instance.InitializeObjectives+=initializeObjectives;
        GameEventManager.Instance.EventCutSceneCompleate-=EventCutSceneCompleate;
        GameEventManager.Instance.EventCutSceneCompleate+=EventCutSceneCompleate;

        // When IsDeviceIPhoneX is true, the gameplay panel's top edge is pulled down 80 units.
        if(RYUtilities.IsDeviceIPhoneX() && m_gamePlayPanel != null )
        {
            m_gamePlayPanel.offsetMax = new Vector2(0f, -80f);
        }
    }

    //initializes the in -game boosters tray
    private void InitialiseBoosterSetUp()
    {
        // The scroll view is reset before InitializeBoosters repopulates it. The flag is then
        // cleared so the branch below starts from the lowered state.
        m_scrollController.enabled=true;
        m_scrollView.ResetScrollView();
        InitializeBoosters();       
        boosterTrayMovedUp=false;
        //if auto fill is not active then move booster panel up
		if (!RYGridConfigManger.Instance().getAutoFillForLevel() && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE < 1)
        {
            
            // Pre-first-move case without auto fill: icons are laid out while the flag is still
            // false, then the flag is raised and the tray jumps to y=250 without a tween.
            updateInGameBoosterPosition();
            boosterTrayMovedUp = true;
			mBoosterTray.anchoredPosition = new Vector2(0f, 250f);
        }
        else
        {
            // The flag is raised only so MoveBoostersPanelDown's guard passes. The tray then
            // tweens to its rest position.
            boosterTrayMovedUp = true;
            MoveBoostersPanelDown(false);
        }
    }

    //boosters tray moves down to normal position with a tween animation
	public void MoveBoostersPanelDown(bool isAfterFirstMatch = false){
		// The guard makes repeated calls animate only once. The flag is cleared before layout so
		// updateInGameBoosterPosition places icons now, and layout runs again in OnComplete once
		// the tray has settled after the 1 s OutExpo tween.
		if (boosterTrayMovedUp)
        {
            boosterTrayMovedUp = false;

            updateInGameBoosterPosition();
            // When IsDeviceIPhoneX is true, the rest position is x=30, matching the tray offset
            // set in UpdateDetails.
            if(RYUtilities.IsDeviceIPhoneX()){                
                mBoosterTray.DOAnchorPos(new Vector2(30f,0f), 1.0f).SetEase(Ease.OutExpo).OnComplete(updateInGameBoosterPosition);				
            }else
                mBoosterTray.DOAnchorPos(Vector2.zero, 1.0f).SetEase(Ease.OutExpo).OnComplete(updateInGameBoosterPosition);
        }
	}

    /// <summary>
    /// intitializes the pause menu objects when the screen is first loaded
    /// </summary>
    private void InitializePauseElements()
    {
        // Starts the timer that holds isInitialWaiting true for 11.5 s.
        StartCoroutine(PauseClickWait());

		// The moves background colour comes from the current level's grid colour, replacing the
		// default start colour.
		m_startColor = RYCellDisplayManager.SharedInstance().getMovesPanelColor(RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));

		m_movesText.text = RYLocalizationManager.SharedInstance().getLocalizedString("moves");
		m_isAnimatingMovePanel = false;
        m_isPauseBtnAnimating = false;
        m_moveCountBG.color = m_startColor;
		// Collapses the pause menu: the background is squashed to y=0 and the buttons to zero.
		// (1,0,1) is not Vector3.zero, so Update keeps PAUSE_ON_VIEW true until HidePauseMenu
		// scales the background fully to zero; both LoadGame paths call it.
		m_pauseBg.localScale = new Vector3(1f, 0f, 1f);
		m_pauseBtnMusic.transform.localScale = new Vector3(0f, 0f, 0f);
		m_pauseBtnSound.transform.localScale = new Vector3(0f, 0f, 0f);
		m_pauseBtnEndGame.localScale = new Vector3(0f, 0f, 0f);
		m_parentPanelImage.color = new Color(0f, 0f, 0f, 0f);

        // A missing "music_enabled" key defaults to 1, meaning on. Sprite index 0 is the on state
        // and index 1 the off state, and the sound button below follows the same scheme.
        m_isMusicOn = (PlayerPrefs.GetInt("music_enabled", 1) == 0) ? false : true;
		if (m_isMusicOn)
        {
			m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
		}
        else
        {
			m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
        }

        m_isSoundOn = (PlayerPrefs.GetInt("sound_enabled", 1) == 0) ? false : true;
        if (m_isSoundOn)
        {
			m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
        }
        else
        {
			m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
        }

		// Resets this per-level PlayerPrefs counter to 0 each time the level's pause elements are
		// set up.
		PlayerPrefs.SetInt("Apsalar_Extra5MovesCount", 0);
    }

    private IEnumerator PauseClickWait()
    {
        isInitialWaiting = true;
        yield return new WaitForSeconds(11.5f);
        isInitialWaiting = false;
    }

	/// <summary>
	/// shows the pause menu when the user clicks on the pause button
	/// </summary>
	private void ShowPauseMenu()
    {
		// Staggered delays of 0.1, 0.2 and 0.3 s pop the music, sound and end-game buttons in
		// order. Only the end-game tween's completion releases the animating guard, while the
		// pause glyph spins 0 to 360° over the same 0.5 s.
		m_isPauseBtnAnimating = true;
		m_pauseBg.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
        DOVirtual.Float(0f, 360f, 0.5f, UpdatePauseRotation);
		m_pauseBtnMusic.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.1f);
		m_pauseBtnSound.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.2f);
		// Paused is set at once rather than on completion, so BoosterUsageHint and
		// OnParentPanelClick see the paused state during the opening tween.
		m_isPaused = true;
		m_pauseBtnEndGame.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack).SetDelay(0.3f).OnComplete(()=>
		{
			m_isPauseBtnAnimating = false;
		});
		// Dims the parent panel to half-opacity black. When IsDeviceIPhoneX is true, the top
		// overlay is dimmed to match.
		m_parentPanelImage.color = new Color(0f, 0f, 0f, 0.5f);
        if(RYUtilities.IsDeviceIPhoneX()) {
            m_topOverlayPanelObject.SetActive(true);
            m_topOverlayPanel.color=new Color(0f,0f,0f,0.5f);
        }
	}

	/// <summary>
	/// hides the pause menu and resumes the game
	/// </summary>
	private void HidePauseMenu(bool fromEndGame)
    {
		// Unlike ShowPauseMenu, paused stays true until the end-game button finishes shrinking
		// (0.1 s delay plus 0.3 s). Input gated on pause waits for the menu to close completely.
		m_isPauseBtnAnimating = true;
		m_pauseBg.DOScale(Vector3.zero, 0.3f);
		DOVirtual.Float(180f, 0f, 0.3f, UpdatePauseRotation);
		m_pauseBtnMusic.transform.DOScale(Vector3.zero, 0.3f).SetDelay(0.1f);
		m_pauseBtnSound.transform.DOScale(Vector3.zero, 0.3f).SetDelay(0.1f);
		m_pauseBtnEndGame.DOScale(Vector3.zero, 0.3f).SetDelay(0.1f).OnComplete(()=>
		{
			m_isPaused = false;
			m_isPauseBtnAnimating = false;
            // Paused is cleared before this runs, so BoosterUsageHint does not bail out. When
            // leaving for the end-game pop-up, booster glow and hints are left alone.
            if(!fromEndGame){
                ResetBoostersAnimations();
                BoosterUsageHint();
            }
		});
		// The dim layer is cleared at once rather than after the tween. When IsDeviceIPhoneX is
		// true, the top overlay is hidden as well.
		m_parentPanelImage.color = new Color(0f, 0f, 0f, 0f);
        if(RYUtilities.IsDeviceIPhoneX()) {
            m_topOverlayPanelObject.SetActive(false);
            m_topOverlayPanel.color=new Color(1f,1f,1f,0f);
        }
	}

	/// <summary>
	/// rotates the pause menu along with the pause sign till it opens
	/// </summary>
	/// <param name="val">Value.</param>
	private void UpdatePauseRotation(float val)
    {
		m_pauseBtnImage.localRotation = Quaternion.Euler(new Vector3(0f, 0f, val));
	}

	/// <summary>
	/// when the music button is clicked. do the tween animation for music button on and off
	/// </summary>
	public void OnClickMusicBtn()
    {
		// The stored preference is re-read instead of trusting m_isMusicOn, then flipped. Turning
		// off stops background music and stores 0. Turning on stores 1 and restarts the in-game
		// track.
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ui_default_tap_01);
        m_isMusicOn = (PlayerPrefs.GetInt("music_enabled", 1) == 0) ? false : true;
        if (m_isMusicOn)
        {
            RYSoundManager.SharedInstance().StopAllBGMusic();
            m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
            m_isMusicOn = false;
            PlayerPrefs.SetInt("music_enabled", 0);
        }
        else
        {
            m_pauseBtnMusic.image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
            m_isMusicOn = true;
            PlayerPrefs.SetInt("music_enabled", 1);
			RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_ingame, false, 0f, 0.6f);
        }
    }

	/// <summary>
	/// when the sound is clicked. do the tween animation of switch for sound.
	/// </summary>
	public void OnClickSoundBtn()
    {
		// Same toggle for sound. Only the sprite and the "sound_enabled" preference change here,
		// and no sound manager call is made.
		RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_ui_default_tap_01);
        m_isSoundOn = (PlayerPrefs.GetInt("sound_enabled", 1) == 0) ? false : true;
        if (m_isSoundOn)
        {
            m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
            m_isSoundOn = false;
            PlayerPrefs.SetInt("sound_enabled", 0);
        }
        else
        {
            m_pauseBtnSound.image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
            m_isSoundOn = true;
            PlayerPrefs.SetInt("sound_enabled", 1);
        }
    }

    /// <summary>
    /// shows the pop up to end the level without completing it
    /// </summary>
    public void OnClickEndGame()
    {
        //if the end game button is already clicked then we dont want to do the animations for spawning it
        if(RYUserInterfaceManager.SharedInstance().CURRENT_UI!=null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE==Almevia.UserInterface.UserInterfaceStates.EndGamePopUp){
            return;
        }
		// Looped effects are stopped before the tap sound. The pause menu closes with fromEndGame
		// true, so no booster hint starts. ResetAnimation collapses the HUD, and the scroll
		// position is cached for OnPopUpClosed to restore.
		RYSoundManager.SharedInstance ().StopLoopedSFX ();
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        HidePauseMenu(true);
        ResetAnimation();
        DisableInGameAnimation();
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.EndGamePopUp, null);
    }

    /// <summary>
    /// closes the existing menu if its open while the user taps the parent panel while pause menu is open
    /// </summary>
	public void OnParentPanelClick(){
		// Tapping outside the menu while paused goes through OnPauseClicked, so its guards and
		// resume branch apply.
		if(m_isPaused){
			OnPauseClicked();
		}
	}

    /// <summary>
    /// animates the total moves count when we used the booster
    /// </summary>
    public void AnimateBoosterMovesAdd()
    {
        // Punches the moves panel scale by 0.2 on each axis for 2 s.
        iTween.PunchScale(m_movePanelAnimator.gameObject, new Vector3(0.2f, 0.2f, 0.2f), 2f);
    }

    /// <summary>
    /// sets the left panel ON/OFF. off basically means not displayed in UI
    /// </summary>
    /// <param name="val">If set to <c>true</c> value.</param>
    public void setLeftPanelVisibility(bool val){
        m_leftPanel.SetActive(val);
    }

    /// <summary>
    /// gets the visibility status of the left panel. On/Off
    /// </summary>
    /// <returns><c>true</c>, if left panel visibility was gotten, <c>false</c> otherwise.</returns>
    public bool getLeftPanelVisibility(){
        // Reads the GameObject behind the mLeftPanel CanvasGroup. setLeftPanelVisibility toggles
        // the separately serialized m_leftPanel.
        return mLeftPanel.gameObject.activeSelf;
    }

    /// <summary>
    /// sets the center panle visibility ON/OFF. Off basically means not dsiplayed in UI
    /// </summary>
    /// <param name="val">If set to <c>true</c> value.</param>
    public void setCenterPanleVisibility(bool val){
        m_centeredPanel.gameObject.SetActive(val);
    }

	/// <summary>
	/// Only the scrolling carousel (more than three boosters) is moved to index 0. Fixed layouts
	/// are not scrolled.
	/// </summary>
	public void tutorialBoosterPosition(){
		if(UnlockedBoosters.Count > 3){
            m_scrollView.UpdateSelection(0);
        }
	}

    /// <summary>
    /// sets the moves panel ON/OFF.OFF basically means not displayed in UI
    /// </summary>
    /// <param name="val">If set to <c>true</c> value.</param>
    public void setMovesPanleVisibility(bool val){
        mMovesPanel.gameObject.SetActive(val);
    }

    /// <summary>
    /// slides in the goal panel
    /// </summary>
    public void slideInGoalPanel(){
        m_goalScreen.displayGoalPanel();
    }

    // Overridden method
    public override void OnDialogueEntryAnimationStarted ()
    {
        // The booster tray is built first, because the deselect loop, uiRefForAnim and
        // updateInGameBoosterPosition below all iterate the cells it sets up.
        InitialiseBoosterSetUp();
        // Upgrade button taps are refused on tutorial levels until UpgradeButtonCanTakeTap(true)
        // is called.
        UpgradeButtonCanTakeTap(false);

		// Near-zero delay used by PlayGoalPunchAnimation before each goal punch.
		delayTimeForGoal = new WaitForSeconds(0.001f);

        FetchLeaderboardForFriendsBeat();

        m_FullSkipButtonObj.SetActive(false);
        m_TapToSkipTextParent.SetActive(false);
        // Clears the out-of-moves state and leaves booster-use mode without a fade, so no dim
        // panel lingers into the new level.
        m_outOfMovesShown=false;
        hideBoosterUsageUI(false);
        m_boosterGlowParticle.Stop();
        m_boosterGlowParticle.gameObject.SetActive(false);

        // Snaps goals, tray, icons and moves panel back to full scale and active, in case
        // ResetAnimation collapsed them earlier.
        InitializeAnimation();
        int temp;
        for (temp = 0; temp < currentInGameBoosterUI.Count; temp++)
        {
			currentInGameBoosterUI[temp].deSelect();
			currentInGameBoosterUI [temp].updateInGameBoosterCount ();
        }
        mLoadProgress = 0;
        m_goalScreen.initializeGoalPanel();
		m_lvlCmpltAlertScreen.initializeAlertPanel();

		if (uiRefForAnim != null && uiRefForAnim.Count > 0)
            uiRefForAnim.Clear();

        // The left panel is shown only on level 1.
        if(RYGamePlayer.SharedInstance().CURRENT_LEVEL==1){
            setLeftPanelVisibility(true);
        }else{
            setLeftPanelVisibility(false);
        }
            // Goal bases are listed in reverse slot order (2, 1, 0) followed by every booster
            // cell. PlayUIElementEntry snaps the first three and pops the rest one by one.
            uiRefForAnim = new List<GameObject>{BaseGoals[2].gameObject,BaseGoals[1].gameObject,BaseGoals[0].gameObject};


        for(temp=0;temp<currentInGameBoosterUI.Count;temp++){
            uiRefForAnim.Add(currentInGameBoosterUI[temp].gameObject);
        }

        // Must follow booster setup, because the pause elements read level colours and preferences
        // that are independent of the tray.
        InitializePauseElements();

        for (temp = 0; temp < currentInGameBoosterUI.Count; temp++)
        {
            currentInGameBoosterUI[temp].gameObject.SetActive(true);

        }

        // Fixed layouts (fewer than four boosters) are placed now. With four or more, the carousel
        // positions its own cells.
        if (UnlockedBoosters.Count < 4)
        {
            updateInGameBoosterPosition();
        }

        // Each effect text gets its material and localised string, then is hidden until
        // PlayNewDishAnimation or DisplayShuffleTextEffect shows it.
        RYLocalizationManager.SharedInstance().SetTextMat(m_NewDishCookedText, FontMatType.eTextEffect);
        m_NewDishCookedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new_dish");
        m_NewDishCookedText.gameObject.SetActive(false);

        RYLocalizationManager.SharedInstance().SetTextMat(m_ShuffleTextEffect, FontMatType.eTextEffect);
        m_ShuffleTextEffect.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_more_matches");
        m_ShuffleTextEffect.gameObject.SetActive(false);

        RYUnlimitedLivesManager.SharedInstance().CheckForUnlimitedLives();
        m_chefUpgradeButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_change_evolve_title");
        // The button is hidden, then its current parent and sibling index are saved. This must
        // happen before SetUpChefUpgradeButtonTut can move it under the tutorial layer.
        EnableUpgradeChefButton(false);
        SaveChefUpgradeButtonTutorialInfo();
        if (RYUtilities.IsDeviceIPhoneX())
        {
            // When IsDeviceIPhoneX is true, the booster highlight is shifted 71 units down.
            m_boosterPanelHighlight.offsetMax = new Vector2(0, -71f);
            m_boosterPanelHighlight.offsetMin = new Vector2(0, -71f);
        }
		// Clears the shared glow flag so the first prompt of this level can move the carousel
		// selection.
		RYAlmeviaExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING=false;

        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// sets up the goal panel images
    /// </summary>
    public void setGoalPanelDetails(){
        m_goalScreen.initializeGoalPanel();
    }

    /// <summary>
    /// shows the complete alert screen when the level is complete
    /// </summary>
    public void ShowLevelCompleteAlert()
    {
        //turn off all the boosters
		if (RYGameSceneManager.SharedInstance ().mChefController != null) 
        {
			// Booster meters are disabled only when a chef controller exists. The alert text
			// animation then starts regardless.
			RYGameSceneManager.SharedInstance().mChefController.DisableAllBoosterMeters();
		}
		m_lvlCmpltAlertScreen.startTextAnimation();
    }

    private void updateInGameBoosterPosition(){
        // Places icons (each cell's first child) on fixed anchors when one to three boosters are
        // unlocked and the tray is not raised. Four or more, or a null unlocked list, leave
        // positions alone. Only cells flagged IS_UNLOCKED take an anchor, in list order.
        int temp = 0;

        if(UnlockedBoosters!=null){
            temp = UnlockedBoosters.Count;
            if(!boosterTrayMovedUp){
                switch(temp){
                    case 1:
                    // One booster: among the first two cells, the first unlocked one goes to the
                    // middle anchor (entry 2), and the loop stops.
                    for (int i = 0; i < currentInGameBoosterUI.Count && i < 2; i++)
                    {
                        if(currentInGameBoosterUI[i].IS_UNLOCKED) {
                            currentInGameBoosterUI[i].DisableAnimator();
                            currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.position = m_inGameBoostersPositions[2].position;
                            // Counter-scales the icon by the inverse of its cell's scale, so it
                            // appears at unit size even if the carousel shrank the cell. A cell
                            // scale of 0.8 gives the icon 1.25. A zero axis falls back to one
                            // instead of producing an infinite scale.
                            if(currentInGameBoosterUI[i].transform.localScale.x != 0 && currentInGameBoosterUI[i].transform.localScale.y != 0)
                                currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f / currentInGameBoosterUI[i].transform.localScale.x, 1f / currentInGameBoosterUI[i].transform.localScale.y, 1);
                            else
                                currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
                            break;
                        }
                    }
                        break;
                    // Two boosters use anchors 1 and 3. tempPos advances only for unlocked cells,
                    // and only the first two cells are examined.
                    case 2:
                    List<Transform> list = new List<Transform>();
                    list.Add(m_inGameBoostersPositions[1]);
                    list.Add(m_inGameBoostersPositions[3]);
                    int tempPos = 0;
                    for (int i = 0; i < currentInGameBoosterUI.Count && i < list.Count; i++)
                    {
                        if(currentInGameBoosterUI[i].IS_UNLOCKED) {
                            currentInGameBoosterUI[i].DisableAnimator();
                            currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.position = list[tempPos++].position;
                            if(currentInGameBoosterUI[i].transform.localScale.x != 0 && currentInGameBoosterUI[i].transform.localScale.y != 0)
                                currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f / currentInGameBoosterUI[i].transform.localScale.x, 1f / currentInGameBoosterUI[i].transform.localScale.y, 1);
                            else
                                currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.localScale = Vector3.one;

                        }
                    }
                        break;
                   // Three boosters use anchors 0, 2 and 4, with only the first three cells
                   // examined and the same inverse-scale rule.
                   case 3:
                    list = new List<Transform>();
                    list.Add(m_inGameBoostersPositions[0]);
                    list.Add(m_inGameBoostersPositions[2]);
                    list.Add(m_inGameBoostersPositions[4]);
                    tempPos = 0;
                    for (int i = 0; i < currentInGameBoosterUI.Count && i < list.Count; i++)
                    {
                        if(currentInGameBoosterUI[i].IS_UNLOCKED) {
                            currentInGameBoosterUI[i].DisableAnimator();
                            currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.position = list[tempPos++].position;
                            if(currentInGameBoosterUI[i].transform.localScale.x != 0 && currentInGameBoosterUI[i].transform.localScale.y != 0)
                                currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.localScale = new Vector3(1f / currentInGameBoosterUI[i].transform.localScale.x, 1f / currentInGameBoosterUI[i].transform.localScale.y, 1);
                            else
                                currentInGameBoosterUI[i].transform.GetChild(0).gameObject.transform.localScale = Vector3.one;
                        }
                    }
                        break;
                    default:                           
                        break;
                }
            }
        }

    }

    public void onWarpZoneClick(){

    }

    /// <summary>
    /// Flips the shared stop-cell-fall switch and writes "TRUE" or "FALSE" to TESTTEXT to show its
    /// new value.
    /// </summary>
    public void TEstFall(){
        RYGameSceneManager.SharedInstance().STOP_CELL_FALL=!RYGameSceneManager.SharedInstance().STOP_CELL_FALL;

       if(RYGameSceneManager.SharedInstance().STOP_CELL_FALL){
            TESTTEXT.text="TRUE";
       }else{
           TESTTEXT.text="FALSE";
       }
   }

    /// <summary>
    /// will stop the scroll view so that the game can stop moving while we open the pause menu or some other pop
    /// </summary>
    public void DisableInGameAnimation(){
        // Only records the carousel's current position. EnableInGameAnimation writes it back
        // through UpdatePosition.
        CachedScrollPosition=m_scrollController.currentScrollPosition;
    }

    private void EnableInGameAnimation(){        
        m_scrollController.UpdatePosition(CachedScrollPosition);
    }

    /// <summary>
    /// when the user clicks on the pause button to pause the game
    /// </summary>
    public void OnPauseClicked()
    {
		// if the animation of the pause button is in place
		// OR
		// game is not complete   AND   the out of moves screen is not shown     AND    any one of the in-game boosters is selected   
		//  --> do not display pause menu
        if (m_isPauseBtnAnimating || RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN || isAnyInGameUISelected() || RYGamePlayer.SharedInstance().REMAINING_MOVES <= 0 || RYGameSceneManager.SharedInstance() == null)
        {
            return;
        }

		// Pausing is also refused while goals are cleared, items are falling or a new-recipe
		// effect runs, so the board is never frozen in the middle of resolving.
		if (RYGamePlayer.SharedInstance().isGoalCleared() || RYGamePlayer.SharedInstance ().m_itemsFalling ||
		    RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning)
        {
			return;
		}

		// Do not allow pausing while a recipe, moves or chef upgrade tutorial dialogue is animating
		if (RYUserInterfaceManager.SharedInstance ().mTutorials.isDialogueAnimating && RYTutorialManager.SharedInstance ().CURRENT_TUTORIAL != null) 
        {
			// While a recipe, moves or chef-evolve tutorial dialogue is animating, the tap is
			// ignored.
			if (RYTutorialManager.SharedInstance ().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eRecipeTutorial || RYTutorialManager.SharedInstance ().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eMovesType 
				|| RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eChefEvolvAndUpgradeTutorial)
            {
				return;
			}
		}		

        // The tap sound plays only after every guard has passed.
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

		RYGridManager gameGrid = RYGameSceneManager.SharedInstance().mGridManager;

		if (!m_isPaused)
        {
            // Pause branch: the scroll position is cached and the upgrade button hidden before
            // deciding whether the menu can actually open.
            DisableInGameAnimation();
            EnableUpgradeChefButton(false);
            // Once the tutorial flow has started, pausing is refused, except while the tutorial
            // with id 350 is current.
            bool shouldContinue = !RYGamePlayer.SharedInstance().HAS_TUT_FLOW_STARTED;
            
            // allows pausing during the delayed tutorial
            if (!shouldContinue && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 350)) {
                shouldContinue = true;
            }            
			// The menu opens only with an idle grid. GRID_BUSY is then held true so the board
			// ignores input, the level timer stops and open tutorials close before the menu
			// animates in.
			bool shouldShowPauseMenu = (gameGrid != null) && !gameGrid.GRID_BUSY && !gameGrid.INGREDIENTS_FALLING;
			shouldShowPauseMenu = shouldShowPauseMenu && shouldContinue;
			if (shouldShowPauseMenu) {
				gameGrid.GRID_BUSY = true;
				RYGamePlayer.SharedInstance().PauseLevelTimer();
				RYUserInterfaceManager.SharedInstance ().mTutorials.CloseTutorials ();
				ShowPauseMenu();
			}            
        }
        else
        {
            // Resume branch: the upgrade button is re-enabled, and the tutorial layer is shown
            // again unless a swapper selection is in progress. The grid is then freed, the timer
            // restarted and the carousel returned to its cached position.
            EnableUpgradeChefButton(true);
            if (gameGrid.GRID_PLAY_STATE != GridGamePlayState.eSwapperSelected)
            {
                RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.SetActive(true);
            }
			gameGrid.GRID_BUSY = false;
			RYGamePlayer.SharedInstance().startLevelTimer();
			HidePauseMenu(false);
            EnableInGameAnimation();
        }
    }
    
    /// <summary>
    /// when we press the phones button. trigs the pause method
    /// </summary>
    public override void OnBackButtonClick()
    {
        // The device back button toggles pause exactly like the on-screen button, with the same
        // guards.
        OnPauseClicked();
    }

    /// <summary>
    /// deselects the in game boosters as the user clicks the pause button
    /// </summary>
    /// <param name="item">Item.</param>
    public void deselectInGameBooster(InGameUIDisplay item){
        // Deselects every cell of the given type, including repeated copies in a looped carousel.
        for(int i=0;i<currentInGameBoosterUI.Count;i++){
            if(item == currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE){
                currentInGameBoosterUI[i].deSelect();
            }
        }
    }
   
	/// <summary>
	/// Waits delayTimeForGoal, resets the target to unit scale, then iTween ScaleFrom animates it
	/// from 1.7× back to its current scale over 0.1 s. A tick object, when passed, is activated,
	/// plays the goal-complete sound and receives the same tb settings.
	/// </summary>
	private IEnumerator PlayGoalPunchAnimation(GameObject targetObj, GameObject tickImageObject = null)
	{
		yield return delayTimeForGoal;
		targetObj.transform.localScale = Vector3.one;
		Hashtable tb = new Hashtable();
		tb["time"] = 0.1f;
		tb["easetype"] = iTween.EaseType.linear;
		tb["x"] = 1.7f;
		tb["y"] = 1.7f;
		iTween.ScaleFrom(targetObj, tb);
	    if (tickImageObject != null)
	    {
	        tickImageObject.transform.localScale = Vector3.one;
	        var scaleAnim = new Hashtable();

            tickImageObject.SetActive(true);
	        scaleAnim["time"] = 2;
	        scaleAnim["easetype"] = iTween.EaseType.linear;
	        scaleAnim["x"] = 2f;
	        scaleAnim["y"] = 2f;
			RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_goal_complete_01);
		    iTween.ScaleFrom(tickImageObject, tb);
	    }
    }

	/// <summary>
	/// updates the remaining moves count
	/// </summary>
	/// <param name="moveCount">Move count.</param>
	private void UpdateRemainingMoves(int moveCount)
    {
        // At or below the threshold and before level complete, the first call starts the warning:
        // the animator is enabled and a 0.5 s colour tween runs from the start colour to the
        // transition colour, then TransitionColorComplete continues it.
        if (moveCount <= m_animateFromMoveCount && !RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
        {
            if (!m_isAnimatingMovePanel)
            {
                m_isAnimatingMovePanel = true;
                m_moveCountBG.transform.localScale = Vector3.one;
                m_moveTextObj.transform.localScale = Vector3.one;
                m_movePanelAnimator.speed = 1f;
                m_movePanelAnimator.enabled = true;
                // iTween invokes "TweenUpdateAlpha" and "TransitionColorComplete" by name through
                // messages on this GameObject, so renaming either method silently breaks the
                // colour tween.
                iTween.ValueTo(gameObject, iTween.Hash("from", m_startColor, "to", m_transitionColor, "time", 0.5f, "onupdate", "TweenUpdateAlpha", "oncomplete", "TransitionColorComplete"));
            }
            
            // The animator speeds up as moves drop: 5 moves gives 1.0, 2 gives 1.45, 0 gives 1.75.
            m_movePanelAnimator.speed = 1f + (m_animateFromMoveCount - moveCount) * 0.15f;
        }
        else
        {
            // Above the threshold (for example after moves are added) or once the level is
            // complete, the colour, animator and scales return to rest.
            m_moveCountBG.color = m_startColor;
            m_isAnimatingMovePanel = false;
            m_movePanelAnimator.enabled = false;
            m_moveCountBG.transform.localScale =Vector3.one;
            m_moveTextObj.transform.localScale = Vector3.one;
        }
        
        // Every moves update also hides the upgrade button. EnableUpgradeChefButton keeps it
        // hidden once USER_MADE_MOVE is set.
        textMoveCount.text = string.Empty + moveCount;
        EnableUpgradeChefButton(false);
    }

    /// <summary>
    /// when the color of the moves panel turns red after few moves left
    /// </summary>
    private void TransitionColorComplete()
    {
        // Second stage of the warning: transition colour to end colour over 0.5 s, with no further
        // callback.
        iTween.ValueTo(gameObject, iTween.Hash("from", m_transitionColor, "to", m_endColor, "time", 0.5f, "onupdate", "TweenUpdateAlpha"));
    }

    /// <summary>
    /// updates the moves panle colo
    /// </summary>
    /// <param name="val">Value.</param>
    private void TweenUpdateAlpha(Color val)
    {
        // Receives the whole tweened Color, alpha included, and applies it to the moves
        // background.
        m_moveCountBG.color = val;
    }

    //UPDATES OBJECTIVES

    /// <summary>
    /// Updates the item objectives when items are collected
    /// </summary>
    /// <param name="objectives">Objectives.</param>
	private void UpdateItemObjectives(List<GoalDetail> objectives)
	{
		// Slot rule shared by all objective handlers. Slot 0 belongs to the recipe total when any
		// recipe goal exists, and each non-recipe goal takes the next slot in list order. Every
		// branch must advance k exactly once per non-recipe goal, or later goals draw into the
		// wrong slot.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

        int k = 0;
        if(isRecipePresentInGoalDetail) {
			k = 1;
		}
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
            {
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					k += 1;
				}
				else if (objectives[i].GOAL_TYPE == Almevia.GoalType.eIngredient && objectives[i].SubType >= (int)IngredientsType.eFlour)
				{
					// Ingredient goals with SubType at or above eFlour are handled here, and all
					// other goals only advance k. When the shown count differs from COUNT, the
					// display steps down by exactly one rather than jumping. A change from 5 to 3
					// therefore shows 4 on this event.
					if(prevCountValue[k] != objectives[i].COUNT)
					{
						// Shows the stepped count, clamped so a previous value of 1 or 0 displays
						// "0".
						textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
						GameObject m_tickImage = null;
                        bool _showcompleteEffect = false;
						// Reaching zero selects the slot's tick image and the completion variant
						// of the HUD effect, and hides the count text.
						if(prevCountValue[k]-1 == 0){
							m_tickImage = CompleateImg[k].gameObject;
                            _showcompleteEffect= true;
						}
						if(prevCountValue[k]-1 == 0){
							textObjective_Count[k].gameObject.SetActive(false);
						}else{
							textObjective_Count[k].gameObject.SetActive(true);
							objGoals[k].gameObject.SetActive(true);
							objGoalsBase[k].gameObject.SetActive(true);
							BaseGoals[k].gameObject.SetActive(true);
							objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eIngredient,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
						}

					prevCountValue[k]--;

						// Clamped at 0, so further events for a finished goal cannot drive the
						// stored count negative.
						prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
						// Effects run only while this screen is active, because Unity cannot start
						// a coroutine on an inactive GameObject.
						if (this.transform.gameObject.activeSelf) {
							RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
							// The flying HUD effect needs live play, no splash or hint on screen,
							// and the goal panel fully opaque; UpdateAlpha fading it suppresses
							// the effect. The punch animation below runs either way.
							if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
                                RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
                                // A flour goal passes eFlour to the effect. Every other qualifying
                                // subtype passes eSugar.
                                m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, (objectives[i].SubType != (int)IngredientsType.eFlour) ?IngredientsType.eSugar:IngredientsType.eFlour, _showcompleteEffect);
							}
							StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
						}
					}
					k++;
				}
				else
				{
					k++;
				}
            }
        }
    }

    public void UpdatePizzaBlockerObjectives (List<GoalDetail> objectives)
	{
		// Same slot walk and step-by-one update as UpdateItemObjectives, but only pizza blocker
		// goals react. Every non-recipe goal, ignored or not, still advances k once.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
					if(_myType == IngredientBlockers.ePizza) {
						// With goals [recipe, pizza 4] and COUNT now 3, slot 1 shows 3 and its
						// stored value becomes 3.
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
							bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
								m_tickImage = CompleateImg[k].gameObject;
								_showcompleteEffect= true;
							}
							if(prevCountValue[k]-1 == 0){
								textObjective_Count[k].gameObject.SetActive(false);
							}else{
								textObjective_Count[k].gameObject.SetActive(true);
								objGoals[k].gameObject.SetActive(true);
								objGoalsBase[k].gameObject.SetActive(true);
								BaseGoals[k].gameObject.SetActive(true);
								objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
							}

							prevCountValue[k]--;

							prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
								if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
									RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									// eNone is passed because a blocker goal has no ingredient
									// variant for the HUD effect.
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
				else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					k++;
				}
				else
				{
					k++;
				}
			}
		}
	}
	
	public void UpdateRainbowCakeObjectives (List<GoalDetail> objectives)
	{
		// Rainbow cake version of the step-down update. Slots for other goal kinds are skipped but
		// still counted.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
					if(_myType == IngredientBlockers.eRainbowCake) {
						// Runs only when the stored value differs from COUNT. A repeated event
						// carrying the same count leaves the slot untouched.
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
							bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
								m_tickImage = CompleateImg[k].gameObject;
								_showcompleteEffect= true;
							}
							if(prevCountValue[k]-1 == 0){
								textObjective_Count[k].gameObject.SetActive(false);
							}else{
								textObjective_Count[k].gameObject.SetActive(true);
								objGoals[k].gameObject.SetActive(true);
								objGoalsBase[k].gameObject.SetActive(true);
								BaseGoals[k].gameObject.SetActive(true);
								// The slot's sprite is re-fetched for the blocker subtype and the
								// current ingredient set on each step, so a slot hidden earlier is
								// re-shown correctly.
								objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
							}
							prevCountValue[k]--;

							prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
								if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
									RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
				else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					k++;
				}
				else
				{
					k++;
				}
			}
		}
	}

	public void UpdateGroceryBagObjectives (List<GoalDetail> objectives)
	{
		// Grocery bag version of the step-down update. With goals [recipe, ingredient, grocery
		// bag], the bag uses slot 2.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
					if(_myType == IngredientBlockers.eGroceryBag) {
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							// Previous value 2 shows "1" and keeps the slot visible. Previous
							// value 1 shows "0", hides the text and plays the tick.
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
							bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
								m_tickImage = CompleateImg[k].gameObject;
								_showcompleteEffect= true;
							}
							if(prevCountValue[k]-1 == 0){
								textObjective_Count[k].gameObject.SetActive(false);
							}else{
								textObjective_Count[k].gameObject.SetActive(true);
								objGoals[k].gameObject.SetActive(true);
								objGoalsBase[k].gameObject.SetActive(true);
								BaseGoals[k].gameObject.SetActive(true);
								objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
							}

							prevCountValue[k]--;

							prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
								if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
									RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
				else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					k++;
				}
				else
				{
					k++;
				}
			}
		}
	}

    /// <summary>
    /// updates the blockers such as chcken eggs on how much count left to complete goal
    /// </summary>
    /// <param name="objectives">Objectives.</param>
	private void UpdateChickenEggBlockerObjectives(List<GoalDetail> objectives)
	{
		// Subscribed to ChickenEggObjectiveUpdate in OnEnable. It steps the stationary chicken egg
		// goal down by one per differing update.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

        int k = 0;
        if(isRecipePresentInGoalDetail) {
			k = 1;
		}
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
            {
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
					if(_myType == IngredientBlockers.eStationaryChickenEgg) {
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							// Same clamped display as the other handlers: the text never shows a
							// negative number.
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
                            bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
                                m_tickImage = CompleateImg[k].gameObject;
                                _showcompleteEffect= true;
                            }
                            if(prevCountValue[k]-1 == 0){
                                textObjective_Count[k].gameObject.SetActive(false);
                            }else{
                                textObjective_Count[k].gameObject.SetActive(true);
                                objGoals[k].gameObject.SetActive(true);
                                objGoalsBase[k].gameObject.SetActive(true);
                                BaseGoals[k].gameObject.SetActive(true);
                                objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                            }

							prevCountValue[k]--;

                            prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
                                if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
                                    RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
                else if (objectives[i].GOAL_TYPE == Almevia.GoalType.eCollectible)
                {
					k++;
                }
                else
                {
					k++;
                }
            }
        }
    }

	public void UpdateBlockerObjectives(List<GoalDetail> objectives, Almevia.IngredientBlockers blockerType)
	{
		// Generic step-down update for any single blocker type passed by the caller, using the
		// same slot walk as the specific handlers.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					IngredientBlockers _objType = (IngredientBlockers)objectives[i].SubType;
					// Only goals whose blocker subtype equals blockerType are touched. Other
					// blocker, collectible and ingredient goals just advance k.
					if(_objType == blockerType) {
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
							bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
								m_tickImage = CompleateImg[k].gameObject;
								_showcompleteEffect= true;
							}
							if(prevCountValue[k]-1 == 0){
								textObjective_Count[k].gameObject.SetActive(false);
							}else{
								textObjective_Count[k].gameObject.SetActive(true);
								objGoals[k].gameObject.SetActive(true);
								objGoalsBase[k].gameObject.SetActive(true);
								BaseGoals[k].gameObject.SetActive(true);
								objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
							}

							prevCountValue[k]--;

							prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
								if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
									RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
				else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					k++;
				}
				else
				{
					k++;
				}
			}
		}
	}

	public void UpdatePumpkinBlockerObjectives (List<GoalDetail> objectives)
	{
		// Pumpkin version of the step-down update.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
					if(_myType == IngredientBlockers.ePumpkin) {
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
							bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
								m_tickImage = CompleateImg[k].gameObject;
								_showcompleteEffect= true;
							}
							if(prevCountValue[k]-1 == 0){
								textObjective_Count[k].gameObject.SetActive(false);
							}else{
								textObjective_Count[k].gameObject.SetActive(true);
								objGoals[k].gameObject.SetActive(true);
								objGoalsBase[k].gameObject.SetActive(true);
								BaseGoals[k].gameObject.SetActive(true);
								objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
							}
							// The stored value is decremented after the display is updated, so the
							// text always shows the new value while prevCountValue catches up.
							prevCountValue[k]--;

							prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
								if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
									RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
				else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					k++;
				}
				else
				{
					k++;
				}
			}
		}
	}
	
	public void updateHiddenObjectGoalsPanel(List<GoalDetail> objectives){
		// Hidden-object goals of the candy or marshmallow variant step down by one. Here the
		// sprite is looked up with the hidden-object goal type.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				// Blockers, collectibles and ingredients all occupy a slot and advance k even
				// though this method ignores them.
				if(objectives[i].GOAL_TYPE == GoalType.eHiddenObject)
				{
					HiddenObjectVariations _myType = (HiddenObjectVariations)objectives[i].SubType;
					if(_myType == HiddenObjectVariations.eCandy || _myType == HiddenObjectVariations.eMarshamallow) {
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
							bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
								m_tickImage = CompleateImg[k].gameObject;
								_showcompleteEffect= true;
							}
							if(prevCountValue[k]-1 == 0){
								textObjective_Count[k].gameObject.SetActive(false);
							}else{
								textObjective_Count[k].gameObject.SetActive(true);
								objGoals[k].gameObject.SetActive(true);
								objGoalsBase[k].gameObject.SetActive(true);
								BaseGoals[k].gameObject.SetActive(true);
								objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eHiddenObject,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
							}

							prevCountValue[k]--;

							prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
								if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
									RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
				else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					k++;
				}
				else
				{
					k++;
				}
			}
		}
	}

	public void UpdateBasketBlockerObjectives (List<GoalDetail> objectives)
	{
		// Candy basket version of the step-down update.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
					if(_myType == IngredientBlockers.eCandyBasket) {
						if(prevCountValue[k] != objectives[i].COUNT)
						{
							textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
							GameObject m_tickImage = null;
							bool _showcompleteEffect = false;
							if(prevCountValue[k]-1 == 0){
								m_tickImage = CompleateImg[k].gameObject;
								_showcompleteEffect= true;
							}
							if(prevCountValue[k]-1 == 0){
								textObjective_Count[k].gameObject.SetActive(false);
							}else{
								textObjective_Count[k].gameObject.SetActive(true);
								objGoals[k].gameObject.SetActive(true);
								objGoalsBase[k].gameObject.SetActive(true);
								BaseGoals[k].gameObject.SetActive(true);
								objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
							}
							prevCountValue[k]--;

							prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
							if (this.transform.gameObject.activeSelf) {
								RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
								if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
									RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
									m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								}
								StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
							}
						}
					}
					k++;
				}
				else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					k++;
				}
				else
				{
					k++;
				}
			}
		}
	}

    /// <summary>
    /// updates the objective UI(panel on top left of the screen) when the counter blocker type of goal is cleared
    /// </summary>
    /// <param name="objectives">Objectives.</param>
    private void UpdateCounterBlockerObjectives(List<GoalDetail> objectives)
    {
        // Handles all six counter blocker variants (moving, stagnant and normal, each in plain and
        // colour form) with the step-down update. It is subscribed to
        // CounterBlockerObjectivesUpdate in OnEnable.
        bool isRecipePresentInGoalDetail = false;
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE == Almevia.GoalType.eRecipe)
            {
                isRecipePresentInGoalDetail = true;
                break;
            }
        }

        int k = 0;
        if (isRecipePresentInGoalDetail)
        {
            k = 1;
        }
        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
            {
                if (objectives[i].GOAL_TYPE == GoalType.eBlockers)
                {
                    IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
                    // Any of the six subtypes matches. A level with two counter goals in different
                    // slots steps each slot separately whenever its own stored value differs.
                    if (_myType == IngredientBlockers.eMovingCounterBlocker || _myType == IngredientBlockers.eStagnantCounterBlocker || _myType == IngredientBlockers.eNormalCounterBlocker || _myType == IngredientBlockers.eColorMovingCounterBlocker || _myType == IngredientBlockers.eColorStagnantCounterBlocker || _myType == IngredientBlockers.eColorNormalCounterBlocker)
                    {
                        if (prevCountValue[k] != objectives[i].COUNT)
                        {
                            textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
                            GameObject m_tickImage = null;
                            bool _showcompleteEffect = false;
                            if (prevCountValue[k] - 1 == 0)
                            {
                                m_tickImage = CompleateImg[k].gameObject;
                                _showcompleteEffect = true;
                            }
                            if (prevCountValue[k] - 1 == 0)
                            {
                                textObjective_Count[k].gameObject.SetActive(false);
                            }
                            else
                            {
                                textObjective_Count[k].gameObject.SetActive(true);
                                objGoals[k].gameObject.SetActive(true);
                                objGoalsBase[k].gameObject.SetActive(true);
                                BaseGoals[k].gameObject.SetActive(true);
                                objGoals[k].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eBlockers, objectives[i].SubType, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
                            }

                            prevCountValue[k]--;

                            prevCountValue[k] = prevCountValue[k] < 0 ? 0 : prevCountValue[k];
                            if (this.transform.gameObject.activeSelf)
                            {
                                RYGridManager temp = RYGameSceneManager.SharedInstance().mGridManager;
                                if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1)
                                {
                                    RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect();
                                    m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
                                }
                                StartCoroutine(PlayGoalPunchAnimation(objGoals[k].transform.gameObject, m_tickImage));
                            }
                        }
                    }
                    k++;
                }
                else if (objectives[i].GOAL_TYPE == GoalType.eCollectible)
                {
                    k++;
                }
                else
                {
                    k++;
                }
            }
        }
    }

    /// <summary>
    /// updates the objective UI(panel on top left of the screen) when the collectible type objective is cleared
    /// </summary>
    /// <param name="objectives">Objectives.</param>
    private void UpdateCollectibleObjectives(List<GoalDetail> objectives)
    {
		// Steps collectible goals down by one. Blockers take their slot through k += 1, and
		// ingredients and hidden objects through the else branch.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
			{
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					k += 1;
				}
				else if(objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					// With goals [collectible 3] and no recipe, slot 0 shows 2 after the first
					// differing update.
					if(prevCountValue[k] != objectives[i].COUNT)
					{
						textObjective_Count[k].text = (prevCountValue[k] - 1 <= 0) ? "0" : "" + (prevCountValue[k] - 1);
						GameObject m_tickImage = null;
						bool _showcompleteEffect = false;
						if(prevCountValue[k]-1 == 0){
							m_tickImage = CompleateImg[k].gameObject;
							_showcompleteEffect= true;
						}
						if(prevCountValue[k]-1 == 0){
							textObjective_Count[k].gameObject.SetActive(false);
						}else{
							textObjective_Count[k].gameObject.SetActive(true);
							objGoals[k].gameObject.SetActive(true);
							objGoalsBase[k].gameObject.SetActive(true);
							BaseGoals[k].gameObject.SetActive(true);
							objGoals[k].sprite =RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eCollectible,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
						}
						prevCountValue[k]--;

						prevCountValue[k] = prevCountValue [k] < 0 ? 0 : prevCountValue [k];
						if (this.transform.gameObject.activeSelf) {
							RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
							if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
								RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
                                m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
								
							}

							StartCoroutine (PlayGoalPunchAnimation (objGoals[k].transform.gameObject, m_tickImage));
						}
					}
					k++;
				}
				else
				{
					k++;
				}
			}
        }
    }

    /// <summary>
    /// initialized the objectives details when come across new level
    /// </summary>
    /// <param name="objectives">Objectives.</param>
   private void initializeObjectives(List<GoalDetail> objectives)
   {
        // Sums every recipe goal into slot 0 (counts 2 and 1 show 3), then hands each other goal
        // to SetObjGoals with a sprite for its type in slots 1 onward. Without a recipe, other
        // goals start at slot 0.
        int addTo = 0;
        bool isRecipePresentInGoalDetail = false;
       for(int i=0;i<objectives.Count;i++){
		   if(objectives[i].GOAL_TYPE == GoalType.eRecipe){
				addTo += objectives[i].COUNT;
				isRecipePresentInGoalDetail = true;
				textObjective_Count[0].gameObject.SetActive(true);
				objGoals[0].gameObject.SetActive(true);
				objGoalsBase[0].gameObject.SetActive(true);
				BaseGoals[0].gameObject.SetActive(true);
				objGoals[0].sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eRecipe,0,RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
			}
       }

        int k = 0;

        if (isRecipePresentInGoalDetail)
        {
			GameObject _tickImageObject = null;
			// A zero recipe total means the recipe is already done: the tick image is selected and
			// the count hidden.
			if(addTo <= 0){
				_tickImageObject = CompleateImg[0].gameObject;
				textObjective_Count[0].gameObject.SetActive(false);
			} else{
                textObjective_Count[0].gameObject.SetActive(true);
			}

			// The recipe slot redraws and punches only when the total differs from what is shown.
			// setDefaultGoalsImg zeroes the stored values, so a fresh level with a positive total
			// always draws.
			if (prevCountValue[0] != addTo)
            {
                textObjective_Count[0].text = "" + addTo;
                prevCountValue[0] = addTo;
                if (this.transform.gameObject.activeSelf)
                {
                    StartCoroutine(PlayGoalPunchAnimation(objGoals[0].transform.gameObject,_tickImageObject));
                }
            }
            k = 1;            
        }

        // All three slot borders are re-enabled on each call. Collectible slots switch theirs off
        // below.
        for (int j = 0; j <  3; j++)
        {
			objGoalsBorder [j].enabled = true;
		}
		for (int i = 0; i < objectives.Count; i++)
		{
			if (objectives[i].GOAL_TYPE == GoalType.eRecipe)
			{
			} else {
				if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
				{
					SetObjGoals(objectives,i,k,RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
					k++;
				}
				else if(objectives[i].GOAL_TYPE == GoalType.eHiddenObject)
				{
					SetObjGoals(objectives,i,k,RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eHiddenObject,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
					k++;
				}
				else if(objectives[i].GOAL_TYPE == GoalType.eCollectible)
				{
					objGoalsBorder [k].enabled = false;
					SetObjGoals(objectives,i,k,RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eCollectible,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
					k++;
				}
				else
				{
					// Any goal that is not a recipe, blocker, hidden object or collectible is
					// drawn with the ingredient sprite lookup.
					SetObjGoals(objectives,i,k,RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eIngredient,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
					k++;
				}
			}
        }
   }

   private void UpdateStarsObjectives(List<GoalDetail> objectives)
   {
		
		// Only ingredient goals whose SubType is eCookie are redrawn, with absolute counts through
		// SetObjGoals. Blockers and collectibles take their slot without changes, and any other
		// goal advances k through the else branch.
		bool isRecipePresentInGoalDetail = false;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				isRecipePresentInGoalDetail = true;
				break;
			}
		}

		int k = 0;
		if(isRecipePresentInGoalDetail) {
			k = 1;
		}

       for (int i = 0; i < objectives.Count; i++)
       {
           if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
           {
			   if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
			   {
				   k += 1;
			   }
			   else if(objectives[i].GOAL_TYPE == GoalType.eCollectible)
			   {
				   k += 1;
			   }
			   else
			   {
				   
				   if(objectives[i].SubType == (int)IngredientsType.eCookie){
					   SetObjGoals(objectives,i,k,RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eIngredient,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
				   }
				   k++;
			   }
           }
       }
   }

   /// <summary>
   /// Determines whether the goal UI of the given blocker is updated by its own event instead of immediately.
   /// </summary>
   /// <returns><c>true</c> if the blocker does not need an immediate goal UI update; otherwise, <c>false</c>.</returns>
   /// <param name="blocker">Blocker.</param>
   private bool DoesntRequireImmediateUpdateInGoalUI(IngredientBlockers blocker)
	{
		// Linear scan of the exclusion array; returns true on the first match.
		bool ShouldntUpdate = false;

        for(int i=0;i<mBlockerDoesntRequireImmediateGoalUpdate.Length;i++)
        {
            if(mBlockerDoesntRequireImmediateGoalUpdate[i] == blocker)
            {
                ShouldntUpdate = true;
                break;
            }
        }

		return ShouldntUpdate;
	}
    /// <summary>
    /// updates the objectives in the panel on top left screen
    /// </summary>
    /// <param name="objectives">Objectives.</param>
    private void UpdateObjectives(List<GoalDetail> objectives)
    {
		// General refresh with absolute counts. The recipe slot shows the summed total. Blockers
		// outside the exclusion list, and ingredients that are neither cookies nor
		// kItemTypesIngredients, are set through SetObjGoals. Excluded blockers, cookies, item
		// ingredients, collectibles and hidden objects are left to their own handlers, which step
		// by one.
		bool isRecipePresentInGoalDetail = false;
		int addTo = 0;
		for (int i = 0; i < objectives.Count; i++) {
			if (objectives [i].GOAL_TYPE == Almevia.GoalType.eRecipe) {
				addTo += objectives [i].COUNT;
				isRecipePresentInGoalDetail = true;
				textObjective_Count[0].gameObject.SetActive(true);
				objGoals[0].gameObject.SetActive(true);
				objGoalsBase[0].gameObject.SetActive(true);
				BaseGoals[0].gameObject.SetActive(true);
			}
        }

        int k = 0;

        if (isRecipePresentInGoalDetail)
        {
			GameObject _tickImageObject = null;
            bool _showcompleteEffect = false;
			// A total of zero selects the tick and the completion effect, and hides the recipe
			// count.
			if(addTo <= 0){
				_showcompleteEffect = true;
				_tickImageObject = CompleateImg[0].gameObject;
				textObjective_Count[0].gameObject.SetActive(false);
			}else{
				textObjective_Count[0].gameObject.SetActive(true);
			}

            if (prevCountValue[0] != addTo)
            {
                textObjective_Count[0].text = "" + addTo;
                prevCountValue[0] = addTo;
                if (this.transform.gameObject.activeSelf)
                {
					RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
					if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1) {
						RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
						// k is still 0 here, so the HUD effect flies to the recipe slot.
						m_effect.startAnimation(objGoals[k].transform.gameObject.transform.position, IngredientsType.eNone, _showcompleteEffect);
					}
                    StartCoroutine(PlayGoalPunchAnimation(objGoals[0].transform.gameObject,_tickImageObject));
                }
            }
            k = 1;
        }

        for (int i = 0; i < objectives.Count; i++)
        {
            if (objectives[i].GOAL_TYPE != Almevia.GoalType.eRecipe)
            {
                if(objectives[i].GOAL_TYPE == GoalType.eBlockers)
                {
					IngredientBlockers _myType = (IngredientBlockers)objectives[i].SubType;
					if(!DoesntRequireImmediateUpdateInGoalUI(_myType))
						SetObjGoals(objectives,i,k,RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eBlockers,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
					k++;
				}
                else if(objectives[i].GOAL_TYPE == GoalType.eCollectible)
                {
					k+=1;                    
                }
				else if(objectives[i].GOAL_TYPE == GoalType.eHiddenObject)
				{
					k+=1;                    
				}
                else
                {                    
					// Cookies are refreshed by UpdateStarsObjectives, and item-type ingredients by
					// UpdateItemObjectives, so both are skipped here.
					if(objectives[i].SubType != (int)IngredientsType.eCookie && !RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains((IngredientsType)objectives[i].SubType))
						SetObjGoals(objectives,i,k,RYCellDisplayManager.SharedInstance().getGoalSprites(Almevia.GoalType.eIngredient,objectives[i].SubType,RYGridConfigManger.Instance().getCurrentLevelIngredientSet()));
					k++;
                }
            }
        }

    }

    private void SetObjGoals(List<GoalDetail> objectives,int i,int index,Sprite mySprite)
	{
		// Writes COUNT into slot index directly, with no single step. Nothing happens when COUNT
		// equals the stored value: a fresh slot (stored 0) with COUNT 0 stays hidden. A null list
		// throws ArgumentException.
		if (objectives != null) 
        {
            if (prevCountValue[index] != objectives[i].COUNT)
            {
                textObjective_Count[index].text = "" + objectives[i].COUNT;
                GameObject m_tickImageObject = null;
                bool _showcompleteEffect = false;
				// Only ingredient goals pass their subtype to the HUD effect. All other goal types
				// use eNone.
				IngredientsType myIType = IngredientsType.eNone;
				if(objectives[i].GOAL_TYPE == GoalType.eIngredient){
					
					myIType = (IngredientsType)objectives[i].SubType;
				}
                // At zero the tick and completion effect are used and the count hidden. In that
                // case the goal icon is not activated here.
                if(objectives[i].COUNT == 0)
                {
					m_tickImageObject = CompleateImg[index].gameObject;
                    _showcompleteEffect =true;
					textObjective_Count[index].gameObject.SetActive(false);
                }
                else
                {
					textObjective_Count[index].gameObject.SetActive(true);
					objGoals[index].gameObject.SetActive(true);
					objGoalsBase[index].gameObject.SetActive(true);
					BaseGoals[index].gameObject.SetActive(true);
					objGoals[index].sprite = mySprite;
					
                }


                prevCountValue[index] = objectives[i].COUNT;
                if (this.transform.gameObject.activeSelf)
                {
					RYGridManager temp = RYGameSceneManager.SharedInstance ().mGridManager;
					// Compared with the step handlers, this path also requires the pieces
					// mechanism to exist and checks the pooled effect for null before using it.
					if (temp != null && temp.GRID_PLAY_STARTED && !mSplashScreen.activeSelf && !mHintTemplate.gameObject.activeSelf && m_leftPanel.activeSelf && mLeftPanel.alpha == 1 && RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism != null)
					{
						RYHudEffect m_effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableHudEffect ();
						if(m_effect != null){
							m_effect.startAnimation(objGoals[index].transform.gameObject.transform.position, myIType, _showcompleteEffect);
						}
					}
                    StartCoroutine(PlayGoalPunchAnimation(objGoals[index].transform.gameObject, m_tickImageObject));
                }
            }
        }
        else
        {
            throw new ArgumentException("objectives NULL");
        }
	}

	/// <summary>
	/// After 0.2 s, scrolls the carousel to index 2 over 0.6 s. LoadGame starts it only when more
	/// than three boosters are unlocked.
	/// </summary>
	public IEnumerator animateBoosters(){
		yield return new WaitForSeconds(0.2f);
        m_scrollController.ScrollTo(2, 0.6f);
	}

    /// <summary>
    /// repositions the white highlight panel over the selected booster after a frame
    /// </summary>
    /// <returns>The white panel position.</returns>
    /// <param name="obj">Object.</param>
    IEnumerator resetWhitePanelPos(GameObject obj){
        // The highlight is shown only on the next frame, at the target's position at that time.
        // displayBoosterUsageUI hides it first, so it never appears at a stale spot.
        yield return null;
        mBoosterUsageWhitePanel.gameObject.SetActive(true);
        mBoosterUsageWhitePanel.transform.position=obj.transform.position;
    }


    /// <summary>
    /// displays the asset bundle download progress when downloading recipes and other assets of the level
    /// </summary>
    private void displayProgress()
    {
        // Eases toward the target with Lerp t = deltaTime × speed and rounds each frame. Shown 40,
        // target 100, speed 3 and deltaTime 0.016 gives t 0.048, 42.88, then 43. At speed 1 and 60
        // fps, a gap under about 30 rounds back to the same value, so the display holds.
        if (mCurrentDisplayedPercentage <= mCurrentAssetBundleProgress)
        {
            mCurrentDisplayedPercentage = Mathf.RoundToInt(Mathf.Lerp(mCurrentDisplayedPercentage, mCurrentAssetBundleProgress, Time.deltaTime * mDisplayProgressSpeed));
            // LoadGame's 110.01 target lets the Lerp pass 100, and this cap then pins the display
            // at exactly 100.
            if (mCurrentDisplayedPercentage > 100)
            {
                mCurrentDisplayedPercentage = 100;
            }
        }
        // The same percentage goes to every loading label.
        if (mLoadindTextAnimation != null)
        {
            for (int i = 0; i < mLoadindTextAnimation.Length; i++)
            {
                if (mLoadindTextAnimation != null)
                {
                    mLoadindTextAnimation[i].UpdateLoadingText(mCurrentDisplayedPercentage);
                }
            }
        }
    }

    public void Update()
    {
		// Per frame: the loading display is updated, and PAUSE_ON_VIEW is set false only while the
		// pause background is exactly at zero scale, so it stays true for the whole shrink tween.
		// Each booster cell then refreshes its display.
		displayProgress();
		if(m_pauseBg.transform.localScale == Vector3.zero){
			RYGamePlayer.SharedInstance().PAUSE_ON_VIEW = false;
		}else{
			RYGamePlayer.SharedInstance().PAUSE_ON_VIEW = true;
		}
		updateInGameBoostersDisplay();
    }

	/// <summary>
	/// updates the in game boosters panel.
	/// </summary>
	private void updateInGameBoostersDisplay(){
		for(int i=0;i<currentInGameBoosterUI.Count;i++){
			currentInGameBoosterUI[i].updateInGameBoostersDisplay();
		}
	}

    private void displayNoNetworkDialogueForAssetDownload()
    {
        // The simple dialogue receives an eNoNetwork alert plus localisation keys for its title
        // and description. Closing it reaches OnCloseSimpleDialogue, which retries the download
        // while no grid exists.
        Debug.Log("Display No Network Dialog");
        Dictionary<string, object> noNetworkDialougeData = new Dictionary<string, object>();
        noNetworkDialougeData.Add("alert_type", SimpleAlertTypes.eNoNetwork);
        noNetworkDialougeData.Add("title", "asset_download_title");
        noNetworkDialougeData.Add("desc", "asset_download_desc");
        if (RYUserInterfaceManager.SharedInstance() != null)
        {
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(noNetworkDialougeData);
        }
    }

	/// <summary>
	/// Gets the blockers of the current level that come from asset bundles
	/// </summary>
	/// <returns>The blocker in level asset bundle.</returns>
	private List<IngredientBlockers> GetBlockerInLevelAssetBundle()
	{
		// Keeps only the level's blockers that come from asset bundles, dropping duplicates so
		// each bundle counts once toward the download total.
		List<IngredientBlockers> toReturn = new List<IngredientBlockers>();
		List<IngredientBlockers> blockersInCurrentLevel = RYGridConfigManger.Instance().GetBlockersWhichAreAppearInThisLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		for(int i=0; i < blockersInCurrentLevel.Count; i++)
		{
			if(RYAssetBundleManager.SharedInstance().IsBlockerFromBundle(blockersInCurrentLevel[i])){
				if(toReturn.Contains(blockersInCurrentLevel[i]) == false)
					toReturn.Add(blockersInCurrentLevel[i]);
			}
        }
		return toReturn;
	}
    /// <summary>
    /// Downloads the recipe assets when the user starts the gamePlay
    /// </summary>
    private void downloadRecipeAssets()
    {
        // Both progress values are reset, because this also runs again as the retry after a
        // network failure.
        mCurrentAssetBundleProgress = 0;
        mLoadProgress = 0;
		// Collects the distinct recipe types of the level's target recipes. Ids whose types are A,
		// A, B give [A, B].
		List<int> totalRecipies = RYGridConfigManger.Instance().GetTargetRecipeIds();
		List<RecipeType> totalRecipiesType = new List<RecipeType>();
		if (totalRecipies != null) {
			for (int i = 0; i < totalRecipies.Count; i++) {
				RecipeType tType = (RecipeType)Convert.ToInt32 (RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam (totalRecipies [i], RecipeParam.eRecipeType));
				if (!totalRecipiesType.Contains (tType)) {
					totalRecipiesType.Add (tType);
				}
			}
		}

		// The basket type is always appended, so the recipe list has at least one entry.
		// mTotalAssetsToDownload is therefore at least 1, and DownloadProgressUpdate never divides
		// by zero.
		totalRecipiesType.Add(RecipeType.eBasket);

		//Have to unload asset bundles which are not in level, as we are not unloading the asset bundles status will be wrong
        if(RYAssetBundleManager.SharedInstance().TotalRecipeBundleLoadedCount() > 5)//why because if its less than 5 it means we have buffer and dont need to unload
			RYAssetBundleManager.SharedInstance().UnloadRecipesAssetBundlesExceptThese(totalRecipiesType);

        List<IngredientBlockers> blockersAssets = GetBlockerInLevelAssetBundle();
        mTotalAssetsDownloadedSoFar = 0;
		// Total bundles expected: recipe types plus blocker bundles. DownloadProgressUpdate
		// divides successes by this value.
		mTotalAssetsToDownload = totalRecipiesType.Count + blockersAssets.Count;

		// Decides only whether the loading screen shows a percentage. It becomes true at the first
		// recipe or blocker bundle that is not cached for its configured version and is marked
		// remote. Once a recipe needs downloading, the blocker pass is skipped.
		bool IsDownloaingRequired = false;
        if(mTotalAssetsToDownload > 0)
        {
			for (int i = 0; i < totalRecipiesType.Count; i++) {
                // The recipe type's integer value is reused as the asset bundle type.
                AlmeviaAssetBundleType assetType = (AlmeviaAssetBundleType)Convert.ToInt32(totalRecipiesType[i]);
				string fileName = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(assetType);
                int version = Convert.ToInt32(RYConfigManager.SharedInstance ().GetRecipesBundleDetails (totalRecipiesType[i], RecipeBundleDetails.eVersion));
                bool isAvailableInCache = RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(fileName, version);

				if (!isAvailableInCache)
                {
					bool isRemote = (bool)RYConfigManager.SharedInstance ().GetRecipesBundleDetails (totalRecipiesType [i], RecipeBundleDetails.eBundle);
					if (isRemote) {
						IsDownloaingRequired = true;
						break;
					}
				}
			}

			if (IsDownloaingRequired == false) {
				for (int i = 0; i < blockersAssets.Count; i++) {
					if(RYAssetBundleManager.SharedInstance().IsBlockerFromBundle(blockersAssets[i])){
                        AlmeviaAssetBundleType tAssetType = RYAssetBundleManager.SharedInstance().GetAssetBundleType(blockersAssets[i]);
						string fileName = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(RYAssetBundleManager.SharedInstance().GetAssetBundleType(blockersAssets[i]));
						int version = Convert.ToInt32(RYConfigManager.SharedInstance ().GetIngredientBlockerBundleDetails (blockersAssets[i], RecipeBundleDetails.eVersion));
                        bool isAvailableInCache = RYAssetBundleManager.SharedInstance().checkIfAssetAvailable(fileName, version);
						if (!isAvailableInCache) {
							bool isRemote = (bool)RYConfigManager.SharedInstance ().GetIngredientBlockerBundleDetails (blockersAssets [i], RecipeBundleDetails.eBundle);
							if (isRemote) {
								
								IsDownloaingRequired = true;
								break;
							}
						}
					}
				}
			}
        }else {
			IsDownloaingRequired = false;
		}

		RYGamePlayer.SharedInstance ().SetShowLoadingPrecentage (IsDownloaingRequired);
		//Download Recipe Type Resources
		RYAssetBundleManager.SharedInstance ().LoadAllRequiredRecipeTypeBundles (totalRecipiesType, (bool val) => {
			//Download IngredientBlockers Resources
			if (val) {
                // The nested callbacks fix the order: blocker bundles load only after recipe
                // bundles report success, and the game or cutscene starts only after both. A
                // failure at either stage shows the no-network dialogue. Both stages report
                // per-bundle progress through DownloadProgressUpdate.
                RYAssetBundleManager.SharedInstance().LoadAllRequiredIngredientBlockerBundles(blockersAssets, (bool val1) => {
					if (val1) {
                        // A configured cutscene plays unless this is a try-again. The moves panel
                        // and carousel are hidden until setTvStatusOff restores them. The GingiMan
                        // cutscene drops the TV frame when the journal is enabled.
                        if (cutSceneType != CutSceneType.eNone && !isFromTryAgain)
                        {
							setMovesPanleVisibility(false);
							m_scrollView.gameObject.GetComponent<CanvasGroup>().alpha = 0;
                            isCutSceneBeforePlay = true;
							RYAnalyticsEventManager.SharedInstance().CutSceneEvent("cutscene_start");
							m_shouldShowTV = true;
							if(cutSceneType == CutSceneType.eCutScene_GingiMan)
								m_shouldShowTV = !RYConfigManager.SharedInstance().IsJournalEnabled();
							prepareCutScene();
							StartCoroutine(setTvStatusOn());
                        }
                        else
                        {
							StartCoroutine(LoadGame());
						}
					}
					else
					{
						displayNoNetworkDialogueForAssetDownload();
					}
				}, DownloadProgressUpdate);
			}
			else
			{
				displayNoNetworkDialogueForAssetDownload();
			}
		}, DownloadProgressUpdate);
    }

    public override void OnDialogueEntryAnimationCompleted ()
    {
        // The cutscene completion handler is removed and added again, because
        // EventCutSceneCompleate unsubscribes itself after each run.
        GameEventManager.Instance.EventCutSceneCompleate -= new GameEventManager.GameEventBool(EventCutSceneCompleate);
        GameEventManager.Instance.EventCutSceneCompleate += new GameEventManager.GameEventBool(EventCutSceneCompleate);
        m_CutSceneTextFx.gameObject.SetActive(false);
        RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.mx_ingame, false, 0, 0.6f);
        base.OnDialogueEntryAnimationCompleted ();
        
        // All goal slots and stored counts are cleared here, before the grid starts sending
        // objective events.
        setDefaultGoalsImg();

        cutSceneType = RYGridConfigManger.Instance().getCutSceneType();

        // When IsDeviceIPhoneX is true, cutscenes are suppressed entirely.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            cutSceneType = CutSceneType.eNone;
        }

		// Without a cutscene, or on a try-again, the TV pieces are hidden and the chosen hint or
		// the splash appears now. With a cutscene, prepareCutScene handles these steps after
		// downloading.
		if (cutSceneType == CutSceneType.eNone || isFromTryAgain == true)
        {
			isCutSceneBeforePlay = false;
			m_FullSkipButtonObj.SetActive(false);
			m_TapToSkipTextParent.SetActive(false);
			deactiveTvElement();
			mHintTemplate.gameObject.SetActive(false);
			m_scrollController.ScrollTo(0, 0f);
			updateInGameBoosterPosition();
			DisplayHintDetails();
		}

		// The display restarts from 0 at speed 1 before loading begins.
		mDisplayProgressSpeed = 1f;
		mCurrentDisplayedPercentage = 0f;
		downloadRecipeAssets();
    }
	
	void DownloadProgressUpdate(AlmeviaAssetBundleType assetType, bool val)
	{
		// Only successful bundles count. Progress is successes divided by total, times 100, so 2
		// of 5 gives 40. A failed report leaves the value unchanged.
		if (val)
        {
			mTotalAssetsDownloadedSoFar++;
		}
        mCurrentAssetBundleProgress = ((float)mTotalAssetsDownloadedSoFar / (float)mTotalAssetsToDownload) * 100;
	}

    private void OnConnectedToInternet()
    {
        // Retries the download only while the grid has not been created, meaning loading never got
        // as far as starting the level.
        if (RYGameSceneManager.SharedInstance().mGridManager == null)
        {
            downloadRecipeAssets();
        }
    }

    /// <summary>
    /// When confirmed via internet dialogue call this.On click method
    /// </summary>
    /// <param name="inType">In type.</param>
    private void OnCloseSimpleDialogue(int inType)
    {
        // The dialogue reports its type as an int. Only the no-network alert triggers a retry.
        SimpleAlertTypes alertType = (SimpleAlertTypes)inType;
        if (alertType == SimpleAlertTypes.eNoNetwork)
        {
            OnConnectedToInternet();
        }
    }

    /// <summary>
    /// Prepares the cut scene. instantiates all objecst such as the boss etc which are reqeuired for cut scene to play
    /// </summary>
    private void prepareCutScene(){
		// Prepares the board behind the cutscene. Hint and splash are hidden, the carousel reset
		// and the lines loaded. The camera enters gameplay state with the cutscene flag, the
		// environment starts with its items hidden, and the grid starts in cutscene mode with its
		// gradient faded to 0 over 0.1 s.
		mHintTemplate.gameObject.SetActive(false);
		m_scrollController.ScrollTo(0, 0f);
		updateInGameBoosterPosition();
        mSplashScreen.SetActive(false);
		string iOriginalLines = RYLocalizationManager.SharedInstance().getLocalizedString(m_lvlCmpltAlertScreen.GetCutSceneStringKey(cutSceneType));
		// Splits the localised text on CRLF and drops empty pieces, so "A\r\n\r\nB" gives two
		// lines, each shown in turn by startCutSceneText.
		string[] mSplitedLines = { "\r\n" };
		totalCutsceneLines = iOriginalLines.Split(mSplitedLines, StringSplitOptions.RemoveEmptyEntries);
		m_SkipText.text = RYLocalizationManager.SharedInstance().getLocalizedString("skip");
        RYEnvtCamController.SharedInstance().setCameraState(RYEnvtCamController.CameraState.eGamePlay,isCutSceneBeforePlay);
        RYGameSceneManager.SharedInstance().mEnvtSystem.StartEnvtSystem();
        RYGameSceneManager.SharedInstance().mEnvtSystem.SetActiveStatusOfItems(false);
		// Each of these two cutscenes swaps in its own kitchen set. curtainClosed switches the
		// same sets back.
		if (cutSceneType == CutSceneType.eCutSceneLvl_1)
		{
			RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForCutscean(false);
		}
		if (cutSceneType == CutSceneType.eCutScene_GingiMan)
		{
			RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForGingiManCutscene(true);
		}
		RYGameSceneManager.SharedInstance().mEnvtSystem.AdjustFlame(true);
		RYAssetBundleManager.SharedInstance().UnloadAllComicStripAssetBundles();
		RYGameSceneManager.SharedInstance().mGridManager.StartGrid(isCutSceneBeforePlay);
		RYGameSceneManager.SharedInstance().mGridManager.createGridBackGround(isCutSceneBeforePlay);
		RYGameSceneManager.SharedInstance().mGridManager.ChangeGradientAlpha(0f , 0.1f);
		
		
		// The TV frame's borders, masks and extra borders take the level's grid background colour
		// and sprite, so the frame matches the board.
		if (m_shouldShowTV) {
			m_TvBorderGradient.gameObject.SetActive(true);
			m_TvImage.SetActive(true);
			m_TvOnOffImage.gameObject.SetActive(true);
			m_TvImage.transform.localScale = Vector3.one;
			m_TvImageLeft.color = new Color(1f, 1f, 1f, 1f);
			m_TvImageRight.color = new Color(1f, 1f, 1f, 1f);
			m_TVImageShine.gameObject.SetActive(true);
			
			// Border offsets are zeroed before ResetCutScenePos tweens them away.
			SetDefaultTopSideTvBorder();
			GridColor gridType = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
			for (int i = 0; i < m_TvBorders.Length; i++) {
				m_TvBorders[i].mRect.gameObject.SetActive(true);
				m_TvBorders[i].mImage.color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridType);
				m_TvBorders[i].mImage.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridType);
			}
			
			m_TvMaskParent.SetActive(true);			
			m_MaskGridImg[0].gameObject.SetActive(true);
			m_MaskGridImg[0].color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridType);
			m_MaskGridImg[0].sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridType);

			m_MaskGridImg[1].gameObject.SetActive(true);
			m_MaskGridImg[1].color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridType);
			m_MaskGridImg[1].sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridType);

			// The extra side borders appear only when the camera aspect (width over height) is at
			// least 0.75. A 3:4 screen gives 0.75 and shows them; 9:16 gives 0.5625 and hides
			// them.
			float aspect = Camera.main.aspect;
			int value = (aspect >= 0.75f) ? 1 : 0;
			if (value == 1) {
				m_TvBorderExtraLeft.color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridType);
				m_TvBorderExtraLeft.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridType);

				m_TvBorderExtraRight.color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(gridType);
				m_TvBorderExtraRight.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(gridType);

				m_TvBorderExtraLeft.gameObject.SetActive(true);
				m_TvBorderExtraRight.gameObject.SetActive(true);
			}
			else{
				m_TvBorderExtraLeft.gameObject.SetActive(false);
				m_TvBorderExtraRight.gameObject.SetActive(false);
			}
		}
		// The recipe is created here for every cutscene except GingiMan, which creates it in
		// ResetCutScenePosCompleate.
		if (cutSceneType != CutSceneType.eCutScene_GingiMan)
			RYGameSceneManager.SharedInstance().CreateRecipe(isCutSceneBeforePlay);
    }

	/// <summary>
	/// Hides every TV overlay piece. It is used when no cutscene plays and after a cutscene ends
	/// with the TV shown.
	/// </summary>
	void deactiveTvElement(){
		m_TvBorderGradient.gameObject.SetActive(false);
		m_TvImage.SetActive(false);
		m_TvOnOffImage.gameObject.SetActive(false);
		for (int i = 0; i < m_TvBorders.Length; i++) {
			m_TvBorders[i].mRect.gameObject.SetActive(false);
		}
		m_TvMaskParent.SetActive(false);
		m_MaskGridImg[0].gameObject.SetActive(false);
		m_MaskGridImg[1].gameObject.SetActive(false);
		m_TvBorderExtraLeft.gameObject.SetActive(false);
		m_TvBorderExtraRight.gameObject.SetActive(false);
	}

    /// <summary>
    /// on click skip the cut scnee so that it wont play the whole time
    /// </summary>
    public void OnClickedFullSkipButton()
    {
        // Two-tap skip. The first tap shows the localised "tap to skip" prompt. A second tap while
        // the prompt is visible stops the cutscene and runs the completion path with isSkip true,
        // so "cutscene_skip" is sent instead of "cutscene_end".
        if (m_TapToSkipTextParent.activeSelf)
        {
            m_TapToSkipTextParent.SetActive(false);
            m_FullSkipButtonObj.SetActive(false);
            m_lvlCmpltAlertScreen.StopPlayCutScene();
            EventCutSceneCompleate(true);
			RYAnalyticsEventManager.SharedInstance().CutSceneEvent("cutscene_skip");
		}
        else
        {
            m_TapToSkipText.text = RYLocalizationManager.SharedInstance().getLocalizedString("tap_to_skip");
            m_TapToSkipTextParent.SetActive(true);
            m_TapToSkipText.color = new Color(42f / 255, 206f / 255, 203f / 255);
        }
    }

    /// <summary>
    /// TV switch-on: on-off sprites 0, 1 and 2 with 0.2 s between them, then 14 vertical flips at
    /// 0.02 s (about 0.28 s of flicker). The cutscene animation then starts, and 0.02 s later the
    /// overlay hides and the text begins. Without the TV, only the animation, the 0.02 s wait and
    /// the text run.
    /// </summary>
    private IEnumerator setTvStatusOn()
    {
        if (m_shouldShowTV)
        {
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_tv_start_end);
            float waitTime = 0.5f;
            m_TvOnOffImage.sprite = m_TvOnOffSprites[0];
            waitTime = 0.2f;
            yield return new WaitForSeconds(waitTime);
            m_TvOnOffImage.sprite = m_TvOnOffSprites[1];
            yield return new WaitForSeconds(waitTime);
            m_TvOnOffImage.sprite = m_TvOnOffSprites[2];
            float filpValue = 1;
            for (int i = 0; i < 14; i++)
            {
                m_TvOnOffImage.transform.localScale = new Vector3(1f, filpValue, 1f);
                filpValue = -filpValue;
                yield return new WaitForSeconds(0.02f);
            }
            m_lvlCmpltAlertScreen.StartCutSceneAnimation(cutSceneType);
            yield return new WaitForSeconds(0.02f);
            m_TvOnOffImage.gameObject.SetActive(false);
            playCutScene();
            yield return null;
        }
        else
        {
            m_lvlCmpltAlertScreen.StartCutSceneAnimation(cutSceneType);
            yield return new WaitForSeconds(0.02f);
            playCutScene();
        }
    }

    /// <summary>
    /// plays the cut scene
    /// </summary>
    private void playCutScene()
    {
		// The full-skip button becomes available as soon as the cutscene plays. Parallax runs on
		// both recipe and camera, except for GingiMan, where only the camera moves, for 1.8 s.
		m_FullSkipButtonObj.SetActive(true);
		if (cutSceneType != CutSceneType.eCutScene_GingiMan) {
			RYGameSceneManager.SharedInstance ().mRecipeController.StartParallaxEffect (1.3f);
			RYEnvtCamController.SharedInstance ().StartParallaxEffect (1.3f, 3.0f);
		} else {
			RYEnvtCamController.SharedInstance ().StartParallaxEffect(1.3f, 1.8f);
		}

		// Text alpha is set to 0 so the first fade-in starts from invisible.
		Color cutSceneTextColor = m_CutSceneTextFx.color;
		m_CutSceneTextFx.color = new Color (cutSceneTextColor.r, cutSceneTextColor.g, cutSceneTextColor.b, 0F);
		StartCoroutine (startCutSceneText ());
    }

    // show skip button 3 seconds later
    private IEnumerator startCutSceneText()
    {
        // Invoke calls ShowSkipButton by name after 3 s. The first line appears after 1.8 s.
        Invoke("ShowSkipButton", 3f);
        m_CutSceneTextFx.gameObject.SetActive(true);
        float fadeTime = 0.8f;
        float stayTime = 1.5f;
        cutSceneTextPrevPos = new Vector3(0, -2.9f, 90);
        yield return new WaitForSeconds(1.8f);
        int TotalLines = totalCutsceneLines.Length;
        // Fewer than three lines get slower fades (1.8 s) and longer stays (2.5 s).
        if (TotalLines < 3)
        {
            fadeTime = 1.8f;
            stayTime = 2.5f;
        }
        for (int i = 0; i < TotalLines; i++)
        {
            m_CutSceneTextFx.transform.position = new Vector3(cutSceneTextPrevPos.x, cutSceneTextPrevPos.y - ((i + 1) * 0.4f), cutSceneTextPrevPos.z);
            m_CutSceneTextFx.text = totalCutsceneLines[i];
            m_CutSceneTextFx.DOFade(1, fadeTime);
			// The last GingiMan line stays one extra second.
			if (cutSceneType == CutSceneType.eCutScene_GingiMan && i == TotalLines - 1) {
				stayTime = stayTime + 1f;
			}
			m_CutSceneTextFx.DOFade(0, fadeTime).SetDelay(stayTime);
			// The next line starts 2 × fade + 0.5 s later: 2.1 s with default fades, 4.1 s with
			// slow ones. The previous line's fade-out starts after stayTime, so lines can overlap
			// briefly.
			float nextLineWaitTime = (2 * fadeTime) + 0.5f;
            yield return new WaitForSeconds(nextLineWaitTime);
        }
        yield return null;
    }

    private void EventCutSceneCompleate(bool isSkip = false)
    {
        // Unsubscribes itself, so when a manual skip has already run this, a later completion
        // event does not run the exit sequence a second time.
        GameEventManager.Instance.EventCutSceneCompleate -= new GameEventManager.GameEventBool(EventCutSceneCompleate);
        m_TapToSkipTextParent.SetActive(false);
        m_FullSkipButtonObj.SetActive(false);
		if (!isSkip) {
			RYAnalyticsEventManager.SharedInstance ().CutSceneEvent ("cutscene_end");
		}
        StartCoroutine(setTvStatusOff());
    }

    private IEnumerator setTvStatusOff()
    {
        // TV switch-off: after 0.25 s the on-off overlay flickers six times, the curtain closes,
        // sprite 1 shows for 0.1 s, then the layout reset begins. Without the TV, there is a 1 s
        // wait, the curtain closes, then after 0.1 s the reset runs. Both paths restore the
        // carousel and moves panel hidden during download.
        if (m_shouldShowTV)
        {
            yield return new WaitForSeconds(0.25f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_tv_start_end);
            m_TvOnOffImage.sprite = m_TvOnOffSprites[2];
            m_TvOnOffImage.gameObject.SetActive(true);
            float filpValue = 1;
            for (int i = 0; i < 6; i++)
            {
                m_TvOnOffImage.transform.localScale = new Vector3(1f, filpValue, 1f);
                filpValue = -filpValue;
                yield return new WaitForSeconds(0.02f);
            }
            curtainClosed();
            m_TvOnOffImage.sprite = m_TvOnOffSprites[1];
            yield return new WaitForSeconds(0.1f);
            m_TvOnOffImage.gameObject.SetActive(false);
            ResetCutScenePos();
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(1f);
            curtainClosed();
            yield return new WaitForSeconds(0.1f);
            ResetCutScenePos();
        }
        m_scrollView.gameObject.GetComponent<CanvasGroup>().alpha = 1f;
        setMovesPanleVisibility(true);
    }

    private void curtainClosed()
	{
		// Environment items become visible again. For the level-1 cutscene the recipe controller's
		// GameObject is destroyed and the normal kitchen restored. ResetCutScenePosCompleate then
		// creates that recipe again.
		RYGameSceneManager.SharedInstance().mEnvtSystem.SetActiveStatusOfItems(true);
		if (cutSceneType == CutSceneType.eCutSceneLvl_1)
		{
			Destroy(RYGameSceneManager.SharedInstance().mRecipeController.gameObject);
			RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForCutscean(true);
		}
		if (cutSceneType == CutSceneType.eCutScene_GingiMan)
		{
			RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateKetchenSetForGingiManCutscene(false);
		}
		RYGameSceneManager.SharedInstance().mEnvtSystem.AdjustFlame(false);
		m_lvlCmpltAlertScreen.ResetBob();
	}

    private void SetDefaultTopSideTvBorder()
    {
        // Zeroes both offsets of every border, returning the frame to its closed layout.
        for (int i = 0; i < m_TvBorders.Length; i++) {
            RectTransform tRect = m_TvBorders [i].mRect;
			tRect.offsetMin = new Vector2(0f, 0f);
			tRect.offsetMax = new Vector2(0f, 0f);
        }
    }

    private void SetSideTvBorderPos(float value)
    {
        // Moves border 1 by +value and border 2 by −value on x. Both edges move together, so
        // widths do not change; 125 shifts them 125 units each.
        RectTransform tRect = m_TvBorders[1].mRect;
        tRect.offsetMax = new Vector2(value, 0f);
        tRect.offsetMin = new Vector2(value, 0f);

        tRect = m_TvBorders[2].mRect;
        tRect.offsetMax = new Vector2(-value, 0f);
        tRect.offsetMin = new Vector2(-value, 0f);
    }

    private void SetTopTvBorderPos(float value)
    {
        // Moves border 0 by value on y with both edges together.
        RectTransform tRect = m_TvBorders[0].mRect;
        tRect.offsetMax = new Vector2(0f, value);
        tRect.offsetMin = new Vector2(0f, value);
    }

    private void ResetCutScenePos()
    {
        // Opens the frame: within 0.1 s the top border slides 360 and the sides 125, then over 0.4
        // s the TV image grows to 5× while its halves fade out. The grid gradient, camera and
        // background return to play over the same 0.4 s, and the background tween's callback
        // continues the start sequence.
        float moveTime = 0.4f;
        Ease tEase = Ease.InOutCubic;
        if (m_shouldShowTV)
        {
            DOTween.To(SetTopTvBorderPos, 0f, 360f, 0.1f).SetEase(tEase);
            DOTween.To(SetSideTvBorderPos, 0f, 125f, 0.1f).SetEase(tEase);
            m_TvImage.transform.DOScale(new Vector3(5f, 5f, 5f), moveTime).SetEase(tEase);
            m_TvImageLeft.DOFade(0, 0.3f).SetEase(tEase);
            m_TvImageRight.DOFade(0, 0.3f).SetEase(tEase);
            m_TVImageShine.gameObject.SetActive(false);
            m_TvBorderGradient.gameObject.SetActive(false);
            m_TvMaskParent.SetActive(false);
            m_TvBorderExtraLeft.gameObject.SetActive(false);
            m_TvBorderExtraRight.gameObject.SetActive(false);
        }
        RYGameSceneManager.SharedInstance().mGridManager.ChangeGradientAlpha(1f, moveTime);
        RYEnvtCamController.SharedInstance().ResetCamHintToPlay(moveTime, tEase);
        RYGameSceneManager.SharedInstance().mGridManager.animateBackGround(moveTime, tEase, ResetCutScenePosCompleate);
		if (cutSceneType != CutSceneType.eCutScene_GingiMan)
			RYGameSceneManager.SharedInstance().mRecipeController.ResetRecipeAfterCutScene(tEase, moveTime);
        m_CutSceneTextFx.gameObject.SetActive(false);
    }

    private void ResetCutScenePosCompleate()
    {
		// Text returns to its base position, cutscene-specific recipes are created, and the TV
		// pieces are hidden before the game starts.
		m_CutSceneTextFx.transform.position = cutSceneTextPrevPos;
		if (cutSceneType == CutSceneType.eCutSceneLvl_1) {
			RYGameSceneManager.SharedInstance ().CreateRecipe (isCutSceneBeforePlay, true);
		}
		if (cutSceneType == CutSceneType.eCutScene_GingiMan) {
			RYGameSceneManager.SharedInstance().CreateRecipe (false);
		}
		if (m_shouldShowTV) {
			deactiveTvElement();
		}
        LoadGameAfterCutScene();
    }

    private void LoadGameAfterCutScene()
    {
		// The tail of the LoadGame sequence without the loading-delay wait: save user data,
		// rebuild pools, start the game in cutscene mode, close the pause menu, show goals and
		// start play.
		RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
		RYGameSceneManager.SharedInstance().clearPoolObjects();
		RYGameSceneManager.SharedInstance().poolObjects();
		RYGameSceneManager.SharedInstance().StartGame(isCutSceneBeforePlay);
		HidePauseMenu(false);
		RYGameSceneManager.SharedInstance().DisplayGoalPanel();
		RYGameSceneManager.SharedInstance().StartPlay();
    }

    private IEnumerator LoadGame()
    {
        // Spreads level setup over frames, yielding between heavy steps while mLoadProgress moves
        // from 0.05 to 1. totalTime collects those frame deltas.
        yield return null;
        totalTime += Time.deltaTime;
        mLoadProgress = 0.05f;

		//unload comic strip asset bundle
		RYAssetBundleManager.SharedInstance().UnloadAllComicStripAssetBundles();
		// Unused assets are released after the comic strip bundles are unloaded. The next yield
		// gives the unload a frame before the grid is built.
		Resources.UnloadUnusedAssets();
		//wait until unload is completed
		yield return null; totalTime += Time.deltaTime;
        mLoadProgress = 0.1f;

        /// Creating Grid
        RYGameSceneManager.SharedInstance().mGridManager.StartGrid(false);
        RYGameSceneManager.SharedInstance().mGridManager.createGridBackGround(false);

        yield return null; totalTime += Time.deltaTime;
        mLoadProgress = 0.3f;
        RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
        LoadChefSpineAsset();
        RYGameSceneManager.SharedInstance().clearPoolObjects();
        yield return null; totalTime += Time.deltaTime;
        RYGameSceneManager.SharedInstance().poolObjects();

        mLoadProgress = 0.5f;
        yield return null; totalTime += Time.deltaTime;
        RYGameSceneManager.SharedInstance().StartGame(false);
        HidePauseMenu(false);
        mLoadProgress = 0.8f;
        yield return null; totalTime += Time.deltaTime;
        RYCellDisplayManager.SharedInstance().loadsAssetsSmartly();
        mLoadProgress = 1f;
        yield return null; totalTime += Time.deltaTime;
        HintStatus tHintStatus = RYGridConfigManger.Instance().GetLevelHintstatus();
        int loadingTime = RYConfigManager.SharedInstance().getLoadingDelay(tHintStatus,isFromTryAgain);
        // The target jumps past 100 and the easing speed triples, so the labels race to the 100
        // cap while the remaining delay runs.
        mCurrentAssetBundleProgress = 110.01f;
        mDisplayProgressSpeed = 3f;
        // The splash or hint stays up for at least the configured delay. With a delay of 4 s and
        // setup taking 0.3 s, it waits 3.7 s.
        if (totalTime < loadingTime)
        {
            float waittime = loadingTime - totalTime;
            waittime = (waittime < 0) ? 0 : waittime;
            yield return new WaitForSeconds(waittime);
        }

		// After the wait, the hint and splash hide, the icons are laid out and totalTime is reset
		// for the next load. Goals show and play starts, then the carousel snaps to 0 and, with
		// more than three boosters, animates to index 2.
		mHintTemplate.gameObject.SetActive(false);
		updateInGameBoosterPosition();
		mSplashScreen.gameObject.SetActive(false);
        totalTime = 0f;
		RYGameSceneManager.SharedInstance().DisplayGoalPanel();
		RYGameSceneManager.SharedInstance().StartPlay();
		m_scrollController.ScrollTo(0, 0f);

		if(m_unlockedInGameBoosterIds.Count > 3){
			StartCoroutine(animateBoosters());
		}
	}

    private void LoadChefSpineAsset()
    {
        // Asks each chef's animation asset for its skeleton data during loading, so the data is
        // loaded before play starts.
        List<int> chefTypesForCurrentLevel = RYGamePlayer.SharedInstance().CurrentChefList;
        if (chefTypesForCurrentLevel != null)
        {
            for (int i = 0; i < chefTypesForCurrentLevel.Count; i++)
            {
                RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset((ChefType)chefTypesForCurrentLevel[i]).GetSkeletonData(false);
            }
        }
    }

    /// <summary>
    /// resets the goals details images on the panel at top left of the screen
    /// </summary>
    private void setDefaultGoalsImg(){
        // Hides every slot's text, icon, base and tick and zeroes the stored counts, so the next
        // objective event redraws every slot.
        for(int i=0;i < textObjective_Count.Length;i++){
            textObjective_Count [i].gameObject.SetActive(false);
            objGoals [i].gameObject.SetActive(false);
			objGoalsBase[i].gameObject.SetActive(false);
			BaseGoals[i].gameObject.SetActive(false);            
            CompleateImg[i].gameObject.SetActive(false);
            prevCountValue[i] = 0;
        }
    }

    /// <summary>
    /// Plays the entry animation of the goals and boosters in the gameplay UI
    /// </summary>
    /// <returns>The user interface entry.</returns>
    private IEnumerator PlayUIElementEntry()
    {
        // Stops running tweens first. The first three entries (goal bases) snap to unit scale, and
        // each later entry (booster cell) pops to scale one with OutElastic over 0.8 s, 0.15 s
        // after the previous one.
        WaitForSeconds delayTime = new WaitForSeconds(0.15f);

        // KILLS Exsisting tweens
        for (int i = 0; i < uiRefForAnim.Count; i++)
        {
            uiRefForAnim[i].gameObject.transform.DOKill();
        }

        for (int i = 0; i < uiRefForAnim.Count; i++)
        {
            if (i > 2)
            {
                yield return delayTime;

				Hashtable hash = new Hashtable();
				hash["easetype"] = iTween.EaseType.easeInOutElastic;
                hash["time"] = 0.8f;
				hash["scale"] = Vector3.one;
				uiRefForAnim[i].transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutElastic);
            }
            else
            {
                uiRefForAnim[i].gameObject.transform.localScale = Vector3.one;
            }
        }
    }

    //forces update the in game booster count on teh booster in case it was not updated in the UI
    public void updateInGameBoosterCount(){
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            currentInGameBoosterUI[i].updateInGameBoosterCount();
        }
    }

    public override void UpdateDetails(object data)
    {
		// When IsDeviceIPhoneX is true, the layout is adjusted: tray x 30, both hint texts 145
		// units up, tray image at y 100 with y scale 1.15, height 200 and its own sprite.
		if (RYUtilities.IsDeviceIPhoneX ())
		{
			Vector3 vect = mBoosterTray.gameObject.transform.localPosition;

			mBoosterTray.gameObject.transform.localPosition = new Vector3(30.0f, vect.y, vect.z);
			mHintLoadingTextObject.offsetMax = new Vector2 (0f, 145f);
			mHintLoadingTextObject.offsetMin = new Vector2 (0f, 145f);

			mNewSplashHintTextObject.offsetMax = new Vector2 (0f, 145f);
			mNewSplashHintTextObject.offsetMin = new Vector2 (0f, 145f);

			Vector3 vectTray = mBoosterTrayImage.transform.localPosition;
			mBoosterTrayImage.transform.localPosition = new Vector3(vectTray.x, 100.0f, vectTray.z);
			mBoosterTrayImage.transform.localScale = new Vector3(1.0f, 1.15f, 1.0f);
			RectTransform rectImages = (RectTransform)mBoosterTrayImage.transform;
			float height = 200f;
			rectImages.sizeDelta = new Vector2 (rectImages.rect.width, height);
			mBoosterTrayImage.GetComponent<Image>().sprite = iPhoneXtraySprite;
		}

        // Resets the force flag and the upgrade-button gate, and restores the three HUD panels to
        // full opacity in case UpdateAlpha faded them.
        m_isEnabledByForce=false;
        m_chefEvlBtnFromPauseToResume=true;
		mLeftPanel.alpha = 1.0f;
		mCenterPanel.alpha = 1.0f;
		mRightPanel.alpha = 1.0f;
        // Only a GameScreenUIRelatedData payload skips hint selection. Null, a dictionary or
        // anything else runs CheckForHints.
        bool dataIsOK = false;
        if (data != null)
        {
            dataIsOK = data.GetType() == typeof(GameScreenUIRelatedData);
        }
        if (dataIsOK)
        {
            if (data != null)
            {
                ExecuteSreenCommand((GameScreenUIRelatedData)data);
            }
        }
        else
        {
            CheckForHints();
        }
		// Try-again is detected from a Dictionary<string, int> containing "FromTryAgainScreen";
		// the value is not read. The flag is cleared first on every call.
		isFromTryAgain = false;
		if (data != null && data.GetType() == typeof(Dictionary<string, int>))
		{
			Dictionary<string,int> dict_data = data as Dictionary<string, int>;
			if(dict_data != null)
			{
				if (dict_data.ContainsKey("FromTryAgainScreen"))
					isFromTryAgain = true;
			}
		}

        base.UpdateDetails(data);
    }

    /// <summary>
    /// sets up of the begin or upgrading of the play user interface ex- upgrading boosters etc
    /// </summary>
    /// <param name="data">Data.</param>
    private void ExecuteSreenCommand(GameScreenUIRelatedData data)
    {
        if (RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == Almevia.UserInterface.UserInterfaceStates.GameScene)
        {
            GameScreenCommand tCommand = data.mType;
            switch (tCommand)
            {
                case GameScreenCommand.eNoneAction:
                    break;                
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// This will run when the game play screen starts its exit animation
    /// </summary>
    public override void OnDialogueExitAnimationStarted ()
    {
        // Resets the moves warning visuals so the next entry starts at rest.
        m_moveCountBG.color = m_startColor;
		m_movePanelAnimator.enabled = false;
        m_moveCountBG.gameObject.transform.localScale = Vector3.one;
        m_moveTextObj.transform.localScale = Vector3.one;
        base.OnDialogueExitAnimationStarted ();
    }
	public Vector3 getMovesPosition(){
		return textMoveCount.gameObject.transform.position;
	}

	public Vector3 getGoalPosition(int index){
		// An out-of-range index falls back to slot 0 through the catch, so getGoalPosition(5)
		// returns slot 0's position.
		Vector3 position = objGoals[0].transform.position;
		try{
			position = objGoals[index].transform.position;
		}catch{
			position = objGoals[0].transform.position;
		}
		return position;
	}

    /// <summary>
    /// checks if the other ingame boosters apart from parm passed as argument are selected or not
    /// </summary>
    /// <returns><c>true</c>, if any other in game UI form apart from passed parameter is selected, <c>false</c> otherwise.</returns>
    /// <param name="exceptThis">Except this.</param>
    public bool isAnyOtherInGameUISelected(InGameUIDisplay exceptThis){
        // Copies of the excepted type are ignored even when selected. Only a different type
        // counts.
        bool result = false;
        for (int i = 0; i < currentInGameBoosterUI.Count; i++)
        {
            if (currentInGameBoosterUI[i].INGAME_BOOSTER_TYPE != exceptThis && currentInGameBoosterUI[i].IS_SELECTED)
            {
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// checks if any boosters out of in game boosters are in usage or not
    /// </summary>
    /// <returns><c>true</c>, if any in game UI is selected, <c>false</c> otherwise.</returns>
    public bool isAnyInGameUISelected(){
        bool result = false;
        for(int i=0;i<currentInGameBoosterUI.Count;i++){
            if(currentInGameBoosterUI[i].IS_SELECTED){
                result = true;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// hides the booster usage UI(such as added white panel) when we are done using particular booster
    /// </summary>
    public void hideBoosterUsageUI(bool animate = true){
		// Undoes displayBoosterUsageUI: the selected type is cleared, icons, goal panel and moves
		// reappear, and the big booster visuals hide. The top grid background and chefs are
		// restored when a chef controller exists, and the health bar is shown again only if it was
		// hidden.
		RYGamePlayer.SharedInstance().CurrentSelectedBoosterType = InGameUIDisplay.eNone;
        for(int i=0;i<currentInGameBoosterUI.Count;i++){
			currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(true);
        }
        m_leftPanel.SetActive(true);
        setMovesPanleVisibility(true);

		mMainBoosterSprite.gameObject.SetActive(false);
		mMainBoosterBackgroundSprite.gameObject.SetActive(false);
		mMainBoosterDescription.gameObject.SetActive(false);
        if (RYGameSceneManager.SharedInstance() != null && RYGameSceneManager.SharedInstance().mChefController!= null) {
			RYGameSceneManager.SharedInstance().mGridManager.setTopGridBackgroundVisibility(true);
			RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(true);
		}
        if (mBoosterpanel != null)
        {
            // Without animation the dim panel is deactivated at once. With animation only its
            // alpha fades to 0 over 0.4 s and it stays active; displayBoosterUsageUI sets the
            // alpha back instantly.
            if (!animate)
            {
                mBoosterpanel.gameObject.SetActive(false);
            }
            else
            {
                SpriteRenderer panelSprite = mBoosterpanel.GetComponent<SpriteRenderer>();
                panelSprite.DOFade(0, 0.4f);
            }
        }
        if (mBoosterUsageWhitePanel != null)
        {
            mBoosterUsageWhitePanel.gameObject.SetActive(false);
        }

		if (mDisplayHealthBar && RYGameSceneManager.SharedInstance () != null)
        {
			GameObject goadBar = RYGameSceneManager.SharedInstance().mEnvtSystem.GetGoadBarGameObject();
            goadBar.SetActive(true);
            mDisplayHealthBar = false;
        }
    }

    /// <summary>
    /// displayes the UI for the booster which are in use
    /// </summary>
    /// <param name="item">Item.</param>
    public void displayBoosterUsageUI(VirtualPurchaseItems item,GameObject gb){
        // Enters booster-use mode: goals and moves hide, the top grid background hides, and the
        // large booster sprite and localised description appear. The swapper also shows its
        // background sprite.
        m_leftPanel.SetActive(false);
        setMovesPanleVisibility(false);

		if (item == Almevia.VirtualPurchaseItems.eSwapper) {
			mMainBoosterBackgroundSprite.gameObject.SetActive (true);
		} else {
			mMainBoosterBackgroundSprite.gameObject.SetActive (false);
		}

		RYGameSceneManager.SharedInstance ().mGridManager.setTopGridBackgroundVisibility (false);
		mMainBoosterSprite.gameObject.SetActive(true);
		mMainBoosterDescription.gameObject.SetActive(true);

		mMainBoosterSprite.sprite = RYCellDisplayManager.SharedInstance().getSpriteForVirtualItem(item);
        mMainBoosterDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(item, VirtualItemsParam.eDescription).ToString());

        InGameUIDisplay tModel = InGameUIDisplay.ePicker;
        switch (item)
        {
            case VirtualPurchaseItems.eColorBomb:
                tModel=InGameUIDisplay.eColorBomb;
                break;
            case VirtualPurchaseItems.eSmasher:
                tModel=InGameUIDisplay.ePicker;
                break;
            case VirtualPurchaseItems.eSwapper:
                tModel=InGameUIDisplay.eSwapper;
                break;
            case VirtualPurchaseItems.eMagicWand:
                tModel = InGameUIDisplay.eMagicWand;
                break;
            default:
                break;
        }

		RYGamePlayer.SharedInstance().CurrentSelectedBoosterType = tModel;

        // tempGb is the tapped cell, or the first cell of the type when gb is null. The result is
        // dereferenced, so a matching cell must exist.
        GameObject tempGb = getInGameBoosterUI(tModel,gb).transform.gameObject;
        for(int i=0;i<currentInGameBoosterUI.Count;i++){
			if (currentInGameBoosterUI[i].gameObject != tempGb)
            {
				// By the time this runs, tempGb equals gb whenever gb is given, so the condition
				// hides the icon of every cell other than tempGb.
				if (currentInGameBoosterUI[i].m_currentInGameType != tModel || gb != currentInGameBoosterUI[i].gameObject) {
					currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(false);
				}
            }
        }

        RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(false);

        if(mBoosterpanel == null){
            // Created once, parented under this screen and scaled 4096 on x and y, then reused on
            // later uses.
            mBoosterpanel = Instantiate(pBoosterpanel);            
            mBoosterpanel.gameObject.transform.SetParent(this.gameObject.transform);
			mBoosterpanel.transform.localScale = new Vector3(4096f, 4096f, 10f);
        }
        mBoosterpanel.gameObject.SetActive(true);
        // A zero-duration fade sets alpha to 150/255 (about 0.59) immediately, undoing any
        // fade-out left by hideBoosterUsageUI.
        mBoosterpanel.GetComponent<SpriteRenderer>().DOFade(150f / 255f, 0f);

        if(mBoosterUsageWhitePanel == null){
            mBoosterUsageWhitePanel = Instantiate(pBoosterUsageWhitePanel);
            mBoosterUsageWhitePanel.gameObject.transform.SetParent(this.gameObject.transform);            
        }
        //reset original position before showing it to the user
        mBoosterUsageWhitePanel.gameObject.SetActive(false);
        // The highlight target is the icon's inner child (cell, then child 0, then child 0). It is
        // placed now while hidden and shown there one frame later.
        mBoosterUsageWhitePanel.transform.position=tempGb.transform.GetChild(0).transform.GetChild(0).gameObject.transform.position;
        StartCoroutine(resetWhitePanelPos(tempGb.transform.GetChild(0).transform.GetChild(0).gameObject));
        
        // The health bar is hidden only if visible, and that is recorded so hideBoosterUsageUI
        // restores exactly that state.
        GameObject goadBar = RYGameSceneManager.SharedInstance().mEnvtSystem.GetGoadBarGameObject();
        if (goadBar.activeSelf)
        {
            mDisplayHealthBar = true;
            goadBar.SetActive(false);
        }
    }

    //this method gets called when any of the pop ups gets closed
    public override void OnPopUpClosed(Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData inData)
    {
		// shouldDisplayGameAnimation starts true and is only ever set true, so StartAnimation runs
		// after every pop-up close.
		bool shouldDisplayGameAnimation = true;
        if (inData != null && inData.mOtherData != null)
        {
            Dictionary<string, object> dictInfo = inData.mOtherData as Dictionary<string, object>;
            UserInterfaceStates tSouceUI = inData.mSourceState;
            switch (tSouceUI)
            {
                case UserInterfaceStates.InGameBoosterShop:
                break;
                case UserInterfaceStates.OutOfMovesPopUp:
                    // The out-of-moves pop-up reports added boosters as totalBoosterCount plus
                    // indexed keys "boosterAddedCount_i" and "boosteType_i". A count of 2 reads
                    // indices 0 and 1, and an index missing either key is skipped. Each pair
                    // animates the first cell of that type.
                    if (dictInfo.ContainsKey("totalBoosterCount"))
                    {
                        int tTotalAddedBoosters = Convert.ToInt32(dictInfo["totalBoosterCount"]);
                        for (int i = 0; i < tTotalAddedBoosters; i++)
                        {
                            if (dictInfo.ContainsKey("boosterAddedCount_" + i) && dictInfo.ContainsKey("boosteType_" + i))
                            {
                                InGameUIDisplay tTarget = getInGameUIDisplayTypeByUI((VirtualPurchaseItems)dictInfo["boosteType_" + i]);
                                getInGameBoosterUI(tTarget).GetComponent<RYInGameUI>().ShowBoosterAddAnimation(Convert.ToInt32(dictInfo["boosterAddedCount_" + i]));
                            }
                        }
                    }
					// The glow flag is cleared so the next prompt can move the carousel again.
					RYAlmeviaExtraDataHolderManager.SharedInstance().BOOSTER_GLOW_ANIMATING=false;
                break;
				case UserInterfaceStates.LevelFailReminderScreen:
					// The level-fail reminder may pass boosterMoveIndex to select a carousel cell.
					if(dictInfo.ContainsKey("boosterMoveIndex"))
					{
						int tVal = Convert.ToInt32(dictInfo["boosterMoveIndex"]);
						m_scrollView.UpdateSelection(tVal);
					}
				break;
				case UserInterfaceStates.TeamSelectionInGameplay:
					// After team selection, chef models are reassigned in slot order from
					// GetListOfValidChefs, set to idle, and the grid is freed. mChefGenerated
					// needs at least as many entries as the list.
					List<int> validChefs = GetListOfValidChefs();
					for (int i = 0; i < validChefs.Count; i++)
					{
						RYGameSceneManager.SharedInstance().mChefController.mChefGenerated[i].mChefModel.AssignChefProperties(validChefs[i]);
						RYGameSceneManager.SharedInstance().mChefController.mChefGenerated[i].mChefModel.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1f, null);
					}
					RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = false;
				break;
                default:
                break;
            }
        }
		if (inData != null && inData.mOtherData == null && inData.mSourceState == UserInterfaceStates.OutOfMovesPopUp) {
			shouldDisplayGameAnimation = true;
		}
        // After the HUD animation, the carousel position is restored, counts are refreshed and the
        // upgrade button is re-evaluated.
        if (shouldDisplayGameAnimation)
			StartAnimation();
        EnableInGameAnimation();
        updateInGameBoosterCount();
		EnableUpgradeChefButton(true);
        // Any closed pop-up hands the board back; the pause menu (closed by Continue or back) left it busy.
        RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = false;

        base.OnPopUpClosed(inData);
    }

    /// <summary>
    /// After one second, selects carousel index 3.
    /// </summary>
    private IEnumerator BoosterMoveUpdate() {
        yield return Almevia.RYConstants.kOneSeconds;
        m_scrollView.UpdateSelection(3);
    }

    //maps a purchase item to its in-game booster display type
    private InGameUIDisplay getInGameUIDisplayTypeByUI(VirtualPurchaseItems type){
        // Unknown items map to the picker type.
        InGameUIDisplay tTarget = InGameUIDisplay.ePicker;
        switch (type)
        {
            case VirtualPurchaseItems.eSmasher:
                tTarget = InGameUIDisplay.ePicker;
                break;
            case VirtualPurchaseItems.eColorBomb:
                tTarget = InGameUIDisplay.eColorBomb;
                break;
            case VirtualPurchaseItems.eSwapper:
                tTarget = InGameUIDisplay.eSwapper;
                break;
            case VirtualPurchaseItems.eMagicWand:
                tTarget = InGameUIDisplay.eMagicWand;
                break;
            default:
                break;
        }
        return tTarget;
    }

    //initializes the animation of the screen by setting the goals, boosters and moves panel to full scale
    private void InitializeAnimation()
    {
        // Snaps the goals and moves panel to unit scale and reactivates the tray and every icon
        // without tweens. It undoes ResetAnimation before the entry animation.
        int totalGoalsFound = BaseGoals.Length;
        for (int i = 0; i < totalGoalsFound; i++)
        {
            BaseGoals[i].transform.localScale = Vector3.one;
        }

        totalGoalsFound = currentInGameBoosterUI.Count;
        mBoosterTray.gameObject.SetActive(true);
        for (int i = 0; i < totalGoalsFound; i++)
        {
            currentInGameBoosterUI [i].transform.GetChild (0).gameObject.SetActive (true);
            
        }

        mMovesPanel.transform.localScale = Vector3.one;
    }

    //starts the animation of the screen ex - pops the elements from zero to one
    public void StartAnimation()
    {
        //show Goals with Animation
        int totalGoalsFound = BaseGoals.Length;
        // Tweens the goals and moves panel to unit scale over 0.3 s with OutExpo, reactivating
        // icons and tray.
        for (int i = 0; i < totalGoalsFound; i++)
        {
            BaseGoals[i].transform.DOScale (Vector3.one, 0.3f).SetEase (Ease.OutExpo);
        }

        //show boosters
        totalGoalsFound = currentInGameBoosterUI.Count;
        for (int i = 0; i < totalGoalsFound; i++)
        {
            currentInGameBoosterUI [i].transform.GetChild (0).gameObject.SetActive (true);            
        }

        mBoosterTray.gameObject.SetActive (true);

        //show moves
        mMovesPanel.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutExpo);

		// The glow is reset and a hint chosen before the out-of-moves flag is cleared, so this
		// hint still sees the previous flag value. Clearing it then reactivates the particle
		// object.
		ResetBoostersAnimations();
		BoosterUsageHint();
		OutOfMovesShown(false);
	}

	/// <summary>
	/// Resets the out of moves boosters animations
	/// </summary>
	public void ResetBoostersAnimations(bool customCall = false){
		// The glow particle is stopped and hidden. A custom call skips relayout of fixed icons and
		// is forwarded to every cell's own reset.
		m_boosterGlowParticle.Stop();
        m_boosterGlowParticle.gameObject.SetActive(false);
        if (!customCall && UnlockedBoosters.Count < 4)
        {
            updateInGameBoosterPosition();
        }
        int numShowUI = currentInGameBoosterUI.Count;
		for(int i = 0; i < numShowUI; i ++)
        {
            currentInGameBoosterUI[i].resetAnimation(customCall);
        }
	}

    //hides the goals, boosters and moves panel and stops their tweens
    public void ResetAnimation(){
        // Tweens are killed without completing, then goals and moves panel drop to zero scale and
        // the tray and icons hide. InitializeAnimation or StartAnimation brings them back.
        int totalGoalsFound = BaseGoals.Length;
		for (int i = 0; i < totalGoalsFound; i++)
		{            
            BaseGoals[i].transform.DOKill(false);
            BaseGoals[i].transform.localScale = Vector3.zero;
        }

        //hide boosters
        totalGoalsFound = currentInGameBoosterUI.Count;
        for (int i = 0; i < totalGoalsFound; i++)
        {
            currentInGameBoosterUI[i].transform.DOKill(false);
        	currentInGameBoosterUI[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        mBoosterTray.gameObject.SetActive(false);

        mMovesPanel.transform.DOKill(false);
        mMovesPanel.transform.localScale = Vector3.zero;
    }

    private void CheckForHints()
    {
        // Picks a hint id according to the level's hint status. The id is only stored here, and
        // DisplayHintDetails shows it later.
        mHintSelectedForDisplay = -1;
        Almevia.HintStatus tHintStatus = RYGridConfigManger.Instance().GetLevelHintstatus();
        int tNewHintId = -1;
        int Last_Hint_Id = PlayerPrefs.GetInt ("last_hint", -1);
        switch (tHintStatus)
        {
            // No hint: the splash shows, the carousel snaps to 0 and fixed icons are laid out.
            case HintStatus.eNoHint:
                mSplashScreen.gameObject.SetActive(true);
				mHintTemplate.gameObject.SetActive(false);
				m_scrollController.ScrollTo(0, 0f);
				updateInGameBoosterPosition();
                break;
            case HintStatus.eLevelSpecific:
				changeHintPanelAlpha(1f);
                mHintTemplate.gameObject.SetActive(true);
                List<object> levelHints = RYGridConfigManger.Instance().GetLevelHints();
                if (levelHints != null && levelHints.Count > 0)
                {
                    // Random.Range with ints excludes the upper bound, so every index from 0 to
                    // Count−1 is possible.
                    int tRandIndex = UnityEngine.Random.Range(0,levelHints.Count);
                    tNewHintId = Convert.ToInt32(levelHints[tRandIndex]);
                }
                // If the roll repeats the last shown hint, the first different id in list order is
                // taken instead. With hints [7, 9] and last 7, a roll of 7 becomes 9. A one-entry
                // list keeps its only hint.
                if(tNewHintId != -1 && Last_Hint_Id != -1 && Last_Hint_Id == tNewHintId ){
                    for(int i = 0; i < levelHints.Count; i++){
                        int tHint_ID = Convert.ToInt32 (levelHints[i]);
                        if(tNewHintId != tHint_ID){
                            tNewHintId = tHint_ID;
                            break;
                        }
                    }
                    if(levelHints != null && levelHints.Count == 1){
                        tNewHintId = Convert.ToInt32(levelHints[0]);
                    }
                }

                break;
            case HintStatus.ePooledHints:
			{
					changeHintPanelAlpha(1f);
					mHintTemplate.gameObject.SetActive(true);
                    List<object> tTotalPooledHintIds = RYConfigManager.SharedInstance().GetPooledHintIds();
                    List<int> tCurrentAvailableHintIds = new List<int>();
                    // A pooled hint is eligible when the player's level-progress count is at least
                    // the hint's start level. Progress 12 excludes a hint starting at 15.
                    int tPlayerProgressLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;
                    if (tTotalPooledHintIds != null)
                    {
                        for (int i = 0; i < tTotalPooledHintIds.Count; i++)
                        {
                            int tPooldId = Convert.ToInt32(tTotalPooledHintIds[i]);
                            int tStartLevel = Convert.ToInt32(RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(tPooldId, HintsParam.eStartLevel));
                            if (tPlayerProgressLevel >= tStartLevel && tCurrentAvailableHintIds != null)
                            {
                                tCurrentAvailableHintIds.Add(tPooldId);
                            }
                        }
                    }
                    if (tCurrentAvailableHintIds != null && tCurrentAvailableHintIds.Count > 0)
                    {
                        int tRandIndex = UnityEngine.Random.Range(0, tCurrentAvailableHintIds.Count);
                        tNewHintId = Convert.ToInt32(tCurrentAvailableHintIds[tRandIndex]);
                    }

                    // Same repeat-avoidance as the level-specific case, applied to the eligible
                    // pool.
                    if(tNewHintId != -1 && Last_Hint_Id != -1 && Last_Hint_Id == tNewHintId ){
                        for(int i = 0; i < tCurrentAvailableHintIds.Count; i++){
                            int tHint_ID = Convert.ToInt32 (tCurrentAvailableHintIds[i]);
                            if(tNewHintId != tHint_ID){
                                tNewHintId = tHint_ID;
                                break;
                            }
                        }
                       
                        if(tCurrentAvailableHintIds != null && tCurrentAvailableHintIds.Count == 1){
                            tNewHintId = Convert.ToInt32(tCurrentAvailableHintIds[0]);
                        }
                    }
                }
                break;
            default:
                break;
        }
        // The choice is kept and saved as "last_hint" only when the hint has a description;
        // otherwise no hint is selected.
        if (tNewHintId != -1)
        {
            object tHintDescription = RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(tNewHintId, HintsParam.eDescription);
            if (tHintDescription != null)
            {
                mHintSelectedForDisplay = tNewHintId;
				PlayerPrefs.SetInt ("last_hint", tNewHintId);
            }
        }
    }

    /// <summary>
    /// The whole hint panel's opacity is set at once through its CanvasGroup.
    /// </summary>
    private void changeHintPanelAlpha(float alpha)
    {
		mHintPanel.alpha = alpha;
    }

    private void DisplayHintDetails()
    {
        // With no selected hint, or no description for it, the splash screen is the fallback and
        // the config is still saved.
        if (mHintSelectedForDisplay != -1)
        {
            var tHintDesc = RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(mHintSelectedForDisplay, HintsParam.eDescription);
            if (tHintDesc == null)
            {
                mHintTemplate.gameObject.SetActive(false);
                mSplashScreen.gameObject.SetActive(true);
				m_scrollController.ScrollTo(0, 0f);
				updateInGameBoosterPosition();
                RYConfigUpdateManager.SharedInstance().SaveUpdatedConfigToFile();
                return;
            }
        }
        else
        {
            mHintTemplate.gameObject.SetActive(false);
            mSplashScreen.gameObject.SetActive(true);
			m_scrollController.ScrollTo(0, 0f);
			updateInGameBoosterPosition();
            RYConfigUpdateManager.SharedInstance().SaveUpdatedConfigToFile();
            return;
        }

        object tData = RYHintDetailsManager.SharedInstance().GetHintsDataFromParam (mHintSelectedForDisplay, HintsParam.eDescription);
        // A missing description shows a fixed placeholder; otherwise the data is used as a
        // localisation key.
        string tDescription=(tData==null)?"Description Not Defined":RYLocalizationManager.SharedInstance ().getLocalizedString (tData.ToString());

        tData = RYHintDetailsManager.SharedInstance().GetHintsDataFromParam (mHintSelectedForDisplay, HintsParam.eHintType);
        // A missing type is treated as an image hint, and eDefault is mapped to an image hint
        // below.
        HintType tType=(tData==null)?HintType.eImageHint:(HintType)Convert.ToInt32(tData);

        mHintTemplate.gameObject.SetActive(true);
        mHintTemplate.mIngredientHintHolder.gameObject.SetActive(false);
        mHintTemplate.mChefimage.gameObject.SetActive(false);
        mHintTemplate.mBgHolder.gameObject.SetActive(false);

        RYConfigUpdateManager.SharedInstance().SaveUpdatedConfigToFile();

        string tHighlightImage = string.Format("Hints/{0}", mHintSelectedForDisplay.ToString());
        if (tType == HintType.eDefault)
            tType = HintType.eImageHint;
        // A chef hint shows the chef image, holder and background. An image hint shows the holder
        // and background. A plain hint shows only the holder.
        switch (tType)
        {
            case HintType.eChefHint:
                tData = RYHintDetailsManager.SharedInstance().GetHintsDataFromParam(mHintSelectedForDisplay, HintsParam.eChefId);
                int tChefId = (tData == null) ? -1 : Convert.ToInt32(tData);
                tHighlightImage = string.Format("Hints/{0}", mHintSelectedForDisplay.ToString());
                mHintTemplate.mChefimage.gameObject.SetActive(true);
                mHintTemplate.mIngredientHintHolder.gameObject.SetActive(true);
                mHintTemplate.mBgHolder.gameObject.SetActive(true);
                break;
            case HintType.eImageHint:
                tHighlightImage = string.Format("Hints/{0}", mHintSelectedForDisplay.ToString());
                mHintTemplate.mIngredientHintHolder.gameObject.SetActive(true);
                mHintTemplate.mBgHolder.gameObject.SetActive(true);
                break;
            case HintType.ePlainHint:
                mHintTemplate.mIngredientHintHolder.gameObject.SetActive(true);
                tHighlightImage = string.Format("Hints/{0}", "default");
                break;
        }
        string tDefaultImage = string.Format("Hints/{0}", "default");

        // Both the plain text and the effect text receive the description. The plain text is
        // visible while the effect object stays hidden, and its animation is reset and played.
        mHintTemplate.mDescriptionText.alpha = 1;
        mHintTemplate.mDescriptionText.gameObject.SetActive(true);
        mHintTemplate.mDescriptionTextFx.gameObject.SetActive(false);
        mHintTemplate.mDescriptionText.SetText(tDescription);
        
        mHintTemplate.mDescriptionTextFx.AnimationManager.ResetAnimation();
        mHintTemplate.mDescriptionTextFx.SetText(tDescription);
        mHintTemplate.mDescriptionTextFx.AnimationManager.PlayAnimation(0f, 0);

        // The bulb fades out over 0.5 s after 1 s, then yoyos ten times. An even loop count ends
        // at full opacity.
        mHintTemplate.mBulbImageImage.DOFade(0, 0.5f).SetEase(Ease.Linear).SetDelay(1.0f).SetLoops(10, LoopType.Yoyo);

        changeHintPanelAlpha(1f);
    }

    private void OnDisable()
    {
        // Removes every handler OnEnable added, so a disabled screen stops reacting to move,
        // objective and cutscene events.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= new GameEventManager.GameEventInt(OnCloseSimpleDialogue);
		GameEventManager.Instance.UpdateRemainingMoves-=UpdateRemainingMoves;
		GameEventManager.Instance.UpdateObjectives-=UpdateObjectives;
		GameEventManager.Instance.ItemObjectivesUpdate -= UpdateItemObjectives;
		GameEventManager.Instance.CollectibleObjectivesUpdate -= UpdateCollectibleObjectives;
		GameEventManager.Instance.ChickenEggObjectiveUpdate-=UpdateChickenEggBlockerObjectives;
		GameEventManager.Instance.CounterBlockerObjectivesUpdate-=UpdateCounterBlockerObjectives;
		GameEventManager.Instance.StarsObjectivesUpdate-=UpdateStarsObjectives;
		GameEventManager.Instance.InitializeObjectives-=initializeObjectives;
		GameEventManager.Instance.EventCutSceneCompleate -= new GameEventManager.GameEventBool(EventCutSceneCompleate);
    }

    /// <summary>
    /// this checkles the conditions in the level and calls the corresponding booster to highlight such that it can help the user to win the game on that level
    /// </summary>
    public void BoosterUsageHint(VirtualPurchaseItems prevHIghtedBooster = VirtualPurchaseItems.eNone)
    {
        // Nothing is prompted while paused. HidePauseMenu calls this again after resuming.
        if (m_isPaused)
        {
            return;
        }
        List<VirtualPurchaseItems> mInGameBoosters = new List<VirtualPurchaseItems>();
        mInGameBoosters.Add(VirtualPurchaseItems.eColorBomb);
        mInGameBoosters.Add(VirtualPurchaseItems.eSmasher);
        mInGameBoosters.Add(VirtualPurchaseItems.eSwapper);
        mInGameBoosters.Add(VirtualPurchaseItems.eMagicWand);
        RYGridManager tempGRID = RYGameSceneManager.SharedInstance().mGridManager;
        RYCell[,] cellData = tempGRID.CELL_HOLDER;
        // Prompts begin once remaining moves are at or below the configured threshold.
        if (RYGamePlayer.SharedInstance().REMAINING_MOVES <= RYConfigManager.SharedInstance().GetNumberOfMovesToShowBoosterHighLight())
        {
            // A booster passed in is prompted again directly, without the board checks below.
            if(prevHIghtedBooster != VirtualPurchaseItems.eNone)
            {
                if (prevHIghtedBooster == VirtualPurchaseItems.eColorBomb)
                {
                    animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
                }
                else if (prevHIghtedBooster == VirtualPurchaseItems.eSmasher)
                {
					animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
                }
                else if (prevHIghtedBooster == VirtualPurchaseItems.eSwapper)
                {
					animateBoosterUsagePrompt(VirtualPurchaseItems.eSwapper);
                }
                else if(prevHIghtedBooster == VirtualPurchaseItems.eMagicWand)
                {
					animateBoosterUsagePrompt(VirtualPurchaseItems.eMagicWand);
                }
                return;

            }
            // Counts how many of the four boosters are unlocked. With exactly one, that booster is
            // prompted without looking at the board.
            int totalBoostersUnlocked = 0;
            for (int i = 0; i < mInGameBoosters.Count; i++)
            {
                if(RYUserConfigManager.SharedInstance().isBoosterUnlocked(mInGameBoosters[i]))
                {
                    totalBoostersUnlocked++;
                }
            }       
            if (totalBoostersUnlocked > 0)
            {
                if (totalBoostersUnlocked == 1)
                {
                    if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb))
                    {
						animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
                    }
                    else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
                    {
						animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
                    }
                    else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSwapper))
                    {
						animateBoosterUsagePrompt(VirtualPurchaseItems.eSwapper);
                    }
					else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eMagicWand))
					{
						animateBoosterUsagePrompt(VirtualPurchaseItems.eMagicWand);
					}
				}
				else
				{
					// With several unlocked, rules run in priority order, each only when no
					// earlier rule prompted: item ingredients in the third- or second-to-last row
					// bring the smasher; more than four breakable blockers bring the colour bomb
					// or smasher; a met board condition brings the magic wand; more than three
					// remaining goal items bring the colour bomb.
					bool hasAnyGoalIngredient = false;
					bool IsSmasherHightLightRequired = false;
					if (RYGamePlayer.SharedInstance().GOAL_DETAILS != null)
					{
						for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
						{
							GoalDetail tGoal = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
							if (tGoal.GOAL_TYPE == GoalType.eIngredient && tGoal.COUNT > 0 && RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains((IngredientsType)tGoal.SubType))
							{
								hasAnyGoalIngredient = true;
                                break;
                            }
                        }
                    }

					if (hasAnyGoalIngredient)
					{
						List<int> tRowWithGoalIngredientFound = new List<int>();
						for (int i = 0; i < tempGRID.TOTAL_ROWS; i++)
						{
							for (int j = 0; j < tempGRID.TOTAL_COLUMNS; j++)
							{
								// Scans every cell for any item-type ingredient and records its
								// row once per matching cell. With 9 rows, rows 7 and 6 trigger
								// the smasher rule.
								if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(cellData[i, j].CELL_INDEX))
								{
									tRowWithGoalIngredientFound.Add(i);
								}
							}
						}
						if(tRowWithGoalIngredientFound.Contains(tempGRID.TOTAL_ROWS-2) || tRowWithGoalIngredientFound.Contains(tempGRID.TOTAL_ROWS-3))
						{
                            IsSmasherHightLightRequired = true;
                            if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
                            {
								animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
                            }
                            else
                            {
                                IsSmasherHightLightRequired = false;
                            }
						}
					}
					if(!IsSmasherHightLightRequired)
					{
						// Only blockers of the breakable type with strength above 0 count. Five
						// trigger this rule and four do not.
						int tNumBreakableBlocker = 0;
						for (int i = 0; i < tempGRID.TOTAL_ROWS; i++)
						{
							for (int j = 0; j < tempGRID.TOTAL_COLUMNS; j++)
							{
								if (cellData[i, j].CELL_TYPE == CellTypes.eBreakableBlocker && cellData[i, j].BLOCKER_STRENGTH > 0)
								{
									tNumBreakableBlocker++;
								}
							}
						}
						if (tNumBreakableBlocker > 4)
						{
							IsSmasherHightLightRequired = true;
							if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb))
							{
								animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
							}
							else if (RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eSmasher))
							{
								animateBoosterUsagePrompt(VirtualPurchaseItems.eSmasher);
							}
							else
                            {
								IsSmasherHightLightRequired = false;
							}
						}
					}
					if(!IsSmasherHightLightRequired)
					{
						// The magic wand rule applies only when it is unlocked and the grid passes
						// the configured match count and length check.
						if(RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eMagicWand) && tempGRID.IsBoardConditonMet(RYConfigManager.SharedInstance().GetMaximumMatchCountToShowBoosterHighLight(), RYConfigManager.SharedInstance().GetMaximumMatchLengthToShowBoosterHighLight()))
						{
							IsSmasherHightLightRequired = true;
							if(RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eMagicWand))
							{
								animateBoosterUsagePrompt(VirtualPurchaseItems.eMagicWand);
							}
							else
                            {
								IsSmasherHightLightRequired = false;
							}
						}
						else
                        {
							IsSmasherHightLightRequired = false;
						}
					}
					if (!IsSmasherHightLightRequired)
					{
                        //if many goal items are left the colorBomb is most useful
                        int tNumberOfIngredientsInGoals = 0;
                        // Adds the remaining counts of ingredient, collectible and blocker goals.
                        // Goals of 2 and 2 give 4, which is above 3 and brings the colour bomb.
                        for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
                        {
                            GoalDetail tGoal = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
                            if (tGoal.GOAL_TYPE == GoalType.eIngredient || tGoal.GOAL_TYPE == GoalType.eCollectible || tGoal.GOAL_TYPE == GoalType.eBlockers)
                            {
                                tNumberOfIngredientsInGoals += tGoal.COUNT;
                            }
                        }
                        if (tNumberOfIngredientsInGoals > 3)
                        {
                            IsSmasherHightLightRequired = true;
                            if(RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eColorBomb))
                            {
                                animateBoosterUsagePrompt(VirtualPurchaseItems.eColorBomb);
                            }
                            else
                            {
                                IsSmasherHightLightRequired = false;
                            }
                        }

                    }
                }
            }
        }
    }

    // -------------------- NEW Goal Panel ----------------------------


    public void UpdateAlpha(float inAlpha)
    {
      // Fades the three HUD CanvasGroups to the same alpha over 0.5 s. While the left panel is
      // below 1, goal update handlers skip their flying effect.
      mLeftPanel.DOFade(inAlpha, 0.5f);
      mCenterPanel.DOFade(inAlpha, 0.5f);
      mRightPanel.DOFade(inAlpha, 0.5f);
    }

	private void FetchLeaderboardForFriendsBeat()
	{
		// USER_PREV_INDEX is reset to int.MaxValue as the not-found value before any lookup. When
		// logged in, the leaderboard arrives asynchronously, and the index is the user's position
		// in the returned list.
		bool isFacebookLogin = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN;
		RYGamePlayer.SharedInstance().USER_PREV_INDEX = int.MaxValue;

		if(isFacebookLogin)
		{
			FacebookUserDetails fbUser = RYFacebookManager.SharedInstance().CurrentUser;
			if(fbUser != null)
			{
				//Get the leaderboard Data for my current latest completed level
				RYSocialItemManager.SharedInstance ().GetUserLeaderboard ((bool response, List<RYLeaderboardFriendInfo> friendInfo) => {
				if (response){		
					
					for (int i = 0; i < friendInfo.Count; i++) 
					{
						if (fbUser.mFbID.Equals(friendInfo [i].GetFbId)) 
						{
							
							RYGamePlayer.SharedInstance().USER_PREV_INDEX = i;
							break;
						}
					}
				}
				});
			}
		}
	}

	public bool NewDishCooked()
	{
		// Consumes the new-dish flag: it returns true at most once per dish, because it clears
		// NEW_DISH_COOKED when the journal is enabled and can be shown.
		bool response = false;
		if (RYConfigManager.SharedInstance ().IsJournalEnabled()) {
			
			if(RYJournalManager.SharedInstance().CanShowJournal() && RYJournalManager.SharedInstance().NEW_DISH_COOKED)
			{
				response = true;
				RYJournalManager.SharedInstance ().NEW_DISH_COOKED = false;
			}
		}
		return response;
	}

	public void PlayNewDishAnimation()
	{
		// The animation is reset before playing, so it restarts from the beginning on each call.
		m_NewDishCookedText.gameObject.SetActive(true);
        m_NewDishCookedText.AnimationManager.ResetAnimation();
        m_NewDishCookedText.AnimationManager.PlayAnimation(0f, 0);
	}

    public void DisplayShuffleTextEffect()
    {
        m_ShuffleTextEffect.gameObject.SetActive(true);
        m_ShuffleTextEffect.AnimationManager.ResetAnimation();
        m_ShuffleTextEffect.AnimationManager.PlayAnimation(0f, 0);
    }

    public void PauseResumTutorialUpgradeChefButton(bool shouldShow = false)
    {
        // Sets the gate that EnableUpgradeChefButton checks. False keeps the button hidden unless
        // the call is forced.
        m_chefEvlBtnFromPauseToResume=shouldShow;
    }

    public void EnableUpgradeChefButton(bool isActive, bool isForcedEnabled=false)
    {
        // When IsDeviceIPhoneX is true, the button is moved to y −40 before visibility is decided.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_chefUpgradeButton.transform.localPosition = new Vector3(0,-40.0f, 0);
        }
        if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            // The level is reached when the current level is at least the configured one. With 10
            // configured, level 9 hides the button and level 10 can show it.
            bool isChefEvolvLevelReached = (RYConfigManager.SharedInstance().GetChefUpgradeIngameButtonLevel() > RYGamePlayer.SharedInstance().CURRENT_LEVEL ? false : true);
            // The button is hidden once the player has moved, below the configured level, or while
            // the gate is false. Otherwise it follows isActive.
            if (RYGamePlayer.SharedInstance().USER_MADE_MOVE || !isChefEvolvLevelReached || !m_chefEvlBtnFromPauseToResume)
            {
                m_chefUpgradeButton.SetActive(false);
            }
            else
            {
                m_chefUpgradeButton.SetActive(isActive);
            }
            // A forced call shows or hides the button per isActive regardless of the checks above,
            // and records the force.
            if (isForcedEnabled)
            {
                m_isEnabledByForce = true;
                m_chefUpgradeButton.SetActive(isActive);
            }

            // When IsDeviceIPhoneX is true, a visible button sits at y −70 and a hidden one at 0.
            if (RYUtilities.IsDeviceIPhoneX())
            {
                if (m_chefUpgradeButton.activeInHierarchy)
                {
                    m_chefUpgradeButton.transform.localPosition = new Vector3(0, -70.0f,0);
                }
                else
                {
                    m_chefUpgradeButton.transform.localPosition = new Vector3(0, 0, 0);
                }
                
            }
        }
        else
        {
            // On the special event screen the button is always hidden.
            if (RYUtilities.IsDeviceIPhoneX())
            {
                m_chefUpgradeButton.transform.localPosition = new Vector3(0, 0, 0);
            }
            
            m_chefUpgradeButton.SetActive(false);
        }
    }

    public void DisableChefUpgradeButtonOnBoosterUsage()
    {
        // Remembers the hide only when the button was actually visible, so the restore never shows
        // a button that was already hidden.
        if (m_chefUpgradeButton.activeSelf) {
			mChefUpgradeBtnDisabledForBoosterUsage = true;
			m_chefUpgradeButton.SetActive(false);
		}
    }

    public void EnableChefUpgradeButtonOnBoosterUsage()
    {
        if (mChefUpgradeBtnDisabledForBoosterUsage) {
			mChefUpgradeBtnDisabledForBoosterUsage = false;
			m_chefUpgradeButton.SetActive(true);
		}
    }

    public void SaveChefUpgradeButtonTutorialInfo()
    {
        // Must run before SetUpChefUpgradeButtonTut reparents the button, or the restore would
        // return it to the tutorial layer.
        m_chefUpgradeButtonParent = m_chefUpgradeButton.transform.parent;
        m_chefUpgradeButtonSiblingIndex = m_chefUpgradeButton.transform.GetSiblingIndex();
    }

    public void UpgradeButtonCanTakeTap(bool canTakeTap)
    {
        m_canUpgradeBtnTakeTap = canTakeTap;
    }   

    public void OnclickUpgradeChefButton()
    {
        // On tutorial levels, taps are ignored until UpgradeButtonCanTakeTap(true).
        if (RYGridConfigManger.Instance().LevelHasTutorial() && !m_canUpgradeBtnTakeTap) {   
            return;
        }

        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            // For tutorials 401 and 403, the tap completes the tutorial, puts the button back at
            // its saved parent and sibling index, and returns the grid to play.
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 401 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 403)
            {
                RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                m_chefUpgradeButton.transform.SetParent(m_chefUpgradeButtonParent);
                m_chefUpgradeButton.transform.SetSiblingIndex(m_chefUpgradeButtonSiblingIndex);
                RYGameSceneManager.SharedInstance().mGridManager.GRID_PLAY_STATE = Almevia.GridGamePlayState.ePlay;
            }
        }
        // The grid stays busy while team selection is open. OnPopUpClosed frees it when that
        // pop-up closes.
        RYGameSceneManager.SharedInstance().mGridManager.GRID_BUSY = true;
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.TeamSelectionInGameplay, null);
    }

    public void SetUpChefUpgradeButtonTut()
    {
        // For tutorials 401 and 403, the button is moved under the tutorial layer. The position
        // saved earlier allows it to be restored.
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 401 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 403)
            {
                m_chefUpgradeButton.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
            }
        }
    }

    //returns the chefs to show after the team selection
    List<int> GetListOfValidChefs()
    {
        // Filters CurrentChefList to unlocked chefs, then picks the final list. Levels with the
        // tutorial chef check and fewer than six chefs unlocked up to this level use that unlocked
        // list; otherwise a copy of CurrentChefList is returned.
        List<int> _temp = new List<int>();
        List<int> _chefsTillCurrentLevel = RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL);
		bool doesLevelHaveTutorialButton = RYGridConfigManger.Instance().ShouldHaveTutorialChefCheck();
        List<int> _listOfChefs = new List<int>(RYGamePlayer.SharedInstance().CurrentChefList);
        if (_listOfChefs != null) {
            for (int i = 0; i < _listOfChefs.Count; i++) {
                bool _isValid = RYChefDetailManager.SharedInstance ().IsCharacterUnlocked (_listOfChefs[i]);
                if(_isValid){
                    _temp.Add(_listOfChefs[i]);
                }
            }
        }
		if(doesLevelHaveTutorialButton && _chefsTillCurrentLevel != null && _chefsTillCurrentLevel.Count < 6 ){
            _temp = _chefsTillCurrentLevel;
        }
        else
        {
            _temp = _listOfChefs;
        }
        return _temp;
    }

    public IEnumerator DisplayMagicWandTutForOldUsers()
	{
		// Runs only with no tutorial active, the magic wand unlocked at an earlier level than the
		// current one, and its tutorial not yet shown. After one second it hides chefs and the
		// upgrade button and opens the chef hint pop-up with the wand flags.
		if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null && RYUserConfigManager.SharedInstance().isBoosterUnlocked(VirtualPurchaseItems.eMagicWand) && RYUserConfigManager.SharedInstance().GetBoosterUnLockLevel(VirtualPurchaseItems.eMagicWand) < RYGamePlayer.SharedInstance().CURRENT_LEVEL && !RYUserConfigManager.SharedInstance().IsMagicWandTutorialShown())
        {
            yield return Almevia.RYConstants.kOneSeconds;
            Dictionary<string, object> otherData = new Dictionary<string, object>();
			otherData.Add("isMagicWandTut",true);
			otherData.Add("chef_id",202);
            otherData.Add("hint_string", "Bob_New_MagicBowl_Booster_Popout");
			RYGameSceneManager.SharedInstance().mChefController.setAllChefsVisiblity(false);
			RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
            Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData uiData = new Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.GameScene, AlertStatus.eNuetral, otherData);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefHintInGame, uiData);

            //Adding magic wand boosters to the player's booster count
            int prevCount = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand);
            // Grant amount: 3 by default. When pack details exist, the second field of the first
            // pack is used, minus one unless that would be zero or less. A pack of 3 grants 2, a
            // pack of 1 grants 1.
            int count = 3;
            List<object> units = RYVirtualItemDetailManager.SharedInstance().GetInGameBoosterPacksDetails(VirtualPurchaseItems.eMagicWand) as List<object>;
            if(units != null)
            {
                List<object> temp = units[0] as List<object>;
                count = Convert.ToInt32(temp[1]);
                count = (count-1 <= 0) ? count : count - 1;
            }
            // The grant is added to the existing count, and the tutorial is marked shown so it
            // runs only once.
            RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, prevCount + count, true);
            RYUserConfigManager.SharedInstance().SetMagicWandTutorialShown();
        }
	}
}
