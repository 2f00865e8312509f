/*
 * Coordinates one level of the grid gameplay scene. StartGame builds the chef and recipe
 * controllers, a pool of connection objects and the event subscriptions. StartTutorial then turns
 * UI input back on and either stages the level's tutorial step or shows a chef hint, and
 * ResetGameScene destroys what StartGame built and unsubscribes. A lazily found static reference
 * lets other code reach the instance through SharedInstance. Tutorial steps are keyed by the
 * tutorial manager's current ID: dialogue completion lifts the booster scroll view onto the
 * tutorial layer, booster tap and use callbacks advance through OnForcedtutClicked, and that
 * method restores the view and has CheckForTutorials stage the next step. Game events drive the
 * end of a level: a filled recipe waits for falling items and grid actions, then either the chefs
 * dance or the level fails, and the complete and skip paths save progress and update journal and
 * achievements.
 */
using UnityEngine.UI;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;

public class RYGameSceneManager : MonoBehaviour
{
#region MEMBER_VARS
    /// <summary>
    /// Cached instance served by SharedInstance. OnEnable overwrites it with whichever instance was
    /// enabled last, and ResetGameScene clears it unless the reset comes from a replay, so the next
    /// lookup finds the object again by tag.
    /// </summary>
    private static RYGameSceneManager mGlobalRef;
    /// <summary>
    /// Assigned in the inspector, then replaced in StartGame by the GameScene interface found in
    /// the UI hierarchy whenever that lookup succeeds.
    /// </summary>
    [SerializeField]
    private RYGamePlayScreen mGamePlayScreen;
    /// <summary>
    /// Replaced by a freshly created controller on a new root GameObject each time CreateChefs
    /// runs.
    /// </summary>
    public RYChefPlayerController mChefController;
    /// <summary>
    /// Set by CreateChefNRecipeManager or CreateRecipe, and destroyed and set to null by
    /// ResetGameScene, which is why callers such as OnChopComplete check it for null first.
    /// </summary>
    public RYRecipePlayController mRecipeController;
    public GameObject mConnectionPrefab, mConnectionBoosterPrefab;
    public RYGridManager mGridManager;
    public RYBorderDisplayManager mBorderDisplayManger;
    public RYGridBaseManager mGridBaseManager;
    public RYEnvtSystem mEnvtSystem;
    public RYLevelEndEffect mLevelEndEffect;
    public RYNewRecipeEffect mNewRecipeEffect;
    /// <summary>
    /// Rebuilt as a new list by GenerateObjectsForConnection and set to null by ResetGameScene, so
    /// it only holds objects between a StartGame and the next reset.
    /// </summary>
    [SerializeField]
    public List<GameObject> mPooledObjectsForConnection;
    /// <summary>
    /// Container GameObject that parents every pooled connection object, so ResetGameScene can
    /// destroy the whole pool with one call.
    /// </summary>
    private GameObject mConnectionObject;

    /// <summary>
    /// mButtonParent, mButtonIndex and mLocalPosition record where the booster scroll view sat
    /// before a booster tutorial lifted it onto the tutorial layer. OnForcedtutClicked and
    /// OnGamePlayExit put it back under that parent at that sibling index.
    /// </summary>
    private Transform mButtonParent;
    private int mButtonIndex;
    private Vector3 mLocalPosition;
    private bool mRunningMatchAnimations;
    public bool STOP_CELL_FALL;
    [SerializeField]
    private ParticleSystem mSnowEffect;
    /// <summary>
    /// Orientation seen at the last StartGame. It starts as the enum default, so the first
    /// StartGame in which the device reports a real orientation counts as a change.
    /// </summary>
    private DeviceOrientation mPreviousScreenOrientation;
    /// <summary>
    /// Counts the StartGame calls in which Input.deviceOrientation differed from the previously
    /// stored orientation.
    /// </summary>
    public int mTotalDeviceRotation;
    private DateTime christmasDate = new DateTime(DateTime.Now.Year, 12, 25);
    /// <summary>
    /// Plain read and write wrapper over mRunningMatchAnimations. Setting it triggers nothing else.
    /// </summary>
    public bool RUNNING_GRID_ANIMATION
    {
        get { return mRunningMatchAnimations; }
        set { mRunningMatchAnimations = value; }
    }
    #endregion MEMBER_VARS
    /// <summary>
    /// Read-only view of the screen field, so it reflects the reassignment StartGame makes.
    /// </summary>
    public RYGamePlayScreen GAME_PLAY_SCREEN
    {
        get { return mGamePlayScreen; }
    }

    #region PLAY_FUNCTIONS

