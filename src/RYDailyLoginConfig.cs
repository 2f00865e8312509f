/*
 * Loads the daily_login file once into a lazily created shared instance and answers questions
 * about it. A missing or unparsable file leaves an empty dictionary, so every getter falls back to
 * a default rather than failing. Numbers go through Convert.ToInt32, which accepts whatever
 * numeric type the JSON parser produced.
 */
using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads daily_login: "level_number", "days_after_install" and "days", a list (one per day) of
/// { "box_type": DailyLoginRewardCategory, "bonus": { DailyLoginRewardType value: count } }.
/// </summary>
public class RYDailyLoginConfig
{
	private static RYDailyLoginConfig mGlobalRef;
	private Dictionary<string, object> mDailyLogin;

	private RYDailyLoginConfig()
	{
		mDailyLogin = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYDailyLoginConfig)) as Dictionary<string, object>;
		if (mDailyLogin == null)
		{
			mDailyLogin = new Dictionary<string, object>();
		}
	}

	public static RYDailyLoginConfig SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYDailyLoginConfig();
		}
		return mGlobalRef;
	}

	int GetInt(string inKey)
	{
		// Without the key the feature never opens.
		return mDailyLogin.ContainsKey(inKey) ? Convert.ToInt32(mDailyLogin[inKey]) : int.MaxValue;
	}

	Dictionary<string, object> GetDay(int inDayIndex)
	{
		List<object> lDays = mDailyLogin.ContainsKey("days") ? mDailyLogin["days"] as List<object> : null;
		// A negative index, an index past the last day, or a missing days list gives null, which
		// the getters below turn into their defaults.
		return (lDays != null && inDayIndex >= 0 && inDayIndex < lDays.Count) ? lDays[inDayIndex] as Dictionary<string, object> : null;
	}

	public int GetLevelNumber()
	{
		return GetInt("level_number");
	}

	public int GetNumberOfDaysAfterInstall()
	{
		return GetInt("days_after_install");
	}

	public int GetMaxNumberOfDays()
	{
		List<object> lDays = mDailyLogin.ContainsKey("days") ? mDailyLogin["days"] as List<object> : null;
		return lDays == null ? 0 : lDays.Count;
	}

	public DailyLoginRewardCategory GetRewardBoxTypeForDay(int inDayIndex)
	{
		Dictionary<string, object> lDay = GetDay(inDayIndex);
		return (DailyLoginRewardCategory)((lDay != null && lDay.ContainsKey("box_type")) ? Convert.ToInt32(lDay["box_type"]) : 0);
	}

	public int GetBonusRewardCountForDay(int inDayIndex, DailyLoginRewardType inType)
	{
		Dictionary<string, object> lDay = GetDay(inDayIndex);
		Dictionary<string, object> lBonus = (lDay != null && lDay.ContainsKey("bonus")) ? lDay["bonus"] as Dictionary<string, object> : null;
		// Bonus keys are the reward type's integer value as text, so a type whose value is 2 is
		// looked up under "2"; an absent key counts as 0.
		string lKey = ((int)inType).ToString();
		return (lBonus != null && lBonus.ContainsKey(lKey)) ? Convert.ToInt32(lBonus[lKey]) : 0;
	}
}
