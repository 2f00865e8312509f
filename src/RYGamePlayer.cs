/*
 * Holds one lazily created record of the level in play, which grid, UI and level-end code read and
 * update. Setting CURRENT_LEVEL runs LoadLevel, which builds the goal lists, the allowed
 * ingredient colours and the chef list, and clears the counters; goal, score and move calls then
 * work on that state. Collection calls count GOAL_DETAILS down and raise GameEventManager events
 * so the goal panel redraws, while TARGET_GOALS is only read as the starting counts for
 * percentages. Match scores lower REMAINING_HITPOINTS and fill recipes, bonus methods add to SCORE
 * alone, and play time is kept in PlayerPrefs, not in fields.
 */
using System;
using System.Collections.Generic;
using Almevia;
using UnityEngine;

/// <summary>
/// The player's live state in the level being played. Setting CURRENT_LEVEL (again, for a retry)
/// loads that level's moves, goals, recipes and chefs from the level config and clears every
/// per-level counter. Goal counts go down as ingredients, blockers and collectibles are collected;
/// the recipe goals fill with the match scores, each recipe taking an equal share of the level's
/// target hit points.
/// </summary>
public class RYGamePlayer
{
	private static RYGamePlayer mGlobalRef;

	/// <summary>
	/// Added once per call of updateScoreForBooster that names a booster.
	/// </summary>
	private const int kScorePerBoosterCell = 20;
	private const int kScorePerInGameBooster = 100;
	private const int kScorePerGoal = 500;
	/// <summary>
	/// Paid for each move left at the end; for example 4 moves left add 1000.
	/// </summary>
	private const int kScorePerRemainingMove = 250;
	/// <summary>
	/// Completion percentage, recipes included, at or above which an unfinished level counts as a
	/// near miss.
	/// </summary>
	private const float kNearMissPercentage = 80f;

	/// <summary>
	/// LoadLevel reads the level's distribution array by position against this array, so entry i of
	/// the config belongs to entry i here.
	/// </summary>
	private static readonly IngredientsType[] kBasicIngredients = { IngredientsType.eFruits, IngredientsType.eMeat, IngredientsType.eVeggies, IngredientsType.eMilkProducts, IngredientsType.eSpices };
	private static readonly List<IngredientsType> kCandyTypesIngredients = new List<IngredientsType> { IngredientsType.eCandy, IngredientsType.eCookie, IngredientsType.eFlour, IngredientsType.eSugar };
	/// <summary>
	/// Each pot blocker and the one ingredient colour whose matches can break it.
	/// </summary>
	private static readonly Dictionary<IngredientBlockers, IngredientsType> kColorSpecificBlockers = new Dictionary<IngredientBlockers, IngredientsType>
	{
		{ IngredientBlockers.eRedPot, IngredientsType.eFruits },
		{ IngredientBlockers.ePinkPot, IngredientsType.eMeat },
		{ IngredientBlockers.eYellowPot, IngredientsType.eMilkProducts },
		{ IngredientBlockers.eGreenPot, IngredientsType.eVeggies },
		{ IngredientBlockers.eBrownPot, IngredientsType.eSpices },
	};
	// Blockers that are a cell type of their own (RYCell.CELL_TYPE) or part of a large blocker.
	private static readonly List<IngredientBlockers> kNonBreakableBlockers = new List<IngredientBlockers>
	{
		IngredientBlockers.eNone, IngredientBlockers.eNoBlocker, IngredientBlockers.eLargeBlockerBottom,
		IngredientBlockers.eStagnantCounterBlocker, IngredientBlockers.eNormalCounterBlocker, IngredientBlockers.eMovingCounterBlocker,
		IngredientBlockers.eColorStagnantCounterBlocker, IngredientBlockers.eColorNormalCounterBlocker, IngredientBlockers.eColorMovingCounterBlocker,
		IngredientBlockers.eWoodenCrate, IngredientBlockers.eCandyBasket, IngredientBlockers.ePlant, IngredientBlockers.eBreadToaster,
		IngredientBlockers.ePopCornMachine, IngredientBlockers.eChocolateMonster, IngredientBlockers.eJumpingChocolateMonster,
		IngredientBlockers.ePumpkin, IngredientBlockers.eCrabCrate, IngredientBlockers.eBlueberry, IngredientBlockers.eWobblyJelly,
		IngredientBlockers.eJamJarStack, IngredientBlockers.eJamJarQueue, IngredientBlockers.eRainbowCake, IngredientBlockers.ePizza,
		IngredientBlockers.eGroceryBag, IngredientBlockers.eEssenceBottle, IngredientBlockers.eColorEater, IngredientBlockers.eSelfSameColorEater,
		IngredientBlockers.eStationaryChickenEgg,
	};
	// Blockers laid over an ingredient: the ingredient still matches and a star passes through.
	private static readonly List<IngredientBlockers> kOverlayBlockers = new List<IngredientBlockers> { IngredientBlockers.eOilSpill, IngredientBlockers.eFungus, IngredientBlockers.eCharcoal };

