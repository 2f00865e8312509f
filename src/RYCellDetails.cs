/*
 * Holds the state of one level grid cell and works out a cell category from it. That state covers
 * the ingredient, the blocker and its strength, the collectible, the booster and its range, the
 * portal, the track, the spawn and the per-kind data objects. The full constructor turns raw level
 * values into stored ones: it remaps the blocker by theme, clamps strengths and maps booster
 * indices. CELL_TYPE is then recomputed from that state on every read. Static helpers work on
 * caller-owned arrays indexed as [X, Y], and they read X and Y, so setCoOrdinatesOfCell must run
 * first. getNextOccupingCellCoOrdinate combines CELL_TYPE, isABlockerCell and the stick lookups to
 * choose which cell in row x-1 feeds cell (x, y).
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Almevia;
using System;

/// <summary>
/// Cells live in caller arrays as cells[X, Y]; the static helpers bound the first index by a row
/// count and the second by a column count.
/// </summary>
public class RYCellDetails
{
	private int m_trackId;
	/// <summary>
	/// Starts at -1 and changes only through the SPAWN_ID setter.
	/// </summary>
	int m_spawnId = -1 ;
	private IngredientsType m_ingredient_type ;
	private IngredientBlockers m_blocker_id ;
	private int m_blocker_strength;
	private int m_napkin;
	private int m_booster ;
	private int m_booster_range ;
	private CellPortalType m_portal_type ;
	int m_portal_id ;
	/// <summary>
	/// The parameterless constructor replaces these nulls with new objects; the full constructor
	/// stores whatever it is passed, null included.
	/// </summary>
	private ColorEaterData m_colorEaterData = null ;
	private PlantData m_plantData = null;
	private ChocolateEaterData m_monsterData = null;
	/// <summary>
	/// These two stay 0 until setCoOrdinatesOfCell is called, and every grid helper below reads
	/// them.
	/// </summary>
	private int x_CoOrdinate ;
	private int y_CoOrdinate ;
	/// <summary>
	/// When set, this overrides all other state: CELL_TYPE returns eInvalid before any other test.
	/// </summary>
	private bool m_invalidCell ;
	IngredientBlockers m_spawntype ;
	/// <summary>
	/// Only grows: the WEIGHT setter keeps the larger of the old and new values.
	/// </summary>
	int m_weight ;

	/// <summary>
	/// Only allocates the three data objects; ingredient, blocker, booster and strength keep their
	/// zero defaults.
	/// </summary>
	public RYCellDetails ()
	{
		m_colorEaterData = new ColorEaterData() ;
		m_plantData = new PlantData();
		m_monsterData = new ChocolateEaterData();
	}
	/// <summary>
	/// Converts raw level values into stored state; portal, track, spawn and data objects are
	/// stored unchanged.
	/// </summary>
	public	RYCellDetails(IngredientsType inType, IngredientBlockers inBlocker,int inBlockerStrength,int inNapkinId,int inBoosterId, int inBoosterStrength, ColorEaterData clrEatData, PlantData plantData, ChocolateEaterData monsterData, int trackId, CellPortalType portalType, int portalId, IngredientBlockers spwnBlocker)
	{
		m_spawntype = spwnBlocker ;
		m_portal_type = portalType ;
		m_portal_id = portalId ;
		m_trackId = trackId;
		m_ingredient_type = inType;
		m_colorEaterData = clrEatData ;
		m_plantData = plantData;
		m_monsterData = monsterData;

		// In NORMAL grid style the blocker is remapped through the theme of the current level;
		// other styles keep it as given.
		if((int)RYGridConfigManger.Instance().getCurrentGridStyle()==(int)GridTypeStyle.NORMAL){
			m_blocker_id = RYGridConfigManger.Instance().getBlockerIdForTheme (inBlocker, RYGridConfigManger.Instance().getGridThemeForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL));
		}  
		else {
			m_blocker_id = inBlocker;
		}
	
		// Only this first test reads the remapped m_blocker_id; the tests after it match the raw
		// inBlocker, so strength follows the input blocker kind.
		if ((int)m_blocker_id == (int)IngredientBlockers.eNoBlocker) {
			m_blocker_strength = 0 ;
		}
		else if (inBlocker == IngredientBlockers.ePumpkin) {
			m_blocker_strength = 1;
		}
		else if ( inBlocker == IngredientBlockers.eCrabCrate) {
			m_blocker_strength = 2;
		}
		else if ( inBlocker == IngredientBlockers.eWoodenCrate) {
			m_blocker_strength = 1 ;
		}
		else if (inBlocker == IngredientBlockers.eBlueberry) {
			if (inBlockerStrength > 3) {
				m_blocker_strength = 3;
			} else if (inBlockerStrength > 0) {
				m_blocker_strength = inBlockerStrength;
			} else {
				m_blocker_strength = 1;
			}
		}
		else if (inBlocker == IngredientBlockers.eMussels) {
			if (inBlockerStrength > 2) {
				m_blocker_strength = 2;
			} else {
				m_blocker_strength = inBlockerStrength;
			}
		}
		else {
			m_blocker_strength = inBlockerStrength;
		}
		// Stored as an int and exposed as COLLECTIBLE_ID by a cast.
		m_napkin = inNapkinId;
		m_booster = inBoosterId;
		// Level index 0..12 maps to an IngredientBoosters value; any index outside that range
		// becomes noneBooster.
		switch (m_booster) {
		case 0:
			m_booster = (int)IngredientBoosters.noneBooster;
			break;
		case 1:
			m_booster = (int)IngredientBoosters.riceBooster;
			break;
		case 2:
			m_booster = (int)IngredientBoosters.starBooster;
			break;
		case 3:
			m_booster = (int)IngredientBoosters.yellowCandyIngredent;
			break;
		case 4:
			m_booster = (int)IngredientBoosters.coconutBooster;
			break;
		case 5:
			m_booster = (int)IngredientBoosters.strawberryBooster;
			break;
		case 6:
			m_booster = (int)IngredientBoosters.vanillaBooster;
			break;
		case 7:
			m_booster = (int)IngredientBoosters.mofussBooster;
			break;
		case 8:
			m_booster = (int)IngredientBoosters.berryBooster;
			break;
		case 9:
			m_booster = (int)IngredientBoosters.colorBooster;
			break;
		case 10:
			m_booster = (int)IngredientBoosters.colorPandaBooster;
			break;
		case 11:
			m_booster = (int)IngredientBoosters.colorOctopusBooster;
			break;
		case 12:
			m_booster = (int)IngredientBoosters.StickedColorBooster;
			break;
		default:
			m_booster = (int)IngredientBoosters.noneBooster;
			break;
		}
		// A positive input strength is used as the range. Zero or less asks
		// RYVirtualItemDetailManager for the default length, and because this runs after the
		// switch, the lookup uses the mapped booster.
		if ( inBoosterStrength > 0 ) {
			m_booster_range = inBoosterStrength;
		}
		else {
			m_booster_range = RYVirtualItemDetailManager.SharedInstance().getBoosterLength((IngredientBoosters)m_booster,
	                                                                          m_ingredient_type);
		}
	}

	public int X {
		get {
			return x_CoOrdinate;
		}
	}
	public int Y {
		get {
			return y_CoOrdinate;
		}
	}

	/// <summary>
	/// Recomputed on each read, and the order of tests decides ties. For example, an invalid cell
	/// is eInvalid before anything else. A cell with eNoFruitsNoRandom and no blocker is eEmpty. A
	/// blocker that IsBreakableBlocker accepts returns eBreakableBlocker before any specific
	/// blocker test below can match.
	/// </summary>
	public CellTypes CELL_TYPE {
		
		get { 
			bool breakableBlocker = RYGamePlayer.SharedInstance().IsBreakableBlocker(m_blocker_id) ;
			bool isAnItem = false;
			bool isAcandyItem = false ;
			// Linear scan of kItemTypesIngredients; k holds the count so it is read once.
			for(int k = RYGamePlayer.SharedInstance().kItemTypesIngredients.Count,counter = 0; counter < k ; counter++)
			{
				if(RYGamePlayer.SharedInstance().kItemTypesIngredients[counter] == m_ingredient_type) {
					isAnItem = true;
					break;
				}
			
			}
			isAcandyItem = RYGamePlayer.SharedInstance().IsCandyTypeIngredient(m_ingredient_type);
			if ( m_invalidCell ) {
				return CellTypes.eInvalid ;
			}
			if ((int)m_ingredient_type == (int)IngredientsType.eNoFruitsNoRandom &&
			    (int)m_blocker_id == (int)IngredientBlockers.eNoBlocker ) {
				return CellTypes.eEmpty ;
			}
			else if ( breakableBlocker ) // most common
			{
				return CellTypes.eBreakableBlocker ;
			}
			else if (m_blocker_id == IngredientBlockers.eLargeBlockerBottom) {
				return CellTypes.eLargeBlockerBottom;
			}
				
				
			else if (m_blocker_id == IngredientBlockers.eStagnantCounterBlocker ||
				m_blocker_id == IngredientBlockers.eNormalCounterBlocker ||
				m_blocker_id == IngredientBlockers.eMovingCounterBlocker ||
				m_blocker_id == IngredientBlockers.eColorStagnantCounterBlocker ||
				m_blocker_id == IngredientBlockers.eColorNormalCounterBlocker ||
				m_blocker_id == IngredientBlockers.eColorMovingCounterBlocker ) {

				return CellTypes.eGlaze;
			}
			else if(m_blocker_id == IngredientBlockers.eWoodenCrate)
			{
				return CellTypes.eCrate ;
			}
			else if( m_ingredient_type == IngredientsType.eStar || m_ingredient_type == IngredientsType.eBroomStick )
			{
				return CellTypes.eStar ;
			}
			else if(isAcandyItem)
			{
				return CellTypes.eCandies;
			}
			else if(isAnItem)
			{
				return CellTypes.eItem ;
			}
			else if(m_blocker_id == IngredientBlockers.eCandyBasket)
			{
				return CellTypes.eBasket ;
			}
			else if ((m_blocker_id == IngredientBlockers.ePlant) || (m_blocker_id == IngredientBlockers.eBreadToaster) || (m_blocker_id == IngredientBlockers.ePopCornMachine) ) {
				return CellTypes.ePlant ;
			}
			else if (m_blocker_id == IngredientBlockers.eChocolateMonster ) {
				return CellTypes.eChocolateMonster ;
			}
			else if ( m_blocker_id == IngredientBlockers.ePumpkin) {
				return CellTypes.ePumkin ;
			}
			else if ( m_blocker_id == IngredientBlockers.eCrabCrate && m_blocker_strength == 2) {
				return CellTypes.eCrabCrate ;
			}
			else if ( m_blocker_id == IngredientBlockers.eCrabCrate && m_blocker_strength == 1) {
				return CellTypes.eCrab ;
			}
			else if (m_blocker_id == IngredientBlockers.eBlueberry ) {
				return CellTypes.eJar ;
			}
			else if (m_blocker_id == IngredientBlockers.eJumpingChocolateMonster ) {
				return CellTypes.eJumpingMonster ;
			}
			else if (m_blocker_id == IngredientBlockers.eWobblyJelly ) {
				return CellTypes.eJelly ;
			}
			// Reached when nothing above matched, for example an ingredient that is neither candy
			// nor in the item list and has no listed blocker.
			return CellTypes.eNormal ;
		}
	}
	/// <summary>
	/// Marks the cell invalid or valid again; CELL_TYPE honours this flag above everything else.
	/// </summary>
	public void SetCellInValid(bool val)
	{
		m_invalidCell = val ;
	}
	/// <summary>
	/// Set only by the full constructor; the default constructor leaves it at its zero value.
	/// </summary>
	public IngredientBlockers SPAWN_TYPE {
		get {
			return m_spawntype ;
		}
	}
	public int SPAWN_ID {
		get {
			return m_spawnId ;
		}
		set {
			m_spawnId = value ;
		}
	}
	/// <summary>
	/// Unlike the constructor, this stores the booster and range as given, with no index mapping
	/// and no default-range lookup. Blocker strength is not clamped either, and it becomes 0 only
	/// when there is no blocker. Portal, track, spawn and data objects are left as they were.
	/// </summary>
	public void changeCellTypeTo ( IngredientsType index , IngredientBlockers inBlocker , int inBlockerStrength , int boosterType, int boosterRange) {
		m_ingredient_type = index;
		m_blocker_id = inBlocker;
		if (inBlocker == IngredientBlockers.eNoBlocker) {
			m_blocker_strength = 0;
		} else {
			m_blocker_strength = inBlockerStrength;
		}
		m_booster = boosterType;
		m_booster_range = boosterRange;
	}
	/// <summary>
	/// Same as the other overload, except that booster values come from boost_data, and a null
	/// boost_data clears both booster and range to 0.
	/// </summary>
	public void changeCellTypeTo(IngredientsType index , IngredientBlockers inBlocker , int inBlockerStrength , BoosterData boost_data)
	{
		m_ingredient_type = index;
		m_blocker_id = inBlocker;
		if (inBlocker == IngredientBlockers.eNoBlocker) {
			m_blocker_strength = 0;
		} else {
			m_blocker_strength = inBlockerStrength;
		}
		if (boost_data == null) {
			m_booster = 0 ;
			m_booster_range = 0 ;
		}
		else
		{
			m_booster = boost_data.m_boosterIndex ;
			m_booster_range = boost_data.m_boosterRange ;
		}
	}
	public IngredientsType INGREDIENT_TYPE {
		get {return m_ingredient_type;}
	}
	public CellPortalType PORTAL_TYPE {
		get{ return m_portal_type ;}
	}
	public int PORTAL_ID {
		get {return m_portal_id;}
	}

	public ColorEaterData COLOR_EATER_DATA {
		get {
			return m_colorEaterData ;
		}
	}
	public PlantData PLANT_DATA {
		get {
			return m_plantData ;
		}
	}
	public ChocolateEaterData MONSTER_DATA {
		get {
			return m_monsterData ;
		}
	}

	/// <summary>
	/// Returns the same field as CELL_BLOCKER.
	/// </summary>
	public IngredientBlockers INGREDIENT_BLOCKER {
		get { 
			return m_blocker_id ; 
		}
	}
	public int BLOCKER_STRENGTH {
		get {
			return m_blocker_strength ;
		}
	}

	public int TRACK_ID {
		get {
			return m_trackId;
		}
	}
	public Collectibles COLLECTIBLE_ID {
		get { return (Collectibles) m_napkin ;}
	}
	public int BOOSTER_RANGE {
		get {
			return m_booster_range ;
		}
	}
	/// <summary>
	/// After construction this holds a mapped IngredientBoosters value; after changeCellTypeTo it
	/// holds whatever the caller passed.
	/// </summary>
	public int BOOSTER_TYPE {
		get {
			return m_booster ;
		}
	}
	/// <summary>
	/// Must be called before any static helper that uses this cell's X or Y.
	/// </summary>
	public void setCoOrdinatesOfCell(int x , int y)
	{
		x_CoOrdinate = x;
		y_CoOrdinate = y;
	}

	/// <summary>
	/// Keeps the maximum written so far: with weight 5, setting 3 leaves 5 and setting 8 gives 8.
	/// Because it starts at 0, negative values never take effect.
	/// </summary>
	public int WEIGHT {

		set { 
			m_weight = m_weight <= value ? value : m_weight ; 
		} 

		get {
			return m_weight;
		}
	}

	/// <summary>
	/// The top edge of cell (X, Y) is horizontalSticks[X, Y] and the bottom edge is [X+1, Y], so a
	/// bottom lookup on the last row needs one extra entry in the first dimension. Any other
	/// position returns null.
	/// </summary>
	public static RYStickUnit getHorizontalStickOfCellAt(RYCellDetails inCell, Positions p, RYStickUnit[,] horizontalSticks) {
		RYStickUnit st = null;
		switch( p ) 
		{
		case Positions.eTop :
		{
			st = horizontalSticks[inCell.X , inCell.Y] ;
		}
			break;
		case Positions.eBottom:
		{
			st = horizontalSticks[inCell.X +1, inCell.Y];
		}
			break;
		default :
		  st = null;
			break;
		}
		return st ;
	}

	/// <summary>
	/// Compares CELL_TYPE against each entry of RYConstants.kBlockerCellTypes; CELL_TYPE is
	/// recomputed on every comparison.
	/// </summary>
	public static bool isABlockerCell(RYCellDetails inCell)
	{
		bool blockerFound = false;

		for(int i = 0 ; i < RYConstants.kBlockerCellTypes.Count ; i++ ) {
			if ( RYConstants.kBlockerCellTypes[i] == inCell.CELL_TYPE ) {
				blockerFound = true;
				break;
			}
		}
		return blockerFound;
	}
	 
	/// <summary>
	/// The left edge of cell (X, Y) is verticalSticks[X, Y] and the right edge is [X, Y+1]; any
	/// other position returns null.
	/// </summary>
	public  static RYStickUnit getVerticalStickOfCellAt(RYCellDetails inCell, Positions p, RYStickUnit[,] verticalSticks) {
		RYStickUnit st = null;
		switch( p ) 
		{
		case Positions.eLeft :
		{
			st = verticalSticks[ inCell.X, inCell.Y ];
		}
			break;
		case Positions.eRight:
		{
			st = verticalSticks[ inCell.X, inCell.Y+1];
		}
			break;
		default :
			st = null;
			break;
		}
		return st ;
	}

	/// <summary>
	/// Returns null for positions outside the grid, so callers null-check instead of catching index
	/// errors.
	/// </summary>
	private static RYCellDetails getCellAtPosition(int i , int j , int rowCount , int ColumnCount , RYCellDetails[,] cells)
	{
		RYCellDetails celll = null;
		if ( i >= 0 && i < rowCount && j >= 0 &&  j < ColumnCount ) {
			celll = cells[i, j];
		}
		return celll;
	}
	/// <summary>
	/// Returns the stick on the shared edge of two orthogonal neighbours, otherwise null. For
	/// example, (2,3) and (3,3) give horizontalSticks[3,3], which is the top of (3,3). (2,3) and
	/// (2,4) give verticalSticks[2,4], which is the left of (2,4).
	/// </summary>
	public static RYStickUnit getInBetweenStick(RYCellDetails t1 , RYCellDetails t2,RYStickUnit[,] horizontalSticks, RYStickUnit[,] verticalSticks)
	{
		int x = -1;
		int y = -1;
		// Rejects pairs more than one apart on either axis; the next two tests reject diagonal
		// pairs and a cell paired with itself.
		bool invalidPair = Mathf.Abs(t1.X - t2.X) > 1 || Mathf.Abs(t1.Y - t2.Y) > 1  ;
		if ( invalidPair ) {
			return null;
		}
		if ( t1.Y != t2.Y && t1.X != t2.X) {
			return null;
		}
		if (t1.Y == t2.Y && t1.X == t2.X) {
			return null ;
		}
		if (t1.X != t2.X) {
			// The larger X is used because a horizontal edge is indexed by the lower cell's top.
			x = ( t1.X <= t2.X ? t2.X : t1.X ) ;
			y = t1.Y ;
			if ( x != -1 && y != -1) {
				return horizontalSticks[x,  y];
			}
		}
		else
		{
			y = (t1.Y <= t2.Y ? t2.Y : t1.Y) ;
			x = t1.X ;
			if ( x != -1 && y != -1) {
				return verticalSticks[x, y];
			}
		}
		return null ;
	}

	public IngredientBlockers CELL_BLOCKER {
		get {
			return m_blocker_id ;
		}
	}
	/// <summary>
	/// Built new on every read from the current booster and range.
	/// </summary>
	public BoosterData CELL_BOOSTER_DATA {
		get {
			return new BoosterData (m_booster ,m_booster_range);
		}
	}
	/// <summary>
	/// Returns {X, Y} of the cell that feeds (x, y), or {-1, -1} when none qualifies. A portal exit
	/// takes its source from the linked portal cell. Otherwise the straight cell (x-1, y) is tried
	/// first, then the two diagonals in the order set by toggleLeftAndRight. A source must not be
	/// empty, not a blocker (except for the listed counters), and not a basket, monster, plant or
	/// pumpkin.
	/// </summary>
	public static int[] getNextOccupingCellCoOrdinate( int x , int y , bool toggleLeftAndRight , RYCellDetails[,] cells , int rowCount, int ColCount, RYStickUnit[,] horizontalSticks, RYStickUnit[,] verticalSticks , RYPortal[,] portalCells)
	{
		int[] recivecell = new int[2];
		recivecell[0] = -1;
		recivecell[1] = -1;
		// Counter blockers in this list count as passable even when isABlockerCell classifies them
		// as blockers; the stagnant counters are not in it.
		List<IngredientBlockers> negalectableBlockers = new List<IngredientBlockers>() ;
		negalectableBlockers.Add (IngredientBlockers.eNormalCounterBlocker) ;
		negalectableBlockers.Add (IngredientBlockers.eMovingCounterBlocker) ;
		negalectableBlockers.Add (IngredientBlockers.eColorNormalCounterBlocker) ;
		negalectableBlockers.Add (IngredientBlockers.eColorMovingCounterBlocker) ;
		Func<IngredientBlockers , bool> isNegalectableCounter = (ingType)  => {
			bool found = false;
			for ( int i = 0 ; i < negalectableBlockers.Count ; i ++ ) {
				if ( negalectableBlockers[i] == ingType) {
					found = true;
					break;
				}
			}
			return found;
		};
		// Portal column
		if ( portalCells != null && portalCells[x,y].PORTAL_TYPE == CellPortalType.eExit) {

			// For a portal exit, the source is the linked cell, and it must have no stick of
			// positive strength beneath it. Any exception inside the try below, such as a null
			// cell or an out-of-range stick index, is swallowed and leaves {-1, -1}.
			RYPortal exitPortal = RYGameSceneManager.SharedInstance().mGridManager.getEntryCellByExitPortalId ( portalCells[x,y].PORTAL_ID );
			try {
				int i = exitPortal.X ;
				int j = exitPortal.Y ;
				RYCellDetails cel = getCellAtPosition(i , j , rowCount, ColCount, cells ) ;
				RYStickUnit st = getHorizontalStickOfCellAt(cel , Positions.eBottom , horizontalSticks);
				bool stickFound =  st != null ;
				if ( stickFound) {
					stickFound = st.STRENGTH > 0 ;
				}
				if ( cel.CELL_TYPE != CellTypes.eEmpty)
				{
					if ( !isABlockerCell(cel) || isNegalectableCounter(cel.CELL_BLOCKER) ) // most common
					{
						if ( cel.CELL_TYPE != CellTypes.eBasket && cel.CELL_TYPE != CellTypes.eChocolateMonster &&	cel.CELL_TYPE != CellTypes.eJumpingMonster && cel.CELL_TYPE != CellTypes.ePlant &&  cel.CELL_TYPE != CellTypes.ePumkin && !stickFound) {

							recivecell[0] = cel.X;
							recivecell[1] = cel.Y;
						} 
					}
				}

			} catch {
			}
		}
		else
		{
			// At the top row, or when y exceeds rowCount, this returns {x, y-1} at once without
			// examining that cell; for example x=0, y=4 gives {0, 3}.
			if (x-1 < 0 || y > rowCount) {
				recivecell[0] = x ;
				recivecell[1] = y-1 ;
				return recivecell ;
			}
			bool found = false ;
			// Neighbour positions: tleft is (x-1, y), tright is (x-1, y+1), tbelow is (x-1, y-1),
			// right is (x, y+1) and below is (x, y-1). Any of them is null when outside the grid.
			RYCellDetails tleft = getCellAtPosition(x-1, y, rowCount, ColCount, cells) ;
			RYCellDetails tright = getCellAtPosition(x-1, y+1, rowCount, ColCount, cells) ;
			RYCellDetails tbelow = getCellAtPosition(x-1, y-1, rowCount, ColCount, cells) ;
			RYCellDetails right = getCellAtPosition(x, y+1, rowCount , ColCount , cells);
			RYCellDetails below = getCellAtPosition(x, y-1, rowCount , ColCount , cells);

			if (tleft != null ) {
				// The straight source is rejected when a stick of positive strength lies between
				// it and (x, y).
				RYStickUnit st1 = getInBetweenStick ( cells[x,y] , tleft , horizontalSticks, verticalSticks ) ;
				bool stickFound = st1 != null ;
				if ( stickFound) {
					stickFound = st1.STRENGTH > 0 ;
				}
				// A cell that is a portal entry is never used as a source.
				if ( portalCells == null || portalCells[tleft.X , tleft.Y].PORTAL_TYPE != CellPortalType.eEntry) {
					if (tleft.CELL_TYPE != CellTypes.eEmpty)
					{
						if ( !isABlockerCell(tleft) || isNegalectableCounter(tleft.CELL_BLOCKER) ) // most common
						{
							if ( !stickFound && tleft.CELL_TYPE != CellTypes.eBasket && tleft.CELL_TYPE != CellTypes.eChocolateMonster && tleft.CELL_TYPE != CellTypes.ePlant &&  tleft.CELL_TYPE != CellTypes.ePumkin && tleft.CELL_TYPE != CellTypes.eJumpingMonster) {
								recivecell[0] = tleft.X;
								recivecell[1] = y;
								found = true;
							} 
						}
					}
				}
			}
			// True tries (x-1, y+1) before (x-1, y-1); false reverses the order. Each diagonal is
			// tried only if nothing was found yet.
			if ( toggleLeftAndRight) {
				if(!found && tright != null )	{
					if ( portalCells == null || portalCells[tright.X , tright.Y].PORTAL_TYPE != CellPortalType.eEntry) {
						if (tright.CELL_TYPE != CellTypes.eEmpty)
						{
							if ( !isABlockerCell(tright) || isNegalectableCounter(tright.CELL_BLOCKER) ) // most common
							{
								if ( tright.CELL_TYPE != CellTypes.eBasket && tright.CELL_TYPE != CellTypes.eChocolateMonster && tright.CELL_TYPE != CellTypes.ePlant &&  tright.CELL_TYPE != CellTypes.ePumkin && tright.CELL_TYPE != CellTypes.eJumpingMonster) {
									// These are the four sticks around the corner that the
									// diagonal move crosses: the bottom and left of (x-1, y+1),
									// and the right and top of (x, y).
									RYStickUnit bs = getHorizontalStickOfCellAt (tright , Positions.eBottom , horizontalSticks);
									RYStickUnit ls = getVerticalStickOfCellAt (tright , Positions.eLeft , verticalSticks) ;
									RYStickUnit rs = getVerticalStickOfCellAt (cells[x,y] , Positions.eRight , verticalSticks) ;
									RYStickUnit ts = getHorizontalStickOfCellAt (cells[x,y] , Positions.eTop , horizontalSticks) ;
									bool bsp = false ;
									bool lsp = false; 
									bool tsp = false ;
									bool rsp = false ;
									if ( bs != null ) {
										bsp = bs.STRENGTH > 0 ;
									}
									if ( ls != null ) {
										lsp = ls.STRENGTH > 0 ;
									}
									if (ts != null) {
										tsp = ts.STRENGTH > 0 ;
									}
									if ( rs != null) {
										rsp = rs.STRENGTH > 0 ;
									}

									// Two raised sticks in any listed pair wall off the corner.
									// For example, top and right of (x, y) both raised blocks the
									// move, while bottom of the source plus right of (x, y) is not
									// a listed pair and passes.
									bool r = ( bsp && lsp ) || ( bsp && tsp) || (lsp && rsp ) || ( tsp && rsp ) ;
									bool rAffected = !r ;
									// bunchIsSeen means the side neighbour (x, y+1) is a solid
									// obstacle; isBunch means the straight cell (x-1, y) is solid.
									bool bunchIsSeen = false ;
									if ( right != null ) {
										bunchIsSeen = (right.CELL_TYPE == CellTypes.ePumkin || right.CELL_TYPE == CellTypes.eChocolateMonster || right.CELL_TYPE == CellTypes.ePlant || right.CELL_TYPE == CellTypes.eBasket || ( isABlockerCell ( right ) && !isNegalectableCounter ( right.CELL_BLOCKER) )) ;
									}
									bool isBunch = false ;
									if ( tleft != null ) {
										isBunch = (tleft.CELL_TYPE == CellTypes.ePumkin || tleft.CELL_TYPE == CellTypes.eChocolateMonster || tleft.CELL_TYPE == CellTypes.ePlant || tleft.CELL_TYPE == CellTypes.eBasket||  tleft.CELL_TYPE == CellTypes.eJumpingMonster  || ( isABlockerCell ( tleft ) && !isNegalectableCounter ( tleft.CELL_BLOCKER) )) ;
									}
									// Allowed when the corner is not walled, not both solid flags
									// are set, and there is not both a solid side neighbour and a
									// raised top stick. For example, a solid side neighbour with a
									// raised top of (x, y) blocks the move.
									if (  (rAffected && (!bunchIsSeen || !isBunch ) ) && (!bunchIsSeen || !tsp ) ) {
										recivecell[0] = tright.X;
										recivecell[1] = tright.Y;
										found = true;
									} 
								}
							}
						}
					}
				}
				// Mirror of the test above for (x-1, y-1): the sticks are that cell's bottom and
				// right edges plus the left and top of (x, y), and the side neighbour is (x, y-1).
				if (!found && tbelow != null ) {
					if ( portalCells == null || portalCells[tbelow.X , tbelow.Y].PORTAL_TYPE != CellPortalType.eEntry) {
						if (tbelow.CELL_TYPE != CellTypes.eEmpty)
						{
							if ( !isABlockerCell(tbelow) || isNegalectableCounter(tbelow.CELL_BLOCKER) ) // most common
							{
								if ( tbelow.CELL_TYPE != CellTypes.eBasket && tbelow.CELL_TYPE != CellTypes.eChocolateMonster && tbelow.CELL_TYPE != CellTypes.ePlant &&  tbelow.CELL_TYPE != CellTypes.ePumkin && tbelow.CELL_TYPE != CellTypes.eJumpingMonster ) {
									RYStickUnit bs = getHorizontalStickOfCellAt (tbelow , Positions.eBottom , horizontalSticks);
									RYStickUnit ls = getVerticalStickOfCellAt (tbelow , Positions.eRight , verticalSticks) ;
									RYStickUnit rs = getVerticalStickOfCellAt (cells[x,y] , Positions.eLeft , verticalSticks) ;
									RYStickUnit ts = getHorizontalStickOfCellAt (cells[x,y] , Positions.eTop , horizontalSticks) ;
									bool bsp = false ;
									bool lsp = false; 
									bool tsp = false ;
									bool rsp = false ;
									if ( bs != null ) {
										bsp = bs.STRENGTH > 0 ;
									}
									if ( ls != null ) {
										lsp = ls.STRENGTH > 0 ;
									}
									if (ts != null) {
										tsp = ts.STRENGTH > 0 ;
									}
									if ( rs != null) {
										rsp = rs.STRENGTH > 0 ;
									}

									bool r = ( bsp && lsp ) || ( bsp && tsp) || (lsp && rsp ) || ( tsp && rsp ) ;
									bool rAffected = !r ;
									bool bunchIsSeen = false ;
									bool isBunch = false ;
									if ( tleft != null ) {
										isBunch = (tleft.CELL_TYPE == CellTypes.ePumkin || tleft.CELL_TYPE == CellTypes.eChocolateMonster || tleft.CELL_TYPE == CellTypes.ePlant || tleft.CELL_TYPE == CellTypes.eBasket ||  tleft.CELL_TYPE == CellTypes.eJumpingMonster || ( isABlockerCell ( tleft ) && !isNegalectableCounter ( tleft.CELL_BLOCKER) )) ;
									}
									if ( below != null ) {
										bunchIsSeen = (below.CELL_TYPE == CellTypes.ePumkin || below.CELL_TYPE == CellTypes.eChocolateMonster || below.CELL_TYPE == CellTypes.eJumpingMonster || below.CELL_TYPE == CellTypes.ePlant || below.CELL_TYPE == CellTypes.eBasket || ( isABlockerCell ( below ) && !isNegalectableCounter ( below.CELL_BLOCKER) )) ;
									}

									if (  (rAffected && (!bunchIsSeen || !isBunch ) ) && (!bunchIsSeen || !tsp ) ) {
										recivecell[0] = tbelow.X;
										recivecell[1] = tbelow.Y;
										found = true;
									} 
								}
							}
						}
					}
				}
			} else {
		
				// Same diagonal tests as the toggled branch, but (x-1, y-1) is tried first.
				if(!found && tbelow != null )	{
					if ( portalCells == null || portalCells[tbelow.X , tbelow.Y].PORTAL_TYPE != CellPortalType.eEntry) {
						if (tbelow.CELL_TYPE != CellTypes.eEmpty)
						{
							if ( !isABlockerCell(tbelow) || isNegalectableCounter(tbelow.CELL_BLOCKER) ) // most common
							{
								if ( tbelow.CELL_TYPE != CellTypes.eBasket && tbelow.CELL_TYPE != CellTypes.eChocolateMonster && tbelow.CELL_TYPE != CellTypes.ePlant &&  tbelow.CELL_TYPE != CellTypes.ePumkin && tbelow.CELL_TYPE != CellTypes.eJumpingMonster ) {
									RYStickUnit bs = getHorizontalStickOfCellAt (tbelow , Positions.eBottom , horizontalSticks);
									RYStickUnit ls = getVerticalStickOfCellAt (tbelow , Positions.eRight , verticalSticks) ;
									RYStickUnit rs = getVerticalStickOfCellAt (cells[x,y] , Positions.eLeft , verticalSticks) ;
									RYStickUnit ts = getHorizontalStickOfCellAt (cells[x,y] , Positions.eTop , horizontalSticks) ;
									// A null-safe compact form that gives the same flags as the
									// if-blocks in the other branches.
									bool bsp = bs != null && bs.STRENGTH > 0 ;
									bool lsp = ls != null &&  ls.STRENGTH > 0 ; 
									bool tsp = ts != null &&  ts.STRENGTH > 0 ;
									bool rsp = rs != null && rs.STRENGTH > 0 ;
				
									bool r = ( bsp && lsp ) || ( bsp && tsp) || (lsp && rsp ) || ( tsp && rsp ) ;
									bool rAffected = !r ;
									bool bunchIsSeen = false ;
									bool isBunch = false ;
									if ( tleft != null ) {
										isBunch = (tleft.CELL_TYPE == CellTypes.ePumkin || tleft.CELL_TYPE == CellTypes.eChocolateMonster || tleft.CELL_TYPE == CellTypes.ePlant || tleft.CELL_TYPE == CellTypes.eBasket ||  tleft.CELL_TYPE == CellTypes.eJumpingMonster  || ( isABlockerCell ( tleft ) && !isNegalectableCounter ( tleft.CELL_BLOCKER) )) ;
									}
									if ( below != null ) {
										bunchIsSeen = (below.CELL_TYPE == CellTypes.ePumkin || below.CELL_TYPE == CellTypes.eChocolateMonster || below.CELL_TYPE == CellTypes.ePlant || below.CELL_TYPE == CellTypes.eBasket ||  below.CELL_TYPE == CellTypes.eJumpingMonster  || ( isABlockerCell ( below ) && !isNegalectableCounter ( below.CELL_BLOCKER) )) ;
									}

									if (  (rAffected && (!bunchIsSeen || !isBunch ) ) && (!bunchIsSeen || !tsp ) ) {
										recivecell[0] = tbelow.X;
										recivecell[1] = tbelow.Y;
										found = true;
									} 
								}
							}
						}
					}
				}
				// Tried only when (x-1, y-1) failed; it uses the same corner and neighbour rules
				// as the first (x-1, y+1) check.
				if(!found && tright != null )	{
					if ( portalCells == null || portalCells[tright.X , tright.Y].PORTAL_TYPE != CellPortalType.eEntry) {
						if (tright.CELL_TYPE != CellTypes.eEmpty)
						{
							if ( !isABlockerCell(tright) || isNegalectableCounter(tright.CELL_BLOCKER) ) // most common
							{
								if ( tright.CELL_TYPE != CellTypes.eBasket && tright.CELL_TYPE != CellTypes.eChocolateMonster && tright.CELL_TYPE != CellTypes.eJumpingMonster && tright.CELL_TYPE != CellTypes.ePlant &&  tright.CELL_TYPE != CellTypes.ePumkin ) {
									RYStickUnit bs = getHorizontalStickOfCellAt (tright , Positions.eBottom , horizontalSticks);
								
									RYStickUnit ls = getVerticalStickOfCellAt (tright , Positions.eLeft , verticalSticks) ;
									RYStickUnit rs = getVerticalStickOfCellAt (cells[x,y] , Positions.eRight , verticalSticks) ;
									RYStickUnit ts = getHorizontalStickOfCellAt (cells[x,y] , Positions.eTop , horizontalSticks) ;

									bool bsp = false ;
									bool lsp = false; 
									bool tsp = false ;
									bool rsp = false ;
									if ( bs != null ) {
										bsp = bs.STRENGTH > 0 ;
									}
									if ( ls != null ) {
										lsp = ls.STRENGTH > 0 ;
									}
									if (ts != null) {
										tsp = ts.STRENGTH > 0 ;
									}
									if ( rs != null) {
										rsp = rs.STRENGTH > 0 ;
									}
									bool r = ( bsp && lsp ) || ( bsp && tsp) || (lsp && rsp ) || ( tsp && rsp ) ;
									bool rAffected = !r ;
									bool bunchIsSeen = false ;
									bool isBunch = false ;
									if ( tleft != null ) {
										isBunch = (tleft.CELL_TYPE == CellTypes.ePumkin || tleft.CELL_TYPE == CellTypes.eChocolateMonster || tleft.CELL_TYPE == CellTypes.ePlant || tleft.CELL_TYPE == CellTypes.eBasket ||  tleft.CELL_TYPE == CellTypes.eJumpingMonster  || ( isABlockerCell ( tleft ) && !isNegalectableCounter ( tleft.CELL_BLOCKER) )) ;
									}
									if ( right != null ) {
										bunchIsSeen = (right.CELL_TYPE == CellTypes.ePumkin || right.CELL_TYPE == CellTypes.eChocolateMonster || right.CELL_TYPE == CellTypes.ePlant || right.CELL_TYPE == CellTypes.eBasket ||  right.CELL_TYPE == CellTypes.eJumpingMonster  || ( isABlockerCell ( right ) && !isNegalectableCounter ( right.CELL_BLOCKER) )) ;
									}

									if (  (rAffected && (!bunchIsSeen || !isBunch ) ) && (!bunchIsSeen || !tsp ) ) {
										recivecell[0] = tright.X;
										recivecell[1] = tright.Y;
										found = true;
									} 
								}
							}
						}
					}
				}
			}
		}
		// Still {-1, -1} unless a branch above filled it.
		return recivecell ;
	}

	/// <summary>
	/// Collects up to eight neighbours: row x+1 (y, y-1, y+1), then row x-1 in the same order, then
	/// (x, y-1) and (x, y+1). For example, (0,0) in a 3x3 grid yields (1,0), (1,1), (0,1). Entries
	/// are whatever the array holds, so they may be null.
	/// </summary>
	public static List<RYCellDetails> getAdjacentCells(RYCellDetails inCell , int rowCount , int colCount , RYCellDetails[,] cells)
	{
		List<RYCellDetails> tmp = new List<RYCellDetails>();

		int x_c = (int) inCell.X ;
		int y_c = (int) inCell.Y ;
		// right steps the first index; up and down step the second index by -1 and +1.
		int right = x_c +1 ;
		int up = y_c - 1 ;
		int down = y_c + 1 ;
		if ( right < rowCount ) {
			tmp.Add(cells[right , y_c]);
			if ( up >= 0) {
				tmp.Add(cells[right , up]);
			}
			if ( down < colCount) {
				tmp.Add(cells[right , down]);
			}
		}
		int left = x_c - 1 ;
		if ( left >= 0 ) {
			tmp.Add(cells[left , y_c]);
			if ( up >= 0) {
				tmp.Add(cells[left , up]);
			}
			if ( down < colCount) {
				tmp.Add(cells[left , down]);
			}
		}
		if (up >= 0 ) {
			tmp.Add(cells[x_c , up]);
		}
		if ( down < colCount) {
			tmp.Add(cells[x_c , down]);
		}
		return tmp ;
	}

	/// <summary>
	/// Same bounds as getAdjacentCells but only the four edge neighbours, in the order (x+1, y),
	/// (x-1, y), (x, y-1), (x, y+1).
	/// </summary>
	public static List<RYCellDetails> getNonDiagonalAdjacentCells(RYCellDetails inCell , int rowCount , int colCount , RYCellDetails[,] cells)
	{
		List<RYCellDetails> tmp = new List<RYCellDetails>();
		
		int x_c = (int) inCell.X ;
		int y_c = (int) inCell.Y ;
		int right = x_c +1 ;
		int up = y_c - 1 ;
		int down = y_c + 1 ;
		if ( right < rowCount ) {
			tmp.Add(cells[right , y_c]);
		}
		int left = x_c - 1 ;
		if ( left >= 0 ) {
			tmp.Add(cells[left , y_c]);
		}
		if (up >= 0 ) {
			tmp.Add(cells[x_c , up]);
		}
		if ( down < colCount) {
			tmp.Add(cells[x_c , down]);
		}
		return tmp ;
	}
}
