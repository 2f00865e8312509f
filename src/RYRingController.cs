/*
 * Drives one chef ring on a chef-selection screen. SetRingData or SetCommingSoonData fills in the
 * ring for an unlocked, locked or not-yet-available chef. SetRingData then starts a coroutine that
 * waits until the parent screen reports the chef loaded, assigns the spine's properties and starts
 * its animation. Clicking a loaded, unlocked ring grows the ring and base background through
 * ScaleRingInUpdate, while the chef spine scales and moves to a spot the parent screen supplies,
 * then hands control back to that screen. ResetRingController undoes that transition so the ring
 * can be shown again, and special chefs also run a repeating shine sweep across their tag.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Almevia;
using DG.Tweening;
using Spine.Unity;

public class RYRingController : MonoBehaviour{
   
    /// <summary>
    /// Ring position passed to the parent screen's SelectChefButton when this ring is clicked.
    /// </summary>
    [SerializeField] private int m_Index;
    [SerializeField] private Image m_RingImg;
    [SerializeField] private GameObject m_MaskObject;
    [SerializeField] private Image m_BaseBg;
    [SerializeField] private GameObject m_ChefSpineObj;
    [SerializeField] private GameObject m_CommingSoonObj;
    [SerializeField] private Image m_InnerShadowImg;
    [SerializeField] private GameObject m_NameBar;
    [SerializeField] private TextMeshProUGUI m_ChefNameText;
    [SerializeField] private Image m_PowerUpImg;
    [SerializeField] private TextMeshProUGUI m_LevelNo;
    [SerializeField] private GameObject m_LockObj;
    [SerializeField] private TextMeshProUGUI m_PlusThreeMoves;
    [SerializeField] private GameObject m_SpecialTagObj;
    [SerializeField] private TextMeshProUGUI m_SpecialTagText;
    [SerializeField] private GameObject m_NewChefBadge;
    [SerializeField] private TextMeshProUGUI m_NewChefBadgeText;
    [SerializeField] private GameObject m_LoadingObj;
    /// <summary>
    /// World-position anchor the spine returns to in setChefPossition and ResetRingController.
    /// </summary>
    [SerializeField] private Transform ChefSpineLocalPos;
    private GameObject m_ShineObjRect;
    /// <summary>
    /// Local start position of the shine sweep, set in OnEnable.
    /// </summary>
    private Vector3 prevShinePos;
    private RYChefUI m_ChefUI;
    /// <summary>
    /// Gates clicks and the name bar; true only after SetRingData with an unlocked chef.
    /// </summary>
    private bool isChefUnlock;
    private int currentEvolveLevel;
    private int currentUpgradeLevel;
    private int m_ChefId;
    private bool m_IsSpecialChef;
    /// <summary>
    /// True only for special chefs whose character is unlocked. Together with m_IsSpecialChef it
    /// decides the bypass path on click.
    /// </summary>
    private bool m_IsPurchesed;
    private RYChefDescriptionScreen ryChefDescriptionScreen;
    /// <summary>
    /// Set when a click starts the transition and cleared by SetRingData and ResetRingController,
    /// so a second click can't start another transition while one runs.
    /// </summary>
    private bool isAnimating;
    /// <summary>
    /// False from SetRingData until loading finishes for an unlocked chef; it stays false for
    /// locked chefs.
    /// </summary>
    private bool isChefLoaded;
    private IngredientsType mIngredient;

    /// <summary>
    /// Re-caches references on every enable and relies on the hierarchy: the parent screen sits
    /// three levels up, and the shine object is the first child of the first child of the special
    /// tag.
    /// </summary>
    void OnEnable () {
        m_ChefUI = m_ChefSpineObj.GetComponent<RYChefUI>();
		ryChefDescriptionScreen = transform.parent.parent.parent.GetComponent<RYChefDescriptionScreen>();
        m_ShineObjRect = m_SpecialTagObj.transform.GetChild(0).transform.GetChild(0).gameObject;
        // The sweep runs from x -190 by +380, ending at x 190.
        prevShinePos = new Vector3(-190f, 0.3f, 0f);
    }

    /// <summary>
    /// Applies the same scale to the ring and to the spine object, either as a tween over inTime or
    /// at once.
    /// </summary>
    public void ScaleRing(Vector3 scaleTo, float inTime, bool isTween)
    {
        if(isTween)
        {
            transform.DOScale(scaleTo, inTime); 
            m_ChefSpineObj.transform.DOScale(scaleTo, inTime);
        }
        else
        {
            transform.localScale = scaleTo;
            m_ChefSpineObj.transform.localScale = scaleTo;
        }
    }
    public GameObject GetSpineObj()
    {
        return m_ChefSpineObj;
    }
    public void OnClickedChefSelectButton ()
    {
        // Clicks are ignored while the upgrade UI's animation is still running.
        if(ryChefDescriptionScreen.mChefUpgradeUI.IsAnimationRunning())
        {
            return;
        }
		// Proceeds only when the chef is loaded and unlocked, no transition is running, the screen
		// move isn't finished and the screen allows ring clicks.
		if (isChefLoaded && isChefUnlock && !isAnimating && !ryChefDescriptionScreen.isScreenMoveFinish() && ryChefDescriptionScreen.CAN_ALLOW_RING_CLICK) {
            isAnimating = true;
            m_NameBar.SetActive(false);
            m_SpecialTagObj.SetActive(false);
            m_NewChefBadge.SetActive(false);
            ryChefDescriptionScreen.mChefUpgradeUI.mInitialScreenEntryAnimation = true;
            // Tweens a value from 0 to 2000 over 0.8s into ScaleRingInUpdate, so the ring and base
            // grow by that much on each side. The "ringTween" id lets ResetRingController kill it.
            // On completion the parent's sub base image takes this ring's base color, the ring
            // hides itself, and the image fades to the ingredient's dot pattern color under
            // "colorTween".
            DOTween.To(ScaleRingInUpdate, 0f, 2000f, 0.8f).SetEase(Ease.InExpo).SetId("ringTween").OnComplete(delegate () {
                Image img = ryChefDescriptionScreen.getSubUpgradeBaseImg();
                img.color = m_BaseBg.color;
                img.gameObject.SetActive(true);
                gameObject.SetActive(false);
                ryChefDescriptionScreen.ScaleAnim();
                img.DOColor(RYColorDataManager.SharedInstance().GetChefScreenDotPatternColor(mIngredient), 0.8f).SetId("colorTween");
            });
            // Bypass applies only to a special chef that isn't purchased.
            bool isBypass = false;
			if (m_IsSpecialChef == true && m_IsPurchesed == false) {
                isBypass = true;
            }
			ryChefDescriptionScreen.SelectChefButton (m_Index, m_ChefId, m_ChefSpineObj, m_IsSpecialChef, m_IsPurchesed, isBypass);
			Vector3 chefPosVal = ryChefDescriptionScreen.GetChefPossition (isBypass, m_ChefId);
			float chefScaleVal = ryChefDescriptionScreen.GetAdjustScaleValue (0.7f, m_ChefId);
            // Final scale is 0.8 for bypass, 0.85 at evolve level 5 or higher, and 0.75 otherwise.
            // For example, an ordinary chef at evolve level 5 gets 0.85.
            bool isChefMaxEvolveLevel = false;
            if(currentEvolveLevel >= 5)
                isChefMaxEvolveLevel = true;
            if (isBypass) {
				chefScaleVal = 0.8f;
            }else if (isChefMaxEvolveLevel) {
                chefScaleVal = 0.85f;
            }else {
                chefScaleVal = 0.75f;
            }
			// Scale and move both wait 0.3s and run 1.2s, so they end together at 1.5s; the move's
			// completion notifies the parent through FinishChefMove.
			m_ChefSpineObj.transform.DOScale (new Vector3 (chefScaleVal, chefScaleVal, chefScaleVal), 1.2f).SetEase(Ease.InExpo).SetDelay(0.3f);
            m_ChefSpineObj.transform.DOMove(chefPosVal, 1.2f).SetEase(Ease.InExpo).SetDelay(0.3f).OnComplete(delegate () {
                FinishChefMove(isBypass);
            });
            // Plays the cooking animation once. Its callback tells the parent the idle animation
            // finished and hides the spine object that m_ChefUI was taken from.
            m_ChefUI.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1.0f, delegate (bool resp) { ryChefDescriptionScreen.FinishIdleAnimationChef(isBypass); m_ChefUI.gameObject.SetActive(false); }, true);
        }
    }

    /// <summary>
    /// Kills any pending sweep, resets to the start, waits a random 4 to 6 seconds, then moves 380
    /// units right in 1s. ShineReached calls back here, so the sweep repeats until its tween is
    /// killed.
    /// </summary>
    void startShineMoving() {
        m_ShineObjRect.transform.DOKill();
        m_ShineObjRect.transform.localPosition = prevShinePos;
        float randomDelay = UnityEngine.Random.Range(4f, 6f);
        m_ShineObjRect.transform.DOLocalMove(prevShinePos + new Vector3(380f, 0f, 0f), 1f, false).SetEase(Ease.Linear).OnComplete(ShineReached).SetDelay(randomDelay);
    }

    void ShineReached() {
        m_ShineObjRect.transform.localPosition = prevShinePos;
        startShineMoving();
    }


    /// <summary>
    /// Kills the click transition's tweens by id, shows the ring again, hides the parent's sub base
    /// image, and puts the spine back at scale 0.4 on its anchor. Zero offsets make the ring and
    /// base rects match their anchors again, undoing ScaleRingInUpdate.
    /// </summary>
    public void ResetRingController ()
    {
        DOTween.Kill("ringTween");
        DOTween.Kill("shineTween");
        DOTween.Kill("colorTween");
         
       
        gameObject.SetActive(true);
        (ryChefDescriptionScreen.getSubUpgradeBaseImg()).gameObject.SetActive(false);
        m_ChefSpineObj.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
        m_ChefSpineObj.SetActive(true);
        // Stops any scale or move still running from a click, so it can't overwrite the position
        // set next.
        m_ChefSpineObj.transform.DOKill();
        m_ChefSpineObj.transform.position = ChefSpineLocalPos.position;

        RectTransform rectTransform = m_RingImg.rectTransform;
        rectTransform.offsetMin = new Vector2(0, 0);
        rectTransform.offsetMax = new Vector2(0, 0);

        rectTransform = m_BaseBg.GetComponent<RectTransform>();
        rectTransform.offsetMin = new Vector2(0, 0);
        rectTransform.offsetMax = new Vector2(0, 0);

        isAnimating = false;
        if (isChefUnlock)
            m_NameBar.SetActive(true);
        // Restores the special tag with the shine placed at its start, but doesn't restart the
        // sweep.
        if (m_IsSpecialChef)
        {
            m_ShineObjRect.transform.DOKill();
            m_ShineObjRect.transform.localPosition = prevShinePos;
            m_SpecialTagObj.SetActive(true);
            m_SpecialTagText.text = RYLocalizationManager.SharedInstance().getLocalizedString("special");
            m_SpecialTagText.gameObject.GetComponent<RYTMPCurvedText>().WarpText();
        }
        m_NewChefBadge.SetActive(false);
    }

    /// <summary>
    /// Shows a locked ring with default colors and no spine. isChefUnlock is false, so clicks are
    /// ignored, and no loading coroutine starts here.
    /// </summary>
    public void SetCommingSoonData(Sprite ringSprite)
    {
        m_LoadingObj.SetActive(false);
        isChefUnlock = false;
        m_RingImg.sprite = ringSprite;
        m_BaseBg.color = RYColorDataManager.SharedInstance().GetDefalultColor();
        m_InnerShadowImg.GetComponent<Image>().color = RYColorDataManager.SharedInstance().GetDefalultColor();
        m_NameBar.SetActive(false);
        m_LockObj.SetActive(true);
        m_CommingSoonObj.SetActive(true);
        m_ChefSpineObj.SetActive(false);
        m_PlusThreeMoves.transform.gameObject.SetActive(false);
        m_SpecialTagObj.SetActive(false);
        m_NewChefBadge.SetActive(false);
    }

    /// <summary>
    /// Snaps the spine to the anchor's world position, then shifts local x for some ids: 209 by
    /// +30, 206 by +30, and 211 by -10 when unlocked or -15 when locked. For example, chef 211
    /// locked at local x 0 ends at -15; other ids keep the anchor position.
    /// </summary>
    private void setChefPossition(int chefId, bool isUnlock)
    {
        m_ChefSpineObj.transform.position = ChefSpineLocalPos.transform.position;
        Vector3 currentPos = m_ChefSpineObj.transform.localPosition;
        switch (chefId)
        {
            case 209:
                m_ChefSpineObj.transform.localPosition = new Vector3(currentPos.x + 30f, currentPos.y, currentPos.z);
                break;
            case 211:
                if (isUnlock)
                {
                    m_ChefSpineObj.transform.localPosition = new Vector3(currentPos.x - 10f, currentPos.y, currentPos.z);
                }
                else {
                    m_ChefSpineObj.transform.localPosition = new Vector3(currentPos.x - 15f, currentPos.y, currentPos.z);
                }
                break;
            case 206:
                if (isUnlock)
                {
                    m_ChefSpineObj.transform.localPosition = new Vector3(currentPos.x + 30f, currentPos.y, currentPos.z);
                }
                else
                {
                    m_ChefSpineObj.transform.localPosition = new Vector3(currentPos.x + 30f, currentPos.y, currentPos.z);
                }
                break;
            default:
                m_ChefSpineObj.transform.localPosition = currentPos;
                break;
        }

    }

    /// <summary>
    /// Resets the loaded flag, shows the loader and hides the spine until tryToLoadChef finishes.
    /// It then styles the ring for an unlocked chef (ingredient colors, name, levels, purchase
    /// state, new badge) or a locked one (default colors, grayscale spine material).
    /// </summary>
    public void SetRingData (Sprite ringSprite, bool isUnlock, int chefId, bool isSpecial, IngredientsType currentIngredientsType, Material m_spineDefaultMat, Material m_grayScaleMat) {
        mIngredient = currentIngredientsType;
        isChefLoaded = false;
        m_LoadingObj.SetActive(true);
        setChefPossition(chefId, isUnlock);
        isAnimating = false;
        m_CommingSoonObj.SetActive (false);
		m_RingImg.sprite = ringSprite;
        m_ChefSpineObj.SetActive(false);
        m_IsSpecialChef = isSpecial;
        m_SpecialTagObj.SetActive(isSpecial);
        if (isSpecial) {
            m_SpecialTagText.text = RYLocalizationManager.SharedInstance().getLocalizedString("special");
            m_SpecialTagText.gameObject.GetComponent<RYTMPCurvedText>().WarpText();
            startShineMoving();
        }
        m_NewChefBadge.SetActive(false);

		if (isUnlock) {
			m_BaseBg.color = RYColorDataManager.SharedInstance().GetChefUpgradePatternBgColor (currentIngredientsType);
			m_InnerShadowImg.GetComponent<Image> ().color = RYColorDataManager.SharedInstance().GetInnerRingShadowColor(currentIngredientsType);
			m_NameBar.SetActive (true);
			m_NameBar.GetComponent<Image> ().color = RYColorDataManager.SharedInstance().GetChefScreenBadgeInfoColor (currentIngredientsType);
			m_LockObj.SetActive (false);
			m_ChefSpineObj.GetComponent<SkeletonGraphic> ().material = m_spineDefaultMat;
			m_PowerUpImg.sprite = GetPowerUpSprite (chefId, currentIngredientsType);
			string chefName = RYChefDetailManager.SharedInstance ().GetChefDataFromParam (chefId, ChefParam.eChefName).ToString();
			m_ChefNameText.text = RYLocalizationManager.SharedInstance ().getLocalizedString (chefName);
			currentEvolveLevel = RYUserConfigManager.SharedInstance ().GetChefEvolveLevel ((ChefType)chefId);
			currentUpgradeLevel = RYUserConfigManager.SharedInstance ().GetChefUpgradeLevel ((ChefType)chefId);
			m_LevelNo.text = currentEvolveLevel.ToString ();
			// The level badge is hidden only for a special chef whose character isn't unlocked.
			if (isSpecial == true) {
				if(RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefId)){
					m_IsPurchesed = true;
					m_LevelNo.transform.parent.gameObject.SetActive (true);
				}else{
					m_IsPurchesed = false;
					m_LevelNo.transform.parent.gameObject.SetActive (false);
				}
			} else {
				m_IsPurchesed = false;
				m_LevelNo.transform.parent.gameObject.SetActive (true);
			}

            // The "new" badge shows while GetChefDisplayForOneTime returns false for this chef.
            if (RYUserConfigManager.SharedInstance().GetChefDisplayForOneTime(chefId) == false) {
                m_NewChefBadge.SetActive(true);
                m_NewChefBadgeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new");
            }
			isChefUnlock = true;
		} else {
			isChefUnlock = false;
			m_BaseBg.color = RYColorDataManager.SharedInstance().GetDefalultColor();
			m_InnerShadowImg.GetComponent<Image> ().color = RYColorDataManager.SharedInstance().GetDefalultColor();
			m_NameBar.SetActive (false);
			m_LockObj.SetActive (true);
			m_ChefSpineObj.GetComponent<SkeletonGraphic> ().material = m_grayScaleMat;
			m_PlusThreeMoves.transform.gameObject.SetActive (false);
		}

		// Must be set before the coroutine starts, since the coroutine reads m_ChefId on every
		// poll.
		m_ChefId = chefId;

		// Spins the loader -360 degrees relative every 0.5s, looping without end until
		// EventAssignChefPropertiesCompleate kills it.
		m_LoadingObj.transform.DORotate (new Vector3 (0, 0, -360), 0.5f, RotateMode.Fast).SetRelative ().SetLoops (-1);
		StartCoroutine (tryToLoadChef ());
	}

	/// <summary>
	/// Polls the parent screen once per frame until it reports m_ChefId loaded, then assigns the
	/// spine's properties and finishes the ring setup.
	/// </summary>
	IEnumerator tryToLoadChef()
	{
		while (ryChefDescriptionScreen.IsChefLoaded (m_ChefId) == false) {
			yield return null;
		}
		m_ChefUI.AssignChefProperties (m_ChefId);
		EventAssignChefPropertiesCompleate (m_ChefId);
        yield return null;
	}

	/// <summary>
	/// Acts only when chefId matches the ring's current chef.
	/// </summary>
	void EventAssignChefPropertiesCompleate (int chefId) {
		if (m_ChefId == chefId) {
			m_LockObj.transform.DOKill ();
			m_LoadingObj.transform.DOKill ();
			m_LoadingObj.SetActive (false);
			m_ChefSpineObj.SetActive (false);
            m_ChefSpineObj.SetActive(true);
            
            if (isChefUnlock == true) {
				m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eIdleAnim, true, 1f, null, true);
				// Booster range comes from upgrade data at the current upgrade and evolve levels.
				// It shows as "+N" only for the three listed booster types; for example, a range
				// of 3 shows "+3".
				int boosterRangeVal = Convert.ToInt16 (RYChefDetailManager.SharedInstance ().GetChefUpgradeData (chefId, ChefParam.eBoosterRange, currentUpgradeLevel, currentEvolveLevel));
				if (m_ChefUI.CHEF_BOOSTER == IngredientBoosters.eMultipleIngredientConverter || m_ChefUI.CHEF_BOOSTER == IngredientBoosters.e3MovesBooster || m_ChefUI.CHEF_BOOSTER == IngredientBoosters.eExtraMatchBooster) {
					m_PlusThreeMoves.transform.gameObject.SetActive (true);
					m_PlusThreeMoves.text = "+" + boosterRangeVal.ToString ();
				} else {
					m_PlusThreeMoves.transform.gameObject.SetActive (false);
				}
			    // Set only on the unlocked path, so locked rings never pass the click check.
			    isChefLoaded = true;
			} else {
				// Locked chefs with the listed ids play one non-looping pose, with a third
				// argument of 0 instead of the 1 used when unlocked; other locked ids play
				// nothing.
				switch (chefId) {
				case 208:
				case 211:
				case 216:
					m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eCookingAnim, false, 0, null, true);
					break;
				case 206:
				case 215:
					m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eDanceAnim, false, 0, null, true);
					break;
				case 222:
					m_ChefUI.PlayChefAnimation (ChefAnimationStatus.eBoosterAnim, false, 0, null, true);
					break;
				}
			}
		}
	}

    /// <summary>
    /// Symmetric offsets grow the rect by value on every side. At 2000 it is 4000 units wider and
    /// taller than its anchors.
    /// </summary>
    void ScaleRingInUpdate(float value)
    {
        RectTransform rectTransform = m_RingImg.rectTransform;
        rectTransform.offsetMin = new Vector2(-value,-value);
        rectTransform.offsetMax = new Vector2(value, value);

        rectTransform = m_BaseBg.GetComponent<RectTransform>();
        rectTransform.offsetMin = new Vector2(-value,-value);
        rectTransform.offsetMax = new Vector2(value, value);
    }

	void FinishChefMove (bool isBypass) {
		ryChefDescriptionScreen.FinishChefMove (isBypass);
	}

    /// <summary>
    /// Maps the chef's numeric booster type to the enum; 0 and any unlisted id give eNone. The
    /// sprite lookup always uses the vegetable ingredient set.
    /// </summary>
    Sprite GetPowerUpSprite (int chefId, IngredientsType currentIngredientsType) {
        int boosterID = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eBoosterType));
        IngredientBoosters boosterType = IngredientBoosters.eNone;
        switch (boosterID)
        {
            case 0:                   
                boosterType = IngredientBoosters.eNone;
                break;
            case 1:
                boosterType = IngredientBoosters.eHorizontalBooster;
                break;
            case 2:
                boosterType = IngredientBoosters.eVerticalBooster;
                break;
            case 3:
                boosterType = IngredientBoosters.eConverterBooster;
                break;
            case 4:
                boosterType = IngredientBoosters.e3MovesBooster;
                break;
            case 5:
                boosterType = IngredientBoosters.eBomberBooster;
                break;
            case 6:
                boosterType = IngredientBoosters.eCrossBlaster;
                break;
            case 7:
                boosterType = IngredientBoosters.eMultipleIngredientConverter;
                break;
            case 9:
                boosterType = IngredientBoosters.eExtraMatchBooster;
                break;
            case 10:
                boosterType = IngredientBoosters.eIngredientRotator;
                break;
            case 8:
                boosterType = IngredientBoosters.ePestBuster;
                break;
            case 11:
                boosterType = IngredientBoosters.eDiagonalBooster;
                break;
            case 12:
                boosterType = IngredientBoosters.eMagicalHatBooster;
                break;
            default:
                boosterType = IngredientBoosters.eNone;
                break;
        }
        Sprite sprite = RYCellDisplayManager.SharedInstance().getBoosterSprite(boosterType, currentIngredientsType, Almevia.IngredientSet.eVegetable);
        return sprite;
    }

    /// <summary>
    /// Re-reads localized texts for the current chef after a language change. The name and "new"
    /// texts update only for unlocked chefs; the special tag updates for any special chef.
    /// </summary>
    public void UpdateStringsOnLocalization()
    {
        if (isChefUnlock)
        {
            string chefName = RYChefDetailManager.SharedInstance().GetChefDataFromParam(m_ChefId, ChefParam.eChefName).ToString();
            m_ChefNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString(chefName);
            if (RYUserConfigManager.SharedInstance().GetChefDisplayForOneTime(m_ChefId) == false)
            {
                m_NewChefBadgeText.text = RYLocalizationManager.SharedInstance().getLocalizedString("new");
            }
        }
        if (m_IsSpecialChef) {
            m_SpecialTagText.text = RYLocalizationManager.SharedInstance().getLocalizedString("special");
        }

    }
}
