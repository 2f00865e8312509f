using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Almevia;
using Almevia.SpineController;
using Almevia.UserInterface;

/// <summary>
/// Chef screen: a ring per chef. Tapping a ring moves its chef to the centre and opens the upgrade
/// view (mChefUpgradeUI) or, for an unbought special chef, the info view (mChefInfoUI). Back returns
/// to the rings; closing leaves the screen.
/// </summary>
public class RYChefDescriptionScreen : RYUserInterface
{
	public RYChefUpgradeUI mChefUpgradeUI;
	public RYFullUpgradeChef mChefInfoUI;
	[SerializeField] RYRingController[] m_rings;
	[SerializeField] Image m_subUpgradeBaseImg;
	[SerializeField] Button m_backButton;
	[SerializeField] Transform m_chefPosition;
	[SerializeField] Transform m_bypassChefPosition;
	[SerializeField] Sprite m_ringSprite;
	[SerializeField] Material m_spineDefaultMat;
	[SerializeField] Material m_grayScaleMat;

	bool m_canAllowRingClick = true;
	bool m_screenMoveFinished = false;
	bool m_fromTeamSelectionInGame = false;
	bool m_refreshRings = false;
	int m_selectedChefId = -1;
	int m_autoUpgradeChefId = -1;
	IngredientsType m_selectedIngredient = IngredientsType.eNone;

	public bool CAN_ALLOW_RING_CLICK { get { return m_canAllowRingClick; } }
	public bool FROM_AUTO_UPGRADE { get { return UI_STATE == Almevia.UserInterface.UserInterfaceStates.AutoChefUpgrade; } }
	public bool FROM_TEAMSELECTION_INGAME { get { return m_fromTeamSelectionInGame; } }

	public bool CARD_TUTORIAL_EXECUTING
	{
		get
		{
			RYTutorialDetail tut = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
			return tut != null && tut.TUTORIAL_TYPE == TutorialType.eChefEvolvAndUpgradeTutorial;
		}
	}

	public override void UpdateDetails(object data)
	{
		UserInterfaceCommunicationData comm = data as UserInterfaceCommunicationData;
		Almevia.UserInterface.UserInterfaceStates source = comm != null ? comm.mSourceState : Almevia.UserInterface.UserInterfaceStates.NoState;
		m_autoUpgradeChefId = FROM_AUTO_UPGRADE ? Convert.ToInt32(comm.mOtherData) : -1;
		m_fromTeamSelectionInGame = source == Almevia.UserInterface.UserInterfaceStates.TeamSelectionInGameplay;
		base.UpdateDetails(data);
	}

	/// <summary>
	/// The rings are filled once the screen is active, since they start their chef loading then.
	/// </summary>
	public override void OnDialogueEntryAnimationStarted()
	{
		ShowRings();
		FillRings();
		if (FROM_AUTO_UPGRADE)
		{
			StartCoroutine(OpenAutoUpgradeChef(m_autoUpgradeChefId));
		}
		base.OnDialogueEntryAnimationStarted();
	}

	/// <summary>
	/// Opened by the auto upgrade, the screen goes straight to the given chef's upgrade: its ring is tapped once its chef is loaded.
	/// </summary>
	IEnumerator OpenAutoUpgradeChef(int chefId)
	{
		RYRingController ring = m_rings[RYChefDetailManager.SharedInstance().GetAllChefIds().IndexOf(chefId)];
		while (m_selectedChefId != chefId)
		{
			yield return null;
			ring.OnClickedChefSelectButton();
		}
	}

	/// <summary>
	/// Opened by the auto upgrade after a failed level, its close leads on to the level-fail screen.
	/// </summary>
	public override void OnDialogueExitAnimationCompleted()
	{
		base.OnDialogueExitAnimationCompleted();
		if (FROM_AUTO_UPGRADE)
		{
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(Almevia.UserInterface.UserInterfaceStates.LevelFail, new UserInterfaceCommunicationData(UI_STATE));
		}
	}

