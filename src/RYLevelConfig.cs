/*
 * Reads one level's settings from a level dictionary fetched through RYConfigManager and turns
 * them into typed values, goal lists, grid sizes and trimmed layout grids for gameplay. A single
 * lazily created instance, returned by Instance, caches the dictionary for one level at a time.
 * Methods that take a level number reload it through updateDetails when the cached level differs,
 * while parameterless getters read whichever level was last loaded, so a level-taking call has to
 * come first. Many lookups fall back to a fixed default when a key is missing or cannot be
 * converted. Layout getters unpack flat lists into fixed 7x7, 7x8 or 8x7 grids, then drop empty
 * edge rows and columns to the size given by gridMaxRowCount and gridMaxColumnCount, switching to
 * "_final" variants once CanLoadFinalLayout reports enough failed attempts.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Almevia;

public class RYLevelConfig : IDisposable 
{
	/// <summary>
	/// Shared instance created on the first Instance() call; objects built with the public
	/// constructor keep their own separate cache.
	/// </summary>
	private static RYLevelConfig          global_ref = null;
	/// <summary>
	/// Level number whose data is in mLevelDetails, with -1 meaning nothing is loaded yet. Only
	/// updateDetails sets it, and only after the "level_N" lookup succeeds, so a failed load leaves
	/// the previous level's number and data in place.
	/// </summary>
	private int                           m_currentLevel = -1;
	/// <summary>
	/// The "level_N" entry of the level's detail file: raw parsed values (numbers, bools, lists,
	/// nested dictionaries) that each getter converts on every read.
	/// </summary>
	private Dictionary<string, object>    mLevelDetails = null;
	private const int                     MAX_ROW_COUNT = 7;
	private const int                     MAX_COL_COUNT = 7;

	/// <summary>
	/// Key names into mLevelDetails used by the getters below.
	/// </summary>
	private string kMaxAttemptsKey   = "max_attempts";
	private string kStickSkin        = "stick_skin";	
	private string ingredientTypeKey = "ingredient_type";
	private string ingredientBlockerTypeKey = "blocker_id";
	private string blockerStrengthKey = "blocker_strength";
	private string boosterKey = "booster";
	private string boosterStrengthKey = "booster_level";
	private string collectibleKey = "collectible";
	private string portalTypeKey = "portal_type";
	private string portalIdKey = "portal_id";
	private string dynamicBlockersKey = "dynamic_blockers";
	private string kMovesToJump      = "move_jump";
	private string kMaxCells		 = "max_cells";
	private string kIngredientToSpawn = "ingredient_spawn_count";	
	private string kMaxChocolateCount = "max_chocolate_count";
	private string gridStyleKey = "grid_style";
	private string customOutOfMovesKey = "custom_out_moves";
	private string outOfMovesConfigKey = "out_of_moves_config";

	public RYLevelConfig()
	{

	}

	/// <summary>
	/// Fetches the detail file for inLevel and takes the entry named "level_" plus the number, so
	/// level 12 reads key "level_12". Every exception is swallowed, so on failure callers keep
	/// seeing the previously cached level, or null if none was ever loaded.
	/// </summary>
	private void updateDetails(int inLevel)
	{		
		try
		{			
			Dictionary<string, object> tmpLevelDetails = 
				RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(inLevel);

			// A null file leaves both cached fields untouched.
			if(tmpLevelDetails!=null)
			{
				// The indexer throws on a missing key before either field is assigned; a value
				// that is not a dictionary becomes null while m_currentLevel still moves to
				// inLevel.
				mLevelDetails = tmpLevelDetails["level_" + inLevel.ToString()] as Dictionary<string, object>;		
				m_currentLevel = inLevel;
			}
			
		}
		catch
		{
		}

	}

	/// <summary>
	/// Builds the goal list in a fixed order: recipes (only when dummy recipes are off), then
	/// ingredients, blockers, collectibles and hidden objects. The list getters return an empty
	/// list when "target_goals" or their sub-key is missing, so a level without goals yields an
	/// empty result. Each entry must carry "id" and "count"; a missing one throws out of this
	/// method.
	/// </summary>
	public List<GoalDetail> GetLevelGoals(int inLevel)
	{

		List<GoalDetail> goalDetails = new List<GoalDetail>();
		
		// The reload runs first so that getCurrentGridStyle below, which takes no level, reads
		// inLevel's data.
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		int recipesCount = Instance().GetTargetRecipeCount(inLevel);

		List<int> recipeIDs = new List<int>();		
		recipeIDs = Instance().GetTargetRecipeIds(inLevel);
		
		bool showDummies = Instance().canShowDummyRecipes(inLevel);

		if (showDummies == false)
		{
			// Each recipe goal has count 1, and goal order follows the "recipe_visual_order" list.
			for (int recipeID = 0 ; recipeID < recipeIDs.Count; recipeID++)
			{
				GoalDetail genRecipe = new GoalDetail(GoalType.eRecipe, recipeIDs[recipeID], 1);
				goalDetails.Add(genRecipe);
			}
		}
		
		List<object> goalIngredients = Instance().getTargetIngredients(inLevel);
		
		foreach(object ingredient in goalIngredients)
		{
			Dictionary<string, object> ingredientDetail = ingredient as Dictionary<string, object>;
			int ingredientType = Convert.ToInt32(ingredientDetail["id"]);
			int ingrdientCount = Convert.ToInt32(ingredientDetail["count"]);
			GoalDetail ingDetail = new GoalDetail(GoalType.eIngredient, ingredientType, ingrdientCount); 
			goalDetails.Add(ingDetail);
		}

		List<object> goalBlockers = Instance().getTargetBlockers(inLevel);

		GridStyle style = Instance().getCurrentGridStyle();

		foreach(object blocker in goalBlockers)
		{
			Dictionary<string, object> blockerDetail = blocker as Dictionary<string, object>;
			int count = Convert.ToInt32(blockerDetail["count"]);

			// Blocker entries with a count of zero or below are left out, whereas ingredients,
			// collectibles and hidden objects are added whatever their count.
			if (count > 0)
			{
				IngredientBlockers blockerType = (IngredientBlockers)Convert.ToInt32(blockerDetail["id"]);
				// On theme-based grids the goal records the id returned by getBlockerIdForTheme
				// for the theme of this level's 20-level block, rather than the stored id.
				if (style == GridStyle.eThemeBased)
				{
					blockerType = Instance().getBlockerIdForTheme((IngredientBlockers)Convert.ToInt32(blockerDetail["id"]),
					                                              Instance().getGridThemeForLevel(inLevel));
				}
				
				GoalDetail blckDetail = new GoalDetail(GoalType.eBlockers, (int)blockerType, count); 
				goalDetails.Add(blckDetail);
			}
		}

		List<object> goalCollectible = Instance().getTargetCollectible(inLevel);
		
		foreach(object collectibles in goalCollectible)
		{
			Dictionary<string, object> collectibleDetail = collectibles as Dictionary<string, object>;
			int ingredientType = Convert.ToInt32(collectibleDetail["id"]);
			int ingrdientCount = Convert.ToInt32(collectibleDetail["count"]);
			GoalDetail colDetail = new GoalDetail(GoalType.eCollectible, ingredientType, ingrdientCount); 
			goalDetails.Add(colDetail);
		}

		List<object> goalHiddenObject = Instance().getTargetHiddenObject(inLevel);
		
		foreach(object hidden in goalHiddenObject)
		{
			Dictionary<string, object> hiddenDetail = hidden as Dictionary<string, object>;
			int ingredientType = Convert.ToInt32(hiddenDetail["id"]);
			int ingrdientCount = Convert.ToInt32(hiddenDetail["count"]);
			GoalDetail hidDetail = new GoalDetail(GoalType.eHiddenObject, ingredientType, ingrdientCount); 
			goalDetails.Add(hidDetail);
		}

		return goalDetails;
	}

	/// <summary>
	/// Returns null, not an empty list, when "level_badges" is missing, is not a list, or is empty,
	/// so callers must check for null. An entry that fails conversion becomes 0 so the positions
	/// stay aligned: [100, "x", 300] gives [100, 0, 300].
	/// </summary>
	public List<int> getBadgeScores()
	{
		List<object> scoresList = new List<object>();
		try
		{
			scoresList = mLevelDetails["level_badges"] as List<object>;
		}
		catch
		{
		}

		List<int> badgeScores = null;

		if(scoresList!=null)
		{
			for(int i = 0; i < scoresList.Count; i++)
			{
				if(badgeScores==null)
				{
					badgeScores = new List<int>();
				}
				try
				{
					badgeScores.Add(Convert.ToInt32(scoresList[i]));
				}
				catch
				{
					badgeScores.Add(0);
				}
			}
		}

		return badgeScores;
	}

	/// <summary>
	/// Reads the cached level; a missing or unconvertible "stick_skin" gives eNo.
	/// </summary>
	public SideBlockerSkin getSideBlockerSkin()
	{
		SideBlockerSkin inVal = SideBlockerSkin.eNo;
		try
		{
			inVal = (SideBlockerSkin)Convert.ToInt32(mLevelDetails[kStickSkin]);
		}
		catch
		{
			inVal = SideBlockerSkin.eNo;
		}

		return inVal;
	}

	/// <summary>
	/// Defaults to 1 when "track_counter" is missing or unconvertible.
	/// </summary>
	public int getMoveTrackCounter()
	{
		int inVal = 1;
		try
		{
			inVal = Convert.ToInt32(mLevelDetails["track_counter"]);
		}
		catch
		{
		}
		return inVal;
	}

	/// <summary>
	/// The stored value must be a boxed bool. A number such as 1 fails the cast, and the result is
	/// false.
	/// </summary>
	public bool canShowDummyRecipes(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		bool inVal = false;
		try
		{
			inVal = (bool)mLevelDetails["show_dummy_recipes"];
		}
		catch
		{
		}
		return inVal;
	}

	/// <summary>
	/// Defaults to 1 when "fungus_counter" is missing or unconvertible.
	/// </summary>
	public int getFungusCounter()
	{
		int inVal = 1;
		try
		{
			inVal = Convert.ToInt32(mLevelDetails["fungus_counter"]);
		}
		catch
		{
		}
		return inVal;
	}

	/// <summary>
	/// Returns at least three entries unless an entry fails conversion. A missing key makes the
	/// catch fill [10, 20, 30], which then passes the length check unchanged. A stored list shorter
	/// than three gets 10, 20, 30 appended: [15] becomes [15, 10, 20, 30].
	/// </summary>
	public List<int> getBadgePercentages()
	{
		List<object> badgePercentList =  new List<object>();
		try
		{
			badgePercentList = mLevelDetails["badge_percentages"] as List<object>;
		}
		catch
		{
			badgePercentList.Add(10);
			badgePercentList.Add(20);
			badgePercentList.Add(30);
		}

		// The appends go into the list held inside mLevelDetails itself, so later calls for the
		// same loaded level see the padded list and do not pad it again.
		if(badgePercentList == null || badgePercentList.Count < 3)
		{
			if(badgePercentList == null)
			{
				badgePercentList = new List<object>();
			}
			badgePercentList.Add(10);
			badgePercentList.Add(20);
			badgePercentList.Add(30);
		}

		List<int> cutSceneType = new List<int>();

		// Entries are converted one by one; any entry that cannot be converted throws out of this
		// method.
		for(int i = 0; i < badgePercentList.Count; i++)
		{
			cutSceneType.Add(Convert.ToInt32(badgePercentList[i]));
		}

		return cutSceneType;
	}

	/// <summary>
	/// Logs and returns eNone when "cut_scene_type" is absent.
	/// </summary>
	public CutSceneType getCutSceneType()
	{
		CutSceneType inVal = CutSceneType.eNone;
		try
		{
			inVal = (CutSceneType)Convert.ToInt32(mLevelDetails["cut_scene_type"]);
		}
		catch
		{
			RYUtilities.LogText("cut_scene_type key doesnt exist");
		}
		return inVal;
	}

	/// <summary>
	/// Defaults to showing the skip button; only a stored boolean false hides it.
	/// </summary>
	public bool canShowSkipButton()
	{
		bool inVal = true;
		try
		{
			inVal = (bool)mLevelDetails["cut_scene_skip"];
		}
		catch
		{
			RYUtilities.LogText("cut_scene_skip key doesnt exist");
		}
		return inVal;
	}

	/// <summary>
	/// Returns the raw "target_ingredient" list under "target_goals", one dictionary with "id" and
	/// "count" per item, or an empty list when either key is missing. A present value that is not a
	/// list comes back as null.
	/// </summary>
	public List<object> getTargetIngredients(int inlevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inlevel) 
		{
			updateDetails(inlevel);
		}

		Dictionary<string, object> levelGoals =  new Dictionary<string, object> (); 
		
		List<object> targetIngredients = new List<object>();
		try
		{
			levelGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try
			{
				targetIngredients = levelGoals["target_ingredient"] as List<object>;
			}
			catch
			{
			}
		}
		catch
		{
		}

		return targetIngredients;
	}

	/// <summary>
	/// Defaults to true; only a stored boolean false turns repetition off.
	/// </summary>
	public bool IsTutorialRepetitive()
	{
		bool inVal = true;
		try
		{
			inVal = (bool)mLevelDetails["is_repetitive"];
		}
		catch
		{
		}
		return inVal;
	}

	/// <summary>
	/// Same lookup as getTargetIngredients, under the "target_collectibles" key.
	/// </summary>
	public List<object> getTargetCollectible(int inlevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inlevel) 
		{
			updateDetails(inlevel);
		}
		
		Dictionary<string, object> levelGoals =  new Dictionary<string, object> (); 
		
		List<object> targetCollectibles = new List<object>();
		try
		{
			levelGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try
			{
				targetCollectibles = levelGoals["target_collectibles"] as List<object>;
			}
			catch
			{
			}
		}
		catch
		{
		}
		
		return targetCollectibles;
	}

	/// <summary>
	/// Same lookup as getTargetIngredients, under the "target_hidden_objects" key.
	/// </summary>
	public List<object> getTargetHiddenObject(int inlevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inlevel) 
		{
			updateDetails(inlevel);
		}
		
		Dictionary<string, object> levelGoals =  new Dictionary<string, object> (); 
		
		List<object> targetCollectibles = new List<object>();
		try
		{
			levelGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try
			{
				targetCollectibles = levelGoals["target_hidden_objects"] as List<object>;
			}
			catch
			{
			}
		}
		catch
		{
		}
		
		return targetCollectibles;
	}
	
	/// <summary>
	/// Same lookup as getTargetIngredients, under the "target_blockers" key.
	/// </summary>
	public List<object> getTargetBlockers(int inlevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inlevel) 
		{
			updateDetails(inlevel);
		}
		
		Dictionary<string, object> levelGoals =  new Dictionary<string, object> (); 
		
		List<object> targetBlockers = new List<object>();
		try
		{
			levelGoals = mLevelDetails["target_goals"] as Dictionary<string, object>;
			try
			{
				targetBlockers = levelGoals["target_blockers"] as List<object>;
			}
			catch
			{
			}
		}
		catch
		{
		}
		
		return targetBlockers;
	}

	
	/// <summary>
	/// Falls back to 10 moves when "total_moves" is missing or invalid.
	/// </summary>
	public int getMovesCountForLevel(int inlevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inlevel) 
		{
			updateDetails(inlevel);
		}
		
		int totalMoves = 10;
		try
		{
			totalMoves = Convert.ToInt32(mLevelDetails["total_moves"]);
		}
		catch
		{
		}
		
		return totalMoves;
	}

	/// <summary>
	/// Grants exactly one extra move once the failed attempts on the current level reach the
	/// configured maximum, otherwise 0. With a maximum of 5, the fifth failure gives 1. The maximum
	/// is read from the cached level, so that should be the current level.
	/// </summary>
	public int getAdditionalMovesAfterAttempts()
	{
		int numMoves = 0;
		int numAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		int maxAttempt = int.MaxValue;

		maxAttempt = getMaxAttemptsForLevelFromConfig();

		if(maxAttempt!=-1 && numAttempts >= maxAttempt)
		{
			numMoves = 1;
		}

		return numMoves;
	}

	
	/// <summary>
	/// Falls back to 3 when "total_recipes" is missing or invalid.
	/// </summary>
	public int getRecipeCountForLevel(int inlevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inlevel) 
		{
			updateDetails(inlevel);
		}
		
		int totalRecpies = 3;
		try
		{
			totalRecpies = Convert.ToInt32(mLevelDetails["total_recipes"]);
		}
		catch
		{
		}

		return totalRecpies;
	}

	/// <summary>
	/// Reads the cached level; defaults to 1 when "hearts_required" is missing.
	/// </summary>
	public int getRequiredEnergyCount()
	{
		int energyCount = 1;
		try
		{
			energyCount = Convert.ToInt32(mLevelDetails["hearts_required"]);
		}
		catch
		{
		}
		
		return energyCount;
	}

	bool HasAlreadyCompletedTheLevel(){
		int replayCount =  RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		return false;
	}

	/// <summary>
	/// Starts from "max_attempts" (10 if absent), caps it by the custom maximum when
	/// IS_CUSTOM_MAX_ATTEMPTS is set, adds the current level's DDA offset, and clamps at 0. For
	/// example, config 8 with custom 5 gives 5, and an offset of -7 then gives -2, clamped to 0.
	/// </summary>
	int getMaxAttemptsForLevelFromConfig()
	{
		int maxAttempts = 10;
		try
		{
			maxAttempts = Convert.ToInt32(mLevelDetails[kMaxAttemptsKey]);	
		}
		catch
		{
		}

		if (RYGamePlayer.SharedInstance().IS_CUSTOM_MAX_ATTEMPTS) 
		{
			// Takes the smaller of the two values, so the custom maximum can only lower the
			// configured one.
			maxAttempts = (RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts() >= maxAttempts) ? maxAttempts :  RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts();
		}

		maxAttempts += RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		int replayCount =  RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		// A negative offset can push the total below zero; clamping keeps the result at zero or
		// above.
		if (maxAttempts<0) {
			maxAttempts = 0;
		}

		return maxAttempts;
	}

	/// <summary>
	/// True once failed attempts reach the maximum. After a replay (replay count above zero),
	/// failures come from the replay counter instead of the first-play counter. With a maximum of 0
	/// it is true from the start, since 0 &gt;= 0. The layout, grid size and hit point getters use
	/// this to switch to their "_final" data.
	/// </summary>
	public bool CanLoadFinalLayout()
	{

		bool canLoad = false;

		int replayCount =  RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		int currentAttempts = 0;
		if (replayCount > 0) { //replayed levels.
			currentAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		} else {
			currentAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		}

		int maxAttempts = getMaxAttemptsForLevelFromConfig();

		if (currentAttempts >= maxAttempts) {
			canLoad = true;
		}

		return canLoad;
	}

	/// <summary>
	/// Lowers the total limit linearly with the attempt number and rounds up. With a maximum of 9
	/// attempts the limit is 3, so attempt 4 gives 3 - 12/9 ≈ 1.67, rounded up to 2, and attempt 9
	/// gives 0.
	/// </summary>
	int getOutOfMovesLimitForCurrentAttempt(int attempt)
	{

		int maxAttempts = getMaxAttemptsForLevelFromConfig();

		int totalOutOfMoves = getOutOfMovesLimit();

		float outOfMoves = totalOutOfMoves - (((float)(totalOutOfMoves * attempt))/maxAttempts);

		int outOfMovesCount = 0;

		outOfMovesCount = Mathf.CeilToInt(outOfMoves);

		return outOfMovesCount;
	}

	/// <summary>
	/// Takes a third of the maximum attempts, rounded to nearest: 10 gives 3.33, so 3, and 8 gives
	/// 2.67, so 3. A whole-number maximum divided by three never lands on a half.
	/// </summary>
	int getOutOfMovesLimit()
	{
		int outOfMovesLimit = 0;
		
		int maxAttempts = getMaxAttemptsForLevelFromConfig();
		outOfMovesLimit = Mathf.RoundToInt(maxAttempts/3.0f);

		return outOfMovesLimit;
	}

	/// <summary>
	/// Defaults to move 1 when "candy_start_spawn_move" is missing.
	/// </summary>
	int getCandySpawnMove()
	{
		int candySpawnMove = 1;
		try
		{
			candySpawnMove = Convert.ToInt32(mLevelDetails["candy_start_spawn_move"]);
		}
		catch
		{
		}
		
		return candySpawnMove;
	}

	/// <summary>
	/// A missing key and a stored eNone both end as eCookingDishes, so this never returns eNone.
	/// </summary>
	public Almevia.ContextGoalType GetContextGoalType()
	{
		ContextGoalType goalType = ContextGoalType.eCookingDishes;

		try
		{
			goalType = (ContextGoalType)Convert.ToInt32(mLevelDetails["context_goal_type"]);
		}
		catch
		{
			goalType = ContextGoalType.eCookingDishes;

		}
		if (goalType == ContextGoalType.eNone)
		{
			goalType = ContextGoalType.eCookingDishes;
		}
		return goalType;
	}

	/// <summary>
	/// Defaults to move 1 when "item_start_spawn_move" is missing.
	/// </summary>
	int getItemSpawnMove()
	{
		int itemSpawnMove = 1;
		try
		{
			itemSpawnMove = Convert.ToInt32(mLevelDetails["item_start_spawn_move"]);
		}
		catch
		{
		}
		
		return itemSpawnMove;
	}

	/// <summary>
	/// Creates the shared instance on the first call and returns the same object afterwards.
	/// </summary>
	public static RYLevelConfig Instance()
	{
		if (global_ref == null )
		{
			global_ref = new RYLevelConfig();
		}

		return global_ref;
	}

	/// <summary>
	/// Reads "rewards" as a list indexed by the currency's enum value minus 21, so the value 21
	/// maps to slot 0 and 22 to slot 1. A missing key uses the list [2, 0, 0]. A present value that
	/// is not a list becomes null and throws on indexing, as does a type whose index falls outside
	/// the list.
	/// </summary>
	public int getRewardCountForLevel(int inLevel,CurrencyType type)
	{
		int rewardCount = 2;

		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		List<object> rewardsList = null;
		
		try
		{
			 rewardsList = mLevelDetails["rewards"] as List<object>;
		}
		catch
		{
			rewardsList = new List<object>();
			rewardsList.Add(2);
			rewardsList.Add(0);
			rewardsList.Add(0);
		}
		
		rewardCount = Convert.ToInt32(rewardsList[((int)type - 21)]);

		return rewardCount;
	}

	/// <summary>
	/// Returns 0 unless "target_goals" holds a dictionary with "target_recipe_count". The
	/// ContainsKey checks make missing keys return 0 without an exception.
	/// </summary>
	public int GetTargetRecipeCount(int inLevel) 
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		int recipeToPrepare = 0;
		
		if (mLevelDetails != null) 
		{
			Dictionary<string, object> goalsDict   = (mLevelDetails.ContainsKey ("target_goals")   ? mLevelDetails ["target_goals"]   : null ) as Dictionary<string, object>;
			
			if (goalsDict != null) 
			{
				recipeToPrepare = (goalsDict.ContainsKey ("target_recipe_count") ? Convert.ToInt32 (goalsDict ["target_recipe_count"]) : 0);
			}
		}

		return recipeToPrepare;
	}

	/// <summary>
	/// Collects "recipe_id" from each entry of "recipe_visual_order" in list order, skipping
	/// entries without that key. Ids pass through Int16, so a value outside its range throws
	/// OverflowException.
	/// </summary>
	public List<int> GetTargetRecipeIds(int inLevel) 
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		List<int> recipes = new List<int>();
		
		if (mLevelDetails != null)
		{
			List<object> recipesOrder = (mLevelDetails.ContainsKey ("recipe_visual_order") ? mLevelDetails ["recipe_visual_order"] : null) as List<object>;
			
			if (recipesOrder != null)
			{
				for (int index = 0; index < recipesOrder.Count; index++)
				{
					Dictionary<string,object> recipeDict = (recipesOrder[index]) as Dictionary<string, object>;
					
					if (recipeDict.ContainsKey ("recipe_id")) 
					{
						short recipeID = Convert.ToInt16 (recipeDict ["recipe_id"]);
						recipes.Add (recipeID);
					}
				}	
			}
		}
		
		return recipes;
	}
	
	/// <summary>
	/// Makes the same walk over "recipe_visual_order" but collects "kitchen_id", and it does not
	/// reload. The cached level must already be loaded; a null mLevelDetails throws here.
	/// </summary>
	public List<int> GetKitchenThemeIdsForCurrentLevel() 
	{
		List<int> kitchenThemeIDs = new List<int>();
		
		{
			List<object> recipesOrder = (mLevelDetails.ContainsKey ("recipe_visual_order") ? mLevelDetails ["recipe_visual_order"] : null) as List<object>;
			
			if (recipesOrder != null)
			{
				for (int index = 0; index < recipesOrder.Count; index++)
				{
					Dictionary<string,object> recipeDict = (recipesOrder[index]) as Dictionary<string, object>;
					
					if (recipeDict.ContainsKey ("kitchen_id")) 
					{
						short kitchenThemeID = Convert.ToInt16 (recipeDict ["kitchen_id"]);
						kitchenThemeIDs.Add (kitchenThemeID);
					}
				}	
			}
		}
		
		return kitchenThemeIDs;
	}

	/// <summary>
	/// Returns the "indoor" or "outdoor" string list from "kitchen_env" for the given theme type.
	/// Other theme types, or a missing "kitchen_env", give an empty list. A missing indoor or
	/// outdoor sub-key throws, because ForEach then runs on null.
	/// </summary>
	public List<string> GetFloorDataForLevel(ThemeType inType)
	{
		Dictionary<string, object> floorDict = (mLevelDetails.ContainsKey ("kitchen_env") ? mLevelDetails ["kitchen_env"] : null) as Dictionary<string, object>;

		List<string> retVal = new List<string>();

		if (floorDict != null)
		{
			switch (inType) 
			{
				case ThemeType.eIndoor :
				{
					List<object> indoors = (floorDict.ContainsKey("indoor") ? floorDict["indoor"] : null) as List<object>;

					indoors.ForEach(x => {
						retVal.Add(x.ToString());
					});
					
				}
				break;

				case ThemeType.eOutdoor : 
				{
					List<object> outdoors = (floorDict.ContainsKey("outdoor") ? floorDict["outdoor"] : null) as List<object>;
					
					outdoors.ForEach(x => {
						retVal.Add(x.ToString());
					});					
				}
				break;
			}

		}

		return retVal;
	}

	/// <summary>
	/// Maps each recipe id to its appliance id through the recipe detail manager, keeping input
	/// order and count.
	/// </summary>
	public List<int> GetApplianceList(List<int> inList)
	{
		List<int> retVal = new List<int>();

		for(int index = 0; index < inList.Count; index++)
		{
			int recID = inList[index];
			int appTypeId = System.Convert.ToInt16(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam
			                                       (recID, RecipeParam.eRecipeApplianceId));
			retVal.Add (appTypeId);
		}

		return retVal;

	}

	/// <summary>
	/// Starts from "target_hitpoints" (4096 when absent) and switches to "target_hitpoints_final"
	/// once CanLoadFinalLayout holds and that value is positive. It then applies the chef-upgrade
	/// reduction and clamps the result at 0.
	/// </summary>
	public long GetTargetHitPoint()
	{
		long hitPoints = 0;
		hitPoints = ((mLevelDetails.ContainsKey("target_hitpoints") ? Convert.ToInt64(mLevelDetails["target_hitpoints"]) : 4096));
		if (CanLoadFinalLayout() && mLevelDetails.ContainsKey("target_hitpoints_final"))
		{
			hitPoints = Convert.ToInt64(mLevelDetails["target_hitpoints_final"]);
			// A final value of zero or below falls back to the regular hit points.
			if (hitPoints <= 0)
			{
				hitPoints = ((mLevelDetails.ContainsKey("target_hitpoints") ? Convert.ToInt64(mLevelDetails["target_hitpoints"]) : 4096));
			}
		}

#region CHEF UPGRADE LOGIC

		// When the listed chefs meet the upgrade expectation for this level, hit points drop by
		// the clamped percentage: 1000 at 25% gives (long)(1000 × 0.75) = 750. The cast truncates
		// toward zero.
		if (IsChefUpgradeLevel())
		{
			bool shouldReduceHitpoint = false;
			shouldReduceHitpoint = RYUserConfigManager.SharedInstance().AreChefsUpgradeAsExpected(GetUpgradeCheckChefIDs(),m_currentLevel);
			if (shouldReduceHitpoint)
			{
				int hitpointReductionPercenatage = GetHitPointReductionPercentage();

				if (hitPoints <= 0)
				{
					hitPoints = 0;
				}

				hitPoints = (long)(hitPoints * (1f - hitpointReductionPercenatage / 100f));
			}
		}

#endregion

		if (hitPoints <= 0)
		{
			hitPoints = 0;
		}

		return hitPoints;



	}
	
	/// <summary>
	/// Unpacks the flat "vertical_sticks_layout" list row by row into a 7-row, 8-column grid, so
	/// index 10 lands at row 1, column 2. Once CanLoadFinalLayout holds, a non-empty "_final" list
	/// is used instead. Returns null when no list is stored. Cells past a short list stay 0, and
	/// more than 56 entries throw IndexOutOfRangeException.
	/// </summary>
	private int[,] getCompleteVerticalSticksLayout(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}		

		List<object>   vSticksLayOuts = null;
		
		try
		{
			vSticksLayOuts = mLevelDetails["vertical_sticks_layout"] as List<object>;

			// Calling CanLoadFinalLayout first means the "_final" layout is used exactly when the
			// attempt count qualifies.
			if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("vertical_sticks_layout_final"))
			{
				List<object>   vSticksLayOuts_Final =  mLevelDetails["vertical_sticks_layout_final"] as List<object>;
				if (vSticksLayOuts_Final != null && vSticksLayOuts_Final.Count > 0)
				{
					vSticksLayOuts = vSticksLayOuts_Final;
				}
			}
		}
		catch
		{
		}

		int[,] sticks = new int[7,8];
		
		int row = 0;
		int col = 0;
		if (vSticksLayOuts != null) {
			for (int index = 0; index < vSticksLayOuts.Count; index++) {
				row = (int)index / 8;
				col = (int)index % 8;			

				int value = Convert.ToInt32 (vSticksLayOuts [index]);
				sticks [row, col] = value;
				sticks [row, col] = value;
			}
		} else {
			sticks = null;
		}
		
		return sticks;
	}
	
	/// <summary>
	/// Unpacks "horizontal_sticks_layout", or its non-empty "_final" variant, into 8 rows of 7, so
	/// index 10 lands at row 1, column 3. Returns null when no list is stored, and unfilled cells
	/// stay 0.
	/// </summary>
	private int[,] getCompleteHorizontalSticksLayout(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		List<object>   hSticksLayOuts = null;
		
		try
		{
			hSticksLayOuts = mLevelDetails ["horizontal_sticks_layout"] as List<object>;

			if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("horizontal_sticks_layout_final"))
			{
				List<object>   hSticksLayOuts_Final =  mLevelDetails["horizontal_sticks_layout_final"] as List<object>;
				if (hSticksLayOuts_Final != null && hSticksLayOuts_Final.Count > 0)
				{
					hSticksLayOuts = hSticksLayOuts_Final;
				}
			}
		}
		catch 
		{
		}

		int[,] sticks = new int[8,7];
		
		int row = 0;
		int col = 0;

		if (hSticksLayOuts != null) {
			for (int index = 0; index < hSticksLayOuts.Count; index++) {
				row = (int)index / 7;
				col = (int)index % 7;			

				int value = Convert.ToInt32 (hSticksLayOuts [index]);
				sticks [row, col] = value;
				sticks [row, col] = value;
			}
		} else {
			sticks = null;
		}
		
		return sticks;
	}

	/// <summary>
	/// Reads "grid_color" from the cached level, with eNormalBlue as the default.
	/// </summary>
	public GridColor getGridColorForLevel(int level)
	{		
		GridColor gridColor = GridColor.eNormalBlue;
		
		try
		{			
			gridColor = (GridColor)Convert.ToInt32(mLevelDetails["grid_color"]);
		}
		catch
		{
		}
		
		return gridColor;
	}

	/// <summary>
	/// Picks one theme per block of 20 levels from the display order: levels 1–20 use entry 0 and
	/// 21–40 use entry 1. Past the end of the list it gives eGrass.
	/// </summary>
	public GridTheme getGridThemeForLevel(int level)
	{
		List<int> displayOrder = RYConfigManager.SharedInstance().getThemeDisplayOrder();

		int index = ((int)(level - 1)/20);
		GridTheme gridTheme = Almevia.GridTheme.eGrass;

		if(displayOrder.Count>index)
		{
			gridTheme = (Almevia.GridTheme)displayOrder[index];
		}

		return gridTheme;
	}

	/// <summary>
	/// Only the five listed blockers can change; any other id is returned as is. The blocker's
	/// position in its own list picks the same position in the grid theme's list. blockerTheme
	/// stays eGrass, so an eGrass grid keeps the id unchanged. Examples: eGarden on an eNormal grid
	/// has index 0 and becomes eWaterSink4; eGarabage on an eDesert grid becomes eDesert; eGrinder
	/// matches no list and stays.
	/// </summary>
	public IngredientBlockers getBlockerIdForTheme(IngredientBlockers blockerId, GridTheme gridTheme)
	{
		IngredientBlockers renderBlockerId = blockerId;

		List<IngredientBlockers> allBlockers = new List<IngredientBlockers>
		{IngredientBlockers.eWaterSink4, IngredientBlockers.eGarabage, IngredientBlockers.eDesert, IngredientBlockers.eGarden, IngredientBlockers.eGrinder };

		if (allBlockers.Contains(blockerId))
		{
			List<IngredientBlockers> allBlockersOne = new List<IngredientBlockers>
			{IngredientBlockers.eGarden, IngredientBlockers.eGarden};

			List<IngredientBlockers> allBlockersTwo = new List<IngredientBlockers>
			{IngredientBlockers.eDesert, IngredientBlockers.eDesert};

			List<IngredientBlockers> allBlockersThree = new List<IngredientBlockers>
			{IngredientBlockers.eWaterSink4, IngredientBlockers.eGarabage};

			GridTheme blockerTheme = GridTheme.eGrass;

			int indexOfBlocker = -1;

			if (allBlockersOne.Contains(blockerId))
			{
				// FindIndex returns the first match, so a list holding the same id twice always
				// gives index 0.
				indexOfBlocker = allBlockersOne.FindIndex(a => (a == blockerId)); 
			}
			else if (allBlockersTwo.Contains(blockerId))
			{
				indexOfBlocker = allBlockersTwo.FindIndex(a => (a == blockerId)); 
			}
			else if (allBlockersThree.Contains(blockerId))
			{
				indexOfBlocker = allBlockersThree.FindIndex(a => (a == blockerId));
			}
			else
			{
				blockerTheme = GridTheme.eGrass;
			}

			if (blockerTheme != gridTheme)
			{
				if (indexOfBlocker != -1)
				{
					switch (gridTheme)
					{
						case GridTheme.eGrass:
						{
							renderBlockerId = allBlockersOne[indexOfBlocker];
						}
							break;
						case GridTheme.eDesert:
						{
							renderBlockerId = allBlockersTwo[indexOfBlocker];
						}
							break;
						case GridTheme.eNormal:
						{
							renderBlockerId = allBlockersThree[indexOfBlocker];
						}
							break;
					}
				}
			}
		}

		return renderBlockerId;
	}

	/// <summary>
	/// Defaults to eThemeBased when "grid_style" is missing or invalid.
	/// </summary>
	public GridStyle getCurrentGridStyle()
	{
		GridStyle gridStyle = GridStyle.eThemeBased;

		try
		{			
			gridStyle = (GridStyle)Convert.ToInt32(mLevelDetails[gridStyleKey]);
		}
		catch
		{
		}

		return gridStyle;
	}

	

	/// <summary>
	/// Unpacks "large_blocker_layout" row by row into a 7x7 object grid, or returns null when the
	/// key is missing. A numeric entry parsed as long becomes null for 0 or the boxed int -1
	/// otherwise. A dictionary entry becomes an RYLargeBlockerDetails built from "id", "count",
	/// "strength" and the optional keys. The trimming in getLargeBlockerLayoutForLevel depends on
	/// this null, int and detail distinction.
	/// </summary>
	private object[,] getCompleteLargeBlockerLayOut(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		List<object>   largeBlockerLayOut = null;
		
		try
		{
			largeBlockerLayOut = mLevelDetails ["large_blocker_layout"] as List<object>;
		}
		catch
		{
		}

		if (largeBlockerLayOut != null) 
		{
			object[,] tmplargeBlockers = new object[7,7];

			int row = 0;
			int col = 0;

			for (int index = 0; index < largeBlockerLayOut.Count; index++) 
			{
				object detail = largeBlockerLayOut[index];
				RYLargeBlockerDetails blockerDetail = null;
				
				row = (int)index / 7;
				col = (int)index % 7;

				// Only a long counts as a plain number. A dictionary entry, or any other type,
				// goes to the branch below, where a non-dictionary makes the "id" lookup throw.
				if(detail.GetType() == typeof(long))
				{
					int value = Convert.ToInt32 (detail);

					if(value == 0)
					{
						tmplargeBlockers [row, col] = null;
					}
					else
					{
						tmplargeBlockers [row, col] = -1;
					}
				}
				else if (detail != null)
				{
					Dictionary<string,object> blockerTypeAndStrength = detail as Dictionary<string, object>;

					// The id passes through UInt32, so a negative stored id throws
					// OverflowException.
					IngredientBlockers blockerType = (IngredientBlockers)(int)(Convert.ToUInt32 (blockerTypeAndStrength ["id"]));
					int blockerCount = Convert.ToInt32 (blockerTypeAndStrength ["count"]);
					int blockerStrength = Convert.ToInt32 (blockerTypeAndStrength ["strength"]);

					IngredientsType collectibleType = IngredientsType.eNone;

					if (blockerTypeAndStrength.ContainsKey("collectible_type"))
					{
						collectibleType = (IngredientsType)(int)(Convert.ToUInt32 (blockerTypeAndStrength ["collectible_type"]));
					}

					List<object> ingredientOrder = null;
					List<object> basketOrder = null;
					List<object> basketStrengthOrder = null;
					if (blockerTypeAndStrength.ContainsKey ("ing_order")) 
					{
						ingredientOrder = blockerTypeAndStrength ["ing_order"] as List<object>;
					}

					if (blockerTypeAndStrength.ContainsKey ("btl_order")) 
					{
						basketOrder = blockerTypeAndStrength ["btl_order"] as List<object>;
					}

					if (blockerTypeAndStrength.ContainsKey ("btl_str_order")) 
					{
						basketStrengthOrder = blockerTypeAndStrength ["btl_str_order"] as List<object>;
					}

					// Size defaults to eTwoTwo when "sz" is absent.
					LargeBlockerSize blockerSize = LargeBlockerSize.eTwoTwo;

					if (blockerTypeAndStrength.ContainsKey("sz"))
					{
						blockerSize = (LargeBlockerSize)Convert.ToInt32(blockerTypeAndStrength["sz"]);
					}

					blockerDetail = new RYLargeBlockerDetails(	blockerType,
						blockerStrength,
						blockerCount,
						collectibleType,
						ingredientOrder,
						basketOrder,
						basketStrengthOrder,
					    blockerSize);

					tmplargeBlockers [row, col] = blockerDetail;
				}

			}

			return tmplargeBlockers;
		}
		else 
		{
			return null;
		}
	}

	/// <summary>
	/// Follows the same scheme as getCompleteLargeBlockerLayOut for "hidden_layout": 0 becomes
	/// null, other numbers become the int marker -1, and a dictionary becomes an
	/// RYHiddenObjectDetail from "id" and "count".
	/// </summary>
	private object[,] getCompleteHiddenObjectCellLayOut(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		List<object>   hiddenObjectCellLayout = null;
		
		try
		{
			hiddenObjectCellLayout = mLevelDetails ["hidden_layout"] as List<object>;
		}
		catch
		{
		}
		
		if (hiddenObjectCellLayout != null) 
		{
			object[,] tmpgiftLayOut = new object[7,7];

			int row = 0;
			int col = 0;

			for (int index = 0; index < hiddenObjectCellLayout.Count; index++) 
			{
				object detail = hiddenObjectCellLayout[index];
				RYHiddenObjectDetail giftDetail = null;
				
				row = (int)index / 7;
				col = (int)index % 7;
				
				if(detail.GetType() == typeof(long))
				{
					int value = Convert.ToInt32 (detail);
					
					if(value == 0)
					{
						tmpgiftLayOut [row, col] = null;
					}
					else
					{
						tmpgiftLayOut [row, col] = -1;
					}
				}
				else if (detail != null)
				{
					Dictionary<string,object> giftTypeAndCount = detail as Dictionary<string, object>;

					HiddenObjectTypes giftType = (HiddenObjectTypes)(int)(Convert.ToUInt32 (giftTypeAndCount ["id"]));
					int giftCount = Convert.ToInt32 (giftTypeAndCount ["count"]);

					giftDetail = new RYHiddenObjectDetail(giftType, giftCount);
					
					tmpgiftLayOut [row, col] = giftDetail;
				}
				
			}

			return tmpgiftLayOut;
		}
		else 
		{
			return null;
		}
	}
	
	/// <summary>
	/// Returns eDefault when "balancing_method" is absent; a null cache throws.
	/// </summary>
	private BalancinMethods getCurrentBalancingMethod()
	{
		BalancinMethods balanceMethod = BalancinMethods.eDefault ;
		
		if(mLevelDetails.ContainsKey("balancing_method"))
		{
			balanceMethod = (BalancinMethods)Convert.ToInt32(mLevelDetails["balancing_method"]);
		}
		
		return balanceMethod;
	}

	/// <summary>
	/// Trims the 8x7 source to (grid rows + 1) by grid columns. The first pass skips leading rows
	/// whose cells are all -1, then copies from that row onward into trimmedRowSticks until
	/// totalRow rows are filled. The second pass does the same for columns, copying from
	/// trimmedRowSticks into the result. For a 5x6 grid whose source rows 0 and 1 are all -1, the
	/// result is 6x6 and source rows 2 to 7 fill rows 0 to 5.
	/// </summary>
	public int[,] getTheHorizontalStickForLevel(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		int[,] orignalSticks = getCompleteHorizontalSticksLayout(inLevel);

		// The result has one more row than the grid, while the source has 8 rows against the
		// grid's 7.
		int totalRow = (gridMaxRowCount(inLevel) + 1);

		int totalCol = gridMaxColumnCount(inLevel);

		int[,] trimmedSticks = new int[totalRow,totalCol];

		if(orignalSticks != null)
		{
			// Holds row-trimmed data at the full source width of 7 until the column pass narrows
			// it.
			int[,] trimmedRowSticks = new int[totalRow,7];

			int row = 0;
			int col = 0;
			
			while(row < 8 && col < totalRow)
			{
				bool validData = false;
				
				for(int index = 0; index < 7; index++)
				{
					if(orignalSticks[row,index] != -1)
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 8; i++)
					{
						if(col < totalRow)
						{
							for(int j = 0; j < 7; j++)
							{
								trimmedRowSticks[col,j] = orignalSticks[i,j];
							}
							col ++;
						}
					}
				}
				
			}

			row = 0;
			col = 0;
			
			while(row < 8 && col < totalCol)
			{
				bool validData = false;
				
				// Column emptiness is judged on the first totalCol rows of the untrimmed source,
				// while the copied values come from trimmedRowSticks.
				for(int index = 0; index < totalCol; index++)
				{
					if(orignalSticks[index,row] != -1)
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 8; i++)
					{
						if(col < totalCol)
						{
							for(int j = 0; j <totalRow; j++)
							{
								trimmedSticks[j,col] = trimmedRowSticks[j,i];
							}
							col ++;
						}
					}
				}
				
			}

		}
		else
		{
			trimmedSticks = null;
		}

		return trimmedSticks;
	}

	/// <summary>
	/// Mirrors getTheHorizontalStickForLevel for the 7x8 vertical source. The result is grid rows
	/// by (grid columns + 1), trimming leading all -1 rows and then columns.
	/// </summary>
	public int[,] getTheVerticalStickForLevel(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		int[,] orignalSticks = getCompleteVerticalSticksLayout(inLevel);

		int totalRow = (gridMaxRowCount(inLevel));
		
		int totalCol = gridMaxColumnCount(inLevel) + 1;
		
		int[,] trimmedSticks = new int[totalRow,totalCol];
		
		if(orignalSticks != null)
		{
			// Holds row-trimmed data at the full source width of 8 until the column pass narrows
			// it.
			int[,] trimmedRowSticks = new int[totalRow,8];
			
			int row = 0;
			int col = 0;
			
			while(row < 7 && col < totalRow)
			{
				bool validData = false;
				
				for(int index = 0; index < 8; index++)
				{
					if(orignalSticks[row,index] != -1)
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 7; i++)
					{
						if(col < totalRow)
						{
							for(int j = 0; j < 8; j++)
							{
								trimmedRowSticks[col,j] = orignalSticks[i,j];
							}
							col ++;
						}
					}
				}
				
			}
			
			row = 0;
			col = 0;
			
			while(row < 7 && col < totalCol)
			{
				bool validData = false;
				
				for(int index = 0; index < totalCol; index++)
				{
					if(orignalSticks[index,row] != -1)
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 8; i++)
					{
						if(col < totalCol)
						{
							for(int j = 0; j <totalRow; j++)
							{
								trimmedSticks[j,col] = trimmedRowSticks[j,i];
							}
							col ++;
						}
					}
				}
				
			}
			
		}
		else
		{
			trimmedSticks = null;
		}

		return trimmedSticks;
	}

	/// <summary>
	/// Trims the 7x7 large-blocker grid to the playable size in the same two passes as the stick
	/// methods, then builds the typed array. Int markers and empty cells come out null, and blocker
	/// details are kept at their trimmed positions. Returns null when no layout is stored.
	/// </summary>
	public RYLargeBlockerDetails[,] getLargeBlockerLayoutForLevel(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}

		object[,] orignalLayout = getCompleteLargeBlockerLayOut(inLevel);

		if(orignalLayout!=null)
		{
			int totalRow = gridMaxRowCount(inLevel);

			int totalCol = gridMaxColumnCount(inLevel);

			object[,] trimmedRowLayout = new object[totalRow,7];

			int row = 0;
			int col = 0;
			
			while(row < 7 && col < totalRow)
			{
				bool validData = false;
				
				for(int index = 0; index < 7; index++)
				{
					// A row counts as content when any cell is null (an empty cell from a stored
					// 0) or a blocker detail. Only rows made up entirely of int markers are
					// skipped, and only at the leading edge.
					if(orignalLayout[row,index] == null
					   || orignalLayout[row,index].GetType() != typeof(int))
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 7; i++)
					{
						if(col < totalRow)
						{
							for(int j = 0; j < 7; j++)
							{
								trimmedRowLayout[col,j] = orignalLayout[i,j];
							}
							col ++;
						}
					}
				}
				
			}

			object[,] trimmedColLayout = new object[totalRow,totalCol];
			
			row = 0;
			col = 0;
			
			while(row < 7 && col < totalCol)
			{
				bool validData = false;
				
				for(int index = 0; index < totalCol; index++)
				{
					if(orignalLayout[index,row] == null
					   || orignalLayout[index,row].GetType() != typeof(int))
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 7; i++)
					{
						if(col < totalCol)
						{
							for(int j = 0; j <totalRow; j++)
							{
								trimmedColLayout[j,col] = trimmedRowLayout[j,i];
							}
							col ++;
						}
					}
				}
				
			}

			RYLargeBlockerDetails[,] retValue = new RYLargeBlockerDetails[totalRow,totalCol];

			for(int i = 0; i < totalRow; i++)
			{
				for(int j = 0; j < totalCol; j++ )
				{
					RYLargeBlockerDetails blckDetails = null;

					if(trimmedColLayout[i,j] != null)
					{
						// Skipping leaves the array's default null in place, so int markers never
						// reach callers.
						if(trimmedColLayout[i,j].GetType() == typeof(int))
						{
							continue;
						}

						blckDetails = (RYLargeBlockerDetails)trimmedColLayout[i,j];
					}

					retValue[i,j] = blckDetails;
				}
			}

			return retValue;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Applies the same trimming and conversion as getLargeBlockerLayoutForLevel to the
	/// hidden-object grid, returning null when no layout is stored.
	/// </summary>
	public RYHiddenObjectDetail[,] getHiddenObjectForLevel(int inLevel)
	{
		if (m_currentLevel == -1 || m_currentLevel != inLevel) 
		{
			updateDetails(inLevel);
		}
		
		object[,] orignalLayout = getCompleteHiddenObjectCellLayOut(inLevel);
		
		if(orignalLayout!=null)
		{
			int totalRow = gridMaxRowCount(inLevel);
			
			int totalCol = gridMaxColumnCount(inLevel);
			
			object[,] trimmedRowLayout = new object[totalRow,7];
			
			int row = 0;
			int col = 0;
			
			while(row < 7 && col < totalRow)
			{
				bool validData = false;
				
				for(int index = 0; index < 7; index++)
				{
					if(orignalLayout[row,index] == null
					   || orignalLayout[row,index].GetType() != typeof(int))
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 7; i++)
					{
						if(col < totalRow)
						{
							for(int j = 0; j < 7; j++)
							{
								trimmedRowLayout[col,j] = orignalLayout[i,j];
							}
							col ++;
						}
					}
				}
				
			}
			
			object[,] trimmedColLayout = new object[totalRow,totalCol];
			
			row = 0;
			col = 0;
			
			while(row < 7 && col < totalCol)
			{
				bool validData = false;
				
				for(int index = 0; index < totalCol; index++)
				{
					if(orignalLayout[index,row] == null
					   || orignalLayout[index,row].GetType() != typeof(int))
					{
						validData = true;
						break;
					}
				}
				
				if(validData == false)
				{
					row ++;
					continue;
				}
				else
				{
					//copy from this inedx to 7 - indices;
					
					for(int i = row; i < 7; i++)
					{
						if(col < totalCol)
						{
							for(int j = 0; j <totalRow; j++)
							{
								trimmedColLayout[j,col] = trimmedRowLayout[j,i];
							}
							col ++;
						}
					}
				}
				
			}
			
			RYHiddenObjectDetail[,] retValue = new RYHiddenObjectDetail[totalRow,totalCol];
			
			for(int i = 0; i < totalRow; i++)
			{
				for(int j = 0; j < totalCol; j++ )
				{
					RYHiddenObjectDetail blckDetails = null;
					
					if(trimmedColLayout[i,j] != null)
					{
						if(trimmedColLayout[i,j].GetType() == typeof(int))
						{
							continue;
						}
						
						blckDetails = (RYHiddenObjectDetail)trimmedColLayout[i,j];
					}
					
					retValue[i,j] = blckDetails;
				}
			}
			
			return retValue;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// On the move whose number equals TOTAL_MOVES_MADE, each "color_eaters_spawn_order" entry with
	/// that "move_spawn" yields "count" identical spawn infos. An entry with move_spawn 3 and count
	/// 2 produces two eaters on move 3. Nothing spawns before the first move. Each matching entry
	/// needs all the listed keys, or the method throws.
	/// </summary>
	public List<ColorEaterSpawnInfo> getColorEatersToGenerate()
	{
		string colorSpwanOrderKey = "color_eaters_spawn_order";
		string strengthKey  = "strength";
		string colorEaterMaxSizekey      = "max_cells";
		// This local kMovesToJump hides the field of the same name and holds the same text.
		string kMovesToJump      = "move_jump";
		string moveToMakeSpawn   = "move_spawn";
		string ingredientTypekey = "ingredient_type";
		string typekey  = "blocker_id"; 
		string countKey = "count";
		
		List<ColorEaterSpawnInfo> spawnedList = new List<ColorEaterSpawnInfo>();

		List<object> colorEaterList = null;
		try
		{	
			colorEaterList = mLevelDetails[colorSpwanOrderKey] as List<object>;		
		}
		catch
		{
		}
		
		if(colorEaterList!=null && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)
		{
			for (int index = 0; index < colorEaterList.Count; index++)
			{
				Dictionary<string,object> colorEater = colorEaterList[index] as Dictionary<string, object>;
				int spawnMove = Convert.ToInt32 (colorEater [moveToMakeSpawn]);
				int spawnCount = Convert.ToInt32(colorEater[countKey]);
				
				if (spawnMove == RYGamePlayer.SharedInstance ().TOTAL_MOVES_MADE) 
				{
					for(int i = 0 ; i < spawnCount; i++)
					{
						IngredientBlockers type = (IngredientBlockers)Convert.ToInt32(colorEater[typekey]);
						IngredientsType ingredientType = (IngredientsType)Convert.ToInt32(colorEater[ingredientTypekey]);
						ColorEaterSpawnInfo eater = new ColorEaterSpawnInfo(type, Convert.ToInt32(colorEater[strengthKey]),
						                                                    ingredientType,
						                                                    Convert.ToInt32(colorEater[kMovesToJump]),
						                                                    Convert.ToInt32(colorEater[colorEaterMaxSizekey]),
						                                                    false
						                                                    );
						spawnedList.Add(eater);
					}

				}
				
			}
		}
		
		return spawnedList;
	}

	/// <summary>
	/// Returns the raw "dynamic_blockers" list, or null when it is missing or not a list.
	/// </summary>
	public List<object> getDynamicBlockerConfig()
	{
		List<object> dynamicBlockerConfig = null;
		try
		{	
			dynamicBlockerConfig = mLevelDetails[dynamicBlockersKey] as List<object>;		
		}
		catch
		{
		}

		return dynamicBlockerConfig;
	}

	/// <summary>
	/// Reports id -1 when nothing should spawn. Spawning is considered only after the first move
	/// and while the player keeps pace: hit points removed must be at least (max ÷ moves) × moves
	/// made. With 1000 hit points over 20 moves, that is 50 per move, so at least 200 after 4
	/// moves. Each config entry is a list [id, move, count], and the last entry matching the
	/// current move wins.
	/// </summary>
	public void getDynamicBlockerIdAndCount(out int id, out int count)
	{
		id = -1;
		count = 1;

		List<object> dynamicBlockerConfig = null;
		try
		{	
			dynamicBlockerConfig = mLevelDetails[dynamicBlockersKey] as List<object>;		
		}
		catch
		{
		}

		if (dynamicBlockerConfig != null && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)
		{
			long maxHP = GetTargetHitPoint();
			// maxHP divided by the move count is whole-number division before widening to double,
			// so 1000 over 30 moves gives 33, not 33.33. A move count of 0 throws
			// DivideByZeroException.
			double maxHPPerMove = maxHP/getMovesCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
			
			double totalHPCompleted = maxHP - RYGamePlayer.SharedInstance().REMAINING_HITPOINTS;

			if(totalHPCompleted >= (maxHPPerMove*RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE))
			{
				for(int index = 0; index < dynamicBlockerConfig.Count; index++)
				{
					List<object> dynamicBlocker = dynamicBlockerConfig[index] as List<object>;
					int moveNumber = Convert.ToInt32 (dynamicBlocker[1]);
					if (moveNumber == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE) 
					{
						id = Convert.ToInt32(dynamicBlocker[0]);
						count = Convert.ToInt32 (dynamicBlocker [2]);
					}
				}
			}
		}
		else
		{
			id = -1;
		}
	}

	public void Dispose() 
	{
	}

	/// <summary>
	/// Unpacks "grid_layout" (or its non-empty "_final" variant) into a 7x7 grid where -1 marks no
	/// cell, then counts the columns left after dropping leading and trailing all -1 columns. With
	/// columns 0 and 6 empty the result is 7 - 1 - 1 = 5; empty inner columns still count. An all
	/// -1 layout gives -7, because both scans run the full width. A missing "grid_layout" is not
	/// caught and throws.
	/// </summary>
	public int gridMaxColumnCount(int level) 
	{
		if (m_currentLevel == -1 || m_currentLevel != level) {
			updateDetails (level);
		}
		//trim the columns
		List<object> orignalSticks = mLevelDetails ["grid_layout"] as List<object>;

		if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
		{
			List<object> orignalSticks_Final = mLevelDetails["grid_layout_final"] as List<object>;
			if (orignalSticks_Final != null && orignalSticks_Final.Count > 0)
			{
				orignalSticks = orignalSticks_Final;
			}
		}

		// Cells past a short list stay 0, which counts as a real cell.
		int[,] sticks = new int[7,7];

		int row = 0;
		int col = 0;
		for (int index = 0; index < orignalSticks.Count; index++) 
		{
			row = (int)index / 7;
			col = (int)index % 7;
			
			int value = Convert.ToInt32(orignalSticks[index]);
			sticks[row,col] = value;
			sticks[row,col] = value;
		}

		int validColumnStartIndex = 7;

		//starting column
		for(int i = 0; i < 7; i++)
		{
			bool validData = false;

			for(int j = 0; j < 7; j++)
			{
				if(sticks[j,i] != -1)
				{
					validData = true;
					break;
				}
			}

			if(validData == false)
			{
				validColumnStartIndex --;
				continue;
			}
			else
			{
				break;
			}

		}
		
		//ending column
		for(int i = 6; i >= 0 ; i--)
		{	
			bool validData = false;
			
			for(int j = 0; j < 7; j++)
			{
				if(sticks[j,i] != -1)
				{
					validData = true;
					break;
				}
			}
			
			if(validData == false)
			{
				validColumnStartIndex --;
				continue;
			}
			else
			{
				break;
			}
		}

		return validColumnStartIndex;
	}

	/// <summary>
	/// Counts rows the same way gridMaxColumnCount counts columns: 7 minus the leading and trailing
	/// rows that are all -1. Rows 0 and 5 to 6 empty give 4.
	/// </summary>
	public int gridMaxRowCount(int level) 
	{
		if (m_currentLevel == -1 || m_currentLevel != level) {
			updateDetails (level);
		}
		List<object> orignalSticks = mLevelDetails ["grid_layout"] as List<object>;
		
		if (CanLoadFinalLayout() && mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
		{
			List<object> orignalSticks_Final = mLevelDetails["grid_layout_final"] as List<object>;
			if (orignalSticks_Final != null && orignalSticks_Final.Count > 0)
			{
				orignalSticks = orignalSticks_Final;
			}
		}

		int[,] sticks = new int[7,7];
		
		int row = 0;
		int col = 0;
		for (int index = 0; index < orignalSticks.Count; index++) 
		{
			row = (int)index / 7;
			col = (int)index % 7;
			
			int value = Convert.ToInt32(orignalSticks[index]);
			sticks[row,col] = value;
			sticks[row,col] = value;
		}
		
		int validRowStartIndex = 7;
		
		//starting Row
		for(int i = 0; i < 7; i++)
		{
			bool validData = false;
			
			for(int j = 0; j < 7; j++)
			{
				if(sticks[i,j] != -1)
				{
					validData = true;
					break;
				}
			}
			
			if(validData == false)
			{
				validRowStartIndex --;
				continue;
			}
			else
			{
				break;
			}
		}
		
		//ending Row
		for(int i = 6; i >= 0 ; i--)
		{	
			bool validData = false;
			
			for(int j = 0; j < 7; j++)
			{
				if(sticks[i,j] != -1)
				{
					validData = true;
					break;
				}
			}
			
			if(validData == false)
			{
				validRowStartIndex --;
				continue;
			}
			else
			{
				break;
			}
		}

		return validRowStartIndex;
	}

	/// <summary>
	/// Returns the HintStatus cast of 0 when "hint_status" is absent.
	/// </summary>
	public HintStatus GetLevelHintstatus()
	{
		HintStatus hintStatus = (HintStatus)(mLevelDetails.ContainsKey("hint_status") ? System.Convert.ToInt32(mLevelDetails["hint_status"]) : 0);
		return hintStatus;
	}

	/// <summary>
	/// Returns null when "level_hints" is absent or not a list.
	/// </summary>
	public List<object> GetLevelHints(){
		List<object> levelHints = (mLevelDetails.ContainsKey("level_hints") ? mLevelDetails ["level_hints"] : null) as List<object>;
		return levelHints;
	}

	/// <summary>
	/// Asks the config manager about the player's current level, not the cached one.
	/// </summary>
	public bool LevelHasTutorial()
	{
		bool hasTutorial = RYConfigManager.SharedInstance().LevelHasTutorial(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		return hasTutorial;
	}

	/// <summary>
	/// Any non-zero "display_tutorial_chefs" value turns the check on; a missing key counts as 0.
	/// </summary>
	public bool ShouldHaveTutorialChefCheck()
	{
		int levelConfigValue = (mLevelDetails.ContainsKey("display_tutorial_chefs") ? System.Convert.ToInt32(mLevelDetails["display_tutorial_chefs"]) : 0);
		return (levelConfigValue == 0) ? false : true; 
	}

	/// <summary>
	/// Uses the level's own "out_of_moves_config" list when "custom_out_moves" is non-zero, and the
	/// shared default otherwise. It then picks the entry at purchaseCount, clamped to the last
	/// entry, so with three entries purchase 0 gives entry 0 and purchase 5 gives entry 2. A
	/// missing custom key is logged and treated as 0, and an empty list throws at index -1.
	/// </summary>
	public Dictionary<string,object> getCurrentOutOfMovesConfig(int purchaseCount)
	{
		List<object> outOfMovesConfig = new List<object>();

		int customOutOfMovesKeyVal = 0;

		try
		{
			customOutOfMovesKeyVal = Convert.ToInt32(mLevelDetails[customOutOfMovesKey]);
		}
		catch
		{
			RYUtilities.LogError(customOutOfMovesKey + " key not found");
		}

		if(customOutOfMovesKeyVal!=0)
		{
			outOfMovesConfig = mLevelDetails[outOfMovesConfigKey] as List<object>;
		}
		else
		{
			outOfMovesConfig = RYConfigManager.SharedInstance().getDefaultOutOfMovesConfig();
		}

		int newIndex = purchaseCount;
		if(newIndex>=outOfMovesConfig.Count)
		{
			newIndex = (outOfMovesConfig.Count -1);
		}
		
		Dictionary<string,object> configAtIndex = outOfMovesConfig[newIndex] as Dictionary<string,object>;

		return configAtIndex;

	}
	
	/// <summary>
	/// Defaults to 4 when "reminder_interval" is absent, zero or negative.
	/// </summary>
	public int getReminderInterval()
	{
		int reminderInterval = 4;

		if(mLevelDetails.ContainsKey("reminder_interval"))
		{
			reminderInterval = Convert.ToInt32 (mLevelDetails ["reminder_interval"]);
			if(reminderInterval <= 0)
			{
				reminderInterval = 4;
			}
		}
		return reminderInterval;
	}

	/// <summary>
	/// True only for a stored boolean true; other value types fail the cast and leave false.
	/// </summary>
	public bool IsCustomEasyFallLevel()
	{
		bool isCustom = false;

		if(mLevelDetails.ContainsKey("custom_easy_fall"))
		{
			try
			{
				isCustom = (Boolean)mLevelDetails  ["custom_easy_fall"];
			}
			catch
			{

			}
		}

		return isCustom;
	}


	/// <summary>
	/// Converts "chef_upgrade_level" with Convert.ToBoolean, so any non-zero number counts as true,
	/// and a missing key gives false.
	/// </summary>
	public bool IsChefUpgradeLevel()
	{
		bool isLevelForChefUpgrade = false;
		string chefUpgradeKey = "chef_upgrade_level";
		if (mLevelDetails != null && mLevelDetails.ContainsKey(chefUpgradeKey)) 
		{
			isLevelForChefUpgrade = System.Convert.ToBoolean (mLevelDetails[chefUpgradeKey]);
		}

		return isLevelForChefUpgrade;
	}

	/// <summary>
	/// Clamps the stored percentage to 0–100, so 150 becomes 100 and -5 becomes 0, keeping the
	/// factor in GetTargetHitPoint between 0 and 1.
	/// </summary>
	public int GetHitPointReductionPercentage()
	{
		int reductionPercenatage = 0;
		string hitpointReductionPercentageKey = "hitpoint_reduction_percentage";

		if (mLevelDetails != null && mLevelDetails.ContainsKey(hitpointReductionPercentageKey))
		{
			reductionPercenatage = System.Convert.ToInt32(mLevelDetails[hitpointReductionPercentageKey]);
		}
		reductionPercenatage = Mathf.Clamp(reductionPercenatage, 0, 100);
		return reductionPercenatage;
	}

	/// <summary>
	/// Returns the "desired_chef_IDs" entries as ints, or an empty list when the key is missing or
	/// its value is not a list.
	/// </summary>
	public List<int> GetUpgradeCheckChefIDs()
	{
		List<int> desiredChefIDs = new List<int>();
		string desiredChefIDsKey = "desired_chef_IDs";
		List<object> reuturnedDesiredChefIds = new List<object>();
		if (mLevelDetails != null && mLevelDetails.ContainsKey(desiredChefIDsKey))
		{
			reuturnedDesiredChefIds = mLevelDetails[desiredChefIDsKey] as List<object>;

		}
		if (reuturnedDesiredChefIds != null)
		{
			for(int i=0; i<reuturnedDesiredChefIds.Count; i++)
			{
				desiredChefIDs.Add(System.Convert.ToInt32(reuturnedDesiredChefIds[i]));
			}
		}
		return desiredChefIDs;
	}

	/// <summary>
	/// Converts "portal_cells_exists" with Convert.ToBoolean and gives false when the key is
	/// absent.
	/// </summary>
	public bool IsPortalCellsAvailable()
	{
		bool isPortalCellAvailable = false;
		string portalCellExistKey = "portal_cells_exists";
		if (mLevelDetails != null && mLevelDetails.ContainsKey(portalCellExistKey)) 
		{
			isPortalCellAvailable = System.Convert.ToBoolean(mLevelDetails[portalCellExistKey]);
		}
		return isPortalCellAvailable;
	}


}
