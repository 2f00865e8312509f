/*
 * Reads skill definitions from the config manager's SkillDetails map, which is nested three deep:
 * skill card type (enum integer as a string), then skill id as a string, then a field name from
 * GetKeyFromParam. GetSkillData walks all three levels and returns null if any level is missing.
 * GetAllSkillIds lists the ids under one type. The singleton keeps the map it read at construction
 * until UpdateConfig reads it again.
 */
using System.Collections.Generic;
using System;
using Almevia;
using UnityEngine;

public class RYSkillsDetailManager {
	
	static RYSkillsDetailManager mGlobalRef;
	private Dictionary<string,object> mSkillDetails;
	
	private RYSkillsDetailManager()
	{
		mSkillDetails = RYConfigManager.SharedInstance().SkillDetails;
	}
	
	public static RYSkillsDetailManager SharedInstance()
	{
		if(mGlobalRef == null)
		{
			mGlobalRef = new RYSkillsDetailManager();
		}
		
		return mGlobalRef;
	}
	
	string GetKeyFromParam(SkillParam inParam)
	{
		string strKey = null;
		switch(inParam)
		{
		case SkillParam.eSkillName:
			strKey = "name";
			break;
		case SkillParam.eSkillDesc:
			strKey = "desc";
			break;
		case SkillParam.eSkillUnlockLevel:
			strKey = "unlock_level";
			break;
		}
		return strKey;
	}
	
	public object GetSkillData(int inId,SkillCardType inType,SkillParam inParam)
	{
		object resultObj = null;
		String key = GetKeyFromParam(inParam);
		
		Dictionary<string,object> dctn = null;
		string inTypeStr = ((int)inType).ToString();
		if(!RYUtilities.isGameObjectNull(mSkillDetails)
		&& mSkillDetails.ContainsKey(inTypeStr)){
			dctn = mSkillDetails[inTypeStr] as Dictionary<string,object>;
			// Example: type 1, id 5, eSkillName reads mSkillDetails["1"]["5"]["name"].
			if(dctn != null && dctn.ContainsKey(inId.ToString()))
			{
				dctn = dctn[inId.ToString()] as Dictionary<string,object>;
				if(dctn != null && dctn.ContainsKey(key))
				{
		    		resultObj = dctn[key];
				}
			}
		}
		
		return resultObj;
	}
	
	/// <summary>
	/// Returns an empty list when the type is absent; ids come back in the dictionary's enumeration
	/// order.
	/// </summary>
	public List<int> GetAllSkillIds(SkillCardType inType)
	{
		List<int> resultList = new List<int>();
		
		string str = ((int)inType).ToString();
		Dictionary<string,object> dctn = (mSkillDetails != null && mSkillDetails.ContainsKey(str)) ? mSkillDetails[str] as Dictionary<string,object> : null;
		if(!RYUtilities.isGameObjectNull(dctn))
		{
			foreach(KeyValuePair<string,object> kvp in dctn)
			{
				// Every key under a type must be a decimal integer string, or Convert.ToInt32
				// throws a FormatException.
				int n = Convert.ToInt32(kvp.Key);
				resultList.Add(n);
			}
		}
		
		return resultList;
	}
	
	public void UpdateConfig()
	{
		mSkillDetails = RYConfigManager.SharedInstance().SkillDetails;
	}
}
