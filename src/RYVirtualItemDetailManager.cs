using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads virtual_items_details: in-game boosters keyed by their VirtualPurchaseItems value, each
/// with "unlock_level", "desc" and "packs" (a list of [price, count] pairs).
/// </summary>
public class RYVirtualItemDetailManager
{
	private static RYVirtualItemDetailManager mGlobalRef;
	private Dictionary<string, object> mItemDetails;

	private RYVirtualItemDetailManager()
	{
		mItemDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYVirtualItemsDetails)) as Dictionary<string, object>;
	}

	public static RYVirtualItemDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYVirtualItemDetailManager();
		}
		return mGlobalRef;
	}

	Dictionary<string, object> GetItem(VirtualPurchaseItems inItem)
	{
		string lId = ((int)inItem).ToString();
		return (mItemDetails != null && mItemDetails.ContainsKey(lId)) ? mItemDetails[lId] as Dictionary<string, object> : null;
	}

	/// <summary>
	/// Returns null when the item or the key is absent.
	/// </summary>
	public object getVirtualCurrencyParam(VirtualPurchaseItems inItem, VirtualItemsParam inParam)
	{
		string lKey = null;
		switch (inParam)
		{
		case VirtualItemsParam.eUnlockLevel:
			lKey = "unlock_level";
			break;
		case VirtualItemsParam.eDescription:
			lKey = "desc";
			break;
		}
		Dictionary<string, object> lItem = GetItem(inItem);
		return (lItem != null && lKey != null && lItem.ContainsKey(lKey)) ? lItem[lKey] : null;
	}

	public object GetInGameBoosterPacksDetails(VirtualPurchaseItems inItem)
	{
		Dictionary<string, object> lItem = GetItem(inItem);
		return (lItem != null && lItem.ContainsKey("packs")) ? lItem["packs"] : null;
	}

	/// <summary>
	/// The booster first unlocked at this level, or -1.
	/// </summary>
	public int GetBoosterUnlockedAtLevel(int inLevel)
	{
		if (mItemDetails != null)
		{
			foreach (KeyValuePair<string, object> lPair in mItemDetails)
			{
				Dictionary<string, object> lItem = lPair.Value as Dictionary<string, object>;
				if (lItem != null && lItem.ContainsKey("unlock_level") && Convert.ToInt32(lItem["unlock_level"]) == inLevel)
				{
					return Convert.ToInt32(lPair.Key);
				}
			}
		}
		return -1;
	}

	/// <summary>
	/// A booster made on the board reaches as far as the range of the chef serving that
	/// ingredient, and at least one cell.
	/// </summary>
	public int getBoosterLength(IngredientBoosters inBooster, IngredientsType inIngredient)
	{
		return Math.Max(1, RYChefDetailManager.SharedInstance().GetChefBoosterRangeByIngredientType(inBooster, inIngredient));
	}
}
