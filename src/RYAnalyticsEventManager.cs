using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;
using Almevia;

#if UNITY_EDITOR
using UnityEditor;
#endif
public class RYAnalyticsEventManager : MonoBehaviour {
	//--------------VARIABLES---------------------------
	#region VARIBALES
	private static RYAnalyticsEventManager mGlobalRef = null;
	private string levelComplted;

	private string m_packPurchased = "not_set";
	private bool m_isOutOfMovesPurchased = false;

	public bool m_isChefTeamChanged;
	private bool m_isSendingAttrDataToServer;
	
	#if	PLAYER_TESTING
	public string filesDownloadedNames = "Not set";
	public bool isFingerPrintDownloaded = false;
	public bool isVersionUpgradeServerEnabled = false;
	public bool isVersionUpgradeLocalEnabled = false;
	public bool isFreeOffers = false;
	public int totalFilesDownloaded = 0;

	#endif

	#endregion
	//--------------GLOBAL FUNCTIONS---------------------------
	#region GLOBAL FUNCTIONS
	/// <summary>
	/// Object Instance manager
	/// @PARAM : NA
	/// @RETURN : RYAnalyticsEventManager
	/// </summary>
	public static RYAnalyticsEventManager SharedInstance()
	{   
		if (mGlobalRef == null )
		{
			GameObject controllerObj = RYUtilityManagerController.GetController();
			GameObject RYAnalyticsEventManagerObj=new GameObject("RYAnalyticsEventManager");
			RYAnalyticsEventManagerObj.transform.SetParent(controllerObj.transform);
			mGlobalRef = RYAnalyticsEventManagerObj.AddComponent<RYAnalyticsEventManager>();
			mGlobalRef.Initialize();
		}
		return mGlobalRef;
	}
#if	PLAYER_TESTING
	public void ResetLogValues()
	{
		isFingerPrintDownloaded = false;
		isVersionUpgradeServerEnabled = false;
		isVersionUpgradeLocalEnabled = false;
		isFreeOffers = false;
		totalFilesDownloaded = 0;
		filesDownloadedNames = string.Empty;		
	}
#endif
	/// <summary>
	/// Initializes the events.
	/// </summary>
	void Initialize()
	{
		m_isSendingAttrDataToServer = false;
		#region PER Install Analytics Values INIT
		if(PlayerPrefs.GetInt("Analytics_FirstLaunch",0) == 0)
        {
			PlayerPrefs.SetInt("Analytics_AttributionDataSent", 10);

			PlayerPrefs.SetString("Analytics_FirstLaunchDate", DateTime.Now.ToBinary().ToString());
			PlayerPrefs.SetInt("Analytics_FirstLaunch",1);
		}
		#endregion

		#region OLD USERS MIGRATION
		
		if(PlayerPrefs.GetInt("Analytics_OldUsers",0) == 0)
		{
			/*
			 * This part of the code executes only for those users who installed the game before analytics rulls out save it as new user data
			 * */
			
			if(PlayerPrefs.HasKey("Analytics_IAPTotalCost"))
			{
				RYUserConfigManager.SharedInstance().SetIAPCostStatus(PlayerPrefs.GetFloat("Analytics_IAPTotalCost"));
			}
			else
			{
				RYUserConfigManager.SharedInstance().SetIAPCostStatus(0);
			}
			
			if(PlayerPrefs.HasKey("Analytics_IAPCount"))
			{
				RYUserConfigManager.SharedInstance().SetIAPCount(PlayerPrefs.GetInt("Analytics_IAPCount"));
			}
			else
			{
				RYUserConfigManager.SharedInstance().SetIAPCount(0);
			}
			
			float iapCost = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
			string payerStatus;
			if(iapCost > 300f)
			{
				payerStatus = "Super_Whales";
			}
			else if(iapCost > 10f)
			{
				payerStatus = "Whales";
			}
			else if(iapCost > 3f)
			{
				payerStatus = "Dolphins";
			}
			else if(iapCost > 0f)
			{
				payerStatus = "Minnows";
			}
			else
			{
				payerStatus = "Non_Payer";
			}
			
			RYUserConfigManager.SharedInstance().SetPayerStatus(payerStatus);
			PlayerPrefs.SetInt("Analytics_OldUsers",1);
		}
		
		if(PlayerPrefs.GetInt("Analytics_OldUsers",0) == 1)
		{
			/*
			 * This part of the code executes only for those users who installed the game before analytics rulls out save it as new user data mandatory
			 * */
			if(PlayerPrefs.HasKey("Analytics_IAPCount"))
			{
				RYUserConfigManager.SharedInstance().SetIAPCount(PlayerPrefs.GetInt("Analytics_IAPCount"));
			}
			else
			{
				RYUserConfigManager.SharedInstance().SetIAPCount(0);
			}
			PlayerPrefs.SetInt("Analytics_OldUsers",2);
		}

		if(!PlayerPrefs.HasKey("Localytics_UserOpenGameDate"))
		{
			PlayerPrefs.SetString("Localytics_UserOpenGameDate",DateTime.Now.Date.ToBinary().ToString());
		}
		#endregion OLD USERS MIGRATION

		// Initating libs for analytics
		RYApsalarEventsManager.SharedInstance();
		RYLocalyticsManager.SharedInstance();
		RYdeltaDNAManager.SharedInstance();
		TriggerSessionstartEvent();

        if (PlayerPrefs.GetInt("Analytics_AttributionDataSent", 0) == 10)
            {
                StartCoroutine(SendAttributionData());
            }
            else if (PlayerPrefs.GetInt("Analytics_AttributionDataSent", 0) == 11)
            {
                StartCoroutine(SendAttributionDataToServer());
            }
	}
	
	/// <summary>
	///  Sends the attribution data.
	/// </summary>
	/// <returns> IEnumerator for Coroutine</returns>
	IEnumerator SendAttributionData()
	{
		m_isSendingAttrDataToServer = true;
		yield return new WaitForSeconds(2f);
		string ddnaID = RYdeltaDNAManager.SharedInstance().GetDDNAUserID();
		if(!string.IsNullOrEmpty(ddnaID))
		{
		    RYApsalarEventsManager.SharedInstance().SendAttributionData(ddnaID);

			PlayerPrefs.SetInt("Analytics_AttributionDataSent", 11);
			PlayerPrefs.SetInt("Analytics_AttributionDataSentCount", 1);
		    RYServerInterface.SharedInstance().SendDDNAIDtoServer(ddnaID,1, 
		    							(RYServerResponse response) => {	                    		
			                    		if(response.m_status == eResponseStatus.Success)
			                    		{								
											PlayerPrefs.SetInt("Analytics_AttributionDataSent",12);
			                    		}
			                    		m_isSendingAttrDataToServer = false;
		               		});

		}
		else
		{
			StartCoroutine(SendAttributionData());
		}
	}

