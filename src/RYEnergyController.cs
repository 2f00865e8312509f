/*
 * Tracks a regenerating heart count: one heart returns every configured number of refill minutes,
 * up to a configured maximum. State persists in PlayerPrefs as currentEnergy, totalSeconds
 * (seconds left on the running heart countdown) and sysString (the time of the last timer tick, as
 * DateTime binary). InitializeHeartSystem runs on Awake, on resume and on subscription activation,
 * and credits hearts earned while away through StartEnergyManager. While below max, UpdateTimer
 * counts fromSec down and grants a heart at zero; the reduce, increase, credit and fill methods
 * save the count and raise GameEventManager events.
 */
using System;
using Almevia.UserInterface;
using UnityEngine;

public class RYEnergyController : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake only; SharedInstance returns that instance even if later ones also
    /// run Awake.
    /// </summary>
    static RYEnergyController m_globalManger;

    int m_currentEnergy;
    int m_energyRefilTime;
    int m_maxHeartCount;
    int m_initialTotalSeconds;

    bool m_isEnergyFull;

    /// <summary>
    /// Seconds left until the next heart; a float so UpdateTimer can subtract Time.deltaTime.
    /// </summary>
    float fromSec;

    bool m_isLevelFailQuit;
    int m_lastLevelFailQuit;


    /// <summary>
    /// Seconds already elapsed toward full energy, against the time to refill every heart from
    /// zero. With 5 hearts and 30 minutes per heart the total is 9000; with 3 hearts and fromSec
    /// 600 the remainder is 600 + 1*1800 = 2400, so this returns 6600.
    /// </summary>
    public float GET_PROGRESSIVE_TIME
    {
        get
        {
            float totalTimeConsumed = m_maxHeartCount * (m_energyRefilTime * 60);
            float calucaltedProgressiveTime = totalTimeConsumed - GetRemainingTimeToFullEnergy();
            return calucaltedProgressiveTime;
        }
    }


    public bool IS_LEVEL_FAIL_QUIT
    {
        get
        {
            return m_isLevelFailQuit;
        }
        set
        {
            m_isLevelFailQuit = value;
        }
    }

    public int LAST_LEVEL_FAIL_QUIT
    {
        get
        {
            return m_lastLevelFailQuit;
        }
        set
        {
            m_lastLevelFailQuit = value;
        }
    }

    void Awake()
    {
        if (m_globalManger == null)
        {
            m_globalManger = this;
        }

        InitializeHeartSystem();

    }

    public static RYEnergyController SharedInstance()
    {
        return m_globalManger;
    }

    private void OnEnable()
    {
        // Removing before adding means a repeated OnEnable does not attach the handler twice.
        GameEventManager.Instance.EventReduceEnergySuccess -= EventReduceEnergySuccess;
        GameEventManager.Instance.EventReduceEnergySuccess += EventReduceEnergySuccess;
        GameEventManager.Instance.EventSubscriptionActivated -= EventSubscriptionActivation;
        GameEventManager.Instance.EventSubscriptionActivated += EventSubscriptionActivation;
    }
    private void OnDisable()
    {
        GameEventManager.Instance.EventReduceEnergySuccess -= EventReduceEnergySuccess;
        GameEventManager.Instance.EventSubscriptionActivated -= EventSubscriptionActivation;
    }
    void EventReduceEnergySuccess()
    {
        ReduceEnergy();
        GameEventManager.Instance.OnEventSetEnergyText(m_currentEnergy.ToString());
    }

    void EventSubscriptionActivation(bool activationStatus)
    {
        InitializeHeartSystem();
    }

    void Start()
    {
        IS_LEVEL_FAIL_QUIT = false;
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Only on resume is offline time credited, by rebuilding state from PlayerPrefs.
        if (!pauseStatus)
        {
            InitializeHeartSystem();
        }
    }

    void InitializeHeartSystem()
    {
        int storedTrhoughTimeTotalSec = -1;
        m_isEnergyFull = true;

        m_energyRefilTime = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart();
        m_maxHeartCount = RYConfigManager.SharedInstance().getMaxHeartsCount();


        // A stored countdown means an earlier session ran; without one the player starts with full
        // energy.
        if (PlayerPrefs.HasKey("totalSeconds"))
        {
            storedTrhoughTimeTotalSec = PlayerPrefs.GetInt("totalSeconds");

            // The quit-mid-level flag is cleared; with at least 20 LevelProgress entries one saved
            // heart is removed and one full refill period is added to the stored countdown.
            if (PlayerPrefs.GetInt("ForceQuit_GamePlay", 0) == 1)
            {
                PlayerPrefs.SetInt("ForceQuit_GamePlay", 0);

                if (RYUserConfigManager.SharedInstance().LevelProgress.Count >= 20)
                {
                    int storedCurrenEnergy = Convert.ToInt32(PlayerPrefs.GetInt("currentEnergy"));

                    if (storedCurrenEnergy > 0)
                    {
                        storedCurrenEnergy--;
                    }

                    PlayerPrefs.SetInt("currentEnergy", storedCurrenEnergy);

                    storedTrhoughTimeTotalSec = storedTrhoughTimeTotalSec + (m_energyRefilTime * 60);
                }
            }

            StartEnergyManager(storedTrhoughTimeTotalSec);
        }
        else
        {
            PlayerPrefs.SetInt("totalSeconds", 0);
            SetFullEnergy();
        }

        // An external full-energy request overrides what was restored and is cleared so it applies
        // once.
        if(RYAlmeviaExtraDataHolderManager.SharedInstance().SET_FULL_ENERGY)
        {
            SetFullEnergy();
            RYAlmeviaExtraDataHolderManager.SharedInstance().SET_FULL_ENERGY = false;
        }
    }

    public void StartEnergyManager(int remainingTime)
    {
        int remainingTimeToOriginal = 0;
        if (PlayerPrefs.HasKey("currentEnergy"))
        {
            m_currentEnergy = Convert.ToInt32(PlayerPrefs.GetInt("currentEnergy"));

            // At or above max nothing is credited and fromSec keeps its previous value.
            if (m_currentEnergy < m_maxHeartCount)
            {
                int heartCount;
                int gettingTotalSec = Convert.ToInt32(GetTotalSecDiff());


                // If the offline seconds cover the saved countdown, one heart is due plus one per
                // further full period. With an 1800 s period, remainingTime 600 and 4000 s away:
                // 3400 s left over, 3400/1800 = 1, so 2 hearts, and the new countdown is 1800 -
                // (3400 - 1800) = 200 s.
                if (gettingTotalSec >= remainingTime)
                {
                    gettingTotalSec = gettingTotalSec - remainingTime;

                    heartCount = 1;



                    int getDiveder = (gettingTotalSec) / (m_energyRefilTime * 60);

                    heartCount = heartCount + getDiveder;

                    m_currentEnergy = m_currentEnergy + heartCount;



                    if (m_currentEnergy < m_maxHeartCount)
                    {
                        remainingTimeToOriginal = (m_energyRefilTime * 60) - (gettingTotalSec - (getDiveder * m_energyRefilTime * 60));
                        m_isEnergyFull = false;
                        SaveCurentEnergy(true);
                    }
                    else
                    {
                        m_currentEnergy = m_maxHeartCount;//FULL ENERGY
                        SetFullEnergy();
                    }
                }
                else
                {
                    // No heart is due; the countdown shrinks by the elapsed time and the modulo
                    // keeps it under one period, e.g. (2400 - 100) % 1800 = 500.
                    remainingTimeToOriginal = (remainingTime - gettingTotalSec) % (m_energyRefilTime * 60);
                    m_isEnergyFull = false;
                }
                // In the filled case remainingTimeToOriginal is still 0, the same value StopTimer
                // already set.
                fromSec = remainingTimeToOriginal;
            }
        }
        else
        {
            // No saved count is treated as full energy.
            SetFullEnergy();
        }
    }

    int GetRequiredTimeForEarnEnergy()
    {
        return m_energyRefilTime;
    }

    int GetRequiredMinEnergy()
    {
        return RYGridConfigManger.Instance().getRequiredEnergyCount();
    }

    public void ReduceEnergy()
    {
        m_currentEnergy -= RYGridConfigManger.Instance().getRequiredEnergyCount();

        // The count can still be above max here because CreditEnergy does not clamp it.
        if (m_currentEnergy >= m_maxHeartCount)
        {
            m_isEnergyFull = true;
        }
        else
        {
            if (m_currentEnergy < 0)
            {
                m_currentEnergy = 0;
            }

            // A drop from full has no running countdown, so a fresh refill period starts.
            if (fromSec <= 0)
            {
                fromSec = m_energyRefilTime * 60;
            }

            m_isEnergyFull = false;
           
        }
        // Only an exact zero reports the out-of-lives analytics event.
        if (m_currentEnergy == 0)
        {
            RYAnalyticsEventManager.SharedInstance().OutOfLives();
        }
        SaveCurentEnergy(true);
    }

   

    public void IncreaseEnergy()
    {
      
        IS_LEVEL_FAIL_QUIT = false;
        m_currentEnergy++;
        // Reaching max clamps the count, stops the timer and stores a zero countdown; listeners
        // receive the number of hearts still missing.
        if (m_currentEnergy >= m_maxHeartCount)
        {
            m_currentEnergy = m_maxHeartCount;
            m_isEnergyFull = true;
            StopTimer();
        }
        else
        {
            m_isEnergyFull = false;
        }

        SaveCurentEnergy(!m_isEnergyFull);

        GameEventManager.Instance.OnEventIncreaseEnergy(GetRemainingEnergyToBeFull());
    }

    /// <summary>
    /// Unlike IncreaseEnergy, the count is neither clamped nor is the timer stopped, so energy may
    /// exceed max and GetRemainingEnergyToBeFull may return a negative number.
    /// </summary>
    public void CreditEnergy(int count)
    {
        IS_LEVEL_FAIL_QUIT = false;
        m_currentEnergy+= count;
        if (m_currentEnergy >= m_maxHeartCount)
        {
            m_isEnergyFull = true;
        }
        else
        {
            m_isEnergyFull = false;
        }

        SaveCurentEnergy(!m_isEnergyFull);

        GameEventManager.Instance.OnEventIncreaseEnergy(GetRemainingEnergyToBeFull());
    }

    public int GetRemainingEnergyToBeFull()
    {
        return m_maxHeartCount - m_currentEnergy;
    }

    public bool IsEnergyFull()
    {
        return m_isEnergyFull;
    }

    /// <summary>
    /// Seconds since the time stored in sysString; a missing or unparsable value is caught and 0 is
    /// returned, so no offline hearts are credited.
    /// </summary>
    double GetTotalSecDiff()
    {
        double totalSecs = 0;


        try
        {
            long getTicksValue = Convert.ToInt64(PlayerPrefs.GetString("sysString"));

            DateTime myDateCurrent = DateTime.FromBinary(getTicksValue);

            TimeSpan myDatetimeSpan = DateTime.Now.Subtract(myDateCurrent);


            totalSecs = myDatetimeSpan.TotalSeconds;

        }
        catch
        {

        }

        return totalSecs;
    }

    public int GetCurrentEnergy()
    {
        return m_currentEnergy;
    }

    public bool HasSufficientEnergy()
    {
        bool hasSufficientEnergy = false;
        if (m_currentEnergy >= GetRequiredMinEnergy())
        {
            hasSufficientEnergy = true;
        }
        return hasSufficientEnergy;
    }

    public void SetFullEnergy()
    {
        IS_LEVEL_FAIL_QUIT = false;
        // A count already above max is left as it is.
        if (m_currentEnergy < m_maxHeartCount)
        {
            m_currentEnergy = m_maxHeartCount;
        }

        SaveCurentEnergy(false);

        m_isEnergyFull = true;

        StopTimer();

        GameEventManager.Instance.OnEventSetEnergyText(m_currentEnergy.ToString());
    }

    /// <summary>
    /// The running countdown plus one full period for each other missing heart: max 5, energy 2,
    /// fromSec 300 and an 1800 s period give 300 + 2*1800 = 3900.
    /// </summary>
    public float GetRemainingTimeToFullEnergy()
    {
        float remaningTime = 0;
        if (m_currentEnergy < m_maxHeartCount)
        {
            remaningTime = fromSec + ((m_maxHeartCount - (m_currentEnergy + 1)) * (m_energyRefilTime * 60));
        }

        return remaningTime;
    }

    public void StopTimer()
    {
        GameEventManager.Instance.OnEventSetEnergyTimerText(string.Empty);
        fromSec = 0;
        PlayerPrefs.SetInt("totalSeconds", Convert.ToInt32(fromSec));
    }

    /// <summary>
    /// The timer text is pushed only while the level map, the special event screen or a
    /// get-more-lives popup is current. When the countdown reaches zero a heart is added and, if
    /// still not full, a new period begins.
    /// </summary>
    public void UpdateTimer()
    {
        if (!m_isEnergyFull)
        {
            fromSec -= Time.deltaTime;

            if (fromSec > 0)
            {
              
                if (RYUserInterfaceManager.SharedInstance() != null && RYUserInterfaceManager.SharedInstance().CURRENT_UI!=null)
                {
                    if(RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.LevelMap || RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.SpecialEventScreen || RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.SpecialEventGetMoreLivesPopUp|| RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE == UserInterfaceStates.GetMoreLivesPopUp)
                    {
                        GameEventManager.Instance.OnEventSetEnergyTimerText(RYUtilities.getTimerString(fromSec));
                    }
                }
            }
            else
            {
                IncreaseEnergy();
                GameEventManager.Instance.OnEventSetEnergyText(m_currentEnergy.ToString());
                if (!m_isEnergyFull)
                {
                    fromSec = m_energyRefilTime * 60;
                }
               
            }

            // Saving the countdown each call lets StartEnergyManager resume from the last known
            // value.
            PlayerPrefs.SetInt("totalSeconds", Convert.ToInt32(fromSec));
        }

        // Stamped on every call, even when full, as the reference time for GetTotalSecDiff after a
        // restart or resume.
        PlayerPrefs.SetString("sysString", DateTime.Now.ToBinary().ToString());
    }

    void SaveCurentEnergy(bool saveTime)
    {
        PlayerPrefs.SetInt("currentEnergy", m_currentEnergy);
    }
}
