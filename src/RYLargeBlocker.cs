/*
 * Drives one multi-cell blocker on the puzzle grid, in several kinds: rainbow cake, essence
 * bottles, jam jar stack, jam jar queue, grocery bag, pizza, and a generic kind that only has a
 * hit count. initialize copies a details object into shared fields (kind, size, strength,
 * collectible ingredient, bottle arrays), then calls updateCellDisplay. updateCellDisplay rebuilds
 * every visual from those fields and deactivates the object once strength is zero or less.
 * playCellAnimation is the hit path: on a chop it lowers a strength or bottle count, reports to
 * RYGamePlayer, may spawn a goal-collection piece and clears the bottom cells when the blocker is
 * spent, then refreshes the display and calls back with whether the blocker is gone. Pizza,
 * rainbow cake and essence bottle blockers take at most one chop per turn, gated by a flag the
 * caller resets through ENABLE_BLOCKER_DESTRUCTION.
 */
using UnityEngine;
using System;
using Almevia;
using TMPro;
using Spine.Unity;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

/// <summary>
/// One component serves every large blocker kind; which fields matter depends on m_cellBlockerType,
/// set in initialize and reset to eNone once the blocker is spent.
/// </summary>
public class RYLargeBlocker : MonoBehaviour
{

    /// <summary>
    /// Single Spine model used by the pizza, grocery bag and generic kinds; updateCellDisplay and
    /// playCellAnimation hide it for the rainbow cake and all bottle kinds, which animate their own
    /// per-layer or per-bottle spines instead.
    /// </summary>
    [SerializeField]
    private cellSpinAnimationModel m_blockerSpinModel;
    /// <summary>
    /// Restarted by waitAndShowParticleEffect shortly after each count-text punch that
    /// UpdateCellBlockerDisplay begins.
    /// </summary>
    [SerializeField]
    private ParticleSystem mGroceryBagCollectionEffect;

    //render
    [SerializeField]
    private Renderer m_blockerRender;

    //text
    [SerializeField]
    private TextMeshPro m_BlockerCountText;
    /// <summary>
    /// Background sprite shared by both jam jar kinds; initialize sizes it to the blocker footprint
    /// and activates it only for those kinds.
    /// </summary>
    [SerializeField]
    private SpriteRenderer mJamJarStackBG;
    /// <summary>
    /// Copied from the details in initialize and exposed read-only through UNIQUE_ID.
    /// </summary>
    private int m_uniqueId;
    /// <summary>
    /// Blocker kind that selects every branch in this class; changeCellProperty sets it to eNone
    /// when the blocker is spent, after which playCellAnimation only reports false.
    /// </summary>
    IngredientBlockers m_cellBlockerType;
    /// <summary>
    /// Remaining hits. For bottle kinds it is recomputed as the sum of live bottle counts; for the
    /// rainbow cake it is the number of valid layers; for other kinds it comes straight from the
    /// details. A value of zero or less makes updateCellDisplay deactivate the object.
    /// </summary>
    int m_blocker_strength;
    /// <summary>
    /// Ingredient checked by IsTargettedIngredient for the rainbow cake and grocery bag. For the
    /// cake it tracks the topmost valid layer; the grocery bag also uses it to pick its skin and
    /// the collected piece; bottle kinds set it to eFruits.
    /// </summary>
    IngredientsType m_collectibleType;
    /// <summary>
    /// Per-turn gate: once a chop is taken by a pizza, rainbow cake or essence bottle, further
    /// chops are refused until the caller clears this through ENABLE_BLOCKER_DESTRUCTION. Jam jar
    /// kinds set it but never read it.
    /// </summary>
    bool m_blockerDestroyedInThisTurn = false;
    /// <summary>
    /// Write-only switch with inverted meaning: writing true clears the gate so the next chop is
    /// accepted, writing false blocks chops for the rest of the turn.
    /// </summary>
    public bool ENABLE_BLOCKER_DESTRUCTION
    {
        set
        {
            m_blockerDestroyedInThisTurn = !value;
        }
    }
    // rainbowCake
    [SerializeField]
    private SpriteRenderer mJamJarQueueOverlay;
    /// <summary>
    /// Parent of the four cake-layer spines, active only while the kind is eRainbowCake.
    /// </summary>
    [SerializeField]
    private GameObject mRainbowCakeStack;
    /// <summary>
    /// Four layer spines indexed in step with mRainbowCakesOrder; slot i shows the ingredient at
    /// mRainbowCakesOrder[i].
    /// </summary>
    [SerializeField]
    private cellSpinAnimationModel[] mRainbowCakesSpines;

    //essence bottles
    [SerializeField]
    private List<RYIngredientBottle> mIngredientBottle;
    /// <summary>
    /// Replaced by the details array in initialize for essence bottle blockers; entry i pairs with
    /// mIngredientBottle[i] for position, spine and count text.
    /// </summary>
    EssenceBottle[] mEssenceBottles = new EssenceBottle[6];
    /// <summary>
    /// Bottle data for both the jam jar stack and the jam jar queue; an entry is live while its
    /// type is not eNone and its count is above zero, and a chop that drains it sets its type to
    /// eNone.
    /// </summary>
    EssenceBottle[] mJamJarBottles = new EssenceBottle[6];
    /// <summary>
    /// Four cake layers from index 0 upward; eNone marks an empty slot. The highest index holding a
    /// valid ingredient is the current top, the only layer a chop removes.
    /// </summary>
    IngredientsType[] mRainbowCakesOrder = new IngredientsType[4];
    /// <summary>
    /// Base image under the jam jar stack; initialize scales and positions it per blocker size and
    /// may clone it for the three-row layout.
    /// </summary>
    [SerializeField] private SpriteRenderer mJamJarStackBaseImage;
    /// <summary>
    /// Grid cells covered by this blocker, null until the first addToBottomCells call. Every
    /// destroy path checks for null, then turns each cell into an empty, unblocked cell.
    /// </summary>
    private List<RYCell> m_bottomCells;
    /// <summary>
    /// False from the start of a chop until its animation callback finishes, so callers can poll
    /// ANIMATION_COMPLETED while the hit is in flight.
    /// </summary>
    bool isAnimationCompleted = true;
    /// <summary>
    /// Starting count of each jam jar bottle, appended in initialize in the same order as
    /// mJamJarBottles. It is the denominator of the fill percentage that picks a bottle's
    /// animation.
    /// </summary>
    private List<int> mTotalGoals = new List<int>();
    /// <summary>
    /// Front bottle of a jam jar queue; starts at 0 and advances by one each time the front bottle
    /// is emptied. IsTargettedIngredient, SetBottlePosition and the queue display all key off it.
    /// </summary>
    private int mCurrentIndex;

    /// <summary>
    /// Footprint layout from the details; it drives bottle placement and the jam jar background and
    /// base sizing.
    /// </summary>
    private LargeBlockerSize mBlockerSize;
    /// <summary>
    /// Size of one grid cell in the blocker's local units, used to scale and offset bottles and
    /// backgrounds.
    /// </summary>
    private Vector2 mCellSize;

    /// <summary>
    /// Registers a covered cell once; the list is created on first use and a repeated cell is
    /// ignored, so each cell is reset only once on destruction.
    /// </summary>
    public void addToBottomCells(RYCell cell)
    {
        if (m_bottomCells == null)
            m_bottomCells = new List<RYCell>();
        if (!m_bottomCells.Contains(cell))
            m_bottomCells.Add(cell);
    }
    #region PROPERTIES
    public bool ANIMATION_COMPLETED
    {
        get
        {
            return isAnimationCompleted;
        }
    }
    public int UNIQUE_ID
    {
        get
        {
            return m_uniqueId;
        }
    }
    /// <summary>
    /// For both jam jar kinds the getter recomputes the sum of live bottle counts on every read and
    /// writes it back into m_blocker_strength; for every other kind it returns the stored value
    /// unchanged.
    /// </summary>
    public int STRENGTH
    {
        get
        {
            if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
            {
                m_blocker_strength = 0;
                for (int i = 0; i < mJamJarBottles.Length; i++)
                {
                    if (mJamJarBottles[i].mIngType != IngredientsType.eNone)
                    {
                        m_blocker_strength+= mJamJarBottles[i].mCount;
                    }
                }
            }
            else if(m_cellBlockerType == IngredientBlockers.eJamJarQueue)
            {
                m_blocker_strength = 0;
                for (int i = 0; i < mJamJarBottles.Length; i++)
                {
                    if (mJamJarBottles[i].mIngType != IngredientsType.eNone)
                    {
                        m_blocker_strength += mJamJarBottles[i].mCount;
                    }
                }
            }
            return m_blocker_strength;
        }
    }
    public IngredientBlockers LARGE_BLOCKER_TYPE
    {
        get
        {
            return m_cellBlockerType;
        }
    }
    #endregion

