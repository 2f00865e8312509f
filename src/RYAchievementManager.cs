/*
 * Tracks the player's progress toward each achievement and counts how many of its config stages
 * have been reached. Each public check method hands a progress value to UpdateProgress.
 * UpdateProgress stores it in the shared per-achievement entry from RYUserConfigManager, recounts
 * the leading run of reached stages, shows a banner for each stage newly reached and saves.
 * Entries are created with zeroed fields on first access, so reads always find all three keys.
 * Claiming moves the claimed count, and the gap between achieved and claimed gives the unclaimed
 * rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

/// <summary>
/// Achievements: each has stages (achievement config) with a target count. The player's progress
/// per achievement is kept in RYUserConfigManager.AchievementProgress as {"progress", "achieved",
/// "claimed"} under the achievement's number; reaching a stage shows the achievement banner, and the
/// stage's reward is claimed on the achievements screen.
/// </summary>
public class RYAchievementManager
{
    private static RYAchievementManager mGlobalRef;

    public static RYAchievementManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYAchievementManager();
        }
        return mGlobalRef;
    }

    private Dictionary<string, object> GetEntry(AchievementId inId)
    {
        Dictionary<string, object> progress = RYUserConfigManager.SharedInstance().AchievementProgress;
        string key = ((int)inId).ToString();
        Dictionary<string, object> entry = progress.ContainsKey(key) ? progress[key] as Dictionary<string, object> : null;
        if (entry == null)
        {
            // A missing or non-dictionary entry is replaced by zeroed values and stored back into
            // the shared progress.
            entry = new Dictionary<string, object>() { { "progress", 0 }, { "achieved", 0 }, { "claimed", 0 } };
            progress[key] = entry;
        }
        return entry;
    }

    private int GetValue(AchievementId inId, string inKey)
    {
        return Convert.ToInt32(GetEntry(inId)[inKey]);
    }

    private List<object> GetStages(AchievementId inId)
    {
        // With no stage list in the config the achievement gets an empty list, so no stage of it
        // is ever counted as reached.
        return RYAchievementDetailManager.SharedInstance().GetServerData((int)inId, AchivementParam.eAchivementTotalStages) as List<object> ?? new List<object>();
    }

    private int GetStageValue(object inStage, AchivementStageParam inParam)
    {
        // A missing stage value comes back null, which Convert.ToInt32 turns into 0, so such a
        // target is met by any progress of zero or more.
        return Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(inStage as Dictionary<string, object>, inParam));
    }

    /// <summary>
    /// Stores the new progress and counts the stages reached; each newly reached stage shows its
    /// banner unless inSilent.
    /// </summary>
    private void UpdateProgress(AchievementId inId, int inProgress, bool inSilent = false)
    {
        Dictionary<string, object> entry = GetEntry(inId);
        entry["progress"] = inProgress;
        List<object> stages = GetStages(inId);
        int achieved = 0;
        // Counting stops at the first unmet stage, so a later stage is not counted even if its
        // target is met; with targets 10, 25, 50 and progress 30, achieved becomes 2.
        while (achieved < stages.Count && IsStageReached(inId, stages[achieved], inProgress))
        {
            achieved++;
        }
        int before = Convert.ToInt32(entry["achieved"]);
        // The stored achieved count only rises; a lower progress leaves it unchanged.
        if (achieved > before)
        {
            entry["achieved"] = achieved;
            // Banners go out for the stages from the old count up to the new one, and none when
            // silent or when the interface manager is null; the new count is stored either way.
            for (int i = before; i < achieved && !inSilent && RYUserInterfaceManager.SharedInstance() != null; i++)
            {
                AchievedPanelDataStruct panel = new AchievedPanelDataStruct();
                panel.achievementId = inId;
                panel.TitleKey = RYAchievementDetailManager.SharedInstance().GetServerStageData(stages[i] as Dictionary<string, object>, AchivementStageParam.eAchivementName).ToString();
                RYUserInterfaceManager.SharedInstance().DisplayAchievementPanel(panel);
            }
        }
        // Saves on every call, even when no stage changed, since the progress value was rewritten.
        RYUserConfigManager.SharedInstance().SaveUpdatedAchievementProgress();
    }

    private bool IsStageReached(AchievementId inId, object inStage, int inProgress)
    {
        int target = GetStageValue(inStage, AchivementStageParam.eAchivementTargetCount);
        if (inId == AchievementId.eUpgrade_x_chefsTo_lvl_y)
        {
            // For the chef-upgrade achievement the stored progress is ignored: the stage is met
            // when target-count chefs have reached the stage's other target level.
            return getChefUpgradeCurrentProgress(target, GetStageValue(inStage, AchivementStageParam.eAchivementOtherTargetCount)) >= target;
        }
        return inProgress >= target;
    }

    public int GetAchievementCurrentProgress(AchievementId inId)
    {
        return GetValue(inId, "progress");
    }

    public AchievedAndClaimedStruct GetAchievedAndClaimedCount(AchievementId inId)
    {
        AchievedAndClaimedStruct counts = new AchievedAndClaimedStruct();
        counts.AchievedCountPerAchievement = GetValue(inId, "achieved");
        counts.ClaimedCountPerAchievement = GetValue(inId, "claimed");
        return counts;
    }

    /// <summary>
    /// Marks stage inStageIndex (0 based) claimed or not.
    /// </summary>
    public void SetClaimStatus(AchievementId inId, int inStageIndex, bool inClaimed)
    {
        // Claiming raises the count to at least the stage number, e.g. index 2 gives 3; unclaiming
        // sets it to the index, so that stage and every later one count as unclaimed.
        GetEntry(inId)["claimed"] = inClaimed ? Math.Max(GetValue(inId, "claimed"), inStageIndex + 1) : inStageIndex;
        RYUserConfigManager.SharedInstance().SaveUpdatedAchievementProgress();
    }

    /// <summary>
    /// Stages reached whose reward is not claimed yet, over all achievements.
    /// </summary>
    public int GetUnClaimedCount()
    {
        int count = 0;
        foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
        {
            // Clamped at zero so an entry with more claimed than achieved takes nothing from the
            // total.
            count += Math.Max(0, GetValue(id, "achieved") - GetValue(id, "claimed"));
        }
        return count;
    }

    /// <summary>
    /// How many chefs are upgraded to at least inUpgradeLevel, up to inChefCount.
    /// </summary>
    public int getChefUpgradeCurrentProgress(int inChefCount, int inUpgradeLevel)
    {
        int count = 0;
        foreach (ChefType chef in Enum.GetValues(typeof(ChefType)))
        {
            // The eNone value is skipped; with 5 chefs at the level and inChefCount 3 the result
            // is 3.
            if (chef != ChefType.eNone && RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(chef) >= inUpgradeLevel)
            {
                count++;
            }
        }
        return Math.Min(count, inChefCount);
    }

    public Sprite GetAchievementGoalSprite(AchievementId inId)
    {
        Texture2D texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eAchievementsAssetBundle, "achievement_" + (int)inId + ".png") as Texture2D;
        return texture == null ? null : Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
    }

    /// <summary>
    /// Updates the achievements whose name contains inNamePart (the level unlocks, the share one).
    /// </summary>
    private void UpdateProgressByName(string inNamePart, int inProgress, bool inSilent = false)
    {
        foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
        {
            // Matches by enum name, so every achievement whose name holds the text gets the same
            // progress value.
            if (id.ToString().Contains(inNamePart))
            {
                UpdateProgress(id, inProgress, inSilent);
            }
        }
    }

    public void AchievementCheckAfterLevelCompleate(int inBadgeCount)
    {
        UpdateProgress(AchievementId.eEarn_Badges_x, inBadgeCount);
        UpdateProgressByName("UnlockLevel", RYUserConfigManager.SharedInstance().LevelProgress.Count + 1);
    }

    public void AchievementCheckAfterChefUpgrade()
    {
        // Passes the stored progress back unchanged; what matters is the recount, which for this
        // achievement reads the current chef levels.
        UpdateProgress(AchievementId.eUpgrade_x_chefsTo_lvl_y, GetAchievementCurrentProgress(AchievementId.eUpgrade_x_chefsTo_lvl_y));
    }

    public void AchievementCheckForDishCompleate(int inCount)
    {
        UpdateProgress(AchievementId.eComplete_Dishes_x, inCount);
    }

    public void AchievementCheckForChocolatesCollect(int inCount)
    {
        UpdateProgress(AchievementId.eCollect_Chocolates_x, inCount);
    }

    public void AchievementCheckForChefsKitchenEvenComplete(int inCount)
    {
        UpdateProgress(AchievementId.eComplete_Chefs_Kitchen_Event_x, inCount);
    }

    public void AchievementCheckForAnnouncementPostLikes(int inCount)
    {
        UpdateProgress(AchievementId.eLikeAnnouncementPost, inCount);
    }

    public void AchievementCheckForShareWithFriends(int inCount)
    {
        UpdateProgressByName("Share", inCount);
    }

    /// <summary>
    /// Counts the reached stages of every achievement again from the stored progress.
    /// </summary>
    public void AchievementCheckForAllAchivements()
    {
        CheckAll(false);
    }

    /// <summary>
    /// After progress came from the server: recounts every achievement without banners.
    /// </summary>
    public void UpdateAchievementData()
    {
        CheckAll(true);
    }

    private void CheckAll(bool inSilent)
    {
        foreach (AchievementId id in Enum.GetValues(typeof(AchievementId)))
        {
            UpdateProgress(id, GetAchievementCurrentProgress(id), inSilent);
        }
        // Runs after the loop, so the unlock achievements end with the level count even though the
        // loop just rewrote them with their stored progress.
        UpdateProgressByName("UnlockLevel", RYUserConfigManager.SharedInstance().LevelProgress.Count + 1, inSilent);
    }
}
