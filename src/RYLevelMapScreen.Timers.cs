/*
 * Runs the level map's loading splash and ten-block progress bar, the special-event and
 * unlimited-lives displays, the routing of level taps, the daily login check and the spin-wheel
 * free-spin timer. Time checks read a server time that PlayerPrefs keeps under "current_time_new"
 * as a tick count string, and compare it with dates and target ticks stored through
 * RYUserConfigManager. A level tap passes energy, gift and pay-gate checks before it opens team
 * selection, the pay gate, the game scene or the lives popup. For the spin wheel, SetTargetTime
 * stores the next reset moment, and CheckButtonState then polls every second through HasFreeSpin
 * and UpdateExistingRemainingTime.
 */
using UnityEngine;
using System;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.UI;
using System.Collections.Generic;
using TMPro;
using DG.Tweening;
using System.Collections;


public partial class RYLevelMapScreen : RYUserInterface
{
    /// <summary>
    /// Called with the special-event bundle's load result, and does nothing when it is false. It
    /// builds both sprites from the bundle's textures using the full texture rectangle and a
    /// centred pivot, sets the localized event name, starts the event timer and places the stars.
    /// </summary>
    private void DisplaySpecialEventIcon(bool isLoaded)
    {
        if (isLoaded)
        {
            mSpecialEventButton.gameObject.SetActive(true);
            Texture2D texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eSpecialEventAssetBundle, "level_map_icon") as Texture2D;
            mSpecialEventButtonImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eSpecialEventAssetBundle, "level_name_panel") as Texture2D;
            mSpecialEventNamePanelImage.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

