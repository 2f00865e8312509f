using System;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using MiniJSON;
using UnityEngine;
using UnityEngine.Purchasing;

// The game's subscription packs. The pack is the one in the player's saved subscription info (saved at purchase or
// synced from another device); it counts only while the store owns its product, and is active until it runs out.
public class RYSubscriptionManager
{
    public class SubscriptionPackInfo
    {
        public string PRODUCT_ID { get; private set; }
        public SubscriptionPackType PACK_TYPE { get; private set; }
        public string PACK_NAME { get; private set; }
        public ChefType CHEF_AVAILABLE_TYPE { get; private set; }
        public float HEART_REFIL_PERCNT { get; private set; }
        public int HEART_EXTRA_CAPACITY { get; private set; }
        public int DIALY_EXTRA_SPIN { get; private set; }
        public int DIALY_GOLD { get; private set; }
        public DateTime EXPIRY_DATE { get; private set; }
        public DateTime FREE_TRIAL_END_DATE { get; private set; }
        public DateTime CANCELATION_DATE { get; private set; }

        // Dates are Unix seconds; a missing one reads as the Unix epoch.
        public SubscriptionPackInfo(Dictionary<string, object> inInfo)
        {
            PRODUCT_ID = Get(inInfo, "product_id", string.Empty).ToString();
            PACK_TYPE = (SubscriptionPackType)Convert.ToInt32(Get(inInfo, "pack_type", 0));
            PACK_NAME = Get(inInfo, "pack_name", string.Empty).ToString();
            CHEF_AVAILABLE_TYPE = (ChefType)Convert.ToInt32(Get(inInfo, "chef", 0));
            HEART_REFIL_PERCNT = Convert.ToSingle(Get(inInfo, "heart_refill_percent", 1));
            HEART_EXTRA_CAPACITY = Convert.ToInt32(Get(inInfo, "heart_extra_capacity", 0));
            DIALY_EXTRA_SPIN = Convert.ToInt32(Get(inInfo, "daily_extra_spin", 0));
            DIALY_GOLD = Convert.ToInt32(Get(inInfo, "daily_gold", 0));
            EXPIRY_DATE = DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(Get(inInfo, "expiry", 0))).UtcDateTime;
            FREE_TRIAL_END_DATE = DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(Get(inInfo, "free_trial_end", 0))).UtcDateTime;
            CANCELATION_DATE = DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(Get(inInfo, "cancelled", 0))).UtcDateTime;
        }

        static object Get(Dictionary<string, object> inInfo, string inKey, object inDefault)
        {
            return inInfo.ContainsKey(inKey) && inInfo[inKey] != null ? inInfo[inKey] : inDefault;
        }
    }

    static RYSubscriptionManager mGlobalRef;

    SubscriptionPackInfo mPackInfo;
    bool mIsInitialized;

    public static RYSubscriptionManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYSubscriptionManager();
            mGlobalRef.InitializeSubscriptionAfterSync();
        }
        return mGlobalRef;
    }

    // Reads the pack from the saved subscription info; a pack the store does not own is dropped. Tells the screens the
    // store is initialised, that the subscription became active (only when the store owns it) and how long a free trial has left.
    public void InitializeSubscriptionAfterSync()
    {
        bool wasActive = IS_SUBCRIPTION_ACTIVE;
        Dictionary<string, object> info = RYUserConfigManager.SharedInstance().GetSubscriptionInfo();
        mPackInfo = null;
        if (info != null)
        {
            SubscriptionPackInfo pack = new SubscriptionPackInfo(info);
            if (UnityPurchasing.IsOwned(pack.PRODUCT_ID))
            {
                mPackInfo = pack;
            }
        }
        mIsInitialized = true;
        GameEventManager.Instance.onEventSubscriptionInitialized();
        if (IS_SUBCRIPTION_ACTIVE && !wasActive)
        {
            GameEventManager.Instance.onEventSubscriptionActivated(true);
        }
        if (HAS_FREE_TRIAL)
        {
            GameEventManager.Instance.onSubscriptionFreeTrialTimerLevelMap(RYUtilities.timeDisplaySubscriptionWithDHM(mPackInfo.FREE_TRIAL_END_DATE - DateTime.UtcNow));
        }
        else if (mPackInfo != null)
        {
            GameEventManager.Instance.onSubscriptionFreeTrialTimerFinished();
        }
    }

    public void SetupSubscriptionFromPreviousDevice(Action<bool> inCallback)
    {
        InitializeSubscriptionAfterSync();
        inCallback(IS_SUBCRIPTION_ACTIVE);
    }

    public bool IS_SUB_INITIALIZED
    {
        get { return mIsInitialized; }
    }

    // The player's pack, active or run out; null when the store owns none.
    public SubscriptionPackInfo CURRENT_SBCPTN_INFO
    {
        get { return mPackInfo; }
    }

    public bool IS_SUBCRIPTION_ACTIVE
    {
        get { return mPackInfo != null && DateTime.UtcNow < mPackInfo.EXPIRY_DATE; }
    }

    public bool HAS_FREE_TRIAL
    {
        get { return IS_SUBCRIPTION_ACTIVE && DateTime.UtcNow < mPackInfo.FREE_TRIAL_END_DATE; }
    }

    public bool IS_TERMSCONDITIONS_ACEPTED
    {
        get { return PlayerPrefs.GetInt("sub_terms_accepted", 0) == 1; }
        set { PlayerPrefs.SetInt("sub_terms_accepted", value ? 1 : 0); }
    }

    public double GetFreeTrialEndDateInSeconds()
    {
        return HAS_FREE_TRIAL ? (mPackInfo.FREE_TRIAL_END_DATE - DateTime.UtcNow).TotalSeconds : 0;
    }

    public Dictionary<string, DateTime> GetSubCancelationDate()
    {
        Dictionary<string, DateTime> dates = new Dictionary<string, DateTime>();
        if (mPackInfo != null)
        {
            dates["expireDate"] = mPackInfo.EXPIRY_DATE;
            dates["cancelationDate"] = mPackInfo.CANCELATION_DATE;
        }
        return dates;
    }

    // The gold an active pack gives each day.
    public int GoldAwardCountForCurrentDay()
    {
        return IS_SUBCRIPTION_ACTIVE ? mPackInfo.DIALY_GOLD : 0;
    }

    // The localisation keys of the terms, from the subscription config.
    public List<object> GetSubscriptionTermsAndCondition()
    {
        return GetFromConfig("terms_and_conditions");
    }

    // The packs on sale, from the subscription config: each with its product id, name key, price and days.
    public List<object> GetSubscriptionPacks()
    {
        return GetFromConfig("packs");
    }

    List<object> GetFromConfig(string inKey)
    {
        Dictionary<string, object> config = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYSubscription)) as Dictionary<string, object>;
        return config != null && config.ContainsKey(inKey) ? config[inKey] as List<object> : null;
    }

    // Asks the player to sign in so the pack is kept with their progress.
    public void DisplaySubscriptionLoginDialogue()
    {
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 1);
    }

    // Each prompt below is shown once per pack date: the date it was shown for is kept.
    public bool CanShowSubscriptionExpiredUI()
    {
        return mPackInfo != null && DateTime.UtcNow >= mPackInfo.EXPIRY_DATE && mPackInfo.FREE_TRIAL_END_DATE < mPackInfo.EXPIRY_DATE
            && ShowOnce("sub_expired_shown", mPackInfo.EXPIRY_DATE);
    }

    public bool CanShowFreeTrialExpiredUI()
    {
        return mPackInfo != null && DateTime.UtcNow >= mPackInfo.FREE_TRIAL_END_DATE && mPackInfo.FREE_TRIAL_END_DATE >= mPackInfo.EXPIRY_DATE
            && ShowOnce("sub_trial_expired_shown", mPackInfo.FREE_TRIAL_END_DATE);
    }

    // A renewal moves the expiry date on from the one the player last saw.
    public bool CanShowSubscriptnAutoRenewUI()
    {
        if (!IS_SUBCRIPTION_ACTIVE)
        {
            return false;
        }
        string seen = PlayerPrefs.GetString("sub_renew_seen", string.Empty);
        return ShowOnce("sub_renew_seen", mPackInfo.EXPIRY_DATE) && seen.Length > 0;
    }

    bool ShowOnce(string inKey, DateTime inDate)
    {
        string date = inDate.Ticks.ToString();
        if (PlayerPrefs.GetString(inKey, string.Empty) == date)
        {
            return false;
        }
        PlayerPrefs.SetString(inKey, date);
        return true;
    }
}
