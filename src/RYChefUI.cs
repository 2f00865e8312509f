/*
 * Drives a chef or booster Spine skeleton shown as a UI SkeletonGraphic. AssignChefProperties
 * loads a chef's skeleton, caches its animation and skin names, reads the saved levels, applies
 * the evolve skin and fills booster and hit-point data from the chef table.
 * AssignIngredientProperties instead loads the booster skeleton chosen by the chef's booster type
 * and an ingredient type. The play methods start only clips found in the cached names, and all
 * finish through OnLoopCycleComplete, which fires one stored callback. UpdateChefLevel saves new
 * levels through RYUserConfigManager but leaves the skin to ChangeChefLook.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using Almevia.SpineController;

public class RYChefUI : RYSpineAnimationUIModel
{
    #region MEMBERS

    private Almevia.IngredientsType mChefIngredientType = Almevia.IngredientsType.eFruits;

    private Almevia.ChefType mChefType = Almevia.ChefType.eLeo;

    private RYBoosterMeter mBoosterMeter;

    private SkeletonDataAsset mChefSpineAsset;
    
    private Almevia.IngredientBoosters mBoosterType = Almevia.IngredientBoosters.eHorizontalBooster;

    private int mChefUpgradeLevel = 1;

    private int mChefEvolveLevel = 1;

    private int mBoosterRange;

    private int mBoosterTrigger;

    private int mBoosterProgressCount;

    private int mChefHitPoint = 1;

    /// <summary>
    /// One pending callback shared by all play methods; a new non-null callback replaces it, and it
    /// is cleared when it fires.
    /// </summary>
    private Action<bool> mCallback;

    /// <summary>
    /// Filled from whichever skeleton was last assigned; the play and skin methods check names
    /// against these lists.
    /// </summary>
    private List<string> mAnimations = new List<string>();

    private List<string> mSkins = new List<string>();


    #endregion

    #region PROPERTY   

    public Almevia.IngredientsType INGRDIENT_TYPE
    {
        get
        {
            return mChefIngredientType;
        }
    }

    public int CHEF_LEVEL
    {
        get
        {
            return mChefUpgradeLevel;
        }
    }

    public int EVOLVE_LEVEL
    {
        get
        {
            return mChefEvolveLevel;
        }
    }

    public Almevia.ChefType CHEF_Type
    {
        get
        {
            return mChefType;
        }
    }

    public Almevia.IngredientBoosters CHEF_BOOSTER
    {
        get
        {
            return mBoosterType;
        }
    }

    public int BOOSTER_RANGE
    {
        get
        {
            return mBoosterRange;
        }
    }

    public int BOOSTER_TRIGGER_COUNT
    {
        get
        {
            return mBoosterTrigger;
        }
    }

    public int BOOSTER_PROGRESS_COUNT
    {
        get
        {
            return mBoosterProgressCount;
        }
    }

    public int CHEF_HIT_POINT
    {
        get
        {
            return mChefHitPoint;
        }
    }

    public RYBoosterMeter BOOSTER_METER
    {
        get
        {
            return mBoosterMeter;
        }
        set
        {
            mBoosterMeter = value;

            mBoosterMeter.InitializeProgressBars();
        }
    }

    /// <summary>
    /// Exposes the underlying SkeletonGraphic to callers that need direct access to it.
    /// </summary>
    public SkeletonGraphic SpineCompo
    {
        get
        {
            return SpineAnimationComponent;
        }
    }

    #endregion

    /// <summary>
    /// Reads the booster code using mChefType as the chef id, so mChefType must be set first; code
    /// 0 and any code outside 1 to 12 give eNone.
    /// </summary>
    void UpdateBoosters()
    {
        switch (Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam((int)mChefType, ChefParam.eBoosterType)))
        {
            case 0:
                mBoosterType = Almevia.IngredientBoosters.eNone;
                break;

            case 1:
                mBoosterType = Almevia.IngredientBoosters.eHorizontalBooster;
                break;

            case 2:
                mBoosterType = Almevia.IngredientBoosters.eVerticalBooster;
                break;

            case 3:
                mBoosterType = Almevia.IngredientBoosters.eConverterBooster;
                break;

            case 4:
                mBoosterType = Almevia.IngredientBoosters.e3MovesBooster;
                break;

            case 5:
                mBoosterType = Almevia.IngredientBoosters.eBomberBooster;
                break;

            case 6:
                mBoosterType = Almevia.IngredientBoosters.eCrossBlaster;
                break;

            case 7:
                mBoosterType = Almevia.IngredientBoosters.eMultipleIngredientConverter;
                break;

            case 8:
                mBoosterType = Almevia.IngredientBoosters.ePestBuster;
                break;

			case 9:
                mBoosterType = Almevia.IngredientBoosters.eExtraMatchBooster;
                break;
			
			case 10:
			    mBoosterType = Almevia.IngredientBoosters.eIngredientRotator;
				break;
			
			case 11:
			    mBoosterType = Almevia.IngredientBoosters.eDiagonalBooster;
				break;
			
			case 12:
			    mBoosterType = Almevia.IngredientBoosters.eMagicalHatBooster;
				break;

            default:
                mBoosterType = Almevia.IngredientBoosters.eNone;
                break;
        }
    }

    #region PUBLIC

    /// <summary>
    /// mChefType is set and the booster resolved before the skeleton lookup, because the asset is
    /// chosen by booster type and ingredient; level and stat fields are left untouched.
    /// </summary>
    public void AssignIngredientProperties(Almevia.IngredientsType inType, Almevia.ChefType inChef)
    {
        mChefType = inChef;

        UpdateBoosters();

        mChefSpineAsset = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData((int)mBoosterType, inType);
        AnimationModel = mChefSpineAsset;

        string[] animNames = new string[GetAnimationNames().Length];

        string[] skinNames = new string[GetSkinNames().Length];

        animNames = GetAnimationNames();

        skinNames = GetSkinNames();

        // Clearing drops names from the previous skeleton, so the lists describe only the new
        // asset.
        if (mAnimations != null)
        {
            mAnimations.Clear();
        }

        if (mSkins != null)
        {
            mSkins.Clear();
        }

        for (int i = 0; i < animNames.Length; i++)
        {
            mAnimations.Add(animNames[i]);
        }

        for (int i = 0; i < skinNames.Length; i++)
        {
            mSkins.Add(skinNames[i]);
        }

        ReInitialize(true);

    }

    /// <summary>
    /// Without a model, the play methods, UpdateChefLevel and ChangeChefLook do nothing until a new
    /// asset is assigned.
    /// </summary>
    public void setSkeletonModelNull()
    {

        AnimationModel = null;
    }

    /// <summary>
    /// Loads the chef's skeleton and caches its names before anything reads them, then takes levels
    /// from saved config and booster stats from the chef table for those levels.
    /// </summary>
    public void AssignChefProperties(int inChefID = (int) Almevia.ChefType.eLeo)
    {
        Almevia.ChefType chefType = (Almevia.ChefType) inChefID;

        mChefSpineAsset = RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset(chefType);
        AnimationModel = mChefSpineAsset;

        string[] animNames = new string[GetAnimationNames().Length];

        string[] skinNames = new string[GetSkinNames().Length];

        animNames = GetAnimationNames();

        skinNames = GetSkinNames();

        if (mAnimations != null)
        {
            mAnimations.Clear();
        }

        if (mSkins != null)
        {
            mSkins.Clear();
        }

        for (int i = 0; i < animNames.Length; i++)
        {
            mAnimations.Add(animNames[i]);
        }

        for (int i = 0; i < skinNames.Length; i++)
        {
            mSkins.Add(skinNames[i]);
        }

        // Set before UpdateBoosters, which uses it as the chef id.
        mChefType = (Almevia.ChefType) inChefID;

        mChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(chefType);
        mChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(chefType);

        // Applies the skin for the saved evolve level; the upgrade level plays no part in the
        // look.
        ChangeChefLook(mChefEvolveLevel, mChefUpgradeLevel);

        mChefIngredientType = (Almevia.IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefID, ChefParam.eIngredientType));

        UpdateBoosters();

        // Looked up for the upgrade and evolve levels read above, so these must follow them.
        mBoosterRange = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterRange, mChefUpgradeLevel, mChefEvolveLevel));

        mBoosterTrigger = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterTriggerCount, mChefUpgradeLevel, mChefEvolveLevel));

        mChefHitPoint = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eChefHitPoint, mChefUpgradeLevel, mChefEvolveLevel));
    }
    #endregion

    #region PRIVATE

    /// <summary>
    /// Gets the chef type for an ingredient type.
    /// </summary>
    /// <returns>The chef type for the ingredient.</returns>
    private Almevia.ChefType GetAnimationAssetFromIngredient(Almevia.IngredientsType inIngredientType)
    {
        // Writes its argument back into mChefIngredientType as a side effect; an unmapped
        // ingredient type falls through to eLeo.
        mChefIngredientType = inIngredientType;

        Almevia.ChefType chefType = Almevia.ChefType.eLeo;

        switch (inIngredientType)
        {
            case Almevia.IngredientsType.eFruits:
                chefType = Almevia.ChefType.eLeo;
                break;
            case Almevia.IngredientsType.eMeat:
                chefType = Almevia.ChefType.eLily;
                break;
            case Almevia.IngredientsType.eSpices:
                chefType = Almevia.ChefType.eAmy;
                break;
            case Almevia.IngredientsType.eVeggies:
                chefType = Almevia.ChefType.eBob;
                break;
            case Almevia.IngredientsType.eMilkProducts:
                chefType = Almevia.ChefType.ePops;
                break;
            default:
                break;
        }

        return chefType;
    }

    #endregion

    /// <summary>
    /// Plays a clip by its exact name at the given time scale; an unknown name plays nothing, while
    /// a supplied callback is still stored and waits for a later completion.
    /// </summary>
    public void PlayIngredientAnimation(string inAnimationName, bool inLoop = false, float inTimeScale = 1f, Action<bool> inCallback = null, bool inScale = true, bool setUpPose = true)
    {
        if (AnimationModel != null)
        {
            string animName = inAnimationName;

            if (inCallback != null)
            {
                mCallback = inCallback;
            }

            if (mAnimations.Contains(animName))
            {
                PlayAnimation(animName, OnLoopCycleComplete, inLoop, inTimeScale, setUpPose);
            }
        }
    }

    /// <summary>
    /// Resolves the clip as the in-game chef does, with cooking stepping down through lower levels.
    /// Tutorial states always use their bare names, and an uncached name falls back to requesting
    /// the idle clip.
    /// </summary>
    public void PlayChefAnimation(Almevia.ChefAnimationStatus inAnimState, bool inLoop = false, float inTimeScale = 1f, Action<bool> inCallback = null, bool inScale = true)
    {
        if (AnimationModel != null)
        {
            string animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);
            // Overwrites mChefEvolveLevel from saved config on every call, so the suffix follows
            // the stored level; a saved level of 2 tries "<name>_02" first.
            mChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(mChefType);

            string correctAnim = string.Format("{0}_{1}", animName, mChefEvolveLevel.ToString("00"));

            int lowLevelToLoop = mChefEvolveLevel;

            if (inAnimState == Almevia.ChefAnimationStatus.eCookingAnim)
            {
                // Example: with evolve level 3 and only "<name>_01" cached, the loop tries _03 and
                // _02, then stops at _01.
                while(!this.mAnimations.Contains(correctAnim))
                {
                    lowLevelToLoop--;

                    if (lowLevelToLoop >= 1)
                    {
                        correctAnim = string.Format("{0}_{1}", animName, lowLevelToLoop.ToString("00"));
                    }
                    else
                    {
                        correctAnim = animName;
                        break;
                    }
                }

                animName = correctAnim;
            }
            else if (this.mAnimations.Contains(correctAnim))
            {
                animName = correctAnim;
            }

            // Tutorial states discard any level suffix chosen above.
            switch (inAnimState)
            {
                case Almevia.ChefAnimationStatus.eTutIdle:
                    animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);

                    break;

                case Almevia.ChefAnimationStatus.eTutHappy:
                    animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);

                    break;


                case Almevia.ChefAnimationStatus.eTutEncourage:
                    animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);

                    break;

                default:
                    break;
            }



            // The callback is not tied to a state, so it fires on whichever clip next completes
            // through OnLoopCycleComplete.
            if (inCallback != null)
            {
                mCallback = inCallback;
            }

            if (mAnimations.Contains(animName))
            {
                PlayAnimation(animName, OnLoopCycleComplete, inLoop, inTimeScale, true);
            }
            else
            {
                animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(Almevia.ChefAnimationStatus.eIdleAnim);

                PlayAnimation(animName, OnLoopCycleComplete, inLoop, inTimeScale, true);
            }


          
        }
    }

    /// <summary>
    /// Always loops at time scale 1 and tries names in order: the clip with the current evolve
    /// suffix, the bare name, the "_01" clip, then idle. Example: at evolve 3 with only
    /// "&lt;name&gt;_01" cached, that clip plays.
    /// </summary>
    public void PlayChefUpgradeAnimation(Almevia.ChefAnimationStatus inAnimState, int inUpgradeLevel = 1)
    {
        if (AnimationModel != null)
        {
            string animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState) + "_" + mChefEvolveLevel.ToString("00");

            animName = !this.mAnimations.Contains(animName) ? RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState) : animName;

            string idleAnimation = RYSpineAnimationController.SharedInstance().GetChefAnimationName(Almevia.ChefAnimationStatus.eIdleAnim);

            if (mAnimations.Contains(animName))
            {
                PlayAnimation(animName, OnLoopCycleComplete, true, 1f, true);

            }
            else
            {
                animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState) + "_01";

                if (mAnimations.Contains(animName))
                {
                    PlayAnimation(animName, OnLoopCycleComplete, true, 1f, true);

                }
                else
                {
                    PlayAnimation(idleAnimation, OnLoopCycleComplete, true, 1f, true);

                }

            }
        }
    }

    /// <summary>
    /// Raising the evolve level resets the upgrade level to 0; otherwise only the upgrade level
    /// changes, and both are then saved. Example: at evolve 2, (3, 4) saves evolve 3 with upgrade
    /// 0. The skin changes only through ChangeChefLook.
    /// </summary>
    public void UpdateChefLevel(int inEvolveLevel, int inUpgardeLvl)
    {
        if (AnimationModel != null)
        {
           

            if (inEvolveLevel > mChefEvolveLevel)
            {
                mChefEvolveLevel = inEvolveLevel;

                mChefUpgradeLevel = 0;
            }
            else
            {
                mChefUpgradeLevel = inUpgardeLvl;
            }

			RYUserConfigManager.SharedInstance().SaveChefUpgradeLevel(mChefType, mChefUpgradeLevel, mChefEvolveLevel, false);

        }
    }

    /// <summary>
    /// The skin is the chef prefix plus the two-digit level passed in, so 3 gives prefix + "03";
    /// the chef comes from mChefIngredientType, and a missing skin leaves the look unchanged.
    /// </summary>
    public void ChangeChefLook(int inEvolveLevel, int inUpgardeLvl = 0)
    {
        if (AnimationModel != null)
        {
            Almevia.ChefType chefType = GetAnimationAssetFromIngredient(mChefIngredientType);

            string skinName = RYSpineAnimationController.SharedInstance().GetChefSkinName(chefType) + inEvolveLevel.ToString("00");

            if (mSkins.Contains(skinName))
            {
                base.ChangeSkin(skinName);
                ReInitialize(true);
            }
        }
    }

    /// <summary>
    /// Hides the base method so that callers of this class can apply only skins present in the
    /// cached list; the skeleton is rebuilt afterwards.
    /// </summary>
    public new void ChangeSkin(string skinName)
    {
        if (mSkins.Contains(skinName))
        {
            base.ChangeSkin(skinName);
            ReInitialize(true);
        }
    }

    /// <summary>
    /// Clears before invoking, so a callback that starts another animation can register its own.
    /// </summary>
    private void OnLoopCycleComplete(bool inStatus)
    {

        if (mCallback != null)
        {
            Action<bool> callback = mCallback;
            mCallback = null;
            callback.Invoke(true);
        }
    }

    /// <summary>
    /// Unlike the in-game chef, only the skeleton colour changes, with no tween and no platform.
    /// </summary>
    public void UpdateColorOfChef(Color inColor)
    {
        ChangeColor(inColor);
    }


    public void ScaleChef(float inScale)
    {
        if (this.gameObject != null)
        {
            // Linear iTween scale to the target on all three axes over 0.2 seconds.
            Hashtable hash = new Hashtable();
            hash["easetype"] = iTween.EaseType.linear;
            hash["time"] = 0.2f;
            hash["scale"] = new Vector3(inScale, inScale, inScale);
            iTween.ScaleTo(this.gameObject, hash);
        }
    }
}
