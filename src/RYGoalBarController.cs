/*
 * Drives a goal bar made of sprite pieces, plus TextMeshPro labels for hit points and a combo
 * caption, animating them with DOTween. SetGoalBarScale lays out width, label scale and height
 * from a recipe's complexity level and type. updateGoalBar and updateGoalBarAlpha stretch a middle
 * piece and move its end cap to match. FadeHitPointAnim tracks the labels' visibility in a flag,
 * so a repeated request does nothing. SetComboAnimData fills ComboText before StartComboAnim plays
 * a timed fade-out, pop and fade-in sequence, and isAlreadyRun blocks a new run until that
 * sequence's last tween completes.
 */
using DG.Tweening;
using DG.Tweening.Core;
using Almevia;
using TMPro;
using UnityEngine;

public class RYGoalBarController : MonoBehaviour
{
    /// <summary>
    /// The four bar pieces that StartComboAnim fades out and back in; MiddleBar and EndCurve are
    /// also resized by updateGoalBar.
    /// </summary>
    public SpriteRenderer BcakBar;
    public SpriteRenderer StartCurve;
    public SpriteRenderer MiddleBar;
    public SpriteRenderer EndCurve;

    /// <summary>
    /// A second set of bar pieces, sized by updateGoalBarAlpha and faded together with the first
    /// set during the combo sequence.
    /// </summary>
    public SpriteRenderer StartBarAlpha;
    public SpriteRenderer MiddleBarAlpha;
    public SpriteRenderer EndCurveAlpha;

    /// <summary>
    /// Visible only during the combo sequence: Start hides it and CompleateTextEffect hides it
    /// again.
    /// </summary>
    public TextMeshPro ComboText;
    /// <summary>
    /// The current value and "/max" labels; both are blanked whenever the current value is not
    /// positive.
    /// </summary>
    public TextMeshPro m_currentHitpointAnimText;
    public TextMeshPro m_maxHitpointAnimText;


    /// <summary>
    /// Enabled when the combo caption finishes fading in, and disabled when the sequence ends.
    /// </summary>
    [SerializeField]
    GameObject m_ParticalObjLeft;

    [SerializeField]
    GameObject m_ParticalObjRight;

    /// <summary>
    /// Its x scale is set per complexity level in SetGoalBarScale.
    /// </summary>
    [SerializeField]
    Transform m_scoreValueParent;

    /// <summary>
    /// Set to 10 in Start and read only through GetMaxScale, so it is 0 before Start runs.
    /// </summary>
    private float MaxScale;
    /// <summary>
    /// Converts a middle-bar x scale into an end cap offset, x = scale * 2.3 / 10 - 1.15: scale 0
    /// gives -1.15 and scale 10 gives 1.15.
    /// </summary>
    private float multiplyFactor = 2.3f;

    private int maxHitPointVal;
    private int currentHitPointVal;
    /// <summary>
    /// Target alpha of the last accepted fade request: 1 to show, 0 to hide.
    /// </summary>
    private int m_fadeVal;

    /// <summary>
    /// True from the start of StartComboAnim until its last tween completes; it blocks overlapping
    /// runs.
    /// </summary>
    private bool isAlreadyRun;
    /// <summary>
    /// Last visibility passed to FadeHitPointAnim. It starts false, so a first request to hide does
    /// nothing.
    /// </summary>
    private bool m_currentFadeStatus;

    /// <summary>
    /// Hides the combo caption and particles until StartComboAnim runs, and gives both hit point
    /// labels the eTextEffect font material.
    /// </summary>
    void Start()
    {

        MaxScale = 10;

        ComboText.gameObject.SetActive(false);
        m_ParticalObjLeft.SetActive(false);
        m_ParticalObjRight.SetActive(false);
        isAlreadyRun = false;

        RYLocalizationManager.SharedInstance().SetTextMat(m_currentHitpointAnimText, FontMatType.eTextEffect);
        RYLocalizationManager.SharedInstance().SetTextMat(m_maxHitpointAnimText, FontMatType.eTextEffect);
    }

