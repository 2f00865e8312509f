/*
 * Keeps a player's saved progress in memory as several string-keyed dictionaries, read from local
 * JSON files through MiniJSON and RYUtilities.LoadFromFile, and offers getters and setters over
 * them. These cover per-level scores and badges, failed and near-failed attempts, daily login,
 * spin wheel counters, chef purchases and upgrades, currency and booster balances, tutorials,
 * announcements, session minutes and subscription data. Many setters change only the in-memory
 * maps. Data reaches disk only when SaveUpdatedUserData, SaveSessionData, SaveLevelProgress with
 * writeToFile or a Sync method serializes a map under Application.persistentDataPath. Many readers
 * branch on RYSpecialEventManager.IS_SPECIAL_EVENT_SCREEN and switch to the special-event maps, so
 * one call can return different data depending on that flag. The single instance comes from
 * SharedInstance, and applyDDA at the end classifies the player and writes per-level max-attempt
 * offsets into the session data.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using Almevia;
using Almevia.UserInterface;
using UnityEngine;


public partial class RYUserConfigManager
{	
	//**********************************************************************
	//	Private Members														   
	//**********************************************************************
	private const string kChefUpgradeKey = "chef_upgrades";
	/// <summary>
	/// Key names used inside the persisted dictionaries. Several of the same keys are also written
	/// as string literals elsewhere (for example "chef_upgrades", "credit_balance", "LEVELS"), so
	/// changing a constant here does not change those literal uses, and saved data could end up
	/// under two different keys.
	/// </summary>
	private const string kChefPurchaseKey = "chef_purchase";
	private const string kUserCreditBalanceKey = "credit_balance";
	private const string kUserVirtualItemBalanceKey = "virtual_item_balance";
	private const string kAchivementProgress = "achievement_progress";
	private const string kUserVirtualItemUsedKey = "virtual_item_used";
	private const string kUserTutorialProgressKey = "tutorial_progress";
	private const string kFailedAttempts = "level_failed_attempts";
	private const string kNearFailedAttempts = "level_near_failed_attempts";
	private const string kFailedAttemptsBalancing = "level_failed_attempts_for_balancing";
	private const string kSkillCardTutLeo = "skill_cards_tut_leo";
	private const string kSkillCardTutBob = "skill_cards_tut_bob";
	private const string kSpecialEventTimeCount = "special_event_time_count";
	/// <summary>
	/// Top-level key of the per-level attempt map inside mUserDetails or m_SpecialEventUserDetails.
	/// Each entry under it is keyed with kLevelNo plus the level number, for example "level_7", and
	/// holds failed, near-failed, balancing, category and tutorial values.
	/// </summary>
	private const string kLevels = "LEVELS";
	private const string kLevelNo = "level_";
	private const string kChefLaunchDisplay = "chef_launch";
	private const string kSpinWheelState = "spin_wheel_state";
	private const string kSpinCount = "spin_count";
	/// <summary>
	/// Public because other classes refer to these key names. The first one maps purchase ids to
	/// true and is used as a set by IsIAPIDPresent and SavePurchasedId.
	/// </summary>
	public const string kFirstPurchaseID = "first_purchase_id";
	public const string kLevelNumberWithFirstRank = "level_number_with_first_rank";
	private const string kStopButtonTapCount = "stop_button_count";
	private const string kFreeSpinCount = "free_spin_count";
	private const string kGoldStopButtonTapCount = "stop_gold_button_count";
	private const string kTotalSpinCount = "total_spin_count";
	private const string kTotalWinStreak = "total_win_streak";
	private const string kFirstTappedDate = "first_tap_dates";
	private const string kJackpotFlag = "jackpot_Flag";
	private const string kNoOfDays = "no_Of_days";
	private const string kTimeCount = "time_count";
	private const string kItemNumber = "item_number";
	private const string kButtonTap = "button_Tap";
	private const string kSessionDetails = "session_details";
	private const string kDDAAttemptsDetails = "dda_attempts";
	private const string kCreditedGoldThroughLogicKey = "gold_credit_balance";
	private const string kCreditedStarThroughLogicKey = "star_credit_balance";
	private const string kChefJournalDay = "chef_journal_day";
	private const string kChefJournalStar = "chef_journal_star";
	private const string kChefJournalOpen = "chef_journal_open";
	private const string kSessionEndTime = "session_end_time";
	private const string kNoMoreLivesPurchased = "no_more_lives_purchased_count";
	private const string kPayerStatus = "payer_status";
	private const string kIAPCostStatus = "iap_cost_status";
	private const string kIAPCountStatus = "iap_count_status";
	private const string kMagicWandTutShown = "magicwand_tut_status";
	private const string kSubscriptionInfoDetail = "subscription_info_detail";
	private const string kSubscriptionPackIdsCount = "subscription_packid_count";
	private const string kSubscriptionAndroidRecipt = "subscription_android_recipt";
	private const string kSocialActivity = "social_activity";
	private const string kGoldSinkLocation = "gold_sink_location";
	private const string kRobinhoodChefPurchase = "robinhood_chef_purchase";
	private const string kUserAttributionStatus = "attribution_status";
	private const string kSpecialEventOverdctn = "special_event_over_dctn";
	private const string kRequestedUserList = "gift_requested_list";
	private const string kChefDisplayList = "chef_display_list";
	private const string kABTesting = "abtest_config";

	/// <summary>
	/// Keys inside each "level_N" entry of the level-progress maps. They are read and written by
	/// SaveLevelProgress, getReplayCount and getUserBadgeCountForLevel.
	/// </summary>
	private string kReplayCount = "replay_count";
	private string kScore = "score";
	private string kBadgeCount = "badgeCount";

	/// <summary>
	/// Maps "level_N" to a dictionary of score, replay count, badge count and skill. Its Count is
	/// used as the number of levels played: it sets the current_level pref and drives
	/// isBoosterUnlocked and isPayGateUnlocked. Any method that adds an entry therefore raises
	/// those values.
	/// </summary>
	private Dictionary <string, System.Object>	mLevelProgress;
	/// <summary>
	/// Holds chef upgrades, chef purchases, currency balances and virtual item balances, written to
	/// the crucial_user_progress file. PerformDataSplitInUserDetailForOldUsers moves these keys
	/// here out of mUserDetails.
	/// </summary>
	private Dictionary <string, System.Object>	mCrucialUserProgress;
	private Dictionary <string, System.Object>	mAchievementProgress;
	/// <summary>
	/// Holds "session_details" (date string to minutes played) and "dda_attempts" ("level_N" to a
	/// max-attempt offset). It is written to user_session_data only by SaveSessionData.
	/// </summary>
	private Dictionary <string, System.Object>	mUserSessionData;
	
	/// <summary>
	/// The single instance, created on the first SharedInstance call.
	/// </summary>
	private static RYUserConfigManager mGlobalRef = null;
	/// <summary>
	/// General per-user map written to the user_details file. Most getters and setters in this
	/// class read or add keys here directly.
	/// </summary>
	Dictionary <string, System.Object>	mUserDetails;
	Dictionary <string, System.Object>	m_specialEventLevelProgress;
	/// <summary>
	/// Special-event counterpart of mUserDetails. It is filled by LoadSpecialEventUserDetail, which
	/// the constructor calls, so it is non-null after construction.
	/// </summary>
	Dictionary <string, System.Object>	m_SpecialEventUserDetails;

	//Any value that was earlier dictionary --- need to be removed from this variable to respective dictionary
	Dictionary <string, System.Object>	mUserPlayData = new Dictionary<string, object>();

	//Variable to store Actual Version Upgrade 
	Dictionary <string, System.Object>	m_simpleUIVrsnUpgradeDctn;
	bool m_versionUpgradeDisplayed;
	bool m_versionUpgradeSucess;
	/// <summary>
	/// Counts AddGamePlayThrough calls during this run only; it is not persisted, so it starts at 0
	/// on each launch.
	/// </summary>
	int m_actionCounts;

	/// <summary>
	/// The window of levels covered by the last applyDDA run: it starts at mLevelDDAEffectStart and
	/// spans mLevelAffectedCount levels. applyDDA skips recomputation inside the window, and
	/// CheckDDAFactorConsidered clears it at the window's last level.
	/// </summary>
	private int mLevelDDAEffectStart;
	private int mLevelAffectedCount;
	/// <summary>
	/// Input flag for the in-app-purchase factor. CheckDDAFactorConsidered clears it after that
	/// factor's window ends.
	/// </summary>
	private bool mInAppPurchaseEffect;
	private ChurnType mPlayerChurnType;
	/// <summary>
	/// Once set to true, this flag makes GetChurningEquivalentDDAFactor return eNone. No method
	/// here sets it back to false.
	/// </summary>
	private bool mIsIgnoreChurning;
	private PlayerSkillLevel mPlayerSkillLevel;
	private AddictionType mPlayerAddictionType;
	/// <summary>
	/// Once set to true, by GetAddictionType or CheckDDAFactorConsidered, this flag makes
	/// GetAddictionEquivalentDDAFactor return eNone. No method here sets it back to false.
	/// </summary>
	private bool mIsIgnoreAddiction;
	private SpendingType mPlayerSpendingType;
	private BoosterAccumulatorType mPlayerBoosterAccumulatorType;
	/// <summary>
	/// The factor chosen by the last applyDDA call. The next call compares its new factor against
	/// this one.
	/// </summary>
	private DDAFactors mPlayerDDAFactor;
	private TimeSpan m_freeChefBoxRemainingTime;
	private DateTime m_freeChefBoxOpeningTime;
	
	private	RYUserConfigManager()
	{
		// Each file is parsed with MiniJSON. When the result is not a dictionary, the as-cast
		// gives null and an empty map takes its place, so later ContainsKey calls have an object
		// to work on.
		mCrucialUserProgress = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile("crucial_user_progress")) as Dictionary <string, System.Object>;
		if(mCrucialUserProgress == null)
		{
			mCrucialUserProgress = new Dictionary <string, System.Object>();
		}
		
		mUserDetails = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile("user_details")) as Dictionary <string, System.Object>;
		if(mUserDetails == null)
		{
			mUserDetails = new Dictionary <string, System.Object>();
		}

		mAchievementProgress = MiniJSON.Json.Deserialize(RYUtilities.LoadFromFile("achievement_progresss")) as Dictionary <string, System.Object>;
		if (mAchievementProgress == null) 
		{
			mAchievementProgress = new Dictionary<string, object>();
		}

		// Must run after the three loads above and before the default keys below are added. It
		// moves chef, currency and virtual-item keys out of mUserDetails into
		// mCrucialUserProgress, and moves achievement_progress from there into
		// mAchievementProgress.
		PerformDataSplitInUserDetailForOldUsers ();
		
		mLevelProgress = new Dictionary <string, System.Object>();
		mLevelProgress = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile ("level_progress")) as Dictionary <string , System.Object>;
		if (mLevelProgress != null) 
		{
			// The pref becomes the number of saved level entries. For example, entries "level_1"
			// through "level_12" give 12.
			PlayerPrefs.SetInt ("current_level", mLevelProgress.Count);
		}
			
		m_specialEventLevelProgress = new Dictionary <string, System.Object>();
		m_specialEventLevelProgress = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile("special_event_level_progress")) as Dictionary <string , System.Object>;

		mUserSessionData = new Dictionary <string, System.Object>();
		mUserSessionData = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile("user_session_data")) as Dictionary <string, System.Object>;

		mUserPlayData = new Dictionary <string, System.Object>();
		mUserPlayData = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile("userPlayData")) as Dictionary <string, System.Object>;

		// Loads the special-event details only while the field is still null, so the later null
		// check on the level map does not depend on this call.
		LoadSpecialEventUserDetail ();
		// The three maps loaded above may still be null when their files held nothing usable; they
		// are replaced here so every later lookup has a map.
		if(mLevelProgress == null)
		{
			mLevelProgress = new Dictionary <string , System.Object>();
		}
		
		if(m_specialEventLevelProgress == null)
		{
			m_specialEventLevelProgress = new Dictionary <string , System.Object>();
		}
		if (mUserSessionData == null) 
		{
			mUserSessionData = new Dictionary <string , System.Object>();
		}
		
		// Placeholder keys with null values. GetUserBalance(VirtualPurchaseItems) indexes
		// mCrucialUserProgress by key without ContainsKey, so the key must exist. Readers treat
		// the null value like an empty map.
		if(!mCrucialUserProgress.ContainsKey("chef_upgrades"))
		{
			mCrucialUserProgress.Add("chef_upgrades", null);
		}
		
		if(!mCrucialUserProgress.ContainsKey("chef_purchase"))
		{
			
			mCrucialUserProgress.Add("chef_purchase", null);
		}
		
		if(!mCrucialUserProgress.ContainsKey("credit_balance"))
		{
			mCrucialUserProgress.Add("credit_balance", null);
		}
		
		if(!mCrucialUserProgress.ContainsKey("virtual_item_balance"))
		{
			mCrucialUserProgress.Add("virtual_item_balance", null);
		}
		
		if(!mUserDetails.ContainsKey("virtual_item_used"))
		{
			mUserDetails.Add("virtual_item_used", null);
		}

		// 0 means the skill-card tutorial is not done. CanShowChefBox and CanShowChefBoxLevelMap
		// look for the value 1.
		if (!mUserDetails.ContainsKey("skill_cards_tut_leo")) 
		{
			mUserDetails.Add("skill_cards_tut_leo", 0);
		}

		if (!mUserDetails.ContainsKey("skill_cards_tut_bob")) 
		{
			mUserDetails.Add("skill_cards_tut_bob", 0);
		}

		if (!mUserDetails.ContainsKey("annoucement_info")) 
		{
			mUserDetails.Add("annoucement_info", null);
		}

		if (!mUserDetails.ContainsKey("inGameBoosterBalance")) 
		{
			mUserDetails.Add("inGameBoosterBalance", null);
		}

		// After construction "paygates" always holds a list, whether the key was missing or stored
		// as null. isPayGateUnlocked and saveUnlockedPayGate rely on this.
		if (!mUserDetails.ContainsKey("paygates")) 
		{
			mUserDetails.Add("paygates", new List<System.Object>());
		} 
		else if (mUserDetails["paygates"] == null) 
		{
			mUserDetails["paygates"] = new List<System.Object>();
		}


	}

	/// <summary>
	/// Creates the instance on the first call, which loads every file. Later calls return the same
	/// object. The Sync methods replace its dictionaries, not the instance itself.
	/// </summary>
	public static RYUserConfigManager SharedInstance()
	{
		if( mGlobalRef == null )
		{
			mGlobalRef = new RYUserConfigManager();
		}
		
		return mGlobalRef ;
	}


	/// <summary>
	/// Read by GetInAppPurchaseEquivalentDDAFactor, and set back to false by
	/// CheckDDAFactorConsidered once an in-app-purchase window has ended.
	/// </summary>
	public bool IN_APP_PURCHASE
	{
		get
		{
			return mInAppPurchaseEffect;
		}
		set 
		{
			mInAppPurchaseEffect = value;		
		}
	}
	
	/// <summary>
	/// Read-only: these values are assigned only inside applyDDA, so they show the classification
	/// from its last run.
	/// </summary>
	public ChurnType USER_CHURN_TYPE
	{
		get
		{	
			return mPlayerChurnType;
		}
	}
	
	public PlayerSkillLevel USER_SKILL_LEVEL
	{
		get
		{
			return mPlayerSkillLevel;
		}
	}
	
	/// <summary>
	/// Unlike the other classifications, addiction has a setter, because applyDDA does not
	/// recompute it and callers store the result of GetAddictionType here themselves.
	/// </summary>
	public AddictionType USER_ADDICTION_TYPE
	{
		get
		{
			return mPlayerAddictionType;
		}
		set 
		{
			mPlayerAddictionType = value;	
		}
	}
	
	public SpendingType USER_SPENDING_TYPE
	{
		get
		{
			return mPlayerSpendingType;
		}
	}
	
	public BoosterAccumulatorType USER_BOOSTER_ACCUMULATOR_TYPE
	{
		get
		{
			return mPlayerBoosterAccumulatorType;
		}
	}
	
	public DDAFactors USER_DDA_FACTOR
	{
		get
		{
			return mPlayerDDAFactor;
		}
	}
	
	
	/// <summary>
	/// Returns the live map, not a copy. Changes made through it are written with the next
	/// SaveUpdatedUserData.
	/// </summary>
	public Dictionary <string , System.Object>	UserDetails
	{
		get 
		{
			return mUserDetails;
		}
	}


	//----------------Version Upgrade Functionality-----------------//
	public bool IS_VERSION_UPGRADED
	{
		get
		{
			return m_versionUpgradeSucess;
		}
		set 
		{
			m_versionUpgradeSucess = value;		
		}
	}

	public bool SHOULD_DISPLAY_VERSION_UPGRADE
	{
		get
		{
			return m_versionUpgradeDisplayed;
		}
		set 
		{
			m_versionUpgradeDisplayed = value;		
		}
	}
	
	public Dictionary <string , System.Object> VERSION_UPGRADE_SIMPLE_UI_DETAIL
	{
		get
		{
			return m_simpleUIVrsnUpgradeDctn;
		}
		set
		{
			m_simpleUIVrsnUpgradeDctn = value;
		}	
	}
	
	#region User Level Data related APIs

#region Failed Attempts Related
	/// <summary>
	/// Follows LEVELS, then "level_N", then level_failed_attempts in the special-event or normal
	/// details, depending on the screen flag. It returns 0 when any layer is missing. The value is
	/// written by updateFailedAttemptsCountForLevel.
	/// </summary>
	public int	getFailedAttemptCountForLevel( int inLevel )
	{
		int lRetCount = 0;
		
		Dictionary <string , System.Object> lLevels = null;
		
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if (m_SpecialEventUserDetails.ContainsKey (kLevels)) 
			{
				lLevels = m_SpecialEventUserDetails[kLevels] as Dictionary<string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
					lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
					if(lLevelData.ContainsKey(kFailedAttempts))
					{
						lRetCount = System.Convert.ToInt32(lLevelData[kFailedAttempts]);
					}
				}
			}
		} 
		else if (mUserDetails.ContainsKey (kLevels)) 
		{
			lLevels = mUserDetails[kLevels] as Dictionary<string , System.Object>; 
			if(lLevels.ContainsKey("level_"+inLevel.ToString()))
			{
				Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
				lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
				if(lLevelData.ContainsKey(kFailedAttempts))
				{
					lRetCount = System.Convert.ToInt32(lLevelData[kFailedAttempts]);
				}
			}
		}

		return lRetCount;
	}

	/// <summary>
	/// Reads the "cat" value that updateFailedAttemptsCountForLevel stores as an int, and casts it
	/// back to the enum. It returns eCasualPlayer when nothing is stored.
	/// </summary>
	public PlayerCategoryType getSavedPlayerCategoryTypeForLevel( int inLevel )
	{
		PlayerCategoryType lRetCount = PlayerCategoryType.eCasualPlayer;
		
		Dictionary <string , System.Object> lLevels = null;

		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if (m_SpecialEventUserDetails.ContainsKey (kLevels)) 
			{
				lLevels = m_SpecialEventUserDetails[kLevels] as Dictionary<string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
					lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
					if(lLevelData.ContainsKey("cat"))
					{
						lRetCount = (PlayerCategoryType)System.Convert.ToInt32(lLevelData["cat"]);
					}
				}
			}
		}
		else if (mUserDetails.ContainsKey (kLevels)) 
		{
			
			lLevels = mUserDetails[kLevels] as Dictionary<string , System.Object>; 
			if(lLevels.ContainsKey("level_"+inLevel.ToString()))
			{
				Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
				lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
				if(lLevelData.ContainsKey("cat"))
				{
					lRetCount = (PlayerCategoryType)System.Convert.ToInt32(lLevelData["cat"]);
				}
			}
		}
		
		return lRetCount;
	}

	/// <summary>
	/// Failed attempts divided by near-failed attempts, with 0 near-fails counted as 1. For
	/// example, 6 failed and 0 near gives 6.0, while 6 failed and 3 near gives 2.0.
	/// </summary>
	public float DuckYouFactorForLevel( int level )
	{
		float lDuckYouFactor = 0.0f;
		int lFailedCount = getFailedAttemptCountForLevel (level);
		int lNearFailed = getNearFailedAttemptCountForLevel (level);
		lNearFailed = (lNearFailed == 0)?1:lNearFailed;
		lDuckYouFactor = (float)lFailedCount / (float)lNearFailed;
		return lDuckYouFactor;
	}

	/// <summary>
	/// 100 times near-fails divided by fails; for example, 4 failed and 1 near gives 25. With no
	/// failed attempts it returns 101, which is above every result where near-fails do not
	/// outnumber fails.
	/// </summary>
	public float DuckYouPercentage(int level)
	{
		float lDuckYouFactor = 0.0f;
		int lFailedCount = getFailedAttemptCountForLevel (level);
		int lNearFailed = getNearFailedAttemptCountForLevel (level);

		if (lFailedCount == 0) 
		{
			lDuckYouFactor = 100 + 1;
		} 
		else 
		{
			lDuckYouFactor = 100.0f * ((float)lNearFailed / (float)lFailedCount);
		}
	
		return lDuckYouFactor;
	}
	

	/// <summary>
	/// Same lookup path as the failed-attempt getter, but reads the near-failed count that
	/// updateFailedAttemptsCountForLevel writes when the attempt was a near miss.
	/// </summary>
	public int	getNearFailedAttemptCountForLevel( int inLevel )
	{
		int lRetCount = 0;
		
		Dictionary <string , System.Object> lLevels = null;

		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if (m_SpecialEventUserDetails.ContainsKey (kLevels)) 
			{
				lLevels = m_SpecialEventUserDetails[kLevels] as Dictionary<string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
					lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
					if(lLevelData.ContainsKey(kNearFailedAttempts))
					{
						lRetCount = System.Convert.ToInt32(lLevelData[kNearFailedAttempts]);
					}
				}
			}
		}
		else if (mUserDetails.ContainsKey (kLevels)) 
		{
			lLevels = mUserDetails[kLevels] as Dictionary<string , System.Object>; 
			if(lLevels.ContainsKey("level_"+inLevel.ToString()))
			{
				Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
				lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
				if(lLevelData.ContainsKey(kNearFailedAttempts))
				{
					lRetCount = System.Convert.ToInt32(lLevelData[kNearFailedAttempts]);
				}
			}
		}
		
		return lRetCount;
	}
	
#endregion
	
	public void	SetSpinWheelState( int goldValue )
	{
		if (mUserDetails.ContainsKey ("spin_wheel_state")) 
		{
			mUserDetails["spin_wheel_state"] = goldValue;
		} 
		else 
		{
			mUserDetails.Add("spin_wheel_state", 0);
		}
	}
	
	/// <summary>
	/// The indexer creates or overwrites the key. Nothing is written to disk here; the value
	/// persists with the next SaveUpdatedUserData.
	/// </summary>
	public void SetCurrentDailyLoginIndex( int inIndex )
	{
		mUserDetails["cur_login_index"] = inIndex;
	}
	
	public void SetDailyLoginClaimedForToday( bool isClaimed)
	{
		mUserDetails["login_claimed"] = isClaimed;
	}
	
	public void SetDailyLoginSavedDate( string inSavedDate )
	{
		mUserDetails["saved_date"] = inSavedDate;
	}

	/// <summary>
	/// claim_info is a list with one entry per login day, sized from
	/// RYDailyLoginConfig.GetMaxNumberOfDays and filled with 0 before the given day is set.
	/// </summary>
	public void SetLoginRewardClaimStatusForDay(int inDayIndex, RewardClaimStatus inClaimStatus)
	{
		int lRewardClaimStat = (int)inClaimStatus;
		if(mUserDetails.ContainsKey("claim_info"))
		{
			List <System.Object> lSavedData = mUserDetails["claim_info"] as List <System.Object> ;
			// A stored value that is not a list, such as null, is rebuilt as a zero-filled list of
			// the configured length.
			if( lSavedData == null )
			{
				lSavedData = new List <System.Object>();
				for( int j = 0; j < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays(); ++j )
				{
					lSavedData.Add( 0 );
				}
			}
			// An index outside the list leaves the list unchanged, but the list is still written
			// back, so a rebuilt list is kept.
			if(inDayIndex < lSavedData.Count && inDayIndex >= 0)
			{
				lSavedData[inDayIndex] = lRewardClaimStat;
			}
			mUserDetails["claim_info"] = lSavedData;
		}
		else
		{
			List <System.Object> lSavedData = new List<System.Object>();
			for( int j = 0; j < RYDailyLoginConfig.SharedInstance().GetMaxNumberOfDays(); ++j )
			{
				lSavedData.Add( 0 );
			}
			lSavedData[inDayIndex] = lRewardClaimStat;
			mUserDetails.Add("claim_info", lSavedData);
		}
	}

	/// <summary>
	/// Returns eCannotClaimYet when claim_info is absent or the index is outside the list.
	/// Otherwise the stored int is cast to the enum.
	/// </summary>
	public RewardClaimStatus GetLoginRewardClaimStatusForDay(int inDayIndex)
	{
		RewardClaimStatus lClaimStatus = RewardClaimStatus.eCannotClaimYet;
		if(mUserDetails.ContainsKey("claim_info"))
		{
			List <System.Object> lSavedData = mUserDetails["claim_info"] as List <System.Object> ;
			if(inDayIndex < lSavedData.Count && inDayIndex >= 0)
			{
				lClaimStatus = (RewardClaimStatus)System.Convert.ToInt32(lSavedData[inDayIndex]);
			}
		}
		return lClaimStatus;
	}

	/// <summary>
	/// Returns -1 when no index has been saved yet.
	/// </summary>
	public int GetCurrentDailyLoginIndex()
	{
		int lRetCount = -1;
		
		if(mUserDetails.ContainsKey("cur_login_index"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["cur_login_index"]);
		}

		return lRetCount;
	}
	
	public bool IsDailyLoginClaimedForToday()
	{
		bool lRetCount = false;
		
		if(mUserDetails.ContainsKey("login_claimed"))
		{
			lRetCount = System.Convert.ToBoolean(mUserDetails["login_claimed"]);
		}
		
		return lRetCount;
	}
	
	/// <summary>
	/// Returns an empty string when no date was saved. The stored text is returned as it is, so
	/// callers do any parsing.
	/// </summary>
	public string GetDailyLoginSavedDate()
	{
		string dateText = string.Empty;
		
		if(mUserDetails.ContainsKey("saved_date"))
		{
			dateText = mUserDetails["saved_date"].ToString();
		}
		
		return dateText;
	}

	public bool IsDailyLoginIntroDone()
	{
		bool introDone = false;
		if(mUserDetails.ContainsKey("login_intro"))
		{
			introDone = System.Convert.ToBoolean(mUserDetails["login_intro"]);
		}
		return introDone;
	}
	public void SetDailyLoginIntroDone(bool isDone)
	{
		mUserDetails["login_intro"] = isDone;

	}

	/// <summary>
	/// Returns cycle 1 when no cycle has been saved yet.
	/// </summary>
	public int GetDailyLoginCycle()
	{
		int currentCycle = 1;
		if(mUserDetails.ContainsKey("login_cycle"))
		{
			currentCycle = System.Convert.ToInt32(mUserDetails["login_cycle"]);
		}
		return currentCycle;
	}
	public void SetDailyLoginCycle(int currentCycle)
	{
		mUserDetails["login_cycle"] = currentCycle;
	}
	
	/// <summary>
	/// Reading also inserts 0 when the key is missing, so a later save writes the key even if
	/// nothing ever set it.
	/// </summary>
	public int	GetSpinWheelState()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("spin_wheel_state"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["spin_wheel_state"]);
		}
		else
		{
			mUserDetails.Add("spin_wheel_state", 0);
		}
		
		return lRetCount;
	}

	public void	SetSpinButtonCount(int  SpinCount)
	{
		if (mUserDetails.ContainsKey ("spin_count")) 
		{
			mUserDetails["spin_count"] = SpinCount;
		} 
		else 
		{
			mUserDetails.Add("spin_count", 0);
		}
	}
	
	public int	GetSpinButtonCount()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("spin_count"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["spin_count"]);
		}
		else
		{
			mUserDetails.Add("spin_count", 0);
		}
	
		return lRetCount;
	}


	//For First Time Purchase 
	public bool	IsIAPIDPresent(string iapID)
	{
		bool	retVal = false;
		
		// Only the presence of iapID as a key is checked; the stored value is not read.
		if (mUserDetails.ContainsKey ("first_purchase_id")) 
		{
			Dictionary <string , System.Object> Details = mUserDetails["first_purchase_id"] as Dictionary<string , System.Object>; 
			if(Details.ContainsKey(iapID))
			{
				retVal = true;
			}
		}
		
		return retVal;
	}
	
	/// <summary>
	/// The map is created on first use, and a repeated id is ignored, so the map works as a set of
	/// purchase ids whose values are always true.
	/// </summary>
	public void	SavePurchasedId(string iapID)
	{
		Dictionary <string , System.Object> Details;
		if (!mUserDetails.ContainsKey ("first_purchase_id")) 
		{
			Details = new Dictionary<string , System.Object>(); 
			mUserDetails["first_purchase_id"] = Details;
		}
		Dictionary <string , System.Object> Detailss = mUserDetails["first_purchase_id"] as Dictionary<string , System.Object>; 
		if (!Detailss.ContainsKey(iapID))
		{
			Detailss.Add(iapID, true);
			mUserDetails["first_purchase_id"] = Detailss;
		}
		
	}

	public void SetUsersLevelCountInRankOne(List<int> UsersLevelCountInRankOne)
	{
		if (mUserDetails.ContainsKey ("level_number_with_first_rank")) 
		{
			mUserDetails["level_number_with_first_rank"] = UsersLevelCountInRankOne;
		} 
		else 
		{
			mUserDetails.Add("level_number_with_first_rank", 0);
		}
	}
	
	/// <summary>
	/// A list set during this run is still a List&lt;int&gt;, while one loaded from JSON comes back
	/// as a List&lt;object&gt; of boxed numbers. Both forms are handled. A stored non-list value,
	/// such as a plain 0, makes both casts fail and gives an empty list.
	/// </summary>
	public List<int>	GetUsersLevelCountInRankOne()
	{
		List<int> lRetCount = new List<int>();
		
		if(mUserDetails.ContainsKey("level_number_with_first_rank"))
		{
			List<int> lStored = mUserDetails["level_number_with_first_rank"] as List<int>;
			List<System.Object> lLoaded = mUserDetails["level_number_with_first_rank"] as List<System.Object>;
			if(lStored != null)
			{
				// Returns the stored list itself, so changes the caller makes to it also change
				// mUserDetails.
				lRetCount = lStored;
			}
			else if(lLoaded != null)
			{
				for(int i = 0; i < lLoaded.Count; i++)
				{
					lRetCount.Add(System.Convert.ToInt32(lLoaded[i]));
				}
			}
		}
		else
		{
			mUserDetails.Add("level_number_with_first_rank", 0);
		}
		
		return lRetCount;
	}
	
	

	
	public void	SetStopButtonCount(int  SpinCount)
	{
		if (mUserDetails.ContainsKey ("stop_button_count")) 
		{
			mUserDetails["stop_button_count"] = SpinCount;
		} 
		else 
		{
			mUserDetails.Add("stop_button_count", 0);
		}
	}
	
	public void	SetGoldStopButtonCount(int  SpinCount)
	{
		if (mUserDetails.ContainsKey ("stop_gold_button_count")) 
		{
			mUserDetails["stop_gold_button_count"] = SpinCount;
		} 
		else 
		{
			mUserDetails.Add("stop_gold_button_count", 0);
		}
	}

	public void SetUserAttributionStatus(string inStatus)
	{
		mUserDetails["attribution_status"] = inStatus;
	}

	/// <summary>
	/// Returns null both when the key is missing and when it holds null; otherwise it returns the
	/// stored value's text.
	/// </summary>
	public string GetUserAttributionStatus()
	{
		string retVal = null;
		if (mUserDetails.ContainsKey ("attribution_status")) 
		{
			retVal =  mUserDetails["attribution_status"] == null ? null : mUserDetails["attribution_status"].ToString();
		}
		return retVal;
	}

	public int	GetGoldStopButtonCount()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("stop_gold_button_count"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["stop_gold_button_count"]);
		}
		else
		{
			mUserDetails.Add("stop_gold_button_count", 0);
		}
		
		return lRetCount;
	}

	public int	GetStopButtonCount()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("stop_button_count"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["stop_button_count"]);
		}
		else
		{
			mUserDetails.Add("stop_button_count", 0);
		}
		
		return lRetCount;
	}
	
	public void	SetFreeSpinCount(int  SpinCount)
	{
		if (mUserDetails.ContainsKey ("free_spin_count")) 
		{
			mUserDetails["free_spin_count"] = SpinCount;
		} 
		else 
		{
			mUserDetails.Add("free_spin_count", 0);
		}
	}
	
	public int	GetFreeSpinCount()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("free_spin_count"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["free_spin_count"]);
		}
		else
		{
			mUserDetails.Add("free_spin_count", 0);
		}
		
		return lRetCount;
	}

	/// <summary>
	/// Stored under "ing_turn" in both branches. Unlike most getters in this file,
	/// GetIgnoreBoosterPileTillTurn does not insert a key when it is missing.
	/// </summary>
	public void	SetIgnoreBoosterPileTillTurn(int  i)
	{
		if (mUserDetails.ContainsKey ("ing_turn")) 
		{
			mUserDetails["ing_turn"] = i;
		} 
		else 
		{
			mUserDetails.Add("ing_turn", i);
		}
	}
	
	public int	GetIgnoreBoosterPileTillTurn()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("ing_turn"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["ing_turn"]);
		}
		
		
		return lRetCount;
	}

	
	public void	SetTotalSpinButtonCount(int  SpinCount)
	{
		if (mUserDetails.ContainsKey ("total_spin_count")) 
		{
			mUserDetails["total_spin_count"] = SpinCount;
		} 
		else 
		{
			mUserDetails.Add("total_spin_count", 1);
		}
	}
	
	public int	GetTotalSpinButtonCount()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("total_spin_count"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["total_spin_count"]);
		}
		else
		{
			mUserDetails.Add("total_spin_count", 1);
		}
		
		return lRetCount;
	}
	
	/// <summary>
	/// Stores the given streak whether or not the key exists. The getter inserts 0 on first read.
	/// </summary>
	public void	SetWinStreakCount(int  WinStreakCount)
	{
		if (mUserDetails.ContainsKey ("total_win_streak")) 
		{
			mUserDetails["total_win_streak"] = WinStreakCount;
		} 
		else 
		{
			mUserDetails.Add("total_win_streak", WinStreakCount);
		}
	}
	
	public int	GetWinStreakCount()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("total_win_streak"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["total_win_streak"]);
		}
		else
		{
			mUserDetails.Add("total_win_streak", 0);
		}
		
		return lRetCount;
	}
	
	
	public void	SetJackpotFlag(bool flag)
	{	
		if (mUserDetails.ContainsKey ("jackpot_Flag")) 
		{
			mUserDetails["jackpot_Flag"] = flag;
		} 
		else 
		{
			mUserDetails.Add("jackpot_Flag", false);
		}
	}
	
	public bool	GetJackpotFlag()
	{
		bool lRetCount = false;
		
		if(mUserDetails.ContainsKey("jackpot_Flag"))
		{
			lRetCount = System.Convert.ToBoolean(mUserDetails["jackpot_Flag"]);
		}
		else
		{
			mUserDetails.Add("jackpot_Flag", false);
		}
		
		return lRetCount;
	}
	
	
	/// <summary>
	/// The tick value is stored as a long. The getter converts with ToInt64 because after a JSON
	/// round trip the number may come back as a different boxed numeric type.
	/// </summary>
	public void	SetFirstTappedDate(long TapDate)
	{	
		if (mUserDetails.ContainsKey ("first_tap_dates")) 
		{
			mUserDetails["first_tap_dates"] = TapDate;
		} 
		else 
		{
			mUserDetails.Add("first_tap_dates", TapDate);
		}
	}
	
	public long	GetFirstTappedDate()
	{
		long lRetCount = 0;
		
		if(mUserDetails.ContainsKey("first_tap_dates"))
		{
			lRetCount = System.Convert.ToInt64(mUserDetails["first_tap_dates"]);
		}
		else
		{
			mUserDetails.Add("first_tap_dates", 0);
		}
		
		return lRetCount;
	}
	
	public void	SetTargetTime(long TimeSpend)
	{	
		if (mUserDetails.ContainsKey ("time_count")) 
		{
			mUserDetails["time_count"] = TimeSpend;
		} 
		else 
		{
			mUserDetails.Add("time_count", 0);
		}
	}
	/* special Function for special event */
	public void SetTargetTimeForSpecialEvent( long TimeSpend )
	{
		
		// Special-event counterpart of SetTargetTime, stored in m_SpecialEventUserDetails.
		if (m_SpecialEventUserDetails .ContainsKey ("special_event_time_count"))
		{
			m_SpecialEventUserDetails ["special_event_time_count"] = TimeSpend;
		}
		else 
		{
			m_SpecialEventUserDetails .Add ("special_event_time_count", TimeSpend);	
		}
		// Unlike most setters here, this writes the special-event file at once, through
		// SaveAndDeleteSpecialEventUserDetail.
		SharedInstance ().SaveAndDeleteSpecialEventUserDetail ();
	}
	
	/// <summary>
	/// Returns 0 when no special-event time is stored; the getter does not insert the key.
	/// </summary>
	public long GetTargetTimeForSpecialEvent()
	{
		long lRetCount = 0;
		
		if (m_SpecialEventUserDetails.ContainsKey ("special_event_time_count"))
		{
			lRetCount = System.Convert.ToInt64 (m_SpecialEventUserDetails ["special_event_time_count"]);			
		}		
		return lRetCount;
	}
	
	public bool	IsSpecialEventOverForID(string id)
	{
		bool	retVal = false;
		
		// Only whether id is a key is checked; the bool stored by SpecialEventOverForID is not
		// read.
		if (mUserDetails.ContainsKey ("special_event_over_dctn")) 
		{
			Dictionary <string , System.Object> Details = mUserDetails["special_event_over_dctn"] as Dictionary<string , System.Object>; 
			if(Details.ContainsKey(id))
			{
				retVal = true;
			}
		}
		
		return retVal;
	}
	
	/// <summary>
	/// The first call for an id stores its status; later calls for the same id leave the stored
	/// value unchanged.
	/// </summary>
	public void	SpecialEventOverForID(string id, bool status)
	{
		if (!mUserDetails.ContainsKey ("special_event_over_dctn")) 
		{
			Dictionary <string , System.Object> Details = new Dictionary<string , System.Object>(); 
			Details.Add(id, status);
			
			mUserDetails ["special_event_over_dctn"] = Details;
		}
		else
		{
			Dictionary <string , System.Object> Details = mUserDetails["special_event_over_dctn"] as Dictionary<string , System.Object>; 
			if (!Details.ContainsKey(id))
			{
				Details.Add(id, status);
				mUserDetails["special_event_over_dctn"] = Details;
			}
		}
	}
	
	public long	GetTargetTime()
	{
		long lRetCount = 0;
		
		if(mUserDetails.ContainsKey("time_count"))
		{
			lRetCount = System.Convert.ToInt64(mUserDetails["time_count"]);
		}
		else
		{
			mUserDetails.Add("time_count", 0);
		}
		
		return lRetCount;
	}
	
	public void	SetPreviousItemValue(int  ItemValue)
	{	
		if (mUserDetails.ContainsKey ("button_Tap")) 
		{
			mUserDetails["button_Tap"] = ItemValue;
		} 
		else 
		{
			mUserDetails.Add("button_Tap", 0);
		}
	}


	/// <summary>
	/// Maps each spin reward to its own short key in mUserDetails. An unlisted reward gives an
	/// empty string, which both callers treat as "nothing to store or read".
	/// </summary>
	private string getKeyForSpinRewards(SpinRewards reward)
	{
		string retVal = string.Empty;
		switch (reward) 
		{
			case SpinRewards.eBoosterPile:
			{
				retVal = "spr_bp";
				break;
			}
			case SpinRewards.eColorBlaster: 
			{
				retVal = "spr_cb";
				break;
			}
			case SpinRewards.eGiftBoxCombo: 
			{
				retVal = "spr_gb";
				break;
			}
			case SpinRewards.eGold:
			{
				retVal = "spr_gold";
				break;
			}
			case SpinRewards.eJackpot: 
			{
				retVal = "spr_jack";
				break;
			}
			case SpinRewards.eSwapper: 
			{
				retVal = "spr_swap";
				break;
			}
			case SpinRewards.eStar:
			{
				retVal = "spr_str";
				break;
			}
			case SpinRewards.ePicker: 
			{
				retVal = "spr_pick";
				break;
			}
			case SpinRewards.eUnlimitedLivesTime: 
			{
				retVal = "spr_unlt";
				break;
			}
			case SpinRewards.eMagicBowl: 
			{
				retVal = "spr_mb";
				break;
			}
			case SpinRewards.eLifeIndicator: 
			{
				retVal = "spr_li";
				break;
			}
			default:
			{
				retVal = string.Empty;
				break;
			}
		}
		return retVal;
	}
	

	/// <summary>
	/// Overwrites the stored total rather than adding to it, so callers pass the new running total.
	/// </summary>
	public void SetTotalItemsCollectedSoFarFromSpinWheel(SpinRewards reward, int count)
	{
		string keyName = getKeyForSpinRewards(reward);
		if( keyName != string.Empty )
		{
			if( mUserDetails.ContainsKey(keyName) )
				mUserDetails[keyName] =  count;
			else
				mUserDetails.Add(keyName, count);
		}
	}
	public int GetTotalItemsCollectedSoFarFromSpinWheel(SpinRewards reward)
	{
		int retVal = 0;
		string keyName = getKeyForSpinRewards(reward);
		if( keyName != string.Empty && mUserDetails.ContainsKey(keyName) )
		{
			retVal = System.Convert.ToInt32(mUserDetails[keyName]);
		}
		return retVal;
	}

	public int	GetPreviousItemValue()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("button_Tap"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["button_Tap"]);
		}
		else
		{
			mUserDetails.Add("button_Tap", 0);
		}
		
		return lRetCount;
	}
	public void	SetButtonTapCount(int  ItemValue)
	{	
		if (mUserDetails.ContainsKey ("item_number")) 
		{
			mUserDetails["item_number"] = ItemValue;
		} 
		else 
		{
			mUserDetails.Add("item_number", -2);
		}
	}
	
	public int	GetButtonTapCount()
	{
		int lRetCount = 0;
		
		if(mUserDetails.ContainsKey("item_number"))
		{
			lRetCount = System.Convert.ToInt32(mUserDetails["item_number"]);
		}
		else
		{
			mUserDetails.Add("item_number", -2);
		}
		
		return lRetCount;
	}


	/// <summary>
	/// Same lookup path as getFailedAttemptCountForLevel, but reads the separate balancing counter
	/// written by setBalancingFailedAttemptsCountForLevel.
	/// </summary>
	public int getFailedAttemptCountForLevelOnReplay( int inLevel )
	{
		int lRetCount = 0;
		
		Dictionary <string , System.Object> lLevels = null;
		
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if (m_SpecialEventUserDetails.ContainsKey ("LEVELS")) 
			{
				lLevels = m_SpecialEventUserDetails ["LEVELS"] as Dictionary<string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
					lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
					if(lLevelData.ContainsKey("level_failed_attempts_for_balancing"))
					{
						lRetCount = System.Convert.ToInt32(lLevelData["level_failed_attempts_for_balancing"]);
					}
				}
			}
		}
		else if (mUserDetails.ContainsKey ("LEVELS")) 
		{
			lLevels = mUserDetails ["LEVELS"] as Dictionary<string , System.Object>; 
			if(lLevels.ContainsKey("level_"+inLevel.ToString()))
			{
				Dictionary <string , System.Object>	lLevelData = new Dictionary <string , System.Object>();
				lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
				if(lLevelData.ContainsKey("level_failed_attempts_for_balancing"))
				{
					lRetCount = System.Convert.ToInt32(lLevelData["level_failed_attempts_for_balancing"]);
				}
			}
		}
		
		return lRetCount;
	}

	public int getUsersExtraHearts()
	{
		return mUserDetails.ContainsKey ("extra_user_hearts") ? System.Convert.ToInt32(mUserDetails["extra_user_hearts"]) : 0;
	}

	/// <summary>
	/// Adds count to the stored value rather than replacing it: stored 2 plus a call with 3 gives
	/// 5. On the first call the count itself is stored.
	/// </summary>
	public void setUsersExtraHearts(int count, bool writeImmediate = true)
	{
		if (mUserDetails.ContainsKey ("extra_user_hearts"))
		{
			mUserDetails["extra_user_hearts"] = getUsersExtraHearts() + count;
		} 
		else 
		{
			mUserDetails.Add("extra_user_hearts", count);
		}
	}

	/// <summary>
	/// Uses the key "iap_count", which is separate from the "iap_count_status" key behind
	/// GetIAPCount and SetIAPCount.
	/// </summary>
	public void setTotalSpendByUser(float val)
	{
		if (mUserDetails != null)
		{
			if (mUserDetails.ContainsKey ("iap_count"))
			{
				mUserDetails["iap_count"] = val;
			} 
			else 
			{
				mUserDetails.Add("iap_count", val);
			}
		}
	}

	/// <summary>
	/// The value goes through ToDecimal before the float cast, so both a numeric value and a
	/// numeric string loaded from JSON convert. It returns 0 when the key is absent.
	/// </summary>
	public float getTotalSpendByUser( )
	{
		float ret = 0.0f;
		if (mUserDetails != null)
		{
			if (mUserDetails.ContainsKey ("iap_count"))
			{
				ret = (float)System.Convert.ToDecimal(mUserDetails["iap_count"]);
			}
		}
		return ret;
	}
	
	/// <summary>
	/// Overwrites the balancing count, creating the LEVELS map and the "level_N" entry when they
	/// are missing. The other keys in an existing level entry are left as they are.
	/// </summary>
	public void	setBalancingFailedAttemptsCountForLevel( int inLevel , int attemptsCount)
	{
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if(m_SpecialEventUserDetails.ContainsKey("LEVELS"))
			{
				Dictionary <string , System.Object>	lLevels = m_SpecialEventUserDetails["LEVELS"] as Dictionary <string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>; 
					if(lLevelData.ContainsKey("level_failed_attempts_for_balancing"))
					{
						lLevelData["level_failed_attempts_for_balancing"] = attemptsCount;
					}
					else
					{
						lLevelData.Add ("level_failed_attempts_for_balancing", attemptsCount);
					}
				}
				else
				{
					//Level entry not found, So lets add this level entry as well
					Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
					lLevelData.Add ("level_failed_attempts_for_balancing", attemptsCount);
					lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				}		
			}
			else
			{
				//Level entry not found, So lets add this level entry as well
				Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
				Dictionary <string , System.Object> lLevels = new Dictionary <string , System.Object>();
				lLevelData.Add ("level_failed_attempts_for_balancing", attemptsCount);
				lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				m_SpecialEventUserDetails.Add ("LEVELS", lLevels);
			}
		}
		else
		{
			if(mUserDetails.ContainsKey("LEVELS"))
			{
				Dictionary <string , System.Object>	lLevels = mUserDetails["LEVELS"] as Dictionary <string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>; 
					if(lLevelData.ContainsKey("level_failed_attempts_for_balancing"))
					{
						lLevelData["level_failed_attempts_for_balancing"] = attemptsCount;
					}
					else
					{
						lLevelData.Add ("level_failed_attempts_for_balancing", attemptsCount);
					}
				}
				else
				{
					//Level entry not found, So lets add this level entry as well
					Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
					lLevelData.Add ("level_failed_attempts_for_balancing", attemptsCount);
					lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				}
			}
			else
			{
				//Level entry not found, So lets add this level entry as well
				Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
				Dictionary <string , System.Object> lLevels = new Dictionary <string , System.Object>();
				lLevelData.Add ("level_failed_attempts_for_balancing", attemptsCount);
				lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				mUserDetails.Add ("LEVELS", lLevels);
			}
		}

	}

	/// <summary>
	/// Reads both counts through the getters, which follow the same screen flag as the write below.
	/// It always adds one failed attempt and adds a near-fail only for a near miss: stored 2 and 1
	/// with a near miss become 3 and 2. The player category is stored alongside.
	/// </summary>
	public void	updateFailedAttemptsCountForLevel( int inLevel, bool isNearMiss, PlayerCategoryType catType)
	{
		int failedCount = getFailedAttemptCountForLevel (inLevel);
		failedCount ++;

		int nearFailedCount = getNearFailedAttemptCountForLevel (inLevel);

		if (isNearMiss) 
		{
			nearFailedCount ++;
		}

		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if(m_SpecialEventUserDetails.ContainsKey("LEVELS"))
			{
				Dictionary <string , System.Object>	lLevels = m_SpecialEventUserDetails["LEVELS"] as Dictionary <string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>; 
					if(lLevelData.ContainsKey("level_failed_attempts"))
					{
						lLevelData["level_failed_attempts"] = failedCount;
					}
					else
					{
						lLevelData.Add ("level_failed_attempts", failedCount);
					}
					
					
					// "cat" is overwritten on every failure, so getSavedPlayerCategoryTypeForLevel
					// returns the category passed on the latest failed attempt.
					if(lLevelData.ContainsKey("cat"))
					{
						lLevelData["cat"] = (int)catType;
					}
					else
					{
						lLevelData.Add ("cat", (int)catType);
					}
					
					if(lLevelData.ContainsKey(kNearFailedAttempts))
					{
						lLevelData[kNearFailedAttempts] = nearFailedCount;
					}
					else
					{
						lLevelData.Add (kNearFailedAttempts, nearFailedCount);
					}

				}
				else
				{
					//Level entry not found, So lets add this level entry as well
					Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
					lLevelData.Add ("level_failed_attempts", failedCount);
					lLevelData.Add ("cat", (int)catType);
					lLevelData.Add (kNearFailedAttempts, nearFailedCount);
					lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				}		
			}
			else
			{
				//Level entry not found, So lets add this level entry as well
				Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
				Dictionary <string , System.Object> lLevels = new Dictionary <string , System.Object>();
				lLevelData.Add ("level_failed_attempts", failedCount);
				lLevelData.Add ("cat", (int)catType);
				lLevelData.Add (kNearFailedAttempts, nearFailedCount);
				lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				m_SpecialEventUserDetails.Add ("LEVELS", lLevels);
			}
		}
		else
		{
			if(mUserDetails.ContainsKey("LEVELS"))
			{
				Dictionary <string , System.Object>	lLevels = mUserDetails["LEVELS"] as Dictionary <string , System.Object>; 
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>; 
					if(lLevelData.ContainsKey("level_failed_attempts"))
					{
						lLevelData["level_failed_attempts"] = failedCount;
					}
					else
					{
						lLevelData.Add ("level_failed_attempts", failedCount);
					}
					
					
					if(lLevelData.ContainsKey("cat"))
					{
						lLevelData["cat"] = (int)catType;
					}
					else
					{
						lLevelData.Add ("cat", (int)catType);
					}
					
					if(lLevelData.ContainsKey(kNearFailedAttempts))
					{
						lLevelData[kNearFailedAttempts] = nearFailedCount;
					}
					else
					{
						lLevelData.Add (kNearFailedAttempts, nearFailedCount);
					}
				}
				else
				{
					//Level entry not found, So lets add this level entry as well
					Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
					lLevelData.Add ("level_failed_attempts", failedCount);
					lLevelData.Add ("cat", (int)catType);
					lLevelData.Add (kNearFailedAttempts, nearFailedCount);
					lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				}
			}
			else
			{
				//Level entry not found, So lets add this level entry as well
				Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
				Dictionary <string , System.Object> lLevels = new Dictionary <string , System.Object>();
				lLevelData.Add ("level_failed_attempts", failedCount);
				lLevelData.Add ("cat", (int)catType);
				lLevelData.Add (kNearFailedAttempts, nearFailedCount);
				lLevels.Add ("level_"+inLevel.ToString(), lLevelData);
				mUserDetails.Add ("LEVELS", lLevels);
			}
		}
	}
	
	
	/// <summary>
	/// Reads only mUserDetails, whatever the special-event flag. The stored value is cast straight
	/// to bool.
	/// </summary>
	public bool IsTutorialCompletedForLevel(int inLevel)
	{
		bool lTutorialCompleted = false;
		
		string lKeyString = "tutorial_complete";
		if( mUserDetails.ContainsKey("LEVELS") )
		{
			Dictionary <string , System.Object> lLevel = mUserDetails["LEVELS"] as Dictionary <string , System.Object>;

			if( lLevel.ContainsKey(kLevelNo+inLevel.ToString()) )
			{
				Dictionary <string , System.Object> lLevelInfo = lLevel[kLevelNo+inLevel.ToString()] as Dictionary <string , System.Object>;
				if( lLevelInfo.ContainsKey(lKeyString) )
				{
					lTutorialCompleted = (bool)lLevelInfo[lKeyString];
				}
			}
		}
		
		return lTutorialCompleted;
	}
	
	/// <summary>
	/// Does nothing on the special-event screen. Otherwise it sets the tutorial_complete flag in
	/// the level's LEVELS entry, creating missing layers.
	/// </summary>
	private void updateTutorialCompletionForLevel(int inLevel, bool val)
	{
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) {
		}
		else
		{
			string lKeyString = "tutorial_complete";
			if( mUserDetails.ContainsKey("LEVELS") )
			{
				Dictionary <string, System.Object>	lLevels = mUserDetails["LEVELS"] as Dictionary <string, System.Object>;
				if(lLevels.ContainsKey("level_"+inLevel.ToString()))
				{
					Dictionary <string , System.Object>	lLevelData = lLevels["level_"+inLevel.ToString()] as Dictionary <string , System.Object>;
					if(lLevelData.ContainsKey(lKeyString))
					{
						lLevelData[lKeyString] = val;
					}
					else
					{
						lLevelData.Add(lKeyString, val);
					}
				}
				else
				{
					//Level entry not found, So lets add this level entry as well
					Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
					lLevelData.Add(lKeyString, val);
					lLevels.Add("level_"+inLevel.ToString(), lLevelData);
				}
			}
			else
			{
				//Level entry not found, So lets add this level entry as well
				Dictionary <string , System.Object> lLevelData = new Dictionary <string , System.Object>();
				Dictionary <string , System.Object> lLevels = new Dictionary <string , System.Object>();
				lLevelData.Add(lKeyString, val);
				lLevels.Add("level_"+inLevel.ToString(), lLevelData);
				mUserDetails.Add ("LEVELS", lLevels);
			}
		}

	}

	#endregion
	
	// This logic should stay in UserConfig Manager, please do not move this logic to chef details maanger
	#region Chef Upgrade related APIs

	public int GetChefPurchasedLevel( int inChefId )
	{

		// Returns the recorded purchase level for the chef. When none is recorded, or the purchase
		// map is absent, it falls back to the chef's configured unlock level from
		// RYChefDetailManager.
		int retVal = 0;
		if (mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey)) 
		{
			Dictionary <string , System.Object> lRetVal = mCrucialUserProgress [kChefPurchaseKey] as Dictionary <string , System.Object>;
			if(lRetVal != null && lRetVal.ContainsKey(inChefId.ToString()))
			{
				retVal = System.Convert.ToInt32(lRetVal[inChefId.ToString()]);
			}
			else
			{
				// This indicates that player was already playing before this release and the chef was unlocked already, 
				// or chef unlocked without purchase
				retVal = System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefUnlockLevel));
			}
		}
		else
		{
			retVal = System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefUnlockLevel));
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Returns the live purchase map. On a fresh install the constructor's null placeholder makes
	/// the as-cast return null rather than the empty map created above.
	/// </summary>
	public Dictionary <string , System.Object> GetChefPurchasedChefData()
	{
		Dictionary <string , System.Object> lRetVal = new Dictionary <string , System.Object> ();
		if (mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey)) 
		{
			lRetVal = mCrucialUserProgress [kChefPurchaseKey] as Dictionary <string , System.Object>;
		}
		return lRetVal;
	}

	/// <summary>
	/// Counts the recorded chef purchases, and gives 0 while the purchase map is still the null
	/// placeholder.
	/// </summary>
	public int GetChefPurchasedCount()
	{
		int count = 0;
		Dictionary <string , System.Object> lRetVal = new Dictionary <string , System.Object> ();
		if (mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey)) 
		{
			lRetVal = mCrucialUserProgress [kChefPurchaseKey] as Dictionary <string , System.Object>;
		}
		if (lRetVal != null) 
		{
			count = lRetVal.Count;
		}

		return count;
	}
	
	/// <summary>
	/// Records a purchase only for chefs whose configured special type is eSpecial, and only off
	/// the special-event screen. Analytics and event calls are sent only when sendDataToAnalytics
	/// is true. SaveUpdatedUserData runs in every case.
	/// </summary>
	public void   SaveChefPurchasedLevel( int inChefId, int inLevel, string isFromLocation, SpecialChefPurchaseLocation purchaseLocation, bool sendDataToAnalytics=true )
	{	
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			
		}
		else 
		{
			ChefSpecialType curChefSpecialType = (ChefSpecialType)System.Convert.ToInt32( RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefSpecialType) );
			if (mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey (kChefPurchaseKey) && curChefSpecialType == ChefSpecialType.eSpecial) 
			{
				Dictionary <string , System.Object> lRetVal = mCrucialUserProgress [kChefPurchaseKey] as Dictionary <string , System.Object>;
				// Replaces the constructor's null placeholder with a new map before the first
				// purchase is written.
				lRetVal = (lRetVal == null) ? (new Dictionary <string , System.Object> ()) : lRetVal;
				
				if (lRetVal != null) 
				{
					lRetVal [inChefId.ToString ()] = inLevel;
				}
				
				mCrucialUserProgress [kChefPurchaseKey] = lRetVal;
				if (sendDataToAnalytics) 
				{
					RYAnalyticsEventManager.SharedInstance().ChefUnlocked (inChefId, isFromLocation);
					// Every location except subscription sends a "chef_unlock_" detail. For the
					// eRobinhoodOffer location the chef is also appended to a list, and that
					// list's length is sent.
					if (purchaseLocation != SpecialChefPurchaseLocation.eSubscription) 
					{
						RYRobinHoodEventManager.SharedInstance ().SendCustomUserDetail ("chef_unlock_" + inChefId, purchaseLocation.ToString ());
					}

					if (purchaseLocation == SpecialChefPurchaseLocation.eRobinhoodOffer) 
					{
						SetChefPurchaseFromRobinhood(inChefId);
						RYRobinHoodEventManager.SharedInstance ().SendCustomUserDetail ("chef_purchase_robinhood", GetChefPurchaseFromRobinhoodCount());
					}
				}
			}
		}
		SaveUpdatedUserData ();
	}

	/// <summary>
	/// Removes the chef from the purchase map. Afterwards IsChefPurchased returns false, and
	/// GetChefPurchasedLevel falls back to the unlock level.
	/// </summary>
	public void RemoveSubscriptionChef( int inChefId )
	{
		if (mUserDetails != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey)) 
		{
			Dictionary <string , System.Object> lRetVal = mCrucialUserProgress [kChefPurchaseKey] as Dictionary <string , System.Object>;
			lRetVal = (lRetVal == null)?(new Dictionary <string , System.Object>()):lRetVal;
			
			if(lRetVal != null && lRetVal.ContainsKey(inChefId.ToString()))
			{
				lRetVal.Remove(inChefId.ToString());
			}
			mCrucialUserProgress [kChefPurchaseKey] = lRetVal;
		}
	}

	/// <summary>
	/// Only eSpecial chefs can report true; any other chef type returns false even when an entry
	/// exists.
	/// </summary>
	public bool IsChefPurchased(int inChefId)
	{
		bool lRetVal = false;
		
		ChefSpecialType curChefSpecialType = (ChefSpecialType)System.Convert.ToInt32( RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefId, ChefParam.eChefSpecialType) );

		if (mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kChefPurchaseKey) && curChefSpecialType == ChefSpecialType.eSpecial) 
		{
			Dictionary <string , System.Object> lRetVal1 = mCrucialUserProgress [kChefPurchaseKey] as Dictionary <string , System.Object>;
			lRetVal1 = (lRetVal1 == null)?(new Dictionary <string , System.Object>()):lRetVal1;
			
			if(lRetVal1 != null && lRetVal1.ContainsKey(inChefId.ToString()))
			{
				lRetVal = true;
			}
		}
		return lRetVal;		
	}
