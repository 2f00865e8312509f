/*
 * Runs a chef's upgrade screen. It shows the chef, the evolve-level portraits, the progress bar,
 * the stat texts and the star cost, then plays a chain of tweens when the player spends stars on
 * an upgrade. InitializeScreen resets and refills every panel from the user-config and chef-detail
 * managers, and CenterImageAnimated fades the panels in and grows the vine frame.
 * OnClickUpgradeButtonClick either opens the star shop or deducts stars and starts
 * AnimateUpgradeMeter, whose delayed Invoke reaches OnProgressBarAnimationComplete. That method
 * picks a major path (evolve level rises: panels slide out, chef re-skins, AnimateText, everything
 * returns) or a minor path (cards flip, stats fly into place). mUpgradeAnimationRunning and
 * mInitialScreenEntryAnimation, together with two flags on the description screen's info UI, gate
 * every button through IsAnimationRunning.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;
using Almevia;
using Spine;

/// <summary>
/// Scene component owned by mChefDescScreen. Callers run InitializeScreen first, because that
/// stores the chef id and ingredient type that every other method reads back from the managers.
/// </summary>
public class RYChefUpgradeUI : MonoBehaviour
{
    #region Serilization
    /// <summary>
    /// Only the Image components of this panel and mScorePanelSmall are toggled. The big one is
    /// enabled when the power text is non-empty, and the small one when it is empty.
    /// </summary>
    [SerializeField]
    private GameObject mScorePanelBig = null;
    [SerializeField]
    private GameObject mScorePanelSmall = null;
    /// <summary>
    /// Played and stopped as one group by startVineSurroundingParticles and
    /// stopVineSurroundingParticles.
    /// </summary>
    [SerializeField]
    private ParticleSystem[] mVineSurroundingParticles = null;
    [SerializeField]
    private Image mBackgroundImage = null;
    [SerializeField]
    private Image mShadow = null;
    [SerializeField]
    private ParticleSystem mPartyParticles = null;
    [SerializeField]
    private ParticleSystem mConfettiParticles = null;
    /// <summary>
    /// Parent description screen. It supplies chef positions, the info UI, the entry-source flags
    /// and the callbacks for promotion and tutorials.
    /// </summary>
    [SerializeField]
    public RYChefDescriptionScreen mChefDescScreen = null;
    /// <summary>
    /// World positions copied from mInitialPos in Start. MovePanelIn and AnimateText tween back to
    /// these fixed vectors, because the live transforms have moved by then.
    /// </summary>
    private InitialVectorPositions mInitialVectorPos;
    [SerializeField]
    private RestUIHolder mPanelHolder = null;
    [SerializeField]
    private CardBase[] mSkillCardBase = null;
    [SerializeField]
    private EvolveLevel[] mChefEvolveLevels = null;
    [SerializeField]
    private ColorBgs mPanelBgs = null;
    [SerializeField]
    private Slider mFillignBar = null;
    [SerializeField]
    private Sprite mFullHandle = null;
    [SerializeField]
    private Sprite mMediateHandle = null;
    [SerializeField]
    private Image mHandleImage = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI mCookingSpeedText = null;
    [SerializeField]
    private TMPro.TextMeshProUGUI mPowerText = null;
    [SerializeField]
    private RYChefUI mBoosterSpine = null;
    [SerializeField]
    private RYChefUI[] mBaseChefSpines = null;
    [SerializeField]
    private Image[] mBaseChefSpinesGlows = null;
    [SerializeField]
    private RYBoxSpineUI mBoxSpine = null;
    [SerializeField]
    private TextAnims mTextAnimObjects = null;
    [SerializeField]
    private Transform[] mCardPositions = null;
    [SerializeField]
    private SkillCardScriptableData mSkillCardData = null;
    [SerializeField]
    private Material mGhostMaterial = null;
    [SerializeField]
    private Material mGhostWhiteMaterial = null;
    [SerializeField]
    private Material mNormalMaterial = null;
    [SerializeField]
    private Material mUpgradeButtonGrayMaterial = null;
    [SerializeField]
    private CenterObjects mCenterObjects = default(CenterObjects);
    [SerializeField]
    private MinorObjects mMinorUpgradeObjects = default(MinorObjects);
    [SerializeField]
    private UIButtons mButtons = default(UIButtons);
    [SerializeField]
    private InitialPositions mInitialPos = default(InitialPositions);
    [SerializeField]
    private RYFullUpgradeChef mFullUpgradeUI = default(RYFullUpgradeChef);
    [SerializeField]
    private TextObjects mTextObjects = default(TextObjects);
    [SerializeField]
    private StarBase mStarBase = default(StarBase);
    [SerializeField]
    private GameObject m_chefObject = default(GameObject);
    #endregion
    #region Public Variables
    private IngredientsType mIngredientType;
    public IngredientsType CURRENT_INGREDIENT
    {
        get { return mIngredientType; }
    }
    /// <summary>
    /// Stays -1 until InitializeScreen assigns a chef. Every manager lookup casts it to ChefType.
    /// </summary>
    private int mChefId = -1;
    public int CURRENT_CHEF
    {
        get { return mChefId; }
    }
    /// <summary>
    /// Stored by CenterImageAnimated and read by OnInfoButtonClicked to skip the hand-off animation
    /// and the busy check.
    /// </summary>
    private bool isByPass = false;
    private bool m_animateBackground = false;
    /// <summary>
    /// eNone at rest (set by ResetScreenElements). OnProgressBarAnimationComplete sets it to eMajor
    /// or eMinor, and it stays set until the next reset, which also turns UpdatePowerValues into a
    /// no-op for that time.
    /// </summary>
    private UpgradeType mUpgradeType = UpgradeType.eNone;
    /// <summary>
    /// Set true when stars are spent. Cleared by FlipCardsFrom90 on the minor path, or by
    /// OnVineGrowComplete when mUpgradeType is eMajor.
    /// </summary>
    public bool mUpgradeAnimationRunning = false;
    public bool mInitialScreenEntryAnimation = false;
    /// <summary>
    /// Set by UpdateCards when the player's level reaches the upgrade's unlock level. FadeStarBase
    /// reads it to decide whether the star image may show.
    /// </summary>
    private bool mCanUpgrade = false;
    /// <summary>
    /// Scale the vine gets once the masking background finishes growing. ResetScreenElements parks
    /// it at zero.
    /// </summary>
    private Vector3 mVineScale = new Vector3(0.87f, 0.9f, 1f);
    /// <summary>
    /// Set when a tap lacked stars and the star shop was opened, so OnPopUpClosed knows to re-show
    /// the star image it hid.
    /// </summary>
    private bool m_fromIAPScreen = false;
    #endregion


    /// <summary>
    /// Holds the last spawned burst (AnimateChefForMinorUpgrade) so a repeated upgrade or
    /// KillAllTweens destroys it instead of stacking copies. mRingObject does the same for the ring
    /// effect.
    /// </summary>
    private GameObject mBurstObject1 = null;
    private GameObject mRingObject = null;

    #region Inspector Methods
    /// <summary>
    /// Copies positions once, before any panel has been tweened away, so later animations have
    /// stable targets even after MovePanelsOut shifts the panels.
    /// </summary>
    void Start()
    {
        mInitialVectorPos = new InitialVectorPositions();
        mInitialVectorPos.mBoxPanelPos = mInitialPos.mBoxPanelPos.position;
        mInitialVectorPos.mCardBasePos= mInitialPos.mCardBasePos.position;
        mInitialVectorPos.mHeaderPos = mInitialPos.mHeaderPos.position;
        mInitialVectorPos.mInfoPos = mInitialPos.mInfoPos.position;
        mInitialVectorPos.mPowerPos = mInitialPos.mPowerPos.position;
        mInitialVectorPos.mAnimTextPos = mInitialPos.mAnimTextPos.position;
        mInitialVectorPos.mBoosterTextAnimPos = mInitialPos.mBoosterTextAnimPos.position;
    }
    #endregion

    #region Public Methods
    /// <summary>
    /// Order matters. mChefId and mIngredientType are set first because each step reads them.
    /// ResetScreenElements sets mUpgradeType to eNone, which UpdatePowerValues needs before it will
    /// fill the texts. With isBypass the GameObject's active state is left unchanged.
    /// </summary>
    public void InitializeScreen(int inChefId, IngredientsType inIngType , bool isBypass = false)
    {
        mCanUpgrade = false;
        // Back button is enabled unless the screen was opened from the auto-upgrade flow.
        if(!mChefDescScreen.FROM_AUTO_UPGRADE)
        {
            mChefDescScreen.UpdateBackButtonState(true);
        }
        mUpgradeAnimationRunning = false;
        mChefId = inChefId;
        mIngredientType = inIngType;
        UpdateStrings();
        ResetScreenElements();
        UpdateReleventChefs(false);
        UpdateColorS();
        UpdatePowerValues();
        UpdateCards();
        UpdateUpgradeBar();
        if(!isBypass)
        {
            gameObject.SetActive(true);
        }
        // Devices matched by RYUtilities.IsDeviceIPhoneX get a fixed local offset for the chef
        // group.
        if(RYUtilities.IsDeviceIPhoneX())
        {
            m_chefObject.transform.localPosition = new Vector3(-25f, -250f, 0f);
        }
    }
    private void UpdateStrings()
    {
        mTextObjects.mStarRequired.text = RYLocalizationManager.SharedInstance().getLocalizedString("stars_required_for_upgrade");
    }
    /// <summary>
    /// Puts every animated element into its pre-entry state: panels at alpha 0 or scale 0, glows
    /// and mask hidden, vine at zero scale, center chef hidden at its start position.
    /// CenterImageAnimated and AnimateRestUI can then bring them in. The upgrade button stays
    /// disabled until UpdateCards decides otherwise.
    /// </summary>
    private void ResetScreenElements()
    {
        mButtons.mUpgradeButton.interactable = false;
        mUpgradeType = UpgradeType.eNone;
        mPanelHolder.mCardBasePanel.transform.position = mInitialPos.mCardBasePos.position;
        mPanelHolder.mPowerPanel.transform.position = mInitialPos.mPowerPos.position;
        mPanelHolder.mInfo.transform.position = mInitialPos.mInfoPos.position;
        mPanelHolder.mHeader.transform.position = mInitialPos.mHeaderPos.position;
        mCenterObjects.mVine.gameObject.SetActive(true);
        mCenterObjects.mVine.transform.localScale = Vector3.zero;
        stopVineSurroundingParticles();
        mFullUpgradeUI.mChefHolderCanvas.alpha = 0;
        mMinorUpgradeObjects.mChefUpgarde.alpha = 0;
        mPanelHolder.mPowerPanel.alpha = 0;
        mPanelHolder.mInfo.alpha = 0;
        mPanelHolder.mBottom.alpha = 0;
        mPanelHolder.mTextAnimBg.alpha = 0;
        mPanelHolder.mFullUpgrade.alpha = 0;
        mPanelHolder.mCardBasePanel.alpha = 0;
        mStarBase.mStarImage.color = new Color(1, 1, 1, 0);
        mPanelHolder.mUpgradeMeterPanel.alpha = 0;
        mMinorUpgradeObjects.mMainPanel.alpha = 0;
        mPanelHolder.mFullUpgrade.transform.localScale = Vector3.zero;
        mPanelHolder.mChefLine.transform.localScale = Vector3.zero;
        mPanelHolder.mGlowList.transform.localScale = Vector3.zero;
        mPanelHolder.mBackGroundBg.gameObject.SetActive(false);
        mPanelHolder.mChefLine.gameObject.SetActive(true);
        mCenterObjects.mBGGlow.transform.localScale = new Vector3(1.03f, 1f, 1f);
        mCenterObjects.mBGGlow1.transform.localScale = new Vector3(1f, 1.03f, 1f);
        mPanelHolder.mGlowList.gameObject.SetActive(true);
        mCenterObjects.mBGGlow.gameObject.SetActive(false);
        mCenterObjects.mBGGlow1.gameObject.SetActive(false);
        mCenterObjects.mVine.gameObject.SetActive(true);
        mCenterObjects.mVine.transform.localScale = Vector3.zero;
        stopVineSurroundingParticles();
        mCenterObjects.mBGImage.gameObject.SetActive(true);
        mCenterObjects.mCenterChef.gameObject.SetActive(false);
        // 0.75 is the resting scale for a chef below level 5. AnimateCenterChefToUp returns to the
        // same value after a major upgrade.
        mCenterObjects.mCenterChef.transform.localScale = new Vector3(0.75f,0.75f,0.75f);
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        mCenterObjects.mMaskingBG.transform.localScale = Vector3.zero;
        // Needs mChefId already assigned, because the position is looked up per chef.
        mCenterObjects.mCenterChef.transform.position = mChefDescScreen.GetChefPossition(false, mChefId);
    }

    /// <summary>
    /// Hides this screen's own center art and hands the view to mFullUpgradeUI. fromFullAnim keeps
    /// the center chef visible, as when MovePanelIn replays the entry after a major upgrade.
    /// </summary>
    private void OnChefFullUpgrade(bool fromFullAnim = false)
    {
        mCenterObjects.mBGGlow.gameObject.SetActive(false);
        mCenterObjects.mBGGlow1.gameObject.SetActive(false);
        mCenterObjects.mBGImage.gameObject.SetActive(false);
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        mPanelHolder.mGlowList.gameObject.SetActive(false);
        mCenterObjects.mVine.gameObject.SetActive(false);
        if (!fromFullAnim)
        {
            mCenterObjects.mCenterChef.gameObject.SetActive(false);
        }
        mStarBase.mStarImage.gameObject.SetActive(false);
        mPanelHolder.mCardBasePanel.gameObject.SetActive(false);
        mPanelHolder.mChefLine.gameObject.SetActive(false);
        mFullUpgradeUI.InitializeScreen(mChefId, mIngredientType, false);
        mPanelHolder.mFullUpgrade.alpha = 1;
        mFullUpgradeUI.CenterFullImageAnimated(false);
    }

    /// <summary>
    /// Level 5 and up switches to the full-upgrade view. Below that, unless bypassing, the mask
    /// spins once and scales in after 0.7 s, and on completion starts the endless glow spins and
    /// grows the vine. AnimateRestUI runs on every path, so the panels fade in either way.
    /// </summary>
    public void CenterImageAnimated(bool isByPassToInfoScreen = false, bool fromFull = false)
    {
        isByPass = isByPassToInfoScreen;
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        if(currentChefEvolveLevel >= 5)
        {
            OnChefFullUpgrade(fromFull);
        }
        else if(!isByPassToInfoScreen)
        {
            mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_frame", false);
            mCenterObjects.mMaskingBG.gameObject.SetActive(true);
            // Existing tweens are killed and the scale is zeroed first, so a second call restarts
            // the spin and scale cleanly instead of stacking on a half-finished one.
            mCenterObjects.mMaskingBG.transform.DOKill();
            mCenterObjects.mMaskingBG.transform.localScale = Vector3.zero;
            mCenterObjects.mMaskingBG.transform.DORotate(new Vector3(0, 0, -360f), 0.5f, RotateMode.Fast).SetRelative().SetDelay(0.7f).SetId(9991);
            mCenterObjects.mMaskingBG.transform.DOScale(Vector3.one, 0.5f).SetDelay(0.7f).SetEase(Ease.OutCirc).OnStart(()=> { RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_leaves_animation); }).OnComplete(() =>
            {
                mCenterObjects.mBGGlow.transform.DOKill();
                mCenterObjects.mBGGlow1.transform.DOKill();
                mCenterObjects.mBGGlow.gameObject.SetActive(true);
                mCenterObjects.mBGGlow1.gameObject.SetActive(true);
                // SetLoops(-1, Incremental) with a relative -360 keeps adding full turns forever.
                // The two glows are offset by the 1 s delay on the second.
                mCenterObjects.mBGGlow1.transform.DORotate(new Vector3(0, 0, -360f), 5, RotateMode.Fast).SetRelative().SetDelay(1).SetLoops(-1, LoopType.Incremental);
                mCenterObjects.mBGGlow.transform.DORotate(new Vector3(0, 0, -360), 5, RotateMode.Fast).SetRelative().SetLoops(-1, LoopType.Incremental);
                mCenterObjects.mVine.gameObject.SetActive(true);
                mCenterObjects.mVine.transform.localScale = mVineScale;
                PlayVine();
            });
        }
        AnimateRestUI();
    }
    public RYChefUI GetChefForTut()
    {
        return mCenterObjects.mCenterChef;
    }

    public Button GetUpgradeButton()
    {
        return mButtons.mUpgradeButton;
    }
    
    public Button GetChefBoxButton()
    {
        return mButtons.mChefBoxButton;
    }
    #endregion
    #region Button Methods
    /// <summary>
    /// Taps are ignored while any entry or upgrade animation runs.
    /// </summary>
    public void OnClickChefBoxButton()
    {
        if (IsAnimationRunning() || mInitialScreenEntryAnimation)
            return;

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        stopVineSurroundingParticles();
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
    }
    #endregion
    #region Private Methods
    /// <summary>
    /// Removing the handler before adding it leaves exactly one subscription, even if the vine is
    /// replayed several times. Nothing happens when the skeleton has no AnimationState yet.
    /// </summary>
    void PlayVine()
    {
       
        if (mCenterObjects.mVine.AnimationState != null)
        {
            mCenterObjects.mVine.AnimationState.Complete -= OnVineGrowComplete;
            mCenterObjects.mVine.AnimationState.Complete += OnVineGrowComplete;
            mCenterObjects.mVine.AnimationState.ClearTracks();
            mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_grow", false);
            startVineSurroundingParticles();
        }
    }
    /// <summary>
    /// Switches to the looping idle and detaches itself, so completions of the idle loop do not
    /// re-enter. On the major path this is the last step of the sequence started by MovePanelIn, so
    /// it ends the upgrade lock and triggers the post-promote tutorial.
    /// </summary>
    void OnVineGrowComplete(TrackEntry inEntry)
    {
        mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_idle", true);
        mCenterObjects.mVine.AnimationState.Complete -= OnVineGrowComplete;
        if (mUpgradeType == UpgradeType.eMajor)
        {
            mUpgradeAnimationRunning = false;
            mChefDescScreen.TutorialAfterPromoteAnimation();
        }
        mInitialScreenEntryAnimation = false;
        mChefDescScreen.mChefInfoUI.mInitialInfoScreenBackAnimation = false;
        mChefDescScreen.TutorialAfterUpgradeScreenAnimation();
    }

    /// <summary>
    /// At level 5 and up the full-upgrade view's chef is enabled instead of this screen's. With
    /// isBypass the info screen opens right away through OnInfoButtonClicked.
    /// </summary>
    public void EnableCenterChef(bool isBypass = false)
    {
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        if (currentChefEvolveLevel >= 5)
        {
            mFullUpgradeUI.EnableCenterChef(false);
        }
        else
        {
            mCenterObjects.mCenterChef.gameObject.SetActive(true);
        }

        if (isBypass)
        {
            OnInfoButtonClicked();
        }
    }

    private List<Cards> GetCardsForBase()
    {
        List<Cards> cardsArray = new List<Cards>();
        List<int> nextUpgradeLevels;
        nextUpgradeLevels = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        return cardsArray;
    }
    /// <summary>
    /// Runs when an empty timer tween ends (4 s on the minor path, 3 s on the major path). At level
    /// 5 and up the chef moves to the full-upgrade view, otherwise it goes back to idle. It also
    /// resumes the music that AnimateCenterChefToDown paused.
    /// </summary>
    void OnDanceOfChefComplete()
    {
        int currentChefEvolveLevel;
        currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        if (currentChefEvolveLevel >= 5)
        {
            mCenterObjects.mCenterChef.gameObject.SetActive(false);
            mFullUpgradeUI.EnableCenterChef(false);
        }
        else
        {
            mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1, null, true);
        }
        RYSoundManager.SharedInstance().ResumeBGMusic();
    }

    /// <summary>
    /// Called when the star shop or another popup closes. The star balance may have changed, so the
    /// card and cost texts are rebuilt, and the star image that OnClickUpgradeButtonClick hid is
    /// restored if the shop was opened from here.
    /// </summary>
    public void OnPopUpClosed()
    {
        if (m_fromIAPScreen)
        {
            mStarBase.mStarImage.gameObject.SetActive(true);
        }
        UpdateCards();
        startVineSurroundingParticles();
    }
    /// <summary>
    /// Rebuilds the cost and unlock area from the current star balance, the chef's next upgrade
    /// step and the player's level progress. It then sets mCanUpgrade and the upgrade button state
    /// to match.
    /// </summary>
    public void UpdateCards()
    {
        // The refresh is skipped while the description screen is inactive. Any exception from the
        // check is swallowed and the refresh continues.
        try
        {
            if (!mChefDescScreen.gameObject.activeSelf)
            {
                return;
            }
        }
        catch
        {
            //Ignore
        }
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        // At level 5 and up the full-upgrade panel replaces the card base and the star image is
        // hidden.
        if(currentChefEvolveLevel >= 5 )
        {
            mPanelHolder.mFullUpgrade.gameObject.SetActive(true);
            mPanelHolder.mCardBasePanel.gameObject.SetActive(false);
            mStarBase.mStarImage.gameObject.SetActive(false);
        }
        else
        {
            mPanelHolder.mFullUpgrade.gameObject.SetActive(false);
            mPanelHolder.mCardBasePanel.gameObject.SetActive(true);
        }

        List<Cards> enabledCard = GetCardsForBase();
        mSkillCardBase[0].mTargetObject.gameObject.SetActive(false);
        mSkillCardBase[1].mTargetObject.gameObject.SetActive(false);
        mSkillCardBase[2].mTargetObject.gameObject.SetActive(false);

        long currentStarCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
        List<int> nextUpgradeLevels;
        // Element 0 is read as the next evolve level and element 1 as the next upgrade level
        // within it. The star cost comes from the chef-detail table at that step.
        nextUpgradeLevels = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int nextUpgradeLevel = nextUpgradeLevels[1];
        int currentChefEvolveLevel1 = nextUpgradeLevels[0];
        int totalStarsReqInCaseOfUpgradePossible = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefCurrencyValue, nextUpgradeLevel, currentChefEvolveLevel1));
        // Counts below 100 are zero-padded to three digits: 7 becomes "007", 45 becomes "045", and
        // 250 stays "250".
        string userStarCount = currentStarCount >= 100 ? currentStarCount.ToString() : currentStarCount.ToString("000");
        string targetStarCount = totalStarsReqInCaseOfUpgradePossible >= 100 ? totalStarsReqInCaseOfUpgradePossible.ToString() : totalStarsReqInCaseOfUpgradePossible.ToString("000");
        string starString = string.Empty;
        // Both localized formats take the user count first and the required count second. Red is
        // used when the balance is short (for example 40 of 50), green when it covers the cost (50
        // of 50 or more).
        if(currentStarCount < totalStarsReqInCaseOfUpgradePossible)
        {
            starString = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("color_red_upgrade_star_count"), userStarCount, targetStarCount);
        }
        else
        {
            starString = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("color_green_upgrade_star_count"), userStarCount, targetStarCount);
        }
        mStarBase.mRightSkillCount.text = starString;
        mStarBase.mLeftSkillCount.color = Color.white;
        mStarBase.mRightSkillCount.color = Color.white;
        mTextObjects.mStarRequired.gameObject.SetActive(false);
        mStarBase.mLeftSkillCount.gameObject.SetActive(false);
        mStarBase.mRightSkillCount.gameObject.SetActive(false);
        mStarBase.mTickImg.gameObject.SetActive(false);
        // LevelProgress.Count + 1 is compared with the unlock level. For example, 11 progress
        // entries give 12, so an unlock level of 15 keeps the upgrade locked and shows
        // "chef_next_upgrade_available" with 15.
        int currentPassedLevelCount = RYUserConfigManager.SharedInstance().LevelProgress.Count + 1;
        int levelCountAvailableForUpgrade = RYChefDetailManager.SharedInstance().GetChefUpgradeAvailableLevel(mChefId, nextUpgradeLevel, currentChefEvolveLevel1);
        mCanUpgrade = false;
        if(currentPassedLevelCount >= levelCountAvailableForUpgrade)
        {
            mTextObjects.mStarRequired.gameObject.SetActive(true);
            mTextObjects.mLevelPassDesc.gameObject.SetActive(false);
            mStarBase.mTargetObject.gameObject.SetActive(true);
            mCanUpgrade = true;
        }
        else
        {
            mTextObjects.mLevelPassDesc.gameObject.SetActive(true);
            mTextObjects.mStarRequired.gameObject.SetActive(false);
            mTextObjects.mLevelPassDesc.text = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("chef_next_upgrade_available"),levelCountAvailableForUpgrade.ToString());
            mCanUpgrade = false;
            // Disabling the button here also starts the description screen's auto-close when it
            // was opened from in-game team selection (see SetUpgradButtonState).
            SetUpgradButtonState(false);
        }
        if(mCanUpgrade)
        {
            mTextObjects.mStarRequired.gameObject.SetActive(true);
            mStarBase.mStarEffectParticle.gameObject.SetActive(true);
            mStarBase.mLeftSkillCount.gameObject.SetActive(true);
            mStarBase.mRightSkillCount.gameObject.SetActive(true);
            // The button is enabled in both branches. When stars are short, only the message and
            // counter colour differ, and a tap opens the star shop instead of upgrading.
            if (currentStarCount >= totalStarsReqInCaseOfUpgradePossible)
            {
                mTextObjects.mStarRequired.text = RYLocalizationManager.SharedInstance().getLocalizedString("you_have_enough_stars_to_upgrade");
                mStarBase.mLeftSkillCount.gameObject.SetActive(true);
                mStarBase.mRightSkillCount.gameObject.SetActive(true);
                mStarBase.mLeftSkillCount.color = Color.green;
                SetUpgradButtonState(true);
                mStarBase.mStarEffectParticle.Play();
            }
            else
            {
                mTextObjects.mStarRequired.text = RYLocalizationManager.SharedInstance().getLocalizedString("you_dont_have_enough_stars_to_upgrade");
                mStarBase.mLeftSkillCount.gameObject.SetActive(true);
                mStarBase.mRightSkillCount.gameObject.SetActive(true);
                mStarBase.mLeftSkillCount.color = Color.red;
                SetUpgradButtonState(true);
                mStarBase.mStarEffectParticle.Play();
            }
        }
    }
    private void UpdateFillerValue(float fillerValue)
    {
        mFillignBar.value = fillerValue;
    }
    /// <summary>
    /// Portrait i shows evolve look i + 1. Levels up to the current one use the normal material,
    /// and only the current one glows, with an alpha chosen by ingredient. Higher levels are
    /// ghosted. At level 3, entries 0 to 2 are normal with the glow on entry 2, and entries 3 and
    /// up are ghosts.
    /// </summary>
    private void UpdateReleventChefs(bool fromUpgradeAnim)
    {
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        mCenterObjects.mCenterChef.AssignChefProperties(mChefId);
        // During the upgrade animation the center chef is left alone so its booster or dance
        // animation is not cut off by idle.
        if(!fromUpgradeAnim)
        {
            mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true, 1, null, true);
        }
        for(int i =0;i<mBaseChefSpines.Length;i++)
        {
            RYChefUI inChef = mBaseChefSpines[i];
            inChef.AssignChefProperties(mChefId);

            inChef.ChangeChefLook(i+1,0);

            if (i + 1 <= currentChefEvolveLevel)
            {
                MakeChefNormal(inChef);

                if ((i + 1) == currentChefEvolveLevel)
                {
                    mBaseChefSpinesGlows[i].gameObject.SetActive(true);
                    Color col = mBaseChefSpinesGlows[i].color;
                    col.a = alphaForGlow(mIngredientType);
                    mBaseChefSpinesGlows[i].color = col;
                }
                else
                {
                    mBaseChefSpinesGlows[i].gameObject.SetActive(false);
                }
            }
            else
            {
                MakeChefHidden(inChef);
                mBaseChefSpinesGlows[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Ingredient types without a case keep the default alpha of 1.
    /// </summary>
    private float alphaForGlow(IngredientsType type)
    {
        float alpha = 1.0f;
        switch (type)
        {
            case IngredientsType.eFruits:   alpha = 0.6156863f;  break;
            case IngredientsType.eMeat:     alpha = 0.68235296f;  break;
            case IngredientsType.eVeggies:  alpha = 1.0f;    break;
            case IngredientsType.eSpices:   alpha = 0.56078434f;  break;
            case IngredientsType.eMilkProducts: alpha = 1.0f; break;
        }

        return alpha;
    }
    /// <summary>
    /// Only acts while mUpgradeType is eNone. During an upgrade the texts are instead written by
    /// AnimateText, AnimateMinorAnim and IncreasingCookingSpeed.
    /// </summary>
    private void UpdatePowerValues()
    {
        if (mUpgradeType == UpgradeType.eNone)
        {
            int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
            int currentChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
            // Convert.ToInt16 throws OverflowException if the table value falls outside -32768 to
            // 32767.
            int hitpoints = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, currentChefUpgradeLevel, currentChefEvolveLevel));
            mCookingSpeedText.text = hitpoints.ToString();

            mBoosterSpine.AssignIngredientProperties(mIngredientType, (ChefType)mChefId);
            string animName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, mIngredientType, mCenterObjects.mCenterChef.CHEF_BOOSTER);
            mBoosterSpine.PlayIngredientAnimation(animName, true, 1, null, true, true);
            // Turning the object off and on re-runs its OnDisable and OnEnable after the new
            // animation is assigned.
            mBoosterSpine.gameObject.SetActive(false);
            mBoosterSpine.gameObject.SetActive(true);

            // BOOSTER_RANGE is turned into a zero-based index clamped at 0: range 3 gives 2, and
            // range 1 or 0 both give 0.
            int chefRange = mCenterObjects.mCenterChef.BOOSTER_RANGE;
            chefRange = chefRange - 1;
            chefRange = (chefRange <= -1) ? 0 : chefRange;
            mPowerText.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mCenterObjects.mCenterChef.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, chefRange);

            // An empty strength string, meaning the booster has no strength display, switches to
            // the small score panel.
            if(mPowerText.text == string.Empty)
            {
                mScorePanelBig.GetComponent<Image>().enabled = false;
                mScorePanelSmall.GetComponent<Image>().enabled = true;
            }
            else
            {
                mScorePanelBig.GetComponent<Image>().enabled = true;
                mScorePanelSmall.GetComponent<Image>().enabled = false;
            }
           
        }
    }
    private void MakeChefNormal(RYChefUI inChef)
    {
        inChef.SpineCompo.material = mNormalMaterial;
    }
    /// <summary>
    /// The ghost material is tinted with the ingredient's skill-card name-holder colour.
    /// </summary>
    private void MakeChefHidden(RYChefUI inChef)
    {
        inChef.SpineCompo.material = mGhostMaterial;
        inChef.SpineCompo.material.color = RYColorDataManager.SharedInstance().GetSkillCardNameHolderColor(mIngredientType);
    }
    /// <summary>
    /// Sets the slider and handle from the current levels, then styles each evolve row. Rows up to
    /// the current level show their completion image, and within the current row the icons up to
    /// the current upgrade are opaque, with the current one enlarged to 1.3. At evolve 3, upgrade
    /// 1, icons 0 and 1 are opaque, icon 1 is enlarged, and later icons stay at 0.7 alpha.
    /// </summary>
    private void UpdateUpgradeBar()
    {
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int currentChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        float floatValue = GetFloatValueForFiller(currentChefEvolveLevel, currentChefUpgradeLevel);
        UpdateFillerValue(floatValue);
        if(currentChefEvolveLevel >= 5)
        {
            mHandleImage.sprite = mFullHandle;
        }
        else
        {
            mHandleImage.sprite = mMediateHandle;
        }
        for(int i=0;i< mChefEvolveLevels.Length;i++)
        {
            EvolveLevel inEvolveLevel = mChefEvolveLevels[i];
            // Fruits and spices use fixed RGB colours for the row, and other ingredients take the
            // card-panel colour from the colour manager.
            if (mIngredientType == IngredientsType.eFruits)
            {
                inEvolveLevel.mGameObject.color = new Color(195.0f / 255f, 75.0f / 255f, 59.0f / 255f);
            }
            else if (mIngredientType == IngredientsType.eSpices)
            {
                inEvolveLevel.mGameObject.color = new Color(156.0f / 255f, 97.0f / 255f, 45.0f / 255f);
            }
            else
            {
                inEvolveLevel.mGameObject.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
            }

            if (inEvolveLevel.mEvolveLevel <= currentChefEvolveLevel)
            {
                inEvolveLevel.mCompleteImage.gameObject.SetActive(true);
                UpgradeLevel[] inUpgradeLevels = inEvolveLevel.mUpgradeLevel;
                if (inUpgradeLevels != null)
                {
                    for (int j = 0; j < inUpgradeLevels.Length; j++)
                    {
                        UpgradeLevel inUpgradeLevel = inUpgradeLevels[j];

                        inUpgradeLevel.mBaseImage.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, ((int)mIngredientType), IngredientSet.eVegetable);
                        if (inEvolveLevel.mEvolveLevel == currentChefEvolveLevel)
                        {
                            if (inUpgradeLevel.mUpgradeLevel <= currentChefUpgradeLevel)
                            {
                                inUpgradeLevel.mBaseImage.color = new Color(1, 1, 1, 1.0f);
                                if (inUpgradeLevel.mUpgradeLevel == currentChefUpgradeLevel)
                                {
                                    inUpgradeLevel.mBaseImage.gameObject.transform.localScale = new Vector3(1.3f,1.3f,1.3f);
                                }
                                else
                                {
                                    inUpgradeLevel.mBaseImage.gameObject.transform.localScale = Vector3.one;
                                }
                            }
                            else
                            {
                                inUpgradeLevel.mBaseImage.color = new Color(1, 1, 1, 0.7f);
                                inUpgradeLevel.mBaseImage.gameObject.transform.localScale = Vector3.one;
                            }
                        }
                        else
                        {
                            inUpgradeLevel.mBaseImage.color = new Color(1, 1, 1, 1.0f);
                            inUpgradeLevel.mBaseImage.gameObject.transform.localScale = Vector3.one;
                        }
                    }
                }
            }
            else
            {
                inEvolveLevel.mCompleteImage.gameObject.SetActive(false);
                UpgradeLevel[] inUpgradeLevels = inEvolveLevel.mUpgradeLevel;
                if (inUpgradeLevels != null)
                {
                    for (int j = 0; j < inUpgradeLevels.Length; j++)
                    {
                        UpgradeLevel inUpgradeLevel = inUpgradeLevels[j];
                        inUpgradeLevel.mBaseImage.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, ((int)mIngredientType), IngredientSet.eVegetable);
                        inUpgradeLevel.mBaseImage.color = new Color(1, 1, 1, 0.7f);
                    }
                }

            }
        }
    }
    /// <summary>
    /// A 0 to 1 tween over 0.5 s calls UpdateAlpha on each step, fading the panels in together,
    /// while the star base fades on its own.
    /// </summary>
    private void AnimateRestUI()
    {
        DOTween.To(UpdateAlpha, 0, 1, 0.5f);
        FadeStarBase(1);
        mStarBase.mStarEffectParticle.gameObject.SetActive(true);
        mStarBase.mStarEffectParticle.Play();
    }
    /// <summary>
    /// Shared driver for fade-in (AnimateRestUI, 0 to 1) and fade-out (the Hide methods, 1 to 0).
    /// The evolve level is read on every step, so at level 5 and up only the full-upgrade panel
    /// scales, and below that the star, card, meter and chef-line elements follow the value.
    /// </summary>
    private void UpdateAlpha(float val)
    {
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        mPanelHolder.mPowerPanel.alpha = val;
        if (currentChefEvolveLevel >= 5)
        {
            mPanelHolder.mFullUpgrade.transform.localScale = new Vector3(val, val, val);
        }
        else 
        {
            mStarBase.mStarImage.color = new Color(1, 1, 1, val);
            mPanelHolder.mCardBasePanel.alpha = val;
            mPanelHolder.mUpgradeMeterPanel.alpha = val;
            mPanelHolder.mChefLine.transform.localScale = new Vector3(val, val, val);
        }
        mPanelHolder.mGlowList.transform.localScale= new Vector3(val, val, val);
        mPanelHolder.mInfo.alpha = val;
    }
    /// <summary>
    /// Slider position looked up by evolve and upgrade level. Evolve 1 ignores the upgrade level,
    /// for example evolve 4, upgrade 2 gives 0.869. Any pair without a case, such as evolve 2,
    /// upgrade 2 or evolve 6, falls through to 0.
    /// </summary>
    private float GetFloatValueForFiller(int evolve, int upgrade)
    {
        float val = 0;
        switch(evolve)
        {
            case 1:
            {
                val = 0.092f;
                break;
            }
            case 2:
            {
                if (upgrade == 0)
                {
                    val = 0.304f;
                }
                else if(upgrade == 1)
                {
                    val = 0.413f;
                }
                
                break;
            }
            case 3:
            {
                if (upgrade == 0)
                {
                    val = 0.522f;
                }
                else if (upgrade == 1)
                {
                    val = 0.620f;
                }
                break;
            }
            case 4:
            {
                if (upgrade == 0)
                {
                    val = 0.741f;
                }
                else if (upgrade == 1)
                {
                    val = 0.805f;
                }
                else if (upgrade == 2)
                {
                    val = 0.869f;
                }
                break;
            }
            case 5:
            {
                if (upgrade == 0)
                {
                    val = 0.985f;
                }
                break;
            }
        }

        return val;
    }
    /// <summary>
    /// Tweens a float from the old balance to the new one over 1 s, truncating to int on each step,
    /// and rewrites the green counter with the fixed requirement. For example, 120 to 70 counts
    /// down with "/50" shown throughout.
    /// </summary>
    private void AnimateStarDeduction(long from, long to,long req)
    {
        DOTween.To((val) => { string starString = string.Format(RYLocalizationManager.SharedInstance().getLocalizedString("color_green_upgrade_star_count"), ((int)val), req);
            mStarBase.mRightSkillCount.text = starString; }, (float)from, (float)to, 1);
    }

    /// <summary>
    /// Blocked while a tutorial is animating or any screen animation runs. Otherwise it compares
    /// the star balance with the cost of the chef's next step and either opens the star shop or
    /// spends the stars and starts the upgrade sequence.
    /// </summary>
    public void OnClickUpgradeButtonClick()
    {
        if(RYTutorialManager.SharedInstance().mTutorialAnimating)
        {
            return;
        }
        if (IsAnimationRunning() || mInitialScreenEntryAnimation)
            return;
        m_fromIAPScreen = false;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);

        List<int> nextUpgradeLevels;
        nextUpgradeLevels = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int nextUpgradeLevel = nextUpgradeLevels[1];
        int currentChefEvolveLevel = nextUpgradeLevels[0];

        long currentStarCount =  RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
        int targetStarsForUpgrade = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefCurrencyValue, nextUpgradeLevel, currentChefEvolveLevel));
        // With 49 stars against a cost of 50 the shop opens. The hidden star image and stopped
        // particles are restored by OnPopUpClosed when m_fromIAPScreen is set.
        if (currentStarCount < targetStarsForUpgrade)
        {
            m_fromIAPScreen = true;
            mStarBase.mStarImage.gameObject.SetActive(false);
            mStarBase.mStarEffectParticle.Stop();
            stopVineSurroundingParticles();
            // Tells the shop to return to the chef description screen when it closes.
            RYUserInterface.UserInterfaceCommunicationData inData = new RYUserInterface.UserInterfaceCommunicationData(UserInterfaceStates.ChefDescriptionScreen, AlertStatus.eNuetral, 1);
            RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.ShopStarUIScreen, inData);
        }
        else
        {
            long initialValue = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars);
            long targetValue = RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefCurrencyValue, nextUpgradeLevel, currentChefEvolveLevel);
            long finalStarCount = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eStars) - targetValue;
            // The balance is clamped at 0. Paying exactly the cost, 50 from 50, stores 0.
            RYUserConfigManager.SharedInstance().SetUserBalance(CurrencyType.eStars, finalStarCount <= 0 ? 0 : finalStarCount, true);
            // The analytics sink tag differs when the screen was opened from in-game team
            // selection.
            if(mChefDescScreen.FROM_TEAMSELECTION_INGAME)
            {
                RYAnalyticsEventManager.SharedInstance().StarsSinkByLevel(targetValue, "InGame_Chef_Upgrade_" + mChefId);
            }
            else
            {
                RYAnalyticsEventManager.SharedInstance().StarsSinkByLevel(targetValue, "Chef_Upgrade_" + mChefId);
            }
            UpdateCards();
            mChefDescScreen.OnPromoteClicked();
            AnimateStarDeduction(initialValue, finalStarCount, targetValue);
            AnimateStarDeduction(initialValue, finalStarCount, targetValue);
            RYAnalyticsEventManager.SharedInstance().ButtonTaps("ChefUgrade Button");
            // From here taps are locked until FlipCardsFrom90 (minor) or OnVineGrowComplete
            // (major) clears the flag.
            mUpgradeAnimationRunning = true;
            AnimateUpgradeMeter();
        }
    }
    /// <summary>
    /// Pushes the next step's levels into the center chef, then refreshes the portraits, bar and
    /// cards and runs the achievement, journal and analytics checks. Both callers (FlipCardsTo90
    /// and the major reveal in AnimateCenterChefToDown) run after mUpgradeType is set, so
    /// UpdatePowerValues returns without changes there.
    /// </summary>
    private void UpdateChefLevel()
    {
        List<int> nextUpgradeLevels;
        nextUpgradeLevels = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        mCenterObjects.mCenterChef.UpdateChefLevel(nextUpgradeLevels[0], nextUpgradeLevels[1]);
        UpdatePowerValues();
        // Only a major upgrade changes what the card area must show mid-animation. The minor path
        // refreshes cards itself in FlipCardsTo90's completion chain.
        if(mUpgradeType == UpgradeType.eMajor)
        {
            UpdateCards();
        }
        UpdateUpgradeBar();
        UpdateReleventChefs(true);
        RYAchievementManager.SharedInstance().AchievementCheckAfterChefUpgrade();
        if (RYConfigManager.SharedInstance().IsJournalEnabled())
        {
            RYJournalManager.SharedInstance().CheckNonLevelTask(JournalTaskType.eUpgradeChefs);
        }
        SendChefSinkDataToAnalytics();
    }
    #endregion
    /// <summary>
    /// Fades the upgrade UI down to the center chef before the info hand-off. UpdateAlpha is run
    /// from 1 to 0 and the glows, vine and mask are scaled to zero.
    /// </summary>
    void HideAllExceptCenterChef()
    {
        // The vine is reset to its static frame inside a try, and any exception from its animation
        // state is ignored so the hiding continues.
        try
        {
            mCenterObjects.mVine.AnimationState.ClearTracks();
            mCenterObjects.mVine.AnimationState.SetAnimation(0, "vine_frame", false);
        }
        catch (System.Exception)
        {
            //Ignore
        }
        mBoosterSpine.gameObject.SetActive(false);
        DOTween.To(UpdateAlpha, 1, 0, 0.5f);
        mCenterObjects.mBGGlow.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mBGGlow1.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mVine.transform.DOScale(Vector3.zero, 0.5f);
        stopVineSurroundingParticles();
        mCenterObjects.mMaskingBG.transform.DOScale(Vector3.zero, 0.5f);
        mCenterObjects.mMaskingBG.transform.DOScale(Vector3.zero, 0.5f);
        mStarBase.mStarEffectParticle.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same fade as HideAllExceptCenterChef, but the full-upgrade view hides its own center art.
    /// </summary>
    void HideAllExceptFullCenterChef()
    {
        mBoosterSpine.gameObject.SetActive(false);
        DOTween.To(UpdateAlpha, 1, 0, 0.5f);
        mFullUpgradeUI.HideAllExceptFullCenterChef();
        mStarBase.mStarEffectParticle.gameObject.SetActive(false);
    }

    #region Info Methods
    /// <summary>
    /// With a bypass, the animation flags are cleared first so the busy check below lets the call
    /// through. Otherwise the chef shrinks to 0.8 and moves to the info position over 1.5 s while
    /// playing its cooking animation. When that animation reports back, the info UI is initialized
    /// and takes over the chef, and this screen deactivates itself.
    /// </summary>
    public void OnInfoButtonClicked()
    {
        if(isByPass)
        {
            mUpgradeAnimationRunning = false;
            mInitialScreenEntryAnimation = false;
        }
        if (IsAnimationRunning() || mInitialScreenEntryAnimation)
            return;
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        RYAnalyticsEventManager.SharedInstance().ChefInfoClicked((ChefType)mChefId);
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        bool isFullUpgrade = (currentChefEvolveLevel >= 5) ? true : false;
        if (!isByPass)
        {
            // Setting this flag makes IsAnimationRunning return true until the info UI clears it,
            // which blocks this screen's buttons during the hand-off.
            mChefDescScreen.mChefInfoUI.mInitialInfoScreenEntryAnimation = true;
            if(!isFullUpgrade)
            {
                HideAllExceptCenterChef();
                mCenterObjects.mCenterChef.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.5f).SetEase(Ease.InExpo);
                mCenterObjects.mCenterChef.transform.DOMove(mChefDescScreen.GetChefPossition(true, mChefId), 1.5f).SetEase(Ease.InExpo).OnComplete(() =>
                {
                });
                mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1, 
                    (resp) =>
                    {
                        mChefDescScreen.mChefInfoUI.InitializeScreen(mChefId, mIngredientType,isByPass);
                        mCenterObjects.mCenterChef.gameObject.SetActive(false);
                        mChefDescScreen.mChefInfoUI.EnableCenterChef();
                        gameObject.SetActive(false);
                    }, true);
            }
            else
            {
                HideAllExceptFullCenterChef();
                mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOScale(new Vector3(0.8f, 0.8f, 0.8f), 1.5f).SetEase(Ease.InExpo);
                mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOMove(mChefDescScreen.GetChefPossition(true, mChefId), 1.5f).SetEase(Ease.InExpo).OnComplete(() =>
                {

                });
                mFullUpgradeUI.mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1,
                    (resp) =>
                    {
                        mChefDescScreen.mChefInfoUI.InitializeScreen(mChefId, mIngredientType, isByPass);
                        mCenterObjects.mCenterChef.gameObject.SetActive(false);
                        mChefDescScreen.mChefInfoUI.EnableCenterChef();
                        gameObject.SetActive(false);
                    }, true);
            }
        }
        else
        {
            // The bypass path skips all animation and leaves this screen's GameObject active.
            mChefDescScreen.mChefInfoUI.InitializeScreen(mChefId, mIngredientType, isByPass);
            mChefDescScreen.mChefInfoUI.EnableCenterChef();
        }
    }
    #endregion
    #region Upgrade Methods
    /// <summary>
    /// Paints the pattern, card panel and gradient backgrounds with the colour manager's values for
    /// the current ingredient.
    /// </summary>
    private void UpdateColorS()
    {
        mCenterObjects.mBGImage.color = RYColorDataManager.SharedInstance().GetChefUpgradePatternBgColor(mIngredientType);
        mPanelBgs.mCardBasePanel.color = RYColorDataManager.SharedInstance().GetChefScreenCardPanelColor(mIngredientType);
        mPanelBgs.mUpgradeUIGradientBg.color = RYColorDataManager.SharedInstance().GetChefScreenGradientColor(mIngredientType);
    }
    /// <summary>
    /// Starts the major reveal. Panels slide off by fixed world offsets from wherever they are
    /// (card base down 5, header up 2, info left 2, power right 2) over 3 s, the gradient
    /// stretches, the center art is cleared, and the chef drops.
    /// </summary>
    private void MovePanelsOut()
    {
        stopVineSurroundingParticles();
        mPanelHolder.mCardBasePanel.transform.DOMoveY(mPanelHolder.mCardBasePanel.transform.position.y - 5, 3).SetEase(Ease.OutExpo);
        mPanelHolder.mHeader.transform.DOMoveY(mPanelHolder.mHeader.transform.position.y + 2, 3).SetEase(Ease.OutExpo);
        mPanelHolder.mInfo.transform.DOMoveX(mPanelHolder.mInfo.transform.position.x - 2, 3).SetEase(Ease.OutExpo);
        mPanelHolder.mPowerPanel.transform.DOMoveX(mPanelHolder.mPowerPanel.transform.position.x + 2, 3).SetEase(Ease.OutExpo);
        mPanelHolder.mUpgradeMeterPanel.DOFade(0, 0.5f);

        mPanelHolder.mChefLine.transform.DOScale(Vector3.zero, 0.5f);
        mPanelHolder.mGlowList.transform.DOScale(Vector3.zero, 0.5f);
        mPanelBgs.mUpgradeUIGradientBg.transform.DOScaleY(1.5f, 1);
        mCenterObjects.mBGGlow.gameObject.SetActive(false);
        mCenterObjects.mBGGlow1.gameObject.SetActive(false);
        mCenterObjects.mVine.transform.localScale = Vector3.zero;
        stopVineSurroundingParticles();
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        mCenterObjects.mMaskingBG.gameObject.SetActive(false);
        AnimateCenterChefToDown();
    }
    /// <summary>
    /// Brings panels back to the positions saved in Start, not by reversing the offsets, then
    /// replays the entry animation with fromFull set. Below level 5 that replay ends in
    /// OnVineGrowComplete, which clears the upgrade lock for the major path.
    /// </summary>
    private void MovePanelIn()
    {
        mPanelHolder.mCardBasePanel.transform.DOMoveY(mInitialVectorPos.mCardBasePos.y, 2).SetEase(Ease.OutExpo);
        mPanelHolder.mHeader.transform.DOMoveY(mInitialVectorPos.mHeaderPos.y, 1.5f).SetEase(Ease.OutExpo);
        mPanelHolder.mInfo.transform.DOMoveX(mInitialVectorPos.mInfoPos.x, 1.5f).SetEase(Ease.OutExpo);
        mPanelHolder.mPowerPanel.transform.DOMoveX(mInitialVectorPos.mPowerPos.x, 1.5f).SetEase(Ease.OutExpo);
        mPanelBgs.mUpgradeUIGradientBg.transform.DOScaleY(1f, 1f);
        EnableCenterChef();
        CenterImageAnimated(false, true);
    }

    /// <summary>
    /// Minor-path sequence. It flips the skill cards, flies the new stats in from the upgrade icon,
    /// spawns a burst (destroying any previous one) and dances the chef, with an empty 4 s tween
    /// acting as the timer for OnDanceOfChefComplete.
    /// </summary>
    void AnimateChefForMinorUpgrade(GameObject target)
    {
        FlipCardsTo90();
        MinorCookingSpeedAnim(target);
        if (mBurstObject1 != null)
        {
            Destroy(mBurstObject1);
        }
        mBurstObject1 = RYUserInterfaceManager.SharedInstance().PlayParticle(RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eUpgardeBurst), transform, new Vector3(0, 400, 0), 5);
        if (mCenterObjects.mCenterChef != null)
        {
            DOTween.To(delegate (float res) { }, 0, 1, 4).OnComplete(OnDanceOfChefComplete);
            mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true, 1, null, true);
        }
    }
    /// <summary>
    /// Prepares the floating icons and values at the pulsed upgrade icon's position with zero alpha
    /// (RGB kept) and fills them with the stats for the chef's current levels before the flight
    /// starts.
    /// </summary>
    private void MinorCookingSpeedAnim(GameObject target)
    {
        mMinorUpgradeObjects.mBoosetAnimPower.color = new Color(mMinorUpgradeObjects.mBoosetAnimPower.color.r, mMinorUpgradeObjects.mBoosetAnimPower.color.g, mMinorUpgradeObjects.mBoosetAnimPower.color.b, 0);
        mMinorUpgradeObjects.mBoosetAnimSpeed.color = new Color(mMinorUpgradeObjects.mBoosetAnimSpeed.color.r, mMinorUpgradeObjects.mBoosetAnimSpeed.color.g, mMinorUpgradeObjects.mBoosetAnimSpeed.color.b, 0);
        mMinorUpgradeObjects.mCookingSpeedValue.color = new Color(mMinorUpgradeObjects.mCookingSpeedValue.color.r, mMinorUpgradeObjects.mCookingSpeedValue.color.g, mMinorUpgradeObjects.mCookingSpeedValue.color.b, 0);
        mMinorUpgradeObjects.mPowerValue.color = new Color(mMinorUpgradeObjects.mPowerValue.color.r, mMinorUpgradeObjects.mPowerValue.color.g, mMinorUpgradeObjects.mPowerValue.color.b, 0);
        mMinorUpgradeObjects.mBoosetAnimPower.transform.position = target.transform.position;
        mMinorUpgradeObjects.mBoosetAnimSpeed.transform.position = target.transform.position;
        mMinorUpgradeObjects.mBoosetAnimPower.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, ((int)mIngredientType), IngredientSet.eVegetable);
        mMinorUpgradeObjects.mBoosetAnimSpeed.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, ((int)mIngredientType), IngredientSet.eVegetable);
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int currentChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        int hitpoints = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, currentChefUpgradeLevel, currentChefEvolveLevel));
        mMinorUpgradeObjects.mCookingSpeedValue.text = hitpoints.ToString(); ;

        int chefRange = mCenterObjects.mCenterChef.BOOSTER_RANGE;
        chefRange = chefRange - 1;
        chefRange = (chefRange <= -1) ? 0 : chefRange;
        mMinorUpgradeObjects.mPowerValue.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mCenterObjects.mCenterChef.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, chefRange);
        mMinorUpgradeObjects.mMainPanel.alpha = 1;
        mMinorUpgradeObjects.mBoosetAnimPower.gameObject.SetActive(true);
        mMinorUpgradeObjects.mBoosetAnimSpeed.gameObject.SetActive(true);
        mMinorUpgradeObjects.mCookingSpeedValue.gameObject.SetActive(true);
        mMinorUpgradeObjects.mPowerValue.gameObject.SetActive(true);
        AnimateMinorAnim(target);
    }
    /// <summary>
    /// Two chains run. The speed icon rises 1.2, pulses, flies to the cooking-speed text and counts
    /// it up. When the speed value's rise ends, the power icon rises 0.6, flies to the power text
    /// and replaces it. Both texts parsed by Convert.ToInt32 hold integers written by this class.
    /// </summary>
    private void AnimateMinorAnim(GameObject target)
    {
        mMinorUpgradeObjects.mBoosetAnimSpeed.DOFade(1, 0.6f);
        mMinorUpgradeObjects.mCookingSpeedValue.DOFade(1, 0.6f);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_upgrade_text_speed_animation);
        mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOMoveY(target.transform.position.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(() => 
        {
            mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(()=> 
            {
                mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
            });
            mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOMove(mCookingSpeedText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(() => 
            {
                mMinorUpgradeObjects.mBoosetAnimSpeed.gameObject.SetActive(false);
                // The count-up runs from the shown number to the new one. For example, 12 to 15
                // over 1 s, with IncreasingCookingSpeed writing each step.
                int val1 = Convert.ToInt32(mCookingSpeedText.text);
                int val2 = Convert.ToInt32(mMinorUpgradeObjects.mCookingSpeedValue.text);
                DOTween.To(IncreasingCookingSpeed, val1, val2, 1).OnComplete(OnCookingSpeedIncreaseComplete);
                mCookingSpeedText.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
                {
                    mCookingSpeedText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
                    {
                    });
                });
            });
        });

        mMinorUpgradeObjects.mCookingSpeedValue.transform.DOMoveY(target.transform.position.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(() => 
        {
            mMinorUpgradeObjects.mBoosetAnimPower.DOFade(1, 0.6f);
            mMinorUpgradeObjects.mPowerValue.DOFade(1, 0.6f);
            mMinorUpgradeObjects.mBoosetAnimPower.transform.DOMoveY(target.transform.position.y + 0.6f, 0.8f).SetEase(Ease.OutSine).OnComplete(() => 
            {
                mMinorUpgradeObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
                {
                    mMinorUpgradeObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                });
                mMinorUpgradeObjects.mBoosetAnimPower.transform.DOMove(mPowerText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(() => 
                {
                    mMinorUpgradeObjects.mBoosetAnimPower.gameObject.SetActive(false);
                    mPowerText.text = mMinorUpgradeObjects.mPowerValue.text;
                    if (mPowerText.text == string.Empty)
                    {
                        mScorePanelBig.GetComponent<Image>().enabled = false;
                        mScorePanelSmall.GetComponent<Image>().enabled = true;
                    }
                    else
                    {
                        mScorePanelBig.GetComponent<Image>().enabled = true;
                        mScorePanelSmall.GetComponent<Image>().enabled = false;
                    }

                    mPowerText.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
                    {
                        mPowerText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                    });
                });
            });
            mMinorUpgradeObjects.mPowerValue.transform.DOMoveY(target.transform.position.y + 0.6f, 0.8f).SetEase(Ease.OutSine);
        });
    }
    /// <summary>
    /// Swaps in the white ghost material and restores full alpha, so the reveal shows a bright
    /// silhouette until the booster animation finishes.
    /// </summary>
    private void changeMat()
    {
        mCenterObjects.mCenterChef.SpineCompo.material = mGhostWhiteMaterial;
        mCenterObjects.mCenterChefAlpha.alpha = 1f;
    }
    /// <summary>
    /// Pauses music unless the "bg_paused" preference is non-zero, then drops the chef 2.7 below
    /// its resting height. After the drop the party background fades in and the chef dims to 0.2,
    /// then flashes white, receives its new level, plays the booster animation, and finally dances
    /// with confetti while AnimateText runs. A parallel scale pop takes it to 1.3 and settles at
    /// 1.1.
    /// </summary>
    private void AnimateCenterChefToDown()
    {
        if(PlayerPrefs.GetInt("bg_paused" , 0) == 0)
        {
            RYSoundManager.SharedInstance().PauseBGMusic();
        }
        mCenterObjects.mCenterChef.transform.DOMoveY(mChefDescScreen.GetChefPossition(false, mChefId).y - 2.7f, 1).SetEase(Ease.OutSine).OnComplete(()=> 
        {
            mPanelHolder.mBackGroundBg.alpha = 0;
            startBackgroundAnimation();
            mPanelHolder.mBackGroundBg.DOFade(1, 0.6f);
            mCenterObjects.mCenterChefAlpha.DOFade(0.2f, 0.3f).SetDelay(0.3f).SetEase(Ease.OutExpo).OnComplete(()=> 
            {

                changeMat();
                UpdateChefLevel();
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_boxopening_01);
                mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eBoosterAnim, false, 1, 
                    (resp) =>
                    {
                        if (mCenterObjects.mCenterChef != null)
                        {
                            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade_dancing);
                            mCenterObjects.mCenterChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true, 1, null, true);
                            playConfettiparticle();
                            // The normal material is restored only after the booster animation
                            // reports back, ending the white silhouette set by changeMat.
                            mCenterObjects.mCenterChef.SpineCompo.material = mNormalMaterial;
                            AnimateText();
                        }
                    }, true); });
        });
        mCenterObjects.mCenterChef.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
        {
            mCenterObjects.mCenterChef.transform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.5f).SetEase(Ease.OutSine);
        });
    }
    /// <summary>
    /// Coroutine started from AnimateText on the major path. It fades the party background, waits 1
    /// s, then lifts the chef back to its resting height and starts a 3 s timer for
    /// OnDanceOfChefComplete.
    /// </summary>
    IEnumerator AnimateCenterChefToUp()
    {
        mPanelHolder.mBackGroundBg.DOFade(0, 0.4f).OnComplete(() =>
        {
            stopBackgroundAnimation();
        });
        yield return new WaitForSeconds(1f);
        int currentEvl = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);

        mCenterObjects.mCenterChef.transform.DOMoveY(mChefDescScreen.GetChefPossition(false, mChefId).y, 1).SetEase(Ease.OutSine).OnComplete(() =>
        {
            DOTween.To(delegate (float res) { }, 0, 1, 3).OnComplete(OnDanceOfChefComplete);
        });

        // Resting scale after the pop: 0.75 below level 5 (matching ResetScreenElements), 0.85
        // from level 5 up.
        float scale = 0.75f;
        if(currentEvl >= 5)
        {
            scale = 0.85f;
        }
        mCenterObjects.mCenterChef.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
        {
            mCenterObjects.mCenterChef.transform.DOScale(new Vector3(scale, scale, scale), 0.5f).SetEase(Ease.OutSine);
            // Panels come back in only after the pop starts settling, which leads into the
            // replayed entry animation.
            MovePanelIn();
        });
    }
    /// <summary>
    /// Tweens the slider to the value for the next step over 1 s. For example, the next step at
    /// evolve 2, upgrade 1 moves it to 0.413. The portrait for that evolve level is then un-ghosted
    /// and pulsed, so the level must lie between 1 and the portrait count.
    /// </summary>
    void AnimateUpgradeMeter()
    {
        List<int> nextUpgradeLevels;
        nextUpgradeLevels = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int nextUpgradeLevel = nextUpgradeLevels[1];
        int upgradedEvolveLevel = nextUpgradeLevels[0];
        float floatValue = GetFloatValueForFiller(upgradedEvolveLevel, nextUpgradeLevel);
        mFillignBar.DOValue(floatValue, 1).SetEase(Ease.OutExpo).OnComplete(delegate () {
            if (upgradedEvolveLevel >= 5)
            {
                mHandleImage.sprite = mFullHandle;
            }
            else
            {
                mHandleImage.sprite = mMediateHandle;
            }
            MakeChefNormal(mBaseChefSpines[upgradedEvolveLevel - 1]);
            mBaseChefSpines[upgradedEvolveLevel - 1].transform.DOScale(new Vector3(0.4f, 0.4f, 0.4f), 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                mBaseChefSpines[upgradedEvolveLevel - 1].transform.DOScale(new Vector3(0.3f, 0.3f, 0.3f), 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
                {

                });
            });
        });
        // Invoked by method name, 0.1 s after the 1 s slider tween ends. Renaming
        // OnProgressBarAnimationComplete would stop it being called without a compile error.
        base.Invoke("OnProgressBarAnimationComplete", 1.1f);
    }

    /// <summary>
    /// Classifies the upgrade by comparing the next step's evolve level with the current one. A
    /// higher level is major and pulses that row's completion image. The same level is minor and
    /// whitens and pulses the upgrade icon whose number matches the next upgrade level. For
    /// example, current 2 with next (3, 0) is major, and current 2 with next (2, 1) is minor on
    /// icon 1. If nothing matches, no further animation is started.
    /// </summary>
    void OnProgressBarAnimationComplete()
    {
        List<int> nextUpgradeLevels;
        nextUpgradeLevels = RYUserConfigManager.SharedInstance().GetChefNextUpgradeLevel((ChefType)mChefId);
        int nextUpgradeLevel = nextUpgradeLevels[1];
        int upgradedEvolveLevel = nextUpgradeLevels[0];
        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        Image scaleObject = null;
        for (int i = 0; i < mChefEvolveLevels.Length; i++)
        {
            EvolveLevel inEvolveLevel = mChefEvolveLevels[i];
            if (inEvolveLevel.mEvolveLevel == upgradedEvolveLevel)
            {
                if (upgradedEvolveLevel > currentChefEvolveLevel)
                {
                    mUpgradeType = UpgradeType.eMajor;
                    scaleObject = inEvolveLevel.mCompleteImage;
                    scaleObject.gameObject.SetActive(true);
                    break;
                }
                else
                {
                    mUpgradeType = UpgradeType.eMinor;
                    UpgradeLevel[] inUpgradeLevels = inEvolveLevel.mUpgradeLevel;
                    if (inUpgradeLevels != null)
                    {
                        for (int j = 0; j < inUpgradeLevels.Length; j++)
                        {
                            UpgradeLevel inUpgradeLevel = inUpgradeLevels[j];
                            if (nextUpgradeLevel == inUpgradeLevel.mUpgradeLevel)
                            {
                                mUpgradeType = UpgradeType.eMinor;
                                scaleObject = inUpgradeLevel.mBaseImage;
                                inUpgradeLevel.mBaseImage.color = Color.white;
                                scaleObject.gameObject.SetActive(true);
                                break;
                            }
                        }
                        // Leaves the outer row loop as soon as the inner loop found the icon.
                        if (scaleObject != null)
                            break;
                    }
                }
            }
        }
        if (scaleObject != null)
        {
            float scaleFloatValue = 1.5f;
            Vector3 initialScale = Vector3.one;
            if (mUpgradeType == UpgradeType.eMajor)
            {
                scaleFloatValue = 1.5f;
            }
            else
            {
                // Minor icons pulse to 2.5 and return to 1.3, the enlarged size UpdateUpgradeBar
                // gives the current upgrade icon. Major check marks go 1.5 and back to 1.
                scaleFloatValue = 2.5f;
                initialScale = new Vector3(1.3f, 1.3f, 1.3f);
            }
            scaleObject.gameObject.transform.DOScale(new Vector3(scaleFloatValue, scaleFloatValue, scaleFloatValue), 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
            {
                scaleObject.gameObject.transform.DOScale(initialScale, 0.3f).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    // The type is passed in explicitly so the dispatcher acts on the
                    // classification made just above.
                    OnCheckMarkAnimated(mUpgradeType, scaleObject.gameObject);
                });
            });
           
            // A repeated upgrade destroys the previous ring before parenting a new one to the
            // pulsing object.
            if(mRingObject != null)
            {
                Destroy(mRingObject);
            }
            mRingObject = RYUserInterfaceManager.SharedInstance().PlayParticle(RYCellDisplayManager.SharedInstance().GetParticles(RYCellDisplayManager.Particles.eRing), scaleObject.transform, Vector3.zero, 3f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_chef_upgrade);
        }
    }
    /// <summary>
    /// Turns each card edge-on (90° on Y, 0.3 s after 0.2 s) while the level updates. The
    /// "chef_upgraded" label pops in after (count + 1) × 0.2 s, which is 0.8 s for three cards, and
    /// fades after another 0.6 s. The cards are then refreshed while still edge-on and turned back.
    /// </summary>
    private void FlipCardsTo90()
    {
        FadeStarBase(0);
        int count = 0;
        for (int i = 0; i < mSkillCardBase.Length; i++)
        {
            GameObject target = mSkillCardBase[i].mTargetObject.gameObject;
            count++;
            target.transform.DOLocalRotate(new Vector3(0, 90, 0), 0.3f, RotateMode.Fast).SetDelay(0.2f).SetEase(Ease.OutSine);
        }
        UpdateChefLevel();
        mMinorUpgradeObjects.mChefUpgarde.transform.localScale = Vector3.zero;
        mMinorUpgradeObjects.mChefUpgarde.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgraded");
        // Killing the label's running tweens first stops an earlier fade from overriding the new
        // alpha.
        mMinorUpgradeObjects.mChefUpgarde.DOKill(false);
        mMinorUpgradeObjects.mChefUpgarde.alpha = 1;
        mMinorUpgradeObjects.mChefUpgarde.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetDelay((count + 1) * 0.2f).SetEase(Ease.OutSine).OnComplete(()=> 
        {
            mMinorUpgradeObjects.mChefUpgarde.alpha = 1;
            mMinorUpgradeObjects.mChefUpgarde.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
            {
                mMinorUpgradeObjects.mChefUpgarde.DOFade(0, 0.5f).SetDelay(0.6f).OnComplete(() => 
                {
                    UpdateCards();
                    FlipCardsFrom90();
                });
            });
        });
    }

    /// <summary>
    /// When the upgrade is unlocked, the star image and panel fade together and the star particles
    /// follow the direction (shown for val &gt; 0, hidden for 0). Otherwise only the panel fades
    /// and the star art stays hidden. Earlier fades are killed so two directions never compete.
    /// </summary>
    void FadeStarBase(float val)
    {
        if(mCanUpgrade)
        {
            mStarBase.mStarImage.gameObject.SetActive(true);
            mStarBase.mPanelHolder.DOKill(false);
            mStarBase.mStarImage.DOKill(false);
            mStarBase.mPanelHolder.DOFade(val, 0.4f);
            mStarBase.mStarImage.DOFade(val, 0.4f);
            if (val > 0)
            {
                mStarBase.mStarEffectParticle.gameObject.SetActive(true);
            }
            else
            {
                mStarBase.mStarEffectParticle.gameObject.SetActive(false);
            }
        }
        else
        {
            mStarBase.mStarImage.gameObject.SetActive(false);
            mStarBase.mStarEffectParticle.gameObject.SetActive(false);
            mStarBase.mPanelHolder.DOFade(val, 0.4f);
        }
    }
    /// <summary>
    /// Turns the cards back face-on and ends the minor path by clearing the upgrade lock at once,
    /// without waiting for the 0.3 s rotation.
    /// </summary>
    void FlipCardsFrom90()
    {
        FadeStarBase(1);

        for (int i = 0; i < mSkillCardBase.Length; i++)
        {
            GameObject target = mSkillCardBase[i].mTargetObject.gameObject;
            target.transform.DOLocalRotate(new Vector3(0, 0, 0f), 0.3f, RotateMode.Fast).SetDelay(0.2f).SetEase(Ease.OutSine).OnComplete(() =>
            {
            });
        }
        mUpgradeAnimationRunning = false;
    }
    /// <summary>
    /// Tween step for the cooking-speed count-up. Convert.ToInt16 rounds to the nearest integer
    /// with ties to even, so 12.5 shows 12 and 13.5 shows 14.
    /// </summary>
    void IncreasingCookingSpeed(float value)
    {
        int val = Convert.ToInt16(value);
        mCookingSpeedText.text = val.ToString();
    }
    /// <summary>
    /// Runs UpdatePowerValues, which re-syncs the texts only once mUpgradeType is back to eNone.
    /// </summary>
    void OnCookingSpeedIncreaseComplete()
    {
        UpdatePowerValues();
    }
    /// <summary>
    /// Major-path stat reveal. The floating labels are reset to the start positions saved in Start
    /// with zero alpha and filled with the chef's current stats. The header then pops, and the
    /// speed and power icons rise and fly into the real texts in sequence.
    /// </summary>
    private void AnimateText()
    {
        mTextAnimObjects.mBoosetAnimPower.color = new Color(mTextAnimObjects.mBoosetAnimPower.color.r, mTextAnimObjects.mBoosetAnimPower.color.g, mTextAnimObjects.mBoosetAnimPower.color.b, 0);
        mTextAnimObjects.mBoosetAnimSpeed.color = new Color(mTextAnimObjects.mBoosetAnimSpeed.color.r, mTextAnimObjects.mBoosetAnimSpeed.color.g, mTextAnimObjects.mBoosetAnimSpeed.color.b, 0);
        mTextAnimObjects.mCookingSpeedText.color = new Color(mTextAnimObjects.mCookingSpeedText.color.r, mTextAnimObjects.mCookingSpeedText.color.g, mTextAnimObjects.mCookingSpeedText.color.b, 0);
        mTextAnimObjects.mCookingSpeedValue.color = new Color(mTextAnimObjects.mCookingSpeedValue.color.r, mTextAnimObjects.mCookingSpeedValue.color.g, mTextAnimObjects.mCookingSpeedValue.color.b, 0);
        mTextAnimObjects.mMainHeader.transform.localScale = Vector3.zero;
        mTextAnimObjects.mPowerText.color = new Color(mTextAnimObjects.mPowerText.color.r, mTextAnimObjects.mPowerText.color.g, mTextAnimObjects.mPowerText.color.b, 0);
        mTextAnimObjects.mPowerValue.color = new Color(mTextAnimObjects.mPowerValue.color.r, mTextAnimObjects.mPowerValue.color.g, mTextAnimObjects.mPowerValue.color.b, 0);
        mTextAnimObjects.mBoosetAnimPower.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mBoosetAnimSpeed.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mCookingSpeedText.transform.position = mInitialVectorPos.mAnimTextPos;
        mTextAnimObjects.mCookingSpeedValue.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mPowerText.transform.position = mInitialVectorPos.mAnimTextPos;
        mTextAnimObjects.mPowerValue.transform.position = mInitialVectorPos.mBoosterTextAnimPos;
        mTextAnimObjects.mBoosetAnimPower.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, ((int)mIngredientType), IngredientSet.eVegetable);
        mTextAnimObjects.mBoosetAnimSpeed.sprite = RYCellDisplayManager.SharedInstance().getGoalSprites(GoalType.eIngredient, ((int)mIngredientType), IngredientSet.eVegetable);
        mTextAnimObjects.mCookingSpeedText.text = RYLocalizationManager.SharedInstance().getLocalizedString("cooking_speed");
        mTextAnimObjects.mPowerText.text = RYLocalizationManager.SharedInstance().getLocalizedString("power");

        int currentChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int currentChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        int hitpoints = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(mChefId, ChefParam.eChefHitPoint, currentChefUpgradeLevel, currentChefEvolveLevel));
        mTextAnimObjects.mCookingSpeedValue.text = hitpoints.ToString(); ;

        // Same zero-based, clamped booster index as in UpdatePowerValues.
        int chefRange = mCenterObjects.mCenterChef.BOOSTER_RANGE;
        chefRange = chefRange - 1;
        chefRange = (chefRange <= -1) ? 0 : chefRange;
        mTextAnimObjects.mPowerValue.text = RYChefDetailManager.SharedInstance().GetBoosterDetails(mCenterObjects.mCenterChef.CHEF_BOOSTER, BoosterParam.eStrengthDisplay, chefRange);
        mTextAnimObjects.mMainHeader.text = RYLocalizationManager.SharedInstance().getLocalizedString("chef_upgraded");
        mTextAnimObjects.mBoosetAnimPower.gameObject.SetActive(true);
        mTextAnimObjects.mBoosetAnimSpeed.gameObject.SetActive(true);
        mTextAnimObjects.mCookingSpeedText.gameObject.SetActive(true);
        mTextAnimObjects.mCookingSpeedValue.gameObject.SetActive(true);
        mTextAnimObjects.mMainHeader.gameObject.SetActive(true);
        mTextAnimObjects.mPowerText.gameObject.SetActive(true);
        mTextAnimObjects.mPowerValue.gameObject.SetActive(true);
        mTextAnimObjects.mMainHeader.DOKill(false);
        mPanelHolder.mTextAnimBg.alpha = 1;
        mTextAnimObjects.mMainHeader.alpha = 1;
        mTextAnimObjects.mMainHeader.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
        {
            mTextAnimObjects.mMainHeader.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine).OnComplete(() => 
            {
               
                mTextAnimObjects.mCookingSpeedText.DOFade(1, 0.6f);
                mTextAnimObjects.mBoosetAnimSpeed.DOFade(1, 0.6f);
                mTextAnimObjects.mCookingSpeedValue.DOFade(1, 0.6f);
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_upgrade_text_speed_animation);

                mTextAnimObjects.mCookingSpeedText.transform.DOMoveY(mInitialVectorPos.mAnimTextPos.y + 1.2f, 0.8f).SetEase(Ease.OutSine);
                mTextAnimObjects.mBoosetAnimSpeed.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    mTextAnimObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
                    {
                        mTextAnimObjects.mBoosetAnimSpeed.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                    });
                    // The power panel, moved out by MovePanelsOut, slides back to its saved x
                    // before the speed icon flies to its text.
                    mPanelHolder.mPowerPanel.transform.DOMoveX(mInitialVectorPos.mPowerPos.x, 0.5f).OnComplete(() =>
                    {
                        mTextAnimObjects.mBoosetAnimSpeed.transform.DOMove(mCookingSpeedText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(() =>
                        {
                            mTextAnimObjects.mBoosetAnimSpeed.gameObject.SetActive(false);
                            int val1 = Convert.ToInt32(mCookingSpeedText.text);
                            int val2 = Convert.ToInt32(mTextAnimObjects.mCookingSpeedValue.text);
                            DOTween.To(IncreasingCookingSpeed, val1, val2, 1).OnComplete(OnCookingSpeedIncreaseComplete);
                            mCookingSpeedText.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
                            {
                                mCookingSpeedText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                            });
                        });
                    }).SetEase(Ease.OutExpo);
                });
                mTextAnimObjects.mCookingSpeedValue.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 1.2f, 0.8f).SetEase(Ease.OutSine).OnComplete(() =>
                {
                    mTextAnimObjects.mPowerText.DOFade(1, 0.6f);
                    mTextAnimObjects.mBoosetAnimPower.DOFade(1, 0.6f);
                    mTextAnimObjects.mPowerValue.DOFade(1, 0.6f);
                    mTextAnimObjects.mPowerText.transform.DOMoveY(mInitialVectorPos.mAnimTextPos.y+0.6f, 0.8f).SetEase(Ease.OutSine);
                    mTextAnimObjects.mBoosetAnimPower.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 0.6f, 0.8f).SetEase(Ease.OutSine).OnComplete(() =>
                    {
                        mTextAnimObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1.8f, 1.8f, 1.8f), 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
                        {
                            mTextAnimObjects.mBoosetAnimPower.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                        });
                        mTextAnimObjects.mBoosetAnimPower.transform.DOMove(mPowerText.transform.position, 1f).SetEase(Ease.OutSine).OnComplete(() =>
                        {
                            mTextAnimObjects.mBoosetAnimPower.gameObject.SetActive(false);
                            mPowerText.text = mTextAnimObjects.mPowerValue.text;

                            mPowerText.transform.DOScale(new Vector3(1.6f, 1.6f, 1.6f), 0.5f).SetEase(Ease.OutSine).OnComplete(() =>
                            {
                                mPowerText.transform.DOScale(new Vector3(1f, 1f, 1f), 0.5f).SetEase(Ease.OutSine);
                            });
                            // The booster spine is reassigned and restarted so it shows the
                            // booster for the chef's new level.
                            mBoosterSpine.AssignIngredientProperties(mIngredientType, (ChefType)mChefId);
                            string animName = RYCellDisplayManager.SharedInstance().getIngredientBoosterAnimationNames(mChefId, mIngredientType, mCenterObjects.mCenterChef.CHEF_BOOSTER);
                            mBoosterSpine.PlayIngredientAnimation(animName, true, 1, null, true, true);
                            mBoosterSpine.gameObject.SetActive(false);
                            mBoosterSpine.gameObject.SetActive(true);
                        }).OnStart(() =>
                        {
                            DisappearTextAnim();
                            if (mUpgradeType == UpgradeType.eMajor)
                            {
                                StartCoroutine(AnimateCenterChefToUp());
                            }
                        });
                    });
                    mTextAnimObjects.mPowerValue.transform.DOMoveY(mInitialVectorPos.mBoosterTextAnimPos.y + 0.6f, 0.8f).SetEase(Ease.OutSine);
                });
            });
        });
    }
    /// <summary>
    /// Fades only the text labels. The floating icons hide themselves when they reach their
    /// targets.
    /// </summary>
    private void DisappearTextAnim()
    {
        mTextAnimObjects.mCookingSpeedText.DOFade(0, 0.6f);
        mTextAnimObjects.mPowerText.DOFade(0, 0.6f);
        mTextAnimObjects.mMainHeader.DOFade(0, 0.6f);
    }
    #endregion
    /// <summary>
    /// Routes the end of the check-mark pulse: major goes to MovePanelsOut, minor to
    /// AnimateChefForMinorUpgrade with the pulsed icon as the fly-from point. eNone does nothing.
    /// </summary>
    private void OnCheckMarkAnimated(UpgradeType inType, GameObject target)
    {
        if (inType == UpgradeType.eMajor)
        {
            stopVineSurroundingParticles();
            MovePanelsOut();
        }
        else if (inType == UpgradeType.eMinor)
        {
           AnimateChefForMinorUpgrade(target);
        }
    }

    /// <summary>
    /// Restores the top inset that startBackgroundAnimation removed. A device matching both checks
    /// ends with the second value, -25.
    /// </summary>
    private void stopBackgroundAnimation()
    {
        if (RYUtilities.IsDeviceIPhoneX())
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(0, -54f);
        }
        if(RYUtilities.IsHighDisplayAndroidDevice())
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(0, -25f);
        }
        if(mPartyParticles!= null)
            mPartyParticles.Stop();
        m_animateBackground = false;
        mBackgroundImage.gameObject.SetActive(false);
        
    }
    /// <summary>
    /// Removes the top inset on the two device classes so the party background fills the full
    /// height, then shows it and starts the party particles.
    /// </summary>
    private void startBackgroundAnimation()
    {
        if (RYUtilities.IsDeviceIPhoneX() || RYUtilities.IsHighDisplayAndroidDevice())
        {
            GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);
        }
        mPanelHolder.mBackGroundBg.gameObject.SetActive(true);
        mBackgroundImage.gameObject.SetActive(true);
        m_animateBackground = true;
        if (mPartyParticles != null)
            mPartyParticles.Play();
    }

    /// <summary>
    /// For the two chef ids checked here, the particles play only while the matching chef-box
    /// condition from the user config holds. Other chefs get them unconditionally.
    /// </summary>
    private void startVineSurroundingParticles()
    {
        if (mChefId == (int)ChefType.eChefCookingCrush)
        {
            if (!RYUserConfigManager.SharedInstance().CanShowChefBoxLevelMap())
            {
                return;
            }
        }
        else if (mChefId == (int)ChefType.eChefCookingMadness && (!RYUserConfigManager.SharedInstance().CanShowChefBox()))
        {
            return;
        }

        for (int i = 0; i < mVineSurroundingParticles.Length; i++)
        {
            mVineSurroundingParticles[i].gameObject.SetActive(true);
            mVineSurroundingParticles[i].Play();
        }
    }

    private void stopVineSurroundingParticles()
    {
        for (int i = 0; i < mVineSurroundingParticles.Length; i++)
        {
            mVineSurroundingParticles[i].gameObject.SetActive(false);
            mVineSurroundingParticles[i].Stop();
        }
    }
    /// <summary>
    /// Tweens only the shadow's alpha and keeps its RGB.
    /// </summary>
    void fadeInShadow(float from, float to, float time)
    {
        DOTween.To((val) => { Color color = mShadow.color; color.a = val; mShadow.color = color; }, from, to, time);
    }

    /// <summary>
    /// True while this screen's upgrade or entry animation runs, or while the info UI is animating
    /// in or back. Every button handler here checks it before acting.
    /// </summary>
    public bool IsAnimationRunning()
    {
        return (mUpgradeAnimationRunning || mInitialScreenEntryAnimation || mChefDescScreen.mChefInfoUI.mInitialInfoScreenEntryAnimation || mChefDescScreen.mChefInfoUI.mInitialInfoScreenBackAnimation);
    }

    /// <summary>
    /// The enabled state restores the default colour, the animator and the default material (null),
    /// and makes the button interactable. The disabled state greys it and stops its animator.
    /// </summary>
    public void SetUpgradButtonState(bool isActive)
    {
        if(isActive)
        {
            mPanelHolder.mUpgradeButton.color = RYColorDataManager.SharedInstance().GetDefalultColor();
            mButtons.mUpgradeButton.GetComponent<Animator>().enabled = true;
            mPanelHolder.mUpgradeButton.material = null;
            mButtons.mUpgradeButton.interactable = true;
        }
        else
        {
            // When the screen was opened from in-game team selection, disabling the button also
            // starts the description screen's auto-close coroutine.
            if(mChefDescScreen.FROM_TEAMSELECTION_INGAME)
            {
                StartCoroutine(mChefDescScreen.AutoCloseRequestFromTeamSelcnInGame());
            }
            mPanelHolder.mUpgradeButton.material = mUpgradeButtonGrayMaterial;
            mButtons.mUpgradeButton.GetComponent<Animator>().enabled = false;
            mButtons.mUpgradeButton.interactable = false;
        }
    }

    private void playConfettiparticle()
    {
        mConfettiParticles.Play();
    }

    private void stopConfettiParticle()
    {
        mConfettiParticles.Stop();
    }

    /// <summary>
    /// Stops every tween this screen and the full-upgrade view may be running without completing
    /// them, except the two center chefs. Their tweens are completed (true) so they snap to their
    /// final position and scale. It also destroys the last burst effect.
    /// </summary>
    public void KillAllTweens()
    {
        mCenterObjects.mMaskingBG.transform.DOKill(false);
        mCenterObjects.mBGGlow1.transform.DOKill(false);
        mCenterObjects.mBGGlow.transform.DOKill(false);
        mCenterObjects.mVine.transform.DOKill(false);
        mCenterObjects.mCenterChef.transform.DOKill(true);
        mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOKill(true);
        mFullUpgradeUI.mCenterObjects.mMaskingBG.transform.DOKill(false);
        mFullUpgradeUI.mCenterObjects.mBGGlow1.transform.DOKill(false);
        mFullUpgradeUI.mCenterObjects.mBGGlow.transform.DOKill(false);
        mFullUpgradeUI.mCenterObjects.mVine.transform.DOKill(false);
        mFullUpgradeUI.mCenterObjects.mCenterChef.transform.DOKill(true);
        mPanelHolder.mCardBasePanel.transform.DOKill(false);
        mPanelHolder.mBottom.transform.DOKill(false);
        mPanelHolder.mHeader.transform.DOKill(false);
        mPanelHolder.mInfo.transform.DOKill(false);
        mPanelHolder.mPowerPanel.transform.DOKill(false);
        mPanelHolder.mUpgradeMeterPanel.DOKill(false);
        mPanelHolder.mChefLine.transform.DOKill(false);
        mPanelHolder.mGlowList.transform.DOKill(false);
        mPanelBgs.mUpgradeUIGradientBg.transform.DOKill(false);
        if (mBurstObject1 != null)
        {
            Destroy(mBurstObject1);
        }
        mMinorUpgradeObjects.mBoosetAnimSpeed.DOKill(false);
        mMinorUpgradeObjects.mCookingSpeedValue.DOKill(false);
        mMinorUpgradeObjects.mBoosetAnimSpeed.transform.DOKill(false);
        mCookingSpeedText.transform.transform.DOKill(false);
        mCookingSpeedText.transform.transform.DOKill(false);
        mMinorUpgradeObjects.mCookingSpeedValue.transform.DOKill(false);
        mMinorUpgradeObjects.mBoosetAnimPower.transform.DOKill(false);
        mPowerText.transform.DOKill(false);
        mMinorUpgradeObjects.mPowerValue.transform.DOKill(false);
        mPanelHolder.mBackGroundBg.DOKill(false);
        mTextAnimObjects.mMainHeader.transform.DOKill(false);
        mTextAnimObjects.mCookingSpeedText.transform.DOKill(false);
        mTextAnimObjects.mBoosetAnimSpeed.transform.DOKill(false);
        mPanelHolder.mPowerPanel.transform.DOKill(false);
        mTextAnimObjects.mBoosetAnimSpeed.transform.DOKill(false);
        mCookingSpeedText.transform.DOKill(false);
        mCookingSpeedText.transform.DOKill(false);
        mTextAnimObjects.mCookingSpeedValue.transform.DOKill(false);
        mTextAnimObjects.mPowerText.DOKill(false);
        mTextAnimObjects.mBoosetAnimPower.DOKill(false);
        mTextAnimObjects.mPowerValue.DOKill(false);
        mTextAnimObjects.mPowerText.transform.DOKill(false);
        mTextAnimObjects.mBoosetAnimPower.transform.DOKill(false);
        mTextAnimObjects.mBoosetAnimPower.transform.DOKill(false);
        mTextAnimObjects.mPowerValue.transform.DOKill(false);
    }

    /// <summary>
    /// Runs after UpdateChefLevel's refresh and reports the chef's evolve and upgrade levels with
    /// the in-game team-selection flag. The value passed as levelNumber is read from the chef
    /// table's eChefID parameter.
    /// </summary>
    private void SendChefSinkDataToAnalytics()
    {

        int chefLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((ChefType)mChefId);
        int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((ChefType)mChefId);
        RYUserConfigManager.SharedInstance().AddGamePlayThrough("39");
        string levelNumber = RYChefDetailManager.SharedInstance().GetChefDataFromParam(mChefId, ChefParam.eChefID).ToString();
        RYAnalyticsEventManager.SharedInstance().ChefUpgraded(levelNumber, chefLevel, upgradeLevel, mChefDescScreen.FROM_TEAMSELECTION_INGAME);
    }

}
