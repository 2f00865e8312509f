/*
 * Keeps a small JSON config of server-sent offers on disk and connects the game to the SegTar SDK.
 * RYRobinHoodConfigManager is a lazily created singleton that loads "robin_config" once. It holds
 * the config as a dictionary keyed by the strings from getStringForType and rewrites the whole
 * file after each change. RYRobinHoodEventManager is a MonoBehaviour singleton that starts the SDK
 * and receives campaign data from it. It passes each recognised section either to the special
 * offer bundle or to updateData. Several outgoing calls wait for the SDK to report successful
 * initialization, and device tokens and offer-seen reports made before that are held back and sent
 * later.
 */
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;
using System;
using System.Collections;

// RobinHoodConfigType.
public class RYRobinHoodConfigManager
{
    /// <summary>
    /// Shared instance, created on the first SharedInstance call; nothing in this class resets it.
    /// </summary>
    private static RYRobinHoodConfigManager mGlobalRef = null;

    /// <summary>
    /// Parsed config: each key from getStringForType maps to a list of dictionaries, such as one
    /// with the payload fields and one with campaignId, as updateData builds it.
    /// </summary>
    private Dictionary<string, object> mRobinDetails;

    private RYRobinHoodConfigManager()
    {
        // If the file's JSON does not come out as a dictionary, the cast gives null and an empty
        // dictionary is used instead, so later ContainsKey calls always have a map to work on.
        mRobinDetails = Json.Deserialize(RYUtilities.LoadFromFile ("robin_config")) as Dictionary<string, object>;
        if (mRobinDetails == null) {
            mRobinDetails = new Dictionary<string, object> ();
        }
    }

    /// <summary>
    /// Creating the manager loads the file, so the first call pays for the read; later calls return
    /// the same object.
    /// </summary>
    public static RYRobinHoodConfigManager SharedInstance ()
    {
        if (mGlobalRef == null) {
            mGlobalRef = new RYRobinHoodConfigManager ();
        }

        return mGlobalRef;
    }

    /// <summary>
    /// Maps an offer type to its key in both the stored config and the incoming text dictionary.
    /// Any type not listed returns an empty string, and the methods of this class check for that to
    /// skip their work.
    /// </summary>
    public string getStringForType(Almevia.RobinHoodConfigType type)
    {
        string retVal = string.Empty;

        switch (type) {
        case Almevia.RobinHoodConfigType.eSpecialOffers:
            retVal = "special_offer";
            break;
        case Almevia.RobinHoodConfigType.eEasyLevels:
            retVal = "easy_levels";
            break;
        case Almevia.RobinHoodConfigType.eCustomMaxAttempts:
            retVal = "custom_max_attempts";
            break;
        case Almevia.RobinHoodConfigType.eUnlimitedLives:
            retVal = "unlimited_lives";
            break;
        }

        return retVal;
    }

    /// <summary>
    /// Stores data only when its key is absent, then appends a campaignId dictionary to that same
    /// list, so the list object passed in is changed too; data must be a List&lt;object&gt; for the
    /// append. The file is saved even when the key already existed, but not for an unmapped type.
    /// </summary>
    public void updateData(Almevia.RobinHoodConfigType type, object data, string campaignId)
    {
        string keyString = getStringForType (type);
        
        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                // Do nothing, existing data is kept.
            } else {
                mRobinDetails.Add (keyString, data);
                // insert campaign ID
                var dataList = mRobinDetails [keyString] as List<object>;
                var campaignIDDictionary = new Dictionary<string, object> ();
                campaignIDDictionary.Add ("campaignId", campaignId);
                dataList.Add (campaignIDDictionary);
            }

