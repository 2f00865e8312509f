using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The more-lives pop-up (GetMoreLivesPopUp), opened by the level map's heart button, a level tapped with too few lives
/// and the level-failed screen's try again: it shows the lives and the refill countdown, refills the lives for the gold
/// price of the game config and gives a life for a rewarded video. Short of gold, the gold shop opens.
/// As SpecialEventGetMoreLivesPopUp it stands for the special event's own hearts (RYSpecialEventEnergyController): their
/// count, countdown and refill for the same price, with no video.
/// </summary>
public class RYUIScreenGetMoreLives : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_livesText;
	[SerializeField] TextMeshProUGUI m_timerText;
	[SerializeField] TextMeshProUGUI m_refillCostText;
	[SerializeField] Button m_watchVideoButton;

	/// <summary>
	/// Whether the screen stands for the special event's hearts rather than the lives.
	/// </summary>
	bool IS_EVENT_HEARTS
	{
		get { return UI_STATE == UserInterfaceStates.SpecialEventGetMoreLivesPopUp; }
	}

	public override void UpdateDetails(object data)
	{
		StopListening();
		m_watchVideoButton.gameObject.SetActive(!IS_EVENT_HEARTS);
		if (IS_EVENT_HEARTS)
		{
			GameEventManager.Instance.SpecialEventSetEnergyText += SetLivesText;
			GameEventManager.Instance.SpecialEventSetEnergyTimerText += SetTimerText;
			SetLivesText(RYSpecialEventEnergyController.SharedInstance().CURRENT_ENERGY_STRING);
		}
		else
		{
			GameEventManager.Instance.EventSetEnergyText += SetLivesText;
			GameEventManager.Instance.EventSetEnergyTimerText += SetTimerText;
			SetLivesText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
		}
		m_refillCostText.text = RYConfigManager.SharedInstance().NoMoreLivesCost().ToString("n0");
		base.UpdateDetails(data);
	}

	void OnDestroy()
	{
		StopListening();
	}

	void StopListening()
	{
		GameEventManager.Instance.EventSetEnergyText -= SetLivesText;
		GameEventManager.Instance.EventSetEnergyTimerText -= SetTimerText;
		GameEventManager.Instance.SpecialEventSetEnergyText -= SetLivesText;
		GameEventManager.Instance.SpecialEventSetEnergyTimerText -= SetTimerText;
	}

	void SetLivesText(string inLives)
	{
		m_livesText.text = inLives;
	}

	void SetTimerText(string inTime)
	{
		m_timerText.text = inTime;
	}

	/// <summary>
	/// Refills the lives (or the event's hearts) for gold and counts the purchase; short of gold, opens the gold shop.
	/// </summary>
	public void OnClickRefillButton()
	{
		if (!RYUIScreenShop.PayGold(RYConfigManager.SharedInstance().NoMoreLivesCost(), "Refill_Lives", UI_STATE))
		{
			return;
		}
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		config.SetNoMoreLivesPurchasedCount(config.GetNoMoreLivesPurchasedCount() + 1);
		if (IS_EVENT_HEARTS)
		{
			RYSpecialEventEnergyController.SharedInstance().SetFullEnergy();
		}
		else
		{
			RYEnergyController.SharedInstance().SetFullEnergy();
		}
		OnBackButtonClick();
	}

	/// <summary>
	/// A watched rewarded video gives a life.
	/// </summary>
	public void OnClickWatchVideoButton()
	{
		RYAdsManager.SharedInstance().ShowAdsForType(AdsType.eRewardedVideo, (bool watched, bool failed) =>
		{
			if (watched)
			{
				RYEnergyController.SharedInstance().IncreaseEnergy();
				GameEventManager.Instance.OnEventSetEnergyText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
				RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(1, "rewarded_video");
			}
		}, AdsDisplayArea.eAddLives, "GetMoreLives");
	}
}
