/*
 * Runs the board of a level. StartGrid builds tiles, cells, sticks, portals, collectibles, large
 * blockers and ice from the level config, and subscribes the pointer handlers that drive play. A
 * press starts a chain or applies the selected booster, entering cells grows or shrinks the chain,
 * and release resolves it in makeMatch, which chops the cells one by one through nextCellToChop
 * and then requests a fall. tileFall steps pieces down until nothing moves, collects bottom items,
 * ends the move, lets chefs drop boosters, shuffles a dead board and then frees input.
 * m_isGridBusy and m_gridActionCompleted gate input, and cxe holds a pending tutorial reset run at
 * the next move.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Almevia;

/// <summary>
/// The board itself: building it from the level config, the connect-the-chain match made through the
/// pointer events, the fall and refill, the booster areas and the level end rewards.
/// </summary>
public partial class RYGridManager : MonoBehaviour
{
    #region GridVariables

    // Column pitch is this ratio of the row height, the same pitch the large blocker and ice layouts use.
    const float kCellWidthRatio = 1.11098901f;
    /// <summary>
    /// Length of one fall step: tileFall waits this long between fallStep calls and each moved
    /// piece tweens over the same time, so a piece travels one slot per step.
    /// </summary>
    const float kFallTime = 0.12f;
    /// <summary>
    /// A released chain shorter than this is cancelled, and getMatchGroupSizes keeps only groups at
    /// least this large.
    /// </summary>
    const int kMinimumMatchCount = 3;
    /// <summary>
    /// Sorting order that resetSortingOrderForCells restores after animateMatchForTutorial raises
    /// the tutorial path to 20.
    /// </summary>
    const int kDefaultSortingOrder = 12;

    // Row and column steps for Positions (eTop, eBottom, eLeft, eRight, eBottomLeft, eTopRight, eTopLeft, eBottomRight).
    static readonly int[] kPositionRowStep = { -1, 1, 0, 0, 1, -1, -1, 1 };
    /// <summary>
    /// Paired with kPositionRowStep and indexed by the Positions value: entry k names the neighbour
    /// at (X + row step, Y + column step). Rows grow downward, so eTop is row -1. Values 0..3 are
    /// the four straight sides and 4..7 the diagonals; getBoosterAreaCells and spreadFungus depend
    /// on that split.
    /// </summary>
    static readonly int[] kPositionColumnStep = { 0, 0, -1, 1, -1, 1, -1, 1 };
    /// <summary>
    /// Used as the fallback when the configured distribution gives too few types, and as the cycle
    /// order of replacerMode.
    /// </summary>
    static readonly IngredientsType[] kPrimaryIngredients = { IngredientsType.eFruits, IngredientsType.eSpices, IngredientsType.eMeat, IngredientsType.eMilkProducts, IngredientsType.eVeggies };

    /// <summary>
    /// Instantiated for every slot in StartGrid, holes included; hole cells are deactivated rather
    /// than left out.
    /// </summary>
    public GameObject p_cell;
    /// <summary>
    /// Optional; without it each tile is an empty GameObject whose world position is still used for
    /// hit testing.
    /// </summary>
    public GameObject p_gridTile;
    [SerializeField]
    private GameObject p_colorCandy;
    public RYPiecesMechanism m_piecesMechanism;
    public RYGridLargeBlockerManager mLargeBlockerObjectManager;
    public RYGridHiddenObjectManager mHiddenObjectManager;
    /// <summary>
    /// Row height in local units; the column pitch is this times kCellWidthRatio, and cells are
    /// scaled by it.
    /// </summary>
    public float m_baseHeight = 1f;
    [SerializeField]
    private float m_finalAlpha = 0.6f;
    [SerializeField]
    private float m_overlayTime = 0.3f;
    [SerializeField]
    private Vector3 m_gridLocalPosition = Vector3.zero;
    [SerializeField]
    private float m_cutSceneGridOffset = -12f;

    public GameObject m_currentGrid;
    public GameObject m_currentGridParent;
    public GameObject m_currentGridBackground;
    /// <summary>
    /// StartGrid creates an entry for every slot, so after it any in-range lookup finds a portal
    /// record, with the default type where the layout set none.
    /// </summary>
    public RYPortal[,] m_portalCells;
    /// <summary>
    /// Cleared together with the chain at the end of each fall and on reset.
    /// </summary>
    public List<RYCell> magicalHatSelectedCells = new List<RYCell>();
    /// <summary>
    /// Until this is set, a press only reaches pointerDownOn and starts no chain or booster;
    /// StartGrid and resetGrid clear it.
    /// </summary>
    public bool m_introCompleted;
    /// <summary>
    /// Read by makeMatch to decide whether the move must wait for the kitchen; recipeServed clears
    /// it.
    /// </summary>
    public bool m_recipeCompleted;
    public bool mIsBasketCollectionExists;

    /// <summary>
    /// Indexed [row, column] with row 0 at the top. Hole slots hold a deactivated cell of type
    /// eInvalid rather than null, so loops over the board test CELL_TYPE instead of null.
    /// </summary>
    RYCell[,] m_cells;
    /// <summary>
    /// Tile objects whose world positions getCellAtWorldPosition tests presses against.
    /// </summary>
    GameObject[,] m_gridPositions;
    /// <summary>
    /// Sized rows + 1 by columns: entry [i, j] is the stick on the top edge of cell (i, j), which
    /// is how fallStep reads it as the stick above a cell.
    /// </summary>
    RYStickUnit[,] m_horizontalSticks;
    /// <summary>
    /// Sized rows by columns + 1: entry [i, j] sits on the left edge of cell (i, j).
    /// </summary>
    RYStickUnit[,] m_verticalSticks;
    /// <summary>
    /// The collectible under each slot, handed out once by collectCollectible.
    /// </summary>
    Collectibles[,] m_collectibles;
    /// <summary>
    /// Snapshot made by saveIntialCellState; makeMatch drops it as soon as a move is made.
    /// </summary>
    RYCellDetails[,] m_intial_cells_state;
    /// <summary>
    /// Snapshot of the board refreshed at the end of each fall and after the magic wand.
    /// </summary>
    RYCellDetails[,] m_currentGridDetails;
    /// <summary>
    /// Bread and popcorn spawn cells per kind, rotated by GetNextSpawnPointCell so the points are
    /// tried in turn.
    /// </summary>
    Dictionary<IngredientBlockers, List<RYCell>> m_spawnPoints = new Dictionary<IngredientBlockers, List<RYCell>>();
    int m_GridRowCount;
    int m_GridColumnCount;
    /// <summary>
    /// Local position of cell (0, 0); the board is centred on Grid, e.g. 7 columns with base 1 give
    /// startX = -3 * 1.111 = -3.33.
    /// </summary>
    float m_startX;
    float m_startY;

    /// <summary>
    /// The chain being drawn, in order; index 0 fixes the chain's ingredient and the last entry is
    /// where the next cell must touch.
    /// </summary>
    List<RYCell> m_matchedCells = new List<RYCell>();
    /// <summary>
    /// Cells the chain's boosters would clear, including those reached through boosters they hold
    /// in turn; they score with the chain.
    /// </summary>
    List<RYCell> m_boosterSelectedCells = new List<RYCell>();
    /// <summary>
    /// ePlay lets presses start chains, eSwapperSelected marks a pending swapper pick, and any
    /// other state (ePause at the level end) sends presses only to pointerDownOn.
    /// </summary>
    GridGamePlayState mGridGamePlayState = GridGamePlayState.ePlay;
    /// <summary>
    /// Blocks pointer input while a move, fall or booster resolves; tileFall clears it when it
    /// ends.
    /// </summary>
    bool m_isGridBusy;
    /// <summary>
    /// False from the start of a move or booster until its fall has finished.
    /// </summary>
    bool m_gridActionCompleted = true;
    bool m_ingredientsFalling;
    /// <summary>
    /// Lets a fall asked for while one runs be merged into the running tileFall loop as another
    /// pass, instead of starting a second coroutine.
    /// </summary>
    bool m_fallRequested;
    /// <summary>
    /// Set by a move; the first pass of tileFall that settles consumes it, so goals are scored and
    /// fungus spreads once per move.
    /// </summary>
    bool m_moveEndPending;
    /// <summary>
    /// Set true at each move; setFungusSpawning can turn it off so fungus does not spread after
    /// that move.
    /// </summary>
    bool m_fungusSpawning = true;
    bool m_gridPlayStarted;
    /// <summary>
    /// When false, canConnect walks a tutorial's MATCH_CELLS from the end backwards.
    /// </summary>
    bool m_tutorialForwadMatching = true;
    bool mCellSpawnAnimationCompleted;
    bool mInGameBoosterUsageDone = true;
    /// <summary>
    /// tileFall holds the end of a move until this or m_allMoveEffectsCompleted is true.
    /// </summary>
    bool m_kitchenActivityCompleted = true;
    bool m_allMoveEffectsCompleted = true;
    bool m_IsNeutralJellyActive;
    /// <summary>
    /// Flipped each fall step so the diagonal fill alternates between trying the left and the right
    /// neighbour first.
    /// </summary>
    bool m_toggleDiagonalFall;
    /// <summary>
    /// Index of the chain cell being chopped; makeMatch waits until it reaches the chain length.
    /// </summary>
    int m_chopIndex;
    /// <summary>
    /// First cell picked by the swapper, waiting for a neighbour to swap with.
    /// </summary>
    RYCell m_swapperCell;
    /// <summary>
    /// Raised by playComboMultiplier as the chain grows, applied in getScore, and reset to 1 after
    /// each fall, cancel or reset.
    /// </summary>
    float m_comboMultiplier = 1f;
    /// <summary>
    /// Starts in the past so the first chatter can play at once.
    /// </summary>
    float m_lastRatSoundTime = -10f;
    /// <summary>
    /// Pending action set by the tutorial animations to restore the cells they changed; makeMatch
    /// and the magic wand run it once and clear it.
    /// </summary>
    Action cxe;

    /// <summary>
    /// Created by createGridBackGround; the methods that touch it and the other visuals below check
    /// for null, so they do nothing before the background exists.
    /// </summary>
    SpriteRenderer m_overlay;
    SpriteRenderer m_topGradient;
    GameObject m_topGridBackground;
    GameObject m_bonusStar;

    #endregion

    #region Properties

    /// <summary>
    /// Returns the live array, so callers read and change the board itself.
    /// </summary>
    public RYCell[,] CELL_HOLDER
    {
        get { return m_cells; }
    }

    public int TOTAL_ROWS
    {
        get { return m_GridRowCount; }
    }

    public int TOTAL_COLUMNS
    {
        get { return m_GridColumnCount; }
    }

    public List<RYCell> MATCHED_CELLS
    {
        get { return m_matchedCells; }
    }

    public GridGamePlayState GRID_PLAY_STATE
    {
        get { return mGridGamePlayState; }
        set { mGridGamePlayState = value; }
    }

    /// <summary>
    /// Writable from outside, so other systems can block or free input directly.
    /// </summary>
    public bool GRID_BUSY
    {
        get { return m_isGridBusy; }
        set { m_isGridBusy = value; }
    }

    public bool GRID_ACTION_COMPLETED
    {
        get { return m_gridActionCompleted; }
    }

    public bool GRID_PLAY_STARTED
    {
        get { return m_gridPlayStarted; }
    }

    public bool INGREDIENTS_FALLING
    {
        get { return m_ingredientsFalling; }
    }

    /// <summary>
    /// Set in makeMatch while an ingredient tutorial is showing; after the chop the tutorial is
    /// marked executed and the flag drops.
    /// </summary>
    public bool TutorialMatchWhenPointerUp { get; private set; }

    #endregion

    #region Building

    /// <summary>
    /// Builds the board of the current level: one tile and one cell per slot of grid_layout (-1 is a
    /// hole), the cells the cell_layout fixes, sticks, portals, collectibles, large blockers and ice.
    /// Empty cells are filled later by the spawn animation and the first fall.
    /// </summary>
    public void StartGrid(bool isCutSceneBeforePlay)
    {
        int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        RYGridConfigManger config = RYGridConfigManger.Instance();
        // A value of -1 marks a hole; any other value is a playable slot.
        int[,] layout = config.getTheGridForLevel(level);
        m_GridRowCount = config.gridMaxRowCount(level);
        m_GridColumnCount = config.gridMaxColumnCount(level);
        // May be null, in which case every valid cell starts empty.
        RYCellDetails[,] cellLayout = config.getIntialCellLayoutForLevel(level);

        // GridParent carries the board's offset and the cut scene shift; Grid under it holds the
        // tiles, cells and sticks at local origin.
        m_currentGridParent = new GameObject("GridParent");
        m_currentGridParent.transform.SetParent(transform);
        m_currentGridParent.transform.localPosition = m_gridLocalPosition;
        m_currentGrid = new GameObject("Grid");
        m_currentGrid.transform.SetParent(m_currentGridParent.transform);
        m_currentGrid.transform.localPosition = Vector3.zero;

        // startX and startY put cell (0, 0) top left so the board is centred: 9 rows with base 1
        // give startY = 4.
        m_startX = -(m_GridColumnCount - 1) * m_baseHeight * kCellWidthRatio / 2f;
        m_startY = (m_GridRowCount - 1) * m_baseHeight / 2f;
        m_cells = new RYCell[m_GridRowCount, m_GridColumnCount];
        m_gridPositions = new GameObject[m_GridRowCount, m_GridColumnCount];
        m_portalCells = new RYPortal[m_GridRowCount, m_GridColumnCount];
        m_collectibles = new Collectibles[m_GridRowCount, m_GridColumnCount];

        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                // Holes still get a tile and a cell so none of the arrays has a null slot; both
                // are just deactivated.
                bool valid = layout[i, j] != -1;
                GameObject tile = (p_gridTile != null) ? Instantiate(p_gridTile) : new GameObject();
                tile.name = "Tile_" + i + "_" + j;
                tile.transform.SetParent(m_currentGrid.transform);
                tile.transform.localPosition = getLocalPositionOfCell(i, j);
                tile.SetActive(valid);
                m_gridPositions[i, j] = tile;

                RYCell cell = Instantiate(p_cell).GetComponent<RYCell>();
                cell.name = "Cell_" + i + "_" + j;
                cell.transform.SetParent(m_currentGrid.transform);
                cell.transform.localPosition = getLocalPositionOfCell(i, j);
                cell.transform.localScale = Vector3.one * m_baseHeight;
                // Each cell knows its own place; X is the row and Y the column throughout this
                // class.
                cell.setCoOrdinatesOfCell(i, j);
                m_portalCells[i, j] = new RYPortal { X = i, Y = j };
                // Layout details are only read for valid slots.
                RYCellDetails details = (cellLayout != null && valid) ? cellLayout[i, j] : null;
                if (!valid)
                {
                    cell.setInvalid();
                    cell.gameObject.SetActive(false);
                }
                else if (details != null)
                {
                    // A fixed cell copies its content, spawn kind, portal and collectible from the
                    // layout.
                    cell.changeCellTypeTo(details);
                    cell.SPAWN_TYPE = details.SPAWN_TYPE;
                    m_portalCells[i, j].PORTAL_TYPE = details.PORTAL_TYPE;
                    m_portalCells[i, j].PORTAL_ID = details.PORTAL_ID;
                    m_collectibles[i, j] = details.COLLECTIBLE_ID;
                }
                else
                {
                    // A valid slot without details becomes empty, to be filled by the spawn
                    // animation and the first fall.
                    cell.changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                }
                m_cells[i, j] = cell;
            }
        }

        // Horizontal sticks get one more row than the cells (the bottom edge of the last row),
        // vertical sticks one more column (the right edge of the last column).
        m_horizontalSticks = createSticks(config.getTheHorizontalStickForLevel(level), m_GridRowCount + 1, m_GridColumnCount, true);
        m_verticalSticks = createSticks(config.getTheVerticalStickForLevel(level), m_GridRowCount, m_GridColumnCount + 1, false);

        if (mLargeBlockerObjectManager == null)
        {
            // A large blocker manager is added at runtime when none was assigned.
            mLargeBlockerObjectManager = gameObject.AddComponent<RYGridLargeBlockerManager>();
        }
        mLargeBlockerObjectManager.createLargeBlockerLayout(m_cells, config.getLargeBlockerLayoutForLevel(level), m_GridRowCount, m_GridColumnCount, m_startX, m_startY, m_baseHeight);
        RYHiddenObjectDetail[,] hiddenLayout = config.getHiddenObjectForLevel(level);
        // Ice cover is built only when a manager is assigned and the level has a hidden-object
        // layout.
        if (mHiddenObjectManager != null && hiddenLayout != null)
        {
            mHiddenObjectManager.createHiddenObjectIceCoverLayout(m_cells, hiddenLayout, m_GridRowCount, m_GridColumnCount, m_startX, m_startY, m_baseHeight);
        }

        // Displays are refreshed after large blockers and ice have been laid over the cells.
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid)
                {
                    m_cells[i, j].updateCellDisplay(false);
                }
            }
        }

        m_matchedCells = new List<RYCell>();
        m_boosterSelectedCells = new List<RYCell>();
        magicalHatSelectedCells = new List<RYCell>();
        mGridGamePlayState = GridGamePlayState.ePlay;
        // Input stays blocked from the start; tileFall frees it when its fall ends.
        m_isGridBusy = true;
        m_introCompleted = false;
        m_gridPlayStarted = false;
        m_gridActionCompleted = true;
        mCellSpawnAnimationCompleted = false;
        mIsBasketCollectionExists = false;

        // Unsubscribing before subscribing keeps a repeated StartGrid from adding the handlers
        // twice.
        GameEventManager.Instance.EventPointerDown -= onPointerDown;
        GameEventManager.Instance.EventPointerUp -= onPointerUp;
        GameEventManager.Instance.EventPointerEnter -= onPointerEnter;
        GameEventManager.Instance.EventPointerDown += onPointerDown;
        GameEventManager.Instance.EventPointerUp += onPointerUp;
        GameEventManager.Instance.EventPointerEnter += onPointerEnter;
    }

    /// <summary>
    /// Stick layouts mark a standing stick with an odd value (1 simple, 6 blueberry, 8 dirty); even values are none.
    /// </summary>
    RYStickUnit[,] createSticks(int[,] layout, int rows, int columns, bool horizontal)
    {
        RYStickUnit[,] sticks = new RYStickUnit[rows, columns];
        // Only positions inside both the requested size and the layout are read; a null layout
        // gives an array of nulls.
        for (int i = 0; layout != null && i < rows && i < layout.GetLength(0); i++)
        {
            for (int j = 0; j < columns && j < layout.GetLength(1); j++)
            {
                // In C# a negative value % 2 is -1 or 0, so only positive odd values place a
                // stick.
                if (layout[i, j] % 2 == 1)
                {
                    RYStickUnit stick = new GameObject("Stick_" + i + "_" + j).AddComponent<RYStickUnit>();
                    // Every stick starts at strength 1, whatever odd value placed it.
                    stick.STRENGTH = 1;
                    stick.transform.SetParent(m_currentGrid.transform);
                    Vector3 pos = getLocalPositionOfCell(i, j);
                    // Horizontal sticks sit half a row above their cell (its top edge), vertical
                    // sticks half a column to its left.
                    pos += horizontal ? new Vector3(0, m_baseHeight / 2f, 0) : new Vector3(-m_baseHeight * kCellWidthRatio / 2f, 0, 0);
                    stick.transform.localPosition = pos;
                    sticks[i, j] = stick;
                }
            }
        }
        return sticks;
    }

    /// <summary>
    /// The background behind the board, its top strip and gradient, the dark overlay used while boosters
    /// resolve, and the bonus star of the level end. A cut scene starts with the board moved out of view.
    /// </summary>
    public void createGridBackGround(bool isCutSceneBeforePlay)
    {
        GridColor color = RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        m_currentGridBackground = new GameObject("GridBackground");
        m_currentGridBackground.transform.SetParent(m_currentGridParent.transform);
        m_currentGridBackground.transform.localPosition = new Vector3(0, 0, 1);
        SpriteRenderer background = m_currentGridBackground.AddComponent<SpriteRenderer>();
        background.sprite = RYCellDisplayManager.SharedInstance().getGridBackgroundSprite(color);
        background.color = RYCellDisplayManager.SharedInstance().getGridBackgroundSpriteColor(color);

        m_topGridBackground = new GameObject("TopGridBackground");
        m_topGridBackground.transform.SetParent(m_currentGridBackground.transform);
        // The top strip and the bonus star sit one row above the top row of cells.
        m_topGridBackground.transform.localPosition = new Vector3(0, m_startY + m_baseHeight, 0);
        m_topGridBackground.AddComponent<SpriteRenderer>().sprite = background.sprite;

        m_topGradient = new GameObject("TopGradient").AddComponent<SpriteRenderer>();
        m_topGradient.transform.SetParent(m_currentGridBackground.transform);
        m_topGradient.transform.localPosition = m_topGridBackground.transform.localPosition;

        m_overlay = new GameObject("GridOverlay").AddComponent<SpriteRenderer>();
        m_overlay.transform.SetParent(m_currentGridParent.transform);
        // The overlay starts transparent and hidden; animateOverLay fades it in and out.
        m_overlay.color = new Color(0, 0, 0, 0);
        m_overlay.gameObject.SetActive(false);

        m_bonusStar = new GameObject("BonusStar");
        m_bonusStar.transform.SetParent(m_currentGridParent.transform);
        m_bonusStar.transform.localPosition = new Vector3(0, m_startY + m_baseHeight, 0);
        m_bonusStar.SetActive(false);

        if (isCutSceneBeforePlay)
        {
            // The whole board starts shifted by m_cutSceneGridOffset with the top strip hidden;
            // animateBackGround undoes both.
            m_currentGridParent.transform.localPosition = m_gridLocalPosition + new Vector3(0, m_cutSceneGridOffset, 0);
            setTopGridBackgroundVisibility(false);
        }
    }

    public void updateGridPosition()
    {
        if (m_currentGridParent != null)
        {
            m_currentGridParent.transform.localPosition = m_gridLocalPosition;
        }
    }

    /// <summary>
    /// Moves the board back from its cut scene position into play.
    /// </summary>
    public void animateBackGround(float inTime, Ease inEase, TweenCallback inCallback)
    {
        // The top strip is shown again only when the tween completes, before the caller's callback
        // runs.
        m_currentGridParent.transform.DOLocalMove(m_gridLocalPosition, inTime).SetEase(inEase).OnComplete(() =>
        {
            setTopGridBackgroundVisibility(true);
            if (inCallback != null)
            {
                inCallback();
            }
        });
    }

    public void gridStartAnimation()
    {
        StartCoroutine(gridStartRoutine());
    }

    IEnumerator gridStartRoutine()
    {
        // Nothing falls until the spawn animation coroutine has finished.
        yield return StartCoroutine(cellSpawnAnimation());
        // Without auto fill the spawn animation runs no fall, so the cells it left empty are filled here.
        if (!RYGridConfigManger.Instance().getAutoFillForLevel())
        {
            // This only requests the fall; m_gridPlayStarted is set right after, while that fall
            // may still run.
            preTileFallCalculations();
        }
        m_gridPlayStarted = true;
    }

    /// <summary>
    /// Stops the board's work and forgets the move in progress; the objects are destroyed by the scene.
    /// </summary>
    public void resetGrid()
    {
        // This stops every coroutine on the component, a running tileFall included, which is why
        // the falling and busy flags are reset here by hand.
        StopAllCoroutines();
        GameEventManager.Instance.EventPointerDown -= onPointerDown;
        GameEventManager.Instance.EventPointerUp -= onPointerUp;
        GameEventManager.Instance.EventPointerEnter -= onPointerEnter;
        m_matchedCells = new List<RYCell>();
        m_boosterSelectedCells = new List<RYCell>();
        magicalHatSelectedCells = new List<RYCell>();
        m_spawnPoints.Clear();
        mGridGamePlayState = GridGamePlayState.ePlay;
        m_isGridBusy = false;
        m_ingredientsFalling = false;
        m_fallRequested = false;
        m_gridActionCompleted = true;
        m_gridPlayStarted = false;
        m_introCompleted = false;
        m_recipeCompleted = false;
        m_comboMultiplier = 1f;
        TutorialMatchWhenPointerUp = false;
        m_swapperCell = null;
        cxe = null;
    }

    void OnDestroy()
    {
        // Unsubscribes so the event manager keeps no handlers of a destroyed board.
        GameEventManager.Instance.EventPointerDown -= onPointerDown;
        GameEventManager.Instance.EventPointerUp -= onPointerUp;
        GameEventManager.Instance.EventPointerEnter -= onPointerEnter;
    }

    public void nullGrid()
    {
        // Drops the references only; with the counts at 0 the loops over the board run zero times.
        m_cells = null;
        m_gridPositions = null;
        m_portalCells = null;
        m_horizontalSticks = null;
        m_verticalSticks = null;
        m_collectibles = null;
        m_intial_cells_state = null;
        m_currentGridDetails = null;
        m_GridRowCount = 0;
        m_GridColumnCount = 0;
    }

    Vector3 getLocalPositionOfCell(int row, int column)
    {
        // Columns step right by base * ratio and rows step down by base: with startX -3.33, startY
        // 4 and base 1, cell (2, 3) is at (0, 2).
        return new Vector3(m_startX + m_baseHeight * kCellWidthRatio * column, m_startY - m_baseHeight * row, 0);
    }

    #endregion

    #region Cell_Details

    RYCellDetails[,] getGridDetails(bool blankForEmpty)
    {
        RYCellDetails[,] details = new RYCellDetails[m_GridRowCount, m_GridColumnCount];
        int spawnId = 0;
        // Rows are walked bottom to top, columns left to right, so placeholder ids count from the
        // bottom left: on a 2x3 board with every cell empty, row 1 gets 0, 1, 2 and row 0 gets 3,
        // 4, 5.
        for (int i = m_GridRowCount - 1; i >= 0; i--)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                RYCell cell = m_cells[i, j];
                RYCellDetails det = new RYCellDetails();
                det.setCoOrdinatesOfCell(i, j);
                det.SetCellInValid(cell.CELL_TYPE == CellTypes.eInvalid);
                // With blankForEmpty, empty cells become eBlancingEntity placeholders numbered in
                // that order; other cells copy their current content.
                if (blankForEmpty && cell.CELL_TYPE == CellTypes.eEmpty)
                {
                    det.changeCellTypeTo(IngredientsType.eBlancingEntity, IngredientBlockers.eNone, 0, null);
                    det.SPAWN_ID = spawnId++;
                }
                else
                {
                    det.changeCellTypeTo(cell.CELL_INDEX, cell.CELL_BLOCKER, cell.BLOCKER_STRENGTH, cell.CELL_BOOSTER_DATA);
                }
                details[i, j] = det;
            }
        }
        return details;
    }

    /// <summary>
    /// Every valid cell becomes a placeholder, numbered in spawn order: bottom row first, left to right.
    /// </summary>
    RYCellDetails[,] spawnIdCalculationWhenCellLayoutIsNull()
    {
        return getGridDetails(true);
    }

    /// <summary>
    /// Cells fixed by the level's layout keep their details; the ones it leaves empty become numbered placeholders.
    /// </summary>
    RYCellDetails[,] spawnIdCalculationWithPartialCellLayout()
    {
        return getGridDetails(true);
    }

    void saveIntialCellState()
    {
        m_intial_cells_state = getGridDetails(false);
    }

    void CacheCurrentGridDetails()
    {
        m_currentGridDetails = getGridDetails(false);
    }

    void CacheSpawnPointsForBreadAndPopCorn()
    {
        // Rebuilt from scratch, so calling it again does not add duplicate points.
        m_spawnPoints.Clear();
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                IngredientBlockers spawn = m_cells[i, j].SPAWN_TYPE;
                if (spawn == IngredientBlockers.eBread || spawn == IngredientBlockers.ePopCorn)
                {
                    if (!m_spawnPoints.ContainsKey(spawn))
                    {
                        m_spawnPoints[spawn] = new List<RYCell>();
                    }
                    m_spawnPoints[spawn].Add(m_cells[i, j]);
                }
            }
        }
    }

    /// <summary>
    /// The spawn points of one kind are used in turn; a point is skipped while it holds a blocker or nothing to cover.
    /// </summary>
    public RYCell GetNextSpawnPointCell(IngredientBlockers inType)
    {
        List<RYCell> points;
        if (!m_spawnPoints.TryGetValue(inType, out points))
        {
            return null;
        }
        // Each try moves the head of the list to its tail, so the next call starts after the point
        // last tried: with points A, B, C and A blocked, the call returns B and leaves C, A, B.
        for (int k = 0; k < points.Count; k++)
        {
            RYCell cell = points[0];
            points.RemoveAt(0);
            points.Add(cell);
            if (cell.CELL_TYPE == CellTypes.eNormal && cell.CELL_BLOCKER == IngredientBlockers.eNone && cell.IS_AVAILABLE_TO_THROW_SEED)
            {
                return cell;
            }
        }
        // Reached when each point was tried once and none was free; the list is then back in its
        // first order.
        return null;
    }

    int getTotalItemsORCandiesCountInGrid(bool inItems)
    {
        int count = 0;
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                IngredientsType type = m_cells[i, j].CELL_INDEX;
                // Counts item cells when inItems, else candy cells; fallStep passes both counts to
                // the ingredient distribution.
                if (inItems ? RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(type) : RYGamePlayer.SharedInstance().IsCandyTypeIngredient(type))
                {
                    count++;
                }
            }
        }
        return count;
    }

    #endregion

    #region Grid_Queries

    public int getIdByIndex(int row, int column)
    {
        // Row-major id: on a 7-column board cell (2, 3) is 17, and getRowIndexById and
        // getColumnIndexById turn 17 back into 2 and 3. Tutorial MATCH_CELLS use these ids.
        return row * m_GridColumnCount + column;
    }

    public int getRowIndexById(int id)
    {
        return id / m_GridColumnCount;
    }

    public int getColumnIndexById(int id)
    {
        return id % m_GridColumnCount;
    }

    public RYCell getCellAtPosition(int row, int column)
    {
        // Out of range, or before StartGrid, gives null; a hole gives its inactive cell, so
        // callers still check CELL_TYPE.
        if (m_cells == null || row < 0 || column < 0 || row >= m_GridRowCount || column >= m_GridColumnCount)
        {
            return null;
        }
        return m_cells[row, column];
    }

    /// <summary>
    /// The valid cell whose tile contains the world position, or null.
    /// </summary>
    RYCell getCellAtWorldPosition(Vector3 pos)
    {
        float halfWidth = m_baseHeight * kCellWidthRatio / 2f;
        float halfHeight = m_baseHeight / 2f;
        // A point belongs to a cell when it lies within half a column and half a row of its tile;
        // on a shared edge the first cell in row order wins. Tile world positions are used, so the
        // test follows the board wherever GridParent has moved.
        for (int i = 0; m_cells != null && i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                Vector3 tile = m_gridPositions[i, j].transform.position;
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid && Mathf.Abs(pos.x - tile.x) <= halfWidth && Mathf.Abs(pos.y - tile.y) <= halfHeight)
                {
                    return m_cells[i, j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Where inOther lies seen from inCell; cells further than one step are treated by direction only.
    /// </summary>
    public Positions getCellPosition(RYCell inCell, RYCell inOther)
    {
        // Only the signs of the differences matter: a cell two rows up and one column left gives
        // (-1, -1), eTopLeft. The same cell gives (0, 0), which matches no entry and falls back to
        // eTop.
        int dRow = Math.Sign(inOther.X - inCell.X);
        int dColumn = Math.Sign(inOther.Y - inCell.Y);
        for (int k = 0; k < kPositionRowStep.Length; k++)
        {
            if (kPositionRowStep[k] == dRow && kPositionColumnStep[k] == dColumn)
            {
                return (Positions)k;
            }
        }
        return Positions.eTop;
    }

    /// <summary>
    /// The up to eight valid neighbours of a cell.
    /// </summary>
    public List<RYCell> getAdjacentCells(RYCell inCell)
    {
        List<RYCell> cells = new List<RYCell>();
        // Neighbours come in Positions order: the four sides first, then the diagonals.
        for (int k = 0; k < kPositionRowStep.Length; k++)
        {
            RYCell cell = getCellAtPosition(inCell.X + kPositionRowStep[k], inCell.Y + kPositionColumnStep[k]);
            if (cell != null && cell.CELL_TYPE != CellTypes.eInvalid)
            {
                cells.Add(cell);
            }
        }
        return cells;
    }

    public List<RYCell> getBlockerCells(IngredientBlockers inBlocker)
    {
        List<RYCell> cells = new List<RYCell>();
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid && m_cells[i, j].CELL_BLOCKER == inBlocker)
                {
                    cells.Add(m_cells[i, j]);
                }
            }
        }
        return cells;
    }

    /// <summary>
    /// A cell the player can put in a chain: an ingredient (plain, glazed, candy, in a basket or under a neglectable
    /// blocker such as charcoal), not a hole or a solid blocker.
    /// </summary>
    bool isIntractableCell(RYCell inCell)
    {
        if (inCell == null)
        {
            return false;
        }
        CellTypes type = inCell.CELL_TYPE;
        bool chainable = type == CellTypes.eNormal || type == CellTypes.eGlaze || type == CellTypes.eCandies || type == CellTypes.eBasket
            || (type == CellTypes.eBreakableBlocker && IsNeglectableBlocker(inCell.CELL_BLOCKER));
        // The type test alone is not enough; the cell must also hold a valid ingredient, a candy
        // or a rainbow.
        return chainable && (RYGamePlayer.SharedInstance().IsValidIngredient(inCell.CELL_INDEX) || RYGamePlayer.SharedInstance().IsCandyTypeIngredient(inCell.CELL_INDEX) || inCell.CELL_INDEX == IngredientsType.eRainbow);
    }

    /// <summary>
    /// True when no valid cell lies below (row, column) in its column, so an item there is at the bottom.
    /// </summary>
    public bool isItemIsInLastRow(int row, int column)
    {
        // Holes below are skipped, so an item counts as last when its column has only holes under
        // it; any valid cell below, empty or not, means it is not last.
        for (int i = row + 1; i < m_GridRowCount; i++)
        {
            if (m_cells[i, column].CELL_TYPE != CellTypes.eInvalid)
            {
                return false;
            }
        }
        return true;
    }

    public RYPortal getEntryCellByExitPortalId(int inPortalId)
    {
        for (int i = 0; m_portalCells != null && i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_portalCells[i, j].PORTAL_TYPE == CellPortalType.eEntry && m_portalCells[i, j].PORTAL_ID == inPortalId)
                {
                    return m_portalCells[i, j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// A free plain cell of another ingredient for a plant to throw its seed on, avoiding the cells already chosen.
    /// </summary>
    public RYCell cellToThrowSeed(IngredientsType inType, List<RYCell> inExclude)
    {
        List<RYCell> cells = new List<RYCell>();
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                RYCell cell = m_cells[i, j];
                if (cell.CELL_TYPE == CellTypes.eNormal && cell.CELL_BOOSTER == 0 && cell.CELL_INDEX != inType && cell.IS_AVAILABLE_TO_THROW_SEED && (inExclude == null || !inExclude.Contains(cell)))
                {
                    cells.Add(cell);
                }
            }
        }
        // Null when no cell qualifies, otherwise a uniform random pick.
        return cells.Count > 0 ? cells[UnityEngine.Random.Range(0, cells.Count)] : null;
    }

    /// <summary>
    /// Counts the chains of three or more the board offers; true when there are at most inMaxCount of them and none longer than inMaxLength.
    /// </summary>
    public bool IsBoardConditonMet(int inMaxCount, int inMaxLength)
    {
        // With groups of 3, 5 and 4, (3, 5) gives true, while (2, 5) gives false because three
        // groups exceed the count.
        List<int> groups = getMatchGroupSizes();
        int longest = 0;
        for (int i = 0; i < groups.Count; i++)
        {
            longest = Mathf.Max(longest, groups[i]);
        }
        return groups.Count <= inMaxCount && longest <= inMaxLength;
    }

    List<int> getMatchGroupSizes()
    {
        List<int> sizes = new List<int>();
        // Flood fill over same-ingredient neighbours in eight directions that does not cross
        // sticks; a group is the set of cells chains could run through, not one path.
        bool[,] seen = new bool[m_GridRowCount, m_GridColumnCount];
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                // A group never starts on a rainbow and grows only to equal ingredients, so
                // rainbows are never counted.
                if (seen[i, j] || !isIntractableCell(m_cells[i, j]) || m_cells[i, j].CELL_INDEX == IngredientsType.eRainbow)
                {
                    continue;
                }
                int size = 0;
                Stack<RYCell> open = new Stack<RYCell>();
                open.Push(m_cells[i, j]);
                seen[i, j] = true;
                while (open.Count > 0)
                {
                    RYCell cell = open.Pop();
                    size++;
                    foreach (RYCell next in getAdjacentCells(cell))
                    {
                        if (!seen[next.X, next.Y] && next.CELL_INDEX == cell.CELL_INDEX && isIntractableCell(next) && !isStickBetween(cell, next))
                        {
                            seen[next.X, next.Y] = true;
                            open.Push(next);
                        }
                    }
                }
                // An empty result means no chain of three exists; tileFall shuffles the board on
                // that.
                if (size >= kMinimumMatchCount)
                {
                    sizes.Add(size);
                }
            }
        }
        return sizes;
    }

    bool isStickBetween(RYCell a, RYCell b)
    {
        RYStickUnit stick = getInBetweenStick(a, b);
        // A stick whose strength has reached 0 no longer separates cells.
        return stick != null && stick.STRENGTH > 0;
    }

    #endregion

    #region Pointer_Events

    void onPointerDown(Vector3 inPosition)
    {
        RYCell cell = getCellAtWorldPosition(inPosition);
        // When a press cannot start play (grid busy, intro not done, or a state other than play or
        // swapper pick), the hit cell still goes to pointerDownOn.
        if (cell == null || m_isGridBusy || !m_introCompleted || (mGridGamePlayState != GridGamePlayState.ePlay && mGridGamePlayState != GridGamePlayState.eSwapperSelected))
        {
            if (cell != null)
            {
                pointerDownOn(cell);
            }
            return;
        }
        // With a booster selected the press applies it instead of starting a chain; eNone hands
        // the cell to pointerDownOn.
        switch (RYGamePlayer.SharedInstance().CurrentSelectedBoosterType)
        {
            case InGameUIDisplay.eColorBomb:
                StartCoroutine(colorBombMode(cell));
                break;
            case InGameUIDisplay.ePicker:
                smasherMode(cell);
                break;
            case InGameUIDisplay.eSwapper:
                swapperMode(cell);
                break;
            case InGameUIDisplay.eMagicWand:
                StartCoroutine(magicWandMode());
                break;
            case InGameUIDisplay.eNone:
                pointerDownOn(cell);
                break;
        }
    }

    void onPointerEnter(Vector3 inPosition)
    {
        // Entering cells matters only in play state with a chain already started.
        if (m_isGridBusy || mGridGamePlayState != GridGamePlayState.ePlay || m_matchedCells == null || m_matchedCells.Count == 0)
        {
            return;
        }
        RYCell cell = getCellAtWorldPosition(inPosition);
        if (cell != null)
        {
            matchMakingModeNextCell(cell);
        }
    }

    void onPointerUp(Vector3 inPosition)
    {
        if (m_isGridBusy || m_matchedCells == null || m_matchedCells.Count == 0)
        {
            return;
        }
        // The scene manager is told on each release whether the chain counts, before it is
        // resolved or cancelled.
        bool isValid = m_matchedCells.Count >= kMinimumMatchCount;
        RYGameSceneManager.SharedInstance().OnUserPointerUp(isValid);
        if (isValid)
        {
            StartCoroutine(makeMatch());
        }
        else
        {
            cancelMatch();
        }
    }

    /// <summary>
    /// The row and column blaster (smasher): one booster is used and the tapped cell's row and column are cleared.
    /// </summary>
    void smasherMode(RYCell inCell)
    {
        if (!isIntractableCell(inCell))
        {
            return;
        }
        // The booster is spent before the blast starts.
        consumeInGameBooster(VirtualPurchaseItems.eSmasher);
        RYGameSceneManager.SharedInstance().OnPickerUserd();
        // The tapped cell becomes the only chain entry, so the match machinery treats it as the
        // move.
        m_matchedCells.Clear();
        m_matchedCells.Add(inCell);
        m_gridActionCompleted = false;
        StartCoroutine(rowColumnBlaster(inCell));
        // Scored above, the tapped cell then blasts its row and column as a line booster of the board's size would.
        int lines = (int)(IngredientBoosters.eHorizontalBooster | IngredientBoosters.eVerticalBooster);
        // Both line bits are OR-ed onto any booster the cell held, with a range of max(rows,
        // columns): on a 9x7 board the range 9 reaches every cell of the row and the column.
        inCell.changeCellTypeTo(inCell.CELL_INDEX, inCell.CELL_BLOCKER, inCell.BLOCKER_STRENGTH, inCell.CELL_BOOSTER | lines, Mathf.Max(m_GridRowCount, m_GridColumnCount));
    }

    /// <summary>
    /// One in-game booster is spent (outside a tutorial) and counted for the level.
    /// </summary>
    void consumeInGameBooster(VirtualPurchaseItems inItem)
    {
        if (!RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
        {
            // Outside a tutorial the stock drops by one but never below 0; inside one nothing
            // leaves the stock, while the level's booster use and score still count.
            int count = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(inItem);
            RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(inItem, Mathf.Max(0, count - 1), true);
            RYUserConfigManager.SharedInstance().SetUserVirtualItemUsed(inItem, 1);
        }
        RYGamePlayer.SharedInstance().updateInGameBoosterDetails(inItem);
        RYGamePlayer.SharedInstance().updateScoreForInGameBooster(inItem);
        hideBoosterUsageUI();
    }

    /// <summary>
    /// The swapper: the first tap picks an ingredient, a tap on a neighbour swaps the two.
    /// </summary>
    void swapperMode(RYCell inCell)
    {
        if (!isIntractableCell(inCell))
        {
            return;
        }
        RYCell first = m_swapperCell;
        // A first tap, a second tap on the same cell, or a tap more than one step away (a diagonal
        // counts as one step) restarts the pick on the tapped cell.
        if (first == null || first == inCell || Math.Abs(first.X - inCell.X) > 1 || Math.Abs(first.Y - inCell.Y) > 1)
        {
            if (first != null)
            {
                first.enteredNormalState();
            }
            m_swapperCell = inCell;
            inCell.enteredPressedState();
            mGridGamePlayState = GridGamePlayState.eSwapperSelected;
            return;
        }
        m_swapperCell = null;
        mGridGamePlayState = GridGamePlayState.ePlay;
        // Ingredients and boosters trade places, while each blocker stays on its own cell.
        IngredientsType type = first.CELL_INDEX;
        BoosterData booster = first.CELL_BOOSTER_DATA;
        first.changeCellTypeTo(inCell.CELL_INDEX, first.CELL_BLOCKER, first.BLOCKER_STRENGTH, inCell.CELL_BOOSTER_DATA);
        inCell.changeCellTypeTo(type, inCell.CELL_BLOCKER, inCell.BLOCKER_STRENGTH, booster);
        first.updateCellDisplay(true);
        inCell.updateCellDisplay(true);
        // Each cell is tweened in from the other's slot, so the two pieces appear to change
        // places.
        animateCellFall(first, getLocalPositionOfCell(inCell.X, inCell.Y));
        animateCellFall(inCell, getLocalPositionOfCell(first.X, first.Y));
        first.enteredNormalState();
        consumeInGameBooster(VirtualPurchaseItems.eSwapper);
        RYGameSceneManager.SharedInstance().OnSwapperUserd();
    }

    /// <summary>
    /// The magic wand gathers the plain ingredients into the bowl and lays them out again grouped by kind, so long chains appear.
    /// </summary>
    IEnumerator magicWandMode()
    {
        m_isGridBusy = true;
        m_gridActionCompleted = false;
        // A pending tutorial reset runs before the wand changes the cells.
        if (cxe != null)
        {
            cxe();
            cxe = null;
        }
        consumeInGameBooster(VirtualPurchaseItems.eMagicWand);
        RYGameSceneManager.SharedInstance().OnMagicWandUsed();
        List<RYCell> cells = new List<RYCell>();
        for (int j = 0; j < m_GridColumnCount; j++)
        {
            for (int n = 0; n < m_GridRowCount; n++)
            {
                // Cells are gathered in a snake: even columns top to bottom, odd columns bottom to
                // top. On a 3-row board that is column 0 rows 0, 1, 2, then column 1 rows 2, 1, 0,
                // so consecutive cells always touch.
                int i = (j % 2 == 0) ? n : m_GridRowCount - 1 - n;
                if (m_cells[i, j].CELL_TYPE == CellTypes.eNormal && m_cells[i, j].CELL_BOOSTER == 0 && RYGamePlayer.SharedInstance().IsValidIngredient(m_cells[i, j].CELL_INDEX))
                {
                    cells.Add(m_cells[i, j]);
                }
            }
        }
        List<IngredientsType> types = cells.ConvertAll(c => c.CELL_INDEX);
        // Sorting by enum value groups equal ingredients; laid back along the snake, each kind
        // forms a connected run.
        types.Sort();
        for (int i = 0; i < cells.Count; i++)
        {
            cells[i].SaveItemMovementDetailsToMagicBowl(cells[i].transform.position, cells[i].transform.position);
            cells[i].MoveItemToMagicBowl();
        }
        yield return new WaitForSeconds(1f);
        for (int i = 0; i < cells.Count; i++)
        {
            // The cells are rewritten during the bowl hold, so the new layout is in place when the
            // items come back out.
            cells[i].changeCellTypeTo(types[i], IngredientBlockers.eNone, 0, null);
            cells[i].updateCellDisplay(true);
            cells[i].MoveItemFromMagicBowl();
        }
        yield return new WaitForSeconds(1f);
        // The snapshot and the freed input follow the second wait, once the items are back on the
        // board.
        CacheCurrentGridDetails();
        m_isGridBusy = false;
        m_gridActionCompleted = true;
    }

    /// <summary>
    /// Extends the chain to inCell when it touches the last cell (diagonals included, no stick between) and
    /// holds the chain's ingredient; going back onto the previous cell removes the last one.
    /// </summary>
    void matchMakingModeNextCell(RYCell inCell)
    {
        int count = m_matchedCells.Count;
        // The chain is never empty here, since onPointerEnter returns on an empty chain.
        RYCell last = m_matchedCells[count - 1];
        if (inCell == last)
        {
            return;
        }
        // Going back onto the cell before the last undoes one step, removing the connector toward
        // the dropped cell.
        if (count > 1 && inCell == m_matchedCells[count - 2])
        {
            inCell.disableConnector(getCellPosition(inCell, last));
            last.enteredNormalState();
            m_matchedCells.RemoveAt(count - 1);
            refreshChainDisplay();
            return;
        }
        // A cell already in the chain cannot be entered again, so a chain never loops through
        // itself.
        if (m_matchedCells.Contains(inCell) || !canConnect(last, inCell))
        {
            return;
        }
        last.enableConnector(getCellPosition(last, inCell));
        m_matchedCells.Add(inCell);
        inCell.playPressedAndMoved();
        StartCoroutine(playCellClickAudio());
        refreshChainDisplay();
    }

    bool canConnect(RYCell inLast, RYCell inNext)
    {
        // The next cell must touch the last one in one of eight directions, be chainable, and have
        // no standing stick between them.
        if (Math.Abs(inLast.X - inNext.X) > 1 || Math.Abs(inLast.Y - inNext.Y) > 1 || !isIntractableCell(inNext) || isStickBetween(inLast, inNext))
        {
            return false;
        }
        IngredientsType chainType = m_matchedCells[0].CELL_INDEX;
        // A cell joins when it holds the chain's ingredient or a rainbow; a chain that starts on a
        // candy accepts any ingredient.
        if (inNext.CELL_INDEX != chainType && inNext.CELL_INDEX != IngredientsType.eRainbow && !RYGamePlayer.SharedInstance().IsCandyTypeIngredient(chainType))
        {
            return false;
        }
        RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (tutorial != null && tutorial.TUTORIAL_TYPE == TutorialType.eIngredientTutorial && tutorial.MATCH_CELLS != null)
        {
            // The next cell must be the path id at the current chain length: with a 4-id path and
            // 2 cells chained, MATCH_CELLS[2] going forward, or MATCH_CELLS[4 - 1 - 2] =
            // MATCH_CELLS[1] going backward.
            int index = m_tutorialForwadMatching ? m_matchedCells.Count : tutorial.MATCH_CELLS.Count - 1 - m_matchedCells.Count;
            return index >= 0 && index < tutorial.MATCH_CELLS.Count && Convert.ToInt32(tutorial.MATCH_CELLS[index]) == getIdByIndex(inNext.X, inNext.Y);
        }
        return true;
    }

    void refreshChainDisplay()
    {
        // Called after each change to the chain, so highlights, chef meter, health preview and
        // counter blocker predictions always match its current length.
        boosterAffectedCellsDisplay(m_matchedCells[m_matchedCells.Count - 1]);
        fillBoosterMeterAlpha();
        RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(getScore());
        for (int i = 0; i < m_matchedCells.Count; i++)
        {
            m_matchedCells[i].displayPredictedCounterBlockerStrength(m_matchedCells.Count);
        }
    }

    void cancelMatch()
    {
        // Connectors, states and counter previews are reset on every valid cell, not only the
        // chain's.
        resetCellStates();
        m_matchedCells.Clear();
        m_boosterSelectedCells.Clear();
        m_comboMultiplier = 1f;
        RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(0);
    }

    void resetCellStates()
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid)
                {
                    m_cells[i, j].disableAllConnectors();
                    m_cells[i, j].enteredNormalState();
                    m_cells[i, j].resetCounterBlockerStrengthDisplay();
                }
            }
        }
    }

    #endregion

    #region Match

    /// <summary>
    /// Resolves a chain of three or more: one move is spent, the score of the chained and booster-hit cells
    /// goes to the recipe, then the cells are chopped one after another and the board falls and refills.
    /// </summary>
    IEnumerator makeMatch()
    {
        m_isGridBusy = true;
        m_gridActionCompleted = false;
        m_allMoveEffectsCompleted = false;
        m_fungusSpawning = true;
        // The saved initial state is dropped as soon as a move is made.
        m_intial_cells_state = null;
        // Blocker destruction is turned on for the cells and large blockers hit by this move.
        setBlockerDestructionForCells(true);
        RYGameSceneManager.SharedInstance().RUNNING_GRID_ANIMATION = true;
        if (cxe != null)
        {
            cxe();
            cxe = null;
        }
        RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        TutorialMatchWhenPointerUp = tutorial != null && tutorial.TUTORIAL_TYPE == TutorialType.eIngredientTutorial;

        List<RYCell> cells = m_matchedCells;
        // Scored cells are the chain plus the booster-hit cells not already in it.
        List<RYCell> scoredCells = new List<RYCell>(cells);
        for (int i = 0; i < m_boosterSelectedCells.Count; i++)
        {
            if (!scoredCells.Contains(m_boosterSelectedCells[i]))
            {
                scoredCells.Add(m_boosterSelectedCells[i]);
            }
        }
        int score = getScore(scoredCells);
        RYGamePlayer player = RYGamePlayer.SharedInstance();
        // The move is spent before the score goes to the recipe and the hit points.
        player.userMadeMove();
        player.updateRecipeCompletedInThisTurn(score);
        // The kitchen stays busy until a recipe in the pot that this chain completes is served (recipeServed).
        m_kitchenActivityCompleted = player.TOTAL_RECIPES_COMPLETED_THIS_TURN == 0 || !m_recipeCompleted;
        player.updateRemainingHitPoints(score);
        // Tells the fall that follows that a move has ended, so goals score and fungus spreads
        // once.
        m_moveEndPending = true;
        for (int i = 0; i < cells.Count; i++)
        {
            cells[i].disableAllConnectors();
            // m_matchIndex lets each cell report its own place to nextCellToChop.
            cells[i].m_matchIndex = i;
        }
        // A chained ingredient under charcoal, oil or fungus first takes the blocker's hit; its ingredient is then chopped with the chain.
        List<RYCell> covered = cells.FindAll(c => c.CELL_TYPE == CellTypes.eBreakableBlocker);
        covered.ForEach(c => c.playCellAnimation(CellAnimations.eChop, false));
        // Cells under a blocker finish their blocker hit before the chain is chopped.
        yield return new WaitUntil(() => getCellsAnimationCompleted(covered));
        m_chopIndex = 0;
        RYGameSceneManager.SharedInstance().PostMatch(cells[0].CELL_INDEX, cells.Count);
        fillBoosterMeter(scoredCells);
        RYGameSceneManager.SharedInstance().mEnvtSystem.SetHealthPoint(score, 0.4f, cells.Count, false, false, m_comboMultiplier);
        animateScoreValueOnIngredient(score, cells[0].CELL_INDEX, cells[cells.Count - 1].transform.position);
        // Only the first cell is chopped here; the rest follow one by one through nextCellToChop.
        cells[0].playChopAnimation(0);
        // Each chopped cell hands the chop on (nextCellToChop); the move resolves once every cell, and every blocker hit beside them, has finished.
        yield return new WaitUntil(() => m_chopIndex >= cells.Count && getCellsAnimationCompleted(cells) && allCellsAnimationCompleted());
        // A chain started on a candy (kept by its chop) carries it along the chain: into the basket the chain ends on, else onto its last cell.
        RYCell candy = cells[0], end = cells[cells.Count - 1];
        // moveCandy gets every chain cell's position as its path, and its callback sets arrived.
        if (candy.CELL_TYPE == CellTypes.eCandies)
        {
            bool collected = end.CELL_TYPE == CellTypes.eBasket, arrived = false;
            candy.moveCandy(cells.ConvertAll(c => c.transform.position), collected, done => arrived = true);
            yield return new WaitUntil(() => arrived);
            if (collected)
            {
                end.collectedCandy();
            }
            else
            {
                // Without a basket at the end, the last cell takes the candy's ingredient.
                end.changeCellTypeTo(candy.CELL_INDEX, end.CELL_BLOCKER, end.BLOCKER_STRENGTH);
            }
            // The starting cell is emptied and its position and spin reset, so the fall can refill
            // it.
            candy.changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone);
            candy.transform.localPosition = getLocalPositionOfCell(candy.X, candy.Y);
            candy.m_cellSpinModel.transform.localRotation = Quaternion.identity;
            candy.updateCellDisplay(true);
            end.updateCellDisplay(true);
        }

        for (int i = 0; i < cells.Count; i++)
        {
            // Affected-cell marks are cleared on the chain and on the booster-hit cells before the
            // states are reset.
            cells[i].clearAffectedCells();
        }
        for (int i = 0; i < m_boosterSelectedCells.Count; i++)
        {
            m_boosterSelectedCells[i].clearAffectedCells();
        }
        resetCellStates();
        if (TutorialMatchWhenPointerUp)
        {
            RYTutorialManager.SharedInstance().TriggerCurrentTutorialExecuted();
            TutorialMatchWhenPointerUp = false;
        }
        GameEventManager.Instance.onEventChopAnimationComplete();
        // The fall that follows ends the move and frees the board.
        preTileFallCalculations();
    }

    /// <summary>
    /// Called by each chopped cell once its piece is on its way: the next cell of the chain is chopped.
    /// </summary>
    public void nextCellToChop(int inIndex)
    {
        // A call for any index other than the current one is ignored, so a cell reporting twice
        // cannot skip the next one.
        if (inIndex != m_chopIndex || m_matchedCells == null)
        {
            return;
        }
        m_chopIndex++;
        // After the last cell m_chopIndex equals the chain length, which releases the wait in
        // makeMatch.
        if (m_chopIndex < m_matchedCells.Count)
        {
            m_matchedCells[m_chopIndex].playChopAnimation(m_chopIndex);
        }
    }

    public int totalCellsOfTypeInMatch(IngredientsType inType)
    {
        return m_matchedCells.FindAll(c => c.CELL_INDEX == inType).Count;
    }

    public int totalCellsAffectedByBooster(IngredientsType inType)
    {
        return m_boosterSelectedCells.FindAll(c => c.CELL_INDEX == inType).Count;
    }

    /// <summary>
    /// Each scored ingredient is worth its chef's base value; the chain's combo multiplies the sum.
    /// </summary>
    int getScore(List<RYCell> inCells)
    {
        // Three cells of base value 10 with multiplier 2 give 60; candies, rainbows and other
        // non-ingredients add nothing.
        float score = 0;
        for (int i = 0; i < inCells.Count; i++)
        {
            if (RYGamePlayer.SharedInstance().IsValidIngredient(inCells[i].CELL_INDEX))
            {
                score += RYGameSceneManager.SharedInstance().getIngredientBaseValue(inCells[i].CELL_INDEX);
            }
        }
        return Mathf.RoundToInt(score * m_comboMultiplier);
    }

    int getScore()
    {
        // Preview while drawing; getBoosterHighlightedCells never adds chain cells, so no cell is
        // counted twice here.
        List<RYCell> cells = new List<RYCell>(m_matchedCells);
        cells.AddRange(m_boosterSelectedCells);
        return getScore(cells);
    }

    bool getCellsAnimationCompleted(List<RYCell> inCells)
    {
        // True for a null or empty list.
        for (int i = 0; inCells != null && i < inCells.Count; i++)
        {
            if (!inCells[i].ANIMATION_COMPLETED)
            {
                return false;
            }
        }
        return true;
    }

    bool allCellsAnimationCompleted()
    {
        // Checks every valid cell and the large blockers, so effects set off beside the chain are
        // awaited too.
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid && !m_cells[i, j].ANIMATION_COMPLETED)
                {
                    return false;
                }
            }
        }
        return mLargeBlockerObjectManager == null || mLargeBlockerObjectManager.allLargeBlockerCellsAnimationCompleted();
    }

    /// <summary>
    /// The effects of a booster move are over: the board falls and refills.
    /// </summary>
    void recipeCompleted()
    {
        // Marks a booster move's effects done and starts the fall that ends the move.
        m_allMoveEffectsCompleted = true;
        m_moveEndPending = true;
        preTileFallCalculations();
    }

    public void recipeServed(int inRecipeId)
    {
        // Any served recipe frees the move waiting in tileFall.
        m_recipeCompleted = false;
        m_kitchenActivityCompleted = true;
    }

    public void collectCollectible(RYCell inCell)
    {
        // A slot's collectible is given once and then set to eNone.
        if (m_collectibles != null && m_collectibles[inCell.X, inCell.Y] != Collectibles.eNone)
        {
            RYGamePlayer.SharedInstance().collectedCollectible(m_collectibles[inCell.X, inCell.Y]);
            RYGamePlayer.SharedInstance().updateCollectibleGoalsPanel();
            m_collectibles[inCell.X, inCell.Y] = Collectibles.eNone;
        }
    }

    public void setCollectibleForCell(RYCell inCell, Collectibles inCollectible)
    {
        m_collectibles[inCell.X, inCell.Y] = inCollectible;
    }

    public void setFungusSpawning(bool inValue)
    {
        m_fungusSpawning = inValue;
    }

    #endregion

    #region Tile_Fall

    /// <summary>
    /// Lets the cells fall into the empty ones below them and spawns new ingredients at the top of each column.
    /// </summary>
    public void preTileFallCalculations()
    {
        // A request during a running fall only sets m_fallRequested; the running loop makes
        // another pass, so one tileFall coroutine runs at a time.
        if (m_ingredientsFalling)
        {
            m_fallRequested = true;
            return;
        }
        StartCoroutine(tileFall());
    }

    IEnumerator tileFall()
    {
        m_ingredientsFalling = true;
        m_isGridBusy = true;
        m_gridActionCompleted = false;
        // The player's falling flag is kept in step with m_ingredientsFalling for the length of
        // the fall.
        RYGamePlayer.SharedInstance().m_itemsFalling = true;
        bool moveEnded = false;
        do
        {
            m_fallRequested = false;
            // fallStep repeats, one step per kFallTime, until nothing moves.
            while (fallStep())
            {
                yield return new WaitForSeconds(kFallTime);
            }
            // Collecting bottom items empties cells, so another pass is needed; a request made
            // meanwhile also loops.
            if (collectItemsInLastRow() || m_fallRequested)
            {
                m_fallRequested = true;
                continue;
            }
            // Reached only once the board has settled, and only once per move because the flag is
            // consumed.
            if (m_moveEndPending)
            {
                m_moveEndPending = false;
                moveEnded = true;
                RYGamePlayer.SharedInstance().UpdateScoreForGoalComplete();
                // A spread fungus cell does not request another pass.
                if (m_fungusSpawning && spreadFungus())
                {
                    yield return new WaitForSeconds(kFallTime);
                }
            }
        }
        while (m_fallRequested);

        // After a move, a chef whose booster meter is full drops its booster onto a cell of its ingredient.
        RYChefPlayerController chefs = RYGameSceneManager.SharedInstance().mChefController;
        // Chefs drop boosters only after a move ended and while the goal is not cleared;
        // IS_BOOSTER_FALLING is held for the wait.
        if (moveEnded && chefs != null && !RYGamePlayer.SharedInstance().isGoalCleared())
        {
            chefs.IS_BOOSTER_FALLING = true;
            yield return chefs.CheckForBoosterFall(fell => { });
            chefs.IS_BOOSTER_FALLING = false;
        }
        // Up to ten shuffles try to produce at least one chain of three; after ten the board stays
        // as it is.
        for (int attempt = 0; attempt < 10 && getMatchGroupSizes().Count == 0; attempt++)
        {
            shuffleBoard();
        }
        // A move ends once the recipe it completed is served (a booster's effects end in recipeCompleted).
        if (moveEnded)
        {
            // The flag is set back to true here so the next move starts from a known state.
            yield return new WaitUntil(() => m_allMoveEffectsCompleted || m_kitchenActivityCompleted);
            m_allMoveEffectsCompleted = true;
        }
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid)
                {
                    // Every valid cell is snapped to its slot, undoing any tween offset, and may
                    // take a seed again.
                    m_cells[i, j].transform.localPosition = getLocalPositionOfCell(i, j);
                    m_cells[i, j].IS_AVAILABLE_TO_THROW_SEED = true;
                }
            }
        }
        m_matchedCells.Clear();
        m_boosterSelectedCells.Clear();
        magicalHatSelectedCells.Clear();
        m_comboMultiplier = 1f;
        m_ingredientsFalling = false;
        RYGamePlayer.SharedInstance().m_itemsFalling = false;
        RYGameSceneManager.SharedInstance().RUNNING_GRID_ANIMATION = false;
        // The snapshot is taken before input is freed.
        CacheCurrentGridDetails();
        m_isGridBusy = false;
        m_gridActionCompleted = true;
    }

    /// <summary>
    /// One step of the fall: every empty cell takes the piece straight above it (through a portal's entry
    /// when it is an exit), else the one on an upper diagonal when the way up is blocked; an empty cell at
    /// the top of its column gets a new ingredient. Returns whether anything moved.
    /// </summary>
    bool fallStep()
    {
        bool changed = false;
        List<RYCell> spawnCells = new List<RYCell>();
        m_toggleDiagonalFall = !m_toggleDiagonalFall;
        // Walking rows bottom up lets a column shift one slot per step: the cell emptied above is
        // handled later in the same step, and a moved piece lies in a row already passed.
        for (int i = m_GridRowCount - 1; i >= 0; i--)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                RYCell cell = m_cells[i, j];
                if (cell.CELL_TYPE != CellTypes.eEmpty)
                {
                    continue;
                }
                // An empty exit portal takes its piece from the matching entry, tweened in from
                // the slot above the exit; it never takes from straight above.
                if (m_portalCells[i, j].PORTAL_TYPE == CellPortalType.eExit)
                {
                    RYPortal entry = getEntryCellByExitPortalId(m_portalCells[i, j].PORTAL_ID);
                    if (entry != null && isMovableCell(m_cells[entry.X, entry.Y]))
                    {
                        moveCellContent(m_cells[entry.X, entry.Y], cell, getLocalPositionOfCell(i - 1, j));
                        changed = true;
                    }
                    continue;
                }
                // Holes above are skipped, so pieces drop through gaps in the layout.
                int k = i - 1;
                while (k >= 0 && m_cells[k, j].CELL_TYPE == CellTypes.eInvalid)
                {
                    k--;
                }
                // A stick blocks only when it is on this cell's own top edge with no hole between.
                bool stickAbove = k == i - 1 && m_horizontalSticks[i, j] != null && m_horizontalSticks[i, j].STRENGTH > 0;
                // No valid cell above and no stick means this cell tops its column and gets a new
                // ingredient.
                if (k < 0 && !stickAbove)
                {
                    spawnCells.Add(cell);
                    continue;
                }
                RYCell above = stickAbove ? null : m_cells[k, j];
                // An empty cell above fills first; an entry portal above keeps its piece for its
                // exit, so this cell waits.
                if (above != null && (above.CELL_TYPE == CellTypes.eEmpty || m_portalCells[k, j].PORTAL_TYPE == CellPortalType.eEntry))
                {
                    continue;
                }
                if (above != null && isMovableCell(above))
                {
                    moveCellContent(above, cell, getLocalPositionOfCell(k, j));
                    changed = true;
                    continue;
                }
                for (int side = 0; side < 2; side++)
                {
                    // Which side is tried first alternates each step: with the toggle true, left
                    // (j - 1) first, else right.
                    int column = j + (((side == 0) == m_toggleDiagonalFall) ? -1 : 1);
                    RYCell source = getCellAtPosition(i - 1, column);
                    RYCell besides = getCellAtPosition(i, column);
                    // A diagonal source feeds this cell only when the cell below that source is
                    // not empty, so it cannot fall straight; an entry portal never feeds
                    // diagonally.
                    if (source != null && isMovableCell(source) && besides != null && besides.CELL_TYPE != CellTypes.eEmpty && m_portalCells[i - 1, column].PORTAL_TYPE != CellPortalType.eEntry)
                    {
                        moveCellContent(source, cell, getLocalPositionOfCell(i - 1, column));
                        changed = true;
                        break;
                    }
                }
            }
        }
        if (spawnCells.Count > 0)
        {
            // Types for all column tops are drawn together from the level's distribution, given
            // the current item and candy counts, then shuffled.
            List<IngredientsType> types = RYGridConfigManger.Instance().generateIngredientBasedOnDistribution(spawnCells.Count, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));
            types = (types != null) ? RYGridConfigManger.Instance().shuffleTheList(types) : null;
            for (int n = 0; n < spawnCells.Count; n++)
            {
                // A missing or short list falls back to a random primary ingredient.
                IngredientsType type = (types != null && n < types.Count) ? types[n] : kPrimaryIngredients[UnityEngine.Random.Range(0, kPrimaryIngredients.Length)];
                RYCell cell = spawnCells[n];
                cell.changeCellTypeTo(type, IngredientBlockers.eNone, 0, null);
                cell.updateCellDisplay(true);
                // A spawned piece tweens in from one row above its cell.
                animateCellFall(cell, getLocalPositionOfCell(cell.X - 1, cell.Y));
            }
            changed = true;
        }
        return changed;
    }

    /// <summary>
    /// The same rule the cell layout uses: solid blockers, baskets, monsters, plants and pumpkins stay put;
    /// the normal and moving counters fall with their ingredient.
    /// </summary>
    bool isMovableCell(RYCell inCell)
    {
        CellTypes type = inCell.CELL_TYPE;
        // Fixed cell types never move, whatever they hold.
        if (type == CellTypes.eEmpty || type == CellTypes.eInvalid || type == CellTypes.eBasket || type == CellTypes.eChocolateMonster || type == CellTypes.eJumpingMonster || type == CellTypes.ePlant || type == CellTypes.ePumkin)
        {
            return false;
        }
        IngredientBlockers blocker = inCell.CELL_BLOCKER;
        // Cell types outside kBlockerCellTypes move; blocker types move only with a counter
        // blocker on them.
        return !RYConstants.kBlockerCellTypes.Contains(type) || blocker == IngredientBlockers.eNormalCounterBlocker || blocker == IngredientBlockers.eMovingCounterBlocker
            || blocker == IngredientBlockers.eColorNormalCounterBlocker || blocker == IngredientBlockers.eColorMovingCounterBlocker;
    }

    void moveCellContent(RYCell inFrom, RYCell inTo, Vector3 inStartPosition)
    {
        // Content moves as data: the destination copies index, blocker, strength and booster, the
        // source is emptied, and the destination object tweens from the source slot.
        inTo.changeCellTypeTo(inFrom.CELL_INDEX, inFrom.CELL_BLOCKER, inFrom.BLOCKER_STRENGTH, inFrom.CELL_BOOSTER_DATA);
        inFrom.changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
        inFrom.updateCellDisplay(false);
        inTo.updateCellDisplay(false);
        animateCellFall(inTo, inStartPosition);
    }

    void animateCellFall(RYCell inCell, Vector3 inStartPosition)
    {
        inCell.transform.localPosition = inStartPosition;
        inCell.transform.DOLocalMove(getLocalPositionOfCell(inCell.X, inCell.Y), kFallTime);
    }

    /// <summary>
    /// Items that reached the bottom of their column are collected for the goals.
    /// </summary>
    bool collectItemsInLastRow()
    {
        bool collected = false;
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                RYCell cell = m_cells[i, j];
                // Every item at the bottom of its column is collected in the same pass.
                if (cell.CELL_TYPE == CellTypes.eItem && isItemIsInLastRow(i, j))
                {
                    RYGamePlayer.SharedInstance().collectedIngredients(cell.CELL_INDEX, 1);
                    cell.changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
                    cell.updateCellDisplay(false);
                    collected = true;
                }
            }
        }
        if (collected)
        {
            // The goals panel updates once per pass, not per item.
            RYGamePlayer.SharedInstance().updateItemsGoalsPanel();
        }
        return collected;
    }

    /// <summary>
    /// When no fungus was cleared during the move, the fungus grows onto one plain neighbour.
    /// </summary>
    bool spreadFungus()
    {
        List<RYCell> fungus = getBlockerCells(IngredientBlockers.eFungus);
        List<RYCell> targets = new List<RYCell>();
        for (int i = 0; i < fungus.Count; i++)
        {
            foreach (RYCell cell in getAdjacentCells(fungus[i]))
            {
                // Targets are plain, unblocked cells beside a fungus on one of the four sides
                // (Positions up to eRight); a cell next to two fungus appears once.
                if (cell.CELL_TYPE == CellTypes.eNormal && cell.CELL_BLOCKER == IngredientBlockers.eNone && getCellPosition(fungus[i], cell) <= Positions.eRight && !targets.Contains(cell))
                {
                    targets.Add(cell);
                }
            }
        }
        if (targets.Count == 0)
        {
            return false;
        }
        RYCell target = targets[UnityEngine.Random.Range(0, targets.Count)];
        // The target keeps its ingredient and booster under a fungus of strength 1.
        target.changeCellTypeTo(target.CELL_INDEX, IngredientBlockers.eFungus, 1, target.CELL_BOOSTER_DATA);
        target.updateCellDisplay(true);
        return true;
    }

    /// <summary>
    /// Reorders the plain ingredients when no chain can be made.
    /// </summary>
    void shuffleBoard()
    {
        List<RYCell> cells = new List<RYCell>();
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == CellTypes.eNormal && m_cells[i, j].CELL_BOOSTER == 0)
                {
                    cells.Add(m_cells[i, j]);
                }
            }
        }
        List<IngredientsType> types = cells.ConvertAll(c => c.CELL_INDEX);
        // Fisher–Yates shuffle over the types; cells keep their slots and only their ingredients
        // change.
        for (int i = types.Count - 1; i > 0; i--)
        {
            int k = UnityEngine.Random.Range(0, i + 1);
            IngredientsType temp = types[i];
            types[i] = types[k];
            types[k] = temp;
        }
        for (int i = 0; i < cells.Count; i++)
        {
            cells[i].changeCellTypeTo(types[i], IngredientBlockers.eNone, 0, null);
            cells[i].updateCellDisplay(true);
        }
    }

    #endregion

    #region Boosters

    /// <summary>
    /// Clears the bits of inFlags from inBoosters, e.g. (128, 129) gives 1.
    /// </summary>
    public int removeBoosterAfromB(int inFlags, int inBoosters)
    {
        return inBoosters & ~inFlags;
    }

    /// <summary>
    /// The cells from inCell outwards in direction inSide to the edge of the board, or, with inUseRange, as many as
    /// the cell's booster range (a chef upgrade raises it): the booster's line.
    /// </summary>
    List<RYCell> getLineCells(RYCell inCell, Positions inSide, bool inUseRange = false)
    {
        List<RYCell> cells = new List<RYCell>();
        int rowStep = kPositionRowStep[(int)inSide];
        int columnStep = kPositionColumnStep[(int)inSide];
        // Without a range the walk goes to the board edge; with a range of 2 only the two nearest
        // slots are visited, and holes and empty cells use up steps without being returned.
        int steps = (inUseRange && inCell.CELL_BOOSTER_RANGE > 0) ? inCell.CELL_BOOSTER_RANGE : int.MaxValue;
        for (int row = inCell.X + rowStep, column = inCell.Y + columnStep; getCellAtPosition(row, column) != null && steps-- > 0; row += rowStep, column += columnStep)
        {
            RYCell cell = m_cells[row, column];
            if (cell.CELL_TYPE != CellTypes.eInvalid && cell.CELL_TYPE != CellTypes.eEmpty)
            {
                cells.Add(cell);
            }
        }
        return cells;
    }

    public List<RYCell> getHorizontalBoosterAffectedCells(RYCell inCell, Positions inSide, bool inUseRange)
    {
        // These four wrappers differ only in name; the side passed decides the line.
        return getLineCells(inCell, inSide, inUseRange);
    }

    public List<RYCell> getVerticalBoosterAffectedCells(RYCell inCell, Positions inSide, bool inUseRange)
    {
        return getLineCells(inCell, inSide, inUseRange);
    }

    public List<RYCell> getCrossBoosterAffectedCells(RYCell inCell, Positions inSide, bool inUseRange)
    {
        return getLineCells(inCell, inSide, inUseRange);
    }

    public List<RYCell> getDiagonalBoosterAffectedCells(RYCell inCell, Positions inSide, bool inUseRange)
    {
        return getLineCells(inCell, inSide, inUseRange);
    }

    /// <summary>
    /// The square of the booster's range (at least 1) around the bomb, without the bomb itself.
    /// </summary>
    public List<RYCell> getBomberBoosterAffectedCells(RYCell inCell)
    {
        List<RYCell> cells = new List<RYCell>();
        // Range 1 gives the 3x3 square, up to 8 cells; range 2 gives 5x5, up to 24.
        int range = Mathf.Max(1, inCell.CELL_BOOSTER_RANGE);
        for (int i = inCell.X - range; i <= inCell.X + range; i++)
        {
            for (int j = inCell.Y - range; j <= inCell.Y + range; j++)
            {
                RYCell cell = getCellAtPosition(i, j);
                if (cell != null && cell != inCell && cell.CELL_TYPE != CellTypes.eInvalid && cell.CELL_TYPE != CellTypes.eEmpty)
                {
                    cells.Add(cell);
                }
            }
        }
        return cells;
    }

    List<RYCell> getBoosterAreaCells(RYCell inCell, int inBooster)
    {
        List<RYCell> cells = new List<RYCell>();
        // Each set bit adds its area, so one cell may appear more than once where areas overlap.
        if ((inBooster & (int)IngredientBoosters.eHorizontalBooster) != 0)
        {
            cells.AddRange(getLineCells(inCell, Positions.eLeft, true));
            cells.AddRange(getLineCells(inCell, Positions.eRight, true));
        }
        if ((inBooster & (int)IngredientBoosters.eVerticalBooster) != 0)
        {
            cells.AddRange(getLineCells(inCell, Positions.eTop, true));
            cells.AddRange(getLineCells(inCell, Positions.eBottom, true));
        }
        if ((inBooster & (int)IngredientBoosters.eBomberBooster) != 0)
        {
            cells.AddRange(getBomberBoosterAffectedCells(inCell));
        }
        for (int side = 0; side < 8; side++)
        {
            // The cross blaster uses the four straight sides (0..3), the diagonal booster the four
            // diagonals (4..7).
            if ((side < 4 && (inBooster & (int)IngredientBoosters.eCrossBlaster) != 0) || (side >= 4 && (inBooster & (int)IngredientBoosters.eDiagonalBooster) != 0))
            {
                cells.AddRange(getLineCells(inCell, (Positions)side, true));
            }
        }
        return cells;
    }

    /// <summary>
    /// Highlights the cells the booster bits of inCell would clear, following boosters those cells hold in turn.
    /// </summary>
    void getBoosterHighlightedCells(RYCell inCell, int inBooster)
    {
        if (m_boosterSelectedCells == null)
        {
            m_boosterSelectedCells = new List<RYCell>();
        }
        List<RYCell> area = getBoosterAreaCells(inCell, inBooster);
        for (int i = 0; i < area.Count; i++)
        {
            RYCell cell = area[i];
            // A cell is added once and chain cells never are, which also ends the recursion when
            // boosters reach each other.
            if (m_boosterSelectedCells.Contains(cell) || m_matchedCells.Contains(cell))
            {
                continue;
            }
            m_boosterSelectedCells.Add(cell);
            cell.enteredPressedState();
            if (cell.CELL_BOOSTER != 0)
            {
                getBoosterHighlightedCells(cell, cell.CELL_BOOSTER);
            }
        }
    }

    /// <summary>
    /// Recomputes the booster highlight for the current chain.
    /// </summary>
    void boosterAffectedCellsDisplay(RYCell inLastCell)
    {
        IngredientsType chainType = m_matchedCells.Count > 0 ? m_matchedCells[0].CELL_INDEX : inLastCell.CELL_INDEX;
        // Before recomputing, old highlights are dimmed when they are plain cells the chain cannot
        // take, else restored.
        for (int i = 0; i < m_boosterSelectedCells.Count; i++)
        {
            RYCell cell = m_boosterSelectedCells[i];
            if (cell.CELL_TYPE == CellTypes.eNormal && cell.CELL_INDEX != chainType && !RYGamePlayer.SharedInstance().IsCandyTypeIngredient(chainType))
            {
                cell.enteredDisabledState();
            }
            else
            {
                cell.enteredNormalState();
            }
        }
        m_boosterSelectedCells.Clear();
        for (int i = 0; i < m_matchedCells.Count; i++)
        {
            if (m_matchedCells[i].CELL_BOOSTER != 0)
            {
                getBoosterHighlightedCells(m_matchedCells[i], m_matchedCells[i].CELL_BOOSTER);
            }
        }
    }

    /// <summary>
    /// Plain cells to receive a custom booster: up to inRange (at least one) random ones, of another
    /// ingredient for the multiple ingredient converter, never the chain, the highlighted or the excluded cells.
    /// </summary>
    public List<RYCell> getCellsToPlaceCustomBooster(IngredientBoosters inBooster, IngredientsType inType, int inRange, List<RYCell> inExclude)
    {
        List<RYCell> cells = new List<RYCell>();
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                RYCell cell = m_cells[i, j];
                bool typeAllowed = inBooster != IngredientBoosters.eMultipleIngredientConverter || cell.CELL_INDEX != inType;
                if (cell.CELL_TYPE == CellTypes.eNormal && cell.CELL_BOOSTER == 0 && typeAllowed && !m_matchedCells.Contains(cell) && !m_boosterSelectedCells.Contains(cell) && (inExclude == null || !inExclude.Contains(cell)))
                {
                    cells.Add(cell);
                }
            }
        }
        cells = shuffleTheList(cells);
        // Even with inRange 0 one cell is taken when any qualifies; with none qualifying the
        // result is empty.
        int count = Mathf.Min(Mathf.Max(1, inRange), cells.Count);
        return cells.GetRange(0, count);
    }

    /// <summary>
    /// A temporary copy of inCell carrying inBooster, drawn over the board for an effect.
    /// </summary>
    public RYCell createAExtraCell(RYCell inCell, IngredientBoosters inBooster)
    {
        RYCell cell = Instantiate(inCell.gameObject).GetComponent<RYCell>();
        cell.transform.SetParent(m_currentGrid.transform);
        cell.setCoOrdinatesOfCell(inCell.X, inCell.Y);
        // The copy has no blocker and a booster range of at least 1.
        cell.changeCellTypeTo(inCell.CELL_INDEX, IngredientBlockers.eNone, 0, (int)inBooster, Mathf.Max(1, inCell.CELL_BOOSTER_RANGE));
        cell.updateCellDisplay(false);
        return cell;
    }

    /// <summary>
    /// Each chef's booster meter fills by the cells of its ingredient that were cleared without a blocker.
    /// </summary>
    void fillBoosterMeter(List<RYCell> inCells)
    {
        Dictionary<IngredientsType, int> counts = new Dictionary<IngredientsType, int>();
        for (int i = 0; i < inCells.Count; i++)
        {
            // Counts cleared unblocked cells per ingredient, and each chef gets one update with
            // its total: 4 fruits and 2 meats give the fruit chef 4 and the meat chef 2.
            if (inCells[i].CELL_BLOCKER == IngredientBlockers.eNone && RYGamePlayer.SharedInstance().IsValidIngredient(inCells[i].CELL_INDEX))
            {
                int count;
                counts.TryGetValue(inCells[i].CELL_INDEX, out count);
                counts[inCells[i].CELL_INDEX] = count + 1;
            }
        }
        foreach (KeyValuePair<IngredientsType, int> pair in counts)
        {
            RYChefAnimation chef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(pair.Key);
            if (chef != null)
            {
                chef.UpdateBoosterProgressCount(pair.Value);
            }
        }
    }

    /// <summary>
    /// Shows on the chain's chef meter what the chain would add.
    /// </summary>
    void fillBoosterMeterAlpha()
    {
        if (m_matchedCells.Count == 0)
        {
            return;
        }
        RYChefAnimation chef = RYGameSceneManager.SharedInstance().mChefController.GetChefObjectFronIngredient(m_matchedCells[0].CELL_INDEX);
        if (chef != null)
        {
            // Previews the chain length on the chain ingredient's chef only.
            chef.UpdateProgressiveMeter(m_matchedCells.Count);
        }
    }

    /// <summary>
    /// The replacer turns the tapped ingredient into the next primary ingredient.
    /// </summary>
    void replacerMode(RYCell inCell)
    {
        if (!isIntractableCell(inCell) || !RYGamePlayer.SharedInstance().IsValidIngredient(inCell.CELL_INDEX))
        {
            return;
        }
        // Cycles through kPrimaryIngredients: eVeggies wraps to eFruits, and a valid ingredient
        // not in the list gives index -1 + 1 = 0, eFruits.
        IngredientsType type = kPrimaryIngredients[(Array.IndexOf(kPrimaryIngredients, inCell.CELL_INDEX) + 1) % kPrimaryIngredients.Length];
        inCell.changeCellTypeTo(type, inCell.CELL_BLOCKER, inCell.BLOCKER_STRENGTH, inCell.CELL_BOOSTER_DATA);
        inCell.updateCellDisplay(true);
        mGridGamePlayState = GridGamePlayState.ePlay;
        hideBoosterUsageUI();
    }

    void hideBoosterUsageUI()
    {
        RYGamePlayScreen screen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
        if (screen != null)
        {
            // The used booster's button is released and every count shows what is left.
            InGameUIDisplay used = RYGamePlayer.SharedInstance().CurrentSelectedBoosterType;
            screen.hideBoosterUsageUI();
            screen.deselectInGameBooster(used);
            screen.updateInGameBoosterCount();
        }
        // The selection is cleared even without a screen, so the next press starts a chain.
        RYGamePlayer.SharedInstance().CurrentSelectedBoosterType = InGameUIDisplay.eNone;
    }

    void setBlockerDestructionForCells(bool inValue)
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                m_cells[i, j].ENABLE_BLOCKER_DESTRUCTION = inValue;
            }
        }
        if (mLargeBlockerObjectManager != null)
        {
            mLargeBlockerObjectManager.setBlockerDestructionForAllBlockers(inValue);
        }
    }

    #endregion

    #region Curves

    /// <summary>
    /// Eases t (0..1) along the curve with the given id: 1 ease in, 2 ease out, 3 ease in-out, 4 quadratic, else linear.
    /// </summary>
    public float getValueForCurve(float t, int inCurve)
    {
        // At t = 0.5, curve 1 gives 0.293, curve 2 gives 0.707, curve 3 gives 0.5 and curve 4
        // gives 0.25.
        t = Mathf.Clamp01(t);
        switch (inCurve)
        {
            case 1:
                return 1f - Mathf.Cos(t * Mathf.PI / 2f);
            case 2:
                return Mathf.Sin(t * Mathf.PI / 2f);
            case 3:
                return (1f - Mathf.Cos(t * Mathf.PI)) / 2f;
            case 4:
                return t * t;
            default:
                return t;
        }
    }

    public float getValueFormMoveCurve(float t, GameBalancingMovesCurve inCurve)
    {
        // The enum's numeric value picks the curve id.
        return getValueForCurve(t, (int)inCurve);
    }

    /// <summary>
    /// Past the level's maximum attempts the help comes early: an ease-out curve.
    /// </summary>
    public float getValueFormMoveCurveAfterMaxAttempts(float t)
    {
        return getValueForCurve(t, 2);
    }

    #endregion

    #region Effects

    public void AnimateTextEffect(string inText, AudioClips inVoiceOver)
    {
        RYSoundManager.SharedInstance().PlaySFX(inVoiceOver);
        // The voice-over plays even when the pool has no free effect to show.
        RYTextEffect effect = m_piecesMechanism.getAvailableTextEffect();
        if (effect == null)
        {
            return;
        }
        effect.gameObject.SetActive(true);
        effect.transform.position = m_currentGrid.transform.position;
        TMPro.TextMeshPro text = effect.GetComponentInChildren<TMPro.TextMeshPro>();
        if (text != null)
        {
            text.text = inText;
        }
        effect.transform.localScale = Vector3.zero;
        // Scales in over 0.3 s, holds for 1 s, scales out and deactivates.
        effect.transform.DOScale(Vector3.one, 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            effect.transform.DOScale(Vector3.zero, 0.3f).SetDelay(1f).OnComplete(() => effect.gameObject.SetActive(false));
        });
    }

    /// <summary>
    /// The cells around a blast are pushed away from it for a moment.
    /// </summary>
    public void ingredientMoveEffect(RYCell inCell, bool inAway)
    {
        foreach (RYCell cell in getAdjacentCells(inCell))
        {
            if (cell.CELL_TYPE != CellTypes.eEmpty && !cell.moveCellEffectStarted)
            {
                // Neighbours are nudged 0.15 of a row along the line from the blast, away from it
                // or, with inAway false, toward it; cells already moving are left alone.
                Vector3 direction = (cell.transform.position - inCell.transform.position).normalized * m_baseHeight * (inAway ? 0.15f : -0.15f);
                cell.moveCellEffect(Vector3.one * 1.05f, 0.1f, 0.15f, cell.transform.position + direction, 0f);
            }
        }
    }

    IEnumerator displaySplash(Positions inSide, Vector3 inPosition, RYCell inCell)
    {
        yield return null;
        RYSplashesNew splash = m_piecesMechanism.getAvailableSplashesNewPiece();
        if (splash != null)
        {
            // Offset half a cell toward inSide; rows grow downward, so the row step is negated for
            // y: eTop gives (0, +0.5 base).
            Vector3 offset = new Vector3(kPositionColumnStep[(int)inSide], -kPositionRowStep[(int)inSide], 0) * m_baseHeight / 2f;
            splash.displaySplash(inPosition + offset, inCell.CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), (IngredientBoosters)inCell.CELL_BOOSTER);
        }
    }

    IEnumerator playCellClickAudio()
    {
        yield return null;
        // The clip follows the chain length, capped at 10: a 4-cell chain plays
        // sx_ingredient_match_chain_04.
        int step = Mathf.Clamp(m_matchedCells.Count, 1, 10);
        RYSoundManager.SharedInstance().PlaySFX((AudioClips)Enum.Parse(typeof(AudioClips), "sx_ingredient_match_chain_" + step.ToString("00")));
    }

    /// <summary>
    /// While the chain is drawn, each combo length reached (game config) raises the multiplier and shows it.
    /// </summary>
    IEnumerator playComboMultiplier()
    {
        m_comboMultiplier = 1f;
        List<int> lengths = RYConfigManager.SharedInstance().comboMultiplierLengths();
        int reached = 0;
        while (m_matchedCells.Count > 0 && !m_isGridBusy)
        {
            // With lengths [5, 8] the multiplier becomes 2 at 5 cells and 3 at 8; shortening the
            // chain does not lower it.
            if (lengths != null && reached < lengths.Count && m_matchedCells.Count >= lengths[reached])
            {
                reached++;
                m_comboMultiplier = reached + 1;
                RYCell last = m_matchedCells[m_matchedCells.Count - 1];
                RYComboMultiplierPiece piece = m_piecesMechanism.getAvailableComboMultiplierPiece();
                if (piece != null)
                {
                    piece.StartAnimation(last.transform.position, last.transform.position + Vector3.up * m_baseHeight, m_comboMultiplier, RYCellDisplayManager.SharedInstance().getScoreTextColor(last.CELL_INDEX));
                }
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_combo_multiplier);
            }
            yield return null;
        }
    }

    void stopAllCollectibleAnimation()
    {
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == CellTypes.eItem || m_cells[i, j].CELL_TYPE == CellTypes.eStar)
                {
                    m_cells[i, j].playCellAnimation(CellAnimations.eIdle, true);
                }
            }
        }
    }

    public void ratChatteringSoundSFX()
    {
        // At most one chatter every 2 s, however many rats call this.
        if (Time.time - m_lastRatSoundTime > 2f)
        {
            m_lastRatSoundTime = Time.time;
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_idle);
        }
    }

    /// <summary>
    /// Of all the colour eaters only one, picked at random, chatters.
    /// </summary>
    void setOneNoisyRat()
    {
        List<RYCell> rats = getBlockerCells(IngredientBlockers.eColorEater);
        rats.AddRange(getBlockerCells(IngredientBlockers.eSelfSameColorEater));
        for (int i = 0; i < rats.Count; i++)
        {
            // All rats are silenced first so exactly one chatters after each call, or none when
            // there are no rats.
            rats[i].setRatNoise(false);
        }
        if (rats.Count > 0)
        {
            rats[UnityEngine.Random.Range(0, rats.Count)].setRatNoise(true);
        }
    }

    public void animateCellForTutorial(RYCell inCell)
    {
        inCell.enteredPressedState();
        inCell.transform.DOPunchScale(Vector3.one * 0.2f, 0.5f);
        // The pressed look is undone by cxe at the next match or magic wand.
        cxe = () => inCell.enteredNormalState();
    }

    /// <summary>
    /// Lights the current tutorial's path and greys the rest of the board until the move is made.
    /// </summary>
    public void animateMatchForTutorial()
    {
        RYTutorialDetail tutorial = RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        if (tutorial == null || tutorial.MATCH_CELLS == null || m_cells == null)
        {
            return;
        }
        List<RYCell> path = new List<RYCell>();
        for (int i = 0; i < tutorial.MATCH_CELLS.Count; i++)
        {
            int id = Convert.ToInt32(tutorial.MATCH_CELLS[i]);
            // Ids outside the board give null and are left out of the path.
            RYCell cell = getCellAtPosition(getRowIndexById(id), getColumnIndexById(id));
            if (cell != null)
            {
                path.Add(cell);
            }
        }
        for (int i = 0; i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid && !path.Contains(m_cells[i, j]))
                {
                    m_cells[i, j].enteredDisabledState();
                }
            }
        }
        for (int i = 0; i < path.Count; i++)
        {
            path[i].enteredPressedState();
            // Path cells draw above the rest at order 20 until cxe restores kDefaultSortingOrder.
            path[i].changeSortingOrder(20);
        }
        cxe = () =>
        {
            resetCellStates();
            resetSortingOrderForCells();
        };
    }

    public void resetSortingOrderForCells()
    {
        for (int i = 0; m_cells != null && i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid)
                {
                    m_cells[i, j].changeSortingOrder(kDefaultSortingOrder);
                }
            }
        }
    }

    void animateOverLay(float inFrom, float inTo, float inTime, bool inHideAtEnd)
    {
        if (m_overlay == null)
        {
            return;
        }
        m_overlay.gameObject.SetActive(true);
        // The overlay jumps to inFrom before fading, so a fade still running is overridden.
        m_overlay.color = new Color(0, 0, 0, inFrom);
        m_overlay.DOFade(inTo, inTime).OnComplete(() =>
        {
            if (inHideAtEnd)
            {
                m_overlay.gameObject.SetActive(false);
            }
        });
    }

    public void stopBlackOverlay()
    {
        if (m_overlay != null)
        {
            m_overlay.DOKill();
            m_overlay.color = new Color(0, 0, 0, 0);
            m_overlay.gameObject.SetActive(false);
        }
    }

    public void ChangeGradientAlpha(float inAlpha, float inTime)
    {
        if (m_topGradient != null)
        {
            m_topGradient.DOFade(inAlpha, inTime);
        }
    }

    void setTopGradientVisiblity(bool inVisible)
    {
        if (m_topGradient != null)
        {
            m_topGradient.gameObject.SetActive(inVisible);
        }
    }

    public void setTopGridBackgroundVisibility(bool inVisible)
    {
        if (m_topGridBackground != null)
        {
            m_topGridBackground.SetActive(inVisible);
        }
    }

    public void hideBonusStar()
    {
        if (m_bonusStar != null)
        {
            m_bonusStar.SetActive(false);
        }
    }

    public void scaleUpLevelCompleteStar()
    {
        if (m_bonusStar != null)
        {
            m_bonusStar.SetActive(true);
            m_bonusStar.transform.localScale = Vector3.one;
            m_bonusStar.transform.DOPunchScale(Vector3.one * 0.3f, 0.3f);
        }
    }

    /// <summary>
    /// After the level is won, each move left sends a reward onto a random ingredient, which flies off;
    /// then the level end effect plays.
    /// </summary>
    public IEnumerator levelCompleteRewards()
    {
        // With the grid paused, presses do not start chains or boosters during the rewards.
        mGridGamePlayState = GridGamePlayState.ePause;
        List<RYCell> cells = new List<RYCell>();
        for (int i = 0; m_cells != null && i < m_GridRowCount; i++)
        {
            for (int j = 0; j < m_GridColumnCount; j++)
            {
                if (m_cells[i, j].CELL_TYPE == CellTypes.eNormal)
                {
                    cells.Add(m_cells[i, j]);
                }
            }
        }
        cells = shuffleTheList(cells);
        // One reward per remaining move, limited to the plain cells: 10 moves left with 6 plain
        // cells give 6 rewards.
        int rewards = Mathf.Min(RYGamePlayer.SharedInstance().REMAINING_MOVES, cells.Count);
        for (int i = 0; i < rewards; i++)
        {
            RYLevelCompleteReward piece = m_piecesMechanism.getAvailableRewardPiece();
            if (piece != null)
            {
                piece.transform.position = m_bonusStar.transform.position;
                piece.transform.DOMove(cells[i].transform.position, 0.3f);
            }
            cells[i].playFlyAnimation(0.3f, 0, 1);
            // Rewards go out 0.15 s apart, and the level end follows 1 s after the last one.
            yield return new WaitForSeconds(0.15f);
        }
        yield return new WaitForSeconds(1f);
        RYGameSceneManager.SharedInstance().OnLevelBlastAnimationComplete();
    }

    #endregion
}