	void FillRings()
	{
		m_refreshRings = false;
		List<int> ids = RYChefDetailManager.SharedInstance().GetAllChefIds();
		for (int i = 0; i < m_rings.Length; i++)
		{
			if (i < ids.Count)
			{
				int id = ids[i];
				object special = RYChefDetailManager.SharedInstance().GetChefDataFromParam(id, ChefParam.eChefSpecialType);
				bool isSpecial = special != null && (ChefSpecialType)Convert.ToInt32(special) == ChefSpecialType.eSpecial;
				IngredientsType type = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(id, ChefParam.eIngredientType));
				m_rings[i].SetRingData(m_ringSprite, RYChefDetailManager.SharedInstance().IsCharacterUnlocked(id), id, isSpecial, type, m_spineDefaultMat, m_grayScaleMat);
			}
			else
			{
				m_rings[i].SetCommingSoonData(m_ringSprite);
			}
		}
	}

	/// <summary>
	/// Back to the ring view: the upgrade and info views close and every ring is reset.
	/// </summary>
	void ShowRings()
	{
		mChefUpgradeUI.KillAllTweens();
		mChefUpgradeUI.gameObject.SetActive(false);
		mChefInfoUI.gameObject.SetActive(false);
		m_subUpgradeBaseImg.gameObject.SetActive(false);
		for (int i = 0; i < m_rings.Length; i++)
		{
			m_rings[i].ResetRingController();
		}
		m_selectedChefId = -1;
		m_screenMoveFinished = false;
		m_canAllowRingClick = true;
		UpdateBackButtonState(true);
	}

	public void SelectChefButton(int index, int chefId, GameObject chefSpineObj, bool isSpecial, bool isPurchased, bool isBypass)
	{
		m_canAllowRingClick = false;
		m_selectedChefId = chefId;
		m_selectedIngredient = (IngredientsType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eIngredientType));
		UpdateBackButtonState(false);
		for (int i = 0; i < m_rings.Length; i++)
		{
			if (m_rings[i].GetSpineObj() != chefSpineObj)
			{
				m_rings[i].ScaleRing(Vector3.zero, 0.5f, true);
			}
		}
	}

	public void ScaleAnim()
	{
		m_subUpgradeBaseImg.transform.localScale = Vector3.one * 0.9f;
		m_subUpgradeBaseImg.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack);
	}

	public void FinishChefMove(bool isBypass)
	{
		// The upgrade view is on before it is filled: a locked upgrade starts its auto-close coroutine there.
		mChefUpgradeUI.gameObject.SetActive(!isBypass);
		mChefUpgradeUI.InitializeScreen(m_selectedChefId, m_selectedIngredient, isBypass);
	}

	public void FinishIdleAnimationChef(bool isBypass)
	{
		m_screenMoveFinished = true;
		mChefUpgradeUI.CenterImageAnimated(isBypass);
		// The ring's chef hides now: the upgrade view's centre chef takes its place (bypass goes on to the info view).
		mChefUpgradeUI.EnableCenterChef(isBypass);
	}

	public bool isScreenMoveFinish()
	{
		return m_screenMoveFinished;
	}

	public Image getSubUpgradeBaseImg()
	{
		return m_subUpgradeBaseImg;
	}

	public bool IsChefLoaded(int chefId)
	{
		return RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset((ChefType)chefId) != null;
	}

	public Vector3 GetChefPossition(bool isBypass, int chefId)
	{
		return isBypass ? m_bypassChefPosition.position : m_chefPosition.position;
	}

	/// <summary>
	/// Chef skeletons share one scale on this screen.
	/// </summary>
	public float GetAdjustScaleValue(float scale, int chefId)
	{
		return scale;
	}

	public void UpdateBackButtonState(bool enable)
	{
		m_backButton.interactable = enable;
	}

	public void OnPromoteClicked()
	{
		m_refreshRings = true;
	}

	public void TutorialAfterPromoteAnimation()
	{
		if (CARD_TUTORIAL_EXECUTING)
		{
			RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();
		}
	}

	public void TutorialAfterUpgradeScreenAnimation()
	{
		TutorialAfterPromoteAnimation();
	}

	/// <summary>
	/// A screen opened by the auto upgrade closes itself once the chef has been promoted.
	/// </summary>
	public void CheckForPaygateAutoClose()
	{
		if (FROM_AUTO_UPGRADE)
		{
			StartCoroutine(AutoCloseRequestFromTeamSelcnInGame());
		}
	}

	public IEnumerator AutoCloseRequestFromTeamSelcnInGame()
	{
		yield return new WaitForSeconds(1.0f);
		OnPressedCloseButton(true);
	}

	public void OnPressedCloseButton(bool closeScreen)
	{
		ShowRings();
		if (closeScreen)
		{
			OnCloseButtonClick();
		}
	}

	/// <summary>
	/// Back from a pop-up over it (the star shop), the upgrade view shows what it hid for it again.
	/// </summary>
	public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
	{
		mChefUpgradeUI.OnPopUpClosed();
		base.OnPopUpClosed(inData);
	}

	public override void OnBackButtonClick()
	{
		if (m_selectedChefId >= 0)
		{
			if (!mChefUpgradeUI.IsAnimationRunning())
			{
				ShowRings();
				if (m_refreshRings)
				{
					FillRings();
				}
			}
			return;
		}
		base.OnBackButtonClick();
	}
}
