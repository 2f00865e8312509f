using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Horizontal strip of big-banner announcements at the top of the announcements list, at most the
/// configured number of banners.
/// </summary>
public class RYBannerCellHolder : MonoBehaviour
{
	[SerializeField] RYAnnoucementBaseUnit m_bannerPrefab;
	[SerializeField] Transform m_content;
	[SerializeField] ScrollRect m_scrollRect;

	public void Initialize(List<RYAnnouncementInfo> banners, int maxBanners, RYUIAnnoucements screen)
	{
		for (int i = 0; i < banners.Count && i < maxBanners; i++)
		{
			RYAnnoucementBaseUnit banner = Instantiate(m_bannerPrefab, m_content);
			banner.gameObject.SetActive(true);
			banner.Intialize(banners[i], screen);
		}
	}

	/// <summary>
	/// Starts the strip at its first banner.
	/// </summary>
	public void SetScrollProperties()
	{
		m_scrollRect.normalizedPosition = new Vector2(0f, m_scrollRect.normalizedPosition.y);
	}
}
