using UnityEngine;
using DG.Tweening;
using TMPro;
using Almevia;
using Almevia.UserInterface;

/// <summary>
/// One in-game booster button of the game screen's tray (picker, colour bomb, swapper, magic wand).
/// A tap selects the booster for use on the board, or deselects it; with none left it opens the
/// booster shop, except in the booster's own tutorial, where it is selected (and used free) as if in
/// stock. Its visuals are under child 0, which the game screen dims and moves.
/// </summary>
public class RYInGameUI : MonoBehaviour
{
	public InGameUIDisplay m_currentInGameType;
	[SerializeField] TextMeshProUGUI m_countText;
	[SerializeField] TextMeshProUGUI m_addedText;
	[SerializeField] GameObject m_lockObj;
	[SerializeField] Animator m_animator;
	bool m_isSelected = false;

	public InGameUIDisplay INGAME_BOOSTER_TYPE { get { return m_currentInGameType; } }
	public bool IS_SELECTED { get { return m_isSelected; } }
	public bool IS_UNLOCKED { get { return RYUserConfigManager.SharedInstance().isBoosterUnlocked(PURCHASE_ITEM); } }

	VirtualPurchaseItems PURCHASE_ITEM
	{
		get
		{
			switch (m_currentInGameType)
			{
				case InGameUIDisplay.eColorBomb: return VirtualPurchaseItems.eColorBomb;
				case InGameUIDisplay.eSwapper: return VirtualPurchaseItems.eSwapper;
				case InGameUIDisplay.eMagicWand: return VirtualPurchaseItems.eMagicWand;
				default: return VirtualPurchaseItems.eSmasher;
			}
		}
	}

	/// <summary>
	/// This booster's own tutorial is in view: it points at this button, then at where to use the booster.
	/// </summary>
	bool IN_OWN_TUTORIAL
	{
		get
		{
			RYTutorialDetail step = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
			if (!RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW || step == null)
			{
				return false;
			}
			return (step.TUTORIAL_TYPE == TutorialType.ePicker && m_currentInGameType == InGameUIDisplay.ePicker)
				|| (step.TUTORIAL_TYPE == TutorialType.eColorBomb && m_currentInGameType == InGameUIDisplay.eColorBomb)
				|| (step.TUTORIAL_TYPE == TutorialType.eSwapper && m_currentInGameType == InGameUIDisplay.eSwapper)
				|| (step.TUTORIAL_TYPE == TutorialType.eMagicWandTutorial && m_currentInGameType == InGameUIDisplay.eMagicWand);
		}
	}

	public void OnBooster_PickerClicked()
	{
		if (!IS_UNLOCKED)
		{
			return;
		}
		RYGamePlayScreen screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
		if (m_isSelected)
		{
			deSelect();
			screen.hideBoosterUsageUI();
		}
		else if (RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(PURCHASE_ITEM) <= 0 && !IN_OWN_TUTORIAL)
		{
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.InGameBoosterShop, new RYUserInterface.UserInterfaceCommunicationData(Almevia.UserInterface.UserInterfaceStates.GameScene, AlertStatus.eNuetral, PURCHASE_ITEM));
		}
		else
		{
			m_isSelected = true;
			transform.GetChild(0).DOScale(Vector3.one * 1.2f, 0.2f);
			screen.displayBoosterUsageUI(PURCHASE_ITEM, gameObject);
			moveTutorialOn();
		}
	}

	/// <summary>
	/// The booster tutorial that points at this button moves on; the board, kept from touches while the button was
	/// the only way forward, takes them again.
	/// </summary>
	void moveTutorialOn()
	{
		RYTutorialDetail step = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
		RYGameSceneManager scene = RYGameSceneManager.SharedInstance();
		switch (m_currentInGameType)
		{
			case InGameUIDisplay.eColorBomb: scene.OnColorBombClicked(); break;
			case InGameUIDisplay.eSwapper: scene.OnSwapperClicked(); break;
			case InGameUIDisplay.eMagicWand: scene.OnMagicWandClicked(); break;
			default: scene.OnPickerClicked(); break;
		}
		if (step != RYTutorialManager.SharedInstance().CURRENT_TUTORIAL)
		{
			RYGamePlayer.SharedInstance().m_disableTouch = false;
		}
	}

	public void deSelect()
	{
		m_isSelected = false;
		transform.GetChild(0).DOScale(Vector3.one, 0.2f);
	}

	public void updateInGameBoosterCount()
	{
		int count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(PURCHASE_ITEM);
		m_countText.text = count > 0 ? count.ToString() : "+";
	}

	public void updateInGameBoostersDisplay()
	{
		m_lockObj.SetActive(!IS_UNLOCKED);
		updateInGameBoosterCount();
	}

	/// <summary>
	/// Pulses the button a few times to point the player at this booster.
	/// </summary>
	public void animateHintOnBooster()
	{
		Transform visual = transform.GetChild(0);
		visual.DOKill(true);
		visual.DOScale(Vector3.one * 1.15f, 0.4f).SetLoops(6, LoopType.Yoyo);
	}

	public void animateCountOnce()
	{
		updateInGameBoosterCount();
		m_countText.transform.DOKill(true);
		m_countText.transform.DOPunchScale(Vector3.one * 0.5f, 0.4f, 10, 1);
	}

	public void ShowBoosterAddAnimation(int addedCount)
	{
		m_addedText.text = "+" + addedCount;
		m_addedText.gameObject.SetActive(true);
		m_addedText.transform.localScale = Vector3.zero;
		m_addedText.transform.DOScale(Vector3.one, 0.4f).SetEase(Ease.OutBack).OnComplete(() =>
		{
			m_addedText.gameObject.SetActive(false);
			animateCountOnce();
		});
	}

	public void resetAnimation(bool customCall)
	{
		Transform visual = transform.GetChild(0);
		visual.DOKill(false);
		visual.localScale = m_isSelected ? Vector3.one * 1.2f : Vector3.one;
	}

	public void DisableAnimator()
	{
		if (m_animator != null)
		{
			m_animator.enabled = false;
		}
	}
}
