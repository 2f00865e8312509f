using UnityEngine;
using System;

public class RYLocalNotificationManager : MonoBehaviour
{
    #region for ios
    #if UNITY_IOS && !UNITY_EDITOR
    [System.Runtime.InteropServices.DllImport ("__Internal")]
    private static extern int _getIntUserDefaultValue (string key);
    [System.Runtime.InteropServices.DllImport ("__Internal")]
    private static extern void _setIntUserDefaultValue (string key, int value);
    #endif
    #endregion 
    private static RYLocalNotificationManager s_globalRef = null;
    public enum AndroidLocalNotification
    {
        eLocalNotificationEnergyFill = 1,
        eLocalNotificationRetentionDay1 = 2,
        eLocalNotificationRetentionDay2 = 3,
        eLocalNotificationRetentionDay3 = 4,
        eLocalNotificationAfterShower = 5,
        eLocalNotificationAfterFirstHeartFill = 6,
        eLocalNotificationOfferStarterPackExpire50 = 8,
        eLocalNotificationOfferStarterPackExpire25 = 10,
        eLocalNotificationTimerGift = 12,
        eLocalNotificationForSpecialEventForRemainingsNHoursDisplay = 13,
        eLocalNotificationForSpecialEventHeart = 14,
        eLocalNotificationAfterFirstHeartFillForSpecialEvent = 15,
        eLocalNotificationForLevelInCompleteReminder = 17,
        eLocalNotificationForRewardedNotif = 18,
        eLocalNotificationForJournalNotification = 19,
        eLocalNotificationForAchievementNotif = 20,
        eLocalNotificationForSubFreeTrialExpire = 21,
        eLocalNotificationForSubDurationExpire = 22,
        eLocalNotificationForSubRenew = 23,
        eLocalNotificationForSpecialOfferLastNhours = 24,
        eLocalNotificationForSpecialEventEndLast25 = 25,
        eLocalNotificationForDailyLoginBonus = 26
    }

    private NNAndroidLocalNotificationPlugin mLocalNotificationPlugin;
    private float mYellowMidPriorityNotificationDelayOffset = 0;
    private float mBlueLowPriorityNotificationDelayOffset = 0;
    private bool mHasScheduledMandatoryNotifications = false;
    private long mLastMandatoryNotificationDelayTime = 0;
    //priority elements are will be set here
    private System.Collections.Generic.List<AndroidLocalNotification> mGreenLabeledLocalNotifications = new System.Collections.Generic.List<AndroidLocalNotification>()
        {
        AndroidLocalNotification.eLocalNotificationEnergyFill,
        AndroidLocalNotification.eLocalNotificationAfterFirstHeartFill,
        AndroidLocalNotification.eLocalNotificationForSubFreeTrialExpire,
        AndroidLocalNotification.eLocalNotificationForSubDurationExpire,
        AndroidLocalNotification.eLocalNotificationForSubRenew,
        AndroidLocalNotification.eLocalNotificationForRewardedNotif,
        AndroidLocalNotification.eLocalNotificationForAchievementNotif,
        AndroidLocalNotification.eLocalNotificationForSpecialEventHeart,
        AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire50,
        AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire25,
        AndroidLocalNotification.eLocalNotificationForSpecialOfferLastNhours,
        AndroidLocalNotification.eLocalNotificationForSpecialEventForRemainingsNHoursDisplay,
        AndroidLocalNotification.eLocalNotificationForSpecialEventEndLast25,
        AndroidLocalNotification.eLocalNotificationAfterFirstHeartFillForSpecialEvent,
        AndroidLocalNotification.eLocalNotificationForDailyLoginBonus
    };

    private System.Collections.Generic.List<AndroidLocalNotification> mYellowLabeledLocalNotifications = new System.Collections.Generic.List<AndroidLocalNotification>();

    private System.Collections.Generic.List<AndroidLocalNotification> mBlueLabeledLocalNotifications = new System.Collections.Generic.List<AndroidLocalNotification>()
        {
        AndroidLocalNotification.eLocalNotificationRetentionDay1,
        AndroidLocalNotification.eLocalNotificationRetentionDay2,
        AndroidLocalNotification.eLocalNotificationRetentionDay3,
        AndroidLocalNotification.eLocalNotificationAfterShower,
        AndroidLocalNotification.eLocalNotificationForLevelInCompleteReminder,
        AndroidLocalNotification.eLocalNotificationForJournalNotification,
        AndroidLocalNotification.eLocalNotificationTimerGift,
        };

    void Awake()
    {
        s_globalRef = this;
        mLocalNotificationPlugin = NNAndroidLocalNotificationPlugin.SharedInstance();
        ClearAllLocalNotifications("RYLocalNotificationManager : Awake");
        CheckForLaunchNotification();
        mYellowMidPriorityNotificationDelayOffset = RYConfigManager.SharedInstance().GetTimeOffsetForYellowLabeledNotifications();
        mBlueLowPriorityNotificationDelayOffset = RYConfigManager.SharedInstance().GetTimeOffsetForBlueLabeledNotifications();
    }

    void OnEnable()
    {
        mLocalNotificationPlugin.OnGameLaunchedByNotification -= OnGameLaunchedByNotification;
        mLocalNotificationPlugin.OnGameLaunchedByNotification += OnGameLaunchedByNotification;
    }

    void OnDisable()
    {
        mLocalNotificationPlugin.OnGameLaunchedByNotification -= OnGameLaunchedByNotification;
    }

    public void OnGameLaunchedByNotification(int inNotificationID)
    {
        if (inNotificationID > 0)
        {
            RYAlmeviaExtraDataHolderManager.SharedInstance().GAME_LAUNCH_NOTIFICATION_ID = inNotificationID;
            RYAnalyticsEventManager.SharedInstance().TriggerLaunchByNotification(inNotificationID);
        }
    }