#endregion
	
	#region User Level Progress related APIs
	/// <summary>
	/// The try/catch absorbs a missing badge key or a value that does not convert, leaving 0. The
	/// map is chosen by the special-event flag.
	/// </summary>
	public int getUserBadgeCountForLevel(int inLevel)
	{
		int retVal = 0;
		string levelKey = "level_{0}";
		levelKey = string.Format (levelKey, inLevel);
		
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if (m_specialEventLevelProgress.ContainsKey (levelKey)) 
			{
				Dictionary <string, System.Object> levelsDict = m_specialEventLevelProgress [levelKey] as Dictionary<string, System.Object>;
				if (levelsDict != null) 
				{
					try
					{
						retVal = System.Convert.ToInt32 (levelsDict [kBadgeCount]);
					}
					catch
					{}
				}
			}
		}
		else
		{
			if (mLevelProgress.ContainsKey (levelKey)) 
			{
				Dictionary <string, System.Object> levelsDict = mLevelProgress [levelKey] as Dictionary<string, System.Object>;
				if (levelsDict != null) 
				{
					try
					{
						retVal = System.Convert.ToInt32 (levelsDict [kBadgeCount]);
					}
					catch
					{}
				}
			}
		}

		return retVal;
	}

	/// <summary>
	/// Converts the saved skill of levels 1 through CURRENT_LEVEL into percentages. For example,
	/// with 4 levels saved as high, high, low and optimal, it gives high 50, low 25 and optimal 25.
	/// Levels with no saved skill count as optimal. With CURRENT_LEVEL below 1 all three stay 0.
	/// </summary>
	public void LifeTimeValueOfSkillLevel(out float optimal, out float highSkill, out float lowSkill)
	{
		highSkill = 0.0f;
		optimal = 0.0f;
		lowSkill = 0.0f;
		int totalLvlsCount = 0;
		for (int i = 1; i <= RYGamePlayer.SharedInstance ().CURRENT_LEVEL; i++) 
		{
			totalLvlsCount ++;
			PlayerSkillLevel lvlSkill = getSavedUserSkillLevelForLevel (i);
			switch (lvlSkill) 
			{
			case PlayerSkillLevel.eHighSkilledPlayer:
				highSkill++;
				break;
			case PlayerSkillLevel.eLowSkilledPlayer:
				lowSkill++;
				break;
			case PlayerSkillLevel.eOptimalSkilledPlayer:
				optimal ++;
				break;
			default:
				break;
			}
		}

		if (totalLvlsCount != 0) 
		{
			highSkill = (highSkill / (float)totalLvlsCount) * 100;
			lowSkill = (lowSkill / (float)totalLvlsCount) * 100;
			optimal = (optimal / (float)totalLvlsCount) * 100;
		}
	}

	/// <summary>
	/// Always returns optimal on the special-event screen. Otherwise it reads "skill" from the
	/// level entry, defaulting to optimal when the entry or key is missing.
	/// </summary>
	public PlayerSkillLevel getSavedUserSkillLevelForLevel(int inLevel)
	{
		PlayerSkillLevel retVal = PlayerSkillLevel.eOptimalSkilledPlayer;
		string levelKey = "level_{0}";
		levelKey = string.Format (levelKey, inLevel);
		
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			return PlayerSkillLevel.eOptimalSkilledPlayer;
		}
		
		if (mLevelProgress.ContainsKey (levelKey)) 
		{
			Dictionary <string, System.Object> levelsDict = mLevelProgress [levelKey] as Dictionary<string, System.Object>;
			if (levelsDict != null) 
			{
				try
				{
					retVal = (PlayerSkillLevel)System.Convert.ToInt32 (levelsDict ["skill"]);
				}
				catch
				{}
			}
		}
		
		return retVal;
	}
	
	/// <summary>
	/// Merges one level result into the progress map chosen by the special-event flag. Score and
	/// badge count only ever go up, and the replay count is overwritten. It then optionally writes
	/// the file, syncs or updates the leaderboard, and refreshes the current_level pref.
	/// </summary>
	public void	SaveLevelProgress( int inLevel, int replayCount, double inScore, int badgeCount, bool writeToFile, bool isFromProgressEdit=false )
	{
		PlayerPrefs.SetInt("ForceQuit_GamePlay", 0);

		string levelKey = "level_{0}";
		levelKey = string.Format (levelKey, inLevel);
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			PlayerPrefs.SetInt("SpecialEvent_EnergyReducedOnPause",0);
			if (m_specialEventLevelProgress.ContainsKey (levelKey)) 
			{
				Dictionary <string, System.Object> levelsDict = null;
				try
				{
					levelsDict = m_specialEventLevelProgress [levelKey] as Dictionary<string, System.Object>;
				}
				catch
				{}
				if (levelsDict != null) 
				{
					double savedScore = inScore;
					// A missing or bad score leaves savedScore equal to inScore, so the max below
					// keeps the new score.
					try
					{
						savedScore = (double)System.Convert.ToDecimal (levelsDict [kScore]);
					}
					catch
					{}
					
					int prevBadgeCount = badgeCount;
					try
					{
						prevBadgeCount = System.Convert.ToInt32 (levelsDict [kBadgeCount]);
					}
					catch
					{}

					// Keeps the higher badge count: stored 2 with a new 3 gives 3, and stored 3
					// with a new 1 keeps 3.
					if(badgeCount > prevBadgeCount)
						prevBadgeCount = badgeCount;

					if (!levelsDict.ContainsKey (kBadgeCount)) 
					{
						levelsDict.Add (kBadgeCount, prevBadgeCount);
					} 
					else 
					{
						levelsDict [kBadgeCount] = prevBadgeCount;
					}
					// Keeps the best score: a stored 1200 and a new 900 keep 1200.
					savedScore = (inScore > savedScore) ? inScore : savedScore;
					
					
					levelsDict[kScore] = savedScore;
					levelsDict[kReplayCount] = replayCount;
					
				}
				else
				{
					//Level exists, but its data is missing
					levelsDict = new Dictionary<string, System.Object>();
					levelsDict.Add(kScore, inScore);
					levelsDict.Add(kReplayCount, replayCount);
					levelsDict.Add(kBadgeCount, badgeCount);
				}
				m_specialEventLevelProgress[levelKey] = levelsDict;
			}
			else
			{
				// A new entry increases the map's Count, which the current_level pref and unlock
				// checks use as the number of levels played.
				Dictionary <string, System.Object> levelsDict = new Dictionary<string, System.Object>();
				levelsDict.Add(kScore, inScore);
				levelsDict.Add(kReplayCount, replayCount);
				levelsDict.Add (kBadgeCount, badgeCount);
				m_specialEventLevelProgress.Add(levelKey, levelsDict);
			}
		}
		else
		{
			if( mLevelProgress.ContainsKey(levelKey) )
			{
				Dictionary <string, System.Object> levelsDict = null;
				try
				{
					levelsDict = mLevelProgress [levelKey] as Dictionary<string, System.Object>;
				}
				catch
				{}

				if (levelsDict != null) 
				{
					double savedScore = inScore;
					try
					{
						savedScore = (double)System.Convert.ToDecimal (levelsDict [kScore]);
					}
					catch
					{}
					
					int prevBadgeCount = badgeCount;
					try
					{
						prevBadgeCount = System.Convert.ToInt32 (levelsDict [kBadgeCount]);
					}
					catch
					{}

					if(badgeCount > prevBadgeCount)
						prevBadgeCount = badgeCount;
					
					if (!levelsDict.ContainsKey (kBadgeCount)) 
					{
						levelsDict.Add (kBadgeCount, prevBadgeCount);
					} 
					else 
					{
						levelsDict [kBadgeCount] = prevBadgeCount;
					}
					savedScore = (inScore > savedScore) ? inScore : savedScore;
					
					
					levelsDict[kScore] = savedScore;
					levelsDict[kReplayCount] = replayCount;
					
				}
				else
				{
					//Level exists, but its data is missing
					levelsDict = new Dictionary<string, System.Object>();
					levelsDict.Add(kScore, inScore);
					levelsDict.Add(kReplayCount, replayCount);
					levelsDict.Add(kBadgeCount, badgeCount);
				}

				mLevelProgress[levelKey] = levelsDict;
			}
			else
			{
				Dictionary <string, System.Object> levelsDict = new Dictionary<string, System.Object>();
				levelsDict.Add(kScore, inScore);
				levelsDict.Add(kReplayCount, replayCount);
				levelsDict.Add (kBadgeCount, badgeCount);
				mLevelProgress.Add(levelKey, levelsDict);
			}
		}
		
		// When writeToFile is false the change stays in memory only, until a later call writes the
		// file or SyncLevelData replaces the map.
		if( writeToFile )
		{
			if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN)
			{
				byte[] encodedBytes = RYUtilities.GetUTF8EncodedBytes( MiniJSON.Json.Serialize( m_specialEventLevelProgress) );
				RYUtilities.SaveToFile( "special_event_level_progress", encodedBytes, Application.persistentDataPath, true);
			}
			else
			{
				string lToSave = MiniJSON.Json.Serialize( mLevelProgress);
				byte[] encodedBytes = null;
				try
				{
					string andaz = lToSave;
					encodedBytes = RYUtilities.GetUTF8EncodedBytes (andaz);
					RYUtilities.SaveToFile ("level_progress", encodedBytes, Application.persistentDataPath, true);
				}
				catch (Exception) 
				{}
			}
		}
			
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			bool	lEnableLeaderBoard = RYConfigManager.SharedInstance().checkIfLeaderBoardButtonRequired();
			
			if(lEnableLeaderBoard)
			{
				RYSocialItemManager.SharedInstance().SetSpeccialEventLeaderboard();
			}
		}
		else 
		{
			// Progress edits skip the server sync and the leaderboard update; normal completions
			// do both.
			if(!isFromProgressEdit)
			{
				RYGameSyncManager.SharedInstance().SaveLevelDataToServer();
				RYSocialItemManager.SharedInstance().SetUserLeaderboard();
			}
		}
		
		// Refreshed after every save, including on the special-event screen, and always counts the
		// normal level map.
		if (mLevelProgress != null) 
		{
			PlayerPrefs.SetInt ("current_level", mLevelProgress.Count);
		}

	}


	/// <summary>
	/// Ignored on the special-event screen. Otherwise it stores the skill as an int, and creates
	/// the level entry when it is missing, which also raises mLevelProgress.Count.
	/// </summary>
	public void	SavePlayerSkillLevel( int inLevel, PlayerSkillLevel skillLevel )
	{
		string levelKey = "level_{0}";
		levelKey = string.Format (levelKey, inLevel);

		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			return;
		}
		
		if( mLevelProgress.ContainsKey(levelKey) )
		{
			Dictionary <string, System.Object> levelsDict = null;
			try
			{
				levelsDict = mLevelProgress [levelKey] as Dictionary<string, System.Object>;
			}
			catch
			{}
			
			if (levelsDict != null) 
			{
				if(!levelsDict.ContainsKey("skill"))
				{
					levelsDict.Add("skill",  System.Convert.ToInt32(skillLevel));
				}
				else 
				{
					levelsDict["skill"]= (object)System.Convert.ToInt32(skillLevel);
				}
				
			}
			else 
			{
				levelsDict = new Dictionary<string, System.Object>();
				levelsDict.Add("skill", System.Convert.ToInt32(skillLevel));
			}

			mLevelProgress[levelKey] = levelsDict;
		}
		else
		{
			Dictionary <string, System.Object> levelsDict = new Dictionary<string, System.Object>();
			levelsDict.Add("skill", System.Convert.ToInt32(skillLevel));
			mLevelProgress.Add(levelKey, levelsDict);
		}
		
	}
	
	#endregion
	
	#region User Session Data related APIs

	/// <summary>
	/// Adds minutes to the value under key, creating the session map when needed. Readers build the
	/// key with DateTime.ToShortDateString, so callers must use the same format. For example, 12.5
	/// stored plus 3 gives 15.5. The file is written at once.
	/// </summary>
	public void SetUserSessionData( string key , double minutes)
	{
		if (mUserSessionData == null) 
		{
			mUserSessionData = new Dictionary <string , System.Object>();
		}
		
		if (!mUserSessionData.ContainsKey ("session_details")) 
		{
			mUserSessionData.Add ("session_details", null);
		}

		Dictionary <string , System.Object> Details = mUserSessionData ["session_details"] as Dictionary<string , System.Object>; 
		if (Details == null) 
		{
			Details = new Dictionary<string , System.Object>(); 
		}

		if (Details.ContainsKey (key)) 
		{
			double prevValue = System.Convert.ToDouble(Details[key]);
			prevValue += minutes;
			Details[key] = prevValue;
		}
		else
		{
			Details.Add (key, minutes);
		}
		mUserSessionData ["session_details"] = Details;
		SaveSessionData ();
	}

	public System.DateTime GetOldestDateTimeEntryForSessionData()
	{
		System.DateTime retDate = System.DateTime.Now;
		// The time of day is dropped so that comparisons below work in whole days from midnight.
		retDate = new System.DateTime (retDate.Year, retDate.Month, retDate.Day);
		if (mUserSessionData == null) 
		{
			mUserSessionData = new Dictionary <string , System.Object>();
		}
		
		if (!mUserSessionData.ContainsKey ("session_details")) 
		{
			mUserSessionData.Add ("session_details", null);
		}

		Dictionary <string , System.Object> Details = mUserSessionData ["session_details"] as Dictionary<string , System.Object>; 

		if (Details != null) 
		{
			List <string> detailsKeyList = new List <string> (Details.Keys);
			// Only the first key in the map is read, and it is taken as the oldest. It is parsed
			// with the current culture, the same one that wrote it through ToShortDateString.
			System.DateTime d = System.DateTime.Parse (detailsKeyList[0], System.Globalization.CultureInfo.CurrentCulture);

			TimeSpan ts2 = d - retDate;

			// A first key dated today or later leaves the result at today's midnight.
			if(ts2.TotalMinutes < 0.0f)
			{
				retDate = d;
			}
		}

		return retDate;
	}
	
	/// <summary>
	/// The key uses the current culture's short date format, matching the keys SetUserSessionData
	/// is given. It returns 0 minutes when the date is missing, and creates an empty
	/// session_details key when absent.
	/// </summary>
	public double GetUserSessionTimeForDate( System.DateTime date)
	{
		string key = date.ToShortDateString ();
		double minutes = 0;
		if (mUserSessionData == null) 
		{
			mUserSessionData = new Dictionary <string , System.Object>();
		}
		
		if (!mUserSessionData.ContainsKey ("session_details")) 
		{
			mUserSessionData.Add ("session_details", null);
		}

		Dictionary <string , System.Object> Details = mUserSessionData ["session_details"] as Dictionary<string , System.Object>; 
		if (Details == null) 
		{
			Details = new Dictionary<string , System.Object>(); 
		}
		
		if (Details.ContainsKey (key)) 
		{
			minutes = System.Convert.ToDouble(Details[key]);
		}
		
		return minutes;
	}
	
	/// <summary>
	/// Unlike the other session readers, this check does not create any missing keys.
	/// </summary>
	public bool UserSessionTimeExistsForDate( System.DateTime date)
	{
		string key = date.ToShortDateString ();
		bool exists = false;
		if (mUserSessionData != null && mUserSessionData.ContainsKey ("session_details")) 
		{
			Dictionary <string , System.Object> Details = mUserSessionData ["session_details"] as Dictionary<string , System.Object>; 
			if (Details != null) 
			{
				if (Details.ContainsKey (key)) 
				{
					exists = true;
				}
			}
		}

		return exists;
	}

	/// <summary>
	/// Stores an offset per "level_N" in the session data. The first write wins unless overWrite is
	/// true. The file is written only when SaveSessionData next runs.
	/// </summary>
	public void setDDAOffsetForMaxAttempts( int level, int offset, bool overWrite = false )
	{
		string levelKey = string.Format ("level_{0}", level);
		if (mUserSessionData == null) 
		{
			mUserSessionData = new Dictionary <string , System.Object>();
		}
		
		if (!mUserSessionData.ContainsKey ("dda_attempts")) 
		{
			mUserSessionData.Add ("dda_attempts", null);
		}
		
		Dictionary <string , System.Object> levelsDDAAttemptsDetails = null; 
		try
		{
			levelsDDAAttemptsDetails = mUserSessionData["dda_attempts"] as Dictionary<string , System.Object>;
		}
		catch
		{}

		if (levelsDDAAttemptsDetails == null) 
		{
			levelsDDAAttemptsDetails = new Dictionary<string , System.Object>(); 
		}

		if( !levelsDDAAttemptsDetails.ContainsKey( levelKey ) )
		{
			levelsDDAAttemptsDetails.Add( levelKey, offset );
		}
		else if( overWrite )
		{
			levelsDDAAttemptsDetails[levelKey] = offset;
		}

		mUserSessionData ["dda_attempts"] = levelsDDAAttemptsDetails;
	}

	/// <summary>
	/// Returns 0 whenever DDA is disabled in RYConfigManager, whatever offset is stored. Otherwise
	/// it returns the stored offset, or 0 when none is stored.
	/// </summary>
	public int	getDDAOffsetForMaxAttempts( int level )
	{
		int ret = 0;

		if( RYConfigManager.SharedInstance().IsEnableDDA() )
		{
			string levelKey = string.Format ("level_{0}", level);
			if (mUserSessionData == null) 
			{
				mUserSessionData = new Dictionary <string , System.Object>();
			}
			
			if (!mUserSessionData.ContainsKey ("dda_attempts")) 
			{
				mUserSessionData.Add ("dda_attempts", null);
			}
			
			Dictionary <string , System.Object> Details = null; 
			try
			{
				Details = mUserSessionData["dda_attempts"] as Dictionary<string , System.Object>;
			}
			catch
			{}

			if (Details == null) 
			{
				Details = new Dictionary<string , System.Object>(); 
			}
			
			if (Details.ContainsKey (levelKey)) 
			{
				ret = System.Convert.ToInt32(Details[levelKey]);
			}
		}
		return ret;
	}
	

