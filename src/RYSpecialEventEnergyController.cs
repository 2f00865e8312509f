/*
 * Drives the special-event heart refill timer on top of RYSpecialEventEnergyManager. fromSec holds
 * the seconds left until the next heart. A coroutine counts it down each frame, grants a heart at
 * zero, then either starts the next interval or stops once energy is full. The remaining seconds
 * are written to PlayerPrefs "SpecialEvent_TotalSeconds" every frame. On enable and on resume it
 * rebuilds energy from the saved seconds and timestamp; on pause and quit it saves them and,
 * inside a special-event grid level, charges energy. All UI updates go out as GameEventManager
 * events.
 */
using UnityEngine;
using System;
using System.Collections;

public class RYSpecialEventEnergyController : MonoBehaviour
{
    /// <summary>
    /// Set by the first OnEnable, or by SharedInstance creating a new GameObject; cleared by
    /// DestroySpecialEnergyController.
    /// </summary>
    private static RYSpecialEventEnergyController m_globalManger;
    private RYSpecialEventEnergyManager m_energyManager;
    /// <summary>
    /// True while the countdown coroutine should run; it also keeps UpdateTimerCountdown from
    /// starting a second coroutine.
    /// </summary>
    private bool isTimerActivated;
    /// <summary>
    /// Seconds until the next single heart, not until full energy.
    /// </summary>
    private float fromSec;
    private bool m_isEMInitialized=false;
    /// <summary>
    /// Set on pause and cleared on resume; while it is set, SaveEnergyTimer does nothing, so a quit
    /// that follows a pause neither charges nor saves a second time.
    /// </summary>
    private bool isPauseExuquited;
    /// <summary>
    /// Elapsed part of a full refill. With 5 hearts at 30 minutes each, the total is 9000 s; at 3
    /// hearts with 600 s left, the remaining time is 600 + 1*1800 = 2400, so this returns 6600.
    /// </summary>
    public float GET_PROGRESSIVE_TIME
    {
        get
        {
            int maxHeartsCount = RYConfigManager.SharedInstance().getMaxHeartsCount();
            int iRefillMinutes = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60;
            float totalTime = ((float)maxHeartsCount * (float)iRefillMinutes);
            float progressiveTime = totalTime - getRemainingTimeToFullEnergy();
            return progressiveTime;
        }
    }
    public string CURRENT_ENERGY_STRING
    {
        get
        {
            return m_energyManager.CURRENT_ENERGY.ToString();
        }
    }
    public bool IS_ENERGY_FULL
    {
        get
        {
            return m_energyManager.IS_ENERGY_FULL;
        }
    }

    /// <summary>
    /// True when current energy is at least the per-play cost from RYGridConfigManger.
    /// </summary>
    public bool HAS_SUFFICENT_ENERGY
    {
        get
        {
            return (m_energyManager.CURRENT_ENERGY < m_energyManager.GetRequiredMinEnergy()) ? false : true;
 
        }
    }
    private void OnEnable()
    {
        if (m_globalManger == null)
        {
            m_globalManger = this;
        }
        if (m_isEMInitialized == false)
        {
            m_isEMInitialized = true;
            InitializeEnergyManager();
        }
        // Unsubscribing before subscribing keeps repeated enables from attaching the handlers
        // twice.
        GameEventManager.Instance.SpecialEventReduceEnergySuccess -= SpecialEventReduceEnergySuccess;
        GameEventManager.Instance.SpecialEventReduceEnergySuccess += SpecialEventReduceEnergySuccess;
        GameEventManager.Instance.EventLanguageChange -= OnLanguageChange;
        GameEventManager.Instance.EventLanguageChange += OnLanguageChange;
    }
    private void OnDisable()
    {
        GameEventManager.Instance.SpecialEventReduceEnergySuccess -= SpecialEventReduceEnergySuccess;
        GameEventManager.Instance.EventLanguageChange -= OnLanguageChange;
    }
    public static RYSpecialEventEnergyController SharedInstance()
    {
        if (m_globalManger == null)
        {
            GameObject GM = new GameObject("RYSpecialEventEnergyController");
            m_globalManger = GM.AddComponent< RYSpecialEventEnergyController>();
        }
        return m_globalManger;
    }
    public RYSpecialEventEnergyManager GetEnergyManager()
    {
        return m_energyManager;
    }

    private void OnLanguageChange()
    {
        SaveEnergyTimer();
    }