    /// <summary>
    /// Returns the cached instance. On first use it finds the GameObject tagged GameSceneManager
    /// and takes its component. When no such object exists it returns null, and the next call tries
    /// the tag lookup again.
    /// </summary>
    public static RYGameSceneManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject go = GameObject.FindGameObjectWithTag("GameSceneManager");
            if (go != null)
            {
                mGlobalRef = go.GetComponent<RYGameSceneManager>();
            }
        }

        return (mGlobalRef);
    }

    /// <summary>
    /// Claims the static reference for the instance being enabled. Each handler is removed before
    /// it is added, and removing a handler that is not subscribed does nothing, so repeated enables
    /// leave one subscription per event from this instance.
    /// </summary>
    private void OnEnable()
    {

        mGlobalRef = this;
        GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
        GameEventManager.Instance.EventForcedTutorialClicked += OnForcedtutClicked;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= OnTutorialDialogueEntryCompleted;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted += OnTutorialDialogueEntryCompleted;
    }

    /// <summary>
    /// Forwards to the environment system on every call; nothing is cached.
    /// </summary>
    public int GetApplinceOrder()
    {
        return mEnvtSystem.GetApplinceOrderLayer();
    }
    /// <summary>
    /// Sets up a level. isHintBeforePlay skips starting the environment system. It is also passed
    /// on as the cut-scene flag, so no recipe controller is created here on that path. UI input is
    /// still off when this returns, and StartTutorial turns it back on after its delay.
    /// </summary>
    public void StartGame(bool isHintBeforePlay)
    {
        // Captured before mGamePlayScreen is reassigned below, so the unlocked-booster count at
        // the end of the method is read through this earlier reference.
        RYGamePlayScreen gameplayScreen = SharedInstance().GAME_PLAY_SCREEN;
        // On iPhone X the position is zeroed here and then moved to y = -126 once events are
        // assigned. Other devices keep their current position throughout.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            transform.localPosition = Vector3.zero;
        }
        // Written to PlayerPrefs as 1 only when unlimited lives are off; the special-event flag
        // below is written only on the special event screen.
        if (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
        {
            PlayerPrefs.SetInt("ForceQuit_GamePlay", 1);
        }

        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
            PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause", 1);
        }
        RYSoundManager.SharedInstance().PauseSFXSound();
        // Any exception in this lookup chain is swallowed, for example when no GameScene interface
        // is found and GetComponent is called on null. In that case mGamePlayScreen keeps its
        // earlier value.
        try
        {
            mGamePlayScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.GameScene).GetComponent<RYGamePlayScreen>();
        }
        catch { }
        // Cleared at the start of every level, before the tutorial handlers are registered again.
        RYGamePlayer.SharedInstance().HAS_TUT_FLOW_STARTED = false;
        // Same remove-then-add pairing as OnEnable, so calling StartGame again without a disable
        // still leaves one handler per event.
        GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
        GameEventManager.Instance.EventForcedTutorialClicked += OnForcedtutClicked;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= OnTutorialDialogueEntryCompleted;
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted += OnTutorialDialogueEntryCompleted;

        // Alpha 0 makes the level-end backdrop fully transparent while the level is played.
        mLevelEndEffect.mBackGroundBg.color = new Color(0, 0, 0, 0);
        // UI input stays off through setup and through the tutorial delay, and StartTutorial
        // re-enables it.
        RYUserInterfaceManager.SharedInstance().EVENT_SYSTEM.enabled = false;
        RYAnalyticsEventManager.SharedInstance().LevelBeginEvent();
        // The environment system is started only on the normal path, not when a hint is shown
        // before play.
        if(!isHintBeforePlay)
        {
            mEnvtSystem.StartEnvtSystem();
        }
        
        // Registers the recipe, chop, piece-fall and back-animation handlers. OnDisable removes
        // the same four.
        AssignEvents();
        if (RYUtilities.IsDeviceIPhoneX())
        {
            var newPos = transform.localPosition;
            newPos.y = -126f;
            transform.localPosition = newPos;
        }

        // Chefs are always created, but the recipe controller only when isHintBeforePlay is false.
        CreateChefNRecipeManager(isHintBeforePlay);
        // Creates a fresh container holding fifteen inactive connection objects, and a new list of
        // them.
        GenerateObjectsForConnection();
        mGridManager.updateGridPosition();
        // Example: the stored value is still the default, and the device reports Portrait. That is
        // a change, so the count goes from 0 to 1 and Portrait is stored. A later call while still
        // in Portrait changes neither value.
        if(mPreviousScreenOrientation != Input.deviceOrientation)
        {
            mPreviousScreenOrientation = Input.deviceOrientation; 
            mTotalDeviceRotation++;
        }
        // With fewer than four unlocked boosters the scroll sensitivity is 0, so the booster list
        // does not scroll; four or more set it to 2. Example: 3 unlocked gives 0, and 4 gives 2.
        int totalUnlocked = gameplayScreen.UnlockedBoosters.Count;
        if(totalUnlocked < 4)
        {
            gameplayScreen.m_scrollController.SetScrollSensitivity(0.0f);
        }
        else
        {
            gameplayScreen.m_scrollController.SetScrollSensitivity(2.0f);
        }
    }

    public void CheckForEffect()
    {
    }

    private void keepGrodBusy()
    {
        mGridManager.GRID_BUSY = true;
    }

    public int GetRecipeAssetBundleVersion(AlmeviaAssetBundleType asType)
    {
        return 3;
    }

    //Callback for Strting Grid Play
    public void StartPlay()
    {
        // Config files are written before the grid intro animation starts. The skip-level flag is
        // cleared to 0 here, and both skip paths in OnSkipToLevelComplete and WaitForMedalAnim set
        // it to 1.
        writeToFiles();
        mGridManager.gridStartAnimation();       
        PlayerPrefs.SetInt("from_skip_level", 0);
    }

    private void writeToFiles()
    {
        RYConfigManager.SharedInstance().WriteConfigFiles(true);
    }

    #endregion PLAY_FUNCTIONS


    /// <summary>
    /// Coroutine that waits 1.3 seconds, then fills and slides in the goal panel. Unlike
    /// DisplayGoalPanel, it checks neither the level nor the active state.
    /// </summary>
    IEnumerator delayedCall()
    {
        yield return new WaitForSeconds(1.3f);
        mGamePlayScreen.setGoalPanelDetails();
        mGamePlayScreen.slideInGoalPanel();
    }

    /// <summary>
    /// Shows the goal panel at once, but only while this object is active and from level 2 onward,
    /// so level 1 never gets the panel from here.
    /// </summary>
    public void DisplayGoalPanel()
    {
        if (gameObject.activeSelf && RYGamePlayer.SharedInstance().CURRENT_LEVEL > 1)
        {
           
            mGamePlayScreen.setGoalPanelDetails();
            mGamePlayScreen.slideInGoalPanel();
        }
    }

    #region TUTORIAL

	/// <summary>
	/// Removes every handler this class adds: the two tutorial handlers from OnEnable and
	/// StartGame, and the four from AssignEvents. ResetGameScene also calls it directly to
	/// unsubscribe while the component stays enabled.
	/// </summary>
	private void OnDisable()
	{
        GameEventManager.Instance.EventTutorialDialogAnimationCompleted -= OnTutorialDialogueEntryCompleted;
        GameEventManager.Instance.EventForcedTutorialClicked -= OnForcedtutClicked;
        GameEventManager.Instance.EventRecipeHealthFilled -= checkForLevelFail;
        GameEventManager.Instance.EventChopAnimationComplete  -= OnChopComplete;
        GameEventManager.Instance.EventPieceFallCompleted -= OnEachChoopedPieceFalllComplete;
        GameEventManager.Instance.EventBackAnimationFinish -= EventBackAnimationFinish;
    }

	/// <summary>
	/// Coroutine run after setup. It waits 0.5 s when the current level has reached the unlock
	/// level stored for entry 202, otherwise 0.3 s. Then it re-enables UI input and stages either
	/// the level's tutorial or an in-game chef hint. After the chosen branch it frees the grid,
	/// marks the intro complete, and lowers the booster panel when a booster tutorial is current.
	/// </summary>
	public IEnumerator StartTutorial()
    {
        int unlockLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().
                     GetChefDataFromParam(202, ChefParam.eChefUnlockLevel));
         if (RYGamePlayer.SharedInstance().CURRENT_LEVEL >= unlockLevel)
         {
            yield return new WaitForSeconds(0.5f);
         }
         else
         {
            yield return new WaitForSeconds(0.3f);
         }
        RYUserInterfaceManager.SharedInstance().EVENT_SYSTEM.enabled = true;
        // Levels without a tutorial go to the chef-hint branch at the bottom.
        if (RYGridConfigManger.Instance().LevelHasTutorial())
        {
            RYTutorialManager.SharedInstance().InitiateTutorialForLevel(Almevia.UserInterface.UserInterfaceStates.GameScene, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            // InitiateTutorialForLevel can leave no current tutorial. In that case the upgrade
            // button is enabled and nothing is displayed.
            RYTutorialDetail det = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
           
            if(det != null)
            {
                // Every tutorial type not listed here has the upgrade chef button disabled, made
                // untappable and paused, and is displayed straight away. Listed types are handled
                // by the branches below or, when none of those applies, by CheckForTutorials in
                // the last else.
                if(det.TUTORIAL_TYPE != TutorialType.eRecipeTutorial &&
                     det.TUTORIAL_TYPE != TutorialType.eInvalidIngredientTutorial && det.TUTORIAL_TYPE != TutorialType.eColorBomb &&
                     det.TUTORIAL_TYPE != TutorialType.eSwapper && det.TUTORIAL_TYPE != TutorialType.ePicker && 
                     det.TUTORIAL_TYPE != TutorialType.eMagicWandTutorial && det.TUTORIAL_TYPE != TutorialType.eCollectible && det.TUTORIAL_TYPE != TutorialType.eChefEvolvAndUpgradeTutorial && det.TUTORIAL_TYPE != TutorialType.eBoosterFall){
                    GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
                    GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(false);
                    GAME_PLAY_SCREEN.PauseResumTutorialUpgradeChefButton(false);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

                }
                else if(det.TUTORIAL_TYPE == TutorialType.eBoosterFall)
                    {
                     // Booster-fall tutorial: after it is displayed, the booster count and meter
                     // of the chef owning the tutorial's ingredient type are both set to that
                     // chef's BOOSTER_TRIGGER_COUNT before the booster-fall check runs.
                     GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
                     GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(false);
                     GAME_PLAY_SCREEN.PauseResumTutorialUpgradeChefButton(false);
                     RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    // The chef is looked up through the ingredient type read for det.CHEF_ID, not
                    // by the ID itself.
                    Almevia.IngredientsType inType = (Almevia.IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().
                    GetChefDataFromParam(det.CHEF_ID, ChefParam.eIngredientType));

                    RYChefAnimation chef = SharedInstance().mChefController.GetChefObjectFronIngredient(inType);

                    chef.UpdateBoosterProgressCount(chef.BOOSTER_TRIGGER_COUNT);
                    chef.UpdateProgressiveMeter(chef.BOOSTER_TRIGGER_COUNT);
                    // After a 0.2 s pause, the check starts only while this object is active,
                    // because Unity cannot start a coroutine on an inactive GameObject. The
                    // callback ignores its result, marks the step executed and displays the next
                    // step.
                    yield return new WaitForSeconds(.2f);
                    
                    if (this.gameObject.activeSelf)
                    {
                        StartCoroutine(SharedInstance().mChefController.CheckForBoosterFall((result) => {
                            OnCompletingTutorialTrigger();
                        }));
                    }

                 
                }
                else if (det.TUTORIAL_TYPE == TutorialType.eInvalidIngredientTutorial && det.TUTORIAL_ID == 390)
                {
                    // Only tutorial 390 of this type reaches this branch; other invalid-ingredient
                    // tutorials fall to the final else. The upgrade button is enabled in every
                    // case, but the tutorial is displayed only when the grid config allows the
                    // chef upgrade tutorial. Otherwise it stays current without being shown.
                    GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
                    GAME_PLAY_SCREEN.EnableUpgradeChefButton(true);
                    if(RYGridConfigManger.Instance().CanShowChefUpgradeTutorial())
                    { 
                         RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    }

                }
                else if (det.TUTORIAL_TYPE == TutorialType.eChefEvolvAndUpgradeTutorial)
                {
                    // Tutorials 401 and 403 are staged only on the first failed attempt at a level
                    // that was never replayed, meaning a failed count of exactly 1 and a replay
                    // count of 0. Every other evolve tutorial ID disables the button and goes
                    // through CheckForTutorials.
                    if(det.TUTORIAL_ID == 401 || det.TUTORIAL_ID == 403)
                    {
                        int curLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(ChefType.eBob);
                        int curUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(ChefType.eBob);
                        if(RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 1 &&
                            RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
                        {
                            // 401 is shown only while the evolve level read for ChefType.eBob is
                            // at most 2 and its upgrade level is 0. A 401 that fails this test
                            // ends through the EndTutorial in the last else. Example: evolve 2
                            // with upgrade 0 shows it, and evolve 2 with upgrade 1 ends it.
                            if (det.TUTORIAL_ID == 401 && curLevel <= 2 && curUpgradeLevel == 0)
                            {
                                // The button is enabled first and made tappable only after 0.5 s.
                                // Then the tutorial, the overlay and a hand at x = 400 pointing at
                                // the chef change button are shown, and grid play is set to
                                // ePause.
                                GAME_PLAY_SCREEN.EnableUpgradeChefButton(true, true);
                                yield return new WaitForSeconds(0.5f);
                                GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
                                RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                                RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                                GAME_PLAY_SCREEN.SetUpChefUpgradeButtonTut();
                                RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(400f, 0f, 0f), TutorialHandAnimElements.eChefEvolvChangeButton);
                                mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePause;
                                GAME_PLAY_SCREEN.ResetAnimation();

                            }
                            else if(det.TUTORIAL_ID == 403)
                            {
                                // Scans the current chef list for the first chef whose ingredient
                                // type is eFruits and stops there. retVal is true only if that
                                // first fruit chef has ID 201. Example: with list [205, 201] where
                                // both are fruit chefs, the result is false because 205 is met
                                // first. A list with no fruit chef also gives false.
                                bool retVal = false;
                                List<int> chefCurrentIds = RYGamePlayer.SharedInstance().CurrentChefList;
                                for(int i = 0; i < chefCurrentIds.Count; i++)
                                {
                                    Almevia.IngredientsType ingredientType = (Almevia.IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefCurrentIds[i], ChefParam.eIngredientType));
                                    if (ingredientType == Almevia.IngredientsType.eFruits)
                                    {
                                        if (chefCurrentIds[i] == 201)
                                        {
                                            retVal = true;
                                        }
                                        break;
                                    }
                                }
                                // When retVal is false, step 403 is staged exactly as 401 is
                                // above. When it is true, the button is enabled and the tutorial
                                // ends without being shown.
                                if (!retVal)
                                {
                                    GAME_PLAY_SCREEN.EnableUpgradeChefButton(true, true);
                                    yield return new WaitForSeconds(0.5f);
                                    GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
                                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                                    GAME_PLAY_SCREEN.SetUpChefUpgradeButtonTut();
                                    RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(new Vector3(400f, 0, 0), TutorialHandAnimElements.eChefEvolvChangeButton);
                                    mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePause;
                                    GAME_PLAY_SCREEN.ResetAnimation();
                                }
                                else
                                {
                                    GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
                                    GAME_PLAY_SCREEN.EnableUpgradeChefButton(true);

                                    RYTutorialManager.SharedInstance().EndTutorial();

                                }
                            }
                            else
                            {
                                RYTutorialManager.SharedInstance().EndTutorial();
                            }
                        }
                        else
                        {
                            // Outside the first-failure case, 401 on a level with no failures and
                            // no replays pauses and disables the upgrade button before ending. Any
                            // other 401, and every 403, leaves the button enabled and tappable
                            // before ending.
                            if(det.TUTORIAL_ID == 401)
                            {
                                if (RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0 &&
                                    RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
                                {
                                    GAME_PLAY_SCREEN.PauseResumTutorialUpgradeChefButton(false);
                                    GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
                                RYTutorialManager.SharedInstance().EndTutorial();
                                }
                                else
                                {
                                    GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
                                    GAME_PLAY_SCREEN.EnableUpgradeChefButton(true);
                                    RYTutorialManager.SharedInstance().EndTutorial();
                                }
                            }
                            else
                            {
                                GAME_PLAY_SCREEN.PauseResumTutorialUpgradeChefButton(true);
                                GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
                                GAME_PLAY_SCREEN.EnableUpgradeChefButton(true);
                                RYTutorialManager.SharedInstance().EndTutorial();
                            }
                        }
                    }
                    else
                    {
                        GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
                        GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(false);
                        CheckForTutorials();
                    }
                }
                
                else{
                    // Recipe, collectible, picker, swapper, color bomb, magic wand and non-390
                    // invalid-ingredient tutorials arrive here. CheckForTutorials stages only the
                    // IDs it lists and does nothing for the rest.
                    GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
                    GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(false);
                    CheckForTutorials();
                }

            }
            else{
                // InitiateTutorialForLevel left no current tutorial, so the upgrade button is left
                // usable.
                GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
                GAME_PLAY_SCREEN.EnableUpgradeChefButton(true);
            }
        }
        else
        {
            GAME_PLAY_SCREEN.UpgradeButtonCanTakeTap(true);
            GAME_PLAY_SCREEN.EnableUpgradeChefButton(true);
            // A hint is shown only when the returned key is greater than 0. The hint screen
            // receives the chef ID and the text in a dictionary. The chefs are hidden and the
            // upgrade button is disabled before that screen is displayed.
            KeyValuePair<int, string> hintDict = RYGridConfigManger.Instance().GetChefHintForGameplay();
            if(hintDict.Key > 0)
            {
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("isChefHint", true);
                dict.Add("chef_id", hintDict.Key);
                dict.Add("hint_string", hintDict.Value);
                SharedInstance().mChefController.setAllChefsVisiblity(false);
                SharedInstance().GAME_PLAY_SCREEN.EnableUpgradeChefButton(false);
                RYUserInterface.UserInterfaceCommunicationData data = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.GameScene, AlertStatus.eNuetral, dict);
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefHintInGame, data);

            }

        }


        // Reached after whichever branch ran, including the branches that displayed a tutorial or
        // paused grid play.
        SharedInstance().mGridManager.GRID_BUSY = false;
        SharedInstance().mGridManager.m_introCompleted = true;
        RYGamePlayScreen screen = SharedInstance().GAME_PLAY_SCREEN;

        // Re-reads the current tutorial, which the branches above may have ended. Only the picker,
        // magic wand, swapper and color bomb types call MoveBoostersPanelDown(false).
        bool canshownInGameBooster = false;

        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            canshownInGameBooster = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.ePicker ||
                RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eMagicWandTutorial ||
                RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eSwapper ||
                RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == TutorialType.eColorBomb;

        }

        if(canshownInGameBooster)
        {
            screen.MoveBoostersPanelDown(false);

        }

     
        
    }


    /// <summary>
    /// Marks the current step as executed and then displays whatever the manager now holds as
    /// current. It serves as the booster-fall callback and as the default case of
    /// OnForcedtutClicked.
    /// </summary>
    private void OnCompletingTutorialTrigger()
    {
        RYUtilities.LogText("Triggerred tutorial");
        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
        RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

    }

  /// <summary>
  /// Runs when a tutorial dialogue finishes animating in. For booster tutorials 101, 111, 347 and
  /// 251, it hides every booster except the taught one and lifts the whole scroll view onto the
  /// tutorial layer, recording its parent, sibling index and local position first. Any other ID, or
  /// a null screen, does nothing.
  /// </summary>
  private void OnTutorialDialogueEntryCompleted()
  {
        RYTutorialDetail tutDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (tutDetail != null)
        {
            switch (tutDetail.TUTORIAL_ID)
            {
                case 101:
                    {
                        
                        if (mGamePlayScreen != null)
                        {
                            GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.ePicker);
                            mGamePlayScreen.getHideAllExcept(InGameUIDisplay.ePicker);
                            // These three values must be recorded before SetParent; reparenting
                            // first would record the tutorial layer as the original parent.
                            mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                            mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                            mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;
                            // SetParent keeps the world position, so the local position read on
                            // the next line is relative to the tutorial layer, and the hand is
                            // placed over the scroll view in that space.
                            mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
                            RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition, TutorialHandAnimElements.PickerBooster);

                            mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.ePicker);
                        }
                        
                    }
                    break;

                case 111:
                    {
                        if (mGamePlayScreen != null)
                        {
                            // Same lifting sequence as tutorial 101, applied to the color bomb
                            // booster.
                            GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eColorBomb);
                            mGamePlayScreen.getHideAllExcept(InGameUIDisplay.eColorBomb);
                            mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                            mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                            mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;
                            mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
                            RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition, TutorialHandAnimElements.ColorBombBooster);

                            mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.eColorBomb);
                        }

                    }
                    break;

                case 347:
                    
                    {
                        if(mGamePlayScreen != null)
                        {
                            // Same lifting sequence as tutorial 101, applied to the swapper
                            // booster.
                            GameObject swapperBooster = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eSwapper);
                            mGamePlayScreen.getHideAllExcept(InGameUIDisplay.eSwapper);
                            mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                            mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                            mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;
                            mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
                            RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition, TutorialHandAnimElements.eSwapperBooster);

                            mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.eSwapper);

                        }


                    }
                    break;
                case 251:
                    {
                        if (mGamePlayScreen != null)
                        {
                            // Same lifting sequence as tutorial 101, applied to the magic wand
                            // booster.
                            GameObject magicWand = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eMagicWand);
                            mGamePlayScreen.getHideAllExcept(InGameUIDisplay.eMagicWand);
                            mButtonParent = mGamePlayScreen.m_scrollView.transform.parent;
                            mButtonIndex = mGamePlayScreen.m_scrollView.transform.GetSiblingIndex();
                            mLocalPosition = mGamePlayScreen.m_scrollView.transform.localPosition;
                            mGamePlayScreen.m_scrollView.transform.SetParent(RYUserInterfaceManager.SharedInstance().mTutorials.transform);
                            RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(mGamePlayScreen.m_scrollView.transform.localPosition, TutorialHandAnimElements.eMagicWandBooster);

                            mGamePlayScreen.animateInGameBoosterCountText(InGameUIDisplay.eMagicWand);
                        }
                    }break;
            }
        }
  }
