using System;
using System.Collections.Generic;
using System.IO;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Keeps the saved config copies in step with the game: when the game version changes, the saved
/// copies are dropped so that the configs shipped with the new version are read; configs the server
/// changed are fetched at launch; configs changed during play are written back through RYConfigManager.
/// </summary>
public class RYConfigUpdateManager
{
	private static RYConfigUpdateManager mGlobalRef;
	private const string kConfigVersionKey = "config_game_version";
	private const string kFingerprintKey = "config_fingerprint";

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
		if (lSavedVersion != Application.version)
		{
			foreach (string lConfig in kShippedConfigs)
			{
				RYUtilities.Delete(lConfig);
			}
			for (int lFile = 1; File.Exists(string.Format("{0}/{1}.json", Application.persistentDataPath, string.Format(RYConstants.kRYLevelDetails, lFile))); lFile++)
			{
				RYUtilities.Delete(string.Format(RYConstants.kRYLevelDetails, lFile));
			}
			PlayerPrefs.DeleteKey(kFingerprintKey);
			PlayerPrefs.SetString(kConfigVersionKey, Application.version);
			PlayerPrefs.Save();
		}
		FetchChangedConfigs();
	}

	/// <summary>
	/// The server names each config's fingerprint; the configs whose fingerprint differs from the saved one are
	/// fetched and saved over the shipped copies, read from the next launch on.
	/// </summary>
	private void FetchChangedConfigs()
	{
		RYServerInterface.SharedInstance().GetConfigFingerPrint((RYServerResponse inResponse) =>
		{
			Dictionary<string, object> lPrints = Data(inResponse, "fingerprint");
			if (lPrints == null)
			{
				return;
			}
			Dictionary<string, object> lSaved = Json.Deserialize(PlayerPrefs.GetString(kFingerprintKey, "{}")) as Dictionary<string, object>;
			List<object> lChanged = new List<object>();
			foreach (KeyValuePair<string, object> lPrint in lPrints)
			{
				if (!lSaved.ContainsKey(lPrint.Key) || lSaved[lPrint.Key].ToString() != lPrint.Value.ToString())
				{
					lChanged.Add(lPrint.Key);
				}
			}
			if (lChanged.Count == 0)
			{
				return;
			}
			RYServerInterface.SharedInstance().FetchUpdateConfigs(lChanged, (RYServerResponse inConfigs) =>
			{
				Dictionary<string, object> lConfigs = Data(inConfigs, null);
				foreach (string lName in lChanged)
				{
					if (lConfigs != null && lConfigs.ContainsKey(lName))
					{
						RYUtilities.SaveToFile(lName, RYUtilities.GetUTF8EncodedBytes(Json.Serialize(lConfigs[lName])), Application.persistentDataPath, true);
						lSaved[lName] = lPrints[lName];
					}
				}
				PlayerPrefs.SetString(kFingerprintKey, Json.Serialize(lSaved));
			});
		});
	}

	private static Dictionary<string, object> Data(RYServerResponse inResponse, string inKey)
	{
		Dictionary<string, object> lData = inResponse.m_status == eResponseStatus.Success ? inResponse.m_data as Dictionary<string, object> : null;
		return inKey == null || lData == null ? lData : lData.ContainsKey(inKey) ? lData[inKey] as Dictionary<string, object> : null;
	}

	public void SaveUpdatedConfigToFile()
	{
		RYConfigManager.SharedInstance().WriteConfigFiles(true);
	}
}
