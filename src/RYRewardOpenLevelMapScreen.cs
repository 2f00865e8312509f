using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// An opened reward: a gift on the level map, or a finished special-event stage. It shows the rewards;
/// claiming credits them once and marks the gift or the stage claimed. The level map hands
/// { level number: GiftType } (the rewards are gift_config's for that type); the special event screen
/// hands null (the rewards are the current stage's entry of the event's "rewards" list). Rewards are
/// { AppleWatchRewardType value: count }.
/// As RewardLevelMapScreen it is the preview of a gift on a level not reached yet: it shows the gift's rewards and
/// credits nothing; its claim only closes.
/// </summary>
public class RYRewardOpenLevelMapScreen : RYUserInterface
{
	[SerializeField] Image[] m_rewardImages;
	[SerializeField] TextMeshProUGUI[] m_rewardCounts;
	[SerializeField] Sprite[] m_rewardSprites = new Sprite[8];

	Dictionary<AppleWatchRewardType, int> m_rewards;
	GiftType m_giftType;
	int m_giftLevel;

	public override void UpdateDetails(object data)
	{
		Dictionary<string, object> rewards;
		m_giftLevel = -1;
		if (data is Dictionary<string, GiftType> gift)
		{
			foreach (KeyValuePair<string, GiftType> pair in gift)
			{
				m_giftLevel = Convert.ToInt32(pair.Key);
				m_giftType = pair.Value;
			}
			rewards = RYGiftManager.SharedInstance().GetGiftRewards(m_giftType);
		}
		else
		{
			List<object> stages = RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eRewardDetails) as List<object>;
			int stage = RYSpecialEventManager.SharedInstance().SELECTED_STAGE_INDEX;
			rewards = stages != null && stage < stages.Count ? stages[stage] as Dictionary<string, object> : null;
		}
		m_rewards = new Dictionary<AppleWatchRewardType, int>();
		foreach (KeyValuePair<string, object> reward in rewards ?? new Dictionary<string, object>())
		{
			m_rewards[(AppleWatchRewardType)Convert.ToInt32(reward.Key)] = Convert.ToInt32(reward.Value);
		}
		int slot = 0;
		foreach (KeyValuePair<AppleWatchRewardType, int> reward in m_rewards)
		{
			m_rewardImages[slot].sprite = m_rewardSprites[(int)reward.Key];
			m_rewardCounts[slot].text = reward.Value.ToString();
			slot++;
		}
		for (int i = 0; i < m_rewardImages.Length; i++)
		{
			m_rewardImages[i].gameObject.SetActive(i < slot);
			m_rewardCounts[i].gameObject.SetActive(i < slot);
		}
		base.UpdateDetails(data);
	}

	public override void OnBackButtonClick()
	{
		OnClickClaim();
	}

	/// <summary>
	/// Credits the rewards (once, none in the preview) and closes; a claimed stage lets the special event move on.
	/// </summary>
	public void OnClickClaim()
	{
		Dictionary<AppleWatchRewardType, int> rewards = UI_STATE == UserInterfaceStates.RewardLevelMapScreen ? null : m_rewards;
		m_rewards = null;
		if (rewards != null)
		{
			RYGiftFromUsSimpleDialogue.CreditRewards(rewards, m_giftLevel == -1 ? "special_event_reward" : "level_map_gift");
			if (m_giftLevel != -1)
			{
				RYUserConfigManager.SharedInstance().setGiftClaimedForLevel(m_giftType, m_giftLevel);
				RYAnalyticsEventManager.SharedInstance().LevelMapRewardClaimed(m_giftType, new Dictionary<string, object>(), new Dictionary<VirtualPurchaseItems, int>());
			}
		}
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE));
		base.OnBackButtonClick();
		if (rewards != null && m_giftLevel == -1)
		{
			RYSpecialEventManager.SharedInstance().RewardClaimed(true);
		}
	}
}
