using UnityEngine;
using System;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// State is per loaded level: the cached fields below are rebuilt together by updateDetails, so
/// changing levels through any reloading getter replaces them for every later caller of the same
/// instance.
/// </summary>
public class RYGridConfigManger : IDisposable {

    #region Variables
    /// <summary>
    /// Created on the first call to Instance() and reused afterwards. The constructor is public as
    /// well, so code can build separate instances, each with its own level cache; some methods here
    /// reach the shared instance explicitly through Instance() instead of using this object.
    /// </summary>
    static RYGridConfigManger global_ref = null;
    /// <summary>
    /// Dictionary of the loaded level, taken from the level file under the key
    /// "level_&lt;number&gt;". It stays null until a load succeeds, and until then the getters
    /// wrapped in try/catch return their defaults, because indexing a null dictionary throws and is
    /// caught.
    /// </summary>
    Dictionary<string, object> mLevelDetails;
	string keyKitchenEnvironment = "kitchen_env";
    /// <summary>
    /// Number of the level held in mLevelDetails, or -1 before any load. Getters that take a level
    /// compare against it and call updateDetails when it is -1 or different, so asking for another
    /// level replaces the cached level fields for every user of this instance.
    /// </summary>
    int m_currentLevel = -1;
    /// <summary>
    /// Config layouts are flat lists read row by row with seven entries per row; the vertical
    /// sticks use eight per row and the horizontal sticks use eight rows. The trimming code later
    /// cuts these full-size arrays down to the rows and columns the level actually uses.
    /// </summary>
    const int MAX_ROW_COUNT = 7;
    const int MAX_COL_COUNT = 7;
    /// <summary>
    /// kMaxAttemptsKey and kStickSkin index the level dictionary, while the ingredient, blocker,
    /// booster, collectible and portal keys index the per-cell dictionaries inside cell_layout;
    /// dynamicBlockersKey indexes the level dictionary again.
    /// </summary>
    string kMaxAttemptsKey = "max_attempts";
    string kStickSkin = "stick_skin";
    string ingredientTypeKey = "ingredient_type";
    string ingredientBlockerTypeKey = "blocker_id";
    string blockerStrengthKey = "blocker_strength";
    string boosterKey = "booster";
    string boosterStrengthKey = "booster_level";
    string collectibleKey = "collectible";
    string portalTypeKey = "portal_type";
    string portalIdKey = "portal_id";
    string dynamicBlockersKey = "dynamic_blockers";

    /// <summary>
    /// Optional per-cell keys for blocker-specific settings, read in getCompleteCellLayOut for the
    /// blocker types that use them; each has a default there when the cell does not carry it.
    /// </summary>
    string kMovesToJump = "move_jump";
    string kMaxCells = "max_cells";
    string kIngredientToSpawn = "ingredient_spawn_count";
    string kMaxChocolateCount = "max_chocolate_count";
    string kAwakeMatchCount = "awake_match_count";

    /// <summary>
    /// Cached result of getMaxAttemptsForLevelFromConfig(true), refreshed first by updateDetails
    /// and 10 before any level loads. The parameterless overload returns this value, and the drop
    /// caps, the attempt curves and CanLoadFinalLayout compare against it or divide by it.
    /// </summary>
    int mMaxAttemptsForLevelFromConfig = 10;

    /// <summary>
    /// Keys for the level's grid style and for the per-level out-of-moves configuration read by
    /// getCurrentOutOfMovesConfig.
    /// </summary>
    private string gridStyleKey = "grid_style";
    private string customOutOfMovesKey = "custom_out_moves";
    private string outOfMovesConfigKey = "out_of_moves_config";

    /// <summary>
    /// Whether the last ingredient-based or non-ingredient-based distribution found a goal at or
    /// past its drop cap. GetCurrentPercentageDistribution clears it first and the moves-based path
    /// does not set it, so after a moves-based call it reads false.
    /// </summary>
    bool mIsDistributionDropped = false;
    /// <summary>
    /// Trimmed cell grid of the loaded level, rowCount by columnCount, built by
    /// getIntialCellLayoutForLevelFromConfig. It is null when the level has no cell_layout, and
    /// cells that were marked -1 or left empty in the config are null inside it.
    /// </summary>
    RYCellDetails[,] mInitialGridLayout;
    /// <summary>
    /// Five initial spawn fractions cached at load, one per basic ingredient slot.
    /// getIntialDistributionFromConfigForLevel() hands out this array itself, so writing into the
    /// returned array changes the cached values for later callers.
    /// </summary>
    float[] mIntialDistributionFromConfigForLevel;
    #endregion
    #region Constructor

    /// <summary>
    /// Does no setup: the level fields are filled by updateDetails, so a fresh instance answers
    /// with defaults until a level is loaded.
    /// </summary>
    public RYGridConfigManger()
    {
       
    }
    #endregion
    #region LevelDetails
    /*!
    @function
    @abstract       Updates details related to respective level
    */
    public void updateDetails(int inLevel)
    {
        // The per-level file from RYConfigManager holds the level under "level_" plus its number,
        // for example "level_12" for level 12. Any exception aborts the rest of the refresh
        // silently, so fields not yet reached keep the values of the previously loaded level; if
        // the lookup itself throws, m_currentLevel is not updated and reloading getters will try
        // again on their next call.
        try
        {
            mLevelDetails = RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(inLevel)["level_" + inLevel.ToString()] as Dictionary<string, object>;
            // The level number is recorded before the helper calls because
            // gridMaxColumnCountFromConfig, gridMaxRowCountFromConfig and getCompleteCellLayOut
            // each call updateDetails when m_currentLevel differs from their argument; setting it
            // here first stops that from recursing back into this method.
            m_currentLevel = inLevel;
            // Max attempts is refreshed first, since the grid counts, the cell layout and the
            // initial distribution all pick final or initial layout against this cached value.
            mMaxAttemptsForLevelFromConfig = getMaxAttemptsForLevelFromConfig(true);

            // Row and column counts are cached before the cell layout is built, because
            // getIntialCellLayoutForLevelFromConfig trims with gridMaxRowCount and
            // gridMaxColumnCount, which just return these fields.
            mCurrentLevelColumnCount = gridMaxColumnCountFromConfig(m_currentLevel);
            mCurrentLevelRowCount = gridMaxRowCountFromConfig(m_currentLevel);
            // The balancing method is cached before the initial distribution, which picks its
            // config key according to CurrentBalancingMethod.
            mCurrentBalancingMethod = getCurrentBalancingMethod();
            getIntialCellLayoutForLevelFromConfig(inLevel);
            mIntialDistributionFromConfigForLevel = getIntialDistributionFromConfigForLevel(true);

        }
        catch
        {
        }
    }
    #endregion

    public Almevia.IngredientSet getCurrentLevelIngredientSet()
    {
        // Falls back to eVegetable when ingredient_set is missing, not numeric, or no level is
        // loaded yet.
        Almevia.IngredientSet retVal = Almevia.IngredientSet.eVegetable;
        try {
            retVal = (Almevia.IngredientSet)Convert.ToInt32(mLevelDetails["ingredient_set"]);
        } catch {

        }
        return retVal;
    }

    public float getHintTimeInSeconds()
    {
        // Hint delay defaults to 5 seconds; Convert.ToSingle also accepts integer or string values
        // from the config.
        float retVal = 5;
        try
        {
            retVal = Convert.ToSingle(mLevelDetails["hint_dur"]);
        }
        catch
        {
        }
        return retVal;
    }

    /// <summary>
    /// Compares the failed attempts of RYGamePlayer's CURRENT_LEVEL with the cached max attempts of
    /// the loaded level and turns true two failures past that limit: with max attempts 10, the
    /// twelfth failure and every later one return true.
    /// </summary>
    public bool overrideWithEasyDistribution()
    {
        bool retVal = false;
        int failCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        int maxAttmptsForLevel = getMaxAttemptsForLevelFromConfig();
        if (failCount >= maxAttmptsForLevel + 2) {
            retVal = true;
        }

        return retVal;
    }
    /// <summary>
    /// auto_fill must be stored as a boolean: unboxing a stored number such as 1 as bool throws,
    /// and the catch then keeps the default true.
    /// </summary>
    public bool getAutoFillForLevel()
    {
        bool retVal = true;
        try {
            retVal = (bool)mLevelDetails["auto_fill"];
        } catch {

        }
        return retVal;
    }
    public bool checkIfMagicWandAffects()
    {
        bool retVal = true;
        retVal = true;
        return retVal;
    }

    /// <summary>
    /// overboosterPercentage is fixed at 100, so convertedMaxAttempts equals the cached max
    /// attempts: with max 8, the eighth failure switches the player to Type2. A special event
    /// screen with at least one moves purchase also gives Type2 whatever the failure count.
    /// </summary>
    public Almevia.PlayerBehaviourType getPlayerCurrentBehaviourType()
    {
        Almevia.PlayerBehaviourType retVal = Almevia.PlayerBehaviourType.Type1;
        int overboosterPercentage = 100;

        int failCount = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        int maxAttmptsForLevel = getMaxAttemptsForLevelFromConfig();
        int convertedMaxAttempts = Mathf.RoundToInt(maxAttmptsForLevel * ((float)overboosterPercentage / 100f));
        if ((failCount >= convertedMaxAttempts && overboosterPercentage != 0) || (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN && RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0))
        {
            retVal = Almevia.PlayerBehaviourType.Type2;
        }
        return retVal;
    }

    #region Badge
    /// <summary>
    /// Convert.ToBoolean accepts stored booleans, numbers (non-zero is true) and the strings "True"
    /// or "False"; anything else or a missing use_lvl_badge_score key leaves false.
    /// </summary>
    public bool CanUseLevelDefinedBadgeSystem()
    {
        bool retValue = false;
        try
        {
            retValue = Convert.ToBoolean(mLevelDetails["use_lvl_badge_score"]);
        }
        catch
        {
        }
        return retValue;
    }

    /// <summary>
    /// badgeCount is one-based against level_badges_new: with [100, 250, 400], badgeCount 2 returns
    /// 250, and a badgeCount above the list length returns 0. A missing key or a value that is not
    /// a list also gives 0.
    /// </summary>
    public int getBadgeScores(int badgeCount)
    {
        int retValue = 0;
        List<object> scoreList = new List<object>();
        try
        {
            scoreList = mLevelDetails["level_badges_new"] as List<object>;
        }
        catch
        {
        }
        if (scoreList != null && scoreList.Count > 0 && scoreList.Count >= badgeCount)
        {
            retValue = Convert.ToInt32(scoreList[badgeCount - 1]);
        }

        return retValue;
    }

    /// <summary>
    /// Reads level_badges rather than level_badges_new. Returns null when the key is missing, is
    /// not a list, or holds an empty list; an entry that cannot be converted becomes 0, so the
    /// later scores keep their positions.
    /// </summary>
    public List<int> getBadgeScores()
    {
        List<object> scoreList = new List<object>();
        try
        {
            scoreList = mLevelDetails["level_badges"] as List<object>;
        }
        catch
        {
        }

        List<int> retVal = null;
        if (scoreList != null)
        {
            for (int count = 0; count < scoreList.Count; count++)
            {
                if (retVal == null)
                {
                    retVal = new List<int>();
                }

                try
                {
                    retVal.Add(Convert.ToInt32(scoreList[count]));
                }
                catch
                {
                    retVal.Add(0);
                }
            }
        }
        return retVal;
    }
    #endregion

    #region SideBlockerSkin
    /// <summary>
    /// Any failure, including a missing stick_skin key, gives eNo.
    /// </summary>
    public Almevia.SideBlockerSkin getSideBlockerSkin()
    {
        Almevia.SideBlockerSkin retVal = Almevia.SideBlockerSkin.eNo;
        try
        {
            retVal = (Almevia.SideBlockerSkin)Convert.ToInt32(mLevelDetails[kStickSkin]);
        }
        catch
        {
            retVal = Almevia.SideBlockerSkin.eNo;
        }
        return retVal;
    }
    #endregion

    /// <summary>
    /// track_counter defaults to 1 when missing or unreadable.
    /// </summary>
    public int getMoveTrackCounter()
    {
        int retval = 1;
        try{
            retval = Convert.ToInt32(mLevelDetails["track_counter"]);
        }catch
        {
        }
        return retval;
    }

    /// <summary>
    /// show_dummy_recipes must be a stored boolean; a number makes the cast throw and leaves false.
    /// </summary>
    public bool canShowDummyRecipes()
    {
        bool retVal = false;
        try{ 
            retVal = (bool) mLevelDetails["show_dummy_recipes"];
        }catch {
        }
        return retVal;
    }
    /// <summary>
    /// fungus_counter defaults to 1 when missing or unreadable.
    /// </summary>
    public int getFungusCounter()
    {
        int retval = 1;
        try
        {
            retval = Convert.ToInt32(mLevelDetails["fungus_counter"]);
        }
        catch
        {
        }
        return retval;
    }
        
    #region BadgePercentages
    /// <summary>
    /// Guarantees at least three percentages. A missing key fills the starting list with 10, 20, 30
    /// inside the catch; a value that is not a list also ends as [10, 20, 30]; a present but
    /// shorter list gets 10, 20, 30 appended after its own entries, so [5] becomes [5, 10, 20, 30].
    /// </summary>
    public List<int> getBadgePercentages()
    {
        List<object> percentageList = new List<object>();
        try
        {
            percentageList = mLevelDetails["badge_percentages"] as List<object>;
        }
        catch
        {
            percentageList.Add(10);
            percentageList.Add(20);
            percentageList.Add(30);
        }
        if(percentageList == null)
        {
            percentageList = new List<object>();
        }
        if(percentageList.Count < 3)
        {
            percentageList.Add(10);
            percentageList.Add(20);
            percentageList.Add(30);
        }
        List<int> retVal = new List<int>();
        for(int count = 0; count < percentageList.Count; count++)
        {
            retVal.Add(Convert.ToInt32(percentageList[count]));
        }
        return retVal;
    }
    #endregion

    #region CutSceneType
    /// <summary>
    /// Logs and returns eNone when cut_scene_type is missing or not numeric.
    /// </summary>
    public Almevia.CutSceneType getCutSceneType()
    {
        Almevia.CutSceneType retVal = Almevia.CutSceneType.eNone;
        try
        {
            retVal = (Almevia.CutSceneType)Convert.ToInt32(mLevelDetails["cut_scene_type"]);
        }
        catch
        {
            RYUtilities.LogText("cut_scene_type key doesnt exist");
        }

        return retVal;
    }
    /// <summary>
    /// Defaults to true, so a level without cut_scene_skip allows skipping; a non-boolean value
    /// also keeps true after logging.
    /// </summary>
    public bool canShowSkipButton()
    {
        bool retVal = true;
        try
        {
            retVal = (bool)mLevelDetails["cut_scene_skip"];
        }
        catch
        {
            RYUtilities.LogText("cut_scene_skip key doesnt exist");
        }

        return retVal;
    }
    #endregion
    #region TargetIngredients

    /// <summary>
    /// Reloads when inlevel is not the cached level, then reads target_goals and inside it
    /// target_ingredient. A missing target_goals or a missing inner key gives the empty list
    /// created above through the catches; an inner value that is not a list gives null.
    /// </summary>
    public List<object> getTargetIngredients(int inlevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        
        Dictionary<string, object> target_goals = new Dictionary<string, object>();
        List<object> movesCountForLevel = new List<object>();

        try
        {
            target_goals = mLevelDetails["target_goals"] as Dictionary<string, object>;
            try
            {
                movesCountForLevel = target_goals["target_ingredient"] as List<object>;
            }
            catch
            {
            }
        }
        catch
        {
            
        }


        return movesCountForLevel;
    }

    #endregion

    #region Tutorial Repetation
    /// <summary>
    /// is_repetitive defaults to true and must be a stored boolean for the cast to succeed.
    /// </summary>
    public bool IsTutorialRepetitive()
    {
        bool retVal = true;
        try
        {
            retVal = (bool)mLevelDetails["is_repetitive"];
        }
        catch
        {
        }
        return retVal;
    }
    #endregion

    #region itemsSpawningSequenceForLevel
    /// <summary>
    /// Walks moves 1 through TARGET_MOVES − 1 and keeps the moves that spawn at least one item,
    /// keyed "move_&lt;n&gt;". With TARGET_MOVES 5 it checks moves 1 to 4, and a level spawning
    /// items at move 3 yields the single key "move_3" mapped to the item list from
    /// getItemTypeToSpawn.
    /// </summary>
    public Dictionary<string, object> itemSpawningSequenceForLevel()
    {
        Dictionary<string, object> retValue = new Dictionary<string, object>();
        string keyFormat = "move_{0}";
        for (int index = 1/*The starting move*/; index < RYGamePlayer.SharedInstance().TARGET_MOVES; index++)
        {
            List<Almevia.IngredientsType> itemsType = getItemTypeToSpawn(index, true);
            if (itemsType != null && itemsType.Count > 0)
            {
                retValue.Add(string.Format(keyFormat, index), itemsType);
            }
        }
        return retValue;
    }

