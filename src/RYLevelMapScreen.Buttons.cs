/*
 * Handles taps on the level map's HUD buttons and shows or hides those buttons with scale
 * animations. Most tap handlers check m_canTakeButtonsClick and isAnimating, play the tap sound,
 * log the tap, and call ResetAnimation. ResetAnimation collapses every button to zero scale before
 * RYUserInterfaceManager is asked to show the next screen. StartAnimation brings the buttons back,
 * either instantly on low-end devices or with staggered DOTween scale tweens. The shared
 * isAnimating flag is set by ResetAnimation and cleared by StartAnimation, so taps are ignored
 * while the HUD is collapsed or still coming back.
 */
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RYLevelMapScreen : RYUserInterface
{
	/// <summary>
	/// Checks only m_canTakeButtonsClick, not isAnimating, and does not collapse the HUD, so it
	/// also works while the buttons are animating.
	/// </summary>
	public void OnClickSupportButton()
	{
		if (m_canTakeButtonsClick)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
			RYHelpShiftManager.SharedInstance().OnClickHelpButton();
		}
	}

	/// <summary>
	/// Fills the string-keyed dictionary read by DisplaySimpleDialogue with a common-failure alert
	/// type and the title and desc strings as written here.
	/// </summary>
	private void displayMailConfigure()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		dictionary["alert_type"] = SimpleAlertTypes.eCommonFailure;
		dictionary["title"] = "mail_failed";
		dictionary["desc"] = "mail_failed_desc";
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dictionary);
	}

	/// <summary>
	/// Builds a mailto URL and hands it to the OS. inID is inserted as given, in front of the '?',
	/// while the subject and body go into the query string.
	/// </summary>
	private void openMailApp(string inID, string inSubject, string inMessage)
	{
		string str = WWW.EscapeURL(inSubject).Replace("+", "%20");
		string str2 = WWW.EscapeURL(inMessage).Replace("+", "%20");
		string url = string.Format("mailto:{0}?subject={1}&body={2}", inID, str, str2);
		Application.OpenURL(url);
	}

	public void OnClickChefUpgradeUIButton()
	{
		// Unlike the shop handlers, this one starts loading the interstitial ad before the tap
		// sound plays.
		if (m_canTakeButtonsClick && !isAnimating)
		{
			RYAdsManager.SharedInstance().loadInterestitialAds();
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
			// The null check comes first, so the ID comparison never runs when no tutorial is
			// active. Tutorial IDs 42 and 44 are told they were viewed before the HUD collapses.
			if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 42 || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 44))
			{
				TutorialWasInView();
			}
			RYAnalyticsEventManager.SharedInstance().ButtonTaps("ChefUI Button");
			ResetAnimation();
			// Passes the screen's current UI_STATE as the caller state, where the shop handlers
			// pass LevelMap directly.
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefDescriptionScreen, new RYUserInterface.UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null));
		}
	}

	public void OnClickStarButton()
	{
		if (m_canTakeButtonsClick && !isAnimating)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
			RYAnalyticsEventManager.SharedInstance().ButtonTaps("ShopStar Button");
			ResetAnimation();
			RYAdsManager.SharedInstance().loadInterestitialAds();
			// The communication data names LevelMap as the state the shop screen came from.
			RYUserInterface.UserInterfaceCommunicationData parameter = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral, null);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopStarUIScreen, parameter);
		}
	}

	public void OnClickGoldButton()
	{
		if (m_canTakeButtonsClick && !isAnimating)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
			RYAnalyticsEventManager.SharedInstance().ButtonTaps("ShopGold Button");
			ResetAnimation();
			RYAdsManager.SharedInstance().loadInterestitialAds();
			RYUserInterface.UserInterfaceCommunicationData parameter = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.LevelMap, AlertStatus.eNuetral, null);
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopGoldbarUIScreen, parameter);
		}
	}

	/// <summary>
	/// Plays no tap sound. Besides the usual guards, it is blocked while the splash screen object
	/// is active.
	/// </summary>
	public void OnClickHealthButton()
	{
		if (m_canTakeButtonsClick)
		{
			if (isAnimating || m_SplashScreen.gameObject.activeSelf)
			{
				return;
			}
			// With full energy nothing happens at all: no analytics, no reset, and no popup.
			if (!RYEnergyController.SharedInstance().IsEnergyFull())
			{
				RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button");
				ResetAnimation();
				// The handler's own name is passed as the popup's parameter object.
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GetMoreLivesPopUp, "OnClickHealthButton");
			}
		}
	}

	/// <summary>
	/// Same flow as OnClickHealthButton, but it opens the special-event lives popup with a null
	/// parameter.
	/// </summary>
	public void OnClickSpecialEventHealthButton()
	{
		if (m_canTakeButtonsClick)
		{
			if (isAnimating || m_SplashScreen.gameObject.activeSelf)
			{
				return;
			}
			if (!RYEnergyController.SharedInstance().IsEnergyFull())
			{
				RYAnalyticsEventManager.SharedInstance().ButtonTaps("Lives Button");
				ResetAnimation();
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventGetMoreLivesPopUp, null);
			}
		}
	}

	public void OnClickAchivementButton()
	{
		if (m_canTakeButtonsClick && !isAnimating)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
			RYAnalyticsEventManager.SharedInstance().ButtonTaps("Achivement Button");
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AchievementUIScreen, null);
		}
	}

	public void OnClickJournalButton()
	{
		if (m_canTakeButtonsClick && !isAnimating)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
			RYAnalyticsEventManager.SharedInstance().ButtonTaps("Journal Button");
			ResetAnimation();
			// Uses the overload that takes no parameter object.
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ChefJournal);
		}
	}

	public void OnClickSettingButton()
	{
		if (m_canTakeButtonsClick && !isAnimating)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
			RYAnalyticsEventManager.SharedInstance().ButtonTaps("Settings Button");
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.Settings, null);
		}
	}

	/// <summary>
	/// Checks only m_canTakeButtonsClick. A logged-in player goes straight to onClickFbMsgButton,
	/// which skips the sound, analytics and reset here.
	/// </summary>
	public void OnClickFBButton()
	{
		if (m_canTakeButtonsClick)
		{
			if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
			{
				onClickFbMsgButton();
			}
			else
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
				RYAnalyticsEventManager.SharedInstance().ButtonTaps("Facebook Button");
				ResetAnimation();
				// Not logged in: opens the level-map login screen with 0 as its parameter.
				RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 0);
			}
		}
	}

	/// <summary>
	/// Plays no sound and logs no analytics before collapsing the HUD and opening the new-game
	/// alert.
	/// </summary>
	public void OnClickNewGame()
	{
		if (m_canTakeButtonsClick && !isAnimating)
		{
			ResetAnimation();
			RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.NewGameAlertScreen, null);
		}
	}

	/// <summary>
	/// Restores the HUD after ResetAnimation has collapsed it. The bottom panel starts at zero and
	/// the exclamation mark starts hidden, so both reappear only when their conditions hold. The
	/// progress and extra-level buttons are hidden on both paths.
	/// </summary>
	private void StartAnimation()
	{
		mBottomBGPanel.transform.localScale = Vector3.zero;
		mExclamationMark.gameObject.SetActive(false);
		// Low-end path: scales are set straight to one with no tweens, and isAnimating is cleared
		// at the end of this branch in the same call.
		if (RYUtilities.IS_LOW_END)
		{
			mProgressButton.SetActive(false);
			mExtraLevelButton.SetActive(false);
			// The chef box group (currency, settings, achievements, messages, support) appears
			// only when the user config allows it.
			if (RYUserConfigManager.SharedInstance().CanShowChefBox())
			{
				starButton.gameObject.transform.localScale = Vector3.one;
				GoldButton.gameObject.transform.localScale = Vector3.one;
				HeartButton.gameObject.transform.localScale = Vector3.one;
				mBottomBGPanel.transform.localScale = Vector3.one;
				MeButton.gameObject.transform.localScale = Vector3.one;
				playOpenSound();
				SettingButton.gameObject.transform.localScale = Vector3.one;
				UpdateAchievementCount();
				AchivementButton.gameObject.transform.localScale = Vector3.one;
				UpdateFbMsgCount();
				FBMsgButton.gameObject.transform.localScale = Vector3.one;
				SupportButton.gameObject.transform.localScale = Vector3.one;
			}
			// The two device checks are independent. If both were true, the Android position would
			// win because it is assigned second.
			if (IsShowExclamationMark())
			{
				mExclamationMark.gameObject.SetActive(true);
				if (RYUtilities.IsDeviceIPhoneX())
				{
					mExclamationMark.transform.localPosition = new Vector3(114f, 70f, 0f);
				}
				if (RYUtilities.IsHighDisplayAndroidDevice())
				{
					mExclamationMark.transform.localPosition = new Vector3(100f, 80f, 0f);
				}
			}
			// The login prompt appears only when all three hold: the player is not logged in, the
			// number of LevelProgress entries has reached the configured start level, and the
			// FBLogin_Credited pref is 0 (a missing key also reads as 0). For example, with a
			// start level of 5 and 5 entries, the prompt shows.
			if (!RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYConfigManager.SharedInstance().GetFbLevelMapLoginstartLevel() <= RYUserConfigManager.SharedInstance().LevelProgress.Count && PlayerPrefs.GetInt("FBLogin_Credited", 0) == 0)
			{
				// Turning the object off and on runs its components' disable and enable callbacks
				// before the animation check.
				FBButtonSpine.gameObject.SetActive(false);
				FBButtonSpine.gameObject.SetActive(true);
				// The animation is reassigned and played only when a different one is current, so
				// calling this again does not restart a running animation.
				if (FBButtonSpine.getCurrentAnimationName() != "animation")
				{
					FBButtonSpine.AssignSocialLoginUIProperties();
					FBButtonSpine.PlayJumpAnimation("animation", null);
				}
				FBButton.gameObject.transform.localScale = Vector3.one;
			}
			else if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
			{
				// Logged in: the button is shown inside the gift-count callback, so it appears
				// whenever that callback runs. "animation2" is used when gifts are waiting.
				// "animation3" is used when the count is zero or the request reports failure.
				RYSocialItemManager.SharedInstance().GetSocialGiftsCount(delegate(bool response, int itemCount)
				{
					if (response)
					{
						if (itemCount > 0)
						{
							FBButtonSpine.gameObject.SetActive(false);
							FBButtonSpine.gameObject.SetActive(true);
							if (FBButtonSpine.getCurrentAnimationName() != "animation2")
							{
								FBButtonSpine.AssignSocialLoginUIProperties();
								FBButtonSpine.PlayJumpAnimation("animation2", null);
							}
							FBButton.gameObject.transform.localScale = Vector3.one;
						}
						else
						{
							FBButtonSpine.gameObject.SetActive(false);
							FBButtonSpine.gameObject.SetActive(true);
							if (FBButtonSpine.getCurrentAnimationName() != "animation3")
							{
								FBButtonSpine.AssignSocialLoginUIProperties();
								FBButtonSpine.PlayJumpAnimation("animation3", null);
							}
							FBButton.gameObject.transform.localScale = Vector3.one;
						}
					}
					else
					{
						FBButtonSpine.gameObject.SetActive(false);
						FBButtonSpine.gameObject.SetActive(true);
						if (FBButtonSpine.getCurrentAnimationName() != "animation3")
						{
							FBButtonSpine.AssignSocialLoginUIProperties();
							FBButtonSpine.PlayJumpAnimation("animation3", null);
						}
						FBButton.gameObject.transform.localScale = Vector3.one;
					}
				});
			}
			// Passes false as LoadNewAd. Showing the icon also raises the offer-pack event.
			if (CanShowSpecialOfferIcon(false))
			{
				SetUpSpecialOfferSpine();
				GameEventManager.Instance.onEventOfferPackShow();
				SpecialOfferButton.gameObject.transform.localScale = Vector3.one;
			}
			if (isSpecialEventIconDisplay)
			{
				mSpecialEventButton.transform.localScale = Vector3.one;
			}
			if (isReferFriendIconDisplay)
			{
				mReferFriendButton.transform.localScale = Vector3.one;
			}
			if (isJournalIconDisplay)
			{
				m_JournalButton.transform.localScale = Vector3.one;
			}
			if (isSpinButtonRequired)
			{
				mSpinButton.gameObject.transform.localScale = Vector3.one;
			}
			// The native-ads and subscription buttons are shown unconditionally on this path.
			mNativeAdsButton.transform.localScale = Vector3.one;
			m_subscriptionButton.transform.localScale = Vector3.one;
			m_isHelpUIFromTutorials = false;
			isAnimating = false;
		}
		else
		{
			// Animated path: each button tweens to full scale with Ease.OutBack, and num is the
			// delay accumulated for staggering.
			mProgressButton.SetActive(false);
			mExtraLevelButton.SetActive(false);
			float num = 0f;
			if (RYUserConfigManager.SharedInstance().CanShowChefBox())
			{
				// The three currency buttons start at once and take 1 second. The bottom
				// background panel snaps to full size right away.
				starButton.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
				GoldButton.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
				HeartButton.gameObject.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBack);
				mBottomBGPanel.transform.localScale = Vector3.one;
				// With the chef box shown, the delays run: Me at 0.2s, Settings at 0.3s,
				// Achievement at 0.4s, FBMsg at 0.5s and Support at 0.6s. Each takes 0.4s, so
				// Support ends at about 1.0s.
				num += 0.2f;
				// The open sound is tied to the start of the Me tween. playOpenSound still filters
				// it by panel state and the tutorial flag, which at that moment has not yet been
				// cleared.
				MeButton.gameObject.transform.DOScale(Vector3.one, 0.4f).SetDelay(num).SetEase(Ease.OutBack).OnStart(new TweenCallback(playOpenSound));
				num += 0.1f;
				SettingButton.gameObject.transform.DOScale(Vector3.one, 0.4f).SetDelay(num).SetEase(Ease.OutBack);
				UpdateAchievementCount();
				num += 0.1f;
				AchivementButton.gameObject.transform.DOScale(Vector3.one, 0.4f).SetDelay(num).SetEase(Ease.OutBack);
				num += 0.1f;
				FBMsgButton.gameObject.transform.DOScale(Vector3.one, 0.4f).SetDelay(num).SetEase(Ease.OutBack);
				UpdateFbMsgCount();
				num += 0.1f;
				// Only the Support tween clears the flags, on completion. stopTweenOnUIComponents
				// kills tweens with DOKill(false), which skips OnComplete, so an interrupted run
				// leaves isAnimating as ResetAnimation set it.
				SupportButton.gameObject.transform.DOScale(Vector3.one, 0.4f).SetDelay(num).SetEase(Ease.OutBack).OnComplete(delegate
				{
					m_isHelpUIFromTutorials = false;
					isAnimating = false;
				});
				if (IsShowExclamationMark())
				{
					mExclamationMark.gameObject.SetActive(true);
					if (RYUtilities.IsDeviceIPhoneX())
					{
						mExclamationMark.transform.localPosition = new Vector3(114f, 70f, 0f);
					}
					if (RYUtilities.IsHighDisplayAndroidDevice())
					{
						mExclamationMark.transform.localPosition = new Vector3(100f, 80f, 0f);
					}
				}
			}
			else
			{
				// No chef box means no staggered tween to wait for, so the flags are cleared
				// immediately.
				m_isHelpUIFromTutorials = false;
				isAnimating = false;
				if (IsShowExclamationMark())
				{
					mExclamationMark.gameObject.SetActive(true);
					if (RYUtilities.IsDeviceIPhoneX())
					{
						mExclamationMark.transform.localPosition = new Vector3(114f, 70f, 0f);
					}
					if (RYUtilities.IsHighDisplayAndroidDevice())
					{
						mExclamationMark.transform.localPosition = new Vector3(100f, 80f, 0f);
					}
				}
			}
			// The remaining icons start together after one more 0.1s: at 0.7s with the chef box,
			// or at 0.1s without it. They run for 1 second, past the point where isAnimating is
			// cleared.
			num += 0.1f;
			if (CanShowSpecialOfferIcon(false))
			{
				SetUpSpecialOfferSpine();
				GameEventManager.Instance.onEventOfferPackShow();
				SpecialOfferButton.gameObject.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
			}
			if (!RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && RYConfigManager.SharedInstance().GetFbLevelMapLoginstartLevel() <= RYUserConfigManager.SharedInstance().LevelProgress.Count && PlayerPrefs.GetInt("FBLogin_Credited", 0) == 0)
			{
				FBButtonSpine.gameObject.SetActive(false);
				FBButtonSpine.gameObject.SetActive(true);
				if (FBButtonSpine.getCurrentAnimationName() != "animation")
				{
					FBButtonSpine.AssignSocialLoginUIProperties();
					FBButtonSpine.PlayJumpAnimation("animation", null);
				}
				FBButton.gameObject.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
			}
			else if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
			{
				// The callback captures num, which is no longer changed after the increment above,
				// so the late-appearing button uses the same delay as the other icons.
				RYSocialItemManager.SharedInstance().GetSocialGiftsCount(delegate(bool response, int itemCount)
				{
					if (response)
					{
						if (itemCount > 0)
						{
							FBButtonSpine.gameObject.SetActive(false);
							FBButtonSpine.gameObject.SetActive(true);
							if (FBButtonSpine.getCurrentAnimationName() != "animation2")
							{
								FBButtonSpine.AssignSocialLoginUIProperties();
								FBButtonSpine.PlayJumpAnimation("animation2", null);
							}
							FBButton.gameObject.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
						}
						else
						{
							FBButtonSpine.gameObject.SetActive(false);
							FBButtonSpine.gameObject.SetActive(true);
							if (FBButtonSpine.getCurrentAnimationName() != "animation3")
							{
								FBButtonSpine.AssignSocialLoginUIProperties();
								FBButtonSpine.PlayJumpAnimation("animation3", null);
							}
							FBButton.gameObject.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
						}
					}
					else
					{
						FBButtonSpine.gameObject.SetActive(false);
						FBButtonSpine.gameObject.SetActive(true);
						if (FBButtonSpine.getCurrentAnimationName() != "animation3")
						{
							FBButtonSpine.AssignSocialLoginUIProperties();
							FBButtonSpine.PlayJumpAnimation("animation3", null);
						}
						FBButton.gameObject.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
					}
				});
			}
			if (isSpecialEventIconDisplay)
			{
				mSpecialEventButton.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
			}
			if (isReferFriendIconDisplay)
			{
				mReferFriendButton.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
			}
			if (isJournalIconDisplay)
			{
				m_JournalButton.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
			}
			if (isSpinButtonRequired)
			{
				mSpinButton.gameObject.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
			}
			mNativeAdsButton.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
			m_subscriptionButton.transform.DOScale(Vector3.one, 1f).SetDelay(num).SetEase(Ease.OutBack);
		}
		// Pairs with the AnimateGiftAndFBpicIcon(true) call in ResetAnimation and runs on both
		// paths.
		RYChunkManager.SharedInstance().AnimateGiftAndFBpicIcon(false);
	}

	/// <summary>
	/// Thin wrapper, so every level-map caller goes through the bundle manager with the same
	/// LoadNewAd flag.
	/// </summary>
	private bool CanShowSpecialOfferIcon(bool LoadNewAd)
	{
		return RYSpecialOfferManagerBundle.SharedInstance().CanShowOfferInLevelMap(LoadNewAd);
	}

	private void playOpenSound()
	{
		// The tap sound plays only when the bottom panel is active and the help UI flag is set.
		if (mBottomPanel.activeSelf && m_isHelpUIFromTutorials)
		{
			RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01, false);
		}
	}

	/// <summary>
	/// Kills running scale tweens without completing them, so a half-finished tween cannot push a
	/// button back up after ResetAnimation zeroes it. No OnComplete callbacks fire. The bottom
	/// background panel is never tweened in this code, so it is not in the list.
	/// </summary>
	private void stopTweenOnUIComponents()
	{
		starButton.gameObject.transform.DOKill(false);
		GoldButton.gameObject.transform.DOKill(false);
		HeartButton.gameObject.transform.DOKill(false);
		MeButton.gameObject.transform.DOKill(false);
		SettingButton.gameObject.transform.DOKill(false);
		AchivementButton.gameObject.transform.DOKill(false);
		SupportButton.gameObject.transform.DOKill(false);
		FBMsgButton.gameObject.transform.DOKill(false);
		SpecialOfferButton.gameObject.transform.DOKill(false);
		mSpecialEventButton.transform.DOKill(false);
		mReferFriendButton.transform.DOKill(false);
		mSpinButton.gameObject.transform.DOKill(false);
		FBButton.gameObject.transform.DOKill(false);
		FBMsgButton.transform.DOKill(false);
		m_JournalButton.gameObject.transform.DOKill(false);
		mNativeAdsButton.gameObject.transform.DOKill(false);
		m_subscriptionButton.transform.DOKill(false);
		m_CityTitleText.gameObject.transform.DOKill(false);
	}

	public void ResetAnimation()
	{
		// Set before anything else so that every guarded tap handler ignores input until
		// StartAnimation clears the flag again.
		isAnimating = true;
		stopTweenOnUIComponents();
		starButton.transform.localScale = Vector3.zero;
		GoldButton.transform.localScale = Vector3.zero;
		HeartButton.transform.localScale = Vector3.zero;
		mSpecialEventButton.transform.localScale = Vector3.zero;
		mReferFriendButton.transform.localScale = Vector3.zero;
		MeButton.transform.localScale = Vector3.zero;
		SettingButton.transform.localScale = Vector3.zero;
		AchivementButton.transform.localScale = Vector3.zero;
		SupportButton.transform.localScale = Vector3.zero;
		FBMsgButton.transform.localScale = Vector3.zero;
		// The offer-pack event is raised here too, even though the offer button is being hidden.
		GameEventManager.Instance.onEventOfferPackShow();
		SpecialOfferButton.transform.localScale = Vector3.zero;
		mSpinButton.transform.localScale = Vector3.zero;
		FBButton.transform.localScale = Vector3.zero;
		FBMsgButton.transform.localScale = Vector3.zero;
		m_JournalButton.transform.localScale = Vector3.zero;
		mNativeAdsButton.transform.localScale = Vector3.zero;
		mBottomBGPanel.transform.localScale = Vector3.zero;
		// The city title goes back to its stored position. Its colour keeps the same RGB with
		// alpha 0, so the next fade starts from transparent. It is then hidden, and
		// isNameAnimating is cleared so the next EventPlayCityNameAnim call starts a fresh fade
		// rather than cancelling one.
		m_CityTitleText.transform.position = new Vector3(m_CityTitleTextPos.x, m_CityTitleTextPos.y, m_CityTitleTextPos.z);
		m_CityTitleText.color = new Color(1f, 0.84f, 0f, 0f);
		m_CityTitleText.gameObject.SetActive(false);
		m_subscriptionButton.transform.localScale = Vector3.zero;
		isNameAnimating = false;
		// The chunk manager is null-checked here but not in StartAnimation.
		if (RYChunkManager.SharedInstance() != null)
		{
			RYChunkManager.SharedInstance().AnimateGiftAndFBpicIcon(true);
		}
	}

	/// <summary>
	/// Acts as a toggle. When idle, it shows the title at its stored position, fades alpha from 0
	/// to 1 over 0.5s through ColorUpdate, and then calls NameAtCenter. When a name animation is
	/// already running, it instead kills the title's transform tweens, resets and hides the title,
	/// and clears the flag. So two calls in a row show the title and then hide it.
	/// </summary>
	private void EventPlayCityNameAnim(string cityTitleKey)
	{
		if (!isNameAnimating)
		{
			isNameAnimating = true;
			m_CityTitleText.gameObject.transform.DOKill(false);
			m_CityTitleText.gameObject.SetActive(true);
			m_CityTitleText.transform.position = new Vector3(m_CityTitleTextPos.x, m_CityTitleTextPos.y, m_CityTitleTextPos.z);
			m_CityTitleText.text = cityTitleKey;
			// The fade is a virtual float tween that feeds each alpha value to ColorUpdate, rather
			// than tweening the text colour directly.
			DOVirtual.Float(0f, 1f, 0.5f, delegate(float alpha)
			{
				ColorUpdate(alpha);
			}).OnComplete(delegate
			{
				NameAtCenter();
			});
		}
		else
		{
			m_CityTitleText.gameObject.transform.DOKill(false);
			m_CityTitleText.transform.position = new Vector3(m_CityTitleTextPos.x, m_CityTitleTextPos.y, m_CityTitleTextPos.z);
			m_CityTitleText.gameObject.SetActive(false);
			isNameAnimating = false;
		}
	}
}
