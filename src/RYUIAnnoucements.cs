/*
 * Runs the announcements screen. On entry it shows a spinner and asks the announcement manager to
 * refresh its config, then fills a scroll list with a big-banner holder and a first batch of
 * posts, adding further batches through a load-more button. The field mLastPostIndexLoaded is the
 * shared cursor between the first fill and each load-more, counting how many regular posts are in
 * the list. A post can open a detail panel that replaces the list, and the back button closes that
 * panel before it closes the screen. On exit, viewed announcement ids are saved and pending liked
 * ids are sent to the server, and the like achievement is updated on success.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYUIAnnoucements : RYUserInterface
{

    [SerializeField]
    private ScrollRect m_iapScrollRect;

    [SerializeField]
    private RectTransform m_scrolablePanel;

    [SerializeField]
    private RectTransform mLoadMoreButtonPanel;

    [SerializeField]
    private RYAnnoucementBaseUnit pAncmMediumUnit;

    [SerializeField]
    private RYAnnoucementBaseUnit pAncmTextOnlyUnit;

    [SerializeField]
    private RYBannerCellHolder pBannerCellHolder;

    [SerializeField]
    private RYAnnoucementDetailPanel mAnnouncementDetailPanel;

    [SerializeField]
    private Image mAnnoucementLoader;

    [SerializeField]
    private TextMeshProUGUI mAnnouncementNoticeText;

    [SerializeField]
    private TextMeshProUGUI mAnnouncementLoadMoreText;

    [SerializeField]
    private TextMeshProUGUI mAnnouncementTitleText, mAnnouncementTitleText1;

    [SerializeField]
    private TextMeshProUGUI mAnnouncementFollowUsText;

    [SerializeField]
    private RectTransform mTitleBG;

    [SerializeField]
    private RectTransform mSocialBG;

    [SerializeField]
    private RectTransform mSocialBGBorder;

    [SerializeField]
    private GameObject mSocialButtonFb;

    [SerializeField]
    private GameObject mSocialButtonInsta;

    [SerializeField]
    private GameObject mSocialButtonTwitter;

    [SerializeField]
    private GameObject mSocialButtonYoutube;

    [SerializeField]
    private GameObject m_closeButtonObj;

    /// <summary>
    /// Pairs an announcement subtype with a default sprite, looked up by
    /// GetDefaultTextureForAnnoucementSubType.
    /// </summary>
    [System.Serializable]
    public class AnnoucementIconInfo
    {
        public Almevia.AnnouncementSubType mSubType;
        public Sprite mDefaultSprite;
    }

    /// <summary>
    /// Banner holder created in InitializeUI. It stays null when no holder was made, which skips
    /// the scroll setup at the end of that method.
    /// </summary>
    private RYBannerCellHolder mCurrentHolder;

    /// <summary>
    /// Count of regular posts instantiated so far, which is also the list index where the next
    /// load-more batch starts.
    /// </summary>
    private int mLastPostIndexLoaded;

    [SerializeField]
    private AnnoucementIconInfo[] mAnnoucementIcons;

    private void startLoadingAnimations()
    {
        mAnnoucementLoader.gameObject.SetActive(true);
        // Spins the loader without end: each loop adds -360 degrees around z over one second at
        // constant speed, until stopLoadingAnimations kills the tween.
        mAnnoucementLoader.transform.DORotate(new Vector3(0.0f, 0.0f, -360.0f), 1.0f, RotateMode.Fast).SetRelative().SetLoops(-1).SetEase(Ease.Linear);
    }

    private void stopLoadingAnimations()
    {
        // Tweens are killed before hiding so the endless rotation does not keep running on the
        // hidden loader.
        mAnnoucementLoader.transform.DOKill();
        mAnnoucementLoader.gameObject.SetActive(false);
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        // The close button is hidden while the detail panel is open, so it is turned back on here.
        m_closeButtonObj.SetActive(true);

        saveViewedAnnouncementIds();

        List<UInt16> announcementIDs;
        announcementIDs = RYUserConfigManager.SharedInstance().GetAnnoucementIdsToSendToServer();
        if (announcementIDs != null && announcementIDs.Count > 0)
        {
            // Pending liked ids go to the server. Only on a successful response are they marked as
            // sent and counted toward the achievement.
            RYServerInterface.SharedInstance().LikedOnAnnoucementsId(announcementIDs, (RYServerResponse obj) =>
                {
                    if (obj.m_status == eResponseStatus.Success)
                    {
                        RYUserConfigManager.SharedInstance().AnnoucementIdsUpdatedInServer();

                        // The achievement total is current progress plus the number of ids just
                        // sent: progress 5 with 3 ids gives 8.
                        int totalLikes = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eLikeAnnouncementPost);
                        totalLikes += announcementIDs.Count;

                        RYAchievementManager.SharedInstance().AchievementCheckForAnnouncementPostLikes(totalLikes);
                    }
                });
        }

        base.OnDialogueExitAnimationCompleted();
    }

    void saveViewedAnnouncementIds()
    {
        List<UInt16> announcementIDs = RYAnnouncementManager.Instance.GetAllAnnoucementsIds();
        RYUserConfigManager.SharedInstance().AddViewedAnnouncementIds(announcementIDs);
    }

    public override void OnDialogueEntryAnimationCompleted()
    {
        // The callback may run after the screen has closed. The try block keeps an exception from
        // it from escaping and logs it instead.
        RYAnnouncementManager.Instance.UpdateAnnoucemntConfig((bool downloadSuccess) =>
        {
            try
            {
                if (this.gameObject != null)
                {
                    stopLoadingAnimations();

                    // The spinner stops on either result. Success builds the list, and failure
                    // shows a no-internet notice in its place.
                    if (downloadSuccess)
                    {
                        InitializeUI();
                    }
                    else
                    {
                        mAnnouncementNoticeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_internet_announcements");
                    }
                }
            }
            catch
            {
                RYUtilities.LogText("Server response was late");
            }
        });
        base.OnDialogueEntryAnimationCompleted();
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // Resets visible state before the download: load-more hidden, notice cleared and detail
        // panel hidden. The list is shown with the spinner running until the config callback
        // arrives.
        mLoadMoreButtonPanel.gameObject.SetActive(false);
        mAnnouncementTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("announcement_title");
        mAnnouncementTitleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("announcement_title");
        // Only the first title text gets the title font material.
        RYLocalizationManager.SharedInstance().SetTextMat(mAnnouncementTitleText, FontMatType.eTitleMat);
        mAnnouncementFollowUsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("follow_us_announcement");
        mAnnouncementLoadMoreText.text = RYLocalizationManager.SharedInstance().getLocalizedString("load_more");
        mAnnouncementNoticeText.text = string.Empty;
        mAnnouncementDetailPanel.gameObject.SetActive(false);
        m_iapScrollRect.gameObject.SetActive(true);
        startLoadingAnimations();
        base.OnDialogueEntryAnimationStarted();
    }

    private void InitializeUI()
    {
        // Opening the list clears the manager's ShowIndicator flag.
        RYAnnouncementManager.Instance.ShowIndicator = false;
        List<RYAnnouncementInfo> listOfAnnoucements = RYAnnouncementManager.Instance.GetAllExceptBigBannerAnnoucements();
        List<RYAnnouncementInfo> listOfBigBanners = RYAnnouncementManager.Instance.GetAllBigBannerAnnoucements();

        // With neither banners nor regular posts, only the no-announcements notice is shown.
        if ((listOfAnnoucements != null && listOfAnnoucements.Count > 0) || (listOfBigBanners != null && listOfBigBanners.Count > 0))
        {
            if (listOfBigBanners != null && listOfBigBanners.Count > 0)
            {
                int maxBannerToDisplay = RYAnnouncementManager.Instance.MaxBannersToDisplay;
                // The banner holder is created only when banners exist and MaxBannersToDisplay is
                // positive. It receives the whole banner list together with that limit.
                if (maxBannerToDisplay > 0)
                {
                    RYBannerCellHolder bannerCellHolder = Instantiate(pBannerCellHolder);
                    bannerCellHolder.Initialize(listOfBigBanners, maxBannerToDisplay, this);
                    bannerCellHolder.transform.position = m_scrolablePanel.position;
                    bannerCellHolder.transform.SetParent(m_scrolablePanel);
                    bannerCellHolder.transform.localScale = Vector3.one;
                    mCurrentHolder = bannerCellHolder;
                }
            }
            if (listOfAnnoucements != null && listOfAnnoucements.Count > 0)
            {
                int maxPosts = RYAnnouncementManager.Instance.MaxPostOnLaunch;

                // Loads at most MaxPostOnLaunch posts: with 12 posts and a limit of 5, indices 0
                // to 4 are added and the cursor ends at 5.
                for (int i = 0; i < listOfAnnoucements.Count && i < maxPosts; i++)
                {
                    RYAnnouncementInfo info = listOfAnnoucements[i];

                    RYAnnoucementBaseUnit ancm;
                    // Image-based posts use the medium prefab; every other type uses the text-only
                    // prefab.
                    if (info.AnnoucementType == AnnouncementType.eNormalImageBased)
                    {
                        ancm = Instantiate(pAncmMediumUnit);
                    }
                    else
                    {
                        ancm = Instantiate(pAncmTextOnlyUnit);
                    }

                    // The unit is moved to the panel's position before parenting. Its scale is
                    // then reset to one, since SetParent keeps the world scale by default.
                    ancm.transform.position = m_scrolablePanel.position;
                    ancm.transform.SetParent(m_scrolablePanel);
                    ancm.transform.localScale = Vector3.one;

                    ancm.Intialize(info, this);

                    mLastPostIndexLoaded++;
                }

                // Posts beyond the cursor remain, so the load-more button is added after them.
                if (listOfAnnoucements.Count > mLastPostIndexLoaded)
                {
                    addLoadMoreButton();
                }
            }
        }
        else
        {
            mAnnouncementNoticeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("no_announcements");
        }

        // Scroll properties for the banner holder are set after the posts are added.
        if (mCurrentHolder != null)
        {
            mCurrentHolder.SetScrollProperties();
        }
    }

    public void OnclickLoadMoreButton()
    {
        // The button is hidden first and shown again only if posts remain after this batch.
        mLoadMoreButtonPanel.gameObject.SetActive(false);

        List<RYAnnouncementInfo> listOfAnnoucements = RYAnnouncementManager.Instance.GetAllExceptBigBannerAnnoucements();
        int maxPosts = RYAnnouncementManager.Instance.MaxPostsOnLoadMore;

        if (listOfAnnoucements != null && listOfAnnoucements.Count > 0)
        {
            // Continues from the cursor for MaxPostsOnLoadMore posts. With 5 loaded, a batch of 5
            // and 12 in total, indices 5 to 9 are added and the button returns; the next press
            // adds 10 and 11 and the button stays hidden.
            int startIndex = mLastPostIndexLoaded;
            int endIndex = mLastPostIndexLoaded + maxPosts;
            for (int i = startIndex; i < listOfAnnoucements.Count && i < endIndex; i++)
            {
                RYAnnouncementInfo info = listOfAnnoucements[i];

                RYAnnoucementBaseUnit ancm;
                if (info.AnnoucementType == AnnouncementType.eNormalImageBased)
                {
                    ancm = Instantiate(pAncmMediumUnit);
                }
                else
                {
                    ancm = Instantiate(pAncmTextOnlyUnit);
                }

                ancm.transform.position = m_scrolablePanel.position;
                ancm.transform.SetParent(m_scrolablePanel);
                ancm.transform.localScale = Vector3.one;

                ancm.Intialize(info, this);

                mLastPostIndexLoaded++;
            }

            if (listOfAnnoucements.Count > mLastPostIndexLoaded)
            {
                addLoadMoreButton();
            }
            else
            {
                mLoadMoreButtonPanel.gameObject.SetActive(false);
            }
        }
    }

    void addLoadMoreButton()
    {
        mLoadMoreButtonPanel.gameObject.SetActive(false);
        // Parenting the button to the panel's parent and back to the panel makes it the panel's
        // last child, so it sits below the posts just added.
        mLoadMoreButtonPanel.transform.SetParent(m_scrolablePanel.parent.transform);
        mLoadMoreButtonPanel.transform.position = m_scrolablePanel.position;
        mLoadMoreButtonPanel.transform.SetParent(m_scrolablePanel);
        mLoadMoreButtonPanel.transform.localScale = Vector3.one;
        mLoadMoreButtonPanel.gameObject.SetActive(true);
    }

    public void DisplayLongDescriptionAnnouncementPanel(RYAnnouncementInfo info)
    {
        // The detail panel replaces the list and the close button while it is open;
        // CloseAnnouncementPanel undoes each of these steps.
        m_closeButtonObj.SetActive(false);
        m_iapScrollRect.gameObject.SetActive(false);
        mAnnouncementDetailPanel.gameObject.SetActive(true);
        mAnnouncementDetailPanel.Intialize(info, this);
    }

    public void CloseAnnouncementPanel()
    {
        m_closeButtonObj.SetActive(true);
        m_iapScrollRect.gameObject.SetActive(true);
        mAnnouncementDetailPanel.gameObject.SetActive(false);

        // Every unit under the scroll rect is refreshed after the detail panel closes, so each
        // list unit redraws its state when the list returns.
        RYAnnoucementBaseUnit[] units = m_iapScrollRect.GetComponentsInChildren<RYAnnoucementBaseUnit>();
        if (units != null)
        {
            for (int i = 0; i < units.Length; i++)
            {
                if (units[i] != null)
                {
                    units[i].RefreshPanel();
                }
            }
        }
    }

    public override void OnBackButtonClick()
    {
        // Back first closes an open detail panel. Only when no panel is open does it close the
        // screen.
        if (mAnnouncementDetailPanel.gameObject.activeSelf)
            CloseAnnouncementPanel();
        else
            base.OnBackButtonClick();
    }

    public override void UpdateDetails(object data)
    {
        // On devices detected as iPhone X, the title and social backgrounds get fixed offsets. The
        // four social icons are moved to y = 25 in local space, keeping their x and z.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            mTitleBG.offsetMax = new Vector2(311.0f, -530.0f);
            // The Vector3 here converts to Vector2, so its z is dropped.
            mTitleBG.offsetMin = new Vector3(-311.0f, -600.0f, 0.0f);
            mSocialBG.offsetMax = new Vector2(490.0f, -600.0f);
            mSocialBG.offsetMin = new Vector2(-490.0f, -930.0f);
            mSocialBGBorder.offsetMax = new Vector2(0.0f, 300.0f);
            mSocialBGBorder.offsetMin = new Vector2(0.0f, 280.0f);

            Vector3 iconPos = mSocialButtonFb.transform.localPosition;
            Vector3 iconPosInsta = mSocialButtonInsta.transform.localPosition;
            Vector3 iconPosTwitter = mSocialButtonTwitter.transform.localPosition;
            Vector3 iconPosYoutube = mSocialButtonYoutube.transform.localPosition;
            mSocialButtonFb.transform.localPosition = new Vector3(iconPos.x, 25.0f, iconPos.z);
            mSocialButtonInsta.transform.localPosition = new Vector3(iconPosInsta.x, 25.0f, iconPosInsta.z);
            mSocialButtonTwitter.transform.localPosition = new Vector3(iconPosTwitter.x, 25.0f, iconPosTwitter.z);
            mSocialButtonYoutube.transform.localPosition = new Vector3(iconPosYoutube.x, 25.0f, iconPosYoutube.z);
        }

        base.UpdateDetails(data);
    }

    public void OnClickFaceBookButton()
    {
        // Config gives a dictionary whose "android_app" and "default" entries both go to
        // RYUtilities.OpenAppURL; with no config, a fixed link opens instead. The other three
        // social buttons follow the same pattern.
        Dictionary<string, object> socialLinksConfigFB = RYConfigManager.SharedInstance().GetFbPageUrl();
        if (socialLinksConfigFB != null)
            RYUtilities.OpenAppURL(socialLinksConfigFB["android_app"].ToString(), socialLinksConfigFB["default"].ToString());
        else
            Application.OpenURL("http://links.example/facebook");
    }

    public void OnClickYouTubeButton()
    {
        Dictionary<string, object> socialLinksConfigYT = RYConfigManager.SharedInstance().GetYoutubePageUrl();
        if (socialLinksConfigYT != null)
            RYUtilities.OpenAppURL(socialLinksConfigYT["android_app"].ToString(), socialLinksConfigYT["default"].ToString());
        else
            Application.OpenURL("http://links.example/youtube");
    }

    public void OnClickTwiterButton()
    {
        Dictionary<string, object> socialLinksConfigTwitter = RYConfigManager.SharedInstance().GetTwitterPageUrl();
        if (socialLinksConfigTwitter != null)
            RYUtilities.OpenAppURL(socialLinksConfigTwitter["android_app"].ToString(), socialLinksConfigTwitter["default"].ToString());
        else
            Application.OpenURL("http://links.example/twitter");
    }

    public void OnClickInstagramButton()
    {
        Dictionary<string, object> socialLinksConfigInsta = RYConfigManager.SharedInstance().GetInstagramPageUrl();
        if (socialLinksConfigInsta != null)
            RYUtilities.OpenAppURL(socialLinksConfigInsta["android_app"].ToString(), socialLinksConfigInsta["default"].ToString());
        else
            Application.OpenURL("http://links.example/instagram");
    }

    /// <summary>
    /// Scans every icon entry without stopping, so with duplicate subtypes the last match wins. It
    /// returns null when no entry matches.
    /// </summary>
    public Sprite GetDefaultTextureForAnnoucementSubType(AnnouncementSubType typ)
    {
        Sprite retSprite = null;

        for (int i = 0; i < mAnnoucementIcons.Length; i++)
        {
            if (typ == mAnnoucementIcons[i].mSubType)
            {
                retSprite = mAnnoucementIcons[i].mDefaultSprite;
            }
        }

        return retSprite;
    }
}
