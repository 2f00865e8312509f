using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Level-end celebration: a dark overlay behind the dancing chef, placed at mLevelEndPosition. The
/// entry fades the overlay in; the exit fades it out, hides the effect, credits the level's rewards and takes the player
/// back to the level map.
/// </summary>
public class RYLevelEndEffect : MonoBehaviour
{
	public Image mBackGroundBg;
	public RYChefUI mChef;
	public Transform[] mLevelEndPosition;
	const float kOverlayAlpha = 0.7f;

	public void EnableBgOverlay()
	{
		gameObject.SetActive(true);
		mBackGroundBg.gameObject.SetActive(true);
		mBackGroundBg.DOKill(false);
		mBackGroundBg.DOFade(kOverlayAlpha, 0.3f);
	}

	public void PlaytEntryAnimation()
	{
		mBackGroundBg.gameObject.SetActive(true);
		mBackGroundBg.color = new Color(0f, 0f, 0f, 0f);
		mBackGroundBg.DOFade(kOverlayAlpha, 0.5f);
	}

	public void PlaytExitAnimation()
	{
		mBackGroundBg.DOKill(false);
		mBackGroundBg.DOFade(0f, 0.5f).OnComplete(() =>
		{
			mChef.gameObject.SetActive(false);
			mBackGroundBg.gameObject.SetActive(false);
			gameObject.SetActive(false);
			RYGamePlayer.SharedInstance().creditLevelEndRewards();
			RYGameSceneManager.SharedInstance().ResetGameScene(false);
			// An event level goes back to the event's screen, as a failed one does (RYUIScreenLevelFailed).
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN
				? Almevia.UserInterface.UserInterfaceStates.SpecialEventScreen : Almevia.UserInterface.UserInterfaceStates.LevelMap, null);
		});
	}
}
