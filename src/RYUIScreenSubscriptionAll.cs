using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// The subscription screen (SubscriptionAllScreen), opened from the level map's subscription button and from Settings:
/// the packs of the subscription config, each with its name, price and subscribe button. Subscribing opens the terms in
/// purchase mode; only when they come back accepted is the pack bought through the store. A paid pack becomes the
/// player's subscription; otherwise the screen says the purchase failed.
/// </summary>
public class RYUIScreenSubscriptionAll : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_titleText;
	[SerializeField] TextMeshProUGUI m_messageText;
	[SerializeField] Button[] m_subscribeButtons;
	[SerializeField] TextMeshProUGUI[] m_packTexts;

	List<object> m_packs;
	Dictionary<string, object> m_pack;

	void Start()
	{
		for (int i = 0; i < m_subscribeButtons.Length; i++)
		{
			int index = i;
			m_subscribeButtons[i].onClick.AddListener(() => OnClickSubscribe(index));
		}
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		m_packs = RYSubscriptionManager.SharedInstance().GetSubscriptionPacks() ?? new List<object>();
		m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription");
		m_messageText.text = string.Empty;
		for (int i = 0; i < m_subscribeButtons.Length; i++)
		{
			Dictionary<string, object> pack = i < m_packs.Count ? m_packs[i] as Dictionary<string, object> : null;
			m_subscribeButtons[i].gameObject.SetActive(pack != null);
			m_packTexts[i].gameObject.SetActive(pack != null);
			if (pack != null)
			{
				m_packTexts[i].text = string.Format("{0} : {1:0.00}", RYLocalizationManager.SharedInstance().getLocalizedString(pack["pack_name"].ToString()), Convert.ToSingle(pack["price"]));
			}
		}
		base.OnDialogueEntryAnimationStarted();
	}

	public void OnClickSubscribe(int inIndex)
	{
		m_pack = m_packs[inIndex] as Dictionary<string, object>;
		Dictionary<string, object> data = new Dictionary<string, object>();
		data["for_purchase"] = true;
		RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionTermsAndCondition, new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, data));
	}

	/// <summary>Back from the terms, the chosen pack is bought only when they were accepted.</summary>
	public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
	{
		base.OnPopUpClosed(inData);
		if (inData != null && inData.mSourceState == UserInterfaceStates.SubscriptionTermsAndCondition && RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED)
		{
			Dictionary<string, object> pack = m_pack;
			RYInAppManager.SharedInstance().PurchaseProduct(pack["product_id"].ToString(), (bool paid) =>
			{
				if (paid)
				{
					// The pack is saved as the player's subscription, running for its days from now.
					Dictionary<string, object> info = new Dictionary<string, object>(pack);
					info["expiry"] = DateTimeOffset.UtcNow.AddDays(Convert.ToDouble(pack["days"])).ToUnixTimeSeconds();
					RYUserConfigManager.SharedInstance().SaveSubscriptionInfo(info);
					RYSubscriptionManager.SharedInstance().InitializeSubscriptionAfterSync();
				}
				m_messageText.text = RYLocalizationManager.SharedInstance().getLocalizedString(paid ? "purchase_success" : "purchase_failed");
			});
		}
	}

	public override void OnBackButtonClick()
	{
		SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE));
		base.OnBackButtonClick();
	}
}
