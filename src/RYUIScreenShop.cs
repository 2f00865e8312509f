using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// The gold shop (ShopGoldbarUIScreen) and the star shop (ShopStarUIScreen): a button per store pack of the screen's
/// currency (iap_details), each bought through the store. Only a pack the store says is paid is credited and counted as
/// a purchase; otherwise the screen says the purchase failed. Closing tells the screen below which shop it was.
/// </summary>
public class RYUIScreenShop : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_balanceText;
	[SerializeField] TextMeshProUGUI m_messageText;
	[SerializeField] Button[] m_packButtons;
	[SerializeField] TextMeshProUGUI[] m_packTexts;

	UserInterfaceStates m_sourceState;
	List<object> m_packs;

	CurrencyType CURRENCY
	{
		get { return UI_STATE == UserInterfaceStates.ShopStarUIScreen ? CurrencyType.eStars : CurrencyType.eGoldBars; }
	}

	void Start()
	{
		for (int i = 0; i < m_packButtons.Length; i++)
		{
			int index = i;
			m_packButtons[i].onClick.AddListener(() => OnClickBuyPack(index));
		}
	}

	public override void UpdateDetails(object data)
	{
		UserInterfaceCommunicationData comm = data as UserInterfaceCommunicationData;
		m_sourceState = comm != null ? comm.mSourceState : UserInterfaceStates.NoState;
		base.UpdateDetails(data);
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		RYAdsManager.SharedInstance().IS_IAP_PURCHASE_FAIL = false;
		m_packs = RYConfigManager.SharedInstance().GetIAPPacks(CURRENCY);
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(CURRENCY == CurrencyType.eStars ? "shop_stars_title" : "shop_goldbars_title");
		m_messageText.text = string.Empty;
		for (int i = 0; i < m_packButtons.Length; i++)
		{
			Dictionary<string, object> pack = i < m_packs.Count ? m_packs[i] as Dictionary<string, object> : null;
			m_packButtons[i].gameObject.SetActive(pack != null);
			m_packTexts[i].gameObject.SetActive(pack != null);
			if (pack != null)
			{
				m_packTexts[i].text = string.Format("{0:n0} : {1:0.00}", Convert.ToInt32(pack["count"]), Convert.ToSingle(pack["price"]));
			}
		}
		UpdateBalance();
		base.OnDialogueEntryAnimationStarted();
	}

	void UpdateBalance()
	{
		m_balanceText.text = RYUserConfigManager.SharedInstance().GetUserBalance(CURRENCY).ToString("n0");
	}

	public void OnClickBuyPack(int inIndex)
	{
		Dictionary<string, object> pack = m_packs[inIndex] as Dictionary<string, object>;
		string productId = pack["product_id"].ToString();
		RYInAppManager.SharedInstance().PurchaseProduct(productId, (bool paid) =>
		{
			if (paid)
			{
				int count = Convert.ToInt32(pack["count"]);
				RYUserConfigManager.SharedInstance().SetUserBalance(CURRENCY, RYUserConfigManager.SharedInstance().GetUserBalance(CURRENCY) + count);
				RYAnalyticsEventManager.SharedInstance().IAPPurchaseDoneEvents(productId, CURRENCY, productId, Convert.ToSingle(pack["price"]), count, m_sourceState.ToString());
			}
			m_messageText.text = RYLocalizationManager.SharedInstance().getLocalizedString(paid ? "purchase_success" : "purchase_failed");
			UpdateBalance();
		});
	}

	public override void OnBackButtonClick()
	{
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE));
		base.OnBackButtonClick();
	}

	/// <summary>
	/// Pays inPrice in gold, counted as spent on inSink, for the screen inSource: true when paid. Short of gold, nothing
	/// is paid and the gold shop opens over inSource.
	/// </summary>
	public static bool PayGold(int inPrice, string inSink, UserInterfaceStates inSource)
	{
		long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) - inPrice;
		if (gold < 0)
		{
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, new UserInterfaceCommunicationData(inSource));
			return false;
		}
		RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, gold);
		RYAnalyticsEventManager.SharedInstance().GoldSinkByLevel(inPrice, inSink);
		return true;
	}
}
