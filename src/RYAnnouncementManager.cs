using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;

/// <summary>
/// The news posts and banners fetched from the game server. The list is refreshed when it is older
/// than kRefreshMinutes; posts marked "big_banner" are the banners at the top of the news screen.
/// </summary>
public class RYAnnouncementManager
{
    private static RYAnnouncementManager mInstance;

    private const float kRefreshMinutes = 30f;

    private List<RYAnnouncementInfo> mPosts = new List<RYAnnouncementInfo>();
    private List<RYAnnouncementInfo> mBanners = new List<RYAnnouncementInfo>();
    private List<ushort> mIds = new List<ushort>();
    private float mLastUpdateTime = -1f;

    public static RYAnnouncementManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new RYAnnouncementManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// Set when unread posts exist; the level map shows its news badge from it.
    /// </summary>
    public bool ShowIndicator { get; set; }

    public int MaxBannersToDisplay { get; private set; } = 3;
    public int MaxPostOnLaunch { get; private set; } = 10;
    public int MaxPostsOnLoadMore { get; private set; } = 5;

    /// <summary>
    /// Raised with the url and the picture when DownloadAnnoucemntImage finishes.
    /// </summary>
    public event Action<string, Texture2D> AnnoucementImageDownloadComplete;

    public bool IsUpdateAnnouncementConfigRequired
    {
        get { return mLastUpdateTime < 0f || Time.realtimeSinceStartup - mLastUpdateTime > kRefreshMinutes * 60f; }
    }

    /// <summary>
    /// Fetches the posts; inCallback gets whether the list is good. With inUseFreshList a list
    /// fetched less than kRefreshMinutes ago is kept without asking the server.
    /// </summary>
    public void UpdateAnnoucemntConfig(Action<bool> inCallback, bool inUseFreshList = false)
    {
        if (inUseFreshList && !IsUpdateAnnouncementConfigRequired)
        {
            inCallback(true);
            return;
        }
        RYServerInterface.SharedInstance().GetAllAnnoucements((RYServerResponse resp) =>
        {
            Dictionary<string, object> data = resp.m_status == eResponseStatus.Success ? resp.m_data as Dictionary<string, object> : null;
            List<object> posts = data != null && data.ContainsKey("announcements") ? data["announcements"] as List<object> : null;
            if (posts == null)
            {
                inCallback(false);
                return;
            }
            mPosts.Clear();
            mBanners.Clear();
            mIds.Clear();
            foreach (object post in posts)
            {
                Dictionary<string, object> entry = post as Dictionary<string, object>;
                mIds.Add(Convert.ToUInt16(entry["id"]));
                bool isBanner = entry.ContainsKey("big_banner") && Convert.ToBoolean(entry["big_banner"]);
                (isBanner ? mBanners : mPosts).Add(new RYAnnouncementInfo(entry));
            }
            MaxBannersToDisplay = data.ContainsKey("max_banners") ? Convert.ToInt32(data["max_banners"]) : MaxBannersToDisplay;
            MaxPostOnLaunch = data.ContainsKey("max_posts_on_launch") ? Convert.ToInt32(data["max_posts_on_launch"]) : MaxPostOnLaunch;
            MaxPostsOnLoadMore = data.ContainsKey("max_posts_on_load_more") ? Convert.ToInt32(data["max_posts_on_load_more"]) : MaxPostsOnLoadMore;
            mLastUpdateTime = Time.realtimeSinceStartup;
            inCallback(true);
        });
    }

    public List<ushort> GetAllAnnoucementsIds()
    {
        return new List<ushort>(mIds);
    }

    public List<RYAnnouncementInfo> GetAllExceptBigBannerAnnoucements()
    {
        return mPosts;
    }

    public List<RYAnnouncementInfo> GetAllBigBannerAnnoucements()
    {
        return mBanners;
    }

    public void DownloadAnnoucemntImage(string inUrl)
    {
        RYUtilityManagerController.GetController().GetComponent<RYUtilityManagerController>().StartCoroutine(DownloadImage(inUrl));
    }

    private IEnumerator DownloadImage(string inUrl)
    {
        WWW www = new WWW(inUrl);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);
            www.LoadImageIntoTexture(texture);
            if (AnnoucementImageDownloadComplete != null)
            {
                AnnoucementImageDownloadComplete(inUrl, texture);
            }
        }
        www.Dispose();
    }
}
