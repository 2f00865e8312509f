/*
 * A lazily made singleton gives each analytics event its own public method, and every one of them
 * hands its values to SendEvent. SendEvent takes the calling method's name as the event name,
 * prefixes it, and passes it with the values to RYLocalyticsManager.SendDesignEvent. The player id
 * is kept in PlayerPrefs on its own, apart from event sending.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

// The game's deltaDNA analytics: every event goes to the analytics SDK with its values.
public class RYdeltaDNAManager
{
    /// <summary>
    /// Made on the first SharedInstance call and kept for the rest of the run.
    /// </summary>
    static RYdeltaDNAManager mGlobalRef;

    /// <summary>
    /// The first call creates the instance; every later call returns that same object.
    /// </summary>
    public static RYdeltaDNAManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            mGlobalRef = new RYdeltaDNAManager();
        }
        return mGlobalRef;
    }

    // deltaDNA makes the player's id on the device at first start and keeps it.
    public string GetDDNAUserID()
    {
        // A missing key reads back as the empty default, so a first launch and a cleared key both
        // take the branch that makes a new id.
        string userId = PlayerPrefs.GetString("DDNA_UserID", string.Empty);
        if (string.IsNullOrEmpty(userId))
        {
            // The "N" format gives 32 hex digits with no hyphens. Storing the id means later calls
            // return it unchanged until PlayerPrefs lose the key.
            userId = System.Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString("DDNA_UserID", userId);
        }
        return userId;
    }

    /// <summary>
    /// C# fills inEventName with the calling member's name, so each wrapper below sends its own
    /// method name. For example, LevelBeginEvent(5) sends "deltaDNA:LevelBeginEvent" with the
    /// values [5]. Renaming a wrapper therefore changes the event name that is sent.
    /// </summary>
    void SendEvent(object[] inValues, [CallerMemberName] string inEventName = "")
    {
        // The fixed prefix sets these events apart from other design events that go through the
        // same call.
        RYLocalyticsManager.SendDesignEvent("deltaDNA:" + inEventName, inValues);
    }

    /// <summary>
    /// A wrapper called with no arguments passes an empty array, not null. The values keep the
    /// order they were given in.
    /// </summary>
    public void Ads_Interaction(params object[] inValues) { SendEvent(inValues); }
    public void AnnoucementsLike(params object[] inValues) { SendEvent(inValues); }
    public void AnnoucementsPostClick(params object[] inValues) { SendEvent(inValues); }
    public void AppleWatchPlay(params object[] inValues) { SendEvent(inValues); }
    public void BoosterSinks(params object[] inValues) { SendEvent(inValues); }
    public void BoosterSources(params object[] inValues) { SendEvent(inValues); }
    public void ChefUnlocked(params object[] inValues) { SendEvent(inValues); }
    public void ChefUnlockedBySubscription(params object[] inValues) { SendEvent(inValues); }
    public void ChefUpgraded(params object[] inValues) { SendEvent(inValues); }
    public void ComicStripClickCount(params object[] inValues) { SendEvent(inValues); }
    public void CutSceneEvent(params object[] inValues) { SendEvent(inValues); }
    public void DailyLoginDayCompleted(params object[] inValues) { SendEvent(inValues); }
    public void ExtraMovesPurchased(params object[] inValues) { SendEvent(inValues); }
    public void FacebookGiftSent(params object[] inValues) { SendEvent(inValues); }
    public void FacebookInvite(params object[] inValues) { SendEvent(inValues); }
    public void FacebookLogin(params object[] inValues) { SendEvent(inValues); }
    public void FacebookShare(params object[] inValues) { SendEvent(inValues); }
    public void GoldSinkByLevel(params object[] inValues) { SendEvent(inValues); }
    public void GoldSourceByLevel(params object[] inValues) { SendEvent(inValues); }
    public void InAppPurchased(params object[] inValues) { SendEvent(inValues); }
    public void InitialCutSceneVideoStatus(params object[] inValues) { SendEvent(inValues); }
    public void JournalButonClickCount(params object[] inValues) { SendEvent(inValues); }
    public void LastScreenBeforQuit(params object[] inValues) { SendEvent(inValues); }
    public void LevelBeginEvent(params object[] inValues) { SendEvent(inValues); }
    /// <summary>
    /// If the only argument passed is already an object[], params uses that array itself as the
    /// values, not a one-element array holding it.
    /// </summary>
    public void LevelCompleteEvent(params object[] inValues) { SendEvent(inValues); }
    public void LevelOverEvent(params object[] inValues) { SendEvent(inValues); }
    public void LivesSourceByLevel(params object[] inValues) { SendEvent(inValues); }
    public void NewWorldClosePress(params object[] inValues) { SendEvent(inValues); }
    public void OutOfLives(params object[] inValues) { SendEvent(inValues); }
    public void PayGateEventsConditionCheck(params object[] inValues) { SendEvent(inValues); }
    public void PayGateEventsUnlock(params object[] inValues) { SendEvent(inValues); }
    public void PurchaseEvent(params object[] inValues) { SendEvent(inValues); }
    public void PushNotificationCustomEvent(params object[] inValues) { SendEvent(inValues); }
    public void PushNotificationEvent(params object[] inValues) { SendEvent(inValues); }
    public void ReferredUserReferralLink(params object[] inValues) { SendEvent(inValues); }
    public void RewardClaimed(params object[] inValues) { SendEvent(inValues); }
    public void SkipLevel(params object[] inValues) { SendEvent(inValues); }
    public void SpecialEventLevelRestart(params object[] inValues) { SendEvent(inValues); }
    public void SpecialEventRewardClaim(params object[] inValues) { SendEvent(inValues); }
    public void SpinWheelComboCreditEvent(params object[] inValues) { SendEvent(inValues); }
    public void SpinWheelreward(params object[] inValues) { SendEvent(inValues); }
    public void SplashLoadingOnce(params object[] inValues) { SendEvent(inValues); }
    public void StarsSinkByLevel(params object[] inValues) { SendEvent(inValues); }
    public void StarsSourceByLevel(params object[] inValues) { SendEvent(inValues); }
    public void SubscriptionEvents(params object[] inValues) { SendEvent(inValues); }
    public void TriggerLaunchByNotification(params object[] inValues) { SendEvent(inValues); }
    public void TriggerSessionStartEvent(params object[] inValues) { SendEvent(inValues); }
    public void TutorialEvent(params object[] inValues) { SendEvent(inValues); }
    /// <summary>
    /// Each name is sent exactly as spelled, so a new event needs only one more wrapper in this
    /// pattern.
    /// </summary>
    public void UserInstalledByReferralLink(params object[] inValues) { SendEvent(inValues); }
}
