/*
 * Holds the special-event heart count and saves it to PlayerPrefs "SpecialEvent_CurrentEnergy" on
 * each change. The maximum comes from RYConfigManager and the cost per play from
 * RYGridConfigManger. At start it reconciles offline time: seconds elapsed since the "sysString"
 * timestamp written by ApplicationQuit are set against the saved countdown to grant hearts and to
 * find the seconds left on the next one.
 */
using UnityEngine;
using System;

public class RYSpecialEventEnergyManager
{
    private int m_currentEnergy;
    private int m_initialTotalSeconds;
    private bool m_isEnergyFull;
    private int m_secondDiff;
    private DateTime m_currentDate;
    private DateTime m_prevDate;

    public int CURRENT_ENERGY
    {
        get { return m_currentEnergy; }
    }
    public int INITIAL_TOTAL_SECONDS
    {
        get { return m_initialTotalSeconds; }
    }
    /// <summary>
    /// Recomputed from current and max energy on every read, so the cached field always ends up
    /// matching this comparison.
    /// </summary>
    public bool IS_ENERGY_FULL
    {
        get
        {
            m_isEnergyFull = (CURRENT_ENERGY < RYConfigManager.SharedInstance().getMaxHeartsCount()) ? false : true;
            return m_isEnergyFull;
        }
    }
    /// <summary>
    /// Example with 1800 s per heart, saved energy 2 of 5, remainingTime 600 and 4000 s elapsed:
    /// 600 s finish the pending heart, leaving 3400; 3400 / 1800 = 1 more heart, so energy becomes
    /// 4, and INITIAL_TOTAL_SECONDS = 1800 - (3400 - 1800) = 200. With only 300 s elapsed, no heart
    /// is granted and 300 s remain. Saved energy at or above max changes nothing and leaves 0
    /// seconds.
    /// </summary>
    public void StartSpecialEventEnergyManager(int remainingTime)
    {
        m_initialTotalSeconds = 0;
        if (PlayerPrefs.HasKey("SpecialEvent_CurrentEnergy"))
        {
            m_currentEnergy = System.Convert.ToInt32(PlayerPrefs.GetInt("SpecialEvent_CurrentEnergy"));

            if (m_currentEnergy < RYConfigManager.SharedInstance().getMaxHeartsCount())
            {
                int iEnergyCount;
                int iLongevity = System.Convert.ToInt32(GetTotalSecDiff());

                if (iLongevity >= remainingTime)
                {
                    iLongevity = iLongevity - remainingTime;
                    iEnergyCount = 1;
                    int multiplier = iLongevity / (RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60);
                    iEnergyCount = iEnergyCount + multiplier;
                    m_currentEnergy = m_currentEnergy + iEnergyCount;
                    if (m_currentEnergy < RYConfigManager.SharedInstance().getMaxHeartsCount())
                    {
                        m_initialTotalSeconds = (RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60) - (iLongevity - (multiplier * (RYConfigManager.SharedInstance().getRefillMinutesForEachHeart() * 60)));
                        m_isEnergyFull = false;
                    }
                    else
                    {
                        m_currentEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount();
                        m_isEnergyFull = true;
                        // Calls SharedInstance, which creates the controller GameObject if none
                        // exists yet.
                        RYSpecialEventEnergyController.SharedInstance().StopTimer();
                    }
                    PlayerPrefs.SetInt("SpecialEvent_CurrentEnergy", m_currentEnergy);
                }
                else
                {
                    m_initialTotalSeconds = remainingTime - iLongevity;
                    m_isEnergyFull = false;
                }
            }
        }
        else
        {
            // With no saved energy, energy starts full.
            m_currentEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount();
            m_isEnergyFull = true;
            RYSpecialEventEnergyController.SharedInstance().StopTimer();
        }
    }
    public int GetRequiredTimeForEarnEnergy()
    {
        return RYConfigManager.SharedInstance().getRefillMinutesForEachHeart();
    }

    public int GetRequiredMinEnergy()
    {
        return RYGridConfigManger.Instance().getRequiredEnergyCount();
    }
    /// <summary>
    /// Subtracts the per-play cost. Values below max are floored at 0, while values above max,
    /// which CreditEnergy can produce, are kept: 7 with max 5 and cost 1 becomes 6 and counts as
    /// full.
    /// </summary>
    public void ReduceEnergy()
    {
        m_currentEnergy-= RYGridConfigManger.Instance().getRequiredEnergyCount();
        if (m_currentEnergy >= RYConfigManager.SharedInstance().getMaxHeartsCount())
        {
            m_isEnergyFull = true;
        }
        else
        {
            m_currentEnergy = (m_currentEnergy < 0) ? 0 : m_currentEnergy;
            m_isEnergyFull = false;
        }

        PlayerPrefs.SetInt("SpecialEvent_CurrentEnergy", m_currentEnergy);
    }
    /// <summary>
    /// Caps at max, unlike CreditEnergy.
    /// </summary>
    public void IncreaseEnergy()
    {
        m_currentEnergy++;
        if (m_currentEnergy >= RYConfigManager.SharedInstance().getMaxHeartsCount())
        {
            m_currentEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount();
            m_isEnergyFull = true;
        }
        else
        {
            m_isEnergyFull = false;
        }

        PlayerPrefs.SetInt("SpecialEvent_CurrentEnergy", m_currentEnergy);
    }
    /// <summary>
    /// Does not cap, so energy can exceed max, and GetRemainingEnergyToBeFull can then return a
    /// negative value.
    /// </summary>
    public void CreditEnergy(int count)
    {
        m_currentEnergy += count;
        if (m_currentEnergy >= RYConfigManager.SharedInstance().getMaxHeartsCount())
        {
            m_isEnergyFull = true;
        }
        else
        {
            m_isEnergyFull = false;
        }

        PlayerPrefs.SetInt("SpecialEvent_CurrentEnergy", m_currentEnergy);
    }
    public int GetRemainingEnergyToBeFull()
    {
        int iRemainingEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount() - m_currentEnergy;
        return iRemainingEnergy;
    }
    /// <summary>
    /// Raises energy to max but never lowers a value that is already above it.
    /// </summary>
    public void SetFullCurrentEnergy()
    {
        if (m_currentEnergy < RYConfigManager.SharedInstance().getMaxHeartsCount())
        {
            m_currentEnergy = RYConfigManager.SharedInstance().getMaxHeartsCount();
        }
        m_isEnergyFull = true;
        PlayerPrefs.SetInt("SpecialEvent_CurrentEnergy", m_currentEnergy);
    }
    private double GetTotalSecDiff()
    {
        // The timestamp is local DateTime.Now stored with ToBinary, so the difference is negative
        // if the device clock moved back.
        m_currentDate = System.DateTime.Now;
        // A missing "sysString" counts as no time passed; Convert.ToInt64 throws on a non-numeric
        // value.
        if (!PlayerPrefs.HasKey("sysString"))
        {
            return 0;
        }
        long temp = Convert.ToInt64(PlayerPrefs.GetString("sysString"));
        m_prevDate = DateTime.FromBinary(temp);
        return m_currentDate.Subtract(m_prevDate).TotalSeconds;
    }
    /// <summary>
    /// Writes the timestamp and energy that GetTotalSecDiff and StartSpecialEventEnergyManager read
    /// on the next start.
    /// </summary>
    public void ApplicationQuit()
    {
        PlayerPrefs.SetString("sysString", System.DateTime.Now.ToBinary().ToString());
        PlayerPrefs.SetInt("SpecialEvent_CurrentEnergy", m_currentEnergy);
    }
}
