using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GameAnalyticsSDK;

// The game's Localytics analytics: every event goes to the analytics SDK with its values.
public class RYLocalyticsManager
{
    static RYLocalyticsManager mGlobalRef;

    public static RYLocalyticsManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYLocalyticsManager();
        }
        return mGlobalRef;
    }

    // Whether the player is in the special event screen is set on the session as a custom dimension.
    public void SetCustomDimenstionForSpecialEvent()
    {
        SendEvent(new object[] { RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN ? "special_event" : "main_game" });
    }

    void SendEvent(object[] inValues, [CallerMemberName] string inEventName = "")
    {
        SendDesignEvent("localytics:" + inEventName, inValues);
    }

    // Hands the event, with its values in the caller's order, to the analytics SDK (deltaDNA's events too).
    internal static void SendDesignEvent(string inEventName, object[] inValues)
    {
        var fields = new Dictionary<string, object>();
        for (int i = 0; inValues != null && i < inValues.Length; i++)
        {
            fields["value" + i] = inValues[i];
        }
        GameAnalytics.NewDesignEvent(inEventName, fields);
    }

    public void Ads_Interaction(params object[] inValues) { SendEvent(inValues); }
    public void AppleWatchPlay(params object[] inValues) { SendEvent(inValues); }
    public void BoosterSinks(params object[] inValues) { SendEvent(inValues); }
    public void BoosterSources(params object[] inValues) { SendEvent(inValues); }
    public void ChefUnlockedBySubscription(params object[] inValues) { SendEvent(inValues); }
    public void InitialCutSceneVideoStatus(params object[] inValues) { SendEvent(inValues); }
    public void LevelBeginEvent(params object[] inValues) { SendEvent(inValues); }
    public void PayGateEventsConditionCheck(params object[] inValues) { SendEvent(inValues); }
    public void PurchaseEvent(params object[] inValues) { SendEvent(inValues); }
    public void PushNotificationCustomEvent(params object[] inValues) { SendEvent(inValues); }
    public void ReferredUserReferralLink(params object[] inValues) { SendEvent(inValues); }
    public void RewardClaimed(params object[] inValues) { SendEvent(inValues); }
    public void SubscriptionEvents(params object[] inValues) { SendEvent(inValues); }
    public void UserInstalledByReferralLink(params object[] inValues) { SendEvent(inValues); }
}
