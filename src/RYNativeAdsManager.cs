using System.Collections.Generic;
using UnityEngine;
using Almevia;

// Keeps one native-ad cache per display area, as components on a child of the utility controller.
public class RYNativeAdsManager : MonoBehaviour
{
    static RYNativeAdsManager mGlobalRef;

    Dictionary<AdsDisplayArea, List<RYNativeAdsLoadandCache>> mCaches = new Dictionary<AdsDisplayArea, List<RYNativeAdsLoadandCache>>();

    public static RYNativeAdsManager SharedInstance()
    {
        if (mGlobalRef == null)
        {
            GameObject nativeAds = new GameObject("RYNativeAdsManager");
            nativeAds.transform.SetParent(RYUtilityManagerController.GetController().transform);
            mGlobalRef = nativeAds.AddComponent<RYNativeAdsManager>();
        }
        return mGlobalRef;
    }

    public bool isNativeAdsAvailable(AdsDisplayArea inArea)
    {
        return GetNativeAdsIndex(inArea) >= 0;
    }

    // The index of the first loaded ad of the area, or -1 when none has loaded.
    public int GetNativeAdsIndex(AdsDisplayArea inArea)
    {
        List<RYNativeAdsLoadandCache> caches;
        if (mCaches.TryGetValue(inArea, out caches))
        {
            for (int i = 0; i < caches.Count; i++)
            {
                if (caches[i] != null && caches[i].isLoadedNativeAd())
                {
                    return i;
                }
            }
        }
        return -1;
    }

    // The area's cache at inIndex; the first one (made on first use) when inIndex is out of range.
    public RYNativeAdsLoadandCache GetNativeAdsDetails(int inIndex, AdsDisplayArea inArea)
    {
        List<RYNativeAdsLoadandCache> caches;
        if (!mCaches.TryGetValue(inArea, out caches))
        {
            caches = new List<RYNativeAdsLoadandCache>();
            mCaches[inArea] = caches;
        }
        caches.RemoveAll(cache => cache == null);
        if (caches.Count == 0)
        {
            GameObject cacheObject = new GameObject("NativeAds_" + inArea);
            cacheObject.transform.SetParent(transform);
            caches.Add(cacheObject.AddComponent<RYNativeAdsLoadandCache>());
        }
        return (inIndex >= 0 && inIndex < caches.Count) ? caches[inIndex] : caches[0];
    }
}