            SaveToFile ();
        }
    }

    // Method to get campaing ID for specific offer.
    public int getCampaignId(Almevia.RobinHoodConfigType type)
    {
        // Returns the id from the first dictionary in the list that has campaignId; a stored
        // string "42" gives 42. Returns 0 when the type is unmapped or absent or has no such
        // entry, and items that are not dictionaries are skipped.
        int retVal = 0;
        string keyString = getStringForType (type);

        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                var dataList = mRobinDetails [keyString] as List<object>;
                for (int i = 0; i < dataList.Count; i++) {
                    var dataDictionary = dataList [i] as Dictionary<string, object>;
                    if (dataDictionary != null) {
                        if (dataDictionary.ContainsKey ("campaignId")) {
                            retVal = Convert.ToInt32 (dataDictionary ["campaignId"]);
                            break;
                        }    
                    }
                }
            }
        }

        return retVal;
    }

    // Method to get the current attempt from the custom max attempts order.
    public int currentCustomMaxAttempts()
    {
        // -1 means nothing is stored, either because the entry is missing or because its
        // attempts_order list is empty; CheckForCustomMaxAttempts relies on this. With
        // attempts_order [5, 3] the result is 5.
        int retVal = -1;
        string keyString = getStringForType (Almevia.RobinHoodConfigType.eCustomMaxAttempts);

        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                var dataList = mRobinDetails [keyString] as List<object>;

                if (dataList != null) {
                    for (int i = 0; i < dataList.Count; i++) {
                        var dataDictionary = dataList [i] as Dictionary<string, object>;
                        // The search stops at the first dictionary with attempts_order, even when
                        // that list is empty.
                        if (dataDictionary.ContainsKey ("attempts_order")) {
                            var attemptsList = dataDictionary ["attempts_order"] as List<object>;
                            if (attemptsList.Count > 0) {
                                retVal = Convert.ToInt32 (attemptsList [0]);
                            }
                            break;
                        }
                    }
                }
            }
        }

        return retVal;
    }

    // methods to update easy levels'  data.
    public void updateEasyLevelCount(int count)
    {
        // A positive count updates the stored level_count, and zero or less deletes the whole
        // easy-levels entry. With no entry, a positive count creates one with campaign id "123",
        // and a non-positive count does nothing.
        string keyString = getStringForType (Almevia.RobinHoodConfigType.eEasyLevels);
        
        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                var dataList = mRobinDetails [keyString] as List<object>;
                for (int i = 0; i < dataList.Count; i++) {
                    var currentDictionary = dataList [i] as Dictionary<string, object>;
                    if (currentDictionary != null) {
                        if (currentDictionary.ContainsKey ("level_count")) {
                            currentDictionary ["level_count"] = count;
                            if (count > 0) {
                                // Add and then RemoveAt(i) move the updated dictionary to the end:
                                // [ {level_count:3}, {campaignId} ] with count 2 becomes [
                                // {campaignId}, {level_count:2} ]. RemoveAt(i) still hits the old
                                // slot because the appended copy sits after it.
                                dataList.Add (currentDictionary);
                                dataList.RemoveAt (i);
                                SaveToFile ();
                            } else {
                                removeDataOfType(Almevia.RobinHoodConfigType.eEasyLevels);
                            }
                            break;
                        }
                    }
                }
            } else {
                if (count > 0) {
                    var currentDictioanry = new Dictionary<string, object> ();
                    currentDictioanry.Add ("level_count", count);
                    var currentList = new List<object> ();
                    currentList.Add (currentDictioanry);
                    // updateData adds the campaignId dictionary to this new list and saves the
                    // file.
                    updateData (Almevia.RobinHoodConfigType.eEasyLevels, currentList, "123");
                }
            }
        }
    }

    // methods to change max attempts for cutom max attempts data.
    public void updateCustomMaxAttempts()
    {
        // Takes the front value off attempts_order. [5, 3] becomes [3] and is saved, while [3]
        // becomes [] and the whole entry is removed, after which currentCustomMaxAttempts returns
        // -1.
        string keyString = getStringForType (Almevia.RobinHoodConfigType.eCustomMaxAttempts);
        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                var dataList = mRobinDetails [keyString] as List<object>;

                if (dataList != null) {
                    for (int i = 0; i < dataList.Count; i++) {
                        var currentDict = dataList [i] as Dictionary<string, object>;
                        if (currentDict.ContainsKey ("attempts_order")) {
                            var triggerList = currentDict ["attempts_order"] as List<object>;
                            if (triggerList.Count > 0) {
                                triggerList.RemoveAt (0);
                            }

                            // Checked after the removal, so a list that was already empty also
                            // leads to removal of the entry.
                            if (triggerList.Count > 0) {
                                SaveToFile ();
                            } else {
                                removeDataOfType(Almevia.RobinHoodConfigType.eCustomMaxAttempts);
                            }
                        }
                    } 
                }
            }
        }
    }

    // methods to get unlimited-lives duration.
    public int unlimitedLivesDuration()
    {
        // Returns the first stored duration_in_minutes, or 0 when the entry or the value is
        // missing.
        int retVal = 0;

        string keyString = getStringForType (Almevia.RobinHoodConfigType.eUnlimitedLives);
        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                var dataList = mRobinDetails [keyString] as List<object>;

                for (int i = 0; i < dataList.Count; i++) {
                    var currentDictionary = dataList [i] as Dictionary<string, object>;
                    if (currentDictionary != null) {
                        if (currentDictionary.ContainsKey ("duration_in_minutes")) {
                            retVal = Convert.ToInt32 (currentDictionary ["duration_in_minutes"]);
                            break;
                        }
                    }    
                }
            }
        }

        return retVal;
    }

    /// <summary>
    /// Lowers duration_in_minutes by exactly one per call, whatever time has passed. 3 becomes 2
    /// and is saved with the dictionary moved to the end of the list, while 1 becomes 0 and removes
    /// the entry.
    /// </summary>
    public void updateUnlimitedLives()
    {
        string keyString = getStringForType (Almevia.RobinHoodConfigType.eUnlimitedLives);

        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                var dataList = mRobinDetails [keyString] as List<object>;

                for (int i = 0; i < dataList.Count; i++) {
                    var currentDictionary = dataList [i] as Dictionary<string, object>;
                    if (currentDictionary != null) {
                        if (currentDictionary.ContainsKey ("duration_in_minutes")) {
                            int valueOfLives = Convert.ToInt32 (currentDictionary ["duration_in_minutes"]);
                            valueOfLives--;
                            currentDictionary ["duration_in_minutes"] = valueOfLives;
                            if (valueOfLives > 0) {
                                // Same move-to-end step as in updateEasyLevelCount: append the
                                // dictionary, then drop its old slot i.
                                dataList.Add (currentDictionary);
                                dataList.RemoveAt (i);
                                SaveToFile ();
                            } else {
                                removeDataOfType(Almevia.RobinHoodConfigType.eUnlimitedLives);
                            }
                            break;
                        }
                    }    
                }
            }
        }
    }

    /// <summary>
    /// Saves the file even when nothing was removed, including for an unmapped type.
    /// </summary>
    public void removeDataOfType(Almevia.RobinHoodConfigType type)
    {
        string keyString = getStringForType (type);
        if (keyString != string.Empty) {
            if (mRobinDetails.ContainsKey (keyString)) {
                mRobinDetails.Remove (keyString);
            }
        }

        SaveToFile ();
    }

    /// <summary>
    /// Writes the whole dictionary back as UTF-8 JSON under the "robin_config" name the constructor
    /// loads, in Application.persistentDataPath; every update method ends here.
    /// </summary>
    private void SaveToFile()
    {
        string path = Application.persistentDataPath;
        byte[] bytes = RYUtilities.GetUTF8EncodedBytes (Json.Serialize (mRobinDetails));
        RYUtilities.SaveToFile ("robin_config", bytes, path, true);
    }
}

