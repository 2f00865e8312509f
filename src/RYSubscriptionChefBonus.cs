/*
 * Shows the subscription chef bonus dialog for one chef. It fills localized labels, reads that
 * chef's stored evolve and upgrade levels to show a stat value, plays the ingredient booster and
 * chef animations, and shows a booster strength value. UpdateDetails sets the chef id before the
 * entry animation builds the screen from it. The confirm button and the back button share one
 * path: it opens the new chef screen the first time the chef's PlayerPrefs key is missing, and
 * otherwise just closes the dialog.
 */
using UnityEngine;
using Almevia;
using TMPro;

public class RYSubscriptionChefBonus : Almevia.UserInterface.RYUserInterface
{
    [SerializeField]
    private TextMeshProUGUI mTitleText, mCongratsText, mDescription, mCookingSpeedText, PowerText, mButtonText,
        mCookingSpeedValue, mPowerValue, mBannerText;

    [SerializeField]
    private RYChefUI mBoosterSpine;

    [SerializeField]
    public RYChefUI mChefSpine;

    /// <summary>
    /// Chef shown when UpdateDetails receives null data; any non-null data replaces it through
    /// Convert.ToInt32.
    /// </summary>
    private int mChefId = 202;
    /// <summary>
    /// PlayerPrefs key that marks this chef's bonus as already acknowledged. It is built from the
    /// chef id on entry, so the button handler depends on entry having run first.
    /// </summary>
    private string playerPrefsChefName = string.Empty;

    public override void UpdateDetails(object data)
    {
        if (data != null)
            mChefId = System.Convert.ToInt32(data);

        base.UpdateDetails(data);
    }

    public override void OnDialogueEntryAnimationStarted()
    {
        // Both spines are hidden first and are turned back on below, each one just before it is
        // set up.
        mBoosterSpine.gameObject.SetActive(false);
        mChefSpine.gameObject.SetActive(false);

        playerPrefsChefName = string.Format("subscptn_chef_{0}", mChefId);

        mTitleText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_title");
        mCongratsText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_congrats_text");
        mDescription.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_description");
        mCookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        PowerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");
        mButtonText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_button_text");
        mBannerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("subscription_chef_bonus_banner_text");

        int evoLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        int strenghtValue = System.Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, upgradeLevel, evoLevel));
        this.mCookingSpeedValue.text = strenghtValue.ToString();

        IngredientsType ingredientBooster = (IngredientsType)System.Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId, ChefParam.eIngredientType));

        mBoosterSpine.gameObject.SetActive(true);
        mBoosterSpine.AssignIngredientProperties(ingredientBooster, (ChefType)mChefId);

        string boosterAnimationName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, ingredientBooster, mChefSpine.CHEF_BOOSTER);

        mBoosterSpine.PlayIngredientAnimation(boosterAnimationName, true);

        // The booster range becomes a zero-based index for GetBoosterDetails: a range of 3 gives
        // 2, while 0 gives -1, which is clamped to 0.
        int boosterRange = mChefSpine.BOOSTER_RANGE;
        boosterRange--;
        boosterRange = boosterRange <= -1 ? 0 : boosterRange;

        mPowerValue.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mChefSpine.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, boosterRange);

        mChefSpine.gameObject.SetActive(true);
        mChefSpine.AssignChefProperties(mChefId);
        mChefSpine.PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim);

        base.OnDialogueEntryAnimationStarted();
    }


    public void OnClickAwesomeButton()
    {
        // On the first acknowledgment for this chef, the code stores the flag, resets chunk state
        // if the chunk manager exists and opens the new chef screen with this chef id. Later
        // presses close the dialog with neutral status.
        if (!PlayerPrefs.HasKey(playerPrefsChefName))
        {
            PlayerPrefs.SetInt(playerPrefsChefName, 1);
            if (RYChunkManager.SharedInstance() != null)
                RYChunkManager.SharedInstance().ResetValues();
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(
                    Almevia.UserInterface.UserInterfaceStates.NewChefOpenScreen, mChefId);
        }
        else
        {
            {
                SetPopUpCloseCallbackData(new Almevia.UserInterface.RYUserInterface.UserInterfaceCommunicationData(this.UI_STATE,
                Almevia.UserInterface.AlertStatus.eNuetral, null));

                base.OnBackButtonClick();
            }
        }
    }

    /// <summary>
    /// Back is routed through the button handler, so dismissing with back has the same first-time
    /// effect as the button.
    /// </summary>
    public override void OnBackButtonClick()
    {
        OnClickAwesomeButton();
    }
}