/// <summary>
/// Stages a tutorial step by its ID. Booster-button steps 101, 111, 347 and 251 use an overlay and
/// set m_disableTouch. Grid steps 102, 112, 252, 348 and 349 use overlay 0.5 and start the match
/// animation both on the grid and on the tutorial layer. IDs not listed do nothing.
/// </summary>
private void CheckForTutorials()
{
    RYTutorialDetail tutDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;

    if(tutDetail != null)
    { 
        switch (tutDetail.TUTORIAL_ID)
        {
            case 251:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                    // Step 251 alone also sets the booster scroll sensitivity to 0.
                    GAME_PLAY_SCREEN.m_scrollController.SetScrollSensitivity(0.0f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                }
                break;
            case 252:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                }
                break;

            case 101:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(1);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                }
                break;

            case 102:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                }
                break;

            case 121:
                {
                    // Step 121 picks its overlay value by device, 0.383 on iPhone X and 0.345
                    // otherwise. It animates the grid match without starting the tutorial-layer
                    // AnimateMatch coroutine.
                    if(RYUtilities.IsDeviceIPhoneX())
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.383f);

                    }
                    else
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.345f);
                    }
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                }
                break;

            case 111:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                }
                break;

            case 112:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                }
                break;

            // Steps 348 and 349 share one staging block.
            case 348:
            case 349:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay(0.5f);
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    mGridManager.animateMatchForTutorial();
                    StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                }
                break;

            case 347:
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.EnableOverlay();
                    RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
                    RYGamePlayer.SharedInstance().m_disableTouch = true;
                }
                break;
        }
    }

}

    /// <summary>
    /// Advances a forced step only while a tutorial is current and in view, choosing the case by
    /// the manager's current tutorial ID. Booster-button steps 101, 111, 347 and 251 show all
    /// boosters again, mark the step executed, return the scroll view and drop the overlay, then
    /// CheckForTutorials stages whatever step is current after TriggerCurrentTutorialExecuted. Grid
    /// steps 102, 112, 348, 349 and 252 drop the overlay and mark the step executed, and of these
    /// only 348 goes on to CheckForTutorials.
    /// </summary>
    void OnForcedtutClicked(int tutorialID)
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
        {
            int tutID = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID;
            switch (tutID)
            {
                
				case 101:
                    {
                        GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.ePicker);
                        mGamePlayScreen.getShowAllBoosters();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                        // Restores the parent and sibling index recorded in
                        // OnTutorialDialogueEntryCompleted, before the overlay is dropped and the
                        // next step is staged.
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        CheckForTutorials();
                    }
                    break;

				case 102:
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    }
                    break;
                case 251:
                    {
                        GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eMagicWand);
                        mGamePlayScreen.getShowAllBoosters();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        
                        CheckForTutorials();
                    }
                    break;

                case 111:
                    {
                        GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eColorBomb);
                        mGamePlayScreen.getShowAllBoosters();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        CheckForTutorials();
                    }
                    break;

                case 112:
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    }
                    break;

                case 347:
                    {
                        GameObject swapperBooster = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eSwapper);
                        mGamePlayScreen.getShowAllBoosters();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();

                        CheckForTutorials();
                    }
                    break;
                case 348:
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                        CheckForTutorials();
                    }break;

                case 349:
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                    }break;
                // Besides dropping the overlay and marking the step executed, step 252 records in
                // user config that the magic wand tutorial has been shown, and it stages no
                // further step.
                case 252:
                    {
                        RYUserInterfaceManager.SharedInstance().mTutorials.DiableOverlay();
                        RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
                        RYUserConfigManager.SharedInstance().SetMagicWandTutorialShown();
                        
                    }break;
                // A text step of the game, tapped on its prompt: its next step, and the chain that one points at.
                default:
                    // Steps not listed advance only while the gameplay screen is the current UI:
                    // the step is marked executed, the next one is displayed, and the match
                    // animation runs on the grid and on the tutorial layer.
                    if (RYUserInterfaceManager.SharedInstance().CURRENT_UI == mGamePlayScreen)
                    {
                        OnCompletingTutorialTrigger();
                        mGridManager.animateMatchForTutorial();
                        StartCoroutine(RYUserInterfaceManager.SharedInstance().mTutorials.AnimateMatch());
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Called from ResetGameScene. When one of the four booster tutorial types is still current, it
    /// returns the scroll view to the recorded parent and sibling index so it is not left under the
    /// tutorial layer. mButtonParent stays null until a booster tutorial first lifts the view, so
    /// before that nothing moves.
    /// </summary>
    void OnGamePlayExit()
    {
        RYTutorialDetail detail  = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL; 
        if (detail != null && mButtonParent != null)
        {
            switch (detail.TUTORIAL_TYPE)
            {
                case TutorialType.eColorBomb:
                    {
                        GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eColorBomb);
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    }
                    break;

                case TutorialType.eSwapper:
                    {
                        GameObject swapperbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eSwapper);
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    }
                    break;

                case TutorialType.ePicker:
                    {
                        GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.ePicker);
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    }
                    break;

                case TutorialType.eMagicWandTutorial:
                    {
                        GameObject pickerbutton = mGamePlayScreen.getInGameBoosterUI(InGameUIDisplay.eMagicWand);
                        mGamePlayScreen.m_scrollView.transform.SetParent(mButtonParent);
                        mGamePlayScreen.m_scrollView.transform.SetSiblingIndex(mButtonIndex);
                    }
                    break;
            }
        }
    }


    /// <summary>
    /// The tap and use callbacks below each compare the current tutorial ID with their own steps
    /// and, on a match, advance through OnForcedtutClicked, which selects its case from the current
    /// ID. A picker tap advances step 101 only.
    /// </summary>
    public void OnPickerClicked()
    {
        if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 101)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }

    /// <summary>
    /// A color bomb tap advances step 111 only.
    /// </summary>
    public void OnColorBombClicked()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 111)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }

    /// <summary>
    /// A swapper tap advances 347 or 348, and OnSwapperUserd advances 348 or 349, so step 348
    /// advances on either a tap or a use.
    /// </summary>
    public void OnSwapperClicked()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 347 ||
                RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 348)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }

    /// <summary>
    /// A magic wand tap advances step 251 only.
    /// </summary>
    public void OnMagicWandClicked()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 251)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }

    /// <summary>
    /// A swapper use advances 348 or 349.
    /// </summary>
    public void OnSwapperUserd()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 348 ||
                RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 349)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }

    /// <summary>
    /// A picker use advances step 102 only.
    /// </summary>
    public void OnPickerUserd()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 102)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }

    /// <summary>
    /// A color bomb use advances step 112 only.
    /// </summary>
    public void OnColorUserd()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 112)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }

    /// <summary>
    /// A magic wand use advances step 252 only.
    /// </summary>
    public void OnMagicWandUsed()
    {
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 252)
            {
                this.OnForcedtutClicked(1);
            }
        }
    }
    #endregion TUTORIAL

    #region CACHING
    /// <summary>
    /// Each call creates a new root GameObject named Chef_Controller, replaces mChefController with
    /// its component, and then generates the chefs.
    /// </summary>
    void CreateChefs()
    {
        GameObject chefs = new GameObject("Chef_Controller");
        mChefController = chefs.AddComponent<RYChefPlayerController>();
        mChefController.GenerateChefs();
    }

	/// <summary>
	/// isCutScene receives StartGame's isHintBeforePlay. When it is true, no recipe controller is
	/// made here, and CreateRecipe can create one with its cut-scene flags.
	/// </summary>
	void CreateChefNRecipeManager(bool isCutScene)
    {
        CreateChefs();
        if (!isCutScene)
        {
            GameObject recipeController = new GameObject("Recipe_Controller");
            mRecipeController = recipeController.AddComponent<RYRecipePlayController>();
            recipeController.transform.SetParent(GameObject.FindWithTag("Player").transform);
            mRecipeController.InitializeRecipe();
        }
    }

	/// <summary>
	/// Unlike CreateChefNRecipeManager, it always builds a recipe controller, parents it under the
	/// Player-tagged object, and passes both cut-scene flags to InitializeRecipe.
	/// </summary>
	public void CreateRecipe(bool isIntroCutScene = false, bool isCutSceneSecond = false) 
    {
        GameObject player = GameObject.FindWithTag("Player");
        GameObject recipeController = new GameObject("Recipe_Controller");
        mRecipeController = recipeController.AddComponent<RYRecipePlayController>();
        recipeController.transform.SetParent(player.transform);
        mRecipeController.InitializeRecipe(isIntroCutScene, isCutSceneSecond);

    }

    /// <summary>
    /// Makes a ConnectionObjects container under this transform holding 15 inactive instances of
    /// mConnectionPrefab, and a new list that references them. The pool size is fixed at 15.
    /// </summary>
    void GenerateObjectsForConnection()
    {

        GameObject Active_Connections = new GameObject();
        mConnectionObject = Active_Connections;
        Active_Connections.transform.SetParent(this.transform);
        mPooledObjectsForConnection = new List<GameObject>();
        Active_Connections.name = "ConnectionObjects";
        Active_Connections.transform.SetParent(this.transform);
        mConnectionObject = Active_Connections;
        for (int i = 0; i < 15; i++)
        {
            GameObject connectionObject = GameObject.Instantiate(mConnectionPrefab) as GameObject;
            connectionObject.transform.SetParent(Active_Connections.transform);
            mPooledObjectsForConnection.Add(connectionObject);
            connectionObject.SetActive(false);
        }
    }

    /// <summary>
    /// Both pool methods forward to the grid's pieces mechanism. ResetGameScene calls clearPool
    /// directly when a grid exists.
    /// </summary>
    public void poolObjects()
    {
        mGridManager.m_piecesMechanism.poolAllPieces();
    }

    public void clearPoolObjects()
    {
        mGridManager.m_piecesMechanism.clearPool();
    }
