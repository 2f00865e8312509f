/*
 * Stores the state of one board cell and animates it: its ingredient, its blocker type and
 * strength, and the per-blocker data for color eaters, plants and the chocolate monster. Track
 * movement works in two steps: addToTrackPath collects the points, then moveOnTrackPath tweens the
 * cell through them in reverse and clears them when done. The monster logic asks the grid manager
 * for neighbours and sticks. It then either pulls eatable adjacent candies into the monster or
 * jumps the monster onto the first eatable candy, moving its blocker data there. The
 * isAnimationCompleted flag is set false while monster animations run.
 */
using DG.Tweening;
using Almevia;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/* 
 *  Class description
 *  This script is responsible for handling and updating the status of the cell
 *  and making interactions with other cell content.
 */
public partial class RYCell : MonoBehaviour,IRYCell
{
    #region Variable
    /// <summary>
    /// Set false when a monster jump or eat sequence starts and true again from that sequence's
    /// completion callbacks.
    /// </summary>
    bool isAnimationCompleted = true;
    
    [SerializeField]
    private BoosterData m_booster;

    [SerializeField]
    private IngredientsType m_cellIndex;

    [SerializeField]
    private IngredientBlockers m_cellBlockerType;

    [SerializeField]
    private int m_blocker_strength;

    private ColorEaterData m_colorEaterData;

    private PlantData m_plantData;

    private ChocolateEaterData m_monsterData;

    /// <summary>
    /// These Header attributes only add inspector labels above m_invalidCell, so the booster value
    /// list is display text with no effect at runtime.
    /// </summary>
    [Header("Booster values 1--> Horizontal Booster")]
    [Header("Booster values 8 --> 3Moves Booster")]
    [Header("Booster values 2 --> Vertical Booster")]
    [Header("Booster values 4 --> Converter Booster")]
    [SerializeField]
    [Header("Booster values 16 --> Bomber Booster")]
    private bool m_invalidCell;

    private List<Vector3> m_path;

    // to store paths of the candies.
    private List<int> m_pathIds = new List<int>();
    // to some paths used for affected xor cell detection.
    private List<int> m_selectedRowIndicess = new List<int>();

    [SerializeField]
    private TMPro.TextMeshPro m_CounterBlockerCountText;

    [SerializeField]
    private Renderer m_cellRender;

    [SerializeField]
    private Renderer m_blockerRender;

    [SerializeField]
    private Renderer m_textRender;
    // To continue the position defintion at the time of track reward animations.
    private List<Vector3> m_trackMovePath = new List<Vector3>();

    [SerializeField]
    private int m_remainingMovesToBlockerUpdate;

    [SerializeField]
    private bool m_displayBroomStick;

    // Predefined path to avoid Flickering issue.
    private bool mIsCellAtEdgeOfTheTrack;

    // Used to destory large blocker
    private RYLargeBlocker m_LargeBlocker;

    Action<bool> oilSpilled;

    // used to set the destination or source of the items.
    private Vector3 m_MagicWandItemSourcePos;

    private Vector3 m_MagicWandItemDestination = Vector3.zero;

    private bool cellMoving;
    #endregion

    #region Intialization

    [SerializeField]
    private int x_CoOrdinate;
    [SerializeField]
    private int y_CoOrdinate;

    public cellSpinAnimationModel m_cellSpinModel;

    [SerializeField]
    private cellSpinAnimationModel m_blockerSpinModel;

    private IngredientBlockers mSpawnBlocker;

    // Used to differenciate board candy display and updating candy purpose alone.
    bool mUpdateDisplay;

    // Used to check the candy availabilty to eat by chocolate eater
    bool mCandyAvailableToEat = true;

    #region Candy Attributes
    // Used for the display of the candies connected.
    bool mAffectedByColorBomb;

    // Represents the position of the cell at the time of color bomb/color_clear gets triggered in todays version (future extension)...
    public int m_matchIndex;

    int mAffectedBooster;
    #endregion

    #region Blocker Attributes
    bool m_allowMultipleBlockerDestruction;

    [SerializeField]
    bool m_blockerDestroyedInThisTurn;

    /// <summary>
    /// A value of -1 means no override, and CELL_GRID_POSITION_INDEX then computes the index from X
    /// and Y; setCellGridPositionId replaces it.
    /// </summary>
    int m_cellMovedAtGridPosition= -1;

    List<int> mJellyAdjacentCellsType;

    public bool moveCellEffectStarted;
    #endregion

    #region BOOSTER_VARIABLES
    List<RYCell> cellsAffectedLeftSide = new List<RYCell>();
    List<RYCell> cellsAffectedRightSide = new List<RYCell>();
    List<RYCell> cellsAffectedBottomSide = new List<RYCell>();
    List<RYCell> cellsAffectedTopSide = new List<RYCell>();

