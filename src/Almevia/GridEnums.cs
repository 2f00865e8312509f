/*
 * Defines the grid-side enumerations shared by the board, its blockers, boosters, goals, themes,
 * hints and gameplay states, plus the BoosterType int constants. Most enums number their members
 * implicitly from zero, so a member's integer value is its position in the list and inserting one
 * shifts every later value. A few pin numbers explicitly, and several declare alias names that
 * share a value with an earlier member, so code that stores or compares these as integers depends
 * on those exact numbers.
 */
namespace Almevia
{
	public enum IngredientBlockers
	{
		eNone = 0,
		/// <summary>
		/// Alias of eNone: both names are 0, so a comparison against either matches, and ToString
		/// on 0 may print either name.
		/// </summary>
		eNoBlocker = eNone,
		/// <summary>
		/// Every blocker value is fixed explicitly, from 1 up to 44 with no gaps, so a blocker's
		/// number stays the same even if members are reordered in the source.
		/// </summary>
		ePumpkin = 1,
		eGroceryBag = 2,
		eBlueberry = 3,
		eBread = 4,
		eCharcoal = 5,
		eStationaryChickenEgg = 6,
		eChocolateMonster = 7,
		eJumpingChocolateMonster = 8,
		eCandyBasket = 9,
		eMovingCounterBlocker = 10,
		eNormalCounterBlocker = 11,
		eStagnantCounterBlocker = 12,
		eColorNormalCounterBlocker = 13,
		eColorMovingCounterBlocker = 14,
		eColorStagnantCounterBlocker = 15,
		eCrabCrate = 16,
		eWoodenCrate = 17,
		eDesert = 18,
		eGrinder = 19,
		eColorEater = 20,
		eSelfSameColorEater = 21,
		eFungus = 22,
		eGarabage = 23,
		eGarden = 24,
		eOilSpill = 25,
		ePizza = 26,
		ePopCornMachine = 27,
		ePopCorn = 28,
		eRainbowCake = 29,
		eEssenceBottle = 30,
		ePlant = 31,
		eRedPot = 32,
		ePinkPot = 33,
		eGreenPot = 34,
		eYellowPot = 35,
		eBrownPot = 36,
		eBreakableBlocker = 37,
		eWaterSink4 = 38,
		eBreadToaster = 39,
		eWobblyJelly = 40,
		eJamJarStack = 41,
		eMussels = 42,
		eJamJarQueue = 43,
		eLargeBlockerBottom = 44,
	}

	public enum IngredientsType
	{
		eNone,
		eFruits,
		eMeat,
		eVeggies,
		eMilkProducts,
		eSpices,
		eStar,
		eCandy,
		eBroomStick,
		eHumptyDumpty,
		eGummyBear,
		eFrenchFries,
		eDonut,
		eConeGirl,
		eItem,
		eCandyIngredient,
		eRainbow,
		eNoFruitsNoRandom,
		eBlancingEntity,
		eCookie,
		eFlour,
		eSugar,
	}

	public enum IngredientBoosters
	{
		eNone = 0,
		/// <summary>
		/// Each real booster is a single bit (1, 2, 4 up to 2048), so boosters combine with | and
		/// are tested with &amp;; for example eHorizontalBooster | eVerticalBooster is 3, and 3
		/// &amp; eVerticalBooster is 2, non-zero. The enum has no Flags attribute, so ToString on a
		/// combined value such as 3 prints the number rather than names.
		/// </summary>
		eHorizontalBooster = 1,
		eVerticalBooster = 2,
		eConverterBooster = 4,
		e3MovesBooster = 8,
		eBomberBooster = 16,
		eCrossBlaster = 32,
		eMultipleIngredientConverter = 64,
		ePestBuster = 128,
		eIngredientRotator = 256,
		eExtraMatchBooster = 512,
		eDiagonalBooster = 1024,
		eMagicalHatBooster = 2048,
		/// <summary>
		/// Second naming set that reuses the same bits: riceBooster equals eHorizontalBooster at 1
		/// and StickedColorBooster equals eMagicalHatBooster at 2048, so names from either set
		/// compare equal by value.
		/// </summary>
		noneBooster = eNone,
		riceBooster = 1,
		starBooster = 2,
		yellowCandyIngredent = 4,
		coconutBooster = 8,
		strawberryBooster = 16,
		vanillaBooster = 32,
		mofussBooster = 64,
		berryBooster = 128,
		colorBooster = 256,
		colorPandaBooster = 512,
		colorOctopusBooster = 1024,
		StickedColorBooster = 2048,
	}

	/// <summary>
	/// Booster bit values used where the code compares or masks an int booster index directly.
	/// </summary>
	public static class BoosterType
	{
		public const int eNone = 0;
		/// <summary>
		/// Same bit as eBomberBooster and strawberryBooster, so (mask &amp; 16) != 0 tests an int
		/// booster mask for it.
		/// </summary>
		public const int e16_bomberBooster = 16;
	}

	public enum CellTypes
	{
		eNone,
		eCrate,
		eCrabCrate,
		eBreakableBlocker,
		eBlocker,
		eInvalid,
		eGlaze,
		eChocolateMonster,
		eJar,
		eLargeBlockerBottom,
		eJumpingMonster,
		eJelly,
		eStar,
		ePlant,
		ePumkin,
		eCrab,
		eItem,
		eEmpty,
		eCandies,
		eBasket,
		eNormal,
		eIngredient,
	}

