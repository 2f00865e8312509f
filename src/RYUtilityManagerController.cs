using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

/// <summary>
/// The object kept across scenes that parents the game's lazily created managers. It also keeps the
/// server time: once a server answer gives it, "current_time_new" holds the server time as ticks and
/// is moved forward every second. The first server time is the install time.
/// </summary>
public class RYUtilityManagerController : MonoBehaviour
{
    private static GameObject mController;

    private bool mHasServerTime;
    private DateTime mServerTime;
    private float mServerTimeReadAt;
    private float mNextTick;

    /// <summary>
    /// The controller object, found by its name; created when the first scene has not made it yet.
    /// </summary>
    public static GameObject GetController()
    {
        if (mController == null)
        {
            mController = GameObject.Find("RYUtilityManagerController");
            if (mController == null)
            {
                mController = new GameObject("RYUtilityManagerController");
                mController.AddComponent<RYUtilityManagerController>();
                DontDestroyOnLoad(mController);
            }
        }
        return mController;
    }

    /// <summary>
    /// Asks the server for its time and stores it; inCallback gets the answer's status.
    /// </summary>
    public static void getServerTime(Action<eResponseStatus> inCallback)
    {
        RYServerInterface.SharedInstance().getCurrentTimeFromServer((RYServerResponse resp) =>
        {
            if (resp.m_status == eResponseStatus.Success)
            {
                GetController().GetComponent<RYUtilityManagerController>().UpdateSeverTimeFromNetworkCheck(resp);
            }
            if (inCallback != null)
            {
                inCallback(resp.m_status);
            }
        });
    }

    /// <summary>
    /// Reads the server time ("current_time", Unix seconds) from a server answer.
    /// </summary>
    public void UpdateSeverTimeFromNetworkCheck(RYServerResponse inResponse)
    {
        Dictionary<string, object> data = inResponse.m_data as Dictionary<string, object>;
        if (data == null || !data.ContainsKey("current_time"))
        {
            return;
        }
        mServerTime = DateTimeOffset.FromUnixTimeSeconds(Convert.ToInt64(data["current_time"])).UtcDateTime;
        mServerTimeReadAt = Time.realtimeSinceStartup;
        mHasServerTime = true;
        RYUserConfigManager.SharedInstance().SaveInstallTime(mServerTime);
        StoreServerTime();
        GameEventManager.Instance.onEventServerTimeUpdated();
    }

    /// <summary>
    /// Keeps the server time, and runs the game's per-frame timers once the game scene (with its energy
    /// controller) is up: lives, unlimited lives, the starter pack, the special event and the special offer.
    /// </summary>
    void Update()
    {
        if (mHasServerTime && Time.realtimeSinceStartup >= mNextTick)
        {
            StoreServerTime();
        }
        if (RYEnergyController.SharedInstance() != null)
        {
            RYEnergyController.SharedInstance().UpdateTimer();
            RYUnlimitedLivesManager.SharedInstance().UpdateUnlimitedLivesTimer();
            RYStarterPackLocalManager.SharedInstance().TimerUpdate();
            RYSpecialEventManager.SharedInstance().TimerUpdate();
            RYSpecialOfferManagerBundle.SharedInstance().TimerUpdateLevelMap();
        }
    }

    /// <summary>
    /// The player's details, kept in memory during play, are saved whenever the game may end, and
    /// the preference file with them: the save files are read back only when it lists them.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
            RYUtilities.SaveFilePreferences();
        }
    }

    void OnApplicationQuit()
    {
        RYUserConfigManager.SharedInstance().SaveUpdatedUserData();
        RYUtilities.SaveFilePreferences();
        RYAnalyticsEventManager.SharedInstance().OnApplicationQuitEventCall();
    }

    private void StoreServerTime()
    {
        DateTime now = mServerTime.AddSeconds(Time.realtimeSinceStartup - mServerTimeReadAt);
        PlayerPrefs.SetString("current_time_new", now.Ticks.ToString());
        mNextTick = Time.realtimeSinceStartup + 1f;
    }

    /// <summary>
    /// Refreshes the rewards of a player who came in through a friend's link, before the level map
    /// checks them.
    /// </summary>
    public static void CheckForWelcomeBack()
    {
        RYReferralLinkManager.SharedInstance().FetchCreditRewards(delegate (bool resp)
        {
        });
    }

    /// <summary>
    /// Inviting a friend needs a network connection.
    /// </summary>
    public static bool ShouldEnableReferFriend()
    {
        return Application.internetReachability != NetworkReachability.NotReachable;
    }
}
