/*
 * Keeps a grid cell's look in step with its game state. CELL_TYPE works out a category from the
 * ingredient index, blocker type and blocker strength, and it does this again on every read. The
 * changeCellTypeTo overloads only overwrite that state, so a caller has to run updateSkeletonData
 * or updateCellDisplay afterwards to redraw. The redraw picks Spine skeleton assets for the
 * ingredient (or booster) layer and the blocker layer, shows or hides each one, applies skins
 * through changeBlockerSkin, and sets the counter text. The fly coroutines play the pop or fly
 * sequence, clear the cell through changeCellTypeTo, and then redraw it.
 */
#region using
using System.Collections;
using System.Collections.Generic;
using Almevia;
using Spine.Unity;
using TMPro;
using UnityEngine;

#endregion

public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// Computed from scratch on each read, with no caching, and the checks run in priority order.
    /// For example, a cell holding eStar under an eWoodenCrate returns eCrate, because the crate
    /// test comes first. The ingredient lookups run before the invalid check, so an invalid cell
    /// still queries the RYGamePlayer singleton.
    /// </summary>
    public CellTypes CELL_TYPE
    {
        get
        {
            var isBreakableBlocker = RYGamePlayer.SharedInstance().IsBreakableBlocker(m_cellBlockerType);
            bool isPiece = false;
            bool isCandyType = false;
            // Linear scan of the item-ingredient list. It only sets isPiece, which is tested near
            // the end, so the blocker categories win over eItem.
            for (int i = 0, iCount = RYGamePlayer.SharedInstance().kItemTypesIngredients.Count; i < iCount; i++)
            {
                if (RYGamePlayer.SharedInstance().kItemTypesIngredients[i] == m_cellIndex)
                {
                    isPiece = true;
                    break;
                }
            }

            isCandyType = RYGamePlayer.SharedInstance().IsCandyTypeIngredient(m_cellIndex);

            if (m_invalidCell)
            {
                return CellTypes.eInvalid;
            }

            // Empty needs both fields to be none. A cell with no ingredient but with a blocker
            // falls through to the blocker checks.
            if ((m_cellIndex == IngredientsType.eNone) && (m_cellBlockerType == IngredientBlockers.eNone))
            {
                return CellTypes.eEmpty;
            }

            if (isBreakableBlocker)
            {
                return CellTypes.eBreakableBlocker;
            }

            if (m_cellBlockerType == IngredientBlockers.eLargeBlockerBottom)
            {
                return CellTypes.eLargeBlockerBottom;
            }

            // All six counter blocker variants map to eGlaze. Elsewhere, eGlaze and eBasket are
            // the categories that show m_blocker_strength in the counter text.
            if (m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker ||
                m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
                m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker ||
                m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker ||
                m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker ||
                m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
            {
                return CellTypes.eGlaze;
            }

            if (m_cellBlockerType == IngredientBlockers.eWoodenCrate)
            {
                return CellTypes.eCrate;
            }


            // eBroomStick is reported as eStar as well.
            if (m_cellIndex == IngredientsType.eStar || m_cellIndex == IngredientsType.eBroomStick)
            {
                return CellTypes.eStar;
            }

            if (isCandyType)
            {
                return CellTypes.eCandies;
            }

            if (isPiece)
            {
                return CellTypes.eItem;
            }

            if (m_cellBlockerType == IngredientBlockers.eCandyBasket)
            {
                return CellTypes.eBasket;
            }

            if (m_cellBlockerType == IngredientBlockers.ePlant ||
                m_cellBlockerType == IngredientBlockers.eBreadToaster ||
                m_cellBlockerType == IngredientBlockers.ePopCornMachine)
                return CellTypes.ePlant;

            if (m_cellBlockerType == IngredientBlockers.eChocolateMonster)
                return CellTypes.eChocolateMonster;
            if (m_cellBlockerType == IngredientBlockers.ePumpkin)
                return CellTypes.ePumkin;
                
            // Crab crate depends on strength: 2 gives eCrabCrate and 1 gives eCrab. Any other
            // strength matches none of the later checks and returns eNormal.
            if (m_cellBlockerType == IngredientBlockers.eCrabCrate && m_blocker_strength == 2)
                return CellTypes.eCrabCrate;
            if (m_cellBlockerType == IngredientBlockers.eCrabCrate && m_blocker_strength == 1)
                return CellTypes.eCrab;
            if (m_cellBlockerType == IngredientBlockers.eBlueberry)
                return CellTypes.eJar;
            if (m_cellBlockerType == IngredientBlockers.eJumpingChocolateMonster)
                return CellTypes.eJumpingMonster;
            if (m_cellBlockerType == IngredientBlockers.eWobblyJelly)
                return CellTypes.eJelly;
            return CellTypes.eNormal;
        }
    }

    #region Members
    
    #region mUpdateDisplay
    
    public bool FORCE_UPDATE_DISPLAY
    {
        get
        {
            return mUpdateDisplay;
        }
        set
        {
            mUpdateDisplay = value;
        }
    }
    
    #endregion
    
    #endregion
    
    #region Cell Destroy
    public void cellDestroy()
    {
	   
	    
    }
    #endregion

    #region Change Cell Type 

    /// <summary>
    /// Replaces the booster reference outright, so passing null leaves m_booster null; the redraw
    /// methods null-check it. Any strength of zero or less clears the noisy-rat flag. Counter text
    /// and skeletons are left untouched.
    /// </summary>
    public void changeCellTypeTo(
	    IngredientsType index,
	    IngredientBlockers inBlocker,
	    int inBlockerStrength = 0,
	    BoosterData boosterData = null)
    {
	    m_cellIndex = index;
	    m_booster = boosterData;
	    m_cellBlockerType = inBlocker;
	    m_blocker_strength = inBlockerStrength;

	    if (m_blocker_strength <= 0)
	    {
		    m_colorEaterData.m_isNoisyRat = false;
	    }
    }

    /// <summary>
    /// Unlike the BoosterData overload, this one keeps the existing booster object and writes the
    /// index and range into it, creating one only if m_booster is null.
    /// </summary>
    public void changeCellTypeTo(
	    IngredientsType index,
	    IngredientBlockers inBlocker,
	    int inBlockerStrength,
	    int boosterType,
	    int range)
    {
	    m_cellIndex = index;

	    if (m_booster == null)
	    {
		    m_booster = new BoosterData();
	    }

	    m_booster.m_boosterIndex = boosterType;
	    m_booster.m_boosterRange = range;
	    m_cellBlockerType = inBlocker;
	    m_blocker_strength = inBlockerStrength;

	    if (m_blocker_strength <= 0)
	    {
		    m_colorEaterData.m_isNoisyRat = false;
	    }
	    
    }

    /// <summary>
    /// A null argument resets the cell to empty with a fresh BoosterData and hides the counter. The
    /// color-eater, plant and monster data are left as they were in that case. A non-null argument
    /// also copies those three data objects, which the other overloads never touch.
    /// </summary>
    public void changeCellTypeTo(RYCellDetails cellDetails)
    {
	    if (null == cellDetails)
	    {
		    m_cellIndex = IngredientsType.eNone;
		    m_blocker_strength = 0;
		    m_cellBlockerType = IngredientBlockers.eNone;
		    m_booster = new BoosterData();
		    m_CounterBlockerCountText.gameObject.SetActive(false);
	    }
	    else
	    {
		    m_cellIndex = cellDetails.INGREDIENT_TYPE;
		    m_blocker_strength = cellDetails.BLOCKER_STRENGTH;

		    if (null == m_booster)
		    {
			    m_booster = new BoosterData();
		    }

		    m_booster.m_boosterIndex = cellDetails.BOOSTER_TYPE;
		    m_booster.m_boosterRange = cellDetails.BOOSTER_RANGE;
		    m_cellBlockerType = cellDetails.INGREDIENT_BLOCKER;
		    m_colorEaterData = cellDetails.COLOR_EATER_DATA;
		    m_plantData = cellDetails.PLANT_DATA;
		    m_monsterData = cellDetails.MONSTER_DATA;

		    // CELL_TYPE is read only after every field has been assigned, so it classifies the new
		    // state. For example, INGREDIENT_BLOCKER eCandyBasket with strength 4 shows "4".
		    if (CELL_TYPE == CellTypes.eGlaze || CELL_TYPE == CellTypes.eBasket)
		    {
			    RYUtilities.LogText("changeCell");
			    m_CounterBlockerCountText.gameObject.SetActive(true);
			    m_CounterBlockerCountText.text = m_blocker_strength.ToString();
		    }
		    else
		    {
			    m_CounterBlockerCountText.gameObject.SetActive(false);
		    }
	    }
    }

    #endregion

    #region Update Display

    /// <summary>
    /// The booster skeleton takes precedence over the ingredient skeleton. Everything after the
    /// comparison, including blocker layer, skin, sorting order 12 and idle animation, runs only
    /// when the ingredient asset actually changed. Here the ingredient model is active if the asset
    /// is non-null or the cell is eEmpty, while updateCellDisplay requires non-null and not empty.
    /// </summary>
    public void updateSkeletonData()
    {
	    SkeletonDataAsset skeleton = null;

	    if (m_booster != null && m_booster.m_boosterIndex != BoosterType.eNone)
	    {
		    skeleton = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData(m_booster.m_boosterIndex, m_cellIndex);
		}
		else
		{
			skeleton = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(CELL_INDEX,
				RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
		}

		if (m_cellSpinModel.getSkeletonAsset() != skeleton)
		{
			m_cellSpinModel.gameObject.SetActive(skeleton != null || CELL_TYPE == CellTypes.eEmpty);
			m_cellSpinModel.setSkeletonAsset(skeleton, this);
			if (m_cellIndex == IngredientsType.eStar)
			{
				m_cellSpinModel.changeSkin("blue");
			}

			// Item ingredients hide the counter and glaze or basket cells show the strength. Any
			// other type leaves the counter exactly as it was.
			if(RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(CELL_INDEX))
				m_CounterBlockerCountText.gameObject.SetActive(false);
			else if(CELL_TYPE == CellTypes.eGlaze || CELL_TYPE == CellTypes.eBasket)
			{
				RYUtilities.LogText("updateSkeleton");
				m_CounterBlockerCountText.text = m_blocker_strength.ToString();
				m_CounterBlockerCountText.gameObject.SetActive(true);
			}
			

			SkeletonDataAsset blockerSkeleton = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(m_cellBlockerType);
			m_blockerSpinModel.gameObject.SetActive(blockerSkeleton != null);
			m_blockerSpinModel.setSkeletonAsset(blockerSkeleton, this);
			changeBlockerSkin();
			changeSortingOrder(12);
			playCellAnimation(CellAnimations.eIdle);
		}
	}

	/// <summary>
	/// Drops the animation that is currently running from the three candidates so the next idle
	/// differs from it. If the current name is none of the three, Remove does nothing and all three
	/// stay eligible. The integer Random.Range excludes its upper bound, so the index stays within
	/// the list. The delay is a float between 1 and 4 seconds.
	/// </summary>
	public IEnumerator randomAnimationForItems()
	{
		

        var animNames = new List<string>();
        animNames.Add("item_idle_1");
        animNames.Add("item_idle_2");
        animNames.Add("item_pointing");

        animNames.Remove(currentRunningAnimation());
        var animToPlay = animNames[Random.Range(0, animNames.Count)];

        yield return new WaitForSeconds(Random.Range(1.0f, 4.0f));

        m_cellSpinModel.AddAnimation(animToPlay);
	}

	private void animationStarted()
	{
		
	}

	/// <summary>
	/// Waits one frame and then checks the blocker again, because it may have changed in that
	/// frame. The mouse idle sound plays at most once per run of this coroutine.
	/// </summary>
	public IEnumerator playIntervalSounds()
	{
		if (m_cellBlockerType == IngredientBlockers.eColorEater ||
		    m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
		{
			yield return null;

			if (m_cellBlockerType == IngredientBlockers.eColorEater ||
			    m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
			{
				RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_idle);
			}
		}
	}

    /// <summary>
    /// sets the skeleton animation data and update the components in the cell . 
    /// </summary>
    public void updateCellDisplay(bool withAnimation = true)
    {
	    // Clears any rotation left on the ingredient model, for example from an earlier animation,
	    // before the assets are reassigned.
	    m_cellSpinModel.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
	    m_cellSpinModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

	    SkeletonDataAsset skeleton = null;

	    if (m_booster != null && m_booster.m_boosterIndex != BoosterType.eNone)
	    {
		    
		    skeleton = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData(m_booster.m_boosterIndex, m_cellIndex);
		}
		else
		{
			skeleton = RYCellDisplayManager.SharedInstance().getSkeletonDataForCell(CELL_INDEX,
				RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
		}

		// Unlike updateSkeletonData, the counter text is refreshed on every call, whether or not
		// the skeleton changed.
		if (CELL_TYPE == CellTypes.eGlaze || CELL_TYPE == CellTypes.eBasket)
		{
			RYUtilities.LogText("updateCellDisplat1arg");
			m_CounterBlockerCountText.gameObject.SetActive(true);
			m_CounterBlockerCountText.text = m_blocker_strength.ToString();
		}
		else
		{
			m_CounterBlockerCountText.gameObject.SetActive(false);
		}
		

		if (m_cellSpinModel.getSkeletonAsset() != skeleton)
		{
			m_cellSpinModel.setSkeletonAsset(skeleton, this);
			m_cellSpinModel.gameObject.SetActive(skeleton != null && CELL_TYPE != CellTypes.eEmpty);
			if (m_cellIndex == IngredientsType.eStar)
			{
				m_cellSpinModel.changeSkin("blue");
			}

			playCellAnimation(CellAnimations.eIdle);
		}
			
		    
		SkeletonDataAsset blockerSkeleton =
			RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(m_cellBlockerType);

		// The blocker layer is compared separately, so a blocker change is redrawn even when the
		// ingredient asset stays the same.
		if (m_blockerSpinModel.getSkeletonAsset() != blockerSkeleton)
		{
			m_blockerSpinModel.setSkeletonAsset(blockerSkeleton, this);
			m_blockerSpinModel.gameObject.SetActive(blockerSkeleton != null);

			changeBlockerSkin();

			if (m_cellBlockerType == IngredientBlockers.eColorEater ||
			    m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
			{
				// Color eaters keep the ingredient at sorting order 12 and reposition it relative
				// to the eater.
				changeSortingOrder(12);
				positionIngredientForColorEater();
			}
			else
			{
				// Other cells put the ingredient back to local origin and unit scale. The listed
				// basket, crate, crab, egg, pot-style and mussel blockers skip
				// changeSortingOrder(12) and keep whatever order they already had.
				m_cellSpinModel.transform.localPosition = Vector3.zero;
				m_cellSpinModel.transform.localScale = Vector3.one;
				var isColorSpecificBlocker = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType);
				if (CELL_TYPE != CellTypes.eBasket &&
				    CELL_TYPE != CellTypes.eCrabCrate &&
				    CELL_TYPE != CellTypes.eCrab &&
				    CELL_TYPE != CellTypes.eCrate &&
				    m_cellBlockerType != IngredientBlockers.eStationaryChickenEgg &&
				    !isColorSpecificBlocker &&
				    m_cellBlockerType != IngredientBlockers.eMussels)
					changeSortingOrder(12);
			}
		}

		// With withAnimation, which defaults to true, the same assignments run again without the
		// change checks. Visibility, skin, position and sorting are reapplied, and idle restarts
		// even when no asset changed.
		if (withAnimation)
		{
			
			RYCellDisplayManager.SharedInstance()
				.getSkeletonDataForCell(CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());

			
			if (m_cellSpinModel.getSkeletonAsset() != skeleton)
			{
				m_cellSpinModel.setSkeletonAsset(skeleton, this);
				
			}
			m_cellSpinModel.gameObject.SetActive(skeleton != null && CELL_TYPE != CellTypes.eEmpty);
			if (m_cellIndex == IngredientsType.eStar)
			{
				m_cellSpinModel.changeSkin("blue");
			}

			if (m_blockerSpinModel.getSkeletonAsset() != blockerSkeleton)
			{
				m_blockerSpinModel.setSkeletonAsset(blockerSkeleton, this);
				
			}
			m_blockerSpinModel.gameObject.SetActive(blockerSkeleton != null);
			changeBlockerSkin();

			if (m_cellBlockerType == IngredientBlockers.eColorEater ||
			    m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
			{
				changeSortingOrder(12);
				positionIngredientForColorEater();
			}
			else
			{
				m_cellSpinModel.transform.localPosition = Vector3.zero;
				m_cellSpinModel.transform.localScale = Vector3.one;
				var isColorSpecificBlocker = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType);
				if (CELL_TYPE != CellTypes.eBasket && 
				    CELL_TYPE != CellTypes.eCrabCrate && 
				    CELL_TYPE != CellTypes.eCrab &&
				    CELL_TYPE != CellTypes.eCrate &&
				    m_cellBlockerType != IngredientBlockers.eStationaryChickenEgg &&
				    !isColorSpecificBlocker &&
				    m_cellBlockerType != IngredientBlockers.eMussels)
					changeSortingOrder(12);
			}

			playCellAnimation(CellAnimations.eIdle);
		}

		// Final override that runs after every earlier SetActive call: an empty ingredient index
		// hides the ingredient layer, and a none blocker hides the blocker layer.
		if (m_cellIndex == IngredientsType.eNone)
		{
			m_cellSpinModel.gameObject.SetActive(false);
		}

		if (m_cellBlockerType == IngredientBlockers.eNone)
		{
			m_blockerSpinModel.gameObject.SetActive(false);
		}
    }

    /// <summary>
    /// The glaze branch is a separate if, so it can run before the blocker-type chain below. The
    /// color-specific check at the end runs last, so its pot skin overrides any earlier skin. A
    /// glaze with strength 3 over eMeat hides the ingredient model and sets the blocker skin to
    /// "pink". A glaze with strength 0 changes neither.
    /// </summary>
    private void changeBlockerSkin()
    {
	   
	    if (CELL_TYPE == CellTypes.eGlaze)
	    {
		    if (m_blocker_strength > 0)
		    {
			    m_cellSpinModel.gameObject.SetActive(false);
			    var skin = "default";
			    switch (m_cellIndex)
			    {
				    case IngredientsType.eFruits:
					    skin = "red";
					    break;
				    case IngredientsType.eVeggies:
					    skin = "green";
					    break;
				    case IngredientsType.eMeat:
					    skin = "pink";
					    break;
				    case IngredientsType.eMilkProducts:
					    skin = "yellow";
					    break;
				    case IngredientsType.eSpices:
					    skin = "brown";
					    break;
					default:
						break;
			    }

			    m_blockerSpinModel.changeSkin(skin);
		    }
	    }

	    // The same-color eater takes its color from the cell's own ingredient index, falling back
	    // to "universal". The plain color eater always uses "universal".
	    if (m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
	    {
		    var skin = "universal";
		    switch (m_cellIndex)
		    {
			    case IngredientsType.eFruits:
				    skin = "red";
				    break;
			    case IngredientsType.eVeggies:
				    skin = "green";
				    break;
			    case IngredientsType.eMeat:
				    skin = "pink";
				    break;
			    case IngredientsType.eMilkProducts:
				    skin = "yellow";
				    break;
			    case IngredientsType.eSpices:
				    skin = "brown";
				    break;
				default:
					break;
		    }

		    m_blockerSpinModel.changeSkin(skin);
	    }
	    else if (m_cellBlockerType == IngredientBlockers.eColorEater)
	    {
		    var skin = "universal";
		    m_blockerSpinModel.changeSkin(skin);
	    }
	   
	    else if (m_cellBlockerType == IngredientBlockers.ePlant)
	    {
		    var skin = "tomato";
		    // The plant skin follows the level's ingredient set, not the cell: "strawbery" for
		    // eFruits sets and "tomato" otherwise.
		    if (RYGridConfigManger.Instance().getCurrentLevelIngredientSet() == IngredientSet.eFruits)
		    {
			    skin = "strawbery";
		    }

		    m_blockerSpinModel.changeSkin(skin);
	    }
	    else if (m_cellBlockerType == IngredientBlockers.eBreadToaster)
	    {
		    string skin = "grey";
		    // The toaster and popcorn machine read the color from m_plantData.m_ingredientType,
		    // not from m_cellIndex, so they depend on plant data copied in by
		    // changeCellTypeTo(RYCellDetails).
		    switch (m_plantData.m_ingredientType)
		    {
			    case IngredientsType.eFruits:
			    {
				    skin = "red";
				    break;
			    }
			    case IngredientsType.eMeat:
			    {
				    skin = "pink";
				    break;
			    }
			    case IngredientsType.eMilkProducts:
			    {
				    skin = "yellow";
				    break;
			    }
			    case IngredientsType.eVeggies:
			    {
				    skin = "green";
				    break;
			    }
			    case IngredientsType.eSpices:
			    {
				    skin = "brown";
				    break;
			    }
			    default:
			    {
				    skin = "grey";
				    break;
			    }
		    }

		    m_blockerSpinModel.changeSkin(skin);
	    }
	    else if (m_cellBlockerType == IngredientBlockers.ePopCornMachine)
	    {
		    string skin = "generic";
		    switch (m_plantData.m_ingredientType)
		    {
			    case IngredientsType.eFruits:
			    {
				    skin = "red";
				    break;
			    }
			    case IngredientsType.eMeat:
			    {
				    skin = "pink";
				    break;
			    }
			    case IngredientsType.eMilkProducts:
			    {
				    skin = "yellow";
				    break;
			    }
			    case IngredientsType.eVeggies:
			    {
				    skin = "green";
				    break;
			    }
			    case IngredientsType.eSpices:
			    {
				    skin = "brown";
				    break;
			    }
			    default:
			    {
				    skin = "generic";
				    break;
			    }
		    }

		    m_blockerSpinModel.changeSkin(skin);
	    }
	    else if (m_cellBlockerType == IngredientBlockers.eWobblyJelly)
	    {
		    // The jelly keeps "gray" for any index that is not one of the five colors.
		    string skin = "gray";
		    switch (m_cellIndex)
		    {
			    case IngredientsType.eFruits:
				    skin = "red";
				    break;
			    case IngredientsType.eVeggies:
				    skin = "green";
				    break;
			    case IngredientsType.eMeat:
				    skin = "pink";
				    break;
			    case IngredientsType.eMilkProducts:
				    skin = "yellow";
				    break;
			    case IngredientsType.eSpices:
				    skin = "brown";
				    break;
		    }

		    m_blockerSpinModel.changeSkin(skin);
	    }
	   
	    var isColorSpecificBlocker = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType);
	    if (isColorSpecificBlocker)
	    {
		    // Any color-specific blocker that is not one of the five listed pots keeps the "green"
		    // default.
		    var skin = "green";
		    switch (m_cellBlockerType)
		    {
			    case IngredientBlockers.eBrownPot:
				    skin = "brown";
				    break;
			    case IngredientBlockers.eRedPot:
				    skin = "red";
				    break;
			    case IngredientBlockers.eGreenPot:
				    skin = "green";
				    break;
			    case IngredientBlockers.ePinkPot:
				    skin = "pink";
				    break;
			    case IngredientBlockers.eYellowPot:
				    skin = "yellow";
				    break;
		    }
		    m_blockerSpinModel.changeSkin(skin);
	    }
    }
    #endregion

    #region Animation

    /// <summary>
    /// Swaps the ingredient model to the booster skeleton for index 256 paired with the current
    /// ingredient, then plays "ex0_selected". It skips the change check and leaves the blocker
    /// layer alone.
    /// </summary>
    public void mashRoomZeroAnimation()
    {
	    var skeleton = RYCellDisplayManager.SharedInstance().getBoosterSkeletonData(256, m_cellIndex);
	    m_cellSpinModel.setSkeletonAsset(skeleton);
	    m_cellSpinModel.playAnimation("ex0_selected", true);
    }
    #endregion

    #region Fly 

    /// <summary>
    /// The loop runs exactly once, so a blocker-free cell waits 0.2 s. With setNone the cell is
    /// cleared but keeps its booster reference. isAnimationCompleted turns true before the final
    /// 0.2 s wait and redraw, so code polling it can proceed before the display refreshes.
    /// </summary>
    private IEnumerator poperFlyAnimation(bool setNone)
    {
	    int count = 0;
	    isAnimationCompleted = false;
	    if (m_cellBlockerType == IngredientBlockers.eNone)
	    {
		    count = 0;
		    while (count < 1)
		    {
			    yield return new WaitForSeconds(0.2f);
			    count++;
		    }
	    }

	    if (setNone)
	    {
		    changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, m_booster);
	    }

	    isAnimationCompleted = true;
	    changeSortingOrder(12);
	    yield return new WaitForSeconds(0.2f);
	    updateCellDisplay();
    }

    /// <summary>
    /// Only a blocker-free, non-item, non-empty cell runs the single blast pass, in which a star
    /// also launches a reward fly. Afterwards a blocker cell hands off to boosterAffectedBlocker,
    /// and an item cell keeps its ingredient but loses its blocker. Any other cell is cleared after
    /// a delay of 0.5 s, used when it has a booster and the level-complete screen is not shown, or
    /// 0.2 s otherwise.
    /// </summary>
    private IEnumerator playPieceFly()
    {
	    int count = 0;
	    isAnimationCompleted = false;
	    if (m_cellBlockerType == IngredientBlockers.eNone && m_cellIndex != IngredientsType.eNone &&
	        !RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(m_cellIndex))
	    {
		    count = 0;

		    while (count < 1)
		    {
			    if (m_cellIndex == IngredientsType.eStar)
			    {
				    var matchingStarCollection =
					    RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableStarCollection();
				    matchingStarCollection.StartAnimation(gameObject.transform.position, Vector3.zero, RewardTypes.eStars, false);
			    }

			    // The pop sound is skipped once the level-complete screen has been shown, when a
			    // color bomb hit the cell, or when the bomber bit is set in the mAffectedBooster
			    // flags.
			    if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN && !mAffectedByColorBomb &&
			        (mAffectedBooster & BoosterType.e16_bomberBooster) == 0)
			    {
				    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredient_pop);
				}

				blastMove();
				// A missing booster is passed as BoosterType.eNone so eachCellBlast always
				// receives a value.
				StartCoroutine(eachCellBlast(m_booster != null ? m_booster.m_boosterIndex : BoosterType.eNone));
				animateScoreValueOnIngredient();
				
				// Holds the coroutine until IsNewBoosterEffectCompleted becomes true, so clearing
				// the cell waits for the booster effect to finish.
				yield return new WaitUntil(() =>
				{
					var check = true;
					return IsNewBoosterEffectCompleted == check;
				});
				count++;
			    
		    }
	    }
		    
		if (m_cellBlockerType != IngredientBlockers.eNone)
		{
			isAnimationCompleted = true;
			boosterAffectedBlocker();
			changeSortingOrder(12);
		}
		else
		{
			if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(m_cellIndex))
			{
				
				changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
				isAnimationCompleted = true;
				changeSortingOrder(12);
				yield return new WaitForSeconds(0.2f);
				updateCellDisplay();
				
			}
			else
			{
				var boosterExist = m_booster != null && m_booster.m_boosterIndex != BoosterType.eNone;
				var broomStickExist = IngredientsType.eBroomStick == m_cellIndex;

				changeSortingOrder(12);
				if (boosterExist && !RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
				{
					yield return new WaitForSeconds(0.5f);
				}
				else
				{
					yield return new WaitForSeconds(0.2f);
				}


				if (m_displayBroomStick)
				{
					// Waits until broomstickCellAnimationCompleted() returns false, then clears
					// the cell and resets m_displayBroomStick so the next pop takes the plain
					// path.
					yield return new WaitUntil(() => false == broomstickCellAnimationCompleted());
					changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, m_booster);
					updateCellDisplay();
					m_displayBroomStick = false;
					isAnimationCompleted = true;
				}
				else
				{
					changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, m_booster);
					updateCellDisplay();
					isAnimationCompleted = true;
				}
				
			}
				
		}

		// Reset on every exit path, so the color bomb flag only affects the sound check of this
		// one pop.
		mAffectedByColorBomb = false;
	}
	#endregion
}