	public enum CellAnimations
	{
		eIdle = 0,
		eChop,
		eBounce,
		ePressed,
		ePain,
		eInActive,
		eEat,
		eHorizontalBoosterAffected,
		eChopLoop,
		ePressedLoop,
		eMonsterActive,
		/// <summary>
		/// Written as 11, the value implicit counting already gives after eMonsterActive at 10;
		/// eGrow, eBoosterAffectedCellBlast and eNone continue at 12, 13 and 14.
		/// </summary>
		eMoving = 11,
		eGrow,
		eBoosterAffectedCellBlast,
		/// <summary>
		/// eNone is 14, not 0, so default(CellAnimations) is eIdle rather than eNone.
		/// </summary>
		eNone,
	}

	public enum BlockerAnimations
	{
		eDrop,
		eSpawn,
		eIdle,
		eDestroy,
	}

	public enum Positions
	{
		eTop,
		eBottom,
		eLeft,
		eRight,
		eBottomLeft,
		eTopRight,
		eTopLeft,
		eBottomRight,
	}

	public enum GoalType
	{
		eRecipe,
		eIngredient,
		/// <summary>
		/// eIngredients and eYummie are aliases of eIngredient at 1, so eBlockers continues at 2,
		/// eCollectible at 3 and eHiddenObject at 4.
		/// </summary>
		eIngredients = eIngredient,
		eYummie = eIngredient,
		eBlockers,
		eCollectible,
		eHiddenObject,
	}

	public enum GridColor
	{
		eNormalBlue,
		eNormalYellow,
		eNormalRed,
		eNormalGreen,
		eNormalPurple,
		eDesertLandBrown,
		eGrassLandGreen,
		eHalloweenOrange,
	}

	public enum GridTheme
	{
		eGrass,
		eDesert,
		eNormal,
	}

	public enum GridStyle
	{
		eThemeBased = 0,
	}

	public enum GridTypeStyle
	{
		NORMAL = 0,
	}

	public enum ThemeType
	{
		eIndoor,
		eOutdoor,
	}

	public enum SideBlockerSkin
	{
		eNo,
	}

	public enum SideBlockers
	{
	}

	public enum CellPortalType
	{
		eNone,
		ePath,
		eEntry,
		eExit,
	}

	public enum CellFallTypes
	{
		eRandomFall,
		eCustomEasyFall,
		eEasyFall,
		eHardFall,
	}

	public enum LargeBlockerSize
	{
		eTwoTwo,
		eTwoThree,
		eThreeTwo,
	}

	public enum HiddenObjectTypes
	{
		eNone,
		eOneTwo,
		eTwoOne,
		eTwoThree,
		eThreeTwo,
		eFourThree,
		eThreeFour,
		eFiveFour,
		eFourFive,
	}

	public enum HiddenObjectVariations
	{
		eCandy,
		eMarshamallow,
	}

	public enum Collectibles
	{
		eNone = 0,
		/// <summary>
		/// Only 0 and 6 carry names; casting any other integer to Collectibles still gives a legal
		/// but unnamed value.
		/// </summary>
		eBlueberryJam = 6,
	}

	public enum IngredientSet
	{
		eFruits,
		eVegetable,
		eMeat,
	}

	public enum BalancinMethods
	{
		eDefault,
		eIngredientBased,
	}

	public enum CutSceneType
	{
		eNone,
		eCutScene_GingiMan,
		eCutSceneLvl_1,
		eCutSceneLvl_2,
		eCutSceneLvl_3,
	}

	public enum ContextGoalType
	{
		eNone,
		eCookingDishes,
		eDefault,
		eCollectYummies,
		eCleanTheKitchen,
		eCupCakeCollection,
		eChickenCollection,
		ePumpkinCollection,
		eChocklateCollection,
		eHiddenCollection,
		eBlueBerryCollection,
		ePizzaCollection,
		eCookies,
		eCollectCrabs,
		eCollectWobblyJellies,
		eCollectDonuts,
		eCollectGroceryBags,
		eCollectBreadSlices,
		eCollectPopcornBoxes,
		eCollectJamJars,
		eCollectMussels,
	}

	public enum HintStatus
	{
		eNoHint,
		eLevelSpecific,
		ePooledHints,
	}

	public enum HintType
	{
		eImageHint,
		eDefault,
		eChefHint,
		ePlainHint,
	}

	public enum HintsParam
	{
		eStartLevel,
		eDescription,
		eHintType,
		eChefId,
	}

	public enum GameBalancingMovesCurve
	{
		eDefault,
	}

	public enum GridGamePlayState
	{
		eSwapperSelected,
		ePlay,
		ePause,
		ePopperSelected,
		eReplacerSelected,
	}

	public enum InGameUIDisplay
	{
		eNone,
		ePicker,
		eColorBomb,
		eSwapper,
		eMagicWand,
	}

	public enum GameScreenCommand
	{
		eNoneAction,
		eAnimateUI,
	}

	public enum GameFailReason
	{
		eNone,
		eHitPoints,
		eNearMissGoal,
		eIngredientGoalFail,
	}

	public enum GameFeatureType
	{
		eInvalid,
		eFungus,
		eIcePops,
		eFrenchFries,
		eConeGirl,
		eDonut,
		eRats,
		eCupcakes,
		eSpiders,
		ePumpkins,
		eChocolateBox,
		eChocolateMonsters,
		eCrab,
		eBlueBerryJam,
		ePizzaBlocker,
		ePortalCells,
		eSpecialEvents,
		eNewWorldUnlock,
		eNewChefUnloack,
	}
}
