/*
 * Declares the game's named constants as enums: chefs, their animations and boxes, recipes and
 * appliances, purchasable items, journal tasks, tutorials, fonts, languages and device classes.
 * Most enums take implicit values counted from 0 by declaration order, so inserting a member
 * shifts every later value. ChefType, ChefSpecialType and RecipeType set their values explicitly,
 * and TutorialType mixes both. Three declare no members at all, so their only value is the default
 * 0, which has no name.
 */
namespace Almevia
{
	/// <summary>
	/// Chef ids run from 201 (eLeo) to 228 with no gaps, and eNone is 0; casting any other int
	/// still yields a ChefType, just an unnamed one, for which Enum.IsDefined returns false.
	/// </summary>
	public enum ChefType
	{
		eNone = 0,
		eLeo = 201,
		eBob = 202,
		eLily = 203,
		ePops = 204,
		eAmy = 205,
		eKhufu = 206,
		eCowBoy = 207,
		eTapDancer = 208,
		eGrandMa = 209,
		eBallet = 210,
		ePirate = 211,
		eViking = 212,
		eJake = 213,
		ePainter = 214,
		eClown = 215,
		eHula = 216,
		eKung_fu_master = 217,
		eMagician = 218,
		eNinja = 219,
		eRockstar = 220,
		eSumowrestler = 221,
		eWitch = 222,
		eMonk = 223,
		eFootballer = 224,
		eThaikon = 225,
		eZombie = 226,
		eChefCookingCrush = 227,
		eChefCookingMadness = 228,
	}

	public enum ChefAnimationStatus
	{
		eIdleAnim,
		eCookingAnim,
		eAttentiveAnim,
		eDanceAnim,
		eBoosterAnim,
		eAttentiveLoop,
		eAttentiveReverse,
		eTutIdle,
		eTutHappy,
		eTutEncourage,
		eDisappoint,
		eExcite,
		eWorried,
		eRowBoosterHoldingBack,
		eRowBoosterFlipingInHand,
	}

	public enum ChefSpecialType
	{
		/// <summary>
		/// The only member is 1, so default(ChefSpecialType), which is 0, is not eSpecial.
		/// </summary>
		eSpecial = 1,
	}

	public enum ChefBoxes
	{
		eCommonChefBox,
		eRareChefBox,
		eExquisiteChefBox,
	}

	public enum ChefBoxParam
	{
		eChefBoxName,
		eChefBoxStarCount,
		eChefBoxReplenishTime,
		eChefBoxIsFree,
		eChefBoxMaxCards,
		eChefBoxProbabilityCards,
	}

	public enum ChefBoxesAnimation
	{
		eBoxIdel,
	}

	public enum SpecialChefPurchaseLocation
	{
		eEarlyUnlock,
		eSubscription,
		eRobinhoodOffer,
	}

	public enum UpgradeType
	{
		/// <summary>
		/// eNone is 0, so a field of this type that was never set reads as eNone.
		/// </summary>
		eNone,
		eMajor,
		eMinor,
	}

	public enum BoosterParam
	{
		eName,
		eDescription,
		eStrengthDisplay,
	}

	/// <summary>
	/// With no members, every value of this type, including its default 0, is unnamed, and ToString
	/// gives its digits.
	/// </summary>
	public enum SkillCardType
	{
	}

	public enum RecipeType
	{
		eSoup = 0,
		eFries1 = 1,
		eFries2 = 2,
		eGrill1 = 3,
		eGrill2 = 4,
		eGrill3 = 5,
		eBBQ = 6,
		eWoodFire = 7,
		eOven = 8,
		eMexican = 9,
		eJuicer = 10,
		ePastry1 = 11,
		ePastry2 = 12,
		eIceCream = 13,
		eSushi = 14,
		eJapanese = 15,
		eChinese = 16,
		eDimSum = 17,
		eMasalaDosa = 18,
		eButterChicken = 19,
		eBiriyani = 20,
		eFriedKadai = 21,
		eJungleReciepe1 = 22,
		eJungleReciepe2 = 23,
		eJungleReciepe3 = 24,
		eCheeseBread_brazil = 25,
		eSnowCake = 26,
		eSnowManCupCake = 27,
		eSnowManSushi = 28,
		eIceCreamSandwich_snow = 29,
		eWafersWithDip_snow = 30,
		eSizzlingBrownie_lawa = 31,
		eGrilledLeafFriedFish_tribal = 32,
		eTribalCookie = 33,
		eTribalSalad = 34,
		eTribalTeepeeCupcakes = 35,
		eThailandRecipe = 36,
		eTurkeyBaklavaBorek = 37,
		eTurkeyManti = 38,
		eTurkeyPedi = 39,
		eRussiaCabbageRolls = 40,
		eRussiaHoneyCake = 41,
		eRussiaRedBeetrootSoup = 42,
		eEnglishBreakfast_ScothEggs = 43,
		eFishAndChips = 44,
		eEshAsarya = 45,
		eFishMachboos = 46,
		eShawarma = 47,
		eHamburger = 48,
		eMeatPie = 49,
		ePavlova = 50,
		eStuffedPepper = 51,
		/// <summary>
		/// eBasket stands apart from the recipe numbering 0 to 51, so counting up from 0 never
		/// reaches it, while Enum.GetValues lists it last.
		/// </summary>
		eBasket = 999,
	}