	/// <summary>
	/// Written only through CURRENT_LEVEL, whose setter also reloads the level.
	/// </summary>
	private int mCurrentLevel;
	/// <summary>
	/// Kept between 0 and the spawn-order count minus one by the property setter; LoadLevel writes
	/// 0 directly.
	/// </summary>
	private int mMagicalHatSpawnOrder;
	/// <summary>
	/// Completed goals whose bonus has already been paid, so UpdateScoreForGoalComplete pays each
	/// goal only once.
	/// </summary>
	private int mGoalsScored;
	private Almevia.CellFallTypes mCellFallType;
	/// <summary>
	/// Score poured into the current recipe so far; it goes back to 0 when that recipe is served.
	/// </summary>
	private double mCurrentRecipeFilled;
	/// <summary>
	/// Score one recipe needs: the level's hit points split evenly, for example 3000 over 3 recipes
	/// gives 1000 each.
	/// </summary>
	private double mRecipeHealth;
	private bool mShowLoadingPercentage;
	/// <summary>
	/// Turn counters for itemTypeToSpawnNext and candyTypeToSpawnNext; they only grow and are
	/// reduced modulo the wanted list.
	/// </summary>
	private int mNextItemIndex;
	private int mNextCandyIndex;
	/// <summary>
	/// Move numbers that already got a broom stick, so a move spawns at most one.
	/// </summary>
	private HashSet<int> mBroomStickMoves = new HashSet<int>();
	/// <summary>
	/// Free collection places, handed out first in, first out.
	/// </summary>
	private List<Vector3> mAvailablePositions = new List<Vector3>();
	private Dictionary<VirtualPurchaseItems, int> mInGameBoostersUsed = new Dictionary<VirtualPurchaseItems, int>();
	private Dictionary<int, int> mBoostersUsed = new Dictionary<int, int>();
	private Dictionary<IngredientsType, int> mBoostersUsedOnIngredient = new Dictionary<IngredientsType, int>();

	public bool m_disableTouch;
	public bool m_InitialLoadAnimation;
	public bool m_itemsFalling;
	/// <summary>
	/// Colours allowed on the board this level, rebuilt by LoadLevel or by special-event chefs;
	/// IsValidIngredient checks against it.
	/// </summary>
	public IngredientsType[] mValidIngredients = new IngredientsType[0];
	public readonly List<IngredientsType> kItemTypesIngredients = new List<IngredientsType> { IngredientsType.eHumptyDumpty, IngredientsType.eGummyBear, IngredientsType.eFrenchFries, IngredientsType.eDonut, IngredientsType.eConeGirl, IngredientsType.eItem };
	public readonly List<IngredientBlockers> kNeglectableBlockers = new List<IngredientBlockers>(kOverlayBlockers) { IngredientBlockers.eNone };
	public readonly List<IngredientBoosters> kMagicalHatBoosterSpawnOrders = new List<IngredientBoosters> { IngredientBoosters.eHorizontalBooster, IngredientBoosters.eVerticalBooster, IngredientBoosters.eBomberBooster, IngredientBoosters.eCrossBlaster, IngredientBoosters.eDiagonalBooster };

	/// <summary>
	/// Every collection starts non-null so callers can read them before a level is loaded;
	/// LEVELMAP_LEVEL is -1 until a level is set.
	/// </summary>
	private RYGamePlayer()
	{
		LEVELMAP_LEVEL = -1;
		CurrentChefList = new List<int>();
		GOAL_DETAILS = new List<GoalDetail>();
		TARGET_GOALS = new List<GoalDetail>();
		ApplianceList = new List<int>();
		CHEF_BOOSTERS_USED = new Dictionary<string, int>();
		CONNECTION_DETAILS = new Dictionary<string, int>();
	}