#endregion
	
	#region Any application level configuration is managed through this
	
	/// <summary>
	/// Reads replay_count from the map picked by the special-event flag. A missing key or value is
	/// absorbed by the catch and gives 0.
	/// </summary>
	public int getReplayCount( int inLevel )
	{
		int ret = 0;
		string levelKey = "level_{0}";
		levelKey = string.Format (levelKey, inLevel);

		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			if (m_specialEventLevelProgress != null && m_specialEventLevelProgress.ContainsKey (levelKey)) 
			{
				Dictionary <string, System.Object> levelsDict = m_specialEventLevelProgress [levelKey] as Dictionary<string, System.Object>;
				try
				{
					ret = System.Convert.ToInt32 (levelsDict [kReplayCount]);
				}
				catch
				{}
			}
		}
		else 
		{
			if (mLevelProgress != null && mLevelProgress.ContainsKey (levelKey)) 
			{
				Dictionary <string, System.Object> levelsDict = mLevelProgress [levelKey] as Dictionary<string, System.Object>;
				try
				{
					ret = System.Convert.ToInt32 (levelsDict [kReplayCount]);
				}
				catch
				{}
			}
		}

		return ret;
	}
	/// <summary>
	/// Always reads the special-event map, whatever the screen flag says.
	/// </summary>
	public int getReplayCountForSpecialEvent( int inLevel )
	{
		int ret = 0;
		string levelKey = "level_{0}";
		levelKey = string.Format (levelKey, inLevel);
		if (m_specialEventLevelProgress != null && m_specialEventLevelProgress.ContainsKey (levelKey)) 
		{
			Dictionary <string, System.Object> levelsDict = m_specialEventLevelProgress [levelKey] as Dictionary<string, System.Object>;
			try
			{
				ret = System.Convert.ToInt32 (levelsDict [kReplayCount]);
			}
			catch
			{}
		}
		return ret;
	}

	/// <summary>
	/// Only eIncreaseCapacity has a storage key. Every other item gives an empty string, which
	/// makes incrementUpgradeStepForItem do nothing and getUpgradeStepForItem return 0.
	/// </summary>
	private string getSavedKeyForItem( VirtualPurchaseItems item )
	{
		string savedKey = string.Empty;
		switch (item) 
		{
		case VirtualPurchaseItems.eIncreaseCapacity:
		{
			savedKey = "refill_purchase_count";
			break;
		}
		default:
		{
			savedKey = string.Empty;
			break;
		}
		}
		return savedKey;
	}
	/// <summary>
	/// Adds val to the current step; for example, 2 stored with val 1 stores 3.
	/// </summary>
	public void incrementUpgradeStepForItem( VirtualPurchaseItems item, int val )
	{
		string savedKey = getSavedKeyForItem (item);
		int prevCount = getUpgradeStepForItem (item);
		
		if (savedKey != string.Empty) 
		{
			if (mUserDetails.ContainsKey (savedKey)) 
			{
				mUserDetails[savedKey] = prevCount + val;
			} 
			else 
			{
				mUserDetails.Add(savedKey, (prevCount + val));
			}
		}
	}
	
	public int getUpgradeStepForItem( VirtualPurchaseItems item )
	{
		int retVal = 0;
		
		string savedKey = getSavedKeyForItem (item);
		if (savedKey == string.Empty) 
		{
			return 0;
		}

		try
		{
			retVal = System.Convert.ToInt32 (mUserDetails [savedKey]);
		}
		catch
		{}

		return retVal;
	}
	
	/// <summary>
	/// A level counts as played once it has an entry in the progress map picked by the
	/// special-event flag.
	/// </summary>
	public bool hasAlreadyPlayedLevel( int inLevel )
	{
		bool hasPlayed = false;
		
		string levelKey = "level_{0}";
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN)
		{
			if (m_specialEventLevelProgress != null && m_specialEventLevelProgress.ContainsKey (string.Format (levelKey, inLevel))) 
			{
				hasPlayed = true;
			}
		}
		else if (mLevelProgress != null && mLevelProgress.ContainsKey(string.Format (levelKey, inLevel)))
		{
			hasPlayed = true;
		}
		
		return hasPlayed;
	}
	
	/// <summary>
	/// Records play data only while the replay count is 0 or 1. It merges the current attempt into
	/// any earlier entry, writes the whole map to the userPlayData file, and then sends only this
	/// level's entry to the server. The server reply is only logged.
	/// </summary>
	public void writeUserPlayDataToFile( int level, bool levelCompleted=false)
	{
		int replayCount = getReplayCount (level);
		
		if(replayCount > 1)
			return;
		
		string levelKey = "level_{0}";
		levelKey = string.Format (levelKey, level);
		
		Dictionary <string, System.Object> currentPlayData = getCurrentUserPlayPreference (level , levelCompleted);
		if(mUserPlayData != null)
		{
			if(!mUserPlayData.ContainsKey(levelKey))
			{
				mUserPlayData.Add(levelKey, currentPlayData);
			}
			else
			{
				Dictionary <string, System.Object> prevData = mUserPlayData[levelKey] as Dictionary <string, System.Object>;
				string movesKey = "total_5moves";
				string ingameUsageKey = "ingame_booster_used";
				
				// Purchased moves are summed across attempts, for example 2 earlier and 1 now give
				// 3, while total_attempt takes the current value.
				if(prevData.ContainsKey(movesKey))
				{
					currentPlayData[movesKey] = (System.Convert.ToInt32(currentPlayData[movesKey]) + System.Convert.ToInt32(prevData[movesKey]));
				}
				
				if(prevData.ContainsKey (ingameUsageKey))
				{
					Dictionary <string, System.Object> prevUsageData = prevData[ingameUsageKey] as Dictionary <string, System.Object>;
					Dictionary <string, System.Object> currentUsageData = currentPlayData[ingameUsageKey] as Dictionary <string, System.Object>;
					// Booster usage is summed per type. The merged map is stored only when the
					// earlier usage map was not empty.
					if(currentUsageData == null)
					{
						currentUsageData = new Dictionary<string, object>();
					}
					if(prevUsageData.Count > 0)
					{
						foreach(KeyValuePair <string, System.Object> pair in prevUsageData)
						{
							string type = pair.Key;
							if(currentUsageData.ContainsKey ( type ))
							{
								currentUsageData[type] = System.Convert.ToInt32(currentUsageData[type]) + System.Convert.ToInt32(pair.Value);
							}
							else
							{
								currentUsageData.Add (type, System.Convert.ToInt32(pair.Value));
							}
						}
						currentPlayData[ingameUsageKey] = currentUsageData;
					}
				}

				mUserPlayData[levelKey] = currentPlayData;
			}
		}
		else
		{
			mUserPlayData = new Dictionary<string, System.Object>();
			mUserPlayData.Add(levelKey, currentPlayData);
		}

		byte[] encodedBytes = RYUtilities.GetUTF8EncodedBytes (MiniJSON.Json.Serialize (mUserPlayData));
		RYUtilities.SaveToFile ("userPlayData", encodedBytes, Application.persistentDataPath, true);
		
		Dictionary <string, System.Object> payload = new Dictionary<string, object> ();
		payload.Add (levelKey, currentPlayData);
		RYServerInterface.SharedInstance ().dumpUserPlayDataToServer (payload, (RYServerResponse obj) => {
			if(obj.m_status == Almevia.eResponseStatus.Success)
			{
				RYUtilities.LogText("play data saved in server");
			}
			else
			{
				RYUtilities.LogText("play data NOT saved in server");
			}
		});
	}
	
	/// <summary>
	/// total_attempt is the stored failed attempts plus one. The other two values come from
	/// RYGamePlayer for the attempt being recorded.
	/// </summary>
	private Dictionary <string, System.Object> getCurrentUserPlayPreference( int level, bool levelCompleted)
	{
		Dictionary <string, System.Object> payload = new Dictionary<string, object> ();
		payload.Add ("total_attempt", (getFailedAttemptCountForLevel (level) + 1));
		payload.Add ("total_5moves", RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT);
		payload.Add ("ingame_booster_used", RYGamePlayer.SharedInstance().INGAME_USAGE);
		
		return payload;
	}
	#endregion
	
	#region Special Event User Details
	/// <summary>
	/// Loads only while the field is null, so a second call keeps any changes made in memory since
	/// then.
	/// </summary>
	public void LoadSpecialEventUserDetail()
	{
		if (m_SpecialEventUserDetails == null)
		{
			m_SpecialEventUserDetails = MiniJSON.Json.Deserialize (RYUtilities.LoadFromFile("special_event_user_details")) as Dictionary <string, System.Object>;
			if(m_SpecialEventUserDetails == null)
			{
				m_SpecialEventUserDetails = new Dictionary <string, System.Object>();
			}
		}
	} 
	/// <summary>
	/// Writes a copy of the special-event details to its file. The in-memory map is kept as it is.
	/// </summary>
	public void SaveAndDeleteSpecialEventUserDetail()
	{
		if (m_SpecialEventUserDetails != null) 
		{
			string path = Application.persistentDataPath;
			Dictionary <string, System.Object> current_state = new Dictionary<string, System.Object> (m_SpecialEventUserDetails);
			byte[] encodedBytes = RYUtilities.GetUTF8EncodedBytes( MiniJSON.Json.Serialize( current_state) );
			RYUtilities.SaveToFile( "special_event_user_details", encodedBytes, path, true);
		}
	}  
	#endregion
	
	#region getter related APIs
	/// <summary>
	/// Returns the special-event map on the special-event screen, so GetChefJournalDay and
	/// GetSpendingType see the special-event level count there.
	/// </summary>
	public Dictionary <string, System.Object>	LevelProgress
	{
		get
		{
			if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
			{
				return m_specialEventLevelProgress;
			}
			return mLevelProgress;
		}
	}  
	
	public Dictionary <string, System.Object>	SpecialEventLevelProgress
	{
		get
		{
			return m_specialEventLevelProgress;
		}
	}

	public Dictionary <string, System.Object>	RandomDirectProgress
	{		
		get
		{
			return null;
		}
	}
	
	/// <summary>
	/// Recreates an empty map if a data split or a sync has left the field null.
	/// </summary>
	public Dictionary <string, System.Object>	AchievementProgress
	{
		get
		{
			if (mAchievementProgress == null) 
			{
				mAchievementProgress = new Dictionary<string, object>();
			}
			return mAchievementProgress;
		}
	}

	/// <summary>
	/// Returns the live map for the current screen, either normal or special-event details.
	/// </summary>
	public Dictionary <string, System.Object>	UserProgress
	{
		get
		{
			if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
			{
				return mUserDetails;
			}
			return m_SpecialEventUserDetails;
		}
	}  
	
	public Dictionary <string, System.Object>	CrucialUserProgress
	{
		get
		{
			return mCrucialUserProgress;
		}
	}  

	public Dictionary <string, System.Object>	SpecialEventUserProgress
	{
		get
		{
			return m_SpecialEventUserDetails;
		}
	}
	
	public Dictionary <string, System.Object>	UpgradeCardProgress
	{
		get
		{
			return null;
		}
	}
