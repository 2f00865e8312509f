// Stand-in for the ironSource mediation SDK: it initialises, never has an ad, and each load or show ends in its
// failure event (delivered by the IronSourceEvents component a little later, as from the network).
using System;
using System.Collections.Generic;
using UnityEngine;

public class IronSource
{
	// An ad request with no network gives up after this many seconds.
	internal const float kRequestTimeout = 10f;

	static IronSource sAgent;
	public static IronSource Agent { get { if (sAgent == null) sAgent = new IronSource(); return sAgent; } }

	bool mInterstitialLoading;

	public void init(string appKey, params string[] adUnits)
	{
		IronSourceEvents.Post(0f, () => IronSourceEvents.RaiseRewardedVideoAvailabilityChanged(false));
	}

	public void reportAppStarted() { }
	public void validateIntegration() { }
	public void setAdaptersDebug(bool enabled) { }
	public void onApplicationPause(bool isPaused) { }
	/// <summary>
	/// Gives an empty string, where the real SDK returns the device's advertising ID.
	/// </summary>
	public string getAdvertiserId() { return string.Empty; }

	/// <summary>
	/// Always false here, so no rewarded video is ever ready; the real SDK answers true once one
	/// has loaded.
	/// </summary>
	public bool isRewardedVideoAvailable() { return false; }
	public bool isInterstitialReady() { return false; }

	public void loadInterstitial()
	{
		if (mInterstitialLoading) return;
		mInterstitialLoading = true;
		// No ad is requested: after kRequestTimeout seconds of unscaled time the load-failed event
		// is raised with the no-fill code, and a call made while one is pending is ignored.
		IronSourceEvents.Post(kRequestTimeout, () =>
		{
			mInterstitialLoading = false;
			IronSourceEvents.RaiseInterstitialAdLoadFailed(new IronSourceError(IronSourceError.kNoFill, "No ads to show"));
		});
	}

	public void showRewardedVideo(string placementName)
	{
		IronSourceEvents.Post(0f, () => IronSourceEvents.RaiseRewardedVideoAdShowFailed(new IronSourceError(IronSourceError.kNoAdsToShow, "No ads to show")));
	}

	public void showInterstitial(string placementName)
	{
		IronSourceEvents.Post(0f, () => IronSourceEvents.RaiseInterstitialAdShowFailed(new IronSourceError(IronSourceError.kNoAdsToShow, "No ads to show")));
	}
}

public class IronSourceConfig
{
	static IronSourceConfig sInstance;
	public static IronSourceConfig Instance { get { if (sInstance == null) sInstance = new IronSourceConfig(); return sInstance; } }
	public void setClientSideCallbacks(bool enabled) { }
}

public class IronSourceAdUnits
{
	public static string REWARDED_VIDEO { get { return "rewardedvideo"; } }
	public static string INTERSTITIAL { get { return "interstitial"; } }
}

public class IronSourceError
{
	internal const int kNoFill = 509, kNoAdsToShow = 520;
	readonly int mCode;
	readonly string mDescription;

	public IronSourceError(int code, string description) { mCode = code; mDescription = description; }
	public int getCode() { return mCode; }
	public string getDescription() { return mDescription; }
}

public class IronSourcePlacement
{
	readonly string mRewardName;
	readonly int mRewardAmount;

	public IronSourcePlacement(string rewardName, int rewardAmount) { mRewardName = rewardName; mRewardAmount = rewardAmount; }
	public string getRewardName() { return mRewardName; }
	public int getRewardAmount() { return mRewardAmount; }
}

// The SDK's callbacks reach the game through this component, on the main thread, in its Update.
public class IronSourceEvents : MonoBehaviour
{
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent, onRewardedVideoAdEndedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
	public static event Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent, onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent;

	struct Pending { public float due; public Action raise; }
	static readonly List<Pending> sPending = new List<Pending>();

	internal static void Post(float delay, Action raise)
	{
		sPending.Add(new Pending { due = Time.unscaledTime + delay, raise = raise });
	}

	void Update()
	{
		for (int i = 0; i < sPending.Count; i++)
		{
			if (sPending[i].due > Time.unscaledTime) continue;
			Action raise = sPending[i].raise;
			sPending.RemoveAt(i--);
			raise();
		}
	}

	internal static void RaiseRewardedVideoAvailabilityChanged(bool available) { if (onRewardedVideoAvailabilityChangedEvent != null) onRewardedVideoAvailabilityChangedEvent(available); }
	internal static void RaiseRewardedVideoAdShowFailed(IronSourceError error) { if (onRewardedVideoAdShowFailedEvent != null) onRewardedVideoAdShowFailedEvent(error); }
	internal static void RaiseInterstitialAdLoadFailed(IronSourceError error) { if (onInterstitialAdLoadFailedEvent != null) onInterstitialAdLoadFailedEvent(error); }
	internal static void RaiseInterstitialAdShowFailed(IronSourceError error) { if (onInterstitialAdShowFailedEvent != null) onInterstitialAdShowFailedEvent(error); }
}
