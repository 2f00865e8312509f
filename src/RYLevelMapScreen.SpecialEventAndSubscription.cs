/*
 * Runs the level map's special-event button flow, a deep-link offer check, a refresh of the
 * announcement indicator, and the subscription button and heart display. Several paths end in
 * PrePointerChecks: a deep-link check that reports false, a special-event tap while a pre-pointer
 * move is pending, and a game resume. One-time special-event state is kept in PlayerPrefs flags
 * that persist between sessions. Subscription callbacks update the button text, the free-trial
 * timer label and the heart parents. SetSubscriptionHeartUI keeps exactly one of the two heart
 * parents active.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Almevia.UserInterface;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public partial class RYLevelMapScreen : RYUserInterface
{
    /// <summary>
    /// A stored id of -1, which is also the default when the key is missing, means no deep link,
    /// and pre-pointer checks run at once; otherwise they run only from the offer callback.
    /// </summary>
    void CheckForDeeplinkRewardDialogue()
    {
        int DeepLinkid = PlayerPrefs.GetInt("deepLink_id", -1);

        RYUtilities.LogText("deepLink_id : " + DeepLinkid);

        if (DeepLinkid != -1)
        {
            RYFacebookManager.SharedInstance().CheckIfDeeplinkOfferDisplay(DeepLinkid, (resp) =>
             {
                 // Only a false response continues to pre-pointer checks; on true this method does
                 // nothing more.
                 if (!resp)
                 {
                     PrePointerChecks();
                 }
             });
        }
        else
        {
            PrePointerChecks();
        }
    }

    /// <summary>
    /// The branch depends on specialEventInfoShownOnce. On the first tap (0) it resets the selected
    /// level and fail state, marks the info as shown, shows the info dialogue and starts the timer;
    /// later taps need a running timer.
    /// </summary>
    public void OnClickSpecialEventButton()
    {
        // Set before any branch, so even a tap that returns early at the timer check marks the
        // auto popup as shown.
        PlayerPrefs.SetInt("specialEventAutoPopUpShownOnce", 1);

        if (PlayerPrefs.GetInt("specialEventInfoShownOnce", 0) == 0)
        {
            // Coming from the time-expired dialogue skips the reset and the info dialogue; the
            // flag is cleared below so the next tap takes the normal path.
            if (!m_fromTimeExpiredDialoge)
            {
                PlayerPrefs.SetInt("specialEventSelectedLevel", 0);
                PlayerPrefs.SetInt("specialEventIsFailed", 0);
                PlayerPrefs.SetInt("specialEventFailCount", 0);
                PlayerPrefs.SetInt("specialEventInfoShownOnce", 1);
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict["alert_type"] = SimpleAlertTypes.eInfoScreen;
                dict["title"] = "event_title";
                dict["desc"] = "event_desc";
                dict["ok_btn_text"] = "spinner_start";
                dict["showTimer"] = true;
                dict["should_enable_closebtn"] = true;
                // The stored heart-type parameter is converted to int and then to the enum; only
                // the special-event heart type refills energy to full before the dialogue opens.
                HeartType mHeartType = (HeartType)Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eHeartType));

                if (mHeartType == HeartType.eSpecialEventHeart)
                {
                    RYSpecialEventEnergyController.SharedInstance().SetFullEnergy();
                }
                RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
                RYSpecialEventManager.SharedInstance().StartTimer();
            }

            if (m_fromTimeExpiredDialoge && m_specialEventPrePointerMove)
            {
                PrePointerChecks();
            }

            m_fromTimeExpiredDialoge = false;
        }
        else
        {
            // With no running timer the tap is ignored.
            if (!RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_TIMER_RUNNING)
            {
                return;
            }

            // A pending pre-pointer move takes priority over opening the event screen.
            if (m_specialEventPrePointerMove)
            {
                PrePointerChecks();
            }
            else
            {
                // Chunk values are reset and the span animation requested before the special event
                // screen is displayed.
                RYChunkManager.SharedInstance().ResetValues(false);
                RYSpecialEventManager.SharedInstance().SHOULD_SHOW_SPAN_ANIMATION = true;
                RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SpecialEventScreen);
            }
        }
    }

    /// <summary>
    /// Responds only when button clicks are allowed and no animation runs. The description fills
    /// its format placeholder with the configured level, e.g. a returned 20 becomes "20".
    /// </summary>
    public void OnClickSpecialEventIndicatorButton()
    {
        if (m_canTakeButtonsClick && isAnimating == false)
        {

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
            dict["title"] = "special_event_indication_title";
            dict["desc"] = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString(("special_event_indication_desc")), RYConfigManager.SharedInstance().getSpecialEventButtonOnLevel().ToString());
            dict["bob_animation_name"] = "encouraging";
            RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(dict);
        }
    }

    public bool IsPrePointerExecuting()
    {
        return m_prePointerCheckExecuting;
    }

    /// <summary>
    /// Waits one frame, then asks for an update only if the manager needs one. On success each
    /// announcement id is checked against the viewed ids, and the first unread one turns the
    /// indicator on. Example: all {3, 5}, read {3}: id 5 is unread, so the indicator shows.
    /// </summary>
    IEnumerator fetchUpdatedAnnouncementConfig()
    {
        yield return null;
        if (RYAnnouncementManager.Instance.IsUpdateAnnouncementConfigRequired)
        {
            RYAnnouncementManager.Instance.UpdateAnnoucemntConfig((val) =>
            {
                if (val)
                {
                    List<ushort> allAnnouncementIDs = RYAnnouncementManager.Instance.GetAllAnnoucementsIds();
                    List<ushort> readAnnouncementIDs;

                    readAnnouncementIDs = RYUserConfigManager.SharedInstance().GetListOfViewedAnnouncementIds();

                    for (int i = 0; i < allAnnouncementIDs.Count; i++)
                    {
                        bool isAnnouncementRead = false;
                        // A null viewed list counts as nothing read, so any announcement turns the
                        // indicator on.
                        if (readAnnouncementIDs != null)
                        {
                            for (int j = 0; j < readAnnouncementIDs.Count; j++)
                            {
                                if (readAnnouncementIDs[j] == allAnnouncementIDs[i])
                                {
                                    isAnnouncementRead = true;
                                    break;
                                }
                            }
                        }
                        if (!isAnnouncementRead)
                        {
                            RYAnnouncementManager.Instance.ShowIndicator = true;
                            // Any exception from activating the indicator object is caught and
                            // ignored; ShowIndicator stays set on the manager either way.
                            try
                            {
                                AnnouncementIndicator.SetActive(RYAnnouncementManager.Instance.ShowIndicator);
                            }
                            catch
                            {
                            }
                            // One unread announcement is enough, so the scan stops here.
                            break;
                        }
                    }
                }
            }, true);
        }
    }

    public void OnCLickSubscriptionBtton()
    {
        ResetAnimation();
        RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.SubscriptionAllScreen);
    }

    /// <summary>
    /// The button shows only when config allows it and the manager is initialized. Active with a
    /// free trial shows the free-trial text; inactive shows the no-trial text; active without a
    /// trial hides it. Hearts are refreshed in every case.
    /// </summary>
    private void OnSubscriptionInitialized()
    {
        if (RYConfigManager.SharedInstance().CanShowSubscriptionIconInLevelMap() && RYSubscriptionManager.SharedInstance().IS_SUB_INITIALIZED)
        {
            if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && RYSubscriptionManager.SharedInstance().HAS_FREE_TRIAL)
            {
                m_sub_mode_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_lvlmap_freetrial");
                m_subscriptionButton.SetActive(true);
            }
            else if (!RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE)
            {
                m_sub_mode_text.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_lvlmap_nofreetrial");
                m_subscriptionButton.SetActive(true);
            }
            else
            {
                m_subscriptionButton.SetActive(false);
            }

        }
        else
        {
            m_subscriptionButton.SetActive(false);
        }

        SetSubscriptionHeartUI();
    }

    private void OnSubscriptionFreeTrialTimerLevelMap(String timerVal)
    {
        // Receives the already formatted timer string for the level map label.
        m_sub_freetrial_timer_text.text = timerVal;
    }

    private void OnSubscriptionFreeTrialTimerFinished()
    {
        m_sub_freetrial_timer_text.text = String.Empty;
    }

    /// <summary>
    /// Any change in activation re-reads state from the manager for the heart display.
    /// </summary>
    private void OnEventSubscriptionActivated(bool activeStatus)
    {
        SetSubscriptionHeartUI();
    }

    /// <summary>
    /// Subscription hearts show only when a subscription is active, unlimited lives are off, and
    /// the plan has a refill percent above 1 or extra capacity above 0. E.g. refill 1 and capacity
    /// 0 keeps the normal hearts.
    /// </summary>
    private void SetSubscriptionHeartUI()
    {
        if (RYSubscriptionManager.SharedInstance().IS_SUBCRIPTION_ACTIVE && (!RYUnlimitedLivesManager.SharedInstance().IsUnlimitedLivesEnabled()))
        {
            if (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_REFIL_PERCNT > 1 || RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.HEART_EXTRA_CAPACITY > 0)
            {
                m_Heart_Normal_Parent.SetActive(false);
                m_Heart_Subs_Parent.SetActive(true);
            }
            else
            {
                m_Heart_Normal_Parent.SetActive(true);
                m_Heart_Subs_Parent.SetActive(false);
            }
        }
        else
        {
            m_Heart_Normal_Parent.SetActive(true);
            m_Heart_Subs_Parent.SetActive(false);
        }
    }


    /// <summary>
    /// Does nothing while the splash screen is active. Otherwise the next dialogue is set to
    /// rate-us whatever the flag, and the flag only decides whether pre-pointer checks run.
    /// </summary>
    public void OnGameResumeRunPrepointerCheck(bool shouldCallPrepointerCheck)
    {
        if (!m_SplashScreen.gameObject.activeSelf)
        {
            mNxtDialogue = NextDialogueEnums.eRateUs;

            if (shouldCallPrepointerCheck)
            {
                PrePointerChecks();
            }
        }        
    }
}
