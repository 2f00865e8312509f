/*
 * Fills the free-credit panel from a FreeCredit offer and, on Continue, grants that offer's
 * rewards and closes the simple dialogue. UpdateDialogue keeps the offer in m_freeCredit and fills
 * one reward slot per reward, up to the number of image slots. OnClickContinue takes the stored
 * offer and clears the field before crediting it. The static CreditRewards maps each reward kind
 * onto a booster count, energy, unlimited lives or a currency balance, and logs analytics for
 * hearts, gold and stars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;

/// <summary>
/// Free-credit panel of the simple dialogue (deep-link offers): shows the offer's title, text and
/// rewards; Continue credits the rewards once and closes the dialogue.
/// </summary>
public class RYGiftFromUsSimpleDialogue : MonoBehaviour
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_descText;
	[SerializeField] Image[] m_rewardImages;
	[SerializeField] TextMeshProUGUI[] m_rewardCounts;
	/// <summary>
	/// Indexed by the numeric AppleWatchRewardType value of a reward, not by slot, so its order has
	/// to follow that enum.
	/// </summary>
	[SerializeField] Sprite[] m_rewardSprites = new Sprite[8];
	FreeCredit m_freeCredit;

	public void UpdateDialogue(FreeCredit credit)
	{
		m_freeCredit = credit;
		// Every slot is hidden first, so a null offer, or one with fewer rewards than slots,
		// leaves the unused slots hidden.
		for (int i = 0; i < m_rewardImages.Length; i++)
		{
			m_rewardImages[i].gameObject.SetActive(false);
		}
		if (credit == null)
		{
			return;
		}
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(credit.m_offerTitle);
		m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString(credit.m_offerDesc);
		int slot = 0;
		foreach (KeyValuePair<AppleWatchRewardType, int> pair in credit.m_rewardedItems)
		{
			// Rewards past the last image slot are not shown; m_rewardCounts is indexed by the
			// same slot number as m_rewardImages.
			if (slot >= m_rewardImages.Length)
			{
				break;
			}
			m_rewardImages[slot].sprite = m_rewardSprites[(int)pair.Key];
			m_rewardCounts[slot].text = pair.Value.ToString();
			m_rewardImages[slot].gameObject.SetActive(true);
			slot++;
		}
	}

	public void OnClickContinue()
	{
		if (m_freeCredit != null)
		{
			// The field is cleared before crediting, so a second tap on Continue credits nothing,
			// and the dialogue closes in either case.
			FreeCredit credit = m_freeCredit;
			m_freeCredit = null;
			// The analytics source is "free_credit_" followed by the credit type's enum name.
			CreditRewards(credit.m_rewardedItems, "free_credit_" + credit.m_creditType.ToString());
		}
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eCreditFreeOffer);
	}

	/// <summary>
	/// Adds each reward to the player's balance; source names where it came from for analytics.
	/// </summary>
	public static void CreditRewards(Dictionary<AppleWatchRewardType, int> rewards, string source)
	{
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		foreach (KeyValuePair<AppleWatchRewardType, int> pair in rewards)
		{
			// Reward kinds with no case here are skipped without any credit or log.
			switch (pair.Key)
			{
				// Each booster reward adds its count to the stored count of the matching in-game
				// booster, e.g. 2 pickers with 3 smashers in stock gives 5. ePicker maps to
				// eSmasher and eSwaper to eSwapper.
				case AppleWatchRewardType.ePicker:
					config.SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, config.GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher) + pair.Value, true);
					break;
				case AppleWatchRewardType.eColorBomb:
					config.SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, config.GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb) + pair.Value, true);
					break;
				case AppleWatchRewardType.eSwaper:
					config.SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, config.GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper) + pair.Value, true);
					break;
				case AppleWatchRewardType.eMagicWand:
					config.SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, config.GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand) + pair.Value, true);
					break;
				case AppleWatchRewardType.eHeart:
					// Hearts go through the energy controller and are logged as a lives source;
					// unlimited lives are added with no analytics call.
					RYEnergyController.SharedInstance().CreditEnergy(pair.Value);
					RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(pair.Value, source);
					break;
				case AppleWatchRewardType.eUnlimitedHeart:
					RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(pair.Value);
					break;
				case AppleWatchRewardType.eGold:
					config.SetUserBalance(CurrencyType.eGoldBars, config.GetUserBalance(CurrencyType.eGoldBars) + pair.Value, true);
					RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(pair.Value, source);
					break;
				case AppleWatchRewardType.eStars:
					config.SetUserBalance(CurrencyType.eStars, config.GetUserBalance(CurrencyType.eStars) + pair.Value, true);
					// The level label is the next level to play, zero-padded to three digits: with
					// 11 levels completed it reads Level_012.
					RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(pair.Value, source, "Level_" + (config.LevelProgress.Count + 1).ToString("D3"));
					break;
			}
		}
	}
}
