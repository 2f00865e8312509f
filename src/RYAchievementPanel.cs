/*
 * Shows an achievement banner that slides in and then out: InitPanel puts the panel at its hidden
 * spot and fills in the goal sprite and localized title. It then starts a drop tween and a delayed
 * rise tween. When the rise finishes, the UI manager is told and the banner destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RYAchievementPanel : MonoBehaviour
{
	[SerializeField]
	Image m_AchievementImg;

	[SerializeField]
	TMPro.TextMeshProUGUI m_CompleateText;

	[SerializeField]
	TMPro.TextMeshProUGUI m_TitleText;

	RectTransform rectTrans;

	/// <summary>
	/// Local Y positions: 1100 is the hidden spot above and 870 is the shown spot; on the devices
	/// checked in the move methods, 100 is added to both targets.
	/// </summary>
	float topValueUp = 1100;
	float topValueDown = 870;
	float moveTime = 0.2f;
	float waitTime = 3f;

	string mCurrentUrl = string.Empty;

	void Reset()
	{
		// The transform is cached here, and the tweens need it, so every path that moves the panel
		// must run Reset first.
		rectTrans = this.transform.GetComponent<RectTransform>();

		m_CompleateText.text = RYLocalizationManager.SharedInstance().getLocalizedString("achievement_unlocked");
		// The start spot is always 1100, even on devices whose rise target is 1200.
		rectTrans.localPosition = new Vector3(0, topValueUp, 0);
	}

	public void InitPanel(AchievedPanelDataStruct achievementData)
	{
		Reset();
		m_AchievementImg.sprite = RYAchievementManager.SharedInstance().GetAchievementGoalSprite(achievementData.achievementId);
		m_TitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(achievementData.TitleKey);
		startMoveDown ();
		// Both tweens start now, and the rise waits 3 s, so the banner drops by 0.2 s, rests until
		// 3.0 s, and is gone by 3.2 s.
		startMoveUp ();
	}

	void startMoveDown()
	{
		if (RYUtilities.IsDeviceIPhoneX() || RYUtilities.IsHighDisplayAndroidDevice())
		{
			rectTrans.DOLocalMoveY(topValueDown + 100, moveTime).SetEase(Ease.Linear);
		}
		else 
		{
			rectTrans.DOLocalMoveY(topValueDown, moveTime).SetEase(Ease.Linear);
		}
	}

	void startMoveUp()
	{
		if (RYUtilities.IsDeviceIPhoneX() || RYUtilities.IsHighDisplayAndroidDevice())
		{
			rectTrans.DOLocalMoveY(topValueUp + 100, moveTime).SetEase(Ease.Linear).SetDelay(waitTime).OnComplete(MoveCompleate);
		} 
		else 
		{
			rectTrans.DOLocalMoveY(topValueUp, moveTime).SetEase(Ease.Linear).SetDelay(waitTime).OnComplete(MoveCompleate);
		}
	}

	void UpdatePanelMove(float value)
	{
		rectTrans.localPosition = new Vector3(0, value, 0);
	}

	void MoveCompleate()
	{
		RYUserInterfaceManager.SharedInstance ().RemovedAchievementPanel ();
		Destroy (gameObject);
	}
}