// Implementation of events for special offer done.
public class RYRobinHoodEventManager : MonoBehaviour
{
    /// <summary>
    /// Component instance; SharedInstance creates it on a new GameObject the first time it is
    /// called.
    /// </summary>
    private static RYRobinHoodEventManager m_GlobalRef = null;

    /// <summary>
    /// Set only by OnSDKInitalizationComplete; it gates offer checks, device tokens and offer-seen
    /// reports.
    /// </summary>
    private bool m_isInitialized = false;
    /// <summary>
    /// A token received before initialization is kept in m_deviceToken until
    /// OnSDKInitalizationComplete sends it, and it is cleared once sent.
    /// </summary>
    private bool m_isDeviceTokenSent = false;
    private string m_deviceToken = string.Empty;

    /// <summary>
    /// The new GameObject is parented to the utility controller's transform, and the SDK is started
    /// once, right after the component is added.
    /// </summary>
    public static RYRobinHoodEventManager SharedInstance ()
    {
        if (m_GlobalRef == null) {
            var g = RYUtilityManagerController.GetController ();
            var go = new GameObject ("RobinHoodManager");
            go.transform.SetParent (g.transform);
            m_GlobalRef = go.AddComponent<RYRobinHoodEventManager> ();

            m_GlobalRef.InitRobinHoodManager ();
        }

        return m_GlobalRef;
    }

