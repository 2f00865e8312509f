/*
 * Reads per-day chef journal settings from the shared RYConfigManager ChefJournal table, where
 * each day is a dictionary stored under a key such as "day_3". It turns those settings into level
 * bounds, task counts and TaskDetail lists. One day's dictionary is cached in m_JournalDayInfo,
 * with its number in m_Day. Each per-day getter reloads through UpdateInfo only when asked about a
 * different day, so alternating between days rereads the table on every call.
 * GetJournalDayForLevel scans the days from 1 upward and leaves the cache on the last day it
 * examined.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Almevia;

public class RYJournalConfigManager : IDisposable {
	#region RYJournalConfigManager singleton instance

	/// <summary>
	/// Created lazily by SharedInstance and reused for every later call.
	/// </summary>
	private static RYJournalConfigManager	m_Instance 							= null;
	/// <summary>
	/// Prefixed to a day number to build the table key, so day 3 becomes "day_3", the same form
	/// GetJournalDayForLevel builds with its format string.
	/// </summary>
	private const string 					kDay								= "day_";

	private Dictionary<string, object>		m_JournalDayInfo					= null;
	/// <summary>
	/// -1 marks that no day is cached, and UpdateInfo resets to it when the day key is missing.
	/// </summary>
	private int								m_Day								= -1;

	/// <summary>
	/// Returns Singleton class instance for RYJournalConfigManager class
	/// </summary>
	public static RYJournalConfigManager SharedInstance()
	{
		if (m_Instance == null)
		{
			m_Instance = new RYJournalConfigManager();
		}
		
		return m_Instance;
	}

	#endregion

	/// <summary>
	/// Returns true if day info for given day is present in journal config
	/// </summary>
	public bool IsDayPresent(int inDay)
	{
		bool isPresent = false;
		
		string dayKey = kDay + inDay;
		if (RYConfigManager.SharedInstance().ChefJournal != null && RYConfigManager.SharedInstance().ChefJournal.ContainsKey(dayKey))
		{
			isPresent = true;
		}
		
		return isPresent;
	}

	public void UpdateInfo(int inDay)
	{
		string dayKey = kDay + inDay;
		if(IsDayPresent(inDay))
		{
			// If the entry is present but not a dictionary, the cast yields null while m_Day still
			// records the day, so the getters return their defaults without rereading.
			m_JournalDayInfo = RYConfigManager.SharedInstance().ChefJournal[dayKey] as Dictionary<string,object>;
			m_Day = inDay;
		}
		else
		{
			m_JournalDayInfo = null;
			m_Day = -1;
		}
	}

	/// <summary>
	/// Returns start level for given day of journal
	/// </summary>
	public int GetStartLevelNumber(int inDay)
	{
		if(m_Day != inDay)
		{
			UpdateInfo(inDay);
		}

		// Stays 0 when the day or its "start_level" key is absent.
		int startLevel = 0;

		string startLevelKey = "start_level";
		if(m_JournalDayInfo != null && m_JournalDayInfo.ContainsKey(startLevelKey))
		{
			startLevel = Convert.ToInt32(m_JournalDayInfo[startLevelKey]);
		}

		return startLevel;
	}

	/// <summary>
	/// Returns end level for given day of journal
	/// </summary>
	public int GetEndLevelNumber(int inDay)
	{
		if(m_Day != inDay)
		{
			UpdateInfo(inDay);
		}

		int endLevel = 0;

		string endLevelKey = "end_level";
		if(m_JournalDayInfo != null && m_JournalDayInfo.ContainsKey(endLevelKey))
		{
			endLevel = Convert.ToInt32(m_JournalDayInfo[endLevelKey]);
		}

		return endLevel;
	}

	/// <summary>
	/// Returns list of task detail for given day of journal
	/// </summary>
	public List<TaskDetail> GetTaskDetails(int inDay)
	{
		if(m_Day != inDay)
		{
			UpdateInfo(inDay);
		}

		List<TaskDetail> taskDetails = new List<TaskDetail>();
		String tasksKey = "tasks";
		if(m_JournalDayInfo != null && m_JournalDayInfo.ContainsKey(tasksKey))
		{
			List<object> taskInfos = null;
			taskInfos = m_JournalDayInfo[tasksKey] as List<object>;

			// Each task entry must carry "id", "description" and "count", because the dictionary
			// indexers throw if any of these is missing.
			for(int i = 0; i < taskInfos.Count; i++)
			{
				Dictionary<string, object> taskinfo = taskInfos[i] as Dictionary<string, object>;
				JournalTaskType taskType = (JournalTaskType)Convert.ToInt32(taskinfo["id"]);

				// The id selects which extra fields are read. Intro and travel tasks read
				// "level_number", eDiscoverChefs reads "chef_id", eUpgradeChefs reads the chef id
				// plus the evolve and upgrade levels, and eCookNewRecipe reads a comma-separated
				// "recipe_id" string.
				switch(taskType)
				{
				case JournalTaskType.eRatIntroduction:
				case JournalTaskType.eMonsterIntroduction:
				case JournalTaskType.eTomatoPlantIntro:
				case JournalTaskType.eMagicIngredientsIntro:
				case JournalTaskType.ePotalsIntro:
				case JournalTaskType.eBreadToasterIntro:
				case JournalTaskType.ePopcornMachineIntro:
				case JournalTaskType.eTravelNewPlace:
					taskDetails.Add(new TaskDetail(taskType, taskinfo["description"] as string, Convert.ToInt32(taskinfo["count"]), Convert.ToInt32(taskinfo["level_number"])));
					break;

				case JournalTaskType.eDiscoverChefs:
					taskDetails.Add(new TaskDetail(taskType, taskinfo["description"] as string, Convert.ToInt32(taskinfo["count"]), Convert.ToInt32(taskinfo["chef_id"])));
					break;
				
				case JournalTaskType.eUpgradeChefs:
					taskDetails.Add(new TaskDetail(taskType, taskinfo["description"] as string, Convert.ToInt32(taskinfo["count"]), Convert.ToInt32(taskinfo["chef_id"]), Convert.ToInt32(taskinfo["evolve_level"]), Convert.ToInt32(taskinfo["upgrade_level"])));
					break;
				
				case JournalTaskType.eCookNewRecipe:
					taskDetails.Add(new TaskDetail(taskType, taskinfo["description"] as string, Convert.ToInt32(taskinfo["count"]), taskinfo["recipe_id"] as string));
					break;

				default:
					taskDetails.Add(new TaskDetail(taskType, taskinfo["description"] as string, Convert.ToInt32(taskinfo["count"])));
					break;
				}
			}
		}

		return taskDetails;
	}
	
	/// <summary>
	/// Returns number of tasks for given day of journal
	/// </summary>
	public int GetNumberOfTasks(int inDay)
	{
		if(m_Day != inDay)
		{
			UpdateInfo(inDay);
		}

		int numberOfTasks = 0;

		string tasksKey = "tasks";
		if(m_JournalDayInfo != null && m_JournalDayInfo.ContainsKey(tasksKey))
		{
			List<object> taskInfos = null;
			taskInfos = m_JournalDayInfo[tasksKey] as List<object>;

			numberOfTasks = taskInfos.Count;
		}

		return numberOfTasks;
	}

	/// <summary>
	/// Returns journal day for given level
	/// </summary>
	public int GetJournalDayForLevel(int userLevel)
	{
		int day = 0;

		string dayKeyFormat = "day_{0}";

		if(RYConfigManager.SharedInstance().ChefJournal != null)
		{
			int numDays = RYConfigManager.SharedInstance().ChefJournal.Count;
			// Only keys day_1 through day_N are tried, where N is the number of journal entries.
			// For a level of 12 where day_2 spans 10 to 20, the scan checks day_1 and then returns
			// 2.
			for (int i = 0; i < numDays; i++)
			{
				string dayKey = string.Format (dayKeyFormat, (i + 1));

				if(RYConfigManager.SharedInstance().ChefJournal.ContainsKey(dayKey))
				{
					// The cache is overwritten for every present day that is checked. It ends on
					// the matching day, or on the last present day when nothing matches and 0 is
					// returned.
					m_Day = i + 1;
					m_JournalDayInfo = RYConfigManager.SharedInstance().ChefJournal[dayKey] as Dictionary<string,object>;	
					
					// Both bounds are inclusive, and each day entry checked must hold
					// "start_level" and "end_level".
					if(m_JournalDayInfo != null && userLevel >= Convert.ToInt32(m_JournalDayInfo["start_level"]) && userLevel <= Convert.ToInt32(m_JournalDayInfo["end_level"]))
					{
						day = i + 1;
						break;
					}
				}
			}
		}

		return day;
	}

	public void Dispose()
	{
	}
}
