using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads chef_details (chefs keyed by chef id; "upgrade_levels" keyed by evolve level, each a list
/// indexed by upgrade level) and chef_boosters (keyed by the booster's integer value).
/// </summary>
public class RYChefDetailManager
{
	// The booster each chef data value (booster_type 0 to 12) stands for, as RYChefAnimation reads it.
	static readonly IngredientBoosters[] kChefBoosters = { IngredientBoosters.eNone, IngredientBoosters.eHorizontalBooster, IngredientBoosters.eVerticalBooster,
		IngredientBoosters.eConverterBooster, IngredientBoosters.e3MovesBooster, IngredientBoosters.eBomberBooster, IngredientBoosters.eCrossBlaster,
		IngredientBoosters.eMultipleIngredientConverter, IngredientBoosters.ePestBuster, IngredientBoosters.eExtraMatchBooster,
		IngredientBoosters.eIngredientRotator, IngredientBoosters.eDiagonalBooster, IngredientBoosters.eMagicalHatBooster };
	private static RYChefDetailManager mGlobalRef;
	private Dictionary<string, object> mChefDetails;
	private Dictionary<string, object> mBoosterDetails;

	private RYChefDetailManager()
	{
		mChefDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYChefDetails)) as Dictionary<string, object>;
		mBoosterDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYChefBoosterDetails)) as Dictionary<string, object>;
	}

	public static RYChefDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYChefDetailManager();
		}
		return mGlobalRef;
	}

	string GetKeyFromParam(ChefParam inParam)
	{
		string strKey = null;
		switch (inParam)
		{
		case ChefParam.eChefID:
			strKey = RYConstants.kRYChefID;
			break;
		case ChefParam.eChefName:
			strKey = RYConstants.kRYChefName;
			break;
		case ChefParam.eChefDesc:
			strKey = "desc";
			break;
		case ChefParam.eIngredientType:
			strKey = RYConstants.kRYChefIngredient;
			break;
		case ChefParam.eChefUnlockLevel:
			strKey = RYConstants.kRYChefUnlockLevel;
			break;
		case ChefParam.eChefCurrencyValue:
			strKey = RYConstants.kRYChefCurrencyCount;
			break;
		case ChefParam.eBoosterType:
			strKey = RYConstants.kRYChefBoosterType;
			break;
		case ChefParam.eBoosterRange:
			strKey = RYConstants.kRYChefBoosterRange;
			break;
		case ChefParam.eBoosterTriggerCount:
			strKey = RYConstants.kRYChefBoosterTriggerCount;
			break;
		case ChefParam.eChefHitPoint:
			strKey = RYConstants.kRYChefHitPoint;
			break;
		case ChefParam.eChefPurchaseLevel:
			strKey = "purchase_level";
			break;
		case ChefParam.ePurchaseCost:
			strKey = "purchase_cost";
			break;
		case ChefParam.eChefSpecialType:
			strKey = "special_type";
			break;
		}
		return strKey;
	}

	Dictionary<string, object> GetChef(int inChefId)
	{
		string lKey = inChefId.ToString();
		return (mChefDetails != null && mChefDetails.ContainsKey(lKey)) ? mChefDetails[lKey] as Dictionary<string, object> : null;
	}

	/// <summary>
	/// Returns null when the chef or the key is absent.
	/// </summary>
	public object GetChefDataFromParam(int inChefId, ChefParam inParam)
	{
		Dictionary<string, object> lChef = GetChef(inChefId);
		string lKey = GetKeyFromParam(inParam);
		return (lChef != null && lKey != null && lChef.ContainsKey(lKey)) ? lChef[lKey] : null;
	}

	List<object> GetUpgrades(int inChefId, int inEvolveLevel)
	{
		Dictionary<string, object> lChef = GetChef(inChefId);
		Dictionary<string, object> lEvolves = (lChef != null && lChef.ContainsKey(RYConstants.kRYChefUpgradeDetails)) ? lChef[RYConstants.kRYChefUpgradeDetails] as Dictionary<string, object> : null;
		string lKey = inEvolveLevel.ToString();
		return (lEvolves != null && lEvolves.ContainsKey(lKey)) ? lEvolves[lKey] as List<object> : null;
	}

	/// <summary>
	/// The value of a parameter at an upgrade and evolve level; the chef's own value when that
	/// upgrade does not set it, 0 when neither does.
	/// </summary>
	public int GetChefUpgradeData(int inChefId, ChefParam inParam, int inUpgradeLevel, int inEvolveLevel)
	{
		List<object> lUpgrades = GetUpgrades(inChefId, inEvolveLevel);
		string lKey = GetKeyFromParam(inParam);
		Dictionary<string, object> lUpgrade = (lUpgrades != null && inUpgradeLevel >= 0 && inUpgradeLevel < lUpgrades.Count) ? lUpgrades[inUpgradeLevel] as Dictionary<string, object> : null;
		object lValue = (lUpgrade != null && lUpgrade.ContainsKey(lKey)) ? lUpgrade[lKey] : GetChefDataFromParam(inChefId, inParam);
		return lValue == null ? 0 : Convert.ToInt32(lValue);
	}

	/// <summary>
	/// The level from which the upgrade can be bought; int.MaxValue when there is no such upgrade.
	/// </summary>
	public int GetChefUpgradeAvailableLevel(int inChefId, int inUpgradeLevel, int inEvolveLevel)
	{
		List<object> lUpgrades = GetUpgrades(inChefId, inEvolveLevel);
		Dictionary<string, object> lUpgrade = (lUpgrades != null && inUpgradeLevel >= 0 && inUpgradeLevel < lUpgrades.Count) ? lUpgrades[inUpgradeLevel] as Dictionary<string, object> : null;
		return (lUpgrade != null && lUpgrade.ContainsKey(RYConstants.kRYChefUnlockLevel)) ? Convert.ToInt32(lUpgrade[RYConstants.kRYChefUnlockLevel]) : int.MaxValue;
	}

	public int GetExpectedEvolveLevelForChefAtLevel(int inChefId, int inLevel)
	{
		int lEvolve = 1;
		for (int e = 2; e <= RYConstants.kRYChefMaxEvolveLevel; e++)
		{
			if (GetChefUpgradeAvailableLevel(inChefId, 0, e) <= inLevel)
			{
				lEvolve = e;
			}
		}
		return lEvolve;
	}

	public int GetExpectedUpgradeLevelForChefAtLevel(int inChefId, int inLevel)
	{
		int lEvolve = GetExpectedEvolveLevelForChefAtLevel(inChefId, inLevel);
		int lUpgrade = 0;
		List<object> lUpgrades = GetUpgrades(inChefId, lEvolve);
		for (int u = 1; lUpgrades != null && u < lUpgrades.Count; u++)
		{
			if (GetChefUpgradeAvailableLevel(inChefId, u, lEvolve) <= inLevel)
			{
				lUpgrade = u;
			}
		}
		return lUpgrade;
	}

	public List<int> GetAllChefIds()
	{
		List<int> lIds = new List<int>();
		if (mChefDetails != null)
		{
			foreach (KeyValuePair<string, object> lPair in mChefDetails)
			{
				lIds.Add(Convert.ToInt32(lPair.Key));
			}
		}
		return lIds;
	}

	int GetUnlockLevel(int inChefId)
	{
		object lLevel = GetChefDataFromParam(inChefId, ChefParam.eChefUnlockLevel);
		return lLevel == null ? int.MaxValue : Convert.ToInt32(lLevel);
	}

	bool IsSpecialChef(int inChefId)
	{
		object lType = GetChefDataFromParam(inChefId, ChefParam.eChefSpecialType);
		return lType != null && (ChefSpecialType)Convert.ToInt32(lType) == ChefSpecialType.eSpecial;
	}

	/// <summary>
	/// Special chefs are unlocked by purchase; the others once the player reaches their level.
	/// </summary>
	public bool IsCharacterUnlocked(int inChefId)
	{
		if (IsSpecialChef(inChefId))
		{
			return RYUserConfigManager.SharedInstance().IsChefPurchased(inChefId);
		}
		return GetUnlockLevel(inChefId) <= RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
	}

	/// <summary>
	/// A chef is introduced on the map once unlocked, unless it is there from the first level.
	/// </summary>
	public bool CanDisplayChef(int inChefId)
	{
		return IsCharacterUnlocked(inChefId) && GetUnlockLevel(inChefId) > 1;
	}

	public List<int> GetUnlcokedChefsTillLevel(int inLevel)
	{
		List<int> lChefs = new List<int>();
		foreach (int lChefId in GetAllChefIds())
		{
			if (!IsSpecialChef(lChefId) && GetUnlockLevel(lChefId) <= inLevel)
			{
				lChefs.Add(lChefId);
			}
		}
		lChefs.Sort((a, b) => GetUnlockLevel(a).CompareTo(GetUnlockLevel(b)));
		return lChefs;
	}

	/// <summary>
	/// The chef first unlocked at this level, or -1.
	/// </summary>
	public int GetUnlcokedChefUnlockedAtLevel(int inLevel)
	{
		foreach (int lChefId in GetAllChefIds())
		{
			if (!IsSpecialChef(lChefId) && GetUnlockLevel(lChefId) == inLevel)
			{
				return lChefId;
			}
		}
		return -1;
	}

	/// <summary>
	/// On a hit-point level, the first chef of the level that is below its expected upgrade.
	/// </summary>
	public int GetChefForAutoUpgradeForLevelHitPoint(int inLevel)
	{
		foreach (int lChefId in RYGamePlayer.SharedInstance().CurrentChefList)
		{
			if (!RYUserConfigManager.SharedInstance().ISChefUpgradeAsExpected(lChefId, inLevel))
			{
				return lChefId;
			}
		}
		return (int)ChefType.eNone;
	}

	/// <summary>
	/// The booster range of the level's chef that serves this ingredient with this booster; 0 when
	/// there is none.
	/// </summary>
	public int GetChefBoosterRangeByIngredientType(IngredientBoosters inBooster, IngredientsType inIngredient)
	{
		foreach (int lChefId in RYGamePlayer.SharedInstance().CurrentChefList)
		{
			object lIngredient = GetChefDataFromParam(lChefId, ChefParam.eIngredientType);
			object lBooster = GetChefDataFromParam(lChefId, ChefParam.eBoosterType);
			int lBoosterValue = lBooster != null ? Convert.ToInt32(lBooster) : -1;
			if (lIngredient != null && lBoosterValue >= 0 && lBoosterValue < kChefBoosters.Length && Convert.ToInt32(lIngredient) == (int)inIngredient && kChefBoosters[lBoosterValue] == inBooster)
			{
				ChefType lChef = (ChefType)lChefId;
				int lUpgrade = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(lChef);
				int lEvolve = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(lChef);
				return GetChefUpgradeData(lChefId, ChefParam.eBoosterRange, lUpgrade, lEvolve);
			}
		}
		return 0;
	}

	/// <summary>
	/// Name, description, or the strength text for a booster range (index into "strength_display").
	/// </summary>
	public string GetBoosterDetails(IngredientBoosters inBooster, BoosterParam inParam, int inRange)
	{
		string lBoosterKey = ((int)inBooster).ToString();
		Dictionary<string, object> lBooster = (mBoosterDetails != null && mBoosterDetails.ContainsKey(lBoosterKey)) ? mBoosterDetails[lBoosterKey] as Dictionary<string, object> : null;
		if (lBooster == null)
		{
			return string.Empty;
		}
		switch (inParam)
		{
		case BoosterParam.eName:
			return lBooster.ContainsKey("name") ? RYLocalizationManager.SharedInstance().getLocalizedString(lBooster["name"].ToString()) : string.Empty;
		case BoosterParam.eDescription:
			return lBooster.ContainsKey("description") ? RYLocalizationManager.SharedInstance().getLocalizedString(lBooster["description"].ToString()) : string.Empty;
		case BoosterParam.eStrengthDisplay:
			List<object> lStrengths = lBooster.ContainsKey("strength_display") ? lBooster["strength_display"] as List<object> : null;
			if (lStrengths != null && lStrengths.Count > 0)
			{
				return lStrengths[Mathf.Clamp(inRange, 0, lStrengths.Count - 1)].ToString();
			}
			break;
		}
		return string.Empty;
	}
}
