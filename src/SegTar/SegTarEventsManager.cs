/*
 * Collects the game's analytics events, in-app purchase events, user identity values and campaign
 * acknowledgements. It turns each one into a dictionary message, posts it through the
 * STEServerInterface singleton and reacts to the server's replies in HandleResponseData. Init
 * sends the keys, and only a successful init reply that carries a token marks the SDK initialized,
 * requests the settings fingerprint and force-flushes any queued batches. Fingerprint and config
 * replies then refresh the triggered and blocked event-name lists and the flush thresholds. Events
 * either go to a triggered list that is posted at once or to a batch list flushed once enough pile
 * up, and batches plus session counters are saved to .dat files on pause and quit. Every outgoing
 * message is assembled in the one shared mTempMessageDict, so each sender clears it before filling
 * it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


namespace SegTar {

	public class SegTarEventsManager : STEAutoSingletonManager<SegTarEventsManager>
	{
		//settings
		private int 	mSendEventFlushCount;
		/// <summary>
		/// Number of queued server log lines that makes AddToServerLogs flush them; 10 by default,
		/// replaced by a "log_count" setting; at zero or below, lines are not queued.
		/// </summary>
		private int 	mServerLogFlushCount;

		//dynamic
		private int mDeviceToken;
		/// <summary>
		/// Running totals across launches: restored from sessionuserdata.dat, bumped on each pause,
		/// and zeroed by a type 240 reply.
		/// </summary>
		private int mSessionCount;
		private int mSessionLength;
		/// <summary>
		/// Id of the campaign from the latest campaign payload, or -1 for none; while set,
		/// PostEvent adds it as "c_id" to any message lacking one. A reached reply (204), success
		/// or failure, resets it.
		/// </summary>
		private long mCampainID;

		/// <summary>
		/// Becomes true only in the successful init reply; most sends and all server logging check
		/// it first.
		/// </summary>
		private bool mIsSDKInitialzed;
		private bool mEnableLogging;
		private bool mIsEnableConsoleLogs;
		private bool mIsEnableServerLogs;
		private bool mIsEnableDebugLogs;

		// session time in utc seconds
		private int mSessionStartSeconds;
		private int mSessionEndSeconds;

		// message resend
		private int mMaxResendTries;

		private string mIDFA;
		private string mCustomUserID;
		/// <summary>
		/// Events posted immediately and awaiting a reply; a 202 success clears them, a 202 failure
		/// moves them into mBatchedEvents.
		/// </summary>
		private List<object> mTriggeredEvents;
		/// <summary>
		/// Events held for a batch post; persisted in batchedEvents.dat and emptied only when a
		/// type 210 reply succeeds, so failed batch posts are kept and sent again.
		/// </summary>
		private List<object> mBatchedEvents;
		/// <summary>
		/// Purchases posted immediately and awaiting the 201 reply; success clears them, failure
		/// moves them into mIAPBatchedEvents.
		/// </summary>
		private List<object> mIAPEvents;
		/// <summary>
		/// Purchases held for a batch post; persisted in batchedIAPEvents.dat and emptied only on a
		/// successful 213 reply.
		/// </summary>
		private List<object> mIAPBatchedEvents;
		/// <summary>
		/// Log lines waiting to be posted as "logs"; besides FlushServerLogs,
		/// FetchSettingsFingerprint and CheckForCampain also clear it.
		/// </summary>
		private List<object> mServerLogs;

		//event list
		private List<object> mTriggeredEventNames;
		/// <summary>
		/// Names from the config "blocked" list; SendEvent rejects these with InvalidEvent.
		/// </summary>
		private List<object> mBlockedEventNames;

		/// <summary>
		/// Persisted user values: identity keys gcid, fbid, idfa, idfv, mid plus "session" and
		/// "length"; SendUserEvent compares against it so only changed identities are sent.
		/// </summary>
		private Dictionary<string, object> mUserdataDict;
		/// <summary>
		/// Shared scratch dictionary reused by every outgoing message; callers clear it before
		/// filling it.
		/// </summary>
		private Dictionary<string, object> mTempMessageDict;

		/// <summary>
		/// Per acknowledgement kind, campaign id mapped to the number of send attempts so far; an
		/// entry is removed on a successful reply or once retries run out. These start empty on
		/// every InitManager and are not saved.
		/// </summary>
		private Dictionary<int, int> mReachedCampainIdsDict;
		private Dictionary<int, int> mViewedCampainIdsDict;
		private Dictionary<int, int> mConvertedCampainIdsDict;
		private Dictionary<int, int> mPushedCampainIdsDict;

		/// <summary>
		/// Campaign id (as a string) mapped to its A/B test id, persisted in abtestdata.dat;
		/// attached as "ab_test" to campaign acknowledgements and dropped once a conversion is
		/// acknowledged.
		/// </summary>
		private Dictionary<string, object> mSegTarABTestIDDict;

		private DateTime mEpochTime;

        public SegTarEventsManager()
        {
        }

        // delegates

        public static Action<bool> OnSDKInitalizationComplete;

		/// <summary>
		/// Receives the campaign payload from replies 201, 202, 203, 212 and 214; it is invoked
		/// even when that payload is null or has no id.
		/// </summary>
		public static Action<Dictionary<string, object>> OnDidRecieveSegTarData;

		/// <summary>
		/// Receives the "churn_details" dictionary from a successful type 243 reply.
		/// </summary>
		public static Action<Dictionary<string, object>> OnDidRecieveChurnDetails;

		/// <summary>
		/// Reports the push registration reply (type 239): true on status 301, false on 302.
		/// </summary>
		public static Action<bool> DeviceRegisteredForPushNotification;

		/// <summary>
		/// Sets default thresholds first and then applies saved settings.dat, so thresholds from
		/// the last config reply override 4 and 10. Each ReadObjectListFromFile or
		/// ReadDictionaryFromFile result that can be null is replaced by an empty collection before
		/// use.
		/// </summary>
		public override void InitManager ()
		{
			try
			{
				//Setting
				mSendEventFlushCount = 4;
				mServerLogFlushCount = 10;

				//dynamic
				mCampainID = -1;
				mDeviceToken = -1;
				mMaxResendTries = 3;

				mSessionCount = 0;

				mTriggeredEvents = new List<object>();
				mIAPEvents = new List<object>();
				mServerLogs = new List<object>();

				mIsEnableServerLogs = false;

				// Batches saved on the last pause or quit are restored here so events not yet sent
				// survive an app restart.
				mBatchedEvents = STEUtilities.ReadObjectListFromFile ("batchedEvents.dat");
				if (mBatchedEvents == null)
				{
					mBatchedEvents = new List<object>();
				}

				mIAPBatchedEvents = STEUtilities.ReadObjectListFromFile ("batchedIAPEvents.dat");
				if (mIAPBatchedEvents == null)
				{
					mIAPBatchedEvents = new List<object>();
				}
				
				// Event lists and settings cached from the last config reply; GetEventsListInfo
				// and GetSettingsInfo ignore a null dictionary, leaving defaults in place.
				Dictionary<string, object> eventListDict = STEUtilities.ReadDictionaryFromFile("eventlist.dat");
				GetEventsListInfo(eventListDict);

				Dictionary<string, object> settingsDict = STEUtilities.ReadDictionaryFromFile("settings.dat");
				GetSettingsInfo(settingsDict);

				mReachedCampainIdsDict = new Dictionary<int, int>();
				mViewedCampainIdsDict = new Dictionary<int, int>();
				mConvertedCampainIdsDict = new Dictionary<int, int>();
				mPushedCampainIdsDict = new Dictionary<int, int>();
				
				mUserdataDict = STEUtilities.ReadDictionaryFromFile("sessionuserdata.dat");
				// LoadSessionInfo checks for null itself, so calling it before the
				// empty-dictionary fallback is fine.
				LoadSessionInfo();
				
				if (mUserdataDict == null)
				{
					mUserdataDict = new Dictionary<string, object>();

				}

				mSegTarABTestIDDict = STEUtilities.ReadDictionaryFromFile("abtestdata.dat");
				if (mSegTarABTestIDDict == null)
				{
					mSegTarABTestIDDict = new Dictionary<string, object>();
				}

				mTempMessageDict = new Dictionary<string, object>();

				mEpochTime = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
				// Session clock starts at launch in Unix seconds; AppDidFinishLaunch and a resume
				// restart it.
				mSessionStartSeconds = (int)(DateTime.UtcNow - mEpochTime).TotalSeconds;

				// Keeps this manager and its queued events alive across scene loads.
				DontDestroyOnLoad(this.gameObject);

				GameLearningDataManager.Instance.InitManager();
            }
            catch
            {
            }

		}

		#region public methods

		/// <summary>
		/// Success here only means the init request was posted; the real outcome arrives later
		/// through OnSDKInitalizationComplete when the type 200 reply is handled. Fails early with
		/// NoNetwork or InvalidParameters without sending anything.
		/// </summary>
		public STEResult Init(string inApiKey, string inSecretKey)
		{
			//action
			if (mIsEnableConsoleLogs)
			{
				Debug.Log (string.Format("init : networkstate {0} sdkSate {1}", Application.internetReachability.ToString(), mIsSDKInitialzed));
			}

			if (Application.internetReachability == NetworkReachability.NotReachable)
			{
				if (mIsEnableConsoleLogs)
				{
					Debug.Log ("SegTar init failed: No Network Connection");
				}

				return STEResult.NoNetwork;
			}

			if (string.IsNullOrEmpty (inApiKey) || string.IsNullOrEmpty (inSecretKey))
			{
				if (mIsEnableConsoleLogs)
				{
					Debug.Log ("SegTar init failed: InValid Parameters");
				}

				return STEResult.InvalidParameters;
			}

			if (mTempMessageDict != null)
			{
				mTempMessageDict.Clear();

				mTempMessageDict["api_key"] = inApiKey;
				mTempMessageDict["api_secret"] = inSecretKey;
				PostEvent(eSTEMessageType.eReq_InitSDK, mTempMessageDict);
			}

			return STEResult.Success;
		}

		/// <summary>
		/// Sends only when initialized and online; otherwise the push token is not kept for a later
		/// attempt.
		/// </summary>
		public void RegisterRemoteNotificationsWithDeviceToken(string pushToken)
		{
			LogEventData(string.Format ("registerRemoteNotificationsWithDeviceToken : networkstate {0} sdkSate {1}  deviceToken {2}", 
				Application.internetReachability, mIsSDKInitialzed,pushToken), true);

			if (mIsSDKInitialzed && (Application.internetReachability != NetworkReachability.NotReachable))
			{
				mTempMessageDict.Clear();
				mTempMessageDict["token"] = mDeviceToken;

				mTempMessageDict["push_token"] = pushToken;
				PostEvent(eSTEMessageType.eReq_Reg_PushToken, mTempMessageDict);

			}
		}

		/// <summary>
		/// Blocked names are rejected before anything is queued. A triggered name while online is
		/// posted at once; every other event, including a triggered one while offline, joins the
		/// batch, which is flushed only when the threshold is reached.
		/// </summary>
		public STEResult SendEvent(STEvent inEvent)
		{
			if(inEvent == null || string.IsNullOrEmpty(inEvent.eventName))
			{
				return STEResult.InvalidParameters;
			}
			
			if(IsBlockedEvent(inEvent.eventName))
			{
				return STEResult.InvalidEvent;
			}

			
			
			// Example: with cache_count 4, three batched entries plus this one make 4, so
			// FlushBatchedEvents below posts the batch.
			if(IsTriggeredEvent(inEvent.eventName) && (Application.internetReachability != NetworkReachability.NotReachable))
			{
				AddEventToList(inEvent, true);
				FlushEvents(true);
			}
			else
			{
				AddEventToList(inEvent, false);
				FlushBatchedEvents(false);
			}
			
			return STEResult.Success;
		}

		/// <summary>
		/// Purchases skip the blocked and triggered name checks: online they are always posted
		/// immediately. Offline they join the IAP batch, and FlushBatchedEvents does nothing then
		/// because it checks the network itself, so they wait for a later flush.
		/// </summary>
		public STEResult SendInAppEvent(STEInAppEvent inIapEvent)
		{
			if(inIapEvent == null || string.IsNullOrEmpty(inIapEvent.productID))
			{
				return STEResult.InvalidParameters;
			}

			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				AddIAPEventToList(inIapEvent, true);
				FlushIAPEvents(true);
			}
			else
			{
				AddIAPEventToList(inIapEvent, false);
				FlushBatchedEvents(false);
			}

			return STEResult.Success;
		}

		/// <summary>
		/// Stores each new identity in mUserdataDict whether or not the post succeeds, and puts
		/// only new or changed identities in the message. Example: stored gcid "A", call with gcid
		/// "A" and a new fbid "B" sends only fbid. Nothing is posted if no identity changed and
		/// there are no details.
		/// </summary>
		public STEResult SendUserEvent(STEUserEvent inUserEvent)
		{
			if(!mIsSDKInitialzed)
			{
				return STEResult.SDKNotInitialized;
			}
			
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				return STEResult.NoNetwork;
			}
			
			mTempMessageDict.Clear();
			
			if(!string.IsNullOrEmpty(inUserEvent.gcID))
			{
				string currentGCID = null;
				if(mUserdataDict.ContainsKey("gcid"))
				{
					currentGCID = mUserdataDict["gcid"].ToString();
				}

				if(string.IsNullOrEmpty(currentGCID) || !currentGCID.Equals(inUserEvent.gcID))
				{
					mTempMessageDict["gcid"] = inUserEvent.gcID;
				}

				mUserdataDict["gcid"] = inUserEvent.gcID;
			}
			
			if(!string.IsNullOrEmpty(inUserEvent.fbID))
			{
				string currentFBID = null;
				if(mUserdataDict.ContainsKey("fbid"))
				{
					currentFBID = mUserdataDict["fbid"].ToString();
				}
				
				if(string.IsNullOrEmpty(currentFBID) || !currentFBID.Equals(inUserEvent.fbID))
				{
					mTempMessageDict["fbid"] = inUserEvent.fbID;
				}
				
				mUserdataDict["fbid"] = inUserEvent.fbID;
			}
			
			if(!string.IsNullOrEmpty(inUserEvent.idfa))
			{
				string currentIDFA = null;
				if(mUserdataDict.ContainsKey("idfa"))
				{
					currentIDFA = mUserdataDict["idfa"].ToString();
				}
				
				if(string.IsNullOrEmpty(currentIDFA) || !currentIDFA.Equals(inUserEvent.idfa))
				{
					mTempMessageDict["idfa"] = inUserEvent.idfa;
				}
				
				mUserdataDict["idfa"] = inUserEvent.idfa;
			}
			
			if(!string.IsNullOrEmpty(inUserEvent.idfv))
			{
				string currentIDFV = null;
				if(mUserdataDict.ContainsKey("idfv"))
				{
					currentIDFV = mUserdataDict["idfv"].ToString();
				}
				
				if(string.IsNullOrEmpty(currentIDFV) || !currentIDFV.Equals(inUserEvent.idfv))
				{
					mTempMessageDict["idfv"] = inUserEvent.idfv;
				}
				
				mUserdataDict["idfv"] = inUserEvent.idfv;
			}
			
			if(!string.IsNullOrEmpty(inUserEvent.mongoID))
			{
				string currentMID = null;
				if(mUserdataDict.ContainsKey("mid"))
				{
					currentMID = mUserdataDict["mid"].ToString();
				}
				
				if(string.IsNullOrEmpty(currentMID) || !currentMID.Equals(inUserEvent.mongoID))
				{
					mTempMessageDict["mid"] = inUserEvent.mongoID;
				}
				
				mUserdataDict["mid"] = inUserEvent.mongoID;
			}

			// Details are sent on every call that has them, even when no identity changed.
			if (inUserEvent.details != null && inUserEvent.details.Keys.Count > 0) 
			{
				mTempMessageDict["details"] = inUserEvent.details;
			}

			if (mIsEnableServerLogs || mIsEnableDebugLogs)
			{
				LogEventData(string.Format ("sendUserEvent {0}", SegTarJSON.Json.Serialize(mTempMessageDict)));
			}
			
			// Saving of mUserdataDict happens on the 207 success reply and in SaveBackedData, not
			// here.
			if(mTempMessageDict.Keys.Count > 0)
			{
				PostEvent(eSTEMessageType.eReq_Set_UserDetails, mTempMessageDict);
			}
			
			return STEResult.Success;
		}


		/// <summary>
		/// Reached, viewed, converted and push-received all go through SendSegTarServiceEvent and
		/// differ only in message type, and so in which retry dictionary and reply branch they use.
		/// </summary>
		public STEResult SegtarReached(int inCampainID)
		{
			LogEventData(string.Format("segtarReached : campainID {0} networkstate {1} sdkSate {2}", inCampainID, 
				Application.internetReachability, mIsSDKInitialzed), true);

			return SendSegTarServiceEvent(eSTEMessageType.eReq_Campain_Reached, inCampainID);
		}

		public STEResult SegtarViewed(int inCampainID)
		{
			LogEventData(string.Format("segtarViewed : campainID {0} networkstate {1} sdkSate {2}", inCampainID, 
				Application.internetReachability, mIsSDKInitialzed), true);

			return SendSegTarServiceEvent(eSTEMessageType.eReq_Campain_Viewed, inCampainID);
		}
		public STEResult SegtarConverted(int inCampainID)
		{
			LogEventData(string.Format("segtarConverted : campainID {0} networkstate {1} sdkSate {2}", inCampainID, 
				Application.internetReachability, mIsSDKInitialzed), true);

			return SendSegTarServiceEvent(eSTEMessageType.eReq_Campain_Converted, inCampainID);
		}

		public STEResult segtarPushReceived(int inCampainID)
		{
			LogEventData(string.Format("segtarConverted : campainID {0} networkstate {1} sdkSate {2}", inCampainID, 
				Application.internetReachability, mIsSDKInitialzed), true);

			return SendSegTarServiceEvent(eSTEMessageType.eReq_Campain_Push_Recieved, inCampainID);
		}

		/// <summary>
		/// Returns a fixed version string.
		/// </summary>
		public string GetSDKVersion()
		{
			LogEventData(string.Format("getSDKVersion : version {0}", "2.1"));

			return "2.1";
		}

		/// <summary>
		/// Stored locally and handed to the server interface, which uses it for later requests.
		/// </summary>
		public void SetCustomUserID(string inCustomUserID)
		{
			mCustomUserID = inCustomUserID;
			STEAutoSingletonManager<STEServerInterface>.Instance.UseCustomID(mCustomUserID);
			
			LogEventData (string.Format("setCustomUserID : id {0}",inCustomUserID), true);
		}
		
		public void SetIDFA(string inIdfa)
		{
			mIDFA = inIdfa;
			LogEventData (string.Format("setIDFA : idfa {0}",inIdfa), true);
		}

		public void SetGameLanguage(string inGameLanguage)
		{
			STEAutoSingletonManager<STEServerInterface>.Instance.GameLanguage = inGameLanguage;

			LogEventData (string.Format("SetGameLanguage :  {0}",inGameLanguage));
		}

		/// <summary>
		/// The reply is type 239 and is reported through DeviceRegisteredForPushNotification.
		/// </summary>
		public void CheckPushRegistrationStatus()
		{
			if(!mIsSDKInitialzed)
			{
				return;
			}

			mTempMessageDict.Clear();
			mTempMessageDict["token"] = mDeviceToken;

			PostEvent(eSTEMessageType.eReq_Is_Push_Registered, mTempMessageDict);

		}

		/// <summary>
		/// "old_id" is included only when a non-empty previous sync id is given.
		/// </summary>
		public void GameSyncCompleted(string inOldSyncID)
		{
			if(!mIsSDKInitialzed)
			{
				return;
			}

			mTempMessageDict.Clear();
			mTempMessageDict["token"] = mDeviceToken;

			if (! string.IsNullOrEmpty(inOldSyncID))
			{
				mTempMessageDict["old_id"] = inOldSyncID;
			}

			PostEvent(eSTEMessageType.eReq_Game_Sync, mTempMessageDict);

		}

		/// <summary>
		/// Controls Debug.Log console output only; server-side logging is governed separately by
		/// mIsEnableServerLogs.
		/// </summary>
		public void EnableLogging(bool inEnableLog)
		{
			mIsEnableConsoleLogs = inEnableLog;
			LogEventData(string.Format("enableLogging : {0}", inEnableLog), true);
		}

		/// <summary>
		/// A fingerprint reply with "should_log" overwrites this flag.
		/// </summary>
		public void EnableServerLogs(bool enableLogs)
		{
			mIsEnableServerLogs = enableLogs;
		}

		public void EnableDebugLogs(bool enableLogs)
		{
			mIsEnableDebugLogs = enableLogs;
			STEAutoSingletonManager<STEServerInterface>.Instance.EnableDebugLogs(enableLogs);
		}

		/// <summary>
		/// Restarts the session clock so time before launch completes is not counted.
		/// </summary>
		public void AppDidFinishLaunch()
		{
			mSessionStartSeconds = (int)(DateTime.UtcNow - mEpochTime).TotalSeconds;
			LogEventData("AppDidFinishLaunch");
		}

		public void GameLaunchComplete()
		{
			if (mIsSDKInitialzed && (Application.internetReachability != NetworkReachability.NotReachable))
			{
				mTempMessageDict.Clear();
				PostEvent(eSTEMessageType.eReq_Game_Launch_Complete, mTempMessageDict);

			}
		}

		/// <summary>
		/// Posts without checking initialization or network; the answer arrives as a type 243
		/// reply.
		/// </summary>
		public void GetChurnDetails()
		{
			mTempMessageDict.Clear();
			PostEvent(eSTEMessageType.eReq_ChurnDetails, mTempMessageDict);
		}

		public void EnableServer(eSTEServerType isServerType)
		{
			STEAutoSingletonManager<STEServerInterface>.Instance.SetServerType(isServerType);
		}

		public int GetDeviceToken()
		{
			return mDeviceToken;
		}
		
		public bool IsInitialized()
		{
			return mIsSDKInitialzed;
		}
		
		#endregion
		
		/// <summary>
		/// Unity calls this on pause and resume. On pause the elapsed time and one more session are
		/// added, saved to disk, and posted as analytics when initialized and online. On resume the
		/// clock restarts and, if initialized, the fingerprint is fetched again so config changes
		/// are picked up.
		/// </summary>
		void OnApplicationPause(bool isPaused)
		{
			LogEventData(string.Format ("application paused : {0}", isPaused));

			if(isPaused)
			{
				mSessionEndSeconds = (int)(DateTime.UtcNow - mEpochTime).TotalSeconds;
				// Example: start 5000, pause at 5120 with 300 seconds stored gives length 420 and
				// count +1.
				mSessionLength += (mSessionEndSeconds - mSessionStartSeconds);
				mSessionCount++;
				
				if (mUserdataDict != null)
				{
					mUserdataDict["session"] = mSessionCount;
					mUserdataDict["length"] = mSessionLength;
				}
				
				LogEventData(string.Format ("onApplicationPause : networkstate {0} sdkSate {1}  sessioncount {2} sessionlength {3}", 
					Application.internetReachability, mIsSDKInitialzed,mSessionCount,mSessionLength));

				// Saved before the network check so the counters and batches persist even offline.
				SaveBackedData();
				
				if (mIsSDKInitialzed && (Application.internetReachability != NetworkReachability.NotReachable) && mTempMessageDict != null)
				{
					mTempMessageDict.Clear();
					mTempMessageDict["session"] = mSessionCount;
					mTempMessageDict["length"] = mSessionLength;
					
					PostEvent(eSTEMessageType.eReq_Analytics, mTempMessageDict);

				}

			}
			else
			{
				mSessionStartSeconds = (int)(DateTime.UtcNow - mEpochTime).TotalSeconds;
				if (mIsSDKInitialzed)
				{
					FetchSettingsFingerprint (true, null);
				}

			}

		}

		/// <summary>
		/// Saves queued data only when the active scene has build index 1; in any other scene
		/// nothing is written here.
		/// </summary>
		void OnApplicationQuit()
		{
			if (SceneManager.GetActiveScene().buildIndex == 1)
			{
				LogEventData("application quit");
				SaveBackedData();
			}

		}

		/// <summary>
		/// Persists both batch lists and user data; the immediate triggered lists are not saved.
		/// </summary>
		void SaveBackedData()
		{
			LogEventData("SaveBackedData");

			STEUtilities.SaveListToFile(mBatchedEvents, "batchedEvents.dat");
			STEUtilities.SaveListToFile(mIAPBatchedEvents, "batchedIAPEvents.dat");
			STEUtilities.SaveDictionaryToFile(mUserdataDict, "sessionuserdata.dat");
		}

		/// <summary>
		/// Tracks attempts per campaign id before checking the network, so offline calls also use
		/// up attempts. Trace: calls one to four find counts 0 to 3 and store 1 to 4; the fifth
		/// finds 4, removes the id and returns Failure; a sixth call starts from 0 again.
		/// </summary>
		STEResult SendSegTarServiceEvent(eSTEMessageType messageType, int campainID)
		{
			if(!mIsSDKInitialzed)
			{
				return STEResult.SDKNotInitialized;
			}
			
			if(campainID == -1)
			{
				return STEResult.InvalidParameters;
			}
			
			int resendcount = 0;
			
			Dictionary<int, int> campainDict = GetCampainIDsDictForMessageType(messageType);
			if(campainDict != null)
			{
				if(campainDict.ContainsKey(campainID))
				{
					resendcount = campainDict[campainID];
				}
				
				if(resendcount <= mMaxResendTries)
				{
					campainDict[campainID] = resendcount + 1;
				}
				else
				{
					campainDict.Remove(campainID);
					return STEResult.Failure;
				}
				
			}
			
			if(Application.internetReachability == NetworkReachability.NotReachable)
			{
				return STEResult.NoNetwork;
			}
			
			mTempMessageDict.Clear();
			mTempMessageDict["c_id"] = campainID;
			
			// The A/B test id recorded from the campaign payload is sent back with each
			// acknowledgement of that campaign.
			if(mSegTarABTestIDDict != null && mSegTarABTestIDDict.ContainsKey(campainID.ToString()))
			{
				int abTestID = Convert.ToInt32(mSegTarABTestIDDict[campainID.ToString()]);
				mTempMessageDict["ab_test"] = abTestID;
				
				LogEventData("sendSegtarServiceEvent abtest added for campinID : " + campainID + " abtestid :  " + abTestID);
			}
			
			PostEvent(messageType, mTempMessageDict);
			return STEResult.Success;
		}
		
		/// <summary>
		/// Adds "c_id" and "token" directly into the caller's dictionary when missing. The reply
		/// callback logs connection or server failures and hands any dictionary payload to
		/// HandleResponseData.
		/// </summary>
		void PostEvent(eSTEMessageType messageType, Dictionary<string, object> messageDataDictionary)
		{
			if(mCampainID != -1 && !messageDataDictionary.ContainsKey("c_id"))
			{
				messageDataDictionary["c_id"] = mCampainID;
			}
			
			if(mIsSDKInitialzed && mDeviceToken != -1 && !messageDataDictionary.ContainsKey("token") )
			{
				messageDataDictionary["token"] = mDeviceToken;
			}
			
			LogEventData(string.Format("PostEvent {0} with data : {1}", messageType, SegTarJSON.Json.Serialize(messageDataDictionary)));

			STEAutoSingletonManager<STEServerInterface>.Instance.PostReqest(messageType, messageDataDictionary, 
				(STEServerResponse response) => {

				if (response.m_status == eSTEResponseStatus.FailedToConnect || response.m_status == eSTEResponseStatus.Failure)
				{
					LogEventData(string.Format("PostEvent response {0}",response.m_data), true);
				}

				if (response.m_data != null)
				{
					// A payload that is not a dictionary becomes null through "as" and is then
					// ignored by HandleResponseData.
					HandleResponseData(response.m_data as Dictionary<string, object>);
				}
			}, false, false);


		}
		
		/// <summary>
		/// A reply carries "message_type" and "message_data"; status 301 means success and 302
		/// failure, and each numeric type matches one request kind. Replies without message_data or
		/// status, or with any other status, change nothing.
		/// </summary>
		void HandleResponseData(Dictionary<string, object> responseDict)
		{
			if(responseDict != null)
			{
				Dictionary<string, object> messageDataDict = responseDict.ContainsKey("message_data")?responseDict["message_data"] as Dictionary<string, object>:null;
				
				if(messageDataDict != null)
				{
					//Handle the Response
					int messageType = Convert.ToInt32(responseDict["message_type"]);
					
					if(messageDataDict.ContainsKey("status"))
					{
						int status = Convert.ToInt32(messageDataDict["status"]);
						
						if(status == 301)
						{
							if(messageType == 200)
							{//init
								if(messageDataDict.ContainsKey("token"))
								{
									// The token returned here is what PostEvent stamps onto every
									// later message.
									mDeviceToken = Convert.ToInt32(messageDataDict["token"]);
									mIsSDKInitialzed = true;
									FetchSettingsFingerprint (true, null);
									
									// Forced so events batched before initialization are sent now
									// regardless of the threshold.
									FlushBatchedEvents(true);
									
									if(OnSDKInitalizationComplete != null)
									{
										OnSDKInitalizationComplete(true);
									}
								}
							}
							else
							if(messageType == 212)
							{
								//fingerprint
								if(messageDataDict.ContainsKey ("fingerprint"))
								{
									//update values
									if (messageDataDict.ContainsKey("should_log"))
									{
										// The server can switch server logging on (1) or off (any
										// other value).
										int serverLogValue = Convert.ToInt32 (messageDataDict["should_log"]);
										if (serverLogValue == 1)
										{
											mIsEnableServerLogs = true;
										}
										else
										{
											mIsEnableServerLogs = false;
										}
									}

									// get fingerprint and save updated data to file
									Dictionary<string, object> fingerPrintDict = messageDataDict.ContainsKey("fingerprint")?messageDataDict["fingerprint"] as Dictionary<string, object>:null;
									if (fingerPrintDict != null)
									{
										//Fetch required config data
										List<object> requiredConfigs = GetUpdatedConfigs(fingerPrintDict);
										if (requiredConfigs != null && requiredConfigs.Count > 0)
										{
											FetchSettingsFingerprint(false, requiredConfigs);
										}

										//save fingerprint to file
										STEUtilities.SaveDictionaryToFile(fingerPrintDict,"fingerprint.dat");
									}

									// A campaign in the fingerprint reply is delivered directly;
									// otherwise a separate campaign check is posted.
									if(messageDataDict.ContainsKey("campaign"))
									{
										GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
									}
									else
									{
										CheckForCampain();
									}
								}
								else
								if(messageDataDict.ContainsKey ("game_config"))
								{
									GetGameConfigs(messageDataDict["game_config"] as Dictionary<string, object>);
								}
							}
							else
							if(messageType == 203)
							{
								if(messageDataDict.ContainsKey("campaign"))
								{
									GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
								}
							}
							else
							if(messageType == 204)
							{
								//campain reached
								if(messageDataDict.ContainsKey("c_id"))
								{
									int campainid = Convert.ToInt32(messageDataDict["c_id"]);
									
									RemoveCampainID(campainid, eSTEMessageType.eReq_Campain_Reached);
								}
								
								// Clearing the current campaign stops PostEvent from stamping it
								// onto later messages.
								mCampainID = -1;
							}
							else
							if(messageType == 205)
							{
								//campain viewed
								if(messageDataDict.ContainsKey("c_id"))
								{
									int campainid = Convert.ToInt32(messageDataDict["c_id"]);
									
									RemoveCampainID(campainid, eSTEMessageType.eReq_Campain_Viewed);
								}
							}
							else
							if(messageType == 206)
							{
								//campain converted
								if(messageDataDict.ContainsKey("c_id"))
								{
									int campainid = Convert.ToInt32(messageDataDict["c_id"]);
									
									RemoveCampainID(campainid, eSTEMessageType.eReq_Campain_Converted);
								}
							}
							else
							if(messageType == 215)
							{
								//campain push received
								if(messageDataDict.ContainsKey("c_id"))
								{
									int campainid = Convert.ToInt32(messageDataDict["c_id"]);
									
									RemoveCampainID(campainid, eSTEMessageType.eReq_Campain_Push_Recieved);
								}
							}
							else
							if(messageType == 202)
							{
								//event
								//update campain
								if(messageDataDict.ContainsKey("campaign"))
								{
									GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
								}
								
								// The whole triggered list is cleared once the server accepts the
								// post.
								mTriggeredEvents.Clear();
							}
							else
							if(messageType == 201)
							{
								//iap event
								//update campain
								if(messageDataDict.ContainsKey("campaign"))
								{
									GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
								}
								
								// The whole immediate IAP list is cleared once the server accepts
								// the post.
								mIAPEvents.Clear();
							}
							else if(messageType == 207)
							{
								//userevent
								STEUtilities.SaveDictionaryToFile(mUserdataDict,"sessionuserdata.dat");
							}
							else if(messageType == 214)
							{
								//update campain
								if(messageDataDict.ContainsKey("campaign"))
								{
									GetCampainInfo(messageDataDict["campaign"] as Dictionary<string, object>);
								}
							}
							else if(messageType == 213)
							{
								// Batches are emptied only after the server confirms, so an
								// unconfirmed batch is posted again on the next flush.
								mIAPBatchedEvents.Clear();
							}
							else if(messageType == 210)
							{
								mBatchedEvents.Clear();
							}
							else if(messageType == 239)
							{
								//push Token Registered
								if(DeviceRegisteredForPushNotification != null)
								{
									DeviceRegisteredForPushNotification(true);
								}
							}
							else if (messageType == 240)
							{
								// Type 240 zeroes the session counters and saves them.
								ResetSessionInfo();
							}
							else if (messageType == 243)
							{
								//Get Churn Details
								if (messageDataDict.ContainsKey("churn_details"))
								{
									Dictionary<string, object> churnDetailsDict = messageDataDict["churn_details"] as Dictionary<string, object>;

									// Churn details are delivered only when a listener is
									// attached.
									if(OnDidRecieveChurnDetails != null)
									{
										OnDidRecieveChurnDetails(churnDetailsDict);

										LogEventData(string.Format ("getChurnDetails : churn data dictionary {0}",SegTarJSON.Json.Serialize(churnDetailsDict)));
									}
								}
							}
							else if (messageType == 244)
							{
								LogEventData ("PostMLDetails : SUCCESS");
							}


						}
						else
						if(status == 302)
						{
							LogEventData(string.Format ("Failed Response {0}", SegTarJSON.Json.Serialize(responseDict).ToString()), true);

							if(messageType == 200)
							{
								//failed initialization
								
								if(mIsEnableConsoleLogs)
								{
									Debug.Log ("SegTar couldn't initialize SDK");
								}
								
								if(OnSDKInitalizationComplete != null)
								{
									OnSDKInitalizationComplete(false);
								}
							}
							else
							if(messageType == 204)
							{
								mCampainID = -1;
							}
							else
							if(messageType == 202)
							{
								//event
								
								//copy events to batch list
								for(int iter=0; iter < mTriggeredEvents.Count; iter++)
								{
									mBatchedEvents.Add(mTriggeredEvents[iter]);
								}
								
								mTriggeredEvents.Clear();
							}
							else
							if(messageType == 201)
							{
								//iap event
								
								//copy events to batch list
								for(int iter=0; iter < mIAPEvents.Count; iter++)
								{
									mIAPBatchedEvents.Add(mIAPEvents[iter]);
								}
								
								mIAPEvents.Clear();
							}
							else
							if(messageType == 205)
							{
								//campain viewed
								ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Viewed);
							}
							else
							if(messageType == 206)
							{
								//campain converted
								ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Converted);
							}
							else
							if(messageType == 215)
							{
								//campain push received
								ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Push_Recieved);
							}
							else if(messageType == 239)
							{
								//push Token Registered
								if(DeviceRegisteredForPushNotification != null)
								{
									DeviceRegisteredForPushNotification(false);
								}
							}
							else if (messageType == 244)
							{
								LogEventData("PostMLDetails : FAILED");
							}
						}
					}
				}
				
				
			}
		}
		
		/// <summary>
		/// Builds the event message: "name" and "type" always, "val_s" only for non-empty text,
		/// "val_i" always (numeric value), "attr" when attributes exist.
		/// </summary>
		void AddEventToList(STEvent inEvent, bool isTriggered)
		{
			List<object> eventList = null;
			
			if(isTriggered)
			{
				eventList = mTriggeredEvents;
			}
			else
			{
				eventList = mBatchedEvents;
			}
			
			Dictionary<string, object> inEventDictionary = new Dictionary<string, object>();
			inEventDictionary["name"] = inEvent.eventName;
			inEventDictionary["type"] = (int)inEvent.evenType;
			
			if(!string.IsNullOrEmpty(inEvent.textValue))
			{
				inEventDictionary["val_s"] = inEvent.textValue;
			}
			
			inEventDictionary["val_i"] = inEvent.numericValue;

			if (inEvent.attributes != null)
			{
				inEventDictionary["attr"] = inEvent.attributes;
			}

			LogEventData(string.Format ("AdAddEventToList isTriggered {0} with dictionary {1}", isTriggered, SegTarJSON.Json.Serialize(inEventDictionary)));
			
			eventList.Add(inEventDictionary);
		}
		
		/// <summary>
		/// Builds a purchase entry: "pack_id", "cur", "cost" and "quant" always; "name" and
		/// "pack_name" only when non-empty.
		/// </summary>
		void AddIAPEventToList(STEInAppEvent inEvent, bool isTriggered)
		{
			List<object> iapList = null;
			
			if(isTriggered)
			{
				iapList = mIAPEvents;
			}
			else
			{
				iapList = mIAPBatchedEvents;
			}
			
			Dictionary<string, object> iapEventDict = new Dictionary<string, object>();
			
			iapEventDict["pack_id"] = inEvent.productID;
			
			if(!string.IsNullOrEmpty(inEvent.eventName))
			{
				iapEventDict["name"] = inEvent.eventName;
			}
			
			iapEventDict["cur"] = inEvent.currencyCode;
			iapEventDict["cost"] = inEvent.productCost;

			if (!string.IsNullOrEmpty(inEvent.productName))
			{
				iapEventDict["pack_name"] = inEvent.productName;
			}

			iapEventDict["quant"] = inEvent.productQuanity;
			
			LogEventData (string.Format("AddIAPEventToList isTriggered {0} with dictionary {1}",  isTriggered, SegTarJSON.Json.Serialize(iapEventDict)));
			
			iapList.Add(iapEventDict);
		}


		/// <summary>
		/// Lines accumulate until their count reaches mServerLogFlushCount while online; offline
		/// they keep piling up, and the next line logged online flushes them all.
		/// </summary>
		void AddToServerLogs(string log)
		{
			if (!string.IsNullOrEmpty(log))
			{
				if (mServerLogFlushCount > 0)
				{
					mServerLogs.Add(log);
				}

				if (Application.internetReachability != NetworkReachability.NotReachable && mServerLogs.Count >= mServerLogFlushCount)
				{
					FlushServerLogs();
				}
			}
		}
		
		/// <summary>
		/// Exact, case-sensitive match by linear scan; with no list loaded yet, no event counts as
		/// triggered.
		/// </summary>
		bool IsTriggeredEvent(string inEventName)
		{
			bool isTriggeredEvent = false;
			
			if(mTriggeredEventNames != null)
			{
				foreach(string eventName in mTriggeredEventNames)
				{
					if(eventName.Equals(inEventName))
					{
						isTriggeredEvent = true;
						break;
					}
				}
			}
			
			LogEventData(string.Format("isTriggeredEvent :  eventname {0} istriggered {1}", inEventName, isTriggeredEvent));

			return isTriggeredEvent;
		}
		
		/// <summary>
		/// Same scan over the blocked names; with no list loaded, nothing is blocked.
		/// </summary>
		bool IsBlockedEvent(string inEventName)
		{
			bool isBlockedEvent = false;
			
			if(mBlockedEventNames != null)
			{
				foreach(string eventname in mBlockedEventNames)
				{
					if(eventname.Equals(inEventName))
					{
						isBlockedEvent = true;
						break;
					}
				}
			}
			
			LogEventData(string.Format("isBlockedEvent :  eventname {0} isblocked {1}", inEventName, isBlockedEvent));

			return isBlockedEvent;
		}
		
		
		/// <summary>
		/// Posts the entire chosen list as "events"; the list itself is cleared or moved only when
		/// the reply is handled.
		/// </summary>
		void FlushEvents(bool inIsTriggered)
		{
			List<object> eventslist = null;
			
			if(inIsTriggered)
			{
				eventslist = mTriggeredEvents;
			}
			else
			{
				eventslist = mBatchedEvents;
			}
			
			if(eventslist.Count > 0)
			{
				mTempMessageDict.Clear();
				mTempMessageDict["events"] = eventslist;
				
				eSTEMessageType messageType;
				
				if(inIsTriggered)
				{
					messageType = eSTEMessageType.eReq_TrackEvent;
				}
				else
				{
					messageType = eSTEMessageType.eReq_Track_BatchEvent;
				}
				PostEvent(messageType, mTempMessageDict);
				mTempMessageDict.Clear();
			}
			
		}
		
		/// <summary>
		/// Same as FlushEvents for purchases, sent under "purchases" with the IAP message types.
		/// </summary>
		void FlushIAPEvents(bool inIsTriggered)
		{
			List<object> eventslist = null;
			
			if(inIsTriggered)
			{
				eventslist = mIAPEvents;
			}
			else
			{
				eventslist = mIAPBatchedEvents;
			}
			
			LogEventData (string.Format("flushIAPEvents : istriggered {0} eventcount {1}", inIsTriggered, eventslist.Count));

			if(eventslist.Count > 0)
			{
				mTempMessageDict.Clear();
				mTempMessageDict["purchases"] = eventslist;
				
				eSTEMessageType messageType;
				if(inIsTriggered)
				{
					messageType = eSTEMessageType.eReq_TrackIAPEvent;
				}
				else
				{
					messageType = eSTEMessageType.eReq_Track_Batch_IAPEvent;
				}

				PostEvent(messageType, mTempMessageDict);
				mTempMessageDict.Clear();
			}
		}



		
		/// <summary>
		/// Example: with threshold 4, two batched events plus one batched purchase make 3, so
		/// nothing is sent unless forced; offline nothing is sent even when forced.
		/// </summary>
		void FlushBatchedEvents(bool inIsForced)
		{
			int numPendingEvents = mBatchedEvents.Count + mIAPBatchedEvents.Count;
			
			if(Application.internetReachability != NetworkReachability.NotReachable)
			{
				if(numPendingEvents >= mSendEventFlushCount || inIsForced)
				{
					FlushEvents(false);
					FlushIAPEvents(false);
				}
			}
		}
		
		/// <summary>
		/// Posts all queued log lines under "logs" and empties the queue.
		/// </summary>
		void FlushServerLogs()
		{
			mTempMessageDict.Clear();
			mTempMessageDict["logs"] = mServerLogs;
			PostEvent(eSTEMessageType.eReq_Console_Log, mTempMessageDict);
			mServerLogs.Clear();
		}
		
		/// <summary>
		/// Works in two modes: asks for the fingerprint, or with needfingerprint false asks for the
		/// listed configs. The config reply arrives as type 212 carrying "game_config".
		/// </summary>
		void FetchSettingsFingerprint(bool needfingerprint, List<object> requiredConfigs)
		{
			LogEventData (string.Format("fetchSettingsFingerprint : {0} configs {1}", needfingerprint, SegTarJSON.Json.Serialize(requiredConfigs)));

			if(mTempMessageDict != null)
			{
				mTempMessageDict.Clear();
				
				mTempMessageDict["token"] = mDeviceToken;
				if(needfingerprint)
				{
					mTempMessageDict["need_fingerprint"] = needfingerprint;
				}
				else
				{
					mTempMessageDict["required_configs"] = requiredConfigs;
				}

				PostEvent(eSTEMessageType.eReq_Settings, mTempMessageDict);
				mServerLogs.Clear();
			}
		}

		/// <summary>
		/// Returns every fingerprint key when nothing is saved, otherwise only keys that are new or
		/// whose value changed, compared as strings. Example: new {events:"b", settings:"x"}
		/// against saved {events:"a", settings:"x"} yields ["events"].
		/// </summary>
		List<object> GetUpdatedConfigs(Dictionary<string, object> fingerPrintDict)
		{
			List<object> updatedConfigs = new List<object>();

			// get all keys form dict
			foreach (string key in fingerPrintDict.Keys)
			{
				updatedConfigs.Add(key);
			}

			//read saved fingerprint
			Dictionary<string, object> savedFingerprint = STEUtilities.ReadDictionaryFromFile("fingerprint.dat");

			if(savedFingerprint == null)
			{
				return updatedConfigs;
			}
			else
			{
				List<object> requiredConfigs = new List<object>();

				//if there are saved configs compare and get updated values only
				for(int iter=0; iter < updatedConfigs.Count; iter++)
				{
					string currentKey 		= updatedConfigs[iter].ToString();

					string savedValue = null;
					if (savedFingerprint.ContainsKey(currentKey))
					{
						savedValue = savedFingerprint[currentKey].ToString();
					}

					if (savedValue == null)
					{
						requiredConfigs.Add(currentKey);
					}
					else
					{
						string updatedValue 	= fingerPrintDict[currentKey].ToString();

						if(! updatedValue.Equals(savedValue))
						{
							requiredConfigs.Add(currentKey);
						}
					}
				}

				return requiredConfigs;
			}

		}
		
		/// <summary>
		/// Records the campaign id and, the first time a campaign carries an A/B test id, maps and
		/// saves it; the listener is then given the payload as received.
		/// </summary>
		void GetCampainInfo(Dictionary<string, object> campainDict)
		{
			if(campainDict != null && campainDict.ContainsKey("id"))
			{
				mCampainID 	= Convert.ToInt64(campainDict["id"]);

				// get ab test from campain dictionary
				if (campainDict.ContainsKey("what"))
				{
					Dictionary<string, object> campainWhatDict = campainDict["what"] as Dictionary<string, object>;

					if(campainWhatDict.ContainsKey("ab_test"))
					{
						int campainABTestID = Convert.ToInt32(campainWhatDict["ab_test"]);

						// An existing mapping is kept, so the first A/B test id seen for a
						// campaign stays until its conversion is acknowledged.
						if (mSegTarABTestIDDict != null && !mSegTarABTestIDDict.ContainsKey(mCampainID.ToString()))
						{
							mSegTarABTestIDDict[mCampainID.ToString()] = campainABTestID;
							STEUtilities.SaveDictionaryToFile(mSegTarABTestIDDict, "abtestdata.dat");

							LogEventData (string.Format("abtest maped {0} abtestid : {1}", mCampainID, campainABTestID));
						}
					}
				}
			}

			//inform campain
			if (OnDidRecieveSegTarData != null )
			{
				OnDidRecieveSegTarData(campainDict);

				LogEventData (string.Format("getCampainInfo : campain dict dictionary {0}", SegTarJSON.Json.Serialize(campainDict)));

			}
		}
		
		/// <summary>
		/// Applies the event lists and settings from a config reply and saves each non-empty part
		/// for the next launch's InitManager.
		/// </summary>
		void GetGameConfigs(Dictionary<string, object> configDict)
		{
			if(configDict != null)
			{
				//Game Events
				if(configDict.ContainsKey("events"))
				{
					Dictionary<string, object> configEventsDict = configDict["events"] as Dictionary<string, object>;
					GetEventsListInfo(configEventsDict);
					
					if(configEventsDict != null && configEventsDict.Count > 0)
					{
						STEUtilities.SaveDictionaryToFile(configEventsDict, "eventlist.dat");
					}
					
				}
				
				//Game Settings
				if(configDict.ContainsKey("settings"))
				{
					Dictionary<string, object> configSettingsDict = configDict["settings"] as Dictionary<string, object>;
					GetSettingsInfo(configSettingsDict);
					if(configSettingsDict != null && configSettingsDict.Count > 0)
					{
						STEUtilities.SaveDictionaryToFile(configSettingsDict, "settings.dat");
					}
				}
				
			}
		}
		
		/// <summary>
		/// Missing keys leave the current thresholds unchanged.
		/// </summary>
		void GetSettingsInfo(Dictionary<string, object> settingsDict)
		{
			if(settingsDict != null)
			{
				//cache count
				if(settingsDict.ContainsKey("cache_count"))
				{
					mSendEventFlushCount = Convert.ToInt32(settingsDict["cache_count"]);
					LogEventData(string.Format("getSettingsInfo flushCachecount :  {0}", mSendEventFlushCount));
				}
				
				//server log count
				if(settingsDict.ContainsKey("log_count"))
				{
					mServerLogFlushCount = Convert.ToInt32(settingsDict["log_count"]);
					LogEventData(string.Format("getSettingsInfo serverLogCount :  {0}", mServerLogFlushCount));
				}
			}
		}
		
		/// <summary>
		/// Restores session totals from the saved user data; missing keys keep the current values.
		/// </summary>
		void LoadSessionInfo()
		{
			if(mUserdataDict != null)
			{
				//session count
				if(mUserdataDict.ContainsKey("session"))
				{
					mSessionCount = Convert.ToInt32(mUserdataDict["session"]);
				}
				
				//session length
				if(mUserdataDict.ContainsKey("length"))
				{
					mSessionLength = Convert.ToInt32(mUserdataDict["length"]);
				}
			}
		}
		
		/// <summary>
		/// A missing "triggers" or "blocked" key keeps the previous list; a value that is not a
		/// list makes that list null.
		/// </summary>
		void GetEventsListInfo(Dictionary<string, object> configEventsDict)
		{
			if(configEventsDict != null)
			{
				//triggered events
				if(configEventsDict.ContainsKey("triggers"))
				{
					mTriggeredEventNames = configEventsDict["triggers"] as List<object>;
					LogEventData(string.Format("getConfigEventsInfo triggeredEventNames:  {0}", SegTarJSON.Json.Serialize(mTriggeredEventNames)));
				}
				
				//blocked events
				if(configEventsDict.ContainsKey("blocked"))
				{
					mBlockedEventNames = configEventsDict["blocked"] as List<object>;
					LogEventData(string.Format("getConfigEventsInfo blockedEventNames :  {0}", SegTarJSON.Json.Serialize(mBlockedEventNames)));
				}
			}
		}
		
		/// <summary>
		/// Only sent once initialized; the reply is type 203 and may carry a campaign.
		/// </summary>
		void CheckForCampain()
		{
			if(mIsSDKInitialzed)
			{
				LogEventData("checkForCampain");

				mTempMessageDict.Clear();
				mTempMessageDict["token"] = mDeviceToken;
				
				PostEvent(eSTEMessageType.eReq_HasCampain, mTempMessageDict);
				mServerLogs.Clear();
			}
		}
		
		/// <summary>
		/// Copies the ids first because SendSegTarServiceEvent increments or removes entries in the
		/// same dictionary, which would break enumerating its keys directly.
		/// </summary>
		void ResendFailedSegTarServiceEvents(eSTEMessageType messageType)
		{
			Dictionary <int, int> campainIDsDict = GetCampainIDsDictForMessageType(messageType);
			
			List <int> campainIDsList = new List<int>();
			if(campainIDsDict != null)
			{
				foreach(int id in campainIDsDict.Keys)
				{
					campainIDsList.Add(id);
				}
				
				foreach(int campainID in campainIDsList)
				{
					SendSegTarServiceEvent(messageType, campainID);
				}
			}
		}
		
		void ResendAllFailedSegtarServiceEvents()
		{
			ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Reached);
			ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Viewed);
			ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Converted);
			ResendFailedSegTarServiceEvents(eSTEMessageType.eReq_Campain_Push_Recieved);
		}
		
		/// <summary>
		/// Called on a successful acknowledgement so that campaign stops being retried; a
		/// conversion also drops its A/B test mapping and saves the file.
		/// </summary>
		void RemoveCampainID(int campainId, eSTEMessageType messageType)
		{
			Dictionary<int, int> campainIdsDict = GetCampainIDsDictForMessageType(messageType);
			
			if(campainIdsDict.ContainsKey(campainId))
			{
				campainIdsDict.Remove(campainId);
				
				if(messageType == eSTEMessageType.eReq_Campain_Converted)
				{
					if(mSegTarABTestIDDict.ContainsKey(campainId.ToString()))
					{
						mSegTarABTestIDDict.Remove(campainId.ToString());
						STEUtilities.SaveDictionaryToFile(mSegTarABTestIDDict, "abtestdata.dat");
					}
				}
			}
		}
		
		/// <summary>
		/// Only entries flagged as server logs reach the server queue, and only while server
		/// logging is enabled and the SDK is initialized; every other call discards its text.
		/// </summary>
		void LogEventData(string logData, bool isServerLog = false)
		{
			if(mIsEnableServerLogs && mIsSDKInitialzed)
			{
				if(isServerLog)
				{
					AddToServerLogs(logData);
				}
			}
		}
		
		
		/// <summary>
		/// Zeroes the counters in memory and in the saved user data.
		/// </summary>
		void ResetSessionInfo()
		{
			mSessionLength = 0;
			mSessionCount = 0;
			
			if (mUserdataDict != null)
			{
				mUserdataDict["session"] = mSessionCount;
				mUserdataDict["length"] = mSessionLength;
			}
			
			STEUtilities.SaveDictionaryToFile(mUserdataDict, "sessionuserdata.dat");
		}
		
		/// <summary>
		/// Maps the four campaign acknowledgement types to their retry dictionaries; any other type
		/// gets null, which callers treat as no retry tracking.
		/// </summary>
		Dictionary<int, int> GetCampainIDsDictForMessageType(eSTEMessageType messageType)
		{
			Dictionary<int, int> campainIDsDict = null;
			
			if(messageType == eSTEMessageType.eReq_Campain_Reached)
			{
				campainIDsDict = mReachedCampainIdsDict;
			}
			
			if(messageType == eSTEMessageType.eReq_Campain_Viewed)
			{
				campainIDsDict = mViewedCampainIdsDict;
			}
			
			if(messageType == eSTEMessageType.eReq_Campain_Converted)
			{
				campainIDsDict = mConvertedCampainIdsDict;
			}
			
			if(messageType == eSTEMessageType.eReq_Campain_Push_Recieved)
			{
				campainIDsDict = mPushedCampainIdsDict;
			}
			return campainIDsDict;
		}

	}
}