    private void InitRobinHoodManager ()
    {
        // Event subscription.
        SegTar.SegTarEventsManager.OnSDKInitalizationComplete += OnSDKInitalizationComplete;
        SegTar.SegTarEventsManager.OnDidRecieveSegTarData += OnDidRecieveSegTarData;
        SegTar.SegTarEventsManager.OnDidRecieveChurnDetails += OnDidRecieveChurnDetails;

        // The handlers are attached before Init, so they are already in place when the SDK starts;
        // the server and log settings are also applied before Init.
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.EnableServer (SegTar.eSTEServerType.live_server);
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.EnableDebugLogs (false);
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.Init ("YOUR_APP_BUNDLE_ID", "YOUR_APP_KEY");
    }
    
    /// <summary>
    /// On success, marks the manager ready, reports launch, asks for churn details, sends any token
    /// held by SendPushDeviceToken and reports the device category. On failure the flag is cleared,
    /// so checks stay blocked and OfferSeen keeps retrying.
    /// </summary>
    private void OnSDKInitalizationComplete (bool success)
    {

        if (success) {
            m_isInitialized = true;

            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GameLaunchComplete ();
            GetCountryString ();

            if (m_isDeviceTokenSent == false && !string.Equals (m_deviceToken, string.Empty)) {
                SendPushDeviceToken (m_deviceToken);
            }

            SendCustomUserDetail ("device_configuration", RYUtilities.DEVICE_CATEGORY.ToString ());
        } else {
            m_isInitialized = false;
        }
    }
    
