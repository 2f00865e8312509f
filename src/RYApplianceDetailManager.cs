/*
 * Loads the appliance config once, when the shared instance is first requested, and reads values
 * from it by appliance id. GetAppliance finds the appliance's entry. GetApplianceDataFromParam
 * maps a parameter to its key and returns the raw value. GetApplianceItems maps a side to its key
 * and converts that list to integers.
 */
using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads appliance_details, keyed by appliance id.
/// </summary>
public class RYApplianceDetailManager
{
	private static RYApplianceDetailManager mGlobalRef;
	private Dictionary<string, object> mApplianceDetails;

	private RYApplianceDetailManager()
	{
		mApplianceDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYApplianceDetails)) as Dictionary<string, object>;
	}

	public static RYApplianceDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYApplianceDetailManager();
		}
		return mGlobalRef;
	}

	Dictionary<string, object> GetAppliance(int inApplianceId)
	{
		string lId = inApplianceId.ToString();
		// Ids are looked up as text keys; null when the config did not parse to a dictionary or
		// has no such appliance.
		return (mApplianceDetails != null && mApplianceDetails.ContainsKey(lId)) ? mApplianceDetails[lId] as Dictionary<string, object> : null;
	}

	/// <summary>
	/// Returns null when the appliance or the key is absent.
	/// </summary>
	public object GetApplianceDataFromParam(int inApplianceId, ApplianceParam inParam)
	{
		string lKey = null;
		switch (inParam)
		{
		case ApplianceParam.eApplianceBaseId:
			lKey = RYConstants.kRYApplinaceBaseID;
			break;
		case ApplianceParam.eApplianceTopId:
			lKey = RYConstants.kRYApplinaceTopID;
			break;
		case ApplianceParam.eApplianceCenterId:
			lKey = RYConstants.kRYApplinaceCenterID;
			break;
		}
		Dictionary<string, object> lAppliance = GetAppliance(inApplianceId);
		return (lAppliance != null && lKey != null && lAppliance.ContainsKey(lKey)) ? lAppliance[lKey] : null;
	}

	/// <summary>
	/// The item ids of one side of the appliance; empty when none are set.
	/// </summary>
	public List<int> GetApplianceItems(int inApplianceId, ApplianceItemType inType)
	{
		string lKey = null;
		switch (inType)
		{
		case ApplianceItemType.eLeftItems:
			lKey = RYConstants.kRYApplinaceLeftObject;
			break;
		case ApplianceItemType.eRightItems:
			lKey = RYConstants.kRYApplinaceRightObject;
			break;
		case ApplianceItemType.eAllItems:
			lKey = RYConstants.kRYApplinaceAllObject;
			break;
		}
		// The list is created new on each call, so callers get an empty list instead of null when
		// the appliance, the key or the list is missing.
		List<int> lItems = new List<int>();
		Dictionary<string, object> lAppliance = GetAppliance(inApplianceId);
		List<object> lList = (lAppliance != null && lKey != null && lAppliance.ContainsKey(lKey)) ? lAppliance[lKey] as List<object> : null;
		if (lList != null)
		{
			foreach (object lItem in lList)
			{
				// Each value goes through Convert.ToInt32, since parsed JSON values arrive as
				// plain objects; a value that does not convert throws here.
				lItems.Add(Convert.ToInt32(lItem));
			}
		}
		return lItems;
	}
}
