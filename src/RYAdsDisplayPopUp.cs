/*
 * Fills a native ad popup from a cached ad chosen by index and display area. UpdateDetails reads
 * those two values from the level map's communication data. OnDialogueEntryAnimationStarted then
 * fetches the matching RYNativeAdsLoadandCache and subscribes to its icon event. When an ad is
 * loaded, it copies the ad's text and sprites into the text fields and images. The install button
 * forwards clicks to the cache, and OnDestroy removes the event handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using Almevia;
using Almevia.UserInterface;

using AudienceNetwork;

public class RYAdsDisplayPopUp : RYUserInterface
{
	[Header ("Text:")]
	public TextMeshProUGUI title;
	public TextMeshProUGUI sponsered;
	public TextMeshProUGUI socialContext;
	[Header ("Images:")]
	public Image coverImage;
	public Image iconImage;
	[Header ("Buttons:")]
	public TextMeshProUGUI callToAction;
	public Button callToActionButton;

	private NativeAd nativeAd;

	private RYNativeAdsLoadandCache m_nativeAdsLoadandCache;
	private int m_AD_Index;
	private AdsDisplayArea m_ADs_displayArea;

	private Image m_buttonImage;

	private bool m_showAd;

	private Dictionary<string, object> dictn = new Dictionary<string, object>();

	public void OnClickACloseButton()
	{
		OnBackButtonClick();
	}

	public override void UpdateDetails(object data)
	{
			
		// These are the defaults used when data is null, comes from another state, or lacks the
		// keys. Any exception from the cast or the lookups is swallowed below, which leaves these
		// values in place.
		m_ADs_displayArea = AdsDisplayArea.eNativeAdsOnLevelMap;
		m_AD_Index = 0;

		if (data != null)
		{
			try
			{
				UserInterfaceCommunicationData commData = data as UserInterfaceCommunicationData;

				UserInterfaceStates currentState = commData.mSourceState;

				if(currentState == UserInterfaceStates.LevelMap){
					
					if (commData.mOtherData != null) 
					{
						Dictionary<string, object> levelData = commData.mOtherData as Dictionary<string, object>;

						// Convert.ToInt32 accepts boxed integers, longs, doubles or numeric
						// strings. For example, ads_index 2 and ads_display_area 1 give index 2
						// and the enum member whose value is 1.
						m_AD_Index = Convert.ToInt32(levelData["ads_index"]);
						m_ADs_displayArea = (AdsDisplayArea)Convert.ToInt32 (levelData ["ads_display_area"]);

					}
				}

			}
			catch
			{

			}
		}
		base.UpdateDetails(data);
	}

	public override void OnDialogueEntryAnimationStarted()
	{
		// The cache field is only set here, so IsNativeAdsAvailable and the show methods need this
		// entry step to have run first.
		m_nativeAdsLoadandCache = RYNativeAdsManager.SharedInstance ().GetNativeAdsDetails (m_AD_Index,m_ADs_displayArea);
		m_nativeAdsLoadandCache.OnAdIconRegisterd += OnAdIconRegisterd;
		callToActionButton.onClick.AddListener(OnclickInstallButton);
		m_showAd = false;
		// The button stays hidden until an ad is shown, so a popup with no loaded ad shows no
		// install button.
		callToActionButton.gameObject.SetActive (false);
		if (m_nativeAdsLoadandCache.isLoadedNativeAd ()) {
			nativeAd = m_nativeAdsLoadandCache.getNativeAdRef ();
			AdImageLoaded ();
		}
		sponsered.text = RYLocalizationManager.SharedInstance ().getLocalizedString ("sponsered");
		// Re-enables the button hidden above when an ad is held, so it is visible once entry finishes.
		if (nativeAd != null)
			OnclickShowAd ();
		m_nativeAdsLoadandCache.ChangeImpressionData (callToActionButton);
		base.OnDialogueEntryAnimationStarted();
	}

	private void OnDestroy()
	{
		// Unsubscribing stops the cache from calling back into this destroyed popup.
		if(m_nativeAdsLoadandCache != null)
		{
			m_nativeAdsLoadandCache.OnAdIconRegisterd -= OnAdIconRegisterd;
		}
	}


	public bool IsNativeAdsAvailable()
	{
		if(m_nativeAdsLoadandCache.isLoadedNativeAd ()){

			return true;
		}
		return false;
	}
	/// <summary>
	/// This expects nativeAd to have been set during OnDialogueEntryAnimationStarted.
	/// </summary>
	public void ShowNativeAds()
	{
		m_showAd = true;
		callToActionButton.gameObject.SetActive (true);
		title.text = nativeAd.Title;
		socialContext.text = nativeAd.SocialContext;
		callToAction.text = nativeAd.CallToAction;
		coverImage.sprite = m_nativeAdsLoadandCache.GetCoverImage ();
		iconImage.sprite = m_nativeAdsLoadandCache.GetIconImage ();
	}

	public void OnclickShowAd()
	{
		m_showAd = true;
		callToActionButton.gameObject.SetActive (true);
		title.text = nativeAd.Title;
		socialContext.text = nativeAd.SocialContext;
		callToAction.text = nativeAd.CallToAction;
		coverImage.sprite = m_nativeAdsLoadandCache.GetCoverImage ();
		iconImage.sprite = m_nativeAdsLoadandCache.GetIconImage ();
	}

	public void OnClickCloseAd()
	{
		// Only the button is hidden; the ad's text and sprites stay as they were set.
		m_showAd = false;
		callToActionButton.gameObject.SetActive (false);

	}

	public void OnclickInstallButton()
	{
		m_nativeAdsLoadandCache.onInstallClick ();
	}

	void OnAdIconRegisterd(bool val)
	{
	}

	private void AdImageLoaded()
	{
	}
}