    /// <summary>
    /// Expects the payload at what, then message, then text. If any level is missing or is not a
    /// dictionary, the lookup throws, the catch logs it, and nothing more is done.
    /// </summary>
    public void OnDidRecieveSegTarData (Dictionary<string,object> segtarDataDict)
    {
        RYUtilities.LogText(" ********************************************* Robin hood data recieved");

        List<object> innerDataArray = null;
        Dictionary<string, object> segtarTextContents = null;
        if (segtarDataDict != null)
        {
            try
            {
                RYUtilities.LogError("roobinhood data recieved");
                segtarTextContents = (((segtarDataDict["what"] as Dictionary<string, object>)["message"] as Dictionary<string, object>)["text"])
                                        as Dictionary<string, object>;
            }
            catch
            {
                RYUtilities.LogError("key not found in roobinhood");
            }
            
            if (segtarTextContents != null)
            {
                // The id is used as an int for reach reports and as a string for storage and as
                // the key for the special offer bundle.
                int campaignID = (int)Convert.ToInt32(segtarDataDict["id"]);
                string strCampaignID = segtarDataDict["id"].ToString();

                // Every type found in the text dictionary is handled, so one message can carry
                // several sections and report reach once for each section found.
                foreach (Almevia.RobinHoodConfigType rhConfigType in Enum.GetValues(typeof(Almevia.RobinHoodConfigType))) {

                    var keyString = RYRobinHoodConfigManager.SharedInstance().getStringForType(rhConfigType);

                    if (rhConfigType == Almevia.RobinHoodConfigType.eSpecialOffers)
                    {
                        if (segtarTextContents.ContainsKey(keyString))
                        {
                            // The campaign id is written into the received dictionary itself
                            // before that dictionary is handed to the special offer bundle.
                            segtarTextContents["SpecialOffer_CampaignID"] = segtarDataDict["id"];
                            var keyValuePair = new KeyValuePair<string, object>(strCampaignID, segtarTextContents);
                            RYSpecialOfferManagerBundle.SharedInstance().UpdateDataBundleFromRobinHood(keyValuePair);
                            OfferRecieved(campaignID);
                        }
                    }
                    else
                    {
                        if (segtarTextContents.ContainsKey(keyString))
                        {
                            // The section is expected to be a list; if an entry of this type is
                            // already stored, updateData keeps it and ignores this one.
                            innerDataArray = segtarTextContents[keyString] as List<object>;
                            RYRobinHoodConfigManager.SharedInstance().updateData(rhConfigType, innerDataArray, strCampaignID);
                            OfferRecieved(campaignID);
                        }        
                    }
                }
            }
        }
    }

    // Stores the country code received with the churn details.
    private void OnDidRecieveChurnDetails(Dictionary<string,object> segtarDataDict)
    {
        // Only the cn value is read, and it is stored in PlayerPrefs under
        // country_code_for_common_data.
        if (segtarDataDict.ContainsKey("cn"))
        {
            string countryCodeName = segtarDataDict["cn"].ToString();
			PlayerPrefs.SetString("country_code_for_common_data",countryCodeName);
        }
    }
    
    public void SetCustomUserID (string customId)
    {
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SetCustomUserID (customId);
    }
    
    /// <summary>
    /// Reports that a campaign reached the user; campaign id 998 is never reported here, nor by
    /// OfferSeen or OfferPurchased. Unlike OfferSeen, this method does not wait for initialization.
    /// </summary>
    public void OfferRecieved (int campaignID)
    {
        if (campaignID != 998) {
            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SegtarReached (campaignID);
        }
    }
    
    /// <summary>
    /// Before initialization, the report is retried through OfferSeenCoRoutine every two seconds
    /// until OnSDKInitalizationComplete has succeeded.
    /// </summary>
    public void OfferSeen (int campaignID)
    {
        if (m_isInitialized) {
            if (campaignID != 998) {
                SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SegtarViewed (campaignID);
            }

        } else {
            StartCoroutine(OfferSeenCoRoutine(campaignID));
        }
    }

    /// <summary>
    /// Waits two seconds and calls OfferSeen again, which may start another wait.
    /// </summary>
    private IEnumerator OfferSeenCoRoutine(int campaignID)
    {
        yield return new WaitForSeconds(2.0f);

        OfferSeen (campaignID);

    }
    
    /// <summary>
    /// Reports a conversion for the campaign without checking initialization.
    /// </summary>
    public void OfferPurchased (int campaignID)
    {
        if (campaignID != 998) {
            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SegtarConverted (campaignID);
        }
    }
    
    /// <summary>
    /// The currency code is fixed to USD, and IAP activity is also tracked in the learning data.
    /// </summary>
    public void SendInAppEvent (string productName, string productID, double price)
    {
        SegTar.STEInAppEvent inAppEvent = new SegTar.STEInAppEvent ();
        inAppEvent.eventName = "iap_purchased";
        inAppEvent.productCost = price;
        inAppEvent.currencyCode = "USD";
        inAppEvent.productName = productName;
        inAppEvent.productID = productID;
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendInAppEvent (inAppEvent);
        
        // Track IAP Activity.
        SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackIAPActivity ();
    }
    
