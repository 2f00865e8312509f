/*
 * Controls an in-game chef's Spine skeleton and its booster meter. AssignChefProperties loads the
 * skeleton for a chef id, caches its animation and skin names, and reads the saved evolve and
 * upgrade levels. It then pulls the ingredient, booster type and per-level stats from the chef
 * table, and fetches the base platform sprite from the parent RYChefHolder. PlayChefAnimation
 * turns a state into a level-suffixed clip name, rescales chef and platform, and routes completion
 * through OnLoopCycleComplete to one stored callback; the attentive methods chain clips through
 * that callback. The booster progress methods need BOOSTER_METER assigned first and report
 * progress as a fraction of the trigger count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Spine.Unity;
using Spine;
using DG.Tweening;
using Almevia.SpineController;

public class RYChefAnimation : RYSpineAnimationModel
{
    #region MEMBERS   

    /// <summary>
    /// Read by UpdateChefLevel to choose whose skin prefix is used; set from the chef table in
    /// AssignChefProperties.
    /// </summary>
    private Almevia.IngredientsType mChefIngredientType = Almevia.IngredientsType.eFruits;

    private Almevia.ChefType mChefType = Almevia.ChefType.eLeo;

    private RYBoosterMeter mBoosterMeter;

    private SkeletonDataAsset mChefSpineAsset;

    private Almevia.IngredientBoosters mBoosterType = Almevia.IngredientBoosters.eHorizontalBooster;

    private int mChefUpgradeLevel = 1;

    private int mChefEvolveLevel = 1;

    private int mBoosterRange;

    private int mBoosterTrigger;

    /// <summary>
    /// Progress toward the next booster trigger; reset to 0 once it reaches BOOSTER_TRIGGER_COUNT.
    /// </summary>
    private int mBoosterProgressCount;

    private int mChefHitPoint = 1;

    /// <summary>
    /// Stays -1 until AssignChefProperties runs; ShowBoosterTutorial uses it as the key into the
    /// chef table.
    /// </summary>
    private int mChefId = -1;

    /// <summary>
    /// The single pending completion callback, paired with anim so that only the completion of the
    /// state that registered it invokes it.
    /// </summary>
    private Action<bool> mCallback;

    /// <summary>
    /// Clip names cached from the current skeleton in AssignChefProperties; every play request is
    /// checked against this list, so a name missing from the asset is never played.
    /// </summary>
    private List<string> mAnimations = new List<string>();

    private List<string> mSkins = new List<string>();

    /// <summary>
    /// Once true, the animation, level, booster-meter, colour and attentive methods return at their
    /// first line; nothing in this class sets it back to false.
    /// </summary>
    private bool mShouldHalt = false;

    /// <summary>
    /// Base sprite taken from the parent RYChefHolder; it stays unassigned if that lookup fails.
    /// </summary>
    private SpriteRenderer mPlatform;

    private Renderer mChefRenderer;

    /// <summary>
    /// The state whose completion may fire mCallback; set together with mCallback in
    /// PlayChefAnimation.
    /// </summary>
    Almevia.ChefAnimationStatus anim;

    #endregion


    #region PROPERTY   

    public Almevia.IngredientsType INGRDIENT_TYPE
    {
        get
        {
            return mChefIngredientType;
        }
    }

	public SpriteRenderer CHEF_PLATFORM
    {
        get
        {
            return mPlatform;
        }
    }

    public bool SHOULD_HALT
    {
        set
        {
            mShouldHalt = value;
        }
    }

	public int CHEF_LEVEL
    {
        get
        {
            return mChefUpgradeLevel;
        }
    }

    public int CHEF_ID
    {
        get
        {
            return mChefId;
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
        // Assigning a meter immediately initializes its progress bars, so the value given here
        // must be non-null.
        set
        {
            mBoosterMeter = value;

            mBoosterMeter.InitializeProgressBars();
        }
    }

    #endregion

    /// <summary>
    /// Sets the chef renderer's order, and the platform's only while the current goal is not
    /// cleared. Any exception, such as one from fields not yet set by AssignChefProperties, is
    /// swallowed; a failure on the platform still leaves the chef renderer already changed.
    /// </summary>
    public void ChangeSortingOrder(int inOrder)
    {
        try
        {
            mChefRenderer.sortingOrder = inOrder;

            if(!RYGamePlayer.SharedInstance().isGoalCleared())
            {
                mPlatform.sortingOrder = inOrder;
            }
            
        }
        catch (Exception e)
        {


        }
   
    }

    /// <summary>
    /// Returns -1 when the renderer cannot be read, for example before AssignChefProperties has
    /// assigned it.
    /// </summary>
    public int getSortingOrder()
    {
     
        int currentOrder = -1;

        try
        {
            currentOrder = mChefRenderer.sortingOrder;

        }
        catch (Exception e)
        {
         
        }

        return currentOrder; 
    }



    #region PUBLIC

    /// <summary>
    /// Loads and configures everything else in this class, so playback, level and booster calls
    /// depend on it having run. The order matters: skeleton first, then cached names, then levels,
    /// then table stats for those levels, then platform and booster image.
    /// </summary>
    public void AssignChefProperties(int inChefID = (int) Almevia.ChefType.eLeo)
    {
        Almevia.ChefType chefType = (Almevia.ChefType) inChefID;

        mChefId = inChefID;

        mChefType = chefType;

        // The asset must be assigned and ReInitialize called before GetAnimationNames and
        // GetSkinNames, so the cached lists describe this chef's skeleton rather than the previous
        // one.
        mChefSpineAsset = RYSpineAnimationController.SharedInstance().GetChefSpineAnimationAsset(chefType);
        AnimationModel = mChefSpineAsset;
        ReInitialize();
		
		mChefRenderer = GetComponent<Renderer>();
        mChefRenderer.sortingOrder = 15;

        // These sized arrays are replaced by the returned arrays below; only the returned ones are
        // copied into the lists.
        string[] animNames = new string[GetAnimationNames().Length];

        string[] skinNames = new string[GetSkinNames().Length];

        animNames = GetAnimationNames();

        skinNames = GetSkinNames();

        if (mAnimations == null)
        {
            mAnimations = new List<string>();
        }

        // Clearing first keeps names from a previously assigned chef out of the lookup lists when
        // this object is reused.
        mAnimations.Clear();

        for (int i = 0; i < animNames.Length; i ++)
        {
            mAnimations.Add(animNames[i]);
        }

        if (mSkins == null)
        {
            mSkins = new List<string>();
        }

        mSkins.Clear();

        for (int i = 0; i < skinNames.Length; i ++)
        {
            mSkins.Add(skinNames[i]);
        }

        mChefEvolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel(chefType);
        mChefUpgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel(chefType);

        // Called with the levels just loaded, so inEvolveLevel never exceeds mChefEvolveLevel; the
        // call only reasserts the upgrade level and applies the matching evolve skin.
        UpdateChefLevel(mChefEvolveLevel, mChefUpgradeLevel);

        mChefIngredientType = (Almevia.IngredientsType)Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefID, ChefParam.eIngredientType));

        // Maps the table's numeric booster code onto the enum; code 0 and any code outside 1 to 12
        // both give eNone, so a code of 13 yields no booster.
        switch (Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefDataFromParam(inChefID, ChefParam.eBoosterType)))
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

        // Range, trigger count and hit points are looked up for the current upgrade and evolve
        // levels, so they must be read after the levels above.
        mBoosterRange = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterRange, mChefUpgradeLevel, mChefEvolveLevel));

        mBoosterTrigger = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eBoosterTriggerCount, mChefUpgradeLevel, mChefEvolveLevel));

        mChefHitPoint = Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(inChefID, ChefParam.eChefHitPoint, mChefUpgradeLevel, mChefEvolveLevel));

        
        // Fails silently if this object has no parent or the parent has no RYChefHolder, leaving
        // mPlatform unchanged and its sprite and order unset.
        try
            {
                mPlatform = this.transform.parent.GetComponent<RYChefHolder>().mChefBase;

                mPlatform.sprite = RYCellDisplayManager.SharedInstance().GetBaseForIngredient(mChefIngredientType);

                mPlatform.sortingOrder = 15;
            }
        catch (Exception e)
        {

        }
        
        // Does nothing until BOOSTER_METER has been assigned.
        UpdateBoosterImages();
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
    /// Resolves the state to a clip name, adjusts scale, stores the optional callback, then plays
    /// on track 0 at time scale 1. When halted or without a model nothing happens; when the
    /// resolved name is not cached, nothing plays, though a supplied callback is still stored.
    /// </summary>
    public void PlayChefAnimation(Almevia.ChefAnimationStatus inAnimState, bool inLoop = false, float inTimeScale = 1f, Action<bool> inCallback = null)
    {
        if (mShouldHalt)
        {
            return;
        }
        if (AnimationModel != null)
        {
            string animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inAnimState);


            // The evolve level is appended as two digits, so level 3 gives "<name>_03".
            string correctAnim = string.Format("{0}_{1}", animName, mChefEvolveLevel.ToString("00"));
            int lowLevelToLoop = mChefEvolveLevel;

            // Cooking steps down through lower levels until a cached clip exists: with evolve
            // level 3 it tries _03, _02, _01 and then the bare name, which ends the loop even if
            // that name is missing too.
            if (inAnimState == Almevia.ChefAnimationStatus.eCookingAnim)
            {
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


            // Captured before the new clip starts, so the repeat check below compares against what
            // is already playing.
            TrackEntry currentEntry = SpineAnimationComponent.state.GetCurrent(0);
            // Idle sets the scale to 0.20 unless the meter exists and is full, in which case the
            // current scale is kept. Idle also resets the chef's corner position and clears the
            // cooking flag. Dance uses 0.20 and every other state 0.27.
            if (inAnimState == Almevia.ChefAnimationStatus.eIdleAnim)
            {
                if (mBoosterMeter == null || !mBoosterMeter.isMeterFilled())
                {
                    ScaleChef(0.20f);
                }

                if (RYGameSceneManager.SharedInstance() != null)
                {
                    RYGameSceneManager.SharedInstance().mChefController.ResetCornerChefPosition(this);
                    RYGameSceneManager.SharedInstance().mChefController.IS_COOKING_PLAYING = false;
                }


            }
            else if (inAnimState == Almevia.ChefAnimationStatus.eDanceAnim)
            {
                ScaleChef(0.20f);
            }
            else
            {
                ScaleChef(0.27f);
            }


            // An idle request matching the clip and loop flag already on track 0 returns here, so
            // idle is not restarted and its callback is not stored; the scaling above has still
            // been applied.
            if (currentEntry != null)
            {
                if (currentEntry.Animation.name.Equals(animName))
                {
                    if (inAnimState == Almevia.ChefAnimationStatus.eIdleAnim)
                    {
                        if (inLoop == currentEntry.Loop)
                        {
                            return;
                        }
                    }
                }
            }

            // A new callback replaces any pending one; without one, the previous callback and its
            // state stay registered.
            if (inCallback != null)
            {
                mCallback = null;
                anim = inAnimState;
                mCallback = inCallback;
            }

            if (mAnimations.Contains(animName))
            {
                // Each completion is reported with this call's state, so OnLoopCycleComplete
                // invokes the stored callback only when the registering state is the one
                // finishing.
                PlayAnimation(animName, (resp) => { OnLoopCycleComplete(true, inAnimState); }, inLoop, 1f, true);
            }
        }
    }

    /// <summary>
    /// Raising the evolve level resets the upgrade level to 0; an equal or lower evolve level only
    /// takes the new upgrade level. Example: at evolve 2, calling (3, 5) gives evolve 3 and upgrade
    /// 0, while (2, 5) gives upgrade 5.
    /// </summary>
    public void UpdateChefLevel(int inEvolveLevel, int inUpgardeLvl)
    {
        if (mShouldHalt)
        {
            return;
        }
        if (AnimationModel != null)
        {
            Almevia.ChefType chefType = GetAnimationAssetFromIngredient(mChefIngredientType);

            if (inEvolveLevel > mChefEvolveLevel)
            {
                mChefEvolveLevel = inEvolveLevel;

                mChefUpgradeLevel = 0;
            }
            else
            {
                mChefUpgradeLevel = inUpgardeLvl;
            }

            // The skin name is the chef's prefix plus the two-digit evolve level, so evolve 2
            // gives prefix + "02"; a skin missing from the asset leaves the current skin in place.
            string skinName = RYSpineAnimationController.SharedInstance().GetChefSkinName(chefType) + mChefEvolveLevel.ToString("00");

            if (mSkins.Contains(skinName))
            {
                ChangeSkin(skinName);
                ReInitialize();
            }
        }
    }

    /// <summary>
    /// Clears mCallback before invoking it, so a callback that starts another animation with its
    /// own callback, as RevertFromAttentiveLoop does, does not have that new one wiped.
    /// </summary>
    private void OnLoopCycleComplete(bool inStatus, Almevia.ChefAnimationStatus instatus)
    {
        if (mCallback != null && anim == instatus)
        {
            Action<bool> callback = mCallback;
            mCallback = null;
            callback.Invoke(true);
        }
    }

    /// <summary>
    /// Adds count to the stored progress and shows the ratio on the meter, then resets progress to
    /// 0 once it reaches the trigger count, dropping any excess. Example with trigger 5: progress 3
    /// plus 1 shows 0.8 and keeps 4; progress 3 plus 4 shows 1.4 and resets to 0.
    /// </summary>
    public void UpdateBoosterProgressCount(int count)
    {
        if (mShouldHalt)
        {
            return;
        }

        bool status = true;

        // Bob at level 4 or below and Leo at level 5 or below get no meter update and accumulate
        // no progress.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 4 && this.CHEF_Type == Almevia.ChefType.eBob)
        {
            status = false;
        }

        else if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 5 && this.CHEF_Type == Almevia.ChefType.eLeo)
        {
            status = false;
        }

        if (status)
        {
            // An inactive chef ignores the update entirely, so counts received while hidden are
            // not kept.
            if(this.gameObject.activeSelf)
            {
                mBoosterMeter.gameObject.SetActive(true);

                mBoosterProgressCount = mBoosterProgressCount + count;

                // With a trigger count of 0 this float division yields infinity, or NaN for 0/0,
                // and the next line resets progress to 0.
                mBoosterMeter.UpdateBoosterMeter((float)mBoosterProgressCount / (float)this.BOOSTER_TRIGGER_COUNT);

                mBoosterProgressCount = mBoosterProgressCount < this.BOOSTER_TRIGGER_COUNT ? mBoosterProgressCount : 0;
            }


        }



    }

    /// <summary>
    /// Shows what the meter would read after adding count, without storing that count. Example with
    /// trigger 5 and progress 3: a count of 2 shows 1.0 while stored progress stays 3.
    /// </summary>
    public void UpdateProgressiveMeter(int count)
    {
        if (mShouldHalt)
        {
            return;
        }

        bool status = true;

        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 4 && this.CHEF_Type == Almevia.ChefType.eBob)
        {
            status = false;
        }

        else if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 5 && this.CHEF_Type == Almevia.ChefType.eLeo)
        {
            status = false;
        }

        if (status)
        {
            if (this.gameObject.activeSelf)
            {
                mBoosterMeter.gameObject.SetActive(true);

                mBoosterMeter.UpdateProgressiveMeter((float)(mBoosterProgressCount + count) / (float)this.BOOSTER_TRIGGER_COUNT);

                // Only zeros progress that had already reached the trigger count; the previewed
                // count never changes the stored value.
                mBoosterProgressCount = mBoosterProgressCount < this.BOOSTER_TRIGGER_COUNT ? mBoosterProgressCount : 0;
            }

        }
    }


    public void HideBoosterMeter()
    {

        mBoosterMeter.AnimateDisable();
    }

    public void UpdateBoosterImages()
    {
        if (mBoosterMeter != null)
        {
            mBoosterMeter.UpdateBoosterImage(mBoosterType, this);
        }
    }

    /// <summary>
    /// Sets the platform colour at once, then tweens the skeleton colour through FadeColor over 0.3
    /// seconds; a fully transparent colour also disables every booster meter through the chef
    /// controller.
    /// </summary>
    public void UpdateColorOfChef(Color inColor)
    {
        if (mShouldHalt)
        {
            return;
        }
        if (mPlatform != null)
        {
            mPlatform.color = inColor;
        }

        if (inColor.a == 0)
        {
            RYGameSceneManager.SharedInstance().mChefController.DisableAllBoosterMeters();
        }
        // The tween's start value is read from mPlatform.color, which already equals inColor at
        // this point.
        DOTween.To(()=> mPlatform.color, FadeColor, inColor, 0.3f);
    }

    void FadeColor(Color color)
    {
        ChangeColor(color);
    }
    /// <summary>
    /// The platform is set instantly to 0.2 larger than the target, so 0.27 gives 0.47, while the
    /// chef itself tweens to the target over 0.2 seconds.
    /// </summary>
    public void ScaleChef(float inScale)
    {
        if (this.gameObject != null)
        {
            mPlatform.transform.localScale = new Vector3(inScale+0.2f, inScale+0.2f, inScale+0.2f);
            this.transform.DOScale(new Vector3(inScale, inScale, inScale), 0.2f);
        }
    }

    /// <summary>
    /// Leaves the attentive loop by playing the reverse clip and chaining a looping idle on its
    /// completion; from any other clip it goes straight to looping idle.
    /// </summary>
    public void RevertFromAttentiveLoop()
    {
        if (mShouldHalt)
        {
            return;
        }
        TrackEntry currEntry = SpineAnimationComponent.state.GetCurrent(0);
        string animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(Almevia.ChefAnimationStatus.eAttentiveLoop);
        if (currEntry != null && animName.Equals(currEntry.Animation.name))
        {
            PlayChefAnimation(Almevia.ChefAnimationStatus.eAttentiveReverse, false, 1f, (resp) =>
                              {
                PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true);
            });
        }
        else
        {
            PlayChefAnimation(Almevia.ChefAnimationStatus.eIdleAnim, true);
        }
    }

    /// <summary>
    /// Plays the attentive intro once and, on its completion, hands off to PlayAttentiveLoop.
    /// </summary>
    public void PlayAttentive()
    {
        PlayChefAnimation(Almevia.ChefAnimationStatus.eAttentiveAnim, false, 1f, (resp) =>
                          {
            PlayAttentiveLoop();
        });
    }

    /// <summary>
    /// Starts the loop only if the attentive intro is still on track 0, so any clip started in
    /// between cancels the hand-off; when it does start, the controller is marked as attentive.
    /// </summary>
    public void PlayAttentiveLoop()
    {
        if (mShouldHalt)
        {
            return;
        }
        TrackEntry currEntry = SpineAnimationComponent.state.GetCurrent(0);
        string animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(Almevia.ChefAnimationStatus.eAttentiveAnim);
        if (currEntry != null && animName.Equals(currEntry.Animation.name))
        {
            RYGameSceneManager.SharedInstance().mChefController.IS_ATTENTIVE_PLAYING = true;
            PlayChefAnimation(Almevia.ChefAnimationStatus.eAttentiveLoop, true);
        }
    }

    /// <summary>
    /// Only special chefs qualify. With no tutorial active, it queues the special-booster tutorial
    /// for this chef's booster. Then, if that tutorial is current, it displays it, animates the
    /// given cell and lifts the cell to sorting order 20.
    /// </summary>
    public void ShowBoosterTutorial(RYCell inCell)
    {
        Almevia.ChefSpecialType lChefType = (Almevia.ChefSpecialType) Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(this.CHEF_ID, ChefParam.eChefSpecialType));

        if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null && lChefType == Almevia.ChefSpecialType.eSpecial)
        {
            RYTutorialManager.SharedInstance().SetSpecialChefBoosterTutorial(this.CHEF_BOOSTER);
        }

        if (lChefType == Almevia.ChefSpecialType.eSpecial && 
            RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && 
            RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_TYPE == Almevia.TutorialType.eSpecialBoosterTutorial)
        {
            RYTutorialManager.SharedInstance().DisplayTheCurrentTutorial();

            RYGameSceneManager.SharedInstance().mGridManager.animateCellForTutorial(inCell);
            inCell.changeSortingOrder(20);

           
        }
    }

    /// <summary>
    /// Compares the state's unsuffixed clip name with what is on track 0.
    /// </summary>
    public bool IsAnimationRunning(Almevia.ChefAnimationStatus inStatus)
    {
        bool status = false;

        TrackEntry currEntry = SpineAnimationComponent.state.GetCurrent(0);
        string animName = RYSpineAnimationController.SharedInstance().GetChefAnimationName(inStatus);
        if (currEntry != null && animName.Equals(currEntry.Animation.name))
        {
            status = true;
        }

        return status;
    }

    /// <summary>
    /// Unlike ChangeSortingOrder, this leaves the platform alone, has no exception guard and
    /// re-initializes the skeleton after the change.
    /// </summary>
    public void ChanegeSortingOrder(int order)
    {

        mChefRenderer.sortingOrder = order;
       
        ReInitialize();
    }
}