    /// <summary>
    /// Spends energy and refreshes the text. When the timer was idle because energy was full,
    /// fromSec starts from 0 after StopTimer, so it gets one full interval; when the timer is
    /// already running, the current countdown continues unchanged.
    /// </summary>
    private void SpecialEventReduceEnergySuccess()
    {
        m_energyManager.ReduceEnergy();
        GameEventManager.Instance.OnSpecialEventSetEnergyText(CURRENT_ENERGY_STRING);

        if (!m_energyManager.IS_ENERGY_FULL)
        {
            if (!isTimerActivated)
            {
                //user might use chef to avoid failing in particular level. Increasing 
                //time which would have been taken to fill 1 heart
                fromSec += ((m_energyManager.GetRequiredTimeForEarnEnergy() * 60));
            }
            UpdateTimerCountdown();
        }
    }

    /// <summary>
    /// -1 stands for no saved countdown. The manager uses it together with the saved timestamp to
    /// grant offline hearts, and it reports the seconds left on the next heart in
    /// INITIAL_TOTAL_SECONDS. A positive value resumes the countdown; otherwise the timer text is
    /// cleared.
    /// </summary>
    private void InitializeEnergyManager()
    {
        if (m_energyManager == null)
        {
            m_energyManager = new RYSpecialEventEnergyManager();
        }
        int iRetainedSec = -1;
        if (PlayerPrefs.HasKey("SpecialEvent_TotalSeconds"))
        {
            iRetainedSec = PlayerPrefs.GetInt("SpecialEvent_TotalSeconds");
        }

        m_energyManager.StartSpecialEventEnergyManager(iRetainedSec);
        GameEventManager.Instance.OnSpecialEventSetEnergyText(CURRENT_ENERGY_STRING);

        int iInitialTimerSec = m_energyManager.INITIAL_TOTAL_SECONDS;
        if (iInitialTimerSec > 0)
        {
            fromSec = iInitialTimerSec;
            UpdateTimerCountdown();
        }
        else
        {
            GameEventManager.Instance.OnSpecialEventSetEnergyTimerText(string.Empty);
        }

        //to check if user has fail level on application quote so that resetlevel from the start can be handled
        RYSpecialEventManager.SharedInstance().LevelFailed();
    }

    /// <summary>
    /// Refreshes the energy text from the manager's current value and starts a one-interval
    /// countdown if energy is below max and no timer runs; it stops the timer when energy is full.
    /// </summary>
    public void CallDisplayUpdatedEnergy()
    {
        GameEventManager.Instance.OnSpecialEventSetEnergyText(CURRENT_ENERGY_STRING);

        if (!m_energyManager.IS_ENERGY_FULL)
        {
            if (!isTimerActivated)
            {
                fromSec += ((m_energyManager.GetRequiredTimeForEarnEnergy() * 60));
            }
            UpdateTimerCountdown();
        }
        else
        {
            StopTimer();
        }
    }

    public void SetFullEnergy()
    {
        m_energyManager.SetFullCurrentEnergy();
        StopTimer();
        GameEventManager.Instance.OnSpecialEventSetEnergyText(CURRENT_ENERGY_STRING);
    }

    /// <summary>
    /// Clearing the flag ends the coroutine loop on its next frame, which also clears the timer
    /// text; zeroing fromSec makes the next start add exactly one full interval.
    /// </summary>
    public void StopTimer()
    {
        isTimerActivated = false;
        fromSec = 0f;
    }

    void OnApplicationQuit()
    {
        SaveEnergyTimer();
    }

    /// <summary>
    /// Inside a special-event grid level, raising the reduce event charges energy through
    /// SpecialEventReduceEnergySuccess and the level is marked failed. fromSec is then rounded to
    /// whole seconds and saved, and ApplicationQuit stores the timestamp and energy that the next
    /// initialization measures against.
    /// </summary>
    private void SaveEnergyTimer()
    {
        if (isPauseExuquited == false)
        {
            if (RYGamePlayer.SharedInstance().isInGridGamePlay && RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                GameEventManager.Instance.OnSpecialEventReduceEnergySuccess();
                RYSpecialEventManager.SharedInstance().LevelFailed();
            }

            int iRemainingTime = System.Convert.ToInt32(fromSec);
            PlayerPrefs.SetInt("SpecialEvent_TotalSeconds", iRemainingTime);
            m_energyManager.ApplicationQuit();
        }
        
    }
    /// <summary>
    /// Records that a pause charged energy, so a resume that is still inside the grid level can
    /// give one heart back.
    /// </summary>
    private bool isEnergyReducedInPause = false;
    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            isPauseExuquited = true;
            
