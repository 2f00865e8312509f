// Stand-in for the Facebook Audience Network native ads: no ad is ever filled; LoadAd ends in NativeAdDidFailWithError.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public class NativeAd
	{
		public string Title { get; private set; }
		public string SocialContext { get; private set; }
		public string CallToAction { get; private set; }
		public string IconImageURL { get; private set; }
		public string CoverImageURL { get; private set; }

		public Action NativeAdDidLoad, NativeAdWillLogImpression, NativeAdDidClick;
		public Action<string> NativeAdDidFailWithError;

		public NativeAd(string placementId) { }

		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] clickableButtons) { }

		public void LoadAd()
		{
			if (NativeAdDidFailWithError != null) NativeAdDidFailWithError("No fill");
		}

		// There is no ad to open.
		public void ExternalClick() { }
	}
}