    List<RYCell> cellsAffectedLeftSideCrossBlaster = new List<RYCell>();
    List<RYCell> cellsAffectedRightSideCrossBlaster = new List<RYCell>();
    List<RYCell> cellsAffectedBottomSideCrossBlaster = new List<RYCell>();
    List<RYCell> cellsAffectedTopSideCrossBlaster = new List<RYCell>();

    List<RYCell> cellsAffectedTopLeftSideDiagonalBlaster = new List<RYCell>();
    List<RYCell> cellsAffectedTopRightSideDiagonalBlaster = new List<RYCell>();
    List<RYCell> cellsAffectedBottomLeftSideDiagonalBlaster = new List<RYCell>();
    List<RYCell> cellsAffectedBottomRightSideDiagonalBlaster = new List<RYCell>();
    #endregion

    List<RYCell> cellsAffectedBomberSide = new List<RYCell>();
    List<RYCell> cellsAffectedBroomStickSide = new List<RYCell>();

    bool IsNewBoosterEffectCompleted = true;

    bool m_allAffectedCellsDestroyed = true;
    float mBoosterSpeed = 0.3125f;

    float mEachBoosterAffectedCellBlastDelay = 0.1875f;

    bool isCustomBoosterActionCompleted = true;

    bool mIsAvailableToThrowSeed = true;
    #endregion

    #region Constructor
    /// <summary>
    /// Creates fresh, separate blocker data objects so the Update*Properties methods have targets
    /// to copy into.
    /// </summary>
    public RYCell()
    {
        // default constructor for this class
        m_cellIndex =IngredientsType.eNone;
        // Blocker details.
        m_colorEaterData = new ColorEaterData();

        m_plantData = new PlantData();

        m_monsterData = new ChocolateEaterData();
    }
    /* Overridding the default constructor and 
     * using it for copying the cell data from cpCell object.
    */
    public RYCell(RYCell cpCell)
    {
        // Takes the ingredient and the blocker data through the source cell's properties; blocker
        // type, strength and booster are not copied here.
        m_cellIndex = cpCell.m_cellIndex;

        m_colorEaterData = cpCell.COLOR_EATER_DATA;

        m_plantData = cpCell.PLANT_DATA;

        m_monsterData = cpCell.MONSTER_DATA;

    }
    #endregion

    #region LOCALIZATION
    public void IntializeTMP()
    {
        // Applies the black-border font material to the counter text through the shared
        // localization manager.
        RYLocalizationManager.SharedInstance().SetTextMat(m_CounterBlockerCountText, FontMatType.eBlackBorder);
    }
    #endregion

    #region TRACK_MOVEMENT

    // Returns the stored path in reverse order.
    public Vector3[] getPath()
    {
        // Returns null when no path is stored; otherwise the result is a new array, so reversing
        // never changes m_path.
        Vector3[] path = null;
        if (m_path != null)
        {
            path = new Vector3[m_path.Count];
            for (int i = m_path.Count - 1; i >= 0; i--)
            {
                // Index mapping example: with 3 points, i=2 writes slot 0, i=1 slot 1 and i=0 slot
                // 2.
                path[m_path.Count - 1 - i] = m_path[i];
            }
        }
        return path;
    }

    // Add the cell into the prede
    public void addToTrackPath(Vector3 pos,bool val)
    {
        // Points are appended in collection order; moveOnTrackPath later reverses them before
        // tweening.
        m_trackMovePath.Add(pos);
        mIsCellAtEdgeOfTheTrack = val;
    }

    public void playPushAnimationForStar()
    {
        
          string startAnimName = "star_idle_2";
            // Plays the star's push animation once, without looping, and returns the cell to its
            // normal state when it finishes.
            m_cellSpinModel.playAnimationNoRandom(startAnimName, false, (bool vl) =>
            {
                enteredNormalState();
            }, 1f);
    }