            isSpecialEventIconDisplay = true;
            // The scale is reset to one before the punch so that the punch tween always starts
            // from normal size.
            mSpecialEventButton.transform.localScale = Vector3.one;
            mSpecialEventNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventName).ToString());

            RYSpecialEventManager.SharedInstance().StartTimer();
            // The attention punch plays only while the "specialEventInfoShownOnce" flag is still
            // 0. Nothing in this method sets that flag.
            if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 0)
            {
                mSpecialEventButton.transform.DOPunchScale(new Vector3(0.1f, 0.1f, 0.1f), 1f, 10, 1f);
            }
            SetUpStarsOnAssetBundleLoad();
        }
    }

    /// <summary>
    /// Forwards the bundle's download fraction (0..1) to the progress bar.
    /// </summary>
    private void AssetBundleLoadingInProgress(float value)
    {
        EventProgressLoadingBar(value);
    }

    /// <summary>
    /// Waits one short delay and plays the "idle" clip. Its completion callback starts this
    /// coroutine again until m_referFriendAnimCount reaches 5. The counter is not reset here, so
    /// once it reaches 5 no more replays are chained.
    /// </summary>
    IEnumerator ReferFriendSpineAnimation()
    {
        yield return mWait01;
        mReferFriendSpine.PlaySpineAnimation("idle", false, (flag) => {
            {
                if (m_referFriendAnimCount < 5)
                {
                    m_referFriendAnimCount++;
                    StartCoroutine(ReferFriendSpineAnimation());
                }
            }
        });
    }

    /// <summary>
    /// preDummyLoad and inDownload are checked in an else-if, so preDummyLoad wins if both are set.
    /// isActive alone decides whether the splash is shown, and it clears the sprite when the splash
    /// is hidden.
    /// </summary>
    public void ShowSplashScreenInLevelMap(bool isActive, bool preDummyLoad = false, bool inDownload = false)
    {
        if (preDummyLoad)
        {
            // "loaded_tip" is used directly as an index into GetLoadTexts, so it must be below
            // that list's count.
            int tipCount = PlayerPrefs.GetInt("loaded_tip", 0);
            m_TipsString.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYConfigManager.SharedInstance().GetLoadTexts()[tipCount]);
            m_loadingCountWithOutOfCount.text = string.Empty;
            m_loadingPercentageValue.enabled = false;
            // A value of 2 becomes 200 percent, which EventProgressLoadingBar clamps to 100, so
            // all ten blocks light while the percentage label stays hidden.
            EventProgressLoadingBar(2);
        }
        else if (inDownload)
        {
            m_loadingCountWithOutOfCount.text = string.Empty;
            EventProgressLoadingBar(0);
            m_loadingPercentageValue.enabled = true;
            m_TipsString.text = RYLocalizationManager.SharedInstance().getLocalizedString("downloading_new_content");
        }
        if (isActive)
        {
            if (mSplashImage.sprite == null)
            {
                // The splash sprite is loaded from Resources only when none is assigned. Hiding
                // the splash sets it back to null.
                mSplashImage.sprite = Resources.Load<Sprite>("Sprites/splash");
            }
            m_loadingCountWithOutOfCount.text = string.Empty;
        }
        else
        {
            mSplashImage.sprite = null;
        }
        m_SplashScreen.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Converts a fraction to a whole percent, capped at 100, and lights one block per full 10
    /// percent. For example, 0.47 gives 47%, so blocks 0 to 3 are on and 4 to 9 are off.
    /// m_LoadingBlocks must hold at least ten entries.
    /// </summary>
    public void EventProgressLoadingBar(float value)
    {
        int percent = (int)(value * 100);
        if (percent > 100)
        {
            percent = 100;
        }
        m_loadingPercentageValue.text = percent.ToString() + "%";
        int numberOfActivePanels = percent / 10;
        for (int i = 0; i < 10; i++)
        {
            if (i < numberOfActivePanels)
            {
                m_LoadingBlocks[i].SetActive(true);
            }
            else
            {
                m_LoadingBlocks[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows "current/total" only when the total is positive and clears the label otherwise. A
    /// positive total also sets LEVELMAP_LEVEL to -1.
    /// </summary>
    public void EventToShowLoadingCount(int currentCount, int outOfCount)
    {
        if (outOfCount > 0)
        {
            m_loadingCountWithOutOfCount.text = currentCount.ToString() + "/" + outOfCount.ToString();
            RYGamePlayer.SharedInstance().LEVELMAP_LEVEL = -1;
        }
        else
        {
            m_loadingCountWithOutOfCount.text = string.Empty;
        }
    }
    #region TIMER_STUFF
    private void UpdateTimerText(string timerText)
    {
        m_specialOfferTimerText.text = timerText;
    }

    /// <summary>
    /// Runs when the special-offer timer ends. It either rebuilds the offer's spine when the icon
    /// may still show, or shrinks the button to zero scale and hides it.
    /// </summary>
    private void CompletedTimer()
    {
        if (CanShowSpecialOfferIcon(true))
        {
            SetUpSpecialOfferSpine();
        }
        else
        {
            SpecialOfferButton.transform.localScale = Vector3.zero;
            HideSpecialOfferIcon();
        }
    }

    private void UpdateUnlimitedLivesTimerText(string val)
    {
        m_unlimitedLivesTimerText.text = val;
    }

    /// <summary>
    /// Switches the hearts area back from the unlimited-lives view to the normal energy view: the
    /// unlimited label, badge and timer are hidden, and the energy count and timer text come back
    /// with the current energy.
    /// </summary>
    private void CompleteUnlimitedLivesTimerText()
    {
        m_unlimitedText.gameObject.SetActive(false);
        m_Heart_Sub_Unlimited.SetActive(false);
        m_unlimitedLivesTimerText.text = string.Empty;
        m_unlimitedLivesTimerText.gameObject.SetActive(false);
        timeText.gameObject.SetActive(true);
        EventSetEnergyTimerText(string.Empty);
        currentEnergyText.gameObject.SetActive(true);
        m_Heart_Sub_Value_text.gameObject.SetActive(true);
        EventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
    }

    /// <summary>
    /// When unlimited lives are on, this shows the reverse of CompleteUnlimitedLivesTimerText: the
    /// energy widgets are hidden and the localized "unlimited" label and its timer are shown.
    /// </summary>
    private void CheckForUnlimitedLives()
    {
        if (RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
        {
            currentEnergyText.gameObject.SetActive(false);
            m_Heart_Sub_Value_text.gameObject.SetActive(false);
            timeText.gameObject.SetActive(false);
            m_unlimitedText.gameObject.SetActive(true);
            m_unlimitedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("unlimited");
            m_unlimitedLivesTimerText.gameObject.SetActive(true);
            m_Heart_Sub_Unlimited.SetActive(true);
        }
        else
        {
            CompleteUnlimitedLivesTimerText();
        }
    }

    #endregion

    #region BUTTON INTERCATIONS

    /// <summary>
    /// Routes a tap on a level node. It ignores the tap unless the level map is the current UI, no
    /// tutorial, simple dialogue or progress editor is open, and no event bundle is downloading.
    /// </summary>
    void LevelPressed(int levelNo)	//stage = level
    {
        // In extra-level mode the tapped number is shifted by 180 but kept unchanged past 192. For
        // example, 5 becomes 185, while 13 would become 193, so it stays 13.
        if (isActiveExtraLevels)
        {
            int newLevelNo = levelNo + 180;
            if (newLevelNo > 192)
            {
                newLevelNo = levelNo;
            }
            levelNo = newLevelNo;
        }
        if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap &&
            !RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.activeSelf &&
            !RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf &&
            !RYUserInterfaceManager.SharedInstance().mProgressEditUI.gameObject.activeSelf && !RYSpecialEventManager.SharedInstance().IS_ASSET_BUNDLE_DOWNLOADING)
        {
            int movesForLevel = RYGridConfigManger.Instance().getMovesCountForLevel(levelNo);
            if (RYEnergyController.SharedInstance().HasSufficientEnergy())
            {
                // setLevel clamps the number to the configured total before CURRENT_LEVEL is read
                // below.
                setLevel(levelNo);

                if (RYGamePlayer.SharedInstance().CURRENT_LEVEL > 1)
                {
                    ResetAnimation();

                    // A gift opened on this level takes the place of any screen this branch would
                    // open.
                    if (!RYChunkManager.SharedInstance().OpenGiftOnThatLevel(levelNo))
                    {
                        List<int> levelsForPayGate = RYPayGateManager.SharedInstance().PayGateLevel();

                        // This is the number of the next unplayed level: the count of completed
                        // levels plus one.
                        int lastLevelPassed = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

                        // Pay-gate levels are checked only when the level's gate is still locked
                        // and the level is the next one or beyond.
                        if (!RYPayGateManager.SharedInstance().isPaygateUnlocked(levelNo) && levelNo >= lastLevelPassed)
                        {
                            if (levelsForPayGate.Count > 0)
                            {
                                // A match shows the pay gate, with true when the level lies beyond
                                // the next level and with null when it is the next level, then
                                // clears isDialogueDisplayed and stops. Each non-matching entry
                                // sets the field to true, so team selection follows only if no
                                // entry matched. For example, with gates [20, 40], tapping 40
                                // shows the pay gate, and tapping 25 opens team selection.
                                for (int i = 0; i < levelsForPayGate.Count; i++)
                                {
                                    if (levelNo == (levelsForPayGate[i]))
                                    {
                                        if (levelNo > lastLevelPassed)
                                        {
                                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.PayGate, true);
                                            isDialogueDisplayed = false;
                                            break;
                                        }
                                        else
                                        {
                                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.PayGate, null);
                                            isDialogueDisplayed = false;
                                            break;
                                        }

                                    }
                                    else
                                    {
                                        isDialogueDisplayed = true;
                                    }
                                }
                            }
                            else
                            {
                                // An empty pay-gate list goes straight to team selection without
                                // touching isDialogueDisplayed.
                                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.TeamSelectionWithGoal, m_teamSelectionUserData);
                            }

                            if (isDialogueDisplayed)
                            {
                                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.TeamSelectionWithGoal, m_teamSelectionUserData);
                                isDialogueDisplayed = false;
                            }
                        }
                        else
                        {
                            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.TeamSelectionWithGoal, m_teamSelectionUserData);
                        }
                    }
                }
                else
                {
                    // Level 1 skips team selection: it resets chunk values and opens the game
                    // scene directly.
                    ResetAnimation();
                    RYChunkManager.SharedInstance().ResetValues(false);
                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene, null);
                    base.OnBackButtonClick();
                }
            }
            else
            {
                // Without enough energy, a gift on the level still takes priority. Otherwise the
                // tracking event is logged and the lives popup is shown.
                ResetAnimation();
                if (!RYChunkManager.SharedInstance().OpenGiftOnThatLevel(levelNo))
                {
                    //Almevia : Event to track players entering GetMoreLivesPopUp
                    RYUserConfigManager.SharedInstance().AddGamePlayThrough("28");

                    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp, null);
                }
            }
            // Runs after every routed tap. Pointer checks run only if a simple dialogue ended up
            // open and m_shouldShowTeamSelection is set.
            if (RYUserInterfaceManager.SharedInstance().mSimpleDialogue.gameObject.activeSelf && m_shouldShowTeamSelection)
            {
                PrePointerChecks();
            }
        }
    }

    /// <summary>
    /// The back key is ignored while another UI is current. On the level map it opens the quit
    /// dialogue only if buttons accept clicks and the splash is hidden.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if (RYUserInterfaceManager.SharedInstance().CURRENT_UI != null
            && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.LevelMap)
            return;

        if (m_canTakeButtonsClick && !m_SplashScreen.gameObject.activeSelf)
            RYUserInterfaceManager.SharedInstance().displayApplicationQuitDialogue();
    }

    /// <summary>
    /// Clears any team-selection data so the automatic open below passes null, then presses the
    /// next level after a short delay.
    /// </summary>
    public void glowMoveAnimationCompleted()
    {

        m_teamSelectionUserData = null;
        StartCoroutine(autoOpenTeamSelection());
    }

    /// <summary>
    /// Does the same as autoOpenTeamSelection but waits three seconds first. It presses the next
    /// unplayed level, which is the completed count plus one.
    /// </summary>
    IEnumerator autoOpenTeamSelectionForChefUpgrade()
    {
        m_teamSelectionUserData = null;
        yield return mWait3Sec;

        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        LevelPressed(currentLevel);
        yield return null;
    }

    IEnumerator autoOpenTeamSelection()
    {
        yield return mWait01;

        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

        LevelPressed(currentLevel);
        yield return null;
    }
    #endregion

    #region STARTERS


    /// <summary>
    /// Stores the tapped level as CURRENT_LEVEL, capped at the configured total. For example, with
    /// 180 levels, 185 becomes 180. It then starts the objectives from the goal details. Any
    /// exception in these steps is caught and logged with a fixed message.
    /// </summary>
    void setLevel(int inlevel)
    {
        try
        {
            int totalLevels = RYConfigManager.SharedInstance().TotalLevelsInConfig();
            if (inlevel <= totalLevels) //inlevel doesn't start from 0
                RYGamePlayer.SharedInstance().CURRENT_LEVEL = inlevel;
            else
                RYGamePlayer.SharedInstance().CURRENT_LEVEL = totalLevels;
            GameEventManager.Instance.onInitializeObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS);
        }
        catch
        {
            RYUtilities.LogText("Almevia : Unity Reporting : RYLevelMapScreen : setLevel : NullReferenceException");
        }
    }

    /// <summary>
    /// Only advances the dummyDays counter. The daily-login test helpers below use it.
    /// </summary>
    public void OnDummyAddDays()
    {
        dummyDays++;
    }

    /// <summary>
    /// Sets up the last day of the seven-day login cycle: days 0 to 5 are claimed, day 6 is
    /// claimable, the saved date is yesterday and the index is 6. The next check therefore sees a
    /// one-day gap.
    /// </summary>
    public void OnDummyFinalDay()
    {
        for (int i = 0; i < 6; i++)
        {
            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eClaimed);
        }
        RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(6, RewardClaimStatus.eClaimmable);
        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(DateTime.Now.AddDays(-1).ToString());
        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(6);
        RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(false);
        dummyDays = 0;
    }

    /// <summary>
    /// Returns all seven login days to the cannot-claim state and clears the saved date, the index,
    /// the claimed flag and the intro flag. The next check then starts from day 0.
    /// </summary>
    public void OnDummyReset()
    {
        for (int i = 0; i < 7; i++)
        {
            RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eCannotClaimYet);
        }
        RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(string.Empty);
        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(0);
        RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(false);
        RYUserConfigManager.SharedInstance().SetDailyLoginIntroDone(false);
        dummyDays = 0;
    }

    /// <summary>
    /// Waits half a second so the level map can settle before the daily login check runs.
    /// </summary>
    IEnumerator CheckForDailyLogin()
    {
        yield return mWait05;
        OnTestDailyLoginUIClick();
    }

    /// <summary>
    /// Decides whether to open the daily login screen. If it does not, pointer checks run instead.
    /// The screen can show only once the player reaches the configured level, a server time is
    /// cached, the install time is known and enough days have passed since install.
    /// </summary>
    public void OnTestDailyLoginUIClick()
    {
        bool shouldShowDailyLogin = false;
        RYUtilities.LogText("DailyLoginLevelNumber : " + RYDailyLoginConfig.SharedInstance().GetLevelNumber());
        if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYDailyLoginConfig.SharedInstance().GetLevelNumber())
        {
            int currentDay = 0;
            int maxNumberOfDays = RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays();
            string savedDate = RYUserConfigManager.SharedInstance().GetDailyLoginSavedDate();
            RYUtilities.LogText("getting saved_date: " + savedDate);
            if (string.IsNullOrEmpty(savedDate))
            {
                // With no saved date the cycle starts at day 0, whatever index is stored.
                currentDay = 0;
            }
            else
            {
                currentDay = RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex();
            }
            RYUtilities.LogText("getting current day index :" + currentDay);
            if (PlayerPrefs.HasKey("current_time_new"))
            {
                RYUtilities.LogText("PlayerPrefs Has Key : current_time_new ");
                shouldShowDailyLogin = true;
                // The cached server time is stored as a tick count in string form. Without it
                // shouldShowDailyLogin stays false and the method falls through to pointer checks.
                DateTime curDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));

                bool installTimeAvailable = false;
                DateTime installDate = RYUserConfigManager.SharedInstance().GetInstallTime(out installTimeAvailable);
                if (!installTimeAvailable)
                {
                    RYUtilities.LogText("install date not set");
                    shouldShowDailyLogin = false;
                }
                else
                {
                    TimeSpan totaltimspent = curDate - installDate;
                    int numberOfDaysAfterInstall = RYDailyLoginConfig.SharedInstance().GetNumberOfDaysAfterInstall();
                    if (totaltimspent.Days < numberOfDaysAfterInstall)
                    {
                        RYUtilities.LogText("-----------installDate:" + installDate + "," + totaltimspent.Days + " < " + numberOfDaysAfterInstall);
                        shouldShowDailyLogin = false;
                    }
                }

                TimeSpan diff = TimeSpan.Zero;

                if (!string.IsNullOrEmpty(savedDate))
                {
                    DateTime savedTime = DateTime.Parse(savedDate);
                    RYUtilities.LogText("saved date : " + savedTime + ", curDate : " + curDate);
                    // Both dates are cut to midnight, so diff counts calendar days rather than
                    // elapsed hours. For example, 23:50 to 00:10 the next day counts as one day.
                    curDate = new DateTime(curDate.Year, curDate.Month, curDate.Day);
                    savedTime = new DateTime(savedTime.Year, savedTime.Month, savedTime.Day);
                    RYUtilities.LogText("Trimmed saved date : " + savedTime + ", curDate : " + curDate);
                    diff = curDate - savedTime;
                }

                bool isDailyLoginClaimedForToday = RYUserConfigManager.SharedInstance().IsDailyLoginClaimedForToday();
                // The screen reopens on a first run, on a new calendar day, or when today's reward
                // is still unclaimed.
                if (string.IsNullOrEmpty(savedDate) || diff.Days > 0 || !isDailyLoginClaimedForToday)
                {
                    if (shouldShowDailyLogin)
                    {

                        int prevDayIndex = currentDay;

                        // The index moves forward by the number of days that passed and is capped
                        // at the last day. For example, with 7 days, index 2 and a 3-day gap, the
                        // index becomes 5.
                        currentDay = currentDay + diff.Days;
                        if (currentDay >= maxNumberOfDays)
                        {
                            currentDay = maxNumberOfDays - 1;
                        }

                        int i = 0;
                        // Every day from the old index up to, but not including, the new one is
                        // marked missed unless it was claimed. In the example above, that is days
                        // 2, 3 and 4.
                        for (i = prevDayIndex; i < currentDay; i++)
                        {
                            if (RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(i) != RewardClaimStatus.eClaimed)
                            {
                                RYUserConfigManager.SharedInstance().SetLoginRewardClaimStatusForDay(i, RewardClaimStatus.eMissed);
                            }
                        }

                        bool hasMissed = false;
                        // A gap of more than one day always counts as missed. Otherwise any
                        // unclaimed day before the current one counts as missed, and so does
                        // staying on the last day after a one-day gap.
                        if (diff.Days > 1)
                        {
                            hasMissed = true;
                        }
                        else
                        {
                            int k;
                            for (k = 0; k < currentDay; k++)
                            {
                                if (RYUserConfigManager.SharedInstance().GetLoginRewardClaimStatusForDay(k) != RewardClaimStatus.eClaimed)
                                {
                                    hasMissed = true;
                                    break;
                                }
                            }

                            if ((currentDay == (maxNumberOfDays - 1)) && (currentDay == prevDayIndex) && diff.Days == 1)
                            {
                                hasMissed = true;
                            }
                        }

                        // The packet passes the screen the day index, the missed flag and the
                        // date-only current time.
                        Dictionary<string, object> packet = new Dictionary<string, object>();
                        packet.Add("curDayIndex", currentDay);
                        packet.Add("hasMissed", hasMissed);
                        packet.Add("dateTime", curDate);
                        RYUtilities.LogText("Setting curDayIndex : " + currentDay + ", Diff: " + diff.Days + " , Date To Save :" + curDate.ToString() + " , Has missed :" + hasMissed);

                        RYUserConfigManager.SharedInstance().SetCurrentDailyLoginIndex(currentDay);
                        ResetAnimation();
                        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.DailyLoginScreen, packet);
                        RYUserConfigManager.SharedInstance().SetDailyLoginClaimedForToday(false);

                        // The saved date moves forward except when the index was already on the
                        // last day and stayed there. In that case the old date is kept.
                        if (currentDay != maxNumberOfDays - 1)
                        {
                            RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(curDate.ToString());
                            RYUtilities.LogText("actually setting saved_date 1 :  " + curDate.ToString());
                        }
                        else if (currentDay != prevDayIndex)
                        {
                            RYUtilities.LogText("actually setting saved_date 2 :  " + curDate.ToString());
                            RYUserConfigManager.SharedInstance().SetDailyLoginSavedDate(curDate.ToString());
                        }
                    }
                    else
                    {
                        shouldShowDailyLogin = false;
                    }
                }
                else
                {
                    shouldShowDailyLogin = false;
                }
            }
        }

        if (!shouldShowDailyLogin)
        {
            PrePointerChecks();
        }
    }
    #region ProgressEditUI
    /// <summary>
    /// Opens the progress editor only while the map accepts button clicks.
    /// </summary>
    public void OnProgressButtonClick()
    {
        if (m_canTakeButtonsClick)
            RYUserInterfaceManager.SharedInstance().mProgressEditUI.gameObject.SetActive(true);
    }

    /// <summary>
    /// The packet carries the no-network alert type plus title and description strings for the
    /// simple dialogue.
    /// </summary>
    private void displayNoNetworkDialogue()
    {
        Dictionary<string, object> packet = new Dictionary<string, object>();
        packet["alert_type"] = SimpleAlertTypes.eNoNetwork;
        packet["title"] = "no_network_title";
        packet["desc"] = "no_network_desc";
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(packet);
    }
    #endregion

    public void OnClickReferFriendButton()
    {
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ReferAFriend, null);
    }

    /// <summary>
    /// Shows the free-spin indicator for rewarded ads. If the config has no value, the spin-wheel
    /// ad is off and the required level is 10. The indicator appears only when an ad is available,
    /// enabled and not flagged as not shown, and the next level has reached the required level.
    /// </summary>
    private void VideoAdsIndicator()
    {
        object returnValue = null;

        bool isRewardedAdsEnabledForSpinWheel = false;
        int levelRequiredForRewardedAds = 0;

        returnValue = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eRewardedAdsRequiredInSpinWheel);
        isRewardedAdsEnabledForSpinWheel = (returnValue != null) ? Convert.ToBoolean(returnValue) : false;

        returnValue = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eRewardedAdsRequiredLevelInSpinWheel);
        levelRequiredForRewardedAds = (returnValue == null) ? 10 : Convert.ToInt32(returnValue);

        if (RYAdsManager.SharedInstance().IsAdsAvailable(AdsType.eRewardedVideo, AdsDisplayArea.eSpinWheel) && isRewardedAdsEnabledForSpinWheel && !RYAdsManager.SharedInstance().IS_SPINWHEEL_ADS_NOT_SHOWN)
        {
            if (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= levelRequiredForRewardedAds)
            {
                mFreeSpinAvailableIndicator.SetActive(true);
            }
            else
            {
                mFreeSpinAvailableIndicator.SetActive(false);
            }
        }
        else
        {
            mFreeSpinAvailableIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles extra-level mode, which shifts tapped level numbers in LevelPressed. The button is
    /// tinted green while the mode is on and white when it is off. Clicks are ignored while buttons
    /// are locked.
    /// </summary>
    public void OnClickExtraLevelButton()
    {
        if (m_canTakeButtonsClick)
        {
            if (isActiveExtraLevels)
            {
                isActiveExtraLevels = false;
                mExtraLevelButton.GetComponent<Image>().color = new Color(1f, 1f, 1f);
            }
            else
            {
                isActiveExtraLevels = true;
                mExtraLevelButton.GetComponent<Image>().color = new Color(0f, 1f, 0f);
            }
        }
    }

    /// <summary>
    /// OnDisable runs before the base handler, so this screen's own teardown happens before the
    /// base exit logic.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        OnDisable();
        base.OnDialogueExitAnimationCompleted();
    }
    /// <summary>
    /// The internet check is a coroutine, so the spin button's visibility changes only when its
    /// callback runs: shown if the network is reachable, hidden if not.
    /// </summary>
    private void CheckForSpinnerVisibility()
    {
        StartCoroutine(RYServerInterface.SharedInstance().CheckForInternet((isNetworkAvailable) =>
        {
            if (isNetworkAvailable)
            {
                mSpinButton.gameObject.SetActive(true);
            }
            else
            {
                mSpinButton.gameObject.SetActive(false);
            }
        }));

    }
    #endregion

    #region Spin Button Functionalities

    #region Button

    /// <summary>
    /// Counts this press in the saved spin-button count before opening the wheel. Setting the hand
    /// flag to 2 stops HasFreeSpin from showing the pointing hand again, since it shows the hand
    /// only for values 0 or 1.
    /// </summary>
    public void OnSpinButtonClick()
    {
        if (m_canTakeButtonsClick)
        {
            int spinButtonCount = RYUserConfigManager.SharedInstance().GetSpinButtonCount();
            ++spinButtonCount;
            RYUserConfigManager.SharedInstance().SetSpinButtonCount(spinButtonCount);

            ResetAnimation();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpinWheel, null);
            PlayerPrefs.SetInt("spinwheel_levelmap_hand_shown", 2);
            mFreeSpinAvailableHandIndicator.SetActive(false);
        }
    }

    #endregion Button

    #region System-Pause

    /// <summary>
    /// Unity calls this on pause and resume. Only a resume (false) triggers the internet reconnect
    /// handling.
    /// </summary>
    private void OnApplicationPause(bool pauseStatus)
    {
        if (!pauseStatus)
            OnInternetConnected();
    }

    #endregion System-Pause

    #region Check Button State
    /// <summary>
    /// Polled every second once SetTargetTime succeeds. The timer background shows only when stop
    /// presses have used up the configured free trials. Active subscription extra spins, if not
    /// negative, are then added to the allowance. For example, 1 trial plus 2 extra spins gives 3,
    /// and a free-spin count of 3 keeps the countdown running.
    /// </summary>
    public void CheckButtonState()
    {
        int spinWheelCount = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeTrails));
        int spinCount = RYUserConfigManager.SharedInstance().GetStopButtonCount();
        if (spinWheelCount > spinCount)
        {
            mTimerBackground.SetActive(false);
            mTimer.text = string.Empty;
        }
        else
        {
            mTimer.fontSize = 35;
            mTimerBackground.SetActive(true);
        }

        if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO != null)
        {
            if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN >= 0)
                spinWheelCount += RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.DIALY_EXTRA_SPIN;
        }

        int freeTrail = RYUserConfigManager.SharedInstance().GetFreeSpinCount();
        // While a server time exists and the target has not passed, the countdown refreshes and
        // the first-tap reset is checked.
        if (PlayerPrefs.HasKey("current_time_new") && !HasFreeSpin())
        {
            UpdateExistingRemainingTime();
            GetTimerCountForNDays();
        }
        if (spinWheelCount <= freeTrail)
        {
            UpdateExistingRemainingTime();
        }
        else
        {
            // With free spins left, the timer is cleared and the indicator is forced on.
            mTimerBackground.SetActive(false);
            mTimer.text = string.Empty;
            mFreeSpinAvailableIndicator.SetActive(true);
        }
    }
    /// <summary>
    /// Clears the total spin count, the first-tapped date and "timer_started" only when the cached
    /// server time equals the stored first-tap ticks exactly.
    /// </summary>
    void GetTimerCountForNDays()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            DateTime curDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            Int64 firstTappedDate = RYUserConfigManager.SharedInstance().GetFirstTappedDate();
            DateTime getTappedDate = new DateTime(firstTappedDate);
            if (curDate.Ticks == getTappedDate.Ticks)
            {
                RYUserConfigManager.SharedInstance().SetTotalSpinButtonCount(0);
                RYUserConfigManager.SharedInstance().SetFirstTappedDate(0);
                PlayerPrefs.SetInt("timer_started", 0);
            }

        }
    }
    #endregion Check Button State

    #region Timer
    /// <summary>
    /// Stores the next reset moment as midnight of the server date plus the configured minutes,
    /// moved to the next day if that moment has passed. For example, 600 minutes at 14:00 gives
    /// 10:00 tomorrow. With no cached server time it fetches the time, calls itself again and
    /// starts polling CheckButtonState each second.
    /// </summary>
    public void SetTargetTime()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            DateTime curDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            DateTime targetTime = curDate;
            int spinWheelMins = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinWheelTime));
            DateTime trimmedCurDate = targetTime.Date;
            targetTime = trimmedCurDate.AddMinutes(spinWheelMins);

            if (targetTime < curDate)
            {
                targetTime = trimmedCurDate.AddDays(1).AddMinutes(spinWheelMins);
            }
            RYUserConfigManager.SharedInstance().SetTargetTime(targetTime.Ticks);
        }
        else
        {
            RYUtilityManagerController.getServerTime((resp) =>
            {
                if (resp == eResponseStatus.Success)
                {
                    SetTargetTime();
                    InvokeRepeating("CheckButtonState", 0, 1);
                }

            });
        }
    }

    /// <summary>
    /// Returns true only once the stored target time has strictly passed. Without a cached server
    /// time it returns false and leaves the indicators untouched. When the target has passed, it
    /// hides the countdown and lights the free-spin indicator. The hand is shown only if a spin is
    /// required, the level is reached and the hand flag is 0 or 1.
    /// </summary>
    bool HasFreeSpin()
    {
        bool returnValue = false;
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            DateTime curDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            DateTime compareCurDate = curDate;
            Int64 ticks = RYUserConfigManager.SharedInstance().GetTargetTime();
            DateTime targetTime = new DateTime(ticks);
            TimeSpan timeDiff = targetTime.Subtract(compareCurDate);
            if (timeDiff.Ticks < 0)
            {
                returnValue = true;
                mTimer.text = string.Empty;
                mTimerBackground.SetActive(false);

                bool spinWheelNeedsSpin = Convert.ToBoolean(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eSpinButtonRequired));
                int requiredLevelToOpenSpinWheel = Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientsForSpinWheel(SpinWheelConfig.eFreeSpinAvailable));
                bool hasLevelForSpinWheel = RYUserConfigManager.SharedInstance().LevelProgress.Count >= requiredLevelToOpenSpinWheel;

                if (spinWheelNeedsSpin && hasLevelForSpinWheel)
                {
                    if (PlayerPrefs.GetInt("spinwheel_levelmap_hand_shown", 0) == 0 || PlayerPrefs.GetInt("spinwheel_levelmap_hand_shown", 0) == 1)
                    {
                        m_spinHandIndicatorShown = true;
                        // The flag is pinned to 1 so the hand keeps showing until the spin button
                        // sets it to 2.
                        PlayerPrefs.SetInt("spinwheel_levelmap_hand_shown", 1);
                        mFreeSpinAvailableHandIndicator.SetActive(true);
                    }
                    else
                    {
                        mFreeSpinAvailableHandIndicator.SetActive(false);
                    }
                }
                else
                {
                    mFreeSpinAvailableHandIndicator.SetActive(false);
                }

                mFreeSpinAvailableIndicator.SetActive(true);
            }
            else
            {
                mFreeSpinAvailableHandIndicator.SetActive(false);
                mFreeSpinAvailableIndicator.SetActive(false);
                returnValue = false;
            }
        }
        return returnValue;
    }

    /// <summary>
    /// Refreshes the ad indicator, then either resets the spin, stop, gold-stop and free-spin
    /// counters once the target is reached or shows the time left.
    /// </summary>
    public void UpdateExistingRemainingTime()
    {
        if (PlayerPrefs.HasKey("current_time_new"))
        {
            VideoAdsIndicator();
            DateTime curDate = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            DateTime compareCurDate = curDate;
            Int64 ticks = RYUserConfigManager.SharedInstance().GetTargetTime();
            DateTime targetTime = new DateTime(ticks);
            TimeSpan timeDiff = targetTime.Subtract(compareCurDate);
            if (timeDiff.Ticks <= 0)
            {
                RYUserConfigManager.SharedInstance().SetSpinButtonCount(0);
                RYUserConfigManager.SharedInstance().SetStopButtonCount(0);
                RYUserConfigManager.SharedInstance().SetGoldStopButtonCount(0);
                mTimer.text = string.Empty;
                PlayerPrefs.SetInt("timer_Completed", 0);
                PlayerPrefs.SetInt("free_trail_count", 0);
                RYUserConfigManager.SharedInstance().SetFreeSpinCount(0);
            }
            else
            {
                // Only the hours, minutes and seconds parts are formatted, each padded to two
                // digits. For example, 1 h 5 min 9 s shows as "01:05:09".
                mTimer.text = string.Format("{0}:{1}:{2}", timeDiff.Hours.ToString("00"), timeDiff.Minutes.ToString("00"), timeDiff.Seconds.ToString("00"));
            }
        }
    }
    #endregion Timer
    #endregion Spin Button Functionalities
}