    public static RYLocalNotificationManager SharedInstance()
    {
        if (s_globalRef == null)
        {
            GameObject objParent = RYUtilityManagerController.GetController();
            GameObject objShowPopup = new GameObject("RYLocalNotificationManager");
            objShowPopup.transform.SetParent(objParent.transform);

            s_globalRef = objShowPopup.AddComponent<RYLocalNotificationManager>();
        }

        return s_globalRef;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {

        }
        else
        {
            CheckForLaunchNotification();
            ClearAllLocalNotifications("RYLocalNotificationManager : OnApplicationPause");
            CancelAllNotification("RYLocalNotificationManager :OnApplicationPause ");
            RYAlmeviaExtraDataHolderManager.SharedInstance().CreditGiftThroungRewardNotif(true);
        }
    }

    public void ClearAllLocalNotifications(string location)
    {
        mLocalNotificationPlugin.CancelAllShownNotification();
    }

    public void CancelAllNotification(string location)
    {
        foreach (AndroidLocalNotification lNotification in System.Enum.GetValues(typeof(AndroidLocalNotification)))
        {
            CancelNotification((int)lNotification);
        }

        //For Rewarded NOtifications
        int lDayRewardedNotif = PlayerPrefs.GetInt("Analytics_reward_LN_Day", 0);
        System.Collections.Generic.List<LocalNotificationDataGeneric> lTempRewardData = RYLocalNotificationDetails.SharedInstance().GetDataRewardedDataFor(lDayRewardedNotif);
        if (lTempRewardData != null && lTempRewardData.Count > 0)
        {
            for (int i = 0; i < lTempRewardData.Count; i++)
            {
                CancelNotification(lTempRewardData[i].m_notifId);
            }
        }

        //For Journal Notification
        int lJournalDay = RYJournalManager.SharedInstance().JOURNAL_DAY;
        System.Collections.Generic.List<LocalNotificationDataGeneric> lTempJournalData = RYLocalNotificationDetails.SharedInstance().GetDataJournalDataFor(lJournalDay);
        if (lTempJournalData != null && lTempJournalData.Count > 0)
        {
            for (int i = 0; i < lTempJournalData.Count; i++)
            {
                CancelNotification(lTempJournalData[i].m_notifId);
            }
        }

        //For Achievement Notification
        System.Collections.Generic.List<LocalNotificationDataGeneric> lTempAchievementData = RYLocalNotificationDetails.SharedInstance().GetDataAchievementData();
        if (lTempAchievementData != null && lTempAchievementData.Count > 0)
        {
            for (int i = 0; i < lTempAchievementData.Count; i++)
            {
                CancelNotification(lTempAchievementData[i].m_notifId);
            }
        }
    }

    long GetPriorityBasedDelay(AndroidLocalNotification inType)
    {
        long lTimeInSeconds = 0;

        if (mGreenLabeledLocalNotifications.Contains(inType))
        {

        }
        else if (mYellowLabeledLocalNotifications.Contains(inType))
        {
            lTimeInSeconds = mHasScheduledMandatoryNotifications ? (long)(mYellowMidPriorityNotificationDelayOffset * 60f) : 0;
            lTimeInSeconds += mLastMandatoryNotificationDelayTime;
        }
        else if (mBlueLabeledLocalNotifications.Contains(inType))
        {
            lTimeInSeconds = mHasScheduledMandatoryNotifications ? (long)(mBlueLowPriorityNotificationDelayOffset * 60f) : 0;
        }
        return lTimeInSeconds;
    }

