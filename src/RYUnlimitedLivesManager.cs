/*
 * Keeps a timed unlimited-lives period in PlayerPrefs and links it to the RobinHood config and
 * event managers. One lazily created instance holds the cached end date and a flag that gates the
 * per-tick countdown. IsUnlimitedLivesEnabled loads the stored end time and refreshes that flag.
 * AddUnlimitedLives either extends a running period or starts a new one with full energy, and
 * UpdateUnlimitedLivesTimer counts down from the cached end date until it passes. For the
 * RobinHood offer, CheckForUnlimitedLives runs first, then LivesOfferViewd or LivesOfferPurchased,
 * which report the campaign ID cached by that check.
 */
using System;
using UnityEngine;
using Almevia.UserInterface;
using Almevia;

public class RYUnlimitedLivesManager : IDisposable 
{
    /// <summary>
    /// Created on the first SharedInstance call and reused after that.
    /// </summary>
    private static RYUnlimitedLivesManager m_manger;
    /// <summary>
    /// UpdateUnlimitedLivesTimer does nothing while this is false.
    /// </summary>
    private bool m_updateTimer;
    private TimeSpan remainingDays;
    /// <summary>
    /// UpdateUnlimitedLivesTimer reads this directly, so it must first be loaded by
    /// IsUnlimitedLivesEnabled or AddUnlimitedLives.
    /// </summary>
    private DateTime endDate;
    private bool m_isLivesAvailable;
    private int m_livesDuration;
    /// <summary>
    /// Set only when CheckForUnlimitedLives finds a configured offer; otherwise it keeps its last
    /// value, 0 at start.
    /// </summary>
    private int m_campaignID;
    /// <summary>
    /// Returns Shared Instance of the Manager.
    /// </summary>
    /// <value> <c>manager</c> instance of the Manager.</value>
    public static RYUnlimitedLivesManager SharedInstance()
    {
        if (null == m_manger)
        {
            m_manger = new RYUnlimitedLivesManager();
        }

        return m_manger;
    }
	/// <summary>
	/// This function Will Check for Unlimted Lives From RoboHood.
	/// </summary>
    public void CheckForUnlimitedLives()
    {
        // Cleared first so a stale offer is not reported when this check finds none.
        m_isLivesAvailable = false;
        
        // Offers are looked up only while no period runs; the call also refreshes endDate and
        // m_updateTimer.
        if (!IsUnlimitedLivesEnabled())
        {
            m_livesDuration = RYRobinHoodConfigManager.SharedInstance().unlimitedLivesDuration();

            if (m_livesDuration > 0)
            {
                m_isLivesAvailable = true;
                m_campaignID = RYRobinHoodConfigManager.SharedInstance().
                    getCampaignId(RobinHoodConfigType.eUnlimitedLives);       
            }
            else
            {
                // A configured duration of zero or less hands the check to the event manager
                // instead.
                RYRobinHoodEventManager.SharedInstance().CheckForUnlimitedLives();
            }
        }
    }
	/// <summary>
	/// This is to send Offer Seen for RoboHood.
	/// </summary>
    public void LivesOfferViewd()
    {
        RYRobinHoodEventManager.SharedInstance().OfferSeen(m_campaignID);
    }
	/// <summary>
	/// This is to send Offer Offer Purchased for RoboHood.
	/// </summary>
    public void LivesOfferPurchased()
    {
        RYRobinHoodConfigManager.SharedInstance().removeDataOfType(RobinHoodConfigType.eUnlimitedLives);
        RYRobinHoodEventManager.SharedInstance().OfferPurchased(m_campaignID);
        m_isLivesAvailable = false;
    }
	/// <summary>
	/// Check RoboHood Unlimted lives is Avliable Or not.
	/// </summary>
    public bool IsRobinHoodUnlimitedLivesAvailable()
    {
        return m_isLivesAvailable;
    }
	/// <summary>
	/// RoboHood Unlimted lives durations.
	/// </summary>
    public int RobinHoodUnlimitedLivesDuration()
    {
        return m_livesDuration;
    }
	/// <summary>
	/// Check For Unlimted Lives is Enabled or not.
	/// </summary>
    public bool IsUnlimitedLivesEnabled()
    {
        bool unlimitedLivesStatus = false;

        // -1 marks the period as disabled; the end time is stored as DateTime.ToBinary text, which
        // FromBinary turns back into a DateTime.
        if(PlayerPrefs.GetInt("UnlimitedLives_IsEnabled", -1) != -1)
        {
            String endTimeStr = PlayerPrefs.GetString("UnlimitedLives_EndTime");
            Int64 endTimeStamp = Convert.ToInt64(endTimeStr);
            endDate = System.DateTime.FromBinary(endTimeStamp);

            if (endDate.Subtract(System.DateTime.Now).TotalSeconds > 0)
            {
                unlimitedLivesStatus = true;
            }
            else
            {
                // Marking an expired period disabled lets later calls skip parsing the end time.
                PlayerPrefs.SetInt("UnlimitedLives_IsEnabled", -1);
            }
        }

        m_updateTimer = unlimitedLivesStatus;
        return unlimitedLivesStatus;
    }
	/// <summary>
	/// This is to add Unlimted Lives.
	/// </summary>
    public void AddUnlimitedLives(int durationInMinuts, bool isFromRobinHood = false, int m_campaignID = 0)
    {
        // The constructor takes hours, minutes and seconds, so 90 minutes gives 1h30m.
        remainingDays = new TimeSpan(0, durationInMinuts, 0);

        // A running period is extended from its stored end, not from now: an end of 10:00 plus 30
        // minutes becomes 10:30.
        if (IsUnlimitedLivesEnabled())
        {
            String endTimeStr = PlayerPrefs.GetString("UnlimitedLives_EndTime");
            Int64 endTimeStamp = Convert.ToInt64(endTimeStr);
            endDate = System.DateTime.FromBinary(endTimeStamp);
            DateTime newEndDate = endDate.Add(remainingDays);
            endDate = newEndDate;

            PlayerPrefs.SetString("UnlimitedLives_EndTime", newEndDate.ToBinary().ToString());
        }
        else
        {
            // If there is no energy controller instance, the extra-data holder flag records the
            // full-energy request instead.
            if (null != RYEnergyController.SharedInstance())
            {
                RYEnergyController.SharedInstance().SetFullEnergy();
            }
            else
            {
                RYAlmeviaExtraDataHolderManager.SharedInstance().SET_FULL_ENERGY = true;
            }

            DateTime newEndDate = DateTime.Now.Add(remainingDays);
            endDate = newEndDate;

            PlayerPrefs.SetString("UnlimitedLives_EndTime", newEndDate.ToBinary().ToString());
            PlayerPrefs.SetString("UnlimitedLives_StartTime", DateTime.Now.ToBinary().ToString());
            PlayerPrefs.SetInt("UnlimitedLives_IsEnabled", 1);

            // This m_campaignID is the parameter, not the field, so 0 is sent unless the caller
            // passes a value; extending a running period sends nothing.
            if (isFromRobinHood)
            {
                RYRobinHoodEventManager.SharedInstance().OfferSeen(m_campaignID);
            }
        }

        m_updateTimer = true;
    }
	/// <summary>
	/// To Update Unlimted Lives Timer
	/// </summary>
    public void UpdateUnlimitedLivesTimer()
    {
        if (m_updateTimer)
        {
            // Recomputed on each call: an end of 10:30 at 10:00 leaves 30 minutes.
            remainingDays = endDate.Subtract(System.DateTime.Now);

            if (remainingDays.TotalSeconds > 0)
            {
                // The countdown text is raised only when a current UI exists and it is not the
                // game scene.
                if (null != RYUserInterfaceManager.SharedInstance() && 
                    null != RYUserInterfaceManager.SharedInstance().CURRENT_UI && RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE != UserInterfaceStates.GameScene)
                {
                    GameEventManager.Instance.OnEventUpdateUnlimitedLivesTimer(RYUtilities.timeDisplay(remainingDays));
                }
            }
            else
            {
                // Clearing the flag makes completion fire once, until a period is enabled again.
                GameEventManager.Instance.OnEventCompleteUnlimitedLivesTimer();
                m_updateTimer = false;
            }
        }
    }
	/// <summary>
	/// if Game Is Puased before Unlimited Lives Reched To 0
	/// </summary>
    public void OnPauseApplication()
    {
        if(PlayerPrefs.GetInt("UnlimitedLives_IsEnabled",-1) != -1)
        {
            if (PlayerPrefs.HasKey("UnlimitedLives_StartTime"))
            {
                String startTimeStr = PlayerPrefs.GetString("UnlimitedLives_StartTime");
                Int64 startTimeStamp = Convert.ToInt64(startTimeStr);
                DateTime startDate = System.DateTime.FromBinary(startTimeStamp);

                TimeSpan startDays = System.DateTime.Now.Subtract(startDate);

                // A start time at or after now, as when the device clock has moved back, ends the
                // period at once; otherwise the start time is moved to now.
                if (startDays.TotalSeconds > 0)
                {
                    PlayerPrefs.SetString("UnlimitedLives_StartTime", DateTime.Now.ToBinary().ToString());
                }
                else
                {
                    PlayerPrefs.SetInt("UnlimitedLives_IsEnabled", -1);
                    GameEventManager.Instance.OnEventCompleteUnlimitedLivesTimer();
                    m_updateTimer = false;
                }
            }
        }
    }
    public void Dispose()
    {

    }
}
