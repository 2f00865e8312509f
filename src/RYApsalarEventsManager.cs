/*
 * Sends session, level, economy, purchase and UI analytics events to the Singular SDK from one
 * lazily created component. Most public methods build a fresh string-keyed dictionary, often
 * pairing a label with a zero-padded level tag such as "Level_013", and pass it to
 * SingularSDK.Event under a fixed or caller-supplied event name. State that has to outlive a run
 * is kept in PlayerPrefs: the first-launch flag, session counter, last launch date, purchase count
 * and total spend, and a payer tier. Initialize reads that state to report the previous session
 * before it advances the counter and stores the new launch date. The purchase methods move the
 * payer tier up at most one step per call and record play-through codes on the user config
 * manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Almevia Apsalar Event Manager
public class RYApsalarEventsManager : MonoBehaviour
{
    public RYApsalarEventsManager()
    {

    }
    /// <summary>
    /// Holds the single instance built by SharedInstance; it stays null until the first call.
    /// </summary>
    static RYApsalarEventsManager mGlobalRef;
    /// <summary>
    /// Creates the manager on first use: a new GameObject parented under the utility controller,
    /// with this component added and then initialized. Unity's overloaded null check also treats a
    /// destroyed component as null, so if the manager object is destroyed, the next call builds a
    /// new one and runs Initialize again.
    /// </summary>
    public static RYApsalarEventsManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            var masterGO = RYUtilityManagerController.GetController();
            var apsalarManager = new GameObject("RYApsalarManager");
            apsalarManager.transform.SetParent(masterGO.transform);
            // AddComponent creates the instance, which is why the public constructor needs no
            // setup of its own.
            mGlobalRef = apsalarManager.AddComponent<RYApsalarEventsManager>();
            // Initialize runs here and nowhere else in this class, so the launch bookkeeping
            // happens once per created instance.
            mGlobalRef.Initialize();
        }
        return mGlobalRef;
    }

    // initialize the singular for app launch
    void Initialize()
    {
        // A missing first-launch flag reads as 0, so the very first run takes this branch. It
        // seeds payer tier 0, which the purchase methods treat as the Minnows starting tier. It
        // also clears the play-through string and the session duration, and sends no session
        // report because no earlier session exists.
        if (PlayerPrefs.GetInt("Apsalar_FirstLaunch", 0) == 0)
        {
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 0);

            PlayerPrefs.SetInt("Apsalar_FirstLaunch", 1);
            PlayerPrefs.SetString("Apsalar_GamePlayThrough", string.Empty);
            PlayerPrefs.SetFloat("Apsalar_SessionDuration", 0);
        }
        else
        {
            var dictionary = new Dictionary<string, object>();
            // Level tag for the next level to play: progress count plus one, padded to three
            // digits, so 12 entries give "Level_013".
            var totalCompletedLevel = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
            // The session counter is still the previous run's value here, because the increment
            // comes at the end of Initialize, so this names the session that just ended; a count
            // of 7 gives "Session_0007".
            var lastSessionLaunch = "Session_" + PlayerPrefs.GetInt("Apsalar_Session_Count").ToString("D4");
            // The first-launch date and the previous session's launch date are both stored as
            // DateTime.ToBinary values in string form, so each is parsed to a long and rebuilt
            // with FromBinary.
            long temp = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
            DateTime FirstLaunchdate = DateTime.FromBinary(temp);
            long lastLaunchDate = Convert.ToInt64(PlayerPrefs.GetString("Apsalar_SessionLaunchDate"));
            DateTime sessionLaunchDate = DateTime.FromBinary(lastLaunchDate);
            // The gap runs from the first launch to the previous session's start. TimeSpan.Days
            // truncates, so 3 days and 20 hours gives "Day3".
            TimeSpan difference = sessionLaunchDate.Subtract(FirstLaunchdate);
            // Key is the day bucket and value is the session label, for example "Day3" →
            // "Session_0007".
            dictionary.Add("Day" + difference.Days.ToString(), lastSessionLaunch);

            SingularSDK.Event(dictionary, "Session Cmplt Vs DSI");

            // Clears the stored play-through string once its session has been reported, so this
            // run starts with an empty one.
            PlayerPrefs.SetString("Apsalar_GamePlayThrough", string.Empty);
            
            // Reports the A/B config only on returning launches; the first launch skips it.
            SetABTestConfig();
        }
        // Runs on both branches and only after the report above, which therefore saw the old
        // count. On the first launch the count goes from 0 to 1.
        PlayerPrefs.SetInt("Apsalar_Session_Count", PlayerPrefs.GetInt("Apsalar_Session_Count", 0) + 1);
        // Stored in ToBinary form so the next launch's Initialize can parse it back with
        // Convert.ToInt64 and DateTime.FromBinary.
        PlayerPrefs.SetString("Apsalar_SessionLaunchDate", DateTime.Now.ToBinary().ToString());
    }
    /// <summary>
    ///	FIRST EVENT OF THEIR ACQUISITION FUNNEL
    /// </summary>
    public void SendSingularFirstEvent()
    {
        // Fixed one-pair payload, with no level or session data attached.
        var dictionary = new Dictionary<string, object>();
        dictionary.Add("almevia_sing_param", "first_event");
        SingularSDK.Event(dictionary, "singular_almevia_first");
        Debug.Log(" ****** SENT SINGULAR FIRST EVENT ****** ");

    }

    /// <summary>
    /// When singular gives the deallink user has to call this method
    /// </summary>
    /// <param name="ddnaUserID">Ddna identifier</param>
    public void SendAttributionData(string ddnaUserID)
    {
        var dictionary = new Dictionary<string, object>();
        // Sends the given user id as the single parameter under the install postback event name.
        dictionary.Add("almevia_attr_user_id", ddnaUserID);
        SingularSDK.Event(dictionary, "ddna_install_postback");
    }
    /// <summary>
    /// Triggers the session start event.
    /// </summary>
    public void TriggerSessionStartEvent()
    {
        // Unlike most methods here, this uses the progress count without adding one, so 12 entries
        // give "Level_012".
        var currentLvlNum = "Level_" + RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3");
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("level_number", currentLvlNum);
            SingularSDK.Event(dictionary, "Session Start");
        }
    }
    /// <summary>
    /// Triggers the launch by notification.
    /// </summary>
    /// <param name="inId">In identifier.</param>
    public void TriggerLaunchByNotification(int inId)
    {
        // Same tag as the session start event: the raw progress count, with no plus one.
        var day = "Level_" + RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3");
        var dictionary = new Dictionary<string, object>();
        dictionary.Add("level_number", day);
        // The notification id is stored as a boxed int, not formatted as a string.
        dictionary.Add("notification_id", inId);
        SingularSDK.Event(dictionary, "launch_by_notification");
    }
    /// <summary>
    /// Levels the over apsalar events.
    /// </summary>
    /// <param name="levelNumber">Level number.</param>
    /// <param name="isLevelComplete">If set to <c>true</c> is level complete.</param>
    /// <param name="levelOverReson">Level over reson.</param>
    public void LevelOverApsalarEvents(int levelNumber, bool isLevelComplete, string levelOverReson)
    {
        var dictionary = new Dictionary<string, object>();

        string levelnum = "Level_" + levelNumber.ToString("D3");

        // The completion events fire only when this level's replay count is exactly 1. Any other
        // count skips them, but the play-through code and booster reporting below still run.
        if (RYUserConfigManager.SharedInstance().getReplayCount(levelNumber) == 1)
        {
            if (isLevelComplete)
            {
                // Only levels up to 50 get their own named event, sent with no parameters; level 7
                // gives "Level_007_Completed".
                if (levelNumber <= 50)
                {
                    SingularSDK.Event(levelnum + "_Completed");
                }
                // Play-through code "11" is appended only for a qualifying completion.
                RYUserConfigManager.SharedInstance().AddGamePlayThrough("11");
                // The shared dictionary is reused for each event, so it is cleared before every
                // new payload.
                dictionary.Clear();
                dictionary.Add("Complete", levelnum);
                SingularSDK.Event(dictionary, "Completed Level");

                // LEVEL_VS_DAY event
                dictionary.Clear();
                // Days from the stored first-launch date to now; a completion on the install day
                // reports "Day0".
                long temp = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
                DateTime lastLaunchDate = DateTime.FromBinary(temp);
                DateTime sessionLaunchDate = DateTime.Now;
                TimeSpan difference = sessionLaunchDate.Subtract(lastLaunchDate);
                dictionary.Add("Day" + difference.Days.ToString(), levelnum);
                SingularSDK.Event(dictionary, "Lvl Cmplt Vs DSI");
            }
        }
            
        // Code "12" is appended at every level end, whether or not the level was completed and
        // whatever the replay count.
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("12");
        #region ChefBoosters
        {
            dictionary.Clear();
            // A map from booster name to the number of uses, as kept by the game player.
            var chefBoosters = RYGamePlayer.SharedInstance().CHEF_BOOSTERS_USED;
            #region ChefBooster Usage
            int chefBoostersCount = 0;
            foreach (KeyValuePair<string, int> item in chefBoosters)
            {
                chefBoostersCount += item.Value;
                // Each entry becomes one key that joins name and use count, for example "X_2",
                // with the level tag as its value. The running total is summed in the same pass.
                dictionary.Add(item.Key + "_" + item.Value.ToString(), levelnum);
            }
            // The usage event is sent only if at least one booster was used.
            if (chefBoostersCount > 0)
            {
                SingularSDK.Event(dictionary, "Chef PowerUp Usage");
            }
            
            dictionary.Clear();

            #endregion
            
            dictionary.Clear();
            // Key is the total as a string and value is the total as an int. Unlike the usage
            // event, this one is sent even when the total is 0.
            dictionary.Add(chefBoostersCount.ToString(), chefBoostersCount);
            SingularSDK.Event(dictionary, "Max Boosters Used");
            
            dictionary.Clear();
            var connectionDetails = RYGamePlayer.SharedInstance().CONNECTION_DETAILS;
            foreach (KeyValuePair<string, int> item in connectionDetails)
            {
                // Ingredient names are mapped to colour labels, and counts are padded to two
                // digits, so 7 connections of a matched type give a key like "Red_07".
                dictionary.Add(GetNameOfIngredients(item.Key) + "_" + item.Value.ToString("D2"), levelnum);
            }
            // Sends the level-over star event, which builds its own dictionary and reads the
            // current level from the game player.
            SendApsalarLvlOverResourceEvent();
        }
        #endregion
    }
    /// <summary>
    /// Sends the resource theme Sing event
    /// </summary>
    void SendApsalarLvlOverResourceEvent()
    {
        var dictionary = new Dictionary<string, object>();
        // Uses the game player's current level, not the progress count that most other methods
        // use.
        var eventName = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
        //Level Over	
        {
            dictionary.Clear();
            dictionary.Add("Level Over", eventName);
            // Shares the "Source - Star" event name with StarsSourceByLevel; this payload is told
            // apart by its "Level Over" key.
            SingularSDK.Event(dictionary, "Source - Star");
        }
    }
    /// <summary>
    /// Gold bar source by level
    /// </summary>
    /// <param name="fromLocation">From location</param>
    /// <param name="levelNo">L evel no</param>
    public void GoldSourceByLevel(string fromLocation, string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // The caller supplies both parts: the location is the key and the already formatted level
        // string is the value.
        dictionary.Add(fromLocation, levelNo);
        SingularSDK.Event(dictionary, "Source - GoldBar");
    }
    /// <summary>
    /// Gold bar sink by level
    /// </summary>
    /// <param name="fromLocation">From location</param>
    /// <param name="levelNo">L evel no</param>
    public void GoldSinkByLevel(string fromLocation, string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // Same one-pair shape as the gold source event, under the sink event name.
        dictionary.Add(fromLocation, levelNo);
        SingularSDK.Event(dictionary, "Sink - GoldBar");
    }
    /// <summary>
    /// Stars the source by level.
    /// </summary>
    /// <param name="fromLocation">From location.</param>
    /// <param name="levelNo">Level no.</param>
    public void StarsSourceByLevel(string fromLocation, string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // Same shape as the gold events; the in-app purchase methods call this with the "Made IAP"
        // location.
        dictionary.Add(fromLocation, levelNo);
        SingularSDK.Event(dictionary, "Source - Star");
    }
    /// <summary>
    /// Stars the sink by level.
    /// </summary>
    /// <param name="fromLocation">From location.</param>
    /// <param name="levelNo">Level no.</param>
    public void StarsSinkByLevel(string fromLocation, string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // Star sink counterpart, with the location as key and the level string as value.
        dictionary.Add(fromLocation, levelNo);
        SingularSDK.Event(dictionary, "Sink - Star");
    }
    /// <summary>
    /// Chef boxes the collected.
    /// </summary>
    /// <param name="ChefBoxName">Chef box name.</param>
    /// <param name="cardsDetails">Cards details.</param>
    /// <param name="levelNo">Level no.</param>
    public void ChefBoxCollected(string ChefBoxName, string cardsDetails, string levelNo)
    {
    }
    /// <summary>
    /// Chef upgraded.
    /// </summary>
    /// <param name="paramKey">Parameter key.</param>
    /// <param name="levelNo">Level no.</param>
    public void ChefUpgraded(string paramKey, string levelNo)
    {
    }
    /// <summary>
    /// Out of moves
    /// </summary>
    /// <param name="levelNumber">Level number</param>
    public void OutOfMoves(int levelNumber)
    {
        var dictionary = new Dictionary<string, object>();
        // Tag built from the passed level number, not from stored progress.
        var levelNo = "Level_" + levelNumber.ToString("D3");
        dictionary.Add("Levels", levelNo);
        SingularSDK.Event(dictionary, "Out of Moves");
    }
    /// <summary>
    /// Out of stars
    /// </summary>
    public void OutOfStars()
    {
        var dictionary = new Dictionary<string, object>();
        // Tags the next level to play, progress count plus one, since no level number is passed
        // in.
        var levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        dictionary.Add("Levels", levelNo);
        SingularSDK.Event(dictionary, "Out of Stars");
    }
    /// <summary>
    /// Out of goldbars
    /// </summary>
    public void OutOfGoldBars()
    {
        var dictionary = new Dictionary<string, object>();
        // Same next-level tag as the out-of-stars event.
        var levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        dictionary.Add("Levels", levelNo);
        SingularSDK.Event(dictionary, "Out of GoldBars");
    }
    /// <summary>
    /// Out of lives
    /// </summary>
    public void OutOfLives()
    {
        var dictionary = new Dictionary<string, object>();
        // Same next-level tag, sent under the event name "Out of Life".
        var levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        dictionary.Add("Levels", levelNo);
        SingularSDK.Event(dictionary, "Out of Life");
    }
    /// <summary>
    ///	Ingredients connected by level
    /// </summary>
    public void IngredientConnectedByLevel(Almevia.IngredientsType eType, int count)
    {
        var dictionary = new Dictionary<string, object>();
        // Tagged with the game player's current level.
        var eventName = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
        
        // The enum name is mapped to a colour label and the count is padded to two digits. eMeat
        // with 4 gives "Pink_04"; an unmatched type gives "None_04".
        dictionary.Add(GetNameOfIngredients(eType.ToString()) + "_" + count.ToString("D2"), eventName);
        SingularSDK.Event(dictionary, "Ingredients Connected By Level");
    }
    /// <summary>
    /// Button taps 
    /// </summary>
    /// <param name="buttonName">Button name</param>
    /// <param name="levelNo">Level no</param>
    public void ButtonTaps(string buttonName, string levelNo)
    {
    }
    /// <summary>
    /// Plus five moves purchased
    /// </summary>
    /// <param name="extraMovesCount">Extra moves count</param>
    public void PlusFiveMovesPurchased(int extraMovesCount)
    {
        var dictionary = new Dictionary<string, object>();
        var eventName = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
        // Count padded to three digits, so 5 gives "Count005", with the current level as the
        // value.
        dictionary.Add("Count" + extraMovesCount.ToString("D3"), eventName);
        SingularSDK.Event(dictionary, "Plus 5 Moves Purchaced");
    }
    /// <summary>
    /// Tutorial events
    /// </summary>
    /// <param name="tutorialLvl">Tutorial level</param>
    public void TutorialEvents(string tutorialLvl)
    {
        var dictionary = new Dictionary<string, object>();
        var day = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        {
            // Read after Initialize has incremented the counter, so this is the current session,
            // for example "Session_0008".
            var playerDay = "Session_" + PlayerPrefs.GetInt("Apsalar_Session_Count").ToString("D4");
            dictionary.Add(playerDay, day);
            // The tutorial string itself is the event name, and the payload maps session to next
            // level.
            SingularSDK.Event(dictionary, tutorialLvl);
        }
    }
    /// <summary>
    /// Defaults the offers shown.
    /// </summary>
    /// <param name="eventName">Event name.</param>
    /// <param name="packName">Pack name.</param>
    public void ViewInAppItems(string eventName, string packName)
    {
        var dictionary = new Dictionary<string, object>();
        var day = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        // The event name comes from the caller, and the pack name is the key for the next-level
        // tag.
        dictionary.Add(packName, day);
        SingularSDK.Event(dictionary, eventName);
    }



    /// <summary>
    /// The level begin event.
    /// </summary>
    public void LevelBeginEvent(string levelNumber)
    {
        var dictionary = new Dictionary<string, object>();
        // The level string is sent exactly as passed, with no formatting.
        dictionary.Add("Level", levelNumber);
        SingularSDK.Event(dictionary, "Level Begin");
    }
    /// <summary>
    /// The level menu click events.
    /// </summary>
    /// <param name="levelNumber">Level number.</param>
    public void LevelButtonOnMapClick(int levelNumber)
    {
        // Fires only while the level has a replay count of 0, so a level that has been played once
        // no longer sends it.
        if (RYUserConfigManager.SharedInstance().getReplayCount(levelNumber) == 0)
        {
            var dictionary = new Dictionary<string, object>();
            var levelNo = "Level_" + levelNumber.ToString("D3");
            dictionary.Add("Level", levelNo);
            SingularSDK.Event(dictionary, "Level Btn Click OnMap");
        }
    }
    /// <summary>
    /// Teams the selection events.
    /// </summary>
    /// <param name="levelNumber">Level number.</param>
    public void PlayClickOnTeamSelection(int levelNumber)
    {
        // Same replay-count-0 gate as the map click event.
        if (RYUserConfigManager.SharedInstance().getReplayCount(levelNumber) == 0)
        {
            var dictionary = new Dictionary<string, object>();
            var levelNo = "Level_" + levelNumber.ToString("D3");
            dictionary.Add("Level", levelNo);
            SingularSDK.Event(dictionary, "Play OnTeamSelectn");
        }
    }
    /// <summary>
    /// To track chef tab taps
    /// </summary>
    /// <param name="chefID">Chef I.</param>
    public void ChefInfoClicked(Almevia.ChefType chefID)
    {
        var dictionary = new Dictionary<string, object>();
        var levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
        // The chef enum's name is the key, and the next-level tag is the value.
        dictionary.Add(chefID.ToString(), levelNo);
        SingularSDK.Event(dictionary, "Chef Info Tap");
    }

    // Pay gate related events
    /// <summary>
    /// Event for sending PayGate attributes
    /// </summary>
    /// <param name="attribute">Attribute.</param>
    /// <param name="level">Level.</param>
    public void PayGateEvents(List<string> attribute, int level)
    {
        var dictionary = new Dictionary<string, object>();
        // "{0:000}" pads to three digits like "D3", so 4 gives "Level_004".
        var levelNumber = "Level_" + string.Format("{0:000}", level);
        for (int attributeCount = 0; attributeCount < attribute.Count; attributeCount++)
        {
            // Every attribute maps to the same level tag. Dictionary.Add throws ArgumentException
            // on a repeated attribute string, so the list must hold distinct values. An empty list
            // still sends the event, with no parameters.
            dictionary.Add(attribute[attributeCount], levelNumber);
        }
        SingularSDK.Event(dictionary, "Paygate Info");
    }

    public void PayGateShown(int LevelNumber)
    {
        var dictionary = new Dictionary<string, object>();
        // Same three-digit tag as PayGateEvents, under a fixed "Level" key.
        var levelNumber = "Level_" + string.Format("{0:000}", LevelNumber);
        dictionary.Add("Level", levelNumber);
        SingularSDK.Event(dictionary, "Paygate Shown");
    }

    public void PayGateClosedClick(int LevelNumber)
    {
        var dictionary = new Dictionary<string, object>();
        // Same payload shape as PayGateShown, under the closed-click event name.
        var levelNumber = "Level_" + string.Format("{0:000}", LevelNumber);
        dictionary.Add("Level", levelNumber);
        SingularSDK.Event(dictionary, "Paygate Closed Click");
    }

    // Virality events
    /// <summary>
    /// On Login success 
    /// </summary>
    public void FacebookLogin(string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // The level string is sent as passed, under the login success event name.
        dictionary.Add("Level", levelNo);
        SingularSDK.Event(dictionary, "Login Success - Facebook");
    }
    /// <summary>
    /// Facebook share events from level over and shop
    /// </summary>
    /// <param name="shareLocation">Share location</param>
    public void FacebookShare(string shareLocation, string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // The share location given by the caller is the key, with the passed level string as the
        // value.
        dictionary.Add(shareLocation, levelNo);
        SingularSDK.Event(dictionary, "Virality - Facebook shares");
    }
    /// <summary>
    /// Facebook invites sent.
    /// </summary>
    public void FacebookInvite(string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // Fixed "Invites" key with the passed level string.
        dictionary.Add("Invites", levelNo);
        SingularSDK.Event(dictionary, "Virality - Facebook Invites");
    }
    /// <summary>
    /// Facebooks the gift sent.
    /// </summary>
    /// <param name="levelNo">Level no.</param>
    public void FacebookGiftSent(string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // Fixed "Sent" key with the passed level string.
        dictionary.Add("Sent", levelNo);
        SingularSDK.Event(dictionary, "Virality: Gifts Sent");
    }
    /// <summary>
    /// Rates the US events.
    /// </summary>
    /// <param name="EventName">Event name.</param>
    /// <param name="levelNo">Level no.</param>
    public void RateUSEvents(string EventName, string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        dictionary.Add("Level", levelNo);
        // The caller chooses the event name, and the payload is only the level string.
        SingularSDK.Event(dictionary, EventName);
    }
    /// <summary>
    /// In app purchase done.
    /// </summary>
    /// <param name="m_packName">M pack name.</param>
    /// <param name="levelNo">Level no.</param>
    public void InAppPurchased(string m_packName, string levelNo)
    {
        var dictionary = new Dictionary<string, object>();
        // Every purchase is logged under "All IAP", keyed by pack name.
        dictionary.Add(m_packName, levelNo);
        SingularSDK.Event(dictionary, "All IAP");
        
        int iapCount = 0;
        // Reads the stored purchase count; this method only reads it and does not change it.
        iapCount = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
        dictionary.Clear();
        {
            var dictionary1 = new Dictionary<string, object>();
            // The event key carries the count, so a count of 3 gives "Purchase3" with a value such
            // as "pack_Level_013".
            var eventname = "Purchase" + PlayerPrefs.GetInt("Apsalar_IAP_Count");
            dictionary1.Add(eventname, m_packName + "_" + levelNo);
            SingularSDK.Event(dictionary1, "Purchase History");
        }

        // Count 1 sends the new-payer event and count 2 sends the repeat-payer event; any other
        // count sends neither.
        if (iapCount == 1)
        {
            dictionary.Add("First Purchase", levelNo);
            SingularSDK.Event(dictionary, "New Payer");
        }
        else if (iapCount == 2)
        {
            dictionary.Add("Repeat Purchase", levelNo);
            SingularSDK.Event(dictionary, "Repeat Payer");
        }
    }
    /// <summary>
    /// IAPs the purchase done events.
    /// </summary>
    /// <param name="m_packName">M pack name.</param>
    /// <param name="inType">Currency type bought.</param>
    /// <param name="price">Price.</param>
    public void IAPPurchaseDoneEvents(string m_packName, Almevia.CurrencyType inType, float price)
    {
        var dictionary = new Dictionary<string, object>();
        // Next-level tag, used for every event this purchase sends.
        var levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");

        // Add the pakc name
        int iapCount = 0;
        iapCount = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
        // Total spend is read from PlayerPrefs and used only for the tier thresholds below; this
        // method does not add the new price to it.
        float iapAmount = PlayerPrefs.GetFloat("Apsalar_IAP_Total_Cost", 0);

        // First step: the same "All IAP" and history events as InAppPurchased.
        dictionary.Add(m_packName, levelNo);
        SingularSDK.Event(dictionary, "All IAP");

        dictionary.Clear();
        {
            var dictionary1 = new Dictionary<string, object>();
            var eventname = "Purchase" + PlayerPrefs.GetInt("Apsalar_IAP_Count");
            dictionary1.Add(eventname, m_packName + "_" + levelNo);
            SingularSDK.Event(dictionary1, "Purchase History");
        }
        
        dictionary.Clear();
        // Same count rule as InAppPurchased: 1 means new payer, 2 means repeat payer, anything
        // else sends nothing.
        if (iapCount == 1)
        {
            dictionary.Add("First Purchase", levelNo);
            SingularSDK.Event(dictionary, "New Payer");
        }
        else if (iapCount == 2)
        {
            dictionary.Add("Repeat Purchase", levelNo);
            SingularSDK.Event(dictionary, "Repeat Payer");
        }
        
        dictionary.Clear();

        var eventName = "";
        // Days from the first launch to now, reported below as "DayN".
        var temp = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
        DateTime lastLaunchDate = DateTime.FromBinary(temp);
        DateTime sessionLaunchDate = DateTime.Now;
        TimeSpan difference = sessionLaunchDate.Subtract(lastLaunchDate);
        
        // The three entry fields describe when the player reached their current tier: level,
        // session count and day since first launch.
        dictionary.Add("LevelOfEntry", levelNo);
        dictionary.Add("SessionOfEntry", PlayerPrefs.GetInt("Apsalar_Session_Count").ToString());
        dictionary.Add("DayOfEntry", "Day" + difference.Days.ToString());

        // The tier moves at most one step per call: 0 to 1 with no spend threshold, 1 to 2 above
        // 3, 2 to 3 above 10, 3 to 4 above 300. For example, at tier 1 with a total of 12, only
        // the tier-1 branch matches, so the Dolphins event is sent and the tier becomes 2. The
        // next purchase can then reach Whales.
        if (iapAmount > 300 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 3)
        {
            eventName = "Super_Whales";
            SingularSDK.Event(dictionary, eventName);
            
            // Tier 4 matches none of the branches, so no further tier events are sent.
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 4);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("55");
        }
        else if (iapAmount > 10 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 2)
        {
            eventName = "Whales";
            SingularSDK.Event(dictionary, eventName);
            
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 3);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("54");
        }
        else if (iapAmount > 3  && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 1)
        {
            eventName = "Dolphins";
            SingularSDK.Event(dictionary, eventName);
            
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 2);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("53");
        }
        else if (PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 0)
        {
            // This first step needs no spend threshold, so the first purchase of any size reaches
            // it.
            eventName = "Minnows";
            SingularSDK.Event(dictionary, eventName);
                    
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 1);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("52");
        }
        
        dictionary.Clear();
        // Credits the bought currency as a source with the "Made IAP" key and appends code "02"
        // for gold bars or "01" for stars; any other currency type gets neither.
        if (inType == Almevia.CurrencyType.eGoldBars)
        {
            GoldSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("02");
        }
        else if (inType == Almevia.CurrencyType.eStars)
        {
            StarsSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("01");
        }
    }



    /// <summary>
    /// Special offer purchased
    /// </summary>
    /// <param name="m_packName">M pack name</param>
    /// <param name="isGoldBar">Whether the pack holds gold bars</param>
    /// <param name="isStars">Whether the pack holds stars</param>
    /// <param name="price">Price</param>
    public void OfferPackPurchaseDoneEvents(string m_packName, bool isGoldBar, bool isStars, float price)
    {
        var dictionary = new Dictionary<string, object>();
        // Tag for the next level, shared by all of this offer's events.
        var levelNo = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");

        // Add the pakc name
        int iapCount = 0;
        iapCount = PlayerPrefs.GetInt("Apsalar_IAP_Count", 0);
        float iapAmount = PlayerPrefs.GetFloat("Apsalar_IAP_Total_Cost", 0);

        // Same "All IAP", history, payer and tier steps as IAPPurchaseDoneEvents.
        dictionary.Add(m_packName, levelNo);
        SingularSDK.Event(dictionary, "All IAP");

        dictionary.Clear();
        {
            var dictionary1 = new Dictionary<string, object>();
            // History key built from the stored purchase count, for example "Purchase2".
            var eventname = "Purchase" + PlayerPrefs.GetInt("Apsalar_IAP_Count");
            dictionary1.Add(eventname, m_packName + "_" + levelNo);
            SingularSDK.Event(dictionary1, "Purchase History");
        }
        
        dictionary.Clear();
        // New payer at count 1 and repeat payer at count 2, as in the other purchase methods.
        if (iapCount == 1)
        {
            dictionary.Add("First Purchase", levelNo);
            SingularSDK.Event(dictionary, "New Payer");
        }
        else if (iapCount == 2)
        {
            dictionary.Add("Repeat Purchase", levelNo);
            SingularSDK.Event(dictionary, "Repeat Payer");
        }
        
        dictionary.Clear();

        var eventName = "";
        // Days since first launch, for the tier entry payload.
        var temp = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
        DateTime lastLaunchDate = DateTime.FromBinary(temp);
        DateTime sessionLaunchDate = DateTime.Now;
        TimeSpan difference = sessionLaunchDate.Subtract(lastLaunchDate);
        
        // Entry level, session and day, sent with whichever tier event fires.
        dictionary.Add("LevelOfEntry", levelNo);
        dictionary.Add("SessionOfEntry", PlayerPrefs.GetInt("Apsalar_Session_Count").ToString());
        dictionary.Add("DayOfEntry", "Day" + difference.Days.ToString());

        // Same one-step tier ladder and thresholds as IAPPurchaseDoneEvents.
        if (iapAmount > 300 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 3)
        {
            eventName = "Super_Whales";
            SingularSDK.Event(dictionary, eventName);
            
            // Tier 4 is the last step; no branch matches from it.
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 4);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("55");
        }
        else if (iapAmount > 10 && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 2)
        {
            eventName = "Whales";
            SingularSDK.Event(dictionary, eventName);
            
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 3);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("54");
        }
        else if (iapAmount > 3  && PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 1)
        {
            eventName = "Dolphins";
            SingularSDK.Event(dictionary, eventName);
            
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 2);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("53");
        }
        else if (PlayerPrefs.GetInt("Apsalar_Player_IAP_Type") == 0)
        {
            // Tier 0 moves to 1 with no spend threshold.
            eventName = "Minnows";
            SingularSDK.Event(dictionary, eventName);
                    
            PlayerPrefs.SetInt("Apsalar_Player_IAP_Type", 1);
                    
            // Cashier events:
            RYUserConfigManager.SharedInstance().AddGamePlayThrough("52");
        }
        
        dictionary.Clear();
        // Stars and gold are checked independently, so a pack holding both sends both source
        // events.
        if (isStars)
        {
            StarsSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
        }
        if (isGoldBar)
        {
            GoldSourceByLevel("Made IAP", "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
        }
        // Code "05" is appended for every offer pack, whatever it contains.
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("05");
    }
    /// <summary>
    /// Triggers the chef eligibility event.
    /// </summary>
    /// <param name="attrName">Attr name.</param>
    public void TriggerChefEligible(string attrName)
    {
        var dictionary = new Dictionary<string, object>();
        // Fixed "Chef_Eligible" key, with the caller's attribute as the value.
        dictionary.Add("Chef_Eligible", attrName);
        SingularSDK.Event(dictionary, "Chef_Upgrade_Eligible");
    }
    /// <summary>
    /// Triggers the chef box source.
    /// </summary>
    /// <param name="attrName">Attr name.</param>
    public void TriggerChefBoxSource(string attrName)
    {
    }
    /// <summary>
    /// Triggers the chef box sink.
    /// </summary>
    /// <param name="attrName">Attr name.</param>
    public void TriggerChefBoxSink(string attrName)
    {
    }
    /// <summary>
    /// Multitasks the event.
    /// </summary>
    /// <param name="multitaskCount">Multitask count.</param>
    /// <param name="levelNo">Level no.</param>
    /// <param name="levelFailedAttempt">Level failed attempt.</param>
    public void MultitaskEvent(string multitaskCount, string levelNo, string levelFailedAttempt)
    {
    }
    /// <summary>
    /// Lasts the screen before quit.
    /// </summary>
    /// <param name="lastScreenName">Last screen name.</param>
    /// <param name="levelNo">Level no.</param>
    /// <param name="daysToString">Days to string.</param>
    public void LastScreenBeforQuit(string lastScreenName, string levelNo, string daysToString)
    {
        var dictionary = new Dictionary<string, object>();
        // The caller's day string is the key and the level string is its value, alongside the
        // screen name.
        dictionary.Add(daysToString, levelNo);
        dictionary.Add("screen_name", lastScreenName);
        
        SingularSDK.Event(dictionary, "LastScreen_BeforQuit");
    }

    public void PurchaseEvent(string levelNo, string statusString, string packName, string storeId, string msg)
    {
        var dictionary = new Dictionary<string, object>();
    
        // Five fixed keys, filled straight from the caller's strings with no formatting.
        dictionary.Add("level_number", levelNo);   
        dictionary.Add("product_name", packName);
        dictionary.Add("product_id", storeId);           
        dictionary.Add("status", statusString);
        dictionary.Add("reason", msg);

        SingularSDK.Event(dictionary, "purchase_status");
    }

    // A/B Testing the Packages.
    public void SetABTestConfig()
    {
        // Only a version above 0 is reported, so 0 or a negative value sends nothing; version 2
        // gives "config_2".
        var abTestingConfigVersion = RYUserConfigManager.SharedInstance().GetABTestingConfig();
        if (abTestingConfigVersion > 0)
        {
            var dictionary = new Dictionary<string, object>();
            dictionary.Add("config_value", "config_" + abTestingConfigVersion);
            SingularSDK.Event(dictionary, "player_config");
        }
    }
    
    // Ads interactions events for apsalar
    public void Ads_Interaction(string levelNo,string adsName)
    {
        var dictionary = new Dictionary<string, object>();
        
        // The ad name is the key, with the level as its value.
        dictionary.Add(adsName, levelNo);

        SingularSDK.Event(dictionary, "ad_interaction");
        // A second event named after the ad itself, sent with no parameters.
        SingularSDK.Event (adsName);
    }

    /// <summary>
    /// Remainings the coins stars.
    /// </summary>
    /// <returns>The coins stars.</returns>
    /// <param name="eType">E type.</param>
    string RemainingCoinsStars(Almevia.CurrencyType eType)
    {
        // Inclusive bounds. Each row starts one above the previous row's end, so every whole
        // number from 0 to 50000 falls into exactly one row.
        long[,] ranges =
        {
            {00000, 00005},
            {00006, 00010},
            {00011, 00020},
            {00021, 00050},
            {00051, 00100},
            {00101, 00200},
            {00201, 00300},
            {00301, 00400},
            {00401, 00500},
            {00501, 00700},
            {00701, 01000},
            {01001, 01500},
            {01501, 02000},
            {02001, 03000},
            {03001, 05000},
            {05001, 10000},
            {10001, 15000},
            {15001, 20000},
            {20001, 30000},
            {30001, 40000},
            {40001, 50000}
        };
        // The labels line up by index with the rows of ranges.
        string[] values =
        {
            "0 to 5",
            "6 to 10",
            "11 to 20",
            "21 to 50",
            "51 to 100",
            "101 to 200",
            "201 to 300",
            "301 to 400",
            "401 to 500",
            "501 to 700",
            "701 to 1000",
            "1001 to 1500",
            "1501 to 2000",
            "2001 to 3000",
            "3001 to 5000",
            "5001 to 10000",
            "10001 to 15000",
            "15001 to 20000",
            "20001 to 30000",
            "30001 to 40000",
            "40001 to 50000",
        };
        // Reads the current balance for the given currency type from the user config manager.
        long balance = RYUserConfigManager.SharedInstance().GetUserBalance(eType);
        for (int count = 0; count < values.Length; count++)
        {
            // Linear scan that returns the first row containing the balance; 250 falls in "201 to
            // 300".
            if (ranges[count, 0] <= balance && ranges[count, 1] >= balance)
            {
                return values[count];
            }
        }
        // Any balance that no row matches, such as 60000, gets this label.
        return "more than 50000";
    }
    /// <summary>
    /// Gets the session duration.
    /// </summary>
    /// <returns>The session duration.</returns>
    string GetSessionDuration()
    {
        // The stored duration is divided by 60, so it is read as seconds and bucketed in minutes;
        // 90 gives 1.5, which is "1 to 2 min".
        float sessionTime = PlayerPrefs.GetFloat("Apsalar_SessionDuration") / 60.0f;
        // Neighbouring rows share an endpoint, so a boundary value goes to the earlier row:
        // exactly 2.0 returns "1 to 2 min".
        float[,] ranges = 
        {
            {00000.0f, 00001.0f},
            {00001.0f, 00002.0f},
            {00002.0f, 00005.0f},
            {00005.0f, 00010.0f},
            {00010.0f, 00020.0f}
        };
        string[] values =
        {
            "0 to 1 min",
            "1 to 2 min",
            "2 to 5 min",
            "5 to 10 min",
            "10 to 20 min"
        };
        // The loop stops at the first row whose bounds include the session time.
        for (int count = 0; count < values.Length; count++)
        {
            if (ranges[count, 0] <= sessionTime && ranges[count, 1] >= sessionTime)
            {
                return values[count];
            }
        }
        // Only the over-20-minute path resets the stored duration to 0; the bucketed paths leave
        // it unchanged.
        PlayerPrefs.SetFloat("Apsalar_SessionDuration", 0);
        return "> 20 min";
    }
    /// <summary>
    /// Gets the level duration.
    /// </summary>
    /// <returns>The level duration.</returns>
    string GetLevelDuration()
    {
        // The game player supplies the duration already converted to minutes.
        float levelDuration = RYGamePlayer.SharedInstance().LevelDurationInMinuts();
        // Same buckets as the session duration; shared endpoints go to the earlier row.
        float[,] ranges = 
        {
            {00000.0f, 00001.0f},
            {00001.0f, 00002.0f},
            {00002.0f, 00005.0f},
            {00005.0f, 00010.0f},
            {00010.0f, 00020.0f}
        };
        string[] values =
        {
            "0 to 1 min",
            "1 to 2 min",
            "2 to 5 min",
            "5 to 10 min",
            "10 to 20 min"
        };
        // The first matching row wins, so exactly 5.0 returns "2 to 5 min".
        for (int count = 0; count < values.Length; count++)
        {
            if (ranges[count, 0] <= levelDuration && ranges[count, 1] >= levelDuration)
            {
                return values[count];
            }
        }
        // Unlike GetSessionDuration, this path resets no stored value.
        return "> 20 min";
    }
    /// <summary>
    /// Gets the name of the ingredients.
    /// </summary>
    /// <returns>The name of the ingredients.</returns>
    /// <param name="eType">E type.</param>
    public string GetNameOfIngredients(string eType)
    {
        // Compares the input against the enum member names and maps each to a colour label; an
        // input that matches no member, including a differently cased one, stays "None".
        string typeName = "None";
        if (eType == Almevia.IngredientsType.eFruits.ToString())
        {
            typeName = "Red";
        }     
        else if (eType == Almevia.IngredientsType.eMeat.ToString())
        {
            typeName = "Pink";
        }
        else if (eType == Almevia.IngredientsType.eMilkProducts.ToString())
        {
            typeName = "Yellow";
        }
        else if (eType == Almevia.IngredientsType.eSpices.ToString())
        {
            typeName = "Brown";
        }
        else if (eType == Almevia.IngredientsType.eVeggies.ToString())
        {
            typeName = "Green";
        }
        return typeName;
    }
}