#endregion CACHING

#region MAKING_MATCH
    /// <summary>
    /// Forwards a match of count pieces of the given ingredient type to the chef controller.
    /// </summary>
    public void PostMatch(Almevia.IngredientsType inType, int count)
    {
        mChefController.OnMakingMatch(inType, count);

    }

    /// <summary>
    /// Called when the pointer is released. The grid overlay flag follows isValid directly. Chefs
    /// are reset with isValid unless the current tutorial is 324, 327, 330, 333 or 336, in which
    /// case they are left as they are. An exception while reading the tutorial is logged and
    /// treated as no tutorial.
    /// </summary>
    public void OnUserPointerUp(bool isValid)
    {
        bool isInTutorialState = false;
        try
        {
            RYTutorialDetail tutorialDetail = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;

            if(tutorialDetail != null)
            {
                isInTutorialState = isInTutorialState || tutorialDetail != null && (tutorialDetail.TUTORIAL_ID == 333 ||
                    tutorialDetail.TUTORIAL_ID == 336 || tutorialDetail.TUTORIAL_ID == 327 ||
                    tutorialDetail.TUTORIAL_ID == 324 || tutorialDetail.TUTORIAL_ID == 330);

            }
            
        }catch
        {
            RYUtilities.LogError("current tutorial is probably null");
        }


        if (isValid)
        {
            mChefController.IS_GRID_OVERLAY_ACTIVE = true;
        }
        else
        {
            mChefController.IS_GRID_OVERLAY_ACTIVE = false;
        }
        if (!isInTutorialState)
        {
            mChefController.ResetAllChefs(isValid);
        }

    }

  
    /// <summary>
    /// Subscribed to EventBackAnimationFinish. It disables the recipe only when a recipe controller
    /// exists and reports BASKET_IS_LAST.
    /// </summary>
    private void EventBackAnimationFinish()
    {
        if(mRecipeController != null && mRecipeController.BASKET_IS_LAST)
        {
            mRecipeController.DisableRecipe();
            
        }
    }

    /// <summary>
    /// Disables the finished recipe, then checks whether the level is complete.
    /// </summary>
    public void OnRecipeAnimationFinished()
    {
        if(mRecipeController != null)
        {
            mRecipeController.DisableRecipe();
        }
        CheckForLevelComplete();
      
    }

    /// <summary>
    /// If the goals are cleared, the goals panel updates and all chefs dance; otherwise the camera
    /// moves to the next recipe. The check runs at once, without the waits that waitForItemsToFall
    /// performs.
    /// </summary>
    public void CheckForLevelComplete()
    {
        if (RYGamePlayer.SharedInstance().isGoalCleared())
        {
            RYGamePlayer.SharedInstance().updateItemsGoalsPanel();
            StartCoroutine(mChefController.PlayDanceAnimationOnAllChefs());
        }
        else
        {
            mEnvtSystem.MoveCameraToNextRecipe();

        }

    }

    /// <summary>
    /// Subscribed to EventRecipeHealthFilled. It leaves the complete-or-fail decision to
    /// waitForItemsToFall.
    /// </summary>
    private void checkForLevelFail(bool hideOverlay)
    {
        StartCoroutine(waitForItemsToFall());

    }

    /// <summary>
    /// Waits for falling items to stop and for the grid to report its action completed. Then it
    /// celebrates if the goals are cleared, or fails the level if no moves remain; with moves left
    /// and goals not cleared it does nothing. The null check inside the wait keeps the wait
    /// pending, instead of throwing, if the grid manager is destroyed meanwhile.
    /// </summary>
    private IEnumerator waitForItemsToFall()
    {
        yield return new WaitUntil(() => RYGamePlayer.SharedInstance().m_itemsFalling == false);
        if (mGridManager != null)
        {
            yield return new WaitUntil(() => {
                bool val_ = true;
                return mGridManager != null && mGridManager.GRID_ACTION_COMPLETED == val_;
            });
            // this != null uses Unity's destroyed-object check, so a destroyed manager falls
            // through to the moves check. Touch is disabled before the 2 s pause that precedes the
            // chefs' dance.
            if (this != null && RYGamePlayer.SharedInstance().isGoalCleared() && this.gameObject.activeSelf)
            {
                RYGamePlayer.SharedInstance().m_disableTouch = true;
                yield return new WaitForSeconds(2f);
                if (mChefController != null)
                {
                    StartCoroutine(mChefController.PlayDanceAnimationOnAllChefs());
                }
            }
            else if (RYGamePlayer.SharedInstance().REMAINING_MOVES <= 0)
            {
                // REMAINING_MOVES of 0 or below fails the level. Example: 0 remaining fails, while
                // 1 remaining leaves play running.
                LevelFailed();
            }


        }
    }

    

    private void LevelFailed()
    {
        StartCoroutine(waitAndFail());
    }

    /// <summary>
    /// Waits for grid actions to complete again, then pauses grid play, stops in-game animation,
    /// shows the out-of-moves popup and resets the screen animation, in that order.
    /// </summary>
    private IEnumerator waitAndFail()
    {
        yield return new WaitUntil(() => 
        {
            bool val_ = true;
            return mGridManager.GRID_ACTION_COMPLETED == val_;
        }
        );

        mGridManager.GRID_PLAY_STATE = GridGamePlayState.ePause;

        mGamePlayScreen.DisableInGameAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.OutOfMovesPopUp);
        mGamePlayScreen.ResetAnimation();
    }

    /// <summary>
    /// Level completed point
    /// </summary>
   
    public void LevelCompleted()
    {
        // LEVEL_COMPLETE_SHOWN guards the block, so repeated calls deactivate chefs, save progress
        // and show the completion UI only once. The flag is set before showLevelCompleteUI runs.
        if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
        { 
            mChefController.DeactivateAllChefs(ChefAnimationStatus.eDanceAnim, true);
            RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN = true;
            RYUserConfigManager.SharedInstance().CheckDDAFactorConsidered(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            showLevelCompleteUI();
        }
    }

    /// <summary>
    /// Hides the bonus star and resets the screen animation. It then plays the skip-level end
    /// effect on low-end devices and the regular end effect on all others.
    /// </summary>
    public void OnLevelBlastAnimationComplete()
    {

        SharedInstance().mGridManager.hideBonusStar();
        mGamePlayScreen.ResetAnimation();
        if (mChefController != null)
        {
            if(RYUtilities.IS_LOW_END)
            {
                StartCoroutine(mChefController.PlayLevelEndEffectOnSkipLevel());
            }
            else
            {
                StartCoroutine(mChefController.PlayLevelEndEffect());
            }
        }
    }

    /// <summary>
    /// Skip path to completion. With waitTime above 0, the save and the end effect wait in
    /// WaitForMedalAnim; otherwise they run now. Progress is saved with the current replay count
    /// unchanged, the score, and a badge count of 3, and the skip flag is set to 1. The journal
    /// checks below run immediately in both cases when the replay count is at most 1.
    /// </summary>
    public void OnSkipToLevelComplete(float waitTime = 0)
    {
        if (mGridManager != null)
        {
            mGridManager.resetSortingOrderForCells();
        }
        if (waitTime > 0)
        {
            StartCoroutine(WaitForMedalAnim(waitTime));
        }
        else
        {
            PlayerPrefs.SetInt("from_skip_level", 1);
            RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL,
                        RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL),
                        RYGamePlayer.SharedInstance().SCORE, 3, true, false);

           RYGamePlayer.SharedInstance().updateScoreForSkipLevel();

            // show level end effect

            SharedInstance().mGridManager.hideBonusStar();
            mGamePlayScreen.ResetAnimation();
            if (mChefController != null)
            {
                StartCoroutine(mChefController.PlayLevelEndEffectOnSkipLevel());
            }
        }

        // Example: with a replay count of 1, the journal checks run here, while
        // showLevelCompleteUI would first raise the count to 2 and skip them.
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        if (replayCount <= 1)
        {
            if (RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
            {
                RYJournalManager.SharedInstance().CheckLevelTask(RYGamePlayer.SharedInstance().CURRENT_LEVEL, RYGamePlayer.SharedInstance().TARGET_GOALS);
                RYJournalManager.SharedInstance().CheckNonLevelTask(JournalTaskType.eTravelNewPlace);
                RYJournalManager.SharedInstance().CheckIntroductionTask();
            }
        }

    }

    /// <summary>
    /// Delayed form of the immediate skip branch: after waitTime seconds it sets the same flag,
    /// saves with 3 badges, updates the score for the skip and plays the skip-level end effect.
    /// </summary>
    IEnumerator WaitForMedalAnim(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayerPrefs.SetInt("from_skip_level", 1);
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL,
                        replayCount,
                        RYGamePlayer.SharedInstance().SCORE, 3, true, false);
        RYGamePlayer.SharedInstance().updateScoreForSkipLevel();

        // show level end effect
        SharedInstance().mGridManager.hideBonusStar();
        mGamePlayScreen.ResetAnimation();
        if (mChefController != null)
        {
            StartCoroutine(mChefController.PlayLevelEndEffectOnSkipLevel());
        }
    }

	/// <summary>
	/// Saves a normal completion. The replay count read from config is incremented before saving,
	/// so a first completion stores 1 and counts as the first for analytics and journal. The bonus
	/// for remaining moves is added to the score before SCORE is read.
	/// </summary>
	public void showLevelCompleteUI()
    {
        RYGamePlayer.SharedInstance().isInGridGamePlay = false;
        int userPlayingLevelCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        userPlayingLevelCount++;
        RYGamePlayer.SharedInstance().updateScoreForRemaingMoves();
        int totalBadgeCount = RYGamePlayer.SharedInstance().BADGE_COUNT;
        // Read before SaveLevelProgress overwrites the stored badge count for this level.
        int prevLevelBadgeCount = RYUserConfigManager.SharedInstance().getUserBadgeCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        // Only newly earned badges raise the achievement progress. Example: 3 badges now against 1
        // stored gives a difference of 2, so progress 5 becomes 7. With 2 badges now against 3
        // stored the difference is -1, and progress stays at 5.
        int differenceBtwBadge = totalBadgeCount - prevLevelBadgeCount;
        int currentBageCount = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eEarn_Badges_x);
        if (differenceBtwBadge > 0)
        {
            currentBageCount += differenceBtwBadge;
        }
        RYUserConfigManager.SharedInstance().SaveLevelProgress(RYGamePlayer.SharedInstance().CURRENT_LEVEL,
                        userPlayingLevelCount, RYGamePlayer.SharedInstance().SCORE, totalBadgeCount, true, false);
        if (userPlayingLevelCount <= 1)
        {
            RYAnalyticsEventManager.SharedInstance().LevelCompleteOnceEvent(RYGamePlayer.SharedInstance().SCORE);
        }
        // During a special event, the play-data file write and the journal checks are skipped;
        // achievements and the completion alert still run.
        if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
        }
        else
        {
            RYUserConfigManager.SharedInstance().writeUserPlayDataToFile(RYGamePlayer.SharedInstance().CURRENT_LEVEL, true);

            if (userPlayingLevelCount <= 1)
            {
                if (RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
                {
                    RYJournalManager.SharedInstance().CheckLevelTask(RYGamePlayer.SharedInstance().CURRENT_LEVEL, RYGamePlayer.SharedInstance().TARGET_GOALS);
                    RYJournalManager.SharedInstance().CheckNonLevelTask(JournalTaskType.eTravelNewPlace);
                    RYJournalManager.SharedInstance().CheckIntroductionTask();
                }
            }
        }

        RYAchievementManager.SharedInstance().AchievementCheckAfterLevelCompleate(currentBageCount);
  
        mGamePlayScreen.ShowLevelCompleteAlert();
        if (RYGamePlayer.SharedInstance().IS_CUSTOM_MAX_ATTEMPTS)
        {
            RYRobinHoodConfigManager.SharedInstance().updateCustomMaxAttempts();
        }

    }

    void OnFinishAnimComplete(bool inStatus)
    {
    }

    /// <summary>
    /// On Each chop comple make the recipe in IDLE
    /// </summary>
  
    public void OnChopComplete()
    {
        // Plays idle on the current recipe unless ShouldGotoChef returns true. The null check
        // short-circuits, so ShouldGotoChef only runs when a recipe controller exists.
        if (mRecipeController != null && !ShouldGotoChef())
        {
            mRecipeController.PlayIdleOnCurrentRecipe();
        }
    }

    /// <summary>
    /// Returns true only when a current chef exists, the current recipe is absent or not a basket,
    /// and the chef controller exists and is active. The ternary applies to the whole || chain, so
    /// canmove is false when any of its three conditions holds. Example: chef present with a basket
    /// recipe gives false, and chef present with a non-basket recipe and an active controller gives
    /// true.
    /// </summary>
    public bool ShouldGotoChef()
    {
        RYChefAnimation chef = SharedInstance().mChefController.CURRENT_CHEF;
        RYRecipeAnimation recipe = SharedInstance().mRecipeController.CURRENT_RECIPE;
        RYChefPlayerController controller = SharedInstance().mChefController;
        bool canmove = (recipe != null && recipe.mRecipeType == RecipeType.eBasket) ||
                            (controller != null && !controller.gameObject.activeSelf) ||
                                    (chef == null) ? false : true;

        bool currentBasket = ((chef != null) &&
            (recipe == null || recipe.mRecipeType != RecipeType.eBasket) && controller != null && controller.gameObject.activeSelf) ? true : false;

        bool retVal = canmove && currentBasket;
        return (retVal);
    }

    
    //on each piece fall complete, play its hit animation if any
    void OnEachChoopedPieceFalllComplete()
    {
            // Subscribed to EventPieceFallCompleted by AssignEvents.
            mRecipeController.PlayDropAnimOnCurrentRecipe();
    }

    #endregion MAKING_MATCH


    /// <summary>
    /// Maps each listed chef type to one booster clip. Cases with empty bodies, and any type not
    /// listed, play no sound.
    /// </summary>
    public void PlayBoosterSfx(ChefType cheftype)
    {
        switch (cheftype)
        {
            case ChefType.eAmy:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_lady_baker_booster_01, false);
                }break;

            case ChefType.eBallet:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_balletgirl_booster_01, false);
                }break;

            case ChefType.eBob:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_bob_booster_01, false);
                }break;
            case ChefType.eCowBoy:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cowboy_booster_01, false);
                }break;
            case ChefType.eGrandMa:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_grandma_booster_01, false);
                }break;
            case ChefType.eJake:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_bartender_booster_01, false);
                }break;

            case ChefType.eKhufu:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_khufu_booster_01, false);
                }break;
            case ChefType.eLeo:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_leo_booster_01, false);
                }break;
            case ChefType.eLily:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_lily_booster_01, false);
                }
                break;

            case ChefType.ePainter:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_painter_booster_01, false);
                }break;

            case ChefType.ePirate:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pirate_booster_01, false);
                }break;
            case ChefType.ePops:
                {
                }break;

            case ChefType.eTapDancer:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_pirate_booster_01, false);
                }break;
            case ChefType.eViking:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_viking_booster_01, false);
                }break;
            case ChefType.eClown:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_clown_booster_01, false);
                }break;
            case ChefType.eHula:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_hula_booster_01, false);
                }break;
            case ChefType.eKung_fu_master:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_kung_fu_master_booster_01, false);
                }break;

            case ChefType.eMagician:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_magician_booster_01, false);
                }break;

            case ChefType.eMonk:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_monk_booster_01, false);

                }break;
            case ChefType.eNinja:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ninja_booster_01, false);
                }break;

            case ChefType.eRockstar:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_rockstar_booster, false);

                }
                break;
            case ChefType.eSumowrestler:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_sumowrestler_booster, false);
                }
                break;
            case ChefType.eFootballer:
                {
                }
                break;
            case ChefType.eThaikon:
                {

                }
                break;
            case ChefType.eZombie:
                {

                }
                break;
            case ChefType.eWitch:
                {
                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_witch_booster, false);
                }
                break;
        }

    }

    //callback for when the grid loads completed
    public IEnumerator OnGridLoadAnimation()
    {
        // After 0.4 s, the eAnimateUI command is sent only if the game scene is still the current
        // UI; otherwise it is dropped.
        yield return new WaitForSeconds(0.4f);
        GameScreenUIRelatedData data = new GameScreenUIRelatedData(GameScreenCommand.eAnimateUI, null);
        if(RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == Almevia.UserInterface.UserInterfaceStates.GameScene)
        {
            RYUserInterfaceManager.SharedInstance().CURRENT_UI.UpdateDetails(data);
        }
    }



    #region RESET_GRID
    /// <summary>
    /// Tears down a level in order. The scroll view goes back under its recorded layout parent, the
    /// backdrop, environment, booster meters and connection pool are cleared, then the grid
    /// objects, then the recipe controller, and the screen's back handling runs last. Destroy takes
    /// effect at the end of the frame, while the fields set to null here change at once. fromReplay
    /// keeps the static reference, so SharedInstance goes on returning this object.
    /// </summary>
    public void ResetGameScene(bool fromReplay = false)
    {
        GAME_PLAY_SCREEN.m_scrollView.ResetScrollView();
        OnGamePlayExit();
        mLevelEndEffect.mBackGroundBg.gameObject.SetActive(false);

        if(mEnvtSystem != null)
        {
            mEnvtSystem.resetValue();

        }
        
        if(mChefController != null)
        {
              mChefController.DeleteAllBoosterMeter();
        }
       

        if(mConnectionObject != null)
        {
            Destroy(mConnectionObject.gameObject);
        }

        mGridManager.resetGrid();
       

        // Grid teardown runs only when a grid exists. Spines and the pieces pool are cleared
        // before the grid and its parent are destroyed, and the base setup is cleared before the
        // background is destroyed.
        if (mGridManager.m_currentGrid != null)
        {
            RYCellDisplayManager.SharedInstance().clearGridSpines();
            mGridManager.nullGrid();
            mGridManager.m_piecesMechanism.clearPool();
            Destroy(mGridManager.m_currentGrid);
            Destroy(mGridManager.m_currentGridParent);
            mGridBaseManager.clearCurrentBaseSetup();
            Destroy(mGridManager.m_currentGridBackground);
            
        }

        if (mRecipeController != null)
        {
            mRecipeController.ResetAllRecipes();
            Destroy(mRecipeController.gameObject);
            mRecipeController = null;
        }
        mGridManager.m_currentGrid = null;
        // The pool list is dropped here, and StartGame builds a new one.
        mPooledObjectsForConnection = null;
        mGamePlayScreen.OnBackButtonClick();
        // Called as an ordinary method so every handler is removed now, while the component stays
        // enabled. OnEnable or StartGame must run again to subscribe.
        OnDisable();
        RYGamePlayer.SharedInstance().MATCHED_CELL = null;
        if (!fromReplay)
        {
            mGlobalRef = null;
        }
        if (RYUtilities.IsDeviceIPhoneX())
        {
            transform.localPosition = new Vector3(0, 0, 0);
        }
        
        // Releases assets that nothing references after the teardown. Unity runs this
        // asynchronously.
        Resources.UnloadUnusedAssets();

    }

    #endregion RESET_GRID
    #region UTIITIES_EVENTS

    /// <summary>
    /// Subscribes the four gameplay handlers, removing each one first so that calling StartGame
    /// again does not subscribe twice. OnDisable removes the same four.
    /// </summary>
    private void AssignEvents()
    {
		GameEventManager.Instance.EventRecipeHealthFilled -= checkForLevelFail;
        GameEventManager.Instance.EventRecipeHealthFilled += checkForLevelFail;
        GameEventManager.Instance.EventChopAnimationComplete -= OnChopComplete;
        GameEventManager.Instance.EventPieceFallCompleted -= OnEachChoopedPieceFalllComplete;
        GameEventManager.Instance.EventBackAnimationFinish -= EventBackAnimationFinish;
        GameEventManager.Instance.EventChopAnimationComplete += OnChopComplete;
        GameEventManager.Instance.EventPieceFallCompleted += OnEachChoopedPieceFalllComplete;
        GameEventManager.Instance.EventBackAnimationFinish += EventBackAnimationFinish;
    }
    
   /// <summary>
   /// Returns the hit value of the chef matched to an ingredient type, rounded to an int. It is 50
   /// when no chef matches and 10 when the chef's value is 0 or negative. Example: 0 gives 10, -5
   /// gives 10, 7.4 gives 7, and a missing chef gives 50.
   /// </summary>
   public int getIngredientBaseValue(Almevia.IngredientsType type)
    {
        RYChefAnimation chef = null;
        chef = SharedInstance().mChefController.GetChefObjectFronIngredient(type);
        float baseValue = (chef != null) ? chef.CHEF_HIT_POINT : 50f;

        baseValue = (baseValue == 0) ? 10: baseValue;
        baseValue = ( baseValue > 0) ? baseValue : 10;
        return Mathf.RoundToInt(baseValue);
    }
    #endregion UTIITIES_EVENTS

   

}