    public void setRenderingOfCell(bool val)
    {
        // A request to hide is turned into show unless the cell sits at the edge of the track, so
        // only edge cells are ever made invisible here.
        if (!val && mIsCellAtEdgeOfTheTrack == false)
        {
            val = true;
        }

        if (m_blockerSpinModel != null)
        {

            m_blockerSpinModel.SetRendering(val);
        }

        if (m_cellSpinModel != null)
        {
            m_cellSpinModel.SetRendering(val);
        }
    }
    // called at the time of movement on the track.
    public void moveOnTrackPath()
    {
        if (m_trackMovePath.Count > 0)
        {
            // Reverses the stored list in place rather than a copy; this is harmless only because
            // moveOnTrackCompleted clears the list afterwards.
            m_trackMovePath.Reverse();
            

            var trackPath = m_trackMovePath.ToArray();
            // setting the rendering off till movement;
            setRenderingOfCell(false);

            if (mIsCellAtEdgeOfTheTrack)
            {
                // To avoid flickering at the time of movement.
                changeShader(RYCellDisplayManager.SharedInstance().getMaskingShader());
            }

            if (trackPath.Length > 1)
            {
                // Duration grows with the number of points at 0.4 seconds each, so a 3-point path
                // takes 1.2 seconds at linear speed.
                transform.DOPath(trackPath, trackPath.Length * 0.4f, PathType.Linear, PathMode.Full3D, 10, null)
                .SetEase(Ease.Linear).OnComplete(moveOnTrackCompleted);
            }
            else
            {
                // A single point cannot form a path, so a plain move with the same 0.4 second step
                // is used instead.
                transform.DOMove(trackPath[0], 0.4f).
                    SetEase(Ease.Linear).OnComplete(()=>moveOnTrackCompleted());
            }
        }
        else
        {
            // With nothing queued, the completion step still runs so the edge flag is reset.
            moveOnTrackCompleted();
        }
    }

    void moveOnTrackCompleted()
    {
        
        // Resetting the edge flag makes later hide requests in setRenderingOfCell fall back to
        // showing the cell.
        mIsCellAtEdgeOfTheTrack = false;
        m_trackMovePath.Clear();
    }

    public void UpdateColorEaterProperties(ColorEaterData data)
    {
        // Copies field by field into the cell's own data object; m_isNoisyRat is not among the
        // copied fields and keeps its current value.
        m_colorEaterData.m_remainingIngredientLeftToEat = data.m_remainingIngredientLeftToEat;
        m_colorEaterData.m_blockerBehaviour = data.m_blockerBehaviour;
        m_colorEaterData.m_movesToJump = data.m_movesToJump;
        m_colorEaterData.m_remainingMovesToBlockerUpdate = data.m_remainingMovesToBlockerUpdate;
    }

    public void UpdatePlantProperties(PlantData data)
    {
        m_plantData.m_totalStrength = data.m_totalStrength;
        m_plantData.m_ingredientType = data.m_ingredientType;
        m_plantData.m_totalTomatoToSpawn = data.m_totalTomatoToSpawn;
    }

    public void UpdateMonsterProperties(ChocolateEaterData data)
    {
        m_monsterData.m_totalChocolateAteSoFar = data.m_totalChocolateAteSoFar;
        m_monsterData.m_maxChocolateToEat = data.m_maxChocolateToEat;
        m_monsterData.m_awakeMatchCount = data.m_awakeMatchCount;
        m_monsterData.m_AwakeAdjacentMatchLeft = data.m_AwakeAdjacentMatchLeft;
    }

    public List<int> getPathIds()
    {
        // Builds a new list and reverses that copy, so m_pathIds keeps its original order.
        List<int> ids = new List<int>();

        for (int j = 0; j < m_pathIds.Count; j++)
        {
            ids.Add(m_pathIds[j]);
        }

        ids.Reverse();

        return ids;
    }

    #endregion

    #region Blocker-Data
    public ColorEaterData COLOR_EATER_DATA
    {
        get { return m_colorEaterData; }
    }

    public PlantData PLANT_DATA
    {
        get { return m_plantData; }
    }

    public ChocolateEaterData MONSTER_DATA
    {
        get { return m_monsterData; }
    }
    #endregion

    #region MachIndex
    public void clearSelectedRowIndices()
    {
        m_selectedRowIndicess.Clear();
    }
    public bool IsMonsterActive()
    {
        bool isActive = false;
        // True whenever the remaining awake count has dropped to zero or below, including negative
        // values.
        if(m_monsterData.m_AwakeAdjacentMatchLeft <= 0)
        {
            isActive = true;
        }

        return isActive;
    }

