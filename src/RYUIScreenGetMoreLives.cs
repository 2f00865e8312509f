using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;

/// <summary>
/// The more-lives pop-up (GetMoreLivesPopUp), opened by the level map's heart button, a level tapped with too few lives
/// and the level-failed screen's try again: it shows the lives and the refill countdown, refills the lives for the gold
/// price of the game config and gives a life for a rewarded video. Short of gold, the gold shop opens.
/// </summary>
public class RYUIScreenGetMoreLives : RYUserInterface
{
	[SerializeField] TextMeshProUGUI m_livesText;
	[SerializeField] TextMeshProUGUI m_timerText;
	[SerializeField] TextMeshProUGUI m_refillCostText;

	public override void UpdateDetails(object data)
	{
		GameEventManager.Instance.EventSetEnergyText -= SetLivesText;
		GameEventManager.Instance.EventSetEnergyText += SetLivesText;
		GameEventManager.Instance.EventSetEnergyTimerText -= SetTimerText;
		GameEventManager.Instance.EventSetEnergyTimerText += SetTimerText;
		SetLivesText(RYEnergyController.SharedInstance().GetCurrentEnergy().ToString());
		m_refillCostText.text = RYConfigManager.SharedInstance().NoMoreLivesCost().ToString("n0");
		base.UpdateDetails(data);
	}

	void OnDestroy()
	{
		GameEventManager.Instance.EventSetEnergyText -= SetLivesText;
		GameEventManager.Instance.EventSetEnergyTimerText -= SetTimerText;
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
	/// Refills the lives for gold and counts the purchase; short of gold, opens the gold shop.
	/// </summary>
	public void OnClickRefillButton()
	{
		if (!RYUIScreenShop.PayGold(RYConfigManager.SharedInstance().NoMoreLivesCost(), "Refill_Lives", UI_STATE))
		{
			return;
		}
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		config.SetNoMoreLivesPurchasedCount(config.GetNoMoreLivesPurchasedCount() + 1);
		RYEnergyController.SharedInstance().SetFullEnergy();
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
