using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// The in-game booster shop (InGameBoosterShop), opened by a booster button with none left: a button per pack of that
/// booster in virtual_items_details ([gold price, booster count]). A pack is bought with gold; the boosters are added to
/// the player's count and the game screen shows them when the shop closes. Short of gold, the gold shop opens.
/// </summary>
public class RYUIScreenInGameBoosterShop : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_descText;
	[SerializeField] Button[] m_packButtons;
	[SerializeField] TextMeshProUGUI[] m_packTexts;

	VirtualPurchaseItems m_item;
	List<object> m_packs;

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
		m_item = (VirtualPurchaseItems)((UserInterfaceCommunicationData)data).mOtherData;
		base.UpdateDetails(data);
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		m_descText.text = RYLocalizationManager.SharedInstance().getLocalizedString(Convert.ToString(RYVirtualItemDetailManager.SharedInstance().getVirtualCurrencyParam(m_item, VirtualItemsParam.eDescription)));
		m_packs = RYVirtualItemDetailManager.SharedInstance().GetInGameBoosterPacksDetails(m_item) as List<object> ?? new List<object>();
		for (int i = 0; i < m_packButtons.Length; i++)
		{
			List<object> pack = i < m_packs.Count ? m_packs[i] as List<object> : null;
			m_packButtons[i].gameObject.SetActive(pack != null);
			m_packTexts[i].gameObject.SetActive(pack != null);
			if (pack != null)
			{
				m_packTexts[i].text = string.Format("x{0} : {1}", pack[1], pack[0]);
			}
		}
		base.OnDialogueEntryAnimationStarted();
	}

	public void OnClickBuyPack(int inIndex)
	{
		List<object> pack = m_packs[inIndex] as List<object>;
		int count = Convert.ToInt32(pack[1]);
		if (!RYUIScreenShop.PayGold(Convert.ToInt32(pack[0]), "InGame_Booster_" + m_item, UI_STATE))
		{
			return;
		}
		RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(m_item, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(m_item) + count);
		RYAnalyticsEventManager.SharedInstance().BoosterSources("ingame_booster_shop", new Dictionary<VirtualPurchaseItems, int> { { m_item, count } });
		OnBackButtonClick();
	}

	public override void OnBackButtonClick()
	{
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE));
		base.OnBackButtonClick();
	}
}