    /// <summary>
    /// Each items_spawn entry is a list [type, move, count]. An entry whose move equals movesCount
    /// adds its type count times, filtered to RYGamePlayer's kItemTypesIngredients when isAItem is
    /// true and to eBroomStick alone when it is false. An entry [t, 3, 2] asked for move 3 adds t
    /// twice when t passes the filter.
    /// </summary>
    private List<Almevia.IngredientsType> getItemTypeToSpawn(int movesCount, bool isAItem)
    {
        List<Almevia.IngredientsType> retValue = new List<Almevia.IngredientsType>();
        List<object> itemSpawnArray = null;
        try
        {
            itemSpawnArray = mLevelDetails["items_spawn"] as List<object>;
        }
        catch
        {
        }
        if (itemSpawnArray != null)
        {
            for (int count = 0; count < itemSpawnArray.Count; count++)
            {
                List<object> eachItems = itemSpawnArray[count] as List<object>;
                int moveType = Convert.ToInt32(eachItems[1]);
                if (moveType == movesCount)
                {
                    int numberToGenerate = 0;
                    numberToGenerate = Convert.ToInt32(eachItems[2]);
                    {
                        for (int myCount = 0; myCount < numberToGenerate; myCount++)
                        {
                            Almevia.IngredientsType typeOfItem = (Almevia.IngredientsType)Convert.ToInt32(eachItems[0]);
                            if (isAItem)
                            {
                                if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(typeOfItem))
                                {
                                    retValue.Add(typeOfItem);
                                }
                            }
                            else
                            {
                                if (typeOfItem == Almevia.IngredientsType.eBroomStick)
                                {
                                    retValue.Add(typeOfItem);
                                }
                            }

                        }
                    }                    
                }
            }
        }
        return retValue;
    }

    /// <summary>
    /// Sums the counts of items_spawn entries of this type at the current TOTAL_MOVES_MADE: two
    /// broom-stick entries at move 4 with counts 1 and 2 give 3 on move 4 and 0 on other moves. A
    /// missing items_spawn gives 0.
    /// </summary>
    private int getItemCountToGenerate(Almevia.IngredientsType type)
    {
        int retVal = 0;
        List<object> itemSpawnArray = null;
        try
        {
            itemSpawnArray = mLevelDetails["items_spawn"] as List<object>;
        }
        catch
        {
        }
        if (itemSpawnArray != null)
        {
            for (int count = 0; count < itemSpawnArray.Count; count++)
            {
                List<object> eachItems = itemSpawnArray[count] as List<object>;
                int moveType = Convert.ToInt32(eachItems[1]);
                Almevia.IngredientsType typeOfItem = (Almevia.IngredientsType)Convert.ToInt32(eachItems[0]);
                if (moveType == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE)
                {
                    if (typeOfItem == type)
                    {
                        retVal += Convert.ToInt32(eachItems[2]);
                    }
                }
            }
        }
        return retVal;
    }

    private int getStarCountToGenerate()
    {
        return 0;
    }
    #endregion

    #region TargetCollectibles
    /// <summary>
    /// Same lookup as getTargetIngredients, but for target_goals then target_collectibles: an empty
    /// list when either key is missing, null when the value is not a list.
    /// </summary>
    public List<object> getTargetCollectible(int inlevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }

        Dictionary<string, object> target_goals = new Dictionary<string, object>();
        List<object> movesCountForLevel = new List<object>();

        try
        {
            target_goals = mLevelDetails["target_goals"] as Dictionary<string, object>;
            try
            {
                movesCountForLevel = target_goals["target_collectibles"] as List<object>;
            }
            catch
            {
            }
        }
        catch
        {

        }
        return movesCountForLevel;
    }
    #endregion

    #region HiddenObject
    /// <summary>
    /// Same lookup for target_goals then target_hidden_objects, after reloading when inlevel
    /// differs from the loaded level.
    /// </summary>
    public List<object> getTargetHiddenObject(int inlevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        
        Dictionary<string, object> target_goals = new Dictionary<string, object>();
        List<object> hiddenObject = new List<object>();

        try
        {
            target_goals = mLevelDetails["target_goals"] as Dictionary<string, object>;
            try
            {
                hiddenObject = target_goals["target_hidden_objects"] as List<object>;
            }
            catch
            {
            }
        }
        catch
        {

        }
        return hiddenObject;
    }
    #endregion

    #region TargetBlockers
    /// <summary>
    /// Same lookup for target_goals then target_blockers; the empty list and null cases match
    /// getTargetIngredients.
    /// </summary>
    public List<object> getTargetBlockers(int inlevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }

        Dictionary<string, object> target_goals = new Dictionary<string, object>();
        List<object> movesCountForLevel = new List<object>();

        try
        {
            target_goals = mLevelDetails["target_goals"] as Dictionary<string, object>;
            try
            {
                movesCountForLevel = target_goals["target_blockers"] as List<object>;
            }
            catch
            {
            }
        }
        catch
        {

        }
        return movesCountForLevel;
    }
    #endregion

    #region MovesCountForLevel
    // Total Moves Count
    public int getMovesCountForLevel(int inlevel)
    {
        // Reloads for a different level before reading total_moves; 10 moves when the key is
        // missing or unreadable.
        if (m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        
        int retVal = 10;
        try
        {
            retVal = Convert.ToInt32(mLevelDetails["total_moves"]);
        }
        catch
        {

        }
        return retVal;
    }
    #endregion


    /// <summary>
    /// Returns 1 once the failed attempts of CURRENT_LEVEL reach the cached max attempts and 0
    /// before: with max 6, the sixth failure and later give 1. A cached max of 0 makes every
    /// attempt qualify.
    /// </summary>
    public int getAdditionalMovesAfterAttempts()
    {
        int retval = 0;
        int attemptsSoFar = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        int maxAttemptsForPlayers = int.MaxValue;
        maxAttemptsForPlayers = getMaxAttemptsForLevelFromConfig();
        if (maxAttemptsForPlayers != -1 && attemptsSoFar >= maxAttemptsForPlayers)
        {
            retval = 1;
        }
        return retval;
    }

    #region Recipe Count For Levels
    /// <summary>
    /// Reloads for a different level; total_recipes defaults to 3.
    /// </summary>
    public int getRecipeCountForLevel(int inlevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inlevel)
        {
            updateDetails(inlevel);
        }
        
        int retVal = 3;
        try
        {
            retVal = Convert.ToInt32(mLevelDetails["total_recipes"]);
        }
        catch
        {
        }

        return retVal;
    }
    #endregion

    #region Required Energy Count 

    /// <summary>
    /// hearts_required defaults to 1 energy.
    /// </summary>
    public int getRequiredEnergyCount()
    {
        int retVal = 1;
        try
        {
            retVal = Convert.ToInt32(mLevelDetails["hearts_required"]);
        }
        catch
        {
        }

        return retVal;
    }
    #endregion
    #region Item Texture New

    #region Envitonment Details
    /*!
    @function
    @abstract       Gets Required Environment details For level
    @param          inLevel | Level for which data required
    @param          inTheamType | Theam type of the level
    */
    public List<string> getEnvironmentDataForLevel(int inLevel, ThemeType theamType)
    {
        // The returned strings come from GetFloorDataForLevel for the given theme. When either
        // lookup throws, the error is logged with the level number and the empty list created at
        // the start is returned.
        List<string> values = new List<string>();
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }
        List<object> envirnomentDetails = null;
        try
        {
			envirnomentDetails = mLevelDetails[keyKitchenEnvironment] as List<object>;
			values = GetFloorDataForLevel(theamType);
        }
        catch
        {
            RYUtilities.LogError("Kitchen environment not specified for level " + inLevel.ToString());
        }

        return values;
    }
    #endregion

    /// <summary>
    /// kitchen_set defaults to "101"; a stored null or 0 also keeps the default, while a stored 205
    /// gives "205".
    /// </summary>
    public string getCurrentLevelKitchenSet()
    {
        string retValue = "101";
        if (mLevelDetails != null && mLevelDetails.ContainsKey("kitchen_set") && mLevelDetails["kitchen_set"] != null)
        {
            int retVal = Convert.ToInt32(mLevelDetails["kitchen_set"]);

            if (retVal != 0)
            {
                retValue = Convert.ToInt32(mLevelDetails["kitchen_set"]).ToString();
            }
        }
        return retValue;
    }
    /// <summary>
    /// Standard ease-in sine from minValue at attempts 0 to maxValue at attempts equal to
    /// maxAttempt. With attempts 5, maxAttempt 10, min 0 and max 1 it gives −cos(0.5 · π/2) + 1 ≈
    /// 0.293.
    /// </summary>
    private float easeInSine(float attempts, float maxAttempt, float minValue, float maxValue)
    {
        // -c * cos(t/d * (PI/2)) + c + b;
        float t = attempts;
        float b = minValue;
        float c = maxValue - minValue;
        float d = maxAttempt;

        return -c * Mathf.Cos(t / d * (Mathf.PI / 2)) + c + b;
    }

    /// <summary>
    /// Maps attempts/maxAttempt through the attempts curve id of the level via the scene's grid
    /// manager, then scales the curve value c as (max − min) · c + min. A maxAttempt of 0 uses
    /// position 1. With c 0.5, min 0.2 and max 0.3 the result is 0.25.
    /// </summary>
    private float customCurve(float attempts, float maxAttempt, float minValue, float maxValue)
    {
        float temp1 = ((float)attempts/maxAttempt);
        if (maxAttempt == 0)
        {
            temp1 = 1;
        }
        float customCurveValue = RYGameSceneManager.SharedInstance().mGridManager.getValueForCurve(temp1, getLevelsAttemptsCurve());
        return (((maxValue - minValue) * customCurveValue) + minValue);
    }

    /// <summary>
    /// Same blend as customCurve but through the level's moves_curve. Once the failed attempts of
    /// CURRENT_LEVEL reach the cached max attempts, the grid manager's after-max-attempts curve
    /// replaces it. With c 0.4 between 0.1 and 0.3 the result is 0.18.
    /// </summary>
    private float customCurveWithnMoves(float attempts, float maxAttempt, float minValue, float maxValue)
    {
        float temp1 = ((float)attempts / maxAttempt);
        if (maxAttempt == 0)
        {
            temp1 = 1;
        }

        float customCurveValue = RYGameSceneManager.SharedInstance().mGridManager.getValueFormMoveCurve(temp1, getLevelsMoveCurve());
        if (RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL) >= getMaxAttemptsForLevelFromConfig())
        {
            customCurveValue = RYGameSceneManager.SharedInstance().mGridManager.getValueFormMoveCurveAfterMaxAttempts(temp1);
        }
        return (((maxValue - minValue) * customCurveValue) + minValue);
    }

    /// <summary>
    /// moves_curve id; eDefault when missing or unreadable.
    /// </summary>
    private Almevia.GameBalancingMovesCurve getLevelsMoveCurve()
    {
        Almevia.GameBalancingMovesCurve retVal = Almevia.GameBalancingMovesCurve.eDefault;
        try
        {
            retVal = (Almevia.GameBalancingMovesCurve)Convert.ToInt32(mLevelDetails["moves_curve"]);
        }
        catch
        {
            retVal = Almevia.GameBalancingMovesCurve.eDefault;
        }
        return retVal;
    }

    /// <summary>
    /// attempts_curve id handed to the grid manager; 0 when missing.
    /// </summary>
    private int getLevelsAttemptsCurve()
    {
        int retVal = 0;
        try
        {
            retVal = Convert.ToInt32(mLevelDetails["attempts_curve"]);
        }
        catch
        {
        }
        return retVal;
    }

    #region magical Difficulty
    /// <summary>
    /// Blends the magical spawn fraction between its attempt-based start value and its
    /// purchase-adjusted end value according to move progress. Without purchased out-of-moves the
    /// progress is (maxMoves − remaining)/maxMoves with remaining capped at maxMoves: 20 moves with
    /// 15 left gives 0.25, passed to the curve as 25 of 100. After a purchase the window is a fixed
    /// 5 moves, so 2 remaining gives (5 − 2)/5 = 0.6.
    /// </summary>
    private float getMagicalPercentageDistributionForMoves(int remaingMoves, int maxMoves, int attempt, int noOutOfMovesPurchased)
    {
        int noOutOfMoveCount = 5;
        float minValue = getPercentageDistributionForMagical(attempt, noOutOfMovesPurchased);
        float maxValue = getMagicalNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);
        float attemptCalucationRatio = 0f;
        int movesDone = remaingMoves;
        if (noOutOfMovesPurchased > 0)
        {
            attemptCalucationRatio = (float)((float)noOutOfMoveCount - (float)movesDone)/((float)noOutOfMoveCount);
        }
        else
        {
            if (movesDone > maxMoves)
            {
                movesDone = maxMoves;
            }
            attemptCalucationRatio = (float)((float)maxMoves - (float)movesDone) / (float)maxMoves;
        }

        float magicalPercentageValue = 0f;

        magicalPercentageValue = customCurveWithnMoves(attemptCalucationRatio * 100, 100, minValue, maxValue);

        return magicalPercentageValue;
    }
    #endregion
    #region Intial And Final Drop Percentages
    /// <summary>
    /// Starting drop percentage for the drop cap. When ovr_percent is set and the final layout
    /// applies, in_dis_over replaces initial_drop_percentage. Convert.ToInt32 rounds a fractional
    /// value to a whole number, and any failure gives 5.
    /// </summary>
    private float getIntialPercentageDrop()
    {
        float retValue = 0;
        try
        {
            if (IsDropPercentageAfterMaxAttemptOverriden())
            {
                if (CanLoadFinalLayout())
                {
                    retValue = Convert.ToInt32(mLevelDetails["in_dis_over"]);
                }
                else
                {
                    retValue = Convert.ToInt32(mLevelDetails["initial_drop_percentage"]);
                }
            }
            else
            {
                retValue = Convert.ToInt32(mLevelDetails["initial_drop_percentage"]);
            }
        }
        catch
        {
            retValue = 5f;
        }

        return retValue;
    }

    /// <summary>
    /// End drop percentage, mirroring getIntialPercentageDrop with final_dis_over and
    /// final_drop_percentage; any failure gives 80.
    /// </summary>
    private float getFinalPercentageDrop()
    {
        float retValue = 0;
        try
        {
            if (IsDropPercentageAfterMaxAttemptOverriden())
            {
                if (CanLoadFinalLayout())
                {
                    retValue = Convert.ToInt32(mLevelDetails["final_dis_over"]);
                }
                else
                {
                    retValue = Convert.ToInt32(mLevelDetails["final_drop_percentage"]);
                }
            }
            else
            {
                retValue = Convert.ToInt32(mLevelDetails["final_drop_percentage"]);
            }
        }
        catch
        {
            retValue = 80f;
        }

        return retValue;
    }
    #endregion


    /// <summary>
    /// Linear cap from the initial drop to the final drop over maxAttempts − 1 steps, at least one
    /// step. With initial 5, final 80 and max 4 the step is 25, so attempts 0 to 3 give 5, 30, 55
    /// and 80, and attempt 4 or later gives 2000, a cap well above 100 percent.
    /// </summary>
    private float getPercentageCapWhereDropHasToBeMade(int currentAttempt, bool dda)
    {
        float initialDrop = getIntialPercentageDrop();
        float finalDrop = getFinalPercentageDrop();
        int maxAttempts = getMaxAttemptsForLevelFromConfig();

        int slice = maxAttempts - 1;
        slice = slice > 0 ? slice : 1;
        float iterationValue = (float)(finalDrop - initialDrop) / (slice);
        float retValue = 0;
        if (currentAttempt < maxAttempts)
        {
            retValue = initialDrop + (currentAttempt * iterationValue);
        }
        else
        {
            retValue = 2000f;
        }
        return retValue;
    }

    /// <summary>
    /// Drop cap used by the ingredient-based and non-ingredient-based balancing paths. It climbs
    /// from the initial drop to the final drop over the first max attempts and, under the new
    /// distribution algorithm with a non-default balancing method, walks back down afterwards.
    /// </summary>
    private float getPercentageCapWhereDropHasToBeMade(int currentAttempt)
    {
        float initialDrop = getIntialPercentageDrop();
        float finalDrop = getFinalPercentageDrop();

        int maxAttempts = 0;
        // With DDA on and a negative offset for CURRENT_LEVEL, max attempts come from
        // RYConfigManager's getMaxAttemptsForLevel instead of the cached value, and the attempt is
        // shifted by the size of the offset: offset −2 turns attempt 3 into 5.
        if (RYConfigManager.SharedInstance().IsEnableDDA())
        {
            int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
            int DDAOffset = RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(currentLevel);
            if (DDAOffset < 0)
            {
                maxAttempts = RYConfigManager.SharedInstance().getMaxAttemptsForLevel(currentLevel, false);
                currentAttempt -= DDAOffset;
            }
            else
            {
                maxAttempts = getMaxAttemptsForLevelFromConfig();
            }
        }
        else
        {
            maxAttempts = getMaxAttemptsForLevelFromConfig();
        }

        int slice = maxAttempts - 1;
        slice = slice > 0 ? slice : 1;
        float iterationValue = (float)(finalDrop - initialDrop) / (slice);
        float retValue = 0;

        int numberOfTotalSlabs = currentAttempt;
        bool increseSlabal = false;

        // Past max attempts on the new algorithm with a non-default method, only the attempts
        // beyond max count as slabs: with max 4, attempt 5 counts as 1 slab.
        if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault && currentAttempt >= maxAttempts)
        {
            increseSlabal = true;
            if (maxAttempts == 0)
                numberOfTotalSlabs = 0;
            else
                numberOfTotalSlabs = numberOfTotalSlabs - maxAttempts;
        }

        // The new algorithm enters this branch in every case; the legacy path enters it while the
        // slab count stays below max attempts.
        if (numberOfTotalSlabs < maxAttempts || RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled())
        {
            if((increseSlabal == true) && RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled())
            {
                // Descending cap: with initial 5, final 80, max 4 and step 25, attempt 5 gives 80
                // − 25 = 55, and attempt 8 gives 80 − 100, which the clamp below turns into 0.
                retValue = finalDrop - (numberOfTotalSlabs * iterationValue);
                // With one max attempt the step is recomputed over a single slice, and attempt 2
                // is forced to 3 slabs: initial 5 and final 80 give step 75, attempt 1 (0 slabs)
                // keeps 80, and attempt 2 gives 80 − 225, clamped to 0.
                if (maxAttempts == 1)
                {
                    if (currentAttempt == 2)
                    {
                        numberOfTotalSlabs = 3;
                    }
                    slice = maxAttempts;
                    slice = slice > 0 ? slice : 1;
                    iterationValue = (float)(finalDrop - initialDrop) / (slice);
                    retValue = finalDrop - (numberOfTotalSlabs * iterationValue);
                }
                // When the initial and final drops are equal the step is 0 and the cap would stay
                // at the final drop; it becomes 0 from attempt 2 · max, or from attempt 4 when max
                // is 1.
                if (iterationValue == 0.0f)
                {
                    if ((maxAttempts == 1) && (currentAttempt >= (4)))
                    retValue = 0.0f;
                    else if (currentAttempt >= (2 * maxAttempts))
                        retValue = 0.0f;

                }
                // A descending cap never goes below 0, so a completion percentage of 0 already
                // meets it.
                if (retValue < 0.0f)
                    retValue = 0.0f;
            }
            else
            {
            // Rising cap: initial + slabs · step, so with initial 5 and step 25 attempt 2 gives 5
            // + 50 = 55.
            retValue = initialDrop + (numberOfTotalSlabs * iterationValue);
            }
        }
        else
        {
            // 2000 is a cap well above 100 percent, reached on the legacy path once slabs reach
            // max attempts.
            retValue = 2000f;
        }
        return retValue;
    }

    #region ingredient based

    /// <summary>
    /// Amount to subtract from one target ingredient's fraction once its goal completion reaches
    /// the drop cap, and 0 before that. The assumed drop per slot is initial/(max + 1): initial 0.3
    /// and max 4 give 0.06 and an assumed final of 0.24, and each purchased moves pack takes a
    /// further 0.06 off the amount, so one purchase makes it 0.18.
    /// </summary>
    private float dropTargetIngredientPercentageBy(Almevia.IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        float valueToBeDropped = 0f;
        float requiredPercentageCap = getPercentageCapWhereDropHasToBeMade(currentAttempt);//percentage(%) cap when from which drop has to be made and equally distributed
        int maxAttempts = getMaxAttemptsForLevelFromConfig();
        float[] initialList = getIntialDistributionFromConfigForLevel();
        // IngredientsType values 1 to 5 map to indexes 0 to 4 of the five-entry initial
        // distribution.
        int typeIndex = (int)ingType - 1;

        float dropForType = ((float)1 / (maxAttempts + 1)) * initialList[typeIndex];//The division makes the slot equal

        float finalDistribution = (initialList[typeIndex] - dropForType);// Final AssumedDistribution

        if (percentageCompleted >= requiredPercentageCap)
        {
            valueToBeDropped = finalDistribution - RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT * dropForType;
        }
        else
        {
            valueToBeDropped = 0;
        }

        return valueToBeDropped;
    }

    /// <summary>
    /// The result comes from comparing percentageCompleted with the drop cap for the given attempt;
    /// true means this ingredient's completion has reached the cap.
    /// </summary>
    private bool dropTargetIngredientPercentageByHappening(Almevia.IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        bool dropHappening = false;
        float requiredPercentageCap = getPercentageCapWhereDropHasToBeMade(currentAttempt);//percentage(%) cap when from which drop has to be made and equally distributed
        int maxAttempts = getMaxAttemptsForLevelFromConfig();
        float[] initialList = getIntialDistributionFromConfigForLevel();
        int typeIndex = (int)ingType - 1;

        float dropForType = ((float)1 / (maxAttempts + 1)) * initialList[typeIndex];//The division makes the slot equal

        float finalDistribution = (initialList[typeIndex] - dropForType);// Final AssumedDistribution

        dropHappening = percentageCompleted >= requiredPercentageCap;

        return dropHappening;
    }

    /// <summary>
    /// Non-ingredient version of the check: the result is percentageCompleted at or above the drop
    /// cap for the given attempt, which does not depend on ingType.
    /// </summary>
    private bool dropTargetIngredientPercentageByForNonIngredientTypeHappening(Almevia.IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        bool dropHappening = false;
        float requiredPercentageCap = getPercentageCapWhereDropHasToBeMade(currentAttempt);//percentage(%) cap when from which drop has to be made and equally distributed
        int maxAttempts = getMaxAttemptsForLevelFromConfig();
        float[] initialList = getIntialDistributionFromConfigForLevel();
        float[] finalList = getFinalDistributionFromConfigForLevel(RYUserConfigManager.SharedInstance().getSavedPlayerCategoryTypeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL), currentAttempt, maxAttempts);
        int typeIndex = (int)ingType - 1;

        float dropForType = ((float)1 / (maxAttempts + 1)) * initialList[typeIndex];//The division makes the slot equal

        float finalDistribution = (initialList[typeIndex] - finalList[typeIndex]);// Final AssumedDistribution

        dropHappening = percentageCompleted >= requiredPercentageCap;

        return dropHappening;
    }
    /// <summary>
    /// Non-ingredient version of the drop amount: the gap between the initial fraction and the
    /// closeness-blended final fraction, minus purchases × initial/(max + 1). With initial 0.3,
    /// final 0.1, max 4 and no purchase, 0.2 is subtracted once completion reaches the cap.
    /// </summary>
    private float dropTargetIngredientPercentageByForNonIngredientType(Almevia.IngredientsType ingType, float percentageCompleted, int currentAttempt)
    {
        float valueToBeDropped = 0f;
        float requiredPercentageCap = getPercentageCapWhereDropHasToBeMade(currentAttempt);//percentage(%) cap when from which drop has to be made and equally distributed
        int maxAttempts = getMaxAttemptsForLevelFromConfig();
        float[] initialList = getIntialDistributionFromConfigForLevel();
        float[] finalList = getFinalDistributionFromConfigForLevel(RYUserConfigManager.SharedInstance().getSavedPlayerCategoryTypeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL), currentAttempt, maxAttempts);
        int typeIndex = (int)ingType - 1;

        float dropForType = ((float)1 / (maxAttempts + 1)) * initialList[typeIndex];//The division makes the slot equal

        float finalDistribution = (initialList[typeIndex] - finalList[typeIndex]);// Final AssumedDistribution

        if (percentageCompleted >= requiredPercentageCap)
        {
            valueToBeDropped = finalDistribution - RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT * dropForType;
        }
        else
        {
            valueToBeDropped = 0;
        }

        return valueToBeDropped;
    }
    #endregion

    #region Cell FallType
    /// <summary>
    /// Reads cell_fall_pattern as a list of CellFallTypes values in config order.
    /// </summary>
    public List<Almevia.CellFallTypes> getCellFallPatternForLevel()
    {
        List<Almevia.CellFallTypes> patternList = new List<Almevia.CellFallTypes>();
        if (mLevelDetails != null && mLevelDetails.ContainsKey("cell_fall_pattern"))
        {
            List<object> cellFallPattern = mLevelDetails["cell_fall_pattern"] as List<object>;
            if (cellFallPattern != null)
            {
                for (int count = 0; count < cellFallPattern.Count; count++)
                {
                    CellFallTypes typeOfFall = (CellFallTypes)Convert.ToInt32(cellFallPattern[count]);

                    patternList.Add(typeOfFall);
                }
            }
        }
        // An empty or missing pattern becomes a single eRandomFall, so callers can index it and
        // take counters modulo its length without a zero count.
        if (patternList.Count == 0)
        {
            patternList.Add(Almevia.CellFallTypes.eRandomFall);
        }
        return patternList;
    }
    #endregion

    /// <summary>
    /// Builds a six-slot spawn distribution for levels balanced on overall goal completion. Slot 0
    /// stays 0 and slots 1 to 5 hold the initial fractions by IngredientsType value; each valid
    /// ingredient's slot loses its drop once cumulative completion reaches the cap, and the freed
    /// share is spread over the slots that are neither targets nor slot 0. Along the way it records
    /// whether a drop happened and sets the player's cell-fall type and counter.
    /// </summary>
    private float[] getPercentageDistributionForNonIngredientBased(int currentAttempt)
    {

        float[] initialList = getIntialDistributionFromConfigForLevel();
        // Slot 0 holds nothing and slots 1 to 5 line up with IngredientsType values, so later
        // steps index by enum value.
        float[] finalList = new float[6];
        finalList[0] = 0;
        for (int tempCount = 0; tempCount < initialList.Length; tempCount++)//Neglecting the starting One
        {
            finalList[tempCount + 1] = initialList[tempCount];//The blocks are skipping the initial depending on the targetIngredientType
        }
        int maxAttempts = getMaxAttemptsForLevelFromConfig();

        // Target ingredients are narrowed to those in mValidIngredients, walking backwards so
        // RemoveAt does not shift entries still to be checked.
        List<Almevia.IngredientsType> listOfTargetIngredients = RYGamePlayer.SharedInstance().targetIngredientsTypesForLevel();
        
        //removing ingredients from listOfTargetIngredients
        for (int removeIndex = listOfTargetIngredients.Count - 1; removeIndex >= 0; removeIndex--)
        {
            bool shouldMissThisIngredient = false;
            for (int ingredientIndex = 0; ingredientIndex < RYGamePlayer.SharedInstance().mValidIngredients.Length; ingredientIndex++)
            {
                if(RYGamePlayer.SharedInstance().mValidIngredients[ingredientIndex] == listOfTargetIngredients[removeIndex])
                {
                    shouldMissThisIngredient = true;
                    break;
                }
            }
            if(shouldMissThisIngredient == false)
            {
                listOfTargetIngredients.RemoveAt(removeIndex);
                continue;
            }
        }

        List<int> integerList = new List<int>();
        for (int countT = 0; countT < listOfTargetIngredients.Count; countT++)
        {
            integerList.Add((int)listOfTargetIngredients[countT]);
        }
        // Adding 0 keeps slot 0 out of the redistribution below, because those loops test
        // integerList.Contains on slot numbers.
        integerList.Add(0);//Random integer of no significance 
        bool percentageDropHappening = false;
        // One completion percentage for the whole level is used for every valid ingredient, and
        // the cap depends only on the attempt, so the first valid ingredient already decides
        // whether a drop is happening.
        float percentageForDrop = (float)RYGamePlayer.SharedInstance().cumulativePercentageOfGoalCompletion(false);
        for (int count = 0; count < RYGamePlayer.SharedInstance().mValidIngredients.Length; count++)
        {
            percentageDropHappening = dropTargetIngredientPercentageByForNonIngredientTypeHappening(RYGamePlayer.SharedInstance().mValidIngredients[count], percentageForDrop, currentAttempt);
            if (percentageDropHappening)
                break;
        }
        mIsDistributionDropped = percentageDropHappening;

        // Under the new algorithm with a non-default method the easy-fall threshold doubles: max 4
        // switches to easy fall from attempt 8 instead of attempt 4.
        int finalMaximumAttemptsForLevel = maxAttempts;
        if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true &&  CurrentBalancingMethod != BalancinMethods.eDefault)
        {
            finalMaximumAttemptsForLevel = 2 * maxAttempts;
        }

        // Past the threshold the player gets an easy fall, the custom one when custom_easy_fall is
        // set, except when TOTAL_CELL_FALL_COUNT is 0, which keeps random fall.
        if (currentAttempt >= finalMaximumAttemptsForLevel)
        {
            if (HasAlreadyCompletedTheLevel())
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
            }
            else if (RYGamePlayer.SharedInstance().TOTAL_CELL_FALL_COUNT == 0)
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
            }
            else
            {
                if (IsCustomEasyFallLevel())
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eCustomEasyFall;
                else
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eEasyFall;
            }
        }
        else if (percentageDropHappening == true)
        {
            // After a drop with moves purchased, the pattern counter is advanced first and then
            // read, stepping through cell_fall_pattern; a drop without purchases forces hard fall
            // instead.
            if (RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0)
            {
                List<Almevia.CellFallTypes> cellFallArray = getCellFallPatternForLevel();
                RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % cellFallArray.Count; ;

                if (HasAlreadyCompletedTheLevel())
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
                }
                else
                {
                    Almevia.CellFallTypes type = cellFallArray[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                    // The new algorithm with a non-default method replaces a hard fall taken from
                    // the pattern with random fall.
                    if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault)
                    {
                        if (type == Almevia.CellFallTypes.eHardFall)
                        {
                            type = Almevia.CellFallTypes.eRandomFall;
                        }
                    }
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = type;
                }
            }
            else
            {
                if (HasAlreadyCompletedTheLevel())
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
                }
                else
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eHardFall;
                }
            }
        }
        else
        {
            // Without a drop the current pattern entry is used and the counter advanced
            // afterwards, so a pattern [A, B] yields A, B, A on successive calls.
            List<Almevia.CellFallTypes> cellFallArray = getCellFallPatternForLevel();
            if (HasAlreadyCompletedTheLevel())
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
            }
            else
            {
                Almevia.CellFallTypes type = cellFallArray[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault)
                {
                    if (type == Almevia.CellFallTypes.eHardFall)
                    {
                        type = Almevia.CellFallTypes.eRandomFall;
                    }
                }
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = type;

                RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % cellFallArray.Count; ;
            }
        }
        // Each valid ingredient's drop is subtracted at its enum-value slot; negative results are
        // clamped to 0 just after.
        for (int count = 0; count < RYGamePlayer.SharedInstance().mValidIngredients.Length; count++)
        {
            float valueToBeDropped = dropTargetIngredientPercentageByForNonIngredientType(RYGamePlayer.SharedInstance().mValidIngredients[count], percentageForDrop, currentAttempt);
            finalList[(int)RYGamePlayer.SharedInstance().mValidIngredients[count]] = finalList[(int)RYGamePlayer.SharedInstance().mValidIngredients[count]] - valueToBeDropped;
        }

        for (int count = 0; count < finalList.Length; count++)
        {
            finalList[count] = finalList[count] < 0 ? 0 : finalList[count];
        }

        // totalSum is in percent: fractions 0, 0.2, 0.2, 0.2, 0.1, 0.1 sum to 80, leaving 20 to
        // share out.
        float totalSum = 0;
        for (int count = 0; count < finalList.Length; count++)
        {
            totalSum += finalList[count] * 100;
        }

        float remainingSum = 100 - totalSum;
        int restOfTheIngredientsCount = 0;
        for (int count = 0; count < finalList.Length; count++)
        {
            if (!integerList.Contains(count))
            {
                restOfTheIngredientsCount++;
            }
        }
        // The remainder is shared equally among the non-target slots: 20 percent over two such
        // slots adds 0.1 to each. A negative remainder takes share away from them instead.
        float remainingSumPerRest = remainingSum / restOfTheIngredientsCount;

        for (int count = 0; count < finalList.Length; count++)
        {
            if (!integerList.Contains(count))
            {
                finalList[count] = finalList[count] + (remainingSumPerRest / 100);
            }
        }
        return finalList;
    }

    private bool HasAlreadyCompletedTheLevel()
    {
        int noOfWins = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

        return false;
    }

	/// <summary>
	/// True when the last ingredient-based or non-ingredient-based distribution found a goal at or
	/// past its drop cap; GetCurrentPercentageDistribution resets it before computing.
	/// </summary>
	public bool DropPercentageReached
	{
        get
	    {
	        return mIsDistributionDropped;
	    }
	}

    /// <summary>
    /// Ingredient-based variant: drops apply per target ingredient using that ingredient's own goal
    /// completion, and only target slots lose share, while the freed share goes to the non-target
    /// slots other than slot 0.
    /// </summary>
    private float[] getPercentageDistributionForIngredientBased(int currentAttempt)
    {
        float[] initialList = getIntialDistributionFromConfigForLevel();
        float[] finalList = new float[6];
        finalList[0] = 0;
        for (int tempCount = 0; tempCount < initialList.Length; tempCount++)//Neglecting the starting One
        {
            finalList[tempCount + 1] = initialList[tempCount];//The blocks are skipping the initial depending on the targetIngredientType
        }
        int maxAttempts = getMaxAttemptsForLevelFromConfig();
        List<Almevia.IngredientsType> listOfTargetIngredientsTypes = RYGamePlayer.SharedInstance().targetIngredientsTypesForLevel();


        //removing ingredients 
        List<Almevia.IngredientsType> overallIngredients = new List<IngredientsType>();
        // Targets are kept when they are one of these five basic types, rather than being checked
        // against mValidIngredients as in the non-ingredient variant.
        overallIngredients.Add(IngredientsType.eFruits);
        overallIngredients.Add(IngredientsType.eMeat);
        overallIngredients.Add(IngredientsType.eVeggies);
        overallIngredients.Add(IngredientsType.eMilkProducts);
        overallIngredients.Add(IngredientsType.eSpices);
        
        for (int removeIndex = listOfTargetIngredientsTypes.Count - 1; removeIndex >= 0; removeIndex--)
        {
            bool shouldMissThisIngredient = false;
            for (int ingredientIndex = 0; ingredientIndex < overallIngredients.Count; ingredientIndex++)
            {
                if (overallIngredients[ingredientIndex] == listOfTargetIngredientsTypes[removeIndex])
                {
                    shouldMissThisIngredient = true;
                    break;
                }
            }
            if (shouldMissThisIngredient == false)
            {
                listOfTargetIngredientsTypes.RemoveAt(removeIndex);
                continue;
            }
        }

        List<int> integerList = new List<int>();
        for (int countT = 0; countT < listOfTargetIngredientsTypes.Count; countT++)
        {
            integerList.Add((int)listOfTargetIngredientsTypes[countT]);
        }
        integerList.Add(0);//Random integer of no significance 
        bool percentageDropHappening = false;
        // Reports a drop as soon as one target's own completion reaches the cap for this attempt.
        for (int count = 0; count < listOfTargetIngredientsTypes.Count; count++)
        {
            percentageDropHappening = dropTargetIngredientPercentageByHappening(listOfTargetIngredientsTypes[count], RYGamePlayer.SharedInstance().percentageOfGoalCompleted(listOfTargetIngredientsTypes[count]), currentAttempt);
            if (percentageDropHappening)
                break;
        }

        mIsDistributionDropped = percentageDropHappening;

        int finalMaximumAttemptsForLevel = maxAttempts;
        if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault)
        {
            finalMaximumAttemptsForLevel = 2 * maxAttempts;
        }

        if (currentAttempt >= finalMaximumAttemptsForLevel)
        {
            if (HasAlreadyCompletedTheLevel())
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
            }
            else if (RYGamePlayer.SharedInstance().TOTAL_CELL_FALL_COUNT == 0)
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
            }
            else
            {
                if (IsCustomEasyFallLevel())
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eCustomEasyFall;
                else
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eEasyFall;
            }
        }
        else if (percentageDropHappening == true)
        {
            // In this variant the purchase branch reads the pattern counter without advancing it.
            if (RYGamePlayer.SharedInstance().MOVES_PURCHASE_COUNT > 0)
            {
                List<Almevia.CellFallTypes> cellFallArray = getCellFallPatternForLevel();

                if (HasAlreadyCompletedTheLevel())
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
                }
                else
                {
                    Almevia.CellFallTypes type = cellFallArray[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                    if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault)
                    {
                        if (type == Almevia.CellFallTypes.eHardFall)
                        {
                            type = Almevia.CellFallTypes.eRandomFall;
                        }
                    }
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = type;

                }

            }
            else
            {
                if (HasAlreadyCompletedTheLevel())
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
                }
                else
                {
                    RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eHardFall;
                }
            }
        }
        else
        {
            List<Almevia.CellFallTypes> cellFallArray = getCellFallPatternForLevel();
            if (HasAlreadyCompletedTheLevel())
            {
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = Almevia.CellFallTypes.eRandomFall;
            }
            else
            {
                Almevia.CellFallTypes type = cellFallArray[RYGamePlayer.SharedInstance().CELL_FALL_COUNTER];
                if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault)
                {
                    if (type == Almevia.CellFallTypes.eHardFall)
                    {
                        type = Almevia.CellFallTypes.eRandomFall;
                    }
                }
                RYGamePlayer.SharedInstance().CELL_FALL_TYPE = type;


                RYGamePlayer.SharedInstance().CELL_FALL_COUNTER = (RYGamePlayer.SharedInstance().CELL_FALL_COUNTER + 1) % cellFallArray.Count; ;
            }
        }
        // Only target ingredient slots lose share here, each by the drop computed from its own
        // completion.
        for (int count = 0; count < listOfTargetIngredientsTypes.Count; count++)
        {
            float valueToBeDropped = dropTargetIngredientPercentageBy(listOfTargetIngredientsTypes[count], RYGamePlayer.SharedInstance().percentageOfGoalCompleted(listOfTargetIngredientsTypes[count]), currentAttempt);
            finalList[(int)listOfTargetIngredientsTypes[count]] = finalList[(int)listOfTargetIngredientsTypes[count]] - valueToBeDropped;
        }

        for (int count = 0; count < finalList.Length; count++)
        {
            finalList[count] = finalList[count] < 0 ? 0 : finalList[count];
        }

        float totalSum = 0;
        for (int count = 0; count < finalList.Length; count++)
        {
            totalSum += finalList[count] * 100;
        }

        float remainingSum = 100 - totalSum;
        int restOfTheIngredientsCount = 0;
        for (int count = 0; count < finalList.Length; count++)
        {
            if (!integerList.Contains(count))
            {
                restOfTheIngredientsCount++;
            }
        }
        float remainingSumPerRest = remainingSum / restOfTheIngredientsCount;

        for (int count = 0; count < finalList.Length; count++)
        {
            if (!integerList.Contains(count))
            {
                finalList[count] = finalList[count] + (remainingSumPerRest / 100);
            }
        }
        return finalList;
    }
    
    #region Move based

    /// <summary>
    /// Moves-based distribution for the default balancing method. The start list follows the
    /// attempt curve and the end list is the purchase-adjusted final list; each of the five
    /// ingredient slots is blended along the moves curve by move progress, and slot 0 stays 0.
    /// </summary>
    private float[] getPercentageDistributionForMoves(int remaingMoves, int maxMoves, int attempt , int noOutOfMovesPurchased)
    {
        int noOutOfMoveCount = 5;

        float[] minList = getPercentageDistribution(attempt, noOutOfMovesPurchased);
        float[] maxList = getNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);

        float attemptCalucationRatio = 0f;
        int movesDone = remaingMoves;
        // After an out-of-moves purchase, progress is measured over a fixed 5-move window;
        // otherwise over the level's moves, with remaining moves capped at maxMoves so the ratio
        // is not negative. 30 moves with 12 left give 0.6.
        if (noOutOfMovesPurchased > 0)
        {
            attemptCalucationRatio = (float)((float)noOutOfMoveCount - (float)movesDone) / ((float)noOutOfMoveCount);
        }
        else
        {
            if (movesDone > maxMoves)
            {
                movesDone = maxMoves;
            }
            attemptCalucationRatio = (float)((float)maxMoves - (float)movesDone) / (float)maxMoves;
        }

        float attemptCalucationRatioInPercentage = ((attemptCalucationRatio * 200) + 200);

        float[] finalList = new float[6];
        finalList[0] = 0;

        // The ratio is passed as a value out of 100, so customCurveWithnMoves sees position 0.6
        // for a ratio of 0.6 and blends each slot from minList to maxList.
        for (int tempCount = 0; tempCount < 5; tempCount++)//Neglecting the starting One as this is same for all levels
        {
            finalList[tempCount + 1] = customCurveWithnMoves(attemptCalucationRatio * 100, 100, minList[tempCount], maxList[tempCount]);//The blocks are skipping the initial depending on the targetIngredientType
        }
        return finalList;
    }
    #endregion
    #endregion

    #region INGREDIENT ATTEMPT & PERCENTAGE
    /*!
@function
@abstract       Gets percentage distribution
@discussion     This is the interface method for getting the distribution for current attempt
@result         Initial percentage distribution
*/
    public float[] getIntialDistributionFromConfigForLevel()
    {
        // Returns the array cached by updateDetails; it is not rebuilt when the failure count
        // changes until updateDetails runs again.
        return mIntialDistributionFromConfigForLevel;
    }

    /// <summary>
    /// Picks the five initial fractions of the loaded level. When the final layout applies, the
    /// legacy algorithm or the default method reads initial_distribution_final, while the new
    /// algorithm with another method reads initial_distribution; a missing list falls back to
    /// initial_distribution and then to 0.2 for each slot.
    /// </summary>
    private float[] getIntialDistributionFromConfigForLevel(bool firstTime)
    {
        float[] finalD = new float[5];
        List<object> apiData = null;
        if (CanLoadFinalLayout())
        {
            try
            {
                if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == false || CurrentBalancingMethod == BalancinMethods.eDefault)
                {
                    apiData = mLevelDetails["initial_distribution_final"] as List<object>;
                }
                else
                {
                    apiData = mLevelDetails["initial_distribution"] as List<object>;
                }
                
            }
            catch
            {
            }
        }

        if(apiData == null)
        {
            try
            {
                apiData = mLevelDetails["initial_distribution"] as List<object>;
            }
            catch
            {
            }
        }
        if (apiData != null)
        {
            for (int count = 0; count < 5; count++)
            {
                // Exactly five entries are read; Convert.ToDecimal accepts integer, floating and
                // string values before the narrowing to float.
                finalD[count] = (float)Convert.ToDecimal(apiData[count]);
            }
        }
        else
        {
            for (int count = 0; count < 5; count++)
            {
                finalD[count] = .2f;
            }
        }
        return finalD;
    }

    /// <summary>
    /// magical_initial_distribution is stored as a whole percentage: 25 becomes 0.25, and a missing
    /// key gives 0.
    /// </summary>
    private float getMagicalIntialDistributionFromConfigForLevel()
    {
        float finalPercentage = 0;
        try
        {
            finalPercentage = Convert.ToInt32(mLevelDetails["magical_initial_distribution"]);
        }
        catch
        {
        }

        finalPercentage = finalPercentage / 100;
        return finalPercentage;
    }

    /*!
@function
@abstract       Gets percentage distribution
@discussion     This is the interface method for getting the distribution for current attempt
@result         Final percentage distribution
*/
    public float[] getFinalDistributionFromConfigForLevel(Almevia.PlayerCategoryType playerType, int currentAttempt, int maxattmept)
    {
        // On the new algorithm with a non-default method each final fraction is pulled from the
        // initial fraction toward the configured final one by the closeness percentage: initial
        // 0.3, final 0.1 and closeness 50 give 0.2. Otherwise the configured final list is
        // returned as read.
        float[] finalD = new float[5];

        if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault)
        {
            float[] initialList = getIntialDistributionFromConfigForLevel();
            float[] finalList = getFinalDistributionFromConfigForLevel();
            float percent = getPercentageOfClosenessToFinalDistribution(playerType, currentAttempt, maxattmept);
            percent = percent / 100;
            for (int count = 0; count < initialList.Length; count++)
            {
                finalD[count] = ((finalList[count] - initialList[count]) * percent) + initialList[count];
            }
        }
        else
        {
            finalD = getFinalDistributionFromConfigForLevel();
        }

        return finalD;
    }


    /// <summary>
    /// Reads ovr_close; false when missing or not convertible.
    /// </summary>
    bool IsPercentageOfClosenessOverriden()
    {
        bool retVal = false;
        try
        {
            retVal = Convert.ToBoolean(mLevelDetails["ovr_close"]);
        }
        catch
        {
        }
        return retVal;
    }
    /// <summary>
    /// Reads ovr_percent, which makes the drop percentages use in_dis_over and final_dis_over when
    /// the final layout applies.
    /// </summary>
    bool IsDropPercentageAfterMaxAttemptOverriden()
    {
        bool retVal = false;
        try
        {
            retVal = Convert.ToBoolean(mLevelDetails["ovr_percent"]);
        }
        catch
        {

        }
        return retVal;
    }

    /// <summary>
    /// With ovr_close set, nw_per_dist gives the closeness, but Normal players and attempts at or
    /// past twice max attempts get 100. Without it, RYConfigManager computes the value from the
    /// category, attempt and max attempts.
    /// </summary>
    private float getPercentageOfClosenessToFinalDistribution(Almevia.PlayerCategoryType playerCat, int currentAttempt, int maxattempt)
    {
        float closenessPercentage = 100;
        if (IsPercentageOfClosenessOverriden() == true)
        {
            try
            {
                closenessPercentage = Convert.ToInt32(mLevelDetails["nw_per_dist"]);
            }
            catch
            {
            }
            if (playerCat == Almevia.PlayerCategoryType.Normal)
            {
                closenessPercentage = 100;
            }
            else if (currentAttempt >= 2 * maxattempt)
            {
                closenessPercentage = 100;
            }
        }
        else
        {
            closenessPercentage = RYConfigManager.SharedInstance().getPercentageOfClosenessToFinalDistribution(playerCat, currentAttempt, maxattempt);
        }
        return closenessPercentage;
    }

    /// <summary>
    /// Configured final fractions. On the new algorithm with a non-default method and the final
    /// layout, initial_distribution_final takes their place; otherwise final_distribution, and 0.2
    /// for each slot when neither list is usable.
    /// </summary>
    public float[] getFinalDistributionFromConfigForLevel()
    {
        float[] finalD = new float[5];
        List<object> apiData = null;
        if (RYConfigManager.SharedInstance().IsNewDistributionAlgoEnabled() == true && CurrentBalancingMethod != BalancinMethods.eDefault && CanLoadFinalLayout())
        {
            try
            {
                apiData = mLevelDetails["initial_distribution_final"] as List<object>;
            }
            catch
            {
            }
        }

        if (apiData == null)
        {
            try
            {
                apiData = mLevelDetails["final_distribution"] as List<object>;
            }
            catch
            {
            }
        }

        if (apiData != null)
        {
            for (int count = 0; count < 5; count++)
            {
                finalD[count] = (float)Convert.ToDecimal(apiData[count]);
            }
        }
        else
        {
            for (int count = 0; count < 5; count++)
            {
                finalD[count] = .2f;
            }
        }
        return finalD;
    }

    /// <summary>
    /// magical_final_distribution as a whole percentage divided by 100; 0 when missing.
    /// </summary>
    private float getMagicalFinalDistributionFromConfigForLevel()
    {
        float finalPercentage = 0;
        try
        {
            finalPercentage = Convert.ToInt32(mLevelDetails["magical_final_distribution"]);
        }
        catch
        {
        }

        finalPercentage = finalPercentage / 100;
        return finalPercentage;
    }

        #region Test Function
        /*!
        @function
        @abstract       Testing the given level
        */
    public void testPercentage(int levl)
    {
        // Sets RYGamePlayer's CURRENT_LEVEL, which steers CanLoadFinalLayout, but reads the
        // distributions of whatever level is already loaded, since it does not call updateDetails.
        RYGamePlayer.SharedInstance().CURRENT_LEVEL = levl;
        float[] a = getFinalDistributionFromConfigForLevel();
        float totalFinalAssumedDistribution = 0;
        for (int count = 0; count < a.Length; count++)
        {
            totalFinalAssumedDistribution += a[count] * 100;
        }
        if (totalFinalAssumedDistribution < 100 )
        {
        }

        float[] b = getIntialDistributionFromConfigForLevel();
        float totalInitialAssumedDistribution = 0;
        for (int count = 0; count < b.Length; count++)
        {
            totalInitialAssumedDistribution += b[count] * 100;
        }
        if (totalInitialAssumedDistribution < 100)
        {
        }
    }
    #endregion
    #endregion


    /// <summary>
    /// Cached max attempts from the last updateDetails.
    /// </summary>
    private int getMaxAttemptsForLevelFromConfig()
    {
        return mMaxAttemptsForLevelFromConfig;
    }

    /// <summary>
    /// Max attempts for the loaded level: max_attempts (10 when missing), lowered to the custom
    /// maximum when IS_CUSTOM_MAX_ATTEMPTS is on, shifted by the DDA offset of CURRENT_LEVEL while
    /// it has no replays, and floored at 0. Config 8, custom 6 and offset −2 give 4; an offset of
    /// −10 gives 0.
    /// </summary>
    private int getMaxAttemptsForLevelFromConfig(bool firstTime)
    {
        int retVal = 10;
        try
        {
            retVal = Convert.ToInt32(mLevelDetails[kMaxAttemptsKey]);
        }
        catch
        {
        }
        if (RYGamePlayer.SharedInstance().IS_CUSTOM_MAX_ATTEMPTS)
        {
            retVal = (RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts() >= retVal) ? retVal : RYRobinHoodConfigManager.SharedInstance().currentCustomMaxAttempts();
        }


        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        if (replayCount == 0)
        {
            retVal = retVal + RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        }
        //Safe check
        if (retVal < 0)
        {
            retVal = 0;
        }

        return retVal;
    }

    /// <summary>
    /// True once failures reach the cached max attempts, which switches layouts, distributions and
    /// hit points to their final variants. Replayed levels use the on-replay failure count and
    /// first-time levels the plain failure count, both for CURRENT_LEVEL; a max of 0 makes it true
    /// from the first attempt.
    /// </summary>
    public bool CanLoadFinalLayout()
    {
        bool retVal = false;
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        int numberOfAttemptsPlayed = 0;

        if (replayCount > 0)
        {
            numberOfAttemptsPlayed = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        }
        else
        {
            numberOfAttemptsPlayed = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        }

        int maxAttmptsForLevel = getMaxAttemptsForLevelFromConfig();

        if (numberOfAttemptsPlayed >= maxAttmptsForLevel)
        {
            retVal = true;
        }

        return retVal;
    }
    /// <summary>
    /// Out-of-moves limit shrinking linearly with attempts and rounded up: max 10 gives a limit of
    /// 3, and attempt 4 gives 3 − 1.2 = 1.8, so 2.
    /// </summary>
    private int getOutOfMovesLimitForCurrentAttempt(int attempt)
    {
        int maxAttempts = getMaxAttemptsForLevelFromConfig();
        int finalDistribution = getOutOfMovesLimit();
        float intialDistribution = finalDistribution - ((float)(finalDistribution * attempt) / (float)maxAttempts);
        int returnValue = 0;
        returnValue = Mathf.CeilToInt(intialDistribution);
        return returnValue;
    }

    /// <summary>
    /// A third of max attempts, rounded to the nearest whole number: 10 gives 3, 8 gives 3, 4 gives
    /// 1.
    /// </summary>
    private int getOutOfMovesLimit()
    {
        int retVal = 0;
        int maxAttempts = getMaxAttemptsForLevelFromConfig();
        retVal = Mathf.RoundToInt(maxAttempts/3f);
        return retVal;
    }

    /// <summary>
    /// The magical end value depends on purchased out-of-moves relative to the attempt's limit,
    /// taken as at least 1: a baseline of 80 plus 20 × purchases/limit, capped at 100, is fed to
    /// customCurve out of 100. Limit 2 and one purchase give 90. At or past max attempts the
    /// configured magical final value is used directly.
    /// </summary>
    private float getMagicalNewFinalDistributionForLevel(int attempt, int outOfMovesPurchaseCount)
    {
        
        int finalDistribution = getOutOfMovesLimitForCurrentAttempt(attempt);

        finalDistribution = finalDistribution > 0 ? finalDistribution : 1;
        float intialDistribution = getMagicalIntialDistributionFromConfigForLevel();
        float finalDistributionLevel = getMagicalFinalDistributionFromConfigForLevel();

        float perfromingBaseline = 80f;
        if (outOfMovesPurchaseCount >= finalDistribution)
        {
            perfromingBaseline = 100f;
        }
        else
        {
            perfromingBaseline = perfromingBaseline + (20 * ((float)outOfMovesPurchaseCount/(float)finalDistribution));
        }

        int maxAttempt = getMaxAttemptsForLevelFromConfig();
        float retValue = 0;
        if (attempt >= maxAttempt)
        {
            retValue = finalDistributionLevel;
        }
        else
        {
            retValue = customCurve(perfromingBaseline, 100f, intialDistribution, finalDistributionLevel);
        }

        return retValue;
    }
    /// <summary>
    /// Same purchase-based baseline applied to each of the five slots, blending the initial
    /// fractions toward the configured final ones; at or past max attempts the configured final
    /// list is copied slot by slot.
    /// </summary>
    private float[] getNewFinalDistributionForLevel(int attempt ,int outOfMovesPurchaseCount)
    {
        int finalDistribution = getOutOfMovesLimitForCurrentAttempt(attempt);

        finalDistribution = finalDistribution > 0 ? finalDistribution : 1;
        float[] intialDistribution = getIntialDistributionFromConfigForLevel();
        float[] finalDistributionLevel = getFinalDistributionFromConfigForLevel();

        float perfromingBaseline = 80f;
        if(outOfMovesPurchaseCount >= finalDistribution)
        {
            perfromingBaseline = 100f;
        }
        else
        {
            perfromingBaseline = perfromingBaseline + (20 * ((float)outOfMovesPurchaseCount / (float)finalDistribution));
        }

        int maxAttempt = getMaxAttemptsForLevelFromConfig();
        float[] retValue = new float[5];
        if (attempt >= maxAttempt)
        {
            for (int tempCount = 0; tempCount < 5; tempCount++)//Neglecting the starting One as this is same for all levels
            {
                retValue[tempCount] = finalDistributionLevel[tempCount];
            }
        }
        else
        {
            for (int tempCount = 0; tempCount < 5; tempCount++)//Neglecting the starting One as this is same for all levels
            {
                retValue[tempCount] = customCurve(perfromingBaseline, 100f, intialDistribution[tempCount], finalDistributionLevel[tempCount]);
            }
        }

        return retValue;
    }
    /// <summary>
    /// Start list for moves-based balancing: each slot follows the attempt curve from its initial
    /// fraction toward the purchase-adjusted final fraction at position attempt/max, so attempt 3
    /// of 6 uses position 0.5. At or past max attempts the purchase-adjusted final list is copied.
    /// </summary>
    private float[] getPercentageDistribution(int attempt, int noOutOfMovesPurchased)
    {
        float[] intialDistribution = getIntialDistributionFromConfigForLevel();
        float[] finalDistribution = getNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);
        int maxAttempt = getMaxAttemptsForLevelFromConfig();
        float[] retValue = new float[5];
        if(attempt >= maxAttempt)
        {
            for (int tempCount = 0; tempCount < 5; tempCount++)//Neglecting the starting One as this is same for all levels
            {
                retValue[tempCount] = finalDistribution[tempCount];
            }
        }
        else
        {
            for (int tempCount = 0; tempCount < 5; tempCount++)//Neglecting the starting One as this is same for all levels
            {
                retValue[tempCount] = customCurve(attempt, (float)maxAttempt, intialDistribution[tempCount], finalDistribution[tempCount]);
            }
        }
        
        return retValue;
    }

    /// <summary>
    /// Magical start value along the attempt curve from the configured initial value to the
    /// purchase-adjusted final one, at position attempt/max.
    /// </summary>
    private float getPercentageDistributionForMagical(int attempt, int noOutOfMovesPurchased)
    {
        float intialDistribution = getMagicalIntialDistributionFromConfigForLevel();
        float finalDistribution = getMagicalNewFinalDistributionForLevel(attempt, noOutOfMovesPurchased);
        int maxAttempt = getMaxAttemptsForLevelFromConfig();
        float retValue = 0;
        
        retValue = finalDistribution;
        retValue = customCurve(attempt, (float)maxAttempt, intialDistribution, finalDistribution);

        return retValue;
    }

    /// <summary>
    /// Current spawn distribution for CURRENT_LEVEL: clears the drop flag, takes the failure count
    /// (the on-replay count for replayed levels) and dispatches on the cached balancing method.
    /// Every path returns six slots with slot 0 at 0.
    /// </summary>
    public float[] GetCurrentPercentageDistribution()
    {
        mIsDistributionDropped = false;
        float[] distribution = null;

        int currentLevel = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        BalancinMethods balancingMethod = mCurrentBalancingMethod;
        int failedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(currentLevel);
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(currentLevel);
        if (replayCount > 0)
        {
            failedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(currentLevel);
        }
        if (balancingMethod == BalancinMethods.eDefault)
        {
            int remaingMoves = RYGamePlayer.SharedInstance().REMAINING_MOVES;
            int maxMoves = RYGridConfigManger.Instance().getMovesCountForLevel(currentLevel);
            distribution = getPercentageDistributionForMoves(remaingMoves, maxMoves, failedAttempts, RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT);
        }
        else if (balancingMethod == BalancinMethods.eIngredientBased)
        {
            distribution = getPercentageDistributionForIngredientBased(failedAttempts);
        }
        else
        {
            distribution = getPercentageDistributionForNonIngredientBased( failedAttempts);
        }

        return distribution;
    }

    /// <summary>
    /// Balancing method cached at load; eDefault when balancing_method is missing.
    /// </summary>
    public BalancinMethods CurrentBalancingMethod
    {
        get{
            return mCurrentBalancingMethod;
        }
    }

    /// <summary>
    /// Turns a distribution into a concrete list of spawns: counts per slot come from
    /// BresenhamDistribution, types are listed slot by slot, the list is shuffled unless the fall
    /// type is eRandomFall, and broom sticks, items and candies then replace entries at the end by
    /// insertion at the front, keeping the list length.
    /// </summary>
    public List<Almevia.IngredientsType> generateIngredientBasedOnDistribution(int total, int level, int alreadyExistedItemCount, int alreadyExistedCandiesCount)
    {
        float[] percentageDistribution = null;

        BalancinMethods balancingMethod = mCurrentBalancingMethod;
        int failedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(level);
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(level);
        if (replayCount > 0)
        {
            failedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(level);
        }

        if (balancingMethod == BalancinMethods.eDefault)
        {
            int remaingMoves = RYGamePlayer.SharedInstance().REMAINING_MOVES;
            int maxMoves = RYGridConfigManger.Instance().getMovesCountForLevel(level);
            percentageDistribution = getPercentageDistributionForMoves(remaingMoves, maxMoves, failedAttempts, RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT);
        }
        else if (balancingMethod == BalancinMethods.eIngredientBased)
        {
            percentageDistribution = getPercentageDistributionForIngredientBased(failedAttempts);
        }
        else
        {
            percentageDistribution = getPercentageDistributionForNonIngredientBased(failedAttempts);
        }

        #region BressenHam's Test 1

        // Carries rounding error from slot to slot so the counts add up close to total; see
        // BresenhamDistribution.
        int[] ingredientSpawnList = BresenhamDistribution(percentageDistribution, total);

        List<Almevia.IngredientsType> ingredientList = new List<Almevia.IngredientsType>();
        int fruitsSpawned = 0;
        int vegetableSpawned = 0;
        int meatSpawned = 0;
        int milkSpawned = 0;
        int spiceSpawned = 0;


        // Slot 0 is skipped; slot n adds IngredientsType n count times, so the list is grouped by
        // type before any shuffle.
        for (int Count = 1; Count < ingredientSpawnList.Length; Count++)
        {
            for (int myIndex = 0; myIndex < ingredientSpawnList[Count]; myIndex++)
            {

                switch ((Almevia.IngredientsType)Count)
                {
                    case IngredientsType.eFruits:
                        fruitsSpawned++;
                        break;
                    case IngredientsType.eVeggies:
                        vegetableSpawned++;
                        break;
                    case IngredientsType.eMilkProducts:
                        milkSpawned++;
                        break;
                    case IngredientsType.eSpices:
                        spiceSpawned++;
                        break;
                    case IngredientsType.eMeat:
                        meatSpawned++;
                        break;
                }
                ingredientList.Add((IngredientsType)Count);
            }
        }
        // With eRandomFall the grouped list is returned in slot order; other fall types shuffle
        // the same list in place.
        List<Almevia.IngredientsType> outputList = ingredientList;
        if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE != Almevia.CellFallTypes.eRandomFall)
        {

            outputList = shuffleTheList(ingredientList);
        }

        #region BroomSticks
        // Broom sticks are placed at most once per move, tracked through RYGamePlayer; the move is
        // marked as handled even when no broom stick was due.
        if (!RYGamePlayer.SharedInstance().isBroomStickAlreadySpawnedForTheMove(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE))
        {
            int broomSticksNeededToSpawn = getItemCountToGenerate(Almevia.IngredientsType.eBroomStick);
            if (broomSticksNeededToSpawn > 0)
            {
                List<Almevia.IngredientsType> itemTypes = getItemTypeToSpawn(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE, false);
                for (int index = 0; index < itemTypes.Count; index++)
                {
                    // Each broom stick drops the last entry and goes to the front, so the list
                    // length stays the same.
                    if (outputList.Count > index)
                    {

                        outputList.RemoveAt(outputList.Count - 1);
                        outputList.Insert(0, itemTypes[index]);
                    }
                }
            }
            RYGamePlayer.SharedInstance().addBroomStickForTheMove(RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE);
        }
        #endregion BroomSticks

        #region BroomOrEgg/Candys
        // While fewer items exist than INITIAL_ITEMS_COUNT, the next item from RYGamePlayer
        // replaces the last entry and goes to the front; otherwise an item is added from
        // item_start_spawn_move on and only when none exists.
        if (RYGamePlayer.SharedInstance().INITIAL_ITEMS_COUNT > 0 && RYGamePlayer.SharedInstance().INITIAL_ITEMS_COUNT > alreadyExistedItemCount)
        {
            Almevia.IngredientsType itemTypeToSpawn = RYGamePlayer.SharedInstance().itemTypeToSpawnNext();
            if (itemTypeToSpawn != Almevia.IngredientsType.eNone)
            {
                if (outputList.Count > 0)
                {

                    outputList.RemoveAt(outputList.Count - 1);
                    outputList.Insert(0, itemTypeToSpawn);
                }
            }
        }
        else if (RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE >= getItemSpawnMove() && alreadyExistedItemCount == 0)
        {
            // Same replacement at the front for the later item case, skipped when RYGamePlayer
            // reports eNone or the list is empty.
            Almevia.IngredientsType itemTypeToSpawn = RYGamePlayer.SharedInstance().itemTypeToSpawnNext();
            if (itemTypeToSpawn != Almevia.IngredientsType.eNone)
            {
                if (outputList.Count > 0)
                {

                    outputList.RemoveAt(outputList.Count - 1);
                    outputList.Insert(0, itemTypeToSpawn);
                }
            }
        }
        // Candies follow the item rule with INITIAL_CANDIES_COUNT and candy_start_spawn_move, so a
        // single call can place one item and one candy.
        if (RYGamePlayer.SharedInstance().INITIAL_CANDIES_COUNT > 0 && RYGamePlayer.SharedInstance().INITIAL_CANDIES_COUNT > alreadyExistedCandiesCount)
        {
            Almevia.IngredientsType itemTypeToSpawn = RYGamePlayer.SharedInstance().candyTypeToSpawnNext();
            if (itemTypeToSpawn != Almevia.IngredientsType.eNone)
            {
                if (outputList.Count > 0)
                {

                    outputList.RemoveAt(outputList.Count - 1);
                    outputList.Insert(0, itemTypeToSpawn);
                }
            }
        }
        else if (RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE >= getCandySpawnMove() && alreadyExistedCandiesCount==0)
        {
            // Same replacement for the later candy case, skipped for eNone or an empty list.
            Almevia.IngredientsType itemTypeToSpawn = RYGamePlayer.SharedInstance().candyTypeToSpawnNext();
            if (itemTypeToSpawn != Almevia.IngredientsType.eNone)
            {
                if (outputList.Count > 0)
                {

                    outputList.RemoveAt(outputList.Count - 1);
                    outputList.Insert(0, itemTypeToSpawn);
                }
            }
        }
        #endregion BroomOrEgg/Candys

        #endregion

        return outputList;
    }


    /// <summary>
    /// Number of magical spawns among total: the magical fraction times total, rounded and capped
    /// at total. A fraction of 0.3 over 7 spawns gives 2.1, so 2.
    /// </summary>
    public int generateMagicalIngredientBasedOnDistribution(int total, int level, int alreadyExistedItemCount, int alreadyExistedCandiesCount)
    {
        int remaingMoves = RYGamePlayer.SharedInstance().REMAINING_MOVES;
        int maxMoves = RYGridConfigManger.Instance().getMovesCountForLevel(level);

        int failedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(level);
        int replayCount = RYUserConfigManager.SharedInstance().getReplayCount(level);
        if (replayCount > 0)
        {
            failedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(level);
        }

        float percentageDistribution = getMagicalPercentageDistributionForMoves(remaingMoves, maxMoves, failedAttempts, RYGamePlayer.SharedInstance().TOTAL_EXTRA_MOVES_PURCHASE_COUNT);

        int finaleMagicalSpawnCount = Mathf.RoundToInt(percentageDistribution * total);
        if (finaleMagicalSpawnCount > total)
        {
            finaleMagicalSpawnCount = total;
        }

        return finaleMagicalSpawnCount;
    }

    /// <summary>
    /// Move from which candies may spawn when none exist; 1 when candy_start_spawn_move is missing.
    /// </summary>
    private int getCandySpawnMove()
    {
        int retVal = 1;
        try
        {
            retVal = Convert.ToInt32(mLevelDetails["candy_start_spawn_move"]);
        }
        catch
        {
        }

        return retVal;
    }


    #region Context Goal Type
    /// <summary>
    /// eDefault, a missing key and any conversion failure all map to eCookingDishes.
    /// </summary>
    public Almevia.ContextGoalType GetContextGoalType()
    {
        Almevia.ContextGoalType retVal = Almevia.ContextGoalType.eCookingDishes;
        try
        {
            retVal = (Almevia.ContextGoalType)Convert.ToInt32(mLevelDetails["context_goal_type"]);
        }
        catch
        {
            retVal = Almevia.ContextGoalType.eCookingDishes;
        }
        if (retVal == Almevia.ContextGoalType.eDefault )
        {
            retVal = Almevia.ContextGoalType.eCookingDishes;
        }
        return retVal;
    }
    #endregion Context Goal Type

    /// <summary>
    /// Move from which items may spawn when none exist; 1 when item_start_spawn_move is missing.
    /// </summary>
    private int getItemSpawnMove()
    {
        int retVal = 1;
        try
        {
            retVal = Convert.ToInt32(mLevelDetails["item_start_spawn_move"]);
        }
        catch 
        {
        }
        return retVal;
    }

    /// <summary>
    /// Shuffles in place from the last position down, swapping each position with an index drawn
    /// from the whole list (Random.Range's integer maximum is exclusive); the same list object is
    /// returned.
    /// </summary>
    public List<Almevia.IngredientsType> shuffleTheList(List<Almevia.IngredientsType> input)
    {

        for (int Count = input.Count - 1; Count >= 1; Count--)
        {
            Almevia.IngredientsType ins = input[Count];
            int swapIndex = UnityEngine.Random.Range(0, input.Count);
            input[Count] = input[swapIndex];
            input[swapIndex] = ins;
        }
        return input;
    }


    /// <summary>
    /// Bresenham's algorithm to calcualte the distribution
    /// </summary>
    /// <param name="percentage"></param>
    /// <param name="total"></param>
    /// <returns></returns>
    private int[] BresenhamDistribution(float[] percentage, int total)
    {
        // Rounds each share × total while carrying the rounding error into the next slot, so the
        // counts add up close to total. Mathf.RoundToInt rounds halves to even: shares 0.5 and 0.5
        // of 3 give 1.5 → 2 with carry −0.5, then 1.5 − 0.5 = 1 → 1, three in all.
        int[] arrayList = new int[percentage.Length];
        float temp = 0f;
        int temp2 = 0;
        float temp3 = 0f;


        for (int count = 0; count < percentage.Length; count++)
        {
            temp = percentage[count] * total;
            temp += temp3;
            temp2 = Mathf.RoundToInt(temp);
            arrayList[count] = temp2;
            temp3 = temp - temp2;
        }
        return arrayList;
    }

    #region Singleton
    /*!
        @function
        @abstract       Singelton instance for the class

        @discussion     Creates the singelton instance for the class if not already created
    */
    public static RYGridConfigManger Instance()
    {
        // Creates the shared instance on the first call; later calls return the same object with
        // whatever level it last loaded.
        if (global_ref == null)
        {
            global_ref = new RYGridConfigManger();
        }
        return global_ref;
    }
    #endregion
    #region Reward
    /// <summary>
    /// Reloads for a different level, then reads the rewards list at the currency type's numeric
    /// value minus 21. A missing rewards key uses [2, 0, 0] instead.
    /// </summary>
    public int getRewardCountForLevel(int inLevel, Almevia.CurrencyType type)
    {
        int retVal = 2;

        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }
        
        List<object> rewards = null;
        try
        {
            rewards = mLevelDetails["rewards"] as List<object>;
        }
        catch
        {
            rewards = new List<object>();
            rewards.Add(2);
            rewards.Add(0);
            rewards.Add(0);
        }
        retVal = Convert.ToInt32(rewards[(int)type - 21]);
        return retVal;
    }
    /// <summary>
    /// target_goals then target_recipe_count; 0 when either key is missing or nothing is loaded.
    /// </summary>
    public int GetTargetRecipeCount()
    {
        int retval = 0;
        if(mLevelDetails != null)
        {
            Dictionary<string, object> targets = !mLevelDetails.ContainsKey("target_goals")? null : mLevelDetails["target_goals"] as Dictionary<string, object>;
            if(targets != null)
            {
                retval = !targets.ContainsKey("target_recipe_count")? 0 : Convert.ToInt32(targets["target_recipe_count"]);
            }
        }
        return retval;
    }
    /// <summary>
    /// Collects recipe_id from each recipe_visual_order entry in order, skipping entries that are
    /// not dictionaries or lack the key; an id must fit a 16-bit short for Convert.ToInt16.
    /// </summary>
    public List<int> GetTargetRecipeIds()
    {
        List<int> recipeids = new List<int>();
        if (mLevelDetails != null)
        {
            List<object> recipesList = !mLevelDetails.ContainsKey("recipe_visual_order")? null : mLevelDetails["recipe_visual_order"] as List<object>;
            if (recipesList != null)
            {
                for (int countRecipes = 0; countRecipes < recipesList.Count; countRecipes++)
                {
                    Dictionary<string, object> dictionary = recipesList[countRecipes] as Dictionary<string, object>;
                    if(dictionary != null && ( dictionary.ContainsKey("recipe_id")))
                    {
                        int recipeID = Convert.ToInt16((dictionary)["recipe_id"]);
                        recipeids.Add(recipeID);
                    }
                }
            }
        }
        return recipeids;
    }

    /// <summary>
    /// Same walk over recipe_visual_order as GetTargetRecipeIds, collecting kitchen_id in entry
    /// order.
    /// </summary>
    public List<int> GetKitchenThemeIdsForCurrentLevel()
    {
        List<int> recipeids = new List<int>();
        
            List<object> recipesList = !mLevelDetails.ContainsKey("recipe_visual_order")? null : mLevelDetails["recipe_visual_order"] as List<object>;
        if (recipesList != null)
        {
            for (int countRecipes = 0; countRecipes < recipesList.Count; countRecipes++)
            {
                Dictionary<string, object> dictionary = recipesList[countRecipes] as Dictionary<string, object>;
                if (dictionary != null && dictionary.ContainsKey("kitchen_id"))
                {
                    int recipeID = Convert.ToInt16((dictionary)["kitchen_id"]);
                    recipeids.Add(recipeID);
                }
            }
        }
        return recipeids;
    }

	/// <summary>
	/// kitchen_env is read as a dictionary holding indoor and outdoor lists; the list for the given
	/// theme is turned into strings. Other themes, or a missing kitchen_env, give an empty list.
	/// </summary>
	public List<string> GetFloorDataForLevel(ThemeType inType)
	{
		Dictionary<string, object> target_goals = !mLevelDetails.ContainsKey("kitchen_env") ? null : mLevelDetails["kitchen_env"]  as Dictionary<string, object>;
		List<string> retVal = new List<string>();


		if (target_goals != null)
		{
			switch (inType) 
			{
				case ThemeType.eIndoor:
				{
					List<object> listOfIndoor = !target_goals.ContainsKey("indoor")? null : target_goals["indoor"]  as List<object>;
					listOfIndoor.ForEach(delegate(object x)
						{
							retVal.Add(x.ToString());
						} );
				
				}
				break;
				case ThemeType.eOutdoor:
				{
					List<object> listOfOutDoor = !target_goals.ContainsKey("outdoor")? null : target_goals["outdoor"]  as List<object>;
					listOfOutDoor.ForEach(delegate(object x)
						{
							retVal.Add(x.ToString());
						} );
				
				}
				break;
			}
			

		}
		return retVal;
	}
	/// <summary>
	/// Maps each recipe id to its appliance id through RYRecipeDetailManager, keeping input order
	/// and duplicates.
	/// </summary>
	public List<int> GetApplianceList(List<int> inList)
	{
		List<int> retList = new List<int>();
		for(int index = 0; index < inList.Count; index++)
		{
			int recipeID = inList[index];
			int applianceID = Convert.ToInt16( RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(recipeID,RecipeParam.eRecipeApplianceId));
			retList.Add(applianceID);
		}
		return retList;

	}
    /// <summary>
    /// Hit-point target: target_hitpoints, or 4096 when the key is missing or nothing is loaded. In
    /// the final layout a present target_hitpoints_final replaces it, falling back to the base
    /// value when it is 0 or less. When no final value was taken, a chef-upgrade level whose chefs
    /// pass the check cuts the target by the reduction percentage: 1000 with 25 percent gives 750.
    /// The result is at least 0.
    /// </summary>
    public long GetTargetHitPoint()
    {
        long targetHitpoint = 0;


        bool finalLayoutValueCavaluated = false;

        if (mLevelDetails != null)
        {
            targetHitpoint = (!mLevelDetails.ContainsKey("target_hitpoints"))? 4096L: Convert.ToInt64(mLevelDetails["target_hitpoints"]);

            if (CanLoadFinalLayout() == true)
            {
                if(mLevelDetails.ContainsKey("target_hitpoints_final"))
                {
                    targetHitpoint = Convert.ToInt64(mLevelDetails["target_hitpoints_final"]);

                    if(targetHitpoint <= 0)
                    {
                        //In case final is not cinfigured in previous and set by level designers in live env
                        targetHitpoint = (!mLevelDetails.ContainsKey("target_hitpoints")) ? 4096L : Convert.ToInt64(mLevelDetails["target_hitpoints"]);
                    }

                    finalLayoutValueCavaluated = true;
                }
            }

                        
            if (IsChefUpgradeLevel() && (finalLayoutValueCavaluated == false))
            {
                bool shouldReduceTheHitPoint = false;
                shouldReduceTheHitPoint = RYUserConfigManager.SharedInstance().AreChefsUpgradeAsExpected(GetUpgradeCheckChefIDs(), m_currentLevel);

                if (shouldReduceTheHitPoint)
                {
                    int reductionPercent = GetHitPointReductionPercentage();
                    if (targetHitpoint <= 0)
                    {
                        targetHitpoint = 0;
                    }
					                    
                    targetHitpoint = (long)((float)targetHitpoint * (1.0f - (reductionPercent / 100.0f)));
                }
            }

            if (targetHitpoint <= 0)
            {
                targetHitpoint = 0;
            }
        }
        else
        {
            targetHitpoint = 4096L;
        }

        return targetHitpoint;
    }


    /// <summary>
    /// Checks if the level is chef upgrade level and chef eatheir upgraded or downgraded as expected in level
    /// </summary>
    /// <returns></returns>
    public bool CanShowChefUpgradeTutorial()
    {
        // True only on chef-upgrade levels whose desired chefs pass RYUserConfigManager's check
        // for the loaded level.
        bool canShowTutorial = false;
        if(IsChefUpgradeLevel())
        {
            canShowTutorial = RYUserConfigManager.SharedInstance().AreChefsUpgradeAsExpected(GetUpgradeCheckChefIDs(), m_currentLevel);
        }

        return canShowTutorial;
    }


    #endregion

    #region CompleteGridDetails
    /*!
    @function
    @abstract       Returns level details for the given level from configuration
    @param          inLevel | Level for the details required
    @result         Two dimentioanl array of integers
    @discussion     The first and second dimensions are of Row and columnr only. All other dimensions are constant for all levels
    */
    private int[,] getCompleteVerticalSticksLayout(int inLevel)
    {
        // Vertical sticks layout: a flat list read eight entries per row into a 7 by 8 array, so
        // entry 10 lands at row 1, column 2. The final variant replaces it when the final layout
        // applies and the list is non-empty; a missing key gives null.
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        // Complete layout for grid items from config 
        List<object> gridLayoutObject = null;
        try
        {
            gridLayoutObject = mLevelDetails["vertical_sticks_layout"] as List<object>;

            if (CanLoadFinalLayout())
            {
                if(mLevelDetails != null && mLevelDetails.ContainsKey("vertical_sticks_layout_final"))
                {
                    List<object> layoutDataFinal = mLevelDetails["vertical_sticks_layout_final"] as List<object>;

                    if(layoutDataFinal != null && layoutDataFinal.Count > 0)
                    {
                        gridLayoutObject = layoutDataFinal;
                    }
                }
                
            }
        }
        catch
        {

        }

        int[,] retVal = new int[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT + 1];

        // Corresponding Row and Column for index one for loop
        int rowCount = 0;
        int columnCount = 0;

        if (gridLayoutObject != null)
        {
            for (int count = 0; count < gridLayoutObject.Count; count++)
            {
                rowCount = count / (RYGridConfigManger.MAX_COL_COUNT + 1);
                columnCount = count % (RYGridConfigManger.MAX_COL_COUNT + 1);

                int thisValue = Convert.ToInt32(gridLayoutObject[count]);

                retVal[rowCount, columnCount] = thisValue;
                retVal[rowCount, columnCount] = thisValue;
            }
        }
        else
        {
            retVal = null;
        }
        return retVal;
    }

    private int[,] getCompleteHorizontalSticksLayout(int inLevel)
    {
        // Horizontal sticks layout: seven entries per row into an 8 by 7 array, so entry 10 lands
        // at row 1, column 3. The final variant and the null case match the vertical layout.
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        // Complete layout for grid items from config 
        List<object> gridLayoutObject = null;
        try
        {
            gridLayoutObject = mLevelDetails["horizontal_sticks_layout"] as List<object>;

            if (CanLoadFinalLayout())
            {
                if (mLevelDetails != null && mLevelDetails.ContainsKey("horizontal_sticks_layout_final"))
                {
                    List<object> layoutDataFinal = mLevelDetails["horizontal_sticks_layout_final"] as List<object>;

                    if (layoutDataFinal != null && layoutDataFinal.Count > 0)
                    {
                        gridLayoutObject = layoutDataFinal;
                    }
                }

            }
        }
        catch
        {

        }

        int[,] retVal = new int[RYGridConfigManger.MAX_ROW_COUNT + 1, RYGridConfigManger.MAX_COL_COUNT];

        // Corresponding Row and Column for index one for loop
        int rowCount = 0;
        int columnCount = 0;

        if (gridLayoutObject != null)
        {
            for (int count = 0; count < gridLayoutObject.Count; count++)
            {
                rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
                columnCount = count % (RYGridConfigManger.MAX_COL_COUNT );

                int thisValue = Convert.ToInt32(gridLayoutObject[count]);

                retVal[rowCount, columnCount] = thisValue;
                retVal[rowCount, columnCount] = thisValue;
            }
        }
        else
        {
            retVal = null;
        }
        return retVal;
    }

    /// <summary>
    /// grid_color of the loaded level; eNormalBlue when missing.
    /// </summary>
    public Almevia.GridColor getGridColorForLevel(int level)
    {
        Almevia.GridColor retVal = Almevia.GridColor.eNormalBlue;
        try
        {
            retVal = (Almevia.GridColor)Convert.ToInt32(mLevelDetails["grid_color"]);

        }
        catch
        {

        }
        return retVal;
    }

    /// <summary>
    /// Themes change every 20 levels: (level − 1)/20 indexes RYConfigManager's theme order, so
    /// level 45 uses entry 2; eGrass when the order list is too short.
    /// </summary>
    public Almevia.GridTheme getGridThemeForLevel(int level)
    {
        List<int> gridOrderForLevels = RYConfigManager.SharedInstance().getThemeDisplayOrder();

        int globalGridSetIndex = (level - 1) / 20;
        GridTheme retVal = Almevia.GridTheme.eGrass;
        if (gridOrderForLevels.Count > globalGridSetIndex)
        {
            retVal = (Almevia.GridTheme)gridOrderForLevels[globalGridSetIndex];
        }
        return retVal;
    }

    /// <summary>
    /// Swaps a themed blocker for its counterpart in gridTheme. Only the five listed blockers are
    /// considered; each is looked up in the Grass, Desert and Normal pairs and replaced by the same
    /// pair position in the target theme's pair. eGarabage (Normal, position 1) on a grass grid
    /// becomes eGarden, and eGarden on a desert grid becomes eDesert; a blocker in none of the
    /// pairs, such as eGrinder, comes back unchanged.
    /// </summary>
    public Almevia.IngredientBlockers getBlockerIdForTheme(Almevia.IngredientBlockers blockerId, Almevia.GridTheme gridTheme)
    {
        Almevia.IngredientBlockers returnValue = blockerId;

        #region Blocker which shoudl be checked
        bool blockerId_should_be_checked_for_grid_differences = false;
        Almevia.IngredientBlockers[] returnedValues = new IngredientBlockers[5];
        returnedValues[0] = Almevia.IngredientBlockers.eWaterSink4;
        returnedValues[1] = Almevia.IngredientBlockers.eGarabage;
        returnedValues[2] = Almevia.IngredientBlockers.eDesert;
        returnedValues[3] = Almevia.IngredientBlockers.eGarden;
        returnedValues[4] = Almevia.IngredientBlockers.eGrinder;

        for (int countValues = 0; countValues < returnedValues.Length; countValues++)
        {
            if (returnedValues[countValues] == blockerId)
            {
                blockerId_should_be_checked_for_grid_differences = true;
                break;
            }
        }
        #endregion Blocker which shoudl be checked
        if (blockerId_should_be_checked_for_grid_differences)
        {
            #region Dynamic Variables

            //		Sink 3	Grass - No Water
            //	Sink 4	Desert - With Water
            //	Trash	Egyptian  - With New art
            //	Chest[shop]	Sydney - Shop/Chest with new art
            //	Spice Grinder	China - Wiith New Art

            Almevia.IngredientBlockers[] Grass = new IngredientBlockers[2];
            Grass[0] = Almevia.IngredientBlockers.eGarden;
            Grass[1] = Almevia.IngredientBlockers.eGarden;

            Almevia.IngredientBlockers[] Desert = new IngredientBlockers[2];
            Desert[0] = Almevia.IngredientBlockers.eDesert;
            Desert[1] = Almevia.IngredientBlockers.eDesert;

            Almevia.IngredientBlockers[] Normal = new IngredientBlockers[2];
            Normal[0] = Almevia.IngredientBlockers.eWaterSink4;
            Normal[1] = Almevia.IngredientBlockers.eGarabage;

            Almevia.GridTheme blockerType = GridTheme.eGrass;
            int index = -1;

            if (index == -1)
            {
                for (int loop = 0; loop < Grass.Length; loop++)
                {
                    if (Grass[loop] == blockerId)
                    {
                        index = loop;
                        blockerType = GridTheme.eGrass;
                        break;
                    }
                }
            }
            if (index == -1)
            {
                for (int loop = 0; loop < Desert.Length; loop++)
                {
                    if (Desert[loop] == blockerId)
                    {
                        index = loop;
                        blockerType = GridTheme.eDesert;
                        break;
                    }
                }
            }
            if (index == -1)
            {
                for (int loop = 0; loop < Normal.Length; loop++)
                {
                    if (Normal[loop] == blockerId)
                    {
                        index = loop;
                        blockerType = GridTheme.eNormal;
                        break;
                    }
                }
            }

            #endregion
            #region Computed Blocker Ids In given BlockerType
            if (blockerType != gridTheme)
            {
                if (index != -1)
                {
                    switch (gridTheme)
                    {
                        case Almevia.GridTheme.eGrass:
                            returnValue = Grass[index];
                            break;
                        case Almevia.GridTheme.eDesert:
                            returnValue = Desert[index];
                            break;
                        case Almevia.GridTheme.eNormal:
                            returnValue = Normal[index];
                            break;
                    }
                }
            }
            #endregion

        }

        return returnValue;
    }


    /// <summary>
    /// grid_style through gridStyleKey; eThemeBased when missing.
    /// </summary>
    public Almevia.GridStyle getCurrentGridStyle()
    {
        Almevia.GridStyle returnValue = Almevia.GridStyle.eThemeBased;
        try
        {
            returnValue = (GridStyle)Convert.ToInt32(mLevelDetails[gridStyleKey]);
        }
        catch
        {
        }

        return returnValue;

    }

    /// <summary>
    /// Large blocker layout as a 7 by 7 object array. Numeric entries become null for 0 and a boxed
    /// -1 for any other number; dictionary entries become RYLargeBlockerDetails with optional order
    /// lists, collectible type and size, eTwoTwo by default. A missing large_blocker_layout gives
    /// null.
    /// </summary>
    private object[,] getCompleteLargeBlockerLayOut(int inLevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        List<object> gridLayoutObject = null;
        try
        {
            gridLayoutObject = mLevelDetails["large_blocker_layout"] as List<object>;
        }
        catch
        {
        }

        if (gridLayoutObject != null)
        {
            object[,] retVal = new object[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT];

            // Corresponding Row and Column for index one for loop
            int rowCount = 0;
            int columnCount = 0;
            for (int count = 0; count < gridLayoutObject.Count; count++)
            {
                object thisValue = gridLayoutObject[count];
                RYLargeBlockerDetails blockerDetails = null;

                rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
                columnCount = count % (RYGridConfigManger.MAX_COL_COUNT);

                // Comparing the runtime type with Int64 picks out the plain numeric entries of the
                // parsed list from the dictionary entries.
                if((object) thisValue.GetType() == (object) typeof(Int64))
                {
                    int cellNumber = Convert.ToInt32(thisValue);
                    if(cellNumber == 0)
                    {
                        retVal[rowCount, columnCount] = null;
                    }
                    else
                    {
                        retVal[rowCount, columnCount] = -1;
                    }
                }
                else if (thisValue != null)
                {

                    Dictionary<string, object> details = thisValue as Dictionary<string, object>;
                    IngredientBlockers id = (IngredientBlockers)(uint)Convert.ToUInt32(details["id"]);
                    int count1 = (Convert.ToInt32(details["count"]));
                    int strength = Convert.ToInt32(details["strength"]);

                    IngredientsType collectibleType = Almevia.IngredientsType.eNone;
                    if (details.ContainsKey("collectible_type"))
                    {
                        collectibleType = (IngredientsType)(uint)Convert.ToUInt32(details["collectible_type"]);
                    }

                    List<object> ingredientOrder = null;
                    List<object> blockerStrengthOrder = null;
                    List<object> blockerOrder = null;
                    if(details.ContainsKey("ing_order"))
                    {
                        ingredientOrder = details["ing_order"] as List<object>;
                    }
                    if (details.ContainsKey("btl_order"))
                    {
                        blockerOrder = details["btl_order"] as List<object>;
                    }
                    if (details.ContainsKey("btl_str_order"))
                    {
                        blockerStrengthOrder = details["btl_str_order"] as List<object>;
                    }
                    

                    LargeBlockerSize blockerSize = LargeBlockerSize.eTwoTwo;
                    if(details.ContainsKey("sz"))
                    {
                        blockerSize = (LargeBlockerSize)Convert.ToInt32(details["sz"]);
                    }

                    blockerDetails = new RYLargeBlockerDetails(id, strength, count1, collectibleType, ingredientOrder, blockerOrder, blockerStrengthOrder, blockerSize);
                    retVal[rowCount, columnCount] = blockerDetails;

                }

            }
            return retVal;
        }
        return null;
    }

    /// <summary>
    /// Hidden object layout built the same way: 0 becomes null, other numbers the -1 marker, and
    /// dictionaries RYHiddenObjectDetail from id and count; null without hidden_layout.
    /// </summary>
    private object[,] getCompleteHiddenObjectCellLayOut(int inLevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        List<object> gridLayoutObject = null;
        try
        {
            gridLayoutObject = mLevelDetails["hidden_layout"] as List<object>;
        }
        catch
        {
        }

        if (gridLayoutObject != null)
        {
            object[,] retVal = new object[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT];

            // Corresponding Row and Column for index one for loop
            int rowCount = 0;
            int columnCount = 0;
            for (int count = 0; count < gridLayoutObject.Count; count++)
            {
                object thisValue = gridLayoutObject[count];
                RYHiddenObjectDetail hiddenObject = null;

                rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
                columnCount = count % (RYGridConfigManger.MAX_COL_COUNT);

                if ((object)thisValue.GetType() == (object)typeof(Int64))
                {
                    int cellNumber = Convert.ToInt32(thisValue);
                    if (cellNumber == 0)
                    {
                        retVal[rowCount, columnCount] = null;
                    }
                    else
                    {
                        retVal[rowCount, columnCount] = -1;
                    }
                }
                else if (thisValue != null)
                {

                    Dictionary<string, object> details = thisValue as Dictionary<string, object>;
                    HiddenObjectTypes id = (HiddenObjectTypes)(uint)Convert.ToUInt32(details["id"]);
                    int count1 = (Convert.ToInt32(details["count"]));
                    hiddenObject = new RYHiddenObjectDetail(id, count1);
                    retVal[rowCount, columnCount] = hiddenObject;

                }

            }
            return retVal;
        }
        return null;
    }
    /// <summary>
    /// balancing_method, or eDefault when missing; the dictionary is read directly, so a null
    /// mLevelDetails throws into updateDetails' catch.
    /// </summary>
    private Almevia.BalancinMethods getCurrentBalancingMethod()
    {
        Almevia.BalancinMethods retVal = Almevia.BalancinMethods.eDefault;
        if (mLevelDetails.ContainsKey("balancing_method"))
        {
            retVal = (Almevia.BalancinMethods)Convert.ToInt32(mLevelDetails["balancing_method"]);
        }
        return retVal;
    }
    /// <summary>
    /// Cached by updateDetails and read through CurrentBalancingMethod.
    /// </summary>
    Almevia.BalancinMethods mCurrentBalancingMethod = Almevia.BalancinMethods.eDefault;

    /// <summary>
    /// Rebuilds mInitialGridLayout for the loaded level, so the choice between cell_layout and
    /// cell_layout_final follows the current CanLoadFinalLayout result.
    /// </summary>
    public void ForceUpdateGridConfigData()
    {
        getIntialCellLayoutForLevelFromConfig(m_currentLevel);
    }

    /// <summary>
    /// Reads cell_layout, or a non-empty cell_layout_final when the final layout applies, into a 7
    /// by 7 object array. Null entries stay null, any number becomes the boxed -1 marker, and each
    /// dictionary becomes an RYCellDetails; a missing layout gives null.
    /// </summary>
    private object[,] getCompleteCellLayOut(int inLevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        // Complete layout for grid items from config 
        List<object> gridLayoutObject = null;
        try
        {
            gridLayoutObject = mLevelDetails["cell_layout"] as List<object>;

            if (CanLoadFinalLayout())
            {
                if (mLevelDetails != null && mLevelDetails.ContainsKey("cell_layout_final"))
                {
                    List<object> layoutDataFinal = mLevelDetails["cell_layout_final"] as List<object>;

                    if (layoutDataFinal != null && layoutDataFinal.Count > 0)
                    {
                        gridLayoutObject = layoutDataFinal;
                    }
                }

            }
        }
        catch
        {

        }

     
        if (gridLayoutObject != null)
        {
            object[,] retVal = new object[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT];

            // Corresponding Row and Column for index one for loop
            int rowCount = 0;
            int columnCount = 0;
            for (int count = 0; count < gridLayoutObject.Count; count++)
            {
                object thisValue = gridLayoutObject[count];
                RYCellDetails cellDetail = null;

                rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
                columnCount = count % (RYGridConfigManger.MAX_COL_COUNT);

                // A null entry is an empty cell and stays null, which the trimming later treats as
                // a used cell, unlike the -1 marker.
                if (thisValue == null)// Empty Blocker
                {
                    retVal[rowCount, columnCount] = cellDetail;
                }
                else if((object) thisValue.GetType() == (object) typeof(Int64))
                {
                    // Any integer entry becomes the -1 marker that the trimming code skips and the
                    // final grid turns into null.
                    retVal[rowCount, columnCount] = -1;
                }
                else if (thisValue != null)
                {

                    Dictionary<string, object> details = thisValue as Dictionary<string, object>;
                    // blocker_id, blocker_strength, ingredient_type, collectible and booster are
                    // read without presence checks, so a cell lacking one throws out of this
                    // method.
                    IngredientBlockers ingredientBlocker = (IngredientBlockers)Convert.ToInt32(details[ingredientBlockerTypeKey]);

                    // All three extra data objects are created for every dictionary cell and
                    // passed on; only the one matching the blocker type is filled in.
                    ColorEaterData colorEaterData = new ColorEaterData();
                    PlantData plantData = new PlantData();
                    ChocolateEaterData chocolateEaterData = new ChocolateEaterData();
                    // Color eaters default to jumping every move and eating one cell; the
                    // remaining-moves counter starts at the jump interval.
                    if (ingredientBlocker == Almevia.IngredientBlockers.eColorEater || ingredientBlocker ==Almevia.IngredientBlockers.eSelfSameColorEater)
                    {
                        //RYColorEaterBlocker
                        int movesToJump = 1;
                        int maxCells = 1;
                        if (details.ContainsKey(kMovesToJump))
                        {
                            movesToJump = Convert.ToInt32(details[kMovesToJump]);
                        }
                        if (details.ContainsKey(kMaxCells))
                        {
                            maxCells = Convert.ToInt32(details[kMaxCells]);
                        }
                        colorEaterData.m_movesToJump = movesToJump;
                        colorEaterData.m_remainingIngredientLeftToEat = maxCells;
                        colorEaterData.m_remainingMovesToBlockerUpdate = movesToJump;
                    }
                    else if (ingredientBlocker == Almevia.IngredientBlockers.ePlant || ingredientBlocker == Almevia.IngredientBlockers.eBreadToaster || ingredientBlocker == Almevia.IngredientBlockers.ePopCornMachine)
                    {
                        // Plant, bread toaster and popcorn machine spawn 3 ingredients of the
                        // cell's ingredient_type unless configured; their strength is 3, except 1
                        // for the toaster.
                        int ingredientToSpawn = 3;

                        if (details.ContainsKey(kIngredientToSpawn))
                        {
                            ingredientToSpawn = Convert.ToInt32(details[kIngredientToSpawn]);
                        }

                        plantData.m_ingredientType = (IngredientsType)Convert.ToInt32(details[ingredientTypeKey]);
                        plantData.m_totalStrength = 3;
                        if (ingredientBlocker == IngredientBlockers.eBreadToaster)
                        {
                            plantData.m_totalStrength = 1;
                        }
                        else if (ingredientBlocker == IngredientBlockers.ePopCornMachine)
                        {
                            plantData.m_totalStrength = 3;
                        }
                        plantData.m_totalTomatoToSpawn = ingredientToSpawn;
                    }
                    else if (ingredientBlocker == IngredientBlockers.eChocolateMonster)
                    {
                        // A chocolate monster eats up to 3 chocolates by default; the jumping kind
                        // also has an awake match count of 1 unless configured, and its countdown
                        // starts at that count.
                        int maxChocolates = 3;
                        if (details.ContainsKey(kMaxChocolateCount))
                        {
                            maxChocolates = Convert.ToInt32(details[kMaxChocolateCount]);
                        }
                        chocolateEaterData.m_maxChocolateToEat = maxChocolates;
                    }
                    else if (ingredientBlocker == IngredientBlockers.eJumpingChocolateMonster)
                    {
                        int maxChocolates = 3;
                        int awakeMatchCount = 1;
                        if (details.ContainsKey(kMaxChocolateCount))
                        {
                            maxChocolates = Convert.ToInt32(details[kMaxChocolateCount]);
                        }

                        if (details.ContainsKey(kAwakeMatchCount))
                        {
                            awakeMatchCount = Convert.ToInt32(details[kAwakeMatchCount]);
                        }
                        chocolateEaterData.m_maxChocolateToEat = maxChocolates;
                        chocolateEaterData.m_awakeMatchCount = awakeMatchCount;
                        chocolateEaterData.m_AwakeAdjacentMatchLeft = awakeMatchCount;
                    }
                    // track_id ties the cell to a move track; 0 when absent.
                    int moveTrackId = 0;
                    if (details.ContainsKey("track_id"))
                    {
                        moveTrackId = Convert.ToInt32(details["track_id"]);
                    }
                    int blockerStrength = Convert.ToInt32(details[blockerStrengthKey]);


                    
                    int boosterStrength = 0;
                    // Booster strength stays 0 when booster_level is absent or holds the
                    // String.Empty object.
                    if (details.ContainsKey(boosterStrengthKey) && details[boosterStrengthKey] != (object)String.Empty)
                    {
                        boosterStrength = Convert.ToInt32(details[boosterStrengthKey]);
                    }



                    int portalId = 0;
                    CellPortalType portalType = CellPortalType.eNone;
                    // Portal type and id are read only when the level sets portal_cells_exists.
                    if (IsPortalCellsAvailable())
                    {
                        if (details.ContainsKey(portalTypeKey) && details[portalTypeKey] != (object)String.Empty)
                        {
                            portalType = (CellPortalType)Convert.ToInt32(details[portalTypeKey]);
                        }

                        if (details.ContainsKey(portalIdKey) && details[portalIdKey] != (object)String.Empty)
                        {
                            portalId = Convert.ToInt32(details[portalIdKey]);
                        }
                    }

                    // spwn_t is stored as an IngredientBlockers value; eNone when absent.
                    IngredientBlockers spawningBlocker = Almevia.IngredientBlockers.eNone;
                    if (details.ContainsKey("spwn_t"))
                    {
                        spawningBlocker = (Almevia.IngredientBlockers)Convert.ToInt32(details["spwn_t"]);
                    }

                    cellDetail = new RYCellDetails(
                        (IngredientsType)Convert.ToInt32(details[ingredientTypeKey]),
                        ingredientBlocker,
                        blockerStrength,
                        Convert.ToInt32(details[collectibleKey]),
                        Convert.ToInt32(details[boosterKey]),
                        boosterStrength,
                        //colorEaters
                        colorEaterData,
                        plantData,
                        chocolateEaterData,
                        moveTrackId,
                        portalType,
                        portalId,
                        spawningBlocker
                        );

                    retVal[rowCount, columnCount] = cellDetail;

                }

            }
            return retVal;
        }
        return null;
    }

    /*!
@function
@abstract       Complete layout for grid item from configuration
@param          inLevel | Level for the details required
@result         Two dimentioanl array of integers
@discussion     The first and second dimensions are of Row and columnr only. All other dimensions are constant for all levels
*/
    private int[,] getCompleteLayOut(int inLevel)
    {
        // grid_layout, or a non-empty grid_layout_final in the final layout, read seven entries
        // per row into a 7 by 7 array. The key is read outside any try, so a level without
        // grid_layout throws.
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        // Complete layout for grid items from config 
        List<object> gridLayoutObject = mLevelDetails["grid_layout"] as List<object>;

        if (CanLoadFinalLayout())
        {
            if (mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
            {
                List<object> layoutDataFinal = mLevelDetails["grid_layout_final"] as List<object>;

                if (layoutDataFinal != null && layoutDataFinal.Count > 0)
                {
                    gridLayoutObject = layoutDataFinal;
                }
            }

        }

        int[,] retVal = new int[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT];

        // Corresponding Row and Column for index one for loop
        int rowCount = 0;
        int columnCount = 0;
        for (int count = 0; count < gridLayoutObject.Count; count++)
        {
            // Corresponding Row and Column for index one for loop
            rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
            columnCount = count % (RYGridConfigManger.MAX_COL_COUNT);

            int thisValue = Convert.ToInt32(gridLayoutObject[count]);

            retVal[rowCount, columnCount] = thisValue;
            retVal[rowCount, columnCount] = thisValue;
        }
        return retVal;
    }

    /// <summary>
    /// Move tracks in a 7 by 7 array; tracks_final replaces tracks in the final layout when
    /// non-empty.
    /// </summary>
    private int[,] getCompleteTrackLayOut()
    {
        // Complete layout for grid items from config 
        List<object> gridLayoutObject =null;
        try
        {
            gridLayoutObject = mLevelDetails["tracks"] as List<object>;

            if (CanLoadFinalLayout())
            {
                if (mLevelDetails != null && mLevelDetails.ContainsKey("tracks_final"))
                {
                    List<object> layoutDataFinal = mLevelDetails["tracks_final"] as List<object>;

                    if (layoutDataFinal != null && layoutDataFinal.Count > 0)
                    {
                        gridLayoutObject = layoutDataFinal;
                    }
                }

            }
        }
        catch
        {

        }
        // A missing or empty track list becomes 49 zeros, so later trimming finds no -1 markers
        // and keeps the top-left rows and columns.
        if (gridLayoutObject == null || gridLayoutObject.Count == 0)
        {
            gridLayoutObject = new List<object>();
            for(int myCount = 0; myCount < RYGridConfigManger.MAX_ROW_COUNT * RYGridConfigManger.MAX_COL_COUNT; myCount++)
            {
                gridLayoutObject.Add(0);
            }
        }

        int[,] retVal = new int[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT];

        // Corresponding Row and Column for index one for loop
        int rowCount = 0;
        int columnCount = 0;
        for (int count = 0; count < gridLayoutObject.Count; count++)
        {
            // Corresponding Row and Column for index one for loop
            rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
            columnCount = count % (RYGridConfigManger.MAX_COL_COUNT);

            int thisValue = Convert.ToInt32(gridLayoutObject[count]);

            retVal[rowCount, columnCount] = thisValue;
            retVal[rowCount, columnCount] = thisValue;
        }
        return retVal;
    }

    /*!
@function
@abstract       Horizontal Sticks for level from graphics data.
@result         Two dimentioanl array of integers
@discussion     Integers has value representing whether is sticks is there or not. 
{No = 0/Yes = 1}->SimpleSticks, {No = 5/Yes = 6}->BlueBerry, {No = 7/Yes = 8}->DirtySticks
*/
    public int[,] getTheHorizontalStickForLevel(int inLevel)
    {
        // Horizontal sticks trimmed to the board: one more row than the grid and the grid's column
        // count, with leading rows and columns whose entries are all -1 skipped. Null when the
        // level has no horizontal sticks.
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        int[,] retVal = getCompleteHorizontalSticksLayout(inLevel);

        // rowCount and columnCount come from the cached grid counts, not from the stick layout
        // itself.
        int rowCount = gridMaxRowCount(inLevel) + 1;
        int columnCount = gridMaxColumnCount(inLevel);

        int[,] finalLayout = new int[rowCount, columnCount];

        #region Unwanted Empty Rows
        if (retVal != null)
        {
            // Everthing should be there form here
            int[,] trimRows = new int[rowCount, RYGridConfigManger.MAX_COL_COUNT];

            // Rows are scanned from the top: rows made only of -1 are skipped, and from the first
            // row with any other value that row and those after it are copied in order until
            // rowCount rows are filled.
            int dimension1Pointer = 0;
            int cleanArrayDimension1Pointer = 0;

            // We need to clean the unwanted Rows where every thing is now set. Remove the unwated Rows
            while (dimension1Pointer < RYGridConfigManger.MAX_ROW_COUNT + 1 && cleanArrayDimension1Pointer < rowCount)
            {
                bool anyRemove = false;
                // Loop throgh the First Dimension to check if any value is there or not
                for (int myCount = 0; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                {
                    if (retVal[dimension1Pointer, myCount] != -1)
                    {
                        anyRemove = true;
                        break;
                    }
                }
                // If entire first Dimension for th curresponding values are null continue to check for next one untill valus are found or max size is reached
                if (anyRemove == true)
                {
                    for (int myCount = dimension1Pointer; myCount < RYGridConfigManger.MAX_ROW_COUNT + 1; myCount++)
                    {
                        if (cleanArrayDimension1Pointer < rowCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < RYGridConfigManger.MAX_COL_COUNT; mySecondCount++)
                            {
                                trimRows[cleanArrayDimension1Pointer, mySecondCount] = retVal[myCount, mySecondCount];
                            }
                            cleanArrayDimension1Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this row continue to the next row
                    dimension1Pointer++;
                }

            }
            #endregion Unwanted Empty Rows
            #region Unwanted Empty Columns

            // As of now the rows are updated let us serach for columns without value at zero indexes
            int dimension2Pointer = 0;
            int cleantArrayDimension2Pointer = 0;

            // Columns are trimmed the same way on the row-trimmed array, checking its rowCount
            // rows and copying into finalLayout until columnCount columns are filled.
            while (dimension2Pointer < RYGridConfigManger.MAX_COL_COUNT + 1 && cleantArrayDimension2Pointer < columnCount)
            {
                bool anyValueInSideFirstDimension = false;
                //Loop through the column data if anyone is matching at a zero index
                for (int myCount = 0; myCount < rowCount; myCount++)
                {
                    if (trimRows[myCount, dimension2Pointer] != -1)
                    {
                        anyValueInSideFirstDimension = true;
                        break;
                    }
                }

                if (anyValueInSideFirstDimension == true)
                {

                    for (int myCount = dimension2Pointer; myCount < RYGridConfigManger.MAX_COL_COUNT + 1; myCount++)
                    {
                        if (cleantArrayDimension2Pointer < columnCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < rowCount; mySecondCount++)
                            {
                                finalLayout[mySecondCount, cleantArrayDimension2Pointer] = trimRows[mySecondCount, myCount];
                            }
                            cleantArrayDimension2Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this column continue to the next column
                    dimension2Pointer++;
                }
            }
            #endregion Unwanted Empty Columns
        }
        else
        {
            finalLayout = null;
        }
        return finalLayout;
    }
    /// <summary>
    /// Vertical sticks trimmed to the board: the grid's row count and one more column than the
    /// grid, with leading all -1 rows and columns skipped; null when the level has no vertical
    /// sticks.
    /// </summary>
    public int[,] getTheVerticalStickForLevel(int inLevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        int[,] retVal = getCompleteVerticalSticksLayout(inLevel);

        int rowCount = gridMaxRowCount(inLevel);
        // The extra column matches the eight entries per row that getCompleteVerticalSticksLayout
        // reads.
        int columnCount = gridMaxColumnCount(inLevel) + 1;

        int[,] finalLayout = new int[rowCount, columnCount];

        #region Unwanted Empty Rows
        if (retVal != null)
        {
            // Everthing should be there form here
            int[,] trimRows = new int[rowCount, RYGridConfigManger.MAX_COL_COUNT + 1];

            int dimension1Pointer = 0;
            int cleanArrayDimension1Pointer = 0;

            // We need to clean the unwanted Rows where every thing is now set. Remove the unwated Rows
            while (dimension1Pointer < RYGridConfigManger.MAX_ROW_COUNT && cleanArrayDimension1Pointer < rowCount)
            {
                bool anyRemove = false;
                // Loop throgh the First Dimension to check if any value is there or not
                for (int myCount = 0; myCount < RYGridConfigManger.MAX_COL_COUNT + 1; myCount++)
                {
                    if (retVal[dimension1Pointer, myCount] != -1)
                    {
                        anyRemove = true;
                        break;
                    }
                }
                // If entire first Dimension for th curresponding values are null continue to check for next one untill valus are found or max size is reached
                if (anyRemove == true)
                {
                    for (int myCount = dimension1Pointer; myCount < RYGridConfigManger.MAX_ROW_COUNT; myCount++)
                    {
                        if (cleanArrayDimension1Pointer < rowCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < RYGridConfigManger.MAX_COL_COUNT + 1; mySecondCount++)
                            {
                                trimRows[cleanArrayDimension1Pointer, mySecondCount] = retVal[myCount, mySecondCount];
                            }
                            cleanArrayDimension1Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this row continue to the next row
                    dimension1Pointer++;
                }

            }
            #endregion Unwanted Empty Rows
            #region Unwanted Empty Columns

            // As of now the rows are updated let us serach for columns without value at zero indexes
            int dimension2Pointer = 0;
            int cleantArrayDimension2Pointer = 0;

            while (dimension2Pointer < RYGridConfigManger.MAX_COL_COUNT && cleantArrayDimension2Pointer < columnCount)
            {
                bool anyValueInSideFirstDimension = false;
                //Loop through the column data if anyone is matching at a zero index
                for (int myCount = 0; myCount < rowCount; myCount++)
                {
                    if (trimRows[myCount, dimension2Pointer] != -1)
                    {
                        anyValueInSideFirstDimension = true;
                        break;
                    }
                }

                if (anyValueInSideFirstDimension == true)
                {

                    for (int myCount = dimension2Pointer; myCount < RYGridConfigManger.MAX_COL_COUNT + 1; myCount++)
                    {
                        if (cleantArrayDimension2Pointer < columnCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < rowCount; mySecondCount++)
                            {
                                finalLayout[mySecondCount, cleantArrayDimension2Pointer] = trimRows[mySecondCount, myCount];
                            }
                            cleantArrayDimension2Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this column continue to the next column
                    dimension2Pointer++;
                }
            }
            #endregion Unwanted Empty Columns
        }
        else
        {
            finalLayout = null;
        }
        return finalLayout;
    }

    /*!
    @function
    @abstract       Large Blocker for level from config
    @result         Two dimentioanl array of LargeBlockerDetail class instance
    @discussion     Sets value on two cells only on Small Box blocker
    */
    public RYLargeBlockerDetails[,] getLargeBlockerLayoutForLevel(int inLevel)
    {
        // Large blockers trimmed to the grid's row and column counts and converted to a typed
        // array; null when the level has no large_blocker_layout.
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        object[,] retVal = getCompleteLargeBlockerLayOut(inLevel);
        if (retVal != null)
        {
            int rowCount = gridMaxRowCount(inLevel);
            int columnCount = gridMaxColumnCount(inLevel);

            #region Unwanted Empty Rows
            // Everthing should be there form here
            object[,] trimRows = new object[rowCount, RYGridConfigManger.MAX_COL_COUNT];

            int dimension1Pointer = 0;
            int cleanArrayDimension1Pointer = 0;

            // We need to clean the unwanted Rows where every thing is now set. Remove the unwated Rows
            while (dimension1Pointer < RYGridConfigManger.MAX_ROW_COUNT && cleanArrayDimension1Pointer < rowCount)
            {
                bool anyRemove = false;
                // Loop throgh the First Dimension to check if any value is there or not
                for (int myCount = 0; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                {
                    // For object layouts the boxed -1 marks an unused cell: a row counts as used
                    // when any entry is null or is not a boxed Int32, so rows made of -1 markers
                    // are skipped and rows of empty null cells are kept.
                    if (retVal[dimension1Pointer, myCount] == null || ((object)retVal[dimension1Pointer, myCount].GetType() != (object)typeof(Int32))/*==-1*/)
                    {
                        anyRemove = true;
                        break;
                    }
                }
                // If entire first Dimension for th curresponding values are null continue to check for next one untill valus are found or max size is reached
                if (anyRemove == true)
                {
                    for (int myCount = dimension1Pointer; myCount < RYGridConfigManger.MAX_ROW_COUNT; myCount++)
                    {
                        if (cleanArrayDimension1Pointer < rowCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < RYGridConfigManger.MAX_COL_COUNT; mySecondCount++)
                            {
                                trimRows[cleanArrayDimension1Pointer, mySecondCount] = retVal[myCount, mySecondCount];
                            }
                            cleanArrayDimension1Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this row continue to the next row
                    dimension1Pointer++;
                }

            }
            #endregion Unwanted Empty Rows
            #region Unwanted Empty Columns
            // As of now the rows are updated let us serach for columns without value at zero indexes
            int dimension2Pointer = 0;
            int cleantArrayDimension2Pointer = 0;
            object[,] finalLayout = new object[rowCount, columnCount];
            while (dimension2Pointer < RYGridConfigManger.MAX_COL_COUNT && cleantArrayDimension2Pointer < columnCount)
            {
                bool anyValueInSideFirstDimension = false;
                //Loop through the column data if anyone is matching at a zero index
                for (int myCount = 0; myCount < rowCount; myCount++)
                {
                    if (trimRows[myCount, dimension2Pointer] == null || ((object)trimRows[myCount, dimension2Pointer].GetType() != (object)typeof(Int32))/*==-1*/)
                    {
                        anyValueInSideFirstDimension = true;
                        break;
                    }
                }

                if (anyValueInSideFirstDimension == true)
                {

                    for (int myCount = dimension2Pointer; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                    {
                        if (cleantArrayDimension2Pointer < columnCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < rowCount; mySecondCount++)
                            {
                                finalLayout[mySecondCount, cleantArrayDimension2Pointer] = trimRows[mySecondCount, myCount];
                            }
                            cleantArrayDimension2Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this column continue to the next column
                    dimension2Pointer++;
                }
            }
            #endregion Unwanted Empty Columns
            // Both -1 markers and nulls become null in the typed result; the rest are cast to
            // RYLargeBlockerDetails.
            RYLargeBlockerDetails[,] returnValue = new RYLargeBlockerDetails[rowCount, columnCount];
            for (int index1 = 0; index1 < rowCount; index1++)
            {
                for (int index2 = 0; index2 < columnCount; index2++)
                {
                    RYLargeBlockerDetails thisValue = null;
                    if (finalLayout[index1, index2] == null)
                    {

                    }
                    else if ((object)finalLayout[index1, index2].GetType() == (object)typeof(Int32))
                    {
                    }
                    else
                    {
                        thisValue = (RYLargeBlockerDetails)finalLayout[index1, index2];
                    }
                    returnValue[index1, index2] = thisValue;
                }
            }
            return returnValue;
        }
        return null;
    }

    /// <summary>
    /// Hidden objects trimmed and converted in the same way as large blockers; null when the level
    /// has no hidden_layout.
    /// </summary>
    public RYHiddenObjectDetail[,] getHiddenObjectForLevel(int inLevel)
    {
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        object[,] retVal = getCompleteHiddenObjectCellLayOut(inLevel);
        if (retVal != null)
        {
            int rowCount = gridMaxRowCount(inLevel);
            int columnCount = gridMaxColumnCount(inLevel);

            #region Unwanted Empty Rows
            // Everthing should be there form here
            object[,] trimRows = new object[rowCount, RYGridConfigManger.MAX_COL_COUNT];

            int dimension1Pointer = 0;
            int cleanArrayDimension1Pointer = 0;

            // We need to clean the unwanted Rows where every thing is now set. Remove the unwated Rows
            while (dimension1Pointer < RYGridConfigManger.MAX_ROW_COUNT && cleanArrayDimension1Pointer < rowCount)
            {
                bool anyRemove = false;
                // Loop throgh the First Dimension to check if any value is there or not
                for (int myCount = 0; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                {
                    // As for large blockers, a null or non-marker entry makes the row count as
                    // used.
                    if (retVal[dimension1Pointer, myCount] == null || ((object)retVal[dimension1Pointer, myCount].GetType() != (object)typeof(Int32))/*==-1*/)
                    {
                        anyRemove = true;
                        break;
                    }
                }
                // If entire first Dimension for th curresponding values are null continue to check for next one untill valus are found or max size is reached
                if (anyRemove == true)
                {
                    for (int myCount = dimension1Pointer; myCount < RYGridConfigManger.MAX_ROW_COUNT; myCount++)
                    {
                        if (cleanArrayDimension1Pointer < rowCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < RYGridConfigManger.MAX_COL_COUNT; mySecondCount++)
                            {
                                trimRows[cleanArrayDimension1Pointer, mySecondCount] = retVal[myCount, mySecondCount];
                            }
                            cleanArrayDimension1Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this row continue to the next row
                    dimension1Pointer++;
                }

            }
            #endregion Unwanted Empty Rows
            #region Unwanted Empty Columns
            // As of now the rows are updated let us serach for columns without value at zero indexes
            int dimension2Pointer = 0;
            int cleantArrayDimension2Pointer = 0;
            object[,] finalLayout = new object[rowCount, columnCount];
            while (dimension2Pointer < RYGridConfigManger.MAX_COL_COUNT && cleantArrayDimension2Pointer < columnCount)
            {
                bool anyValueInSideFirstDimension = false;
                //Loop through the column data if anyone is matching at a zero index
                for (int myCount = 0; myCount < rowCount; myCount++)
                {
                    if (trimRows[myCount, dimension2Pointer] == null || ((object)trimRows[myCount, dimension2Pointer].GetType() != (object)typeof(Int32))/*==-1*/)
                    {
                        anyValueInSideFirstDimension = true;
                        break;
                    }
                }

                if (anyValueInSideFirstDimension == true)
                {

                    for (int myCount = dimension2Pointer; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                    {
                        if (cleantArrayDimension2Pointer < columnCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < rowCount; mySecondCount++)
                            {
                                finalLayout[mySecondCount, cleantArrayDimension2Pointer] = trimRows[mySecondCount, myCount];
                            }
                            cleantArrayDimension2Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this column continue to the next column
                    dimension2Pointer++;
                }
            }
            #endregion Unwanted Empty Columns
            RYHiddenObjectDetail[,] returnValue = new RYHiddenObjectDetail[rowCount, columnCount];
            for (int index1 = 0; index1 < rowCount; index1++)
            {
                for (int index2 = 0; index2 < columnCount; index2++)
                {
                    RYHiddenObjectDetail thisValue = null;
                    if (finalLayout[index1, index2] == null)
                    {

                    }
                    else if ((object)finalLayout[index1, index2].GetType() == (object)typeof(Int32))
                    {
                    }
                    else
                    {
                        thisValue = (RYHiddenObjectDetail)finalLayout[index1, index2];
                    }
                    returnValue[index1, index2] = thisValue;
                }
            }
            return returnValue;
        }
        return null;
    }

    /// <summary>
    /// Returns the layout cached by the last updateDetails or ForceUpdateGridConfigData; no reload
    /// happens here.
    /// </summary>
    public RYCellDetails[,] getIntialCellLayoutForLevel(int inLevel)
    {
        return mInitialGridLayout;

    }

    /// <summary>
    /// Builds mInitialGridLayout: reads the raw cell layout, skips leading rows and columns made of
    /// -1 markers, keeps rowCount by columnCount from the cached counts, and converts markers to
    /// null. A level without a cell layout leaves the cache null.
    /// </summary>
    private void getIntialCellLayoutForLevelFromConfig(int inLevel)
    {
        object[,] retVal = getCompleteCellLayOut(inLevel);
        if (retVal != null)
        {
            int rowCount = gridMaxRowCount(inLevel);
            int columnCount = gridMaxColumnCount(inLevel);

            #region Unwanted Empty Rows
            // Everthing should be there form here
            object[,] trimRows = new object[rowCount, RYGridConfigManger.MAX_COL_COUNT];

            int dimension1Pointer = 0;
            int cleanArrayDimension1Pointer = 0;

            // We need to clean the unwanted Rows where every thing is now set. Remove the unwated Rows
            while (dimension1Pointer < RYGridConfigManger.MAX_ROW_COUNT && cleanArrayDimension1Pointer < rowCount)
            {
                bool anyRemove = false;
                // Loop throgh the First Dimension to check if any value is there or not
                for (int myCount = 0; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                {
                    if (retVal[dimension1Pointer, myCount] == null || ((object)retVal[dimension1Pointer, myCount].GetType() != (object)typeof(Int32))/*==-1*/)
                    {
                        anyRemove = true;
                        break;
                    }
                }
                // If entire first Dimension for th curresponding values are null continue to check for next one untill valus are found or max size is reached
                if (anyRemove == true)
                {
                    for (int myCount = dimension1Pointer; myCount < RYGridConfigManger.MAX_ROW_COUNT; myCount++)
                    {
                        if (cleanArrayDimension1Pointer < rowCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < RYGridConfigManger.MAX_COL_COUNT; mySecondCount++)
                            {
                                trimRows[cleanArrayDimension1Pointer, mySecondCount] = retVal[myCount, mySecondCount];
                            }
                            cleanArrayDimension1Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this row continue to the next row
                    dimension1Pointer++;
                }

            }
            #endregion Unwanted Empty Rows
            #region Unwanted Empty Columns
            // As of now the rows are updated let us serach for columns without value at zero indexes
            int dimension2Pointer = 0;
            int cleantArrayDimension2Pointer = 0;
            object[,] finalLayout = new object[rowCount, columnCount];
            while (dimension2Pointer < RYGridConfigManger.MAX_COL_COUNT && cleantArrayDimension2Pointer < columnCount)
            {
                bool anyValueInSideFirstDimension = false;
                //Loop through the column data if anyone is matching at a zero index
                for (int myCount = 0; myCount < rowCount; myCount++)
                {
                    if (trimRows[myCount, dimension2Pointer] == null || ((object)trimRows[myCount, dimension2Pointer].GetType() != (object)typeof(Int32))/*==-1*/)
                    {
                        anyValueInSideFirstDimension = true;
                        break;
                    }
                }

                if (anyValueInSideFirstDimension == true)
                {

                    for (int myCount = dimension2Pointer; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                    {
                        if (cleantArrayDimension2Pointer < columnCount)
                        {
                            // copy the to new array
                            for (int mySecondCount = 0; mySecondCount < rowCount; mySecondCount++)
                            {
                                finalLayout[mySecondCount, cleantArrayDimension2Pointer] = trimRows[mySecondCount, myCount];
                            }
                            cleantArrayDimension2Pointer++;
                        }
                    }
                }
                else
                {
                    // Matched not found in this column continue to the next column
                    dimension2Pointer++;
                }
            }
            #endregion Unwanted Empty Columns
            // The cached grid is replaced by a new array, so a caller still holding the previous
            // one keeps the old layout.
            mInitialGridLayout = new RYCellDetails[rowCount, columnCount];
            for (int index1 = 0; index1 < rowCount; index1++)
            {
                for (int index2 = 0; index2 < columnCount; index2++)
                {
                    RYCellDetails thisValue = null;
                    if (finalLayout[index1, index2] == null)
                    {

                    }
                    else if ((object)finalLayout[index1, index2].GetType() == (object)typeof(Int32))
                    {
                    }
                    else
                    {
                        thisValue = (RYCellDetails)finalLayout[index1, index2];
                    }
                    mInitialGridLayout[index1, index2] = thisValue;
                }
            }
        }
        else
        {
            mInitialGridLayout = null;
        }
    }

    /*!
   @function
   @abstract       Color Eaters to be generated
   @result         List of ColorEaterSpawnInfo instance
   @discussion     Each ColorEaterSpawnInfo contains level set in the configuration for creation of color eater
   */

    public List<ColorEaterSpawnInfo> getColorEatersToGenerate(bool ignoreMovesMade = false)
    {
        // color_eaters_spawn_order entries are dictionaries with move_spawn and count. Normally
        // only entries whose move equals TOTAL_MOVES_MADE are used, and nothing is returned before
        // the first move; with ignoreMovesMade every entry is used whatever its move. Each entry
        // is repeated count times.
        string eater_key = "color_eaters_spawn_order";
        string strength_key = "strength";
        string max_cell_key = "max_cells";
        string jump_move_key = "move_jump";
        string spawn_key = "move_spawn";
        string ing_key = "ingredient_type";
        string blocker_key = "blocker_id";
        string count_key = "count";
        List<ColorEaterSpawnInfo> eaterList = new List<ColorEaterSpawnInfo>();
        List<object> eaterArrayInfo = null;
        try
        {
            eaterArrayInfo = mLevelDetails[eater_key] as List<object>;
        }
        catch
        {
        }
        if (eaterArrayInfo != null)
        {
            if (ignoreMovesMade || RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)
            {
                for (int count = 0; count < eaterArrayInfo.Count; count++)
                {
                    Dictionary<string, object> details = eaterArrayInfo[count] as Dictionary<string, object>;
                    int movesCount = Convert.ToInt32(details[spawn_key]);
                    int totalCountToGenerate = Convert.ToInt32(details[count_key]);
                    if (movesCount == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE || ignoreMovesMade)
                    {
                        for (int myCount = 0; myCount < totalCountToGenerate; myCount++)
                        {
                            IngredientBlockers blockerType = (IngredientBlockers)Convert.ToInt32(details[blocker_key]);
                            IngredientsType ingredientType = (IngredientsType)Convert.ToInt32(details[ing_key]);
                            ColorEaterSpawnInfo spawnInfo = new ColorEaterSpawnInfo(blockerType,
                                                                                    Convert.ToInt32(details[strength_key]),
                                                                                    ingredientType,
                                                                                    Convert.ToInt32(details[jump_move_key]),
                                                                                    Convert.ToInt32(details[max_cell_key]),
                                                                                    false
                                                                                    );
                            eaterList.Add(spawnInfo);
                        }
                    }
                }
            }
        }
        return eaterList;
    }

    #region Getting Dynamic blocker for level
    /*!
    @function
    @abstract       Get all the dynamic blockers for the level
    @discussion     Fetches all dynimic blockers that are loaded for a perticular level from configuration
    @result         Nested dictionary
    */
    public List<object> getDynamicBlockerConfig()
    {
        // Raw dynamic_blockers list, or null; entries are lists [id, move, count] as read by
        // getDynamicBlockerIdAndCount.
        List<object> gridLayoutObject = null;
        try
        {
            gridLayoutObject = mLevelDetails[dynamicBlockersKey] as List<object>;
        }
        catch
        {
        }

        return gridLayoutObject;
    }
    /// <summary>
    /// Gets the random dynamic blocker to spawn for each move and the count to be spawned
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void getDynamicBlockerIdAndCount(out int id, out int count)
    {
        // id stays -1 when no entry matches, and count stays 1.
        id = -1;
        count = 1;

        List<object> dynamicBlockers = null;
        try
        {
            dynamicBlockers = mLevelDetails[dynamicBlockersKey] as List<object>;
        }
        catch
        {
        }

        if (dynamicBlockers != null && RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE > 0)
        {
            // A dynamic blocker is chosen only while hit-point progress keeps pace: the per-move
            // share uses integer division of a long by an int, so 4096 over 20 moves is 204, and
            // after 3 moves at least 612 points must be gone. When several entries match the move,
            // the last one wins.
            long targetHitPoint = GetTargetHitPoint();
            double targetPointPerMoves = targetHitPoint / getMovesCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
            double hitPointDecrementDoneSoFar = targetHitPoint - RYGamePlayer.SharedInstance().REMAINING_HITPOINTS;
            if (hitPointDecrementDoneSoFar >= targetPointPerMoves * RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE)
            {
                for (int myCount = 0; myCount < dynamicBlockers.Count; myCount++)
                {
                    List<object> eachBlocker = dynamicBlockers[myCount] as List<object>;
                    int movesCount = Convert.ToInt32(eachBlocker[1]);
                    if (movesCount == RYGamePlayer.SharedInstance().TOTAL_MOVES_MADE)
                    {
                        id = Convert.ToInt32(eachBlocker[0]);
                        count = Convert.ToInt32(eachBlocker[2]);
                    }
                }
            }

        }
        else
        {
            id = -1;
        }
    }
    #endregion
    
    /*!
    @function
    @abstract       Grid for level from config
    @discussion     This color box are of two dimentions only. Umnused Rows or  empty columns are removed
    @result         Two dimentioanl array of Integers
    */
    public int[,] getTheGridForLevel(int inLevel)
    {
        // Main grid trimmed to the board size cached at load: leading rows and columns made of -1
        // are skipped and rowCount by columnCount values are kept.
        if (m_currentLevel == -1 || m_currentLevel != inLevel)
        {
            updateDetails(inLevel);
        }

        int[,] retVal = getCompleteLayOut(inLevel);

        int rowCount = gridMaxRowCount(inLevel);
        int columnCount = gridMaxColumnCount(inLevel);

        #region Unwanted Empty Rows
        // Everthing should be there form here
        int[,] trimRows = new int[rowCount, RYGridConfigManger.MAX_COL_COUNT];

        // With rows 0 and 6 all -1, rowCount is 5; the pointer skips row 0 and rows 1 to 5 are
        // copied, and the same rule then applies to columns.
        int dimension1Pointer = 0;
        int cleanArrayDimension1Pointer = 0;

        // We need to clean the unwanted Rows where every thing is now set. Remove the unwated Rows
        while (dimension1Pointer < RYGridConfigManger.MAX_ROW_COUNT && cleanArrayDimension1Pointer < rowCount)
        {
            bool anyRemove = false;
            // Loop throgh the First Dimension to check if any value is there or not
            for (int myCount = 0; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
            {
                if (retVal[dimension1Pointer, myCount] != -1)
                {
                    anyRemove = true;
                    break;
                }
            }
            // If entire first Dimension for th curresponding values are null continue to check for next one untill valus are found or max size is reached
            if (anyRemove == true)
            {
                for (int myCount = dimension1Pointer; myCount < RYGridConfigManger.MAX_ROW_COUNT; myCount++)
                {
                    if (cleanArrayDimension1Pointer < rowCount)
                    {
                        // copy the to new array
                        for (int mySecondCount = 0; mySecondCount < RYGridConfigManger.MAX_COL_COUNT; mySecondCount++)
                        {
                            trimRows[cleanArrayDimension1Pointer, mySecondCount] = retVal[myCount, mySecondCount];
                        }
                        cleanArrayDimension1Pointer++;
                    }
                }
            }
            else
            {
                // Matched not found in this row continue to the next row
                dimension1Pointer++;
            }

        }
        #endregion Unwanted Empty Rows
        #region Unwanted Empty Columns

        // As of now the rows are updated let us serach for columns without value at zero indexes
        int dimension2Pointer = 0;
        // Column trimming checks only the rowCount rows already copied.
        int cleantArrayDimension2Pointer = 0;
        int[,] finalLayout = new int[rowCount, columnCount];
        while (dimension2Pointer < RYGridConfigManger.MAX_COL_COUNT && cleantArrayDimension2Pointer < columnCount)
        {
            bool anyValueInSideFirstDimension = false;
            //Loop through the column data if anyone is matching at a zero index
            for (int myCount = 0; myCount < rowCount; myCount++)
            {
                if (trimRows[myCount, dimension2Pointer] != -1)
                {
                    anyValueInSideFirstDimension = true;
                    break;
                }
            }

            if (anyValueInSideFirstDimension == true)
            {

                for (int myCount = dimension2Pointer; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                {
                    if (cleantArrayDimension2Pointer < columnCount)
                    {
                        // copy the to new array
                        for (int mySecondCount = 0; mySecondCount < rowCount; mySecondCount++)
                        {
                            finalLayout[mySecondCount, cleantArrayDimension2Pointer] = trimRows[mySecondCount, myCount];
                        }
                        cleantArrayDimension2Pointer++;
                    }
                }
            }
            else
            {
                // Matched not found in this column continue to the next column
                dimension2Pointer++;
            }
        }
        #endregion Unwanted Empty Columns

        return finalLayout;
    }
    public void Dispose()
    {

    }
    #endregion

    #region Initial Info
    /*!
    @function
    @abstract       Gets level details for the given leel from config
    @param          inLevel | Level for the details required
    @result         Integer
    @discussion     Back end sets the max possible value for the rows and columns in board
    */
    int mCurrentLevelColumnCount;

    /// <summary>
    /// Counts the board's columns: leading columns whose seven cells are all -1 and trailing such
    /// columns are subtracted from 7. Interior empty columns still count, so a layout with columns
    /// 0 and 6 empty gives 5.
    /// </summary>
    private int gridMaxColumnCountFromConfig(int level)
    {
        if (m_currentLevel == -1 || m_currentLevel != level)
        {
            updateDetails(level);
        }

        // Complete layout for grid items from config 
        List<object> gridLayoutObject = mLevelDetails["grid_layout"] as List<object>;

        if (CanLoadFinalLayout())
        {
            if (mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
            {
                List<object> layoutDataFinal = mLevelDetails["grid_layout_final"] as List<object>;

                if (layoutDataFinal != null && layoutDataFinal.Count > 0)
                {
                    gridLayoutObject = layoutDataFinal;
                }
            }

        }

      
        // Entries past the end of a short list stay 0, which counts as a configured cell.
        int[,] retVal = new int[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT];

        // Corresponding Row and Column for index one for loop
        int rowCount = 0;
        int columnCount = 0;
        for (int count = 0; count < gridLayoutObject.Count; count++)
        {
            rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
            columnCount = count % (RYGridConfigManger.MAX_COL_COUNT);

            int thisValue = Convert.ToInt32(gridLayoutObject[count]);
            retVal[rowCount, columnCount] = thisValue;
            retVal[rowCount, columnCount] = thisValue;
        }

        // The first loop counts empty columns from the left and stops at the first column holding
        // any other value.
        int maximumColumnCount = RYGridConfigManger.MAX_COL_COUNT;
        //Remove the any Unwanted Column
        for (int tempCount = 0; tempCount < RYGridConfigManger.MAX_COL_COUNT; tempCount++)
        {
            bool noCellConfigured = false;
            for (int tempCounter = 0; tempCounter < RYGridConfigManger.MAX_ROW_COUNT; tempCounter++)
            {
                if (retVal[tempCounter, tempCount] != -1)
                {
                    noCellConfigured = true;
                    break;
                }
            }
            if (noCellConfigured == false)
            {
                maximumColumnCount--;
            }
            else
            {
                break;
            }
        }
        // The second loop counts empty columns from the right in the same way.
        for (int tempCount = RYGridConfigManger.MAX_COL_COUNT - 1; tempCount >= 0; tempCount--)
        {
            bool noCellConfigured = false;
            for (int tempCounter = 0; tempCounter < RYGridConfigManger.MAX_ROW_COUNT; tempCounter++)
            {
                if (retVal[tempCounter, tempCount] != -1)
                {
                    noCellConfigured = true;
                    break;
                }
            }
            if (noCellConfigured == false)
            {
                maximumColumnCount--;
            }
            else
            {
                break;
            }
        }

        return maximumColumnCount;
    }
    /// <summary>
    /// Reloads for a different level and returns the column count cached by updateDetails.
    /// </summary>
    public int gridMaxColumnCount(int level)
    {
        if (m_currentLevel == -1 || m_currentLevel != level)
        {
            updateDetails(level);
        }

        return mCurrentLevelColumnCount;
    }
    int mCurrentLevelRowCount;

    /// <summary>
    /// Row counterpart of gridMaxColumnCountFromConfig: leading and trailing rows made only of -1
    /// are subtracted from 7, so rows 0 and 6 empty give 5.
    /// </summary>
    private int gridMaxRowCountFromConfig(int level)
    {
        if (m_currentLevel == -1 || m_currentLevel != level)
        {
            updateDetails(level);
        }
        // Complete layout for grid items from config 
        List<object> gridLayoutObject = mLevelDetails["grid_layout"] as List<object>;

        if (CanLoadFinalLayout())
        {
            if (mLevelDetails != null && mLevelDetails.ContainsKey("grid_layout_final"))
            {
                List<object> layoutDataFinal = mLevelDetails["grid_layout_final"] as List<object>;

                if (layoutDataFinal != null && layoutDataFinal.Count > 0)
                {
                    gridLayoutObject = layoutDataFinal;
                }
            }

        }


        int[,] retVal = new int[RYGridConfigManger.MAX_ROW_COUNT, RYGridConfigManger.MAX_COL_COUNT];

        // Corresponding Row and Column for index one for loop
        int rowCount = 0;
        int columnCount = 0;
        for (int count = 0; count < gridLayoutObject.Count; count++)
        {
            rowCount = count / (RYGridConfigManger.MAX_COL_COUNT);
            columnCount = count % (RYGridConfigManger.MAX_COL_COUNT);

            int thisValue = Convert.ToInt32(gridLayoutObject[count]);
            retVal[rowCount, columnCount] = thisValue;
            retVal[rowCount, columnCount] = thisValue;
        }

        // Interior empty rows still count toward the result.
        int maxRowCount = RYGridConfigManger.MAX_ROW_COUNT;
        //Remove the any Unwanted Row
        for (int tempCount = 0; tempCount < RYGridConfigManger.MAX_ROW_COUNT; tempCount++)
        {
            bool noCellConfigured = false;
            for (int tempCounter = 0; tempCounter < RYGridConfigManger.MAX_COL_COUNT; tempCounter++)
            {
                if (retVal[tempCount, tempCounter] != -1)
                {
                    noCellConfigured = true;
                    break;
                }
            }
            if (noCellConfigured == false)
            {
                maxRowCount--;
            }
            else
            {
                break;
            }
        }

        for (int tempCount = RYGridConfigManger.MAX_ROW_COUNT - 1; tempCount >= 0; tempCount--)
        {
            bool noCellConfigured = false;
            for (int tempCounter = 0; tempCounter < RYGridConfigManger.MAX_COL_COUNT; tempCounter++)
            {
                if (retVal[tempCount, tempCounter] != -1)
                {
                    noCellConfigured = true;
                    break;
                }
            }
            if (noCellConfigured == false)
            {
                maxRowCount--;
            }
            else
            {
                break;
            }
        }


        return maxRowCount;
    }

    /*!
    @function
    @abstract       Gets level details for the given leel from config
    @param          inLevel | Level for the details required
    @result         Integer
    @discussion     Back end sets the max possible value for the rows and columns in board
    */
    public int gridMaxRowCount(int level)
    {
        // Reloads for a different level and returns the row count cached by updateDetails.
        if (m_currentLevel == -1 || m_currentLevel != level)
        {
            updateDetails(level);
        }

        return mCurrentLevelRowCount;
    }
    /// <summary>
    /// hint_status defaults to 0 cast to HintStatus; a conversion failure gives eNoHint.
    /// </summary>
    public HintStatus GetLevelHintstatus()
    {
        try
        {
            int val = (!mLevelDetails.ContainsKey("hint_status"))? 0 : Convert.ToInt32(mLevelDetails["hint_status"]);
            HintStatus status = (HintStatus)val;
            return status;
        }
        catch
        {
            return Almevia.HintStatus.eNoHint;
        }
    }
    /// <summary>
    /// level_hints, or null when missing.
    /// </summary>
    public List<object> GetLevelHints()
    {
        List<object> retVal = !mLevelDetails.ContainsKey("level_hints")? null : mLevelDetails["level_hints"] as List<object>;

        return retVal;
    }

    /// <summary>
    /// Asks RYConfigManager about CURRENT_LEVEL rather than the loaded level.
    /// </summary>
    public bool LevelHasTutorial()
    {
        bool retVal = RYConfigManager.SharedInstance().LevelHasTutorial(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        return retVal;
    }

    /// <summary>
    /// display_tutorial_chefs: any non-zero value gives true.
    /// </summary>
    public bool ShouldHaveTutorialChefCheck()
    {
        int retVal = !mLevelDetails.ContainsKey("display_tutorial_chefs")? 0 : Convert.ToInt32(mLevelDetails["display_tutorial_chefs"]);
        bool retBool = retVal != 0 ? true: false;
        return retBool;
    }

    /// <summary>
    /// With custom_out_moves non-zero the level's out_of_moves_config list is used, otherwise
    /// RYConfigManager's default list. purchaseCount indexes it and is capped at the last entry:
    /// three entries and purchaseCount 5 give the third.
    /// </summary>
    public Dictionary<string, object> getCurrentOutOfMovesConfig(int purchaseCount)
    {
        List<object> OutOfMovesConfig = new List<object>();
        int isCustomOutOfMovesEnabled = 0;
        try
        {
            isCustomOutOfMovesEnabled = Convert.ToInt32(mLevelDetails[customOutOfMovesKey]);
        }
        catch
        {
            RYUtilities.LogError(customOutOfMovesKey + " key not found");
        }

        if(isCustomOutOfMovesEnabled != 0)
        {
            OutOfMovesConfig = mLevelDetails[outOfMovesConfigKey] as List<object>;
        }
        else
        {
            OutOfMovesConfig = RYConfigManager.SharedInstance().getDefaultOutOfMovesConfig();
        }

        int lastindex = purchaseCount;
        if(lastindex >= OutOfMovesConfig.Count)
        {
            lastindex = OutOfMovesConfig.Count - 1;
        }
        Dictionary<string, object> returnDictionary = OutOfMovesConfig[lastindex] as Dictionary<string, object>;
        return returnDictionary;
    }

    /// <summary>
    /// Track layout trimmed like the grid with the caller's row and column counts, then flattened
    /// row by row with -1 turned into 0. A 2 by 3 result [[1, -1, 2], [0, 3, 4]] becomes [1, 0, 2,
    /// 0, 3, 4].
    /// </summary>
    public List<int> getCurrentTrackLayout(int rowCount, int columnCount)
    {
        List<int> completeTrackArray = new List<int>();

        int[,] retVal = getCompleteTrackLayOut();

        #region Unwanted Empty Rows
        int[,] trimRows = new int[rowCount, RYGridConfigManger.MAX_COL_COUNT];
        int dimension1Pointer = 0;
        int cleanArrayDimension1Pointer = 0;
        while (dimension1Pointer < RYGridConfigManger.MAX_ROW_COUNT && cleanArrayDimension1Pointer < rowCount)
        {
            bool anyRemove = false;
            // Loop throgh the First Dimension to check if any value is there or not
            for (int myCount = 0; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
            {
                if (retVal[dimension1Pointer, myCount] != -1)
                {
                    anyRemove = true;
                    break;
                }
            }
            // If entire first Dimension for th curresponding values are null continue to check for next one untill valus are found or max size is reached
            if (anyRemove == true)
            {
                for (int myCount = dimension1Pointer; myCount < RYGridConfigManger.MAX_ROW_COUNT; myCount++)
                {
                    if (cleanArrayDimension1Pointer < rowCount)
                    {
                        // copy the to new array
                        for (int mySecondCount = 0; mySecondCount < RYGridConfigManger.MAX_COL_COUNT; mySecondCount++)
                        {
                            trimRows[cleanArrayDimension1Pointer, mySecondCount] = retVal[myCount, mySecondCount];
                        }
                        cleanArrayDimension1Pointer++;
                    }
                }
            }
            else
            {
                // Matched not found in this row continue to the next row
                dimension1Pointer++;
            }

        }
        #endregion Unwanted Empty Rows
        #region Unwanted Empty Columns

        // As of now the rows are updated let us serach for columns without value at zero indexes
        int dimension2Pointer = 0;
        int cleantArrayDimension2Pointer = 0;
        int[,] finalLayout = new int[rowCount, columnCount];

        while (dimension2Pointer < RYGridConfigManger.MAX_COL_COUNT && cleantArrayDimension2Pointer < columnCount)
        {
            bool anyValueInSideFirstDimension = false;
            //Loop through the column data if anyone is matching at a zero index
            for (int myCount = 0; myCount < rowCount; myCount++)
            {
                if (trimRows[myCount, dimension2Pointer] != -1)
                {
                    anyValueInSideFirstDimension = true;
                    break;
                }
            }

            if (anyValueInSideFirstDimension == true)
            {

                for (int myCount = dimension2Pointer; myCount < RYGridConfigManger.MAX_COL_COUNT; myCount++)
                {
                    if (cleantArrayDimension2Pointer < columnCount)
                    {
                        // copy the to new array
                        for (int mySecondCount = 0; mySecondCount < rowCount; mySecondCount++)
                        {
                            finalLayout[mySecondCount, cleantArrayDimension2Pointer] = trimRows[mySecondCount, myCount];
                        }
                        cleantArrayDimension2Pointer++;
                    }
                }
            }
            else
            {
                // Matched not found in this column continue to the next column
                dimension2Pointer++;
            }
        }
        #endregion Unwanted Empty Columns

        // Row-major flattening: index row × columnCount + column in the returned list.
        for (int Count = 0; Count < rowCount; Count++)
        {
            for (int myCount = 0; myCount < columnCount; myCount++)
            {

                if (finalLayout[Count, myCount] == -1)
                {
                    completeTrackArray.Add(0);
                }
                else
                {
                    completeTrackArray.Add(finalLayout[Count, myCount]);
                }
            }
        }

        return completeTrackArray;
    }

    /// <summary>
    /// reminder_interval, with 4 for a missing, zero or negative value.
    /// </summary>
    public int getReminderInterval()
    {
        int retVal = 4;
        if (mLevelDetails.ContainsKey("reminder_interval"))
        {
            retVal = Convert.ToInt32(mLevelDetails["reminder_interval"]);
            if (retVal <= 0)
            {
                retVal = 4;
            }
        }

        return retVal;
    }

    /// <summary>
    /// attempts_for_reminder, with 4 when missing or not positive; with DDA on, users carrying one
    /// of the five listed DDA factors get 2.
    /// </summary>
    public int getAttemptsForReminderAppearance()
    {
        int retVal = 4;
        if (mLevelDetails.ContainsKey("attempts_for_reminder"))
        {
            retVal = Convert.ToInt32(mLevelDetails["attempts_for_reminder"]);
            if (retVal <= 0)
            {
                retVal = 4;
            }
        }

        if (RYConfigManager.SharedInstance().IsEnableDDA() == true)
        {
            List<Almevia.DDAFactors> ddaConditionsList = new List<DDAFactors>(
                new Almevia.DDAFactors[] {
                    Almevia.DDAFactors.eHeavilyAddicted,
                    Almevia.DDAFactors.eFairlyAddicted,
                    Almevia.DDAFactors.eHeavySpender,
                    Almevia.DDAFactors.eMediumSpender,
                    Almevia.DDAFactors.eBoosterAccumulator
                });

            if (ddaConditionsList.Contains(RYUserConfigManager.SharedInstance().USER_DDA_FACTOR))
            {
                retVal = 2;
            }
        }
        return retVal;
    }

    /// <summary>
    /// Shows the reminder at the threshold attempt and then every interval after it: threshold 4
    /// and interval 4 give attempts 4, 8 and 12. An attempt of 0 or less never shows it.
    /// </summary>
    public bool CanShowReminderDialog(int inAttempt)
    {
        bool canShowReminderDialog = false;
        if(inAttempt > 0)
        {
            int attemptsForReminder = getAttemptsForReminderAppearance();
            int diffAttempt = inAttempt - attemptsForReminder;

            if(diffAttempt == 0)
            {
                canShowReminderDialog = true;
            }
			else if(diffAttempt > 0)
            {
                int remaindercount = getReminderInterval();

                if (diffAttempt % remaindercount == 0)
                {
                    canShowReminderDialog = true;
                }
            }
                
        }

        return canShowReminderDialog;

    }
    /// <summary>
    /// custom_easy_fall must be a stored boolean; false when missing or not a boolean.
    /// </summary>
    public bool IsCustomEasyFallLevel()
    {
        bool retVal = false;
        if (mLevelDetails.ContainsKey("custom_easy_fall"))
        {
            try
            {
                retVal = (bool)mLevelDetails["custom_easy_fall"];
            }
            catch
            {
            }
        }
        return retVal;
    }

    /// <summary>
    /// chef_upgrade_level through Convert.ToBoolean; false when missing or nothing is loaded.
    /// </summary>
    public bool IsChefUpgradeLevel()
    {
        bool retVal = false;
        string key = "chef_upgrade_level";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(key))
        {
            retVal = Convert.ToBoolean(mLevelDetails[key]);
        }
        return retVal;
    }

    /// <summary>
    /// hitpoint_reduction_percentage clamped to 0–100, so 150 becomes 100 and −5 becomes 0.
    /// </summary>
    public int GetHitPointReductionPercentage()
    {
        int retVal = 0;
        string key = "hitpoint_reduction_percentage";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(key))
        {
            retVal = Convert.ToInt32(mLevelDetails[key]);
        }

        retVal = Mathf.Clamp(retVal, 0, 100);

        return retVal;
    }

    /// <summary>
    /// desired_chef_IDs as integers in config order; empty when missing or not a list.
    /// </summary>
    public List<int> GetUpgradeCheckChefIDs()
    {
        List<int> retVal = new List<int>();

        string key = "desired_chef_IDs";
        List<object> desiredChefIds = new List<object>();

        if (mLevelDetails != null && mLevelDetails.ContainsKey(key))
        {
            desiredChefIds = mLevelDetails[key] as List<object>;
        }

        if(desiredChefIds != null)
        {
            for(int count = 0; count < desiredChefIds.Count; count++)
            {
                retVal.Add(Convert.ToInt32(desiredChefIds[count]));
            }
        }

        return retVal;
       }

    /// <summary>
    /// portal_cells_exists, which getCompleteCellLayOut checks before reading portal fields.
    /// </summary>
    public bool IsPortalCellsAvailable()
    {
        bool retVal = false;
        string key = "portal_cells_exists";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(key))
        {
            retVal = Convert.ToBoolean(mLevelDetails[key]);
        }

        return retVal;
    }

    /// <summary>
    /// long_match_hint; false when missing.
    /// </summary>
    public bool LongMatchHintRequired()
    {
        bool retVal = false;
        string key = "long_match_hint";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(key))
        {
            retVal = Convert.ToBoolean(mLevelDetails[key]);
        }

        return retVal;
    }

    /// <summary>
    /// hint_len, 10 when missing.
    /// </summary>
    public int LongMatchHintLength()
    {
        int retVal = 10;
        string key = "hint_len";
        if (mLevelDetails != null && mLevelDetails.ContainsKey(key))
        {
            retVal = Convert.ToInt32(mLevelDetails[key]);
        }
        return retVal;
    }
    #endregion

    /// <summary>
    /// When ch_callout_enabled is set, the callout fires at ch_failed_count failures and then every
    /// ch_repete_rate failures: count 3 and rate 2 give 3, 5, 7. A rate of 0 or less leaves only
    /// the first. A missing key or conversion failure gives (−1, empty string).
    /// </summary>
    public KeyValuePair<int,string> GetChefHintForGameplay()
    {
        KeyValuePair<int,string> calloutForChefId = new KeyValuePair<int,string>(-1, String.Empty);
        try
        {
            bool calloutEnabled = Convert.ToBoolean(mLevelDetails["ch_callout_enabled"]);
            if (calloutEnabled)
            {
                int numOfFailCountForCallout = Convert.ToInt32(mLevelDetails["ch_failed_count"]);
                int numOfFailCountForLevel = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
                if (numOfFailCountForLevel == numOfFailCountForCallout)
                {
                    calloutForChefId = new KeyValuePair<int, string>(Convert.ToInt32(mLevelDetails["ch_chef_id"]), Convert.ToString(mLevelDetails["ch_hint_string"]));
                }
                else if (numOfFailCountForLevel > numOfFailCountForCallout)
                {
                    int failCountDuration = Convert.ToInt32(mLevelDetails["ch_repete_rate"]);
                    if (failCountDuration > 0)
                    {
                        // Steps the callout count up by the rate until it reaches or passes the
                        // failure count; equality afterwards means this failure is one of the
                        // repeats.
                        while (numOfFailCountForLevel > numOfFailCountForCallout)
                        {
                            numOfFailCountForCallout += failCountDuration;
                        }
                    }
                    if (numOfFailCountForLevel == numOfFailCountForCallout)
                    {
                        calloutForChefId = new KeyValuePair<int, string>(Convert.ToInt32(mLevelDetails["ch_chef_id"]), Convert.ToString(mLevelDetails["ch_hint_string"]));
                    }
                }
            }

        }
        catch
        {

        }
        return calloutForChefId;
    }


    /// <summary>
    /// Collects each distinct blocker a level can show, from its initial cells, large blockers,
    /// dynamic blockers and color eaters, in that order.
    /// </summary>
    public List<Almevia.IngredientBlockers> GetBlockersWhichAreAppearInThisLevel(int level)
    {
        List<Almevia.IngredientBlockers> returnValue = new List<IngredientBlockers>();


        // Loads the level on the shared instance unconditionally, then reads the layouts through
        // this object; when this object is the shared instance, the load refreshes its own caches.
        RYGridConfigManger.Instance().updateDetails(level);

        RYCellDetails[,] cellDetails = getIntialCellLayoutForLevel(level);
        RYLargeBlockerDetails[,] largeBlockerDetails = getLargeBlockerLayoutForLevel(level);
        int rowCount = gridMaxRowCount(level);
        int colCount = gridMaxColumnCount(level);
        #region InitialCellLayout
        if (cellDetails != null)
        {
            for (int rowCounter = 0; rowCounter < rowCount; rowCounter++)
            {
                for (int colCounter = 0; colCounter < colCount; colCounter++)
                {
                    if (cellDetails[rowCounter,colCounter] != null)
                    {
                        if (cellDetails[rowCounter, colCounter].INGREDIENT_BLOCKER != IngredientBlockers.eNone)
                        {
                            if (returnValue.Contains(cellDetails[rowCounter, colCounter].INGREDIENT_BLOCKER) == false)
                            {
                                returnValue.Add(cellDetails[rowCounter, colCounter].INGREDIENT_BLOCKER);

                                // A bread toaster also brings eBread and a popcorn machine
                                // ePopCorn, added right after the machine itself.
                                if (cellDetails[rowCounter, colCounter].INGREDIENT_BLOCKER == IngredientBlockers.eBreadToaster)
                                {
                                    returnValue.Add(IngredientBlockers.eBread);
                                }

                                if (cellDetails[rowCounter, colCounter].INGREDIENT_BLOCKER == IngredientBlockers.ePopCornMachine)
                                {
                                    returnValue.Add(IngredientBlockers.ePopCorn);
                                }
                            }
                        }
                        // A blueberry-jam collectible adds eBlueberry once.
                        if(cellDetails[rowCounter, colCounter].COLLECTIBLE_ID == Almevia.Collectibles.eBlueberryJam)
                        {
                            if(returnValue.Contains(Almevia.IngredientBlockers.eBlueberry) == false)
                            {
                                returnValue.Add(Almevia.IngredientBlockers.eBlueberry);
                            }
                        }
                    }
                }
            }
        }
        #endregion 

        #region LargeBlocker
        if (largeBlockerDetails != null)
        {
            for (int rowCounter = 0; rowCounter < rowCount; rowCounter++)
            {
                for (int colCounter = 0; colCounter < colCount; colCounter++)
                {
                    if (largeBlockerDetails[rowCounter,colCounter] != null && largeBlockerDetails[rowCounter,colCounter].ID != IngredientBlockers.eNone && returnValue.Contains(largeBlockerDetails[rowCounter,colCounter].ID) == false)
                    {
                        returnValue.Add(largeBlockerDetails[rowCounter, colCounter].ID);
                    }
                }
            }
        }
        #endregion LargeBlocker

        #region DynamicBlockers
        List<object> dynamicBlockers =  RYGridConfigManger.Instance().getDynamicBlockerConfig();
        if(dynamicBlockers != null)
        {
            for (int blockerIndex = 0; blockerIndex < dynamicBlockers.Count; blockerIndex++)
            {
                List<object> individualObject = dynamicBlockers[blockerIndex] as List<object>;
                // A dynamic entry's first value is divided by 10 with integer division to give the
                // blocker value.
                Almevia.IngredientBlockers dynamicBlockerId = (Almevia.IngredientBlockers)(Convert.ToInt32(individualObject[0])/10);
                if(returnValue.Contains(dynamicBlockerId) == false)
                {
                    returnValue.Add(dynamicBlockerId);
                }
            }
            
        }
        #endregion DynamicBlockers
        #region Color Eaters
        // With ignoreMovesMade every configured color eater counts, whatever the current move.
        List<ColorEaterSpawnInfo> colorEatersToGenerate = RYGridConfigManger.Instance().getColorEatersToGenerate(true);
        if(colorEatersToGenerate != null && colorEatersToGenerate.Count > 0)
        {
            for (int colorEaterIndex = 0; colorEaterIndex < colorEatersToGenerate.Count; colorEaterIndex++)
            {
                IngredientBlockers colorEaterId = colorEatersToGenerate[colorEaterIndex].BLOCKER_ID;
                if (returnValue.Contains(colorEaterId) == false)
                {
                    returnValue.Add(colorEaterId);
                }
            }
        }
        #endregion Color Eaters
        #region Trail Eaters

        #endregion Trail Eaters
        #region Fire
        #endregion Fire

        return returnValue;
    }
}
