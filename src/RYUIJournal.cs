/*
 * Drives the chef journal dialogue. On entry it fills a day header and up to four task rows from
 * the journal manager's state, then plays a cover open animation whose completion callback
 * animates recently cleared tasks and reveals the navigate button. When the day is cleared the
 * button collects: a reward screen shows the star amount, and a second tap or back press flies a
 * star particle to the currency meter, counts the balance up, credits the stars, advances the
 * journal day and either redraws the new day or closes. The flags m_CanAllowClick and
 * m_CanAllowBackButton are shared gates that tween callbacks and the tutorial coroutine flip, so
 * input is ignored while each stage animates. Closing plays the cover close animation, waits a
 * quarter second and calls the base back-button handling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using Almevia.UserInterface;
using TextFx;
using DG.Tweening;
using UnityEngine.UI;

/// <summary>
/// Class that acts as interface between the Chef Journal UI and data | Subclass of Almevia.UserInterface.RYUserInterface
/// </summary>
/// <see cref="RYUserInterface"/>
public class RYUIJournal : RYUserInterface
{
    /// <summary>
    /// Wrapped around the progress number in each unfinished task's count label, so progress 3 with
    /// target 5 reads a red 3 followed by "/5"; TextMeshPro interprets the rich-text tags.
    /// </summary>
    private const string kOpenRedColorTag = "<color=\"red\">";
    private const string kCloseColorTag = "</color>";
    /// <summary>
    /// Substituted whenever the stored journal star reward is zero or negative; SetJournalUI,
    /// SetRewardScreen and StartNewDay each repeat the same fallback, so the shown amount and the
    /// credited amount agree.
    /// </summary>
    private const int kDefaultStarCount = 99;

    [SerializeField]
    [Header("Journal Components")]
    private GameObject m_DayContent = null;
    [SerializeField]
    private Image m_DayBorder = null;
    [SerializeField]
    private GameObject m_JournalPage = null;
    [SerializeField]
    private GameObject m_RewardScreen = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_DayText = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_RewardCountText = null;
    [SerializeField]
    private GameObject m_RewardObj = null;

    [SerializeField]
    private RYJournalSpine m_JournalCoverSpine = null;
    [SerializeField]
    private GameObject m_NavigateButton = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_NavigateText = null;
    [SerializeField]
    private TextFxTextMeshProUGUI m_DayCompletedText = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_StarRewardScreenText = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_RewardScreenDayText = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_StartNewDayText = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI m_StarCountText = null;
    [SerializeField]
    private RYJournalSpine m_JournalStarSpine = null;

    [SerializeField]
    private Transform m_StarCurrencyMeter = null;
    [SerializeField]
    private Transform m_StarCurrencyIcon = null;
    [SerializeField]
    private GameObject m_RewardStarParticle = null;
    [SerializeField]
    private ParticleSystem m_purchaseEffect = null;
    [SerializeField]
    private Material m_GrayScaleMaterial = null;
    [SerializeField]
    private RectTransform m_journalCover = null;
    [SerializeField]
    private RectTransform m_starCurrencyButton = null;
    [SerializeField]
    private RectTransform m_completedDayText = null;
    [SerializeField]
    private Task[] m_Tasks = new Task[4];
    string mCurrentUrl = string.Empty;

    [System.Serializable]
    private class Task
    {
        [SerializeField]
        public GameObject TaskObj = null;
        [SerializeField]
        public Image DescObj = null;
        [SerializeField]
        public TMPro.TextMeshProUGUI Desc = null;
        [SerializeField]
        public TMPro.TextMeshProUGUI Count = null;
        [SerializeField]
        public Transform GoalContextObj = null;
        [SerializeField]
        public Image GoalContext = null;
        [SerializeField]
        public Image TickMark = null;
    }

    /// <summary>
    /// Decides what OnNavigateButtonClick does: eCollect opens the reward screen and eContinue
    /// closes the journal. SetJournalUI picks it from whether the day is cleared.
    /// </summary>
    private enum NavigateState
    {
        eCollect,
        eContinue
    }

    private NavigateState m_NavigateState = NavigateState.eCollect;

    /// <summary>
    /// Indices of tasks cleared since the journal was last shown, read from the journal manager.
    /// Those rows are drawn unticked and gray so ShowRecentlyUpdatedTask can animate them; the list
    /// is emptied and released on exit.
    /// </summary>
    private List<int> m_RecentlyClearedTask = null;
    private int m_TaskCount = 0;
    /// <summary>
    /// Star balance as last read by UpdateStarCurrency; StarCollectAnimation starts its count-up
    /// from this value.
    /// </summary>
    private int m_totalStarsCount = 0;
    /// <summary>
    /// Input gates: navigate, collect, close and start new day need m_CanAllowClick, and the back
    /// button needs m_CanAllowBackButton or it opens the quit dialogue instead. Both are cleared on
    /// entry and reopened by tween callbacks and DisplayTutorial.
    /// </summary>
    private bool m_CanAllowClick = false;
    private bool m_CanAllowBackButton = false;
    private bool m_CanDisplayTutorial;
    /// <summary>
    /// Set once the reward screen's star animation finishes; while set, the back button starts the
    /// new day instead of closing.
    /// </summary>
    private bool isStarCollected = false;

    /// <summary>
    /// On every time the dialogue start, method(s) inside will be performed throughout the dialogue's animation duration.
    /// </summary>
    /// <remarks>
    /// <typeparam>Override method, Virtual method</typeparam>
    /// </remarks>
    /// <seealso cref="RYUserInterface.OnDialogueEntryAnimationStarted"/>
    public override void OnDialogueEntryAnimationStarted()
    {
        mCurrentUrl = RYAssetBundleManager.SharedInstance().GetPathForAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
        // Input stays locked through the entry and open animations; DisplayTutorial unlocks it
        // after the task reveals are scheduled.
        m_CanAllowClick = false;
        m_CanAllowBackButton = false;
        m_CanDisplayTutorial = false;

        m_JournalPage.SetActive( true );
        m_JournalCoverSpine.gameObject.SetActive(true);

        // Device-specific cover insets; a device passing both checks ends with the Android bottom
        // inset replacing the iPhone X one while the iPhone X top inset stays.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_journalCover.offsetMax = new Vector2(0, -345.0f);
            m_journalCover.offsetMin = new Vector2(0, 140.0f);
        }
        if (RYUtilities.IsHighDisplayAndroidDevice())
        {
            m_journalCover.offsetMin = new Vector2(0, 85.0f);
        }
        m_JournalCoverSpine.AssignJournalSpineProperties();

        m_RewardScreen.SetActive( false );

        // Registers any tutorial for the journal at the player's next level (completed level count
        // plus one); DisplayTutorial later reads the tutorial manager's current tutorial.
        CheckForTutorial();
        // Rows are drawn in their final state, except recently cleared tasks, which stay unticked
        // for the open animation to reveal.
        SetJournalUI();

        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Once the Dialogue is completely displayed onto the user's screen.
    /// </summary>
    /// <remarks>
    /// <typeparam>Override method, Virtual method</typeparam>
    /// </remarks>
    /// <seealso cref="RYUserInterface.OnDialogueEntryAnimationCompleted"/>
    public override void OnDialogueEntryAnimationCompleted()
    {
        // The open animation's completion callback, VisibleContinueButton, starts the task reveal
        // chain.
        OpenJournal( );
        base.OnDialogueEntryAnimationCompleted();
    }
    
    /// <summary>
    /// Once the Dialogue exit is completely hidden from the user screen
    /// </summary>
    /// <remarks>
    /// <typeparam>Override method, Virtual method</typeparam>
    /// </remarks>
    /// <seealso cref="RYUserInterface.OnDialogueExitAnimationCompleted"/>
    public override void OnDialogueExitAnimationCompleted()
    {
        // The recent-clear list is emptied and released, so the next opening works from the list
        // SetJournalUI reads again.
        if (m_RecentlyClearedTask != null)
        {
            m_RecentlyClearedTask.Clear( );
        }
        m_RecentlyClearedTask = null;

        RYJournalManager.SharedInstance().JournalShown();
        base.OnDialogueExitAnimationCompleted( );

        // After an automatic opening the flag is reset, and the level map, if found in the
        // interface hierarchy, gets its PrePointerChecks call. Any exception from the lookup is
        // swallowed, leaving levelMapScreen null so the call is skipped.
        if (RYJournalManager.SharedInstance().JOURNAL_AUTO_OPENED)
        {
            RYJournalManager.SharedInstance().JOURNAL_AUTO_OPENED = false;
            RYLevelMapScreen levelMapScreen = null;
            try
            {
                levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
            }
            catch
            {
            }
            if (levelMapScreen != null)
            {
                levelMapScreen.PrePointerChecks();
            }
        }
    }

    /// <summary>
    /// To change the sprite of journal task dynamically
    /// </summary>
    /// <param name="inId"></param>
    private Sprite GetJournalTaskSprite(int inId)
    {
        // inId is the task's index within the current day. Recipe, chef discover, chef upgrade and
        // world travel tasks get a sprite for their specific recipe, chef or world level; every
        // other task type gets a general sprite for its type.
        JournalTaskType Type = RYJournalManager.SharedInstance().GetTaskType( inId );

        Sprite GoalContextSprite = null;
        if ( Type == JournalTaskType.eCookNewRecipe )
        {
            GoalContextSprite = RYCellDisplayManager.SharedInstance().getCookNewRecipeSprite( RYJournalManager.SharedInstance().GetRecipeId( inId ), JournalTaskType.eCookNewRecipe );
        }
        else if ( Type == JournalTaskType.eDiscoverChefs )
        {
            GoalContextSprite = RYCellDisplayManager.SharedInstance().getChefDiscoverSprite( (ChefType)RYJournalManager.SharedInstance().GetChefId( inId ) );
        }
        else if ( Type == JournalTaskType.eUpgradeChefs )
        {
            GoalContextSprite = RYCellDisplayManager.SharedInstance().getChefUpgradeSprite( (ChefType)RYJournalManager.SharedInstance().GetChefId( inId ) );
        }
        else if( Type == JournalTaskType.eTravelNewPlace )
        {
            GoalContextSprite = RYCellDisplayManager.SharedInstance().getWorldUnlockSprite(RYJournalManager.SharedInstance().GetWorldUnlockLevel(inId));
        }
        else
        {
            GoalContextSprite = RYCellDisplayManager.SharedInstance().getJournalTaskSpriteinGeneral(RYJournalManager.SharedInstance().GetTaskType(inId));
        }
        return GoalContextSprite;
    }

    /// <summary>
    /// Set the clear data to show on the UI
    /// </summary>
    /// <param name="isDayCompleteNow"></param>
    private void SetJournalUI(bool isDayCompleteNow = false)
    {
        m_DayContent.SetActive( true );

        string day = RYLocalizationManager.SharedInstance().getLocalizedString( "journal_day_new" );
        // If localization returns the key itself, the key counts as missing and an English format
        // is used; either way {0} takes the journal day, so day 3 shows "Day 3" with the fallback.
        day = !string.Equals( day, "journal_day_new" ) ? day : "Day {0}";
        m_DayText.text = string.Format( day, RYJournalManager.SharedInstance().JOURNAL_DAY );

        // A day just started by UpdateJournal draws the header empty and at zero scale so
        // ShowUpdatedDayTasks can tween it in; otherwise it is drawn complete.
        if( isDayCompleteNow )
        {
            m_DayBorder.fillAmount = 0;
            m_DayText.transform.localScale = Vector3.zero;
        }
        else
        {
            m_DayBorder.fillAmount = 1;
            m_DayText.transform.localScale = Vector3.one;
        }

        // Task count comes from the config for the current day, and it also bounds the rows
        // ShowUpdatedDayTasks animates.
        m_TaskCount = RYJournalConfigManager.SharedInstance( ).GetNumberOfTasks( RYJournalManager.SharedInstance( ).JOURNAL_DAY );
        m_RecentlyClearedTask = RYJournalManager.SharedInstance().RECENTLY_CLEARED_TASK;

        for( int i = 0; i < m_Tasks.Length; i++ )
        {
            if( i < m_TaskCount )
            {
                m_Tasks[i].TaskObj.SetActive( true );

                // Task sprites are loaded dynamically
                m_Tasks[i].GoalContext.sprite = GetJournalTaskSprite(i);
                m_Tasks[i].Desc.text = RYLocalizationManager.SharedInstance( ).getLocalizedString( RYJournalManager.SharedInstance( ).GetTaskDescription( i ) );

                if ( isDayCompleteNow )
                {
                    m_Tasks[i].DescObj.fillAmount = 0;
                    m_Tasks[i].GoalContextObj.localScale = Vector3.zero;
                }
                else
                {
                    m_Tasks[i].DescObj.fillAmount = 1;
                    m_Tasks[i].GoalContextObj.localScale = Vector3.one;
                }

                // A row has three states. Cleared earlier: full tick and normal colors. Cleared
                // recently: no tick and gray, waiting for ShowRecentlyUpdatedTask. Not cleared:
                // gray with a progress label. Cleared rows hide the count.
                if ( RYJournalManager.SharedInstance().IsTaskCleared( i ) )
                {
                    if ( ( m_RecentlyClearedTask != null ) && m_RecentlyClearedTask.Contains(i))
                    {
                        m_Tasks[i].TickMark.fillAmount = 0;

                        m_Tasks[i].GoalContext.material = m_GrayScaleMaterial;
                    }
                    else
                    {
                        m_Tasks[i].TickMark.fillAmount = 1;

                        m_Tasks[i].GoalContext.material = null;
                    }

                    m_Tasks[i].Count.gameObject.SetActive( false );
                }
                else
                {
                    m_Tasks[i].TickMark.fillAmount = 0;

                    m_Tasks[i].GoalContext.material = m_GrayScaleMaterial;

                    m_Tasks[i].Count.gameObject.SetActive( true );
                    // Example: progress 2 and target 5 produce the red-tagged 2, then "/5".
                    m_Tasks[i].Count.text = kOpenRedColorTag + RYJournalManager.SharedInstance( ).GetTaskProgressCount( i ) + kCloseColorTag + "/" + RYJournalManager.SharedInstance( ).GetTaskTargetCount( i );
                }
            }
            else
            {
                m_Tasks[i].TaskObj.SetActive( false );
            }
        }

        // A cleared day shows the reward amount and makes the button collect; otherwise the button
        // continues, which closes the journal. Either way the button stays at zero scale until a
        // reveal routine scales it in.
        if ( RYJournalManager.SharedInstance().IsDayCleared( ) )
        {
            int Star = RYUserConfigManager.SharedInstance( ).GetChefJournalStar( );
            if ( Star <= 0 )
                Star = kDefaultStarCount;
            // The "n0" format adds group separators with no decimals, so 1200 shows as +1,200
            // under an English culture.
            m_RewardCountText.text = "+" + Star.ToString( "n0" );
            m_RewardObj.transform.localScale = Vector3.zero;
            m_RewardObj.SetActive( true );

            m_NavigateButton.transform.localScale = Vector3.zero;

            SetCollectButton( );
        }
        else
        {
            m_RewardObj.SetActive( false );

            m_NavigateButton.transform.localScale = Vector3.zero;

            SetContinueButton( );
        }

    }

    /// <summary>
    /// To change text if navigate button becomes Continue Button
    /// </summary>
    private void SetContinueButton()
    {
        m_NavigateState = NavigateState.eContinue;

        m_NavigateText.text = RYLocalizationManager.SharedInstance().getLocalizedString( "continue" );
    }

    /// <summary>
    /// To change text if navigate button becomes Collect Button
    /// </summary>
    private void SetCollectButton()
    {
        m_NavigateState = NavigateState.eCollect;

        m_NavigateText.text = RYLocalizationManager.SharedInstance().getLocalizedString( "collect" );
    }

    /// <summary>
    /// Open the journal at default sceen mode
    /// </summary>
    private void OpenJournal()
    {
        // The completion callback receives a bool and acts only when it is true; here it chains
        // the task reveal after the cover opens.
        m_JournalCoverSpine.PlaySpineAnimation( "journal_open", false, VisibleContinueButton );

        RYSoundManager.SharedInstance().PlaySFX( AudioClips.sx_dialog_close_01 );
    }

    /// <summary>
    /// To Close The Journal
    /// </summary>
    public void CloseJournal()
    {
        // Ignored unless input is unlocked. Locking both gates first stops a second close or a
        // back press while the close animation runs.
        if ( m_CanAllowClick )
        {
            m_CanAllowClick = false;
            m_CanAllowBackButton = false;

            // Hides any tutorial 701 or 702 dialogue and marks it executed before the cover
            // closes.
            CheckTutorialExecutionTrigger();
            // WaitAndClose runs after the close animation and starts CloseUI, which pauses 0.25
            // seconds before the base back-button handling.
            m_JournalCoverSpine.PlaySpineAnimation( "journal_close", false, WaitAndClose );

            RYSoundManager.SharedInstance().PlaySFX( AudioClips.sx_dialog_close_01 );
        }
    }

    /// <summary>
    /// Animation to show continue button on every journal open time
    /// </summary>
    /// <param name="inVal"></param>
    public void VisibleContinueButton( bool inVal )
    {
        if ( inVal )
        {
            m_JournalCoverSpine.PlaySpineAnimation( "journal_spring", false );
            ShowRecentlyUpdatedTask( );
        }
    }

    /// <summary>
    /// To close all the journal workspace if animation is complete
    /// </summary>
    /// <param name="inVal"></param>
    public void WaitAndClose( bool inVal )
    {
        if ( inVal )
        {
            StartCoroutine( CloseUI( ) );
        }
    }
    
    /// <summary>
    /// To close all the journal workspace
    /// </summary>
    /// <returns></returns>
    IEnumerator CloseUI()
    {
        yield return new WaitForSeconds(0.25f);
        // Calls the base handler directly, skipping this class's override and its gate checks.
        base.OnBackButtonClick( );
    }

    /// <summary>
    /// Actions to be performed when on navigate button(collect/continue) clicks
    /// </summary>
    public void OnNavigateButtonClick()
    {
        if ( m_NavigateState == NavigateState.eContinue )
        {
            CloseJournal( );
        }
        else if ( m_NavigateState == NavigateState.eCollect )
        {
            OnCollectButtonClick( );
        }
    }

    /// <summary>
    /// Actions to be performed when on back button clicks
    /// </summary>
    /// <remarks>
    /// <typeparam>Override method, Virtual method</typeparam>
    /// </remarks>
    /// <seealso cref="RYUserInterface.OnBackButtonClick"/>
    public override void OnBackButtonClick()
    {
        // A back press has three outcomes. After the star reward animation it starts the new day;
        // otherwise it closes the journal; while back is locked it shows the quit dialogue.
        if ( m_CanAllowBackButton )
        {
            if (isStarCollected)
            {
                isStarCollected = false;
                m_CanAllowBackButton = false;
                StartNewDay();
            }
            else
            {
                CloseJournal( );
            }
        }
        else
        {
            RYUserInterfaceManager.SharedInstance().displayApplicationQuitDialogue();
        }
    }

    /// <summary>
    /// Actions to be performed when collect button clicks
    /// </summary>
    public void OnCollectButtonClick()
    {
        // Collect flow: lock clicks, hide tutorial UI, swap the day content for the reward screen,
        // then StarRewardAnimation grows the reward in and reopens input with isStarCollected set.
        if ( m_CanAllowClick )
        {
            m_CanAllowClick = false;

            RYSoundManager.SharedInstance().PlaySFX( AudioClips.sx_cardcollection_01 );

            CheckTutorialExecutionTrigger();
            m_DayContent.SetActive(false);
            SetRewardScreen();

            StartCoroutine(StarRewardAnimation());
        }
    }

    /// <summary>
    /// To set reward related data
    /// </summary>
    public void SetRewardScreen()
    {
        // Every animated element starts inactive or at zero scale, so StarRewardAnimation and
        // StarCollectAnimation can grow them in.
        m_RewardScreen.SetActive( true );

        m_RewardStarParticle.SetActive(false);
        m_StarCurrencyMeter.transform.localScale = Vector3.zero;
        m_JournalStarSpine.transform.localScale = Vector3.zero;

        m_StarRewardScreenText.transform.localScale = Vector3.zero;
        m_StartNewDayText.transform.localScale = Vector3.zero;

        int star = RYUserConfigManager.SharedInstance( ).GetChefJournalStar( );
        if ( star <= 0 )
            star = kDefaultStarCount;

        m_StarRewardScreenText.text = "+" + star.ToString( "n0" );

        string day = RYLocalizationManager.SharedInstance().getLocalizedString( "journal_day_new" );
        day = !string.Equals( day, "journal_day_new" ) ? day : "Day {0}";
        m_RewardScreenDayText.text = string.Format( day, RYJournalManager.SharedInstance( ).JOURNAL_DAY );

        m_DayCompletedText.text = RYLocalizationManager.SharedInstance().getLocalizedString( "journal_day_completed" );

        // The prompt depends on whether the config has a next day: start a new day if it does,
        // plain continue if not. This matches UpdateJournal, which closes the journal when the
        // next day is absent.
        if ( RYJournalConfigManager.SharedInstance( ).IsDayPresent( RYJournalManager.SharedInstance( ).JOURNAL_DAY + 1 ) )
        {
            m_StartNewDayText.text = RYLocalizationManager.SharedInstance().getLocalizedString( "journal_tap_start_new_day" );
        }
        else
        {
            m_StartNewDayText.text = RYLocalizationManager.SharedInstance().getLocalizedString( "journal_tap_continue" );
        }

        // Refreshes the balance label and m_totalStarsCount, the start value of the later
        // count-up.
        UpdateStarCurrency();
    }

    /// <summary>
    /// When Journal Data has been changed or added this method to be called
    /// </summary>
    private void UpdateJournal( int inStarCount )
    {
        // Analytics
        string  sID = string.Format("{0}_{1}", "journal_completed_day_", RYJournalManager.SharedInstance().JOURNAL_DAY);
        RYAnalyticsEventManager.SharedInstance( ).JournalDaysEvent( sID );

        // inStarCount is updatedStarCount from StarCollectAnimation, the cached balance plus the
        // reward (for example 500 + 99 = 599). The pending journal reward is then set to 0.
        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, inStarCount, true);
        RYUserConfigManager.SharedInstance().SetChefJournalStar(0);

        // The day advances before SetDayData and the presence check, so the check tests the new
        // day; if the config lacks it, the journal closes instead of redrawing.
        RYJournalManager.SharedInstance().JOURNAL_DAY += 1;
        RYJournalManager.SharedInstance().SetDayData(true);

        if ( RYJournalConfigManager.SharedInstance().IsDayPresent( RYJournalManager.SharedInstance().JOURNAL_DAY ) )
        {
            // Passing true draws the new day's header and rows empty, so ShowUpdatedDayTasks can
            // animate them in.
            SetJournalUI( true );
            ShowUpdatedDayTasks();
        }
        else
        {
            CloseJournal( );
        }

        UpdateStarCurrency( );
    }
    
    /// <summary>
    /// Animation will be perfromed here
    /// </summary>
    /// <returns></returns>
    IEnumerator StarRewardAnimation()
    {
        // After a one second wait, the text, star spine and prompt grow over one second. Only the
        // spine tween's completion sets isStarCollected and unlocks input, so taps during the
        // growth are ignored.
        yield return new WaitForSeconds(1.0f);
        m_StarRewardScreenText.transform.DOScale( Vector3.one, 1.0f );
        m_JournalStarSpine.transform.DOScale(Vector3.one, 1.0f).OnComplete(() =>
        {
            isStarCollected = true;
            m_CanAllowClick = true;
            m_CanAllowBackButton = true;
        });
        m_StartNewDayText.transform.DOScale( Vector3.one, 1.0f );

        m_JournalStarSpine.AssignJournalSpineProperties();
        // The spine's "start" animation hands over to a looping "idle" through
        // IdleRewardAnimation.
        m_JournalStarSpine.PlaySpineAnimation( "start", false, IdleRewardAnimation );

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_unlock_text);
    }
    
    /// <summary>
    /// To show idle animation
    /// </summary>
    /// <param name="inVal"></param>
    public void IdleRewardAnimation( bool inVal )
    {
        if ( inVal )
        {
            m_JournalStarSpine.PlaySpineAnimation( "idle", true );
        }
    }

    /// <summary>
    /// To start new day if working dialog is complete
    /// </summary>
    public void StartNewDay()
    {
        // Reached from the back button after the reward animation, or from any caller. It locks
        // clicks until the count-up finishes and UpdateJournal runs.
        if ( m_CanAllowClick )
        {
            isStarCollected = false;
            m_CanAllowClick = false;

            int star = RYUserConfigManager.SharedInstance().GetChefJournalStar();
            if (star <= 0)
                star = kDefaultStarCount;

            StarCollectAnimation(star);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_level_complete_stars_01);
        }
    }

    /// <summary>
    /// To show updated day details
    /// </summary>
    private void ShowUpdatedDayTasks()
    {
        // Staggers the reveal one second per step: header at delay 0, task i at delay i+1, then
        // the reward if the day is already cleared, then the button. With three tasks the rows
        // start at 1, 2 and 3 seconds, and the button at 4, or the reward at 4 and the button at
        // 4.5.
        float Delay = 0;
        int Index = 0;

        m_DayBorder.fillAmount = 0;
        m_DayBorder.DOFillAmount(1.0f, 1.0f).SetDelay(Delay).SetEase(Ease.InExpo);
        m_DayText.transform.localScale = Vector3.one;
        // From() starts the text at five times scale and shrinks it to its current scale of one;
        // the sound plays when the tween starts.
        m_DayText.transform.DOScale(new Vector3(5, 5, 5), 1.0f).SetDelay(Delay).SetEase(Ease.OutExpo).From().OnStart(() => 
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
        });
        Delay += 1;

        for ( int i = 0; i < m_TaskCount; i++ )
        {
            m_Tasks[i].DescObj.fillAmount = 0;
            m_Tasks[i].DescObj.DOFillAmount(1.0f, 1.0f).SetDelay(Delay).SetEase(Ease.InExpo);
            m_Tasks[i].GoalContextObj.localScale = Vector3.zero;
            // Each goal image grows to double size while turning a full circle, then settles back
            // to normal scale. All the closures share the single local Index, and each settle
            // tween advances it when it starts, so settles step through the rows in the order the
            // grow tweens finish.
            m_Tasks[i].GoalContextObj.DOScale(new Vector3(2, 2, 2), 0.75f).SetDelay(Delay).SetEase(Ease.OutExpo).OnComplete(()=> { m_Tasks[Index].GoalContextObj.DOScale(Vector3.one, 0.25f).SetEase(Ease.InSine).OnStart(()=> 
            {
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_cardcollection_01);
                Index++;
            }); });
            m_Tasks[i].GoalContextObj.DORotate(new Vector3(0, 0, 360), 0.75f, RotateMode.LocalAxisAdd).SetDelay(Delay).SetEase(Ease.OutExpo);
            Delay += 1;
        }

        // These gates open here, but DisplayTutorial, started below, closes both at once and
        // reopens them according to the tutorial state.
        m_CanAllowClick = true;
        m_CanAllowBackButton = true;

        if (RYJournalManager.SharedInstance().IsDayCleared())
        {
            m_RewardObj.transform.DOScale(Vector3.one, 0.5f).SetDelay(Delay);
            Delay += 0.5f;
            m_NavigateButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(Delay);
        }
        else
        {
            m_NavigateButton.transform.DOScale(Vector3.one, 0.5f).SetDelay(Delay);
        }

        StartCoroutine(DisplayTutorial());
    }

    /// <summary>
    /// To show recently updated tasks if currently its on progress
    /// </summary>
    private void ShowRecentlyUpdatedTask()
    {
        // Animates each recently cleared task one second apart. The goal grows to double size,
        // then gets a punch rotation and shrinks back, dropping the gray material as the shrink
        // starts. Last, the tick mark shrinks in from five times scale while filling, with a
        // sound. sIndex and tIndex are counters shared by the closures and advanced as each stage
        // starts, so every stage walks the list in the order the previous stage finishes.
        float Delay = 0;
        int sIndex = 0, tIndex = 0;

        if ( m_RecentlyClearedTask != null )
        {
            for ( int i = 0; i < m_RecentlyClearedTask.Count; i++ )
            {
                m_Tasks[m_RecentlyClearedTask[i]].TickMark.fillAmount = 0;
                m_Tasks[m_RecentlyClearedTask[i]].TickMark.transform.localScale = Vector3.one;
                m_Tasks[m_RecentlyClearedTask[i]].GoalContextObj.DOScale( new Vector3( 2, 2, 2 ), 0.75f ).SetDelay( Delay ).SetEase( Ease.OutExpo ).OnComplete( ( ) =>
                {
                    m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContextObj.DOPunchRotation(new Vector3(0, 0, 45), 0.25f).SetEase(Ease.OutExpo);

                    m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContextObj.DOScale( Vector3.one, 0.25f ).SetEase( Ease.InSine ).OnStart( ( ) =>
                    {
                        m_Tasks[m_RecentlyClearedTask[sIndex]].GoalContext.material = null;
                        sIndex++;
                    } ).OnComplete( ( ) =>
                    {
                        m_Tasks[m_RecentlyClearedTask[tIndex]].TickMark.transform.DOScale( new Vector3( 5, 5, 5 ), 1.0f ).SetEase( Ease.OutExpo ).From().OnStart( ( ) => 
                        {
                            m_Tasks[m_RecentlyClearedTask[tIndex]].TickMark.DOFillAmount( 1.0f, 0.25f ).SetEase( Ease.InExpo );

                            RYSoundManager.SharedInstance().PlaySFX( AudioClips.sx_goal_complete_01 );

                            tIndex++;
                        } );
                    } );
                } );

                Delay++;
            }
        }

        // Reward and button timing follow the last task. With two recent tasks Delay ends at 2, so
        // the reward appears at 2 seconds and the button at 2.5. With none, a cleared day shows
        // the reward at once and the button at 0.5.
        if ( RYJournalManager.SharedInstance().IsDayCleared() )
        {
            m_RewardObj.transform.DOScale( Vector3.one, 0.5f ).SetDelay( Delay );
            Delay += 0.5f;
            m_NavigateButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( Delay );
        }
        else
        {
            m_NavigateButton.transform.DOScale( Vector3.one, 0.5f ).SetDelay( Delay );
        }

        StartCoroutine(DisplayTutorial());
    }

    /// <summary>
    /// To animate star count and visuals
    /// </summary>
    /// <param name="rewardedStarCount"></param>
    private void StarCollectAnimation(int rewardedStarCount)
	{
        // Lets the day-completed text finish its loop, shrinks the reward text, prompt and star
        // spine, and grows the currency meter while the star flies.
        m_DayCompletedText.AnimationManager.ContinuePastLoop(TextFx.ContinueType.Instant, 0.5f, true);
		m_StarRewardScreenText.transform.DOScale( Vector3.zero, 1.0f );
		m_StartNewDayText.transform.DOScale( Vector3.zero, 1.0f );
        m_JournalStarSpine.transform.DOScale(Vector3.zero, 1.0f);
        m_RewardStarParticle.SetActive(true);

        // Existing tweens on the star are killed without completing, and it is reset to the local
        // origin at four times scale before its world position seeds the path.
        m_RewardStarParticle.transform.DOKill(false);
        m_RewardStarParticle.transform.localPosition = Vector2.zero;
        m_RewardStarParticle.transform.localScale = new Vector3(4, 4, 4);
        m_StarCurrencyMeter.transform.DOScale(Vector3.one, 1.0f);

        if (RYUtilities.IsDeviceIPhoneX())
        {
            m_starCurrencyButton.offsetMax = new Vector2(0, -30.0f);
            m_starCurrencyButton.offsetMin = new Vector2(0, -30.0f);

            m_completedDayText.offsetMax = new Vector2(0, -30.0f);
            m_completedDayText.offsetMin = new Vector2(0, -30.0f);
        }

        Vector3 starButtonPos = m_RewardStarParticle.transform.position;

        // Path points: one unit right and down from the start, two units right and up from it,
        // then half a unit left of the currency icon. A Catmull-Rom curve through them runs two
        // seconds, at a path resolution of 10.
        Vector3 pointA = starButtonPos;
        pointA.x += 1;
        pointA.y -= 1;

        Vector3 pointB = starButtonPos;
        pointB.x += 2;
        pointB.y += 2;

        Vector3 pointC = m_StarCurrencyIcon.position;
        pointC.x -= 0.5f;

        Vector3[] wayPoints = { pointA, pointB, pointC };

        m_RewardStarParticle.transform.DOPath(wayPoints, 2.0f, PathType.CatmullRom, PathMode.Full3D, 10).SetEase(Ease.InOutSine).OnComplete(() =>
        {
            m_RewardStarParticle.transform.localScale = Vector3.zero;
            if (m_purchaseEffect != null)
            {
                m_purchaseEffect.Play();
            }
            if (m_StarCurrencyIcon != null)
            {
                m_StarCurrencyIcon.DOPunchScale(new Vector3(0.3f, 0.3f, 0.3f), 1.0f, 10, 1.0f);
            }
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.notifier_37);

            // The count-up runs over one second from the cached balance to that plus the reward,
            // for example 500 to 599, with TweenStarText writing each value.
            int updatedStarCount = m_totalStarsCount + rewardedStarCount;

            DOVirtual.Float(m_totalStarsCount, updatedStarCount, 1.0f, TweenStarText).OnComplete(() =>
            {
                // Only after the count-up does input reopen and the reward screen hide.
                // UpdateJournal credits the stars and advances the day. The analytics level label
                // is the next level zero-padded to three digits, so 12 completed levels give
                // Level_013.
                m_CanAllowClick = true;
                m_CanAllowBackButton = true;
                m_RewardScreen.SetActive(false);
                UpdateJournal(updatedStarCount);

                string level = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
                RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(rewardedStarCount, "Journal", level);
            });
        });

        // The star turns two full circles of 1.8 seconds each and eases from four times scale down
        // to one while the path runs.
        m_RewardStarParticle.transform.DORotate(new Vector3(0, 0, 360), 1.8f, RotateMode.LocalAxisAdd).SetLoops(2).SetEase(Ease.InOutSine);
        m_RewardStarParticle.transform.DOScale(Vector3.one, 1.8f).SetEase(Ease.InOutSine);
    }

    /// <summary>
    /// To update TMPro currency text
    /// </summary>
    private void UpdateStarCurrency()
	{
		long stars = RYUserConfigManager.SharedInstance( ).GetUserBalance( CurrencyType.eStars );
        if (m_StarCountText != null)
        {
            m_StarCountText.text = stars.ToString("n0");
        }
        // The balance is read as a long; Convert.ToInt32 throws OverflowException if it falls
        // outside int range.
        m_totalStarsCount = Convert.ToInt32(stars);
    }

    /// <summary>
    /// Changing TMPro according to value of Tween
    /// </summary>
    /// <param name="val"></param>
    private void TweenStarText(float val)
	{
        // The cast truncates the tweened float, so 563.8 shows as 563; the end value appears when
        // the tween reaches it.
        int intVal = (int)val;
        m_StarCountText.text = intVal.ToString("n0");
    }

    private void Update()
    {
        // Releasing the S key runs OnCollectButtonClick, subject to its m_CanAllowClick gate.
        if (Input.GetKeyUp(KeyCode.S))
        {
            OnCollectButtonClick();
        }
    }

    /// <summary>
    /// To check if there are any tutorials tied to this UI 
    /// </summary>
    private void CheckForTutorial()
    {
        RYTutorialManager.SharedInstance().InitiateTutorialForLevel(UserInterfaceStates.ChefJournal, RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
    }

    /// <summary>
    /// To display tutorials (if any) at default state
    /// </summary>
    /// <returns></returns>
    IEnumerator DisplayTutorial()
    {
        // At default state back button should be false mandatory so that we will display tutorial also initially
        m_CanAllowBackButton = false;
        // Clicks are locked as well, until the branch below sets both gates.
        m_CanAllowClick = false;
        Vector3 handPos = Vector3.zero;
        TutorialHandAnimElements tutorialHandAnim = TutorialHandAnimElements.eNone;

        m_CanDisplayTutorial = false;

        // Only tutorials 701 and 702 apply: 701 on day 1 with the day cleared, 702 on day 2 with
        // it not cleared. Both aim the hand at the navigate button after a 3.5 second wait; any
        // other id leaves m_CanDisplayTutorial false.
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            switch (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID)
            {
                case 701:
                    if ((RYJournalManager.SharedInstance().JOURNAL_DAY == 1) && RYJournalManager.SharedInstance().IsDayCleared())
                    {
                        m_CanDisplayTutorial = true;
                        handPos = m_NavigateButton.transform.localPosition;
                        tutorialHandAnim = TutorialHandAnimElements.eJournalButton;
                        yield return new WaitForSeconds(3.5f);
                    }
                    break;
                case 702:
                    if ((RYJournalManager.SharedInstance().JOURNAL_DAY == 2) && (!RYJournalManager.SharedInstance().IsDayCleared()))
                    {
                        m_CanDisplayTutorial = true;
                        handPos = m_NavigateButton.transform.localPosition;
                        tutorialHandAnim = TutorialHandAnimElements.eJournalButton;
                        yield return new WaitForSeconds(3.5f);
                    }
                    break;
            }
        }

        // With a tutorial, clicks open but back stays locked. Without one, back opens only on an
        // uncleared day, so pressing back on a cleared day shows the quit dialogue and the day is
        // left by collecting.
        if (m_CanDisplayTutorial)
        {
            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
            yield return new WaitForSeconds(1.0f);
            RYUserInterfaceManager.SharedInstance().mTutorials.AnimateHand(handPos, tutorialHandAnim, null);
            m_CanAllowBackButton = false;
            m_CanAllowClick = true;
        }
        else
        {
            m_CanAllowClick = true;
            if (RYJournalManager.SharedInstance().IsDayCleared() == true)
            {
                m_CanAllowBackButton = false;
            }
            else
            {
                m_CanAllowBackButton = true;
            }
        }
        yield return null;
    }

    /// <summary>
    /// To do some action in tutorial when Journal UI gets updated
    /// </summary>
    private void CheckTutorialExecutionTrigger()
    {
        // For tutorials 701 and 702 the tutorial dialogue and chef are hidden and the tutorial is
        // marked executed. With any current tutorial, all gates are then locked, so callers rely
        // on their own later animations to reopen input.
        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null)
        {
            if ((RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 701) || (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 702))
            {
                TutorialUIRelatedData Details;
                List<TutorialElements> ListOfElementsToHide = new List<TutorialElements>();
                ListOfElementsToHide.Add(TutorialElements.eTutorialDialogue);
                ListOfElementsToHide.Add(TutorialElements.eTutorialChef);
                Details = new TutorialUIRelatedData(TutorialScreenCommand.eHide, ListOfElementsToHide);
                RYUserInterfaceManager.SharedInstance().mTutorials.UpdateDetails(Details);

                RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            }

            m_CanDisplayTutorial = false;
            m_CanAllowBackButton = false;
            m_CanAllowClick = false;
        }
    }
}