    public float GetMaxScale()
    {
        return MaxScale;
    }

    /// <summary>
    /// Lays out the bar in two passes. The complexity level sets the bar's x scale, the score
    /// parent's x scale and the combo text scale. The recipe type then picks the combo text's y
    /// offset and the bar's world height. Only x of the root scale and only y of the world position
    /// change; their other components are kept.
    /// </summary>
    public void SetGoalBarScale(RecipeComplexityLevel eComplexityLevel, RecipeType eRecipeType)
    {
        Vector3 currentScale = transform.localScale;
        // Reset first, so recipe types without an offset below leave the combo text at the parent
        // origin; a level that matches no case still gets this reset.
        ComboText.transform.localPosition = Vector3.zero;
        switch (eComplexityLevel)
        {
            case RecipeComplexityLevel.eSimple:
                // Narrowest bar. Together with the score parent's 1.4 the two x scales multiply to
                // 0.7, against 0.7 * 1.0 for moderate and 1 * 0.8 for complex.
                transform.localScale = new Vector3(0.5f, currentScale.y, currentScale.z);

                m_scoreValueParent.localScale = new Vector3(1.4f, 1.0f, 1.0f);

                ComboText.transform.localScale = new Vector3(0.8f, 0.6f, 0.6f);
                // Only these six types lower the combo text, and the drop grows with complexity:
                // -0.16, -0.18, then -0.2.
                switch (eRecipeType)
                {
                    case RecipeType.eBBQ:
                    case RecipeType.eOven:
                    case RecipeType.eMexican:
                    case RecipeType.eJuicer:
                    case RecipeType.ePastry1:
                    case RecipeType.ePastry2:
                        this.ComboText.transform.localPosition = new Vector3(0.0f, -0.16f, 0.0f);

                        break;
                }
                break;
            case RecipeComplexityLevel.eModerate:
                transform.localScale = new Vector3(0.7f, currentScale.y, currentScale.z);

                m_scoreValueParent.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                ComboText.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
                switch (eRecipeType)
                {
                    case RecipeType.eBBQ:
                    case RecipeType.eOven:
                    case RecipeType.eMexican:
                    case RecipeType.eJuicer:
                    case RecipeType.ePastry1:
                    case RecipeType.ePastry2:
                        this.ComboText.transform.localPosition = new Vector3(0.0f, -0.18f, 0.0f);
                        break;
                }
                break;
            case RecipeComplexityLevel.eComplex:
                transform.localScale = new Vector3(1, currentScale.y, currentScale.z);

                m_scoreValueParent.localScale = new Vector3(0.8f, 1.0f, 1.0f);
                ComboText.transform.localScale = new Vector3(0.6f, 0.8f, 0.6f);
                switch (eRecipeType)
                {
                    case RecipeType.eBBQ:
                    case RecipeType.eOven:
                    case RecipeType.eMexican:
                    case RecipeType.eJuicer:
                    case RecipeType.ePastry1:
                    case RecipeType.ePastry2:
                        this.ComboText.transform.localPosition = new Vector3(0.0f, -0.2f, 0.0f);

                        break;
                }
                break;

        }

        // Sets the world height by recipe type and keeps x and z; types not listed keep their
        // current position. Several types pick a second height when the RYUtilities device check
        // returns true.
        Vector3 position = transform.position;
        switch (eRecipeType)
        {
            case RecipeType.eSoup:
                transform.position = new Vector3(position.x, 3.75f, position.z);
                break;
            case RecipeType.eGrill1:
            case RecipeType.eGrill2:
            case RecipeType.eGrill3:
                transform.position = new Vector3(position.x, 3.2f, position.z);
                break;
            case RecipeType.eFries1:
            case RecipeType.eFries2:
                transform.position = new Vector3(position.x, 3.75f, position.z);
                break;
            case RecipeType.eBBQ:
            case RecipeType.ePastry1:
            case RecipeType.ePastry2:
                // A device-dependent height: 4.0 normally and 3.55 when the check returns true;
                // the cases below follow the same pattern with their own values.
                if (!RYUtilities.IsDeviceIPhoneX())
                {
                    transform.position = new Vector3(position.x, 4.0f, position.z);
                }
                else
                {
                    transform.position = new Vector3(position.x, 3.55f, position.z);
                }
                break;
            case RecipeType.eJuicer:
                if (!RYUtilities.IsDeviceIPhoneX())
                {
                    transform.position = new Vector3(position.x, 4.0f, position.z);
                }
                else
                {
                    transform.position = new Vector3(position.x, 3.7f, position.z);
                }
                break;
            case RecipeType.eMexican:
                if (!RYUtilities.IsDeviceIPhoneX())
                {
                    transform.position = new Vector3(position.x, 3.93f, position.z);
                }
                else
                {
                    transform.position = new Vector3(position.x, 3.45f, position.z);
                }
                break;
            case RecipeType.eWoodFire:
                if (!RYUtilities.IsDeviceIPhoneX())
                {
                    transform.position = new Vector3(position.x, 3.75f, position.z);
                }
                else
                {
                    transform.position = new Vector3(position.x, 3.7f, position.z);
                }
                break;
            case RecipeType.eOven:
                if (!RYUtilities.IsDeviceIPhoneX())
                {
                    transform.position = new Vector3(position.x, 3.9f, position.z);
                }
                else
                {
                    transform.position = new Vector3(position.x, 3.0f, position.z);
                }
                break;
            case RecipeType.eDimSum:
                transform.position = new Vector3(position.x, 3.55f, position.z);
                break;
            case RecipeType.eIceCream:
                transform.position = new Vector3(position.x, 3.6f, position.z);
                break;
            case RecipeType.eSushi:
                transform.position = new Vector3(position.x, 3.35f, position.z);
                break;
            case RecipeType.eChinese:
                transform.position = new Vector3(position.x, 3.70f, position.z);
                break;
            case RecipeType.eJapanese:
                transform.position = new Vector3(position.x, 3.50f, position.z);
                break;
            case RecipeType.eMasalaDosa:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eBiriyani:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eButterChicken:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eFriedKadai:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eSnowCake:
                transform.position = new Vector3(position.x, 3.9f, position.z);
                break;
            case RecipeType.eIceCreamSandwich_snow:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eSnowManCupCake:
                transform.position = new Vector3(position.x, 4.00f, position.z);
                break;
            case RecipeType.eSnowManSushi:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eWafersWithDip_snow:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eJungleReciepe1:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eJungleReciepe2:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eJungleReciepe3:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eCheeseBread_brazil:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eSizzlingBrownie_lawa:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eGrilledLeafFriedFish_tribal:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eTribalCookie:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eTribalSalad:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eTribalTeepeeCupcakes:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eThailandRecipe:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eTurkeyBaklavaBorek:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eTurkeyManti:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eTurkeyPedi:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eRussiaCabbageRolls:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eRussiaHoneyCake:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eRussiaRedBeetrootSoup:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eEnglishBreakfast_ScothEggs:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eFishAndChips:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eFishMachboos:
                transform.position= new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eEshAsarya:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eShawarma:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eHamburger:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eMeatPie:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.ePavlova:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
            case RecipeType.eStuffedPepper:
                transform.position = new Vector3(position.x, 3.7f, position.z);
                break;
        }

    }

