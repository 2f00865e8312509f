/*
 * Decides whether IronSource rewarded videos and interstitials may be shown on a few game screens,
 * shows them, and reports the outcome through caller callbacks. The availability checks fetch the
 * area's level table and let levelRangeCheck pick the row for the current level, which fills the
 * shared adsPerDayCount and timeDuration fields. They then test the daily count and minimum gap
 * kept in PlayerPrefs before asking the SDK. The Show methods store the callbacks, bump the area's
 * counter and last-shown time, and start the SDK show; SDK event handlers later invoke and clear
 * the callbacks. ResetDayCounts zeroes counters at a row's starting level.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;

public class RYAdsIronSourceMediationManager : MonoBehaviour {
    
    /// <summary>
    /// Set by the Show methods. Every handler nulls it right after invoking it, so it fires at most
    /// once per show.
    /// </summary>
    private Action<bool, bool> CompletionHandler; //bool value1 indicates whether to show interstitial if rewarded video fails, value2 is IsError true means error occured while displaying ad
    /// <summary>
    /// Receives true whenever an ad ends by close, reward, failure or the timed fallback. Like
    /// CompletionHandler, it is cleared after one call.
    /// </summary>
    private Action<bool> AdDisplayOverHandler;
    /// <summary>
    /// True while WaitForRewardedCallback is pending, so the closed and ended events together start
    /// only one timed fallback.
    /// </summary>
    private bool m_isWaitingForRewardedCallback = false;
    /// <summary>
    /// Key handed to IronSource.Agent.init in Initialize.
    /// </summary>
    private const string  APP_ID="YOUR_IRONSOURCE_APP_KEY";
    //static
    private static RYAdsIronSourceMediationManager mGlobalRef; 
      
    // ads display area details variables
    object m_adDisplayDetails = null;
    /// <summary>
    /// Level table of the area being checked, keyed by level numbers as strings; replaced on each
    /// levelRangeCheck.
    /// </summary>
    Dictionary<string, object> levelRAngeToDisplayAds = new Dictionary<string, object>();
    /// <summary>
    /// Row picked for the range under test, read for its Count and TimeDurationBetweenAds entries.
    /// </summary>
    Dictionary<string, object> levelRAngeToDisplayAdsWithTime = new Dictionary<string, object>();
    /// <summary>
    /// Keys of the current table in the dictionary's enumeration order, which levelRangeCheck
    /// treats as consecutive range bounds.
    /// </summary>
    List<string> levelValues = new List<string>();
    /// <summary>
    /// Per-area key lists rebuilt on each ResetDayCounts; they are separate from the list
    /// levelRangeCheck uses.
    /// </summary>
    List<string> levelValuesForSpinWheel = new List<string>();
    List<string> levelValuesForASkLife = new List<string>();
    List<string> levelValuesForIAp = new List<string>();
    List<string> levelValuesForChefScreen = new List<string>();
    List<string> levelValuesForLevelComplete = new List<string>();
    /// <summary>
    /// adsPerDayCount and timeDuration hold the limits of the last matched row. They keep their old
    /// values when a row lacks an entry or nothing matches. perDayViewCount is only ever set to
    /// zero before being written to PlayerPrefs.
    /// </summary>
    int perDayViewCount = 0, adsPerDayCount = 0, timeDuration = 0,iapIndex=0;
    /// <summary>
    /// Result of the last levelRangeCheck; returned unchanged when the table has fewer than two
    /// keys.
    /// </summary>
    bool islevelSet = false;
    /// <summary>
    /// Table for the area last checked. An area not handled by the calling method reuses whatever
    /// the previous call stored here.
    /// </summary>
    object levelRange;
    #region ads disply area
    /// <summary>
    /// Rewarded ads pass only if four checks hold: the current level falls in a configured range,
    /// that range's daily count is below its limit, enough minutes have passed since the last show,
    /// and the SDK reports a video ready. levelRangeCheck must run first because it sets the limits
    /// the next two checks read.
    /// </summary>
    public bool isAdsAvailable( AdsDisplayArea adsDisplayArea)
    {
        if (adsDisplayArea == AdsDisplayArea.eSpinWheel)
        {
            levelRange = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForSpinWheel);
        }
        else if( adsDisplayArea == AdsDisplayArea.eAskLife)
        {
            levelRange = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForAskLife);
        }
        
        bool isLevelcheck = levelRangeCheck(levelRange);
        if (isLevelcheck && !CheckPerDayLimitReached(adsDisplayArea, adsPerDayCount) && CheckTimeGapBetweenAds(adsDisplayArea, timeDuration))
        {
        	// The SDK is asked last, so it is consulted only for an area whose limits already
        	// pass.
        	if (IronSource.Agent.isRewardedVideoAvailable())
        	    return true;
        	else
        	    return false;
        }
        return false;
    }
    /// <summary>
    /// Treats consecutive key pairs as inclusive ranges [key i, key i+1] and compares them with the
    /// current level, which is LevelProgress.Count + 1. Example: with keys 1, 10, 20 and 11 levels
    /// done, the current level is 12. The pair (1, 10) misses and the pair (10, 20) matches, so row
    /// 10's Count and TimeDurationBetweenAds become the limits and true is returned. The last key
    /// only ever serves as an upper bound, so its own row is never read.
    /// </summary>
    private bool levelRangeCheck(object levelRange)
    {
        if (levelValues != null)
        {
            // Cleared first so that a range that is not a dictionary leaves no keys and the loop
            // is skipped.
            levelValues.Clear();
        }
        if (levelRange != null)
        {
            levelRAngeToDisplayAds = levelRange as Dictionary<string, object>;
            if (levelRAngeToDisplayAds != null)
            {
                levelValues = new List<string>(levelRAngeToDisplayAds.Keys);
            }
        }
        if (levelValues == null)
        {
            levelValues = new List<string>();
        }
        // Count - 1 stops before the last key because each step also reads the next key; with zero
        // or one key, nothing runs.
        for (int i = 0; i < levelValues.Count - 1; i++)
        {
            // Keys must parse as integers; Convert.ToInt32 throws on any other text.
            int value = Convert.ToInt32(levelValues[i]);
            int valueToCompare = Convert.ToInt32(levelValues[i + 1]);
            levelRAngeToDisplayAdsWithTime = levelRAngeToDisplayAds[levelValues[i]] as Dictionary<string, object>;
            // A level equal to a shared bound, such as 10 in the example above, matches the
            // earlier pair (1, 10) first and takes row 1's limits.
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= value && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= valueToCompare)
            {
                if (levelRAngeToDisplayAdsWithTime.ContainsKey("Count"))
                {
                    m_adDisplayDetails = levelRAngeToDisplayAdsWithTime["Count"] as object;
                    // A null entry becomes 0, which CheckPerDayLimitReached treats as no ads
                    // allowed.
                    adsPerDayCount = m_adDisplayDetails == null ? 0 : Convert.ToInt32(m_adDisplayDetails);
                }
                if (levelRAngeToDisplayAdsWithTime.ContainsKey("TimeDurationBetweenAds"))
                {
                    m_adDisplayDetails = levelRAngeToDisplayAdsWithTime["TimeDurationBetweenAds"] as object;
                    // A null entry becomes 0 minutes, so any positive time since the last show
                    // passes the gap check.
                    timeDuration = m_adDisplayDetails == null ? 0 : Convert.ToInt32(m_adDisplayDetails);
                }

            }
            // Stops at the first matching pair. If every pair misses, the result ends as false.
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= value && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= valueToCompare)
            {
                islevelSet = true;
                break;
            }
            else
            {
                islevelSet = false;
            }
        }
        return islevelSet;
    }
    /// <summary>
    /// Same gating as isAdsAvailable, but for the three interstitial areas and with
    /// isInterstitialReady as the final check.
    /// </summary>
    public bool isInterestitialAdsAvailable(AdsDisplayArea adsDisplayArea)
    {
        if (adsDisplayArea == AdsDisplayArea.eInterestitialInChefScreen)
        {
            levelRange = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForChefScreenAds);
        }
        else if (adsDisplayArea == AdsDisplayArea.eInterestitialInIAPScreen)
        {
            levelRange = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForIapAds);
        }
        else if (adsDisplayArea == AdsDisplayArea.eInterestitialInLevelCompleteScreen)
        {
            levelRange = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForLevelCompleteAds);
        }

        bool isLevelcheck = levelRangeCheck(levelRange);
        
        if (isLevelcheck && !CheckPerDayLimitReached(adsDisplayArea, adsPerDayCount) && CheckTimeGapBetweenAds(adsDisplayArea, timeDuration))
        {
        	if (IronSource.Agent.isInterstitialReady())
        		return true;
        	else
        	    return false;
        }
        return false;
    }
    /// <summary>
    /// Zeroes an area's daily counter and removes its last-shown time only when the current level
    /// equals a range's lower bound exactly. The five blocks repeat one scan per area over their
    /// own key lists. Example with keys 1, 10, 20: at level 10, the pair (1, 10) contains it but 10
    /// is not 1, so the scan goes on and the pair (10, 20) resets. At level 15 nothing resets. At
    /// level 20, the last key, nothing resets because that key is never a lower bound.
    /// </summary>
    public void ResetDayCounts()
    {
        //spinWheel
        object levelRange = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForSpinWheel);
        if (levelValuesForSpinWheel != null)
        {
            levelValuesForSpinWheel.Clear();
        }
        if (levelRange != null)
        {
            Dictionary<string, object> levelRAngeToDisplayAds = levelRange as Dictionary<string, object>;
            if (levelRAngeToDisplayAds != null)
            {
                levelValuesForSpinWheel = new List<string>(levelRAngeToDisplayAds.Keys);
            }
        }
        if (levelValuesForSpinWheel == null)
        {
            levelValuesForSpinWheel = new List<string>();
        }
        for (int i = 0; i < levelValuesForSpinWheel.Count - 1; i++)
        {
            int value = Convert.ToInt32(levelValuesForSpinWheel[i]);
            int valueToCompare = Convert.ToInt32(levelValuesForSpinWheel[i + 1]);
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= value && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= valueToCompare)
            {
                if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) == value)
                {
                    perDayViewCount = 0;
                    PlayerPrefs.SetInt("Ads_PerDayViewCount", perDayViewCount);
                    // Removing the last-shown key makes CheckTimeGapBetweenAds pass at once for
                    // this area.
                    PlayerPrefs.DeleteKey("Ads_LastShownTime_inSpinWheel");
                    // Only this area's scan ends here; the remaining areas are still checked.
                    break;
                }
            }
        }
        //askLife
        object levelRange2 = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForAskLife);
        if (levelValuesForASkLife != null)
        {
            levelValuesForASkLife.Clear();
        }
        if (levelRange2 != null)
        {
            Dictionary<string, object> levelRAngeToDisplayAds = levelRange2 as Dictionary<string, object>;
            if (levelRAngeToDisplayAds != null)
            {
                levelValuesForASkLife = new List<string>(levelRAngeToDisplayAds.Keys);
            }
        }
        if (levelValuesForASkLife == null)
        {
            levelValuesForASkLife = new List<string>();
        }
        for (int i = 0; i < levelValuesForASkLife.Count - 1; i++)
        {
            int value = Convert.ToInt32(levelValuesForASkLife[i]);
            int valueToCompare = Convert.ToInt32(levelValuesForASkLife[i + 1]);
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= value && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= valueToCompare)
            {
                if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) == value)
                {
                    perDayViewCount = 0;
                    PlayerPrefs.SetInt("Ads_PerDayViewCountForAskLife", perDayViewCount);
                    PlayerPrefs.DeleteKey("Ads_LastShownTime_inAskLife");
                    break;
                }
            }
        }
        //interestitail
        //chefeScreen
        object levelRange3 = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForChefScreenAds);
        if (levelValuesForChefScreen != null)
        {
            levelValuesForChefScreen.Clear();
        }
        if (levelRange3 != null)
        {
            Dictionary<string, object> levelRAngeToDisplayAds = levelRange3 as Dictionary<string, object>;
            if (levelRAngeToDisplayAds != null)
            {
                levelValuesForChefScreen = new List<string>(levelRAngeToDisplayAds.Keys);
            }
        }
        if (levelValuesForChefScreen == null)
        {
            levelValuesForChefScreen = new List<string>();
        }
        for (int i = 0; i < levelValuesForChefScreen.Count - 1; i++)
        {
            int value = Convert.ToInt32(levelValuesForChefScreen[i]);
            int valueToCompare = Convert.ToInt32(levelValuesForChefScreen[i + 1]);
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= value && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= valueToCompare)
            {
                if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) == value)
                {
                    perDayViewCount = 0;
                    PlayerPrefs.SetInt("Ads_PerDayViewCountFor_INTER_AdsInChefScreen", perDayViewCount);
                    PlayerPrefs.DeleteKey("Ads_LastShownTime_inChefScreen_INTER");
                    break;
                }
            }
        }
        //iap
        object levelRange4 = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForIapAds);
        if (levelValuesForIAp != null)
        {
            levelValuesForIAp.Clear();
        }
        if (levelRange4 != null)
        {
            Dictionary<string, object> levelRAngeToDisplayAds = levelRange4 as Dictionary<string, object>;
            if (levelRAngeToDisplayAds != null)
            {
                levelValuesForIAp = new List<string>(levelRAngeToDisplayAds.Keys);
            }
        }
        if (levelValuesForIAp == null)
        {
            levelValuesForIAp = new List<string>();
        }
        for (int i = 0; i < levelValuesForIAp.Count - 1; i++)
        {
            int value = Convert.ToInt32(levelValuesForIAp[i]);
            int valueToCompare = Convert.ToInt32(levelValuesForIAp[i + 1]);
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= value && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= valueToCompare)
            {
                if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) == value)
                {
                    perDayViewCount = 0;
                    PlayerPrefs.SetInt("Ads_PerDayViewCountFor_INTER_AdsInIap", perDayViewCount);
                    PlayerPrefs.DeleteKey("Ads_LastShownTime_inIAPd_INTER");
                    break;
                }
            }
        }
        //level complete
        object levelRange5 = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eLevelRangeForLevelCompleteAds);
        if (levelValuesForLevelComplete != null)
        {
            levelValuesForLevelComplete.Clear();
        }
        if (levelRange5 != null)
        {
            Dictionary<string, object> levelRAngeToDisplayAds = levelRange5 as Dictionary<string, object>;
            if (levelRAngeToDisplayAds != null)
            {
                levelValuesForLevelComplete = new List<string>(levelRAngeToDisplayAds.Keys);
            }
        }
        if (levelValuesForLevelComplete == null)
        {
            levelValuesForLevelComplete = new List<string>();
        }
        for (int i = 0; i < levelValuesForLevelComplete.Count - 1; i++)
        {
            int value = Convert.ToInt32(levelValuesForLevelComplete[i]);
            int valueToCompare = Convert.ToInt32(levelValuesForLevelComplete[i + 1]);
            if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) >= value && (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) <= valueToCompare)
            {
                if ((RYUserConfigManager.SharedInstance().LevelProgress.Count + 1) == value)
                {
                    perDayViewCount = 0;
                    PlayerPrefs.SetInt("Ads_PerDayViewCountFor_INTER_Ads_for_level_complete", perDayViewCount);
                    PlayerPrefs.DeleteKey("Ads_LastShownTime_inLevelComplete_INTER");
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Reads the area's stored count and reports the limit as reached when count &gt;= adsPerday,
    /// so a limit of 0 or below is always reached. Example: with limit 3, a count of 2 allows one
    /// more and a count of 3 blocks. An area outside the switch reads a count of 0, so it passes
    /// only for a positive limit.
    /// </summary>
    bool CheckPerDayLimitReached(AdsDisplayArea adsDisplayArea, int adsPerday)//adsPerDay is config value
    {
        int viewCount = 0;
        bool isViewCountExceded = true;
        int maxViewCount = 0;
        maxViewCount = adsPerday;
        switch (adsDisplayArea)
        {
            case AdsDisplayArea.eSpinWheel:
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCount", 0);
                break;
            case AdsDisplayArea.eAskLife:
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountForAskLife", 0);
                break;
            case AdsDisplayArea.eInterestitialInLevelCompleteScreen:
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountFor_INTER_Ads_for_level_complete", 0);
                break;
            case AdsDisplayArea.eInterestitialInChefScreen:
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountFor_INTER_AdsInChefScreen", 0);
                break;
            case AdsDisplayArea.eInterestitialInIAPScreen:
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountFor_INTER_AdsInIap", 0);
                break;
        }

        if (viewCount >= maxViewCount)
        {
            isViewCountExceded = true;
        }
        else
        {
            isViewCountExceded = false;
        }
        return isViewCountExceded;
    }


    /// <summary>
    /// The stored time is DateTime.ToBinary as a string, written when an ad is shown.
    /// timeDuration is in minutes.
    /// </summary>
    bool CheckTimeGapBetweenAds(AdsDisplayArea adsDisplayArea, int timeDuration)
    {
        // A missing key means no show has been recorded since the last reset, so the area passes.
        // Otherwise, elapsed minutes must be strictly greater than timeDuration. Example: with a
        // 5-minute gap, a show exactly 5 minutes ago fails and passes a moment later. Any area not
        // in the switch returns false.
        bool pass = false;
        int durationInMin = timeDuration;
        long lastAdShownTime = 0;
        switch (adsDisplayArea)
        {
            case AdsDisplayArea.eSpinWheel:
                if (PlayerPrefs.HasKey("Ads_LastShownTime_inSpinWheel") == false)
                {
                    pass = true;
                }
                else
                {
                    // This throws if the stored string is not a number. It is written only by
                    // ShowRewaredVideoAd.
                    lastAdShownTime = Convert.ToInt64(PlayerPrefs.GetString("Ads_LastShownTime_inSpinWheel"));
                    System.DateTime adTime = System.DateTime.FromBinary(lastAdShownTime);
                    // DateTime.Now is local time, as is the value the Show methods save. If the
                    // clock is set back before the saved time, the difference is negative and the
                    // check fails for any non-negative duration.
                    System.DateTime currentTime = System.DateTime.Now;
                    System.TimeSpan timeDiff = currentTime.Subtract(adTime);
                    if (timeDiff.TotalMinutes > durationInMin)
                    {
                        pass = true;
                    }
                }
                break;
            case AdsDisplayArea.eAskLife:
                if (PlayerPrefs.HasKey("Ads_LastShownTime_inAskLife") == false)
                {
                    pass = true;
                }
                else
                {
                    lastAdShownTime = Convert.ToInt64(PlayerPrefs.GetString("Ads_LastShownTime_inAskLife"));
                    System.DateTime adTime = System.DateTime.FromBinary(lastAdShownTime);
                    System.DateTime currentTime = System.DateTime.Now;
                    System.TimeSpan timeDiff = currentTime.Subtract(adTime);
                    if (timeDiff.TotalMinutes > durationInMin)
                    {
                        pass = true;
                    }
                }
                break;
            case AdsDisplayArea.eInterestitialInChefScreen:
                if (PlayerPrefs.HasKey("Ads_LastShownTime_inChefScreen_INTER") == false)
                {
                    pass = true;
                }
                else
                {
                    // Interstitial timestamps are written by ShowInterestitialVideoAd in the same
                    // ToBinary text form.
                    lastAdShownTime = Convert.ToInt64(PlayerPrefs.GetString("Ads_LastShownTime_inChefScreen_INTER"));
                    System.DateTime adTime = System.DateTime.FromBinary(lastAdShownTime);
                    System.DateTime currentTime = System.DateTime.Now;
                    System.TimeSpan timeDiff = currentTime.Subtract(adTime);
                    if (timeDiff.TotalMinutes > durationInMin)
                    {
                        pass = true;
                    }
                }
                break;
            case AdsDisplayArea.eInterestitialInIAPScreen:
                if (PlayerPrefs.HasKey("Ads_LastShownTime_inIAPd_INTER") == false)
                {
                    pass = true;
                }
                else
                {
                    lastAdShownTime = Convert.ToInt64(PlayerPrefs.GetString("Ads_LastShownTime_inIAPd_INTER"));
                    System.DateTime adTime = System.DateTime.FromBinary(lastAdShownTime);
                    System.DateTime currentTime = System.DateTime.Now;
                    System.TimeSpan timeDiff = currentTime.Subtract(adTime);
                    if (timeDiff.TotalMinutes > durationInMin)
                    {
                        pass = true;
                    }
                }
                break;
            case AdsDisplayArea.eInterestitialInLevelCompleteScreen:
                if (PlayerPrefs.HasKey("Ads_LastShownTime_inLevelComplete_INTER") == false)
                {
                    pass = true;
                }
                else
                {
                    lastAdShownTime = Convert.ToInt64(PlayerPrefs.GetString("Ads_LastShownTime_inLevelComplete_INTER"));
                    System.DateTime adTime = System.DateTime.FromBinary(lastAdShownTime);
                    System.DateTime currentTime = System.DateTime.Now;
                    System.TimeSpan timeDiff = currentTime.Subtract(adTime);
                    if (timeDiff.TotalMinutes > durationInMin)
                    {
                        pass = true;
                    }
                }
                break;
        }
        return pass;
    }
    #endregion
    
    /// <summary>
    /// Builds the manager on first call as a child of the utility controller object and runs
    /// Initialize once; later calls return the same component. The IronSourceEvents component is
    /// attached to the manager's own object, while the child object named IronSourceEvents receives
    /// no component here.
    /// </summary>
    public static RYAdsIronSourceMediationManager SharedInstance() {
        if (mGlobalRef == null) {
            GameObject controllerGameObject = RYUtilityManagerController.GetController ();
            GameObject adsController = new GameObject ("RYAdsIronSourceMediationManager");
            adsController.transform.SetParent(controllerGameObject.transform);
			
            mGlobalRef = adsController.AddComponent(typeof(RYAdsIronSourceMediationManager)) as RYAdsIronSourceMediationManager;
            
            GameObject iS_Controller = new GameObject ("IronSourceEvents");
			iS_Controller.transform.SetParent(adsController.transform);
			
			adsController.AddComponent (typeof(IronSourceEvents));

            // Runs after AddComponent so the instance exists when its handlers are registered.
            mGlobalRef.Initialize();
        }
        return mGlobalRef;

    }
    // Use this for initialization
    void Initialize () {
        // Handlers are attached before init so SDK callbacks raised during initialization are
        // received.
        RegisterEvents();
        
        // Init iS ads
        IronSource.Agent.reportAppStarted();
        // SDK init
        IronSourceConfig.Instance.setClientSideCallbacks(true);
        string id = IronSource.Agent.getAdvertiserId();
        RYUtilities.LogText("IronSource.Agent.getAdvertiserId : " + id);
        
        // validate integration
        IronSource.Agent.validateIntegration();
        
        // Only the rewarded video and interstitial units are started. No interstitial is loaded
        // here; loadInterestitialAds and the load-failure handler do that.
        IronSource.Agent.init (APP_ID, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
        IronSource.Agent.setAdaptersDebug(false);
    }

    #region Registration

    private void RegisterEvents()
    {
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
        
        IronSourceEvents.onInterstitialAdReadyEvent += InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
    }
    
    /// <summary>
    /// Handlers are removed when the component is disabled and are added again only through
    /// Initialize, which SharedInstance calls once.
    /// </summary>
    void OnDisable()
    {
       UnRegisterEvents(); 
    }
    
    private void UnRegisterEvents()
    {
        IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent -= RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
        
        IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialAdReadyEvent;
        IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialAdLoadFailedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialAdShowSucceededEvent;
        IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialAdShowFailedEvent;
        IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
    }
    #endregion

    #region Interstitial ad events

    /// <summary>
    /// Requests a new load immediately, so every failed load is followed by another attempt.
    /// </summary>
    void InterstitialAdLoadFailedEvent (IronSourceError error) {
        RYUtilities.LogText("I got InterstitialVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
        IronSource.Agent.loadInterstitial ();
    }

    void InterstitialAdShowSucceededEvent () {

    }

    /// <summary>
    /// A failed show reports (false, true) and then signals display over with true. Both callbacks
    /// are cleared so a later event cannot fire them again.
    /// </summary>
    void InterstitialAdShowFailedEvent (IronSourceError error) {
        RYUtilities.LogText("I got InterstitialVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
        if (CompletionHandler != null) {
            CompletionHandler (false, true);
            CompletionHandler = null;
        }
        if (AdDisplayOverHandler != null) {
            AdDisplayOverHandler (true);
            AdDisplayOverHandler = null;
        }
    }

    void InterstitialAdClickedEvent () {

    }

    /// <summary>
    /// Closing reports (false, false): no reward flag and no error.
    /// </summary>
    void InterstitialAdClosedEvent () {
        RYUtilities.LogText("I got InterstitialVideoAdClosedEvent");
        if (CompletionHandler != null) {
            CompletionHandler (false, false);
            CompletionHandler = null;
        }
        if (AdDisplayOverHandler != null) {
            AdDisplayOverHandler (true);
            AdDisplayOverHandler = null;
        }
    }

    /// <summary>
    /// A finished interstitial load leaves any pending request untouched. loads
    /// are started from loadInterestitialAds and after each load failure, so this can arrive while
    /// a show is pending.
    /// </summary>
    void InterstitialAdReadyEvent () {
        RYUtilities.LogText("I got InterstitialVideoAdRewardedEvent");
    }

    void InterstitialAdOpenedEvent () {
        RYUtilities.LogText("I got InterstitialVideoAdOpenedEvent");
        
    }
    
    /// <summary>
    /// Loads an interstitial only once the current level, LevelProgress.Count + 1, reaches the
    /// configured required level. Example: with required level 5 and 4 levels done, 5 &gt;= 5, so a
    /// load starts.
    /// </summary>
    public void loadInterestitialAds()
    {
        bool interEnabled = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >=
                RYConfigManager.SharedInstance().GetAdsRequiredLevel(AdsType.eInterstitial);

        if (interEnabled)
        {
            IronSource.Agent.loadInterstitial ();
        }
    }

    #endregion

    #region ad events for revamp
    /// <summary>
    /// Forwards Unity's pause and resume to the SDK.
    /// </summary>
    void OnApplicationPause(bool isPaused) {    
        RYUtilities.LogText ("OnApplicationPause = " + isPaused);
        IronSource.Agent.onApplicationPause(isPaused);
    }

    #endregion
    #region Ironsource agent events

    void RewardedVideoAvailabilityChangedEvent (bool canShowAd) {
        RYUtilities.LogText("I got RewardedVideoAvailabilityChangedEvent, value = " + canShowAd);
        if (canShowAd) {

        }
    }

    void RewardedVideoAdOpenedEvent () {
        RYUtilities.LogText("I got RewardedVideoAdOpenedEvent");
    }

    /// <summary>
    /// The reward event reports (true, false) at once. If it arrives while WaitForRewardedCallback
    /// is still waiting, the coroutine later finds the callbacks cleared and calls nothing.
    /// </summary>
    void RewardedVideoAdRewardedEvent (IronSourcePlacement ssp) {
        RYUtilities.LogText ("I got RewardedVideoAdRewardedEvent, amount = " + ssp.getRewardAmount () + " name = " + ssp.getRewardName ());
        if (CompletionHandler != null) {
            RYUtilities.LogText ("Send the completion handler true");
            CompletionHandler (true, false);
            CompletionHandler = null;
        }
        if (AdDisplayOverHandler != null) {
            AdDisplayOverHandler (true);
            AdDisplayOverHandler = null;
        }
    }

    /// <summary>
    /// A close falls back to reporting false after the wait, unless a fallback is already pending
    /// from the ended event.
    /// </summary>
    void RewardedVideoAdClosedEvent () {
        if (!m_isWaitingForRewardedCallback)
            StartCoroutine ("WaitForRewardedCallback", false);
    }

    void RewardedVideoAdStartedEvent () {
        RYUtilities.LogText("I got RewardedVideoAdStartedEvent");
    }

    /// <summary>
    /// Ending the video starts a fallback that reports true after the wait, unless the reward event
    /// clears the callback first.
    /// </summary>
    void RewardedVideoAdEndedEvent () {
        RYUtilities.LogText("I got RewardedVideoAdEndedEvent");
        if (!m_isWaitingForRewardedCallback)
            StartCoroutine ("WaitForRewardedCallback", true);
    }

    /// <summary>
    /// Takes a single argument because StartCoroutine by name passes one object. The flag stays set
    /// for the whole wait, so the close and ended events share one fallback, and it is cleared only
    /// after the callbacks run.
    /// </summary>
    IEnumerator WaitForRewardedCallback (bool valueToPass) {
        m_isWaitingForRewardedCallback = true;
        // Yields whatever RYConstants.kOneSeconds holds before reporting, which lets a reward
        // event that arrives during the wait report first.
        yield return RYConstants.kOneSeconds;

        if (CompletionHandler != null) {
            CompletionHandler (valueToPass, false);
            CompletionHandler = null;
        }
        if (AdDisplayOverHandler != null) {
            AdDisplayOverHandler (true);
            AdDisplayOverHandler = null;
        }
        m_isWaitingForRewardedCallback = false;
    }

    /// <summary>
    /// Reports (false, true) so the caller can tell a failed show from a finished one.
    /// </summary>
    void RewardedVideoAdShowFailedEvent (IronSourceError error) {
        RYUtilities.LogText("I got RewardedVideoAdShowFailedEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
        if (CompletionHandler != null) {
            RYUtilities.LogText("Send the completion handler false");
            CompletionHandler (false, true);
            CompletionHandler = null;
        }
        if (AdDisplayOverHandler != null) {
            AdDisplayOverHandler (true);
            AdDisplayOverHandler = null;
        }
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Shows an IronSource rewarded video for the given placement, if one is available.
    /// onCompletionHandler : first value True when user sucessfully watched ad, second value True when an error occured.
    /// onAdsDisplayOver : called once the ad display is over.
    /// </summary>
    public void ShowRewaredVideoAd(Action<bool, bool> onCompletionHandler, AdsDisplayArea adsDisplayArea, Action<bool> onAdsDisplayOver,string placementName) {
        
        // Replaces any callbacks still held from an earlier show; only the latest caller is
        // notified.
        CompletionHandler = null;
        AdDisplayOverHandler = null;

        CompletionHandler = onCompletionHandler;

        AdDisplayOverHandler = onAdsDisplayOver;
        // When no video is available, only a log is written. The new callbacks stay stored, and no
        // callback is invoked from this path.
        if (IronSource.Agent.isRewardedVideoAvailable()) {
            // A missing music_enabled key counts as on; only 0 turns music off.
            bool isSoundOn = (PlayerPrefs.GetInt("music_enabled", 1) == 0) ? false : true;
            if (isSoundOn) {
                RYSoundManager.SharedInstance().StopAllBGMusic();
            }
            
            // As with interstitials, the view count and last-shown time are stored here.
            if (adsDisplayArea == AdsDisplayArea.eSpinWheel)
            {
                // The count and time are saved before the SDK show starts, so a show that later
                // fails still counts toward the daily limit and the gap.
                int viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCount", 0);
                viewCount++;
                PlayerPrefs.SetInt("Ads_PerDayViewCount", viewCount);
                PlayerPrefs.SetString("Ads_LastShownTime_inSpinWheel", System.DateTime.Now.ToBinary().ToString());
            }
            else if (adsDisplayArea == AdsDisplayArea.eAskLife)
            {
                int viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountForAskLife", 0);
                viewCount++;
                PlayerPrefs.SetInt("Ads_PerDayViewCountForAskLife", viewCount);
                PlayerPrefs.SetString("Ads_LastShownTime_inAskLife", System.DateTime.Now.ToBinary().ToString());
            }
            // Only the spin wheel and ask-life areas are tracked; any other area shows without
            // touching the counters.
            IronSource.Agent.showRewardedVideo(placementName);
        } else {
            RYUtilities.LogText("IronSource.Agent.isRewardedVideoAvailable - False");
        }
    }
    /// <summary>
    /// Mirrors ShowRewaredVideoAd for interstitials, tracking the chef screen, IAP screen and level
    /// complete areas.
    /// </summary>
    public void ShowInterestitialVideoAd(Action<bool, bool> onCompletionHandler, AdsDisplayArea adsDisplayArea, Action<bool> onAdsDisplayOver, string placementName) {
        
        CompletionHandler = null;
        AdDisplayOverHandler = null;

        // Resets the rewarded fallback flag, so later rewarded events can start a new fallback
        // even if an earlier one is still waiting.
        m_isWaitingForRewardedCallback = false;
        
        CompletionHandler = onCompletionHandler;

        AdDisplayOverHandler = onAdsDisplayOver;
        if (IronSource.Agent.isInterstitialReady()) {
            bool isSoundOn = (PlayerPrefs.GetInt("music_enabled", 1) == 0) ? false : true;
            if (isSoundOn) {
                RYSoundManager.SharedInstance().StopAllBGMusic();
            }
            #region per-area view tracking
            if (adsDisplayArea == AdsDisplayArea.eInterestitialInChefScreen)
            {
                int viewCount = 0;
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountFor_INTER_AdsInChefScreen", 0);
                viewCount++;
                PlayerPrefs.SetInt("Ads_PerDayViewCountFor_INTER_AdsInChefScreen", viewCount);
                PlayerPrefs.SetString("Ads_LastShownTime_inChefScreen_INTER", System.DateTime.Now.ToBinary().ToString());
            }
            else if (adsDisplayArea == AdsDisplayArea.eInterestitialInIAPScreen)
            {
                int viewCount = 0;
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountFor_INTER_AdsInIap", 0);
                viewCount++;
                PlayerPrefs.SetInt("Ads_PerDayViewCountFor_INTER_AdsInIap", viewCount);
                PlayerPrefs.SetString("Ads_LastShownTime_inIAPd_INTER", System.DateTime.Now.ToBinary().ToString());
            }
            else if (adsDisplayArea == AdsDisplayArea.eInterestitialInLevelCompleteScreen)
            {
                int viewCount = 0;
                viewCount = PlayerPrefs.GetInt("Ads_PerDayViewCountFor_INTER_Ads_for_level_complete", 0);
                viewCount++;
                PlayerPrefs.SetInt("Ads_PerDayViewCountFor_INTER_Ads_for_level_complete", viewCount);
                PlayerPrefs.SetString("Ads_LastShownTime_inLevelComplete_INTER", System.DateTime.Now.ToBinary().ToString());
            }
            #endregion
            // Starts only after the area's counters are saved, matching the rewarded path.
            IronSource.Agent.showInterstitial(placementName);
        } else {
            RYUtilities.LogText("IronSource.Agent.isRewardedVideoAvailable - False");
        }
    }
    
   
    #endregion
}
