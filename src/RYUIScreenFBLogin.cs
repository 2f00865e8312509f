/*
 * Runs the Facebook connect popup: it shows localized texts, an optional gift animation and the
 * gold-bar reward for logging in, then starts a read-permission login when tapped or when opened
 * with a launch code. While the login request is pending, a loading flag keeps a spinner visible
 * and blocks both the back button and repeat taps. On success it stores any cloud progress found
 * on the server, shows a success panel that grants the reward once per install, and closes the
 * screen. Closing that panel also closes this screen, through a game event that is subscribed on
 * each entry and removed on disable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using MiniJSON;
using TMPro;
using Almevia;
using Almevia.UserInterface;

public class RYUIScreenFBLogin : RYUserInterface
{
    #region Serialized Variables

    [SerializeField]
    private GameObject m_holderObject;
    [SerializeField]
    private TextMeshProUGUI m_goldBarCreditCount;
    [SerializeField]
    private GameObject m_loadingObj;
    [SerializeField]
    private GameObject m_connectObj;
    [SerializeField]
    private RYSpineUISocialGift m_spineUISocialGift;
    [SerializeField]
    private GameObject m_giftTextParentObject;


    [SerializeField]
    private GameObject m_SpamImage;

    [Header("Localization_Text")]
    [SerializeField]private TextMeshProUGUI m_titleText;
    [SerializeField]private TextMeshProUGUI m_titleText1;
    
    [SerializeField]private TextMeshProUGUI m_weDontSpamText;
    [SerializeField]private TextMeshProUGUI m_weDontSpamTextOther;
    [SerializeField]private TextMeshProUGUI m_connect;
    [SerializeField]private TextMeshProUGUI m_getFree;
    [SerializeField]private TextMeshProUGUI m_bonusText1;
    [SerializeField]private TextMeshProUGUI m_bonusText2;
    #endregion

    #region Private variables 

    /// <summary>
    /// True from the moment a login request starts until its callback runs; OnBackButtonClick and
    /// OnClickFBConnect ignore input while it is set.
    /// </summary>
    private bool m_isLoadingEnabled = false;

    /// <summary>
    /// Set only by launch code 2; makes the next close ask the level map to run PrePointerChecks,
    /// and is cleared after that close.
    /// </summary>
    private bool m_isFromAutoLaunch = false;

    #endregion
    #region Lifecycle Methods

    /// <summary>
    /// Runs on every entry animation, before the base call, so texts, gift visibility and loading
    /// state are rebuilt each time the popup opens.
    /// </summary>
    void InitializeScreen()
    {

        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);

        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");
        m_connect.text = RYLocalizationManager.SharedInstance().getLocalizedString("connect");
        m_getFree.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_free_fb_login");
        m_weDontSpamText.text = RYLocalizationManager.SharedInstance().getLocalizedString("we_wont_spam_ur_wall");

        m_weDontSpamTextOther.text = RYLocalizationManager.SharedInstance().getLocalizedString("we_wont_spam_ur_wall");
        m_bonusText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("get_free_life");
        m_bonusText2.text = RYLocalizationManager.SharedInstance().getLocalizedString("backup_ur_progress");


        // The gift animation is hidden first, then shown and played only when CanFBReward allows a
        // login reward.
        m_spineUISocialGift.gameObject.SetActive(false);
        if(RYUtilities.CanFBReward()){
            m_spineUISocialGift.gameObject.SetActive(true);
            m_spineUISocialGift.AssignSocialGiftUIProperties();
            m_spineUISocialGift.PlayJumpAnimation();
        }
        
        m_goldBarCreditCount.text = RYConfigManager.SharedInstance().GetFbLoginReward().ToString();
        // Reapplies the stored flag, so a popup reopened while a login is still pending keeps the
        // spinner rather than the connect button.
        if(m_isLoadingEnabled)
        {
            EnableLoading(true);
        }
        else
        {
            EnableLoading(false);
        }
        
        // English shows the image together with the first no-spam text; every other language hides
        // the image and uses the alternate text object.
        if(RYLocalizationManager.SharedInstance().CURRENT_LANGUAGE == Languages.eEnglish)
        {
            m_SpamImage.SetActive(true);
            m_weDontSpamText.gameObject.SetActive(true);
            m_weDontSpamTextOther.gameObject.SetActive(false);
        }
        else
        {
            m_SpamImage.SetActive(false);
            m_weDontSpamText.gameObject.SetActive(false);
            m_weDontSpamTextOther.gameObject.SetActive(true);
        }        
        
        // Removing before adding keeps exactly one subscription even though this method runs on
        // each entry.
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimpleDialogueClosed;
    }

    void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
    }

    /// <summary>
    /// Connect button and spinner are mutually exclusive; the same flag is what gates back-button
    /// and connect handling.
    /// </summary>
    private void EnableLoading(bool enable)
    {
        m_isLoadingEnabled = enable;

        m_connectObj.SetActive(!enable);
        m_loadingObj.SetActive(enable);

        // Stops any earlier rotation, so repeated calls never stack tweens on the spinner.
        m_loadingObj.transform.DOKill();

        // Turns the spinner a relative -360 degrees each second, repeating with no end (-1 loops)
        // until the next DOKill.
        if(enable)
            m_loadingObj.transform.DORotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.Fast).SetRelative().SetLoops(-1);
    }
    
    public override void OnBackButtonClick()
    {
        // Back presses during a pending login are dropped, so the screen cannot close before the
        // login callback arrives.
        if(!m_isLoadingEnabled)
        {
            Dictionary<string, object> data = new Dictionary<string, object>();
            // Passes 1 or 0 to whoever handles the close, depending on whether the login ended in
            // a logged-in state.
            data["fbLoginClose"] = RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN ? 1 : 0;
            UserInterfaceCommunicationData userInterfaceCommunicationData = new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, data);
            SetPopUpCloseCallbackData(userInterfaceCommunicationData);

            if(m_isFromAutoLaunch)
            {
                RYLevelMapScreen levelMapRef = null;
                // The lookup chain is wrapped so that a missing level map or component only skips
                // PrePointerChecks instead of stopping the close.
                try
                {
                    levelMapRef = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
                }
                catch{}
                if(levelMapRef != null)
                    levelMapRef.PrePointerChecks();

                m_isFromAutoLaunch = false;
            }
            
            base.OnBackButtonClick();
        }
    }

    #endregion

    #region Implementation of RYUserInterface

    public override void OnDialogueEntryAnimationStarted ()
    {
        InitializeScreen ();
        base.OnDialogueEntryAnimationStarted ();
    }

    /// <summary>
    /// Data is a launch code: 1 and 3 hide the panel and start login at once, 2 shows it and marks
    /// an auto launch, any other number shows it, and null leaves the panel as it was.
    /// </summary>
    public override void UpdateDetails (object data)
    {
        m_isFromAutoLaunch = false;
        if(data != null)
        {
            // The value must be convertible to an int; Convert.ToInt32 throws on values such as
            // non-numeric strings.
            int fromLocation = System.Convert.ToInt32(data);
            // Code 1 passes 100, which is non-zero, so no tap sound plays and the success panel
            // omits the from_level_map and hide_overlay keys.
            if(fromLocation == 1)
            {
                m_holderObject.SetActive(false);
                OnClickFBConnect(100);
            }
            else if(fromLocation == 2)
            {
                // Auto launch keeps the panel visible and lets the user choose; the flag affects
                // only the close path.
                m_holderObject.SetActive(true);
                m_isFromAutoLaunch = true;
            }
            else if(fromLocation == 3)
            {
                m_holderObject.SetActive(false);
                OnClickFBConnect(200);
                // Code 3 behaves like code 1 but dims the popup background to an alpha of 0.85.
                RYUserInterfaceManager.SharedInstance().UpdatePopUpBgAlpha(0.85f);
            }
            else
                m_holderObject.SetActive(true);

        }
        base.UpdateDetails (data);
    }

    #endregion

    #region Custom Class Methods
    
    /// <summary>
    /// fromLevelMap is 0 for a button tap; launch codes pass 100 or 200, and the value is forwarded
    /// to the success panel.
    /// </summary>
    public void OnClickFBConnect(int fromLevelMap = 0)
    {
        if(fromLevelMap == 0)
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        // Re-entry guard: a second tap while a request is pending starts no new login.
        if(!m_isLoadingEnabled)
        {
            EnableLoading(true);
            RYFacebookManager.SharedInstance().LoginWithReadPermission(delegate(bool status,FacebookUserDetails inData){
                // Loading is cleared first because OnBackButtonClick, called below, does nothing
                // while the flag is set.
                EnableLoading(false);
                // Success needs both a true status and user details; any other combination is
                // treated as a failure.
                if (status && inData != null) 
                {
                    // Sync checks and the success panel run before this screen closes, and
                    // analytics are sent last.
                    CheckForSync();
                    displayLoginSucessDialogue(fromLevelMap);
                    OnBackButtonClick();
                    RYAnalyticsEventManager.SharedInstance().FacebookLogin();
                    RYRobinHoodEventManager.SharedInstance().SendCustomUserDetail("fb_loggedin", true);
                
                } 
                else 
                {
                    displayLoginFailedDialogue();
                    OnBackButtonClick();
                }
                
            });            
        }
    }

    /// <summary>
    /// Only the slide-in panel type closes this screen, which covers the login success panel; the
    /// failure alert has a different type and is ignored here.
    /// </summary>
    private void OnSimpleDialogueClosed(int alertType)
    {
        switch((SimpleAlertTypes)alertType)
        {
            case SimpleAlertTypes.eCommonSlideInPanel:
                OnBackButtonClick();
            break;
        }
    }
    /// <summary>
    /// Tells the level map not to show its sync dialogue, but only when it exists, is active and is
    /// the current UI; any exception in the lookup is swallowed.
    /// </summary>
    private void CheckShouldDisplaySyncDialogue()
    {
        try{
            RYUserInterface currentUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
            RYUserInterface levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
            
            if((levelMapScreen != null) && (levelMapScreen.gameObject.activeSelf) && (currentUI != null) && (currentUI.UI_STATE == UserInterfaceStates.LevelMap))
                levelMapScreen.gameObject.GetComponent<RYLevelMapScreen>().CanDisplaySyncDialogue(false);
        }catch{}
    }
    /// <summary>
    /// Builds the data for a slide-in success panel; its close event later reaches
    /// OnSimpleDialogueClosed.
    /// </summary>
    private void displayLoginSucessDialogue(int fromLevelMap)
    {
        Dictionary<string, object> inData = new Dictionary<string, object>();
        inData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        inData["title"] = "success";
        inData["desc"] = "fb_login_success_desc";
        inData["bob_animation_name"] = "encouraging";

        // The reward is attached only once per install: the FBLogin_Credited flag is set before
        // the panel is shown, so later logins get the panel without a reward.
        if((PlayerPrefs.GetInt("FBLogin_Credited", 0) == 0) && (RYUtilities.CanFBReward()))
        {
            PlayerPrefs.SetInt("FBLogin_Credited", 1);
            inData["should_reward"] = 1;
            inData["reward_type"] = RewardTypes.eGoldBars;
            inData["reward_count"] = RYConfigManager.SharedInstance().GetFbLoginReward();
            inData["reward_reason"] = "Facebook Login";
        }

        // Extra display keys are added only for a button-tap login (0), not for launch-code
        // logins.
        if(fromLevelMap == 0)
        {
            inData["from_level_map"] = true;
            inData["hide_overlay"] = false;
        }
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(inData);
    }


    /// <summary>
    /// Marks that a sync check is due and, unless the user already chose to continue a sync, asks
    /// the server for the best stored game of the logged-in user.
    /// </summary>
    private void CheckForSync()
    {
        int syncContinueClicked = PlayerPrefs.GetInt("sync_continue_clicked", 0);
        PlayerPrefs.SetInt("should_check_sync", 1);
        if(syncContinueClicked != 1)
        {
            if(RYFacebookManager.SharedInstance().IS_FB_LOGGEDIN && (RYFacebookManager.SharedInstance().CurrentUser != null))
            {
                RYServerInterface.SharedInstance().CheckBestGame(delegate (RYServerResponse resp) {
                    if (resp.m_status == eResponseStatus.Success)
                    {
                        if(resp.m_data != null)
                        {
                            Dictionary<string, object> data = resp.m_data as Dictionary<string, object>;
                            if((data != null) && data.ContainsKey("quick_data"))
                            {
                                // quick_data holds a JSON string; if it does not parse to a
                                // dictionary, nothing is stored.
                                Dictionary<string, object> seletedData = Json.Deserialize(data["quick_data"].ToString()) as Dictionary<string, object >;
                                if(seletedData != null)
                                {
                                    // level is read without a presence check, so a missing key
                                    // throws, whereas a missing star or gold value defaults to 0.
                                    int level = System.Convert.ToInt32(seletedData["level"]);
                                    int star = (seletedData.ContainsKey("star")) ? System.Convert.ToInt32(seletedData["star"]) : 0; 
                                    int gold = (seletedData.ContainsKey("gold")) ? System.Convert.ToInt32(seletedData["gold"]) : 0; 
                                
                                    int localBestLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;

                                    // Cloud values go to PlayerPrefs for other code to compare
                                    // against local progress.
                                    PlayerPrefs.SetInt("GameSync_HasCloudProgress", 1);
                                    PlayerPrefs.SetInt("GameSync_CloudLevel", level);
                                    PlayerPrefs.SetInt("GameSync_Stars", star);
                                    PlayerPrefs.SetInt("GameSync_GOldBars", gold);
                                }
                            }
                        }
                    }
                    else if (resp.m_status == eResponseStatus.Failure)
                    {
                        // On a Failure response local progress is posted to the server; other
                        // non-success statuses do nothing.
                        RYGameSyncManager.SharedInstance().PostUserProgressToServer();
                    }
                });
            }
        }

        // Runs whether or not a server query was made.
        RYSocialItemManager.SharedInstance().SetUserLeaderboard();
    
    }
    
    /// <summary>
    /// Uses the failure alert type and the fb_failed_dialogue flag; its close does not pass through
    /// OnSimpleDialogueClosed.
    /// </summary>
    private void displayLoginFailedDialogue()
    {
        Dictionary<string, object> inData = new Dictionary<string, object>();
        inData["alert_type"] = SimpleAlertTypes.eCommonFailure;
        inData["title"] = "login_failed";
        inData["desc"] = "fb_login_failed_desc";
        inData["fb_failed_dialogue"] = 1;

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(inData);
    }

    #endregion
}