#endregion
	
	#region User Set vairables caching Related APIs
	/// <summary>
	/// Resets an existing chef entry to evolve level 1 and upgrade level 0 in the map for the
	/// current screen. A chef with no entry is left without one, but the map, possibly a new empty
	/// one, is still written back.
	/// </summary>
	public void ResetChefUpgrade( ChefType inChef )
	{
		RYUtilities.LogText ("Removing Chef Upgrade:" + ((int)inChef).ToString ());
		string inChefKeyType = ((int)inChef).ToString ();
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			Dictionary <string, System.Object> lChefUpgradeInfo = (m_SpecialEventUserDetails.ContainsKey ("chef_upgrades")) ? (m_SpecialEventUserDetails ["chef_upgrades"] as Dictionary <string, System.Object>) : null;
			lChefUpgradeInfo = (lChefUpgradeInfo != null) ? lChefUpgradeInfo : (new Dictionary <string, System.Object> ());
			if (lChefUpgradeInfo.ContainsKey (inChefKeyType)) 
			{
				Dictionary <string, System.Object> lCurChefInfo = new Dictionary<string, System.Object>();
				lCurChefInfo.Add ("evolve_level", 1);
				lCurChefInfo.Add ("upgrade_level", 0);
				lChefUpgradeInfo [inChefKeyType] = lCurChefInfo;
			}
			m_SpecialEventUserDetails ["chef_upgrades"] = lChefUpgradeInfo;
		} 
		else 
		{
			Dictionary <string, System.Object> lChefUpgradeInfo = (mCrucialUserProgress.ContainsKey ("chef_upgrades")) ? (mCrucialUserProgress ["chef_upgrades"] as Dictionary <string, System.Object>) : null;
			lChefUpgradeInfo = (lChefUpgradeInfo != null) ? lChefUpgradeInfo : (new Dictionary <string, System.Object> ());
			if (lChefUpgradeInfo.ContainsKey (inChefKeyType)) 
			{
				Dictionary <string, System.Object> lCurChefInfo = new Dictionary<string, System.Object>();
				lCurChefInfo.Add ("evolve_level", 1);
				lCurChefInfo.Add ("upgrade_level", 0);
				lChefUpgradeInfo [inChefKeyType] = lCurChefInfo;
			}
			mCrucialUserProgress ["chef_upgrades"] = lChefUpgradeInfo;
		}
	}

	/// <summary>
	/// Reads annoucement_info, then the id's entry, then "liked", and returns false at any missing
	/// layer.
	/// </summary>
	public bool isUserLikedAnnoucementId(ushort id)
	{
		bool isLiked = false;

		string idStr = id.ToString();

		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary <string, System.Object> annoInfo = mUserDetails ["annoucement_info"] as Dictionary <string, System.Object>;
			
			if (annoInfo != null)
			{
				if(annoInfo.ContainsKey(idStr))
				{
					Dictionary <string, System.Object> dataDict = annoInfo[idStr] as Dictionary <string, System.Object>;
					if(dataDict != null && dataDict.ContainsKey("liked"))
					{
						isLiked = System.Convert.ToBoolean(dataDict["liked"]);
					}
				}
			}
		}

		return isLiked;
	}

	/// <summary>
	/// Collects ids the user liked whose entries do not yet have server_updated set to true. Keys
	/// are stored as text and parsed back to ushort.
	/// </summary>
	public List<ushort> GetAnnoucementIdsToSendToServer()
	{
		List<ushort> retVal = new List<ushort>();
		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary <string, System.Object> annoInfo = mUserDetails ["annoucement_info"] as Dictionary <string, System.Object>;
			
			if (annoInfo != null && annoInfo.Count > 0)
			{
				List <string> allKeys = new List<string> (annoInfo.Keys);
				for(int i = 0; i< allKeys.Count; i++)
				{
					Dictionary <string, System.Object> dataDict = annoInfo[allKeys[i]] as Dictionary <string, System.Object>;
					if(dataDict != null)
					{
						if(dataDict.ContainsKey("server_updated"))
						{
							bool isUpdated = System.Convert.ToBoolean(dataDict["server_updated"]);
							if(!isUpdated)
							{
								if(isUserLikedAnnoucementId (System.Convert.ToUInt16(allKeys[i])))
								{
									retVal.Add (System.Convert.ToUInt16(allKeys[i]));
								}
							}
						}
						else
						{
							if(isUserLikedAnnoucementId (System.Convert.ToUInt16(allKeys[i])))
							{
								retVal.Add (System.Convert.ToUInt16(allKeys[i]));
							}
						}
					}
				}
			}
		}

		return retVal;
	}

	/// <summary>
	/// Sets server_updated on every stored announcement entry, liked or not, so the next
	/// GetAnnoucementIdsToSendToServer skips them all.
	/// </summary>
	public void AnnoucementIdsUpdatedInServer()
	{
		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary <string, System.Object> annoInfo = mUserDetails ["annoucement_info"] as Dictionary <string, System.Object>;
			
			if (annoInfo != null)
			{
				List <string> allKeys = new List<string> (annoInfo.Keys);
				for(int i = 0; i< allKeys.Count; i++)
				{
					string idStr = allKeys[i];
					//set the server update flag
					Dictionary <string, System.Object> dataDict = annoInfo[idStr] as Dictionary <string, System.Object>;
					if(dataDict != null)
					{
						dataDict ["server_updated"] = true;
					}
					annoInfo[idStr] = dataDict;
				}
			}
			mUserDetails ["annoucement_info"] = annoInfo;
		}
	}

	/// <summary>
	/// Stored ids may be ushort values added during this run or boxed numbers loaded from JSON;
	/// ToUInt16 handles both.
	/// </summary>
	public List<ushort> GetListOfViewedAnnouncementIds()
	{
		List<ushort> savedIds = new List<ushort>();
		if(mUserDetails != null && mUserDetails.ContainsKey("view_anc_ids"))
		{
			List<System.Object> locAncIds = mUserDetails["view_anc_ids"] as List<System.Object>;
			if(locAncIds != null)
			{
				for(int i=0;i<locAncIds.Count;i++)
				{
					ushort tempVal = System.Convert.ToUInt16(locAncIds[i]);
					savedIds.Add (tempVal);
				}
			}
		}
		return savedIds;
	}

	/// <summary>
	/// Appends only ids that are not already stored, using a linear search. When the stored value
	/// is not a list, the ids are copied into a new list first, so the search then finds them all.
	/// </summary>
	public void AddViewedAnnouncementIds(List<ushort> ids)
	{
		if(ids != null)
		{
			if(mUserDetails != null && mUserDetails.ContainsKey("view_anc_ids"))
			{
				List<System.Object> locAncIds = mUserDetails["view_anc_ids"] as List<System.Object>;
				if(locAncIds == null)
				{
					locAncIds = new List<System.Object>();
					for(int j=0;j<ids.Count;j++)
					{
						locAncIds.Add (ids[j]);
					}
				}

				for(int i =0;i<ids.Count;i++)
				{
					ushort val = ids[i];
					bool found = false;
					for(int j=0;j<locAncIds.Count;j++)
					{
						ushort tempVal = System.Convert.ToUInt16(locAncIds[j]);
						if(tempVal == val)
						{
							found = true;
							break;
						}
					}

					if(!found)
					{
						locAncIds.Add (val);
					}
				}
				mUserDetails["view_anc_ids"] = locAncIds;
			}
			else
			{
				List<System.Object> locAncIds = new List<System.Object>();
				for(int j=0;j<ids.Count;j++)
				{
					locAncIds.Add (ids[j]);
				}
				mUserDetails.Add ("view_anc_ids", locAncIds);
			}
		}
	}

	/// <summary>
	/// Sets liked for the id and returns true when it had to create the id's entry. The constructor
	/// always creates the annoucement_info key, so the branch that builds a new map covers its null
	/// placeholder.
	/// </summary>
	public bool SetUserReactionForAnnoucementId(ushort id, bool like)
	{
		bool setFirstTimePlayFlag = false;

		string idStr = id.ToString();
		
		if(mUserDetails != null && mUserDetails.ContainsKey("annoucement_info"))
		{
			Dictionary <string, System.Object> annoInfo = mUserDetails ["annoucement_info"] as Dictionary <string, System.Object>;
			
			if (annoInfo != null)
			{
				if(annoInfo.ContainsKey(idStr))
				{
					Dictionary <string, System.Object> dataDict = annoInfo[idStr] as Dictionary <string, System.Object>;
					if(dataDict != null)
					{
						dataDict["liked"] = like;
					}
					else
					{
						//very rare issue but still
						dataDict = new Dictionary <string, System.Object>();
						dataDict.Add("liked", like);
						setFirstTimePlayFlag = true;
					}
					annoInfo[idStr] = dataDict;
				}
				else
				{
					Dictionary <string, System.Object> dataDict = new Dictionary <string, System.Object>();
					dataDict.Add("liked", like);
					annoInfo.Add (idStr, dataDict);
					setFirstTimePlayFlag = true;
				}
			}
			else 
			{
				annoInfo = new Dictionary<string, System.Object>();
				Dictionary <string, System.Object> dataDict = new Dictionary <string, System.Object>();
				dataDict.Add("liked", like);
				annoInfo.Add (idStr, dataDict);
				setFirstTimePlayFlag = true;
			}

			mUserDetails ["annoucement_info"] = annoInfo;
		}

		return setFirstTimePlayFlag;
	}

	/// <summary>
	/// Does nothing on the special-event screen. For a chef that already has an entry, normal calls
	/// only move levels up. A progress-UI call sets the levels directly, clamped at 0 and 1. A chef
	/// without an entry stores the given values unclamped.
	/// </summary>
	public void SaveChefUpgradeLevel( ChefType inChef, int inUpgradeLevel, int inEvolveLevel, bool fromProgressUI = false )
	{
		RYUtilities.LogText ("Upgrading Chef :" + ((int)inChef).ToString ());
		string inChefKeyType = ((int)inChef).ToString ();
		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN) 
		{

		} 
		else 
		{
			Dictionary <string, System.Object> lChefUpgradeInfo = (mCrucialUserProgress.ContainsKey ("chef_upgrades")) ? (mCrucialUserProgress ["chef_upgrades"] as Dictionary <string, System.Object>) : null;
			lChefUpgradeInfo = (lChefUpgradeInfo != null) ? lChefUpgradeInfo : (new Dictionary <string, System.Object> ());
			if (lChefUpgradeInfo.ContainsKey (inChefKeyType)) 
			{
				Dictionary <string, System.Object> lCurChefInfo = lChefUpgradeInfo [inChefKeyType] as Dictionary <string, System.Object>;
				
				int curEvolutionLevel = 1;
				
				if (lCurChefInfo.ContainsKey ("evolve_level"))
					curEvolutionLevel = System.Convert.ToInt32 (lCurChefInfo ["evolve_level"]);
				
				int curUpgradeLevel = 0;
				
				if (lCurChefInfo.ContainsKey ("upgrade_level"))
					curUpgradeLevel = System.Convert.ToInt32 (lCurChefInfo ["upgrade_level"]);

				if(!fromProgressUI)
				{
					// Normal calls only raise levels. From stored evolve 2 and upgrade 4, a call
					// with upgrade 1 and evolve 3 gives evolve 3 and upgrade 0. A call with
					// upgrade 2 and evolve 2 keeps upgrade 4.
					if (inEvolveLevel > curEvolutionLevel) 
					{
						curUpgradeLevel = 0;
					} 
					else 
					{
						curUpgradeLevel = (inUpgradeLevel > curUpgradeLevel) ? inUpgradeLevel : curUpgradeLevel;
					}
					
					curEvolutionLevel = (inEvolveLevel < curEvolutionLevel) ? curEvolutionLevel : inEvolveLevel;
				}
				else
				{
					curUpgradeLevel = (inUpgradeLevel <= -1)?0:inUpgradeLevel;
					//Evolution level can't be below 1
					curEvolutionLevel = (inEvolveLevel <= 0)?1:inEvolveLevel;
				}
				
				lCurChefInfo ["upgrade_level"] = curUpgradeLevel;
				lCurChefInfo ["evolve_level"] = curEvolutionLevel;
				
				lChefUpgradeInfo [inChefKeyType as string] = lCurChefInfo;
			} 
			else 
			{
				Dictionary <string, System.Object> chefValues = new Dictionary<string, System.Object>();
				chefValues.Add ("evolve_level", inEvolveLevel);
				chefValues.Add ("upgrade_level", inUpgradeLevel);
				lChefUpgradeInfo [inChefKeyType as string] = chefValues;
			}
			mCrucialUserProgress ["chef_upgrades"] = lChefUpgradeInfo;
		}

	}


	/// <summary>
	/// Returns 0 on the special-event screen and for chefs with no entry.
	/// </summary>
	public int GetChefUpgradeLevel( ChefType inChef )
	{
		int curUpgradeLevel = 0;
		string inChefKeyType = ((int)inChef).ToString ();
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			curUpgradeLevel = 0;
		}
		else 
		{
			Dictionary <string, System.Object> lChefUpgradeInfo = (mCrucialUserProgress.ContainsKey ("chef_upgrades")) ? (mCrucialUserProgress ["chef_upgrades"] as Dictionary <string, System.Object>) : null;
			lChefUpgradeInfo = (lChefUpgradeInfo != null) ? lChefUpgradeInfo : (new Dictionary <string, System.Object> ());
			if (lChefUpgradeInfo.ContainsKey (inChefKeyType)) 
			{
				Dictionary <string, System.Object> lCurChefInfo = lChefUpgradeInfo [inChefKeyType] as Dictionary <string, System.Object>;
				
				int lUpgradeLevel = System.Convert.ToInt32 (lCurChefInfo ["upgrade_level"]);
				curUpgradeLevel = lUpgradeLevel;
			}
		}

		return curUpgradeLevel;
	}



	/// <summary>
	/// On the special-event screen the level comes from RYSpecialEventDetailManager. Otherwise it
	/// is read from crucial progress, defaulting to 1 for chefs with no entry.
	/// </summary>
	public int GetChefEvolveLevel( ChefType inChef )
	{
		int curEvolutionLevel = 1;
		string inChefKeyType = ((int)inChef).ToString ();
		if (RYSpecialEventManager.SharedInstance ().IS_SPECIAL_EVENT_SCREEN) 
		{
			curEvolutionLevel = RYSpecialEventDetailManager.SharedInstance().GetChefLevel(inChef);
		}
		else
		{
			Dictionary <string, System.Object> lChefUpgradeInfo = (mCrucialUserProgress.ContainsKey ("chef_upgrades")) ? (mCrucialUserProgress ["chef_upgrades"] as Dictionary <string, System.Object>) : null;
			lChefUpgradeInfo = (lChefUpgradeInfo != null) ? lChefUpgradeInfo : (new Dictionary <string, System.Object> ());
			if (lChefUpgradeInfo.ContainsKey (inChefKeyType)) 
			{
				Dictionary <string, System.Object> lCurChefInfo = lChefUpgradeInfo [inChefKeyType] as Dictionary <string, System.Object>;
				
				int lEvolveLevel = System.Convert.ToInt32 (lCurChefInfo ["evolve_level"]);
				curEvolutionLevel = lEvolveLevel;
			}
		}
		return curEvolutionLevel;
	}

	/// <summary>
	/// Returns the next step as [evolve, upgrade]. At the configured maximum upgrade it rolls over
	/// to the next evolve with upgrade 0, but evolve stays at most 5. For example, evolve 2 at the
	/// maximum gives [3, 0], and evolve 5 at the maximum gives [5, 0].
	/// </summary>
	public List<int> GetChefNextUpgradeLevel ( ChefType inType )
	{
		List <int> retVal = new List<int>();

		int evolveLevel = GetChefEvolveLevel (inType);
		int upgradeLevel = GetChefUpgradeLevel (inType);

		int maxLevel = RYConfigManager.SharedInstance ().GetMaxUpgradeLevelByEvolveLevel (evolveLevel);

		if (upgradeLevel >= maxLevel) 
		{
			upgradeLevel = 0;
			evolveLevel += 1;
			if(evolveLevel > 5)
			{
				evolveLevel -=1;
			}
		}
		else
		{
			upgradeLevel += 1;
		}
		retVal.Add (evolveLevel);
		retVal.Add (upgradeLevel);
		return retVal;
	}

	/// <summary>
	/// Applies the same step once more on top of GetChefNextUpgradeLevel. For example, evolve 2
	/// upgrade 4 with a maximum of 5 gives next [2, 5], and this then gives [3, 0].
	/// </summary>
	public List<int> GetChefOnePlusdNextUpgradeLevel ( ChefType inType )
	{
		List <int> retVal = new List<int>();
		List<int> level = GetChefNextUpgradeLevel (inType);
		int evolveLevel = level [0];
		int upgradeLevel = level [1];
		
		int maxLevel = RYConfigManager.SharedInstance ().GetMaxUpgradeLevelByEvolveLevel (evolveLevel);
		
		if (upgradeLevel >= maxLevel) 
		{
			upgradeLevel = 0;
			evolveLevel += 1;
			if(evolveLevel > 5)
			{
				evolveLevel -=1;
			}
		}
		else
		{
			upgradeLevel += 1;
		}
		retVal.Add (evolveLevel);
		retVal.Add (upgradeLevel);
		return retVal;
	}

	public void SetUserVirtualItemBalance( VirtualPurchaseItems inType, long inAmount )
	{
		string lCurrStr;
		// Balances are keyed by the enum's integer value as text, for example "3".
		lCurrStr = ((int)inType).ToString ();
		
		Dictionary <string, System.Object> lVirtualItemInfo = (mCrucialUserProgress.ContainsKey ("virtual_item_balance")) ? (mCrucialUserProgress ["virtual_item_balance"] as Dictionary <string, System.Object>) : null;
		lVirtualItemInfo = (lVirtualItemInfo != null) ? lVirtualItemInfo : (new Dictionary <string, System.Object> ());
		if (lVirtualItemInfo.ContainsKey (lCurrStr)) 
		{
			lVirtualItemInfo [lCurrStr as string] = inAmount;
		}
		else 
		{
			lVirtualItemInfo [lCurrStr as string] = RYConfigManager.SharedInstance().GetDefaultVirtualItem(inType);
		}
		
		mCrucialUserProgress ["virtual_item_balance"] = lVirtualItemInfo;
	}
	
	public void SetUserVirtualItemUsed( VirtualPurchaseItems inType, long inAmount)
	{
		string lCurrStr;
		lCurrStr = ((int)inType).ToString ();
		
		Dictionary <string, System.Object> lVirtualItemInfo = (mUserDetails.ContainsKey ("virtual_item_used")) ? (mUserDetails ["virtual_item_used"] as Dictionary <string, System.Object>) : null;
		lVirtualItemInfo = (lVirtualItemInfo != null) ? lVirtualItemInfo : (new Dictionary <string, System.Object> ());
		if (lVirtualItemInfo.ContainsKey (lCurrStr)) 
		{
			Dictionary <string, System.Object> isunnecessary = lVirtualItemInfo;
			lVirtualItemInfo [lCurrStr as string] = (System.Convert.ToInt64 (isunnecessary [lCurrStr as string]) - inAmount);
		}
		else 
		{
			lVirtualItemInfo [lCurrStr as string] = inAmount;
		}
		
		mUserDetails ["virtual_item_used"] = lVirtualItemInfo;		
	}
	
	/// <summary>
	/// Indexes the balance key without ContainsKey, which depends on the constructor placeholder or
	/// a data split having created it. An item with no balance is seeded from RYConfigManager's
	/// default and stored.
	/// </summary>
	public long GetUserBalance( VirtualPurchaseItems inType )
	{
		long lRetVal = 0;
		string lCurrStr;
		lCurrStr = ((int)inType).ToString ();
		
		Dictionary <string, System.Object> lVirtualItemInfo = (mCrucialUserProgress[kUserVirtualItemBalanceKey] as Dictionary <string, System.Object>);
		lVirtualItemInfo = (lVirtualItemInfo != null) ? lVirtualItemInfo : (new Dictionary <string, System.Object> ());
		if (lVirtualItemInfo.ContainsKey (lCurrStr)) 
		{
			lRetVal = System.Convert.ToInt64 (lVirtualItemInfo [lCurrStr as string]);
		} 
		else 
		{
			lRetVal = RYConfigManager.SharedInstance ().GetDefaultVirtualItem (inType);
			SetUserVirtualItemBalance (inType, lRetVal);
		}
		
		return lRetVal;
	}
	
	/// <summary>
	/// An item with no entry reads as 0, and SetUserVirtualItemUsed is called with 0 for it.
	/// </summary>
	public long GetUserVirtualItemUsed( VirtualPurchaseItems inType )
	{
		long lRetVal = 0;
		string lCurrStr;
		lCurrStr = ((int)inType).ToString ();
		
		Dictionary <string, System.Object> lVirtualItemInfo = (mUserDetails.ContainsKey ("virtual_item_used")) ? (mUserDetails [kUserVirtualItemUsedKey] as Dictionary <string, System.Object>) : null;
		lVirtualItemInfo = (lVirtualItemInfo != null) ? lVirtualItemInfo : (new Dictionary <string, System.Object> ());
		if (lVirtualItemInfo.ContainsKey (lCurrStr)) 
		{
			lRetVal = System.Convert.ToInt64 (lVirtualItemInfo [lCurrStr as string]);
		} 
		else 
		{
			lRetVal = 0;
			SetUserVirtualItemUsed (inType, lRetVal);
		}
		
		return lRetVal;
	}

	/// <summary>
	/// Lowers the free spin count to the configured eFreeTrails value when it is above it. For
	/// example, configured 3 and current 5 give 3, while a current 2 is set to 2 again.
	/// </summary>
	public void resetFreeButtonCountForScbscriptions()
	{
		int originalCount = System.Convert.ToInt32 (RYConfigManager.SharedInstance ().GetIngredientsForSpinWheel (SpinWheelConfig.eFreeTrails));
		int currentCount = SharedInstance().GetFreeSpinCount();
		if((currentCount - originalCount) > 0)
		{
			Debug.Log(originalCount + "SetFreeSpinCount value");
			SharedInstance().SetFreeSpinCount (originalCount);
		}
		else if((currentCount - originalCount) <= 0)
		{
			Debug.Log(currentCount + "SetFreeSpinCount");
			SharedInstance().SetFreeSpinCount (currentCount);
		}

	}

	/// <summary>
	/// The try/catch absorbs a missing booster key. The constructor's null placeholder and unknown
	/// items both give a count of 0.
	/// </summary>
	public int GetUserInGameBoosterCount( VirtualPurchaseItems item )
	{
		int count = 0;
		string itemStr = ((int)item).ToString ();
		
		Dictionary <string, System.Object> boosterInfo = null;
		try
		{
			boosterInfo = (mUserDetails["inGameBoosterBalance"] as Dictionary <string, System.Object>);
		}
		catch
		{}

		boosterInfo = (boosterInfo != null) ? boosterInfo : (new Dictionary <string, System.Object> ());
		if (boosterInfo.ContainsKey (itemStr)) 
		{
			count = System.Convert.ToInt32 (boosterInfo [itemStr as string]);
		}

		return count;
	}

	/// <summary>
	/// Sums the four in-game boosters that SetUserInGameBoosterCount accepts.
	/// </summary>
	public int GetTotalBoosterCount( )
	{
		int count = 0;
		count += GetUserInGameBoosterCount (VirtualPurchaseItems.eSmasher);
		count += GetUserInGameBoosterCount (VirtualPurchaseItems.eSwapper);
		count += GetUserInGameBoosterCount (VirtualPurchaseItems.eColorBomb);
		count += GetUserInGameBoosterCount (VirtualPurchaseItems.eMagicWand);
		return count;
	}

	public void SetUserInGameBoosterCount( VirtualPurchaseItems inType, int inAmount, bool writeImmediate = true)
	{
		// Only these four booster types are stored; calls for any other item are ignored.
		List <VirtualPurchaseItems> types = new List<VirtualPurchaseItems>() {VirtualPurchaseItems.eColorBomb, VirtualPurchaseItems.eSmasher, VirtualPurchaseItems.eSwapper, VirtualPurchaseItems.eMagicWand};
		if (types.Contains (inType)) 
		{
			string lCurrStr;
			lCurrStr = ((int)inType).ToString ();
			
			Dictionary <string, System.Object> boosterInfo = !mUserDetails.ContainsKey ("inGameBoosterBalance")
				? null : (mUserDetails ["inGameBoosterBalance"] as Dictionary <string, System.Object>);
			
			boosterInfo = boosterInfo != null ? boosterInfo : (new Dictionary <string, System.Object> ());
			if (boosterInfo.ContainsKey (lCurrStr)) 
			{
				boosterInfo [lCurrStr as string] = inAmount;
			}
			else 
			{
				boosterInfo.Add(lCurrStr as string, inAmount);
			}
			
			mUserDetails ["inGameBoosterBalance"] = boosterInfo;
		}
	}
	
	/// <summary>
	/// Stores a currency balance and then fires the currency-changed event with inAmount. It also
	/// raises analytics when stars drop below the common chef box cost or gold bars reach exactly
	/// 0.
	/// </summary>
	public void SetUserBalance(CurrencyType inType, long inAmount, bool writeImmediate = true)
	{
		string lCurrStr;
		lCurrStr = ((int)inType).ToString ();
		
		Dictionary <string, System.Object> lVirtualItemInfo = (!mCrucialUserProgress.ContainsKey (kUserCreditBalanceKey)
		                                                       ? null : (mCrucialUserProgress [kUserCreditBalanceKey] as Dictionary <string, System.Object>));
		lVirtualItemInfo = lVirtualItemInfo != null ? lVirtualItemInfo : (new Dictionary <string, System.Object> ());
		if (lVirtualItemInfo.ContainsKey (lCurrStr)) 
		{
			lVirtualItemInfo [lCurrStr as string] = inAmount;
		}
		else 
		{
			lVirtualItemInfo[lCurrStr as string] =  RYConfigManager.SharedInstance().GetCurrencyDefault(inType);
		}
		
		mCrucialUserProgress ["credit_balance"] = lVirtualItemInfo;
		
		switch (inType) 
		{
		case CurrencyType.eStars:
		{
			GameEventManager.Instance.onUpdateStarsCurrency(inAmount);
			// The entry was just written, so GetUserBalance finds it and does not call back into
			// this method.
			if(GetUserBalance (CurrencyType.eStars) < RYConfigManager.SharedInstance().GetChefboxCost(ChefBoxes.eCommonChefBox))
			{
				RYAnalyticsEventManager.SharedInstance().OutOfStars();
				SharedInstance().AddGamePlayThrough("29");
			}
			break;
		}
		case CurrencyType.eGoldBars:
		{
			GameEventManager.Instance.onUpdateGoldCurrency(inAmount);
			if(GetUserBalance (CurrencyType.eGoldBars) == 0)
			{
				RYAnalyticsEventManager.SharedInstance().OutOfGoldBars();
				SharedInstance().AddGamePlayThrough("30");
			}
			break;
		}
		}
	}
	
	/// <summary>
	/// Adds inAmount to a running total kept per currency, for example 50 stored plus 20 gives 70.
	/// Any type other than stars uses the gold key.
	/// </summary>
	public void SetUserCreditThroughLogic( CurrencyType inType, int inAmount, bool writeImmediate = true)
	{
		string key = kCreditedGoldThroughLogicKey;
		switch (inType) 
		{
		case CurrencyType.eGoldBars:
		{
			key = kCreditedGoldThroughLogicKey;
			break;
		}
		case CurrencyType.eStars:
		{
			key = kCreditedStarThroughLogicKey;
			break;
		}
		}
		
		if (mUserDetails.ContainsKey (key)) 
		{
			int val = System.Convert.ToInt32(mUserDetails[key]);
			val += inAmount;
			mUserDetails[key] = val;
		}
		else 
		{
			mUserDetails.Add(key, inAmount);
		}
	}
	
	public int getUserCreditThroughLogic( CurrencyType inType )
	{
		int retVal = 0;
		string key = kCreditedGoldThroughLogicKey;
		switch (inType) 
		{
		case CurrencyType.eGoldBars:
		{
			key = kCreditedGoldThroughLogicKey;
			break;
		}
		case CurrencyType.eStars:
		{
			key = kCreditedStarThroughLogicKey;
			break;
		}
		}
		
		if (mUserDetails.ContainsKey (key)) 
		{
			retVal = System.Convert.ToInt32(mUserDetails[key]);
		}
		
		return retVal;
	}

	/// <summary>
	/// Sets the tutorial's flag. When the last tutorial of the current level is complete in every
	/// UI state that has one, the level's tutorial_complete flag is set as well.
	/// </summary>
	public void SetTutorialProgress( int inTutId, bool status = true )
	{
		Dictionary <string, System.Object> lTutorialProgressInfo = (!mUserDetails.ContainsKey(kUserTutorialProgressKey)
		                                                            ? null : (mUserDetails [kUserTutorialProgressKey] as Dictionary <string, System.Object>));
		lTutorialProgressInfo = lTutorialProgressInfo != null ? lTutorialProgressInfo : (new Dictionary <string, System.Object> ());
		
		string lCurTutStr = inTutId.ToString ();
		if (lTutorialProgressInfo.ContainsKey (lCurTutStr)) 
		{
			lTutorialProgressInfo [lCurTutStr] = status;
		}
		else 
		{
			lTutorialProgressInfo [lCurTutStr] = status;
		}
		
		mUserDetails [kUserTutorialProgressKey] = lTutorialProgressInfo;
		
		
		if( HasCompletedAllTutorialsForLevelInAllUI() )
		{
			updateTutorialCompletionForLevel (RYGamePlayer.SharedInstance().CURRENT_LEVEL, true);
		}
	}

	/// <summary>
	/// True only when at least one UI state has a last tutorial for the current level, that is an
	/// id other than -1, and every such tutorial is complete. A level with no tutorials gives
	/// false.
	/// </summary>
	bool	HasCompletedAllTutorialsForLevelInAllUI()
	{
		bool	retVal = false;

		foreach (UserInterfaceStates ui in Enum.GetValues(typeof(UserInterfaceStates))) 
		{
			int lastTutOfLevelInState = RYTutorialDetailsManager.SharedInstance ().GetLastTutorialIdForLevel (RYGamePlayer.SharedInstance ().CURRENT_LEVEL, ui);
			if (lastTutOfLevelInState != -1) 
			{
				if (HasCompletedTutorial (lastTutOfLevelInState)) 
				{
					retVal = true;
				} 
				else 
				{
					retVal = false;
					break;
				}
			}
		}

		return retVal;
	}