    // Event to give lvelup details.
    public void SendLevelUpEvent ()
    {
        // The attempt number is the failed attempts on level LevelProgress.Count plus one: two
        // failures give level_attempt 3.
        int trialCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count);
        trialCount ++;
        
        SegTar.STEvent levelupEvent = new SegTar.STEvent ();
        levelupEvent.eventName = "levelup";
        var dataDictionary = new Dictionary<string, object> ();
        dataDictionary ["level_attempt"] = trialCount;
        dataDictionary ["level_number"] = RYUserConfigManager.SharedInstance ().LevelProgress.Count;
        levelupEvent.attributes = dataDictionary;
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent (levelupEvent);
    }
    
    // Event to send UserDetails for SegTar.
    public void SendUserEvent ()
    {
        SegTar.STEUserEvent userEvent = new SegTar.STEUserEvent ();
        userEvent.gcID = string.Empty;
        var dataDictionary = new Dictionary<string, object> ();
        // The l value is LevelProgress.Count plus one, so a count of 12 sends 13.
        dataDictionary ["l"] = RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1;
        dataDictionary ["stars"] = RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eStars);
        dataDictionary ["goldbars"] = RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eGoldBars);
        // While unlimited lives are on, heartcount is a fixed 1000 instead of the current energy.
        if (RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled())
            dataDictionary ["heartcount"] = 1000;
        else
            dataDictionary ["heartcount"] = RYEnergyController.SharedInstance().GetCurrentEnergy();
        dataDictionary ["picker"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eSmasher);
        dataDictionary ["colorbomb"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eColorBomb);
        dataDictionary ["swaper"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eSwapper);
        dataDictionary ["magicwand"] = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(Almevia.VirtualPurchaseItems.eMagicWand);
        dataDictionary ["total_boosters"] = RYUserConfigManager.SharedInstance().GetTotalBoosterCount();

        // Used boosters are weighted 1, 2, 3 and 5 for smasher, swapper, color bomb and magic
        // wand: 4 smashers and 1 magic wand give 9.
        dataDictionary ["booster_spent_score"] = RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed (Almevia.VirtualPurchaseItems.eSmasher) * 1
                                                + RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed (Almevia.VirtualPurchaseItems.eSwapper) * 2
                                                + RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed (Almevia.VirtualPurchaseItems.eColorBomb) * 3
                                                + RYUserConfigManager.SharedInstance().GetUserVirtualItemUsed (Almevia.VirtualPurchaseItems.eMagicWand) * 5;
        // Float division by levels plus one never divides by zero, even with no levels: 3 chef
        // purchases over 5 levels give 0.5.
        dataDictionary ["booster_tendency"] = RYUserConfigManager.SharedInstance ().GetChefPurchasedCount () / ((float)(RYUserConfigManager.SharedInstance ().LevelProgress.Count + 1));
        dataDictionary ["chef_purchase_count"] = RYUserConfigManager.SharedInstance ().GetChefPurchasedCount ();
        // Gifts, shares and invites are weighted 2, 10 and 100: 3 gifts and 1 share give 16.
        dataDictionary ["social_player"] = RYUserConfigManager.SharedInstance ().GetSocialActivityCount (Almevia.SocialActivities.eSendGifts) * 2
                                            + RYUserConfigManager.SharedInstance ().GetSocialActivityCount (Almevia.SocialActivities.eShares) * 10
                                            + RYUserConfigManager.SharedInstance ().GetSocialActivityCount (Almevia.SocialActivities.eInvites) * 100;
        // schema is left out when the A/B config is -1.
        int abTestingConfig = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        if( abTestingConfig != -1)
            dataDictionary ["schema"] = abTestingConfig;

        dataDictionary["idfa"] = RYUtilities.GetDeviceIdentifier();

        userEvent.details = dataDictionary;
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent (userEvent);
    }
    
    // Event to send UserDetails for SegTar.
    public void SendCustomUserDetail (string paramName, object paramValue)
    {
        
        // Sends a single key/value pair as a user event; OnSDKInitalizationComplete uses it for
        // device_configuration.
        SegTar.STEUserEvent userEvent = new SegTar.STEUserEvent ();
        var dataDictionary = new Dictionary<string, object> ();
        
        dataDictionary [paramName] = paramValue;
        
        userEvent.details = dataDictionary;
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent (userEvent);
    }

    // Event to send UserDetails for SegTar.
    public void SendUserSkillUserEvent ()
    {
        SegTar.STEUserEvent userEvent = new SegTar.STEUserEvent ();
        var dataDictionary = new Dictionary<string, object> ();

        float lowLevelPercent, midLevelPercent, highLevelPercent;
        // The out values come back in high, mid, low order; high is sent as the optimal percent
        // and mid as the high percent.
        RYUserConfigManager.SharedInstance().LifeTimeValueOfSkillLevel (out highLevelPercent, out midLevelPercent, out lowLevelPercent);
        dataDictionary ["user_skill_optimal_percent"] = highLevelPercent;
        dataDictionary ["user_skill_high_percent"] = midLevelPercent;
        dataDictionary ["user_skill_low_percent"] = lowLevelPercent;

        userEvent.details = dataDictionary;
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendUserEvent (userEvent);
    }
    
    public void CheckForSpecialOffersEvent ()
    {
        // Before initialization the call is dropped, not queued.
        if (m_isInitialized) {
            int trialCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count);
            trialCount ++;
            SegTar.STEvent offerTrigger = new SegTar.STEvent ();
            offerTrigger.eventName = "check_special_offers";
            var dataDictionary = new Dictionary<string, object> ();
            dataDictionary ["level_number"] = RYUserConfigManager.SharedInstance ().LevelProgress.Count;
            offerTrigger.attributes = dataDictionary;
            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent (offerTrigger);
        }
    }
    
    // This event manager is aimed to supply details for unlimited lives.
    public void CheckForUnlimitedLives ()
    {
        
        // Same gate as CheckForSpecialOffersEvent; only the completed level count is sent.
        if (m_isInitialized) {
            SegTar.STEvent offerTrigger = new SegTar.STEvent ();
            offerTrigger.eventName = "check_unlimited_lives";
            var dataDictionary = new Dictionary<string, object> ();
            dataDictionary ["level_number"] = RYUserConfigManager.SharedInstance ().LevelProgress.Count;
            offerTrigger.attributes = dataDictionary;
            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent (offerTrigger);
        }
    }
    
    // This event manager is aimed to supply details for alter easy level on IAP click.
    public void CheckForEasyLevelOnIAP ()
    {
        
        // Same gate and payload as CheckForUnlimitedLives, under a different event name.
        if (m_isInitialized) {
            SegTar.STEvent offerTrigger = new SegTar.STEvent ();
            offerTrigger.eventName = "check_easy_levels";
            var dataDictionary = new Dictionary<string, object> ();
            dataDictionary ["level_number"] = RYUserConfigManager.SharedInstance ().LevelProgress.Count;
            offerTrigger.attributes = dataDictionary;
            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent (offerTrigger);
        }
    }
    
    // This will check custom max attempt data.
    public void CheckForCustomMaxAttempts ()
    {
        // The server is asked only while currentCustomMaxAttempts returns -1. Once a list is
        // stored through updateData, checks stop until updateCustomMaxAttempts empties it.
        if (m_isInitialized) {
            // Check for cutom max attempts.
            if (RYRobinHoodConfigManager.SharedInstance ().currentCustomMaxAttempts () == -1) {
                SegTar.STEvent offerTrigger = new SegTar.STEvent ();
                offerTrigger.eventName = "check_custom_max_attempts";
                var dataDictionary = new Dictionary<string, object> ();
                dataDictionary ["level_number"] = RYUserConfigManager.SharedInstance ().LevelProgress.Count;
                offerTrigger.attributes = dataDictionary;
                SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.SendEvent (offerTrigger);
            }
        }
    }

    public void SendPushDeviceToken(string deviceToken)
    {
        // Without initialization, only the latest token is kept, and it replaces any earlier one.
        if (m_isInitialized)
        {
            SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.RegisterRemoteNotificationsWithDeviceToken(deviceToken);
            m_isDeviceTokenSent = true;
            m_deviceToken = string.Empty;
        }
        else
        {
            m_isDeviceTokenSent = false;
            m_deviceToken = deviceToken;
        }
    }

    /// <summary>
    /// Returns an empty string in every case; the country code is stored by
    /// OnDidRecieveChurnDetails instead.
    /// </summary>
    public string GetCountryString()
    {
        string countryUserIn = string.Empty;
        if (m_isInitialized)
        {
           SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GetChurnDetails();
        }

        return countryUserIn;
    }
    
    // to sync a game data
    public void GameSyncFromDeviceID (string previousID)
    {
        SegTar.STEAutoSingletonManager<SegTar.SegTarEventsManager>.Instance.GameSyncCompleted (previousID);
    }
    
    ////////////////////////////////////////////////////////////////
    // Game Learning Mechanism implemetation
    ////////////////////////////////////////////////////////////////
    // activityType == RobinhoodGameActivityType.
    // weightage == any value
    public void GameLearningEvent (string fromPlace, RobinHoodGameActivityType activityType, int weightage)
    {
        // weightage is cast to uint, so in the default unchecked context a negative value wraps:
        // -1 becomes 4294967295.
        SegTar.eGameActivityType currentActivity = GetActivityType (activityType);
        SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackGameActivity (currentActivity, (uint)weightage);
    }
    
    // activityType == RobinhoodSinksSorces. eSinks-- for deduction eSorces-- for increment in currency
    public void SinksSorcesEvent (RobinhoodCurrencyType curencyType, RobinhoodSinksSorces activityType, long amount)
    {
        // The currency enum's numeric value is sent as the id, and the uint cast keeps only the
        // low 32 bits of amount.
        SegTar.STEAutoSingletonManager<SegTar.GameLearningDataManager>.Instance.TrackCurrencyActivity ((uint)((int)curencyType), GetCurencyActivityType (activityType), (uint)amount);
    }

    // Method to convert Robinhood game activity in local one.
    private SegTar.eGameActivityType GetActivityType (RobinHoodGameActivityType activityType)
    {
        // Values not covered by the switch fall back to eAdView.
        SegTar.eGameActivityType retVal = SegTar.eGameActivityType.eAdView;
        
        switch (activityType) {
        case RobinHoodGameActivityType.eAdView:
            retVal = SegTar.eGameActivityType.eAdView;
            break;
        case RobinHoodGameActivityType.eCoreLoop:
            retVal = SegTar.eGameActivityType.eCoreLoop;
            break;
        case RobinHoodGameActivityType.ePayer:
            retVal = SegTar.eGameActivityType.ePayer;
            break;
        case RobinHoodGameActivityType.eTrading:
            retVal = SegTar.eGameActivityType.eTrading;
            break;
        }
        
        return retVal;
    }

    // Method to convert the essence of currency activity in the form what Robinhood want.
    private SegTar.eGameCurrencyActivityType GetCurencyActivityType (RobinhoodSinksSorces activityType)
    {
        // Values not covered by the switch fall back to a currency sink.
        SegTar.eGameCurrencyActivityType retVal = SegTar.eGameCurrencyActivityType.eCurrencySink;
        
        switch (activityType) {
        case RobinhoodSinksSorces.eSinks:
            retVal = SegTar.eGameCurrencyActivityType.eCurrencySink;
            break;
        case RobinhoodSinksSorces.eSorces:
            retVal = SegTar.eGameCurrencyActivityType.eCurrencySource;
            break;
        }
        
        return retVal;
    }
}
