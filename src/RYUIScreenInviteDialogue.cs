/*
 * Shows an invite prompt with localized texts and a "+10" gold-bar label; pressing invite sets the
 * FBShare_Invite_Shown flag in PlayerPrefs, adds the credit directly to the local gold-bar balance
 * and closes the popup through the base back handler.
 */
using UnityEngine;
using Almevia;
using Almevia.UserInterface;
using TMPro;

public class RYUIScreenInviteDialogue : RYUserInterface 
{
    #region Serialized Fields
    
    [SerializeField]private TextMeshProUGUI             m_itemCreditText;
    /// <summary>
    /// Not serialized, so the inspector cannot change it; the same value feeds both the "+10" label
    /// and the credit.
    /// </summary>
    private int                                         m_itemCreditCount = 10;
    [Header ("Localization_Text")]
    [SerializeField]private TextMeshProUGUI            m_titleText;
    [SerializeField]private TextMeshProUGUI            m_titleText1;
    
    [SerializeField]private TextMeshProUGUI            m_inviteDescText;
    [SerializeField]private TextMeshProUGUI            m_inviteText;
    
    #endregion
    
    #region Implementation of RYUserInterface
    
    public override void OnDialogueEntryAnimationStarted () 
    {
        // Unlike the login screen, the base entry handling runs before the texts are filled in.
        base.OnDialogueEntryAnimationStarted();
        InitializeScreen();
    }

    #endregion

    #region Custom Class Methods

    void InitializeScreen()
    {
        RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);
        m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");
        m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString("play_with_friends");
        m_inviteDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite_dialogue_desc");
        m_inviteText.text = RYLocalizationManager.SharedInstance().getLocalizedString("invite");
        m_itemCreditText.text = "+" + m_itemCreditCount;
    }

    public void OnClickInviteButton()
    {   
        RYFacebookManager facebookRef = RYFacebookManager.SharedInstance();
        PlayerPrefs.SetInt("FBShare_Invite_Shown", 1);
        // Adds m_itemCreditCount to the current balance, for example 250 + 10 = 260, with no
        // server round trip.
        RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + m_itemCreditCount, true);
        base.OnBackButtonClick();
    }
    #endregion
}
