/*
 * Runs a settings screen. Each time its entry animation starts, it reads saved toggles from
 * PlayerPrefs, fills the localized labels, picks which option buttons to show and sizes the panel
 * from a fixed table keyed by that count, then shrinks every button to zero and tweens it back in
 * with DOTween. The click handlers flip the music, sound and notification prefs, open other
 * screens through RYUserInterfaceManager, or start async flows (Facebook logout, login, purchase
 * restore) whose callbacks put the UI back. Input is gated by m_isLoadingEnabled, set while
 * Facebook work runs, and by m_canTakeClick, cleared while a restore runs. m_normalButtons is
 * rebuilt by SetUIElements and read by the animation and scroll setup, so it must be built first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Application = UnityEngine.Application;


public class RYUIScreenSettings : RYUserInterface 
{
    #region UI Components
    // Component Holder
    [SerializeField] private RectTransform m_mainParent;

    // Social Object
    [SerializeField] GameObject m_socialObject;
    
    // StareChef Icon
    [SerializeField] private Image m_stareChefIconImage;

    // AppInfo
    [SerializeField] private TextMeshProUGUI m_buildNumber;
    [SerializeField] private TextMeshProUGUI m_buildName;
    [SerializeField] private TextMeshProUGUI m_serverName;

    // Music Buttons
    [SerializeField] private Button[] m_musicButtons;

    // Notification
    [SerializeField] private GameObject m_notificationTick;

    // GPGS
    [SerializeField] private GameObject m_loadingObj;
    /// <summary>
    /// Spinner shown in place of the restore-purchase label while a restore is running.
    /// </summary>
    [SerializeField] private GameObject m_restoreloadingImage;
    /// <summary>
    /// Hidden while m_loadingObj spins, so the Facebook button can't be pressed twice.
    /// </summary>
    [SerializeField] private GameObject m_fbHolder;
    [SerializeField] private Image m_gameCenterLogo;
    [SerializeField] private Sprite m_androidGPGSImage;
    [SerializeField] private Sprite m_iosGameCenterImage;


    // BackGrounds
    [SerializeField] private RectTransform mHighScoreBG;
    [SerializeField] private RectTransform mSocialBG;

    /// <summary>
    /// The title, music row, background and scroll area below all get their y position or size from
    /// the button-count table in SetUIElements.
    /// </summary>
    [SerializeField] private RectTransform m_titleHolder;

    [SerializeField] private RectTransform m_musicBtnHolder;
    [SerializeField] private RectTransform m_bgObject;

    [SerializeField] private RectTransform m_scrollRect;

    //Language
    [SerializeField] private Image m_languageLogo;                  
    #endregion

    #region Settings Buttons
    /// <summary>
    /// Enabled only when more than five option buttons are listed.
    /// </summary>
    [SerializeField] private UnityEngine.UI.ScrollRect m_settingsScrollRect;
    [SerializeField] private RectTransform m_gridLayoutRect;
    /// <summary>
    /// Each option button starts hidden in SetUIElements and is shown only if that method adds it
    /// to m_normalButtons.
    /// </summary>
    [SerializeField] private RectTransform m_langu_btn_1;
    [SerializeField] private RectTransform m_notif_btn_2;
    [SerializeField] private RectTransform m_fbook_btn_3;
    [SerializeField] private RectTransform m_gpgs_btn_4;
    [SerializeField] private RectTransform m_about_btn_5;
    [SerializeField] private RectTransform m_subscription_btn_6;
    [SerializeField] private RectTransform m_sub_manage_btn_7;
    [SerializeField] private RectTransform m_restore_purchase_btn_8;

    #endregion

    #region Languages Sprites
    [Header("Language Icons")]
    [SerializeField] private Sprite m_English_icon;
    [SerializeField] private Sprite m_German_icon;
    [SerializeField] private Sprite m_Italian_icon;
    [SerializeField] private Sprite m_Spanish_icon;
    [SerializeField] private Sprite m_Frace_icon;
    [SerializeField] private Sprite m_Japanese_icon;
    [SerializeField] private Sprite m_Chinese_icon;
    [SerializeField] private Sprite m_Thai_icon;
    [SerializeField] private Sprite m_Korean_icon;
    [SerializeField] private Sprite m_SimplifiedChinese_icon;
    [SerializeField] private Sprite m_Portuguese_icon;
    [SerializeField] private Sprite m_Turkish_icon;
    #endregion

    #region Localization Components
    [Header("Localization_Text")]
    [SerializeField] private TextMeshProUGUI m_titleText;
    [SerializeField] private TextMeshProUGUI m_titleText1;
    [SerializeField] private TextMeshProUGUI m_notifications;
    [SerializeField] private TextMeshProUGUI m_languages;
    [SerializeField] private TextMeshProUGUI m_saveGame;
    [SerializeField] private TextMeshProUGUI m_aboutUs;
    [SerializeField] private TextMeshProUGUI m_music;
    [SerializeField] private TextMeshProUGUI m_sounds;
    [SerializeField] private TextMeshProUGUI m_itunes;
    [SerializeField] private TextMeshProUGUI m_gpgsConnect;
    [SerializeField] private TextMeshProUGUI m_subscription;
    [SerializeField] private TextMeshProUGUI m_sub_manage_purchase;
    [SerializeField] private TextMeshProUGUI m_restore_purchase;
    [SerializeField] private TextMeshProUGUI m_moreGame;
    /// <summary>
    /// Filled by AssignStrings; no label on this screen is given this value.
    /// </summary>
    private string m_comingSoon;
    #endregion


    #region private variables
    /// <summary>
    /// True while the Facebook spinner runs; OnClickSaveGame, OnClickAboutUS and OnBackButtonClick
    /// ignore input while it is set.
    /// </summary>
    private bool m_isLoadingEnabled;
    private bool m_isSoundOn;
    private bool m_isMusicOn;
    /// <summary>
    /// Rebuilt from scratch on each SetUIElements call; its Count drives the layout table, the
    /// animation and the scroll setup.
    /// </summary>
    private List<RectTransform> m_normalButtons;
    /// <summary>
    /// Starts false, so every guarded button is dead until InitializeScreen calls
    /// EnableRestoreLoading(false), which sets it to true.
    /// </summary>
    private bool m_canTakeClick;
    private bool m_canShowComingSoonText = true;
    /// <summary>
    /// Holds the link that was requested, so the download callback can ignore images fetched for
    /// other URLs.
    /// </summary>
    private string mMoreGamesImageLink = "none";
    #endregion

    #region  overrided method

    /// <summary>
    /// Order matters: SetUIElements must build m_normalButtons before ScaleToZero and
    /// AnimateElements read it, and EnableRestoreLoading(false) is what first turns clicks on.
    /// </summary>
    private void InitializeScreen()
    {
        // The icon stays invisible at zero scale until annoucementImageDownloadCompleted sets a
        // sprite and scales it to one.
        m_stareChefIconImage.gameObject.transform.localScale = Vector3.zero;

        AssignStrings();

        SetUpLanguage();

        EnableLoading(false);

        EnableRestoreLoading(false);

        SetUIElements();

        CheckForFBButtons();

        // A missing key counts as 1, so notifications show as on the first time.
        if (PlayerPrefs.GetInt("isEnableNotification", 1) == 1)
        {
            m_notificationTick.SetActive(true);
        }
        else
        {
            m_notificationTick.SetActive(false);
        }

        m_buildNumber.text = string.Empty;        
        m_serverName.text = string.Empty;        
        m_buildName.text = string.Empty;

        // Any stored value other than 0 counts as on; sprite index 0 is the "on" image and 1 the
        // "off" image.
        m_isMusicOn = PlayerPrefs.GetInt("music_enabled", 1) == 0 ? false : true;
        if (m_isMusicOn)
        {
            m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
        }
        else
        {
            m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
        }

        m_isSoundOn = PlayerPrefs.GetInt("sound_enabled", 1) == 0 ? false : true;
        if (m_isSoundOn)
        {
            m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
        }
        else
        {
            m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
        }

        m_musicButtons[2].gameObject.SetActive(false); //In Setting have removed the iTunes

        // set back Rect to Original Positon
        m_musicButtons[0].transform.localPosition = new Vector3(-150.0f, m_musicButtons[0].transform.localPosition.y, 0.0f);
        m_musicButtons[1].transform.localPosition = new Vector3(150.0f, m_musicButtons[1].transform.localPosition.y, 0.0f);

        SetGPGSStatus();

        ScaleToZero();

        AnimateElements();
        // When the config allows it, the more-games block is shown and the whole panel moves up
        // 132 units to make room for it.
        if (RYConfigManager.SharedInstance().CanShowMoreGamesInSetting())
        {
            m_socialObject.SetActive(true);
            showMoreGamesPanel();
            m_mainParent.localPosition = new Vector3(0,132,0);
        }
        else
        {
            m_socialObject.SetActive(false);
            m_mainParent.localPosition = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Detaches the download handler so a late image can't reach a screen that has closed.
    /// </summary>
    public override void OnDialogueExitAnimationCompleted()
    {
        RYAnnouncementManager.Instance.AnnoucementImageDownloadComplete -= annoucementImageDownloadCompleted;
        base.OnDialogueExitAnimationCompleted();
    }

    private void showMoreGamesPanel()
    {
        mMoreGamesImageLink = RYConfigManager.SharedInstance().GetMoreGamesImageLink();
        if (!string.IsNullOrEmpty(mMoreGamesImageLink))
        {
            // Removing before adding keeps a single subscription across repeated openings;
            // removing a handler that isn't attached does nothing in C#.
            RYAnnouncementManager.Instance.AnnoucementImageDownloadComplete -= annoucementImageDownloadCompleted;
            RYAnnouncementManager.Instance.AnnoucementImageDownloadComplete += annoucementImageDownloadCompleted;
            RYAnnouncementManager.Instance.DownloadAnnoucemntImage(mMoreGamesImageLink);
        }       
    }

    /// <summary>
    /// Applies the image only if the URL matches the current link and the texture is not null. The
    /// sprite covers the whole texture with its pivot at (0, 0), the bottom-left corner.
    /// </summary>
    private void annoucementImageDownloadCompleted(string url, Texture2D tex)
    {
        try
        {
            if (this.gameObject != null && mMoreGamesImageLink == url && tex != null)
            {
                m_stareChefIconImage.overrideSprite = null;
                Sprite sp = Sprite.Create(tex, new UnityEngine.Rect(0, 0, tex.width, tex.height), Vector3.zero);
                m_stareChefIconImage.overrideSprite = sp;
                // Sets scale to one, which reveals the icon that InitializeScreen hid at zero
                // scale.
                m_stareChefIconImage.gameObject.transform.localScale = Vector3.one;
            }
        }
        catch
        {
        }
    }

    /// <summary>
    /// The title material is set before any text. The save-game, connect and language labels are
    /// set elsewhere, because they depend on login state or the current language.
    /// </summary>
    private void AssignStrings()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat, null);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("settings");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("settings");
        m_notifications.text = RYLocalizationManager.SharedInstance().getLocalizedString("notification");
        m_aboutUs.text = RYLocalizationManager.SharedInstance().getLocalizedString("about_us");
        m_music.text = RYLocalizationManager.SharedInstance().getLocalizedString("music");
        m_sounds.text = RYLocalizationManager.SharedInstance().getLocalizedString("sounds");

        m_itunes.text = RYLocalizationManager.SharedInstance().getLocalizedString("itunes");
        m_comingSoon = RYLocalizationManager.SharedInstance().getLocalizedString("coming_soon");

        m_subscription.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription");
        m_sub_manage_purchase.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_manage");
        m_restore_purchase.text = RYLocalizationManager.SharedInstance().getLocalizedString("restore_purchase");
        m_moreGame.text = RYLocalizationManager.SharedInstance().getLocalizedString("more_game");
    }

    /// <summary>
    /// Refreshes the TextMeshPro font asset for the title, notification, about, music, sound and
    /// itunes labels.
    /// </summary>
    private void UpdateFontAsset()
    {
        m_titleText.UpdateFontAsset();
        m_titleText1.UpdateFontAsset();
        m_notifications.UpdateFontAsset();
        m_aboutUs.UpdateFontAsset();
        m_music.UpdateFontAsset();
        m_sounds.UpdateFontAsset();
        m_itunes.UpdateFontAsset();
    }

    List<string> mDropDownList = new List<string>() {"alsm_la","alsm2_la","bime_la","dogo_la","dueb","jome","mibe","misc","wawi_la"};
    private void SetUpLanguage()
    {
        // Each language name is a fixed string written in that language, not a localized key. A
        // language with no case leaves the label text and logo as they were.
        switch (RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE)
        {
            case Languages.eEnglish:
                m_languages.text = "ENGLISH";
                m_languageLogo.sprite = m_English_icon;
                break;

            case Languages.eGerman:
                m_languages.text = "DEUTSCHE";
                m_languageLogo.sprite = m_German_icon;
                break;

            case Languages.eItalian:
                m_languages.text = "ITALIANO";
                m_languageLogo.sprite = m_Italian_icon;
                break;

            case Languages.eSpanish:
                m_languages.text = "ESPAÑOL";
                m_languageLogo.sprite = m_Spanish_icon;
                break;

            case Languages.eFrench:
                m_languages.text = "FRANÇAIS";
                m_languageLogo.sprite = m_Frace_icon;
                break;

            case Languages.eJapanese:
                m_languages.text = "日本語";
                m_languageLogo.sprite = m_Japanese_icon;
                break;

            case Languages.eChinese:
                m_languages.text = "中文";
                m_languageLogo.sprite = m_Chinese_icon;
                break;

            case Languages.eThai:
                m_languages.text = "ไทย";
                m_languageLogo.sprite = m_Thai_icon;
                break;

            case Languages.eKorean:
                m_languages.text = "한국어";
                m_languageLogo.sprite = m_Korean_icon;
                break;

            case Languages.eSimplifiedChinese:
                m_languages.text = "简体中文";
                m_languageLogo.sprite = m_SimplifiedChinese_icon;
                break;

            case Languages.ePortuguese:
                m_languages.text = "PORTUGUÊS";
                m_languageLogo.sprite = m_Portuguese_icon;
                break;

            case Languages.eTurkish:
                m_languages.text = "TÜRK";
                m_languageLogo.sprite = m_Turkish_icon;
                break;
        }
    }

    /// <summary>
    /// isFromPopUpCLose is true when called from OnPopUpClosed; it skips the final step that hides
    /// the grid.
    /// </summary>
    private void SetUIElements(bool isFromPopUpCLose = false)
    {
        #region SetAllObjectToFalseForSafeSide
        // Every option starts hidden, so only the buttons added to the list below show up, even
        // when this runs again after a popup.
        m_langu_btn_1.gameObject.SetActive(false);
        m_notif_btn_2.gameObject.SetActive(false);
        m_fbook_btn_3.gameObject.SetActive(false);
        m_gpgs_btn_4.gameObject.SetActive(false);
        m_about_btn_5.gameObject.SetActive(false);
        m_subscription_btn_6.gameObject.SetActive(false);
        m_sub_manage_btn_7.gameObject.SetActive(false);
        m_restore_purchase_btn_8.gameObject.SetActive(false);
        m_normalButtons = new List<RectTransform>();
        #endregion


        // Fixed offsets and a 1.1 scale for the social background, applied only on iPhone X.
        if (RYUtilities.IsDeviceIPhoneX())
        {
            mHighScoreBG.offsetMax = new Vector2(311, -432);
            mHighScoreBG.offsetMin = new Vector2(-311, -522);

            mSocialBG.offsetMax = new Vector2(490, -570);
            mSocialBG.offsetMin = new Vector2(-490, -820);
            mSocialBG.localScale = new Vector2(1.1f, 1.1f);
        }

        int totalSize = 0;
        float bgHeight = 0.0f;
        float panelHeight = 0.0f;
        float middleHeight = 0.0f;
        float holderHeight = 0.0f;
        float holderPosY = 0.0f;
        float panelHeightdelta = 0.0f;
        Vector3 tempPos;

        #region Buttons To Show
        // a) to add here select language, 
        m_normalButtons.Add(m_langu_btn_1);
        // remove notification
        m_notif_btn_2.gameObject.SetActive(false);
        m_normalButtons.Add(m_fbook_btn_3);
        m_normalButtons.Add(m_gpgs_btn_4);
        m_normalButtons.Add(m_about_btn_5);

        // The manage button is added only when the subscription icon is allowed and a subscription
        // is active.
        if (RYConfigManager.SharedInstance().CanAllowSubscriptionIconInSettings())
        {
            m_normalButtons.Add(m_subscription_btn_6);
            if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
            {
                m_normalButtons.Add(m_sub_manage_btn_7);
            }
        }
        #endregion

        totalSize = m_normalButtons.Count;

        // Each row gives the background y, panel height, title y, scroll-area y and height, and
        // music-row y. For example, five buttons give a 1337-tall panel, an 876-tall scroll area
        // at y -185, the title at y 578 and the music row at y 386. Six buttons fall to the
        // default row.
        switch (totalSize)
        {
            case 2:
                bgHeight = -27f;
                panelHeight = 842f;
                middleHeight = 338f;
                holderPosY = -187f;
                holderHeight = 363f;
                panelHeightdelta = 146.0f;
                break;
            case 3:
                bgHeight = -40f;
                panelHeight = 996f;
                middleHeight = 408f;
                holderPosY = -193f;
                holderHeight = 524f;
                panelHeightdelta = 216.0f;
                break;
            case 4:
                bgHeight = -35f;
                panelHeight = 1175f;
                middleHeight = 493;
                holderPosY = -185f;
                holderHeight = 700f;
                panelHeightdelta = 301.0f;
                break;
            case 5:
                bgHeight = -30f;
                panelHeight = 1337f;
                middleHeight = 578;
                holderPosY = -185f;
                holderHeight = 876f;
                panelHeightdelta = 386.0f;
                break;
            default:
                bgHeight = -66f;
                panelHeight = 1317f;
                middleHeight = 493f;
                holderPosY = -223f;
                holderHeight = 776f;
				panelHeightdelta = 301.0f;
				break;
        }
        // Widths stay fixed at 866 and 825; only the heights come from the table.
        m_bgObject.sizeDelta = new Vector2(866f, panelHeight);
        m_scrollRect.sizeDelta = new Vector2(825, holderHeight);
        // Each block copies the local position, changes only y and writes it back, so x and z are
        // kept.
        tempPos = m_bgObject.localPosition;
        tempPos.y = bgHeight;
        m_bgObject.localPosition = tempPos;

        tempPos = m_scrollRect.localPosition;
        tempPos.y = holderPosY;
        m_scrollRect.localPosition = tempPos;

        tempPos = m_titleHolder.localPosition;
        tempPos.y = middleHeight;
        m_titleHolder.localPosition = tempPos;

        tempPos = m_musicBtnHolder.localPosition;
        tempPos.y = panelHeightdelta;
        m_musicBtnHolder.localPosition = tempPos;

        for (int i = 0; i < totalSize; i++)
        {
            m_normalButtons[i].gameObject.SetActive(true);
        }

        // On first layout with more than five buttons, scrolling is turned off and the grid is
        // hidden at y -300 until SetUpScrollRectFeature shows it after the entry animation.
        // Low-end devices also get the grid hidden until then. After a popup closes, both steps
        // are skipped so the grid stays visible.
        if (totalSize > 5 && !isFromPopUpCLose)
        {
            m_settingsScrollRect.enabled = false;
            m_gridLayoutRect.gameObject.SetActive(false);
            m_gridLayoutRect.localPosition = new Vector3(0, -300, 0);
        }
        else if (RYUtilities.IS_LOW_END &&  !isFromPopUpCLose)
        {
            m_gridLayoutRect.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Scrolling and the grid are set up only after the entry animation, once the layout has
    /// settled.
    /// </summary>
    public override void OnDialogueEntryAnimationCompleted()
    {
        SetUpScrollRectFeature();
        base.OnDialogueEntryAnimationCompleted();
    }

    /// <summary>
    /// Shows the grid in both cases. For more than five buttons it also turns scrolling on and
    /// resets the grid to y -300.
    /// </summary>
    private void SetUpScrollRectFeature()
    {
        if (m_normalButtons.Count > 5)
        {
            m_settingsScrollRect.enabled = true;
            m_gridLayoutRect.localPosition = new Vector3(0, -300, 0);
            m_gridLayoutRect.gameObject.SetActive(true);
        }
        else
        {
            m_settingsScrollRect.enabled = false;
            m_gridLayoutRect.gameObject.SetActive(true);
        }
    }

    private void SetGPGSStatus()
    {
        // The label key is "connect" when logged out and "logout" when logged in. The logo is set
        // to m_androidGPGSImage in both cases.
        string str = !RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn() ? "connect" : "logout";
        m_gpgsConnect.text = RYLocalizationManager.SharedInstance().getLocalizedString(str);
        m_gameCenterLogo.sprite = m_androidGPGSImage;
    }

    private void CheckForFBButtons()
    {
        // The same label reads as logout or save-game, depending on Facebook login state.
        if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
        {
            m_saveGame.text = RYLocalizationManager.SharedInstance().getLocalizedString("logout");
        }
        else
        {
            m_saveGame.text = RYLocalizationManager.SharedInstance().getLocalizedString("save_game");
        }
    }

    #region anim
    /// <summary>
    /// Shrinks all three music buttons, including the hidden one, along with every listed option
    /// button.
    /// </summary>
    private void ScaleToZero()
    {
        int buttonSize = m_musicButtons.Length;
        int size = m_normalButtons.Count;

        for (int i = 0; i < buttonSize; i++)
        {
            m_musicButtons[i].transform.localScale = Vector3.zero;
        }

        for (int i = 0; i < size; i++)
        {
            m_normalButtons[i].localScale = Vector3.zero;
        }
    }

    /// <summary>
    /// Staggers the tweens: the delay starts at 0.1 and grows by 0.05 per button, so music gets
    /// 0.15 and 0.20 and five option buttons get 0.25 to 0.45. Each scale-up takes 0.2 s with an
    /// OutBack ease.
    /// </summary>
    void AnimateElements()
    {
        // music buttons anim
        float delay = 0.1f;
        int buttonSize = m_musicButtons.Length;
        int betonSize = m_normalButtons.Count;
        // The loop leaves out the last music button, so the hidden third button stays at zero
        // scale.
        buttonSize = m_musicButtons.Length - 1; //Removed the last bbutton so buttonSize is one less
        for (int i = 0; i < buttonSize; i++)
        {
            delay += 0.05f;
            m_musicButtons[i].transform.DOScale(Vector3.one, 0.2f).SetDelay(delay).SetEase(Ease.OutBack);
        }

        // rest of the buttons
        for (int i = 0; i < betonSize; i++)
        {
            // With more than five buttons the grid scrolls, so buttons snap to full scale instead
            // of tweening.
            if (betonSize > 5)
            {
                m_normalButtons[i].localScale = Vector3.one;
            }
            else
            {
                delay += 0.05f;
                m_normalButtons[i].DOScale(Vector3.one, 0.2f).SetDelay(delay).SetEase(Ease.OutBack);
            }
        }
    }
    #endregion
    #endregion
    #region UIButton Actions

    public void OnClickLangauges()
    {
        if (!m_canTakeClick)
            return;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.Language);
    }

    /// <summary>
    /// Unlike the other handlers, this one doesn't check m_canTakeClick; it flips both the saved
    /// pref and the tick.
    /// </summary>
    public void OnClickNotification()
    {


        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        if (PlayerPrefs.GetInt("isEnableNotification", 1) == 1)
        {
            m_notificationTick.SetActive(false);
            PlayerPrefs.SetInt("isEnableNotification", 0);
        }
        else
        {
            m_notificationTick.SetActive(true);
            PlayerPrefs.SetInt("isEnableNotification", 1);
        }
    }

    public void ClickedOnSwitchChefUpgradeMusic()
    {

    }

    public void OnClickSaveGame()
    {
        if (!m_canTakeClick)
        {
            return;
        }

        // While the spinner is active, further taps are ignored, so only one login or logout runs
        // at a time.
        if (!m_isLoadingEnabled)
        {
            EnableLoading(true);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            if (RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN)
            {
                // The callback turns off loading, refreshes the label and reports the logged-out
                // state, whatever the response value is.
                RYFacebookManager.SharedInstance().FacebookLogout((bool resp) =>
                {
                    EnableLoading(false);
                    CheckForFBButtons();
                    RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("fb_loggedin", false);
                });

            }
            else
            {
                // The spinner stays on until OnPopUpClosed calls EnableLoading(false) when this
                // login screen closes.
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.FBLoginLevelMap, 1);
            }
        }
    }

    public void OnClickGPGS()
    {
        if (!m_canTakeClick)
            return;

        // Logout is synchronous, so the label updates at once. On login, the label and achievement
        // check update only when the callback reports success.
        if (RYGameCenterManager.SharedInstance().IsGameCenterLoggedIn())
        {
            RYGameCenterManager.SharedInstance().LogOut();
            SetGPGSStatus();
        }
        else
        {
            RYGameCenterManager.SharedInstance().LoginToGameCenter((sucess) =>
            {
                if (sucess)
                {
                    RYAchievementManager.SharedInstance().AchievementCheckForAllAchivements();
                    SetGPGSStatus();
                }

            }, true);
        }
    }

    /// <summary>
    /// DOKill(false) stops any running spin without jumping it to its end, so repeated calls never
    /// stack rotations. The spin is a relative -360° turn every 1 s, repeated forever.
    /// </summary>
    void EnableLoading(bool enable)
    {
        m_isLoadingEnabled = enable;
        m_loadingObj.SetActive(enable);

        m_fbHolder.SetActive(!enable);

        m_loadingObj.transform.DOKill(false);
        if (enable)
        {
            m_loadingObj.transform.DORotate(new Vector3(0f, 0f, -360f), 1.0f, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }

    public void OnClickAboutUS()
    {
        if (!m_canTakeClick)
            return;
        if (!m_isLoadingEnabled)
        {
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.AboutUsScreen);
        }
    }

    public void OnClickSubscription()
    {
        if (!m_canTakeClick)
            return;

        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionAllScreen);
    }

    /// <summary>
    /// Opens a fixed store page for managing subscriptions in the platform browser or app.
    /// </summary>
    public void OnClickManageSubscription()
    {
        if (!m_canTakeClick)
            return;

        Application.OpenURL("https://play.google.com/store/account/subscriptions");
    }


    public void OnClickRestorePurchase()
    {
        if (!m_canTakeClick)
            return;

        // Blocks all guarded buttons and the back button until a terminal branch below calls
        // EnableRestoreLoading(false).
        EnableRestoreLoading(true);
        Debug.Log("Settings_Restore_1");

        // Works in two stages. If the store restore succeeds, the subscription manager then checks
        // for a previous subscription: true shows success, false shows "nothing to restore". A
        // failed store restore shows the failure dialog. Every branch hides the spinner.
        RYInAppManager.SharedInstance().RestorePurchases((response) => {
            Debug.Log("Settings_Restore_2");
            if (response)
            {
                Debug.Log("Settings_Restore_3");
                RYSubscriptionManager.SharedInstance().SetupSubscriptionFromPreviousDevice((results) =>
                {
                    Debug.Log("Settings_Restore_4");
                    if (results)
                    {
                        DisplayRestoreSucess();
                    }
                    else
                    {
                        DisplayNothigToRestore();
                    }

                    // hide the loading
                    EnableRestoreLoading(false);
                });
            }
            else
            {
                DisplayRestoreFailue();
                EnableRestoreLoading(false);
            }
        });
    }

    /// <summary>
    /// m_canTakeClick is always the inverse of the spinner state, and the restore label is hidden
    /// while the spinner shows.
    /// </summary>
    void EnableRestoreLoading(bool enableStatus)
    {
        m_canTakeClick = !enableStatus;
        m_restoreloadingImage.SetActive(enableStatus);

        m_restore_purchase.gameObject.SetActive(!enableStatus);

        m_restoreloadingImage.transform.DOKill(false);
        if (enableStatus)
        {
            m_restoreloadingImage.transform.DORotate(new Vector3(0f, 0f, -360f), 1.0f, RotateMode.Fast).SetRelative().SetLoops(-1);
        }
    }

    /// <summary>
    /// The three restore dialogs differ only in their title and desc keys and the animation name
    /// they pass.
    /// </summary>
    void DisplayRestoreSucess()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dic["title"] = "sub_restore_success_title";
        dic["desc"] = "sub_restore_success_desc";
        dic["bob_animation_name"] = "encouraging";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dic);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01);
    }

    void DisplayRestoreFailue()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dic["title"] = "sub_restore_failue_title";
        dic["desc"] = "sub_restore_failue_desc";
        dic["bob_animation_name"] = "sad";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dic);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01);
    }

    void DisplayNothigToRestore()
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        dic["title"] = "sub_restore_nothig_title";
        dic["desc"] = "sub_restore_nothig_desc";
        dic["bob_animation_name"] = "encouraging";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dic);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_dialog_open_01);
    }


    /// <summary>
    /// The current state is read again from PlayerPrefs rather than from m_isSoundOn, so the toggle
    /// starts from the saved value.
    /// </summary>
    public void OnClickSound()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        m_isSoundOn = PlayerPrefs.GetInt("sound_enabled", 1) == 0 ? false : true;
        if (m_isSoundOn)
        {
            m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[1];
            m_isSoundOn = false;
            PlayerPrefs.SetInt("sound_enabled", 0);
        }
        else
        {
            m_musicButtons[1].image.sprite = RYCellDisplayManager.SharedInstance().m_soundSprite[0];
            m_isSoundOn = true;
            PlayerPrefs.SetInt("sound_enabled", 1);
        }
    }

    /// <summary>
    /// Turning music off stops all background music at once. Turning it on saves the pref and
    /// starts the level_map track with the given fade and volume arguments.
    /// </summary>
    public void OnClickMusic()
    {
        test();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        m_isMusicOn = PlayerPrefs.GetInt("music_enabled", 1) == 0 ? false : true;
        if (m_isMusicOn)
        {
            RYSoundManager.SharedInstance().StopAllBGMusic();
            m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[1];
            m_isMusicOn = false;
            PlayerPrefs.SetInt("music_enabled", 0);
        }
        else
        {
            m_musicButtons[0].image.sprite = RYCellDisplayManager.SharedInstance().m_musicSprite[0];
            m_isMusicOn = true;
            PlayerPrefs.SetInt("music_enabled", 1);
            RYSoundManager.SharedInstance().PlayBGMusic(AudioClips.level_map, false, 0f, 0.6f);
        }


    }

    public void OnClickItunes()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
    }

    /// <summary>
    /// The link is opened only when it is non-empty; the tap sound plays either way.
    /// </summary>
    public void OnClickStarChefButton()
    {
        if (!m_canTakeClick)
            return;
        string link = RYConfigManager.SharedInstance().GetMoreGamesReDirectLink();
        if (!string.IsNullOrEmpty(link))
        {
            Application.OpenURL(link);
        }
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
    }
    #endregion
    #region BaseClass Methods
    /// <summary>
    /// Tutorials are closed and the screen is fully rebuilt on every opening, before the base class
    /// continues the animation.
    /// </summary>
    public override void OnDialogueEntryAnimationStarted()
    {
        RYUserInterfaceManager.SharedInstance().mTutorials.CloseTutorials();

        InitializeScreen();
        base.OnDialogueEntryAnimationStarted();
    }

    /// <summary>
    /// Back is ignored while either the Facebook spinner or a restore is active.
    /// </summary>
    public override void OnBackButtonClick()
    {
        if (!m_isLoadingEnabled && m_canTakeClick)
        {
            base.OnBackButtonClick();
        }
    }

    public override void OnPopUpClosed(UserInterfaceCommunicationData inData)
    {
        // Clears a Facebook spinner left running by the login screen before the base class handles
        // the popup.
        EnableLoading(false);

        base.OnPopUpClosed(inData);

        if (inData != null)
        {
            // Rebuilds the button list, since a subscription may have started in the closed popup;
            // the true flag keeps the grid visible.
            SetUIElements(true);
            if (inData.mOtherData != null)
            {
                Dictionary<string, object> d = inData.mOtherData as Dictionary<string, object>;
                // "shouldClose" is checked first; because of the else, "fbLoginClose" is looked at
                // only when that key is absent. Convert.ToInt32 accepts a boxed number or a
                // numeric string.
                if (d.ContainsKey("shouldClose"))
                {
                    int val = System.Convert.ToInt32(d["shouldClose"]);
                    if (val == 1)
                    {
                        StartCoroutine(popcloseAction());
                    }
                }
                else if (d.ContainsKey("fbLoginClose"))
                {
                    int val = System.Convert.ToInt32(d["fbLoginClose"]);
                    if (val == 1)
                    {
                        CheckForFBButtons();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Waits until the UI manager reports its animation status as true, then leaves through
    /// OnBackButtonClick, so the back-button guards still apply.
    /// </summary>
    IEnumerator popcloseAction ()
    {
        yield return new WaitUntil(() => {
            bool val = true;
            return RYUserInterfaceManager.SharedInstance().UI_ANIMATION_STATUS ==val; 
        });
        this.OnBackButtonClick();
    }
    #endregion
    #region Test Func

    public void OnClickMusicCustom(int val)
    {
        switch (val)
        {
            case 1:
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Saves the chosen option index under the "dropdown" key.
    /// </summary>
    public void OnDropDownClicked(Dropdown target)
    {
        PlayerPrefs.SetInt("dropdown",target.value);
    }

    /// <summary>
    /// Clears the build-number and server labels; OnClickMusic calls it on every music tap.
    /// </summary>
    private void test()
    {
        m_buildNumber.text = String.Empty;
        m_serverName.text = String.Empty;
    }
    #endregion
}