	/// <summary>
	///  Sends the attribution data.
	/// </summary>
	/// <returns> IEnumerator for Coroutine</returns>
	IEnumerator SendAttributionDataToServer()
	{
		m_isSendingAttrDataToServer = true;
		yield return new WaitForSeconds(2f);
		string ddnaID = RYdeltaDNAManager.SharedInstance().GetDDNAUserID();
		if(!string.IsNullOrEmpty(ddnaID))
		{
			int count = PlayerPrefs.GetInt("Analytics_AttributionDataSentCount",1);
			count++;
			PlayerPrefs.SetInt("Analytics_AttributionDataSentCount", count);
		    RYServerInterface.SharedInstance().SendDDNAIDtoServer(ddnaID,count, 
		    							(RYServerResponse response) => {
			                    		
			                    		if(response.m_status == eResponseStatus.Success)
			                    		{
				                    			
											PlayerPrefs.SetInt("Analytics_AttributionDataSent",12);
			                    		}
			                    		m_isSendingAttrDataToServer = false;
		               		});

		}
		else
		{
			StartCoroutine(SendAttributionDataToServer());
		}
	}
	/// <summary>
	/// Set the status whether analytics is done when game is online for later.
	/// in client side.
	/// </summary>
	public void SetAttributionDataWhenOnline()
	{
		if(PlayerPrefs.GetInt("Analytics_AttributionDataSent", 0) == 11 && !m_isSendingAttrDataToServer)
		{
			StartCoroutine(SendAttributionDataToServer());
		}
	}
	/// <summary>
	/// Splashes the loading once.
	/// </summary>
	/// <param name="isDoneLoading">If set to <c>true</c> is done loading.</param>
	public void SplashLoadingOnce(bool isDoneLoading)
	{
		if(isDoneLoading == false && (PlayerPrefs.GetInt("Analytics_FirstLaunch", 0) == 1))
		{
			RYdeltaDNAManager.SharedInstance().SplashLoadingOnce(isDoneLoading);
			PlayerPrefs.SetInt("Analytics_FirstLaunch",2);
		}
		if( (isDoneLoading == true) && PlayerPrefs.GetInt("Analytics_FirstLaunch", 0) == 2)
		{
			RYdeltaDNAManager.SharedInstance().SplashLoadingOnce(isDoneLoading);
			PlayerPrefs.SetInt("Analytics_FirstLaunch",3);
		}
	}
	/// <summary>
	/// Starses the sink by level.
	/// </summary>
	/// <param name="amount">Amount.</param>
	/// <param name="fromLocation">From location.</param>
	public void StarsSinkByLevel(long amount, string fromLocation)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
        RYdeltaDNAManager.SharedInstance().StarsSinkByLevel(amount, fromLocation, levelComplted);		

		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().StarsSinkByLevel(fromLocation, levelComplted);
		#endif

		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().StarsSinkByLevel(amount, fromLocation, levelComplted);
		#endif
		RYRobinHoodEventManager.SharedInstance().SinksSorcesEvent(RobinhoodCurrencyType.eStars, RobinhoodSinksSorces.eSinks, amount);
	}

	public void StarsSourceByLevel(int amount, string fromLocation,  string levelCompltedAt)
	{
		if(amount > 0)
		{
			RYdeltaDNAManager.SharedInstance().StarsSourceByLevel(amount, fromLocation, levelCompltedAt);
			#if APSALAR_ENABLE
			RYApsalarEventsManager.SharedInstance().StarsSourceByLevel(fromLocation, levelCompltedAt);
			#endif
			#if LOCALYTICS
			RYLocalyticsManager.SharedInstance().StarsSourceByLevel(amount, fromLocation, levelCompltedAt);
			#endif
		}
		RYRobinHoodEventManager.SharedInstance().SinksSorcesEvent(RobinhoodCurrencyType.eStars, RobinhoodSinksSorces.eSource, amount);
	}

	/// <summary>
	/// Golds the sink by level.
	/// </summary>
	/// <param name="amount">Amount.</param>
	/// <param name="fromLocation">From location.</param>
	public void GoldSinkByLevel(int amount, string fromLocation)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
        RYdeltaDNAManager.SharedInstance().GoldSinkByLevel(amount, fromLocation, levelComplted);	
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().GoldSinkByLevel(fromLocation, levelComplted);
		#endif				
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().GoldSinkByLevel(amount, fromLocation, levelComplted);
		#endif
		#region ROBIN HOOD EVENT
		// give event points separately based on the source of the gold.
		if (fromLocation.Contains("Early_Chef_Purchase_")) { //eg. Early_Chef_Purchase_Chef1_0
			int extraPoints = 1 + (RYUserConfigManager.SharedInstance().LevelProgress.Count+1)/100;
			RYRobinHoodEventManager.SharedInstance().GameLearningEvent(fromLocation, RobinHoodGameActivityType.ePayer, (15 * extraPoints));
		} else if (fromLocation.Contains("skip_level_")) { //skip_level_Level_003_0
			RYRobinHoodEventManager.SharedInstance().GameLearningEvent(fromLocation, RobinHoodGameActivityType.ePayer, 20);
		} else if(string.Equals("Extra Moves", fromLocation)) {//after level gets over if you want to have some extra more
			RYRobinHoodEventManager.SharedInstance().GameLearningEvent(fromLocation, RobinHoodGameActivityType.ePayer, 10);
		} else if (fromLocation.Contains("InGameBooster_Purchase_")) {//InGameBooster_Purchase_Smasher_ShopSmash_0 : Gold Bar bought from In game booster shop
			RYRobinHoodEventManager.SharedInstance().GameLearningEvent(fromLocation, RobinHoodGameActivityType.ePayer, 5);
		} else {//any other gold use : through inapp/chef upgrade/item purchase/from pickup
			RYRobinHoodEventManager.SharedInstance().GameLearningEvent(fromLocation, RobinHoodGameActivityType.ePayer, 2);
		}	
		// track inviditual sinks of gold bar : purchase, in game entry, exit
		RYRobinHoodEventManager.SharedInstance().SinksSorcesEvent(RobinhoodCurrencyType.eGold, RobinhoodSinksSorces.eSinks, amount);
		#endregion
	}

	public void ChefUnlocked(int inChefId,string inUnlockMode)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().ChefUnlocked(inChefId, inUnlockMode, levelComplted);		
	}

	/// <summary>
	/// Golds the source by level.
	/// </summary>
	/// <param name="amount">Amount.</param>
	/// <param name="fromLocation">From location.</param>
	public void GoldSourceByLevel(int amount, string fromLocation)
	{
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN){
			string f_special_event_name = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventName).ToString();
			levelComplted = string.Format("{0}_Level_{1}", f_special_event_name, RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3"));
		}
		else{
			levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		}
		RYdeltaDNAManager.SharedInstance().GoldSourceByLevel(amount, fromLocation, levelComplted);
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().GoldSourceByLevel(fromLocation, levelComplted);
		#endif
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().GoldSourceByLevel(amount, fromLocation, levelComplted);
		#endif
		#region ROBIN HOOD EVENT
		// track inviditual sources of gold bar : from pickup, daily login, after a level, purchase
		RYRobinHoodEventManager.SharedInstance().SinksSorcesEvent(RobinhoodCurrencyType.eGold, RobinhoodSinksSorces.eSource, amount);
		#endregion
	}

	public void LivesSourceByLevel(int amount, string fromSource)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 		
		RYdeltaDNAManager.SharedInstance().LivesSourceByLevel(amount,levelComplted, fromSource);
	}

	#region socal Events
	/// <summary>
	/// Facebooks the login.
	/// </summary>
	public void FacebookLogin()
	{	
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().FacebookLogin(levelComplted);	
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().FacebookLogin(levelComplted);
		#endif

		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().FacebookLogin(levelComplted);
		#endif
		
		#region ROBIN HOOD EVENT
		// user logged on with their facebook id
		RYRobinHoodEventManager.SharedInstance().GameLearningEvent("FB_Login", RobinHoodGameActivityType.eSocial, 2);
		#endregion
	}
	
	/// <summary>
	/// Facebooks the share.
	/// </summary>
	/// <param name="shareLocation">Share location.</param>
	public void FacebookShare(string shareLocation)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().FacebookShare(levelComplted, shareLocation);	
		
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().FacebookShare(shareLocation, levelComplted);
		#endif
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().FacebookShare(shareLocation, levelComplted);
		#endif
		#if ROBIN_HOOD
		// user shared the game : various places from where users can share the game
		RYRobinHoodEventManager.SharedInstance().GameLearningEvent(shareLocation, RobinHoodGameActivityType.eSocial, 2);
		#endif		
	}
	/// <summary>
	/// Facebooks the invite.
	/// </summary>
	public void FacebookInvite()
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().FacebookInvite(levelComplted);
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().FacebookInvite(levelComplted);
		#endif
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().FacebookInvite(levelComplted);
		#endif
		#if ROBIN_HOOD
		// user invited their friends to play the game
		RYRobinHoodEventManager.SharedInstance().GameLearningEvent("invite", RobinHoodGameActivityType.eSocial, 5);
		#endif
	}
	
	/// <summary>
	/// Facebooks the gift sent.
	/// </summary>
	public void FacebookGiftSent()
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().FacebookGiftSent(levelComplted);
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().FacebookGiftSent(levelComplted);
		#endif
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().FacebookGiftSent(levelComplted);
		#endif
		#if ROBIN_HOOD
		// gift sent by player to friends
		RYRobinHoodEventManager.SharedInstance().GameLearningEvent("gift sent", RobinHoodGameActivityType.eSocial, 3);
		#endif
	}
	#endregion
	
	
	#region game play events
	/// <summary>
	/// Tutorials the event.
	/// </summary>
	/// <param name="tutorialID">Tutorial I.</param>
	/// <param name="tutorialLvl">Tutorial lvl.</param>
	public void TutorialEvent(string tutorialID, string tutorialLvl)
	{
		RYdeltaDNAManager.SharedInstance().TutorialEvent(tutorialID);	
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().TutorialEvent(tutorialID);
		#endif
	}
	
	/// <summary>
	/// Levels the complete once event.
	/// </summary>
	/// <param name="score">Score.</param>
	public void LevelCompleteOnceEvent(long score)
	{
		string levelNoString;
		int appLevelsAttempted;

		//if current level is a special event level, then find level number and experiment name for analytics, else find the level numebr as usual
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN){
			appLevelsAttempted = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(10000 + RYUserConfigManager.SharedInstance().LevelProgress.Count);
			string experimentName = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventName).ToString();
			levelComplted = string.Format("{0}_Level_{1}", experimentName, RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3"));
			}
		else{
			levelComplted = "Level_" + RYUserConfigManager.SharedInstance().LevelProgress.Count.ToString("D3");
			appLevelsAttempted = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count); 											
			}

		appLevelsAttempted += 1;
		levelNoString = appLevelsAttempted.ToString();


		int playerTotalAttempts = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, true) + 1;
		
		int colorBombCount = RYGamePlayer.SharedInstance().getInGameBoosterUsedCount(Almevia.VirtualPurchaseItems.eColorBomb);
		int swapperCount = RYGamePlayer.SharedInstance().getInGameBoosterUsedCount(Almevia.VirtualPurchaseItems.eSwapper);
		int smasherCount = RYGamePlayer.SharedInstance().getInGameBoosterUsedCount(Almevia.VirtualPurchaseItems.eSmasher);
		int extraMovesCount = RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT;
		
		float duckYouFactordne = RYUserConfigManager.SharedInstance().DuckYouFactorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		float duckYouFactorPercentage = RYUserConfigManager.SharedInstance().DuckYouPercentage(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		bool isBoostersUsed = (colorBombCount + swapperCount + smasherCount + extraMovesCount) > 0 ? true : false;		
		
		// Days played
		long tempForNow = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
		DateTime installPhoneNow = DateTime.FromBinary(tempForNow);
		DateTime now = DateTime.Now;
		TimeSpan dayPlayed = now.Subtract(installPhoneNow);

		bool isCustomSeeMaxTime = false;
#if ROBIN_HOOD
		isCustomSeeMaxTime = RYGamePlayer.SharedInstance().IS_CUSTOM_MAX_ATTEMPTS;
#endif

		string boosterStatus = !isBoostersUsed ? "booster_not_used" : "booster_used";

		// Task completed
		int taskCompleted = RYJournalManager.SharedInstance().getCompletedTaskCount();
		int taskIncomplete = RYJournalManager.SharedInstance().getInCompletedTaskCount();
		string journalStatus = taskCompleted + "_completed " + taskIncomplete + "_incompleted";

		RYdeltaDNAManager.SharedInstance().LevelCompleteEvent(levelComplted, appLevelsAttempted, dayPlayed.Days.ToString("D3"), isCustomSeeMaxTime,
                 boosterStatus, playerTotalAttempts, score, m_isOutOfMovesPurchased, journalStatus);	
		
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().LevelCompleteEvent(levelComplted, dayPlayed.Days.ToString("D3"), levelNoString, isCustomSeeMaxTime, 
		                 boosterStatus, score.ToString(), m_isOutOfMovesPurchased, journalStatus);
		#endif
		{		
			string pushNotificationsStatus = !RYPushNotificationManager.isNotificationsEnabled() ? "Disabled" : "Enabled";
			RYdeltaDNAManager.SharedInstance().PushNotificationEvent(levelComplted, pushNotificationsStatus);
			#if LOCALYTICS
			RYLocalyticsManager.SharedInstance().PushNotificationEvent(levelComplted, pushNotificationsStatus);
			
			RYdeltaDNAManager.SharedInstance().DuckYouFactor(levelComplted, colorBombCount, 
			                                  swapperCount, smasherCount, extraMovesCount,
			                                  duckYouFactordne, duckYouFactorPercentage);
			RYLocalyticsManager.SharedInstance().DuckYouFactor(levelComplted, colorBombCount, 
			                                swapperCount, smasherCount, extraMovesCount,
			                                duckYouFactordne, duckYouFactorPercentage);
			
			m_isOutOfMovesPurchased = false;
			#endif
		}
	}
	
	/// <summary>
	/// Triggers the sessionstart event.
	/// </summary>
	public void TriggerSessionstartEvent()
	{
		// Days played
		long tempForNow = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
		DateTime installPhoneNow = DateTime.FromBinary(tempForNow);
		DateTime now = DateTime.Now;
		TimeSpan dayPlayed = now.Subtract(installPhoneNow);
		
		RYdeltaDNAManager.SharedInstance().TriggerSessionStartEvent(dayPlayed.Days.ToString("D3"));
	}
	
	/// <summary>
	/// Triggers the launch by notification.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public void TriggerLaunchByNotification(int id)
	{
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().TriggerLaunchByNotification(id);
		#endif
		RYdeltaDNAManager.SharedInstance().TriggerLaunchByNotification(id);
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().TriggerLaunchByNotification(id);
		#endif
	}

	
	#region Almost there Case And Success Count
	/// <summary>
	/// Levels the over events.
	/// </summary>
	/// <param name="levelNumber">Level number.</param>
	/// <param name="isLevelComplete">If set to <c>true</c> is level complete.</param>
	/// <param name="levelOverReson">Level over reson.</param>
	/// <param name="isNearMiss">If set to <c>true</c> is near miss.</param>
	public void LevelOverEvents(int levelNumber, bool isLevelComplete, string levelOverReson, bool isNearMiss)
	{
		long tempForNow = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
		string isNearMissStatus = !isNearMiss ? "not_near_miss" : "is_near_miss";
		DateTime installPhoneNow = DateTime.FromBinary(tempForNow);
		DateTime now = DateTime.Now;
		TimeSpan dayPlayed = now.Subtract(installPhoneNow);

		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN){
			string experimentName = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventName).ToString();
			levelComplted = string.Format("{0}_Level_{1}", experimentName, (RYGamePlayer.SharedInstance().CURRENT_LEVEL - 10000).ToString("D3"));
		}
		else{
			levelComplted = "Level_" + levelNumber.ToString("D3");
		}
		
		int colorBombCount = RYGamePlayer.SharedInstance().getInGameBoosterUsedCount(Almevia.VirtualPurchaseItems.eColorBomb);
		int swapperCount = RYGamePlayer.SharedInstance().getInGameBoosterUsedCount(Almevia.VirtualPurchaseItems.eSwapper);
		int smasherCount = RYGamePlayer.SharedInstance().getInGameBoosterUsedCount(Almevia.VirtualPurchaseItems.eSmasher);
		int extraMovesCount = RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT;
		
		bool isBoostersUsed = (colorBombCount + swapperCount + smasherCount + extraMovesCount) > 0 ? true : false;
		string boosterStatus = !isBoostersUsed ? "booster_not_used" : "booster_used";
		
		int appLevelsAttempted = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count); 
		appLevelsAttempted += 1;
		string levelNoString = appLevelsAttempted.ToString();	

		RYdeltaDNAManager.SharedInstance().LevelOverEvent( m_isChefTeamChanged, levelNumber, levelComplted, isLevelComplete, dayPlayed.Days.ToString("D3"), levelOverReson, 
		                                                    isNearMissStatus, boosterStatus, appLevelsAttempted);
		#region ROBIN HOOD EVENT
		if(!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN){
				if(m_isChefTeamChanged){ RYRobinHoodEventManager.SharedInstance().GameLearningEvent("team_Selection", RobinHoodGameActivityType.eCoreLoop, 5);	}
				
				//This is done here because this part of the code is share between level over and level complete events
				if(levelNumber < 50 ){
					RYRobinHoodEventManager.SharedInstance().GameLearningEvent("level_over", RobinHoodGameActivityType.eCoreLoop, 3);
				}
				else{
					RYRobinHoodEventManager.SharedInstance().GameLearningEvent("level_over", RobinHoodGameActivityType.eCoreLoop, 5);
				}
				if(levelNumber < 100 ){
					RYRobinHoodEventManager.SharedInstance().GameLearningEvent("moves_made", RobinHoodGameActivityType.eCoreLoop, RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE);
				}
				else{
					RYRobinHoodEventManager.SharedInstance().GameLearningEvent("moves_made", RobinHoodGameActivityType.eCoreLoop, RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE * 2);
				}			
			}
		#endregion
		m_isChefTeamChanged = false;
	}
	#endregion
	#endregion		
	#endregion
	//--------------IAP EVENTS---------------------------
	#region IAP EVENTS
	/// <summary>
	/// purchase done at various level.
	/// </summary>
	/// <param name="m_packName">M_pack name.</param>
	/// <param name="inType">In type.</param>
	/// <param name="storeID">Store I.</param>
	/// <param name="price">Price.</param>
	/// <param name="itemCreditCount">Item credit count.</param>
	public void IAPPurchaseDoneEvents(string m_packName, CurrencyType inType, string storeID, float price, int itemCreditCount, string fromLocationScreen)
	{
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().IAPPurchaseDoneEvents(m_packName, inType, price);
		#endif
		
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 

		
		string firstTimeIAP = "No";
		string payerType = "Non_Payer";
		m_packPurchased = m_packName;
		
		int iapCount = RYUserConfigManager.SharedInstance().GetIAPCount();
		iapCount ++;
		RYUserConfigManager.SharedInstance().SetIAPCount(iapCount);
		
		float iapIncome = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
		iapIncome += price;
		RYUserConfigManager.SharedInstance().SetIAPCostStatus(iapIncome);
		
		if(iapCount == 1)
		{
			firstTimeIAP = "Yes";
		}
		
		if(iapIncome > 300f)
		{
			payerType = "Super_Whales";
		}
		else if(iapIncome > 10f)
		{
			payerType = "Whales";
		}
		else if(iapIncome > 3f)
		{
			payerType = "Dolphins";
		}
		else
		{
			payerType = "Minnows";
		}
		
		RYUserConfigManager.SharedInstance().SetPayerStatus(payerType);

		float totalGemNeed =0;
		string productType=string.Empty;
		if (inType == Almevia.CurrencyType.eGoldBars)
		{
			productType="GoldBar";
			totalGemNeed= PlayerPrefs.GetFloat("Analytics_GoldTotalPrice",0);
			totalGemNeed+=price;
			PlayerPrefs.SetFloat("Analytics_GoldTotalPrice",totalGemNeed);
			GoldSourceByLevel(itemCreditCount, "IAP");
		}
		else if (inType == Almevia.CurrencyType.eStars)
		{
			productType="Stars";
			totalGemNeed= PlayerPrefs.GetFloat("Analytics_StarsTotalPrice",0);
			totalGemNeed+=price;
			PlayerPrefs.SetFloat("Analytics_StarsTotalPrice",totalGemNeed);
			StarsSourceByLevel(itemCreditCount, "IAP", levelComplted);
		}
		InAppPurchased(firstTimeIAP,storeID,m_packName,price,payerType,levelComplted, productType,itemCreditCount, productType+"_IAP", fromLocationScreen);

	}
	
	/// <summary>
	/// Offers the pack purchase events.
	/// </summary>
	/// <param name="m_packName">M pack name.</param>
	/// <param name="storeID">Store I.</param>
	/// <param name="price">Price.</param>
	/// <param name="goldBarCreditCount">Gold bar credit count.</param>
	/// <param name="starsCreditCount">Stars credit count.</param>
	public void OfferPackPurchaseDoneEvents(string m_packName, string storeID, float price, int goldBarCreditCount, int starsCreditCount)
	{
		bool hasGoldbar = goldBarCreditCount > 0;
		bool hasStars = starsCreditCount > 0;

		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().OfferPackPurchaseDoneEvents(m_packName, hasGoldbar, hasStars, price);
		#endif
		
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		
		string firstTimeIAP = "No";
		string payerType = "Non_Payer";
		m_packPurchased = m_packName;
		
		int iapCount = 0;
		iapCount = RYUserConfigManager.SharedInstance().GetIAPCount();
		iapCount ++;
		RYUserConfigManager.SharedInstance().SetIAPCount(iapCount);
		
		float iapIncome = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
		iapIncome += price;
		RYUserConfigManager.SharedInstance().SetIAPCostStatus(iapIncome);
		
		if(iapCount == 1)
		{
			firstTimeIAP = "Yes";
		}
		
		if(iapIncome > 300f)
		{
			payerType = "Super_Whales";
		}
		else if(iapIncome > 10f)
		{
			payerType = "Whales";
		}
		else if(iapIncome > 3f)
		{
			payerType = "Dolphins";
		}
		else
		{
			payerType = "Minnows";
		}
		
		RYUserConfigManager.SharedInstance().SetPayerStatus(payerType);
		
		float totalCost = PlayerPrefs.GetFloat ("Analytics_OfferPackPrice", 0f);
		totalCost += price;
		PlayerPrefs.SetFloat ("Analytics_OfferPackPrice", totalCost);
		if (hasGoldbar) 
		{
			GoldSourceByLevel (goldBarCreditCount, "IAP");
		}
		if (hasStars) 
		{
			StarsSourceByLevel(starsCreditCount, "IAP", levelComplted);
		}

		InAppPurchased(firstTimeIAP,storeID,m_packName,price,payerType,levelComplted,"Offer_Pack",(goldBarCreditCount + starsCreditCount),"Offer_Pack_IAP", "LevelMap_Offer");	

	}
	
	/// <summary>
	/// Ins the app purchased.
	/// </summary>
	/// <param name="firstIAP">First I.</param>
	/// <param name="productID">Product I.</param>
	/// <param name="productName">Product name.</param>
	/// <param name="price">Price.</param>
	/// <param name="payerType">Payer type.</param>
	/// <param name="levelCompltedString">Level complted string.</param>
	/// <param name="productType">Product type.</param>
	/// <param name="itemCreditAmount">Item credit amount.</param>
	/// <param name="productIAPName">Product IAP name.</param>
	/// <param name="fromLocationScreen">From location screen.</param>
	private void InAppPurchased(string firstIAP, string productID, string productName, float price, string payerType, string levelCompltedString, string productType, int itemCreditAmount, string productIAPName, string fromLocationScreen)
	{       
		long tempForNow = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
		DateTime installPhoneNow = DateTime.FromBinary(tempForNow);
		DateTime now = DateTime.Now;
		TimeSpan dayPlayed = now.Subtract(installPhoneNow);

		bool isCustomSeeMaxTime = false;
#if ROBIN_HOOD
		isCustomSeeMaxTime = RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts() > 0;
#endif

		RYdeltaDNAManager.SharedInstance().InAppPurchased(firstIAP, productID, productName, 
															price, dayPlayed.Days.ToString("D3"),
		 													itemCreditAmount, productType, productIAPName, 
		 													payerType, isCustomSeeMaxTime, fromLocationScreen);	
		
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().InAppPurchased(firstIAP,productID, productName, 
		                                                    price, dayPlayed.Days.ToString("D3"), 
		                                                    payerType, isCustomSeeMaxTime, fromLocationScreen);	
		#endif
	}
	#endregion
	
	#region Button Taps Events
	/// <summary>
	/// Buttons the taps.
	/// </summary>
	/// <param name="buttonName">Button name.</param>
	public void ButtonTaps(string buttonName)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYApsalarEventsManager.SharedInstance().ButtonTaps(buttonName, levelComplted);
	}
	
	#endregion
	
	#region Level Events
	/// <summary>
	/// Initiates when a  level begin.
	/// </summary> 
	public void LevelBeginEvent()
	{   
		m_isOutOfMovesPurchased = false;

		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN){
			string experimentName = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventName).ToString();
			levelComplted = string.Format("{0}_Level_{1}", experimentName, (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
		}
		else{
			levelComplted = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");					
		}

		int levelCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count);
		levelCount += 1;
		string levelNoString = levelCount.ToString();
		
		RYLocalyticsManager.SharedInstance().LevelBeginEvent(levelComplted, levelNoString);
		RYdeltaDNAManager.SharedInstance().LevelBeginEvent(levelComplted, levelCount);
	}
	#endregion
	
	#region more game play event
	/// <summary>
	/// Chefs the upgraded.
	/// </summary>
	/// <param name="chefNameForApsalar">Chef name for apsalar.</param>
	/// <param name="CurrentEvolvlevel">Current evolvlevel.</param>
	/// <param name="CurrentUpgradelevel">Current upgradelevel.</param>
	/// <param name="isFromTeamSelectionIngame">If set to <c>true</c> is from team selection ingame.</param>
	public void ChefUpgraded(string chefNameForApsalar, int CurrentEvolvlevel, int CurrentUpgradelevel, bool isFromTeamSelectionIngame = false)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		string chefName = chefNameForApsalar + "" + CurrentEvolvlevel.ToString() + "_SL" + CurrentUpgradelevel.ToString();
		if(isFromTeamSelectionIngame)
		{
			chefName += "_ingame_evolve";
		}
		RYdeltaDNAManager.SharedInstance().ChefUpgraded(chefName, levelComplted);	
		
		#if ROBIN_HOOD
		// perform some amount of upgradation when player goes to chef box
		int chefUpgradePoints = 5 * CurrentEvolvlevel + 2 * CurrentUpgradelevel;
		RYRobinHoodEventManager.SharedInstance().GameLearningEvent("chef_upgrade", RobinHoodGameActivityType.ePayer, chefUpgradePoints);
		#endif
	}


	#endregion
	
	#region PushNotification
	/// <summary>
	/// Rates the success.
	/// </summary>
	public void RateSuccess()
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYApsalarEventsManager.SharedInstance().RateUSEvents("Rate Success", levelComplted);
	}
	
	/// <summary>
	/// Notifiactions the custom dialogue.
	/// </summary>
	/// <param name="isAllowPressed">If set to <c>true</c> is allow pressed.</param>
	public void PushNotifiactionCustomDialogue(bool isAllowPressed)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		{			
			string status = !isAllowPressed ? "NotNow_Pressed" : "Allow_Pressed";	
			RYLocalyticsManager.SharedInstance().PushNotificationCustomEvent(levelComplted, status);			
			RYdeltaDNAManager.SharedInstance().PushNotificationCustomEvent(levelComplted, status);
		}
	}
	#endregion
	
	
	#region CUTSCENE
	/// <summary>
	/// Cuts the scene event.
	/// </summary>
	/// <param name="Status">Status.</param>
	public void CutSceneEvent(string Status)
	{
		if(RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL) == 0)
		{
			levelComplted = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
			RYdeltaDNAManager.SharedInstance().CutSceneEvent(levelComplted, Status);
		}
	}
	
	#endregion
	
	#region SPECIFIC EVENTS
	#region NO CURRENCY EVENTS
	/// <summary>
	/// Out of lives event.
	/// </summary>
	public void OutOfLives()
	{
		//Adding this here, as this method can be called from the login screen and that time CURRENT_LEVEL returns 0, as 
		//its not yet intialized from the server.
		int levelNumber = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
		try
		{
			levelNumber = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
		}
		catch{}
		
		levelComplted = "Level_" + levelNumber.ToString("D3"); 	
		
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().OutOfLives();
		#endif
		#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().OutOfLives(levelComplted);	
		#endif
		RYdeltaDNAManager.SharedInstance().OutOfLives(levelComplted);
	}
	#endregion
	
	#region NO CURRENCY EVENT
	/// <summary>
	/// Out of stars.
	/// </summary>
	public void OutOfStars()
	{
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().OutOfStars();
		#endif
	}
	
	/// <summary>
	/// Out of goldbar.
	/// </summary>
	public void OutOfGoldBars()
	{
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().OutOfGoldBars();
		#endif
	}
	#endregion
	
	#region CHEF BOX OPEN
	public void ChefInfoClicked(ChefType chefID)
	{
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().ChefInfoClicked(chefID);
		#endif
	}
	#endregion
	
	#region OUT OF MOVES
	public void OutOfMoves(int levelNo)
	{
		RYApsalarEventsManager.SharedInstance().OutOfMoves(levelNo);
	}


	public void PlusFiveMovesPurchased(int extraMovesCount)
	{
		m_isOutOfMovesPurchased = true;
		int levelCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYUserConfigManager.SharedInstance().LevelProgress.Count);
		levelCount += 1;
		levelComplted = "Level_" + RYGamePlayer.SharedInstance().CURRENT_LEVEL.ToString("D3");
		RYdeltaDNAManager.SharedInstance().ExtraMovesPurchased(levelComplted, RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT, levelCount);
	}
	#endregion
	
	#region TEAM SELECTION
	public void PlayClickOnTeamSelection(int levelNo)
	{
		RYApsalarEventsManager.SharedInstance().PlayClickOnTeamSelection(levelNo);
	}
	#endregion
	#endregion
	#region INAPP ITEMS CLICK EVENT
	/// <summary>
	/// Views the in app items.
	/// </summary>
	/// <param name="eventName">Event name.</param>
	/// <param name="packName">Pack name.</param>
	public void ViewInAppItems(string eventName, string packName)
	{
		#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().ViewInAppItems(eventName, packName);
		#endif
	}
	#endregion

	#region Custom Dimenstion events
	
	/// <summary>
	/// Sets the custom dimenstion config.
	/// Analytics Config Test
	/// </summary>
	/// <param name="configNo">Config no.</param>
	public void SetCustomDimenstionConfig(int configNo)
	{
#if APSALAR_ENABLE
		RYApsalarEventsManager.SharedInstance().SetABTestConfig();
#endif
#if LOCALYTICS
		RYLocalyticsManager.SharedInstance().SetCustomDimenstionConfig(configNo);
#endif
	}	
	#endregion

	#region Level Map Reward And Claim
	/// <summary>
	/// Levels the map reward claimed.
	/// </summary>
	/// <param name="giftType">Gift type.</param>
	/// <param name="boosterDictAnalytics">Booster data for analytics.</param>
	/// <param name="boosterSourceData">Booster source data.</param>
	public void LevelMapRewardClaimed(GiftType giftType, Dictionary<string, object> boosterDictAnalytics,
		Dictionary<VirtualPurchaseItems, int> boosterSourceData)
	{
		string formLocation = giftType == GiftType.eStatic ? "static_gift" : "dynamic_gift";

		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");

		if(boosterSourceData.Count > 0)
		{
			BoosterSources(formLocation, boosterSourceData);
		}


		RYLocalyticsManager.SharedInstance().RewardClaimed(formLocation,levelComplted,boosterDictAnalytics);
		RYdeltaDNAManager.SharedInstance().RewardClaimed(formLocation,levelComplted, boosterDictAnalytics);
	}
	#endregion 
	
	
	#region NewWorldPopUpDeltaDNA
	public void NewWorldClosePress(string WorldName)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
		RYdeltaDNAManager.SharedInstance().NewWorldClosePress(levelComplted,WorldName);
	}
	#endregion NewWorldPopUpDeltaDNA
	
	#region PROPERTY

	/// <summary>
	/// Whale group of the current IAP total plus the given cost.
	/// @RETURN : string
	/// </summary>
	public string GetWhaleStatusForServer(float iapCost)
	{
		string whaleStatus = "Non_Whale";
		float iapIncome = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
		iapIncome += iapCost;
		if(iapIncome > 10f)
		{
			whaleStatus = GetWhaleGroupString((long)iapIncome);
		}
		return whaleStatus;
	}

	/// <summary>
	/// 
	/// Logic : Not top +iapCost should have the whale group for the time it is in app purchased
	/// @RETURN : string
	/// </summary>
	public string GetPayerStatusForServer(float iapCost)
	{
		string payerStatus = "Non_Payer";
		
		float iapIncome = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
		iapCost += iapIncome;
		if(iapCost > 300f)
		{
			payerStatus = "Super_Whales";
		}
		else if(iapCost > 10f)
		{
			payerStatus = "Whales";
		}
		else if(iapCost > 3f)
		{
			payerStatus = "Dolphins";
		}
		else
		{
			payerStatus = "Minnows";
		}
		return payerStatus;
	}

	/// <summary>
	/// 
	/// Logic : False for 2nd purchases
	/// @RETURN : string
	/// </summary>
	public string GetPayerFirstPurchaseForServer()
	{
		string isFirstTimePurchases = "No";
		
		int iCount = RYUserConfigManager.SharedInstance().GetIAPCount();
		iCount++;
		if(iCount == 1)
		{
			isFirstTimePurchases = "Yes";
		}
		return isFirstTimePurchases;
	}

	/// <summary>
	/// Gets the last level compltd for server.
	/// </summary>
	/// <returns>The last level compltd for server.</returns>
	public string GetLastLevelCompltdForServer()
	{
		string lastLevelFailedAt = "none";
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN){
			string experimentName = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventName).ToString();

			lastLevelFailedAt =  string.Format("{0}_Level_{1}", experimentName, (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
		}
		else{
			lastLevelFailedAt =  "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
		}
		return lastLevelFailedAt;
	}

	
	/// <summary>
	/// Gets the install date for server.
	/// </summary>
	/// <returns>The install date for server.</returns>
	public string GetInstallDateForServer()
	{
		long tempForNow = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
		DateTime installPhoneNow = DateTime.FromBinary(tempForNow);
		DateTime now = DateTime.Now;
		TimeSpan dayPlayed = now.Subtract(installPhoneNow);
		return dayPlayed.Days.ToString("D3");
	}

	/// <summary>
	/// Gets the whale status.
	/// </summary>
	/// <returns>The whale status.</returns>
	public string GetWhaleStatus()
	{
		string whaleStatus = "Non_Whale";
		float iapIncome = RYUserConfigManager.SharedInstance().GetIAPCostStatus();
		if(iapIncome > 10f)
		{
			whaleStatus = GetWhaleGroupString((long)iapIncome);
		}
		return whaleStatus;
	}

	/// <summary>
	/// @PARAM : amount
	/// @RETURN : string
	/// @lOGIC : whale groups are 10-20, 20-50, 50-100, 100-200, 200-300 and above 300
	/// </summary>
	private string GetWhaleGroupString(long amount)
	{
		long[,] whales = {{10, 20},{20, 50},{50, 100},{100, 200},{200, 300}};
		string[] whalesString = {"Whales_10to20", "Whales_20to50", "Whales_50to100", 
			"Whales_100to200", "Whales_200to300"};
		for(int i = 0; i < whalesString.Length; i++)
		{
			if(whales[i,0]  <= amount && whales[i, 1] >= amount)
			{
				return whalesString[i];
			}
		}
		return "Whales_Above300";
	}

	/// <summary>
	/// Gets the value of the config.
	/// </summary>
	/// <returns>The config value.</returns>
	public string GetConfigValue()
	{
		int currentConfig = RYUserConfigManager.SharedInstance().GetABTestingConfig();
		string currentGroup = "Not Set";
		if(currentConfig >= 0)
		{
			currentGroup = "Config_" + currentConfig.ToString("D3");
		}
		return currentGroup;
	}

	/// <summary>
	/// Gets the conversion status.
	/// </summary>
	/// <returns>The conversion status.</returns>
	public string GetConversionStatus()
	{
		string payerStatus = "Non Payer";
		if(RYUserConfigManager.SharedInstance().GetIAPCount() > 0)
		{
			payerStatus = "Payer";
		}
		return payerStatus;
	}

	/// <summary>
	/// @PARAM : NA
	/// @RETURN : string 
	/// </summary>
	public string GetPackPurchased()
	{
		return m_packPurchased;
	}


	/// <summary>
	/// Raises the application quit event call event.
	/// </summary>
	public void OnApplicationQuitEventCall()
	{
		if(RYUserInterfaceManager.SharedInstance() == null)
		{
			return;
		}
		if(RYUserInterfaceManager.SharedInstance().CURRENT_UI == null)
		{
			return;
		}
		
		if(RYUserInterfaceManager.SharedInstance()!= null && RYUserInterfaceManager.SharedInstance().CURRENT_UI != null)
		{
			Almevia.UserInterface.UserInterfaceStates currentUI  =	RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE;
			
			string lastScreen = "Not_Set";
			levelComplted = "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
			long tempForNow = Convert.ToInt64(PlayerPrefs.GetString("Analytics_FirstLaunchDate"));
			DateTime installPhoneNow = DateTime.FromBinary(tempForNow);
			DateTime now = DateTime.Now;
			TimeSpan dayPlayed = now.Subtract(installPhoneNow);

			switch(currentUI)
			{
			case Almevia.UserInterface.UserInterfaceStates.LevelMap:
				lastScreen = "LevelMap_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.GameScene:
				lastScreen = "GamePlay_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.OutOfMovesPopUp:
				lastScreen = "OutOfMoves_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.LevelComplete:
				lastScreen = "LevelComplete_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.LevelFail:
				lastScreen = "LevelFailed_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.NewChefOpenScreen:
				lastScreen = "NewChefOpen_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.ChefBoxScreen:
				lastScreen = "ChefBox_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.ChefDescriptionScreen:
				lastScreen = "ChefDescription_Scene";
				break;
			case Almevia.UserInterface.UserInterfaceStates.Settings:
				lastScreen = "Setting_Screen";
				break;
			case Almevia.UserInterface.UserInterfaceStates.ShopGoldbarUIScreen:
				lastScreen = "Shop_GoldBars_Screen";
				break;
			case Almevia.UserInterface.UserInterfaceStates.ShopStarUIScreen:
				lastScreen = "Shop_Stars_Screen";
				break;
			case Almevia.UserInterface.UserInterfaceStates.InGameBoosterShop:
				lastScreen = "Shop_InGameBooster_Screen";
				break;
			case Almevia.UserInterface.UserInterfaceStates.GetMoreLivesPopUp:
				lastScreen = "NoMore_Lives_Screen";
				break;
			}
			
			RYdeltaDNAManager.SharedInstance().LastScreenBeforQuit(lastScreen, levelComplted, dayPlayed.Days.ToString("D3"));
		}
	}
	#endregion

	/// <summary>
	/// @PARAM :SpinRewards spinReward
	/// @PARAM :int itemCount
	/// @RETURN : NA
	/// </summary>
	public void SpinWheelreward(SpinRewards spinReward, int itemCount)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");

		if(spinReward == SpinRewards.eGold)
		{
			GoldSourceByLevel(itemCount, "spin_wheel");
		}
		else if(spinReward == SpinRewards.eStar)
		{
			StarsSourceByLevel(itemCount, "spin_wheel", levelComplted);
		}


		string itemName = GetItemName(spinReward);
		RYdeltaDNAManager.SharedInstance().SpinWheelreward( itemName, itemCount);
	}
	
	/// <summary>
	/// Spins the wheel combo credit event.
	/// @PARAM :AnaltcsSpinWheelCreditType creditType
	/// @PARAM :Dictionary inDict
	/// @RETURN : NA
	/// </summary>
	public void SpinWheelComboCreditEvent(AnaltcsSpinWheelCreditType creditType, Dictionary<string, object> inDict)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");
		string rewardType = creditType == AnaltcsSpinWheelCreditType.eJackPot ? "jackpot" : "giftbox";
		string comboCode = GetComboCode(inDict);
		RYdeltaDNAManager.SharedInstance().SpinWheelComboCreditEvent(rewardType, comboCode);
	}

	/// <summary>
	/// Ads the interaction.
	/// </summary>
	/// <param name="adsType">Ads type.</param>
	/// <param name="adsDisplayArea">Ads display area.</param>
	public void Ads_Interaction(AdsType adsType, AdsDisplayArea adsDisplayArea)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3");

		if(adsType == AdsType.eRewardedVideo)
		{
			string adTypeString  = GetRewardedAdTypeName(adsDisplayArea);
			RYApsalarEventsManager.SharedInstance().Ads_Interaction(levelComplted,adTypeString);
			RYLocalyticsManager.SharedInstance().Ads_Interaction(adTypeString);
			RYdeltaDNAManager.SharedInstance().Ads_Interaction(adTypeString);

		}
		else
		{
			string adTypeString = GetAdTypeName(adsType);
			RYApsalarEventsManager.SharedInstance().Ads_Interaction(levelComplted, adTypeString);
			RYLocalyticsManager.SharedInstance().Ads_Interaction(adTypeString);
			RYdeltaDNAManager.SharedInstance().Ads_Interaction(adTypeString);

		}
	}
	#region PDRJira
	public void ComicStripEvents(string statusVal)
	{
		RYdeltaDNAManager.SharedInstance().ComicStripClickCount(statusVal);
	}
	public void JournalDaysEvent(string statusVal)
	{
		RYdeltaDNAManager.SharedInstance().JournalButonClickCount(statusVal);
	}
	
	/// <summary>
	/// Skips the level.
	/// </summary>
	/// <param name="levelSkipped">Level skipped.</param>
	/// <param name="skippedFrom">Skipped from.</param>
	public void SkipLevel(int levelSkipped, string skippedFrom)
	{
		levelComplted = "Level_" + (levelSkipped).ToString("D3");
		int levelCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(levelSkipped);
		levelCount += 1;
		RYdeltaDNAManager.SharedInstance().SkipLevel(levelComplted, skippedFrom, levelCount);
	}
	#endregion
	
	#region REFERRAL EVENTS
	/// <summary>
	/// Users the installed by referral link.
	/// </summary>
	public void UserInstalledByReferralLink()
	{
		RYLocalyticsManager.SharedInstance().UserInstalledByReferralLink();
		RYdeltaDNAManager.SharedInstance().UserInstalledByReferralLink();
	}
	
	/// <summary>
	/// Referreds the user referral link.
	/// </summary>
	/// <param name="count">Count.</param>
	public void ReferredUserReferralLink(int count)
	{
		if(count > 0)
		{
			RYLocalyticsManager.SharedInstance().ReferredUserReferralLink(count);
			RYdeltaDNAManager.SharedInstance().ReferredUserReferralLink(count);
		}
	}
	#endregion
	#region Special Event Events
	/// <summary>
	/// Special Events the reward claim.(Claiming the reward at time of level failing, 
	/// note that this would also count as sink )
	/// </summary>
	/// <param name="rewardedItems">Rewarded items (append the items with a ",")</param>
	public void SpecialEventRewardClaim(string rewardedItems)
	{
		RYdeltaDNAManager.SharedInstance().SpecialEventRewardClaim(rewardedItems);	
	}
	#endregion
	#region ROBIN HOOD EVENTS
	/// <summary>
	/// Boosters the sources.( tracking each boosters sources separtely)
	/// </summary>
	/// <param name="formLocation">Form location.</param>
	/// <param name="boosterDetails">Booster details.</param>
	public void BoosterSources(string formLocation, Dictionary<VirtualPurchaseItems, int> boosterDetails)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		if(boosterDetails != null && boosterDetails.Count > 0)
		{
			int countForCount = boosterDetails.Count;
			foreach(KeyValuePair<VirtualPurchaseItems, int> temKVP in boosterDetails)
			{
				RYLocalyticsManager.SharedInstance().BoosterSources(levelComplted, formLocation, temKVP.Key.ToString(), temKVP.Value);
				RYdeltaDNAManager.SharedInstance().BoosterSources(levelComplted, formLocation, temKVP.Key.ToString(), temKVP.Value);

				RYRobinHoodEventManager.SharedInstance().SinksSorcesEvent(GetRCTforBooster(temKVP.Key), RobinhoodSinksSorces.eSource, (long)temKVP.Value);
			}
		}
	}
	/// <summary>
	/// Boosters the sinks.(tracking pwoer ups sink)
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="boosterType">Booster type.</param>
	public void BoosterSinks(int level, VirtualPurchaseItems boosterType)
	{
		levelComplted = "Level_" + level.ToString("D3"); 
		RYLocalyticsManager.SharedInstance().BoosterSinks(levelComplted, boosterType.ToString());
		RYdeltaDNAManager.SharedInstance().BoosterSinks(levelComplted, boosterType.ToString());
		RYRobinHoodEventManager.SharedInstance().GameLearningEvent("ingame_boosters", RobinHoodGameActivityType.ePayer, 
			AddedWeightageForBooster(boosterType));
		RYRobinHoodEventManager.SharedInstance().SinksSorcesEvent(GetRCTforBooster(boosterType), 
			RobinhoodSinksSorces.eSinks, (long)1);
	}
	#endregion
	#region APPLE EVENT
	/// <summary>
	/// Purchases the event event.
	/// </summary>
	/// <param name="status">If set to <c>true</c> status.</param>
	/// <param name="packName">Pack name.</param>
	/// <param name="storeId">Store identifier.</param>
	/// <param name="msg">Message.</param>
	public void PurchaseEvent(bool status, string packName, string storeId, string msg)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 		
		string statusString = !status ? "fail" : "sucess";
		RYApsalarEventsManager.SharedInstance().PurchaseEvent(levelComplted,statusString, packName, storeId, msg);
		RYLocalyticsManager.SharedInstance().PurchaseEvent(levelComplted,statusString, packName, storeId, msg);
		RYdeltaDNAManager.SharedInstance().PurchaseEvent(levelComplted,statusString, packName, storeId, msg);
	}
	#endregion
	#region PAYGATE EVENT
	/// <summary>
	/// Payes the gate events unlock.
	/// </summary>
	/// <param name="level">Level.</param>
	/// <param name="isUnlockedWithCurrencty">If set to <c>true</c> is unlocked with currencty.</param>
	public void PayGateEventsUnlock( int level, bool isUnlockedWithCurrencty)
	{
		levelComplted = "Level_" + level.ToString("D3"); 
		string unlockStatus = !isUnlockedWithCurrencty ? "free_unlock" : "paid_unlock";
		RYdeltaDNAManager.SharedInstance().PayGateEventsUnlock( levelComplted, unlockStatus);
	}
	
	public void PayGateEventsConditionCheck(Dictionary<string, bool> paygateAtribute, int level)
	{
		levelComplted = "Level_" + level.ToString("D3"); 
		RYLocalyticsManager.SharedInstance().PayGateEventsConditionCheck(paygateAtribute, levelComplted);		
		RYdeltaDNAManager.SharedInstance().PayGateEventsConditionCheck(paygateAtribute, levelComplted);		
	}
	#endregion