#region Booster purchase related API
	public bool isBoosterUnlocked( VirtualPurchaseItems item )
	{
		bool retVal = false;
		int unlockLevel =  System.Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(item, VirtualItemsParam.eUnlockLevel));
		// Unlocked once the number of saved levels reaches the unlock level minus one. For an
		// unlock level of 5, four saved levels suffice. It always counts the normal level map.
		retVal = mLevelProgress.Count >= (unlockLevel - 1);			
		return retVal;
	}

	public int GetBoosterUnLockLevel( VirtualPurchaseItems item )
	{
		return System.Convert.ToInt32(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(item, VirtualItemsParam.eUnlockLevel));
	}
#endregion
	/// <summary>
	/// The stored value is cast directly to bool. A missing tutorial reads as not completed.
	/// </summary>
	public bool HasCompletedTutorial(int inTutId)
	{
		bool retVal = false;
		Dictionary <string, System.Object> lTutorialProgressInfo = (!mUserDetails.ContainsKey(kUserTutorialProgressKey)
		                                                            ? null : (mUserDetails [kUserTutorialProgressKey] as Dictionary <string, System.Object>));
		lTutorialProgressInfo = lTutorialProgressInfo != null ? lTutorialProgressInfo : (new Dictionary <string, System.Object> ());
		
		string lCurTutStr = inTutId.ToString ();
		if (lTutorialProgressInfo != null && lTutorialProgressInfo.ContainsKey (lCurTutStr)) 
		{
			retVal = (bool)lTutorialProgressInfo[lCurTutStr];
		}
		else 
		{
			retVal = false;
		}
		return retVal;
	}
	
	/// <summary>
	/// A missing currency is seeded with the configured default through SetUserBalance, which also
	/// fires the currency events for it.
	/// </summary>
	public long GetUserBalance( CurrencyType inType )
	{
		long lRetval = 0;
		string lCurrStr;
		lCurrStr = ((int)inType).ToString();

		Dictionary <string , System.Object> lVirtualItemInfo = ((mCrucialUserProgress != null && mCrucialUserProgress.ContainsKey(kUserCreditBalanceKey))?(mCrucialUserProgress[kUserCreditBalanceKey] as Dictionary <string , System.Object>):null);
		lVirtualItemInfo = (lVirtualItemInfo != null)?lVirtualItemInfo:(new Dictionary <string , System.Object>());
		if( lVirtualItemInfo.ContainsKey(lCurrStr) )
		{
			lRetval = System.Convert.ToInt64( lVirtualItemInfo[ lCurrStr as string ] );
		}
		else
		{
			lRetval = RYConfigManager.SharedInstance().GetCurrencyDefault(inType);
			SetUserBalance(inType, lRetval);
		}
		return lRetval;
	}
	
