/*
 * Loads one Audience Network native ad after a fixed one-second delay and creates a button object
 * under the given parent for impression and click tracking. When the ad loads, it downloads the
 * icon and then the cover image into sprites. Finishing the cover sets the loaded flag and raises
 * OnAdIconRegisterd(true). Getters expose the ad, the flags and the sprites to callers.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using AudienceNetwork;
using Almevia;

[RequireComponent(typeof(RectTransform))]
public class RYNativeAdsLoadandCache : MonoBehaviour
{
    public string adIDs;
    private NativeAd nativeAds;

    private bool didLoadnativeAds = false;
    public Sprite m_iconImages;
    public Sprite m_coverImages;
    public Button mDummyButton;
    private GameObject mDummyObject;
    bool iconImageLoaded = false;

    /// <summary>
    /// Raised with true only after both images have become sprites.
    /// </summary>
    public Action<bool> OnAdIconRegisterd;

    public void StartNativeAdsDownload(float seconds, string placementId, Transform adsparent, bool canDownloadAds)
    {
        // With canDownloadAds false nothing starts, and the ad, flags and sprites keep their
        // earlier values.
        if (canDownloadAds)
        {
            StartCoroutine(StartLoadingAds(seconds, placementId, adsparent));
        }
    }

    bool firstTime = true;
    private Dictionary<string, object> dictn = new Dictionary<string, object>();
    string m_placementId = "NO id";
    IEnumerator StartLoadingAds(float seconds, string placementId, Transform adsparent)
    {
        yield return new WaitForSeconds(1f);

        m_placementId = placementId;

        nativeAds = new NativeAd(placementId);

        // Each load replaces the previous tracking object, so only one exists per component at a
        // time; it is named after the placement id.
        if (mDummyObject != null)
        {
            Destroy(mDummyObject);
        }
        mDummyObject = new GameObject(placementId);
        var mActionBtn = mDummyObject.AddComponent<Button>();
        mDummyObject.transform.SetParent(adsparent);
        mDummyObject.transform.localPosition = Vector3.zero;
        mDummyObject.transform.localScale = Vector3.one;

        // The created button is the clickable area the SDK records impressions and clicks on.
        nativeAds.RegisterGameObjectForImpression(mDummyObject, new Button[] { mActionBtn });
        nativeAds.NativeAdDidLoad = () =>
        {
            // Icon loading chains into cover loading, so the two downloads run one after the
            // other.
            StartCoroutine(LoadIconImage());


        };
        nativeAds.NativeAdWillLogImpression = () =>
        {
            RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eNativeAds, AdsDisplayArea.eNativeAdsOnAchievementScreen);
            RYUtilities.LogText("Native ad logged impression.");
        };

        nativeAds.NativeAdDidFailWithError = (string error) =>
        {
            RYUtilities.LogText("Native ad failed to load with error: " + error  + " placementId :" + placementId);
           
        };
        nativeAds.NativeAdDidClick = () =>
        {
            RYUtilities.LogText("Native ad clicked. : "  + placementId);
        };
        nativeAds.LoadAd();
    }

    /// <summary>
    /// Moves impression tracking to another button. nativeAds is only assigned inside
    /// StartLoadingAds, so a load must have started first.
    /// </summary>
    public void ChangeImpressionData(Button obj)
    {
        nativeAds.RegisterGameObjectForImpression(obj.gameObject, new Button[]{ obj });
        nativeAds.NativeAdWillLogImpression = () =>
        {
            RYAnalyticsEventManager.SharedInstance().Ads_Interaction(AdsType.eNativeAds, AdsDisplayArea.eNativeAdsOnAchievementScreen);
            RYUtilities.LogText("Native ad logged impression.");
        };
    }

    public IEnumerator LoadIconImage()
    {
        string url = nativeAds.IconImageURL;
        // The 4x4 texture is a starting size; LoadImageIntoTexture replaces its contents and size
        // with the downloaded image.
        Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);
        if (texture)
        {
            m_iconImages = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            // Set before the cover download, so isIconImageLoaded can be true while
            // isLoadedNativeAd is still false.
            iconImageLoaded = true;
            StartCoroutine(LoadCoverImage());
        }
    }

    public IEnumerator LoadCoverImage()
    {
        string url = nativeAds.CoverImageURL;
        Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
        WWW www = new WWW(url);
        yield return www;
        www.LoadImageIntoTexture(texture);
        if (texture)
        {
            m_coverImages = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            didLoadnativeAds = true;
            if(OnAdIconRegisterd != null)
            {
                OnAdIconRegisterd(true);
            }
        }
    }

    public NativeAd getNativeAdRef()
    {
        return this.nativeAds;
    }

    public bool isLoadedNativeAd()
    {
        return this.didLoadnativeAds;
    }

    public bool isIconImageLoaded()
    {
        return this.iconImageLoaded;
    }
    public Sprite GetIconImage()
    {
        return m_iconImages;
    }
    public Sprite GetCoverImage()
    {
        return m_coverImages;
    }
    /// <summary>
    /// Forwards an outside click to the SDK; before any load has started it does nothing.
    /// </summary>
    public void onInstallClick()
    {
        if(nativeAds != null)
        {
            nativeAds.ExternalClick();
        }
    }
}
