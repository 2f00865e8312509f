/*
 * Loads the achievement config once, when the shared instance is first requested, by parsing a
 * JSON file into nested dictionaries, and answers lookups from it. GetServerData maps an
 * achievement parameter to its config key and reads that key from the achievement's entry.
 * GetServerStageData does the same for one stage dictionary, which callers take from the stage
 * list. GetTotalStageCount counts the entries of that stage list. The lookups return null or zero
 * instead of failing when the parsed config, the achievement or the key is missing.
 */
using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads achievements, keyed by achievement id; "stages" is the list of stage dictionaries.
/// </summary>
public class RYAchievementDetailManager
{
	private static RYAchievementDetailManager mGlobalRef;
	private Dictionary<string, object> mAchievementDetails;

	private RYAchievementDetailManager()
	{
		// The result is null when the text does not parse to a JSON object, and every lookup below
		// checks for that.
		mAchievementDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYAchievementDetails)) as Dictionary<string, object>;
	}

	public static RYAchievementDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYAchievementDetailManager();
		}
		return mGlobalRef;
	}

	/// <summary>
	/// Returns null when the achievement or the key is absent.
	/// </summary>
	public object GetServerData(int inAchievementId, Almevia.AchivementParam inParam)
	{
		string lKey = null;
		switch (inParam)
		{
		case Almevia.AchivementParam.eAchivementTotalStages:
			lKey = RYConstants.kRYAchivementTotalStagesID;
			break;
		case Almevia.AchivementParam.eAchivementMainDesc:
			lKey = RYConstants.kRYAchivementMainDescID;
			break;
		case Almevia.AchivementParam.eAchivementRewardType:
			lKey = RYConstants.kRYAchivementRewardTypeID;
			break;
		}
		// Config keys are strings, so the numeric id is turned into text, e.g. 7 becomes "7".
		string lId = inAchievementId.ToString();
		Dictionary<string, object> lAchievement = (mAchievementDetails != null && mAchievementDetails.ContainsKey(lId)) ? mAchievementDetails[lId] as Dictionary<string, object> : null;
		return (lAchievement != null && lKey != null && lAchievement.ContainsKey(lKey)) ? lAchievement[lKey] : null;
	}

	public object GetServerStageData(Dictionary<string, object> inStage, Almevia.AchivementStageParam inParam)
	{
		string lKey = null;
		switch (inParam)
		{
		case Almevia.AchivementStageParam.eAchivementName:
			lKey = RYConstants.kRYAchivementStageNameID;
			break;
		case Almevia.AchivementStageParam.eAchivementTargetCount:
			lKey = RYConstants.kRYAchivementTargetCountID;
			break;
		case Almevia.AchivementStageParam.eAchivementOtherTargetCount:
			lKey = RYConstants.kRYAchivementOtherTargetCountID;
			break;
		case Almevia.AchivementStageParam.eAchivementRewardCount:
			lKey = RYConstants.kRYAchivementRewardCountID;
			break;
		}
		// A parameter with no case leaves lKey null, which also gives null here.
		return (inStage != null && lKey != null && inStage.ContainsKey(lKey)) ? inStage[lKey] : null;
	}

	public int GetTotalStageCount(int inAchievementId)
	{
		List<object> lStages = GetServerData(inAchievementId, Almevia.AchivementParam.eAchivementTotalStages) as List<object>;
		return lStages == null ? 0 : lStages.Count;
	}
}