#endregion
	
	#region Private APIs
	#region Spin Wheel Related Code
	public int getChefBoxOpenedCount(ChefBoxes boxId)
	{
		int retVal = 0;
		string boxIdStr = ((int)boxId).ToString ();
		
		// Reads chef_boxes_count, then the box id as text, then "count", and returns 0 when the
		// outer key or the box entry is missing.
		if( mUserDetails.ContainsKey("chef_boxes_count") )
		{
			Dictionary <string, System.Object> data = mUserDetails ["chef_boxes_count"] as Dictionary <string, System.Object>;
			if (data.ContainsKey (boxIdStr)) 
			{
				Dictionary <string, System.Object> openCount = data [boxIdStr] as Dictionary <string, System.Object>;
				retVal = System.Convert.ToInt32 (openCount ["count"]);
			}
		}

		return retVal;
	}
	#endregion

#region PayGate related funcstions
	/// <summary>
	/// A gate counts as unlocked when its level is in the paygates list.
	/// </summary>
	public bool isPayGateUnlocked(int level)
	{
		bool retVal = false;
		if (mUserDetails.ContainsKey ("paygates")) 
		{
			List<System.Object> payGates = mUserDetails ["paygates"] as List<System.Object>;
			if (payGates != null) 
			{
				for (int i = 0; i < payGates.Count; i++) 
				{
					int payGateLevel = System.Convert.ToInt32(payGates[i]);
					if(payGateLevel == level)
					{
						retVal = true;
						break;
					}
				}
			}
		} 

		// This extra check here is required if user reverts to a version which does not save any data that this pay gate level has been unlocked.
		// If save is correct, thi extra check wont be required, but for current users, it will have to thus remain .
		if (!retVal) 
		{
			// For example, checking level 20 with 20 saved levels returns true and adds 20 to the
			// list.
			if(mLevelProgress.Count >= level)
			{
				saveUnlockedPayGate(level);
				retVal = true;
			}

		}

		return retVal;
	}

	/// <summary>
	/// Adds the level only if it is not already present. Values are compared after Convert, since
	/// loaded entries are boxed numbers.
	/// </summary>
	public void saveUnlockedPayGate(int level)
	{
		if (mUserDetails.ContainsKey ("paygates")) 
		{
			List<System.Object> payGates = mUserDetails ["paygates"] as List<System.Object>;
			if (payGates == null) 
			{
				payGates = new List<System.Object>();
			}

			bool foundAlready = payGates.Exists(delegate(System.Object a) {
				int temp = System.Convert.ToInt32(a);
				if(temp == level)
				{
					return true;
				}
				return false;
			});
			if (!foundAlready) 
			{
				payGates.Add (level);
			}

			mUserDetails["paygates"] = payGates;
		}
		else
		{
			List<System.Object> payGates = new List<System.Object>();
			payGates.Add (level);
			mUserDetails.Add("paygates",payGates);
		}
	}
#endregion


#endregion

#region Setter Functions
	
	/// <summary>
	/// Only replaces the reference; nothing is written until SaveUpdatedAchievementProgress or
	/// SaveUpdatedUserData runs.
	/// </summary>
	public void SaveAchievementProgress (Dictionary<string,System.Object> inAchivementProgress)
	{
		mAchievementProgress = inAchivementProgress;
	}

	public void SaveUpdatedAchievementProgress ()
	{
		try
		{
			string path = Application.persistentDataPath;
			// The map is copied before serializing. A null map makes the copy constructor throw
			// ArgumentNullException, which the outer catch logs; write errors are swallowed by the
			// inner catch.
			Dictionary <string, System.Object> current_state = new Dictionary<string, System.Object> (mAchievementProgress);
			string andaz = MiniJSON.Json.Serialize (current_state);
			byte[] encodedBytes = null;
			try
			{
				encodedBytes = RYUtilities.GetUTF8EncodedBytes (andaz);
				RYUtilities.SaveToFile ("achievement_progresss", encodedBytes, path, true);
			}
			catch (Exception) 
			{}
		}
		catch
		{
			RYUtilities.LogText("Almevia : Unity Reporting : RYUserConfigManager : SaveUpdatedUserData : ArgumentNullException");
		}
	}
	
	public void SaveUpdatedCrucialUserProgress ()
	{
		try
		{
			string path = Application.persistentDataPath;
			Dictionary <string, System.Object> current_state = new Dictionary<string, System.Object> (mCrucialUserProgress);
			string andaz = MiniJSON.Json.Serialize (current_state);
			byte[] encodedBytes = null;
			try
			{
				encodedBytes = RYUtilities.GetUTF8EncodedBytes (andaz);
				RYUtilities.SaveToFile ("crucial_user_progress", encodedBytes, path, true);
			}
			catch (Exception) 
			{}
		}
		catch
		{
			RYUtilities.LogText("Almevia : Unity Reporting : RYUserConfigManager : SaveUpdatedUserData : ArgumentNullException");
		}
	}

	/// <summary>
	/// Writes crucial progress, then achievements, then user details. The special-event details are
	/// written only while that screen is active.
	/// </summary>
	public void SaveUpdatedUserData()
	{
		SaveUpdatedCrucialUserProgress ();
		SaveUpdatedAchievementProgress ();
		try
		{
			string path = Application.persistentDataPath;
			Dictionary <string, System.Object> current_state = new Dictionary<string, System.Object> (mUserDetails);
			string andaz = MiniJSON.Json.Serialize (current_state);
			byte[] encodedBytes = null;
			try
			{
				encodedBytes = RYUtilities.GetUTF8EncodedBytes (andaz);
				RYUtilities.SaveToFile ("user_details", encodedBytes, path, true);
			}
			catch (Exception){ }

			if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && m_SpecialEventUserDetails != null)
			{
				current_state = new Dictionary<string, System.Object> (m_SpecialEventUserDetails);
				encodedBytes = RYUtilities.GetUTF8EncodedBytes( MiniJSON.Json.Serialize( current_state) );
				RYUtilities.SaveToFile( "special_event_user_details", encodedBytes, path, true);
			}
		}
		catch
		{
			RYUtilities.LogText("Almevia : Unity Reporting : RYUserConfigManager : SaveUpdatedUserData : ArgumentNullException");
		}
	}

	//----------------------------------------------------------
	//  SaveSessionData :
	//	Sends the current stored session Data to the file.
	//---------------------------------------------------------
	public void SaveSessionData()
	{
		// Writes the whole session map, with no copy and no try/catch, unlike the user-data
		// savers.
		string path = Application.persistentDataPath;
		byte[] encodedBytes = RYUtilities.GetUTF8EncodedBytes (MiniJSON.Json.Serialize (mUserSessionData));
		RYUtilities.SaveToFile ("user_session_data", encodedBytes, path, true);
	}

	#endregion
	/// <summary>
	/// Appends an action code to a PlayerPrefs string: appending "29" then "30" gives "2930". The
	/// cap of 100 applies per run, because the counter is not saved.
	/// </summary>
	public void AddGamePlayThrough(string actionNumber)
	{
		string val = PlayerPrefs.GetString("Apsalar_GamePlayThrough", string.Empty);

		m_actionCounts ++;
		if (m_actionCounts > 100)
			return;

		val += actionNumber;
		PlayerPrefs.SetString("Apsalar_GamePlayThrough", val);
	}
	#region Level Map Related API
	/// <summary>
	/// In-memory flag only; it is not saved to any file.
	/// </summary>
	bool m_animateCell;
	
	public bool animateLevelCell()
	{
		return m_animateCell;
	}
	
	public void setAnimateLevelCell(bool val)
	{
		m_animateCell = val;
	}
	
	#endregion
	
#region Skill Cards tutorials
	/// <summary>
	/// Stores status for Leo or Bob only and then saves all user data. Other chef types change
	/// nothing but still trigger the save.
	/// </summary>
	public void SaveSkillcardTutorialCompleted(ChefType inType, int status = 1)
	{
		if (mUserDetails != null) 
		{
			switch (inType) 
			{
			case ChefType.eLeo:
			{
				mUserDetails[kSkillCardTutLeo] = status;
				break;
			}
			case ChefType.eBob:
			{
				mUserDetails[kSkillCardTutBob] = status;
				break;
			}
			default:
				break;
			}
		}
		SaveUpdatedUserData ();
	}
	
	/// <summary>
	/// Any chef type other than Bob reads Leo's key.
	/// </summary>
	public int GetSkillcardTutorialProgress(ChefType inType)
	{
		int status = 0;
		string key = kSkillCardTutLeo;
		switch (inType) 
		{
		case ChefType.eLeo:
		{
			key = kSkillCardTutLeo;
			break;
		}
		case ChefType.eBob:
		{
			key = kSkillCardTutBob;
			break;
		}
		default:
			break;
		}
		if (mUserDetails != null &&  mUserDetails.ContainsKey (key)) 
		{
			status = System.Convert.ToInt32(mUserDetails[key]);
		}
		return status;
	}
	/// <summary>
	/// Needs both skill-card tutorials marked with 1.
	/// </summary>
	public bool CanShowChefBox()
	{
		bool showAbove = false;
		if (GetSkillcardTutorialProgress (ChefType.eLeo) == 1 && GetSkillcardTutorialProgress (ChefType.eBob) == 1) 
		{
			showAbove = true;
		}
		return showAbove;
	}
	
	/// <summary>
	/// Needs only Bob's tutorial marked with 1.
	/// </summary>
	public bool CanShowChefBoxLevelMap()
	{
		bool show = false;
		if (GetSkillcardTutorialProgress (ChefType.eBob) == 1) 
		{
			show = true;
		}
		return show;
	}
	
	///These two are for the target of flying gold/star to show over ChefBox.
	public bool IsLevelMapFlowUIShowed()
	{
		bool retVal = false;
		retVal = true;
		return retVal;
	}
#endregion
	
#region Friends related functions
	/// <summary>
	/// Appends the ids to a non-empty stored list. An empty or missing list is replaced,
	/// shouldClear stores null, and all user data is saved. Ids are not de-duplicated.
	/// </summary>
	public void SaveRequestedUserId(List<string> inData, bool shouldClear = false)
	{
		List <System.Object> inners = new List<System.Object>();
		if (inData != null) 
		{
			for (int i = 0; i < inData.Count; i++) 
			{
				inners.Add (inData [i]);
			}
		}
		if (!shouldClear) 
		{
			if (mUserDetails.ContainsKey (kRequestedUserList)) 
			{
				List <System.Object> prevRequested = mUserDetails [kRequestedUserList] as List <System.Object>;
				if (inners != null && prevRequested != null && prevRequested.Count > 0) 
				{
					prevRequested.AddRange(inners);
					inners = prevRequested;
				}
				mUserDetails [kRequestedUserList] = inners;
			} 
			else 
			{
				mUserDetails [kRequestedUserList] = inners;
			}
		} 
		else 
		{
			mUserDetails [kRequestedUserList] = null;
		}
		SaveUpdatedUserData ();
	}
	
	/// <summary>
	/// Compares each stored entry's text with inId and returns false when the list is missing, null
	/// or empty.
	/// </summary>
	public bool HasRequestedForToday(string inId)
	{
		bool hasRequested = false;
		if (mUserDetails.ContainsKey (kRequestedUserList)) 
		{
			
			System.Object vals = mUserDetails [kRequestedUserList];
			List <System.Object> prevRequested = vals as List <System.Object>;
			if (prevRequested != null && prevRequested.Count > 0) 
			{
				for (int i = 0; i < prevRequested.Count; i++) 
				{
					string temp = prevRequested[i].ToString();
					if(temp.Equals(inId))
					{
						hasRequested = true;
						break;
					}
				}
			}
		} 
		else 
		{
			hasRequested = false;
		}
		
		return hasRequested;
	}
	
#endregion
	
#region API for displaying the chef onetime
	/// <summary>
	/// Tell ifthe chef is already shown to the user before when user has purchased subscription:
	/// </summary>
	/// <returns><c>true</c>, if chef display for onetime was gotten, <c>false</c> otherwise.</returns>
	/// <param name="chefId">Chef identifier.</param>
	public bool GetChefDisplayForOneTime(int chefId)
	{
		bool shown = false;
		if (mUserDetails.ContainsKey (kChefDisplayList)) 
		{
			List<System.Object> chefData = mUserDetails [kChefDisplayList] as List <System.Object>;
			if (chefData != null && chefData.Count > 0) 
			{
				for (int i = 0; i < chefData.Count; i++) 
				{
					int chefID1 = System.Convert.ToInt32(chefData[i]);
					if(chefId == chefID1)
					{
						shown = true;
						break;
					}
				}
			}
			else
			{
				shown = false;
			}
		} 
		else 
		{
			shown = false;
		}
		return shown;
	}
	/// <summary>
	/// Saves the chef display for onetime.
	/// </summary>
	/// <param name="chefId">Chef identifier.</param>
	public void SetChefDisplayForOneTime(int chefId)
	{
		if (RYSubscriptionManager.SharedInstance ().IS_SUBCRIPTION_ACTIVE) 
		{
			if (RYSubscriptionManager.SharedInstance ().CURRENT_SBCPTN_INFO != null && 
			    (int)RYSubscriptionManager.SharedInstance ().CURRENT_SBCPTN_INFO.CHEF_AVAILABLE_TYPE == chefId) 
			{
				//Since we know that right now the chef being displayed is of the same type, it should not be saved in the server, since by the time pop will come ootbox
				//its season id will change, but thast chef will be shown even for the season id now. So we are wasting server space.
				return;
			}
		}
		// Adds the chef id once. A stored list that is empty or not a list is replaced by a new
		// one-item list.
		if (mUserDetails.ContainsKey (kChefDisplayList)) 
		{
			List<System.Object> chefData = mUserDetails [kChefDisplayList] as List <System.Object>;
			if (chefData != null && chefData.Count > 0) 
			{
				bool found = false;
				for (int i = 0; i < chefData.Count; i++) 
				{
					int chefID1 = System.Convert.ToInt32(chefData[i]);
					if(chefId == chefID1)
					{
						found = true;
						break;
					}
				}
				if (!found) 
				{
					chefData.Add (chefId);
					mUserDetails[kChefDisplayList] = chefData;
				}
			}
			else
			{
				List<System.Object> chefDataTemp = new List<System.Object> ();
				chefDataTemp.Add(chefId);
				mUserDetails [kChefDisplayList] = chefDataTemp;
			}
		} 
		else 
		{
			List <System.Object> chefData = new List<System.Object> ();
			chefData.Add (chefId);
			mUserDetails.Add (kChefDisplayList, chefData);
		}
	}
#endregion
	/// <summary>
	/// Returns the live list, or null when nothing is stored.
	/// </summary>
	public List<System.Object> GetChefForLaunchDisplay()
	{
		List<System.Object> dctn = null;
		if(mUserDetails != null && mUserDetails.ContainsKey(kChefLaunchDisplay))
		{
			dctn = mUserDetails[kChefLaunchDisplay] as List<System.Object>;			
		}
		return dctn;
	}
	
	/// <summary>
	/// Adds chefId when toDelete is false, or removes entries equal to chefId when it is true, and
	/// then writes the list back.
	/// </summary>
	public void SaveChefForLaunchDisplay(int chefId, bool toDelete)
	{
		List<System.Object> addedList = new List<System.Object>();
		if(mUserDetails != null && mUserDetails.ContainsKey (kChefLaunchDisplay))
		{
			addedList = mUserDetails[kChefLaunchDisplay] as List<System.Object>;
			if (addedList != null) 
			{
				if(addedList.Count > 0)
				{
					if(toDelete)
					{
						for(int i=0; i<addedList.Count; i++)
						{
							int _chefId = System.Convert.ToInt32(addedList[i]);
							if(_chefId == chefId)
							{
								addedList.Remove(addedList[i]);
							}
						}
					}
					else
					{
						addedList.Add (chefId);
					}
				}
				else
				{
					if(!toDelete)
					{
						addedList.Add (chefId);
					}
				}
			}
		}
		else
		{
			if(!toDelete)
			{
				addedList.Add (chefId);
			}
		}
		mUserDetails[kChefLaunchDisplay] = addedList;
	}

#region ABTesting
	/// <summary>
	/// -1 is ignored, and it is also the value GetABTestingConfig returns when nothing is stored.
	/// Any other value is stored and passed to analytics as a custom dimension.
	/// </summary>
	public void SetABTestingConfig(int inConfig)
	{
		if (mUserDetails != null && inConfig != -1) 
		{
			mUserDetails[kABTesting] = inConfig;
			RYAnalyticsEventManager.SharedInstance().SetCustomDimenstionConfig (inConfig);
		}
	}

	/// <summary>
	/// Stores the first install time as ticks; later calls keep the first value.
	/// </summary>
	public void SaveInstallTime(DateTime d)
	{
		if (mUserDetails != null && !mUserDetails.ContainsKey ("dl_install_time"))
		{
			mUserDetails.Add("dl_install_time", d.Ticks);
		}
	}
	/// <summary>
	/// When no time is stored, IsSet is false and the current time is returned.
	/// </summary>
	public DateTime GetInstallTime(out bool IsSet)
	{
		DateTime d = DateTime.Now;

		if (mUserDetails != null) 
		{
			if (!mUserDetails.ContainsKey ("dl_install_time")) 
			{
				IsSet = false;
			}
			else
			{
				IsSet = true;
				d = new DateTime(System.Convert.ToInt64(mUserDetails["dl_install_time"]));
			}
		}
		else
		{
			IsSet = false;
		}

		return d;
	}

	public int GetABTestingConfig()
	{
		int config = -1;
		if (mUserDetails != null && mUserDetails.ContainsKey (kABTesting)) 
		{
			config = System.Convert.ToInt32 (mUserDetails [kABTesting]);
		}
		return config;
	}
#endregion

	/// <summary>
	/// Replaces the user details with synced data. This drops constructor defaults that inData
	/// lacks, such as paygates. It then re-runs the data split and re-stores both currencies so
	/// their events fire, saves everything, and starts subscriptions when none is active.
	/// </summary>
	public void SyncUserData(Dictionary <string, System.Object> inData)
	{
		mUserDetails = inData;
		PerformDataSplitInUserDetailForOldUsers ();
		SetUserBalance (CurrencyType.eStars, GetUserBalance (CurrencyType.eStars));
		SetUserBalance (CurrencyType.eGoldBars, GetUserBalance (CurrencyType.eGoldBars));
		SaveUpdatedUserData ();
		
		if (!RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE) 
		{
			RYSubscriptionManager.SharedInstance ().InitializeSubscriptionAfterSync ();
		} 
	}
	
	/// <summary>
	/// Replaces level progress, writes it to disk and refreshes the current_level pref from the new
	/// count.
	/// </summary>
	public void SyncLevelData(Dictionary <string, System.Object> inData)
	{
		mLevelProgress = inData;
		byte[] encodedBytes = RYUtilities.GetUTF8EncodedBytes( MiniJSON.Json.Serialize( mLevelProgress) );
		RYUtilities.SaveToFile( "level_progress", encodedBytes, Application.persistentDataPath, true);
		
		if (mLevelProgress != null) 
		{ 
			PlayerPrefs.SetInt ("current_level", mLevelProgress.Count);
		}
	}
	
	/// <summary>
	/// The split runs before serializing, so achievement data found in the synced crucial map is
	/// moved into mAchievementProgress. SyncAchievementProgress then writes it and notifies the
	/// achievement manager, and the crucial file is written without it.
	/// </summary>
	public void SyncCrucialUserProgress(Dictionary <string, System.Object> inData)
	{
		mCrucialUserProgress = inData;
		PerformDataSplitInUserDetailForOldUsers ();
		SyncAchievementProgress (mAchievementProgress);
		byte[] encodedBytes = RYUtilities.GetUTF8EncodedBytes( MiniJSON.Json.Serialize( mCrucialUserProgress) );
		RYUtilities.SaveToFile( "crucial_user_progress", encodedBytes, Application.persistentDataPath, true);
	}
	
	public void SyncAchievementProgress(Dictionary <string, System.Object> inData)
	{
		mAchievementProgress = inData;
		byte[] encodedBytes = RYUtilities.GetUTF8EncodedBytes( MiniJSON.Json.Serialize( mAchievementProgress) );
		RYUtilities.SaveToFile( "achievement_progresss", encodedBytes, Application.persistentDataPath, true);
		RYAchievementManager.SharedInstance().UpdateAchievementData();
	}

	/// <summary>
	/// Normal and timed gifts are kept in two separate level lists; a level counts as claimed when
	/// it appears in the list for its type.
	/// </summary>
	public bool	isGiftClaimedForLevel(GiftType type , int level)
	{
		bool status = false;
		
		string keyValue = "normal_gift_claimed";
		if (type == GiftType.eTimedGift) 
		{
			keyValue = "timed_gift_claimed";
		}

		if (mUserDetails.ContainsKey (keyValue)) 
		{
			List<System.Object> normlGift = mUserDetails [keyValue] as List <System.Object>;
			if (normlGift != null) 
			{
				for (int i = 0; i < normlGift.Count; i++) 
				{
					int savedLevel = System.Convert.ToInt32(normlGift[i]);
					if(savedLevel == level)
					{
						status = true;
						break;
					}
				}
			} 
		} 
		
		return status;
	}

	/// <summary>
	/// Adds the level to the list for its type, and saves user data only when the list actually
	/// changed.
	/// </summary>
	public void	setGiftClaimedForLevel(GiftType type , int level)
	{
		string keyValue = "normal_gift_claimed";
		if (type == GiftType.eTimedGift) 
		{
			keyValue = "timed_gift_claimed";
		}

		if (mUserDetails.ContainsKey (keyValue)) 
		{
			List<System.Object> normlGift = mUserDetails [keyValue] as List <System.Object>;
			if (normlGift != null) 
			{
				bool found = false;
				for (int i = 0; i < normlGift.Count; i++) 
				{
					int savedLevel = System.Convert.ToInt32(normlGift[i]);
					if(savedLevel == level)
					{
						found = true;
						break;
					}
				}
				if (!found) 
				{
					normlGift.Add (level);
					mUserDetails[keyValue] = normlGift;
					SaveUpdatedUserData();
				}
			}
			else
			{
				//this should not happen
				normlGift = new List<System.Object>();
				normlGift.Add (level);
				mUserDetails[keyValue] = normlGift;
				SaveUpdatedUserData();
			}
		} 
		else 
		{
			//this is how it would happen, else case would never be called, but its here for extra check
			List<System.Object> normlGift = new List<System.Object>();
			normlGift.Add (level);
			mUserDetails.Add (keyValue, normlGift);
			SaveUpdatedUserData();
		}
	}