    void ScheduleLocalNotificationByPriority()
    {
        mHasScheduledMandatoryNotifications = false;
        ClearAllLocalNotifications("Befor scedule");
        mLastMandatoryNotificationDelayTime = 0;
        //Highest
        int lIndex = 0;
        for (lIndex = 0; lIndex < mGreenLabeledLocalNotifications.Count; lIndex++)
        {
            TriggerNotificationById(mGreenLabeledLocalNotifications[lIndex]);
        }

        //Medium
        for (lIndex = 0; lIndex < mYellowLabeledLocalNotifications.Count; lIndex++)
        {
            TriggerNotificationById(mYellowLabeledLocalNotifications[lIndex]);
        }

        //Lowest
        for (lIndex = 0; lIndex < mBlueLabeledLocalNotifications.Count; lIndex++)
        {
            TriggerNotificationById(mBlueLabeledLocalNotifications[lIndex]);
        }
    }
    void UpdateLastMandatoryNotificationTime(long inTime)
    {
        if (mLastMandatoryNotificationDelayTime < inTime)
        {
            mLastMandatoryNotificationDelayTime = inTime;
        }
    }
    void TriggerNotificationById(AndroidLocalNotification inID)
    {
        switch (inID)
        {
            case AndroidLocalNotification.eLocalNotificationEnergyFill:
                {
                    ScheduleLocalNotificationForEnergy();
                }
                break;

            case AndroidLocalNotification.eLocalNotificationRetentionDay1:
                {
                    ScheduleLocalNotificationForRetention();
                }
                break;

            case AndroidLocalNotification.eLocalNotificationAfterShower:
                {
                    ScheduleLocalNotificationAfterMin();
                }
                break;

            case AndroidLocalNotification.eLocalNotificationAfterFirstHeartFill:
                {
                    ScheduleLocalNotificationForFirstFillEnergy();
                }
                break;
            case AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire50:
                {
                }
                break;
            case AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire25:
                {
                }
                break;
            case AndroidLocalNotification.eLocalNotificationForLevelInCompleteReminder:
                {
                    SceduleLocalNotificationForLevelInCompleteReminder();
                }
                break;
            case AndroidLocalNotification.eLocalNotificationAfterFirstHeartFillForSpecialEvent:
                {
                }
                break;
            case AndroidLocalNotification.eLocalNotificationForSpecialEventEndLast25:
                {
                    if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_TIMER_RUNNING)
                    {
                        ScheduleLocalNotificationForSpecialEventsForRemainingsLastNHours();
                        ScheduleLocalNotificationForSpecialEventsLast25();
                    }
                }
                break;
            case AndroidLocalNotification.eLocalNotificationForSpecialOfferLastNhours:
                {
                    ScheduleLocalNotificationForSpecialOfferPackLastNHour();
                }
                break;
            case AndroidLocalNotification.eLocalNotificationForSubRenew:
                {
                    ScheduleSubscriptionNotification();
                }
                break;

            case AndroidLocalNotification.eLocalNotificationForAchievementNotif:
                {
                    ScheduleLocalNotificationForAchievementNotif();
                }
                break;
            case AndroidLocalNotification.eLocalNotificationForJournalNotification:
                {
                    ScheduleLocalNotificationForJournalNotif();
                }
                break;
            case AndroidLocalNotification.eLocalNotificationForRewardedNotif:
                {
                    ScheduleLocalNotificationForRewardedNotif();
                }
                break;
            case AndroidLocalNotification.eLocalNotificationTimerGift:
                {
                    RYGiftManager.SharedInstance().ScheduleLocalNotificationForGiftBox();
                }
                break;
            case AndroidLocalNotification.eLocalNotificationForDailyLoginBonus:
                {
                    ScheduleLocalNotificationForDailyLoginBonus();
                }
                break;
        }
    }

    void ScheduleLocalNotificationForDailyLoginBonus()
    {
        if(PlayerPrefs.HasKey("current_time_new") && RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= RYDailyLoginConfig.SharedInstance().GetLevelNumber())
        {
            DateTime lCurrentTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
            bool lInstallTimePrecise = false;
            DateTime lInstallDate = RYUserConfigManager.SharedInstance().GetInstallTime(out lInstallTimePrecise);
            if(lInstallTimePrecise  == false)
            {
                return;
            }

            TimeSpan lTimeFromApkInstall = lCurrentTime - lInstallDate;
            int lNumberOfDaysToShowDailyLogin = RYDailyLoginConfig.SharedInstance().GetNumberOfDaysAfterInstall();

            if(lTimeFromApkInstall.Days < lNumberOfDaysToShowDailyLogin)
            {
                return;
            }

            string lTitle = RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_notification_header");
            int lCurrentDayCount = RYUserConfigManager.SharedInstance().GetCurrentDailyLoginIndex();
            string lDesc = string.Empty; 
            
            if(lCurrentDayCount == 5) // ie. if where are considering the counter from 0 then 5 === Seventh DAY
            {
                lDesc = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("dly_log_notification_msg_day7"));
            }
            else
            {
                int lRandomDescNumber = UnityEngine.Random.Range(1,4);
                string lNotificationKey = "dly_log_notification_msg" + lRandomDescNumber;
                lDesc = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString(lNotificationKey),lCurrentDayCount + 2); // as lCurrentDayCount is starting from 0. day counnt will be starting from 0 + 2
            }
            TimeSpan lTimeToMidNight = TimeSpan.FromDays(1) - lCurrentTime.TimeOfDay;
            double lTimeInSeconds = lTimeToMidNight.TotalSeconds;
            ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForDailyLoginBonus, (long)(lTimeInSeconds), lTitle, lDesc);
        }
    }
    public void ScheduleLocalNotification()
    {
        if (PlayerPrefs.GetInt( "push_alert_shown", 0) == 1 || Application.platform == RuntimePlatform.Android)
        {
            if(PlayerPrefs.GetInt( "isEnableNotification", 1) == 1)
            {
                ScheduleLocalNotificationByPriority();
            }
        }

    }
    public void ScheduleLocalNoftificationForTimerGift(string header, string description, int totalSec)
    {
        totalSec += (int)GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationTimerGift);
        int lTriggerSeconds;
        lTriggerSeconds = DateTime.Now.Second + totalSec;
        if (lTriggerSeconds - DateTime.Now.Second > 5) {
            RYUtilities.LogText("Almevia: ScheduleLocalNotificationForTimerScheduled " + (totalSec / 60));
            ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationTimerGift, totalSec, header, description);
        }
    }

    void ScheduleLocalNotificationForEnergy()
    {
        if (RYEnergyController.SharedInstance() != null)
        {
            string description =
                RYLocalizationManager.SharedInstance ().getLocalizedString ("energyfill_notification_description_android");
            string header =
                RYLocalizationManager.SharedInstance ().getLocalizedString ("energyfill_notification_header_android");


            int lMaxHeartsCount = RYConfigManager.SharedInstance().getMaxHeartsCount();
            int lCurrentEnergy = RYEnergyController.SharedInstance().GetCurrentEnergy();
            if(lCurrentEnergy < lMaxHeartsCount)
            {
                mHasScheduledMandatoryNotifications = true;
                double lRemainingTime = RYEnergyController.SharedInstance().GetRemainingTimeToFullEnergy();
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForEnergy Initiated " + (lRemainingTime / 60));
                UpdateLastMandatoryNotificationTime((long)lRemainingTime);
                int lTriggerSeconds;
                lTriggerSeconds = DateTime.Now.Second + (int)lRemainingTime;
                if(lTriggerSeconds - DateTime.Now.Second > 5)
                {
                    RYUtilities.LogText("Almevia: ScheduleLocalNotificationForEnergy Scheduled " + (lRemainingTime / 60));
                    ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationEnergyFill, (long)lRemainingTime, header, description);
                }
            }
        }
    }

    void ScheduleLocalNotificationForRewardedNotif()
    {
        Int64 lFirstLaunchtimeRecord = DateTime.Now.Ticks;

        try
        {
            lFirstLaunchtimeRecord = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
        }
        catch
        {
            lFirstLaunchtimeRecord = DateTime.Now.Ticks;
            RYUtilities.LogText("Almevia : Unity Reporting : RyLocalNotificationManager : ScheduleLocalNotificationForRewardedNotif : NullReferenceException");
        }

        DateTime lInstallTime = DateTime.FromBinary(lFirstLaunchtimeRecord);
        DateTime lCurrentTime = DateTime.Now;
        TimeSpan lDifference = lCurrentTime.Subtract(lInstallTime);
        int lDifferenceInDays = lDifference.Days;

        System.Collections.Generic.List<LocalNotificationDataGeneric> lNotificationData = RYLocalNotificationDetails.SharedInstance().GetDataRewardedDataFor(lDifferenceInDays + 1);
        long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForRewardedNotif);
        if (lNotificationData != null && lNotificationData.Count > 0)
        {
            mHasScheduledMandatoryNotifications = true;
            for (int i = 0; i < lNotificationData.Count; i++)
            {
                string description = RYLocalizationManager.SharedInstance().getLocalizedString(lNotificationData[i].m_desc);
                string header = RYLocalizationManager.SharedInstance().getLocalizedString(lNotificationData[i].m_title);
                long lRemainingTime = (long)(lNotificationData[i].m_scheduleDelay * 60) + lPriorityBasedTime;
                int lNotifId = lNotificationData[i].m_notifId;
                
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForRewardedNotif Initiated " + (lRemainingTime / 60));
                UpdateLastMandatoryNotificationTime(lRemainingTime);
                long lTriggerSeconds;
                lTriggerSeconds = DateTime.Now.Second + lRemainingTime;

                if(lTriggerSeconds - DateTime.Now.Second > 5)
                {
                    RYUtilities.LogText("Almevia: ScheduleLocalNotificationForRewardedNotif Scheduled " + (lRemainingTime / 60));
                    ScheduleAndroidLocalNotification(lNotifId, (long)lRemainingTime, header, description);
                }
            }

            PlayerPrefs.SetString("Analytics_previousLaunchDate", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("Analytics_reward_LN_Day", (lDifferenceInDays + 1));
        }
    }

    void ScheduleLocalNotificationForJournalNotif()
    {
        int lJournalDay = RYJournalManager.SharedInstance().JOURNAL_DAY;

        System.Collections.Generic.List<LocalNotificationDataGeneric> lNotificationData = RYLocalNotificationDetails.SharedInstance().GetDataJournalDataFor(lJournalDay);
        long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForJournalNotification);
        if (lNotificationData != null && lNotificationData.Count > 0)
        {
            for (int i = 0; i < lNotificationData.Count; i++)
            {
                string description = RYLocalizationManager.SharedInstance().getLocalizedString(lNotificationData[i].m_desc);
                string header = RYLocalizationManager.SharedInstance().getLocalizedString(lNotificationData[i].m_title);
                long lRemainingTime = (long)(lNotificationData[i].m_scheduleDelay * 60) + lPriorityBasedTime;
                int lNotifId = lNotificationData[i].m_notifId;
                bool lShouldScheduleThisNotif = RYJournalManager.SharedInstance().IsTaskInDayInCompleted(lNotificationData[i].m_taskType);

                if (lShouldScheduleThisNotif)
                {

                    RYUtilities.LogText("Almevia: ScheduleLocalNotificationForJournalNotif Initiated " + (lRemainingTime / 60));
                    long lTriggerSeconds;
                    lTriggerSeconds = DateTime.Now.Second + lRemainingTime;

                    if(lTriggerSeconds - DateTime.Now.Second > 5)
                    {
                        RYUtilities.LogText("Almevia: ScheduleLocalNotificationForJournalNotif Scheduled " + (lRemainingTime / 60));
                        ScheduleAndroidLocalNotification(lNotifId, (long)lRemainingTime, header, description);
                    }
                }
            }
        }
    }

    void ScheduleLocalNotificationForAchievementNotif()
    {
        if (RYAchievementManager.SharedInstance().GetUnClaimedCount() > 0)
        {
            System.Collections.Generic.List<LocalNotificationDataGeneric> lNotificationData = RYLocalNotificationDetails.SharedInstance().GetDataAchievementData();
            if (lNotificationData != null && lNotificationData.Count > 0)
            {
                long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForAchievementNotif);
                mHasScheduledMandatoryNotifications = true;
                for (int i = 0; i < lNotificationData.Count; i++)
                {
                    string description = RYLocalizationManager.SharedInstance().getLocalizedString(lNotificationData[i].m_desc);
                    string header = RYLocalizationManager.SharedInstance().getLocalizedString(lNotificationData[i].m_title);
                    long lRemainingTime = (long)(lNotificationData[i].m_scheduleDelay * 60) + lPriorityBasedTime;
                    int lNotifId = lNotificationData[i].m_notifId;
                    UpdateLastMandatoryNotificationTime(lRemainingTime);
                    RYUtilities.LogText("Almevia: ScheduleLocalNotificationForAchievementNotif Initiated " + (lRemainingTime / 60));
                    long lTriggerSeconds;
                    lTriggerSeconds = DateTime.Now.Second + lRemainingTime;
                    if(lTriggerSeconds - DateTime.Now.Second > 5)
                    {
                        RYUtilities.LogText("Almevia: ScheduleLocalNotificationForAchievementNotif Scheduled " + (lRemainingTime / 60));
                        ScheduleAndroidLocalNotification(lNotifId, (long)lRemainingTime, header, description);
                    }
                }
            }
        }
    }

    void ScheduleLocalNotificationForStarterPack25()
    {
        string description =
                RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_description_android");
        string header =
                RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_header_android");

        long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire25);
        if (RYSpecialOfferManagerBundle.SharedInstance().CanShowOfferInLevelMap())
        {
            RYSpecialOfferManagerBundle.OFFER_DETAILS lTemp = RYSpecialOfferManagerBundle.SharedInstance().LevelmapOfferToShow();
            mHasScheduledMandatoryNotifications = true;
            TimeSpan lTimeDifference = lTemp.m_OfferEndTime.Subtract(DateTime.Now);
            double lTotalSecondsToExpire = lTimeDifference.TotalSeconds;
            double lTotalSecondsToExpire25 = lTotalSecondsToExpire * 25 / 100.0;
            long lRemainingTime = (long)(lTotalSecondsToExpire - lTotalSecondsToExpire25) + lPriorityBasedTime;

            TimeSpan lTime25 = TimeSpan.FromSeconds(lTotalSecondsToExpire25);
            int hours = lTime25.Hours;
            int minutes = lTime25.Minutes;
            int seconds = lTime25.Seconds;
            string lFormattedTime = string.Empty;
            UpdateLastMandatoryNotificationTime(lRemainingTime);
            if (hours > 0)
            {
                if (hours == 1)
                {
                    lFormattedTime = string.Format("1 {0}", RYLocalizationManager.SharedInstance().getLocalizedString("hour"));
                }
                else if (hours <= 9)
                {
                    lFormattedTime = string.Format("{0} {1}", hours.ToString("0"), RYLocalizationManager.SharedInstance().getLocalizedString("hours"));
                }
                else
                {
                    lFormattedTime = string.Format("{0} {1}", hours.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("hours"));
                }
            }
            else if (minutes > 0)
            {
                lFormattedTime = string.Format("{0} {1}", minutes.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("minutes"));
            }
            else
            {
                lFormattedTime = string.Format("{0} {1}", seconds.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("seconds"));
            }

            try
            {
                description = string.Format(description, lFormattedTime);
            }
            catch
            {
            }

            RYUtilities.LogText("Almevia: ScheduleLocalNotificationForStarterPack Initiated " + (lRemainingTime / 60));
            long lTriggerSeconds;
            lTriggerSeconds = DateTime.Now.Second  + lRemainingTime;
            if(lTriggerSeconds - DateTime.Now.Second > 5)
            {
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForEnergy Scheduled " + (lRemainingTime / 60));
                ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire25,
                                                 lRemainingTime, header, description);
            }
        }
    }
    void ScheduleLocalNotificationForSpecialEventsLast25()
    {
        string description = RYLocalizationManager.SharedInstance().getLocalizedString("special_events_notification_description_android");
        string header = RYLocalizationManager.SharedInstance().getLocalizedString("special_events_notification_header_android");

        long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForSpecialEventEndLast25);
        DateTime lEnd = new DateTime(RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
        TimeSpan lTimeDifference = lEnd.Subtract(DateTime.Now);
        double lTotalSecondsToExpire = lTimeDifference.TotalSeconds;
        double lTotalSecondsToExpire25 = lTotalSecondsToExpire * 25 / 100.0;
        double lRemainingTime = lTotalSecondsToExpire - lTotalSecondsToExpire25;
        if (lRemainingTime > 0)
        {
            mHasScheduledMandatoryNotifications = true;
            lRemainingTime = lRemainingTime + lPriorityBasedTime;
            RYUtilities.LogText("Almevia: ScheduleLocalNotificationForSpecialEventsForRemainingsHours Initiated " + (lRemainingTime / 60));
            UpdateLastMandatoryNotificationTime((long)lRemainingTime);
            long lTriggerSeconds;
            lTriggerSeconds = (long)(DateTime.Now.Second + lRemainingTime);
            if(lTriggerSeconds - DateTime.Now.Second > 5)
            {
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForSpecialEventsForRemainingsHours Scheduled " + (lRemainingTime / 60));
                ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForSpecialEventEndLast25, (long)lRemainingTime, header, description);
            }
        }
    }
    void ScheduleLocalNotificationForSpecialEventsForRemainingsLastNHours()
    {
        long lFirstNHoursNotification = (long)RYConfigManager.SharedInstance().GetSpecialEventLastNHoursNotificationTime() * 60;
        long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForSpecialEventForRemainingsNHoursDisplay);

        if (lFirstNHoursNotification > 0) 
        { 
            string description = RYLocalizationManager.SharedInstance().getLocalizedString("special_events_notification_description_android");
            string header = RYLocalizationManager.SharedInstance().getLocalizedString("special_events_notification_header_android");

            DateTime lEnd = new DateTime(RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
            TimeSpan lTimeDifference = lEnd.Subtract(DateTime.Now);
            double lTotalSecondsToExpire = lTimeDifference.TotalSeconds;
            double lRemainingTime = lTotalSecondsToExpire - lFirstNHoursNotification;
            if (lRemainingTime > 0)
            {
                mHasScheduledMandatoryNotifications = true;
                lRemainingTime = lRemainingTime + lPriorityBasedTime;
                UpdateLastMandatoryNotificationTime((long)lRemainingTime);
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForSpecialEventsForRemainingsHours Initiated " + (lRemainingTime / 60));
				long lTriggerSeconds;
				lTriggerSeconds = (long)(DateTime.Now.Second + lRemainingTime);
				if(lTriggerSeconds - DateTime.Now.Second > 5)
				{
					RYUtilities.LogText("Almevia: ScheduleLocalNotificationForSpecialEventsForRemainingsHours Scheduled " + (lRemainingTime / 60));
	                ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForSpecialEventForRemainingsNHoursDisplay, (long)lRemainingTime, header, description);
				}
            }
        }
    }
    void ScheduleLocalNotificationForStarterPack50()
    {
        string description =
                RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_description_android");
        string header =
                RYLocalizationManager.SharedInstance().getLocalizedString("starterpack_notification_header_android");
        long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire50);
        if (RYSpecialOfferManagerBundle.SharedInstance().CanShowOfferInLevelMap())
        {
            RYSpecialOfferManagerBundle.OFFER_DETAILS lTemp = RYSpecialOfferManagerBundle.SharedInstance().LevelmapOfferToShow();
            mHasScheduledMandatoryNotifications = true;
            TimeSpan lTimeDifference = lTemp.m_OfferEndTime.Subtract(DateTime.Now);
            double lTotalSecondsToExpire = lTimeDifference.TotalSeconds;
            double lTotalSecondsToExpire25 = lTotalSecondsToExpire * 50 / 100.0;
            long lRemainingTime = (long)(lTotalSecondsToExpire - lTotalSecondsToExpire25) + lPriorityBasedTime;
            TimeSpan lTime25 = TimeSpan.FromSeconds(lTotalSecondsToExpire25);
            int hours = lTime25.Hours;
            int minutes =lTime25.Minutes;
            int seconds = lTime25.Seconds;
            string lFormattedTime = string.Empty;
            UpdateLastMandatoryNotificationTime(lRemainingTime);
            if (hours > 0)
            {
                if (hours == 1)
                {
                    lFormattedTime = string.Format("1 {0}", RYLocalizationManager.SharedInstance().getLocalizedString("hour"));
                }
                else if (hours <= 9)
                {
                    lFormattedTime = string.Format("{0} {1}", hours.ToString("0"), RYLocalizationManager.SharedInstance().getLocalizedString("hours"));
                }
                else
                {
                    lFormattedTime = string.Format("{0} {1}", hours.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("hours"));
                }
            }
            else if (minutes > 0)
            {
                lFormattedTime = string.Format("{0} {1}", minutes.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("minutes"));
            }
            else
            {
                lFormattedTime = string.Format("{0} {1}", seconds.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("seconds"));
            }

            try
            {
                description = string.Format(description, lFormattedTime);
            }
            catch
            {
            }
            RYUtilities.LogText("Almevia: ScheduleLocalNotificationForStarterPack Initiated " + (lRemainingTime / 60));
            double lTriggerSeconds;
            lTriggerSeconds = (double)(DateTime.Now.Second + lRemainingTime);
            if(lTriggerSeconds - DateTime.Now.Second > 5)
            {
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForEnergy Scheduled " + (lRemainingTime / 60));
                ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationOfferStarterPackExpire50,
                    lRemainingTime, header, description);
            }
        }
    }
    void ScheduleLocalNotificationForSpecialOfferPackLastNHour()
    {
        string description = RYLocalizationManager.SharedInstance().getLocalizedString("specialoffer_notification_description_android");
        string header = RYLocalizationManager.SharedInstance().getLocalizedString("specialoffer_notification_header_android");
        try
        {
            if (RYSpecialOfferManagerBundle.SharedInstance().IS_OFFER_SHOWING_LEVELMAP == true)
            {
                long lLastNHourNotificationInSeconds = ((long)RYConfigManager.SharedInstance().GetSpecialOfferLastNHoursNotificationTime() * 60);
                long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForSpecialOfferLastNhours);
                if (lLastNHourNotificationInSeconds > 0)
                {
                    mHasScheduledMandatoryNotifications = true;
                    RYSpecialOfferManagerBundle.OFFER_DETAILS lTemp = RYSpecialOfferManagerBundle.SharedInstance().LevelmapOfferToShow();
                    DateTime lEtime = lTemp.m_OfferEndTime;
                    TimeSpan lTimeDifference = lEtime.Subtract(DateTime.Now);
                    double lTotalSecondsToExpire = lTimeDifference.TotalSeconds;
                    double lRemainingTime = lTotalSecondsToExpire - lLastNHourNotificationInSeconds;
                    if (lRemainingTime > 0)
                    {
                        lRemainingTime = lRemainingTime + lPriorityBasedTime;
                        RYUtilities.LogText("Almevia: ScheduleLocalNotificationForSpecialOfferPack Initiated " + (lRemainingTime / 60));
                        TimeSpan lTime25 = TimeSpan.FromSeconds(lLastNHourNotificationInSeconds);
                        int hours = lTime25.Hours;
                        int minutes = lTime25.Minutes;
                        int seconds = lTime25.Seconds;
                        string lFormattedTime = string.Empty;
                        UpdateLastMandatoryNotificationTime((long)lRemainingTime);
                        if (hours > 0)
                        {
                            if (hours == 1)
                            {
                                lFormattedTime = string.Format("1 {0}", RYLocalizationManager.SharedInstance().getLocalizedString("hour"));
                            }
                            else if (hours <= 9)
                            {
                                lFormattedTime = string.Format("{0} {1}", hours.ToString("0"), RYLocalizationManager.SharedInstance().getLocalizedString("hours"));
                            }
                            else
                            {
                                lFormattedTime = string.Format("{0} {1}", hours.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("hours"));
                            }
                        }
                        else if (minutes > 0)
                        {
                            lFormattedTime = string.Format("{0} {1}", minutes.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("minutes"));
                        }
                        else
                        {
                            lFormattedTime = string.Format("{0} {1}", seconds.ToString("00"), RYLocalizationManager.SharedInstance().getLocalizedString("seconds"));
                        }
                        description = string.Format(description, lFormattedTime);
                        double lTriggerSeconds;
                        lTriggerSeconds = (double)(DateTime.Now.Second + lRemainingTime);
                        if(lTriggerSeconds - DateTime.Now.Second > 5)
                        {
                            RYUtilities.LogText("Almevia: ScheduleLocalNotificationForEnergy Scheduled " + (lRemainingTime / 60));
                            ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForSpecialOfferLastNhours,
                                (long)lRemainingTime, header, description);
                        }
                    }
                }
            }
        }
        catch
        {

        }
    }

    void ScheduleLocalNotificationForFirstFillEnergy()
    {
        if (RYEnergyController.SharedInstance() != null)
        {
            string description =
                RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_description_android");
            string header =
                RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_header_android");

            int lMaxHeartsCount = RYConfigManager.SharedInstance().getMaxHeartsCount();
            int lCurrentEnergy = RYEnergyController.SharedInstance().GetCurrentEnergy();
            int lSecondsForEachStar = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60;
            float lProgressTime = RYEnergyController.SharedInstance().GET_PROGRESSIVE_TIME;
            if (lProgressTime >= lSecondsForEachStar)
            {
                return;
            }
            if (lCurrentEnergy <= 0)
            {
                mHasScheduledMandatoryNotifications = true;
                long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationAfterFirstHeartFill);
                long lRemainingTime = (long)(lSecondsForEachStar - lProgressTime) + lPriorityBasedTime;
                
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForFirstFillEnergy Initiated " + (lRemainingTime / 60));
                UpdateLastMandatoryNotificationTime(lRemainingTime);
                long lTriggerSeconds;
                lTriggerSeconds = (DateTime.Now.Second + lRemainingTime);
                if (lTriggerSeconds - DateTime.Now.Second > 5)
                {
                    ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationAfterFirstHeartFill, lRemainingTime, header, description);
                    RYUtilities.LogText("Almevia: ScheduleLocalNotificationForFirstFillEnergy Scheduled " + (lRemainingTime / 60));
                }
            }
        }
    }
    void ScheduleLocalNotificationForFirstFillSpecialEventEnergy()
    {
        string description =
            RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_description_for_special_events_android");


        string header =
            RYLocalizationManager.SharedInstance().getLocalizedString("first_energyfill_notification_header_for_special_events_android");

        int lMaxHeartsCount = RYConfigManager.SharedInstance().getMaxHeartsCount();
        int lCurrentEnergy = RYSpecialEventEnergyController.SharedInstance().GetEnergyManager().CURRENT_ENERGY;
        int lSecondsForEachStar = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60;
        float lProgressTime = RYSpecialEventEnergyController.SharedInstance().GET_PROGRESSIVE_TIME;
        if (lProgressTime >= lSecondsForEachStar)
        {
            return;
        }
        if (lCurrentEnergy <= lMaxHeartsCount)
        {
            mHasScheduledMandatoryNotifications = true;
            long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationAfterFirstHeartFillForSpecialEvent);
            long lRemainingTime = (long)(lSecondsForEachStar - lProgressTime) + lPriorityBasedTime;
            RYUtilities.LogText("Almevia: ScheduleLocalNotificationForFirstFillSpecialEventEnergy Initiated " + (lRemainingTime / 60));
            UpdateLastMandatoryNotificationTime(lRemainingTime);
            long lTriggerSeconds;
            lTriggerSeconds = (DateTime.Now.Second + lRemainingTime);
            if (lTriggerSeconds - DateTime.Now.Second > 5)
            {
                ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationAfterFirstHeartFillForSpecialEvent, lRemainingTime, header, description);
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForFirstFillSpecialEventEnergy Scheduled " + (lRemainingTime / 60));
            }
        }
    }
    void ScheduleLocalNotificationForSpecialEventEnergy()
    {
        string description =
            RYLocalizationManager.SharedInstance().getLocalizedString("energyfill_notification_description_for_special_events_android");


        string header =
            RYLocalizationManager.SharedInstance().getLocalizedString("energyfill_notification_header_for_special_events_android");

        int lMaxHeartsCount = RYConfigManager.SharedInstance().getMaxHeartsCount();
        int lCurrentEnergy = RYSpecialEventEnergyController.SharedInstance().GetEnergyManager().CURRENT_ENERGY;

        if (lCurrentEnergy < lMaxHeartsCount)
        {
            mHasScheduledMandatoryNotifications = true;
            long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForSpecialEventHeart);
            long lRemainingTime = (long)RYSpecialEventEnergyController.SharedInstance().getRemainingTimeToFullEnergy() + lPriorityBasedTime;

            RYUtilities.LogText("Almevia: ScheduleLocalNotificationForEnergy Initiated " + (lRemainingTime / 60));
            UpdateLastMandatoryNotificationTime((long)lRemainingTime);
            long lTriggerSeconds;
            lTriggerSeconds = (long)(DateTime.Now.Second + lRemainingTime);
            if(lTriggerSeconds - DateTime.Now.Second > 5)
            {
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationForEnergy Scheduled " + (lRemainingTime / 60));
                ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForSpecialEventHeart, (long)lRemainingTime, header, description);
            }
        }
    }



    void ScheduleLocalNotificationAfterMin()
    {
        string description =
        RYLocalizationManager.SharedInstance().getLocalizedString("after_hour_notification_desc_android");
        string header =
            RYLocalizationManager.SharedInstance().getLocalizedString("after_hour_notification_header_android");

        long lNotificationTime = (long)RYConfigManager.SharedInstance().GetAfterMinNotificationTime() * 60;
        RYUtilities.LogText("Almevia: ScheduleLocalNotificationAfterMin Initiated " + (lNotificationTime / 60));
        if (lNotificationTime > 0)
        {
            long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationAfterShower);
            lNotificationTime = lNotificationTime + lPriorityBasedTime;
            long lTriggerSeconds;
            lTriggerSeconds = (DateTime.Now.Second + lNotificationTime);
            if(lTriggerSeconds - DateTime.Now.Second > 5)
            {
                ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationAfterShower, lNotificationTime, header, description);
                RYUtilities.LogText("Almevia: ScheduleLocalNotificationAfterMin Scheduled " + (lNotificationTime / 60));
            }
        }
    }
    void ScheduleLocalNotificationForRetention()
    {
        long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationRetentionDay1);
        TimeSpan span = new TimeSpan(0, 0, (int)lPriorityBasedTime);
        int lDays = span.Days;
        string header1 = RYLocalizationManager.SharedInstance().getLocalizedString("retention1_notification_header_android");
        string header2 = RYLocalizationManager.SharedInstance().getLocalizedString("retention2_notification_header_android");
        string header3 = RYLocalizationManager.SharedInstance().getLocalizedString("retention3_notification_header_android");
        string description1 =
        RYLocalizationManager.SharedInstance().getLocalizedString("retention1_notification_desc_android");
        string description2 =
        RYLocalizationManager.SharedInstance().getLocalizedString("retention2_notification_desc_android");
        string description3 =
        RYLocalizationManager.SharedInstance().getLocalizedString("retention3_notification_desc_android");

        long lTriggerdayOneSeconds = (24 * 60 * 60) + lPriorityBasedTime;
        long lTriggerSeconds;
        lTriggerSeconds = lTriggerdayOneSeconds;
        if(lTriggerSeconds - DateTime.Now.Second > 5)
        {
            ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationRetentionDay1, lTriggerdayOneSeconds, header1, description1);
            RYUtilities.LogText("Almevia: eLocalNotificationRetentionDay1 Scheduled " + (lTriggerdayOneSeconds / 60));
        }
        long triggerdayTwoSeconds = (2 * 24 * 60 * 60) + lPriorityBasedTime;
        long lTriggerdayTwoSeconds;
        lTriggerdayTwoSeconds = triggerdayTwoSeconds;
        if(lTriggerdayTwoSeconds - DateTime.Now.Second > 5)
        {
            ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationRetentionDay2, triggerdayTwoSeconds, header2, description2);
            RYUtilities.LogText("Almevia: eLocalNotificationRetentionDay2 Scheduled " + (triggerdayTwoSeconds / 60));
        }

        long triggerdayThreeSeconds = (3 * 24 * 60 * 60) + lPriorityBasedTime;
        long lTriggerdayThreeSeconds;
        lTriggerdayThreeSeconds = triggerdayThreeSeconds;
        if(lTriggerdayThreeSeconds - DateTime.Now.Second > 5)
        {
            ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationRetentionDay3, triggerdayThreeSeconds, header3, description3);
            RYUtilities.LogText("Almevia: eLocalNotificationRetentionDay3 Scheduled " + (triggerdayThreeSeconds / 60));
        }
    }

    void SceduleLocalNotificationForLevelInCompleteReminder()
    {
        if (RYEnergyController.SharedInstance() != null)
        {
            int lCurrentEnergy = RYEnergyController.SharedInstance().GetCurrentEnergy();
            if (lCurrentEnergy <= 0 && RYEnergyController.SharedInstance().IS_LEVEL_FAIL_QUIT)
            {
                long lPriorityBasedTime = GetPriorityBasedDelay(AndroidLocalNotification.eLocalNotificationForLevelInCompleteReminder);
                string description = RYLocalizationManager.SharedInstance().getLocalizedString("level_incomplete_reminder_desc_android");
                string header = RYLocalizationManager.SharedInstance().getLocalizedString("level_incomplete_reminder_title_android");
                description = string.Format(description, RYEnergyController.SharedInstance().LAST_LEVEL_FAIL_QUIT);

                int lSecondsForEachStar = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60;

                double lTotalDelayTime = lPriorityBasedTime + (lSecondsForEachStar * 3);
                RYUtilities.LogText("Almevia: SceduleLocalNotificationForLevelInCompleteReminder Initiated " + (lTotalDelayTime / 60));
                long lTriggerSeconds;
                lTriggerSeconds = (int)(DateTime.Now.Second + lTotalDelayTime);
                if(lTriggerSeconds - DateTime.Now.Second > 5)
                {
                    ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForLevelInCompleteReminder,
                    (long)lTotalDelayTime, header, description);
                    RYUtilities.LogText("Almevia: SceduleLocalNotificationForLevelInCompleteReminder Scheduled " + (lTotalDelayTime / 60));
                }
            }
        }
    }

    void ScheduleSubscriptionNotification()
    {
        if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
        {
            if (RYSubscriptionManager.SharedInstance().HAS_FREE_TRIAL)
            {
                double lTimeSinceStart = RYSubscriptionManager.SharedInstance().GetFreeTrialEndDateInSeconds();

                if (lTimeSinceStart > 0)
                {
                    UpdateLastMandatoryNotificationTime((long)lTimeSinceStart);
                    mHasScheduledMandatoryNotifications = true;
                    string header = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_free_trial_notif_header");
                    string description = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_free_trial_notif_dessc");
                    ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForSubFreeTrialExpire,
                        (long)lTimeSinceStart, header, description);

                    RYUtilities.LogText("Almevia: eLocalNotificationForSubFreeTrialExpire Scheduled " + lTimeSinceStart);
                }
            }
            else
            {
                System.Collections.Generic.Dictionary<string, DateTime> lData = RYSubscriptionManager.SharedInstance().GetSubCancelationDate();
                DateTime lExpirytime = lData["expireDate"];
                DateTime lCancelTime = lData["cancelationDate"];
                DateTime lCurrentTime = lCancelTime;

                if (PlayerPrefs.HasKey("current_time_new"))
                {
                    lCurrentTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
                }


                if (lCancelTime == default(DateTime))
                {
                    double lTimeLeft = lExpirytime.Subtract(lCurrentTime).TotalMinutes;
                    if (lTimeLeft > 0)
                    {
                        UpdateLastMandatoryNotificationTime((long)lExpirytime.Subtract(lCurrentTime).TotalSeconds);
                        mHasScheduledMandatoryNotifications = true;
                        string header = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_renew_notif_header");
                        string description = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_renew_notif_dessc");
                        ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForSubRenew,
                            (long)lTimeLeft * 60, header, description);

                        RYUtilities.LogText("Almevia: eLocalNotificationForSubRenew Scheduled " + lTimeLeft);
                    }
                }
                else
                {
                    double lTimeLeft = lExpirytime.Subtract(lCurrentTime).TotalMinutes;
                    if (lTimeLeft > 0)
                    {
                        UpdateLastMandatoryNotificationTime((long)lExpirytime.Subtract(lCurrentTime).TotalSeconds);
                        mHasScheduledMandatoryNotifications = true;
                        string header = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_duration_expire_notif_header");
                        string description = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_duration_expire_notif_dessc");
                        ScheduleAndroidLocalNotification((int)AndroidLocalNotification.eLocalNotificationForSubDurationExpire,
                            (long)lTimeLeft * 60, header, description);

                        RYUtilities.LogText("Almevia: eLocalNotificationForSubDurationExpire Scheduled " + lTimeLeft);
                    }
                }
            }
        }
    }

    void ScheduleAndroidLocalNotification(int id, long secondsFromNow, string title, string message)
    {
        mLocalNotificationPlugin.ScheduleNotification(
            "fc_notify_icon",
            title,
            message,
            "Ticker", // Ticker is the message that is displayed in the notification shade 
            id, // you can cancel a notification by its id
            NNAndroidLocalNotificationPlugin.NotificationType.CustomImageStyleNotification,
            secondsFromNow * 1000,
            "fc_app_icon",
            "fc_bg_large_icon",
            null,
            null,
            0
        );
    }

    public void CancelNotification(int id)
    {
        mLocalNotificationPlugin.CancelScheduledNotification(id);
        mLocalNotificationPlugin.CancelShownNotification(id);
    }
    public void CheckForLaunchNotification()
    {
        int lid = -1;
        #if UNITY_EDITOR

        #elif UNITY_IOS
        #elif UNITY_ANDROID
        string content = mLocalNotificationPlugin.GetLocationNotificationContent();
        if (content != null) {
            int id;
            int.TryParse(content, out id);
            if (id > 0) {
                lid = id;
            }
        }
        #endif
        if (lid <= 0)
            return;
        RYAlmeviaExtraDataHolderManager.SharedInstance().GAME_LAUNCH_NOTIFICATION_ID = lid;
        RYAnalyticsEventManager.SharedInstance().TriggerLaunchByNotification(lid);
    }

}
