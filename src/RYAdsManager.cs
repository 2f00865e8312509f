using System;
using UnityEngine;
using Almevia;

// The game's ads, shown through the ironSource mediation (video and interstitial) and the native-ad cache. A show
// with no ad ready ends at once with (false, true): not watched, failed.
public class RYAdsManager
{
    static RYAdsManager mGlobalRef;

    public static RYAdsManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYAdsManager();
        }
        return mGlobalRef;
    }

    // Set when a purchase in the shop failed, so the shop-close interstitial is skipped.
    public bool IS_IAP_PURCHASE_FAIL { get; set; }

    // Set when a chef was bought in the chef screen, so its closing interstitial is skipped.
    public bool IS_CHEF_PURCHASED_IN_CHEFSCREEN { get; set; }

    // Set when a spin-wheel video failed to show; the wheel then stops offering it.
    public bool IS_SPINWHEEL_ADS_NOT_SHOWN { get; set; }

    public bool IsAdsAvailable(AdsType inType, AdsDisplayArea inArea)
    {
        switch (inType)
        {
            case AdsType.eRewardedVideo:
                return RYAdsIronSourceMediationManager.SharedInstance().isAdsAvailable(inArea);
            case AdsType.eInterstitial:
                return RYAdsIronSourceMediationManager.SharedInstance().isInterestitialAdsAvailable(inArea);
            case AdsType.eNativeAds:
                return RYNativeAdsManager.SharedInstance().isNativeAdsAvailable(inArea);
        }
        return false;
    }

    // inCallback gets (watched, failed).
    public void ShowAdsForType(AdsType inType, Action<bool, bool> inCallback, AdsDisplayArea inArea, string inPlacementName)
    {
        Action<bool, bool> onDone = (bool watched, bool failed) =>
        {
            if (failed && inArea == AdsDisplayArea.eSpinWheel)
            {
                IS_SPINWHEEL_ADS_NOT_SHOWN = true;
            }
            if (inCallback != null)
            {
                inCallback(watched, failed);
            }
        };

        if (inType == AdsType.eRewardedVideo && IronSource.Agent.isRewardedVideoAvailable())
        {
            RYAdsIronSourceMediationManager.SharedInstance().ShowRewaredVideoAd(onDone, inArea, null, inPlacementName);
        }
        else if (inType == AdsType.eInterstitial && IronSource.Agent.isInterstitialReady())
        {
            RYAdsIronSourceMediationManager.SharedInstance().ShowInterestitialVideoAd(onDone, inArea, null, inPlacementName);
        }
        else
        {
            onDone(false, true);
        }
    }

    public void loadInterestitialAds()
    {
        RYAdsIronSourceMediationManager.SharedInstance().loadInterestitialAds();
    }

    // Starts loading the level map's native ad, when the config turns it on; its view goes under inAdsParent.
    public void InitilizeNativeAds(Transform inAdsParent)
    {
        object required = RYConfigManager.SharedInstance().GetAdsDisplayDetails(AdsDisplayInfo.eNativeAdsRequiredInLevelMap);
        bool canDownload = required != null && Convert.ToBoolean(required);
        RYNativeAdsManager.SharedInstance().GetNativeAdsDetails(0, AdsDisplayArea.eNativeAdsOnLevelMap).StartNativeAdsDownload(0f, AdsDisplayArea.eNativeAdsOnLevelMap.ToString(), inAdsParent, canDownload);
    }
}