    /// <summary>
    /// Both values are truncated toward zero by the int casts. For example, val 12.7 and maxVal 20
    /// show "12" and "/20", while val 0.9 becomes 0 and blanks both labels.
    /// </summary>
    public void UpdateHitPointAnimationText(float val, float maxVal)
    {
        currentHitPointVal = (int)val;
        maxHitPointVal = (int)maxVal;
        if (currentHitPointVal <=0)
        {
            m_currentHitpointAnimText.text = string.Empty;
            m_maxHitpointAnimText.text = string.Empty;
        }
        else
        {
            m_currentHitpointAnimText.text = currentHitPointVal.ToString();
            m_maxHitpointAnimText.text = string.Format("/{0}",maxHitPointVal);
        }
    }

    /// <summary>
    /// Fades both hit point labels to alpha 1 or 0 over 0.25 s, acting only when the requested
    /// state differs from m_currentFadeStatus.
    /// </summary>
    public void FadeHitPointAnim(bool ShouldShow)
    {
        if (m_currentFadeStatus != ShouldShow)
        {

            // Stops an unfinished fade before starting the opposite one: the current label's fade
            // is found by its "fading" id and the max label's by its target. Killing with false
            // leaves alpha where it stopped, so the new fade starts from there.
            DOTween.Kill("fading",false);
            m_maxHitpointAnimText.DOKill();

            m_currentFadeStatus = ShouldShow;

            m_fadeVal = ShouldShow ? 1 : 0;

            m_currentHitpointAnimText.DOFade(m_fadeVal, 0.25f).SetId("fading");
            m_maxHitpointAnimText.DOFade(m_fadeVal, 0.25f);

            // While shown, the current label pulses toward scale 1.4 every 0.1 s without end
            // (loops -1, yoyo). On hide, that "scalling" tween is killed and the scale is reset to
            // one, because a killed tween leaves the scale mid-pulse.
            if (m_currentFadeStatus)
            {
                m_currentHitpointAnimText.transform.DOScale(new Vector3(1.40f, 1.40f, 1.40f), 0.10f).SetLoops(-1,LoopType.Yoyo).SetId("scalling");
            }
            else
            {
                DOTween.Kill("scalling",false);
                m_currentHitpointAnimText.transform.localScale = Vector3.one;
            }
        }
    }


