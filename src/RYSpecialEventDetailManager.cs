/*
 * Answers typed questions about the special event's configuration, using the dictionary taken from
 * RYConfigManager's SpecialEvent. Enum values are mapped to config keys, and the matching raw
 * values are returned for callers to cast. Stage and level counts are read from
 * RYSpecialEventManager's STAGE_DETAILS and capped per stage. Chef levels and chef ordering come
 * from the "chef_data" list. The dictionary field is assigned only in the constructor, so a later
 * reassignment of SpecialEvent is not picked up by the lazily created singleton.
 */
using UnityEngine;
using System.Collections.Generic;
using Almevia;

/// <summary>
/// Each value maps to exactly one config key in GetKeyFromParam; a new value needs a case there,
/// otherwise its key is null and Dictionary.ContainsKey throws ArgumentNullException on a null key.
/// </summary>
public enum SpecialEventParam
{
	eEventName, //string
	eHeartType,
	eStageDetails,
	eRewardDetails,
	eEventID,
    eChefDetails,
    eLevelMapChefDetails,
    eEventtype,
    eEventDurationInMins,
    eResetLevelOnFail,
}

public class RYSpecialEventDetailManager
{
	/// <summary>
	/// Created on the first SharedInstance call and kept for the rest of the run.
	/// </summary>
	private static RYSpecialEventDetailManager mGlobalRef;
	private Dictionary<string, object> m_specialEventDetails;

	private RYSpecialEventDetailManager()
	{
		m_specialEventDetails = RYConfigManager.SharedInstance().SpecialEvent;
	}

