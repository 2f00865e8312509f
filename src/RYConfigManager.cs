/*
 * Reads the game's JSON configs and answers typed questions about them. SharedInstance creates the
 * single instance on first use, and the constructor loads game_config at once. GetFile parses each
 * file on its first request and caches the resulting dictionary in mFiles, so every later getter
 * works on that same parsed data. The typed getters read game_config keys and fall back to a
 * default when a key is absent. Enum arguments become keys through KeyFor. Edits go into the
 * cached dictionaries, and MarkChanged records the edited file so that WriteConfigFiles can save
 * only those files to persistent storage.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Holds the game's config files (named by RYConstants.kRY…), read through RYUtilities.LoadFromFile:
/// a saved copy when one exists, else the copy shipped in Resources/LocalFiles. Plain settings live
/// in game_config; every other file is kept whole and handed out or looked up by its getters.
/// Enum-keyed settings use the member name in snake case without its "e" (eLevelRangeForIapAds:
/// "level_range_for_iap_ads").
/// </summary>
public class RYConfigManager
{
	/// <summary>
	/// Set by SharedInstance on its first call and reused for the rest of the run.
	/// </summary>
	private static RYConfigManager mGlobalRef;

	/// <summary>
	/// game_config's top-level object, taken from GetFile. It is the same dictionary instance that
	/// mFiles holds under kRYConfigDetail, so an edit made through either reference is seen by
	/// both.
	/// </summary>
	private Dictionary<string, object> mGameConfig;
	/// <summary>
	/// Parsed files keyed by config name. Each file is read and parsed once, and every getter then
	/// hands out this same mutable dictionary. Changes made by callers therefore last in memory for
	/// the run, but they reach disk only if the file is also marked changed.
	/// </summary>
	private Dictionary<string, Dictionary<string, object>> mFiles = new Dictionary<string, Dictionary<string, object>>();
	/// <summary>
	/// Names of files edited since the last write, in first-edit order. MarkChanged keeps each name
	/// from appearing twice.
	/// </summary>
	private List<string> mChangedFiles = new List<string>();

	/// <summary>
	/// Private, so the only instance comes from SharedInstance. GetFile never returns null, so the
	/// plain getters can read mGameConfig without checking it.
	/// </summary>
	private RYConfigManager()
	{
		mGameConfig = GetFile(RYConstants.kRYConfigDetail);
	}

	public static RYConfigManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYConfigManager();
		}
		return mGlobalRef;
	}

	#region FILES
	/// <summary>
	/// On a cache miss, loads the file text and parses it. If the result is not a JSON object (for
	/// example empty text or a top-level array), the cast gives null and an empty dictionary is
	/// cached in its place. A missing file therefore reads as all defaults and is not retried
	/// during the run.
	/// </summary>
	private Dictionary<string, object> GetFile(string inFileName)
	{
		Dictionary<string, object> lData;
		if (!mFiles.TryGetValue(inFileName, out lData))
		{
			lData = Json.Deserialize(RYUtilities.LoadFromFile(inFileName)) as Dictionary<string, object>;
			if (lData == null)
			{
				lData = new Dictionary<string, object>();
			}
			mFiles[inFileName] = lData;
		}
		return lData;
	}

	/// <summary>
	/// Serializes each marked file's cached dictionary to UTF-8 JSON and saves it under
	/// persistentDataPath, encrypted when inEncrypt is set. The list is cleared only after the loop
	/// finishes, so a later call writes nothing until another edit is marked.
	/// </summary>
	public void WriteConfigFiles(bool inEncrypt)
	{
		foreach (string lFileName in mChangedFiles)
		{
			// The indexer finds the entry because the callers in this class mark a file only after
			// reading it through SpecialOfferDetailsBundle, which caches it in mFiles.
			byte[] lBytes = RYUtilities.GetUTF8EncodedBytes(Json.Serialize(mFiles[lFileName]));
			RYUtilities.SaveToFile(lFileName, lBytes, Application.persistentDataPath, inEncrypt);
		}
		mChangedFiles.Clear();
	}

	private void MarkChanged(string inFileName)
	{
		if (!mChangedFiles.Contains(inFileName))
		{
			mChangedFiles.Add(inFileName);
		}
	}

	/// <summary>
	/// Turns an enum member name into a config key. For example, eLevelRangeForIapAds loses its "e"
	/// because the next letter is upper case, giving LevelRangeForIapAds. An underscore then goes
	/// before each capital that follows a non-capital, giving "level_range_for_iap_ads". A value
	/// with no named member prints as digits, and digits pass through unchanged.
	/// </summary>
	private static string KeyFor(Enum inValue)
	{
		string lName = inValue.ToString();
		// The leading "e" is dropped only when the second letter is upper case, so a name such as
		// "easy" keeps it.
		if (lName.Length > 1 && lName[0] == 'e' && char.IsUpper(lName[1]))
		{
			lName = lName.Substring(1);
		}
		StringBuilder lKey = new StringBuilder();
		for (int i = 0; i < lName.Length; i++)
		{
			// Runs of capitals stay joined: "IAPPack" gives "iappack". Digits are not upper case,
			// so "Level2Up" gives "level2_up".
			if (char.IsUpper(lName[i]) && i > 0 && !char.IsUpper(lName[i - 1]))
			{
				lKey.Append('_');
			}
			lKey.Append(char.ToLowerInvariant(lName[i]));
		}
		return lKey.ToString();
	}
	#endregion

	#region VALUES
	/// <summary>
	/// Looks only at game_config's top level. An absent key yields null, and each typed getter
	/// turns null into its default.
	/// </summary>
	private object GetValue(string inKey)
	{
		object lValue;
		return mGameConfig.TryGetValue(inKey, out lValue) ? lValue : null;
	}

	/// <summary>
	/// Convert.ToInt32 accepts the integer and double values MiniJSON produces. A double is rounded
	/// to the nearest even number, so 2.5 becomes 2. A non-numeric string throws.
	/// </summary>
	private int GetInt(string inKey, int inDefault = 0)
	{
		object lValue = GetValue(inKey);
		return lValue == null ? inDefault : Convert.ToInt32(lValue);
	}

	private float GetFloat(string inKey, float inDefault = 0f)
	{
		object lValue = GetValue(inKey);
		return lValue == null ? inDefault : (float)Convert.ToDouble(lValue);
	}

	/// <summary>
	/// An absent key reads as false. Convert.ToBoolean also accepts "true" and "false" strings, and
	/// treats any non-zero number as true.
	/// </summary>
	private bool GetBool(string inKey)
	{
		object lValue = GetValue(inKey);
		return lValue != null && Convert.ToBoolean(lValue);
	}

	/// <summary>
	/// An absent key gives an empty string, never null.
	/// </summary>
	private string GetString(string inKey)
	{
		object lValue = GetValue(inKey);
		return lValue == null ? string.Empty : lValue.ToString();
	}

	/// <summary>
	/// Null when the key is absent or its value is not a JSON object, so callers must check the
	/// result.
	/// </summary>
	private Dictionary<string, object> GetDict(string inKey)
	{
		return GetValue(inKey) as Dictionary<string, object>;
	}

	/// <summary>
	/// Always returns a new list, which is empty when the key is absent or is not an array. Callers
	/// may change the list without touching the cached config, but a non-numeric element throws.
	/// </summary>
	private List<int> GetIntList(string inKey)
	{
		List<int> lResult = new List<int>();
		List<object> lList = GetValue(inKey) as List<object>;
		if (lList != null)
		{
			foreach (object lItem in lList)
			{
				lResult.Add(Convert.ToInt32(lItem));
			}
		}
		return lResult;
	}

	// Looks inSub up in the game_config section inSection.
	private object GetSubValue(string inSection, string inSub)
	{
		Dictionary<string, object> lSection = GetDict(inSection);
		object lValue = null;
		if (lSection != null)
		{
			lSection.TryGetValue(inSub, out lValue);
		}
		return lValue;
	}

	/// <summary>
	/// inDefault is used only when the section or the entry is absent. A value that is present is
	/// converted even when it is zero.
	/// </summary>
	private long GetSubNumber(string inSection, string inSub, long inDefault = 0)
	{
		object lValue = GetSubValue(inSection, inSub);
		return lValue == null ? inDefault : Convert.ToInt64(lValue);
	}

	#endregion

	#region SECTIONS
	/// <summary>
	/// These properties return the cached file dictionaries themselves, so any change made through
	/// them is shared with every other reader.
	/// </summary>
	public Dictionary<string, object> TutorialDetails { get { return GetFile(RYConstants.kRYTutorialDetails); } }
	public Dictionary<string, object> SkillDetails { get { return GetFile(RYConstants.kRYSkillDetails); } }
	public Dictionary<string, object> ChefBoxDetails { get { return GetFile(RYConstants.kRYChefBoxDetails); } }
	public Dictionary<string, object> SpecialEvent { get { return GetFile(RYConstants.kRYSpecialEvent); } }
	public Dictionary<string, object> ChefJournal { get { return GetFile(RYConstants.kRYChefJournal); } }
	public Dictionary<string, object> KITCHEN_SET { get { return GetFile(RYConstants.kRYKitchenSetDetails); } }
	public Dictionary<string, object> SpecialOfferDetailsBundle { get { return GetFile(RYConstants.kRYSpecialOfferDetailsBundle); } }

	/// <summary>
	/// Integer division groups the numbered level files KRYLevelRange levels apiece. If the range
	/// were 50, level 50 gives 49/50+1 = 1, and level 51 gives 50/50+1 = 2. Level 0 gives -1/50+1 =
	/// 1, because C# division truncates toward zero.
	/// </summary>
	public Dictionary<string, object> GetLevelDetailFileForLevel(int inLevel)
	{
		if (inLevel > RYConstants.kRYSpecialEventLevelStartNumber)
		{
			return SpecialEventLevels();
		}
		int lFileIndex = (inLevel - 1) / RYConstants.KRYLevelRange + 1;
		return GetFile(string.Format(RYConstants.kRYLevelDetails, lFileIndex));
	}

	/// <summary>
	/// The special event's levels, numbered on from kRYSpecialEventLevelStartNumber across its stages: each is the
	/// shipped level its stage entry names ("level").
	/// </summary>
	private Dictionary<string, object> SpecialEventLevels()
	{
		// Built anew on every call and never stored in mFiles, so each event-level lookup walks
		// all stages again.
		Dictionary<string, object> lLevels = new Dictionary<string, object>();
		int lNumber = RYConstants.kRYSpecialEventLevelStartNumber;
		// Each stage must be an object with a "levels" list. A missing "stage" or "levels" key
		// throws KeyNotFoundException.
		foreach (object lStage in SpecialEvent["stage"] as List<object>)
		{
			foreach (object lLevel in (lStage as Dictionary<string, object>)["levels"] as List<object>)
			{
				int lShipped = Convert.ToInt32((lLevel as Dictionary<string, object>)["level"]);
				// The counter is incremented before use. With start S, a first stage of two levels
				// gives level_S+1 and level_S+2, and the next stage continues at S+3. The stored
				// value is the shipped level's own object, not a copy.
				lLevels["level_" + (++lNumber)] = GetLevelDetailFileForLevel(lShipped)["level_" + lShipped];
			}
		}
		return lLevels;
	}

	/// <summary>
	/// Counts up from level 1 until the first missing "level_N" key, loading each numbered file on
	/// the way. A gap hides every level after it, and a missing level_1 gives 0.
	/// </summary>
	public int TotalLevelsInConfig()
	{
		int lCount = 0;
		while (GetLevelDetailFileForLevel(lCount + 1).ContainsKey("level_" + (lCount + 1)))
		{
			lCount++;
		}
		return lCount;
	}

	public int getTotalLevelCount()
	{
		// C# evaluates the default argument before GetInt runs, so TotalLevelsInConfig scans all
		// the level files even when total_level_count is present.
		return GetInt("total_level_count", TotalLevelsInConfig());
	}

	/// <summary>
	/// Looks through every screen's tutorials for one whose level-number field equals inLevel.
	/// Screens and entries that are not objects are skipped.
	/// </summary>
	public bool LevelHasTutorial(int inLevel)
	{
		foreach (KeyValuePair<string, object> lScreen in TutorialDetails)
		{
			Dictionary<string, object> lTutorials = lScreen.Value as Dictionary<string, object>;
			if (lTutorials == null)
			{
				continue;
			}
			foreach (KeyValuePair<string, object> lTut in lTutorials)
			{
				Dictionary<string, object> lTutData = lTut.Value as Dictionary<string, object>;
				if (lTutData != null && lTutData.ContainsKey(RYConstants.kRYTutLvlNo) && Convert.ToInt32(lTutData[RYConstants.kRYTutLvlNo]) == inLevel)
				{
					return true;
				}
			}
		}
		return false;
	}

	public List<string> GetLoadTexts()
	{
		List<string> lTexts = new List<string>();
		List<object> lList = GetValue("load_texts") as List<object>;
		if (lList != null)
		{
			foreach (object lText in lList)
			{
				lTexts.Add(lText.ToString());
			}
		}
		return lTexts;
	}

	/// <summary>
	/// Tries the clip's numeric value as a key before its member name: a clip with value 3 is
	/// looked up as "3" first. Returns full volume (1) when neither key is present.
	/// </summary>
	public float getVolumeFromConfig(AudioClips inAudioClip)
	{
		Dictionary<string, object> lSounds = GetFile(RYConstants.kRYSoundConfig);
		object lVolume;
		if (lSounds.TryGetValue(((int)inAudioClip).ToString(), out lVolume) || lSounds.TryGetValue(inAudioClip.ToString(), out lVolume))
		{
			return (float)Convert.ToDouble(lVolume);
		}
		return 1f;
	}

	public object GetAdsDisplayDetails(AdsDisplayInfo inInfo)
	{
		object lValue;
		// The key comes from KeyFor, unlike the sound file, which uses raw numbers and names. The
		// result is null when the key is absent.
		GetFile(RYConstants.kRYAdsDisplayDetails).TryGetValue(KeyFor(inInfo), out lValue);
		return lValue;
	}

	public int GetAdsRequiredLevel(AdsType inType)
	{
		// An ad type that is not listed requires level int.MaxValue.
		return (int)GetSubNumber("ads_required_level", KeyFor(inType), int.MaxValue);
	}

	public object GetRecipesBundleDetails(RecipeType inRecipe, RecipeBundleDetails inParam)
	{
		return GetBundleDetail(RYConstants.kRYRecipesBundleDetails, (int)inRecipe, inParam);
	}

	// grid_asset_info lists blockers by their id and other grid bundles by bundle type (201 up).
	public object GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType inBundle, RecipeBundleDetails inParam)
	{
		return GetBundleDetail(RYConstants.kRYGridBundleDetails, (int)inBundle, inParam);
	}

	public object GetIngredientBlockerBundleDetails(IngredientBlockers inBlocker, RecipeBundleDetails inParam)
	{
		return GetBundleDetail(RYConstants.kRYGridBundleDetails, (int)inBlocker, inParam);
	}

	/// <summary>
	/// Finds the entry by its numeric id as a string, then reads the field KeyFor derives from
	/// inParam. Defaults apply only when the entry or the field is absent.
	/// </summary>
	private object GetBundleDetail(string inFile, int inId, RecipeBundleDetails inParam)
	{
		Dictionary<string, object> lEntry = GetFile(inFile).ContainsKey(inId.ToString()) ? GetFile(inFile)[inId.ToString()] as Dictionary<string, object> : null;
		string lKey = KeyFor(inParam);
		if (lEntry != null && lEntry.ContainsKey(lKey))
		{
			return lEntry[lKey];
		}
		// Not listed: the assets ship with the game (no bundle, version 0, no link).
		if (inParam == RecipeBundleDetails.eBundle)
		{
			return false;
		}
		// Any other parameter gives a boxed int 0. The object cast lets the conditional mix a
		// string and an int, so callers receive a bool, string or int depending on inParam and
		// must cast to match.
		return inParam == RecipeBundleDetails.eLink ? (object)string.Empty : 0;
	}

	public Dictionary<string, object> GetAssetBundleData()
	{
		Dictionary<string, object> lData = GetDict("asset_bundle_data");
		// Never returns null, so callers can enumerate the result directly.
		return lData ?? new Dictionary<string, object>();
	}

	public List<RecipeType> GetUnAvailableRecipes(int inMinLevel, int inMaxLevel)
	{
		List<RecipeType> lResult = new List<RecipeType>();
		foreach (int lId in GetIdsIntroducedBetween("recipes_unlock_level", inMinLevel, inMaxLevel))
		{
			lResult.Add((RecipeType)lId);
		}
		return lResult;
	}

	public List<IngredientBlockers> GetUnAvailableBlockers(int inMinLevel, int inMaxLevel)
	{
		List<IngredientBlockers> lResult = new List<IngredientBlockers>();
		foreach (int lId in GetIdsIntroducedBetween("blockers_unlock_level", inMinLevel, inMaxLevel))
		{
			lResult.Add((IngredientBlockers)lId);
		}
		return lResult;
	}

	// Ids (keys of a game_config section mapping id to first level) first met within the range.
	private List<int> GetIdsIntroducedBetween(string inSection, int inMinLevel, int inMaxLevel)
	{
		// Both ends of the range are inclusive. For example, the section {"5": 10, "7": 25} with
		// range 10 to 20 yields [5]. Keys must be numeric strings, and the order of the result
		// follows the dictionary's enumeration.
		List<int> lIds = new List<int>();
		Dictionary<string, object> lSection = GetDict(inSection);
		if (lSection != null)
		{
			foreach (KeyValuePair<string, object> lPair in lSection)
			{
				int lLevel = Convert.ToInt32(lPair.Value);
				if (lLevel >= inMinLevel && lLevel <= inMaxLevel)
				{
					lIds.Add(Convert.ToInt32(lPair.Key));
				}
			}
		}
		return lIds;
	}
	#endregion

	#region SPECIAL OFFERS
	/// <summary>
	/// Adds or replaces each offer by key in the cached bundle, then writes at once.
	/// WriteConfigFiles saves every file marked so far, not only this one.
	/// </summary>
	public void updateSpecialOfferDetailsBundle(List<KeyValuePair<string, object>> inNewData)
	{
		foreach (KeyValuePair<string, object> lOffer in inNewData)
		{
			SpecialOfferDetailsBundle[lOffer.Key] = lOffer.Value;
		}
		MarkChanged(RYConstants.kRYSpecialOfferDetailsBundle);
		WriteConfigFiles(true);
	}

	public void UpdateDataBundleFromRobinHood(KeyValuePair<string, object> inNewData)
	{
		// Same as updateSpecialOfferDetailsBundle, but for a single entry.
		SpecialOfferDetailsBundle[inNewData.Key] = inNewData.Value;
		MarkChanged(RYConstants.kRYSpecialOfferDetailsBundle);
		WriteConfigFiles(true);
	}

	public void RemoveSpecialOfferBundleFor(List<string> inKeys)
	{
		foreach (string lKey in inKeys)
		{
			// Removing a key that is absent changes nothing, but the file is still marked and
			// written.
			SpecialOfferDetailsBundle.Remove(lKey);
		}
		MarkChanged(RYConstants.kRYSpecialOfferDetailsBundle);
		WriteConfigFiles(true);
	}
	#endregion

	#region LIVES AND CURRENCY
	public int getMaxHeartsCount() { return GetInt("max_hearts_count"); }
	public int getRefillMinutesForEachHeart() { return GetInt("refill_minutes_for_each_heart"); }

	public long GetCurrencyDefault(CurrencyType inType)
	{
		return GetSubNumber("currency_default", KeyFor(inType));
	}

	public long GetDefaultVirtualItem(VirtualPurchaseItems inType)
	{
		return GetSubNumber("virtual_item_default", KeyFor(inType));
	}

	public int GetInGameBoosterThresholdCount(VirtualPurchaseItems inType)
	{
		return (int)GetSubNumber("ingame_booster_threshold", KeyFor(inType));
	}

	// The store packs of a currency in iap_details: each with its "product_id", the "count" it credits and its "price".
	public List<object> GetIAPPacks(CurrencyType inType)
	{
		// When present, the returned list is the cached file's own list, so changes to it persist
		// in memory. Otherwise a new empty list is returned.
		object lPacks;
		GetFile(RYConstants.kRYIAPDetails).TryGetValue(KeyFor(inType), out lPacks);
		return lPacks as List<object> ?? new List<object>();
	}

	public int GetChefboxCost(ChefBoxes inBox)
	{
		return (int)GetSubNumber("chefbox_cost", KeyFor(inBox));
	}

	public object GetIngredientsForSpinWheel(SpinWheelConfig inParam)
	{
		return GetSubValue("spin_wheel", KeyFor(inParam));
	}

	public int GetMaxUpgradeLevelByEvolveLevel(int inEvolveLevel)
	{
		List<int> lLevels = GetIntList("max_upgrade_level_by_evolve_level");
		// Indexes the list by evolve level. For [10, 20, 30], evolve level 1 gives 20. A negative
		// level, a level past the end or an empty list falls back to kRYChefMaxUpgradeLevel.
		return inEvolveLevel >= 0 && inEvolveLevel < lLevels.Count ? lLevels[inEvolveLevel] : RYConstants.kRYChefMaxUpgradeLevel;
	}

	public int GetChefUpgradeIngameButtonLevel() { return GetInt("chef_upgrade_ingame_button_level"); }
	public int GetFbLoginReward() { return GetInt("fb_login_reward"); }
	public int GetFbShareReward() { return GetInt("fb_share_reward"); }
	public int GetFbLevelMapLoginstartLevel() { return GetInt("fb_levelmap_login_start_level"); }
	public int getLevelSkipAmount() { return GetInt("level_skip_amount"); }
	public float GetDailyLoginAutoCollectTime() { return GetFloat("daily_login_auto_collect_time"); }
	#endregion

	#region LEVELS
	public int getMaxAttemptsForLevel(int inLevel, bool inWithDDAOffset)
	{
		// The level file's max_attempts; with inWithDDAOffset the player's DDA offset is added.
		Dictionary<string, object> lLevel = GetLevelDetailFileForLevel(inLevel).ContainsKey("level_" + inLevel) ? GetLevelDetailFileForLevel(inLevel)["level_" + inLevel] as Dictionary<string, object> : null;
		// A level that is not listed, or that lacks max_attempts, starts from 0.
		int lMax = lLevel != null && lLevel.ContainsKey("max_attempts") ? Convert.ToInt32(lLevel["max_attempts"]) : 0;
		if (inWithDDAOffset)
		{
			// The player's DDA offset can be negative, and the result is floored at 0: a base of 5
			// with an offset of -7 gives 0.
			lMax = Math.Max(0, lMax + RYUserConfigManager.SharedInstance().getDDAOffsetForMaxAttempts(inLevel));
		}
		return lMax;
	}

	public object getDifficultyStepForLevelFromConfig(int inLevel)
	{
		List<int> lSteps = GetIntList("difficulty_steps");
		// The list is 1-based: level 1 reads the first element. Levels outside the list give a
		// boxed 0.
		return inLevel >= 1 && inLevel <= lSteps.Count ? lSteps[inLevel - 1] : 0;
	}

	public List<object> getDefaultOutOfMovesConfig()
	{
		return GetValue("out_of_moves_config") as List<object> ?? new List<object>();
	}

	public float getPercentageOfClosenessToFinalDistribution(PlayerCategoryType inCategory, int inCurrentAttempt, int inMaxAttempt)
	{
		// Normal players, levels with no attempt limit, and attempts at or beyond twice the
		// maximum all get 100.
		if (inCategory == PlayerCategoryType.Normal || inMaxAttempt <= 0 || inCurrentAttempt >= 2 * inMaxAttempt)
		{
			return 100f;
		}
		float lStart = GetFloat("closeness_start_percentage", 100f);
		// Rises linearly from closeness_start_percentage at attempt 0 to 100 at twice the maximum.
		// With a start of 40, attempt 3 and a maximum of 5: 40 + 60*3/10 = 58. An absent start key
		// gives 100 throughout.
		return Mathf.Clamp(lStart + (100f - lStart) * inCurrentAttempt / (2f * inMaxAttempt), 0f, 100f);
	}

	public int getLoadingDelay(HintStatus inHintStatus, bool inFromTryAgain)
	{
		int lDelay = inHintStatus == HintStatus.eNoHint ? GetInt("loading_delay_no_hint") : GetInt("loading_delay_hint");
		// A retry halves the delay by integer division, so 5 becomes 2.
		return inFromTryAgain ? lDelay / 2 : lDelay;
	}

	public List<int> getThemeDisplayOrder() { return GetIntList("theme_display_order"); }
	public List<int> getCitiesDisplayOrder() { return GetIntList("cities_display_order"); }
	public List<int> comboMultiplierLengths() { return GetIntList("combo_multiplier_lengths"); }

	public string getCityMessage(int inCity)
	{
		object lMessage = GetSubValue("city_messages", inCity.ToString());
		return lMessage == null ? string.Empty : lMessage.ToString();
	}

	public bool IsNewDistributionAlgoEnabled() { return GetBool("new_distribution_algo_enabled"); }
	public int MovesIntervalForEncouragement() { return GetInt("moves_interval_for_encouragement"); }
	public int GetNumberOfMovesToShowBoosterHighLight() { return GetInt("moves_to_show_booster_highlight"); }
	public int GetMaximumMatchCountToShowBoosterHighLight() { return GetInt("max_match_count_to_show_booster_highlight"); }
	public int GetMaximumMatchLengthToShowBoosterHighLight() { return GetInt("max_match_length_to_show_booster_highlight"); }
	public List<object> GetPooledHintIds() { return GetValue("pooled_hint_ids") as List<object> ?? new List<object>(); }
	public int FailedAttemptsForSkipLevelOption() { return GetInt("failed_attempts_for_skip_level"); }
	public bool checkSkipButtonRequired() { return GetBool("skip_button_required"); }
	public int getSkipButtonRequiredLevel() { return GetInt("skip_button_required_level"); }
	#endregion

	#region CALLOUTS
	public bool CheckIfCalloutFeatureEnabled() { return GetBool("callout_enabled"); }

	private Dictionary<string, object> GetCallout(int inLevel)
	{
		// Null when the callouts section is absent, or when the level's entry is absent or not an
		// object. Every callout getter below treats null as no callout.
		return GetSubValue("callouts", inLevel.ToString()) as Dictionary<string, object>;
	}

	public bool CheckCalloutEnabledForLevel(int inLevel) { return GetCallout(inLevel) != null; }

	public bool CheckForCalloutRepetition(int inLevel)
	{
		Dictionary<string, object> lCallout = GetCallout(inLevel);
		return lCallout != null && lCallout.ContainsKey("repeat") && Convert.ToBoolean(lCallout["repeat"]);
	}

	public int GetFeatureForCallout(int inLevel)
	{
		Dictionary<string, object> lCallout = GetCallout(inLevel);
		// -1 marks no feature, as it does for the chef id below.
		return lCallout != null && lCallout.ContainsKey("feature") ? Convert.ToInt32(lCallout["feature"]) : -1;
	}

	public string GetFeatureCalloutString(int inLevel)
	{
		Dictionary<string, object> lCallout = GetCallout(inLevel);
		return lCallout != null && lCallout.ContainsKey("text") ? lCallout["text"].ToString() : string.Empty;
	}

	public int GetChefIdForCalloutDisplay(int inLevel)
	{
		Dictionary<string, object> lCallout = GetCallout(inLevel);
		return lCallout != null && lCallout.ContainsKey("chef_id") ? Convert.ToInt32(lCallout["chef_id"]) : -1;
	}
	#endregion

	#region FEATURES
	public bool checkForOnlineSupport() { return GetBool("online_support"); }
	public bool IsJournalEnabled() { return GetBool("journal_enabled"); }
	public bool IsSharingEnabled() { return GetBool("sharing_enabled"); }
	public bool checkIfLeaderBoardButtonRequired() { return GetBool("leaderboard_button_required"); }
	/// <summary>
	/// Both the flag and the start level must pass. An absent start level reads as 0, so any level
	/// passes once the flag is on.
	/// </summary>
	public bool canShowLeaderBoard(int inLevel) { return checkIfLeaderBoardButtonRequired() && inLevel >= GetInt("leaderboard_start_level"); }
	public bool checkReferFriendFeatureRequired() { return GetBool("refer_friend_required"); }
	public int getLevelForWhichReferFriendFeatureRequired() { return GetInt("refer_friend_level"); }
	public bool isNewGameAlertShow() { return GetBool("new_game_alert_show"); }
	public int getLevelForNewGameAlert() { return GetInt("new_game_alert_level"); }
	public int getRateUsStartLevel() { return GetInt("rate_us_start_level"); }
	public int getRateUsInterval() { return GetInt("rate_us_interval"); }
	public int getRateUsRewardCount() { return GetInt("rate_us_reward_count"); }
	public int getPushStartLevel() { return GetInt("push_start_level"); }
	public int getPushInterval() { return GetInt("push_interval"); }
	public int getPushUIRepeatTime() { return GetInt("push_ui_repeat_time"); }
	public bool CanShowMoreGamesInSetting() { return GetBool("more_games_in_settings"); }
	public string GetMoreGamesImageLink() { return GetString("more_games_image_link"); }
	public string GetMoreGamesReDirectLink() { return GetString("more_games_redirect_link"); }
	public bool CanShowSubscriptionIconInLevelMap() { return GetBool("subscription_icon_in_levelmap"); }
	public bool CanAllowSubscriptionIconInSettings() { return GetBool("subscription_icon_in_settings"); }
	public string GetSubUserTermsURL() { return GetString("sub_terms_url"); }
	public string GetSubPrivacypolicyURL() { return GetString("sub_privacy_policy_url"); }
	public Dictionary<string, object> GetFbPageUrl() { return GetDict("fb_page"); }
	public Dictionary<string, object> GetYoutubePageUrl() { return GetDict("youtube_page"); }
	public Dictionary<string, object> GetTwitterPageUrl() { return GetDict("twitter_page"); }
	public Dictionary<string, object> GetInstagramPageUrl() { return GetDict("instagram_page"); }

	public bool IsAboveLevelThreshHold()
	{
		// Compares the number of the player's level-progress entries with level_threshold. An
		// absent threshold reads as 0, which always passes.
		return RYUserConfigManager.SharedInstance().LevelProgress.Count >= GetInt("level_threshold");
	}
	#endregion

	#region SPECIAL EVENT
	public bool checkSpecialFeatureRequired() { return GetBool("special_event_required"); }
	public bool IsSpecialEventFeatureEnabled() { return GetBool("special_event_enabled"); }
	public int getSpecialEventButtonOnLevel() { return GetInt("special_event_button_level"); }
	public string getSpecialEventAssetBundleURL() { return GetString("special_event_asset_bundle_url"); }
	public int getSpecialEventTimerDurations() { return GetInt("special_event_timer_duration"); }

	public DateTime GetSpecialEventEndDate()
	{
		string lDate = GetString("special_event_end_date");
		// An absent or empty value gives DateTime.MinValue. Other strings are parsed with the
		// current culture, and an unparseable string throws.
		return string.IsNullOrEmpty(lDate) ? DateTime.MinValue : Convert.ToDateTime(lDate);
	}
	#endregion

	#region NOTIFICATIONS
	public int GetAfterMinNotificationTime() { return GetInt("after_min_notification_time"); }
	public int GetSpecialEventLastNHoursNotificationTime() { return GetInt("special_event_last_hours_notification_time"); }
	public int GetSpecialOfferLastNHoursNotificationTime() { return GetInt("special_offer_last_hours_notification_time"); }
	public int GetTimeOffsetForYellowLabeledNotifications() { return GetInt("yellow_notification_offset"); }
	public int GetTimeOffsetForBlueLabeledNotifications() { return GetInt("blue_notification_offset"); }

	public int GetDailyLimitTrackerForPushNotification(MessageID inZone)
	{
		return (int)GetSubNumber("push_daily_limit", KeyFor(inZone));
	}
	#endregion

	#region DDA
	public bool IsEnableDDA() { return GetBool("dda_enabled"); }
	public bool IsEnableChurning() { return GetBool("churning_enabled"); }
	public bool IsEnablePlayerSkill() { return GetBool("player_skill_enabled"); }
	public bool IsEnableAddiction() { return GetBool("addiction_enabled"); }
	public bool IsEnableSpending() { return GetBool("spending_enabled"); }
	public bool IsEnableBoosterAccumulator() { return GetBool("booster_accumulator_enabled"); }
	public bool IsEnableInAppPurchaseEffect() { return GetBool("inapp_purchase_effect_enabled"); }

	public bool IsEnableDDAImpact(int inLevel)
	{
		// Every level counts for DDA unless it appears in dda_excluded_levels. An absent list
		// excludes no level.
		return !GetIntList("dda_excluded_levels").Contains(inLevel);
	}

	public List<int> DDAPriorityList() { return GetIntList("dda_priority_list"); }
	public int minimumDaysToConsiderForChurning() { return GetInt("churning_minimum_days"); }
	public int LevelsToConsiderForPlayerSkill() { return GetInt("player_skill_levels"); }
	public float getPerformancePercentageLow() { return GetFloat("performance_percentage_low"); }
	public float getPerformancePercentageHigh() { return GetFloat("performance_percentage_high"); }
	public int MinimumReturnTime() { return GetInt("minimum_return_time"); }
	public int ThresholdForHeavilyAddicted() { return GetInt("threshold_heavily_addicted"); }
	public int ThresholdForFairlyAddicted() { return GetInt("threshold_fairly_addicted"); }
	public int BlockerLevelMultiplier() { return GetInt("blocker_level_multiplier"); }
	public int BuildUpLevelMultiplier() { return GetInt("buildup_level_multiplier"); }
	public int SimpleLevelMultiplier() { return GetInt("simple_level_multiplier"); }
	public float NoMoreLivesMultiplier() { return GetFloat("no_more_lives_multiplier"); }
	public int NoMoreLivesCost() { return GetInt("no_more_lives_cost"); }
	public float SpecialChefUnlockMultiplier() { return GetFloat("special_chef_unlock_multiplier"); }
	public float SpendingPercentageHeavy() { return GetFloat("spending_percentage_heavy"); }
	public float SpendingPercentageMedium() { return GetFloat("spending_percentage_medium"); }
	public float SpendingPercentageLow() { return GetFloat("spending_percentage_low"); }

	private Dictionary<string, object> GetDDAFactor(DDAFactors inFactor)
	{
		// Returns the per-factor object from dda_factors. The three getters below read "levels",
		// "easy" and "steps" from it and give 0 or false when the object or field is absent.
		return GetSubValue("dda_factors", KeyFor(inFactor)) as Dictionary<string, object>;
	}

	public int LevelsToAffectDDA(DDAFactors inFactor)
	{
		Dictionary<string, object> lFactor = GetDDAFactor(inFactor);
		return lFactor != null && lFactor.ContainsKey("levels") ? Convert.ToInt32(lFactor["levels"]) : 0;
	}

	public bool MakeLevelEasy(DDAFactors inFactor)
	{
		Dictionary<string, object> lFactor = GetDDAFactor(inFactor);
		return lFactor != null && lFactor.ContainsKey("easy") && Convert.ToBoolean(lFactor["easy"]);
	}

	public int GetDifficultyChangeSteps(DDAFactors inFactor)
	{
		Dictionary<string, object> lFactor = GetDDAFactor(inFactor);
		return lFactor != null && lFactor.ContainsKey("steps") ? Convert.ToInt32(lFactor["steps"]) : 0;
	}
	#endregion
}
