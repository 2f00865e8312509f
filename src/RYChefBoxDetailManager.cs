/*
 * Reads chef box settings from the config manager's ChefBoxDetails map and answers lookups by box
 * and setting. The map is nested: the outer key is the box enum's integer as a string, and the
 * inner key is a fixed setting name from GetKeyFromParam. GetMaxCards and GetProbabilityCards go
 * one level deeper, keyed by skill card type. The singleton keeps the map reference it read at
 * construction until UpdateConfig reads it again.
 */
using System.Collections.Generic;
using System;
using Almevia;
using UnityEngine;

public class RYChefBoxDetailManager {

	static RYChefBoxDetailManager mGlobalRef;
	private Dictionary<string,object> mBoxDetails;
	
	private RYChefBoxDetailManager()
	{
		// The reference is read once here, so later config changes are seen only after
		// UpdateConfig.
		mBoxDetails = RYConfigManager.SharedInstance().ChefBoxDetails;
	}
	
	public static RYChefBoxDetailManager SharedInstance()
	{
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYChefBoxDetailManager();
		}
		
		return mGlobalRef;
	}
	
	/// <summary>
	/// Any parameter without a case returns null.
	/// </summary>
	string GetKeyFromParam(ChefBoxParam inParam)
	{
		string strKey = null;
		switch(inParam)
		{
		case ChefBoxParam.eChefBoxName:
			strKey = "name";
			break;
		case ChefBoxParam.eChefBoxStarCount:
			strKey = "star_count";
			break;
		case ChefBoxParam.eChefBoxReplenishTime:
			strKey = "replenish_time";
			break;
		case ChefBoxParam.eChefBoxIsFree:
			strKey = "is_free";
			break;
		case ChefBoxParam.eChefBoxMaxCards:
			strKey = "max_cards";
			break;
		case ChefBoxParam.eChefBoxProbabilityCards:
			strKey = "probability_cards";
			break;
		}
		return strKey;
	}
	
	/// <summary>
	/// Example: a box whose enum value is 2 with eChefBoxMaxCards reads
	/// mBoxDetails["2"]["max_cards"]. A missing box, missing key, or non-dictionary entry gives
	/// null.
	/// </summary>
	public object GetChefBoxData(ChefBoxes inBox, ChefBoxParam inParam)
	{
		object resultObj = null;
		String key = GetKeyFromParam(inParam);
		
		Dictionary<string,object> dctn = null;
		string inBoxStr = ((int)inBox).ToString();
		if(!RYUtilities.isGameObjectNull(mBoxDetails)
		&& mBoxDetails.ContainsKey(inBoxStr)){
			dctn = mBoxDetails[inBoxStr] as Dictionary<string,object>;
			if(dctn != null && dctn.ContainsKey(key))
			{
		    	resultObj = dctn[key];
			}
		}
		
		return resultObj;
	}
	
	/// <summary>
	/// The value under "max_cards" is itself a map from the skill type's integer string to a count;
	/// anything missing gives 0.
	/// </summary>
	public int GetMaxCards(ChefBoxes inBox,SkillCardType inSkillType)
	{
		int resultObj = 0;
		Dictionary<string,object> dctn = GetChefBoxData(inBox,ChefBoxParam.eChefBoxMaxCards) as Dictionary<string,object>;
		string inSkillTypeStr = ((int)inSkillType).ToString();
		if(dctn != null && dctn.Count > 0
		&& dctn.ContainsKey(inSkillTypeStr)){
			resultObj = Convert.ToInt32(dctn[inSkillTypeStr]);
		}
		return resultObj;
	}
	
	/// <summary>
	/// Same lookup under "probability_cards", but a missing entry gives 1 rather than 0.
	/// </summary>
	public float GetProbabilityCards(ChefBoxes inBox,SkillCardType inSkillType)
	{
		float resultObj = 1f;
		Dictionary<string,object> dctn = GetChefBoxData(inBox,ChefBoxParam.eChefBoxProbabilityCards) as Dictionary<string,object>;
		string inSkillTypeStr = ((int)inSkillType).ToString();
		if(dctn != null && dctn.Count > 0
				&& dctn.ContainsKey(inSkillTypeStr)){
			resultObj = (float)Convert.ToDouble(dctn[inSkillTypeStr]);
		}
		return resultObj;
	}
	
	public void UpdateConfig()
	{
		mBoxDetails = RYConfigManager.SharedInstance().ChefBoxDetails;
	}
}