	public static RYSpecialEventDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYSpecialEventDetailManager();
		}
		return mGlobalRef;
	}

	/// <summary>
	/// Returns null when the dictionary is null or the key is absent; otherwise it returns the
	/// stored object as is, so each caller must know the type behind its param (a
	/// List&lt;object&gt; for stages and chefs, for example).
	/// </summary>
	public object GetDataFromParam(SpecialEventParam inParam)
	{
		object objRet = null;
		string strKeyFromParam = GetKeyFromParam(inParam);
		if (!RYUtilities.isGameObjectNull(m_specialEventDetails) && m_specialEventDetails.ContainsKey(strKeyFromParam))
		{
			objRet = m_specialEventDetails[strKeyFromParam];

			// Event ids are namespaced for callers: an event_id of 7 in the config is returned as
			// the string "special_7", never as the raw number.
			if (inParam == SpecialEventParam.eEventID)
			{
				objRet = string.Format("special_{0}", m_specialEventDetails[strKeyFromParam].ToString());
			}
		}
		return objRet;
	}

	/// <summary>
	/// A value with no matching case leaves strKey null.
	/// </summary>
	private string GetKeyFromParam(SpecialEventParam inParam)
	{
		string strKey = null;
		switch (inParam)
		{
		case SpecialEventParam.eEventName:
			strKey = "event_name";
			break;
		case SpecialEventParam.eHeartType:
			strKey = "heart_type";
			break;
		case SpecialEventParam.eStageDetails:
			strKey = "stage";
			break;
		case SpecialEventParam.eRewardDetails:
			strKey = "rewards";
			break;
		case SpecialEventParam.eEventID:
			strKey = "event_id";
			break;
        case SpecialEventParam.eChefDetails:
            strKey = "chef_data";
            break;
        case SpecialEventParam.eLevelMapChefDetails:
            strKey = "levelmap_chef_data";
            break;
        case SpecialEventParam.eEventtype:
            strKey = "event_type";
            break;
        case SpecialEventParam.eEventDurationInMins:
            strKey = "event_duration";
            break;
        case SpecialEventParam.eResetLevelOnFail:
            strKey = "reset_level_on_fail";
            break;
		}
		return strKey;
	}

	/// <summary>
	/// Counts stages from the config dictionary, while the level-count methods below read
	/// RYSpecialEventManager's STAGE_DETAILS; it expects the "stage" entry to be present and to be
	/// a List&lt;object&gt;.
	/// </summary>
	public int GetSpecialEventStageCount()
	{
		return ((List<object>)GetDataFromParam(SpecialEventParam.eStageDetails)).Count;
	}

    //return list of levels in stage
    public List<object> GetLevelDataStage(int stageIndex)
    {
        List<object> aLevelList = null;
        // stageIndex is used directly as a list index, so it must lie within STAGE_DETAILS; the
        // result is null when "levels" is not a List<object>.
        Dictionary<string, object> sStageDetails = (Dictionary<string, object>)RYSpecialEventManager.SharedInstance().STAGE_DETAILS[stageIndex];
        if (sStageDetails != null)
        {
            aLevelList = sStageDetails["levels"] as List<object>;
        }
        return aLevelList;
    }

    //to return total level count in all stages
    public int GetTotalLevelCountInAllStage()
    {
        int iTotalLevelCount = 0;
        int iLevelCount = 0;
        if (RYSpecialEventManager.SharedInstance().STAGE_DETAILS != null && RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count > 0)
        {
            Dictionary<string, object> sStageDetails = null;
            List<object> aLevelList = null;
            for (int i = 0; i < RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count; i++)
            {
                sStageDetails = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[i] as Dictionary<string, object>;
                aLevelList = sStageDetails["levels"] as List<object>;
                iLevelCount = aLevelList.Count;
                iTotalLevelCount += Mathf.Clamp(iLevelCount, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
            }
        }
        return iTotalLevelCount;
    }

    // to return total level count up to and including the current stage
    public int GetTotalLevelCountTillCurrentStage()
    {
        int iTotalLevelCount = 0;
        int iLevelCount = 0;
        if (RYSpecialEventManager.SharedInstance().STAGE_DETAILS != null && RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count > 0)
        {
            Dictionary<string, object> sStageDetails = null;
            List<object> aLevelList = null;
            // The bound is inclusive: with SELECTED_STAGE_INDEX 1, stages 0 and 1 are summed. The
            // index must therefore be below STAGE_DETAILS.Count.
            for (int i = 0; i <= RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX; i++)
            {
                sStageDetails = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[i] as Dictionary<string, object>;
                aLevelList = sStageDetails["levels"] as List<object>;
                iLevelCount = aLevelList.Count;
                iTotalLevelCount += Mathf.Clamp(iLevelCount, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
            }
        }
        return iTotalLevelCount;
    }
    //to return total level count in particular stage passed in params
    public int GetTotalLevelCountInStage(int stageIndex)
    {
        int iTotalLevelCount = 0;
        int iLevelCount = 0;
        // Only an index below Count is read; otherwise 0 is returned instead of indexing the list.
        if (RYSpecialEventManager.SharedInstance().STAGE_DETAILS != null && RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count > 0 && RYSpecialEventManager.SharedInstance().STAGE_DETAILS.Count>stageIndex)
        {
            Dictionary<string, object> sStageDetails = null;
            List<object> aLevelList = null;
            sStageDetails = RYSpecialEventManager.SharedInstance().STAGE_DETAILS[stageIndex] as Dictionary<string, object>;
            aLevelList = sStageDetails["levels"] as List<object>;
            iLevelCount = aLevelList.Count;
            iTotalLevelCount += Mathf.Clamp(iLevelCount, 0, RYSpecialEventManager.SharedInstance().MAX_LEVEL_COUNT_PER_STAGE);
        }
        return iTotalLevelCount;
    }

    /// <summary>
    /// Falls back to level 1 when no entry has the given chef_type. The first matching entry wins,
    /// and its level is clamped to 1..5, so a configured 7 becomes 5 and a 0 becomes 1.
    /// </summary>
    public int GetChefLevel(ChefType inChef)
    {
        int iChefLevel = 1;
        List<object> chefList = (List<object>)SharedInstance().GetDataFromParam(SpecialEventParam.eChefDetails);
        int count = chefList.Count;
        Dictionary<string, object> chefDetails;
        int iChefType = 0;
        for (int i = 0; i < count; i++)
        {
            chefDetails = chefList[i] as Dictionary<string, object>;
            if (chefDetails != null)
            {
                iChefType = System.Convert.ToInt32(chefDetails["chef_type"]);
                if (iChefType == (int)inChef)
                {
                    iChefLevel = System.Convert.ToInt32(chefDetails["chef_level"]);
                    iChefLevel = Mathf.Clamp(iChefLevel, 1, 5);
                    break;
                }
            }
        }
        return iChefLevel;
    }

    //use to return key for current stage
    public string GetKeyForCurrentStage()
    {
        // Yields the same string as GetKeyForStage(SELECTED_STAGE_INDEX), for example "stage_2"
        // for index 2.
        return (string.Format("stage_{0}", RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX));
    }
    public string GetKeyForStage(int stageNumber)
    {
        return (string.Format("stage_{0}", stageNumber));
    }

    /// <summary>
    /// Builds the chef order from config chef types in list order, skipping -1 entries. It takes
    /// the first UNLOCKED_APPLIANCE_COUNT types from the front, then appends (type count minus
    /// ACTIVE_APPLIANCE_COUNT) types taken from the back in reverse. For example, types [A,B,C,D]
    /// with 4 active and 2 unlocked give [A,B]; with 3 active, the list is first rotated to
    /// [B,C,D,A], giving [B,C] followed by A.
    /// </summary>
    public List<int> GetAvailableChefsToUse()
    {
        List<int> chefList = new List<int>();
        List<object> chefTypeList = (List<object>)SharedInstance().GetDataFromParam(SpecialEventParam.eChefDetails);
        int count = chefTypeList.Count;

        Dictionary<string, object> chefDetails;
        int iChefType = 0;
        List<int> chefTypeSourceList = new List<int>();
        for (int i = 0; i < count; i++)
        {
            chefDetails = chefTypeList[i] as Dictionary<string, object>;
            if (chefDetails != null)
            {
                iChefType = System.Convert.ToInt32(chefDetails["chef_type"]);
                if (iChefType != -1)
                {
                    chefTypeSourceList.Add(iChefType);
                }
            }
        }

        //To support existing special event with 4 chef
        if (RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT == 3) {
            //Be safe and pop only the first
            int ct = chefTypeSourceList [0];
            chefTypeSourceList.RemoveAt (0);
            chefTypeSourceList.Add (ct);
        }

		
        //Adding chefs at start of list depending on number of unlocked chefs in the environment
        for (int i=0; i<RYSpecialEventManager.SharedInstance().UNLOCKED_APPLIANCE_COUNT; i++)
        {
            // UNLOCKED_APPLIANCE_COUNT must not exceed the number of collected types, since each
            // step indexes the source list.
            chefList.Add(chefTypeSourceList[i]);
        }

        //Adding chefs at END of list depending on number of non-active chefs in the environment
        iChefType = chefTypeSourceList.Count - RYSpecialEventManager.SharedInstance().ACTIVE_APPLIANCE_COUNT;
        for (int i = 0; i < iChefType; i++)
        {
            chefList.Add(chefTypeSourceList[chefTypeSourceList.Count - 1 - i]);
        }
        return chefList;
    }
}