#region Level Completion View chef LEVELCOMPLETE upgrades

	// This function is to check if all the chefs are having desired upgrades as per their corresponding level, else no chef animations would be preset there
	public bool AreChefsUpgradeAsExpected(List<int> chefIds, int level)
	{
		bool retVal = true;
		if (chefIds != null) 
		{
			for (int i = 0; i < chefIds.Count; i++) 
			{
				int chefId = chefIds[i];
				int expectedEvolveLevel = RYChefDetailManager.SharedInstance().GetExpectedEvolveLevelForChefAtLevel(chefId, level);
				int expectedUpgradeLevel = RYChefDetailManager.SharedInstance().GetExpectedUpgradeLevelForChefAtLevel(chefId, level);
				int actualEvolveLevel = GetChefEvolveLevel ((Almevia.ChefType)chefId);
				int actualUpgradeLevel = GetChefUpgradeLevel ((Almevia.ChefType)chefId);
				if (expectedEvolveLevel > actualEvolveLevel || (expectedEvolveLevel == actualEvolveLevel && expectedUpgradeLevel > actualUpgradeLevel))
				{
					retVal = false;
					break;
				}
			}
		}
		return retVal;
	}

	/// <summary>
	/// The same comparison as AreChefsUpgradeAsExpected, for one chef.
	/// </summary>
	public bool ISChefUpgradeAsExpected(int chefid, int level)
	{
		bool retVal = true;
		int expectedEvolveLevel = RYChefDetailManager.SharedInstance().GetExpectedEvolveLevelForChefAtLevel(chefid, level);
		int expectedUpgradeLevel = RYChefDetailManager.SharedInstance().GetExpectedUpgradeLevelForChefAtLevel(chefid, level);
		int actualEvolveLevel = GetChefEvolveLevel ((Almevia.ChefType)chefid);
		int actualUpgradeLevel = GetChefUpgradeLevel ((Almevia.ChefType)chefid);
		if (expectedEvolveLevel > actualEvolveLevel || (expectedEvolveLevel == actualEvolveLevel && expectedUpgradeLevel > actualUpgradeLevel))
		{
			retVal = false;
		}
		return retVal;
	}
#endregion
	
#region Chef Journal Related
	public void SetChefJournalDay(int inDay)
	{
		if(mUserDetails.ContainsKey(kChefJournalDay))
		{
			mUserDetails[kChefJournalDay] = inDay;
		}
		else
		{
			mUserDetails.Add(kChefJournalDay, inDay);
		}
	}
	
	/// <summary>
	/// A missing day is stored as 1. A stored 0 is replaced by the journal day for the number of
	/// levels played, taken from LevelProgress, and saved in memory.
	/// </summary>
	public int GetChefJournalDay()
	{
		int day = 0;
		if(!mUserDetails.ContainsKey(kChefJournalDay))
		{
			mUserDetails.Add(kChefJournalDay, 1);
		}
		
		day = System.Convert.ToInt32(mUserDetails[kChefJournalDay]);
		
		if (day == 0) 
		{
			int currentUserLevel = SharedInstance().LevelProgress.Count;
			if(currentUserLevel > 0)
			{
				day = RYJournalConfigManager.SharedInstance().GetJournalDayForLevel(currentUserLevel);
				SetChefJournalDay(day);
			}
		}
		return day;
	}
	
	public void SetChefJournalStar(int inStar)
	{
		if(mUserDetails.ContainsKey(kChefJournalStar))
		{
			mUserDetails[kChefJournalStar] = inStar;
		}
		else
		{
			mUserDetails.Add(kChefJournalStar, inStar);
		}
	}
	
	/// <summary>
	/// A missing star count is stored as 0 before it is read.
	/// </summary>
	public int GetChefJournalStar()
	{
		int star = 0;
		if(!mUserDetails.ContainsKey(kChefJournalStar))
		{
			mUserDetails.Add(kChefJournalStar, 0);
		}
		
		star = System.Convert.ToInt32(mUserDetails[kChefJournalStar]);
		return star;
	}
	
	/// <summary>
	/// Returns true only on the first call, which inserts a marker key; later calls return false.
	/// The marker persists with the next SaveUpdatedUserData.
	/// </summary>
	public bool ChefJournalOpenFirstTime()
	{
		bool retVal = false;
		if(!mUserDetails.ContainsKey(kChefJournalOpen))
		{
			mUserDetails.Add(kChefJournalOpen, "chef_journal_opened");
			retVal = true;
		}
		else
		{
			retVal = false;
		}
		return retVal;
	}
	
#endregion
	
	
#region Session End Time Update
	/// <summary>
	/// GetAddictionType parses this string with Convert.ToDateTime in the current culture, so the
	/// stored text must be in a format that parse accepts.
	/// </summary>
	public void SetSessionEndTime( string inDate)
	{
		if(mUserDetails.ContainsKey(kSessionEndTime))
		{
			mUserDetails[kSessionEndTime] = inDate;
		}
		else
		{
			mUserDetails.Add(kSessionEndTime, inDate);
		}
	}
	
	/// <summary>
	/// Returns null when the key is missing or the stored value is not a string.
	/// </summary>
	public string GetSessionEndTime()
	{
		string date = null;
		if(mUserDetails.ContainsKey(kSessionEndTime))
		{
			date = mUserDetails[kSessionEndTime] as string;
		}
		return date;
	}
#endregion
	
#region Food Chain Logic Related Code
	
	public void SetNoMoreLivesPurchasedCount( int inPurchaseCount )
	{
		if(mUserDetails.ContainsKey(kNoMoreLivesPurchased))
		{
			mUserDetails[kNoMoreLivesPurchased] = inPurchaseCount;
		}
		else
		{
			mUserDetails.Add(kNoMoreLivesPurchased, inPurchaseCount);
		}
	}
	
	public int GetNoMoreLivesPurchasedCount()
	{
		int purchaseCount = 0;
		
		if(mUserDetails.ContainsKey(kNoMoreLivesPurchased))
		{
			purchaseCount = System.Convert.ToInt32(mUserDetails[kNoMoreLivesPurchased]);
		}
		return purchaseCount;
	}
#endregion
	
#region Churning Logic Related Code
	/// <summary>
	/// GetUserChurType
	/// isForced is used only while testing the churning logic
	/// if forced then we will ignore the churn config
	/// </summary>
	/// <returns>The user chur type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public ChurnType GetUserChurType( bool isForced = false)
	{
		ChurnType churType = ChurnType.eNonChurning;
		if (RYConfigManager.SharedInstance ().IsEnableChurning() || isForced)
		{
			if(mUserSessionData != null && mUserSessionData.ContainsKey ("session_details"))
			{
				Dictionary <string , System.Object> details = mUserSessionData ["session_details"] as Dictionary<string , System.Object>; 
				if ( details != null)
				{
					// The oldest date is today's midnight unless the first session key is earlier,
					// in which case t1 stays 0 and the result is eNonChurning.
					DateTime fromDate = GetOldestDateTimeEntryForSessionData();

					DateTime d = DateTime.Now;
					d = new DateTime(d.Year, d.Month, d.Day);
					TimeSpan t1 = d - fromDate;

					DateTime toDate = d.AddDays(-1);

					if(t1.TotalMinutes > 0.0f)
					{
						TimeSpan t2 = toDate - fromDate;
						// t2 counts whole days from the oldest date up to yesterday, and needs t2
						// plus 1 to reach the configured minimum.
						if(t2.TotalDays + 1 >= RYConfigManager.SharedInstance ().minimumDaysToConsiderForChurning())
						{
							TimeSpan t3 = toDate - fromDate;
							int decreasedDays = 0;
							// Each pass checks toDate and steps back a day until toDate reaches
							// fromDate, so fromDate itself is never checked. A day with an entry
							// whose previous day has none is not counted.
							do
							{
								DateTime prevDay = toDate.AddDays(-1);
								if(!details.ContainsKey(toDate.ToShortDateString ()))	
								{
									decreasedDays ++;
									toDate = toDate.AddDays (-1);
								}
								else if(!details.ContainsKey(prevDay.ToShortDateString () ))
								{
									toDate = toDate.AddDays (-1);
								}
								else if(details.ContainsKey(toDate.ToShortDateString ()) && details.ContainsKey(prevDay.ToShortDateString ()))
								{
									double todayMinutes = System.Convert.ToDouble( details[toDate.ToShortDateString ()]);
									double prevDayMinutes = System.Convert.ToDouble( details[prevDay.ToShortDateString ()]);
									if(todayMinutes < prevDayMinutes)
									{
										decreasedDays ++;
									}
									toDate = toDate.AddDays (-1);
								}
								else
								{
									toDate = toDate.AddDays (-1);
								}
								t3 = toDate - fromDate;
							}
							while(t3.TotalMinutes > 0.0f);


							// Oldest entry five days ago: days one to four back are checked and t2
							// is 4. Then 2 counted days give 50 percent (moderate), 3 give 75
							// (moderate), and 4 give 100 (churned). 1 counted day is under half
							// and stays non-churning.
							if(decreasedDays >= t2.TotalDays/2)
							{
								float percentDecrease = ((float)decreasedDays / (float)t2.TotalDays) * 100; 
								
								if(percentDecrease >= 100)
								{
									//Case when all days, player has decreased time or is at 0
									churType = ChurnType.eChurned;
								}
								else if(percentDecrease >= 80)
								{
									//Case when 80% of the days, player has decreased time or is at 0
									churType = ChurnType.eHighChurning;
								}
								else if(percentDecrease >= 50)
								{
									//Case when 50% of the days, player has decreased time or is at 0
									churType = ChurnType.eModerateChurning;
								}
							}
						}
					}
				}
			}
		}
		return churType;
	}
#endregion
	
#region Player Skill Logic Related Code
	/// <summary>
	/// GetPlayerSkillLevel
	/// isForced is used only while testing player logic
	/// if forced then we will ignore the skillLevel config
	/// </summary>
	/// <returns>The player skill level.</returns>
	/// <param name="inLevel">In level.</param>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public PlayerSkillLevel GetPlayerSkillLevel( int inLevel, bool isForced = false )
	{
		PlayerSkillLevel retSkillLevel = PlayerSkillLevel.eOptimalSkilledPlayer;
		if (RYConfigManager.SharedInstance ().IsEnablePlayerSkill() || isForced)
		{
			int playedMaxMovesForPreviousLevels = 0;
			int failedMovesForPreviousLevels = 0;
			int levelBackCount = RYConfigManager.SharedInstance ().LevelsToConsiderForPlayerSkill();
			int fromLvl = inLevel - levelBackCount;
			if(fromLvl<=0)
				fromLvl = 1;

			for(int i = fromLvl ; i < inLevel ; i++)
			{
				if(RYConfigManager.SharedInstance ().IsEnableDDAImpact(i))
				{
					playedMaxMovesForPreviousLevels += RYConfigManager.SharedInstance().getMaxAttemptsForLevel (i, true); 
					failedMovesForPreviousLevels += SharedInstance().getFailedAttemptCountForLevel (i); 
				}
			}
			
			// For example, max attempts summing to 20 and 26 failures give 30 percent over, which
			// is low skill if the low threshold is at most 30. 14 failures give 30 percent under,
			// which is high skill if the high threshold is at most 30.
			if(failedMovesForPreviousLevels == playedMaxMovesForPreviousLevels)
			{
				retSkillLevel = PlayerSkillLevel.eOptimalSkilledPlayer;
			}
			else if(failedMovesForPreviousLevels > playedMaxMovesForPreviousLevels)
			{
				float lowPercentage = RYConfigManager.SharedInstance().getPerformancePercentageLow();
				int lowDiff = failedMovesForPreviousLevels - playedMaxMovesForPreviousLevels;
				float percentLowServed = (100.0f * lowDiff) / playedMaxMovesForPreviousLevels; 
				if (percentLowServed >= lowPercentage)
				{
					retSkillLevel = PlayerSkillLevel.eLowSkilledPlayer;
				}
			}
			else if (failedMovesForPreviousLevels < playedMaxMovesForPreviousLevels)
			{
				float highPercentage = RYConfigManager.SharedInstance().getPerformancePercentageHigh();
				int highDiff = playedMaxMovesForPreviousLevels - failedMovesForPreviousLevels;
				float percentHighServed = (100.0f * highDiff) / playedMaxMovesForPreviousLevels; 
				if (percentHighServed >= highPercentage)
				{
					retSkillLevel = PlayerSkillLevel.eHighSkilledPlayer;
				}
			}
		}
		return retSkillLevel;
	}
#endregion
	
#region Addiction Logic Related Code
	/// <summary>
	/// GetAddictionType
	/// isForced is used only while testing addiction logic
	/// if forced then we will ignore the addiction config
	/// </summary>
	/// <returns>The addiction type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public AddictionType GetAddictionType( bool isForced = false )
	{
		
		AddictionType addictionType = AddictionType.eLessAddicted;
		if (RYConfigManager.SharedInstance ().IsEnableAddiction() || isForced)
		{
			if (PlayerPrefs.HasKey ("current_time_new"))
			{
				string sessionDef = SharedInstance().GetSessionEndTime();
				if(sessionDef != null)
				{
					DateTime lastSessionTime = System.Convert.ToDateTime(sessionDef);
					DateTime currentSessionTime = new DateTime( System.Convert.ToInt64(PlayerPrefs.GetString("current_time_new")));
					
					
					TimeSpan t = currentSessionTime-lastSessionTime;
					int InactiveTimeInMinutes = (int)t.TotalMinutes;
					int minimumTime = RYConfigManager.SharedInstance().MinimumReturnTime();
					if(InactiveTimeInMinutes > minimumTime)
					{
						
						
						int thresholdForHeavilyAddictedPlayers = RYConfigManager.SharedInstance().ThresholdForHeavilyAddicted();
						int thresholdForFairlyAddictedPlayers = RYConfigManager.SharedInstance().ThresholdForFairlyAddicted();
						
						
						if(InactiveTimeInMinutes <= thresholdForHeavilyAddictedPlayers)
						{
							addictionType = AddictionType.eHeavilyAddicted;
							
						}
						else if(InactiveTimeInMinutes <= thresholdForFairlyAddictedPlayers)
						{
							addictionType = AddictionType.eFairlyAddicted;
							
						}
						else
						{
							addictionType = AddictionType.eLessAddicted;
							
						}
					}
					else
					{
						addictionType = AddictionType.eHeavilyAddicted;
						mIsIgnoreAddiction = true;
					}
				}
				else
				{
					// Missing session data also sets the ignore flag, and the default
					// eLessAddicted is returned.
					mIsIgnoreAddiction = true;
				}
			}
			else
			{
				mIsIgnoreAddiction = true;
			}
		}
		return addictionType;
	}
#endregion
	
#region Spending Logic Related Code
	/// <summary>
	/// GetSpendingType
	/// isForced is used only while testing spending logic
	/// if forced then we will ignore the spending config
	/// </summary>
	/// <returns>The spending type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public SpendingType GetSpendingType( bool isForced = false)
	{
		
		SpendingType retSpendType = SpendingType.eNonSpender;
		if (RYConfigManager.SharedInstance ().IsEnableSpending() || isForced) 
		{
			
			// Each played level goes into the first slot whose threshold is at or below its
			// configured max attempts. A level with negative max attempts lands in no slot.
			List<int> slots = new List<int>() {10, 4, 0}; //1 less because we are starting from level 1
			int slotCount =  slots.Count;
			int playedLevelCount = SharedInstance().LevelProgress.Count;
			float[] slotsResult = new float[slotCount];
			if(playedLevelCount > 0)
			{
			
				int[] totalSpendingInSlot  = new int[slotCount];
				int[] totalLevelsInSlot  = new int[slotCount];
				for(int i = 1 ; i <= playedLevelCount ; i++)
				{
					int maxMove = RYConfigManager.SharedInstance().getMaxAttemptsForLevel (i, true); 
					for(int j=0 ; j < slotCount ; j++)
					{
						if(maxMove >= slots[j])
						{
							totalLevelsInSlot[j]++;
							totalSpendingInSlot[j] +=  GetSpendingsOfLevel(i);
							break;
						}
					}
				}
				
				for(int j = 0 ; j < slotCount ; j ++)
				{
					if(totalLevelsInSlot[j] > 0)
					{
						int multiplier = 0;
						if(j == 0)
						{	
							//Level Bloker
							multiplier = RYConfigManager.SharedInstance().BlockerLevelMultiplier();
						}
						else if(j == 1)
						{
							//BuildUp Levels
							multiplier =  RYConfigManager.SharedInstance().BuildUpLevelMultiplier();
						}
						else
						{
							//SimpleLevel Levels
							multiplier =  RYConfigManager.SharedInstance().SimpleLevelMultiplier();
						}
						// Each slot contributes its average spending per level times its
						// configured multiplier.
						slotsResult[j] = ((float)(totalSpendingInSlot[j]) / totalLevelsInSlot[j]) * multiplier;
					}
				}
				
				float totalMultiplierSpending = 0.0f;
				for(int j = 0 ; j < slotCount ; j ++)
				{
					totalMultiplierSpending += slotsResult[j];
				}
				
				totalMultiplierSpending += GetNoMoreLivesPurchasedCount () * RYConfigManager.SharedInstance().NoMoreLivesMultiplier ();
				totalMultiplierSpending += GetChefPurchasedCount () * RYConfigManager.SharedInstance ().SpecialChefUnlockMultiplier ();
				
				// Percent above one unit per played level. For example, 5 levels in slot 0 with 10
				// total spending and a multiplier of 3 give 6, and (6 - 5) / 5 gives 20 percent
				// before the extra purchase terms.
				float percentSpending = ((totalMultiplierSpending - playedLevelCount) / playedLevelCount) * 100;
				if (percentSpending >= RYConfigManager.SharedInstance().SpendingPercentageHeavy())
				{
					retSpendType = SpendingType.eHeavySpender;
				}
				else if (percentSpending >= RYConfigManager.SharedInstance().SpendingPercentageMedium())
				{
					retSpendType = SpendingType.eMediumSpender;
				}
				else if (percentSpending >= RYConfigManager.SharedInstance().SpendingPercentageLow())
				{
					retSpendType = SpendingType.eLowSpender;
				}
				else 
				{
					retSpendType = SpendingType.eNonSpender;
				}
			}
		}
		return retSpendType;
	}
#endregion
	
#region Booster Accumulator Logic Related Code
	/// <summary>
	/// GetBoosterAccumulatorType
	/// isForced is used only while testing boosters logic
	/// if forced then we will ignore the boosters config
	/// </summary>
	/// <returns>The booster accumulator type.</returns>
	/// <param name="isForced">If set to <c>true</c> is forced.</param>
	public BoosterAccumulatorType GetBoosterAccumulatorType( bool isForced = false)
	{
		
		BoosterAccumulatorType boostrAccuType = BoosterAccumulatorType.eNonBoosterAccumulator;
		if (RYConfigManager.SharedInstance ().IsEnableBoosterAccumulator() || isForced) 
		{
			if(mPlayerSpendingType == SpendingType.eLowSpender || mPlayerSpendingType == SpendingType.eNonSpender)
			{
				List<VirtualPurchaseItems> inventories = new List<VirtualPurchaseItems>() {VirtualPurchaseItems.eSmasher, VirtualPurchaseItems.eColorBomb, VirtualPurchaseItems.eSwapper};
				for(int i = 0; i < inventories.Count; i++)
				{
					// Holding more of any one booster than its configured threshold is enough.
					int threshHoldCount = RYConfigManager.SharedInstance().GetInGameBoosterThresholdCount(inventories[i]); 
					int possessionCount = GetUserInGameBoosterCount(inventories[i]); 
					if(possessionCount > threshHoldCount)
					{
						boostrAccuType = BoosterAccumulatorType.eBoosterAccumulator;
						break;
					}
				}
			}
		}
		return boostrAccuType;
	}

#endregion
	
	/// <summary>
	/// Sums purchased moves and every booster usage count recorded for the level. For example, 2
	/// moves with usage of 1 and 3 give 6.
	/// </summary>
	public int GetSpendingsOfLevel( int inLevel)
	{
		int amountSpent = 0;
		if(mUserPlayData != null)
		{
			string levelKey = "level_{0}";
			levelKey = string.Format(levelKey, inLevel);
			if(mUserPlayData.ContainsKey(levelKey))
			{
				Dictionary <string , System.Object> levelData = mUserPlayData[levelKey] as Dictionary <string , System.Object>;
				string movesKey = "total_5moves";
				string ingameUsageKey = "ingame_booster_used";
				if(levelData.ContainsKey(movesKey))
				{
					amountSpent += System.Convert.ToInt32(levelData[movesKey]);
				}
				
				if(levelData.ContainsKey (ingameUsageKey))
				{
					Dictionary <string , System.Object> dict = levelData[ingameUsageKey] as Dictionary <string , System.Object>;
					if(dict != null && dict.Count >0)
					{
						foreach(KeyValuePair <string , System.Object> pair in dict)
						{
							amountSpent += System.Convert.ToInt32(pair.Value);
						}
					}
				}
			}
		}
		return amountSpent;
	}
	
	/// <summary>
	/// Apply the DDA -
	/// Takes the user into Account
	/// Take the user_plafyer_detail manager list of topics and generate factor.
	/// Apply the factor accordingly
	/// or Do not Apply DDA to the level if configuration file has the entry.
	/// </summary>
	/// <param name="inLevel">In level.</param>
	public void applyDDA( int inLevel)
	{
		DDAFactors lDDAFactor = DDAFactors.eNone;
		//player type
		mPlayerChurnType  = GetUserChurType();
		mPlayerSkillLevel = GetPlayerSkillLevel(inLevel);

		//Priority is to increase the difficulty level. 
		//Hence addiction type should not be refreshed here

		mPlayerSpendingType = GetSpendingType();
		mPlayerBoosterAccumulatorType = GetBoosterAccumulatorType();
		
		if( RYConfigManager.SharedInstance().IsEnableDDA() )
		{
			lDDAFactor = GetPriorityDDAFactor(mPlayerChurnType, mPlayerSkillLevel, mPlayerAddictionType, mPlayerSpendingType, mPlayerBoosterAccumulatorType);
			if(lDDAFactor != DDAFactors.eNone)
			{
				// Compares enum values: a factor no higher than the current one leaves offsets as
				// they are while inLevel is still inside the active window.
				if(lDDAFactor <= mPlayerDDAFactor && mLevelAffectedCount != 0 && inLevel < (mLevelDDAEffectStart+mLevelAffectedCount))
				{
					return;
				}
				/*
				 * i.e.
				 * 10-D = 20
				 * 9-B = 21 10+10
				 * 8-B = 22
				 * 7-D = 21 10-10
				 * 6-D = 20 9-10
				 * 5-D = 19 8-10
				 * 4-D = 18 7-10
				 * 3-D = 17 6-20
				 * 2-D = 16 5-30
				 * 2-B = 18
				 * 1-D = 15
				 * 
				 * So the difficulty is being changed by a factor of 10 after each step.
				 * But in 2 to 3, there was a factor of 20 change.
				 */

				
				List <int> lLevelMovesCont = new List <int>() {0, 1, 2,4,6,8,10,13,16,20,24};//Move counts for respective steps.
				int lLevelsToServeThisGroup = RYConfigManager.SharedInstance().LevelsToAffectDDA(lDDAFactor);
				bool lMakeLevelEasy = RYConfigManager.SharedInstance().MakeLevelEasy(lDDAFactor);
				// Opens a new window starting at inLevel and lasting the configured number of
				// levels for this factor.
				mLevelDDAEffectStart = inLevel;
				mLevelAffectedCount = lLevelsToServeThisGroup;
				if(lMakeLevelEasy )
				{
					for(int i = inLevel; i < (inLevel+lLevelsToServeThisGroup); i++)
					{
						if(RYConfigManager.SharedInstance ().IsEnableDDAImpact(i))
						{
							// Levels with a configured step above 0 get an offset of minus their
							// configured max attempts, so the two add up to 0. Every other level
							// gets 0.
							int iDifficultyStep = (int)(RYConfigManager.SharedInstance().getDifficultyStepForLevelFromConfig (i));
							if(iDifficultyStep > 0)
							{
								int originalCount = RYConfigManager.SharedInstance().getMaxAttemptsForLevel (i, false);
								int offset = -originalCount;
								setDDAOffsetForMaxAttempts (i, offset, true);
							}
							else
								setDDAOffsetForMaxAttempts (i, 0*10, true);
						}
						else
							setDDAOffsetForMaxAttempts (i, 0*10, true);// Despite of group always set, D-0
					}				
				}
				else
				{
					
					int lDifficultyStepChange = RYConfigManager.SharedInstance().GetDifficultyChangeSteps(lDDAFactor);				
					for(int i = inLevel; i < (inLevel+lLevelsToServeThisGroup); i++)
					{
						if(RYConfigManager.SharedInstance ().IsEnableDDAImpact(i))
						{
							if(lDifficultyStepChange != 0)
							{
								int lDDAStepToUse = (int)(RYConfigManager.SharedInstance().getDifficultyStepForLevelFromConfig (i));
								//Code used to reduce the difficulty
								if(lDifficultyStepChange < 0)
								{
									// Lowering applies only to steps of 3 or more and stops at
									// step 2. For example, step 5 with a change of -2 uses step 3,
									// whose table value is 4; a configured max of 6 then gives
									// offset -2.
									if(lDDAStepToUse >= 3)// The steps for which DDA config exists
									{
										int lFinalStepToUse = lDDAStepToUse + lDifficultyStepChange;
										int lMinStepToBeAsInConfig = 2;
										if(lFinalStepToUse < lMinStepToBeAsInConfig)
										{
											lFinalStepToUse = lMinStepToBeAsInConfig;
										}
										
										int lDDANormalMaxMovesCount = RYConfigManager.SharedInstance().getMaxAttemptsForLevel (i, false);
										int lOffset = (lLevelMovesCont[lFinalStepToUse]) - lDDANormalMaxMovesCount;
										setDDAOffsetForMaxAttempts (i, lOffset, true);
									}
									else
									{
										setDDAOffsetForMaxAttempts (i, 0*10, true);
									}
								}
								//Code used to inccrease the difficutly
								else
								{
									// Raising stops at the last table index. For example, step 9
									// plus 3 is capped at 10, whose value is 24; a configured max
									// of 20 then gives offset 4.
									int lFinalStepToUse = lDDAStepToUse + lDifficultyStepChange;
									if(lFinalStepToUse >= lLevelMovesCont.Count)
									{
										lFinalStepToUse = lLevelMovesCont.Count - 1;
									}
									
									int lDDANormalMaxMovesCount = RYConfigManager.SharedInstance().getMaxAttemptsForLevel (i, false);
									int offSet ;
									offSet = (lLevelMovesCont[lFinalStepToUse]) - lDDANormalMaxMovesCount;
									setDDAOffsetForMaxAttempts (i, offSet, true);
								}
							}
							else
							{
								setDDAOffsetForMaxAttempts (i, 0*10, true);
							}				
						}
						else
							setDDAOffsetForMaxAttempts (i, 0*10, true);// Despite of group always set, D-0
					}
				}
			}
			else
			{
				// With no factor chosen, only inLevel is reset to offset 0.
				setDDAOffsetForMaxAttempts (inLevel, 0*10, true); // Evenif DDA is off always set D-0
			}
		}
		
		// Stored even when DDA is disabled, and in that case it is eNone.
		mPlayerDDAFactor = lDDAFactor;
	}
	