	public static RYGamePlayer SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYGamePlayer();
		}
		return mGlobalRef;
	}

	#region LEVEL
	public int CURRENT_LEVEL
	{
		get { return mCurrentLevel; }
		// Assigning the same level again still reloads it, which is how a retry starts from fresh
		// counters.
		set
		{
			mCurrentLevel = value;
			LEVELMAP_LEVEL = value;
			LoadLevel();
		}
	}

	public int LEVELMAP_LEVEL { get; set; }
	public int TARGET_MOVES { get; private set; }
	public int REMAINING_MOVES { get; private set; }
	public int TOTAL_MOVES_MADE { get; private set; }
	public bool USER_MADE_MOVE { get; private set; }
	public int SCORE { get; private set; }
	public double REMAINING_HITPOINTS { get; private set; }
	public List<GoalDetail> GOAL_DETAILS { get; private set; }
	public List<GoalDetail> TARGET_GOALS { get; private set; }
	public List<int> ApplianceList { get; private set; }
	public List<int> CurrentChefList { get; private set; }
	public bool CanShowDummyRecipe { get; private set; }
	public bool IS_CUSTOM_MAX_ATTEMPTS { get; private set; }
	public int INITIAL_ITEMS_COUNT { get; private set; }
	public int INITIAL_CANDIES_COUNT { get; private set; }
	public int MOVES_PURCHASE_COUNT { get; private set; }
	public int TOTAL_EXTRA_MOVES_PURCHASE_COUNT { get; set; }
	public bool LEVEL_COMPLETE_SHOWN { get; set; }
	public bool IS_NEAR_MISS { get; private set; }
	public bool isInGridGamePlay { get; set; }
	public bool PAUSE_ON_VIEW { get; set; }
	public bool HAS_TUT_FLOW_STARTED { get; set; }
	public bool CELLS_SPAWNED_FIRST_TIME { get; set; }
	public bool CHOCOLATE_COLLECTED { get; set; }
	public bool isStarOrGingyGettingCollected { get; private set; }
	public int CELL_FALL_COUNTER { get; set; }
	public int TOTAL_CELL_FALL_COUNT { get; private set; }
	public int MATCH_COUNT { get; set; }
	public int ANIM_MATCH_COUNT { get; set; }
	public RYCell MATCHED_CELL { get; set; }
	public RYCell BoosterSelectedIngredient { get; set; }
	public InGameUIDisplay CurrentSelectedBoosterType { get; set; }
	public int USER_PREV_INDEX { get; set; }
	public int STAR_CREDIT { get; set; }
	public int NEW_RECIPE_ID { get; set; }
	private AudioClips mPreviousVoiceOver;
	public int TOTAL_RECIPES_COMPLETED_THIS_TURN { get; private set; }
	public bool IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE { get; private set; }
	public int MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN { get; private set; }
	public Dictionary<string, object> INGAME_USAGE { get; private set; }
	public Dictionary<string, int> CHEF_BOOSTERS_USED { get; private set; }
	public Dictionary<string, int> CONNECTION_DETAILS { get; private set; }
	public RYLeaderboardFriendInfo USER_HIGHER_SCORE { get; set; }
	public RYLeaderboardFriendInfo FRIEND_HIGHER_SCORE { get; set; }

	// A voice-over goes with the encouraging text, so setting it marks the text shown on this move.
	public AudioClips PREVIOUS_VOICE_OVER
	{
		get { return mPreviousVoiceOver; }
		set
		{
			mPreviousVoiceOver = value;
			IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE = true;
			MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN = TOTAL_MOVES_MADE;
		}
	}

	public Almevia.CellFallTypes CELL_FALL_TYPE
	{
		get { return mCellFallType; }
		// Every assignment counts toward TOTAL_CELL_FALL_COUNT, even one that repeats the current
		// type.
		set
		{
			mCellFallType = value;
			TOTAL_CELL_FALL_COUNT++;
		}
	}

	// The spawn order is walked round, so every placement gets a booster.
	public int CURRENT_MAGICAL_HAT_SPAWN_ORDER
	{
		get { return mMagicalHatSpawnOrder; }
		// Wraps round the list; for example 7 with five spawn orders stores 2.
		set { mMagicalHatSpawnOrder = value % kMagicalHatBoosterSpawnOrders.Count; }
	}

	public int TOTAL_VACANT_PLACE_FOR_COLLECTION
	{
		get { return mAvailablePositions.Count; }
	}

	public int BADGE_COUNT
	{
		// Counts badge thresholds the score has reached; thresholds of 1000, 3000 and 6000 with a
		// score of 3500 give 2, and a missing list gives 0.
		get
		{
			int lBadges = 0;
			foreach (int lScore in RYGridConfigManger.Instance().getBadgeScores() ?? new List<int>())
			{
				if (SCORE >= lScore)
				{
					lBadges++;
				}
			}
			return lBadges;
		}
	}

	/// <summary>
	/// Order matters: REMAINING_HITPOINTS is set before it is split into mRecipeHealth, and
	/// GOAL_DETAILS before CountGoalTypes reads it.
	/// </summary>
	void LoadLevel()
	{
		RYGridConfigManger lGrid = RYGridConfigManger.Instance();
		TARGET_MOVES = lGrid.getMovesCountForLevel(mCurrentLevel);
		REMAINING_MOVES = TARGET_MOVES;
		TOTAL_MOVES_MADE = 0;
		USER_MADE_MOVE = false;
		SCORE = 0;
		mGoalsScored = 0;
		REMAINING_HITPOINTS = lGrid.GetTargetHitPoint();
		GOAL_DETAILS = RYLevelConfig.Instance().GetLevelGoals(mCurrentLevel);
		TARGET_GOALS = RYLevelConfig.Instance().GetLevelGoals(mCurrentLevel);
		CanShowDummyRecipe = RYLevelConfig.Instance().canShowDummyRecipes(mCurrentLevel);
		List<int> lRecipes = lGrid.GetTargetRecipeIds();
		ApplianceList = lGrid.GetApplianceList(lRecipes);
		// With no recipes the whole hit points stand as one recipe's health, and the division by
		// zero is avoided.
		mRecipeHealth = lRecipes.Count > 0 ? REMAINING_HITPOINTS / lRecipes.Count : REMAINING_HITPOINTS;
		mCurrentRecipeFilled = 0;
		// Any non-zero difficulty offset on the level's max attempts marks it as custom.
		IS_CUSTOM_MAX_ATTEMPTS = RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(mCurrentLevel) != 0;

		List<IngredientsType> lValid = new List<IngredientsType>();
		float[] lDistribution = lGrid.getIntialDistributionFromConfigForLevel();
		for (int i = 0; i < kBasicIngredients.Length; i++)
		{
			// A colour is allowed when no distribution exists, when the array ends before it, or
			// when its share is above 0. For example {0.3, 0, 0.4} allows fruits and veggies,
			// drops meat, and allows milk products and spices because they lie beyond the array.
			if (lDistribution == null || i >= lDistribution.Length || lDistribution[i] > 0)
			{
				lValid.Add(kBasicIngredients[i]);
			}
		}
		mValidIngredients = lValid.ToArray();

		List<int> lChefs = new List<int>();
		List<IngredientsType> lServed = new List<IngredientsType>();
		// One chef per allowed colour: the first unlocked chef of a colour wins, and chefs with no
		// ingredient type become eNone, which is never allowed, so they are skipped.
		foreach (int lChefId in RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel(mCurrentLevel))
		{
			object lType = RYChefDetailManager.SharedInstance().GetChefDataFromParam(lChefId, ChefParam.eIngredientType);
			IngredientsType lIngredient = lType == null ? IngredientsType.eNone : (IngredientsType)Convert.ToInt32(lType);
			if (lValid.Contains(lIngredient) && !lServed.Contains(lIngredient))
			{
				lServed.Add(lIngredient);
				lChefs.Add(lChefId);
			}
		}
		CurrentChefList = lChefs;

		// These count goal entries of each kind, not the amounts the goals ask for.
		INITIAL_ITEMS_COUNT = CountGoalTypes(kItemTypesIngredients);
		INITIAL_CANDIES_COUNT = CountGoalTypes(kCandyTypesIngredients);
		mNextItemIndex = 0;
		mNextCandyIndex = 0;
		mBroomStickMoves.Clear();
		mInGameBoostersUsed.Clear();
		mBoostersUsed.Clear();
		mBoostersUsedOnIngredient.Clear();
		CHEF_BOOSTERS_USED = new Dictionary<string, int>();
		CONNECTION_DETAILS = new Dictionary<string, int>();
		MOVES_PURCHASE_COUNT = 0;
		TOTAL_EXTRA_MOVES_PURCHASE_COUNT = 0;
		INGAME_USAGE = new Dictionary<string, object>();
		LEVEL_COMPLETE_SHOWN = false;
		IS_NEAR_MISS = false;
		CHOCOLATE_COLLECTED = false;
		CELLS_SPAWNED_FIRST_TIME = false;
		TOTAL_CELL_FALL_COUNT = 0;
		CELL_FALL_COUNTER = 0;
		mMagicalHatSpawnOrder = 0;
		MATCH_COUNT = 0;
		ANIM_MATCH_COUNT = 0;
		MATCHED_CELL = null;
		BoosterSelectedIngredient = null;
		CurrentSelectedBoosterType = InGameUIDisplay.eNone;
		STAR_CREDIT = 0;
		TOTAL_RECIPES_COMPLETED_THIS_TURN = 0;
		IS_ENCOURAGEMENT_TEXT_SHOWN_FOR_PREVIOUS_MOVE = false;
		MOVE_AT_WHICH_ENCOURAGEMENT_TEXT_SHOWN = 0;
		isStarOrGingyGettingCollected = false;
		m_disableTouch = false;
		m_itemsFalling = false;
	}

	int CountGoalTypes(List<IngredientsType> inTypes)
	{
		int lCount = 0;
		foreach (GoalDetail lGoal in GOAL_DETAILS)
		{
			if (lGoal.GOAL_TYPE == GoalType.eIngredient && inTypes.Contains((IngredientsType)lGoal.SubType))
			{
				lCount++;
			}
		}
		return lCount;
	}

	/// <summary>
	/// The chefs taken into the level. Special event chefs bring their own ingredients.
	/// </summary>
	public void UpdateCurrentLevelChefs(List<int> inChefIds, bool inIsSpecialEvent = false)
	{
		// Copies the list, so later changes to the caller's list do not reach the player state.
		CurrentChefList = new List<int>(inChefIds);
		// Only special events replace the allowed colours, with the chefs' distinct ingredients;
		// chefs without a type are skipped, and no chefs leave an empty array.
		if (inIsSpecialEvent)
		{
			List<IngredientsType> lValid = new List<IngredientsType>();
			foreach (int lChefId in CurrentChefList)
			{
				object lType = RYChefDetailManager.SharedInstance().GetChefDataFromParam(lChefId, ChefParam.eIngredientType);
				if (lType != null && !lValid.Contains((IngredientsType)Convert.ToInt32(lType)))
				{
					lValid.Add((IngredientsType)Convert.ToInt32(lType));
				}
			}
			mValidIngredients = lValid.ToArray();
		}
	}

	/// <summary>
	/// Counts a move the player made: one move fewer, and the per-move counters start again.
	/// </summary>
	public void userMadeMove()
	{
		USER_MADE_MOVE = true;
		TOTAL_MOVES_MADE++;
		// Never goes below zero, even if moves are counted after the last one.
		REMAINING_MOVES = Math.Max(0, REMAINING_MOVES - 1);
		TOTAL_RECIPES_COMPLETED_THIS_TURN = 0;
		isStarOrGingyGettingCollected = false;
		// The moves display is told at once, after the move counters have changed.
		GameEventManager.Instance.onUpdateRemainingMoves(REMAINING_MOVES);
	}

	public void addToTheRemainingMove(int inMoves)
	{
		REMAINING_MOVES += inMoves;
		GameEventManager.Instance.onUpdateRemainingMoves(REMAINING_MOVES);
	}

	public void updateMovesPurchaseCount()
	{
		MOVES_PURCHASE_COUNT++;
	}

	public void SetShowLoadingPrecentage(bool inShow)
	{
		mShowLoadingPercentage = inShow;
	}
	#endregion

	#region TIMER
	/// <summary>
	/// The start time is stored as UTC ticks in text, and the total is reset, so the level's time
	/// is counted from here.
	/// </summary>
	public void startLevelTimer()
	{
		isInGridGamePlay = true;
		PlayerPrefs.SetString(RYConstants.kRYStartTimerForLevel, DateTime.UtcNow.Ticks.ToString());
		PlayerPrefs.SetString(RYConstants.kRYTotalDurationForLevel, "0");
	}

	/// <summary>
	/// Adds the time since the stored start to the total, then moves the start to now, so calling
	/// it again does not count the same time twice. Without a start it does nothing.
	/// </summary>
	public void PauseLevelTimer()
	{
		string lStart = PlayerPrefs.GetString(RYConstants.kRYStartTimerForLevel, string.Empty);
		if (string.IsNullOrEmpty(lStart))
		{
			return;
		}
		long lPlayed = DateTime.UtcNow.Ticks - Convert.ToInt64(lStart);
		long lTotal = Convert.ToInt64(PlayerPrefs.GetString(RYConstants.kRYTotalDurationForLevel, "0")) + lPlayed;
		PlayerPrefs.SetString(RYConstants.kRYTotalDurationForLevel, lTotal.ToString());
		PlayerPrefs.SetString(RYConstants.kRYStartTimerForLevel, DateTime.UtcNow.Ticks.ToString());
	}

	public float LevelDurationInMinuts()
	{
		// Pausing first adds the running stretch to the total; for example 900,000,000 ticks (90
		// seconds) give 1.5 minutes.
		PauseLevelTimer();
		long lTotal = Convert.ToInt64(PlayerPrefs.GetString(RYConstants.kRYTotalDurationForLevel, "0"));
		return (float)TimeSpan.FromTicks(lTotal).TotalMinutes;
	}
	#endregion

	#region LEVEL END
	/// <summary>
	/// At the level end the level's rewards (gold, stars) and the stars earned by the moves left are credited, and the
	/// level is the last one completed.
	/// </summary>
	public void creditLevelEndRewards()
	{
		RYUserConfigManager lConfig = RYUserConfigManager.SharedInstance();
		foreach (CurrencyType lType in new[] { CurrencyType.eGoldBars, CurrencyType.eStars })
		{
			// STAR_CREDIT adds only to stars; gold bars get only the level's own reward.
			int lCredit = RYGridConfigManger.Instance().getRewardCountForLevel(CURRENT_LEVEL, lType) + (lType == CurrencyType.eStars ? STAR_CREDIT : 0);
			lConfig.SetUserBalance(lType, lConfig.GetUserBalance(lType) + lCredit);
		}
		// Clearing the star credit keeps a second call from paying it again.
		STAR_CREDIT = 0;
		RYAlmeviaExtraDataHolderManager.SharedInstance().LAST_LEVEL_COMPLETED = CURRENT_LEVEL;
	}
	#endregion

	#region INGREDIENTS AND BLOCKERS
	public bool IsValidIngredient(IngredientsType inType)
	{
		return Array.IndexOf(mValidIngredients, inType) >= 0;
	}

	public bool IsCandyTypeIngredient(IngredientsType inType)
	{
		return kCandyTypesIngredients.Contains(inType);
	}

	public bool IsItemTypeIngredient(IngredientsType inType)
	{
		return kItemTypesIngredients.Contains(inType);
	}

	/// <summary>
	/// Anything not in the non-breakable list counts as breakable, so a blocker kind missing from
	/// that list is treated as breakable.
	/// </summary>
	public bool IsBreakableBlocker(IngredientBlockers inBlocker)
	{
		return !kNonBreakableBlockers.Contains(inBlocker);
	}

	public bool IsSolidBlocker(IngredientBlockers inBlocker)
	{
		// Overlays are breakable but not solid, since the ingredient under them still matches.
		return IsBreakableBlocker(inBlocker) && !kOverlayBlockers.Contains(inBlocker);
	}

	public bool IsColorSpecificBlocker(IngredientBlockers inBlocker)
	{
		return kColorSpecificBlockers.ContainsKey(inBlocker);
	}

	/// <summary>
	/// A coloured blocker is broken only by matches of its own colour.
	/// </summary>
	public bool isBlockerDestructionIsValidForColoredBlocker(IngredientsType inIngredient, IngredientBlockers inBlocker)
	{
		IngredientsType lColour;
		// Blockers without a colour always allow it; for example a red pot hit by a meat match
		// gives false, and by a fruit match gives true.
		return !kColorSpecificBlockers.TryGetValue(inBlocker, out lColour) || lColour == inIngredient;
	}

	public List<RYCellDetails> getMatchedCellsDetail()
	{
		List<RYCellDetails> lDetails = new List<RYCellDetails>();
		foreach (RYCell lCell in RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS)
		{
			RYCellDetails lDetail = new RYCellDetails();
			// Only each matched cell's index and blocker are copied into the details.
			lDetail.changeCellTypeTo(lCell.CELL_INDEX, lCell.CELL_BLOCKER, 0, 0, 0);
			lDetails.Add(lDetail);
		}
		return lDetails;
	}
	#endregion

	#region GOALS
	/// <summary>
	/// Returns the first goal of that type and subtype in list order, or null if the level has
	/// none.
	/// </summary>
	GoalDetail FindGoal(GoalType inType, int inSubType)
	{
		foreach (GoalDetail lGoal in GOAL_DETAILS)
		{
			if (lGoal.GOAL_TYPE == inType && lGoal.SubType == inSubType)
			{
				return lGoal;
			}
		}
		return null;
	}

	void ReduceGoal(GoalType inType, int inSubType, int inCount)
	{
		GoalDetail lGoal = FindGoal(inType, inSubType);
		// Goals already at zero, or missing, change nothing and raise no event; the count never
		// goes below zero.
		if (lGoal != null && lGoal.COUNT > 0)
		{
			lGoal.COUNT = Math.Max(0, lGoal.COUNT - inCount);
			// The goal panel shows the new count at once (blockers it lists as delayed wait for their own events).
			GameEventManager.Instance.onUpdateObjectives(GOAL_DETAILS);
		}
	}

	public bool isGoalCleared()
	{
		// True when every goal is at zero or below, and also when the level has no goals.
		foreach (GoalDetail lGoal in GOAL_DETAILS)
		{
			if (lGoal.COUNT > 0)
			{
				return false;
			}
		}
		return true;
	}

	public bool IsBlockerTypeExistInGoal(IngredientBlockers inBlocker)
	{
		return FindGoal(GoalType.eBlockers, (int)inBlocker) != null;
	}

	public bool IS_PIZZA_BLOCKER_GOAL { get { return IsBlockerTypeExistInGoal(IngredientBlockers.ePizza); } }

	public bool IS_RAINBOW_CAKE_GOAL { get { return IsBlockerTypeExistInGoal(IngredientBlockers.eRainbowCake); } }

	public bool IS_GROCERYBAG_BLOCKER_GOAL { get { return IsBlockerTypeExistInGoal(IngredientBlockers.eGroceryBag); } }

	public void collectedIngredients(IngredientsType inType, int inCount = 1)
	{
		ReduceGoal(GoalType.eIngredient, (int)inType, inCount);
		if (inType == IngredientsType.eCookie)
		{
			// The goal panel leaves cookie goals to their own update.
			GameEventManager.Instance.onStarsObjectivesUpdate(GOAL_DETAILS);
		}
		// The collected amount is also added to CONNECTION_DETAILS under the type's number as
		// text, whether or not a goal asks for it.
		string lKey = ((int)inType).ToString();
		int lMatched;
		CONNECTION_DETAILS.TryGetValue(lKey, out lMatched);
		CONNECTION_DETAILS[lKey] = lMatched + inCount;
		if (inType == IngredientsType.eStar || IsItemTypeIngredient(inType))
		{
			// Cleared again by the next userMadeMove.
			isStarOrGingyGettingCollected = true;
		}
	}

	public void brokeBlockers(IngredientBlockers inBlocker, int inCount = 1)
	{
		ReduceGoal(GoalType.eBlockers, (int)inBlocker, inCount);
	}

	public void collectedCollectible(Collectibles inCollectible)
	{
		ReduceGoal(GoalType.eCollectible, (int)inCollectible, 1);
	}

	public void updateBlockerGoalsPanel(IngredientBlockers inBlocker)
	{
		// Counter blockers have their own panel event; every other blocker uses the general one.
		if (IsCounterBlocker(inBlocker))
		{
			GameEventManager.Instance.onCounterBlockerObjectivesUpdate(GOAL_DETAILS);
		}
		else
		{
			GameEventManager.Instance.onUpdateObjectives(GOAL_DETAILS);
		}
	}

	static bool IsCounterBlocker(IngredientBlockers inBlocker)
	{
		return inBlocker == IngredientBlockers.eStagnantCounterBlocker || inBlocker == IngredientBlockers.eNormalCounterBlocker || inBlocker == IngredientBlockers.eMovingCounterBlocker
			|| inBlocker == IngredientBlockers.eColorStagnantCounterBlocker || inBlocker == IngredientBlockers.eColorNormalCounterBlocker || inBlocker == IngredientBlockers.eColorMovingCounterBlocker;
	}

	public void updateBasketBlockerGoalsPanel()
	{
		GameEventManager.Instance.onUpdateObjectives(GOAL_DETAILS);
	}

	public void updateChickenEggBlockerGoalsPanel()
	{
		GameEventManager.Instance.onChickenEggObjectiveUpdate(GOAL_DETAILS);
	}

	public void updateCollectibleGoalsPanel()
	{
		GameEventManager.Instance.onCollectibleObjectivesUpdate(GOAL_DETAILS);
	}

	public void updateItemsGoalsPanel()
	{
		GameEventManager.Instance.onItemObjectivesUpdate(GOAL_DETAILS);
	}

	/// <summary>
	/// The share of the goal for this ingredient already collected, 0 to 100.
	/// </summary>
	public float percentageOfGoalCompleted(IngredientsType inType)
	{
		GoalDetail lGoal = FindGoal(GoalType.eIngredient, (int)inType);
		GoalDetail lTarget = null;
		foreach (GoalDetail lGoalTarget in TARGET_GOALS)
		{
			if (lGoalTarget.GOAL_TYPE == GoalType.eIngredient && lGoalTarget.SubType == (int)inType)
			{
				lTarget = lGoalTarget;
			}
		}
		// With no goal, or a target of zero or less, it reports 100 to avoid dividing by zero.
		if (lGoal == null || lTarget == null || lTarget.COUNT <= 0)
		{
			return 100f;
		}
		// For example a target of 20 with 5 left gives 75.
		return (lTarget.COUNT - lGoal.COUNT) * 100f / lTarget.COUNT;
	}

	/// <summary>
	/// The share of all goals collected, 0 to 100, recipe goals counted only when asked for.
	/// </summary>
	public double cumulativePercentageOfGoalCompletion(bool inWithRecipes)
	{
		double lTarget = 0;
		double lLeft = 0;
		// Pairs the two lists by position, so the current and target goals must stay in the same
		// order; the recipe check reads the current list's type.
		for (int i = 0; i < GOAL_DETAILS.Count && i < TARGET_GOALS.Count; i++)
		{
			if (!inWithRecipes && GOAL_DETAILS[i].GOAL_TYPE == GoalType.eRecipe)
			{
				continue;
			}
			lTarget += TARGET_GOALS[i].COUNT;
			// Counts below zero are taken as zero. For example targets 10 and 20 with 4 and 0 left
			// give (30 - 4) * 100 / 30, about 86.7.
			lLeft += Math.Max(0, GOAL_DETAILS[i].COUNT);
		}
		return lTarget <= 0 ? 100 : (lTarget - lLeft) * 100 / lTarget;
	}

	public List<IngredientsType> targetIngredientsTypesForLevel()
	{
		List<IngredientsType> lTypes = new List<IngredientsType>();
		foreach (GoalDetail lGoal in TARGET_GOALS)
		{
			// Only the five basic colours count here; candy and item goals are left out.
			if (lGoal.GOAL_TYPE == GoalType.eIngredient && Array.IndexOf(kBasicIngredients, (IngredientsType)lGoal.SubType) >= 0)
			{
				lTypes.Add((IngredientsType)lGoal.SubType);
			}
		}
		return lTypes;
	}

	// The still-wanted goal ingredients of the given kinds, taken in turn.
	IngredientsType NextGoalIngredient(List<IngredientsType> inKinds, ref int ioIndex)
	{
		List<IngredientsType> lWanted = new List<IngredientsType>();
		foreach (GoalDetail lGoal in GOAL_DETAILS)
		{
			if (lGoal.GOAL_TYPE == GoalType.eIngredient && lGoal.COUNT > 0 && inKinds.Contains((IngredientsType)lGoal.SubType))
			{
				lWanted.Add((IngredientsType)lGoal.SubType);
			}
		}
		if (lWanted.Count == 0)
		{
			return IngredientsType.eNone;
		}
		// The wanted list is rebuilt each call, so the index walks whatever is still wanted; for
		// example with Donut and GummyBear wanted and an index of 3, 3 % 2 = 1 gives GummyBear.
		// With none wanted it returns eNone and the index does not move.
		IngredientsType lNext = lWanted[ioIndex % lWanted.Count];
		ioIndex++;
		return lNext;
	}

	public IngredientsType itemTypeToSpawnNext()
	{
		return NextGoalIngredient(kItemTypesIngredients, ref mNextItemIndex);
	}

	public IngredientsType candyTypeToSpawnNext()
	{
		return NextGoalIngredient(kCandyTypesIngredients, ref mNextCandyIndex);
	}

	public bool isBroomStickAlreadySpawnedForTheMove(int inMove)
	{
		return mBroomStickMoves.Contains(inMove);
	}

	public void addBroomStickForTheMove(int inMove)
	{
		mBroomStickMoves.Add(inMove);
	}

	public void addToAvailablePosition(Vector3 inPosition)
	{
		mAvailablePositions.Add(inPosition);
	}

	/// <summary>
	/// Takes a free place for a collected item; the item's own place when none is free.
	/// </summary>
	public Vector3 getAvailablePositionForCollection()
	{
		if (mAvailablePositions.Count == 0)
		{
			// The zero vector tells the caller that no free place is left.
			return Vector3.zero;
		}
		Vector3 lPosition = mAvailablePositions[0];
		mAvailablePositions.RemoveAt(0);
		return lPosition;
	}

	public void updateNearMissState()
	{
		// A near miss needs unfinished goals and at least 80 percent done, recipe goals included.
		IS_NEAR_MISS = !isGoalCleared() && cumulativePercentageOfGoalCompletion(true) >= kNearMissPercentage;
	}

	public GameFailReason getLevelFailReason()
	{
		if (isGoalCleared())
		{
			return GameFailReason.eNone;
		}
		// Checked in order: goals cleared gives no failure; all non-recipe goals done with hit
		// points left is a hit-point failure; otherwise the near-miss state is refreshed and picks
		// between near miss and goal failure.
		if (REMAINING_HITPOINTS > 0 && cumulativePercentageOfGoalCompletion(false) >= 100)
		{
			return GameFailReason.eHitPoints;
		}
		updateNearMissState();
		return IS_NEAR_MISS ? GameFailReason.eNearMissGoal : GameFailReason.eIngredientGoalFail;
	}

	public PlayerCategoryType GetPlayerCategoryType()
	{
		int lFailed = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(mCurrentLevel);
		int lMax = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(mCurrentLevel, true);
		// A max of zero or less never makes a casual player.
		return (lMax > 0 && lFailed >= lMax) ? PlayerCategoryType.eCasualPlayer : PlayerCategoryType.Normal;
	}
	#endregion

	#region RECIPES AND SCORE
	GoalDetail CurrentRecipeGoal()
	{
		foreach (GoalDetail lGoal in GOAL_DETAILS)
		{
			// The first unserved recipe goal in list order is the current one, so recipes are
			// cooked in the order the goals list them.
			if (lGoal.GOAL_TYPE == GoalType.eRecipe && lGoal.COUNT > 0)
			{
				return lGoal;
			}
		}
		return null;
	}

	/// <summary>
	/// The recipe being cooked and the health it still needs; null when all are served.
	/// </summary>
	public GoalDetailTemp getCurrentRecipeTemp()
	{
		GoalDetail lRecipe = CurrentRecipeGoal();
		if (lRecipe == null)
		{
			return null;
		}
		GoalDetailTemp lTemp = new GoalDetailTemp();
		lTemp.SubType = lRecipe.SubType;
		// Rounded up; for example 1000 - 333.5 gives 667.
		lTemp.HEALTH = (int)Math.Ceiling(mRecipeHealth - mCurrentRecipeFilled);
		return lTemp;
	}

	/// <summary>
	/// The score of a match cooks the current recipe; a recipe filled is served.
	/// </summary>
	public void removeHealthPointsFromRecipeSequence(int inScore)
	{
		GoalDetail lRecipe = CurrentRecipeGoal();
		if (lRecipe == null)
		{
			return;
		}
		mCurrentRecipeFilled += inScore;
		// For example with a health of 1000, 900 filled and a score of 250 the fill reaches 1150,
		// so the recipe is served and the fill goes back to 0; the 150 over is not carried to the
		// next recipe.
		if (mCurrentRecipeFilled >= mRecipeHealth)
		{
			lRecipe.COUNT = 0;
			mCurrentRecipeFilled = 0;
		}
	}

	/// <summary>
	/// How many recipes this turn's score serves, for the encouragement text.
	/// </summary>
	public void updateRecipeCompletedInThisTurn(int inScore)
	{
		// Reads the fill before removeHealthPointsFromRecipeSequence adds the same score, so it
		// has to be called first to count that recipe; each call counts at most one.
		if (CurrentRecipeGoal() != null && mCurrentRecipeFilled + inScore >= mRecipeHealth)
		{
			TOTAL_RECIPES_COMPLETED_THIS_TURN++;
		}
	}

	public void updateRemainingHitPoints(int inScore)
	{
		// Hit points stop at zero while the score keeps growing.
		REMAINING_HITPOINTS = Math.Max(0, REMAINING_HITPOINTS - inScore);
		SCORE += inScore;
	}

	public void updateScoreForBooster(IngredientsType inType, IngredientBoosters inBooster)
	{
		if (inBooster != IngredientBoosters.eNone)
		{
			SCORE += kScorePerBoosterCell;
		}
	}

	public void updateScoreForInGameBooster(VirtualPurchaseItems inItem)
	{
		SCORE += kScorePerInGameBooster;
	}

	/// <summary>
	/// The goal bonus, once for each goal completed since the last call.
	/// </summary>
	public void UpdateScoreForGoalComplete()
	{
		// For example with 3 goals done and 1 already paid, 1000 is added and the paid count
		// becomes 3; Math.Max keeps the paid count from falling.
		int completed = GOAL_DETAILS.FindAll(g => g.COUNT <= 0).Count;
		SCORE += Math.Max(0, completed - mGoalsScored) * kScorePerGoal;
		mGoalsScored = Math.Max(mGoalsScored, completed);
	}

	public void updateScoreForRemaingMoves()
	{
		// For example 4 moves left add 1000.
		SCORE += REMAINING_MOVES * kScorePerRemainingMove;
	}

	/// <summary>
	/// A skipped level is scored as won with every badge.
	/// </summary>
	public void updateScoreForSkipLevel()
	{
		foreach (int lScore in RYGridConfigManger.Instance().getBadgeScores() ?? new List<int>())
		{
			// Raises the score to the highest badge threshold and never lowers it.
			SCORE = Math.Max(SCORE, lScore);
		}
	}

	#endregion

	#region BOOSTERS
	public void activateChefBooster(int inBooster)
	{
		// Keyed by the booster's enum name, so its counts read by name.
		countUp(CHEF_BOOSTERS_USED, ((IngredientBoosters)inBooster).ToString());
	}

	public void usedBoostersCount(int inBoosterMask)
	{
		countUp(mBoostersUsed, inBoosterMask);
	}

	public void userUsedTheBooster(IngredientsType inType)
	{
		countUp(mBoostersUsedOnIngredient, inType);
	}

	public void updateInGameBoosterDetails(VirtualPurchaseItems inItem)
	{
		countUp(mInGameBoostersUsed, inItem);
	}

	/// <summary>
	/// A key not yet present starts at 0, so the first count stores 1.
	/// </summary>
	static void countUp<T>(Dictionary<T, int> counts, T key)
	{
		int lCount;
		counts.TryGetValue(key, out lCount);
		counts[key] = lCount + 1;
	}

	public int getInGameBoosterUsedCount(VirtualPurchaseItems inItem)
	{
		int lCount;
		mInGameBoostersUsed.TryGetValue(inItem, out lCount);
		return lCount;
	}

	/// <summary>
	/// A move made with an in-game booster selected counts as one use of that booster.
	/// </summary>
	public void updateInGameBoosterCount()
	{
		if (CurrentSelectedBoosterType != InGameUIDisplay.eNone || BoosterSelectedIngredient != null)
		{
			// The key is the selected booster type's name, which is eNone when only an ingredient
			// was chosen; only the chosen ingredient is cleared here.
			string key = CurrentSelectedBoosterType.ToString();
			INGAME_USAGE[key] = (INGAME_USAGE.TryGetValue(key, out object count) ? (int)count : 0) + 1;
			BoosterSelectedIngredient = null;
		}
	}
	#endregion
}
