/*
 * Shows a subscription info popup whose heading, description and hat sprite come from the
 * dictionary passed to UpdateDetails, so UpdateDetails must run before the entry animation.
 * GameEventManager is told the popup is enabled when entry starts and disabled after exit
 * completes. When the popup is opened with "from_prepointer", closing it calls PrePointerChecks on
 * the LevelMap screen if that screen is in the hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Almevia.UserInterface;
using UnityEngine.Rendering;
using Almevia;
using TMPro;

public class RYUIScreenSubscriptionInfo : RYUserInterface
{
    [SerializeField]
    private TextMeshProUGUI m_headingText;
    [SerializeField]
    private TextMeshProUGUI m_descText;
    [SerializeField]
    private TextMeshProUGUI m_continueText;
    [SerializeField]
    private Image m_hatImage;
    [SerializeField]
    private Sprite[] m_hatImageSprites;

    /// <summary>
    /// Index into m_hatImageSprites. It must be below the array length, defaults to 0 when the key
    /// is missing, and keeps its previous value when no data is passed.
    /// </summary>
    private int m_subscriptioPackType;

    private int chefOpend = -1;

    /// <summary>
    /// True only when the key is present and its value converts to true.
    /// </summary>
    private bool m_isFromPrePointerCheck;

    public override void UpdateDetails(object data)
    {
        if (data != null)
        {
            UserInterfaceCommunicationData communicationData = data as UserInterfaceCommunicationData;
            if (communicationData.mOtherData != null)
            {
                Dictionary<string, System.Object> hashData = communicationData.mOtherData as Dictionary<string, System.Object>;
                m_subscriptioPackType = hashData.ContainsKey("subscriptionPackType") ? Convert.ToInt32(hashData["subscriptionPackType"]) : 0;
                // A missing key leaves the literal placeholder "not set" on screen.
                m_headingText.text = hashData.ContainsKey("localized_title") ? hashData["localized_title"].ToString() : "not set";
                m_descText.text = hashData.ContainsKey("localized_desc") ? hashData["localized_desc"].ToString() : "not set";

                m_isFromPrePointerCheck = hashData.ContainsKey("from_prepointer") && Convert.ToBoolean(hashData["from_prepointer"]);
            }
        }
        base.UpdateDetails(data);
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        GameEventManager.Instance.OnSubscriptionInfoUIEnable(true);
        m_continueText.text = RYLocalizationManager.SharedInstance().getLocalizedString("continue");
        m_hatImage.sprite = m_hatImageSprites[m_subscriptioPackType];
        base.OnDialogueEntryAnimationStarted();
    }

    public override void OnDialogueExitAnimationCompleted()
    {
        // The base exit handling runs first, and the disable event is sent afterwards.
        base.OnDialogueExitAnimationCompleted();
        GameEventManager.Instance.OnSubscriptionInfoUIEnable(false);
    }

    public override void OnBackButtonClick()
    {
        // The callback data is set before the base close so it is available when the popup closes.
        SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral, null));
        if (m_isFromPrePointerCheck)
        {
            var levelMapScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
            if (levelMapScreen != null)
            {
                // This expects the LevelMap screen object to carry a RYLevelMapScreen component.
                levelMapScreen.gameObject.GetComponent<RYLevelMapScreen>().PrePointerChecks();
            }
        }
        base.OnBackButtonClick();
    }
}