	public enum RecipeParam
	{
		eRecipeType,
		eRecipeApplianceId,
		eRecipeComplexityLevel,
		eRecipeSkinName,
	}

	public enum RecipeBundleDetails
	{
		eVersion,
		eBundle,
		eLink,
		eSize,
	}

	public enum RecipeAnimationStatus
	{
		eRecipeIdle,
		eRecipeDrop,
		eRecipeFinish,
		eRecipeServed,
	}

	public enum RecipeComplexityLevel
	{
		eSimple,
		eModerate,
		eComplex,
	}

	public enum ApplianceItemType
	{
		eLeftItems,
		eRightItems,
		eAllItems,
	}

	public enum ApplianceParam
	{
		eApplianceBaseId,
		eApplianceTopId,
		eApplianceCenterId,
	}

	public enum VirtualPurchaseItems
	{
		/// <summary>
		/// eNone is 0, the default of any unset field of this type.
		/// </summary>
		eNone,
		eColorBomb,
		eSwapper,
		eSmasher,
		eMagicWand,
		eIncreaseCapacity,
	}

	public enum VirtualItemsParam
	{
		eDescription,
		eUnlockLevel,
	}

	public enum JournalTaskType
	{
		eRustleUpDishes,
		eCollectIngredients,
		eGetCookies,
		eCatchYummies,
		eCollectStars,
		eHatchEggs,
		eCollectIcePops,
		eCleanUpKitchen,
		eTravelNewPlace,
		eStartFantasticKitchen,
		eLearnCookingBasics,
		eCupcakeTower,
		eRemoveSpiders,
		eCollectPumpkins,
		ePackChocolates,
		eRemoveChocolateMonsters,
		eMonsterIntroduction,
		eCollectCrabs,
		eCollectBlueberryJam,
		eCollectPizzaSlices,
		eFillGroceryBaskets,
		eRatControl,
		eRatIntroduction,
		eTomatoPlantIntro,
		eWobblyJellyCollection,
		eDonutsCollection,
		eMagicIngredientsIntro,
		ePotalsIntro,
		eGroceryBagCollection,
		eCollectToaster,
		eCollectPopcorn,
		ePopcornMachineIntro,
		eBreadToasterIntro,
		eJamJarCollection,
		eMussleCollection,
		eUpgradeChefs,
		eDiscoverChefs,
		eCookNewRecipe,
	}

	public enum TutorialParam
	{
		etutLevelNo,
		eTutNexIdParam,
		eTutDescription,
		eTutChefAlignment,
		eTutTextAlignment,
		eTutForceType,
		eTutImage,
		eTutMatchCells,
		eTutMatchOnMove,
		eTutRequireGesture,
		eTutTitle,
		eTutType,
		eRequireChef,
		eChefId,
		mReverseMatch,
	}

	public enum TutorialType
	{
		eGamePlay,
		eSpecialBoosterTutorial,
		eChefEvolvAndUpgradeTutorial,
		eRecipeTutorial,
		eMovesType,
		eInvalidIngredientTutorial,
		eColorBomb,
		eSwapper,
		ePicker,
		eMagicWandTutorial,
		eCollectible,
		eBoosterFall,
		eIngredientTutorial,
		eBoostertTutorial,
		eGoalTutorial,
		/// <summary>
		/// After eGoalTutorial (14, by position) the values jump to 1001 and 1002, so a member
		/// added before OPEN_CHEFBOX would count on from 15 and one added after CLOSE_CHEF_UI_INTRO
		/// would be 1003.
		/// </summary>
		OPEN_CHEFBOX = 1001,
		CLOSE_CHEF_UI_INTRO = 1002,
	}

	/// <summary>
	/// Like SkillCardType, this enum and TutorialPositions name no values.
	/// </summary>
	public enum MandatoryLevel
	{
	}

	public enum TutorialPositions
	{
	}

	public enum TutorialElements
	{
		eTutorialDialogue,
		eTutorialChef,
	}

	public enum TutorialHandAnimElements
	{
		eNone,
		eChefEvolvChangeButton,
		PickerBooster,
		ColorBombBooster,
		eSwapperBooster,
		eMagicWandBooster,
		eJournalButton,
		eChefEvolvChangeBtnTeamSelection,
	}

	public enum TutorialScreenCommand
	{
		eShow,
		eTutorialMessage,
		eChefAnimation,
		eHide,
	}

	public enum FontMatType
	{
		eBlackBorder,
		eTextEffect,
		eTitleMat,
	}

	public enum Languages
	{
		/// <summary>
		/// The values follow declaration order from 0 (eEnglish) to 11 (ePortuguese); inserting or
		/// reordering a member changes the number of every language after it.
		/// </summary>
		eEnglish,
		eJapanese,
		eChinese,
		eThai,
		eKorean,
		eSimplifiedChinese,
		eTurkish,
		eGerman,
		eItalian,
		eSpanish,
		eFrench,
		ePortuguese,
	}

	public enum DeviceCategory
	{
		/// <summary>
		/// The numeric order runs eDeadlyLowEnd 0 &lt; eLowEnd 1 &lt; eHighEnd 2, so comparisons
		/// between categories follow the declaration order.
		/// </summary>
		eDeadlyLowEnd,
		eLowEnd,
		eHighEnd,
	}

	public enum DeviceResolution
	{
		eSmallResolution,
		eHighResolution,
	}
}