            if(RYGamePlayer.SharedInstance().isInGridGamePlay && RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
            {
                isEnergyReducedInPause = true;
                GameEventManager.Instance.OnSpecialEventReduceEnergySuccess();
            }

            int iRemainingTime = System.Convert.ToInt32(fromSec);
            PlayerPrefs.SetInt("SpecialEvent_TotalSeconds", iRemainingTime);
            m_energyManager.ApplicationQuit();
            // Forces the resume branch to reinitialize, so time spent in the background is
            // converted into hearts from the saved timestamp.
            m_isEMInitialized = false;
        }
        else
        {
            isPauseExuquited = false;
            if (m_isEMInitialized == false)
            {
                if (RYGamePlayer.SharedInstance().isInGridGamePlay)
                {
                    // IncreaseEnergy adds back one heart and saves it before
                    // InitializeEnergyManager reloads energy from PlayerPrefs.
                    if (isEnergyReducedInPause)
                    {
                        m_energyManager.IncreaseEnergy();
                        PlayerPrefs.SetInt("SpecialEvent_CurrentEnergy", m_energyManager.CURRENT_ENERGY);
                        isEnergyReducedInPause = false;
                    }
                }
                else
                {
                    // A resume outside grid gameplay tells RYSpecialEventManager the level was
                    // failed.
                    RYSpecialEventManager.SharedInstance().LevelFailed();
                }
                m_isEMInitialized = true;
                InitializeEnergyManager();
            }

        }
    }

    /// <summary>
    /// Sums the current countdown and one full interval for each further missing heart: at 3 of 5
    /// hearts with 600 s left and 1800 s per heart, this gives 600 + (5 - 4) * 1800 = 2400. It
    /// returns 0 when full.
    /// </summary>
    public float getRemainingTimeToFullEnergy()
    {
        float remainTime = 0f;
        int maxHeartsCount = RYConfigManager.SharedInstance().getMaxHeartsCount();
        int currentHeartsState = m_energyManager.CURRENT_ENERGY;
        int refillMinute = RYConfigManager.SharedInstance().getRefillMinutesForEachHeart()* 60;
        if (currentHeartsState < maxHeartsCount)
        {
            remainTime = fromSec + (maxHeartsCount - (currentHeartsState + 1)) * refillMinute;
        }
        return remainTime;
    }


    private void UpdateTimerCountdown()
    {
        if (!isTimerActivated)
		{
			isTimerActivated = true;
			StartCoroutine ("UpdateCoroutinTime");
		}
    }

    /// <summary>
    /// Started by name so it runs on this component. Time.deltaTime is subtracted each frame, and
    /// an overshoot carries into the next interval: -0.02 plus 1800 leaves 1799.98.
    /// </summary>
    private IEnumerator UpdateCoroutinTime()
    {
        while (isTimerActivated)
        {
            fromSec -= Time.deltaTime;
            if (fromSec > 0)
            {
                GameEventManager.Instance.OnSpecialEventSetEnergyTimerText(RYUtilities.getTimerString(fromSec));
            }
            else
            {
                m_energyManager.IncreaseEnergy();
                GameEventManager.Instance.OnSpecialEventSetEnergyText(CURRENT_ENERGY_STRING);

                if (m_energyManager.IS_ENERGY_FULL)
                {
                    isTimerActivated = false;
                    fromSec = 0f;
                }
                else
                {
                    fromSec += ((m_energyManager.GetRequiredTimeForEarnEnergy()*60));
                }
            }
            int iRemainingTime = System.Convert.ToInt32(fromSec);
            PlayerPrefs.SetInt("SpecialEvent_TotalSeconds", iRemainingTime);
            yield return null;
        }
        // Runs once the flag is cleared, whether by full energy here or by StopTimer.
        GameEventManager.Instance.OnSpecialEventSetEnergyTimerText(string.Empty);
        yield return null;
    }

    /// <summary>
    /// Clearing the static lets a later SharedInstance call create a fresh controller.
    /// </summary>
    public void DestroySpecialEnergyController()
    {
        m_globalManger = null;
        m_energyManager = null;
        Destroy(gameObject);
    }
}