#region DDA Factor Logic Related Code
	public void CheckDDAFactorConsidered( int inLevel)
	{
		// Fires once inLevel reaches the window's last level. For example, start 10 and count 3
		// fire at level 12. It clears the flag behind the factor that was used and empties the
		// window.
		if( inLevel >= (mLevelDDAEffectStart+mLevelAffectedCount-1) )
		{
			if (RYConfigManager.SharedInstance ().IsEnableDDA())
			{
				//Reset the flag of the type variable is ensuring consideration.
				if(mPlayerDDAFactor == DDAFactors.eHeavilyAddicted || mPlayerDDAFactor == DDAFactors.eFairlyAddicted || mPlayerDDAFactor == DDAFactors.eLessAddicted)
				{
					mIsIgnoreAddiction = true;
				}
				else if(mPlayerDDAFactor == DDAFactors.eInAppPurchase)
				{
					mInAppPurchaseEffect = false;
				}
				else if(mPlayerDDAFactor == DDAFactors.eChurning || mPlayerDDAFactor == DDAFactors.eNonChurning)
				{
					mIsIgnoreChurning = true;
				}
				mLevelDDAEffectStart = 0;
				mLevelAffectedCount = 0;
			}
		}
	}

	/// <summary>
	/// Without a priority list, the factor with the highest enum value wins. With a list, each
	/// factor maps to its index in the list, or -1 when absent. The highest index wins, and all -1
	/// gives eNone.
	/// </summary>
	public DDAFactors GetPriorityDDAFactor( ChurnType inChurn, PlayerSkillLevel inPlayerSkill, AddictionType inAddiction, 
	                                       SpendingType inSpending, BoosterAccumulatorType inAccumulator )
	{
		DDAFactors retFactor = DDAFactors.eNone;
		const int totalFactors = 6; //--Total no of types
		
		List <int> lDDAPriorityList = RYConfigManager.SharedInstance().DDAPriorityList ();
		int[] lArrToRecord = new int [totalFactors];
		if(lDDAPriorityList == null)
		{
			lArrToRecord[0] = (int) (GetInAppPurchaseEquivalentDDAFactor());
			lArrToRecord[1] = (int) (GetChurningEquivalentDDAFactor(inChurn));
			lArrToRecord[2] = (int) GetPlayerSkillEquivalentDDAFactor(inPlayerSkill);
			lArrToRecord[3] = (int) (GetAddictionEquivalentDDAFactor(inAddiction));
			lArrToRecord[4] = (int) (GetSpendingEquivalentDDAFactor(inSpending));
			lArrToRecord[5] = (int) (GetBoosterAccumulatorEquivalentDDAFactor(inAccumulator));
		}
		else
		{
			lArrToRecord[0] = (lDDAPriorityList.IndexOf((int) (GetInAppPurchaseEquivalentDDAFactor())));
			lArrToRecord[1] = (lDDAPriorityList.IndexOf((int) (GetChurningEquivalentDDAFactor(inChurn))));
			lArrToRecord[2] = (lDDAPriorityList.IndexOf((int) GetPlayerSkillEquivalentDDAFactor(inPlayerSkill)));
			lArrToRecord[3] = (lDDAPriorityList.IndexOf((int) (GetAddictionEquivalentDDAFactor(inAddiction))));
			lArrToRecord[4] = (lDDAPriorityList.IndexOf((int) (GetSpendingEquivalentDDAFactor(inSpending))));
			lArrToRecord[5] = (lDDAPriorityList.IndexOf((int) (GetBoosterAccumulatorEquivalentDDAFactor(inAccumulator))));          
		}
		
		int lMaxIndex = lArrToRecord[0];
		for(int i =1; i < totalFactors; i++)
		{
			if(lArrToRecord[i] > lMaxIndex)
			{
				lMaxIndex = lArrToRecord[i];   
			}
		}
		
		if(lDDAPriorityList == null)
		{
			retFactor = (DDAFactors)(lMaxIndex);
		}
		else if(lMaxIndex >= 0)
		{
			retFactor = (DDAFactors)(lDDAPriorityList[lMaxIndex]);
		}
		
		return retFactor;
	}

	public DDAFactors GetInAppPurchaseEquivalentDDAFactor( )
	{
		DDAFactors retVal = DDAFactors.eNone;
		// Needs both the config switch and the IN_APP_PURCHASE flag.
		if (RYConfigManager.SharedInstance ().IsEnableInAppPurchaseEffect () && mInAppPurchaseEffect)
		{
			retVal = DDAFactors.eInAppPurchase;
		}
		
		return retVal;
	}

	public DDAFactors GetChurningEquivalentDDAFactor( ChurnType inChurn )
	{
		DDAFactors retVal = DDAFactors.eNone;
		
		// Suppressed once churn has been handled or once a session is already recorded for today.
		if (RYConfigManager.SharedInstance ().IsEnableChurning() && !mIsIgnoreChurning && !SharedInstance().UserSessionTimeExistsForDate(DateTime.Now)) 
		{
			switch (inChurn)
			{
			case ChurnType.eNonChurning:
				retVal = DDAFactors.eNonChurning;
				break;
			case ChurnType.eModerateChurning:
			case ChurnType.eHighChurning:
			case ChurnType.eChurned:
				retVal = DDAFactors.eChurning;
				break;
			default:
				retVal = DDAFactors.eNone;
				break;
			}
		}
		return 	retVal;
	}
	
	public DDAFactors GetPlayerSkillEquivalentDDAFactor( PlayerSkillLevel inPlayerSkill )
	{
		DDAFactors retVal = DDAFactors.eNone;
		if (RYConfigManager.SharedInstance ().IsEnablePlayerSkill() ) 
		{
			switch (inPlayerSkill)
			{
			case PlayerSkillLevel.eHighSkilledPlayer:
				retVal = DDAFactors.eHighSkilled;
				break;
			case PlayerSkillLevel.eOptimalSkilledPlayer:
				retVal = DDAFactors.eOptimalSkilled;
				break;
			case PlayerSkillLevel.eLowSkilledPlayer:
				retVal = DDAFactors.eLowSkilled;
				break;
			default:
				retVal = DDAFactors.eNone;
				break;
			}
		}
		return retVal;
	}

	public DDAFactors GetAddictionEquivalentDDAFactor( AddictionType inAddiction )
	{
		DDAFactors retVal = DDAFactors.eNone;
		
		// Suppressed once mIsIgnoreAddiction is set.
		if (RYConfigManager.SharedInstance ().IsEnableAddiction() && !mIsIgnoreAddiction) 
		{
			switch (inAddiction)
			{
			case AddictionType.eHeavilyAddicted:
				retVal = DDAFactors.eHeavilyAddicted;
				break;
			case AddictionType.eFairlyAddicted:
				retVal = DDAFactors.eFairlyAddicted;
				break;
			case AddictionType.eLessAddicted:
				retVal = DDAFactors.eLessAddicted;
				break;
			default:
				retVal = DDAFactors.eNone;
				break;
			}
		}

		return retVal;
	}

	public DDAFactors GetSpendingEquivalentDDAFactor( SpendingType inSpending )
	{
		DDAFactors retVal = DDAFactors.eNone;
		if (RYConfigManager.SharedInstance ().IsEnableSpending()) 
		{
			switch (inSpending)
			{
			case SpendingType.eHeavySpender:
				retVal = DDAFactors.eHeavySpender;
				break;
			case SpendingType.eMediumSpender:
				retVal = DDAFactors.eMediumSpender;
				break;
			case SpendingType.eLowSpender:
				retVal = DDAFactors.eLowSpender;
				break;
			case SpendingType.eNonSpender:
				retVal = DDAFactors.eNonSpender;
				break;
			default:
				retVal = DDAFactors.eNone;
				break;
			}
		}

		return retVal;
	}

	public DDAFactors GetBoosterAccumulatorEquivalentDDAFactor( BoosterAccumulatorType inAccumulator )
	{
		DDAFactors retVal = DDAFactors.eNone;

		if (RYConfigManager.SharedInstance ().IsEnableBoosterAccumulator()) 
		{
			switch (inAccumulator)
			{
			case BoosterAccumulatorType.eBoosterAccumulator: 
				retVal = DDAFactors.eBoosterAccumulator;
				break;
			case BoosterAccumulatorType.eNonBoosterAccumulator:
				retVal = DDAFactors.eNonBoosterAccumulator;
				break;
			default:
				retVal = DDAFactors.eNone;
				break;
			}
		}
		return retVal;
	}

#endregion

#region Payer Status	
	/// <summary>
	/// A missing status is stored as "Non_Payer" before it is returned.
	/// </summary>
	public string GetPayerStatus() 
	{
		string payerStatus  = "Non_Payer";
		if (mUserDetails.ContainsKey(kPayerStatus)) 
		{
			payerStatus = mUserDetails[kPayerStatus].ToString();
		}
		else 
		{
			mUserDetails.Add(kPayerStatus, payerStatus);
		}
		return payerStatus;
	}
	
	public void SetPayerStatus(string payerStatus) 
	{
		if(mUserDetails.ContainsKey (kPayerStatus))
		{
			mUserDetails[kPayerStatus] = payerStatus;
		}
		else
		{
			mUserDetails.Add (kPayerStatus,payerStatus);
		}
	}
	
	/// <summary>
	/// A missing cost is stored as 0 before it is returned.
	/// </summary>
	public float GetIAPCostStatus() 
	{
		float iapCost = 0;
		if (mUserDetails.ContainsKey(kIAPCostStatus)) 
		{
			iapCost = System.Convert.ToSingle(mUserDetails[kIAPCostStatus]);
		}
		else 
		{
			mUserDetails.Add(kIAPCostStatus, iapCost);
		}
		return iapCost;
	}
	
	public void SetIAPCostStatus(float iapCost)
	{
		if(mUserDetails.ContainsKey (kIAPCostStatus))
		{
			mUserDetails[kIAPCostStatus] = iapCost;
		}
		else
		{
			mUserDetails.Add (kIAPCostStatus, iapCost);
		}
	}
	
	/// <summary>
	/// A missing count is stored as 0 before it is returned.
	/// </summary>
	public int GetIAPCount() 
	{
		int iapCount = 0;
		if (mUserDetails.ContainsKey(kIAPCountStatus)) 
		{
			iapCount = System.Convert.ToInt32(mUserDetails[kIAPCountStatus]);
		}
		else 
		{
			mUserDetails.Add(kIAPCountStatus, iapCount);
		}
		return iapCount;
	}
	
	public void SetIAPCount(int iapCount)
	{
		if(mUserDetails.ContainsKey (kIAPCountStatus))
		{
			mUserDetails[kIAPCountStatus] = iapCount;
		}
		else
		{
			mUserDetails.Add (kIAPCountStatus, iapCount);
		}
	}
	
	
#endregion

#region Reuse Functions
	
	/// <summary>
	/// Returns false until SetMagicWandTutorialShown has stored true.
	/// </summary>
	public bool IsMagicWandTutorialShown()
	{
		bool showTut = false;
		if(mUserDetails.ContainsKey(kMagicWandTutShown))
		{
			showTut = System.Convert.ToBoolean(mUserDetails[kMagicWandTutShown]);
		}
		
		return showTut;
	}
	
	public void SetMagicWandTutorialShown()
	{
		if(mUserDetails.ContainsKey(kMagicWandTutShown))
		{
			mUserDetails[kMagicWandTutShown] = true;
		}
		else
		{
			mUserDetails.Add(kMagicWandTutShown, true);
		}
	}
	
#endregion

#region Social Activity
	/// <summary>
	/// Adds count to the stored total for the activity. For shares, the new total is passed to the
	/// share achievement check.
	/// </summary>
	public void SetSocialActivitiesCount(SocialActivities activityType, int count)
	{
		string lCurrStr;
		int activityType1 = (int)activityType;
		lCurrStr = activityType1.ToString ();
		int lVal = count;
		
		Dictionary <string, System.Object> lSocialActivity = !mUserDetails.ContainsKey (kSocialActivity)
			? null : (mUserDetails [kSocialActivity] as Dictionary <string, System.Object>);
		lSocialActivity = lSocialActivity != null ? lSocialActivity : (new Dictionary <string, System.Object> ());
		if (lSocialActivity.ContainsKey (lCurrStr)) 
		{
			lVal = System.Convert.ToInt32(lSocialActivity[lCurrStr]) + count;
			lSocialActivity [lCurrStr as string] = lVal;
		}
		else 
		{
			lSocialActivity [lCurrStr as string] = lVal;
		}
		
		mUserDetails [kSocialActivity] = lSocialActivity;

		if (activityType == SocialActivities.eShares) 
		{
			RYAchievementManager.SharedInstance().AchievementCheckForShareWithFriends(lVal);
		}
	}
	
	public int GetSocialActivityCount( Almevia.SocialActivities activityType )
	{
		int lRetVal = 0;
		string lCurrStr;
		int activityType1 = (int)activityType;
		lCurrStr = activityType1.ToString ();
		
		Dictionary <string, System.Object> lSocialActivity = !mUserDetails.ContainsKey (kSocialActivity)
			? null : (mUserDetails [kSocialActivity] as Dictionary <string, System.Object>);
		lSocialActivity = lSocialActivity != null ? lSocialActivity : (new Dictionary <string, System.Object> ());
		if (lSocialActivity.ContainsKey (lCurrStr)) 
		{
			lRetVal = System.Convert.ToInt32 (lSocialActivity [lCurrStr as string]);
		}
		
		return lRetVal;
	}
#endregion

#region Robinhood Scenario
	/// <summary>
	/// Adds one to the location's counter and sends the updated count as a custom user detail.
	/// </summary>
	public void SetGoldSinkTimesAtLocation(GoldSinkLocation sinkLocation)
	{
		string lCurrStr;
		int activityType1 = (int)sinkLocation;
		lCurrStr = activityType1.ToString ();
		int lVal = 1;
		
		Dictionary <string, System.Object> robinhoodInfo = !mUserDetails.ContainsKey (kGoldSinkLocation)
			? null : (mUserDetails [kGoldSinkLocation] as Dictionary <string, System.Object>);
		
		robinhoodInfo = robinhoodInfo != null ? robinhoodInfo : (new Dictionary <string, System.Object> ());
		if (robinhoodInfo.ContainsKey (lCurrStr)) 
		{
			robinhoodInfo[lCurrStr as string] = (System.Convert.ToInt64 (robinhoodInfo [lCurrStr as string]) + lVal);
		}
		else 
		{
			robinhoodInfo [lCurrStr as string] = lVal;
		}
		
		mUserDetails [kGoldSinkLocation] = robinhoodInfo;
		
		RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail ("gold_sink_"+sinkLocation, GetGoldSinkTimesAtLocation(sinkLocation));
	}
	
	/// <summary>
	/// Returns 0 for a location whose counter has never been incremented.
	/// </summary>
	public int GetGoldSinkTimesAtLocation( GoldSinkLocation sinkLocation )
	{
		int retVal = 0;
		string lCurrStr;
		int activityType1 = (int)sinkLocation;
		lCurrStr = activityType1.ToString ();
		
		Dictionary <string, System.Object> robinhoodInfo = !mUserDetails.ContainsKey (kGoldSinkLocation)
			? null : (mUserDetails [kGoldSinkLocation] as Dictionary <string, System.Object>);
		robinhoodInfo = robinhoodInfo != null ? robinhoodInfo : (new Dictionary <string, System.Object> ());
		if (robinhoodInfo.ContainsKey (lCurrStr)) 
		{
			retVal = System.Convert.ToInt32 (robinhoodInfo [lCurrStr as string]);
		}
		return retVal;
	}
	
	/// <summary>
	/// Appends without checking for duplicates, so the count is the number of calls, not the number
	/// of distinct chefs.
	/// </summary>
	public void SetChefPurchaseFromRobinhood(int chefID)
	{
		List <System.Object> robinHoodChefs = !mUserDetails.ContainsKey (kRobinhoodChefPurchase)
			? null : (mUserDetails [kRobinhoodChefPurchase] as List <System.Object>);
		robinHoodChefs = robinHoodChefs != null ? robinHoodChefs : (new List <System.Object>());
		robinHoodChefs.Add(chefID);
		mUserDetails[kRobinhoodChefPurchase] = robinHoodChefs;
	}
	
	public int GetChefPurchaseFromRobinhoodCount()
	{
		int retCount = 0;
		List <System.Object> robinHoodChefs = !mUserDetails.ContainsKey (kRobinhoodChefPurchase)
			? null : (mUserDetails [kRobinhoodChefPurchase] as List <System.Object>);
		if (robinHoodChefs != null) 
		{
			retCount = robinHoodChefs.Count;
		}
		return retCount;
	}
#endregion

#region Getting Started
	/// <summary>
	/// Moves keys from the older user-details layout into crucial progress, overwriting any value
	/// already there, and then moves achievement data out into its own map. It runs at startup and
	/// after each sync.
	/// </summary>
	private void PerformDataSplitInUserDetailForOldUsers()
	{
		if (mUserDetails != null) 
		{
			if (mCrucialUserProgress == null) 
			{
				mCrucialUserProgress = new Dictionary<string , System.Object>();
			}
			if (mUserDetails.ContainsKey (kChefUpgradeKey)) 
			{
				mCrucialUserProgress[kChefUpgradeKey] = mUserDetails[kChefUpgradeKey];
				mUserDetails.Remove(kChefUpgradeKey);
			}
			if (mUserDetails.ContainsKey (kChefPurchaseKey)) 
			{
				mCrucialUserProgress[kChefPurchaseKey] = mUserDetails[kChefPurchaseKey];
				mUserDetails.Remove(kChefPurchaseKey);
			}
			if (mUserDetails.ContainsKey (kUserCreditBalanceKey)) 
			{
				mCrucialUserProgress[kUserCreditBalanceKey] = mUserDetails[kUserCreditBalanceKey];
				mUserDetails.Remove(kUserCreditBalanceKey);
			}
			if (mUserDetails.ContainsKey (kUserVirtualItemBalanceKey)) 
			{
				mCrucialUserProgress[kUserVirtualItemBalanceKey] = mUserDetails[kUserVirtualItemBalanceKey];
				mUserDetails.Remove(kUserVirtualItemBalanceKey);
			}
			if (mUserDetails.ContainsKey (kAchivementProgress)) 
			{
				mCrucialUserProgress[kAchivementProgress] = mUserDetails[kAchivementProgress];
				mUserDetails.Remove(kAchivementProgress);
			}
		}
		if (mCrucialUserProgress != null) 
		{
			if (mAchievementProgress == null) 
			{
				mAchievementProgress = new Dictionary<string, object>();
			}
			if(mCrucialUserProgress.ContainsKey(kAchivementProgress))
			{
				// A stored value that is not a dictionary leaves mAchievementProgress null, which
				// the AchievementProgress getter later replaces with an empty map.
				mAchievementProgress = mCrucialUserProgress[kAchivementProgress] as Dictionary<string, object>;
				mCrucialUserProgress.Remove(kAchivementProgress);
			}
		}
	}
#endregion

#region Methods for saving sunscription details
	/// <summary>
	/// Saves all user data at once. DeleteSubscriptionInfo removes the key but does not save.
	/// </summary>
	public void SaveSubscriptionInfo (Dictionary<string, System.Object> info)
	{
		if (mUserDetails.ContainsKey(kSubscriptionInfoDetail)) 
		{
			mUserDetails[kSubscriptionInfoDetail] = info;
		}
		else 
		{
			mUserDetails.Add(kSubscriptionInfoDetail, info);
		}
		SaveUpdatedUserData();
	}

	public Dictionary<string, System.Object> GetSubscriptionInfo()
	{
		Dictionary<string, System.Object> retVal = null;
		if (mUserDetails.ContainsKey (kSubscriptionInfoDetail)) 
		{
			retVal = mUserDetails[kSubscriptionInfoDetail] as Dictionary<string, System.Object>;
		}
		
		return retVal;
	}

	public void DeleteSubscriptionInfo()
	{
		if (mUserDetails.ContainsKey (kSubscriptionInfoDetail)) 
		{
			mUserDetails.Remove(kSubscriptionInfoDetail);
		}
	}

	/// <summary>
	/// Counts how many times each pack id has been used; the first use stores 1.
	/// </summary>
	public void SaveForReusedPack(int packID)
	{
		string packIDStr = packID.ToString();
		if (mUserDetails.ContainsKey (kSubscriptionPackIdsCount)) 
		{
			Dictionary<string, System.Object> reusedPackInfo = mUserDetails [kSubscriptionPackIdsCount] as Dictionary<string, System.Object>;
			if(reusedPackInfo == null)
			{
				reusedPackInfo = new Dictionary<string, System.Object>();
			}
			if(reusedPackInfo.ContainsKey(packIDStr))
			{
				int prevVal = System.Convert.ToInt32(reusedPackInfo[packIDStr]);
				prevVal ++;
				reusedPackInfo[packIDStr] = prevVal;
				mUserDetails[kSubscriptionPackIdsCount] = reusedPackInfo;
			}
			else
			{
				reusedPackInfo.Add(packIDStr, 1);
				mUserDetails[kSubscriptionPackIdsCount] = reusedPackInfo;
			}
		} 
		else 
		{
			Dictionary<string, System.Object> reusedPackInfo = new Dictionary<string, System.Object>();
			reusedPackInfo.Add(packIDStr, 1);
			mUserDetails.Add(kSubscriptionPackIdsCount, reusedPackInfo);
		}
	}
		
    /// <summary>
    /// A pack counts as used once it has any count stored.
    /// </summary>
    public bool IsPackUsedAlready(int packID)
	{
		bool retVal = false;
		
		string packIDStr = packID.ToString ();
		if (mUserDetails.ContainsKey (kSubscriptionPackIdsCount)) 
		{
			Dictionary<string, System.Object> reusedPackInfo = mUserDetails [kSubscriptionPackIdsCount] as Dictionary<string, System.Object>;
			if(reusedPackInfo != null)
			{
				if(reusedPackInfo.ContainsKey(packIDStr))
				{
					retVal = true;
				}
			}
		} 
		return retVal;
	}
#endregion
}
