using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// The special offer (SpecialOfferBundle), opened from the level map's offer button or by itself when an offer starts
/// ("auto_launch"), for the offer at "offer_index" of RYSpecialOfferManagerBundle: its name, gold, stars, price and the
/// time it has left, bought through the store. Only a paid offer is credited and taken off the list; otherwise the
/// screen says the purchase failed. Opened by itself, it hands the level map's start-up checks on when it closes.
/// </summary>
public class RYUIScreenSpecialOfferBundle : RYLevelMapCheckScreen
{
	/// <summary>The offer that ships with the game (RYSpecialOfferManagerBundle's own campaign id): the local starter pack.</summary>
	const int kStarterPackCampaignID = 998;

	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_goldText;
	[SerializeField] TextMeshProUGUI m_starText;
	[SerializeField] TextMeshProUGUI m_priceText;
	[SerializeField] TextMeshProUGUI m_timerText;
	[SerializeField] TextMeshProUGUI m_messageText;

	int m_offerIndex;
	bool m_hasOffer;
	RYSpecialOfferManagerBundle.OFFER_DETAILS m_offer;

	public override void UpdateDetails(object data)
	{
		Dictionary<string, object> info = (Dictionary<string, object>)((UserInterfaceCommunicationData)data).mOtherData;
		m_isFromPrePointerCheck = info.ContainsKey("auto_launch");
		m_offerIndex = Convert.ToInt32(info["offer_index"]);
		base.UpdateDetails(data);
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		List<RYSpecialOfferManagerBundle.OFFER_DETAILS> offers = RYSpecialOfferManagerBundle.SharedInstance().GetOfferDetailsBundleList();
		m_hasOffer = m_offerIndex >= 0 && m_offerIndex < offers.Count;
		if (m_hasOffer)
		{
			m_offer = offers[m_offerIndex];
			m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_offer.mOfferName);
			m_goldText.text = m_offer.mGoldCount.ToString("n0");
			m_starText.text = m_offer.mStarCount.ToString("n0");
			m_priceText.text = m_offer.mPrice.ToString("0.00");
			m_messageText.text = string.Empty;
			if (m_offer.mCompaignID == kStarterPackCampaignID)
			{
				PlayerPrefs.SetString(RYConstants.kRYStarterPackEndTime, m_offer.m_OfferEndTime.ToBinary().ToString());
				RYStarterPackLocalManager.SharedInstance().StartUpdateTimer();
			}
		}
		base.OnDialogueEntryAnimationStarted();
	}

	/// <summary>With no offer left to show (bought or run out), the screen closes at once.</summary>
	public override void OnDialogueEntryAnimationCompleted()
	{
		base.OnDialogueEntryAnimationCompleted();
		if (!m_hasOffer)
		{
			OnBackButtonClick();
		}
	}

	void Update()
	{
		if (m_hasOffer)
		{
			TimeSpan left = m_offer.m_OfferEndTime.Subtract(DateTime.Now);
			m_timerText.text = RYUtilities.timeDisplay(left > TimeSpan.Zero ? left : TimeSpan.Zero);
		}
	}

	public void OnClickBuyButton()
	{
		RYInAppManager.SharedInstance().PurchaseProduct(m_offer.mStoreSpecificID, (bool paid) =>
		{
			if (!paid)
			{
				m_messageText.text = RYLocalizationManager.SharedInstance().getLocalizedString("purchase_failed");
				return;
			}
			RYUserConfigManager config = RYUserConfigManager.SharedInstance();
			config.SetUserBalance(CurrencyType.eGoldBars, config.GetUserBalance(CurrencyType.eGoldBars) + m_offer.mGoldCount);
			config.SetUserBalance(CurrencyType.eStars, config.GetUserBalance(CurrencyType.eStars) + m_offer.mStarCount);
			RYAnalyticsEventManager.SharedInstance().OfferPackPurchaseDoneEvents(m_offer.mAnalyticsName, m_offer.mStoreSpecificID, m_offer.mPrice, m_offer.mGoldCount, m_offer.mStarCount);
			RYSpecialOfferManagerBundle.SharedInstance().OfferPurchased(m_offer.mCompaignID);
			OnBackButtonClick();
		});
	}

	public override void OnBackButtonClick()
	{
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE));
		base.OnBackButtonClick();
	}
}
