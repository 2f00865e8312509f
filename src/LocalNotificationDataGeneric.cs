/*
 * Holds the data for one scheduled local notification: title, description, delay, reward amounts
 * per reward type, task type, reward texts and a numeric id.
 */
using System.Collections.Generic;
using Almevia;

public class LocalNotificationDataGeneric
{
	public string m_title;
	public string m_desc;
	public string m_rewardTitle;
	public string m_rewardDesc;
	public double m_scheduleDelay;
	public int m_notifId;
	public JournalTaskType m_taskType;
	public Dictionary<AppleWatchRewardType,int>m_rewardsDectn;

	/// <summary>
	/// Argument order differs from field order: the reward map is fourth, the id last; the map
	/// reference is stored as passed.
	/// </summary>
	public LocalNotificationDataGeneric(
		string title, 
		string desc, 
		double scheduleDelay, 
		Dictionary<AppleWatchRewardType,int> rewardsDctn,
		JournalTaskType taskType,
		string rewardTitle,
		string rewardDesc,
		int notifId
		)
	{
		m_title = title;
		m_desc = desc;
		m_scheduleDelay = scheduleDelay;
		m_rewardsDectn = rewardsDctn;
		m_taskType = taskType;
		m_rewardTitle = rewardTitle;
		m_rewardDesc = rewardDesc;
		m_notifId = notifId;
	}
}
