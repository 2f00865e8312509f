/*
 * Parses the local notification file once, on the first SharedInstance call, and keeps the result
 * for later calls. Each public getter picks a raw list from the parsed data and passes it to
 * ToNotifications, which turns every entry into a LocalNotificationDataGeneric. A missing section,
 * day or list gives an empty list, never null.
 */
using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads local_notif_details: "rewarded" and "journal" map a day number to a list of
/// notifications, "achievement" is a list. A notification has "id", "title", "desc", "delay"
/// (minutes), "task_type", "reward_title", "reward_desc" and "rewards" (AppleWatchRewardType value:
/// count).
/// </summary>
public class RYLocalNotificationDetails
{
	private static RYLocalNotificationDetails mGlobalRef;
	private Dictionary<string, object> mNotificationDetails;

	private RYLocalNotificationDetails()
	{
		mNotificationDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYLocalNotifDetails)) as Dictionary<string, object>;
		// A missing file or a top-level value that is not a JSON object falls back to an empty
		// dictionary, so every getter then returns an empty list.
		if (mNotificationDetails == null)
		{
			mNotificationDetails = new Dictionary<string, object>();
		}
	}

	public static RYLocalNotificationDetails SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYLocalNotificationDetails();
		}
		return mGlobalRef;
	}

	List<LocalNotificationDataGeneric> ToNotifications(List<object> inList)
	{
		List<LocalNotificationDataGeneric> lResult = new List<LocalNotificationDataGeneric>();
		if (inList == null)
		{
			return lResult;
		}
		foreach (object lEntry in inList)
		{
			// Entries that are not JSON objects are skipped rather than failing the whole list.
			Dictionary<string, object> lData = lEntry as Dictionary<string, object>;
			if (lData == null)
			{
				continue;
			}
			Dictionary<AppleWatchRewardType, int> lRewards = new Dictionary<AppleWatchRewardType, int>();
			Dictionary<string, object> lRewardData = lData.ContainsKey("rewards") ? lData["rewards"] as Dictionary<string, object> : null;
			if (lRewardData != null)
			{
				foreach (KeyValuePair<string, object> lReward in lRewardData)
				{
					// Reward keys are JSON strings parsed to enum values, so "3" becomes
					// AppleWatchRewardType 3; a non-numeric key makes Convert.ToInt32 throw, and
					// keys parsing to the same value keep the last count.
					lRewards[(AppleWatchRewardType)Convert.ToInt32(lReward.Key)] = Convert.ToInt32(lReward.Value);
				}
			}
			// Each absent field falls back to an empty string or 0, so an empty object still
			// yields a notification with delay 0 and task type 0.
			lResult.Add(new LocalNotificationDataGeneric(
				lData.ContainsKey("title") ? lData["title"].ToString() : string.Empty,
				lData.ContainsKey("desc") ? lData["desc"].ToString() : string.Empty,
				lData.ContainsKey("delay") ? Convert.ToDouble(lData["delay"]) : 0,
				lRewards,
				(JournalTaskType)(lData.ContainsKey("task_type") ? Convert.ToInt32(lData["task_type"]) : 0),
				lData.ContainsKey("reward_title") ? lData["reward_title"].ToString() : string.Empty,
				lData.ContainsKey("reward_desc") ? lData["reward_desc"].ToString() : string.Empty,
				lData.ContainsKey("id") ? Convert.ToInt32(lData["id"]) : 0));
		}
		return lResult;
	}

	List<LocalNotificationDataGeneric> GetForDay(string inSection, int inDay)
	{
		Dictionary<string, object> lDays = mNotificationDetails.ContainsKey(inSection) ? mNotificationDetails[inSection] as Dictionary<string, object> : null;
		// Day keys are matched as text: day 3 finds "3" but not "03".
		string lDay = inDay.ToString();
		return ToNotifications((lDays != null && lDays.ContainsKey(lDay)) ? lDays[lDay] as List<object> : null);
	}

	public List<LocalNotificationDataGeneric> GetDataRewardedDataFor(int inDay)
	{
		return GetForDay("rewarded", inDay);
	}

	public List<LocalNotificationDataGeneric> GetDataJournalDataFor(int inDay)
	{
		return GetForDay("journal", inDay);
	}

	public List<LocalNotificationDataGeneric> GetDataAchievementData()
	{
		return ToNotifications(mNotificationDetails.ContainsKey("achievement") ? mNotificationDetails["achievement"] as List<object> : null);
	}
}
