using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using MiniJSON;

/// <summary>
/// Gift boxes on the level map. gift_config lists the fixed gifts per level ("levels": {"12": [0]}
/// with GiftType values), what a gift of each type gives ("rewards": {"1": {"6": 100}}, GiftType value:
/// AppleWatchRewardType value: count) and the timed gift: from "timed_gift_start_level" on, a timed gift
/// appears on the player's current level every "timed_gift_minutes"; claiming it starts the wait again.
/// </summary>
public class RYGiftManager
{
    private static RYGiftManager mGlobalRef;

    private Dictionary<string, object> mGiftConfig;

    private RYGiftManager()
    {
        mGiftConfig = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYGiftConfig)) as Dictionary<string, object>;
        if (mGiftConfig == null)
        {
            mGiftConfig = new Dictionary<string, object>();
        }
    }

    public static RYGiftManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYGiftManager();
        }
        return mGlobalRef;
    }

    private int GetConfigInt(string inKey)
    {
        return mGiftConfig.ContainsKey(inKey) ? Convert.ToInt32(mGiftConfig[inKey]) : 0;
    }

    private DateTime Now
    {
        get
        {
            return PlayerPrefs.HasKey("current_time_new") ? new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new"))) : DateTime.Now;
        }
    }

    /// <summary>
    /// The level the timed gift sits on, or -1 while the player waits for it.
    /// </summary>
    public int LAST_GIFT_LEVEL
    {
        get { return PlayerPrefs.GetInt("timed_gift_level", -1); }
    }

    /// <summary>
    /// Time left until the next timed gift.
    /// </summary>
    public TimeSpan GIFT_TIMER
    {
        get
        {
            if (!PlayerPrefs.HasKey("timed_gift_start"))
            {
                return TimeSpan.Zero;
            }
            DateTime due = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("timed_gift_start"))).AddMinutes(GetConfigInt("timed_gift_minutes"));
            TimeSpan left = due - Now;
            return left.Ticks > 0 ? left : TimeSpan.Zero;
        }
    }

    /// <summary>
    /// Moves the timed gift along: a claimed one starts the wait again, and at the end of the wait
    /// the gift is placed on the current level.
    /// </summary>
    public bool IsTimedGiftBoxIsAvailable()
    {
        int currentLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        if (!mGiftConfig.ContainsKey("timed_gift_start_level") || currentLevel < GetConfigInt("timed_gift_start_level"))
        {
            return false;
        }
        int giftLevel = LAST_GIFT_LEVEL;
        if (giftLevel != -1 && RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(GiftType.eTimedGift, giftLevel))
        {
            giftLevel = -1;
            PlayerPrefs.SetInt("timed_gift_level", -1);
            PlayerPrefs.DeleteKey("timed_gift_start");
        }
        if (giftLevel == -1)
        {
            if (!PlayerPrefs.HasKey("timed_gift_start"))
            {
                PlayerPrefs.SetString("timed_gift_start", Now.Ticks.ToString());
                ScheduleLocalNotificationForGiftBox();
            }
            if (GIFT_TIMER.Ticks > 0 || RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(GiftType.eTimedGift, currentLevel))
            {
                return false;
            }
            PlayerPrefs.SetInt("timed_gift_level", currentLevel);
            GameEventManager.Instance.onEventTimerGiftSystemStarted();
        }
        return true;
    }

    /// <summary>
    /// The unclaimed gifts on inLevel; a timed gift there comes first.
    /// </summary>
    public List<GiftType> getGiftBoxesForLevel(int inLevel)
    {
        List<GiftType> gifts = new List<GiftType>();
        if (inLevel == LAST_GIFT_LEVEL && IsTimedGiftBoxIsAvailable())
        {
            gifts.Add(GiftType.eTimedGift);
        }
        Dictionary<string, object> levels = mGiftConfig.ContainsKey("levels") ? mGiftConfig["levels"] as Dictionary<string, object> : null;
        if (levels != null && levels.ContainsKey(inLevel.ToString()))
        {
            foreach (object gift in levels[inLevel.ToString()] as List<object>)
            {
                GiftType type = (GiftType)Convert.ToInt32(gift);
                if (!gifts.Contains(type) && !RYUserConfigManager.SharedInstance().isGiftClaimedForLevel(type, inLevel))
                {
                    gifts.Add(type);
                }
            }
        }
        return gifts;
    }

    /// <summary>
    /// What a gift of inType gives (AppleWatchRewardType value: count), or null.
    /// </summary>
    public Dictionary<string, object> GetGiftRewards(GiftType inType)
    {
        Dictionary<string, object> rewards = mGiftConfig.ContainsKey("rewards") ? mGiftConfig["rewards"] as Dictionary<string, object> : null;
        string type = ((int)inType).ToString();
        return rewards != null && rewards.ContainsKey(type) ? rewards[type] as Dictionary<string, object> : null;
    }

    public void ScheduleLocalNotificationForGiftBox()
    {
        int seconds = (int)GIFT_TIMER.TotalSeconds;
        if (seconds > 0)
        {
            RYLocalNotificationManager.SharedInstance().ScheduleLocalNoftificationForTimerGift(
                RYLocalizationManager.SharedInstance().getLocalizedString("timed_gift_notif_title"),
                RYLocalizationManager.SharedInstance().getLocalizedString("timed_gift_notif_desc"), seconds);
        }
    }
}