    /// <summary>
    /// Stretches MiddleBar's x scale to updatedScale and moves EndCurve's local x to updatedScale *
    /// 2.3 / 10 - 1.15. For example, 5 gives 1.15 - 1.15 = 0; y and z are kept.
    /// </summary>
    public void updateGoalBar(float updatedScale)
    {
        Vector3 currentScale = MiddleBar.transform.localScale;
        MiddleBar.transform.localScale = new Vector3(updatedScale, currentScale.y, currentScale.z);
        currentScale = EndCurve.transform.localPosition;
        EndCurve.transform.localPosition = new Vector3(updatedScale * multiplyFactor / 10 - 1.15f, currentScale.y, currentScale.z);
    }

    /// <summary>
    /// The same mapping as updateGoalBar, applied to the alpha pieces, so the two sets can be sized
    /// independently.
    /// </summary>
    public void updateGoalBarAlpha(float updatedScale)
    {
        Vector3 currentScale = MiddleBarAlpha.transform.localScale;
        MiddleBarAlpha.transform.localScale = new Vector3(updatedScale, currentScale.y, currentScale.z);
        currentScale = EndCurveAlpha.transform.localPosition;
        EndCurveAlpha.transform.localPosition = new Vector3(updatedScale * multiplyFactor / 10 - 1.15f, currentScale.y, currentScale.z);
    }

    /// <summary>
    /// Builds the caption from the localized "combo" string, a space, the multiplier and "x", so a
    /// multiplier of 2 ends in " 2x". Indices 0 to 2 give that same text; any other index leaves it
    /// empty, which StartComboAnim treats as nothing to play.
    /// </summary>
    public void SetComboAnimData(int index, float multiplerCombo)
    {
        string alertComboText = RYLocalizationManager.SharedInstance().getLocalizedString("combo");
        // Reapplies the eTextEffect material each time the caption is set.
        RYLocalizationManager.SharedInstance().SetTextMat(ComboText, FontMatType.eTextEffect);
        switch (index)
        {
            case 0:
                ComboText.text = alertComboText + " " + multiplerCombo.ToString() + "x";
                break;
            case 1:
                ComboText.text = alertComboText + " " + multiplerCombo.ToString() + "x";
                break;
            case 2:
                ComboText.text = alertComboText + " " + multiplerCombo.ToString() + "x";
                break;
            default:
                ComboText.text = string.Empty;
                break;
        }
    }