    public void JumpMonsterEatChocolate(Action<bool> inCallback)
    {
        // Finds the eatable candy the monster will jump to, using the grid manager's cell array
        // indexed [row, column].
        RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        RYCell[,] cellHolder = mGridManager.CELL_HOLDER;
        int rows = mGridManager.TOTAL_ROWS;
        int cols = mGridManager.TOTAL_COLUMNS;

        List<RYCell> chocolates = new List<RYCell>();
        if(cellHolder != null)
        {
            for(int i = 0; i < rows; i++)
            {
                for(int j = 0; j < cols; j++)
                {
                    if(cellHolder[i,j].CELL_TYPE == CellTypes.eCandies && cellHolder[i,j].CANDY_AVAILABLE_TO_EAT)
                    {
                        chocolates.Add(cellHolder[i, j]);
                        // Setting i to rows and then breaking ends both loops, so at most the
                        // first eatable candy in row-major scan order is collected.
                        i = rows;
                        break;
                    }
                }
            }
        }

        if (chocolates.Count > 0)
        {
            int iChocolate = 0;
            // The jump always takes the curved path because this flag is fixed to true and only
            // index 0 is ever used.
            bool bSideWays =  true; 

            isAnimationCompleted = false;
            // The target is marked as not eatable before the animation starts, so other monster
            // checks during the jump skip it.
            chocolates[iChocolate].CANDY_AVAILABLE_TO_EAT = false;
            moveMonsterTowardsChocolate(chocolates[iChocolate],bSideWays, (bool val) =>
            {
                if(inCallback != null)
                {
                    inCallback(true);
                }

                isAnimationCompleted = true;
            });           
        }
        else
        {
            // With no eatable candy on the board, the callback reports false at once and no
            // animation runs.
            if(inCallback != null)
            {
                inCallback(false);
            }
        }
    }

