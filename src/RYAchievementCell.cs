/*
 * Renders one row of the achievements list for a single achievement id and lets the player claim
 * the reward of its next stage. InitializeCell stores the id and sets the icon. setMedels then
 * reads the achieved and claimed counts and the total stage count, and setStageData uses them to
 * choose the completed layout or the in-progress layout. setMedels must run first because
 * setStageData reads the struct and totalStageCount it fills. A claim, from OnClickClaim directly
 * or from the pointer enter/up pair, records the claim, adds gold and re-runs InitializeCell so
 * the row moves on to the next stage.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class RYAchievementCell : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI m_StageNameText;

    [SerializeField]
    private TextMeshProUGUI m_DiscriptionText;

    [SerializeField]
    private TextMeshProUGUI m_RewardCountText;

    [SerializeField]
    private TextMeshProUGUI m_RewardClaimText;

    [SerializeField]
    private Material m_grayScaleMaterial;

    [SerializeField]
    private Image m_RewardImageIcon;

    [SerializeField]
    private Sprite m_SingleGold;

    [SerializeField]
    private Sprite m_MultipleGold;

    [SerializeField]
    private Image m_ButtonImg;

    [SerializeField]
    private Sprite m_GreenButton;

    [SerializeField]
    private Sprite m_PinkButton;

    [SerializeField]
    private Image m_Medal_Pos1;

    [SerializeField]
    private Image m_Medal_Pos2;

    [SerializeField]
    private Image m_Medal_Pos3;

    [SerializeField]
    private Image m_CompleateImg;

    [SerializeField]
    private Image m_AchievementImg;

    [SerializeField]
    private Image m_AchievementFillImg;

    [SerializeField]
    private Sprite m_MedalSpriteNull;

    [SerializeField]
    private Sprite m_MedalSpriteB;

    [SerializeField]
    private Sprite m_MedalSpriteS;

    [SerializeField]
    private Sprite m_MedalSpriteG;

    /// <summary>
    /// Filled by setMedels. ClaimedCountPerAchievement also serves as the index of the next stage
    /// to claim.
    /// </summary>
    private AchievedAndClaimedStruct achievedAndClaimedStruct;
    private AchievementId myAchievementId;
    private int totalStageCount;
    private Almevia.RewardTypes rewardType;
    private int rewardCount;
    /// <summary>
    /// True only between pointer enter and pointer exit. A pointer-up claims only while it is set.
    /// </summary>
    private bool isClickEnabled = false;
    /// <summary>
    /// Set by setButtonStatus and true only when an achieved stage is still unclaimed. OnClickClaim
    /// and IsReadyForClaim read it.
    /// </summary>
    private bool m_availableToClaim;

    private string mCurrentUrl = string.Empty;

    public AchievementId ACHIEVEMENT_ID { get { return myAchievementId; } }

    public void InitializeCell(AchievementId achievementId)
    {
        myAchievementId = achievementId;
        m_AchievementImg.sprite = RYAchievementManager.SharedInstance().GetAchievementGoalSprite(myAchievementId);
        setMedels();
        setStageData();
    }

    void setMedels()
    {
        achievedAndClaimedStruct = RYAchievementManager.SharedInstance().GetAchievedAndClaimedCount(myAchievementId);
        totalStageCount = RYAchievementDetailManager.SharedInstance().GetTotalStageCount((int)myAchievementId);

        // Shows as many medal slots as there are stages (1 to 3) and fills the first AchievedCount
        // of them. The last slot is gold, the one before it silver, and in a 3-stage row the first
        // is bronze. For example, 3 stages with 2 achieved gives bronze, silver, empty. A stage
        // count outside 1–3, or an achieved count not listed, leaves the images as they were.
        switch (totalStageCount)
        {
            case 1:

                m_Medal_Pos1.gameObject.SetActive(true);
                m_Medal_Pos2.gameObject.SetActive(false);
                m_Medal_Pos3.gameObject.SetActive(false);
                switch (achievedAndClaimedStruct.AchievedCountPerAchievement)
                {
                    case 0:
                        m_Medal_Pos1.sprite = m_MedalSpriteNull;
                        break;
                    case 1:
                        m_Medal_Pos1.sprite = m_MedalSpriteG;
                        break;
                }
                break;
            case 2:
                m_Medal_Pos1.gameObject.SetActive(true);
                m_Medal_Pos2.gameObject.SetActive(true);
                m_Medal_Pos3.gameObject.SetActive(false);
                switch (achievedAndClaimedStruct.AchievedCountPerAchievement)
                {
                    case 0:
                        m_Medal_Pos1.sprite = m_MedalSpriteNull;
                        m_Medal_Pos2.sprite = m_MedalSpriteNull;
                        break;
                    case 1:
                        m_Medal_Pos1.sprite = m_MedalSpriteS;
                        m_Medal_Pos2.sprite = m_MedalSpriteNull;
                        break;
                    case 2:
                        m_Medal_Pos1.sprite = m_MedalSpriteS;
                        m_Medal_Pos2.sprite = m_MedalSpriteG;
                        break;
                }
                break;

            case 3:

                m_Medal_Pos1.gameObject.SetActive(true);
                m_Medal_Pos2.gameObject.SetActive(true);
                m_Medal_Pos3.gameObject.SetActive(true);
                switch (achievedAndClaimedStruct.AchievedCountPerAchievement)
                {
                    case 0:
                        m_Medal_Pos1.sprite = m_MedalSpriteNull;
                        m_Medal_Pos2.sprite = m_MedalSpriteNull;
                        m_Medal_Pos3.sprite = m_MedalSpriteNull;
                        break;

                    case 1:
                        m_Medal_Pos1.sprite = m_MedalSpriteB;
                        m_Medal_Pos2.sprite = m_MedalSpriteNull;
                        m_Medal_Pos3.sprite = m_MedalSpriteNull;
                        break;

                    case 2:
                        m_Medal_Pos1.sprite = m_MedalSpriteB;
                        m_Medal_Pos2.sprite = m_MedalSpriteS;
                        m_Medal_Pos3.sprite = m_MedalSpriteNull;
                        break;

                    case 3:
                        m_Medal_Pos1.sprite = m_MedalSpriteB;
                        m_Medal_Pos2.sprite = m_MedalSpriteS;
                        m_Medal_Pos3.sprite = m_MedalSpriteG;
                        break;
                }
                break;
        }
    }

    void setStageData()
    {
        int _acheivedStagesCount = achievedAndClaimedStruct.AchievedCountPerAchievement;
        int _claimedStagesCount = achievedAndClaimedStruct.ClaimedCountPerAchievement;

        // All stages are claimed, so the claim button is replaced by the completed badge. The
        // title comes from the last stage, at index totalStageCount - 1.
        if (_claimedStagesCount >= totalStageCount)
        {

            m_ButtonImg.gameObject.SetActive(false);
            m_CompleateImg.gameObject.SetActive(true);

            m_DiscriptionText.gameObject.SetActive(true);
            m_DiscriptionText.text = RYLocalizationManager.SharedInstance().getLocalizedString("achievement_completed");

            var serverData = RYAchievementDetailManager.SharedInstance().GetServerData((int)myAchievementId, Almevia.AchivementParam.eAchivementTotalStages) as System.Collections.Generic.List<object>;
            var stageData = serverData[totalStageCount - 1] as System.Collections.Generic.Dictionary<string, object>;
            string stageTitleKey = RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, Almevia.AchivementStageParam.eAchivementName).ToString();

            m_StageNameText.gameObject.SetActive(true);
            m_StageNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString(stageTitleKey as string);
            // A finished achievement shows a full bar with no animation.
            m_AchievementFillImg.fillAmount = 1;
        }
        else
        {
            // The bar is reset to empty so AnimateFillEffect below always grows from 0.
            m_AchievementFillImg.fillAmount = 0;
            m_ButtonImg.gameObject.SetActive(true);
            m_CompleateImg.gameObject.SetActive(false);

            string _mainDescKey = RYAchievementDetailManager.SharedInstance().GetServerData((int)myAchievementId, Almevia.AchivementParam.eAchivementMainDesc).ToString();

            var _rewardType = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerData((int)myAchievementId, Almevia.AchivementParam.eAchivementRewardType));

            rewardType = (Almevia.RewardTypes)_rewardType;

            var serverData = RYAchievementDetailManager.SharedInstance().GetServerData((int)myAchievementId, Almevia.AchivementParam.eAchivementTotalStages) as System.Collections.Generic.List<object>;

            // The index is the claimed count, which is the next stage. With 1 of 3 claimed it
            // reads the second entry. This branch guarantees claimed < total, so the index is in
            // range.
            var stageData = serverData[_claimedStagesCount] as System.Collections.Generic.Dictionary<string, object>;
            rewardCount = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, Almevia.AchivementStageParam.eAchivementRewardCount));
            int _targetCount = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, Almevia.AchivementStageParam.eAchivementTargetCount));
            // Shown in orange as the second format argument of the description.
            int _armTargetCount = Convert.ToInt32(RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, Almevia.AchivementStageParam.eAchivementOtherTargetCount));
            int _currentProgress = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(myAchievementId);

            setRewardImg(rewardType, rewardCount);
            m_RewardCountText.text = rewardCount.ToString();

            var description = RYLocalizationManager.SharedInstance().getLocalizedString(_mainDescKey);
            m_DiscriptionText.gameObject.SetActive(true);

            m_StageNameText.gameObject.SetActive(true);

            var stagetTitle = RYAchievementDetailManager.SharedInstance().GetServerStageData(stageData, Almevia.AchivementStageParam.eAchivementName).ToString();
            m_StageNameText.text = RYLocalizationManager.SharedInstance().getLocalizedString(stagetTitle as string);

            // More stages achieved than claimed means a reward is waiting. Progress is shown in
            // green and the button is enabled. Otherwise progress is red and the button is greyed.
            if (_acheivedStagesCount > _claimedStagesCount)
            {
                /* Unclaimed */

                if (myAchievementId == AchievementId.eUpgrade_x_chefsTo_lvl_y)
                {
                    // For the chef-upgrade achievement, the generic progress is replaced by a
                    // value computed from both targets.
                    _currentProgress = RYAchievementManager.SharedInstance().getChefUpgradeCurrentProgress(_targetCount, _armTargetCount);
                }

                var currenCountText = string.Empty;
                // Level-unlock achievements show only the target, without a current/target ratio.
                if (CheckForLevelAchievement() == false)
                {
                    // For example, progress 7 and target 10 give "7/10", with the 7 wrapped in a
                    // green rich-text colour tag.
                    currenCountText = "<color=#00ff00ff>" + _currentProgress.ToString() + "</color>" + "/" + _targetCount.ToString();
                }
                else
                {
                    currenCountText = _targetCount.ToString();
                }

                var claimCount = "<color=#FF8231FF>" + _armTargetCount.ToString() + "</color>";
                // The localized description is expected to hold {0} for the progress text and {1}
                // for the orange count.
                m_DiscriptionText.text = string.Format(description, currenCountText, claimCount);

                setButtonStatus(true);
            }
            else
            {
                /* In progress */

                var currenCountText = string.Empty;
                if (CheckForLevelAchievement() == false)
                {
                    currenCountText = "<color=#ff0000ff>" + _currentProgress.ToString() + "</color>" + "/" + _targetCount.ToString();
                }
                else
                {
                    currenCountText = _targetCount.ToString();
                }

                var claimCount = "<color=#FF8231FF>" + _armTargetCount.ToString() + "</color>";
                m_DiscriptionText.text = string.Format(description, currenCountText, claimCount);

                setButtonStatus(false);
            }
            //fill Effect
            AnimateFillEffect(GetFillAmountValue(_currentProgress, _targetCount), 0.5f);
        }
    }

    /// <summary>
    /// Checks for level achievement.
    /// </summary>
    /// <returns><c>true</c>, if for level achievement was checked, <c>false</c> otherwise.</returns>
    bool CheckForLevelAchievement()
    {
        bool isLevelAchievement = false;
        // Returns true only for the listed level-unlock ids. Every other id falls through with
        // false.
        switch (myAchievementId)
        {
            case AchievementId.eUnlockLevel_11:
            case AchievementId.eUnlockLevel_21:
            case AchievementId.eUnlockLevel_41:
            case AchievementId.eUnlockLevel_61:
            case AchievementId.eUnlockLevel_81:
            case AchievementId.eUnlockLevel_101:
            case AchievementId.eUnlockLevel_121:
            case AchievementId.eUnlockLevel_141:
            case AchievementId.eUnlockLevel_161:
            case AchievementId.eUnlockLevel_181:
            case AchievementId.eUnlockLevel_201:
            case AchievementId.eUnlockLevel_221:
            case AchievementId.eUnlockLevel_241:
            case AchievementId.eUnlockLevel_261:
            case AchievementId.eUnlockLevel_281:
            case AchievementId.eUnlockLevel_301:
            case AchievementId.eUnlockLevel_321:
            case AchievementId.eUnlockLevel_341:
                isLevelAchievement = true;
                break;
        }

        return isLevelAchievement;
    }
    void setButtonStatus(bool isAvailabelForClaim)
    {
        // A claimable stage gets the green sprite with the default material. Otherwise the button
        // gets the pink sprite drawn with the grayscale material. Both branches set
        // m_availableToClaim.
        if (isAvailabelForClaim == true)
        {
            m_RewardClaimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("claim");
            m_ButtonImg.sprite = m_GreenButton;
            m_ButtonImg.material = null;
            m_availableToClaim = true;
        }
        else
        {
            m_RewardClaimText.text = RYLocalizationManager.SharedInstance().getLocalizedString("reward");
            m_ButtonImg.sprite = m_PinkButton;
            m_ButtonImg.material = m_grayScaleMaterial;
            m_availableToClaim = false;
        }
    }
    void setRewardImg(Almevia.RewardTypes rewardType, int rewardCount)
    {
        // Starts from the single-gold sprite at unit scale. The gold-bar case sets the same sprite
        // and the star case leaves it, so both cases end on m_SingleGold.
        m_RewardImageIcon.sprite = m_SingleGold;
        m_RewardImageIcon.transform.localScale = Vector3.one;
        switch (rewardType)
        {
            case Almevia.RewardTypes.eGoldBars:
                m_RewardImageIcon.sprite = m_SingleGold;

                break;

            case Almevia.RewardTypes.eStars:

                break;
        }
    }

    /// <summary>
    /// Gets the fill amount value.
    /// </summary>
    /// <returns>The fill amount value.</returns>
    /// <param name="currentProgress">Current progress.</param>
    /// <param name="target">Target.</param>
    float GetFillAmountValue(int currentProgress, int target)
    {
        // Integer arithmetic truncates before the float conversion. Progress 3 of target 7 gives
        // 300 / 7 = 42, then 0.42. target must be nonzero, and the result is capped at 1 once
        // progress reaches the target.
        float  value = (currentProgress * 100) / target;
        float fillAmount = value / 100;

        if (fillAmount >= 1)
            fillAmount = 1.0f;
        return  fillAmount;      
    }

    /// <summary>
    /// Animates the fill effect.
    /// </summary>
    void AnimateFillEffect(float fillValue,float inTime)
    {     
        // Starts from the bar's current fill. DOTween.To calls UpdateFillAmount each frame with
        // the interpolated value.
        float startValue = m_AchievementFillImg.fillAmount;
        DOTween.To(UpdateFillAmount, startValue, fillValue, inTime).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Updates the fill amount.
    /// </summary>
    /// <param name="value">Value.</param>
    void UpdateFillAmount(float value)
    {
        m_AchievementFillImg.fillAmount = value;
    }
    public void OnClickClaim()
    {
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
        if (m_availableToClaim)
        {
            // Cleared first so this stage is claimed once. InitializeCell below recomputes the
            // flag.
            m_availableToClaim = false;

            // Marks as claimed the stage at the current claimed count, which is the stage whose
            // reward setStageData read.
            RYAchievementManager.SharedInstance().SetClaimStatus(myAchievementId, achievedAndClaimedStruct.ClaimedCountPerAchievement, true);
            // Adds rewardCount to the stored gold-bar balance.
            RYUserConfigManager.SharedInstance().SetUserBalance(Almevia.CurrencyType.eGoldBars, RYUserConfigManager.SharedInstance().GetUserBalance(Almevia.CurrencyType.eGoldBars) + rewardCount, true);
            RYAnalyticsEventManager.SharedInstance().GoldSourceByLevel(rewardCount, "achievemnets");

            if (myAchievementId == AchievementId.eUpgrade_x_chefsTo_lvl_y)
            {

                // Chef-upgrade achievements are re-checked after the claim, before the cell is
                // rebuilt.
                RYAchievementManager.SharedInstance().AchievementCheckAfterChefUpgrade();
            }
            // Re-reads the counts, so the row moves to the next stage or to the completed layout
            // before the claimed event is raised.
            InitializeCell(myAchievementId);
            GameEventManager.Instance.onEventAchievementClaimed((int)myAchievementId);
        }
    }

    /// <summary>
    /// Determines whether this instance is ready for claim.
    /// </summary>
    /// <returns><c>true</c> if this instance is ready for claim; otherwise, <c>false</c>.</returns>
    public bool IsReadyForClaim()
    {
        bool isReadytoClaim = false;
        // A hidden button means every stage is claimed, so the cell reports false then.
        if (m_ButtonImg.gameObject.activeSelf)
        {
            isReadytoClaim = m_availableToClaim;
        }
        return isReadytoClaim;
    }

    public void PointerEnterEvent()
    {
        isClickEnabled = true;
    }

    public void OnPointerOutEvent()
    {
        isClickEnabled = false;
    }

    public void OnPointerUpEvent()
    {
        // A click counts only when pointer-up follows an enter with no exit in between. The flag
        // is cleared either way.
        if (isClickEnabled)
        {
            OnClickClaim();
        }
        isClickEnabled = false;
    }
}
