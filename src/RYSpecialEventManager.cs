/*
 * Runs the special event: selected stage and level, the countdown, level failure resets, reward
 * claims and whether the event button or indicator should show. One component lives on a
 * GameObject under the utility manager controller, created on first SharedInstance call. State is
 * split between these fields, PlayerPrefs keys (timer started, info shown, fail count, selected
 * stage, and the server time stored as a ticks string under "current_time_new"), and progress maps
 * in the user config manager, which are also written to files in the persistent data path. The
 * countdown compares the stored server time with a target time saved in user config; nothing here
 * compares against the device clock.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Almevia;
using Almevia.UserInterface;

public class RYSpecialEventManager : MonoBehaviour
{
	static RYSpecialEventManager mGlobalRef;
	/// <summary>
	/// Controls which progress map LevelFailed resets and whether LevelFailedTryAgain acts; set by
	/// OnSpecialEventUIOpen and cleared by OnSpecialEventUIClose.
	/// </summary>
	bool isSpecialEventScreen = false; 	//should be true when in the special event screen
	/// <summary>
	/// SetLevel overwrites this with a zero-based index within the selected stage.
	/// </summary>
	int m_selectedLevelIndex = 10000;
	int m_selectedStageIndex = 0;
	Dictionary<string,object> selectedLevelDetail = null;
	List<object>m_stageDetails;
	/// <summary>
	/// Only set in CacheStageDetail; until then it holds the enum's default value.
	/// </summary>
	SpecialEventType m_eventType; 
	
	bool isAutoOpen = true;
	
	DateTime m_currentServerTime;
	DateTime m_targetInDateTime;
	TimeSpan m_remainingTime;
	bool m_updateSpecialEventTimer = false;
	/// <summary>
	/// Timer methods do nothing until this is true; it is set once "current_time_new" exists,
	/// either by IsSpecialEventActive or by TimerUpdate.
	/// </summary>
	bool m_serverTimeRead = false;
	
	int m_unlockedApplianceCount = 1;
	int m_activeApplianceCount = 1;
	bool m_isAssetBundleDownloading = false;
	
	bool m_islevelMapLoadCompleted = false;
	
	
	bool m_shouldShownSpanAnim = false;
	bool m_isChefAnimationShow = false;
	
	
	/// <summary>
	/// The Initialize call runs only when the instance is first created, so the auto-open flag
	/// reflects PlayerPrefs at that moment.
	/// </summary>
	public static RYSpecialEventManager SharedInstance()
	{
		if(mGlobalRef == null)
		{
			GameObject manager = RYUtilityManagerController.GetController();
			GameObject go = new GameObject("RYSpecialEventManager");
			go.transform.SetParent(manager.transform);
			mGlobalRef = go.AddComponent<RYSpecialEventManager>();
			mGlobalRef.Initialize();
		}
		
		return mGlobalRef;
	}
	
	#region Properties
	
	public bool CAN_AUTO_OPEN
	{
		get
		{
			return isAutoOpen;
		}
		set
		{
			isAutoOpen = value;
		}
		
	}
	
	public bool IS_LEVELMAP_LOAD_COMPLTED
	{
		get
		{
			return m_islevelMapLoadCompleted;
		}
		set
		{
			m_islevelMapLoadCompleted = value;	
		}
		
	}
	
	
	public bool IS_SPECIAL_EVENT_SCREEN
	{
		get
		{
			return isSpecialEventScreen;
		}
	}
	
	public bool IS_SPECIAL_EVENT_TIMER_RUNNING
	{
		get
		{
			return m_updateSpecialEventTimer;
		}
	}
	
	public int SELECTED_STAGE_INDEX
	{
		get
		{
			return m_selectedStageIndex;
		}
		
		// Persisting here lets LevelFailed find the stage from PlayerPrefs when the event screen
		// is not open.
		private set
		{
			m_selectedStageIndex = value;	
			PlayerPrefs.SetInt("specialEventSelectedStage",value);
		}
	}
	
	public int SELECTED_LEVEL_INDEX
	{
		get
		{
			return m_selectedLevelIndex;	
		}
		
		set
		{
			m_selectedLevelIndex = value;	
		}
	}
	
	
	public Dictionary<string,object> SELECTED_LEVEL_DETAIL
	{
		get
		{
			return selectedLevelDetail;	
		}
		set
		{
			selectedLevelDetail = value;			
		}
		
	}
	
	
	public List<object>STAGE_DETAILS
	{
		get
		{
			return m_stageDetails;
		}
	}
	
	/// <summary>
	/// SetLevel caps each earlier stage's level count at this value when building the global level
	/// number.
	/// </summary>
	public int MAX_LEVEL_COUNT_PER_STAGE
	{
		get
		{
			return (m_eventType == SpecialEventType.ePowerUp) ? 7 : 20;	
		}
	}
	
	public bool IS_ASSET_BUNDLE_DOWNLOADING
	{
		get
		{
			return m_isAssetBundleDownloading;	
		}
		
		set
		{
			m_isAssetBundleDownloading = value;	
		}
	}
	
	
	public bool SHOULD_SHOW_SPAN_ANIMATION
	{
		get
		{
			return m_shouldShownSpanAnim;
		}
		set
		{
			m_shouldShownSpanAnim = value;
		}
	}
	
	public bool ANIMATE_LAST_UNLOCKED_APPIANCE
	{
		get
		{
			return m_isChefAnimationShow;	
		}
		
		set
		{
			m_isChefAnimationShow = value;	
		}
	}
	
	public int UNLOCKED_APPLIANCE_COUNT
	{
		get
		{
			return m_unlockedApplianceCount;	
		}
		set
		{
			m_unlockedApplianceCount = value;	
		}
		
	}
	
	public int ACTIVE_APPLIANCE_COUNT
	{
		get
		{
			return m_activeApplianceCount;	
		}
		
		set
		{
			m_activeApplianceCount = value;	
		}
	}
	#endregion
	
	#region Core Methods
	
	/// <summary>
	/// Auto-open is allowed only while "specialEventInfoShownOnce" is 0 or missing.
	/// </summary>
	void Initialize()
	{
		if(PlayerPrefs.GetInt("specialEventInfoShownOnce",0) == 0)
		{
			isAutoOpen = true;
		}
		else
		{
			isAutoOpen = false;
		}
		
		m_isChefAnimationShow = false;
		
	}
	
	/// <summary>
	/// Must run before SetLevel or MAX_LEVEL_COUNT_PER_STAGE are used, as both depend on the cached
	/// stage list and event type.
	/// </summary>
	public void CacheStageDetail()
	{
		m_stageDetails = (List<object>)RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eStageDetails);
		m_eventType = (SpecialEventType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
	}
	
	
	/// <summary>
	/// Stage details are cached before user progress is loaded, and the screen flag is set before
	/// the analytics dimension is updated.
	/// </summary>
	public void OnSpecialEventUIOpen()
	{
		CacheStageDetail();
		RYUserConfigManager.SharedInstance().LoadSpecialEventUserDetail();	
		isSpecialEventScreen = true;
		RYLocalyticsManager.SharedInstance().SetCustomDimenstionForSpecialEvent();
	}
	
	public void OnSpecialEventUIClose()
	{
		RYUserConfigManager.SharedInstance().SaveAndDeleteSpecialEventUserDetail();
		ClearAllData();
		isSpecialEventScreen = false;
		RYLocalyticsManager.SharedInstance().SetCustomDimenstionForSpecialEvent();
		
	}
	
	
	
	/// <summary>
	/// The event's heart type picks the energy source: indole uses the main energy controller, any
	/// other type uses the special event one. A missing heart type gives false.
	/// </summary>
	public bool HasSufficentEnergy()
	{	
		bool hasEnergy = false;
		object param = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType);
		if(param != null)
		{
			HeartType heart = (HeartType)(Convert.ToInt32(param));
			if(heart == HeartType.indole)
			{
				hasEnergy = RYEnergyController.SharedInstance().HasSufficientEnergy();	
			}
			else
			{
				hasEnergy = RYSpecialEventEnergyController.SharedInstance().HAS_SUFFICENT_ENERGY;
			}		
		}
		

		return hasEnergy;
	}

	
	/// <summary>
	/// levelInedx is one-based within the selected stage. The global level number starts at 10000,
	/// adds each earlier stage's level count capped at MAX_LEVEL_COUNT_PER_STAGE, then adds
	/// levelInedx. Example, non-power-up event, stage index 2, stage 0 with 25 levels and stage 1
	/// with 15: 10000 + 20 + 15 = 10035, and level 3 gives 10038 with SELECTED_LEVEL_INDEX 2. Each
	/// stage entry must hold a "levels" list. The player's level and goals are updated to match.
	/// </summary>
	public void SetLevel(int levelInedx)
	{
		if(STAGE_DETAILS!=null && STAGE_DETAILS.Count > 0)
		{
			int currentLevel = 10000;
			List<object>levels = null;
			Dictionary<string,object>stage = null;
			int levelCount = 0;
			
			for(int i=0;i<SELECTED_STAGE_INDEX;i++)
			{
				stage = STAGE_DETAILS[i] as Dictionary<string,object>;
				levels = stage["levels"] as List<object>;
				levelCount = levels.Count;
				currentLevel += Mathf.Clamp(levelCount,0,MAX_LEVEL_COUNT_PER_STAGE);
			}
			
			currentLevel += levelInedx;
			
			SELECTED_LEVEL_INDEX = levelInedx-1;
			levels = (List<object>)(STAGE_DETAILS[SELECTED_STAGE_INDEX] as Dictionary<string,object>)["levels"];
			SELECTED_LEVEL_DETAIL =  (Dictionary<string,object>)levels[SELECTED_LEVEL_INDEX];
			RYGamePlayer.SharedInstance().CURRENT_LEVEL = currentLevel;
			GameEventManager.Instance.onInitializeObjectives(RYGamePlayer.SharedInstance().GOAL_DETAILS);
		}
	}
	
	/// <summary>
	/// Stage N is selectable only if user progress holds the key for stage N-1. Otherwise it tries
	/// N-1, and so on down to stage 0. Example: SetStage(3) with keys for stages 0 and 1 but not 2
	/// settles on stage 2.
	/// </summary>
	public void SetStage(int stageNumber)
	{
		if(stageNumber > 0)
		{
			string key = RYSpecialEventDetailManager.SharedInstance().GetKeyForStage(stageNumber-1);
			if(RYUserConfigManager.SharedInstance().UserProgress.ContainsKey(key))
			{
				SELECTED_STAGE_INDEX = stageNumber;
			}
			else
			{
				SetStage(stageNumber-1);
			}
		}
		else
		{
			SELECTED_STAGE_INDEX = stageNumber;
		}
	}
	
	
	/// <summary>
	/// Records the claim under the current stage key only if that key is absent, so an earlier
	/// status is never overwritten. Progress is saved to file. Then one of three things happens: if
	/// completed levels equal the event's total level count, the event is marked over and the claim
	/// dialog is shown, and a true status also advances the event completion achievement by one;
	/// else if the timer has expired, the time-completed message is shown; otherwise the next stage
	/// dialog opens and the fail count resets.
	/// </summary>
	public void RewardClaimed(bool status)
	{
		string key = RYSpecialEventDetailManager.SharedInstance().GetKeyForCurrentStage();
		string path = Application.persistentDataPath;
		
		Dictionary<string,object>userProgress = RYUserConfigManager.SharedInstance().UserProgress;
	
		if(!userProgress.ContainsKey(key))
		{
			userProgress.Add(key, status);
		}
		
		byte[] data = RYUtilities.GetUTF8EncodedBytes((MiniJSON.Json.Serialize(userProgress)));
		RYUtilities.SaveToFile("special_event_user_details",data,path,true);
		
		if(RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInAllStage() == RYUserConfigManager.SharedInstance().LevelProgress.Count)
		{
			RYUserConfigManager.SharedInstance().SpecialEventOverForID(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID).ToString(),status);
			((Component)RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.SpecialEventScreen)).GetComponent<RYUIScreenSpecialEvent>().ShowDialogOnRewardClaim();
			if(status)
			{
				
				int achievementProgress = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eComplete_Chefs_Kitchen_Event_x);
				achievementProgress++;
				RYAchievementManager.SharedInstance().AchievementCheckForChefsKitchenEvenComplete(achievementProgress);
				
			}
		}
		else
		{	
			if(CheckIfTimerExpired())
			{
				((Component)RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.SpecialEventScreen)).GetComponent<RYUIScreenSpecialEvent>().DisplayTimeCompletedForEvent();	
			}
			else
			{	
				
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NextStageIndicatorDialog,null);
				PlayerPrefs.SetInt ("specialEventFailCount", 0);
			}
	
		}
		
	}

	/// <summary>
	/// When eResetLevelOnFail is true, a failure rolls progress back to the start of the selected
	/// stage and increments the fail count in PlayerPrefs. On the event screen it works on
	/// LevelProgress with the field stage index and also resets the unlocked appliance count to 1.
	/// Off screen it works on SpecialEventLevelProgress with the stage index from PlayerPrefs. Both
	/// branches then write the map to "special_event_level_progress". Any exception, including a
	/// missing or non-bool setting failing the cast, is swallowed, leaving progress unchanged up to
	/// that point.
	/// </summary>
	public void LevelFailed()
	{
		if(IS_SPECIAL_EVENT_SCREEN) // special event
		{
			try{
				object param = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
				bool resetLevelOnFail = (bool)param;
				
				if(resetLevelOnFail)	//yes reset
				{
					PlayerPrefs.SetInt("specialEventIsFailed",1);
					int failCount = PlayerPrefs.GetInt ("specialEventFailCount", 0);
					failCount ++;
					PlayerPrefs.SetInt ("specialEventFailCount", failCount);
					SharedInstance().UNLOCKED_APPLIANCE_COUNT = 1;
					
					if(SELECTED_STAGE_INDEX == 0)
					{
						RYUserConfigManager.SharedInstance().LevelProgress.Clear();
					}
					else
					{
						 string key = "level_{0}";
				         // The difference of the two counts is how many leading entries stay; the
				         // loop removes the keys after them. Example: 20 kept and 27 entries gives
				         // totalLength 7, removing level_10021 to level_10027, using the same
				         // 10000 base as SetLevel.
				         int numberOfLevelsToBeRemoved = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage()-RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(SharedInstance().SELECTED_STAGE_INDEX);
				         int totalLength = RYUserConfigManager.SharedInstance().LevelProgress.Count - numberOfLevelsToBeRemoved;
			 
				         for(int i=0; i < totalLength; i++)
			             {
							  string levelName = string.Format(key, numberOfLevelsToBeRemoved+i+1+10000);
					
		            	 	 if(RYUserConfigManager.SharedInstance().LevelProgress.ContainsKey(levelName))
		         			 {
		                	    RYUserConfigManager.SharedInstance().LevelProgress.Remove(levelName);
		         			 }
		     			 }
					}
					
			        
			        byte[] data = RYUtilities.GetUTF8EncodedBytes((MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().LevelProgress)));
			        RYUtilities.SaveToFile("special_event_level_progress",data,Application.persistentDataPath,true);
				}
			}
			catch{}	
		}
		else
		{
			try{
				object param = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
				bool resetLevelOnFail = (bool)param;
					
				if(resetLevelOnFail)	//yes reset
				{
					PlayerPrefs.SetInt("specialEventIsFailed",1);
					int failCount = PlayerPrefs.GetInt ("specialEventFailCount", 0);
					failCount ++;
					PlayerPrefs.SetInt ("specialEventFailCount", failCount);
				
					if(PlayerPrefs.GetInt("specialEventSelectedStage",0) == 0)
					{
						RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Clear();
					}
					else
					{
						string key = "level_{0}";
				        int numberOfLevelsToBeRemoved = RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountTillCurrentStage()-RYSpecialEventDetailManager.SharedInstance().GetTotalLevelCountInStage(PlayerPrefs.GetInt("specialEventSelectedStage"));
			          	int totalLength = RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Count - numberOfLevelsToBeRemoved;
			 
				        for(int i=0; i < totalLength; i++)
			         	{
							string levelName = string.Format(key, numberOfLevelsToBeRemoved+i+1+10000);
					
		            		if(RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.ContainsKey(levelName))
		         			{
		                	    RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Remove(levelName);
		         			}
		     			}
					}
			        
			        byte[] data = RYUtilities.GetUTF8EncodedBytes((MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().SpecialEventLevelProgress)));
			        RYUtilities.SaveToFile("special_event_level_progress",data,Application.persistentDataPath,true);
				}				
			}
			catch{}
		}
	}
	
	/// <summary>
	/// On the event screen with reset-on-fail enabled, the player restarts at level 1 of the
	/// selected stage.
	/// </summary>
	public void LevelFailedTryAgain()
	{
		if(IS_SPECIAL_EVENT_SCREEN)
		{
			object param = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eResetLevelOnFail);
			bool resetLevelOnFail = (bool)param;
			
			if(resetLevelOnFail)	//yes reset
			{
				SetLevel(1);	
			}
		}
	}

	/// <summary>
	/// No event id in config counts as over; otherwise the user config's record for that id
	/// decides.
	/// </summary>
	public bool EventOver()
	{
		bool hasEventEnded = true;
		object eventID = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID);
		if(eventID != null)
		{
			string key = eventID.ToString();
			return RYUserConfigManager.SharedInstance().IsSpecialEventOverForID(key);		
		}
		return hasEventEnded;
	}
	
	
	/// <summary>
	/// Returns true when the target time is at or before the stored server time, when no server
	/// time is stored, or when reading fails. On expiry it deletes the event only if the timer was
	/// running and the info screen was never shown, and it always clears the timer flag.
	/// </summary>
	private bool IsEventTimeOver()
	{
		bool hasEventEnded = true;

		try
		{
			if(PlayerPrefs.HasKey("current_time_new"))
			{
				DateTime timerTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
				DateTime currentTime = timerTime;
				long targetTimeForEvent = RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent();
				DateTime targetTime = new DateTime(targetTimeForEvent);
				
				if( targetTime.Subtract(currentTime).Ticks <= 0)
				{
					if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 1 && PlayerPrefs.GetInt ("specialEventInfoShownOnce") == 0)
					{
						DeleteSpecialEvent();
					}

					PlayerPrefs.SetInt ("SpecialEventTimer", 0);

					hasEventEnded =  true;
				}
				else
				{
					hasEventEnded = false;		
				}
			}
		}
		catch{}

		return hasEventEnded;
	}
	
	public void ResetValues()
	{
	
	}
	
	/// <summary>
	/// Resets the event's PlayerPrefs keys, clears level and user progress, marks the current event
	/// id as not over, writes both progress files, and hides the level map indicator if that screen
	/// exists. The event id must be in config, since ToString is called on it directly.
	/// </summary>
	public void DeleteSpecialEvent()
	{
		PlayerPrefs.DeleteKey ("specialEventInfoShownOnce");
		PlayerPrefs.SetInt ("SpecialEventTimer", 0);
		PlayerPrefs.SetInt ("specialEventAutoPopUpShownOnce", 0);
		
		RYUserConfigManager.SharedInstance().SpecialEventLevelProgress.Clear();
		RYUserConfigManager.SharedInstance().LoadSpecialEventUserDetail();
		RYUserConfigManager.SharedInstance().SpecialEventUserProgress.Clear();
		RYUserConfigManager.SharedInstance().SpecialEventOverForID(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventID).ToString(),false);
	
		byte[] data = RYUtilities.GetUTF8EncodedBytes((MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().SpecialEventLevelProgress)));
		RYUtilities.SaveToFile("special_event_level_progress",data,Application.persistentDataPath,true);
			
		data = RYUtilities.GetUTF8EncodedBytes((MiniJSON.Json.Serialize(RYUserConfigManager.SharedInstance().SpecialEventUserProgress)));
		RYUtilities.SaveToFile("special_event_user_details",data,Application.persistentDataPath,true);
				
		RYUserInterface ui = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
		if(ui!=null)
		{
			try
			{
				ui.GetComponent<RYLevelMapScreen>().SetOffSpecialEventIndicator();	
			}
			catch{}	
		}
	}
	
	
	
	public void DeleteSpecialEventProgress()
	{
		
	}
	
	public void ClearAllData()
	{
		RYCellDisplayManager.SharedInstance().UnloadSpecialEventAssets();	
	}
	
	/// <summary>
	/// A target time is set only on the first start, while "SpecialEventTimer" is 0, so later calls
	/// keep the existing deadline and only re-enable updates.
	/// </summary>
	public void StartTimer()
	{
		
		if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 0)
		{
			PlayerPrefs.SetInt ("SpecialEventTimer", 1);
			SetTargetTimeForSpecialEvent();
		}
	
		m_updateSpecialEventTimer = true;
	
	}
	
	/// <summary>
	/// The configured duration is in minutes (TimeSpan takes hours, minutes, seconds). Example:
	/// 1440 sets the target 24 hours after the stored server time. Without a stored server time it
	/// requests one and retries only on success, so a failed request leaves no target.
	/// </summary>
	public void SetTargetTimeForSpecialEvent()
	{
		if(PlayerPrefs.HasKey("current_time_new"))
		{
			DateTime timerTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
			DateTime currentTime = timerTime;

			int totalTimerDuration = RYConfigManager.SharedInstance().getSpecialEventTimerDurations();
			TimeSpan span  = new TimeSpan(0,totalTimerDuration,0);
			DateTime targetTime = currentTime + span;
			
			RYUserConfigManager.SharedInstance().SetTargetTimeForSpecialEvent(targetTime.Ticks);
		}
		else
		{
			RYUtilityManagerController.getServerTime((Almevia.eResponseStatus resp) =>
			{ 
				if(resp == eResponseStatus.Success) 
				{ 
					SetTargetTimeForSpecialEvent();
				} 
			});
		}
		
	}
	
	/// <summary>
	/// Called repeatedly. While time remains it sends both text formats of the remaining time. At
	/// or past the target it fires the completion event, deletes the event if the auto pop-up was
	/// never shown, and stops updating until StartTimer or IsSpecialEventActive turns it on again.
	/// The first call after the server time appears only sets m_serverTimeRead.
	/// </summary>
	public void TimerUpdate()
	{
		if(PlayerPrefs.HasKey("current_time_new") && m_updateSpecialEventTimer && m_serverTimeRead)
		{		
			//current time
			m_currentServerTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
			//target time
			m_targetInDateTime = new DateTime(RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
			//get remaining time
			m_remainingTime = m_targetInDateTime.Subtract(m_currentServerTime);
			
			if(m_remainingTime.TotalSeconds > 0)
			{
				//update time left
				GameEventManager.Instance.OnSpecialEventTimerText(RYUtilities.timeDisplaySpecialEvent(m_remainingTime));
				GameEventManager.Instance.OnSpecialEventTimerTextWithDHM(RYUtilities.timeDisplaySpecialEventWithDHM(m_remainingTime));
			}
			else{
				GameEventManager.Instance.OnEventCompletedForSpecialEventTimer();
				if(PlayerPrefs.GetInt("specialEventAutoPopUpShownOnce",0) == 0)
				{
					SharedInstance().DeleteSpecialEvent();
				}
				m_updateSpecialEventTimer = false;
			}
		}
		else if(!m_serverTimeRead && PlayerPrefs.HasKey("current_time_new"))
		{
			m_serverTimeRead = true;
		}
	}
	
	
	/// <summary>
	/// False unless a server time is stored and has been read; true once the remaining time is zero
	/// or less. The cached time fields are updated as a side effect.
	/// </summary>
	public bool CheckIfTimerExpired()
	{
		bool result = false;
		if(PlayerPrefs.HasKey("current_time_new") && m_serverTimeRead)
		{
			//current time
			m_currentServerTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
			//target time
			m_targetInDateTime = new DateTime(RYUserConfigManager.SharedInstance().GetTargetTimeForSpecialEvent());
			//get remaining time
			m_remainingTime = m_targetInDateTime.Subtract(m_currentServerTime);
			if(m_remainingTime.TotalSeconds > 0)
			{
				result = false;
			}
			else
			{
				result = true;
			}
		}
		else
		{
			result = false;
		}
		return result;
	}
	
	#endregion
	
	#region core checks
	
	/// <summary>
	/// Clears the timer update flag first, so it ends up true only when the event is active and its
	/// time is not over. Without a stored server time the result is false. When the timer has
	/// started, the event is active exactly while IsEventTimeOver returns false.
	/// </summary>
	public bool IsSpecialEventActive()
	{
		bool result = false;
		m_updateSpecialEventTimer = false;
		
		if(PlayerPrefs.HasKey("current_time_new")) //if the server value has been retreived
		{
			m_serverTimeRead = true;
			
			if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 1)
			{
				bool isFeatureTest = Convert.ToBoolean(RYConfigManager.SharedInstance().checkSpecialFeatureRequired());
			
				if(isFeatureTest || PlayerPrefs.GetInt("specialEventInfoShownOnce",0) == 1 || PlayerPrefs.GetInt("SpecialEventTimer",0) == 1) 
				{
					if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 1)
					{
						if(!IsEventTimeOver())	//check if time has expired
						{	
							result = true;
							m_updateSpecialEventTimer = true;
						}
					}
					else
					{
						result = true;
					}
					
				}
				
			}
			else
			{
				// Not started yet: the player qualifies once completed levels plus one reach the
				// configured button level. Example: button level 15 needs 14 completed levels.
				// Then a feature test or the info screen having been shown makes it active, since
				// the timer flag is still 0 here.
				int specialEventButtonOnLevel = Convert.ToInt16(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel());
					if(RYUserConfigManager.SharedInstance().LevelProgress.Count + 1 >= specialEventButtonOnLevel)
					{
						bool isFeatureTest = Convert.ToBoolean(RYConfigManager.SharedInstance().checkSpecialFeatureRequired());
						
						if(isFeatureTest || PlayerPrefs.GetInt("specialEventInfoShownOnce",0) == 1) 
						{
									if(PlayerPrefs.GetInt("SpecialEventTimer",0) == 1)
									{
										if(!IsEventTimeOver())	//check if time has expired
										{	
											result = true;
											m_updateSpecialEventTimer = true;
										}
									}
									else
									{
										result = true;
									}
						}
					
				}
			}
		}

		return result;
	}
	
	/// <summary>
	/// Shows the indicator only when a server time is stored, the feature is enabled, at least 7
	/// levels are complete, the timer has not started, the player is still below the button level,
	/// and the configured end date is after the stored server time. Example: button level 15 shows
	/// it for 7 to 13 completed levels.
	/// </summary>
	public bool ShowSpecialEventIndicator()
	{
		bool showIndicator = false;
		if(PlayerPrefs.HasKey("current_time_new"))
		{
			int currentLevelNumber = RYUserConfigManager.SharedInstance().LevelProgress.Count;
			
				if(RYConfigManager.SharedInstance().IsSpecialEventFeatureEnabled() && currentLevelNumber >= 7 && PlayerPrefs.GetInt("SpecialEventTimer",0) == 0)
				{
					int specialEventButtonOnLevel = Convert.ToInt16(RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel());
					if(currentLevelNumber+1 < specialEventButtonOnLevel) //if less than button availablility level+1 (specialEventButtonOnLevel)
					{
							DateTime timerTime = new DateTime(Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
							DateTime eventEndTime = RYConfigManager.SharedInstance().GetSpecialEventEndDate();
							
							if(eventEndTime.Subtract(timerTime).Ticks > 0)
							{
								showIndicator = true;	
							}
							else
							{
								showIndicator = false;	
							}
					}
				}
		}
		return showIndicator;
	}
	#endregion
}