    /// <summary>
    /// Runs one combo sequence, with all times counted from the call. From 0 to 0.3 s the bar
    /// pieces fade out while the caption shrinks from 3x and fades in; at about 0.3 s the particles
    /// turn on. From 1.0 to 1.4 s the caption fades out, and from 1.2 to 1.6 s the bar fades back
    /// in.
    /// </summary>
    public void StartComboAnim()
    {
        // Returns early when there is no caption or a run is still in progress, so only one
        // sequence plays at a time.
        if (string.IsNullOrEmpty(ComboText.text) || isAlreadyRun)
            return;

        isAlreadyRun = true;

        float delay = 2f;
        float duration = 0.3f;

        BcakBar.DOFade(0.0f, duration).SetEase(Ease.OutExpo);
        StartCurve.DOFade(0.0f, duration).SetEase(Ease.OutExpo);
        StartBarAlpha.DOFade(0.0f, duration).SetEase(Ease.OutExpo);

        MiddleBar.DOFade(0.0f, duration).SetEase(Ease.OutExpo);
        EndCurve.DOFade(0.0f, duration).SetEase(Ease.OutExpo);
        MiddleBarAlpha.DOFade(0.0f, duration).SetEase(Ease.OutExpo);
        EndCurveAlpha.DOFade(0.0f, duration).SetEase(Ease.OutExpo);

        Color orignalColor = ComboText.color;
        // Alpha is set to 0 so the fade-in starts from invisible.
        ComboText.color = new Color(orignalColor.r, orignalColor.g, orignalColor.b, 0);

        // Captured before the 3x scale is applied, so the caption shrinks back to the scale
        // SetGoalBarScale gave it.
        Vector3 orignalScale = ComboText.transform.localScale;
        ComboText.transform.localScale = new Vector3(3f, 3f, 3f);
        ComboText.gameObject.SetActive(true);
        // Clears tweens that target ComboText before the new fades are added.
        ComboText.DOKill();
        ComboText.transform.DOScale(orignalScale, 0.3f).SetEase(Ease.OutExpo);
        ComboText.DOFade(1.0f, 0.3f).SetEase(Ease.OutExpo).OnComplete(startParticals);


        delay = 1.0f;
        duration = 0.4f;
        // Starts after the 0.3 s fade-in has ended, so the two caption fades do not overlap.
        ComboText.DOFade(0.0f, duration).SetDelay(delay);

        delay = 1.2f;
        duration = 0.4f;
        BcakBar.DOFade(1.0f, duration).SetDelay(delay);
        StartCurve.DOFade(1.0f, duration).SetDelay(delay);
        StartBarAlpha.DOFade(1.0f, duration).SetDelay(delay);

        MiddleBar.DOFade(1.0f, duration).SetDelay(delay);
        EndCurve.DOFade(1.0f, duration).SetDelay(delay);
        MiddleBarAlpha.DOFade(1.0f, duration).SetDelay(delay);
        // Only this tween ends the sequence. It finishes last, at 1.6 s, after the caption
        // fade-out ends at 1.4 s.
        EndCurveAlpha.DOFade(1.0f, duration).SetDelay(delay).OnComplete(CompleateTextEffect);
    }

    /// <summary>
    /// Ends the combo sequence: hides the caption and particles, and clears isAlreadyRun so
    /// StartComboAnim can run again.
    /// </summary>
    private void CompleateTextEffect()
    {
        ComboText.gameObject.SetActive(false);

        m_ParticalObjLeft.SetActive(false);
        m_ParticalObjRight.SetActive(false);
        isAlreadyRun = false;
    }

    /// <summary>
    /// OnComplete callback of the caption fade-in.
    /// </summary>
    void startParticals()
    {
        m_ParticalObjLeft.SetActive(true);
        m_ParticalObjRight.SetActive(true);
    }

    void DestroyParticals()
    {
        Destroy(m_ParticalObjLeft);
        Destroy(m_ParticalObjRight);
    }
}
