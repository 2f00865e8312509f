using System;
using System.Collections.Generic;
using Almevia;
using UnityEngine;

/// <summary>
/// Session-wide values handed between screens that are not kept in any save file.
/// </summary>
public class RYAlmeviaExtraDataHolderManager
{
	private static RYAlmeviaExtraDataHolderManager mGlobalRef;

	public bool SET_FULL_ENERGY { get; set; }
	public bool BOOSTER_GLOW_ANIMATING { get; set; }
	public bool SPECIAL_EVNT_REWARD_SHOWING { get; set; }
	public bool SHOULD_DISPLAY_SUBSCRIPTION_LOGIN_PROMPT { get; set; }
	public int LAST_LEVEL_COMPLETED { get; set; }
	public int GAME_LAUNCH_NOTIFICATION_ID { get; set; }
	public FreeCredit FREE_CREDIT_DATA_LOCALNOTIF { get; set; }
	public FreeCredit FREE_CREDIT_DATA_SUPPORT { get; set; }

	private RYAlmeviaExtraDataHolderManager()
	{
		GAME_LAUNCH_NOTIFICATION_ID = -1;
	}

	public static RYAlmeviaExtraDataHolderManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYAlmeviaExtraDataHolderManager();
		}
		return mGlobalRef;
	}

	/// <summary>
	/// When the game was opened from a rewarded notification, prepares its gift for the level map.
	/// </summary>
	public void CreditGiftThroungRewardNotif(bool inOnResume)
	{
		if (GAME_LAUNCH_NOTIFICATION_ID <= 0 || FREE_CREDIT_DATA_LOCALNOTIF != null)
		{
			return;
		}
		int lDay = PlayerPrefs.GetInt("Analytics_reward_LN_Day", 0);
		foreach (LocalNotificationDataGeneric lNotif in RYLocalNotificationDetails.SharedInstance().GetDataRewardedDataFor(lDay))
		{
			if (lNotif.m_notifId == GAME_LAUNCH_NOTIFICATION_ID && lNotif.m_rewardsDectn != null && lNotif.m_rewardsDectn.Count > 0)
			{
				RYUtilities.LogText(string.Format("Reward notification {0} credited ({1})", lNotif.m_notifId, inOnResume ? "resume" : "launch"));
				FREE_CREDIT_DATA_LOCALNOTIF = new FreeCredit(lNotif.m_notifId, lNotif.m_rewardTitle, lNotif.m_rewardDesc, FreeCreditType.eLocalNotification, lNotif.m_rewardsDectn);
				break;
			}
		}
	}

	/// <summary>
	/// True when the game was opened from an achievement notification.
	/// </summary>
	public bool ShouldShowAchievementDialogue()
	{
		foreach (LocalNotificationDataGeneric lNotif in RYLocalNotificationDetails.SharedInstance().GetDataAchievementData())
		{
			if (lNotif.m_notifId == GAME_LAUNCH_NOTIFICATION_ID)
			{
				return true;
			}
		}
		return false;
	}
}
