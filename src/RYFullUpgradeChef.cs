using UnityEngine;
using DG.Tweening;
using Almevia;

/// <summary>
/// Full-evolve view of a chef on the chef description screen (also its chef info view): the chef
/// stands alone in the centre over its glow, vine and mask, with its name and description.
/// </summary>
public class RYFullUpgradeChef : MonoBehaviour
{
	public CenterObjects mCenterObjects;
	public CanvasGroup mChefHolderCanvas;
	public TMPro.TextMeshProUGUI mChefNameText;
	public TMPro.TextMeshProUGUI mChefDescText;
	public bool mInitialInfoScreenEntryAnimation = false;
	public bool mInitialInfoScreenBackAnimation = false;

	public void InitializeScreen(int chefId, IngredientsType ingType, bool isBypass = false)
	{
		gameObject.SetActive(true);
		mCenterObjects.mCenterChef.AssignChefProperties(chefId);
		mCenterObjects.mCenterChef.AssignIngredientProperties(ingType, (ChefType)chefId);
		mCenterObjects.mCenterChef.gameObject.SetActive(false);
		mChefHolderCanvas.alpha = 1;
		mChefNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefName).ToString());
		mChefDescText.text = RYLocalizationManager.SharedInstance().getLocalizedString(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefDesc).ToString());
		mInitialInfoScreenEntryAnimation = false;
	}

	/// <summary>
	/// Fades the chef holder in and grows the glow and vine; instant when not animated.
	/// </summary>
	public void CenterFullImageAnimated(bool animated)
	{
		float time = animated ? 0.5f : 0f;
		mChefHolderCanvas.DOFade(1f, time);
		mCenterObjects.mBGGlow.gameObject.SetActive(true);
		mCenterObjects.mBGGlow1.gameObject.SetActive(true);
		mCenterObjects.mVine.gameObject.SetActive(true);
		mCenterObjects.mVine.transform.DOScale(Vector3.one, time);
	}

	public void EnableCenterChef(bool isBypass = false)
	{
		mCenterObjects.mCenterChef.gameObject.SetActive(true);
		mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1, null, true);
		mInitialInfoScreenEntryAnimation = false;
	}

	public void HideAllExceptFullCenterChef()
	{
		mCenterObjects.mBGGlow.gameObject.SetActive(false);
		mCenterObjects.mBGGlow1.gameObject.SetActive(false);
		mCenterObjects.mVine.gameObject.SetActive(false);
		mCenterObjects.mMaskingBG.gameObject.SetActive(false);
	}
}
