using System;
using System.Collections.Generic;
using System.IO;
using Almevia;
using UnityEngine;

/// <summary>
/// Keeps the saved config copies in step with the game: when the game version changes, the saved
/// copies are dropped so that the configs shipped with the new version are read; configs changed
/// during play are written back through RYConfigManager.
/// </summary>
public class RYConfigUpdateManager
{
	private static RYConfigUpdateManager mGlobalRef;
	private const string kConfigVersionKey = "config_game_version";

	private static readonly string[] kShippedConfigs =
	{
		RYConstants.kRYConfigDetail, RYConstants.kRYTutorialDetails, RYConstants.kRYSkillDetails, RYConstants.kRYChefBoxDetails,
		RYConstants.kRYSpecialEvent, RYConstants.kRYChefJournal, RYConstants.kRYKitchenSetDetails, RYConstants.kRYSoundConfig,
		RYConstants.kRYAdsDisplayDetails, RYConstants.kRYChefDetails, RYConstants.kRYChefBoosterDetails, RYConstants.kRYRecipeDetails,
		RYConstants.kRYApplianceDetails, RYConstants.kRYHintDetails, RYConstants.kRYVirtualItemsDetails, RYConstants.kRYAchievementDetails,
		RYConstants.kRYDailyLoginConfig, RYConstants.kRYLocalNotifDetails, RYConstants.kRYRecipesBundleDetails, RYConstants.kRYGridBundleDetails,
	};

	public static RYConfigUpdateManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYConfigUpdateManager();
		}
		return mGlobalRef;
	}

	public void UpdateGameConfigIfRequired()
	{
		string lSavedVersion = PlayerPrefs.GetString(kConfigVersionKey, string.Empty);
		if (lSavedVersion == Application.version)
		{
			return;
		}
		foreach (string lConfig in kShippedConfigs)
		{
			RYUtilities.Delete(lConfig);
		}
		for (int lFile = 1; File.Exists(string.Format("{0}/{1}.json", Application.persistentDataPath, string.Format(RYConstants.kRYLevelDetails, lFile))); lFile++)
		{
			RYUtilities.Delete(string.Format(RYConstants.kRYLevelDetails, lFile));
		}
		PlayerPrefs.SetString(kConfigVersionKey, Application.version);
		PlayerPrefs.Save();
	}

	public void SaveUpdatedConfigToFile()
	{
		RYConfigManager.SharedInstance().WriteConfigFiles(true);
	}
}
