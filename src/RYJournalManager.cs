/*
 * Keeps a journal of tasks grouped by day. Each configured day covers a range of level numbers and
 * a list of tasks whose counts fall as levels are completed, chefs are unlocked or level
 * thresholds are reached. JournalSetup or SetJournalDay loads the stored day and can move it
 * forward until the player's progress level falls inside its range. SetDayData then fetches a
 * target copy and a progress copy of that day's tasks and replays every completed level of the
 * range through CheckLevelTask, followed by the non-level and introduction checks. All crediting
 * goes through UpdateTask, which lowers the remaining count of the first incomplete progress task
 * of a type and records newly cleared indices. The index-based getters pair the two lists to
 * report totals and amounts done.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A single component reached through SharedInstance. In this class only the current day number is
/// written back through RYUserConfigManager, so task progress is rebuilt from level completion each
/// time a day is confirmed.
/// </summary>
public class RYJournalManager : MonoBehaviour
{
    /// <summary>
    /// Set once by SharedInstance and returned by every later call.
    /// </summary>
    private static RYJournalManager m_Instance;
    /// <summary>
    /// Current journal day. It holds -1 until SetJournalDay reads the stored day, and it can run
    /// past the last configured day when CheckJournalDay advances beyond it.
    /// </summary>
    [SerializeField] int m_Day = -1;
    /// <summary>
    /// Inclusive level range of m_Day, reloaded by every SetDayData call whether or not the tasks
    /// are confirmed.
    /// </summary>
    int m_StartLevel;
    int m_EndLevel;
    /// <summary>
    /// Tasks as configured for the day. Their COUNT is the target total and is never written by
    /// this class, and their order defines the inId used by every getter below.
    /// </summary>
    List<TaskDetail> m_TargetTasks = new List<TaskDetail>();
    /// <summary>
    /// Second fetch of the same day's tasks, whose COUNT is the amount still remaining; entries
    /// line up with m_TargetTasks by index. It is null until the first confirmed SetDayData or
    /// ReassignProgressTasks.
    /// </summary>
    List<TaskDetail> m_ProgressTasks;
    /// <summary>
    /// Indices into m_ProgressTasks cleared since the last JournalShown; stays null until the first
    /// clear after that reset.
    /// </summary>
    List<int> m_RecentlyClearedTask;
    /// <summary>
    /// True once any task has been cleared since the last JournalShown.
    /// </summary>
    bool m_IsTaskCleared;
    bool m_JournalAutoOpened;
    /// <summary>
    /// Set together with m_NewDishAvailable by CheckIfDishIsNew; this class only stores both for
    /// callers.
    /// </summary>
    bool m_NewDishCooked;
    bool m_NewDishAvailable;
    /// <summary>
    /// Only stored and returned through SET_JOURNAL; nothing in this class reads it.
    /// </summary>
    bool m_SetJournal;

    // Getters and Setters
    public bool SET_JOURNAL { set { m_SetJournal = value; } get { return m_SetJournal; } }
    /// <summary>
    /// Mirrors m_IsTaskCleared, which UpdateTask and ForceUpdateTask set and JournalShown resets.
    /// </summary>
    public bool TASK_CLEARED { get {return  m_IsTaskCleared; } }
    /// <summary>
    /// Writing here changes only m_Day. The level range and task lists stay those of the previous
    /// day until SetDayData runs again.
    /// </summary>
    public int JOURNAL_DAY { set { m_Day = value; } get { return m_Day; } }
    public bool JOURNAL_AUTO_OPENED { set { m_JournalAutoOpened = value; } get { return m_JournalAutoOpened; } }
    public bool NEW_DISH_COOKED { set { m_NewDishCooked = value; } get { return m_NewDishCooked; } }
    public bool NEW_DISH_AVAILABLE { set { m_NewDishAvailable = value; } get { return m_NewDishAvailable; } }
    /// <summary>
    /// Returns the live list, not a copy, and returns null after JournalShown until another task is
    /// cleared.
    /// </summary>
    public List<int> RECENTLY_CLEARED_TASK
    {
        get
        {
            return m_RecentlyClearedTask;
        }
    }

    /// <summary>
    /// Creates the manager on first use as a new GameObject parented under the utility controller,
    /// so it is destroyed along with that object. Unity's overloaded null check treats a destroyed
    /// component as null, so a destroyed instance is replaced by a fresh one with every field back
    /// at its default.
    /// </summary>
    public static RYJournalManager SharedInstance()
    {
        if (m_Instance == null)
        {
            GameObject l_Controller = RYUtilityManagerController.GetController();

            GameObject l_Instance = new GameObject("ChefJournalManager");
            l_Instance.transform.SetParent(l_Controller.transform);

            m_Instance = l_Instance.AddComponent<RYJournalManager>();
        }

        return m_Instance;
    }

#region Setup

    /// <summary>
    /// Loads the stored day into m_Day. With isCheck, only the level range is loaded first, so
    /// CheckJournalDay can move forward to the day containing the player's progress level before
    /// any tasks are confirmed. Without it, the stored day is confirmed as it is, even if the
    /// player is already past its levels.
    /// </summary>
    public void SetJournalDay(bool isCheck = false)
    {
        m_Day = RYUserConfigManager.SharedInstance().GetChefJournalDay();

        if (isCheck)
        {
            // Range only, with no task fetch: CheckJournalDay needs m_StartLevel and m_EndLevel to
            // test the first day, and it confirms the day it settles on itself.
            SetDayData(false);
            CheckJournalDay();
        }
        else
        {
            // Confirms the stored day directly, with no test that the progress level still lies in
            // its range.
            SetDayData(true);
        }
    }
    /// <summary>
    /// Moves m_Day forward one day at a time, loading each day's range, until the progress level
    /// lies inside it; that day is then confirmed, which fetches and replays its tasks. Example:
    /// stored day 3 spans levels 11 to 20 and LevelProgress has 24 entries, so the progress level
    /// is 25. Day 3 fails, day 4 loads with 21 to 30, 25 fits, and day 4 is confirmed and stored.
    /// This needs the current day's range to be loaded already when it is called.
    /// </summary>
    public void CheckJournalDay()
    {
        // Count plus one is the progress level. Levels below it are the ones UpdateProgressTask
        // credits as done, and the level itself is tested against each day's range.
        int l_PlayerProgressLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        
        while (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            // A progress level below m_StartLevel also fails this test, so the loop advances past
            // that day as well. It stops only on a day whose range contains the level, or when no
            // further day is configured.
            if (!IsLevelInDay(l_PlayerProgressLevel))
            {
                m_Day = m_Day + 1;
                SetDayData();
            }
            else
            {
                // Confirming loads and replays the tasks of the day that was found; the break ends
                // the search there.
                SetDayData(true);
                break;
            }
        }
        // After running past the last configured day, 0 is stored as the journal day while m_Day
        // keeps the first missing day number. Later IsDayPresent checks on m_Day then fail, so no
        // tasks are credited and CanShowJournal returns false.
        if (!RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            RYUserConfigManager.SharedInstance().SetChefJournalDay(0);
        }
    }

    /// <summary>
    /// Always reloads the level range of m_Day. With isConfirm it also replaces both task lists
    /// with fresh fetches, stores m_Day if it differs from the stored value, replays all progress
    /// for the day, and then clears the recently-cleared record, so tasks completed by the replay
    /// are not reported as newly cleared.
    /// </summary>
    public void SetDayData(bool isConfirm = false)
    {
        m_StartLevel = RYJournalConfigManager.SharedInstance().GetStartLevelNumber(m_Day);
        m_EndLevel = RYJournalConfigManager.SharedInstance().GetEndLevelNumber(m_Day);
        if (isConfirm)
        {
            if (m_TargetTasks != null) { m_TargetTasks.Clear(); }
            if (m_ProgressTasks != null) { m_ProgressTasks.Clear(); }

            m_TargetTasks = RYJournalConfigManager.SharedInstance().GetTaskDetails(m_Day);
            // A separate call from the one above, so progress COUNT values can be lowered while
            // m_TargetTasks keeps the totals. GetTaskProgressCount depends on the two lists not
            // sharing TaskDetail objects.
            m_ProgressTasks = RYJournalConfigManager.SharedInstance().GetTaskDetails(m_Day);

            // Writes only when the day changed, for example after CheckJournalDay advanced it past
            // the stored value.
            if (RYUserConfigManager.SharedInstance().GetChefJournalDay() != m_Day)
            {
                RYUserConfigManager.SharedInstance().SetChefJournalDay(m_Day);
            }

            // Progress is rebuilt from zero here because both lists were just fetched again. This
            // step must come after the fetch and before JournalShown.
            UpdateProgressTask();
            // Drops the indices UpdateProgressTask just recorded, so a confirm by itself never
            // leaves TASK_CLEARED set.
            JournalShown();
        }
    }

    /// <summary>
    /// Resets the remaining counts to the configured totals without replaying any progress. The
    /// targets and the recently-cleared record are left unchanged.
    /// </summary>
    public void ReassignProgressTasks()
    {
        if (m_ProgressTasks != null) { m_ProgressTasks.Clear(); }
        m_ProgressTasks = RYJournalConfigManager.SharedInstance().GetTaskDetails(m_Day);
    }

    /// <summary>
    /// Sets every task with a remaining count above zero to zero and records its index as newly
    /// cleared. It does not set IS_COMPLETE, so IsTaskCleared and IsDayCleared see these tasks as
    /// done, while getCompletedTaskCount and IsTaskInDayInCompleted still treat them as incomplete.
    /// It throws if m_ProgressTasks is still null.
    /// </summary>
    public void ForceUpdateTask()
    {
        for (int i = 0; i < m_ProgressTasks.Count; ++i)
        {
            if (m_ProgressTasks[i].COUNT > 0) { m_ProgressTasks[i].COUNT = 0; if (m_RecentlyClearedTask == null) { m_RecentlyClearedTask = new List<int>(); } m_RecentlyClearedTask.Add(i); m_IsTaskCleared = true; }
        }
    }
#endregion

#region Task Status
    /// <summary>
    /// Recomputes progress for the confirmed day. Every level of the range below the progress level
    /// is replayed with its configured goals, then world, chef and introduction tasks are checked
    /// against the player's current state. Example: a range of 11 to 20 with 14 entries in
    /// LevelProgress gives progress level 15, so levels 11 to 14 are replayed and the loop stops at
    /// 15. Running it twice on the same progress list would subtract the same levels twice, so it
    /// expects freshly fetched lists.
    /// </summary>
    public void UpdateProgressTask()
    {
        int l_PlayerProgressLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;

        for (int i = m_StartLevel; i <= m_EndLevel; ++i)
        {
            if (i < l_PlayerProgressLevel)
            {
                // Goals come from the level configuration, so a level is credited with its
                // configured goal counts.
                List<GoalDetail> goals = RYLevelConfig.Instance().GetLevelGoals(i);
                CheckLevelTask(i, goals);
            }
            else
            {
                // Level numbers rise with i, so the first one not yet reached ends the scan.
                break;
            }
        }
        // These run once per confirm whatever levels were replayed, because they depend on unlock
        // state rather than on level goals.
        CheckNonLevelTask(Almevia.JournalTaskType.eTravelNewPlace);
        CheckNonLevelTask(Almevia.JournalTaskType.eDiscoverChefs);
        CheckNonLevelTask(Almevia.JournalTaskType.eUpgradeChefs);

        CheckIntroductionTask();

    }
    /// <summary>
    /// Inclusive at both ends: with a range of 11 to 20, both 11 and 20 return true.
    /// </summary>
    bool IsLevelInDay(int inLevel)
    {
        bool lReturnVal = false;
        if (inLevel >= m_StartLevel && inLevel <= m_EndLevel)
        {
            lReturnVal = true;
        }

        return lReturnVal;
    }
    /// <summary>
    /// True only beyond the level right after the day's last one. With m_EndLevel at 20, 21 returns
    /// false and 22 returns true.
    /// </summary>
    public bool IsLastLevelOfDayCrossed(int inLevel)
    {
        bool lReturnVal = false;
        if (inLevel > m_EndLevel + 1)
        {
            lReturnVal = true;
        }

        return lReturnVal;
    }
    /// <summary>
    /// Applies inCount to the first progress task of the type that is not yet complete, then stops.
    /// Only one task of a type changes per call, and any surplus is dropped rather than passed to a
    /// second task of that type. Example: 3 remaining and inCount 5 gives -2, which is clamped to
    /// 0, marked complete and recorded. It does nothing when the type is absent or every task of
    /// that type is complete.
    /// </summary>
    void UpdateTask(Almevia.JournalTaskType inTaskType, int inCount)
    {
        for (int i=0; i<m_ProgressTasks.Count; ++i)
        {
            // IS_COMPLETE, not COUNT, decides whether a task can still be credited.
            if(m_ProgressTasks[i].TASK_TYPE == inTaskType && !m_ProgressTasks[i].IS_COMPLETE)
            {
                m_ProgressTasks[i].COUNT = m_ProgressTasks[i].COUNT - inCount;

                // Clamping keeps COUNT at exactly 0, which IsTaskCleared tests for with equality.
                if(m_ProgressTasks[i].COUNT <= 0)
                {
                    m_ProgressTasks[i].COUNT = 0;
                    m_ProgressTasks[i].IS_COMPLETE = true;

                    // Created again when needed, because JournalShown leaves it null.
                    if (m_RecentlyClearedTask == null) { m_RecentlyClearedTask = new List<int>(); }
                    m_RecentlyClearedTask.Add(i);
                    m_IsTaskCleared = true;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Counts entries flagged IS_COMPLETE, returning 0 before any day is confirmed. Tasks zeroed by
    /// ForceUpdateTask are not counted.
    /// </summary>
    public int getCompletedTaskCount()
    {
        int l_TaskCount = 0;
        if (m_ProgressTasks != null)
        {
            for (int i = 0; i < m_ProgressTasks.Count; ++i)
            {
                if (m_ProgressTasks[i].IS_COMPLETE)
                {
                    l_TaskCount++;
                }
            }
        }
        return l_TaskCount;
    }

    /// <summary>
    /// Mirror of getCompletedTaskCount; for a confirmed day the two results add up to the number of
    /// tasks.
    /// </summary>
    public int getInCompletedTaskCount()
    {
        int l_TaskCount = 0;
        if (m_ProgressTasks != null)
        {
            for (int i = 0; i < m_ProgressTasks.Count; ++i)
            {
                if (!m_ProgressTasks[i].IS_COMPLETE)
                {
                    l_TaskCount++;
                }
            }
        }
        return l_TaskCount;
    }

    /// <summary>
    /// True only when m_Day is a configured day, that day has at least one task, and no task has a
    /// remaining count above zero; a day with no tasks is never cleared. It reads m_ProgressTasks
    /// directly, so a day must be confirmed first.
    /// </summary>
    public bool IsDayCleared()
    {
        bool lReturnVal = false;
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            if (m_ProgressTasks.Count > 0)
            {
                lReturnVal = true;

                for (int i = 0; i < m_ProgressTasks.Count; ++i)
                {
                    if (m_ProgressTasks[i].COUNT > 0)
                    {
                        lReturnVal = false;
                        break;
                    }
                }
            }
        }

        return lReturnVal;
    }
    /// <summary>
    /// Credits the goals of one completed level to the day's tasks. Levels outside m_StartLevel to
    /// m_EndLevel, and calls made while m_Day is not configured, are ignored. For each task type,
    /// the matching goals are summed into levelTaskProgress and passed to UpdateTask once; goal
    /// subtypes are compared as plain numbers or after a cast to the blocker or ingredient enum.
    /// </summary>
    public void CheckLevelTask(int inLevel, List<GoalDetail> inGoals)
    {
        if (m_TargetTasks != null && RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            if (IsLevelInDay(inLevel))
            {
                int levelTaskProgress = 0;
                // Each type triggers one UpdateTask call, applied to the first incomplete task of
                // that type. Later entries of a type already handled are skipped, except
                // eCookNewRecipe, which counts against each entry's own recipe list.
                for (int i = 0; i < m_TargetTasks.Count; ++i)
                {
                    // Reset for each target task, so every type is summed from zero.
                    levelTaskProgress = 0;
                    if (m_TargetTasks[i].TASK_TYPE != Almevia.JournalTaskType.eCookNewRecipe
                        && m_TargetTasks.FindIndex(t => t.TASK_TYPE == m_TargetTasks[i].TASK_TYPE) < i)
                    {
                        continue;
                    }
                    switch (m_TargetTasks[i].TASK_TYPE)
                    {
                        case Almevia.JournalTaskType.eStartFantasticKitchen:
                            {
                                // Only level 1 credits this task, with a fixed count of one.
                                if(inLevel == 1)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eStartFantasticKitchen, 1);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eLearnCookingBasics:
                            {
                                if (inLevel == 1)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eLearnCookingBasics, 1);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eRustleUpDishes:
                            {
                                // In dummy recipe mode, recipe goals are credited to neither
                                // recipe task.
                                bool isDummyRecipeMode = RYGamePlayer.SharedInstance().CanShowDummyRecipe;;
                                if (!isDummyRecipeMode)
                                {
                                    if (inGoals != null)
                                    {
                                        // Counts recipe goals only up to the first goal of another
                                        // type, so recipe goals after that goal are ignored.
                                        // Example: Recipe, Recipe, Yummie, Recipe yields 2.
                                        for (int j = 0; j < inGoals.Count; ++j)
                                        {
                                            if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eRecipe)
                                            {
                                                levelTaskProgress++;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // A level whose goal list does not start with a recipe goal
                                    // leaves the task untouched.
                                    if(levelTaskProgress > 0)
                                    {
                                        UpdateTask(Almevia.JournalTaskType.eRustleUpDishes, levelTaskProgress);
                                    }
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eCookNewRecipe:
                            {
                                bool isDummyRecipeMode = RYGamePlayer.SharedInstance().CanShowDummyRecipe;
                                if (!isDummyRecipeMode)
                                {
                                    if (inGoals != null)
                                    {
                                        for (int j = 0; j < inGoals.Count; ++j)
                                        {
                                            if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eRecipe)
                                            {
                                                // Each recipe goal counts once, when its SubType
                                                // appears in this entry's RECIPE_ID list; its COUNT
                                                // is not used.
                                                List<int> lRecipeList = m_TargetTasks[i].RECIPE_ID;
                                                if (lRecipeList != null && lRecipeList.Count > 0)
                                                {
                                                    if (lRecipeList.Contains(inGoals[j].SubType))
                                                    {
                                                        levelTaskProgress++;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    if(levelTaskProgress > 0)
                                    {
                                        UpdateTask(Almevia.JournalTaskType.eCookNewRecipe, levelTaskProgress);
                                    }
                                }
                                break;
                            }
                            
                        case Almevia.JournalTaskType.eCollectIngredients:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
	                                    // Only SubType 1 to 5 counts. A yummie goal with SubType 6
	                                    // is credited to eCollectStars instead.
	                                    if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eYummie && inGoals[j].SubType != 0 && inGoals[j].SubType <= 5)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if(levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectIngredients, levelTaskProgress);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eGetCookies:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
	                                    // Every collectible goal except SubType 6 counts here.
	                                    // SubType 6 collectibles go to eCollectBlueberryJam, so
	                                    // the two tasks split collectible goals without overlap.
	                                    if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eCollectible && inGoals[j].SubType!=6)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if(levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eGetCookies, levelTaskProgress);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eCatchYummies:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eYummie )
                                        {
                                            // Unlike eCollectIngredients, the subtype is checked
                                            // against the player's ingredient type list rather
                                            // than a fixed range, so one yummie goal can credit
                                            // both tasks.
                                            if(RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains((Almevia.IngredientsType)inGoals[j].SubType))
                                            {
                                                levelTaskProgress += (int)inGoals[j].COUNT;
                                            }
                                        }
                                    }
                                }
                                if(levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCatchYummies, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eCollectStars:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        // SubType 6 is the value that eCollectIngredients leaves
                                        // out above.
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eYummie && inGoals[j].SubType == 6)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if(levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectStars, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eHatchEggs:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 14)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eHatchEggs, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eRemoveSpiders:
                            {
                                // Built again on each pass. A blocker goal counts when its
                                // SubType, cast to the enum, is one of these five kinds, and the
                                // COUNT values are summed.
                                List<Almevia.IngredientBlockers> potList = new List<Almevia.IngredientBlockers> { Almevia.IngredientBlockers.eGreenPot, Almevia.IngredientBlockers.eRedPot, Almevia.IngredientBlockers.eYellowPot, Almevia.IngredientBlockers.eBrownPot, Almevia.IngredientBlockers.ePinkPot };

                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && potList.Contains((Almevia.IngredientBlockers)inGoals[j].SubType))
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eRemoveSpiders, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eRatControl:
                            {
                                // Either of the two listed blocker kinds counts, with their COUNT
                                // values summed.
                                List<Almevia.IngredientBlockers> ratList = new List<Almevia.IngredientBlockers> { Almevia.IngredientBlockers.eSelfSameColorEater, Almevia.IngredientBlockers.eColorEater  };

                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && ratList.Contains((Almevia.IngredientBlockers)inGoals[j].SubType))
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eRatControl, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eCollectPumpkins:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 18)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectPumpkins, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.ePackChocolates:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 15)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.ePackChocolates, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eRemoveChocolateMonsters:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 26)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eRemoveChocolateMonsters, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eCollectCrabs:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 20)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectCrabs, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eCollectBlueberryJam:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eCollectible && inGoals[j].SubType ==6 )
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if(levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectBlueberryJam, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eCollectPizzaSlices:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 27)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if(levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectPizzaSlices, levelTaskProgress);
                                }
                                break;
                            }

                            
                        case Almevia.JournalTaskType.eFillGroceryBaskets:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        // SubType 33 is also the value eGroceryBagCollection
                                        // matches, so a level with that goal credits both tasks
                                        // when the day has both.
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 33)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eFillGroceryBaskets, levelTaskProgress);
                                }
                                break;
                            }
                            case Almevia.JournalTaskType.eCollectIcePops:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        // Any hidden-object goal counts, whatever its SubType.
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eHiddenObject)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectIcePops, levelTaskProgress);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eCleanUpKitchen:
                            {
                                // Credits a single completion, and only when every goal of the
                                // level is one of these blockers.
                                List<Almevia.IngredientBlockers> KitchenCleanupBlockerList = new List<Almevia.IngredientBlockers> { Almevia.IngredientBlockers.eGarabage, Almevia.IngredientBlockers.eWaterSink4, Almevia.IngredientBlockers.eDesert, Almevia.IngredientBlockers.eGarden, Almevia.IngredientBlockers.eCharcoal};
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                            // Counting stops at the first goal that does not
                                            // match, so the equality test below fails unless all
                                            // goals matched. Example: Garbage and Charcoal blocker
                                            // goals give 2 of 2 and credit 1, while a Garbage
                                            // blocker followed by a recipe goal gives 1 of 2 and
                                            // credits nothing.
                                            if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && KitchenCleanupBlockerList.Contains((Almevia.IngredientBlockers)inGoals[j].SubType))
                                        {
                                            levelTaskProgress ++;
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                }
                                // A non-null but empty goal list gives 0 of 0 and still credits
                                // one.
                                if (inGoals != null && levelTaskProgress == inGoals.Count)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCleanUpKitchen, 1);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eCupcakeTower:
                            {
                                // Six counter-blocker kinds count here, with their COUNT values
                                // summed.
                                List<Almevia.IngredientBlockers> counterBlockerList = new List<Almevia.IngredientBlockers> { Almevia.IngredientBlockers.eStagnantCounterBlocker,Almevia.IngredientBlockers.eNormalCounterBlocker,Almevia.IngredientBlockers.eMovingCounterBlocker,Almevia.IngredientBlockers.eColorMovingCounterBlocker,Almevia.IngredientBlockers.eColorNormalCounterBlocker,Almevia.IngredientBlockers.eColorStagnantCounterBlocker};
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && counterBlockerList.Contains((Almevia.IngredientBlockers)inGoals[j].SubType))
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCupcakeTower, levelTaskProgress);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eDonutsCollection:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 36)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eDonutsCollection, levelTaskProgress);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eWobblyJellyCollection:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType ==35 ) 
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eWobblyJellyCollection, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eJamJarCollection:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        // Two subtypes, 42 and 44, both feed this task.
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && (inGoals[j].SubType == 42 || inGoals[j].SubType == 44) )
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eJamJarCollection, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eGroceryBagCollection:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 33)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eGroceryBagCollection, levelTaskProgress);
                                }
                                break;
                            }

                        case Almevia.JournalTaskType.eCollectToaster:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 37)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectToaster, levelTaskProgress);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eMussleCollection:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 43)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eMussleCollection, levelTaskProgress);
                                }
                                break;
                            }
                            case Almevia.JournalTaskType.eCollectPopcorn:
                            {
                                if (inGoals != null)
                                {
                                    for (int j = 0; j < inGoals.Count; ++j)
                                    {
                                        if (inGoals[j].GOAL_TYPE == Almevia.GoalType.eBlockers && inGoals[j].SubType == 40)
                                        {
                                            levelTaskProgress += (int)inGoals[j].COUNT;
                                        }
                                    }
                                }
                                if (levelTaskProgress > 0)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eCollectPopcorn, levelTaskProgress);
                                }
                                break;
                            }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Checks tasks of one type that depend on player state rather than level goals. Unlike
    /// CheckLevelTask, every entry of the type is checked, with one UpdateTask per entry that
    /// passes. Each check reads that entry's own data, while UpdateTask lowers the first incomplete
    /// task of the type in list order.
    /// </summary>
    public void CheckNonLevelTask(Almevia.JournalTaskType inTaskType)
    {
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            for (int i = 0; i < m_TargetTasks.Count; ++i)
            {
                if (m_TargetTasks[i].TASK_TYPE == inTaskType)
                {
                    switch (m_TargetTasks[i].TASK_TYPE)
                    {
                        case Almevia.JournalTaskType.eTravelNewPlace:
                            {
                                // Plus one, as in UpdateProgressTask, so having the unlock level
                                // as the progress level is enough. Example: LEVEL_NUMBER 31 with
                                // 30 entries in LevelProgress gives 31 >= 31 and credits the task.
                                int l_PlayerProgressLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
                                int l_WorldUnlockLevel = m_TargetTasks[i].LEVEL_NUMBER;

                                if(l_PlayerProgressLevel >= l_WorldUnlockLevel)
                                {
                                    UpdateTask(Almevia.JournalTaskType.eTravelNewPlace, 1);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eDiscoverChefs:
                            {
                                int l_ChefId = m_TargetTasks[i].CHEF_ID;

                                if (RYChefDetailManager.SharedInstance().IsCharacterUnlocked(l_ChefId))
                                {
                                    UpdateTask(Almevia.JournalTaskType.eDiscoverChefs, 1);
                                }
                                break;
                            }
                        case Almevia.JournalTaskType.eUpgradeChefs:
                            {
                                int l_ChefId = m_TargetTasks[i].CHEF_ID;
                                int l_EvolveLevelToUnlock = m_TargetTasks[i].EVOLVE_LEVEL;
                                int l_UpgradeLevelToUnlock = m_TargetTasks[i].UPGRADE_LEVEL;

                                int l_playerEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((Almevia.ChefType)l_ChefId);
                                int l_playerUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((Almevia.ChefType)l_ChefId);
                                
                                // Compares the evolve level first and the upgrade level only on a
                                // tie. Example: required evolve 2 and upgrade 3; a chef at evolve
                                // 3 and upgrade 0 passes, one at 2 and 3 passes, and one at 2 and
                                // 2 fails.
                                if(l_playerEvolveLevel>l_EvolveLevelToUnlock || (l_playerEvolveLevel== l_EvolveLevelToUnlock && l_playerUpgradeLevel>=l_UpgradeLevelToUnlock))
                                {
                                    UpdateTask(Almevia.JournalTaskType.eUpgradeChefs, 1);
                                }
                                break;
                            }
                       
                    }
                }
            }
        }
    }

    /// <summary>
    /// Credits introduction tasks once the LevelProgress count reaches the task's LEVEL_NUMBER. It
    /// uses the raw count, without the plus one used elsewhere, so LEVEL_NUMBER 12 needs 12
    /// entries, not 11. Every matching entry is checked, with the same first-incomplete rule as
    /// CheckNonLevelTask.
    /// </summary>
    public void CheckIntroductionTask()
    {
        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day))
        {
            int l_Level = RYUserConfigManager.SharedInstance().LevelProgress.Count;
            int l_LevelToComplete = 0;

            for(int i=0;i<m_TargetTasks.Count;++i)
            {
                l_LevelToComplete = m_TargetTasks[i].LEVEL_NUMBER;

                switch (m_TargetTasks[i].TASK_TYPE)
                {
                    case Almevia.JournalTaskType.eRatIntroduction:
                        {
                            if (l_Level >= l_LevelToComplete)
                            {
                                UpdateTask(Almevia.JournalTaskType.eRatIntroduction, 1);
                            }
                            break;
                        }
                    case Almevia.JournalTaskType.eMonsterIntroduction:
                        {
                            if (l_Level >= l_LevelToComplete)
                            {
                                UpdateTask(Almevia.JournalTaskType.eMonsterIntroduction, 1);
                            }
                            break;
                        }
                    case Almevia.JournalTaskType.eTomatoPlantIntro:
                        {
                            if (l_Level >= l_LevelToComplete)
                            {
                                UpdateTask(Almevia.JournalTaskType.eTomatoPlantIntro, 1);
                            }
                            break;
                        }
                    case Almevia.JournalTaskType.eMagicIngredientsIntro:
                        {
                            if (l_Level >= l_LevelToComplete)
                            {
                                UpdateTask(Almevia.JournalTaskType.eMagicIngredientsIntro, 1);
                            }
                            break;
                        }
                    case Almevia.JournalTaskType.ePotalsIntro:
                        {
                            if (l_Level >= l_LevelToComplete)
                            {
                                UpdateTask(Almevia.JournalTaskType.ePotalsIntro, 1);
                            }
                            break;
                        }
                    case Almevia.JournalTaskType.eBreadToasterIntro:
                        {
                            if (l_Level >= l_LevelToComplete)
                            {
                                UpdateTask(Almevia.JournalTaskType.eBreadToasterIntro, 1);
                            }
                            break;
                        }
                    case Almevia.JournalTaskType.ePopcornMachineIntro:
                        {
                            if (l_Level >= l_LevelToComplete)
                            {
                                UpdateTask(Almevia.JournalTaskType.ePopcornMachineIntro, 1);
                            }
                            break;
                        }
                }
            }
        }
    }
    /// <summary>
    /// Resets the newly-cleared state. The list is set to null rather than left empty, so
    /// RECENTLY_CLEARED_TASK reads null afterwards and callers must check for that.
    /// </summary>
    public void JournalShown()
    {
        m_IsTaskCleared = false;
        if (m_RecentlyClearedTask != null) { m_RecentlyClearedTask.Clear(); }
        m_RecentlyClearedTask = null;
    }
    /// <summary>
    /// The getters below index m_TargetTasks by inId, the same position as in m_ProgressTasks. An
    /// index outside the day's task count throws ArgumentOutOfRangeException.
    /// </summary>
    public Almevia.JournalTaskType GetTaskType(int inId)
    {
        return m_TargetTasks[inId].TASK_TYPE;
    }
    public string GetTaskDescription(int inId)
    {
        return m_TargetTasks[inId].DESCRIPTION_KEY;
    }
    /// <summary>
    /// Configured total, returned as text.
    /// </summary>
    public string GetTaskTargetCount(int inId)
    {
        return m_TargetTasks[inId].COUNT.ToString();
    }
    /// <summary>
    /// Amount done, returned as text: the total minus the remaining count. Example: a total of 10
    /// with 4 remaining gives "6".
    /// </summary>
    public string GetTaskProgressCount(int inId)
    {
        return (m_TargetTasks[inId].COUNT - m_ProgressTasks[inId].COUNT).ToString();
    }
    public int GetChefId(int inId)
    {
        return m_TargetTasks[inId].CHEF_ID;
    }
    public List<int> GetRecipeId(int inId)
    {
        return m_TargetTasks[inId].RECIPE_ID;
    }
    public int GetWorldUnlockLevel(int inId)
    {
        return m_TargetTasks[inId].LEVEL_NUMBER;
    }
    /// <summary>
    /// Tests for a remaining count of exactly 0, which both UpdateTask's clamp and ForceUpdateTask
    /// produce; IS_COMPLETE is not read.
    /// </summary>
    public bool IsTaskCleared(int inId)
    {
        bool lReturnVal = false;
        if (m_ProgressTasks[inId].COUNT == 0)
            lReturnVal = true;
        return lReturnVal;
    }
    /// <summary>
    /// True only when m_Day names a configured day and the progress level is past the last level of
    /// day 1. Example: if day 1 ends at level 10, this turns true once LevelProgress has 10
    /// entries, making the progress level 11.
    /// </summary>
    public bool CanShowJournal()
    {
        bool lReturnVal = false;

        int l_AfterDay = 1;
        int l_PlayerProgressLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        // Always day 1, whatever m_Day currently holds.
        int l_EndLevel = RYJournalConfigManager.SharedInstance().GetEndLevelNumber(l_AfterDay);

        if (RYJournalConfigManager.SharedInstance().IsDayPresent(m_Day)
            && l_PlayerProgressLevel > l_EndLevel)
        {
            lReturnVal = true;
        }
        return lReturnVal;
    }
#endregion

    /// <summary>
    /// Touches the flags only on the first play of the current level, when the replay count is
    /// below 1. It scans eCookNewRecipe tasks in order: a task listing the recipe sets both flags
    /// and stops the scan, while each such task that does not list it clears them. The result is
    /// true if any such task lists the recipe and false otherwise. With no eCookNewRecipe task, or
    /// on a replay, the previous values remain.
    /// </summary>
    public void CheckIfDishIsNew(int inRecipeId)
    {
        int l_ReplayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        if (l_ReplayCount < 1)
        {
            for (int i = 0; i < m_TargetTasks.Count; ++i)
            {
                if (m_TargetTasks[i].TASK_TYPE == Almevia.JournalTaskType.eCookNewRecipe)
                {
                    List<int> lRecipeList = m_TargetTasks[i].RECIPE_ID;
                    if (lRecipeList != null && lRecipeList.Count > 0 && lRecipeList.Contains(inRecipeId))
                    {
                        m_NewDishCooked = true;
                        m_NewDishAvailable = true;
                        break;
                    }
                    m_NewDishCooked = false;
                    m_NewDishAvailable = false;
                }
            }
        }
    }

    /// <summary>
    /// Does nothing unless the journal is enabled in configuration. On the first journal opening,
    /// or when forced, the stored day is reset to 1 and the check path of SetJournalDay walks
    /// forward to the day holding the progress level. Otherwise the stored day is loaded and
    /// confirmed without moving. The calls go through SharedInstance, so they act on the singleton.
    /// </summary>
    public void JournalSetup(bool isForceSetup = false)
    {
        if (RYConfigManager.SharedInstance().IsJournalEnabled())
        {
            if (!isForceSetup)
            {
                if (RYUserConfigManager.SharedInstance().ChefJournalOpenFirstTime())
                {
                    RYUserConfigManager.SharedInstance().SetChefJournalDay(1);
                    SharedInstance().SetJournalDay(true);
                }
                else
                {
                    SharedInstance().SetJournalDay();
                }
            }
            else
            {
                RYUserConfigManager.SharedInstance().SetChefJournalDay(1);
                SharedInstance().SetJournalDay(true);
            }
        }
    }

    /// <summary>
    /// Has no early exit, so with several tasks of the type the result reflects the last one in
    /// list order; it returns false when the type is absent. It reads IS_COMPLETE, so tasks zeroed
    /// by ForceUpdateTask still count as incomplete, and it needs a confirmed day because
    /// m_ProgressTasks is null before one.
    /// </summary>
    public bool IsTaskInDayInCompleted(Almevia.JournalTaskType inTaskType)
    {
        bool lReturnVal = false;
        for (int i = 0; i < m_ProgressTasks.Count; ++i)
        {
            if (m_ProgressTasks[i].TASK_TYPE == inTaskType)
            {
                lReturnVal = !m_ProgressTasks[i].IS_COMPLETE;
            }
        }

        return lReturnVal;
    }
}
