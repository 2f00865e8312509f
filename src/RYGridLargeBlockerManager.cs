/*
 * Spawns large blockers from a per-cell detail grid and keeps them in one list for other game code
 * to query. createLargeBlockerLayout walks the grid row by row and passes each detail to
 * createLargeBlockerObject. That method creates one object per UNIQUE_ID, offsets it by type and
 * size, scales it and parents it to the current grid. The remaining public methods scan the list:
 * by UNIQUE_ID, by blocker type plus targeted ingredient with strength left, for animation
 * completion, or to set the destruction flag on all.
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;

public class RYGridLargeBlockerManager : MonoBehaviour 
{
    #region Fields
    [SerializeField] GameObject pLargeBlockerPrefab;

    /// <summary>
    /// Null until the first blocker is spawned; every lookup treats null as no blockers.
    /// </summary>
    List<RYLargeBlocker> mLargeBlockerObjects;

    int mTotalRows;

    int mTotalColumns;
    #endregion

    #region Methods

    /// <summary>
    /// True when every blocker reports ANIMATION_COMPLETED, and also when there are none.
    /// </summary>
    public bool allLargeBlockerCellsAnimationCompleted()
    {
        bool animationCompleted = true;


        if (mLargeBlockerObjects != null)
        {
            for (int i = 0; i < mLargeBlockerObjects.Count; i++)
            {
                if (!mLargeBlockerObjects[i].ANIMATION_COMPLETED)
                {
                    animationCompleted = false;
                    break;
                }
            }
        }

        return animationCompleted;
    }

    /// <summary>
    /// Column j is placed at startx + baseHeight * 1.11098901 * j and row i at starty - baseHeight
    /// * i. A null cellLayout creates nothing. No cell-type check is made, so any non-null detail
    /// gets a spawn attempt.
    /// </summary>
    public void createLargeBlockerLayout(RYCell[,] cells, RYLargeBlockerDetails[,] cellLayout, int rowCount, int columnCount, float startx, float starty, float baseHeight)
    {

        mTotalRows = rowCount;
        mTotalColumns = columnCount;

        // Resetting the list restarts the UNIQUE_ID duplicate check, so a blocker listed in
        // several cells is spawned once, at the first cell reached.
        mLargeBlockerObjects = null;

        for (int i = 0; i < rowCount; i++)
        {
            for (int j = 0; j < columnCount; j++)
            {
                if (cellLayout != null)
                {
                    RYLargeBlockerDetails det = cellLayout[i,j];
                    if (det != null)
                    {
                        //Within Bounds
                        Vector3 position = new Vector3(startx + (baseHeight + baseHeight * 0.11098901f) * j, starty - baseHeight * 1 * i);
                        createLargeBlockerObject(det, position, baseHeight);
                    }
                }
            }
        }

    }

    //Layout of objects use top-left corner as reference
    Vector3 getFinalPosition(IngredientBlockers type, LargeBlockerSize blckSize, Vector3 intialPos, float width, float height)
    {
        // Offsets the cell position by type, and for eJamJarStack also by size; x grows rightward
        // and y falls. With width 1.1098901 and height 1, a 2x3 jam jar stack moves by
        // (+1.1098901, -0.5) and an eGroceryBag by (+0.55494505, -0.5). ePopCorn, ePopCornMachine,
        // eMussels, eJumpingChocolateMonster, eWobblyJelly and unlisted types keep the cell
        // position.
        Vector3 finalPos = intialPos;

        switch (type)
        {
            case IngredientBlockers.eEssenceBottle:

                finalPos.y = finalPos.y - height / 2;
                finalPos.x = finalPos.x + width / 2;

                break;

            case IngredientBlockers.ePopCorn:
            case IngredientBlockers.ePopCornMachine:
                break;

            case IngredientBlockers.eJamJarStack:
                // Sizes other than the three listed fall back to the half-cell offset.
                switch (blckSize)
                {
                    case LargeBlockerSize.eTwoTwo://2x2 size
                        finalPos.y = finalPos.y - height / 2;
                        finalPos.x = finalPos.x + width / 2;
                        break;
                    case LargeBlockerSize.eTwoThree://2x3 size
                        finalPos.y = finalPos.y - height / 2;
                        finalPos.x = finalPos.x + width;
                        break;
                    case LargeBlockerSize.eThreeTwo://3x2 size
                        finalPos.y = finalPos.y - height;
                        finalPos.x = finalPos.x + width / 2;
                        break;
                    default:
                        finalPos.y = finalPos.y - height / 2;
                        finalPos.x = finalPos.x + width / 2;
                        break;
                }
                break;
            case IngredientBlockers.eMussels:
                break;
            case IngredientBlockers.eJamJarQueue:
            case IngredientBlockers.eGroceryBag:

                finalPos.y = finalPos.y - height / 2;
                finalPos.x = finalPos.x + width / 2;
                break;
            case IngredientBlockers.eJumpingChocolateMonster:
            case IngredientBlockers.eWobblyJelly:
                break;
            case IngredientBlockers.eRainbowCake:
            case IngredientBlockers.ePizza:
                finalPos.y = finalPos.y - height / 2;
                finalPos.x = finalPos.x + width / 2;
                break;
        }


        return finalPos;
    }

    /// <summary>
    /// Sets ENABLE_BLOCKER_DESTRUCTION on every blocker; does nothing before any exist.
    /// </summary>
    public void setBlockerDestructionForAllBlockers(bool val)
    {
        if (mLargeBlockerObjects != null)
        {
            for (int i = 0; i < mLargeBlockerObjects.Count; i++)
            {
                mLargeBlockerObjects[i].ENABLE_BLOCKER_DESTRUCTION = val;
            }
        }
    }

    /// <summary>
    /// Returns the first blocker with this UNIQUE_ID, or null.
    /// </summary>
    public RYLargeBlocker getLargeBlockerObjectOfID(int id)
    {
        RYLargeBlocker lBlocker = null;
        if (mLargeBlockerObjects != null)
        {
            for (int i = 0; i < mLargeBlockerObjects.Count; i++)
            {
                if (mLargeBlockerObjects[i].UNIQUE_ID == id)
                {
                    lBlocker = mLargeBlockerObjects[i];
                    break;
                }
            }
        }
        return lBlocker;
    }

    void createLargeBlockerObject(RYLargeBlockerDetails deta, Vector3 initialPosition, float baseHeight)
    {
        // Cell size handed to the blocker: baseHeight * 1.1098901f wide and baseHeight tall.
        Vector2 cellDim = new Vector2(baseHeight * 1.1098901f, baseHeight);

        bool alreadyCreated = false;

        if (mLargeBlockerObjects != null)
        {
            for (int i = 0; i < mLargeBlockerObjects.Count; i++)
            {
                if (mLargeBlockerObjects[i].UNIQUE_ID == deta.UNIQUE_ID)
                {
                    alreadyCreated = true;
                    break;
                }
            }
        }

        if (!alreadyCreated)
        {
            IngredientBlockers type = deta.ID;

            // Large blockers are created with the identity rotation, not the ice prefab's
            // rotation.
            GameObject largeM = Instantiate(pLargeBlockerPrefab, 
                getFinalPosition(deta.ID, deta.BLOCKER_SIZE, initialPosition, baseHeight*1.1098901f, baseHeight), 
                Quaternion.identity) as GameObject;

            bool isIphoneX = RYUtilities.IsDeviceIPhoneX();
            // Multiplies the prefab's own scale by 1.8 when the device check returns true and by 2
            // otherwise, before initialize receives the cell size.
            largeM.transform.localScale = (isIphoneX ? 1.8f : 2f) * largeM.transform.localScale;

            largeM.GetComponent<RYLargeBlocker>().initialize(deta, cellDim);

            if (mLargeBlockerObjects == null)
                mLargeBlockerObjects = new List<RYLargeBlocker> ();

            mLargeBlockerObjects.Add(largeM.GetComponent<RYLargeBlocker> ());

            // SetParent with one argument keeps the world position and scale set above.
            largeM.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);

        }
    }

    /// <summary>
    /// Returns the live list, not a copy, and null before any blocker is spawned, so changes made
    /// by callers affect every lookup here.
    /// </summary>
    public List<RYLargeBlocker> CurrentLargeBlockerLayout()
    {
        return mLargeBlockerObjects;
    }

    /// <summary>
    /// Returns the first grocery bag that targets the ingredient and still has STRENGTH above zero,
    /// or null.
    /// </summary>
    public RYLargeBlocker GetGroceryBagOfCollectibleType(IngredientsType inType)
    {
        RYLargeBlocker lBlocker = null;
        if (mLargeBlockerObjects != null)
        {
            for (int i = 0; i < mLargeBlockerObjects.Count; i++)
            {
                if (mLargeBlockerObjects[i].LARGE_BLOCKER_TYPE == IngredientBlockers.eGroceryBag &&
                    mLargeBlockerObjects[i].IsTargettedIngredient(inType) &&
                    mLargeBlockerObjects[i].STRENGTH > 0)
                {
                    lBlocker = mLargeBlockerObjects[i];
                    break;
                }
            }
        }
        return lBlocker;
    }


    /// <summary>
    /// Same search for a jam jar stack. bottlePos receives that stack's bottle position for the
    /// ingredient, and stays Vector3.zero when nothing matches.
    /// </summary>
    public RYLargeBlocker GetJamJarStackOfCollectibleType(IngredientsType inType, out Vector3 bottlePos)
    {
        bottlePos = Vector3.zero;
        RYLargeBlocker lBlocker = null;
        if (mLargeBlockerObjects != null)
        {
            for (int i = 0; i < mLargeBlockerObjects.Count; i++)
            {
                if (mLargeBlockerObjects[i].LARGE_BLOCKER_TYPE == IngredientBlockers.eJamJarStack &&
                    mLargeBlockerObjects[i].IsTargettedIngredient(inType) &&
                    mLargeBlockerObjects[i].STRENGTH > 0)
                {
                    bottlePos = mLargeBlockerObjects[i].GetIngredientBottlePosition(inType);
                    lBlocker = mLargeBlockerObjects[i];
                    break;
                }
            }
        }
        return lBlocker;
    }

    /// <summary>
    /// Same search for a jam jar queue. The match is logged before being returned.
    /// </summary>
    public RYLargeBlocker GetJamJarQueueCollectableTypes(IngredientsType inType)
    {
        RYLargeBlocker lBlocker = null;
        if (mLargeBlockerObjects != null)
        {
            for (int i = 0; i < mLargeBlockerObjects.Count; i++)
            {
                if (mLargeBlockerObjects[i].LARGE_BLOCKER_TYPE == IngredientBlockers.eJamJarQueue &&
                    mLargeBlockerObjects[i].IsTargettedIngredient(inType) &&
                    mLargeBlockerObjects[i].STRENGTH > 0)
                {
                    RYUtilities.LogText(mLargeBlockerObjects[i].IsTargettedIngredient(inType).ToString());
                    lBlocker = mLargeBlockerObjects[i];
                    break;
                }
            }
        }
        return lBlocker;
    }
    #endregion
}