#region Apple watch
	public void AppleWatchPlay()
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYLocalyticsManager.SharedInstance().AppleWatchPlay(levelComplted);
		RYdeltaDNAManager.SharedInstance().AppleWatchPlay(levelComplted);
	}
#endregion
	/// <summary>
	/// Initials the cut scene video status.
	/// </summary>
	/// <param name="status">Status.</param>
	public void InitialCutSceneVideoStatus(int status)
	{
		
		string cutSceneVideoStatus = "cutscene_not_defined";
		switch(status)
		{
			case 1:
				cutSceneVideoStatus = "launched";
				break;
			case 2:
				cutSceneVideoStatus = "watched";
				break;
			case 3:
				cutSceneVideoStatus = "skipped";
				break;
		}       
		RYLocalyticsManager.SharedInstance().InitialCutSceneVideoStatus(cutSceneVideoStatus);		
		RYdeltaDNAManager.SharedInstance().InitialCutSceneVideoStatus(cutSceneVideoStatus);		
	}
	#region Special Event Restart - DuckYou
	public void SpecialEventLevelRestart( int levelNumber, int stage, int tryCount)
	{
		stage += 1;//As delta needs stage value ing 1-3 range insted of 0-2 , for now deltaFix, Should be changed in Delta DB
		levelComplted = "Level_" + levelNumber.ToString("D3"); 
		string stageString = "Stage_" + stage.ToString();
		// Try count capped at 4
		tryCount = Math.Min(4,tryCount);
		RYdeltaDNAManager.SharedInstance().SpecialEventLevelRestart(levelComplted,stageString,tryCount);
	}
	#endregion

		#region PDC_SMALL_TASKS
	public void AnnoucementsLike(int id)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().AnnoucementsLike(id,levelComplted);
	}
	
	public void AnnoucementsPostClick(int id)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().AnnoucementsPostClick(id,levelComplted);
	}
	#endregion
	#region Subscription Event
	public void SubscriptionEvents(Analytics_Subscription eventType, string analyticsPackName)
	{
		
		String subscriptionEventType = "remyremy";
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		switch(eventType)
		{
			case Analytics_Subscription.ePackPurchased: 
				subscriptionEventType = "sub_pack_purchased";
				break;
			case Analytics_Subscription.eFreeTrialStarted: 
				subscriptionEventType = "sub_free_trial_started";				
				break;
			case Analytics_Subscription.eFreeTrialExpired: 
				subscriptionEventType = "sub_free_trial_expired";				
				break;
			case Analytics_Subscription.ePackRenewd: 
				subscriptionEventType = "sub_pack_renewd";
				break;
			case Analytics_Subscription.ePackExpired: 
				subscriptionEventType = "sub_pack_expired";
				break;
		}
		
		RYdeltaDNAManager.SharedInstance().SubscriptionEvents(subscriptionEventType, analyticsPackName, levelComplted);
		RYLocalyticsManager.SharedInstance().SubscriptionEvents(subscriptionEventType, analyticsPackName, levelComplted);
	}
	
	public void ChefUnlockedBySubscription(ChefType chefID, string analyticsPackName)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		
		RYdeltaDNAManager.SharedInstance().ChefUnlockedBySubscription(chefID.ToString(), analyticsPackName, levelComplted);
		RYLocalyticsManager.SharedInstance().ChefUnlockedBySubscription(chefID.ToString(), analyticsPackName, levelComplted);
	}
	#endregion
	
	#region Daily Login
	public void DailyLoginDayCompleted(int dayNo, int goldCount, int cycleNo)
	{
		levelComplted = "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"); 
		RYdeltaDNAManager.SharedInstance().DailyLoginDayCompleted(levelComplted, dayNo, goldCount, cycleNo);
	}
	#endregion

	#region ROBIN HOOD UTITLITY 
	/// <summary>
	/// Gets the R.
	/// </summary>
	/// <returns>The R.</returns>
	/// <param name="boosterType">Booster type.</param>
	private RobinhoodCurrencyType GetRCTforBooster(VirtualPurchaseItems boosterType)
	{
		RobinhoodCurrencyType currencyType = RobinhoodCurrencyType.eColorBomb;
		switch (boosterType)
		{
		case VirtualPurchaseItems.eColorBomb:
			currencyType = RobinhoodCurrencyType.eColorBomb;
			break;
		case VirtualPurchaseItems.eMagicWand:
			currencyType = RobinhoodCurrencyType.eMagicWand;
			break;
		case VirtualPurchaseItems.eSwapper:
			currencyType = RobinhoodCurrencyType.eSwaper;
			break;
		case VirtualPurchaseItems.eSmasher:
			currencyType = RobinhoodCurrencyType.ePicker;
			break;
		}
		return currencyType;
	}


	/// <summary>
	/// Gets the added weightage for sinks event of the booster.
	/// </summary>
	/// <returns>The for booster.</returns>
	/// <param name="boosterType">Booster type.</param>
	private int AddedWeightageForBooster(VirtualPurchaseItems boosterType)
	{
		int pointsToAdd = 0;
		switch (boosterType)
		{
		case VirtualPurchaseItems.eColorBomb:
			pointsToAdd = 3;
			break;
		case VirtualPurchaseItems.eMagicWand:
			pointsToAdd = 5;
			break;
		case VirtualPurchaseItems.eSwapper:
			pointsToAdd = 2;
			break;
		case VirtualPurchaseItems.eSmasher:
			pointsToAdd = 1;
			break;
		}
		return pointsToAdd;
	}
	#endregion
	#region SPIN WHEEL UTITLITY
	/// <summary>
	/// Gets the combo code.
	/// </summary>
	/// <returns>The combo code.</returns>
	/// <param name="inDict">In dict.</param>
	private string GetComboCode(Dictionary<string, object> inDict)
	{
		string comboRewardCode = "not_set";
		string comboFormat = "pi{0}_sw{1}_cb{2}_st{3}_gd{4}_ul{5}_li{6}";

		string pickupPowerUpString = "0000";
		string switchPowerUpString = "0000";
		string comboPowerUpString = "0000";
		string starString = "0000";
		string goldString = "0000";
		string unlimtedCB = "0000";
		string addLife = "0000";

		foreach(KeyValuePair<string, object> temp in inDict)
		{
			int key = Convert.ToInt32(temp.Key);
			int itemCount = Convert.ToInt32(temp.Value);
			switch (key)
			{
			case 84:
				addLife = itemCount.ToString("D4");
				
				break;
			case 82:
				goldString = itemCount.ToString("D4");
				GoldSourceByLevel(itemCount, "spin_wheel");
				break;
			case 81:
				unlimtedCB = itemCount.ToString("D4");
				break;
			case 85:
				starString = itemCount.ToString("D4");
				StarsSourceByLevel(itemCount, "spin_wheel", "Level_" + ( RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));
				break;
			case 86:
				pickupPowerUpString = itemCount.ToString("D4");
				break;
			case 87:
				switchPowerUpString = itemCount.ToString("D4");
				break;
			case 88:
				comboPowerUpString = itemCount.ToString("D4");
				break;
			}
		}
		
		comboRewardCode = string.Format(comboFormat , pickupPowerUpString , switchPowerUpString , comboPowerUpString , starString , goldString , unlimtedCB , addLife);
		return comboRewardCode;
	}

	private string GetItemName(Almevia.SpinRewards spinReward)
	{
		string name = "not_set";
		switch (spinReward)
		{
		case SpinRewards.eColorBlaster:
			name = "color_blaster";	
			break;
		case SpinRewards.ePicker:
			name = "picker";	
			break;
		case SpinRewards.eSwapper:
			name = "swaper";	
			break;
		case SpinRewards.eGold:
			name = "gold";	
			break;
		case SpinRewards.eStar:
			name = "star";	
			break;
		case SpinRewards.eLifeIndicator:
			name = "lives";	
			break;
		case SpinRewards.eUnlimitedLivesTime:
			name = "unlimited_lives_duration";	
			break;
		case SpinRewards.eJackpot:
			name = "jackpot";	
			break;
		case SpinRewards.eGiftBoxCombo:
			name = "giftbox";	
			break;
		case SpinRewards.eBoosterPile:
			name = "booster_pile";
			break;
		}
		return name;
	}
	#endregion
	#region Ads Utility
	public string GetRewardedAdTypeName(AdsDisplayArea ad)
	{
		string adTypeString = string.Empty;
		switch (ad)
		{
		case AdsDisplayArea.eSpinWheel:
			adTypeString = "rewarded_videos_spin_wheel";
			break;
		case AdsDisplayArea.eAddLives:
			adTypeString = "rewarded_videos_out_of_life";
			break;
		}
		return adTypeString;
	}

	public string GetAdTypeName(AdsType ad)
	{
		string adTypeString = string.Empty;
		switch (ad)
		{
		case AdsType.eInterstitial:
			adTypeString = "interstitial_ad";
			break;
		case AdsType.eNativeAds:
			adTypeString = "native_ad";
			break;
		case AdsType.eRewardedVideo:		
			adTypeString = "iron_source";
			break;
		}
		return adTypeString;
		
	}
	#endregion

	#region USER SEGMENT EVENTS
	public string GetUserSkillLevel(PlayerSkillLevel eType)
	{
		string skillLevel = "optimal_skill_level";
		{
			switch(eType)
			{
				case PlayerSkillLevel.eHighSkilledPlayer:
				{
					skillLevel = "high_skill_level";	
				}break;
				case PlayerSkillLevel.eLowSkilledPlayer:
				{
					skillLevel = "low_skill_level";
				}break;
			}
		}
		return skillLevel;
	}
	
	public string GetUserAddictionType(AddictionType eType)
	{
		string addictionType = "less_addicted";
		{
			switch(eType)
			{
				case AddictionType.eHeavilyAddicted:
				{
					addictionType = "heavily_addicted";	
				}break;
				case AddictionType.eFairlyAddicted:
				{
					addictionType = "fairly_addicted";
				}break;
			}
		}
		return addictionType;
	}
	public string GetUserChurningType(ChurnType eType)
	{
		string churningType = "non_churning";
		{
			switch(eType)
			{
				case ChurnType.eChurned:
				{
					churningType = "churning";	
				}break;
				case ChurnType.eHighChurning:
				{
					churningType = "high_churning";	
				}break;
				case ChurnType.eModerateChurning:
				{
					churningType = "moderate_churning";	
				}break;
			}
		}
		return churningType;
	}
	
	public string GetUserSpendingType(SpendingType eType)
	{
		string spendingType = "non_spender";
		{
			switch(eType)
			{
				case SpendingType.eHeavySpender:
				{
					spendingType = "heavy_spender";	
				}break;
				case SpendingType.eMediumSpender:
				{
					spendingType = "medium_spender";	
				}break;
				case SpendingType.eLowSpender:
				{
					spendingType = "low_spender";	
				}break;
			}
		}
		return spendingType;
	}
	
	public string GetUserBoosterAccumulatorType(BoosterAccumulatorType eType)
	{
		string boosterAccumulatorType = "non_booster_accumulator";
		{
			if(eType == BoosterAccumulatorType.eBoosterAccumulator)
			{
				boosterAccumulatorType = "booster_accumulator";	
			}
		}
		return boosterAccumulatorType;
	}
	
	public string GetUserDDAFactor(DDAFactors eType)
	{
		string sDDAFactor = "none";
		{
			switch(eType)
			{
				case DDAFactors.eInAppPurchase:
				{
					sDDAFactor = "in_app_purchase";	
				}break;
				case DDAFactors.eChurning:
				{
					sDDAFactor = "churning";	
				}break;
				case DDAFactors.eNonChurning:
				{
					sDDAFactor = "non_churning";	
				}break;
				case DDAFactors.eOptimalSkilled:
				{
					sDDAFactor = "optimal_skilled";	
				}break;
				case DDAFactors.eHighSkilled:
				{
					sDDAFactor = "high_skilled";	
				}break;
				case DDAFactors.eLowSkilled:
				{
					sDDAFactor = "low_skilled";	
				}break;
				case DDAFactors.eHeavySpender:
				{
					sDDAFactor = "heavy_spender";	
				}break;
				case DDAFactors.eMediumSpender:
				{
					sDDAFactor = "medium_spender";	
				}break;
				case DDAFactors.eLowSpender:
				{
					sDDAFactor = "low_spender";	
				}break;
				case DDAFactors.eNonSpender:
				{
					sDDAFactor = "non_spender";
				}break;
				case DDAFactors.eHeavilyAddicted:
				{
					sDDAFactor = "heavily_addicted";	
				}break;
				case DDAFactors.eFairlyAddicted:
				{
					sDDAFactor = "fairly_addicted";	
				}break;
				case DDAFactors.eLessAddicted:
				{
					sDDAFactor = "less_addicted";	
				}break;
				case DDAFactors.eBoosterAccumulator:
				{
					sDDAFactor = "booster_accumulator";	
				}break;
				case DDAFactors.eNonBoosterAccumulator:
				{
					sDDAFactor = "non_booster_accumulator";	
				}break;
			}
		}
		return sDDAFactor;
	}
	#endregion

	#region DYNAMIC GENERIC EVENTS UTILITY
	public string GetEventType()
	{
		string eventType;
		if(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			int specialEventType = Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype));
			if(specialEventType == (int)SpecialEventType.e2D_Event)
			{
				eventType = "special_event";
			}
			else
			{
				eventType = "generic_event";
			}		
		}
		else
		{
			eventType = "no_event";
		}
		return eventType;
	}
	#endregion
}
