/*
 * Holds one parsed journal task: its type, description key, target count and whichever extra
 * fields its constructor fills. COUNT and IS_COMPLETE are the only values that can change after
 * construction.
 */
using System;
using System.Collections.Generic;
using Almevia;

public class TaskDetail
{
	private JournalTaskType m_TaskType;
	private string m_DescKey;
	private int m_Count;
	/// <summary>
	/// Fields that a constructor does not set keep -1, and m_RecipeIds stays null outside the
	/// recipe constructor.
	/// </summary>
	private int m_ChefId = -1;
	private int m_EvolveLevel = -1;
	private int m_UpgradeLevel = -1;
	private int m_LevelNumber = -1;
	private List<int> m_RecipeIds;
	private bool m_IsComplete = false;

	public TaskDetail (JournalTaskType inTaskType, string inDescKey, int inCount)
	{
		m_TaskType = inTaskType;
		m_DescKey = inDescKey;
		m_Count = inCount;
	}

	public TaskDetail (JournalTaskType inTaskType, string inDescKey, int inCount, int inExtraField)
	{
		m_TaskType = inTaskType;
		m_DescKey = inDescKey;
		m_Count = inCount;

		// The single extra value is a chef id for eDiscoverChefs and a level number for every
		// other type. Passing 9 with eDiscoverChefs gives CHEF_ID 9 and LEVEL_NUMBER -1.
		if(inTaskType == JournalTaskType.eDiscoverChefs)
		{
			m_ChefId = inExtraField;
		}
		else
		{
			m_LevelNumber = inExtraField;
		}
	}

	public TaskDetail (JournalTaskType inTaskType, string inDescKey, int inCount, int inChefId, int inEvolveLevel, int inUpgradeLevel)
	{
		m_TaskType = inTaskType;
		m_DescKey = inDescKey;
		m_Count = inCount;
		m_ChefId = inChefId;
		m_EvolveLevel = inEvolveLevel;
		m_UpgradeLevel = inUpgradeLevel;
	}

	public TaskDetail (JournalTaskType inTaskType, string inDescKey, int inCount, string inRecipeIds)
	{
		m_TaskType = inTaskType;
		m_DescKey = inDescKey;
		m_Count = inCount;
		m_RecipeIds = new List<int>();

		// A string such as "4,7,12" becomes the list 4, 7, 12, and each piece must convert to an
		// integer or Convert.ToInt32 throws.
		string[] splittedIds = inRecipeIds.Split(',');
		for(int i = 0;i < splittedIds.Length;i++)
		{
			m_RecipeIds.Add(Convert.ToInt32(splittedIds[i]));
		}
	}

	public JournalTaskType TASK_TYPE
	{
		get{return m_TaskType;}
	}

	public string DESCRIPTION_KEY
	{
		get{return m_DescKey;}
	}

	public int COUNT
	{
		get{return m_Count;}
		set{m_Count = value;}
	}

	public int CHEF_ID
	{
		get{return m_ChefId;}
	}

	public int EVOLVE_LEVEL
	{
		get{return m_EvolveLevel;}
	}

	public int UPGRADE_LEVEL
	{
		get{return m_UpgradeLevel;}
	}

	public int LEVEL_NUMBER
	{
		get{return m_LevelNumber;}
	}

	public List<int> RECIPE_ID
	{
		get{return m_RecipeIds;}
	}

	public bool IS_COMPLETE
	{
		get{return m_IsComplete;}
		set{m_IsComplete = value;}
	}
}