    public void PlayJumpingMonsterEatAnimation(Action<bool> inCallback = null)
    {
        string monsterEatAnim = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eEat);
        string growAnim = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow);
        isAnimationCompleted = false;
        // Plays the eat animation, then the grow animation. The callback fires between them, so
        // callers do not wait for the grow animation.
        m_blockerSpinModel.playAnimationNoRandom(monsterEatAnim, false, (bool val) =>
        {
            // Once the eaten count reaches the maximum, the blocker is cleared. Example: max 3
            // with 3 eaten sets strength 0 and type eNone.
            if (m_monsterData.m_totalChocolateAteSoFar >= m_monsterData.m_maxChocolateToEat)
            {
                m_blocker_strength = 0;
                m_cellBlockerType = IngredientBlockers.eNone;
            }
            
            isAnimationCompleted = true;
            if (inCallback != null) 
            { 
                inCallback(true); 
            }
            m_blockerSpinModel.playAnimationNoRandom(growAnim, false, (bool va) =>
            {

            }, 1.3f);
        }, 1.8f);
    }

    public void playMonsterActiveAnimation(bool loop)
    {
        string activeAnim = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eMonsterActive);
        // Looping is left to the caller; the eat path passes false so the animation plays only
        // once.
        m_blockerSpinModel.playAnimationNoRandom(activeAnim, loop, null, 1f);
    }

    public bool IsChocolateMonsterAboutToDie()
    {
        bool isActionable = false;
        // Only the four orthogonal directions count as reachable, so a neighbour at any other
        // position returned by getCellPosition is ignored.
        List<Positions> monstherPositions = new List<Positions>();
        monstherPositions.Add(Positions.eLeft);
        monstherPositions.Add(Positions.eRight);
        monstherPositions.Add(Positions.eTop);
        monstherPositions.Add(Positions.eBottom);

        RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        List<RYCell> adjacentChocolates = mGridManager.getAdjacentCells(this);
        List<RYCell> actionableAdjacentChocolates = new List<RYCell>();
        if(adjacentChocolates != null && adjacentChocolates.Count > 0)
        {
            for(int i = 0; i < adjacentChocolates.Count; i++)
            {
                if(adjacentChocolates[i].CELL_TYPE == CellTypes.eCandies && adjacentChocolates[i].CANDY_AVAILABLE_TO_EAT)
                {
                    Positions pos = mGridManager.getCellPosition(this, adjacentChocolates[i]);
                    RYStickUnit tempStick = mGridManager.getInBetweenStick(this, adjacentChocolates[i]);
                    bool hasSticks = false;

                    // A stick between the two cells blocks eating only while its strength is above
                    // zero; a missing stick does not block.
                    if (tempStick != null && tempStick.STRENGTH > 0)
                    {

                        hasSticks = true;
                    }

                    if (hasSticks == false && monstherPositions.Contains(pos))
                    {

                        actionableAdjacentChocolates.Add(adjacentChocolates[i]);
                    }
                }
            }
        } 

        // Worked case: 2 eaten, max 4 and 2 reachable candies give 2 + 2 >= 4, so true; with 1
        // reachable, 3 < 4 gives false.
        isActionable = ((m_monsterData.m_totalChocolateAteSoFar + actionableAdjacentChocolates.Count) >= m_monsterData.m_maxChocolateToEat);

        return isActionable;
    }

    // called at the time of next candy try
    public bool chocolateAvailableToEat()
    {
        // Uses the same neighbour filter as IsChocolateMonsterAboutToDie, but only asks whether at
        // least one candy qualifies.
        bool chocolateAvailable;
        List<Positions> monstherPositions = new List<Positions>();
        monstherPositions.Add(Positions.eLeft);
        monstherPositions.Add(Positions.eRight);
        monstherPositions.Add(Positions.eTop);
        monstherPositions.Add(Positions.eBottom);

        RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        List<RYCell> adjacentChocolates = mGridManager.getAdjacentCells(this);
        List<RYCell> actionableAdjacentChocolates = new List<RYCell>();
        if (adjacentChocolates != null && adjacentChocolates.Count > 0)
        {
            for (int i = 0; i < adjacentChocolates.Count; i++)
            {
                if (adjacentChocolates[i].CELL_TYPE == CellTypes.eCandies && adjacentChocolates[i].CANDY_AVAILABLE_TO_EAT)
                {
                    Positions pos = mGridManager.getCellPosition(this, adjacentChocolates[i]);
                    RYStickUnit tempStick = mGridManager.getInBetweenStick(this, adjacentChocolates[i]);
                    bool hasSticks = false;

                    if (tempStick != null && tempStick.STRENGTH > 0)
                    {
                        hasSticks = true;
                    }

                    if (hasSticks == false && monstherPositions.Contains(pos))
                    {
                        actionableAdjacentChocolates.Add(adjacentChocolates[i]);
                    }
                }
            }
        }

        chocolateAvailable = (actionableAdjacentChocolates.Count > 0);

        return chocolateAvailable;
    }

    /* for each chocolate in chocolateAvailable action() i.e. move chocolates towards the monster
       after all reaching monster action() - "Chocolate_active_reveal_8""
    */
    public void eatMonsterEatChocolate(Action<bool> callback)
    {
        string eatAnim = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eEat);
        string growAnim = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eGrow);

        // Uses the same orthogonal, stick-free and eatable filter as chocolateAvailableToEat to
        // choose which neighbours are pulled in.
        List<Positions> monstherPositions = new List<Positions>();
        monstherPositions.Add(Positions.eLeft);
        monstherPositions.Add(Positions.eRight);
        monstherPositions.Add(Positions.eTop);
        monstherPositions.Add(Positions.eBottom);

        RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
        List<RYCell> adjacentChocolates = mGridManager.getAdjacentCells(this);
        List<RYCell> actionableAdjacentChocolates = new List<RYCell>();
        if (adjacentChocolates != null && adjacentChocolates.Count > 0)
        {
            for (int i = 0; i < adjacentChocolates.Count; i++)
            {
                if (adjacentChocolates[i].CELL_TYPE == CellTypes.eCandies && adjacentChocolates[i].CANDY_AVAILABLE_TO_EAT)
                {
                    Positions pos = mGridManager.getCellPosition(this, adjacentChocolates[i]);
                    RYStickUnit tempStick = mGridManager.getInBetweenStick(this, adjacentChocolates[i]);
                    bool hasSticks = false;

                    if(tempStick != null && tempStick.STRENGTH > 0)
                    {
                        hasSticks = true;
                    }

                    if (hasSticks == false && monstherPositions.Contains(pos) )
                    {
                        actionableAdjacentChocolates.Add(adjacentChocolates[i]);
                    }
                }
            }
        }
        if (actionableAdjacentChocolates.Count > 0)
        {
            playMonsterActiveAnimation(false);
            for (int i = 0; i < actionableAdjacentChocolates.Count; i++)
            {
                Positions pos = mGridManager.getCellPosition(this, actionableAdjacentChocolates[i]);
                // Left and right neighbours take the path that dips below the midpoint; top and
                // bottom neighbours take the straight midpoint.
                bool fromSideWays = (pos == Positions.eLeft || pos == Positions.eRight) ? true : false;


                // Only the last candy's completion drives the eat animation and the callback;
                // earlier candies just add to the eaten count.
                if (i == (actionableAdjacentChocolates.Count - 1))
                {
                    isAnimationCompleted = false;
                    actionableAdjacentChocolates[i].moveChocolateTowardsMonster(this, fromSideWays, (bool val) =>
                    {
                        isAnimationCompleted = true;

                        m_blockerSpinModel.playAnimationNoRandom(eatAnim, false, (bool va) =>
                        {
                            // Tests the count plus one because the increment for this last candy
                            // happens only after the callback. Example: max 4 with 3 eaten clears
                            // the blocker.
                            if (m_monsterData.m_totalChocolateAteSoFar + 1 >= m_monsterData.m_maxChocolateToEat)
                            {
                                m_blocker_strength = 0;
                                m_cellBlockerType = IngredientBlockers.eNone;
                                                            }

                            // The callback runs before m_totalChocolateAteSoFar is incremented, so
                            // code inside it sees the count without this last candy.
                            if (callback != null)
                            {
                                callback(true);
                            }
                            m_monsterData.m_totalChocolateAteSoFar++;
                            updateCellDisplay(true);
                            isAnimationCompleted = true;
                            m_blockerSpinModel.playAnimationNoRandom(growAnim, false, (bool va1) =>
                            {
                                isAnimationCompleted = true;
                            }, 1.3f);
                        }, 1.8f);
                    });
                }
                else
                {
                    actionableAdjacentChocolates[i].moveChocolateTowardsMonster(this, fromSideWays, (bool val) =>
                    {
                        m_monsterData.m_totalChocolateAteSoFar++;
                        // Caps the count at the maximum, so extra reachable candies never push it
                        // above m_maxChocolateToEat.
                        if (m_monsterData.m_totalChocolateAteSoFar > m_monsterData.m_maxChocolateToEat)
                            m_monsterData.m_totalChocolateAteSoFar = m_monsterData.m_maxChocolateToEat;
                    });
                }
            }
        }
        else
        {
            if (callback != null)
            {
                callback(false);
            }
        }
    }

    /// <summary>
    /// Cleared while a candy is being pulled toward or targeted by a monster; monster scans only
    /// consider candies where this is true.
    /// </summary>
    public bool CANDY_AVAILABLE_TO_EAT
    {
        get { return mCandyAvailableToEat; }

        set
        {
            mCandyAvailableToEat = value;
        }
    }

    public void moveChocolateTowardsMonster(RYCell monsterCell, bool fromSideWays, Action<bool> callback)
    {
        // Marks the candy as not eatable for the length of the flight, so it is not picked twice.
        mCandyAvailableToEat = false;
        // The shrink to half size runs for 0.3 seconds and then snaps the model back to full
        // scale, which is slightly longer than the 0.25 second flight.
        m_cellSpinModel.transform.DOScale(new Vector3(0.5f, 0.5f, 0f), 0.3f).OnComplete(() => { m_cellSpinModel.transform.localScale = Vector3.one;});
        // Clears the ingredient right away; the cell display is refreshed only when the flight
        // completes.
        m_cellIndex = IngredientsType.eNone;
        // Raises the sorting order so the flying candy draws above its neighbours, then sets it
        // back to 12 on completion.
        changeSortingOrder(25);
        List<Vector3> path = new List<Vector3>();
        path.Add(this.gameObject.transform.position);

        if (fromSideWays)
        {
            Vector3 sidePoint = (path[0] + monsterCell.gameObject.transform.position) / 2;
            // Lowers the middle control point by 0.2 so a side approach dips into a curve instead
            // of a straight line.
            sidePoint.y = sidePoint.y - 0.2f;
            path.Add(sidePoint);
        }
        else
        {
            path.Add((path[0] + monsterCell.gameObject.transform.position) / 2);
        }
        path.Add(monsterCell.gameObject.transform.position);
        // CatmullRom through the three points gives a smooth arc that starts at the candy and ends
        // exactly on the monster cell.
        m_cellSpinModel.transform.DOPath(path.ToArray(), 0.25f, PathType.CatmullRom, PathMode.Full3D, 10, null)
            .OnComplete(() => {
                changeSortingOrder(12);
                // Makes the emptied cell eatable again and refreshes its display before reporting
                // completion.
                updateCellDisplay(true); mCandyAvailableToEat = true; if (callback != null)
                {
                    callback(true);
                }
            });
    }

    public void moveMonsterTowardsChocolate(RYCell inChocolate, bool inIsCurvePath, Action<bool> inCallback)
    {
        // Counts the candy as eaten and restarts the awake countdown before any animation, so
        // queries made during the jump already see the new values.
        m_monsterData.m_totalChocolateAteSoFar++;
        m_monsterData.m_AwakeAdjacentMatchLeft = m_monsterData.m_awakeMatchCount;
        changeSortingOrder(25);
        List<Vector3> path = new List<Vector3>();
        path.Add(this.gameObject.transform.position);

        Vector3 monsterVector = inChocolate.gameObject.transform.position;
        if (inIsCurvePath)
        {
            // The middle point is lifted to the higher endpoint's y and then 0.2 more. Example:
            // monster y=1, candy y=0 gives 1.2; with equal y it stays at the midpoint plus 0.2.
            Vector3 sidePoint = (path[0] + monsterVector) / 2;
            Vector3 vectorCount = path[0];
            if (vectorCount.y > monsterVector.y)
            {
                Vector3 vecCount = path[0];
                sidePoint.y = vecCount.y;
            }
            else if (path[0].y < monsterVector.y)
            {
                sidePoint.y = monsterVector.y;
            }
            sidePoint.y = sidePoint.y + 0.2f;
            path.Add(sidePoint);
        }
        else
        {
            path.Add((path[0] + inChocolate.gameObject.transform.position) / 2);
        }
        path.Add(inChocolate.gameObject.transform.position);
        m_blockerSpinModel.transform.DOPath(path.ToArray(), 0.25f,PathType.CatmullRom, PathMode.Full3D, 10, null)
            .OnComplete(() =>
            {
                changeSortingOrder(10);//changing back respectively
                // The eaten candy shrinks to nothing over one second and is then restored to full
                // scale, ready for the monster to take over the cell.
                inChocolate.m_cellSpinModel.transform.DOScale(Vector3.zero, 1f).OnComplete(() =>
                {
                    inChocolate.m_cellSpinModel.gameObject.transform.localScale = Vector3.one;
                });
                PlayJumpingMonsterEatAnimation((bool obj) =>
                {
                    // Blocker type and strength are read into locals before changeCellTypeTo
                    // clears this cell, so they can be handed to the candy cell.
                    IngredientBlockers monsterBlockerType = CELL_BLOCKER;
                    int monsterBlockerStrength = BLOCKER_STRENGTH;

                    ChocolateEaterData tempMonsterData = MONSTER_DATA;

                    changeSortingOrder(12);//changing back respectively
                    // Empties the monster's old cell before the candy cell receives the monster,
                    // so the monster never appears in both cells.
                    changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0);
                    updateCellDisplay(true);

                    // Moves the monster onto the candy cell together with its data, which
                    // completes the jump.
                    inChocolate.changeCellTypeTo(CELL_INDEX, monsterBlockerType, monsterBlockerStrength, CELL_BOOSTER_DATA);
                    inChocolate.UpdateMonsterProperties(tempMonsterData);
                    inChocolate.updateCellDisplay(true);
                    isAnimationCompleted = true;
                    if (inCallback != null)
                    {
                        inCallback(true);
                    }
                });
            });
    }
    #endregion

    #region RewardAnimation 
    // Called by the Index based clicking mechansim to fill the list.
    public void addToSelectedRowIndices(int rowIndex)
    {
        // Duplicates are not filtered; isAlreadySelectedByRow is how callers check before adding.
        m_selectedRowIndicess.Add(rowIndex);
    }

    // Checks whether the index is already existing/selected.
    public bool isAlreadySelectedByRow(int rowIndex)
    {
        return m_selectedRowIndicess.Contains(rowIndex);
    }
    #endregion

    private void Awake()
    {
        // Puts the counter text at sorting order 14 so it draws above the cell layers, which are
        // set to 10, 12 and 25 elsewhere in this class.
        m_textRender.sortingOrder = 14;
        // Makes the blocker model report each animation start, so sound effects can follow the
        // animation that is playing.
        m_blockerSpinModel.setStartCallback(playStartAnimationSFX);
    }

    private void playStartAnimationSFX(string anim)
    {
        // The chatter sound needs all of these: a live blocker, a color eater type, an idle_1,
        // idle_2 or idle_3 animation, and the noisy flag.
        if (m_blocker_strength > 0)
        {
            if (m_cellBlockerType == IngredientBlockers.eSelfSameColorEater ||
                m_cellBlockerType == IngredientBlockers.eColorEater)
            {
                if (anim.Contains("idle_1") || anim.Contains("idle_2") || anim.Contains("idle_3"))
                {
                    if (m_colorEaterData.m_isNoisyRat)
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.ratChatteringSoundSFX();
                    }
                }
            }
        }
    }

    private void rewardFlyAnimation(int count)
    {
        // Invalid and empty cells never award stars or change the credit.
        if(CELL_TYPE != CellTypes.eInvalid && CELL_TYPE != CellTypes.eEmpty)
        {
            if (count > 0)
            {
                RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
                mGridManager.scaleUpLevelCompleteStar();
            }
            // The parity is checked before count is added, so a star flies only when the credit is
            // even. Example: credit 4 flies and becomes 5, then the next call shows none.
            if (RYGamePlayer.SharedInstance().STAR_CREDIT % 2 == 0)
            {
                // The loop body runs exactly once, launching one star piece toward the fixed point
                // (0, 3.7, 0).
                for (int i = 0; i < 1; i++)
                {

                    RYStarPiece mStar = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableStarPiece();
                    mStar.StartAnimationNew(gameObject.transform.position, new Vector3(0, 3.7f, 0), RewardTypes.eStars, true);
                }
            }
            RYGamePlayer.SharedInstance().STAR_CREDIT += count;
        }        
    }

    #region Blocker-Properties
    public void setRatNoise(bool val)
    {
        m_colorEaterData.m_isNoisyRat = val;
    }

    public void setAssociatedLargeBlocker(RYLargeBlocker block)
    {
        m_LargeBlocker = block;
    }

    #endregion

    #region GridPositions

    public int CELL_GRID_POSITION_INDEX
    {
        get {
            // -1 is returned only if the moved-position override itself is -1 and the computed
            // branch is skipped, which cannot happen; in practice a value is always produced.
            int cellGridPositionIndex = -1;
            if (m_cellMovedAtGridPosition == -1)
            {
                RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
                // Row-major index from the cell's coordinates. Example: with 9 columns, X=2 and
                // Y=3 give 9*2+3 = 21.
                cellGridPositionIndex = mGridManager.TOTAL_COLUMNS * this.X + this.Y;
            }
            else
            {
                cellGridPositionIndex = m_cellMovedAtGridPosition;
            }
            return cellGridPositionIndex; 
            
        }
    }
    #endregion

    #region CounterBlocker
    /*  Method
     *  display the tmp with Success animation
    */
    public void resetCounterBlockerStrengthDisplay()
    {
        // Only glaze and basket cells show the counter; every other cell type hides it.
        if (CELL_TYPE == CellTypes.eGlaze || CELL_TYPE == CellTypes.eBasket)
        {
            RYUtilities.LogText("reset");
            m_CounterBlockerCountText.gameObject.SetActive(true);
            m_CounterBlockerCountText.text = m_blocker_strength.ToString();
        }
        else
        {
            m_CounterBlockerCountText.gameObject.SetActive(false);
        }
    }

    /*  Method
     *  display the tmp with Punch animation
    */
    public void displayPredictedCounterBlockerStrength(int matchCellCount)
    {
        if (CELL_TYPE == CellTypes.eGlaze || CELL_TYPE == CellTypes.eBasket)
        {
            RYUtilities.LogText("displapredicted");
            m_CounterBlockerCountText.gameObject.SetActive(true);
            // Predicted remaining strength is clamped at zero. Example: strength 3 with a 5-cell
            // match shows 0, and strength 5 with 2 shows 3.
            int val = m_blocker_strength - matchCellCount;
            val = val >= 0 ? val : 0;
            m_CounterBlockerCountText.DOKill(false);
            // Resets to the 0.6 base scale before and after the punch, so repeated predictions do
            // not build up scale.
            m_CounterBlockerCountText.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            m_CounterBlockerCountText.transform.DOPunchScale(new Vector3(0.5f, 0.5f, 0f), 0.2f, 0, 0f).OnComplete(()=> 
            {
                m_CounterBlockerCountText.transform.localScale = new Vector3(0.6f, 0.6f, 1);
            });
            m_CounterBlockerCountText.text = (val).ToString();
        }
        else
        {
            m_CounterBlockerCountText.gameObject.SetActive(false);
        }
    }
    #endregion

    #region PositioningId
    public void setCellGridPositionId(int id)
    {
        // Overrides the computed grid index; passing -1 returns to computing it from X and Y.
        m_cellMovedAtGridPosition = id;
    }

    public List<Vector3> getPathReverse()
    {
        // Returns the stored list itself in its stored order, not a reversed copy, so changes made
        // by the caller affect this cell's path.
        return m_path;
    }

    public List<int> getPathIdInReverse()
    {
        // Returns the live id list in stored order; getPathIds is the variant that returns a
        // reversed copy.
        return m_pathIds;
    }
    #endregion

    #region BlockerStrength
    public int BLOCKER_STRENGTH { get { return m_blocker_strength; } }
    #endregion

    #region BlockerMovements
    public int BLOCKER_POS_MOVES
    {
        get
        {
            // Reads and writes the counter inside the color eater data, not the serialized
            // m_remainingMovesToBlockerUpdate field on this cell.
            return m_colorEaterData.m_remainingMovesToBlockerUpdate;
        }
        set
        {
            m_colorEaterData.m_remainingMovesToBlockerUpdate = value;
        }
    }
    #endregion

    #region BoomerAnimation
    /*  Method
     *  stick break animation while the boomer explodes
    */
    private void animateAffectedSticks()
    {
        // Fetches the sticks next to this cell from the grid manager and plays each one's break
        // animation with no completion callback.
        List<RYStickUnit> t_sticks = RYGameSceneManager.SharedInstance().mGridManager.getAdjcentSticksOfCell(this);

        for (int j = 0; j < t_sticks.Count; j++)
        {
            t_sticks[j].playStickDestoryAnimation(null);
        }
    }
    #endregion
}
