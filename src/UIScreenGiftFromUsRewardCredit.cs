/*
 * Shows a free-credit reward popup for an offer stored either by a local notification or by
 * support. It lays out up to three reward icons from the offer's reward dictionary, mapping each
 * reward type to a sprite. On claim, support offers are first redeemed with the server and
 * credited only on success, while local-notification offers are credited at once and the popup
 * closes. Closing a slide-in result panel raises a game event that clears the stored offer, pings
 * the level map and closes this popup.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using Almevia;
using Almevia.UserInterface;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Plain data holder for one free-credit offer; the title and description are localization keys,
/// not display text.
/// </summary>
public class FreeCredit
{
    public int                                          m_offerID;
    public string                                       m_offerTitle;
    public string                                       m_offerDesc;
    public FreeCreditType                               m_creditType;
    /// <summary>
    /// Maps each reward type to the amount to grant; keys are unique, so each type appears at most
    /// once.
    /// </summary>
    public Dictionary<AppleWatchRewardType, int>        m_rewardedItems;

    public FreeCredit(int offerID, string offerTitle, string offerDesc, FreeCreditType creditType, Dictionary<AppleWatchRewardType, int> rewardedItems)
    {
        m_offerID = offerID;
        m_offerTitle = offerTitle;
        m_offerDesc = offerDesc;
        m_creditType = creditType;
        m_rewardedItems = rewardedItems;
    }
}

public class RYUIScreenGiftFromUsRewardCredit : RYUserInterface
{
    #region serilaized variables
    
    [SerializeField] private TextMeshProUGUI                    m_titleText;
    [SerializeField] private TextMeshProUGUI                    m_titleText1;

    [SerializeField] private TextMeshProUGUI                    m_youHaveWonText;
    [SerializeField] private TextMeshProUGUI                    m_rewardClaimButtonText;
    [SerializeField] private GameObject                         m_loadingImage;

    #endregion serilaized variables

    #region Private variables

    /// <summary>
    /// Taken from the local-notification slot first and from the support slot when that is null; it
    /// stays null if neither is set.
    /// </summary>
    private FreeCredit                                          m_freeCreditData;
    
    /// <summary>
    /// Display cells filled in reward order; only the first three are used because the item count
    /// is capped at 3.
    /// </summary>
    [SerializeField] private FreeCreditRewardUI[]               m_rewardDisplayUICell = new FreeCreditRewardUI[7];
    /// <summary>
    /// Indexed by GetItemSpriteForType, from 0 for picker to 7 for magic wand, so the inspector
    /// order must match that switch.
    /// </summary>
    [SerializeField] private Sprite[]                           m_rewardSprites = new Sprite[8];
    /// <summary>
    /// Set to false on the first claim and back to true only on the next entry, so one opening can
    /// claim at most once.
    /// </summary>
    private bool                                                m_canTakeContinueTap = true;
    #endregion private variables

    #region MonoBehaviour delegates

    /// <summary>
    /// Unsubscribing first keeps a single handler when the object is enabled more than once.
    /// </summary>
    void OnEnable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
        GameEventManager.Instance.EventOnSimpleDialogueClose += OnSimpleDialogueClosed;
    }
    
    void OnDisable()
    {
        GameEventManager.Instance.EventOnSimpleDialogueClose -= OnSimpleDialogueClosed;
    }
    #endregion MonoBehaviour delegates

    #region Private methods

    /// <summary>
    /// Success and failure panels both use the slide-in type, so closing either one ends in
    /// CloseFreeCreditDialogue, which clears the stored offer.
    /// </summary>
    private void OnSimpleDialogueClosed(int alertType)
    {
        switch ((SimpleAlertTypes)alertType)
        {
            case SimpleAlertTypes.eCommonSlideInPanel:
                CloseFreeCreditDialogue();
                break;
        }
    }

    #endregion Private methods

    #region RYUserInterface methods

    public override void OnDialogueEntryAnimationStarted ()
    {
        m_canTakeContinueTap = true;
        EnableLoading(false);

        // The local-notification offer takes priority when both slots hold data.
        m_freeCreditData = RYAlmeviaExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_LOCALNOTIF;
        if (m_freeCreditData == null)
            m_freeCreditData = RYAlmeviaExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT;

        if (m_freeCreditData != null) 
        {
            // Every cell is hidden first, so cells left over from an earlier offer with more
            // rewards do not stay visible.
            for (int j = 0; j < m_rewardDisplayUICell.Length; j++) 
                m_rewardDisplayUICell [j].itemImage.gameObject.SetActive (false);

            RYLocalizationManager.SharedInstance().SetTextMat(m_titleText, FontMatType.eTitleMat);

            m_titleText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerTitle);
            m_titleText1.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerTitle);
            m_youHaveWonText.text = RYLocalizationManager.SharedInstance().getLocalizedString(m_freeCreditData.m_offerDesc);
            m_rewardClaimButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("freeCredit_claim_rewards");

            Dictionary<AppleWatchRewardType, int> rewardedItems = m_freeCreditData.m_rewardedItems;
            int itemCount = rewardedItems.Count;
            // Caps the layout at three slots; for example 5 rewards give 3 positions, so only the
            // first three in enumeration order are shown.
            itemCount = (itemCount <= 3) ? itemCount : 3;
            Vector3[] positions = GetItemPositionsForCount(itemCount);
            int i = 0;
            foreach ( var pair in rewardedItems)
            {
                // The index keeps counting past the positions array, but cells beyond it are never
                // touched; an empty reward dictionary yields no positions and shows nothing.
                if (positions.Length > i)
                {
                    m_rewardDisplayUICell [i].itemImage.sprite = GetItemSpriteForType(pair.Key);
                    m_rewardDisplayUICell [i].m_count.text = pair.Value.ToString();
                    m_rewardDisplayUICell [i].itemImage.gameObject.SetActive (true);
                    m_rewardDisplayUICell [i].itemImage.transform.localPosition = positions [i];
                }
                i++;
            }
        }

        base.OnDialogueEntryAnimationStarted ();
    }

    /// <summary>
    /// Returns local positions centred on x = 0; for 3 items, x is -200, 0 and 200 at y -91. Counts
    /// 4 to 6 use two rows at y 90 and -90, and any other count returns an array of default vectors
    /// of that length, which is empty for 0.
    /// </summary>
    private Vector3[] GetItemPositionsForCount(int itemCount)
    {
        Vector3[] posArr = new Vector3[itemCount];
        switch(itemCount)
        {
            case 1:
            posArr[0] = new Vector3(0f,-91f, 0f);
            break;

            case 2:
            posArr[0] = new Vector3(-100f,-91f, 0f);
            posArr[1] = new Vector3(100f,-91f, 0f);
            break;

            case 3:
            posArr[0] = new Vector3(-200f,-91f, 0f);
            posArr[1] = new Vector3(0f,-91f, 0f);
            posArr[2] = new Vector3(200f,-91f, 0f);
            break;

            case 4:
            posArr[0] = new Vector3(-100f,90f, 0f);
            posArr[1] = new Vector3(100f,90f, 0f);
            posArr[2] = new Vector3(-100f,-90f, 0f);
            posArr[3] = new Vector3(100f,-90f, 0f);
            break;

            case 5:
            posArr[0] = new Vector3(-200f,90f,0f);
            posArr[1] = new Vector3(0f,90f, 0f);
            posArr[2] = new Vector3(200f,90f, 0f);
            posArr[3] = new Vector3(-100f,-90f, 0f);
            posArr[4] = new Vector3(100f,-90f, 0f);
            break;

            case 6:
            posArr[0] = new Vector3(-200f,90f,0f);
            posArr[1] = new Vector3(0f,90f, 0f);
            posArr[2] = new Vector3(200f,90f, 0f);
            posArr[3] = new Vector3(-200f,-90f, 0f);
            posArr[4] = new Vector3(0f,-90f, 0f);
            posArr[5] = new Vector3(200f,-90f, 0f);
            break;
        }

        return posArr;
    }

    /// <summary>
    /// Returns null for any type not in the switch, leaving that cell without a sprite.
    /// </summary>
    private Sprite GetItemSpriteForType(AppleWatchRewardType rewardType)
    {
        Sprite rewardSprite = null;

        switch(rewardType)
        {
            case AppleWatchRewardType.ePicker:
                rewardSprite = m_rewardSprites[0];
            break;

            case AppleWatchRewardType.eColorBomb:
                rewardSprite = m_rewardSprites[1];
            break;

            case AppleWatchRewardType.eSwaper:
                rewardSprite = m_rewardSprites[2];
            break;

            case AppleWatchRewardType.eHeart:
                rewardSprite = m_rewardSprites[3];
            break;

            case AppleWatchRewardType.eUnlimitedHeart:
                rewardSprite = m_rewardSprites[4];
            break;

            case AppleWatchRewardType.eGold:
                rewardSprite = m_rewardSprites[5];
            break;

            case AppleWatchRewardType.eStars:
                rewardSprite = m_rewardSprites[6];
            break;

            case AppleWatchRewardType.eMagicWand:
                rewardSprite = m_rewardSprites[7];
            break;
        }

        return rewardSprite;
    }

    #endregion RYUserInterface methods

    #region RYBaseInterface methods

    /// <summary>
    /// Back acts as claim, so leaving the popup still credits the offer.
    /// </summary>
    public override void OnBackButtonClick()
    {
        OnClickContinue();
    }

    #endregion RYBaseInterface methods

    #region Button events

    /// <summary>
    /// Does nothing without offer data or after a claim has already started.
    /// </summary>
    public void OnClickContinue()
    {
        if((m_freeCreditData != null) && m_canTakeContinueTap)
        {
            m_canTakeContinueTap = false;
            // Support offers are credited only after the server confirms the redemption; the popup
            // then stays open until the result panel is closed.
            if(m_freeCreditData.m_creditType == FreeCreditType.eSupport)
            {
                EnableLoading(true);
                RYServerInterface.SharedInstance().RedeemFreeOffer(m_freeCreditData.m_offerID, delegate(RYServerResponse resp)
                {
                    EnableLoading(false);
                    if (resp.m_status == eResponseStatus.Success)
                    {
                        CreditFreeItems();
                        displayPurchaseSuccessDialogue();
                    }
                    else
                    {
                        // Nothing is credited on failure, but closing this panel still runs
                        // CloseFreeCreditDialogue and clears the support slot.
                        displayPurchaseFailedDialogue();
                    }
                });
            }
            else
            {
                // Local-notification offers need no server call, so they are credited and closed
                // straight away.
                CreditFreeItems();
                CloseFreeCreditDialogue();
            }
        }
    }

    private void EnableLoading(bool isEnable)
    {
        m_loadingImage.SetActive(isEnable);
       
        // Stops any running spin before a new one starts, so tweens never pile up.
        m_loadingImage.transform.DOKill();
        
        if(isEnable)
            m_loadingImage.transform.DORotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.Fast).SetRelative().SetLoops(-1);
    
        // The claim label is hidden while the spinner shows, and shown again when loading ends.
        m_rewardClaimButtonText.gameObject.SetActive(!isEnable);
    }
    #endregion Button events

    #region Custom methods

    private void displayPurchaseFailedDialogue()
    {
        Dictionary<string, object> inData = new Dictionary<string, object>();
        inData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        inData["title"] = "free_credit_failed";
        inData["desc"] = "free_credit_failed_desc";
        inData["bob_animation_name"] = "sad";
        
        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(inData);
    }

    private void displayPurchaseSuccessDialogue()
    {
        Dictionary<string, object> inData = new Dictionary<string, object>();
        inData["alert_type"] = SimpleAlertTypes.eCommonSlideInPanel;
        inData["title"] = "free_credit_success";
        inData["desc"] = "free_credit_success_desc";
        inData["bob_animation_name"] = "encouraging";

        RYUserInterfaceManager.SharedInstance().mSimpleDialogue.DisplaySimpleDialogue(inData);
    }

    /// <summary>
    /// Clears only the slot that matches the offer's type, so the other slot's offer can still be
    /// shown later.
    /// </summary>
    private void CloseFreeCreditDialogue()
    {
        if(m_freeCreditData.m_creditType == FreeCreditType.eSupport)
            RYAlmeviaExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_SUPPORT = null;
        else if(m_freeCreditData.m_creditType == FreeCreditType.eLocalNotification)
            RYAlmeviaExtraDataHolderManager.SharedInstance().FREE_CREDIT_DATA_LOCALNOTIF = null;
        
        RYLevelMapScreen levelMapRef = null;
        // A missing level map or component is swallowed and only skips PrePointerChecks.
        try
        {
            levelMapRef = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap).gameObject.GetComponent<RYLevelMapScreen>();
        }
        catch{}
        if(levelMapRef != null)
            levelMapRef.PrePointerChecks();

        // Reports a neutral close with no extra data before the base handler closes the popup.
        SetPopUpCloseCallbackData(new UserInterfaceCommunicationData(UI_STATE, AlertStatus.eNuetral));
        base.OnBackButtonClick();
    }

    /// <summary>
    /// Adds each reward amount to the current local value: boosters through booster counts, hearts
    /// through the energy controller, unlimited hearts through their manager, and gold or stars
    /// through the balance.
    /// </summary>
    private void CreditFreeItems()
    {
        Dictionary<AppleWatchRewardType, int> rewardedItems = m_freeCreditData.m_rewardedItems;
        Dictionary<VirtualPurchaseItems, int> virtualPurcahseItemDic = new Dictionary<VirtualPurchaseItems, int>();
        // The enum name goes into the analytics source, for example "free_credit_eSupport".
        string source_string = string.Format("free_credit_{0}", m_freeCreditData.m_creditType.ToString());
        foreach ( var pair in rewardedItems){
            switch(pair.Key)
            {
                case AppleWatchRewardType.eColorBomb:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb) + pair.Value, true);
                    // Each booster key comes from a different reward type, so Add never meets a
                    // duplicate key.
                    virtualPurcahseItemDic.Add(VirtualPurchaseItems.eColorBomb, pair.Value);
                break;

                case AppleWatchRewardType.ePicker:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher) + pair.Value, true);
                    virtualPurcahseItemDic.Add(VirtualPurchaseItems.eSmasher, pair.Value);
                break;

                case AppleWatchRewardType.eSwaper:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper) + pair.Value, true);
                    virtualPurcahseItemDic.Add(VirtualPurchaseItems.eSwapper, pair.Value);
                break;

                case AppleWatchRewardType.eHeart:
                    RYEnergyController.SharedInstance().CreditEnergy(pair.Value);
                    RYAnalyticsEventManager.SharedInstance().LivesSourceByLevel(pair.Value , source_string);
                break;

                case AppleWatchRewardType.eUnlimitedHeart:
                    RYUnlimitedLivesManager.SharedInstance().AddUnlimitedLives(pair.Value);
                break;

                case AppleWatchRewardType.eGold:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) + pair.Value, true);                                  
                    RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(pair.Value , source_string);

                break;

                case AppleWatchRewardType.eStars:
                    RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) + pair.Value, true);                                  
                    // Labels the next level with three digits: with 41 levels completed, Count + 1
                    // = 42 gives "Level_042".
                    RYAnalyticsEventManager.SharedInstance().StarsSourceByLevel(pair.Value , source_string, "Level_" + (RYUserConfigManager.SharedInstance().LevelProgress.Count + 1).ToString("D3"));

                break;

                case AppleWatchRewardType.eMagicWand:
                    RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eMagicWand) + pair.Value, true);
                    virtualPurcahseItemDic.Add(VirtualPurchaseItems.eMagicWand, pair.Value);
                break;
            }
            // This check sits inside the loop, so BoosterSources is called after each entry once
            // any booster is in the dictionary, each time with everything collected so far.
            if(virtualPurcahseItemDic.Count > 0)
            {
                RYAnalyticsEventManager.SharedInstance().BoosterSources(source_string, virtualPurcahseItemDic);
            }
        }
    }
    #endregion Custom methods

    /// <summary>
    /// Serializable so that Unity shows each cell's image and count fields in the inspector array.
    /// </summary>
    [System.Serializable]
    private class FreeCreditRewardUI
    {
        public Image itemImage;
        public TextMeshProUGUI m_count;
    }
}