    #region Essence Bottle functions
    /// <summary>
    /// Counts how many of the four cake layers hold an ingredient that
    /// RYGamePlayer.IsValidIngredient accepts. For example, if it accepts two entries and rejects
    /// two eNone slots, the result is 2.
    /// </summary>
    int getStrengthForRainbowCake()
    {
        int result = 0;

        for (int i = 0; i < 4; i++)
        {
            if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[i]))
                result++;
        }
        return result;
    }
    /// <summary>
    /// Sums the counts of bottles whose type is not eNone for the given kind; stack and queue read
    /// the same jam jar array. For example, bottles (fruits 3, meat 2, eNone 4) give 5. Any other
    /// kind gives 0.
    /// </summary>
    int getTotalStrengthBottles(IngredientBlockers block)
    {
        int result = 0;
		if (block == IngredientBlockers.eEssenceBottle)
        {
            for (int i = 0; i < mEssenceBottles.Length; i++)
            {
                if (mEssenceBottles[i].mIngType != IngredientsType.eNone)
                {
                    result += mEssenceBottles[i].mCount;
                }
            }
        }
        else if (block == IngredientBlockers.eJamJarStack)
        {
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                if (mJamJarBottles[i].mIngType != IngredientsType.eNone)
                {
                    result += mJamJarBottles[i].mCount;
                }
            }
        }
        else if (block == IngredientBlockers.eJamJarQueue)
        {
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                if (mJamJarBottles[i].mIngType != IngredientsType.eNone)
                {
                    result += mJamJarBottles[i].mCount;
                }
            }
        }
        

        return result;
    }
    #endregion
    #region PUBLIC FUNCTIONS
    /// <summary>
    /// Returns the world position of the first bottle that still holds the ingredient, or the
    /// blocker's own position when none does. Relies on mIngredientBottle[i] being the visual for
    /// bottle entry i.
    /// </summary>
    public Vector3 GetIngredientBottlePosition(IngredientsType ing)
    {
        Vector3 result = transform.position;
		if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
        {
            for (int i = 0; i < mEssenceBottles.Length; i++)
            {
                if (mEssenceBottles[i].mIngType == ing && mEssenceBottles[i].mCount > 0)
                {
                    result = mIngredientBottle[i].transform.position;
                    break;
                }
            }
        }
        else if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
        {
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                if (mJamJarBottles[i].mIngType == ing && mJamJarBottles[i].mCount > 0)
                {
                    result = mIngredientBottle[i].transform.position;
                    break;
                }
            }
        }
        else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
        {
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                if (mJamJarBottles[i].mIngType == ing && mJamJarBottles[i].mCount > 0)
                {
                    result = mIngredientBottle[i].transform.position;
                    break;
                }
            }
        }

        return result;
    }
    /// <summary>
    /// Returns false for an ingredient RYGamePlayer does not accept. Otherwise the cake and grocery
    /// bag match only their collectible type, essence bottles and jam jar stacks match any bottle
    /// of that ingredient with count left, and a queue matches only its front bottle.
    /// </summary>
    public bool IsTargettedIngredient(IngredientsType ing)
    {
        bool result = false;
        if (RYGamePlayer.SharedInstance().IsValidIngredient(ing))
        {
            if (m_cellBlockerType == IngredientBlockers.eRainbowCake || m_cellBlockerType == IngredientBlockers.eGroceryBag)
            {
                result = m_collectibleType == ing;
            }
            else if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
            {
                for (int i = 0; i < mEssenceBottles.Length; i++)
                {
                    if (mEssenceBottles[i].mIngType == ing && mEssenceBottles[i].mCount > 0)
                    {
                        result = true;
                        break;
                    }
                }
            }
            else if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
            {
                for (int i = 0; i < mJamJarBottles.Length; i++)
                {
                    if (mJamJarBottles[i].mIngType == ing && mJamJarBottles[i].mCount > 0)
                    {
                        result = true;
                        break;
                    }
                }
            }
            else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue && mCurrentIndex < mJamJarBottles.Length)
            {
                // Only the front bottle counts for a queue; its count is not checked here, and the
                // index guard above makes a fully drained queue match nothing.
                if(mJamJarBottles[mCurrentIndex].mIngType == ing)
                    result =true;
            }
        }
        return result;
    }
    /// <summary>
    /// Offset of bottle slot `index` from the blocker centre, row by row from the top-left, in
    /// units of mCellSize. Indices outside a layout's cases, and sizes not listed, give the centre.
    /// Only the jam jar stack uses it.
    /// </summary>
    private Vector3 getBottleLocalPosition(int index)
    {
        Vector3 result = Vector3.zero;
        
        float x = 0;
        float y = 0;

        switch (mBlockerSize)
        {
            // Two columns by two rows, each slot a half cell from the centre: with a 1×1 cell,
            // index 3 gives (0.5, -0.5).
            case LargeBlockerSize.eTwoTwo:
                {
                    switch (index)
                    {
                        case 0:
                            x = -1 * mCellSize.x / 2;
                            y = 1 * mCellSize.y / 2;
                            break;
                        case 1:
                            x = 1 * mCellSize.x / 2;
                            y = 1 * mCellSize.y / 2;

                            break;
                        case 2:
                            x = -1 * mCellSize.x / 2;
                            y = -1 * mCellSize.y / 2;
                            break;
                        case 3:
                            x = 1 * mCellSize.x / 2;
                            y = -1 * mCellSize.y / 2;
                            break;
                    }
                }
                break;
            // Three columns by two rows: x steps by a whole cell and y is a half cell. With a 1×1
            // cell, index 2 gives (1, 0.5) and index 4 gives (0, -0.5).
            case LargeBlockerSize.eTwoThree:
                {
                    switch (index)
                    {
                        case 0:
                            x = -1 * mCellSize.x;
                            y = 1 * mCellSize.y / 2;
                            break;
                        case 1:
                            x = 0;
                            y = 1 * mCellSize.y / 2;

                            break;
                        case 2:
                            x = 1 * mCellSize.x;
                            y = 1 * mCellSize.y / 2;

                            break;
                        case 3:
                            x = -1 * mCellSize.x;
                            y = -1 * mCellSize.y / 2;
                            break;
                        case 4:
                            x = 0;
                            y = -1 * mCellSize.y / 2;
                            break;
                        case 5:
                            x = 1 * mCellSize.x;
                            y = -1 * mCellSize.y / 2;
                            break;
                    }
                }
                break;
            // Two columns by three rows: x is a half cell and y steps by a whole cell. With a 1×1
            // cell, index 4 gives (-0.5, -1).
            case LargeBlockerSize.eThreeTwo:
                {
                    switch (index)
                    {
                        case 0:
                            x = -0.5f * mCellSize.x;
                            y = 1 * mCellSize.y;
                            break;
                        case 1:
                            x = 0.5f * mCellSize.x;
                            y = 1 * mCellSize.y;
                            break;
                        case 2:
                            x = -0.5f * mCellSize.x;
                            y = 0;
                            break;
                        case 3:
                            x = 0.5f * mCellSize.x;
                            y = 0;
                            break;
                        case 4:
                            x = -0.5f * mCellSize.x;
                            y = -1 * mCellSize.y;
                            break;
                        case 5:
                            x = 0.5f * mCellSize.x;
                            y = -1 * mCellSize.y;
                            break;
                    }
                }
                break;
        }
        result.x += x;
        result.y += y;
        return result;
    }
    /// <summary>
    /// Must run before any display or animation call, since it sets the kind, size and strength
    /// that every other method branches on. It ends with updateCellDisplay, so the blocker shows
    /// its first state as soon as it is set up.
    /// </summary>
    public void initialize(RYLargeBlockerDetails blckDet, Vector2 eachCellSize)
    {
        mCellSize = eachCellSize;
        m_cellBlockerType = blckDet.ID;
        m_uniqueId = blckDet.UNIQUE_ID;
        mBlockerSize = blckDet.BLOCKER_SIZE;
        if (blckDet.ID == IngredientBlockers.eRainbowCake)
        {
            // When the details carry no order list, the existing contents of mRainbowCakesOrder
            // are kept.
            if (blckDet.INGREDIENT_ORDER != null)
            {
                // Always fills all four slots: missing entries become eNone, and entries past the
                // fourth are ignored.
                for (int i = 0; i < 4; i++)
                {
                    if (i < blckDet.INGREDIENT_ORDER.Count)
                    {
                        mRainbowCakesOrder[i] = blckDet.INGREDIENT_ORDER[i];
                    }
                    else
                    {
                        mRainbowCakesOrder[i] = IngredientsType.eNone;
                    }
                }
            }
            m_blocker_strength = getStrengthForRainbowCake();
            // Scans from the top slot down so the collectible is the highest valid layer, the same
            // layer a chop removes first.
            for(int i = mRainbowCakesOrder.Length-1; i >= 0; i--)
            {
                if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[i]))
                {
                    m_collectibleType = mRainbowCakesOrder[i];
                    break;
                }
            }
        }
		else if (blckDet.ID == IngredientBlockers.eEssenceBottle)
        {
            // Essence bottles collect no single ingredient, so the collectible is fixed; targeting
            // goes through the bottle array instead.
            mEssenceBottles = blckDet.ESSENCE_BOTTLES;
            m_blocker_strength = getTotalStrengthBottles(IngredientBlockers.eEssenceBottle);
            m_collectibleType = IngredientsType.eFruits;
        }
        else if (blckDet.ID == IngredientBlockers.eJamJarStack)
        {
            mJamJarBottles = blckDet.ESSENCE_BOTTLES;
            // Records each bottle's starting count; the fill-percentage steps in playCellAnimation
            // divide by these.
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                mTotalGoals.Add(mJamJarBottles[i].mCount);
				int val = mTotalGoals[i];
				RYUtilities.LogText(val.ToString());
            }
            m_blocker_strength = getTotalStrengthBottles(IngredientBlockers.eJamJarStack);
            m_collectibleType = IngredientsType.eFruits;

            mJamJarStackBaseImage.gameObject.SetActive(true);
            mJamJarStackBG.gameObject.SetActive(true);

            //vector
            Vector3 backGroundLocalPos = Vector3.zero;
            // The cell size converts to a scale with z = 0; the background is pushed to z = 1
            // below.
            Vector3 backGroundScale = eachCellSize;
            backGroundLocalPos.z = 1;

            Vector3 baseImageLocalPos = Vector3.zero;
            Vector3 baseImageScale = eachCellSize;
            // Fits the background to the whole footprint in cells (2×2, 3 wide by 2 high, or 2
            // wide by 3 high) and scales the base image to 0.73 of a cell, stretched 1.5× wider in
            // the three-column layout. The base image is raised by 0.08 cell widths, or by 0.6
            // cell heights in the three-row layout.
            switch (mBlockerSize)
            {
                case LargeBlockerSize.eTwoTwo:
                    {
                        baseImageScale = 0.73f * baseImageScale;
                        backGroundScale *= 2;
                        baseImageLocalPos.y = eachCellSize.x * 0.08f;
                    }
                    break;
                case LargeBlockerSize.eTwoThree:
                    {
                        backGroundScale.x = backGroundScale.x*3;
                        backGroundScale.y = backGroundScale.y*2;

                        baseImageScale.x = baseImageScale.x * 0.73f*1.5f;
                        baseImageScale.y = baseImageScale.y * 0.73f;
                        baseImageLocalPos.y = eachCellSize.x * 0.08f;
                    }
                    break;
                case LargeBlockerSize.eThreeTwo:
                    {
                        backGroundScale.x = 2*baseImageScale.x;
                        backGroundScale.y = backGroundScale.y * 3;
                        baseImageScale *= 0.73f;

                        baseImageLocalPos.y = eachCellSize.y * 0.6f;
                    } break;
            }

            mJamJarStackBG.transform.localPosition = backGroundLocalPos;
            mJamJarStackBG.transform.localScale = backGroundScale;
            // Sorting orders stack as background 10, base 11, count text 20, then bottles from 21
            // up, so bottles draw over the jar art.
            mJamJarStackBG.sortingOrder = 10;

            mJamJarStackBaseImage.transform.localPosition = baseImageLocalPos;
            mJamJarStackBaseImage.transform.localScale = baseImageScale;
            mJamJarStackBaseImage.sortingOrder = 11;
            // The three-row layout gets a cloned second base, placed 0.35 cell widths below the
            // centre; the clone keeps the first base's scale and sorting order.
            if (mBlockerSize == LargeBlockerSize.eThreeTwo)
            {
                GameObject secondJarBase = Instantiate(mJamJarStackBaseImage.gameObject, gameObject.transform);
                secondJarBase.transform.SetParent(gameObject.transform);
                Vector3 pos = Vector3.zero;
                pos.y = -eachCellSize.x * 0.35f;
                secondJarBase.transform.localPosition = pos;
            }
        }
        else if (blckDet.ID == IngredientBlockers.eJamJarQueue)
        {
            // The queue keeps all bottles at one spot: the background is twice the cell size and
            // the overlay is 2.8 cells. updateCellDisplay later sets the overlay's sorting order
            // from the front index.
            mJamJarBottles = blckDet.ESSENCE_BOTTLES;
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                mTotalGoals.Add(mJamJarBottles[i].mCount);
            }
            m_blocker_strength = getTotalStrengthBottles(IngredientBlockers.eJamJarQueue);
            m_collectibleType = IngredientsType.eFruits;

            mJamJarStackBG.transform.localPosition = Vector3.zero;
            mJamJarStackBG.transform.localScale = 2 * eachCellSize;
            mJamJarStackBG.sortingOrder = 11;
            mJamJarStackBG.gameObject.SetActive(true);

            mJamJarQueueOverlay.gameObject.SetActive(true);
            mJamJarQueueOverlay.transform.localPosition = Vector2.zero;
            mJamJarQueueOverlay.transform.localScale = 2.8f*eachCellSize;
        }
        else
        {
            // Pizza, grocery bag and any other kind take their hit count and collectible
            // ingredient straight from the details.
            m_blocker_strength = blckDet.STRENGTH;
            m_collectibleType = blckDet.COLLLECTIBLE_TYPE;
        }
        updateCellDisplay();
    }
    /// <summary>
    /// Waits RYConstants.kPointTwoSeconds, then stops the effect (children included) before playing
    /// it, so a run still in progress restarts from the beginning.
    /// </summary>
    IEnumerator waitAndShowParticleEffect()
    {
        yield return RYConstants.kPointTwoSeconds;
        mGroceryBagCollectionEffect.Stop(true);
        mGroceryBagCollectionEffect.Play(true);
    }
    /// <summary>
    /// True while a count-text punch tween runs; it decides whether UpdateCellBlockerDisplay starts
    /// a new punch or just edits the text.
    /// </summary>
    bool mBlockerStrengthTextAnimating = false;
    /// <summary>
    /// Lowers the shown count by removeCount without touching m_blocker_strength. It parses the
    /// current text, falling back to m_blocker_strength when that fails, and clamps at zero. Idle:
    /// starts the particle and a punch and applies the change when the punch ends. Mid-punch:
    /// applies at once. Example: text "5", call with 2 starts a punch; a call with 1 during it
    /// shows "4"; when the punch ends it reads "4" and shows "2".
    /// </summary>
    public void UpdateCellBlockerDisplay(int removeCount)
    {

        if (!mBlockerStrengthTextAnimating)
        {
            mBlockerStrengthTextAnimating = true;
            StartCoroutine(waitAndShowParticleEffect());
            // Kills any tween on the text and resets its scale so the punch always starts from
            // unit scale.
            m_BlockerCountText.transform.DOKill();
            m_BlockerCountText.transform.localScale = Vector3.one;
            // Relative punch of one unit over 0.6 seconds with vibrato and elasticity of zero; the
            // count only changes in the completion callback.
            m_BlockerCountText.transform.DOPunchScale(Vector3.one, 0.6f, 0, 0f).SetRelative().OnComplete(() =>
            {

                int blockerStrength = m_blocker_strength;
                try
                {
                    blockerStrength = Convert.ToInt32(m_BlockerCountText.text);
                }
                catch { }
                blockerStrength -= removeCount;
                if (blockerStrength < 0) blockerStrength = 0;
                m_BlockerCountText.text = blockerStrength.ToString();
                mBlockerStrengthTextAnimating = false;
            });
        }
        else
        {
            int blockerStrength = m_blocker_strength;
            try
            {
                blockerStrength = Convert.ToInt32(m_BlockerCountText.text);
            }
            catch { }
            blockerStrength -= removeCount;
            if (blockerStrength < 0) blockerStrength = 0;
            m_BlockerCountText.text = blockerStrength.ToString();
        }

    }
    /// <summary>
    /// Rebuilds the blocker's look from its kind, strength and bottle arrays; initialize and every
    /// chop callback call it. It hides the whole GameObject when strength is zero or less, then
    /// refreshes the bottle count texts.
    /// </summary>
    public void updateCellDisplay()   //changes the display according to cell properties
    {
        m_blockerSpinModel.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        m_blockerSpinModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        m_BlockerCountText.sortingOrder = 20;
        SkeletonDataAsset resultBlockerSkeletonData = null;
        resultBlockerSkeletonData = RYCellDisplayManager.SharedInstance().getBlockerSkeletonData(m_cellBlockerType);
        // The main spine is swapped only when its skeleton differs and the kind is not a bottle
        // kind, so its skin, order and idle loop are set once per kind change rather than on every
        // refresh.
        if (m_blockerSpinModel.getSkeletonAsset() != resultBlockerSkeletonData && m_cellBlockerType != IngredientBlockers.eEssenceBottle && m_cellBlockerType != IngredientBlockers.eJamJarStack && m_cellBlockerType != IngredientBlockers.eJamJarQueue)
        {
            m_blockerSpinModel.setSkeletonAsset(resultBlockerSkeletonData);
            changeSkin();
            m_blockerSpinModel.ChangeOrder(19);
            playCellAnimation(CellAnimations.eIdle, true, 1, IngredientsType.eNone);
        }
        // The count text is hidden for the cake, pizza and all bottle kinds; the remaining kinds
        // (grocery bag and generic) show m_blocker_strength.
        if (m_cellBlockerType == IngredientBlockers.eRainbowCake ||
            m_cellBlockerType == IngredientBlockers.ePizza)
        {
            m_BlockerCountText.gameObject.SetActive(false);
        }
		else if (m_cellBlockerType == IngredientBlockers.ePizza ||
                m_cellBlockerType == IngredientBlockers.eEssenceBottle ||
                 m_cellBlockerType == IngredientBlockers.eJamJarStack ||
                 m_cellBlockerType == IngredientBlockers.eJamJarQueue)
        {
            m_BlockerCountText.gameObject.SetActive(false);
        }
        else
        {
            m_BlockerCountText.gameObject.SetActive(true);
            m_BlockerCountText.text = m_blocker_strength.ToString();
        }
        // The cake layer stack is visible only while the kind is the rainbow cake, so it
        // disappears once a spent cake becomes eNone.
        mRainbowCakeStack.gameObject.SetActive(
        m_cellBlockerType == IngredientBlockers.eRainbowCake
        );
        // Base sorting order for cake layers and bottles; cake layer i gets 21 + i, so higher
        // layers draw over lower ones.
        int cellOrder = 21;
        if (m_cellBlockerType == IngredientBlockers.eRainbowCake)
        {
            m_blockerSpinModel.gameObject.SetActive(false);
            for (int i = 0; i < 4; i++)
            {
                mRainbowCakesSpines[i].gameObject.SetActive(true);

                if (mRainbowCakesSpines[i].getSkeletonAsset() != resultBlockerSkeletonData)
                {
                    mRainbowCakesSpines[i].setSkeletonAsset(resultBlockerSkeletonData);
                    mRainbowCakesSpines[i].ChangeOrder(cellOrder + i);
                }
                // Layers are shown by position: with a strength of 2, slots 0 and 1 show and 2 and
                // 3 hide. This lines up with mRainbowCakesOrder while valid layers sit in the
                // lowest slots, which clearing from the top keeps true.
                if (i >= getStrengthForRainbowCake())
                {
                    mRainbowCakesSpines[i].gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    string skinName = "default";
                    // Each ingredient maps to a colour skin; unknown types use "default". The
                    // bottle branches below use the same mapping.
                    switch (mRainbowCakesOrder[i])
                    {
                        case IngredientsType.eFruits:
                            skinName = "red";
                            break;
                        case IngredientsType.eMeat:
                            skinName = "pink";
                            break;
                        case IngredientsType.eMilkProducts:
                            skinName = "yellow";
                            break;
                        case IngredientsType.eVeggies:
                            skinName = "green";
                            break;

                        case IngredientsType.eSpices:
                            skinName = "brown";
                            break;
                        default:
                            skinName = "default";
                            break;
                    }
                    mRainbowCakesSpines[i].gameObject.SetActive(true);

                    mRainbowCakesSpines[i].changeSkin(skinName);
                }
            }
            playCellAnimation(CellAnimations.eIdle, true, 1, IngredientsType.eNone);
        }
        else if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
        {
            m_blockerSpinModel.gameObject.SetActive(false);
            // Shows bottle i only while it has a type and a count, all at order 21. The serialized
            // mIngredientBottle list must hold at least one entry per essence bottle.
            for (int i = 0; i < mEssenceBottles.Length; i++)
            {
                if (mEssenceBottles[i].mIngType != IngredientsType.eNone && mEssenceBottles[i].mCount > 0)
                {
                    mIngredientBottle[i].gameObject.SetActive(true);
                    mIngredientBottle[i].spinModel.setSkeletonAsset(resultBlockerSkeletonData);
                    mIngredientBottle[i].ChangeOrder(cellOrder);

                    string skinName = "default";
                    switch (mEssenceBottles[i].mIngType)
                    {
                        case IngredientsType.eFruits:
                            skinName = "red";
                            break;
                        case IngredientsType.eMeat:
                            skinName = "pink";
                            break;
                        case IngredientsType.eMilkProducts:
                            skinName = "yellow";
                            break;
                        case IngredientsType.eVeggies:
                            skinName = "green";
                            break;

                        case IngredientsType.eSpices:
                            skinName = "brown";
                            break;
                        default:
                            skinName = "default";
                            break;
                    }
                    mIngredientBottle[i].spinModel.changeSkin(skinName);

                }
                else
                {
                    mIngredientBottle[i].gameObject.SetActive(false);
                }

            }
            playCellAnimation(CellAnimations.eIdle, true, 1, IngredientsType.eNone);
        }
        else if(m_cellBlockerType == IngredientBlockers.eJamJarStack)
        {
            m_blockerSpinModel.gameObject.SetActive(false);
            // Jam jar stack bottles are created on demand from RYCellDisplayManager, so the list
            // can start empty.
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                if (mJamJarBottles[i].mIngType != IngredientsType.eNone && mJamJarBottles[i].mCount > 0)
                {
                    if (mIngredientBottle == null)
                    {
                        mIngredientBottle = new List<RYIngredientBottle>();
                    }
                    // Appends bottles until index i exists. Each new one starts hidden and
                    // centred, at 0.23 of a cell width, with its count text 0.3 below and four
                    // times larger. It is then shown and moved into its slot below.
                    while(mIngredientBottle.Count-1 < i)
                    {
                        RYIngredientBottle ingredientBottle = RYCellDisplayManager.SharedInstance().GetIngredientBottle();
                        mIngredientBottle.Add(ingredientBottle);
                        ingredientBottle.gameObject.SetActive(false);
                        ingredientBottle.gameObject.transform.parent = this.gameObject.transform;
                        ingredientBottle.gameObject.transform.localPosition = Vector3.zero;
                        Vector2 baseSize = Vector2.zero;
                        baseSize.x = mCellSize.x*0.23f;
                        baseSize.y = baseSize.x;
                        ingredientBottle.gameObject.transform.localScale = baseSize;
                        ingredientBottle.m_BlockerCountText.gameObject.transform.localPosition = new Vector2(0, -0.3f);
                        ingredientBottle.m_BlockerCountText.gameObject.transform.localScale = Vector3.one * 4.0f;
                    }
					mIngredientBottle[i].gameObject.SetActive(true);
                    mIngredientBottle[i].spinModel.setSkeletonAsset(resultBlockerSkeletonData);
                    mIngredientBottle[i].ChangeOrder(cellOrder);

                    string skinName = "default";
                    switch (mJamJarBottles[i].mIngType)
                    {
                        case IngredientsType.eFruits:
                            skinName = "red";
                            break;
                        case IngredientsType.eMeat:
                            skinName = "pink";
                            break;
                        case IngredientsType.eMilkProducts:
                            skinName = "yellow";
                            break;
                        case IngredientsType.eVeggies:
                            skinName = "green";
                            break;

                        case IngredientsType.eSpices:
                            skinName = "brown";
                            break;
                        default:
                            skinName = "default";
                            break;
                    }
                    mIngredientBottle[i].spinModel.changeSkin(skinName);
                    // Places the bottle in its grid slot for the blocker size, via
                    // getBottleLocalPosition.
                    mIngredientBottle[i].transform.localPosition = getBottleLocalPosition(i);

                }
                else if(mIngredientBottle.Count > i)
                {
                    // Drained bottles that already exist are hidden; indices never created are
                    // skipped.
                    if(mIngredientBottle[i] != null)
                        mIngredientBottle[i].gameObject.SetActive(false);
                }
            }
            playCellAnimation(CellAnimations.eIdle, true, 1, IngredientsType.eNone);
        }
        else if(m_cellBlockerType == IngredientBlockers.eGroceryBag)
        {
            playCellAnimation(CellAnimations.eIdle, true, 1, IngredientsType.eNone);
        }
        else if(m_cellBlockerType == IngredientBlockers.eJamJarQueue)
        {
            // Queue bottles use a higher base so bottle i draws at 28 - i, front entries above
            // later ones. The overlay sits at 27 - mCurrentIndex: with mCurrentIndex 0, bottle 0
            // is at 28, the overlay at 27, bottle 2 at 26.
            cellOrder = 28;
            m_blockerSpinModel.gameObject.SetActive(false);
            
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                int bottleCount = 0;
                if (mJamJarBottles[i].mIngType != IngredientsType.eNone && mJamJarBottles[i].mCount > 0)
                {
                    if (mIngredientBottle == null)
                    {
                        mIngredientBottle = new List<RYIngredientBottle>();
                    }
                    while (mIngredientBottle.Count - 1 < i)
                    {
                        RYIngredientBottle ingredientBottle = RYCellDisplayManager.SharedInstance().GetIngredientBottle();
                        mIngredientBottle.Add(ingredientBottle);
                        ingredientBottle.gameObject.SetActive(false);
                        ingredientBottle.gameObject.transform.parent = this.gameObject.transform;
                        ingredientBottle.gameObject.transform.localPosition = Vector3.zero;
                        Vector2 baseSize = Vector2.zero;
                        // Queue bottles are larger than stack bottles (0.4 of a cell width); a
                        // bottle created at the front index is placed straight into the front slot
                        // at (0, -0.1).
                        baseSize.x = mCellSize.x*0.4f;
                        baseSize.y = baseSize.x;
                        ingredientBottle.gameObject.transform.localScale = baseSize;
                        ingredientBottle.m_BlockerCountText.gameObject.transform.localPosition = new Vector2(0, -0.3f);
                        ingredientBottle.m_BlockerCountText.gameObject.transform.localScale = Vector3.one * 4.0f;
                        if (i == mCurrentIndex)
                        {
                            ingredientBottle.transform.localPosition = new Vector2(0, -0.1f);
                        }
                    }
                    mJamJarQueueOverlay.sortingOrder = cellOrder - mCurrentIndex - 1;

					mIngredientBottle[i].gameObject.SetActive(true);
                    mIngredientBottle[i].spinModel.setSkeletonAsset(resultBlockerSkeletonData);
                    mIngredientBottle[i].ChangeOrder(cellOrder-i);
                    bottleCount++;

                    string skinName = "default";
                    switch (mJamJarBottles[i].mIngType)
                    {
                        case IngredientsType.eFruits:
                            skinName = "red";
                            break;
                        case IngredientsType.eMeat:
                            skinName = "pink";
                            break;
                        case IngredientsType.eMilkProducts:
                            skinName = "yellow";
                            break;
                        case IngredientsType.eVeggies:
                            skinName = "green";
                            break;

                        case IngredientsType.eSpices:
                            skinName = "brown";
                            break;
                        default:
                            skinName = "default";
                            break;
                    }
                    mIngredientBottle[i].spinModel.changeSkin(skinName);
                        // Re-runs the queue layout after each visible bottle, so the two bottles
                        // behind the front are re-tweened into their side slots on every refresh.
                        SetBottlePosition();
                }
                else if (mIngredientBottle.Count > i)
                {
                    if (mIngredientBottle[i] != null)
                        mIngredientBottle[i].gameObject.SetActive(false);
                }
            }
            playCellAnimation(CellAnimations.eIdle, true, 1, IngredientsType.eNone);
        }


        // Spent blockers (strength zero or less, including kinds reset to eNone with strength 0)
        // are deactivated rather than destroyed.
        if (m_blocker_strength <= 0)
        {
            this.gameObject.SetActive(false);
        }
        // Refreshes the per-bottle count texts and, for a queue, which bottles stay visible.
        updateBlockerDisplayForBottles();
    }

    /// <summary>
    /// Lays out the queue: bottles before the front are hidden, the front bottle is left in place,
    /// and the next two are tweened over 0.5 seconds into slots behind it. With a cell width of 1,
    /// bottleSize is 0.5, so the slots are x = ±0.225, y = 0.125. Bottles past the third are
    /// hidden.
    /// </summary>
    void SetBottlePosition()
    {
        for (int i = 0; i < mIngredientBottle.Count; i++)
        {
            if (i == mCurrentIndex)
            {
                // With two followers, the second goes to the right slot at alpha 0.7 and the first
                // to the left slot at alpha 0.75. The index then jumps past both so the else
                // branch does not hide them.
                if (i + 2 < mIngredientBottle.Count)
                {
                    Vector2 Pos;
                    Pos = new Vector2();
                    float bottleSize = mCellSize.x * 0.5f;
                    Pos.x = bottleSize * 0.45f;
                    Pos.y = bottleSize * 0.25f;
                    mIngredientBottle[i+2].transform.DOLocalMove(Pos,0.5f).SetEase(Ease.Linear);
                    mIngredientBottle[i+2].spinModel.ChangeAlpha(0.7f);
                    Pos.x = -(bottleSize * 0.45f);
                    mIngredientBottle[i+1].transform.DOLocalMove(Pos, 0.5f).SetEase(Ease.Linear);
                    mIngredientBottle[i+1].spinModel.ChangeAlpha(0.75f);
                    mIngredientBottle[i+2].gameObject.SetActive(true);
                    mIngredientBottle[i+1].gameObject.SetActive(true);
                    i+=2;
                }
                else if (i + 1 < mIngredientBottle.Count)
                {
                    // With only one follower, it takes the left slot and its alpha is left as it
                    // was.
                    Vector2 Pos;
                    Pos = new Vector2();
                    float bottleSize = mCellSize.x * 0.5f;
                    Pos.x = -bottleSize * 0.45f;
                    Pos.y = bottleSize * 0.25f;
                    mIngredientBottle[i + 1].transform.DOLocalMove(Pos, 0.5f).SetEase(Ease.Linear);
                    mIngredientBottle[i+1].gameObject.SetActive(true);
                    i++;
                }
            }
            else
                mIngredientBottle[i].gameObject.SetActive(false);
        }
                    
    }
    
    /// <summary>
    /// Sets the kind and strength together. Every destroy path calls it with eNone and 0 so later
    /// display and animation calls treat the blocker as gone.
    /// </summary>
    void changeCellProperty(IngredientBlockers blocker, int strength)
    {
        m_cellBlockerType = blocker;
        m_blocker_strength = strength;
    }

    /// <summary>
    /// Only the grocery bag re-skins its main spine, with a bag colour chosen from the collectible
    /// ingredient; other kinds keep the skeleton's current skin.
    /// </summary>
    void changeSkin()
    {
        if (m_cellBlockerType == IngredientBlockers.eGroceryBag)
        {
            string skinName = "default";
            switch (m_collectibleType)
            {
                case IngredientsType.eFruits:
                    skinName = "bag_red";
                    break;
                case IngredientsType.eMilkProducts:
                    skinName = "bag_yellow";
                    break;

                case IngredientsType.eSpices:
                    skinName = "bag_brown";
                    break;
                case IngredientsType.eMeat:
                    skinName = "bag_pink";
                    break;
                case IngredientsType.eVeggies:
                    skinName = "bag_green";
                    break;
                default:
                    skinName = "default";
                    break;
            }
            m_blockerSpinModel.changeSkin(skinName);
        }
    }
    /// <summary>
    /// Copies each bottle's count into its text. Essence bottles write every entry, so the bottle
    /// list must be at least as long as the array. Stack bottles are written only where a visual
    /// exists. A queue shows only its front bottle with a count, hides the others, and leaves the
    /// two following bottles to SetBottlePosition.
    /// </summary>
    public void updateBlockerDisplayForBottles()
    {
        if (m_cellBlockerType == IngredientBlockers.eEssenceBottle)
        {
            for (int i = 0; i < mEssenceBottles.Length; i++)
            {
                mIngredientBottle[i].m_BlockerCountText.text = mEssenceBottles[i].mCount.ToString();
            }

        }
        if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
        {
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                if (mIngredientBottle.Count > i)
                {
                    mIngredientBottle[i].m_BlockerCountText.text = mJamJarBottles[i].mCount.ToString();
                }
            }

        }

        if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
        {
            for (int i = 0; i < mJamJarBottles.Length; i++)
            {
                // The front bottle is forced visible and given its count. Bottles at the two
                // following indices are left untouched because SetBottlePosition controls them.
                if (mIngredientBottle.Count > i && i == mCurrentIndex)
                {
                    mIngredientBottle[i].gameObject.SetActive(true);
                    mIngredientBottle[i].m_BlockerCountText.text = mJamJarBottles[i].mCount.ToString();
                }
                else if (mIngredientBottle.Count > i && i != mCurrentIndex+2 && i!= mCurrentIndex+1)
                {
                    mIngredientBottle[i].gameObject.SetActive(false);
                }
            }

        }
    }


    /// <summary>
    /// Plays an animation whose name RYCellDisplayManager picks from the kind, strength and
    /// animation. eChop is the hit path and may lower strength, spawn goal pieces and destroy the
    /// blocker; other animations only play. The callback gets true only when a chop leaves strength
    /// at exactly zero.
    /// </summary>
    public void playCellAnimation(CellAnimations anim, bool loop, float timeScale, IngredientsType affectedIngredient, System.Action<bool> callback = null, bool setUpPose = true)
    {

        string resultAnimationName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, m_blocker_strength, anim);
        // A pizza chop, once per turn: after the animation ends, strength drops by one, a pizza
        // piece flies from the blocker when pizza is a goal, and one break is reported. At zero
        // the blocker becomes eNone, is hidden and its bottom cells are cleared.
        if (m_cellBlockerType == IngredientBlockers.ePizza)
        {
            if (anim == CellAnimations.eChop)
            {
                isAnimationCompleted = false;
                // The gate is set before the animation starts, so a second chop in the same turn
                // takes the refusal path even while the first is still playing.
                if (!m_blockerDestroyedInThisTurn)
                {
                    m_blockerDestroyedInThisTurn = true;

                    m_blockerSpinModel.playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                     {
                         m_blocker_strength--;

                         if (RYGamePlayer.SharedInstance().IS_PIZZA_BLOCKER_GOAL)
                         {
                             RYPizzaPiece pizzapiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailablePizzaPiece();
                             pizzapiece.transform.position = this.gameObject.transform.position;
                             pizzapiece.transform.localScale = this.gameObject.transform.localScale;
                             pizzapiece.StartAnimation();
                         }

                         RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                         if (m_blocker_strength <= 0)
                         {
                             changeCellProperty(IngredientBlockers.eNone, 0);
                             updateCellDisplay();
                             if (m_bottomCells != null)
                             {
                                 for (int i = 0; i < m_bottomCells.Count; i++)//change bottom cells
                                 {
                                     m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                                 }
                             }

                         }
                         else
                             updateCellDisplay();
                         isAnimationCompleted = true;
                         if (callback != null)
                             callback(m_blocker_strength == 0);
                     }, timeScale, setUpPose);
                }
                else
                {
                    // A refused chop finishes at once and reports the blocker as still standing.
                    isAnimationCompleted = true;
                    if (callback != null)
                        callback(false);
                }
            }
            else
            {
                // Non-chop animations on the main spine only forward false to the callback.
                m_blockerSpinModel.playAnimation(resultAnimationName, loop, (bool val) =>
                {
                    if (callback != null)
                        callback(false);
                }, timeScale, setUpPose);
            }
        }
        else if(m_cellBlockerType == IngredientBlockers.eRainbowCake)
        {
            // Cake animations play on the layer spines, so the main spine is hidden and the stack
            // shown.
            m_blockerSpinModel.gameObject.SetActive(false);
            mRainbowCakeStack.gameObject.SetActive(true);
            if (anim == CellAnimations.eChop)
            {
                isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    m_blockerDestroyedInThisTurn = true;
					cellSpinAnimationModel targetedSpine = null;
                    // Picks the spine of the highest valid layer, the one this chop removes.
                    for (int j = 3; j >= 0; j--)
                    {
                        if(RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[j]))
                        {
                            targetedSpine = mRainbowCakesSpines[j];
                            break;
                        }
                    }

                    targetedSpine.playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                    {
                        m_blocker_strength--;
                        // Clears the top valid layer, keeps the ingredient it held as the
                        // collected one, then recounts strength and moves the collectible to the
                        // new top. Example: layers fruits, meat, veggies, eNone (three valid) →
                        // veggies cleared, strength 2, collectible meat, flying piece shows
                        // veggies.
                        for (int j = 3; j >= 0; j--)
                        {
                            if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[j]))
                            {
                                mRainbowCakesOrder[j] = IngredientsType.eNone;
                                break;
                            }
                        }
                        IngredientsType collectedIngredient = m_collectibleType;
                        m_blocker_strength = getStrengthForRainbowCake();
                        for (int i = mRainbowCakesOrder.Length - 1; i >= 0; i--)
                        {
                            if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[i]))
                            {
                                m_collectibleType = mRainbowCakesOrder[i];
                                break;
                            }
                        }
                        if (RYGamePlayer.SharedInstance().IS_RAINBOW_CAKE_GOAL)
                        {
                            RYRainboCakePiece rainbowCake = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableRainbowCakePiece();
                            rainbowCake.transform.position = this.gameObject.transform.position;
                            rainbowCake.transform.localScale = this.gameObject.transform.localScale;
                            rainbowCake.StartAnimation(collectedIngredient);
                        }

                        // Each cake chop reports one broken blocker, one per layer.
                        RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                        if (m_blocker_strength <= 0)
                        {
                            changeCellProperty(IngredientBlockers.eNone, 0);
                            if (m_bottomCells != null)
                            {
                                for (int i = 0; i < m_bottomCells.Count; i++)//change bottom cells
                                {
                                    m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                                }
                            }
                            // A spent cake shrinks to nothing over 0.8 seconds before
                            // updateCellDisplay hides it; the callback below fires with true
                            // without waiting for the shrink.
                            gameObject.transform.DOScale(Vector3.zero, 0.8f).OnComplete(() =>
                            {
                                updateCellDisplay();
                            });
                        }
                        else
                            updateCellDisplay();
                        isAnimationCompleted = true;
                        if (callback != null)
                            callback(m_blocker_strength == 0);
                    }, timeScale, setUpPose);
                }
                else
                {
                    isAnimationCompleted = true;
                    if (callback != null)
                        callback(false);
                }
            }
            else
            {
                // Non-chop animations play on every valid layer; the callback is cleared after its
                // first call, so the caller hears once however many layers finish.
                for (int i = 0; i < 4; i++)
                {
                    if (RYGamePlayer.SharedInstance().IsValidIngredient(mRainbowCakesOrder[i]))
                    {
                        mRainbowCakesSpines[i].playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                        {
                            if (callback != null)
                            {
                                callback(false);
                                callback = null;
                            }
                        }, timeScale, setUpPose);
                    }
                }

            }
        }
        else if(m_cellBlockerType == IngredientBlockers.eGroceryBag)
        {
            // The grocery bag has no per-turn gate and lowers strength before its animation
            // starts. The animation name was picked from the strength before that drop.
            if(anim == CellAnimations.eChop)
            {
                isAnimationCompleted = false;
                m_blocker_strength--;
                m_blockerSpinModel.playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                    {
                        // Strength is clamped at zero, and a break is reported only on the final
                        // hit. The collected bag uses m_collectibleType, which changeCellProperty
                        // leaves untouched.
                        if (m_blocker_strength <= 0)
                        {
                            m_blocker_strength = 0;
                            RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                            changeCellProperty(IngredientBlockers.eNone, 0);
                            updateCellDisplay();
                            if (m_bottomCells != null)
                            {
                                for (int i = 0; i < m_bottomCells.Count; i++)//change bottom cells
                                {
                                    m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                                }
                            }
                            if (RYGamePlayer.SharedInstance().IS_GROCERYBAG_BLOCKER_GOAL)
                            {
                                RYGroceryBagCollection groceryBag = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGroceryBag();
                                groceryBag.transform.position = this.gameObject.transform.position;
                                groceryBag.transform.localScale = this.gameObject.transform.localScale;
                                groceryBag.StartAnimation(m_collectibleType);
                            }
                        }
                        else
                            updateCellDisplay();
                        isAnimationCompleted = true;
                        if (callback != null)
                            callback(m_blocker_strength == 0);
                    }, timeScale, setUpPose);
            }
            else
            {
                m_blockerSpinModel.playAnimation(resultAnimationName, loop, (bool val) =>
                {
                    if (callback != null)
                        callback(false);
                }, timeScale, setUpPose);
            }
        }
        else if(m_cellBlockerType == IngredientBlockers.eEssenceBottle)
        {
            m_blockerSpinModel.gameObject.SetActive(false);

            mRainbowCakeStack.gameObject.SetActive(false);
            if (anim == CellAnimations.eChop)
            {
                isAnimationCompleted = false;
                if (!m_blockerDestroyedInThisTurn)
                {
                    m_blockerDestroyedInThisTurn = true;
					cellSpinAnimationModel targetBottleSpine = null;
                    // Essence bottles take the ingredient from the first matched cell RYGamePlayer
                    // reports, not from affectedIngredient.
                    IngredientsType matchedIngredient = RYGamePlayer.SharedInstance().getMatchedCellsDetail()[0].INGREDIENT_TYPE;
                    int currentBottleIndex = -1;

                    // A chop must only reach this point while a bottle of that ingredient has
                    // count left, as IsTargettedIngredient checks; otherwise no bottle index is
                    // found.
                    if (RYGamePlayer.SharedInstance().IsValidIngredient(matchedIngredient))
                    {
                        for (int i = 0; i < mEssenceBottles.Length; i++)
                        {
                            if (mEssenceBottles[i].mIngType == matchedIngredient && mEssenceBottles[i].mCount > 0)
                            {
                                targetBottleSpine = mIngredientBottle[i].spinModel;
                                currentBottleIndex = i;
                                break;
                            }
                        }
                    }

                    // The animation name is keyed by the chosen bottle's count before it is
                    // lowered.
                    resultAnimationName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, mEssenceBottles[currentBottleIndex].mCount, anim);
					targetBottleSpine.playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                     {
                         // After the animation the bottle loses one unit and becomes eNone when
                         // empty, and strength becomes the sum of what is left. Example: counts 2
                         // and 1 → chopping the second gives a strength of 2.
                         mEssenceBottles[currentBottleIndex].mCount--;
                         if (mEssenceBottles[currentBottleIndex].mCount <= 0)
                         {
                             mEssenceBottles[currentBottleIndex].mIngType = IngredientsType.eNone;
                         }
                         m_blocker_strength = getTotalStrengthBottles(m_cellBlockerType);
                         // The collected piece reuses the rainbow cake piece, animated with the
                         // matched ingredient, whenever essence bottles are a goal.
                         if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(IngredientBlockers.eEssenceBottle))
                         {
                             RYRainboCakePiece rainbowCake = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableRainbowCakePiece();
                             rainbowCake.transform.position = this.gameObject.transform.position;
                             rainbowCake.transform.localScale = this.gameObject.transform.localScale;
                             rainbowCake.StartAnimation(matchedIngredient);
                         }
                         // Unlike the jam jars, every essence bottle chop reports a break, not
                         // only the one that empties a bottle.
                         RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                         if (m_blocker_strength <= 0)
                         {
                             changeCellProperty(IngredientBlockers.eNone, 0);
                             if (m_bottomCells != null)
                             {
                                 for (int i = 0; i < m_bottomCells.Count; i++)//change bottom cells
                                 {
                                     m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                                 }
                             }
                             gameObject.transform.DOScale(Vector3.zero, 0.8f).OnComplete(() =>
                             {
                                 updateCellDisplay();
                             });
                         }
                         else
                             updateCellDisplay();
                         isAnimationCompleted = true;
                         if (callback != null)
                             callback(m_blocker_strength == 0);

                     }, timeScale, setUpPose);
                }
                else
                {
                    isAnimationCompleted = true;
                    if (callback != null)
                        callback(false);
                }

            }
            else
            {
                // Non-chop animations play per live bottle, with a name keyed by its count.
                // Drained bottles are hidden, and the callback runs once.
                for (int i = 0; i < mEssenceBottles.Length; i++)
                {
                    if (mEssenceBottles[i].mIngType != IngredientsType.eNone && mEssenceBottles[i].mCount > 0)
                    {
                        resultAnimationName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, mEssenceBottles[i].mCount, anim);
                        mIngredientBottle[i].gameObject.SetActive(true);
                        mIngredientBottle[i].spinModel.playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                        {
                            if (callback != null)
                            {
                                callback(false);
                                callback = null;
                            }
                        }, timeScale, setUpPose);
                    }
                    else
                    {
                        mIngredientBottle[i].gameObject.SetActive(false);
                    }
                }
            }

        }

        else if (m_cellBlockerType == IngredientBlockers.eJamJarStack)
        {
            m_blockerSpinModel.gameObject.SetActive(false);

            mRainbowCakeStack.gameObject.SetActive(false);
            if (anim == CellAnimations.eChop)
            {
                isAnimationCompleted = false;
                // Jam jar stacks set the gate but never check it, so any number of chops per turn
                // are taken. The bottle is chosen from affectedIngredient.
                m_blockerDestroyedInThisTurn = true;
				cellSpinAnimationModel targetBottleSpine = null;
                IngredientsType matchedIngredient = affectedIngredient;
                int currentBottleIndex = -1;
                if (RYGamePlayer.SharedInstance().IsValidIngredient(matchedIngredient))
                {
                    for (int i = 0; i < mJamJarBottles.Length; i++)
                    {
                        if (mJamJarBottles[i].mIngType == matchedIngredient && mJamJarBottles[i].mCount > 0)
                        {
                            targetBottleSpine = mIngredientBottle[i].spinModel;
                            currentBottleIndex = i;
                            break;
                        }
                    }
                }

                // isEmpty is taken before the decrement: it marks the chop that drains the bottle
                // from 1 to 0. The count and its text update now, before the animation plays.
                bool isEmpty = false;
                IngredientsType emptyIngType = IngredientsType.eNone;
                if (mJamJarBottles[currentBottleIndex].mCount == 1)
                {
                    isEmpty = true;
                }
                mJamJarBottles[currentBottleIndex].mCount--;
                if (mJamJarBottles[currentBottleIndex].mCount <= 0)
                {
                    emptyIngType = mJamJarBottles[currentBottleIndex].mIngType;
                    mJamJarBottles[currentBottleIndex].mIngType = IngredientsType.eNone;
                }
                mIngredientBottle[currentBottleIndex].m_BlockerCountText.text = mJamJarBottles[currentBottleIndex].mCount.ToString();

                m_blocker_strength = getTotalStrengthBottles(m_cellBlockerType);

                // percent is the share of the bottle already emptied. Example: a starting count of
                // 4 with 3 left gives 25, then 3 animation steps; 1 left gives 75, then 2; 0 left
                // gives 100, then 1.
                float percent = ((float)mJamJarBottles[currentBottleIndex].mCount / (float)mTotalGoals[currentBottleIndex]) * 100;
                percent = 100 - percent;

                // Under 25 gives step 4, under 50 gives 3, under 100 gives 2 (both remaining
                // bands), and a fully emptied bottle gives 1. The step replaces strength when the
                // animation name is looked up.
                int animIndex = 0;
                if (percent < 25)
                {
                    animIndex = 4;
                }
                else if (percent < 50)
                {
                    animIndex = 3;
                }
                else if (percent < 75)
                {
                    animIndex = 2;
                }
                else if (percent < 100)
                {
                    animIndex = 2;
                }
                else
                {
                    animIndex = 1;
                }

                // A break is reported once per emptied bottle. When jam jar stacks are a goal, a
                // collection piece flies from the bottle with its former ingredient and the bottle
                // is scaled to zero.
                if (isEmpty)
                {
                    RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                    if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(IngredientBlockers.eJamJarStack))
                    {
                        RYGenericGoalCollection goal = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();
                        goal.transform.localScale = this.gameObject.transform.localScale;
                        goal.transform.position = targetBottleSpine.gameObject.transform.position;
                        goal.startAnimation(targetBottleSpine.gameObject.transform.position, m_cellBlockerType, emptyIngType);
                        mIngredientBottle[currentBottleIndex].transform.localScale = Vector3.zero;
                    }
                }

                resultAnimationName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, animIndex, anim);
                targetBottleSpine.playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                {

                    // After the animation, a fully drained stack becomes eNone, clears its bottom
                    // cells and shrinks over 0.8 seconds before hiding; otherwise the display is
                    // refreshed.
                    if (m_blocker_strength <= 0)
                    {
                        changeCellProperty(IngredientBlockers.eNone, 0);
                        if (m_bottomCells != null)
                        {
                            for (int i = 0; i < m_bottomCells.Count; i++)//change bottom cells
                            {
                                m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                            }
                        }
                        gameObject.transform.DOScale(Vector3.zero, 0.8f).OnComplete(() =>
                        {
                            updateCellDisplay();
                        });
                    }
                    else
                        updateCellDisplay();

                    isAnimationCompleted = true;
                    if (callback != null)
                        callback(m_blocker_strength == 0);

                }, timeScale, setUpPose);


            }
            else
            {
                // Idle and other non-chop animations pick the same fill-based step per live
                // bottle. They run at time scale 1 whatever timeScale is passed, and the callback
                // fires once.
                for (int i = 0; i < mJamJarBottles.Length; i++)
                {
                    if (mJamJarBottles[i].mIngType != IngredientsType.eNone && mJamJarBottles[i].mCount > 0)
                    {
                        float percent = ((float)mJamJarBottles[i].mCount / (float)mTotalGoals[i]) * 100;
                        percent = 100 - percent;
                        int animIndex = 0;
                        if (percent < 25)
                        {
                            animIndex = 4;
                        }
                        else if (percent < 50)
                        {
                            animIndex = 3;
                        }
                        else if (percent < 100)
                        {
                            animIndex = 2;
                        }
                        else
                        {
                            animIndex = 1;
                        }
                        resultAnimationName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, animIndex, anim);
                        mIngredientBottle[i].gameObject.SetActive(true);
                        mIngredientBottle[i].spinModel.playAnimation(resultAnimationName, loop, (bool val) =>
                        {
                            if (callback != null)
                            {
                                callback(false);
                                callback = null;
                            }

                        }, 1, setUpPose);
                        // Update(0) applies the new animation's first pose right away without
                        // advancing time, so the bottle does not show a stale frame.
                        mIngredientBottle[i].GetComponent<Spine.Unity.SkeletonAnimation>().Update(0);
                    }
                }
            }
        }
        
        else if (m_cellBlockerType == IngredientBlockers.eJamJarQueue)
        {
            m_blockerSpinModel.gameObject.SetActive(false);

            mRainbowCakeStack.gameObject.SetActive(false);
            if (anim == CellAnimations.eChop)
            {
                isAnimationCompleted = false;
                // The queue chop matches the jam jar stack, except that draining a bottle advances
                // the queue.
                m_blockerDestroyedInThisTurn = true;
                RYIngredientBottle targetBottle = null;
                IngredientsType matchedIngredient = affectedIngredient;
                int currentBottleIndex = -1;
                if (RYGamePlayer.SharedInstance().IsValidIngredient(matchedIngredient))
                {
                    for (int i = 0; i < mJamJarBottles.Length; i++)
                    {
                        if (mJamJarBottles[i].mIngType == matchedIngredient && mJamJarBottles[i].mCount > 0)
                        {
                            targetBottle = mIngredientBottle[i];
                            currentBottleIndex = i;
                            break;
                        }
                    }
                }

                bool isEmpty = false;
                IngredientsType emptyIngType = IngredientsType.eNone;
                // The count, its text and strength update before the animation, as in the stack
                // branch; the same fill bands pick the animation step.
                if (mJamJarBottles[currentBottleIndex].mCount == 1)
                {
                    isEmpty = true;
                }
                mJamJarBottles[currentBottleIndex].mCount--;
                if (mJamJarBottles[currentBottleIndex].mCount <= 0)
                {
                    emptyIngType = mJamJarBottles[currentBottleIndex].mIngType;
                    mJamJarBottles[currentBottleIndex].mIngType = IngredientsType.eNone;
                }
                targetBottle.m_BlockerCountText.text = mJamJarBottles[currentBottleIndex].mCount.ToString();

                m_blocker_strength = getTotalStrengthBottles(m_cellBlockerType);

                float percent = ((float)mJamJarBottles[currentBottleIndex].mCount / (float)mTotalGoals[currentBottleIndex]) * 100;
                percent = 100 - percent;

                int animIndex = 0;
                if (percent < 25)
                {
                    animIndex = 4;
                }
                else if (percent < 50)
                {
                    animIndex = 3;
                }
                else if (percent < 75)
                {
                    animIndex = 2;
                }
                else if(percent<100)
                {
                    animIndex = 2;
                }
                else
                {
                    animIndex = 1;
                }

                // Draining a bottle moves mCurrentIndex to the next bottle whether or not queue
                // blockers are a goal, and reports one break.
                if (isEmpty)
                {
                    mCurrentIndex++;
                    RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
                    if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(IngredientBlockers.eJamJarQueue))
                    {
                        RYGenericGoalCollection goal = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();
                        goal.transform.localScale = this.gameObject.transform.localScale;
                        goal.transform.position = targetBottle.spinModel.gameObject.transform.position;
                        goal.startAnimation(targetBottle.spinModel.gameObject.transform.position, m_cellBlockerType, emptyIngType);
                        // When queues are a goal, the drained bottle (now at mCurrentIndex - 1) is
                        // scaled to zero. The next bottle, if any, moves to the front slot at (0,
                        // -0.1) after a one-second delay over 0.5 seconds and becomes fully
                        // opaque.
                        if (mCurrentIndex <= mIngredientBottle.Count)
                        {
                            mIngredientBottle[mCurrentIndex - 1].transform.localScale = Vector3.zero;
                            if (mCurrentIndex < mIngredientBottle.Count)
                            {
                                mIngredientBottle[mCurrentIndex].transform.DOLocalMove(new Vector2(0, -0.1f), 0.5f).SetEase(Ease.Linear).SetDelay(1.0f);
                                mIngredientBottle[mCurrentIndex].spinModel.ChangeAlpha(1f);
                            }
                        }
                    }
                }

                resultAnimationName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, animIndex, anim);
                targetBottle.spinModel.playAnimationNoRandom(resultAnimationName, loop, (bool val) =>
                {
                    // Once the whole queue is drained it becomes eNone, clears its bottom cells
                    // and shrinks over 0.8 seconds before hiding; otherwise updateCellDisplay
                    // re-lays the queue around the new front bottle.
                    if (m_blocker_strength <= 0)
                    {
                        changeCellProperty(IngredientBlockers.eNone, 0);
                        if (m_bottomCells != null)
                        {
                            for (int i = 0; i < m_bottomCells.Count; i++)//change bottom cells
                            {
                                m_bottomCells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                            }
                        }
                        gameObject.transform.DOScale(Vector3.zero, 0.8f).OnComplete(() =>
                        {
                            updateCellDisplay();
                        });
                    }
                    else
                        updateCellDisplay();

                    isAnimationCompleted = true;
                    if (callback != null)
                        callback(m_blocker_strength == 0);

                }, timeScale, setUpPose);


            }
            else
            {
                // Loops over the created bottle visuals and indexes the bottle array with the same
                // index, so the list must not be longer than mJamJarBottles.
                for (int i = 0; i < mIngredientBottle.Count; i++)
                {
                    if (mJamJarBottles[i].mIngType != IngredientsType.eNone && mJamJarBottles[i].mCount > 0)
                    {
                        float percent = ((float)mJamJarBottles[i].mCount / (float)mTotalGoals[i]) * 100;
                        percent = 100 - percent;
                        int animIndex = 0;
                        if (percent < 25)
                        {
                            animIndex = 4;
                        }
                        else if (percent < 50)
                        {
                            animIndex = 3;
                        }
                        else if (percent < 100)
                        {
                            animIndex = 2;
                        }
                        else
                        {
                            animIndex = 1;
                        }
                        resultAnimationName = RYCellDisplayManager.SharedInstance().getLargeBlockerAnimationNames(m_cellBlockerType, animIndex, anim);
                        mIngredientBottle[i].gameObject.SetActive(true);
                        // Each live bottle's spine time scale is set to 0.1 before its animation
                        // starts at scale 1; the pose is then applied at once with Update(0f).
                        mIngredientBottle[i].spinModel.ChangeTimeScale(0.1f);
                        mIngredientBottle[i].spinModel.playAnimation(resultAnimationName, loop, (bool val) =>
                         {
                             if (callback != null)
                             {
                                 callback(false);
                                 callback = null;
                             }

                         }, 1, setUpPose);
                        mIngredientBottle[i].GetComponent<Spine.Unity.SkeletonAnimation>().Update(0f);
                    }
                }
            }
        }

        else
        {
            // Kinds with no branch, including a blocker already reset to eNone, play nothing and
            // report that the blocker is still standing.
            if (callback != null)
                callback(false);
        }
    }
    #endregion
}
