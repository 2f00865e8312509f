/*
 * Shows a terms-and-conditions dialog whose body is built from a list of localization keys
 * supplied by the subscription manager, with one Text element per key. UpdateDetails must run
 * first: it clears the stored acceptance and reads the optional "for_purchase" flag.
 * OnDialogueEntryAnimationStarted then localizes the labels, clones the template Text, sets the
 * agree button's starting state and starts a coroutine that reveals the list after a delay. In
 * purchase mode the button starts grayscale and only activates once the user has begun scrolling
 * and the scrollbar reaches 0. Pressing it before that plays a fading flyer message instead of
 * closing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System;
using System.Collections;
using Almevia.UserInterface;
using Almevia;
using TMPro;

public class RYUIScreenSubTandC : RYUserInterface
{
    [SerializeField]
    private TextMeshProUGUI m_titleText;
    [SerializeField]
    private TextMeshProUGUI m_titleText1;
    [SerializeField]
    private TextMeshProUGUI m_continue;
    [SerializeField]
    private Text m_tandcText;
    [SerializeField]
    private Transform m_textsParent;
    [SerializeField]
    private GameObject m_closeButton;
    [SerializeField]
    private RYVariableGridLayoutGroup m_textsParentLayoutGroup;
    [SerializeField]
    private CanvasGroup m_textsParentCanvasGroup;
    [SerializeField]
    private Scrollbar m_scroolbar;
    [SerializeField]
    private Button m_agreeButton;
    [SerializeField]
    private Material m_grayScaleMaterial;
    [SerializeField]
    private RectTransform m_gridLayoutRect;
    [SerializeField]
    private TextMeshProUGUI m_flyerText;
    [SerializeField]
    private TextMeshProUGUI m_termsOfUse;
    [SerializeField]
    private TextMeshProUGUI m_privacyPolicy;

    /// <summary>
    /// Set only from the "for_purchase" entry passed to UpdateDetails, and false when no such entry
    /// is given.
    /// </summary>
    private bool m_isForPurchase;
    private bool m_canEnableAgreeButton;
    /// <summary>
    /// Set by OnScrollingStarted, so OnScrollValueChanges cannot activate the button before the
    /// user has touched the scroll view.
    /// </summary>
    private bool m_isScrollingStarted;
    /// <summary>
    /// Mirrors the argument of the last ActivateAgreeButton call and decides whether a continue
    /// press in purchase mode closes the dialog.
    /// </summary>
    private bool m_isButtonActivated;

    public override void UpdateDetails(object data)
    {
        m_isForPurchase = false;
        m_isScrollingStarted = false;
        // Cleared on every open so an earlier acceptance does not carry over; only an activated
        // continue press in purchase mode sets it back to true.
        RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED = false;
        if (data != null)
        {
            UserInterfaceCommunicationData communicationData = data as UserInterfaceCommunicationData;
            if (communicationData.mOtherData != null)
            {
                Dictionary<string, System.Object> hashData = communicationData.mOtherData as Dictionary<string, System.Object>;
                if (hashData.ContainsKey("for_purchase"))
                {
                    // Convert.ToBoolean accepts a bool or the strings "True"/"False" in any letter
                    // case.
                    m_isForPurchase = Convert.ToBoolean(hashData["for_purchase"]);
                }
            }
        }
        base.UpdateDetails(data);
    }


    public override void OnDialogueEntryAnimationStarted()
    {
        
        m_canEnableAgreeButton = false;
        // The layout is disabled and the list hidden while the entry animation plays;
        // DelayedCallForRest turns both back on.
        m_textsParentLayoutGroup.enabled = false;
        // Reset so the flyer can play again when the dialog is reopened.
        m_tweenPlaying = false;
        m_textsParentCanvasGroup.alpha = 0;

        // Starts the flyer fully transparent.
        ColorTweenUpdate(0);

        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat, null);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_t_and_c_title");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_t_and_c_title");
        if (m_isForPurchase)
        {
            m_continue.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_agree");
            m_flyerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_tc_flyer_text");
        }
        else
        {
            m_continue.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
        }

        m_termsOfUse.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_terms_of_use");
        m_privacyPolicy.text = RYLocalizationManager.SharedInstance().getLocalizedString("sub_privacy_policy");

        List<System.Object> text = RYSubscriptionManager.SharedInstance().GetSubscriptionTermsAndCondition();
        // A null list counts as zero entries, which leaves only the template with its text
        // unchanged.
        int count = text == null? 0 : text.Count;
        
        List<Text> desc = new List<Text>();
        desc.Add(m_tandcText);
        // Index 0 reuses the template, so cloning starts at 1: with 3 keys, the template plus 2
        // clones placed under m_textsParent.
        for (int i = 1; i < count; i++)
        {
            desc.Add(Instantiate(m_tandcText, m_textsParent));

        }
        for (int i = 0; i < count; i++)
        {
            // Each entry is a localization key, not display text.
            desc[i].text = RYLocalizationManager.SharedInstance().getLocalizedString(text[i].ToString());
        }

        // Purchase mode shows the close button and starts the agree button inactive; otherwise it
        // starts active and is labeled "continue".
        if (m_isForPurchase)
        {
            m_closeButton.SetActive(true);
            ActivateAgreeButton(false);
        }
        else
        {
            m_closeButton.SetActive(false);
            ActivateAgreeButton(true);
        }
        StartCoroutine(DelayedCallForRest());
        
        base.OnDialogueEntryAnimationStarted();
    }

    IEnumerator DelayedCallForRest()
    {
        // Waits on the shared RYConstants yield value before the list is shown.
        yield return RYConstants.kPointFourSeconds;
        m_textsParentLayoutGroup.enabled = true;
        m_textsParentCanvasGroup.alpha = 1;

        Vector3 pos = m_gridLayoutRect.localPosition;
        // Shifts the grid down 300 units in local space once its layout is enabled again.
        pos.y -= 300;
        m_gridLayoutRect.localPosition = pos;

        m_initialFlyTextPos = m_flyerText.transform.position;
    }

    public void OnClickUserTerms()
    {
        Application.OpenURL(RYConfigManager.SharedInstance().GetSubUserTermsURL());
    }

    public void OnClickPrivacyPolicy()
    {
        Application.OpenURL(RYConfigManager.SharedInstance().GetSubPrivacypolicyURL());
    }

    public void OnScrollValueChanges()
    {
        if (m_isScrollingStarted && m_isForPurchase)
        {
            float val = m_scroolbar.value;
            // Only an exact value of 0 activates the button, and scrolling never deactivates it
            // again.
            if (val == 0)
            {
                ActivateAgreeButton(true);
            }
        }
    }

    public void OnScrollingStarted()
    {
        m_isScrollingStarted = true;
    }

    public void OnClickContinue()
    {
        if (m_isForPurchase)
        {
            // An early press shows the flyer and keeps the dialog open.
            if (m_isButtonActivated == false)
            {
                AnimateComingSoon();
                return;
            }
            else
            {
                RYSubscriptionManager.SharedInstance().IS_TERMSCONDITIONS_ACEPTED = true;
            }
        }
        // Outside purchase mode the dialog closes without recording acceptance.
        OnBackButtonClick();
    }

    public override void OnBackButtonClick()
    {
        // The close callback carries only UI_STATE and a neutral status, so acceptance is reported
        // through the manager flag alone.
        SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null));
        base.OnBackButtonClick();
    }

    private void ActivateAgreeButton(bool val)
    {
        m_isButtonActivated = val;

        // An inactive button gets the grayscale material and an active one gets null, which
        // restores the default. Interactable is left unchanged, so presses still reach
        // OnClickContinue.
        m_agreeButton.image.material = val == false ? m_grayScaleMaterial : null;
    }

    Vector3 m_initialFlyTextPos;
    bool m_tweenPlaying;
    private void AnimateComingSoon()
    {
        // Presses are ignored while a flyer is running; ColorTweenComplete clears the flag when
        // the 3-second fade ends.
        if (m_tweenPlaying == false)
        {
            m_tweenPlaying = true;
            // The flyer restarts at y -750 and rises to -550 over 2 seconds. Its alpha goes from 1
            // to 0 over 3 seconds with InExpo easing, so it stays mostly visible and then fades
            // quickly.
            m_flyerText.transform.localPosition = new Vector3(0, -750, 0);
            ColorTweenUpdate(1f);
            m_flyerText.transform.DOLocalMoveY(-550, 2);
            m_flyerText.DOFade(0, 3).SetEase(Ease.InExpo).OnComplete(ColorTweenComplete);
        }
    }

    void ColorTweenUpdate(float val)
    {
        // Sets white with the given alpha, replacing any tint.
        m_flyerText.color = new Color(1, 1, 1, val);
    }

    void ColorTweenComplete()
    {
        m_tweenPlaying = false;
    }
}
