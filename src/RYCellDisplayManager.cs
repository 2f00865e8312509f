/*
 * Acts as a scene-wide lookup for the match grid's visuals. It maps gameplay enums such as
 * ingredient types, boosters, blockers, goals, grid colours, rewards and journal tasks to sprites,
 * colours, Spine skeleton assets and the animation-name strings other components play.
 * Inspector-assigned arrays are searched linearly by key. Most skeletons and some sprites are
 * instead loaded from Resources or an asset bundle on first request and cached in private fields.
 * Awake stores the instance in a static field that SharedInstance returns; clearGridSpines drops
 * the grid caches and loadsAssetsSmartly refills them for the current level. Several answers also
 * depend on the special-event, subscription, player and grid-config singletons at the moment of
 * the call.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using DG.Tweening;
using Spine.Unity;


/// <summary>
/// Ry cell display manager.
/// This class handles all resources
/// </summary>
public class RYCellDisplayManager : MonoBehaviour {


	/// <summary>
	/// Filled and empty star sprites exposed as public fields for other components to read
	/// directly; no method here chooses between them.
	/// </summary>
	[Header("Special Event Stars")]

	public Sprite m_starsFill;
	public Sprite m_starsEmpty;

	/// <summary>
	/// Panel sprites for ordinary screens, assigned in the inspector. GetUITitlePanlelSprite,
	/// GetUIBGPanelSprite, GetIAPCellPanelSprite and GetDescriptionPanelSprite return these
	/// whenever no special-event screen is showing and no override is requested.
	/// </summary>
	[Header("UI Panel Sprites Normal")]
	[SerializeField]
	private Sprite m_titleSpriteNormal;

	[SerializeField]
	private Sprite m_BGSpriteNormal;

	[SerializeField]
	private Sprite m_iapCellPanel;

	[SerializeField]
	private Sprite m_DescriptionPanel;

	/// <summary>
	/// These three fields are private and carry no SerializeField, so Unity never fills them from
	/// the inspector. The title, background and IAP panel getters load them from Resources the
	/// first time a special-event sprite is needed. UnloadSpecialEventAssets sets them back to
	/// null, so the next request loads them again.
	/// </summary>
	[Header("UI Panel Sprites SpecialEvent")]
	Sprite m_titleSpriteSpecialEvent;
	Sprite m_BGSpriteSpecialEvent;
	Sprite m_iapCellPanelSpecialEvent;

	/// <summary>
	/// Unlike the other three special-event panel sprites, this one is serialized and never loaded
	/// lazily. It must be set in the inspector for event screens to show a description panel.
	/// </summary>
	[SerializeField]
	private Sprite m_DescriptionPanelSpecialEvent;



	/// <summary>
	/// Lookup rows from ingredient type to a base sprite. GetBaseForIngredient searches them and
	/// returns null when no row matches.
	/// </summary>
	[SerializeField]
	private ChefPlatform[] mPlatforms;
	[SerializeField]
	private RYFireBlast mBlastTrail;
	/// <summary>
	/// getGridBackgroundSprite indexes this array directly with slots 0 to 3. It therefore needs at
	/// least four entries to cover every grid colour that method maps.
	/// </summary>
	[ SerializeField]
    [Header("Normal Grid Background Sprites")]   
    private Sprite[] mGridBackgroundSprites;

    /// <summary>
    /// Returned by getGridBackgroundSprite instead of the indexed sprites when a special-event
    /// screen with event type 1 is active.
    /// </summary>
    [Header("Special Event Grid Background Sprite")]   
    [SerializeField]
    private Sprite mSpecialEventGridBackgroundSprite;


	/// <summary>
	/// getSplashesSprite picks one entry uniformly at random on each call, so the array must hold
	/// at least one sprite.
	/// </summary>
	[SerializeField]
    [Header("New Splashes sprites")]
    private Sprite[] mSplashesNewTypes;

    /// <summary>
    /// Sprites for the item-like ingredient types. getGoalSprites searches them when an ingredient
    /// goal names one of the five types in mItemsTypes.
    /// </summary>
    [Header("New item Sprites")]
    [SerializeField]
    private ItemsInfo[] mItemsInfo;

    /// <summary>
    /// Rows searched by getBlockerParticlematerial. The first row whose blocker matches supplies
    /// the particle material.
    /// </summary>
    [SerializeField]
    [Header("New blocker Particles")]
	private BlockerParticleInfo[] mBlockerParticle;

	/// <summary>
	/// Rows searched by getStainDropmaterial, keyed by ingredient type. It returns null when the
	/// type is absent.
	/// </summary>
	[Header("Stain Info Particles")]
	[SerializeField]
	private StainDropInfo[] mStainInfoList;

	/// <summary>
	/// Rows searched by getSideBlockerMaterial, keyed by side-blocker skin.
	/// </summary>
	[Header("Side blocker Particles")]
	[SerializeField]
	private SideBlockerParticleInfo[] mSideBlockerParticle;

    /// <summary>
    /// getMaskingShader and getNormalShader return these two shaders unchanged. They must be
    /// assigned in the inspector.
    /// </summary>
    [Header("Masking Skeleton Shader")]
    [SerializeField]
	private Shader m_maskingShader;

	[SerializeField]
    [Header("Normal Skeleton Shader")]
    private Shader m_normalShader;
    
    /// <summary>
    /// getBoosterSkeletonDataFromResource also uses this serialized list as its runtime cache and
    /// appends every booster skeleton it loads. clearGridSpines sets it to null, so the next
    /// booster request starts a new list.
    /// </summary>
    [Header("Booster Skeleton data")]
    [SerializeField]
    private List<BoosterSkeletonData> mBoosterSkeletonData;

    /// <summary>
    /// Holds the six particle systems that GetParticles selects from by the Particles enum.
    /// </summary>
    [Header("Particle System References")]
    [SerializeField]
	private ParticleEffect mParticleSystems;

	/// <summary>
	/// Each row pairs a collectible id with a light and a dark sprite. getSpriteForCollectible
	/// chooses the variant from the current level's grid colour.
	/// </summary>
	[SerializeField]
	public CollectibleContents[]	Collectibles;

	/// <summary>
	/// Rows searched by getHiddenObjectSprite(HiddenObjectVariations). Entry 0 is the fallback, so
	/// the array must not be empty.
	/// </summary>
	[SerializeField]
	public HiddenObjectDetail[] mHiddenObjectsSprites;

	[SerializeField]
	public IngredientSetDetails[] mIngredientSetDetails;


	/// <summary>
	/// Rows keyed by chef type. GetHintImage compares each key's integer value with the requested
	/// chef id.
	/// </summary>
	[SerializeField]
	private ChefsHints[]			mHintsImages;

	/// <summary>
	/// Static instance written by Awake and returned by SharedInstance. It holds whichever manager
	/// woke last.
	/// </summary>
	private static RYCellDisplayManager m_manger;


	/// <summary>
	/// Holds the gold and star AnimationCurves that valueOnRewardCurve samples.
	/// </summary>
	[SerializeField]
	private RewardCreditData rewardCredit;

	#region m_RecipeChocolieSprite
	/// <summary>
	/// Default goal icon. getGoalSprites starts from it, so recipe goals and every unresolved goal
	/// lookup show this sprite.
	/// </summary>
	[Header (" Recipe Goal Sprite ")]
	[SerializeField]
	private Sprite m_RecipeSprite;
	#endregion


	#region m_IngredientChocolieSprite
	/// <summary>
	/// Per-ingredient-set goal sprite arrays, indexed by subType - 1 in getGoalSprites. The first
	/// row is the fallback when a set is missing.
	/// </summary>
	[SerializeField]
	[Header (" Ingredient Goal Sprite ")]
	private IngredientGoalSprites[] m_IngredientGoalSpritesDetails;
	#endregion

	#region IngredientPieces
	/// <summary>
	/// Per-ingredient-set material arrays, used by getIngredientPiecesSprites with the same 1-based
	/// subType convention as the goal sprites.
	/// </summary>
	[Header (" Ingredient pieces  Sprite ")]
	[SerializeField]
	private IngredientGoalMaterials[] m_IngredientPiecesSpritesDetails;
	#endregion


	#region m_blockerChocolieSprite
	/// <summary>
	/// Rows keyed by blocker type. getGoalSprites scans them all for blocker goals, and the last
	/// matching row wins.
	/// </summary>
	[Header (" Blocker Goal Sprite ")]
	[SerializeField]
	private BlockerGoalSprites[] m_blockerGoalSprites;
	#endregion

	#region ingame sprite
	/// <summary>
	/// Rows keyed by virtual purchase item. getSpriteForVirtualItem falls back to entry 0, so at
	/// least one row is required.
	/// </summary>
	[Header (" In Game Booster Images")]
	[SerializeField]
	private VirtualItemDetail[]     m_virtualItemDetails;

	/// <summary>
	/// One row per ingredient set, each holding booster sprite arrays. getBoosterDetailSprites
	/// falls back to row 0 and always uses row 0 for the 3-moves booster.
	/// </summary>
	[SerializeField]
	private BoosterDetailNew[] 		m_boosterDetailsNew;

	/// <summary>
	/// Rows keyed by reward type for getSpriteForReward. An unknown reward returns null.
	/// </summary>
	[SerializeField]
	private RewardDetails[]			mRewards;

    /// <summary>
    /// Public sprite pairs for the sound and music toggles, read directly by other components. Per
    /// the header, entry 0 is the on state and entry 1 the off state.
    /// </summary>
    [Header("Sound Sprite 1.On 2.Off")]
    public Sprite[] m_soundSprite;
    public Sprite[] m_musicSprite;

	#region IAPSucessExtraCount 
	/// <summary>
	/// The two sprites GetIAPSucessExtraCountSprites chooses between.
	/// </summary>
	[Header("IAP Sucess Extra Count Sprite")]
	public Sprite m_IAPSucessExtraGoldSprite;
	public Sprite m_IAPSucessExtraStarSprite;
	#endregion

    /// <summary>
    /// Gets the I ap sucess extra count sprites.
    /// </summary>
    /// <returns>The I ap sucess extra count sprites.</returns>
    public Sprite GetIAPSucessExtraCountSprites(bool isGold)
    {
		// isGold selects the gold sprite; false always selects the star sprite.
		Sprite temp;
		if (isGold)
        {
			temp = m_IAPSucessExtraGoldSprite;
        }
        else
        {
			temp = m_IAPSucessExtraStarSprite;
        }
        return temp;
    }


    #endregion

    #region Spin Rewards
    /// <summary>
    /// Rows keyed by spin reward for getSpriteForSpinReward. A reward without a row yields null.
    /// </summary>
    [Header("Spin Reward Sprites")]
    [SerializeField]
    private SpinRewardDetails[]		mSpinRewards;
    #endregion

	#region Subscription details

	/// <summary>
	/// Indexed 0, 1 and 2 by GetSubscriptionItemSprite for the small, normal and large pack types,
	/// so three entries are needed.
	/// </summary>
	[Header("Subscription ICON Sprites")]
	[SerializeField]
	private Sprite[] mSubscriptionIcons;





	#endregion



	#region AllChefsData
	/// <summary>
	/// Chef sprite table loaded from Resources on the first getCharacterSprite call. It stays
	/// loaded until UnloadCharacterSprite unloads it and clears this field.
	/// </summary>
	private RYAllChefsSpriteScriptableObject m_allChefsSprite;
	#endregion


	#region chef Items
	/// <summary>
	/// Returned by getGoalSprites for ingredient goals whose subtype is eItem.
	/// </summary>
	[Header("Item Sprites OS specific")]
    [SerializeField]
    private Sprite			m_AndroidChefSprite;

	[SerializeField]
    private Sprite			m_GingyChefSprite;
    #endregion


    #region hatStar
    /// <summary>
    /// getIngredientBoosterPiecesSprites returns this one sprite whatever arguments it receives.
    /// </summary>
    [Header("hatStar Sprite")]
	[SerializeField]
	private Sprite			m_hatStars;
    #endregion

    #region M_RAYEFFECT
    /// <summary>
    /// Prefab that getRayEffect clones on every call.
    /// </summary>
    [SerializeField]
	private RYRayEffect m_RayEffect;
	#endregion

	#region UI BOX Sprite Box
	// Box Spine asset
	[SerializeField]
	private SkeletonDataAsset m_BoxSpineAsset;


	//Social features Skeleton
	[SerializeField]
	private SkeletonDataAsset m_uiSocialGiftSpineAsset;

	[SerializeField]
	private SkeletonDataAsset m_uiSocialLoginSpineAsset;

	// Special Offer Spine Skeleton
	[SerializeField]
	private SkeletonDataAsset m_uiSpecialOfferBOBSpineAsset;
	[SerializeField]
	private SkeletonDataAsset m_uiSpecialOfferMelonSpineAsset;

	[SerializeField]
	private SkeletonDataAsset m_UIBobSpineAsset;
	#endregion


	/// <summary>
	/// Skeleton returned for eStar ingredients by getSkeletonDataForCellFromResource. It is neither
	/// loaded lazily nor cleared by clearGridSpines.
	/// </summary>
	[SerializeField]
	private SkeletonDataAsset mStarSpine;

	/// <summary>
	/// Serialized, but getHiddenObjectSprite also fills it from Resources when it is null.
	/// clearGridSpines nulls it, so the next use reloads it from Resources.
	/// </summary>
	[SerializeField]
    private Sprite mMarshamallowSpite;
    [SerializeField]
    private Sprite mCandySpite;


	/// <summary>
	/// Public per-ingredient arrays indexed by type value minus one. The two getters fall back to
	/// entry 0 when the index is out of range.
	/// </summary>
	public Sprite[] mHorizontalBoosterIndiviualSprite;
	public Sprite[] mDiagonalBoosterIndiviualSprite;


	#region skeleton resource loading
	/// <summary>
	/// Cache of main and flying skeleton pairs, one row per ingredient set, filled by
	/// getSkeletonDataForCellFromResource and dropped by clearGridSpines.
	/// </summary>
	private List<IngredientSetResourceLoad> m_IngredientSetResourceLoad;
	/// <summary>
	/// Cache of blocker skeletons, one row per blocker loaded from Resources or a bundle.
	/// getBlockerSkeletonDataFromResource fills it and clearGridSpines drops it.
	/// </summary>
	private List<BlockerContents> m_BlockersResourceLoad;
	private SkeletonDataAsset m_BoosterSkeletonResourceLoad;
	/// <summary>
	/// Each of these single-asset caches is filled on first use by its matching FromResource
	/// getter. clearGridSpines resets each to null.
	/// </summary>
	private SkeletonDataAsset m_TrackSkeletonResourceLoad;
	private SkeletonDataAsset m_BroomStickSkeletonResourceLoad;
	private SkeletonDataAsset m_IceSkeletonResourceLoad;
	private SkeletonDataAsset m_CandiesSkeletonResourceLoad;
	private SkeletonDataAsset mItemSpineResourceLoad;
	private SkeletonDataAsset mStickSpineResourceLoad;
	private SkeletonDataAsset mNapkinSpineResourceLoad;
	private SkeletonDataAsset mPortalSpineResourceLoad;

    /// <summary>
    /// One cache per item-like ingredient type, filled by getNewItemsSpineFromResourceLoad.
    /// </summary>
    private SkeletonDataAsset mHumpyDumpySpineResourceLoad;
    private SkeletonDataAsset mGummyBearSpineResourceLoad;
    private SkeletonDataAsset mFrenchFriesSpineResourceLoad;
    private SkeletonDataAsset mDoNutSpineResourceLoad;
    private SkeletonDataAsset mConeGirlSpineResourceLoad;




    #endregion

    #region SpawningIndicator
    /// <summary>
    /// Rows keyed by blocker type. GetSpawnIndicatorSprite returns the first match or null.
    /// </summary>
    [Header(" Spawn Indicator Holde sprite ")]
	[SerializeField]
	private BlockerGoalSprites[] m_blockerSpawnIndicatorSprites;
	#endregion

	#region IngredientsBottle
	/// <summary>
	/// RYIngredientBottle component of the bottle prefab, loaded once. GetIngredientBottle clones
	/// it on every call.
	/// </summary>
	private RYIngredientBottle mIngredientBottle;
	#endregion

	#region AssetBundle mechanics

	/// <summary>
	/// Skin names indexed by the cell's CELL_INDEX value. getSkinName returns "default" for any
	/// index outside these six entries.
	/// </summary>
	private string[] m_IngridientSkinNames 			= new string [] { "default", 
                                                                      "red_sb",
                                                                      "pink_mt",
                                                                      "green_bc",
                                                                      "yellow_cz",
                                                                      "brown_cl"
                                                                    };

	/// <summary>
	/// Animation-name prefixes indexed by the integer value of IngredientsType; there are 17
	/// entries, for indices 0 to 16. Index 0 is empty, and most builders treat an empty prefix as
	/// "no animation" and return an empty string. Several indices share "item_".
	/// </summary>
	public readonly string[] m_IngridientTypeName = new string[]   { string.Empty, 
																	"red_","pink_","green_","yellow_","brown_",
                                                                     "star_", "item_", "broom_","item_","item_","item_",
                                                                     "item_", "item_","item_","item_","rainbow_"
                                                                   };

    /// <summary>
    /// The five item-like ingredient types. getSkeletonDataForCellFromResource uses them to route
    /// to per-item skeletons rather than ingredient-set skeletons.
    /// </summary>
    private List<IngredientsType> mItemsTypes = new List<IngredientsType>() { IngredientsType.eHumptyDumpty, IngredientsType.eGummyBear,
                                                                              IngredientsType.eFrenchFries,
                                                                              IngredientsType.eDonut, IngredientsType.eConeGirl
                                                                            };

    #endregion

	#region Methods 
	/// <summary>
	/// Chooses the icon for the player's current subscription pack. The result starts as icon 0, so
	/// any unlisted pack type, or any exception raised while reading the current subscription,
	/// leaves icon 0.
	/// </summary>
	public Sprite GetSubscriptionItemSprite()
    {
		Sprite temp = mSubscriptionIcons[0];
		try
        {
			// Small, normal and large packs map to icon slots 0, 1 and 2.
			switch (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE)
            {
				case SubscriptionPackType.eSmallPack:
					temp = mSubscriptionIcons[0];
					break;

				case SubscriptionPackType.eNormalPack:
					temp = mSubscriptionIcons[1];
					break;

				case SubscriptionPackType.eLagePack:
					temp = mSubscriptionIcons[2];
					break;
            }
        }
        catch 
        {

        }
		return temp;
    }


	/// <summary>
	/// Mirrors GetSubscriptionItemSprite but yields a tint. The small pack is (100, 255, 47) over
	/// 255, about (0.39, 1.0, 0.18); the normal pack is (21, 148, 255) over 255; the large pack is
	/// pure red. Any other pack, or an exception, gives white.
	/// </summary>
	public Color GetSubscriptionIconColor()
	{
		Color temp = Color.white;
		try
		{
			switch (RYSubscriptionManager.SharedInstance().CURRENT_SBCPTN_INFO.PACK_TYPE)
			{
				case SubscriptionPackType.eSmallPack:
					temp = new Color(100f / 255f, 255f / 255f, 47f / 255f, 1f);
					break;

				case SubscriptionPackType.eNormalPack:
					temp = new Color(21f / 255f, 148f / 255f, 255f / 255f, 1f);
					break;

				case SubscriptionPackType.eLagePack:
					temp = new Color(1f, 0f, 0f, 1f);
					break;
			}
		}
		catch
		{

		}
		return temp;
	}




    /// <summary>
    /// Gets the spine spin reward Sprite
	/// </summary>
	/// <returns>spine of the reward.</returns>
	/// <param name="inSpinItem">In reward instance.</param>
	public Sprite getSpriteForSpinReward (SpinRewards inSpinItem) {
        Sprite sprite = null;
        // Linear scan that stops at the first row whose item equals inSpinItem. It returns null
        // when none does.
        for (int i = 0; i < mSpinRewards.Length; i++)
        {
            if (mSpinRewards[i].m_item == inSpinItem)
            {
                sprite = mSpinRewards[i].m_itemSprite;
                break;
            }
        }
        return sprite;
	}

	public Sprite getSpriteForVirtualItem(VirtualPurchaseItems item)
    {
		// Starts from the first row's sprite, so an unknown item still gets a sprite, and an empty
		// array fails here before the loop runs.
		Sprite temp = m_virtualItemDetails[0].m_itemSprite;
        for (int i = 0; i < m_virtualItemDetails.Length; i++)
        {
            if (m_virtualItemDetails[i].m_item == item)
            {
                temp = m_virtualItemDetails[i].m_itemSprite;
                break;
            }
        }
        return temp;
    }

	public Sprite getBoosterSprite(IngredientBoosters boost, IngredientsType type, IngredientSet inSet)
	{
		Sprite temp = null;
		 // The detail array comes from the row for inSet, or from row 0 for the 3-moves booster or
		 // an unknown set.
		 BoosterDetail[] allDetail = getBoosterDetailSprites(boost, type, inSet);
		for (int i = 0; i < allDetail.Length; i++)
		{
			if (allDetail[i].m_boosterType == boost)
			{
				// m_boosterImage is indexed by the ingredient type value minus one, so a type with
				// value 1 reads slot 0. Only the first detail whose booster type equals boost is
				// used, and null is returned when none matches.
				temp = allDetail[i].m_boosterImage[(int)type - 1];
				break;
			}
		}

		return temp;
	}

    /// <summary>
    /// Gets the hint image.
    /// </summary>
    /// <returns>The hint image.</returns>
    /// <param name="inChefId">In chef identifier.</param>
    public Sprite GetHintImage(int inChefId)
    {
		Sprite temp = null;
		// Compares each row's chef type, cast to int, with inChefId; the first match wins. Null
		// means no hint image for that chef.
		for (int i = 0; i < mHintsImages.Length; i++)
		{
			if ((int)mHintsImages[i].mChefType == inChefId)
			{
				temp = mHintsImages[i].mSprite;
				break;
			}
		}
		return temp;
    }


    public Sprite getHiddenObjectSprite(HiddenObjectVariations vari)
	{
		// Entry 0 is the fallback, so an unknown variation returns the first sprite rather than
		// null.
		Sprite temp = mHiddenObjectsSprites[0].m_sprite;
		for (int i = 0; i < mHiddenObjectsSprites.Length; i++)
		{
			if (mHiddenObjectsSprites[i].mId == vari)
			{
				temp = mHiddenObjectsSprites[i].m_sprite;
				break;
			}
		}

		return temp;
	}

    /// <summary>
    /// Gets the journal task sprite from resource.
    /// </summary>
    /// <returns>The journal task sprite from resource.</returns>
    /// <param name="inTaskType">In task type.</param>
    public string getJournalTaskSpriteinGeneralPath(JournalTaskType inTaskType)
    {
        // Maps a journal task to the base file name of its image in the journal asset bundle,
        // without extension. Both callers append ".png".
        string temp = string.Empty;
        switch (inTaskType)
        {
            case JournalTaskType.eRustleUpDishes:
                temp = "rustle_up_dishes";
                break;
            case JournalTaskType.eCollectIngredients:
                temp = "chop_ingredients";
                break;
            case JournalTaskType.eGetCookies:
                temp = "wra_cookies";
                break;
            case JournalTaskType.eCatchYummies:
                temp = "catch_yummies";
                break;
            case JournalTaskType.eCollectStars:
                temp = "decorate_cake _stars";
                break;
            case JournalTaskType.eHatchEggs:
                temp = "hatch_eggs_poultry";
                break;
            case JournalTaskType.eCollectIcePops:
                temp = "popsicle_truck";
                break;
            case JournalTaskType.eCleanUpKitchen:
                temp = "clean_up_kitchen";
                break;
            case JournalTaskType.eTravelNewPlace:
                temp = "unlock_world";
                break;
            case JournalTaskType.eStartFantasticKitchen:
                temp = "fantastic_kitchen_opening";
                break;
            case JournalTaskType.eLearnCookingBasics:
                temp = "Start_basics";
                break;

            case JournalTaskType.eCupcakeTower:
                temp = "Complete_Cupcake_Tower";
                break;

            case JournalTaskType.eRemoveSpiders:
                temp = "Cobweb_clearance";
                break;
			case JournalTaskType.eCollectPumpkins:
                temp = "CollectPumpkins";
                break;
			case JournalTaskType.ePackChocolates:
				temp = "Pack_Chocolates";
            	break;
			// Two task types can share one image; the introduction and removal tasks here both use
			// the same file.
			case JournalTaskType.eRemoveChocolateMonsters:
			case JournalTaskType.eMonsterIntroduction:
				temp = "Remove_Chocolate_Monster";
				break;
			case JournalTaskType.eCollectCrabs:
				temp = "Collect_Crabs";
				break;
			case JournalTaskType.eCollectBlueberryJam:
				temp = "Collect_Blueberry_Jam";
				break;
			case JournalTaskType.eCollectPizzaSlices:
				temp = "Colect_Pizza_Slices";      
				break;
			case JournalTaskType.eFillGroceryBaskets:
				temp = "Fill_Grocery_Baskets";
				break;

			case JournalTaskType.eRatControl:
			case JournalTaskType.eRatIntroduction:
				temp = "Rat_Control_Rescue";
				break;
			case JournalTaskType.eTomatoPlantIntro:
				temp = "Tomato_Plant_Intro";
				break;
			case JournalTaskType.eWobblyJellyCollection:
				temp = "Wobbly_Jelly_Collection";
				break;
			case JournalTaskType.eDonutsCollection:
				temp = "Donuts_Collection";
				break;

			case JournalTaskType.eMagicIngredientsIntro:
				temp = "Magic_Ingredients_Intro";
				break;
			case JournalTaskType.ePotalsIntro:
				temp = "Portal_Cells";
				break;
			case JournalTaskType.eGroceryBagCollection:
				temp = "Grocery_Bag_Collection";
				break;
			case JournalTaskType.eCollectToaster:
				temp = "Collect_Bread";
				break;
			case JournalTaskType.eCollectPopcorn:
				temp = "Collect_Popcorn_Boxes";
				break;
			case JournalTaskType.ePopcornMachineIntro:
				temp = "Popcorn_Machine";
				break;

			case JournalTaskType.eBreadToasterIntro:
				temp = "Bread_Toaster";
				break;
			case JournalTaskType.eJamJarCollection:
				temp = "Jam_Jar"; 
				break;
			case JournalTaskType.eMussleCollection:
				temp = "Mussle";
				break;
			// Any task type not listed, including new ones, falls back to the Start_basics image.
			default:
                temp = "Start_basics";
                break;
        }
        return temp;
    }
    /// <summary>
    /// Gets the journal task sprite from resource.
    /// </summary>
    /// <returns>The journal task sprite from resource.</returns>
    /// <param name="inTaskType">In task type.</param>
    public Sprite getJournalTaskSpriteinGeneral(JournalTaskType inTaskType)
    {
        Sprite temp = null;

        // The base name from getJournalTaskSpriteinGeneralPath plus ".png" is the key looked up in
        // the journal asset bundle.
        string spriteName = getJournalTaskSpriteinGeneralPath(inTaskType) + ".png";
        var asset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle, spriteName);
        var texture = asset as Texture2D;
        // The bundle result is used only if it is a Texture2D; a missing or differently typed
        // asset leaves the result null.
        if (texture != null)
        {
            // Wraps the whole texture in a new Sprite with pivot (0, 0), the bottom-left corner,
            // at the default 100 pixels per unit. A new Sprite object is created on every call, so
            // callers should not assume they receive a shared instance.
            temp = Sprite.Create(asset as Texture2D, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
        }

        return temp;
    }

    /// <summary>
    /// Gets the journal chef Discover sprite from resource.
    /// </summary>
    /// <returns>The chef discover sprite from resource.</returns>
    /// <param name="inChefType">In chef type.</param>
    public string GetChefDiscoverSpritePath(Almevia.ChefType inChefType)
    {
        // Maps a chef to the base file name of its discovery image in the journal bundle. Chefs
        // not listed fall back to the Start_basics image, the same default the task images use.
        string temp = string.Empty;
        switch (inChefType)
        {
            case Almevia.ChefType.eBob:
                temp = "discover_chef_bob";
                break;
            case Almevia.ChefType.eLeo:
                temp = "discover_chef_leo";
                break;
            case Almevia.ChefType.eGrandMa:
                temp = "discover_chef_granny";
                break;
            case Almevia.ChefType.eJake:
                temp = "discover_chef_joe";
                break;
            case Almevia.ChefType.eBallet:
                temp = "discover_chef_bella";
                break;
            case Almevia.ChefType.ePirate:
                temp = "discover_chef_pirate";
                break;
            case Almevia.ChefType.ePainter:
                temp = "discover_chef_painter";
                break;
            case Almevia.ChefType.eAmy:
                temp = "discover_chef_amy";
                break;
            case Almevia.ChefType.eViking:
                temp = "discover_chef_viking";
                break;
            case Almevia.ChefType.eLily:
                temp = "discover_chef_lily";
                break;
            case Almevia.ChefType.eKhufu:
                temp = "discover_chef_kufu";
                break;
			case Almevia.ChefType.eNinja:
				temp = "Afro_NinjaChef";
				break;
			case Almevia.ChefType.eClown:
				temp = "Clown_Chef";
				break;
			case Almevia.ChefType.eRockstar:
				temp = "EltonChops_RockstarChef";
				break;
			case Almevia.ChefType.eMagician:
				temp = "Harry_MagicianChef";
				break;
			case Almevia.ChefType.eTapDancer:
				temp = "Juan_TapdancerChef";
				break;
			case Almevia.ChefType.eHula:
				temp = "Luana_Hula DancerChef";
				break;
			case Almevia.ChefType.eWitch:
				temp = "Melinda_WitchChef";
				break;
			case Almevia.ChefType.eCowBoy:
				temp = "Travis_CowboyChef";
				break;
			case Almevia.ChefType.eMonk:
				temp = "Zoho_MonkChef";
				break;
			case Almevia.ChefType.eSumowrestler:
				temp = "Eto_SumoChef";
				break;
			case Almevia.ChefType.eKung_fu_master:
				temp = "Kungfu_chef";
				break;
			case Almevia.ChefType.eFootballer:
				temp = "Footballer";
				break;
			case Almevia.ChefType.eThaikon:
				temp = "Thaikon";
				break;
			case Almevia.ChefType.eZombie:
				temp = "zombie";
				break;
			default:
                temp = "Start_basics";
                break;
        }
        return temp;
    }
    /// <summary>
    /// Same load pattern as getJournalTaskSpriteinGeneral: build "&lt;name&gt;.png", fetch it from
    /// the journal bundle, and wrap a Texture2D in a new bottom-left-pivot Sprite, or return null.
    /// </summary>
    public Sprite getChefDiscoverSprite(Almevia.ChefType inChefType)
    {
		Sprite temp = null;

		string spriteName = GetChefDiscoverSpritePath(inChefType)+".png";
		var asset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle, spriteName);
		var texture = asset as Texture2D;
		if (texture != null)
		{
			temp = Sprite.Create(asset as Texture2D, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
		}

        return temp;
    }

    /// <summary>
    /// Gets the journal chef upgrade sprite path from resource.
    /// </summary>
    /// <returns>The chef upgrade sprite from resource.</returns>
    /// <param name="inChefType">In chef type.</param>
    public string getChefUpgradeSpritePath(Almevia.ChefType inChefType)
    {
        // Only two chefs have their own upgrade images; every other chef gets the Start_basics
        // image.
        string temp = string.Empty;
        switch (inChefType)
        {
            case Almevia.ChefType.eBob:
                temp = "upgrade_chefs_bob";
                break;
            case Almevia.ChefType.eLeo:
                temp = "upgrade_chefs_leo";
                break;
            default:
                temp = "Start_basics";
                break;
        }
        return temp;
    }

    /// <summary>
    /// Gets the journal chef upgrade sprite from resource.
    /// </summary>
    /// <returns>The chef upgrade sprite from resource.</returns>
    /// <param name="inChefType">In chef type.</param>
    public Sprite getChefUpgradeSprite(Almevia.ChefType inChefType)
    {
		Sprite temp = null;

		// Uses the same bundle lookup and Sprite.Create wrapping as the other journal images,
		// returning null when the asset is not a texture.
		string spriteName = getChefUpgradeSpritePath(inChefType) + ".png";
		var asset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle, spriteName);
		var texture = asset as Texture2D;
		if (texture != null)
		{
			temp = Sprite.Create(asset as Texture2D, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
		}

		return temp;
    }


    /// <summary>
    /// Gets the world unlock sprite.
    /// </summary>
    /// <returns>The world unlock sprite.</returns>
    /// <param name="inWorldUnlockLevel">In world unlock level.</param>
    public Sprite getWorldUnlockSprite(int inWorldUnlockLevel)
    {
		Sprite temp = null;

		// The file name is resolved through the city display order in getWorldUnlockSpritePath, so
		// the image depends on configuration, not only on the level number.
		string spriteName = getWorldUnlockSpritePath(inWorldUnlockLevel) + ".png";
		var asset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle, spriteName);
		var texture = asset as Texture2D;
		if (texture != null)
		{
			temp = Sprite.Create(asset as Texture2D, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
		}

		return temp;
    }

    /// <summary>
    /// Gets the world unlock sprite path.
    /// </summary>
    /// <returns>The world unlock sprite path.</returns>
    /// <param name="inWorldUnlockLevel">In world unlock level.</param>
    public string getWorldUnlockSpritePath(int inWorldUnlockLevel)
    {
        // Turns an unlock level into a city image name in two steps. The level's position in the
        // fixed list of unlock levels indexes the configured city display order, and the resulting
        // city id picks the name.
        string temp = string.Empty;
        List<int> citiesOrder = RYConfigManager.SharedInstance().getCitiesDisplayOrder();
        // Unlock levels run from 1 in steps of 20 up to 441, 23 entries. Only an exact match
        // counts.
        List<int> levelIndexes =new List<int>(){1,
                                                21,
                                                41,
                                                61,
                                                81,
                                                101,
                                                121,
                                                141,
                                                161,
                                                181,
                                                201,
                                                221,
                                                241,
                                                261,
                                                281,
                                                301,
                                                321,
                                                341,
                                                361,
												381,
												401,
												421,
												441
                                                };
        // IndexOf returns -1 for a level that is not an unlock level, which leaves cityId at -1
        // and selects the default name. Example: level 61 is at position 3, so citiesOrder[3] is
        // the city id; if that id is 5, the name is "China_Asian_Delight". Level 62 gives -1.
        int levelIndex = levelIndexes.IndexOf(inWorldUnlockLevel);
        int cityId = -1;
        if (levelIndex >= 0 && levelIndex < levelIndexes.Count)
        {
            // citiesOrder must have an entry for every position that can match; it comes from
            // RYConfigManager.
            cityId = citiesOrder[levelIndex];
        }

        switch (cityId)
        {
            case 1:
                temp = "Egypt_Mysterious_Pyramids";
                break;
            case 2:
                temp = "European_Countryside_Charming_Countryside";
                break;
            case 3:
                temp = "Barcelona_Enchanting_World";
                break;
            case 4:
                temp = "Mexico_Mexican_Fiesta";
                break;
            case 5:
                temp = "China_Asian_Delight";
                break;
            case 6:
                temp = "Hawaii_Tropical_Paradise";
                break;
            case 7:
                temp = "Carnival_Magical_Carnival";
                break;
            case 8:
                temp = "Japan_Land_of_the_Rising_Sun";
                break;
            case 9:
                temp = "Brazil_Country_of_Football";
                break;
            case 10:
                temp = "India_Incredible_Flavours";
                break;
            case 11:
                temp = "Snowy_map";
                break;
            case 12:
                temp = "Thailand_map";
                break;
            case 13:
                temp = "Jungle_map";
                break;
            case 14:
                temp = "Tribal_map";
                break;
            case 15:
                temp = "lava";
                break;
            case 16:
                temp = "Turky";
                break;
            case 17:
                temp = "modern_japan";
                break;
            case 18:
                temp = "Russia";
                break;
            case 19:
                temp = "londen";
                break;
            case 20:
                temp = "Dubai";
                break;
            case 21:
                temp = "Australia";
                break;
            case 22:
                temp = "Peru";
                break;
            // City ids outside 1 to 22, including the -1 for a non-unlock level, use the Barcelona
            // image name.
            default:
                temp =  "Barcelona_Enchanting_World";
                break;
        }
        return temp;
    }

    /// <summary>
    /// Gets the cook new recipe sprite path.
    /// </summary>
    /// <returns>The cook new recipe sprite path.</returns>
    /// <param name="inRecipeId">In recipe identifier.</param>
    public string GetCookNewRecipeSpritePath(List<int> inRecipeId)
    {
        // Returns the image name for the first recipe id in the list that any of the three
        // switches recognises. An empty list returns string.Empty, so the caller ends up looking
        // up just ".png".
        string temp = string.Empty;
        // Each match sets i to the list count and continues. The loop increment then pushes i past
        // the end, so the first recognised id ends the search.
        for (int i = 0; i < inRecipeId.Count; i++)
        {
            int recipeID = inRecipeId[i];

            // The ids are split across three switch statements, each checked in turn; their order
            // does not matter because no id appears in two of them.
            switch (recipeID)
            {
                case 1001:
                case 1002:
                    temp = "shake_juice";
                    i = inRecipeId.Count;
                    continue;
                case 1006:
                    temp = "pineapple_grill";
                    i = inRecipeId.Count;
                    continue;
                case 1005:
                    temp = "Mango_Shake";
                    i = inRecipeId.Count;
                    continue;
                case 1004:
                    temp = "Kiwi_Juice_Cowboy";
                    i = inRecipeId.Count;
                    continue;
                case 2401: 
                    temp = "baklva";
                    i = inRecipeId.Count;
                    continue;
                case 2402:
                    temp = "borek";
                    i = inRecipeId.Count;
                    continue;

                case 2404:
                    temp = "Pide";
                    i = inRecipeId.Count;
                    continue;

                case 2502:
                    temp = "Borscht_Red_soup";
                    i = inRecipeId.Count;
                    continue;

                case 2501:
                    temp = "Golubtsy";
                    i = inRecipeId.Count;
                    continue;

                case 2503:
                    temp = "Medovik_Honey_Cake";
                    i = inRecipeId.Count;
                    continue;

                case 2602:
                    temp = "English_Breakfast";
                    i = inRecipeId.Count;
                    continue;

                case 2603:
                    temp = "Scotch_Egg";
                    i = inRecipeId.Count;
                    continue;

                case 2601:
                    temp = "Fish_and_Chips";
                    i = inRecipeId.Count;
                    continue;
                case 2701:
                    temp = "shawarma";
                    i = inRecipeId.Count;
                    continue;
                case 2702:
                    temp = "Fish_Machboos";
                    i = inRecipeId.Count;
                    continue;
                case 2703:
                    temp = "Esh_Asarya";
                    i = inRecipeId.Count;
                    continue;
                case 2801:
                    temp = "Hamburger";
                    i = inRecipeId.Count;
                    continue;
                case 2802:
                    temp = "meet_pai";
                    i = inRecipeId.Count;
                    continue;
                case 2803:
                    temp = "Pavlova";
                    i = inRecipeId.Count;
                    continue;
            }
            switch (recipeID)
			{
	            case 101:
	                temp = "tomato_soup";
	                i = inRecipeId.Count;
	                continue;
                case 104:
                    temp = "mushroom_soup";
                    i = inRecipeId.Count;
                    continue;
                case 201:
	                temp = "fried_chicken";
	                i = inRecipeId.Count;
	                continue;
	            case 801:
	                temp = "apple_pie";
	                i = inRecipeId.Count;
	                continue;
                case 1400:
                    temp = "Steamy_Momos";
                    i = inRecipeId.Count;
                    continue;
                case 804:
                    temp = "Fruit_Cake";
                    i = inRecipeId.Count;
                    continue;
                case 1600:
                    temp = "Chadango_Magician";
                    i = inRecipeId.Count;
                    continue;
                case 1601:
                    temp = "Ramen_Noodles_Monk";
                    i = inRecipeId.Count;
                    continue;
                case 1402:
                    temp = "Rice_Noodle_Rolls_Sumo";
                    i = inRecipeId.Count;
                    continue;
                case 2201:
                    temp = "Leaf_Wrapped_Fish";
                    i = inRecipeId.Count;
                    continue;
                case 2202:
                    temp = "Tribal_Salad";
                    i = inRecipeId.Count;
                    continue;
                case 2301:
                    temp = "Sizzling_Brownies";
                    i = inRecipeId.Count;
                    continue;

	            case 2304:
	                temp = "Molten_Lava_Chocolate_Cakes";
	                i = inRecipeId.Count;
	                continue;
				case 202:
					temp = "French_Fries";
					i = inRecipeId.Count;
					continue;
			}
			switch (recipeID)
			{
	            case 301:
	                temp = "beef_thigh";
	                i = inRecipeId.Count;
	                continue;
                case 1101:
	                temp = "egg_tart";
	                i = inRecipeId.Count;
	                continue;
	            case 701:
	                temp = "ginger_bread_men";
	                i = inRecipeId.Count;
	                continue;
	            case 707:
	                temp = "pepperoni_pizza";
	                i = inRecipeId.Count;
	                continue;
	            case 602:
	                temp = "shrimp_grill";
	                i = inRecipeId.Count;
	                continue;
	            case 403:
	                temp = "egyptian_falafel";
	                i = inRecipeId.Count;
	                continue;
	            case 1300:
	                temp = "roll_sushi";
	                i = inRecipeId.Count;
	                continue;
	            case 1501:
	                temp = "Hot_Cross_Chicken_Ninja";
	                i = inRecipeId.Count;
	                continue;
	            case 807:
	                temp = "Twisted_Pasta_Witch";
	                i = inRecipeId.Count;
	                continue;
	            case 1701:
	                temp = "Brazilian_Cheese_Breads";
	                i = inRecipeId.Count;
	                continue;
	            case 1805:
	                temp = "Biriyani";
	                i = inRecipeId.Count;
	                continue;
	            case 1902:
	                temp = "Snow_Cake";
	                i = inRecipeId.Count;
	                continue;
	            case 2003:
	                temp = "Tom_Kha_Kai";
	                i = inRecipeId.Count;
	                continue;
	            case 2101:
	                temp = "Bamboo_Chicken";
	                i = inRecipeId.Count;
	                continue;
	            case 2901:
	                temp = "Rocoto_Relleno";
	                i = inRecipeId.Count;
	                continue;
	        }
			// Reached only when none of the three switches knew this id. The loop then moves to
			// the next id, so a recognised id later in the list still overrides this default.
			// Example: with ids [5, 2402], id 5 sets "Start_basics" and id 2402 then sets "borek"
			// and stops the loop.
			temp = "Start_basics";
        }
        return temp;
    }
    /// <summary>
    /// Gets the cook new recipe sprite from resource.
    /// </summary>
    /// <returns>The cook new recipe sprite from resource.</returns>
    /// <param name="inRecipeId">In recipe identifiers.</param>
    /// <param name="taskType">Task type.</param>
    public Sprite getCookNewRecipeSprite(List<int> inRecipeId, JournalTaskType taskType)
    {
        Sprite temp = null;

        // The recipe list decides the image; the bundle key is that image name plus ".png".
        string spriteName = GetCookNewRecipeSpritePath(inRecipeId) + ".png";
        // A direct cast with as: anything that is not a Texture2D gives null and the method
        // returns null.
        Texture2D textureSp = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle, spriteName) as Texture2D;
        if (textureSp != null)
        {
            temp = Sprite.Create(textureSp, new Rect(0f, 0f, textureSp.width, textureSp.height), Vector2.zero);
        }

        return temp;
    }

    /// <summary>
    /// Gets the feature callout sprite.
    /// </summary>
    /// <returns>The feature callout sprite.</returns>
    /// <param name="id">Identifier.</param>
    public Sprite GetFeatureCalloutSprite(int id)
    {
        Sprite temp = null;
        // Format template that the switch fills with a base name to make the bundle key.
        string spriteName = "{0}.png";

        // Feature ids 1 to 15 and 18 have their own images. Other ids, including 16 and 17, use
        // the Start_basics image.
        switch (id)
        {
            case 1:
                spriteName = string.Format(spriteName, "popsicle_truck");
                break;
            case 2:
                spriteName = string.Format(spriteName, "french_friesman");
                break;
            case 3:
                spriteName = string.Format(spriteName, "Donut");
                break;
            case 4:
                spriteName = string.Format(spriteName, "Fungus");
                break;
            case 5:
                spriteName = string.Format(spriteName, "Cone_Girl");
                break;
            case 6:
                spriteName = string.Format(spriteName, "Rat_Control_Rescue");
                break;
            case 7:
                spriteName = string.Format(spriteName, "Complete_Cupcake_Tower");
                break;
            case 8:
                spriteName = string.Format(spriteName, "Cobweb_clearance");
                break;
			case 9:
                spriteName = string.Format(spriteName, "CollectPumpkins");
                break;
			case 10:
				spriteName = string.Format(spriteName, "Pack_Chocolates");
				break;
			case 11:
				spriteName = string.Format(spriteName, "Remove_Chocolate_Monster");
				break;
			case 12:
				spriteName = string.Format(spriteName, "Collect_Crabs");
				break;
			case 13:
				spriteName = string.Format(spriteName, "Collect_Blueberry_Jam");
				break;
			case 14:
				spriteName = string.Format(spriteName, "Collect_Pizza_Slices");
				break;
			case 15:
                spriteName = string.Format(spriteName, "Portal_Cells");
                break;
            case 18:
                spriteName = string.Format(spriteName, "generic_special_event_icon");
                break;


            default:
                spriteName = string.Format(spriteName, "Start_basics");
                break;
        }

		// Fetched from the journal bundle and wrapped in a new Sprite exactly as in the other
		// journal getters.
		var asset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle, spriteName);
		var texture = asset as Texture2D;
		if (texture != null)
		{
			temp = Sprite.Create(asset as Texture2D, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
		}

        return temp;

    }

    /// <summary>
    /// Gets the world unlock for feature callout.
    /// </summary>
    /// <returns>The world unlock for feature callout.</returns>
    /// <param name="levelNumber">Level number.</param>
    public Sprite GetWorldUnlockForFeatureCallout(int levelNumber)
    {
        Sprite temp = null;
        // Stays empty when levelNumber is below 1, because no band matches, so the bundle is then
        // asked for an empty key.
        string spriteName = string.Empty;

        string spriteAddress = "{0}.png";

        // These band starts share the same 20-level spacing as getWorldUnlockSpritePath but stop
        // at 361. The mapping below is fixed here and does not consult the configured city display
        // order.
        List<int> levelIndexes = new List<int>(){1,
                                                21,
                                                41,
                                                61,
                                                81,
                                                101,
                                                121,
                                                141,
                                                161,
                                                181,
                                                201,
                                                221,
                                                241,
                                                261,
                                                281,
                                                301,
                                                321,
                                                341,
                                                361
                                                };
        for (int i = 0; i < levelIndexes.Count; i++)
        {
            // Selects the band containing levelNumber: from levelIndexes[i] up to just below the
            // next start, with the last band, 361 and above, left open. Example: level 57
            // satisfies 41 <= 57 < 61, so the 41 case applies and the Egypt image name is used.
            if (levelNumber >= levelIndexes[i] && (i + 1 >= levelIndexes.Count || levelNumber < levelIndexes[i + 1]))
            {
                switch (levelIndexes[i])
                {
                    case 1:
                        spriteName = string.Format(spriteAddress, "Barcelona_Enchanting_World");
                        break;
                    case 21:
                        spriteName = string.Format(spriteAddress, "European_Countryside_Charming_Countryside");

                        break;
                    case 41:
                        spriteName = string.Format(spriteAddress, "Egypt_Mysterious_Pyramids");

                        break;
                    case 61:
                        spriteName = string.Format(spriteAddress, "China_Asian_Delight");

                        break;
                    case 81:
                        spriteName = string.Format(spriteAddress, "Carnival_Magical_Carnival");

                        break;
                    case 101:
                        spriteName = string.Format(spriteAddress,"Hawaii_Tropical_Paradise");

                        break;
                    case 121:
                        spriteName = string.Format(spriteAddress,"Japan_Land_of_the_Rising_Sun");

                        break;
                    case 141:
                        spriteName = string.Format(spriteAddress, "Mexico_Mexican_Fiesta");

                        break;
                    case 161:
                        spriteName = string.Format(spriteAddress, "Brazil_Country_of_Football");

                        break;
                    case 181:
                        spriteName = string.Format(spriteAddress,"India_Incredible_Flavours");

                        break;
                    case 201:
                        spriteName = string.Format(spriteAddress, "Snowy_map");

                        break;
                    case 221:
                        spriteName = string.Format(spriteAddress, "Thailand_map");

                        break;
                    case 241:
                        spriteName = string.Format(spriteAddress, "Jungle_map");

                        break;
                    case 261:
                        spriteName = string.Format(spriteAddress, "Tribal_map");

                        break;
                    case 281:
                        spriteName = string.Format(spriteAddress, "lava");

                        break;
                    case 301:
                        spriteName = string.Format(spriteAddress, "Turky");

                        break;
                    case 321:
                        spriteName = string.Format(spriteAddress, "modern_japan");

                        break;
                    case 341:
                        spriteName = string.Format(spriteAddress, "Russia");

                        break;
                    case 361:
                        spriteName = string.Format(spriteAddress, "londen");

                        break;
                    default:
                        spriteName = string.Format(spriteAddress, "unlock_world");

                        break;
                }
            }
        }

		// Bundle lookup and Sprite creation follow the same pattern as the other journal images;
		// an unknown asset yields null.
		var asset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eJournalAssetBundle, spriteName);
		var texture = asset as Texture2D;
		if (texture != null)
		{
			temp = Sprite.Create(asset as Texture2D, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
		}

        return temp;

    }



	/// <summary>
	/// Returns the special-event header when an event screen is showing or the caller forces it,
	/// otherwise the inspector-assigned title sprite.
	/// </summary>
	public Sprite GetUITitlePanlelSprite(bool forceSpecialEventSprite = false)
    {
		Sprite temp = null;
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN
            || forceSpecialEventSprite)
        {
            // The event header is loaded from Resources only once and then reused until
            // UnloadSpecialEventAssets clears it.
            if (m_titleSpriteSpecialEvent == null)
            {
				m_titleSpriteSpecialEvent = Resources.Load<Sprite>("Sprites/SpecialEventUI/Header");
            }
            temp = m_titleSpriteSpecialEvent;
        }
        else 
        {
            temp = m_titleSpriteNormal;
        }
        return temp;
    }

	/// <summary>
	/// Same choice as the title sprite but for the dialogue background, with its own lazy Resources
	/// load and optional override.
	/// </summary>
	public Sprite GetUIBGPanelSprite(bool forceSpecialEventSprite = false)
	{
		Sprite temp = null;
		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN
            || forceSpecialEventSprite)
		{
			if(m_BGSpriteSpecialEvent == null)
			{
				m_BGSpriteSpecialEvent = Resources.Load<Sprite>("Sprites/SpecialEventUI/DialogueBG");
			}
			temp = m_BGSpriteSpecialEvent;
		}
		else 
		{
			temp = m_BGSpriteNormal;
		}
		return temp;
	}

	/// <summary>
	/// Chooses the IAP cell panel sprite. It has no override parameter, so it follows only the
	/// current special-event screen flag.
	/// </summary>
	public Sprite GetIAPCellPanelSprite()
    {
		Sprite temp = null;
		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
        {
			if (m_iapCellPanelSpecialEvent == null)
            {
				m_iapCellPanelSpecialEvent = Resources.Load<Sprite>("Sprites/SpecialEventUI/iap_panel");
            }
			temp = m_iapCellPanelSpecialEvent;
        }
        else
        {
			temp = m_iapCellPanel;
        }
		return temp;

    }

	/// <summary>
	/// The event variant here comes straight from the inspector field; nothing is loaded and
	/// nothing is cleared by UnloadSpecialEventAssets.
	/// </summary>
	public Sprite GetDescriptionPanelSprite()
	{
		Sprite temp = null;
		if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN)
		{
			temp = m_DescriptionPanelSpecialEvent;
		}
		else
		{
			temp = m_DescriptionPanel;
		}
		return temp;

	}

    /// <summary>
    /// Drops only the three lazily loaded event sprites, so the next event request reloads them
    /// from Resources. It does not itself call Resources.UnloadUnusedAssets.
    /// </summary>
    public void UnloadSpecialEventAssets()
    {
        m_titleSpriteSpecialEvent = null;
        m_BGSpriteSpecialEvent = null;
        m_iapCellPanelSpecialEvent = null;
    }



    /// <summary>
    /// Picks the skeleton that should draw a cell carrying the given booster bits.
    /// </summary>
    public SkeletonDataAsset getBoosterSkeletonData(int boosterIndex, IngredientsType type)
	{
		SkeletonDataAsset returnVal = null;


        // A boosterIndex of exactly 512 skips the booster search and returns the ordinary cell
        // skeleton for type under the current level's ingredient set.
        if (boosterIndex == 512)
        {
            returnVal = getSkeletonDataForCell(type, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
		}
		else 
		{
            // Builds the search order from the enum: Enum.GetValues yields members sorted by
            // value, eNone is skipped, and eIngredientRotator is moved to the end so that any
            // other set flag is found before it.
            List<IngredientBoosters> boosts = new List<IngredientBoosters>();
            foreach (IngredientBoosters boost in System.Enum.GetValues(typeof(IngredientBoosters)))
            {
                if (boost != IngredientBoosters.eNone)
				{
                    boosts.Add(boost);
                }
            }
            boosts.Remove(IngredientBoosters.eIngredientRotator);
            boosts.Add(IngredientBoosters.eIngredientRotator);


            for (int i = 0; i < boosts.Count; i++)
            {
                IngredientBoosters booster = boosts[i];
                if (booster != IngredientBoosters.eNone)
				{
					// boosterIndex is treated as a bit mask, and the first booster in the search
					// order whose bits overlap it decides the skeleton. A mask with no matching
					// bit returns null. Example: a mask combining eIngredientRotator with one
					// other booster flag returns the other flag's skeleton.
					if ((boosterIndex & (int)booster) != 0)
					{
						returnVal = getBoosterSkeletonDataFromResource(booster);
						break;
					}
				}
            }   
		}
		return returnVal;
	}

	private RYCellDisplayManager.BoosterDetail[] getBoosterDetailSprites(IngredientBoosters boost, IngredientsType type, IngredientSet inset)
	{
		// Row 0 is the default both for the 3-moves booster and for an ingredient set with no row
		// of its own.
		BoosterDetail[] returnArray = m_boosterDetailsNew[0].m_boosterDetail;
		// Every booster except the 3-moves one uses the sprites of the row whose ingredient set
		// matches; the first matching row wins.
		if (boost != IngredientBoosters.e3MovesBooster)
		{
			for (int i = 0; i < m_boosterDetailsNew.Length; i++)
			{
				if (m_boosterDetailsNew[i].m_ingredientSet == inset)
				{
					returnArray = m_boosterDetailsNew[i].m_boosterDetail;
					break;
				}
			}
		}
		else  	// default to Vegetables Sprites
		{
			returnArray = m_boosterDetailsNew[0].m_boosterDetail;
		}


		return returnArray;
	}



	/// <summary>
	/// Gets the background sprite for the grid.
	/// </summary>
	/// <returns>The background sprite for the grid.</returns>
    public Sprite getGridBackgroundSprite(GridColor colorGrid)
	{
		Sprite		returnVal = null;
        // Both conditions must hold: a special-event screen is active and the event-type parameter
        // converts to the integer 1. Any other event type uses the colour-indexed sprites.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN
            && Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 1)
        {
            returnVal = mSpecialEventGridBackgroundSprite;
        }
        else
        {
            // Blue, yellow and red share slot 0; green and grassland use slot 1; desert uses slot
            // 2; purple uses slot 3. Any other colour, such as eHalloweenOrange, falls back to
            // slot 1.
            int sprit_index = 0;
            switch (colorGrid)
            {
                case GridColor.eNormalBlue:
                case GridColor.eNormalYellow:
                case GridColor.eNormalRed:
                    sprit_index = 0;
                    break;
                case GridColor.eNormalGreen:
                    sprit_index = 1;
                    break;
                case GridColor.eNormalPurple:
                    sprit_index = 3;
                    break;
                case GridColor.eDesertLandBrown:
                    sprit_index = 2;
                    break;
                case GridColor.eGrassLandGreen:
                    sprit_index = 1;
                    break;
                default:
                    sprit_index = 1;
                    break;
            }
            returnVal = mGridBackgroundSprites[sprit_index];
        }
		return returnVal;
	}


	#region getShaders

	/// <summary>
	/// Gets the skeleton masking shader for the skeleton animation
	/// </summary>
	/// <returns>The masking shader.</returns>
	public Shader getMaskingShader()
	{
		return m_maskingShader;
	}

	/// <summary>
	/// Gets the normal shader for the skeleton animation
	/// </summary>
	/// <returns>The normal shader.</returns>
	public Shader getNormalShader()
	{
		return m_normalShader;
	}

	#endregion


	/// <summary>
	/// Returns the particle effect system for the supplied type.
	/// </summary>
	/// <returns>The particles.</returns>
	/// <param name="inType">In type.</param>
	public ParticleSystem GetParticles (RYCellDisplayManager.Particles inType)
	{
		ParticleSystem returnVal = null;
		// Translates the enum to the matching field of mParticleSystems. The switch covers all six
		// Particles members, so null is returned only when that field is unassigned.
		switch (inType)
		{
			case RYCellDisplayManager.Particles.ePopOut:
				returnVal = mParticleSystems.mPopOut;
				break;
			case RYCellDisplayManager.Particles.eSpiral:
				returnVal = mParticleSystems.mSpiral;
				break;
			case RYCellDisplayManager.Particles.eGoldenSparkles:
				returnVal = mParticleSystems.mGoldSparkles;
				break;
			case RYCellDisplayManager.Particles.eRing:
				returnVal = mParticleSystems.mRingParticle;
				break;
			case RYCellDisplayManager.Particles.eRotatingBurst:
				returnVal = mParticleSystems.mRotatingBurst;
				break;
			case RYCellDisplayManager.Particles.eUpgardeBurst:
				returnVal = mParticleSystems.mUpgradeBurst;
				break;

		}
		return returnVal;
	}

    /// <summary>
    /// Tint for the moves panel, chosen by grid colour.
    /// </summary>
    public Color getMovesPanelColor(GridColor colorGrid)
    {
        Color temp = Color.white;
        switch (colorGrid)
        {
            case GridColor.eNormalBlue:
            case GridColor.eNormalYellow:
            case GridColor.eNormalGreen:
            case GridColor.eNormalPurple:
            case GridColor.eHalloweenOrange:
                    // "FD959DFF" parses to bytes 253, 149, 157 and alpha 255, a light pink shared
                    // by five grid colours.
                    temp = HexToColor("FD959DFF");
                break;
			case GridColor.eNormalRed:
				// Red grids borrow the grid background colour, so this result also changes with
				// the special-event state read by getGridBackgroundSpriteColor.
				temp = getGridBackgroundSpriteColor(colorGrid);
				break;

			case GridColor.eDesertLandBrown:
                temp = new Color(156f/255f, 128f/255f, 72f/255f, 1f);
                break;
            case GridColor.eGrassLandGreen:
                temp = new Color(104f/ 255f, 128f/255f, 62f / 255f, 1f);
                break;
            // Any grid colour not listed gives white.
            default:
                temp = Color.white;
                break;
        }
        return temp;
    }

    /// <summary>
    /// Loads a blocker skeleton from whichever asset bundle the bundle manager assigns to that
    /// blocker.
    /// </summary>
    public SkeletonDataAsset GetBlockerSpineAssetFromAssetBundle(Almevia.IngredientBlockers inAnimAsset)
	{

		string spriteFormat = "{0}.asset";
		string completePath = string.Empty;

		string BlockerResourceName = getBlockerResourceName(inAnimAsset);

		// The bundle key is "<name>.asset", where the name comes from getBlockerResourceName. A
		// blocker with no name there gives the key ".asset".
		completePath = string.Format(spriteFormat, BlockerResourceName);

		// The bundle is chosen per blocker by RYAssetBundleManager, so different blockers may come
		// from different bundles.
		AlmeviaAssetBundleType blcType = RYAssetBundleManager.SharedInstance().GetAssetBundleType(inAnimAsset);
        var asset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(blcType, completePath);
        // A missing asset, or one that is not a SkeletonDataAsset, is returned as null.
        SkeletonDataAsset SpinWheelBg = asset as SkeletonDataAsset;
        return SpinWheelBg;
	}

	#region display sprites 


/// <summary>
/// Gets the splashes sprite, for popping in a ingredient
/// </summary>
/// <returns>The splashes sprite.</returns>
	public Sprite getSplashesSprite()
	{
        // The int overload of Random.Range excludes its upper bound, so every index from 0 to
        // Length - 1 is equally likely.
        int spliteIndex = UnityEngine.Random.Range(0, mSplashesNewTypes.Length);
		
        return mSplashesNewTypes[spliteIndex];
	}

    #endregion

	/// <summary>
	/// Parses "RRGGBB" or "RRGGBBAA" hex text, with an optional '#', into a Color.
	/// </summary>
	public Color HexToColor(string hex)
    {
        // The length test counts characters before '#' is removed. Inputs shorter than six
        // characters return magenta instead of parsing.
        if (hex.Length < 6)
        {
            return Color.magenta;
        }
        hex = hex.Replace("#", string.Empty);
        string r = hex.Substring(0, 2);
        string g = hex.Substring(2, 2);
        string b = hex.Substring(4, 2);
        // Each pair is parsed as hexadecimal; byte.Parse throws a FormatException on characters
        // that are not hex digits.
        byte r1 = byte.Parse(r, System.Globalization.NumberStyles.HexNumber);
        byte g1 = byte.Parse(g, System.Globalization.NumberStyles.HexNumber);
        byte b1 = byte.Parse(b, System.Globalization.NumberStyles.HexNumber);
        byte a1 = 255;
        // Only a stripped string of exactly eight characters reads an alpha pair; six or seven
        // characters keep alpha at 255. Example: "D09A7180" yields 208, 154 and 113 with alpha
        // 128, about 0.50.
        if (hex.Length == 8)
        {
            string a = hex.Substring(6, 2);
            a1 = byte.Parse(a, System.Globalization.NumberStyles.HexNumber);
        }
        // Each byte is divided by 255 to get Unity's 0 to 1 channel range; 255 becomes 1.0.
        return new Color(r1 / 255f, g1 / 255f, b1 / 255f, a1 / 255f);
    }


    /// <summary>
    /// Grid background tint. Event type 1 on a special-event screen tints green, grassland, purple
    /// and Halloween orange, which stay white outside such events.
    /// </summary>
    public Color getGridBackgroundSpriteColor(GridColor colorGrid)
	{
		Color returnColor = Color.white;
        // Uses the same special-event test as getGridBackgroundSprite, so sprite and tint switch
        // together.
        if (RYSpecialEventManager.SharedInstance().IS_SPECIAL_EVENT_SCREEN
            && Convert.ToInt32(RYSpecialEventDetailManager.SharedInstance().GetDataFromParam(SpecialEventParam.eEventtype)) == 1)
        {
            switch (colorGrid)
            {
                case GridColor.eNormalBlue:
                    returnColor = new Color(49f / 255f, 147f / 255f, 145f / 255f, 1f);
                    break;
                case GridColor.eDesertLandBrown:
                    returnColor = new Color(201f / 255f, 150f / 255f, 93f / 255f, 1f);
                    break;
                case GridColor.eNormalGreen:
                    returnColor = new Color(119f / 255f, 170f / 255f, 72f / 255f, 1f);
                    break;
                case GridColor.eGrassLandGreen:
                    returnColor = new Color(119f / 255f, 170f / 255f, 72f / 255f, 1f);
                    break;
                case GridColor.eNormalRed:
                    returnColor = new Color(207f / 255f, 87f / 255f, 89f / 255f, 1f);
                    break;
                case GridColor.eNormalYellow:
                    returnColor = HexToColor("B1B651");
                    break;
                case GridColor.eNormalPurple:
                    returnColor = HexToColor("FD959DFF");
                    break;
                case GridColor.eHalloweenOrange:
                    returnColor = HexToColor("D97831FF");
                    break;
            }
        }
        else
        {
            // Outside type-1 events, green, grassland and purple stay white so the sprite shows
            // its own colours. Unlisted colours, including Halloween orange, also stay white.
            switch (colorGrid)
            {
                case GridColor.eNormalBlue:
                    returnColor = new Color(49f / 255f, 147f / 255f, 145f / 255f, 1f);
                    break;
                case GridColor.eDesertLandBrown:
                    returnColor = new Color(201f / 255f, 150f / 255f, 93f / 255f, 1f);
                    break;
                case GridColor.eNormalGreen:
                    returnColor = Color.white;
                    break;
                case GridColor.eGrassLandGreen:
                    returnColor = Color.white;
                    break;
                case GridColor.eNormalRed:
                    returnColor = new Color(207f / 255f, 87f / 255f, 89f / 255f, 1f);
                    break;
                case GridColor.eNormalYellow:
                    returnColor = HexToColor("B1B651");
                    break;
                case GridColor.eNormalPurple:
                    returnColor = Color.white;
                    break;
            }
        }
        return returnColor;
	}

	/// <summary>
	/// Base colour for each grid theme; unlisted themes return white. Example: "C8FF92FF" is 200,
	/// 255, 146 at full alpha.
	/// </summary>
	public Color getGridColorByTheme(GridColor theme)
	{
		Color temp = Color.white;
		switch (theme)
		{
			case GridColor.eNormalBlue:
				temp = new Color(95f / 255f, 221f / 255f, 220f / 255f, 1f);
				break;
			case GridColor.eDesertLandBrown:
				temp = new Color(254f / 255f, 229f / 255f, 175f / 255f, 1f);
				break;
			case GridColor.eNormalGreen:
				temp = HexToColor("C8FF92FF");
				break;
			case GridColor.eGrassLandGreen:
				temp = HexToColor("C8FF92FF");
				break;
			case GridColor.eNormalRed:
				temp = new Color(249f / 255f, 207f / 255f, 197f / 255f, 1f);
				break;
			case GridColor.eNormalYellow:
				temp = HexToColor("F7F2B0");
				break;
            case GridColor.eNormalPurple:
                temp = HexToColor("FFD0DDFF");
                break;
            case GridColor.eHalloweenOrange:
                temp = HexToColor("F4CFB5FF");
                break;
		}
		return temp;
	}

	/// <summary>
	/// Overlay colour per theme. "9D7623" has no alpha pair, so it comes out fully opaque.
	/// </summary>
	public Color getGridOverlayColorByTheme(GridColor theme)
	{
		Color temp = Color.white;
		switch (theme)
		{
			case GridColor.eNormalBlue:
				temp = HexToColor("053A5AFF");
				break;
			case GridColor.eDesertLandBrown:
				temp = HexToColor("B2523CFF");
				break;
            case GridColor.eGrassLandGreen:
                temp = HexToColor("138063FF");
                break;
            case GridColor.eNormalGreen:
                temp = HexToColor("138063FF");
                break;
            case GridColor.eNormalRed:
                temp = new Color(133f/255f, 57f/255f, 98f/255f,1f);
                break;
            case GridColor.eNormalYellow:
                temp =  HexToColor("9D7623");
                break;
            case GridColor.eNormalPurple:
                temp = HexToColor("904C76FF");
                break;
            case GridColor.eHalloweenOrange:
                temp = HexToColor("422815FF");
                break;

		}
		return temp;
	}

    /// <summary>
    /// Alternate base colour per theme. Several values carry partial alpha, such as "7FC5644C",
    /// whose alpha byte 76 is about 0.30.
    /// </summary>
    public Color getAlternateBaseColorByTheme(GridColor theme)
    {
        Color temp = Color.white;
        switch (theme)
        {
            case GridColor.eNormalBlue:
                temp = new Color(91f / 255f, 186f / 255f, 191f / 255f, 1f);
                break;
            case GridColor.eDesertLandBrown:
                temp = HexToColor("D09A7180");
                break;
            case GridColor.eNormalGreen:
                temp = HexToColor("7FC5644C");
                break;
            case GridColor.eGrassLandGreen:
                temp = HexToColor("7FC5644C");
                break;
            case GridColor.eNormalRed:
                temp = HexToColor("DF8A8A80");
                break;
            case GridColor.eNormalYellow:
                temp = HexToColor("D9C783FF");
                break;
            case GridColor.eNormalPurple:
                temp = HexToColor("EC82A880");
                break;
            case GridColor.eHalloweenOrange:
                temp = HexToColor("D89869FF");
                break;

        }
        return temp;
    }



    /// <summary>
    /// Gets the sprite of the chef.
    /// </summary>
    /// <returns>The character sprite.</returns>
    /// <param name="id">Identifier.</param>
    /// <param name="level">Level.</param>
    public Sprite getCharacterSprite(int id, int level)
	{
		Sprite returnVal = null;

        // The chef sprite table is loaded from Resources on first use and kept for later calls.
        if (m_allChefsSprite == null)
        {
            m_allChefsSprite = (RYAllChefsSpriteScriptableObject)Resources.Load("Chef_Sprites/All_Chef_Sprites");
        }

        // id is cast directly to ChefType, and the sprite comes from the loaded table's
        // GetSpriteForChef.
        returnVal = m_allChefsSprite.GetSpriteForChef((Almevia.ChefType)id);

		return returnVal;
	}

	/// <summary>
	/// Frees the chef sprite table with Resources.UnloadAsset. Clearing the field makes the next
	/// getCharacterSprite reload it.
	/// </summary>
	public void UnloadCharacterSprite()
    {
		if (m_allChefsSprite != null)
		{
			Resources.UnloadAsset(m_allChefsSprite);
		}
		m_allChefsSprite = null;
    }



	/// <summary>
	/// Evaluates the value on reward curve.
	/// </summary>
	/// <returns>The on reward curve.</returns>
	/// <param name="value">Value.</param>
	/// <param name="currency">Currency.</param>
	public float valueOnRewardCurve(float value, CurrencyType currency)
	{
		// Only eGoldBars reads the gold curve; every other currency value is evaluated on the star
		// curve.
		if (currency == CurrencyType.eGoldBars)
		{
			return rewardCredit.goldRewardCurve.Evaluate(value);
		}
		else
		{
			return rewardCredit.starRewardCurve.Evaluate(value);
		}
	}


	#region singleton Methods

	/// <summary>
	/// Each Awake overwrites the static instance, so with several managers the last to wake is the
	/// one returned.
	/// </summary>
	public void Awake()
	{
		m_manger = this;
	}

	/// <summary>
	/// Returns null until some manager's Awake has run, so early callers must tolerate null.
	/// </summary>
	public static RYCellDisplayManager SharedInstance()
	{
		return m_manger;
	}

	#endregion

	public string getIngridientFlyingAnimationName(RYCell cell)
	{
		string flyingIndicator = string.Empty;
		// Only eNormal cells take a type prefix; every other cell type gets plain "flying".
		// Example: a normal cell whose CELL_INDEX value is 1 gives "red_flying".
		if (cell.CELL_TYPE == Almevia.CellTypes.eNormal)
		{
			flyingIndicator = m_IngridientTypeName[(int)cell.CELL_INDEX];
		}
		flyingIndicator = flyingIndicator + "flying";
		return flyingIndicator;


	}

	/// <summary>
	/// Uses the type's prefix with no cell-type check. Value 0 gives "flying", and values outside 0
	/// to 16 fall outside m_IngridientTypeName.
	/// </summary>
	public string getIngridientFlyingAnimationName(IngredientsType cell)
	{
		string flyingIndicator = string.Empty;
		flyingIndicator = m_IngridientTypeName[(int)cell];
		flyingIndicator = flyingIndicator + "flying";
		return flyingIndicator;


	}

    /// <summary>
    /// Returns the goal sprite array of the first row matching inSet, or row 0's array when no row
    /// matches.
    /// </summary>
    Sprite[] getGoalSpriteForIngredientSet(IngredientSet inSet)
	{
        Sprite[] mArraySprite = m_IngredientGoalSpritesDetails[0].m_sprites;
		for (int i = 0; i < m_IngredientGoalSpritesDetails.Length; ++i)
		{
			if (m_IngredientGoalSpritesDetails[i].ingredientSet == inSet)
			{
                mArraySprite = m_IngredientGoalSpritesDetails[i].m_sprites;
				break;
			}
		}

        return mArraySprite;
	}
    /// <summary>
    /// Same lookup as getGoalSpriteForIngredientSet, but over the material rows, again defaulting
    /// to row 0.
    /// </summary>
    Material[] getIngredientPiecesForIngredientSet(IngredientSet inSet)
    {
        Material[] mArraySprite = m_IngredientPiecesSpritesDetails[0].m_sprites;
        for (int i = 0; i < m_IngredientPiecesSpritesDetails.Length; ++i)
        {
            if (m_IngredientPiecesSpritesDetails[i].ingredientSet == inSet)
            {
                mArraySprite = m_IngredientPiecesSpritesDetails[i].m_sprites;
                break;
            }
        }
        return mArraySprite;
    }

    public Material getIngredientPiecesSprites(int subType, IngredientSet inset)
    {
        Material mSpprites = null;
        Material[] arrayOfSprites = getIngredientPiecesForIngredientSet(inset);
        try
        {
            // subType is 1-based, so subType 1 reads element 0. An index outside the set's array
            // is caught, logged as a warning, and null is returned.
            mSpprites = arrayOfSprites[subType - 1];
        }
        catch
        {
            RYUtilities.LogWarning(" OUT OF RANGE ");
        }
        return mSpprites;
    }
    /// <summary>
    /// Returns the hat-star sprite for every subType and set.
    /// </summary>
    public Sprite getIngredientBoosterPiecesSprites(int subType, IngredientSet inset)
    {
        return m_hatStars;
    }

    /// <summary>
    /// Resolves the goal icon for a goal type and subtype. Each branch only overrides the recipe
    /// sprite when its lookup succeeds.
    /// </summary>
    public Sprite getGoalSprites(GoalType type, int subType, IngredientSet inset)
	{
		Sprite temp = m_RecipeSprite;
        Sprite[] mArraySprites= getGoalSpriteForIngredientSet(inset);
		
        // Recipe goals, and any goal type without a branch below, keep the recipe sprite.
        if (type == GoalType.eRecipe)
		{
			// Let temp be set Recipe for all types, unless overrided
		}
		else if (type == GoalType.eIngredients)
        {
            IngredientsType tempType = (IngredientsType)subType;

            // Ingredient goals for these five types take their sprite from mItemsInfo. A type with
            // no row there keeps the recipe sprite.
            var r = new List<IngredientsType>() { IngredientsType.eHumptyDumpty, IngredientsType.eGummyBear, 
				IngredientsType.eFrenchFries,
				IngredientsType.eDonut, IngredientsType.eConeGirl };


            if (r.Contains(tempType))
			{
				for (int i = 0; i < mItemsInfo.Length; i++)
				{
					if (mItemsInfo[i].m_type == tempType)
					{
						temp = mItemsInfo[i].m_sprite;
						break;
					}
				}
			}
			else if (tempType == IngredientsType.eItem)
            {
                // The generic item subtype always shows the chef sprite field rather than a table
                // entry.
                temp = m_AndroidChefSprite;
			}
            else
            {
                // Other ingredient goals read the set's goal sprites at subType - 1. An
                // out-of-range subType throws, the exception is swallowed, and the recipe sprite
                // stays.
                try
                {
                    temp = mArraySprites[subType - 1];
                }
                catch { }
            }
        }
        else if (type == GoalType.eBlockers)
        {
            try {
                for (int i = 0; i < m_blockerGoalSprites.Length; ++i)
                {
                    // There is no break, so when several rows share a blocker type the last one
                    // wins. No match keeps the recipe sprite.
                    if (subType == (int)m_blockerGoalSprites[i].m_blockerType)
                    {
                        temp = m_blockerGoalSprites[i].m_blockerSprite;
                    }
                }
            }
            catch { }
        }
		else if (type == GoalType.eCollectible)
        {
            try
            {
				// getSpriteForCollectible returns null for an unknown collectible, so this branch
				// can replace the recipe sprite with null.
				temp = getSpriteForCollectible((Collectibles)subType);
            }
            catch { }
        }
		else if (type == GoalType.eHiddenObject)
        {
            try
            {
				// The hidden-object lookup falls back to its first entry, so this branch always
				// yields some sprite when that array is non-empty.
				temp = getHiddenObjectSprite((HiddenObjectVariations)subType);
            }
            catch { }
        }
		return temp;
	}

	public RYFireBlast getBlastTrail()
	{
		// Takes an available blast piece from the active grid manager's piece mechanism, so this
		// call needs a running game scene with a grid.
		return RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBlastPiece();
	}

	public RYRayEffect getRayEffect()
	{
		// Instantiates a fresh copy of the ray prefab on every call. The caller owns the copy and
		// is responsible for destroying it.
		RYRayEffect eff = RYRayEffect.Instantiate(m_RayEffect);

		return eff;
	}

    /// <summary>
    /// Gets the name of the animation by.
    /// </summary>
    /// <returns>The animation by name.</returns>
    /// <param name="animName">Animation name.</param>     
    public CellAnimations getAnimationByName(string animName)
    {
        CellAnimations retValue = CellAnimations.eIdle;
        // Loop variants are tested before their shorter forms because "selected_loop" also
        // contains "selected" and "sliced_loop" contains "sliced". Example: "red_sliced_loop" maps
        // to eChopLoop, not eChop. A name matching nothing maps to eIdle.
        if (animName.Contains("selected_loop"))
        {
            retValue = CellAnimations.ePressedLoop;
        }
        else if (animName.Contains("sliced_loop"))
        {
            retValue = CellAnimations.eChopLoop;
        }
        else if (animName.Contains("selected"))
        {
            retValue = CellAnimations.ePressed;
        }
        else if (animName.Contains("sliced"))
        {
            retValue = CellAnimations.eChop;
        }
        else if (animName.Contains("bounce"))
        {
            retValue = CellAnimations.eBounce;
        }
        else if (animName.Contains("transparent"))
        {
            retValue = CellAnimations.eInActive;
        }
        else if (animName.Contains("idle"))
        {
            retValue = CellAnimations.eIdle;
        }
        return retValue;
    }

	public Sprite getSpriteForCollectible(Collectibles colId)
	{
		Sprite temp = null;

		// The theme comes from the player's current level, not from the caller. On a yellow grid
		// the dark variant replaces the light one, and an unknown id returns null.
		var gridColour =RYGridConfigManger.Instance().getGridColorForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		for (int i = 0; i < Collectibles.Length; i++)
		{
			if (Collectibles[i].m_collectibleId == colId)
			{

				temp = Collectibles[i].m_spriteLight;
				if (gridColour == GridColor.eNormalYellow)
				{
					temp = Collectibles[i].m_spriteDark;
				}

				break;
			}
		}

		return temp;
	}

	public Sprite getSpriteForReward(RewardTypes colId)
    {
        Sprite temp = null;
        for (int i = 0; i < mRewards.Length; i++)
        {
            if (mRewards[i].m_item == colId)
            {
                temp = mRewards[i].m_itemSprite;
                break;
            }
        }

        return temp;
    }

    public string getStickAnimationName(SideBlockers id, CellAnimations anim, int strength)
    {
        // Only idle and chop have templates; every other animation leaves an empty name.
        string animName = string.Empty;
        switch (anim)
        {
            case CellAnimations.eIdle:
                animName = "sb_lvl_0{0}_idle";
                break;
            case CellAnimations.eChop:
                animName = "sb_lvl_0{0}_break";
                break;
            case CellAnimations.eNone:
                break;
            default:
                break;
        }

        // Strength follows a literal "0". Example: strength 2 gives "sb_lvl_02_idle", but strength
        // 10 gives "sb_lvl_010_idle". An empty template formats to an empty string.
        animName = string.Format(animName, strength);
        return animName;
    }



	/// <summary>
	/// Gets the box skeleton data.
	/// </summary>
	/// <returns>The box skeleton data.</returns>
	public SkeletonDataAsset getBoxSpineData()
	{
		// A value assigned in the inspector is used as is. After clearGridSpines nulls it, the
		// asset is loaded from Resources under GridItems instead.
		if (m_BoxSpineAsset == null)
		{
            string asserVal = "GridItems/baskets_SkeletonData";
			m_BoxSpineAsset = Resources.Load(asserVal) as SkeletonDataAsset;
		}
		return m_BoxSpineAsset;
	}

	public SkeletonDataAsset GetUISocialGiftSpineData()
	{
		return m_uiSocialGiftSpineAsset;
    }


    public SkeletonDataAsset GetUISocialLoginSpineData()
    {
        return m_uiSocialLoginSpineAsset;
    }
    public SkeletonDataAsset GetUISpecialOfferBOBSpineData()
    {
        return m_uiSpecialOfferBOBSpineAsset;
    }
    public SkeletonDataAsset GetUISpecialOfferMelonSpineData()
    {
        return m_uiSpecialOfferMelonSpineAsset;
    }

    public SkeletonDataAsset getUIBobSpineData()
    {
        return m_UIBobSpineAsset;
    }


    /// <summary>
    /// Delegates to the lazily cached side-blocker skeleton loader.
    /// </summary>
    public SkeletonDataAsset getStickSkeletonData()
	{
		return getStickSkeletonDataFromResource();
	}

    public SkeletonDataAsset getNapkinSkeletonData()
    {
        return getNapkinSkeletonDataFromResource();
    }
    public SkeletonDataAsset getPortalSkeletonData()
    {
        return getPortalSkeletonDataFromResource();
    }

    /// <summary>
    /// Common, rare and exquisite boxes map to basket_01, basket_02 and basket_03. Any other box
    /// gets the bare "basket_" prefix.
    /// </summary>
    public string GetBoxSkinName(ChefBoxes boxType)
    {
        string retVal = "basket_";
        switch (boxType)
        {
            case ChefBoxes.eCommonChefBox:
                retVal += "01";
                break;
            case ChefBoxes.eRareChefBox:
                retVal += "02";
                break;
            case ChefBoxes.eExquisiteChefBox:
                retVal += "03";
                break;
            default:
                break;
        }
        return retVal;
    }



	/// <summary>
	/// Builds a Spine animation name for an ingredient cell from its type prefix, the requested
	/// animation and the cell's booster flags. Candy-type ingredients always get "candy_frame", and
	/// a cell with an empty prefix, or an unhandled animation, gets an empty string.
	/// </summary>
	public string getExplicityIngredientAnimationNames(RYCell cell, Almevia.CellAnimations cellAnim)
	{
		int boost = cell.CELL_BOOSTER_RANGE;

		string resVal = string.Empty;
		if(RYGamePlayer.SharedInstance().IsCandyTypeIngredient(cell.CELL_INDEX))
		{
			resVal = "candy_frame";
		}
		else
		{
			
			// The moves count, the multi-converter count and the extra-match frame index all come
			// from CELL_BOOSTER_RANGE. Example: with prefix "red_" and a 3-moves booster of range
			// 3, eIdle gives "red_m3".
			int mulRange = cell.CELL_BOOSTER_RANGE;
			int boosterFrameIndex = cell.CELL_BOOSTER_RANGE;

			resVal = m_IngridientTypeName[(int)cell.CELL_INDEX];

			// An empty prefix, as for index 0, skips the switch entirely and returns the empty
			// string.
			if (resVal != string.Empty)
			{
				switch (cellAnim)
				{
				case CellAnimations.ePain:
					resVal += "sad";
                    break;
                case CellAnimations.eHorizontalBoosterAffected:
                    resVal += "indicator";
                    break;
                case CellAnimations.eBounce:
                    {
                        // Only the first flag that matches in this order is used. Extra-match
                        // appends "ex{range}" with no bounce suffix, while star cells and plain
                        // cells both end in "bounce".
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            resVal += "hb_bounce";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            resVal += "vb_bounce";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            resVal += "cb_bounce";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            resVal += string.Format("m{0}_bounce", mulRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                                resVal += string.Format("ex{0}", boosterFrameIndex);
                                      
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            resVal += "bb_bounce";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            resVal += "cross_bounce";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            resVal += "diagonal_bounce";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            resVal += string.Format("mul{0}", mulRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            resVal += "hat";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            resVal += "pest";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            resVal += "rt_idle";
                        }
                        else if (cell.CELL_TYPE == CellTypes.eStar)
                        {
                            resVal += "bounce";
                        }
                        else
                        {
                            resVal += "bounce";
                        }
                    }
                    break;
                case CellAnimations.eChop:
                    {


                        // Unlike the other cases these are independent ifs, so each set flag
                        // appends its suffix in this order. A rotator flag first replaces the
                        // whole name with "rt_idle", and an extra-match flag replaces everything
                        // built so far with "ex{range}_selected".
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            resVal = "rt_idle";
                        }

                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            resVal += "hb_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            resVal += "cross_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            resVal += "diagonal_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            resVal += string.Format("mul{0}_selected", mulRange);
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            resVal += "vb_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            resVal += "bb_selected";
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            resVal += string.Format("m{0}_selected", mulRange);
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                               resVal = string.Format("ex{0}_selected", boosterFrameIndex);
                        }
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                        {
                            resVal += "pest_selected";
                        }   
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                        {
                            resVal += "hat_selected";
                        }
                        // This last test is paired with its else, so it appends "cb_selected" when
                        // the converter flag is set and "sliced" otherwise, whatever the earlier
                        // checks added.
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            resVal += "cb_selected";
                        }
                        else
                        {
                            resVal += "sliced";
                        }
                    }
                    break;
                case CellAnimations.eIdle:
                    {
						// Idle picks at most one booster suffix in this order. Without any
						// booster, the suffix depends on whether the player lists the cell type as
						// an item type.
						if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}", mulRange);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							   resVal += string.Format("ex{0}", boosterFrameIndex);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}", mulRange);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
                        else if(RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(cell.CELL_INDEX))
						{
							resVal += "idle";
						}
						else
						{
							resVal += "frame";
						}
					}
                    break;
                case CellAnimations.ePressed:
                    {
						// The chain adds at most one booster infix, and "selected" is always
						// appended afterwards. Example: a horizontal booster with prefix "red_"
						// gives "red_hb_selected".
						if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb_";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb_";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb_";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_", mulRange);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							   resVal += string.Format("ex{0}_", boosterFrameIndex);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb_";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross_";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal_";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}_", mulRange);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_";
						}
						resVal += "selected";
					}
                    break;
				case CellAnimations.ePressedLoop:
					
					// The first matching flag picks a "_selected" suffix. A cell with no booster
					// gets "selected_loop".
					if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
						resVal += "hb_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
						resVal += "vb_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
					{
						resVal += "cb_selected";
					}	
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
						resVal += string.Format("m{0}_selected", mulRange);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
						// Extra-match assigns instead of appending, so the result loses the prefix
						// and is just "ex{range}_selected".
						resVal = string.Format("ex{0}_selected", boosterFrameIndex);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
						{
						resVal += "pest_selected";
						}
						
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
						{
						resVal += "bb_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
						resVal += "cross_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
						resVal += "diagonal_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
						resVal += string.Format("mul{0}_selected", mulRange);
						}
                    else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                    {
                        resVal += "rt_idle";
                    }
                    else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                    {
                        resVal += "hat_selected";
                    }   
						else
						{
							resVal += "selected_loop";
						}
                    break;

                case CellAnimations.eChopLoop:
						// Same flag-to-suffix pattern as the pressed loop but in a different
						// order; a cell with no booster ends in "sliced_loop".
						if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb_selected";
						}
						
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_selected", mulRange);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
                             resVal = string.Format("ex{0}_selected", boosterFrameIndex);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest_selected";
						}   
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal_selected";
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}_selected", mulRange);
						}
						else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
						else
						{
							resVal += "sliced_loop";
						}
                    break;
                case CellAnimations.eInActive:
					// Three separate chains run here. The first adds at most one booster infix,
					// the second adds cross or diagonal, and the third ends with mul, the rotator
					// idle or "transparent", so a cell with flags from several groups collects a
					// suffix from each.
					if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
					{
						resVal += "hb";
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
					{
						resVal += "vb";
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
					{
						resVal += string.Format("m{0}", mulRange);
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
					{
						resVal += "pest";
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
					{
						resVal += "hat";
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
					{
						   resVal += string.Format("ex{0}", boosterFrameIndex);
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
					{
						resVal += "cb";
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
					{
						resVal += "bb";
					}

					if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
					{
						resVal += "cross";
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
					{
						resVal += "diagonal";
					}

					if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
					{
						resVal += string.Format("mul{0}", mulRange);
					}
					else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
					{
						resVal += "rt_idle";
					}
					else 
					{
						resVal += "transparent";
					}
                    break;
                case CellAnimations.eNone:
                    {
                        // Same pattern as idle, but a cell with no booster shows "<prefix>frame",
                        // as it does in getIngridientAnimationNames.
                        if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eHorizontalBooster) != 0)
                        {
                            resVal += "hb";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eVerticalBooster) != 0)
                        {
                            resVal += "vb";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eConverterBooster) != 0)
                        {
                            resVal += "cb";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.e3MovesBooster) != 0)
                        {
                            resVal += string.Format("m{0}", mulRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eExtraMatchBooster) != 0)
                        {
                            resVal += string.Format("ex{0}", boosterFrameIndex);
                        }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.ePestBuster) != 0)
                            {
                                resVal += "pest";
                            }
                            else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMagicalHatBooster) != 0)
                            {
                                resVal += "hat";
                            }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eBomberBooster) != 0)
                        {
                            resVal += "bb";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eCrossBlaster) != 0)
                        {
                            resVal += "cross";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eDiagonalBooster) != 0)
                        {
                            resVal += "diagonal";
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
                        {
                            resVal += string.Format("mul{0}", mulRange);
                        }
                        else if ((cell.CELL_BOOSTER & (int)IngredientBoosters.eIngredientRotator) != 0)
                        {
                            resVal += "rt_idle";
                        }
                        else
                        {
                                resVal += "frame";
                        }
                    }
                    break;

                // Animations not handled here, such as eEat or eGrow, return an empty name even
                // when the prefix is valid.
                default:
                        resVal = string.Empty;
		            break;
				}
			}
		}

		return resVal;
	}

	/// <summary>
	/// Names the booster animation a chef's booster would play on an ingredient type, without
	/// needing a cell.
	/// </summary>
	public string getIngredientBoosterAnimationNames(int chefID, IngredientsType inType, IngredientBoosters inBooster, int inRange = -1)
	{
		string resVal = string.Empty;
		int upgradeLevel = RYUserConfigManager.SharedInstance().GetChefUpgradeLevel((Almevia.ChefType)chefID);
		int evolveLevel = RYUserConfigManager.SharedInstance().GetChefEvolveLevel((Almevia.ChefType)chefID);
		// An explicit inRange wins. The default of -1 instead asks the chef detail manager for the
		// booster range at the chef's current upgrade and evolve levels, converted with
		// Convert.ToInt16.
		int boosterRange = inRange != -1 ? inRange : Convert.ToInt16(RYChefDetailManager.SharedInstance().GetChefUpgradeData(chefID, ChefParam.eBoosterRange, upgradeLevel, evolveLevel));

		// The type prefix decides whether anything is built; index 0 has an empty prefix and
		// returns an empty string.
		resVal = m_IngridientTypeName[(int)inType];
		if (resVal != string.Empty)
		{
			switch (inBooster)
			{
				case IngredientBoosters.eHorizontalBooster:
					resVal += "hb";
					break;
				case IngredientBoosters.eVerticalBooster:
					resVal += "vb";
					break;
				case IngredientBoosters.eBomberBooster:
					resVal += "bb";
					break;
				case IngredientBoosters.eConverterBooster:
					resVal += "cb";
					break;
				case IngredientBoosters.e3MovesBooster:
					resVal += string.Format("m{0}", boosterRange);
					break;
				case IngredientBoosters.eExtraMatchBooster:
					resVal += string.Format("ex{0}", boosterRange);
					break;
				case IngredientBoosters.ePestBuster:
					resVal += "pest";
					break;
				case IngredientBoosters.eMagicalHatBooster:
					resVal += "hat";
					break;
				case IngredientBoosters.eCrossBlaster:
					resVal += "cross";
					break;
				case IngredientBoosters.eDiagonalBooster:
					resVal += "diagonal";
					break;
				case IngredientBoosters.eMultipleIngredientConverter:
					resVal += string.Format("mul{0}", boosterRange);
					break;
				// The rotator shares the extra-match "ex{range}" naming, consistent with
				// getBoosterSkeletonDataFromResource loading the extra-match skeleton for it.
				case IngredientBoosters.eIngredientRotator:
					resVal += string.Format("ex{0}", boosterRange);
					break;
				// eNone and any other booster give the plain "<prefix>idle".
				default:
					resVal += "idle";
					break;
			}
		}
		return resVal;
	}

	public string getBlockerFrameNameForPopper(IngredientBlockers type, int strength)
	{
		string frameName = string.Empty;
		switch (type)
		{
			case IngredientBlockers.eBreakableBlocker:
				// The breakable blocker pads strength with a literal "0": strength 2 gives
				// "b_lvl_02_idle", while the blockers in the next group give "b_lvl_2_idle".
				frameName = string.Format("b_lvl_0{0}_idle", strength);
				break;
			case IngredientBlockers.eGarabage:
			case IngredientBlockers.eWaterSink4:
			case IngredientBlockers.eGarden:
			case IngredientBlockers.eDesert:
			case IngredientBlockers.eGrinder:
			case IngredientBlockers.eStationaryChickenEgg:
			case IngredientBlockers.ePlant:
			case IngredientBlockers.eWoodenCrate:
			case IngredientBlockers.eCrabCrate:
			case IngredientBlockers.eRedPot:
			case IngredientBlockers.ePinkPot:
			case IngredientBlockers.eGreenPot:
			case IngredientBlockers.eYellowPot:
			case IngredientBlockers.eBrownPot:
			case IngredientBlockers.eBlueberry:
			case IngredientBlockers.eWobblyJelly:
			case IngredientBlockers.eBread:
			case IngredientBlockers.eBreadToaster:
			case IngredientBlockers.ePopCorn:
			case IngredientBlockers.ePopCornMachine:
			case IngredientBlockers.eMussels:
				frameName = string.Format("b_lvl_{0}_idle", strength);
				break;
			case IngredientBlockers.eChocolateMonster:
			case IngredientBlockers.eJumpingChocolateMonster:
				// Both chocolate monster kinds embed strength in the middle of the name, for
				// example "choco_eater_2_idle".
				frameName = string.Format("choco_eater_{0}_idle", strength);
				break;
			case IngredientBlockers.ePumpkin:
				frameName = "pumpkin_idle";
				break;
			case IngredientBlockers.eCandyBasket:
				frameName = "basket_idle";
				// The basket frame depends on the player's global chocolate-collected flag, not on
				// the cell.
				if (RYGamePlayer.SharedInstance().CHOCOLATE_COLLECTED)
				{
					frameName = "basket_idle2";
				}
				break;
			// Blockers without a popper frame get an empty string.
			default:
				frameName = string.Empty;
				break;
		}
		return frameName;
	}

	public string getIngridientFrameNameForPopper(IngredientsType type)
	{
		string frameName = string.Empty;
		switch (type)
		{
			// Only these five basic ingredient types have a static popper frame, "<prefix>frame";
			// every other type gets an empty string.
			case IngredientsType.eFruits:
			case IngredientsType.eVeggies:
			case IngredientsType.eMilkProducts:
			case IngredientsType.eSpices:
			case IngredientsType.eMeat:
				frameName = m_IngridientTypeName[(int)type] + "frame";
				break;
			default:
				frameName = string.Empty;
				break;
		}
		return frameName;
	}

	/// <summary>
	/// Main animation-name builder for a board cell. It dispatches on the cell type: ingredient and
	/// star cells combine a type prefix with booster flags, while crates, crabs, blockers, baskets,
	/// monsters, plants, items, glaze, candies and jars use fixed or strength-formatted templates.
	/// Any combination not handled returns an empty string.
	/// </summary>
	public string getIngridientAnimationNames(RYCell cell, Almevia.CellAnimations cellAnim)
	{
		string resVal = string.Empty;
		int booster = cell.CELL_BOOSTER;
		CellTypes cellType = cell.CELL_TYPE;
		bool isColorSpecificBlocker = RYGamePlayer.SharedInstance().IsColorSpecificBlocker(cell.CELL_BLOCKER);
		// The moves count, the extra-match frame index and the multi-converter count all read the
		// same CELL_BOOSTER_RANGE.
		int movesRange = cell.CELL_BOOSTER_RANGE;
		int boosterFrameIndex = cell.CELL_BOOSTER_RANGE;
		int mulRange = cell.CELL_BOOSTER_RANGE;
		// Marks a rainbow ingredient carrying the 3-moves flag. In most animations this is tested
		// first and takes precedence over the other flags.
		bool isRainbowMoves = (booster & (int)IngredientBoosters.e3MovesBooster) != 0 && cell.CELL_INDEX == IngredientsType.eRainbow;

		if (cellType == CellTypes.eNormal || cellType == CellTypes.eStar)
		{
			// An index past the prefix table yields "exception_" as the prefix instead of reading
			// out of range, so the animation lookup gets a recognisable name.
			if ((int)cell.CELL_INDEX >= m_IngridientTypeName.Length)
			{
				resVal = "exception_";
			}
			else
			{
				resVal = m_IngridientTypeName[(int)cell.CELL_INDEX];
			}

			if (resVal != string.Empty)
			{
				switch (cellAnim)
				{
					case CellAnimations.eHorizontalBoosterAffected:
						resVal += "indicator";
						break;
					case CellAnimations.ePain:
						resVal += "sad";
						break;
					case CellAnimations.eBounce:
						// In bounce and chop the rainbow check is a separate if, so the booster
						// chain that follows still appends its own suffix after the moves infix.
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}", movesRange);
						}
						if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb_bounce";
						}
						else if ((booster & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb_bounce";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb_bounce";
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb_bounce";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_bounce", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							resVal += string.Format("ex{0}", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross_bounce";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal_bounce";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}_selected", mulRange);
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
						else
						{
							resVal += "bounce";
						}
						break;
					case CellAnimations.eChop:
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}_selected", movesRange);
						}
						if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross_selected";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal_selected";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}_selected", mulRange);
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb_selected";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_selected", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							// Extra-match assigns instead of appending, so the chop name is just
							// "ex{range}_selected" without the type prefix.
							resVal = string.Format("ex{0}_selected", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest_selected";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat_selected";
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_sliced";
						}
						else if (cellType == CellTypes.eStar)
						{
							resVal += "frame";
						}
						else
						{
							resVal += "sliced";
						}
						break;
					case CellAnimations.eIdle:
						// Rainbow-moves cells idle as "<prefix>m{range}"; other cells take the
						// first matching booster suffix or plain "idle". Example: range 3 gives
						// "rainbow_m3".
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb";
						}
						else if ((booster & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb";
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							resVal += string.Format("ex{0}", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}", mulRange);
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
						else
						{
							resVal += "idle";
						}
						break;
					case CellAnimations.ePressed:
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}_", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb_";
						}
						else if ((booster & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb_";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb_";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							resVal += string.Format("ex{0}_", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat";
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb_";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross_";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal_";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}_", mulRange);
						}
						else if (cell.CELL_INDEX == IngredientsType.eStar || cell.CELL_INDEX == IngredientsType.eBroomStick)
						{
							resVal += "frame";
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
						else
						{
							resVal += "selected";
						}
						break;
					case CellAnimations.ePressedLoop:
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}_selected", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb_selected";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_selected", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							// As in chop, extra-match replaces the whole name with
							// "ex{range}_selected".
							resVal = string.Format("ex{0}_selected", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest_selected";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat_selected";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross_selected";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal_selected";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}_selected", mulRange);
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
						else
						{
							resVal += "selected_loop";
						}
						break;
					case CellAnimations.eChopLoop:
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}_selected", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb_selected";
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb_selected";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_selected", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							resVal = string.Format("ex{0}_selected", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest_selected";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat_selected";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross_selected";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal_selected";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}_selected", mulRange);
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_sliced_loop";
						}
						else if (cellType == CellTypes.eStar)
						{
							resVal += "frame";
						}
						else
						{
							resVal += "sliced_loop";
						}
						break;
					case CellAnimations.eInActive:
						// Inactive boosters keep their booster look; only cells without a booster
						// switch to "<prefix>transparent".
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb";
						}
						else if ((booster & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb";
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							resVal += string.Format("ex{0}_", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest_idle";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat_idle";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}", mulRange);
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
						else
						{
							resVal += "transparent";
						}
						break;
					case CellAnimations.eNone:
						// eNone is used for a static pose: booster cells show their booster infix,
						// and plain cells show "<prefix>frame".
						if (isRainbowMoves)
						{
							resVal += string.Format("m{0}_", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eHorizontalBooster) != 0)
						{
							resVal += "hb";
						}
						else if ((booster & (int)IngredientBoosters.eVerticalBooster) != 0)
						{
							resVal += "vb";
						}
						else if ((booster & (int)IngredientBoosters.eConverterBooster) != 0)
						{
							resVal += "cb";
						}
						else if ((booster & (int)IngredientBoosters.eBomberBooster) != 0)
						{
							resVal += "bb";
						}
						else if ((booster & (int)IngredientBoosters.e3MovesBooster) != 0)
						{
							resVal += string.Format("m{0}_", movesRange);
						}
						else if ((booster & (int)IngredientBoosters.eExtraMatchBooster) != 0)
						{
							resVal += string.Format("ex{0}_", boosterFrameIndex);
						}
						else if ((booster & (int)IngredientBoosters.ePestBuster) != 0)
						{
							resVal += "pest";
						}
						else if ((booster & (int)IngredientBoosters.eMagicalHatBooster) != 0)
						{
							resVal += "hat";
						}
						else if ((booster & (int)IngredientBoosters.eCrossBlaster) != 0)
						{
							resVal += "cross";
						}
						else if ((booster & (int)IngredientBoosters.eDiagonalBooster) != 0)
						{
							resVal += "diagonal";
						}
						else if ((booster & (int)IngredientBoosters.eMultipleIngredientConverter) != 0)
						{
							resVal += string.Format("mul{0}", mulRange);
						}
						else if ((booster & (int)IngredientBoosters.eIngredientRotator) != 0)
						{
							resVal += "rt_idle";
						}
						else
						{
							resVal += "frame";
						}
						break;
					default:
						resVal = string.Empty;
						break;
				}
			}
		}
        else if (cellType == CellTypes.eCrabCrate)
        {
            // For the eCrabCrate blocker itself the names contain no placeholder, so the formatted
            // strength has no effect. Any other blocker in this cell type uses b_lvl_{strength}.
            string crateIdle = "b_lvl_{0}_idle";
            string crateBreak = "b_lvl_{0}_break";
            string indicator = "crab_box_indicator";
            if (cell.CELL_BLOCKER == IngredientBlockers.eCrabCrate)
            {
                crateIdle = "crab_box_idle";
                crateBreak = "crab_box_break";
            }

            int strength = cell.BLOCKER_STRENGTH;
            if (cell.CELL_BLOCKER == IngredientBlockers.eCrabCrate)
            {
                strength = strength <= 3 ? strength : 3;
            }

            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    resVal = string.Format(crateIdle, strength);
                    break;
                case CellAnimations.eInActive:
                    resVal = string.Format(crateIdle, strength);
                       break;
                case CellAnimations.eBounce:
                    resVal = string.Format(crateIdle, strength);
                          break;
                case CellAnimations.eChop:
                    resVal = string.Format(crateBreak, strength);
                         break;
                case CellAnimations.eHorizontalBoosterAffected:
                    resVal = indicator;
                    break;
                default:
                		break;
			}
		}
        else if (cellType == CellTypes.eCrab)
        {
            // The crab names contain no placeholder, so string.Format returns them unchanged and
            // strength has no effect. A chop plays "crab_bounce".
            string crateIdle = "crab_idle";
            string crateBreak = "crab_bounce";
            string indicator = "crab_indicator";
			int strength = cell.BLOCKER_STRENGTH;


            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    resVal = string.Format(crateIdle, strength);
                    break;
                case CellAnimations.eInActive:
                    resVal = string.Format(crateIdle, strength);
                    break;
                case CellAnimations.eBounce:
                    resVal = string.Format(crateIdle, strength);
                    break;
                case CellAnimations.eChop:
                    resVal = string.Format(crateBreak, strength);
                    break;
                case CellAnimations.eHorizontalBoosterAffected:
                    resVal = indicator;
                    break;
                default:
                    break;
            }

        }
		else if (cellType == CellTypes.eCrate)
		{
			string crateIdle = "b_lvl_{0}_idle";
			string crateBreak = "b_lvl_{0}_break";
            string indicator = "b_lvl_{0}_indicator";
			if (cell.CELL_BLOCKER == IngredientBlockers.eWoodenCrate)
			{
				crateIdle = "b_lvl_{0}_idle";
				crateBreak = "b_lvl_{0}_break";
            }

			int strength = cell.BLOCKER_STRENGTH;
			if (cell.CELL_BLOCKER == IngredientBlockers.eWoodenCrate)
			{
				// Wooden crates cap strength at 3, so a strength-5 crate idles as "b_lvl_3_idle".
				// Other blockers in a crate cell use their raw strength.
				strength = strength <= 3 ? strength : 3;
			}

            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    resVal = string.Format(crateIdle, strength);
                    break;
                case CellAnimations.eInActive:
                    resVal = string.Format(crateIdle, strength);
                    break;
                case CellAnimations.eBounce:
                    resVal = string.Format(crateIdle, strength);
                    break;
                case CellAnimations.eChop:
                    resVal = string.Format(crateBreak, strength);
                    break;
                case CellAnimations.eHorizontalBoosterAffected:
                    resVal = string.Format(indicator, strength);
                    break;
                default:
                    break;
            }
        }



		else if (cellType == CellTypes.eBreakableBlocker)
		{
			// Default templates for breakable-blocker cells. The chain below overrides them by
			// blocker kind, and color-specific blockers are checked only after garbage and sink.
			string defaultIdle = "b_lvl_{0}_idle";
			string defaultBreak = "b_lvl_{0}_break";
			string defaulEat = "eating_{0}";
			string defaultGrow = "grow";
            string defaultPain = "pain_{0}";
			if (cell.CELL_BLOCKER == IngredientBlockers.eBreakableBlocker)
			{
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill)
			{
				defaultIdle = "idle_{0}";
				defaultBreak = "clean_{0}";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
			{
				defaultIdle = "idle_{0}";
				defaultBreak = "clean_{0}";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eFungus)
			{
				defaultIdle = "idle_{0}";
				defaultBreak = "die_{0}";
				defaultGrow = "appear_{0}";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eColorEater || cell.CELL_BLOCKER == IngredientBlockers.eSelfSameColorEater)
			{
				defaulEat = "eating_{0}";
				defaultIdle = "idle_{0}";
				defaultBreak= "hit_{0}";
                defaultPain = "pain_{0}";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eGarabage)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eWaterSink4)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (isColorSpecificBlocker)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eStationaryChickenEgg)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eGarden)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eDesert)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eBread)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.ePopCorn)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eGrinder)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eMussels)
			{
				defaultIdle = "b_lvl_{0}_idle";
				defaultBreak = "b_lvl_{0}_break";
			}

			int strength = cell.BLOCKER_STRENGTH;
			// Oil spill, fungus and charcoal cap strength at 3 for every template.
			if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill || cell.CELL_BLOCKER == IngredientBlockers.eFungus || cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
			{
				strength = strength <= 3 ? strength : 3;
			}

            switch (cellAnim)
            {

                case CellAnimations.eIdle:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eBounce:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eChop:
                    resVal = string.Format(defaultBreak, strength);
                    break;
                case CellAnimations.eEat:
                    resVal = string.Format(defaulEat, strength);
                    break;
                case CellAnimations.ePain:
                    // The pain template uses strength + 1, so a strength-2 eater plays "pain_3".
                    resVal = string.Format(defaultPain, strength + 1);
                    break;
                case CellAnimations.ePressed:
                    // ePressed plays the grow template. Fungus uses "appear_{strength}", while the
                    // default "grow" has no placeholder and ignores strength.
                    resVal = string.Format(defaultGrow, strength);
                    break;
            }
        }
        else if (cellType == CellTypes.eBasket)
		{
			string defaultIdle = "basket_idle";
			string defaultBreak = "basket_selected";
			if (cell.CELL_BLOCKER == IngredientBlockers.eCandyBasket)
			{
				defaultIdle = "basket_idle";
				defaultBreak = "basket_selected";
			}
			// The player's global chocolate-collected flag switches both basket names to their "2"
			// variants, overriding any blocker-specific choice.
			if(RYGamePlayer.SharedInstance().CHOCOLATE_COLLECTED)
			{
				defaultIdle = "basket_idle2";
				defaultBreak = "basket_selected2";
			}

            switch (cellAnim)
            {

                case CellAnimations.eIdle:
                    resVal = defaultIdle;
                    break;
                case CellAnimations.eBounce:
                    resVal = defaultIdle;
                    break;
                case CellAnimations.eChop:
                    resVal = defaultBreak;
                    break;
                case CellAnimations.eEat:
                    resVal = defaultIdle;
                    break;
                case CellAnimations.ePain:
                    resVal = defaultIdle;
                    break;
                case CellAnimations.ePressed:
                    resVal = defaultBreak;
                    break;
            }
        }
        else if (cellType == CellTypes.eChocolateMonster)
		{
			string defaultIdle = "choco_eater_{0}_idle";
			string defaultBreak = "choco_eater_{0}_break";
			string defaulEat = "choco_eater_{0}_eat";
			string defaultGrow = "choco_eater_{0}_grow";
			string defaultPain = "choco_eater_{0}_active";

			// Monster strength is one more than the chocolate eaten so far, so a monster that has
			// eaten 2 idles as "choco_eater_3_idle".
			int strength = cell.MONSTER_DATA.m_totalChocolateAteSoFar + 1;
			if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill || cell.CELL_BLOCKER == IngredientBlockers.eFungus || cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
			{
				strength = strength <= 3 ? strength : 3;
			}

            switch (cellAnim)
            {

                case CellAnimations.eIdle:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eInActive:
                    resVal = string.Format(defaultIdle, strength);
                    break;
			    case CellAnimations.eBounce:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eChop:
                    resVal = string.Format(defaultBreak, strength);
                    break;
                case CellAnimations.eEat:
                    resVal = string.Format(defaulEat, strength);
                    break;
                case CellAnimations.eGrow:
                    resVal = string.Format(defaultGrow, strength);
                    break;
                case CellAnimations.eMonsterActive:
                    resVal = string.Format(defaultPain, strength);
    				break;
                case CellAnimations.ePain:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.ePressed:
                    resVal = string.Format(defaultIdle, strength);
                    break;
            }
        }
        else if (cellType == CellTypes.ePlant)
		{
			string defaultIdle = "b_lvl_{0}_idle";
			string defaultBreak = "b_lvl_{0}_break";
			// A bread toaster picks its b1 or b2 templates from how many items it has left to
			// spawn, 1 or 2. Other counts and other plants use b_lvl.
			if (cell.CELL_BLOCKER == IngredientBlockers.eBreadToaster && cell.PLANT_DATA.m_totalTomatoToSpawn == 1)
			{
				defaultIdle = "b1_lvl_{0}_idle";
				defaultBreak = "b1_lvl_{0}_break";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eBreadToaster && cell.PLANT_DATA.m_totalTomatoToSpawn == 2)
			{
				defaultIdle = "b2_lvl_{0}_idle";
				defaultBreak = "b2_lvl_{0}_break";
			}

            int strength = cell.BLOCKER_STRENGTH;
            if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill || cell.CELL_BLOCKER == IngredientBlockers.eFungus || cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
            {
                strength = strength <= 3 ? strength : 3;
            }
            switch (cellAnim)
            {

                case CellAnimations.eIdle:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eBounce:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eChop:
                    resVal = string.Format(defaultBreak, strength);
                    break;
                case CellAnimations.eEat:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.ePain:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.ePressed:
                    resVal = string.Format(defaultIdle, strength);
                    break;
            }
        }
		else if (cellType == CellTypes.ePumkin)
		{
			string cellIdle = "pumpkin_idle";
			string cellBreak = "pumpkin_dissolve";
			string cellgrow = "pumpkin_grow";


			int strength = cell.BLOCKER_STRENGTH;
			if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill || cell.CELL_BLOCKER == IngredientBlockers.eFungus || cell.CELL_BLOCKER == IngredientBlockers.eCharcoal)
			{
				strength = strength <= 3 ? strength : 3;
			}
			switch (cellAnim)
			{

				case CellAnimations.eIdle:
					resVal = string.Format(cellIdle, strength);
					break;
				case CellAnimations.eBounce:
					resVal = string.Format(cellIdle, strength);
					break;
				case CellAnimations.eChop:
					resVal = string.Format(cellBreak, strength);
					break;
				case CellAnimations.eEat:
					resVal = string.Format(cellIdle, strength);
					break;
				case CellAnimations.ePain:
					resVal = string.Format(cellgrow, strength);
					break;
				case CellAnimations.ePressed:
					resVal = string.Format(cellIdle, strength);
					break;
			}
		}
        else if (cellType == CellTypes.eItem)
        {
			resVal = m_IngridientTypeName[(int)cell.CELL_INDEX];
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    // Random.Range with ints excludes the upper bound, so each idle call picks one
                    // of the three variants with equal chance. Repeated calls can therefore return
                    // different names.
                    switch (UnityEngine.Random.Range(0,3))
                    {
                        case 0:
                            resVal = resVal + "idle_1";
                            break;
                        case 1:
                            resVal = resVal + "idle_2";
                            break;
                        case 2:
                            resVal = resVal + "pointing";
                            break;
                    }
                    break;
                case CellAnimations.eBounce:
                    resVal = resVal + "bounce";
                    break;
                case CellAnimations.ePressed:
                    resVal = resVal + "selected";
                    break;                
                default:
                    resVal = resVal + "idle";
                    break;
            }
        }
        else if (cellType == CellTypes.eGlaze)
		{
            // Glaze names have no placeholder, so strength does not affect them. Blockers other
            // than the six counter kinds keep the mixed "_cs" and "_cn" defaults, and chop plays
            // the selected name just like the chop loop.
            string cellsSelected = "selected_cs";
            string cellsIdle = "idle_cs";
            string cellsSlicedLoop = "selected_cs";
            string cellsBounce = "bounce_cn";

            if (cell.CELL_BLOCKER == IngredientBlockers.eStagnantCounterBlocker)
			{
				cellsSelected = "selected_cs";
				cellsIdle = "idle_cs";
				cellsSlicedLoop = "selected_cs";
				cellsBounce = "bounce_cs";
			}
			else if (cell.CELL_BLOCKER == IngredientBlockers.eMovingCounterBlocker)
			{
				cellsSelected = "selected_cm";
				cellsIdle = "idle_cm";
				cellsSlicedLoop = "selected_cm";
				cellsBounce = "bounce_cm";
			}
            else if (cell.CELL_BLOCKER == IngredientBlockers.eNormalCounterBlocker)
            {
                cellsSelected = "selected_cn";
                cellsIdle = "idle_cn";
                cellsSlicedLoop = "selected_cn";
                cellsBounce = "bounce_cn";
            }

            else if (cell.CELL_BLOCKER == IngredientBlockers.eColorStagnantCounterBlocker)
            {
                cellsSelected = "selected_cs";
                cellsIdle = "idle_cs";
                cellsSlicedLoop = "selected_cs";
                cellsBounce = "bounce_cs";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eColorMovingCounterBlocker)
            {
                cellsSelected = "selected_cm";
                cellsIdle = "idle_cm";
                cellsSlicedLoop = "selected_cm";
                cellsBounce = "bounce_cm";
            }
            else if (cell.CELL_BLOCKER == IngredientBlockers.eColorNormalCounterBlocker)
            {
                cellsSelected = "selected_cn";
                cellsIdle = "idle_cn";
                cellsSlicedLoop = "selected_cn";
                cellsBounce = "bounce_cn";
            }
				
			switch (cellAnim)
			{

				case CellAnimations.eIdle:
					resVal = string.Format(cellsIdle, cell.BLOCKER_STRENGTH);
					break;
				case CellAnimations.eBounce:
					resVal = string.Format(cellsBounce, cell.BLOCKER_STRENGTH);
					break;
				case CellAnimations.eChop:
					resVal = string.Format(cellsSlicedLoop, cell.BLOCKER_STRENGTH);
					break;

                case CellAnimations.eChopLoop:
					resVal = string.Format(cellsSlicedLoop, cell.BLOCKER_STRENGTH);
					break;
				case CellAnimations.ePressed:
					resVal = string.Format(cellsSelected, cell.BLOCKER_STRENGTH);
					break;
			}
		}

        else if (cellType == CellTypes.eCandies)
        {
            // Candy cells use fixed names that depend only on the animation; unlisted animations
            // leave the name empty.
            string cellsIdle = "candy_idle";
            string cellsBounce = "candy_bounce";
            string cellsSlicedLoop = "candy_sliced";
            string cellsSelectedLoop = "candy_sliced_loop";
            string candySelected = "candy_selected";
            string candySelectedLoop = "candy_selected_loop";
            string candyFrame = "candy_frame";
            string candyIndicator = "candy_indicator";
            string candyTransparent = "candy_transparent";
            switch (cellAnim)
            {
                case CellAnimations.eIdle:
                    resVal = cellsIdle;
                    break;
                case CellAnimations.eBounce:
                    resVal = cellsBounce;
                    break;
                case CellAnimations.eChop:
                    resVal = cellsSlicedLoop;
                    break;
                case CellAnimations.eChopLoop:
                    resVal = cellsSelectedLoop;
                    break;
                case CellAnimations.ePressed:
                    {
                        resVal = candySelected;
                    }
                    break;
                case CellAnimations.ePressedLoop:
                    {
                        resVal = candySelectedLoop;
                    }
                    break;
                case CellAnimations.eNone:
                    resVal = candyFrame;
                    break;
                case CellAnimations.eBoosterAffectedCellBlast:
                    resVal = candyIndicator;
                    break;
                case CellAnimations.eInActive:
                    resVal = candyTransparent;
                    break;
            }
        }

        else if (cellType == CellTypes.eJar)
		{
			// Jars animate only idle and chop; every other animation returns an empty name.
			string cellIdle = "b_lvl_{0}_idle";
			string cellBreak = "b_lvl_{0}_break";


			int strength = cell.BLOCKER_STRENGTH;
			switch (cellAnim)
			{

				case CellAnimations.eIdle:
					resVal = string.Format(cellIdle, strength);
					break;
                case CellAnimations.eChop:
                    resVal = string.Format(cellBreak, strength);
					break;
				default:
					break;


			}
		}

        else if (cellType == CellTypes.eJumpingMonster)
        {
            string defaultIdle = "choco_eater_{0}_idle";
            string defaultBreak = "choco_eater_{0}_break";
            string defaulEat = "choco_eater_{0}_eat";
            string defaultGrow = "choco_eater_{0}_grow";
            string defaultPain = "choco_eater_{0}_active";

            // Jumping monsters always use strength 1, whatever the cell's blocker strength or
            // eaten count.
            int strength = 1;


            switch (cellAnim)
            {

                case CellAnimations.eIdle:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eInActive:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eBounce:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.eChop:
                    resVal = string.Format(defaultBreak, strength);
                    break;
                case CellAnimations.eEat:
                    resVal = string.Format(defaulEat, strength);
                    break;
                case CellAnimations.eGrow:
                    resVal = string.Format(defaultGrow, strength);
                    break;
                case CellAnimations.eMonsterActive:
                    resVal = string.Format(defaultPain, strength);
                    break;
                case CellAnimations.ePain:
                    resVal = string.Format(defaultIdle, strength);
                    break;
                case CellAnimations.ePressed:
                    resVal = string.Format(defaultIdle, strength);
                    break;
            }
        }

        else if (cell.CELL_BLOCKER==IngredientBlockers.eWobblyJelly)
        {
            // Reached only when no cell type above matched. The wobbly jelly is recognised by its
            // blocker and capped at strength 3; only idle and chop produce names.
            string cellIdle = "b_lvl_{0}_idle";
            string cellBreak = "b_lvl_{0}_break";

            int strength = cell.BLOCKER_STRENGTH <= 3 ? cell.BLOCKER_STRENGTH : 3;

            switch (cellAnim)
            {

                case CellAnimations.eIdle:
                    resVal = string.Format(cellIdle, strength);
                    break;
                case CellAnimations.eChop:
                    resVal = string.Format(cellBreak, strength);
                    break;
                default:
                    			break;


            }
        }

		// Any cell type or animation not handled above returns the empty string.
		return resVal;
	}

	/// <summary>
	/// Gets the side blocker skin name for the grid theme.
	/// </summary>
	/// <returns>The side blocker skin name.</returns>
	/// <param name="theme">Grid theme.</param>
    public string getSideBlockerSkinForTheme(GridTheme theme)
    {

        // Grass and desert themes have their own side-blocker skins; the normal theme and any
        // other value use "level_01".
        string stickSkin = "level_01";
        switch (theme)
        {
            case GridTheme.eGrass:
                stickSkin = "level_04";
                break;
            case GridTheme.eDesert:
                stickSkin = "level_03";
                break;
            case GridTheme.eNormal:
            default:
                stickSkin = "level_01";
                break;
        }

		return stickSkin;
    }

    public string getBlockerAnimationNames(RYCell cell, BlockerAnimations blckAnim)
    {
		string resVal = string.Empty;
        // Only oil spill and charcoal have blocker animation names; every other blocker gets an
        // empty string.
        if (cell.CELL_BLOCKER == IngredientBlockers.eOilSpill||(cell.CELL_BLOCKER == IngredientBlockers.eCharcoal))
        {
            switch (blckAnim)
            {
                case BlockerAnimations.eDrop:
                    resVal = "flying";
                    break;
                case BlockerAnimations.eDestroy:
                    resVal = "clean_{0}";
                    break;
                case BlockerAnimations.eIdle:
                    resVal = "idle_{0}";
                    break;
				case BlockerAnimations.eSpawn:
					resVal = "spill_{0}";
					break;
				default:
                    resVal = string.Empty;
                    break;
            }
			// Strength fills the placeholder, so strength 2 destroyed gives "clean_2". "flying"
			// has no placeholder and is returned unchanged.
			resVal = string.Format(resVal, cell.BLOCKER_STRENGTH);
        }

        return resVal;
    }



    /// <summary>
    /// Gets the name of the skin.
    /// </summary>
    /// <returns>The skin name.</returns>
    /// <param name="cell">Cell.</param>
    public string getSkinName(RYCell cell)
    {
        int store = (int)cell.CELL_INDEX;
        // Cell indices outside the six skin names, including negatives, get "default".
        if (store < 0 || store >= m_IngridientSkinNames.Length)
        {
            return "default";
        }
        return m_IngridientSkinNames [store];
	}

    /// <summary>
    /// Gets the skeleton data for flying.
    /// </summary>
    /// <returns>The skeleton data for flying.</returns>
    /// <param name="index">Index.</param>
    /// <param name="inSet">In set.</param>
    public SkeletonDataAsset getSkeletonDataForFlying(IngredientsType index, IngredientSet inSet)
	{
		// Flying variant of the ingredient-set skeleton. It shares the same cache row as the main
		// skeleton.
		return getSkeletonDataForCellFromResource(index, inSet, false);
	}

	public SkeletonDataAsset getSkeletonDataForCell(IngredientsType index, IngredientSet inSet)
	{
		// Main variant of the same lookup getSkeletonDataForFlying uses, with the same
		// meat-to-vegetable redirection.
		return getSkeletonDataForCellFromResource(index, inSet, true);
	}

	/// <summary>
	/// Goes through the per-blocker cache, which decides between Resources and asset bundle on
	/// first load.
	/// </summary>
	public SkeletonDataAsset getBlockerSkeletonData(Almevia.IngredientBlockers blocker)
	{
		return getBlockerSkeletonDataFromResource(blocker);
	}

	public Sprite getHiddenObjectSprite()
	{
		bool isCandy = true;
		// Only the first hidden-object goal decides, because of the break. With no such goal,
		// isCandy stays true and the candy sprite is used.
		for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
		{  // if there are more than 1 hidden object goals, Default to marsh mellows
			GoalDetail details = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
			if(details.GOAL_TYPE == GoalType.eHiddenObject)
			{
				HiddenObjectVariations var = (HiddenObjectVariations)details.SubType;
				if(var != HiddenObjectVariations.eCandy)
				{  // mixed hidden items
					isCandy = false;
				}
				break;
			}
		}
		if(isCandy)
		{
			// Both sprites are loaded from Resources only when the field is null, which is the
			// case after clearGridSpines.
			if(mCandySpite == null)
			{
				mCandySpite = Resources.Load<Sprite>("GridItems/candy_butterscotch");
			}
			return mCandySpite;
		}
		else
		{
			if(mMarshamallowSpite == null)
			{
				mMarshamallowSpite = Resources.Load<Sprite>("GridItems/marshmellow");
			}
			return mMarshamallowSpite;
		}
	}

	public SkeletonDataAsset getIceSkeletonData()
	{
		bool isCandy = true;
		for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
		{  // if there are more than 1 hidden object goals, Default to marsh mellows
			GoalDetail details = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
			if(details.GOAL_TYPE == GoalType.eHiddenObject)
			{
				HiddenObjectVariations var = (HiddenObjectVariations)details.SubType;
				if(var != HiddenObjectVariations.eCandy)
				{  // mixed hidden items
					isCandy = false;
				}
				break;
			}
		}

		// The ice skeleton is loaded from Resources once and reused until clearGridSpines clears
		// it.
		if (m_IceSkeletonResourceLoad == null)
		{
				string buildingString= "GridItems/item/ice_SkeletonData";
				m_IceSkeletonResourceLoad = Resources.Load(buildingString) as SkeletonDataAsset;
		}

			return m_IceSkeletonResourceLoad;
	}


    public Sprite GetBaseForIngredient(IngredientsType inType)
    {
        Sprite temp = null;
        // First platform row whose ingredient type matches wins; null means no base sprite.
        for (int i = 0; i < mPlatforms.Length; i++)
        {
            if (mPlatforms[i].mIngredientType == inType)
            {
                temp = mPlatforms[i].mChefPlatform;
                break;
            }
        }
        return temp;
    }


    #region Skeleton Resource Load methods

    /// <summary>
    /// Resolves the skeleton for an ingredient type and set, caching the ingredient-set skeletons
    /// as main and flying pairs. isMain selects which half of the pair is returned.
    /// </summary>
    SkeletonDataAsset getSkeletonDataForCellFromResource(IngredientsType index, IngredientSet inSet, bool isMain)
	{
		// A meat set only serves eMeat ingredients. Any other type requested under the meat set is
		// redirected to the vegetable skeletons.
		if (index != IngredientsType.eMeat && (inSet == Almevia.IngredientSet.eMeat))
		{
			inSet = Almevia.IngredientSet.eVegetable;
		}
		
        SkeletonDataAsset returnVal = null;

		bool isItemTypes = false;
        int itemcount = mItemsTypes.Count;
        // Checks whether the type is one of the five item-like types that have their own
        // skeletons.
        for (int i = 0; i < itemcount; i++)
        {
            if (index == mItemsTypes[i]) { isItemTypes = true; break; }
        }

		bool isCandyTypes = false;
      isCandyTypes = RYGamePlayer.SharedInstance().IsCandyTypeIngredient(index);

        // Priority order: item types, star, broom stick, generic item, candy types, then the
        // ingredient-set skeletons.
        if (isItemTypes)
        {
            returnVal = getNewItemsSpineFromResourceLoad(index);
        }
        else if (index == IngredientsType.eStar)
        {
            returnVal = mStarSpine;
		}
		else if (index == IngredientsType.eBroomStick)
		{
			returnVal = getBroomStickSkeletonDataFromResource();
		}
		else if (index == IngredientsType.eItem)
		{
			returnVal = getItemSpineFromResourceLoad();
		}
		else if(isCandyTypes)
		{
			returnVal = getCandiesDataFromResource();
		}
		else
		{
			bool isSkeletonLoaded = false;
			
			// Looks for an existing cache row for the set; the first matching row supplies the
			// asset.
			if (m_IngredientSetResourceLoad != null && m_IngredientSetResourceLoad.Count > 0)
			{
				for (int i = 0; i < m_IngredientSetResourceLoad.Count; i++)
				{
					if (inSet == m_IngredientSetResourceLoad[i].m_set)
					{
						isSkeletonLoaded = true;
						if (isMain)
						{
							returnVal = m_IngredientSetResourceLoad[i].m_Mainasset;
						}
						else
						{
							returnVal = m_IngredientSetResourceLoad[i].m_Flyingasset;
						}
						
						break;
					}
				}
			}
			
			if (!isSkeletonLoaded)
			{
				if (m_IngredientSetResourceLoad == null)
				{
					m_IngredientSetResourceLoad = new List<IngredientSetResourceLoad>();
				}
				
				// The first request for a set loads both the main and the flying skeleton and
				// stores them together. Later calls for either isMain value reuse that row.
				string mainAssetResourcePath = getResourcePathForIngredientSet(inSet, true);
				
				SkeletonDataAsset mainAsset = Resources.Load(mainAssetResourcePath) as SkeletonDataAsset;
				
				
				string flyingAssetResourcePath = getResourcePathForIngredientSet(inSet, false);
				
				SkeletonDataAsset flyingAsset = Resources.Load(flyingAssetResourcePath) as SkeletonDataAsset;
				
				m_IngredientSetResourceLoad.Add(new IngredientSetResourceLoad(inSet, mainAsset, flyingAsset));
				
				if (isMain)
				{
					// The new row was appended last, so the value is read from the end of the
					// list.
					returnVal = m_IngredientSetResourceLoad[m_IngredientSetResourceLoad.Count - 1].m_Mainasset;
				}
				else
				{
					returnVal = m_IngredientSetResourceLoad[m_IngredientSetResourceLoad.Count - 1].m_Flyingasset;
				}
			}
			
		}
		
		return returnVal;
		
	}

	public Sprite getHorizontalBoosterIndiviualSprites(IngredientsType type)
	{
		// Type value minus one indexes the sprite array. An index outside the array is caught and
		// entry 0 is returned instead.
		int index = (int)type - 1;
		try
		{
			return mHorizontalBoosterIndiviualSprite[index];
		}
		catch
		{
			return mHorizontalBoosterIndiviualSprite[0];

		}
	}
	public Sprite getDiagonalBoosterIndiviualSprites(IngredientsType type)
	{
		// Same indexing and fallback as the horizontal variant, over the diagonal sprite array.
		int index = (int)type - 1;
		try
		{
			return mDiagonalBoosterIndiviualSprite[index];
		}
		catch
		{
			return mDiagonalBoosterIndiviualSprite[0];

		}
	}

    SkeletonDataAsset getBlockerSkeletonDataFromResource(IngredientBlockers blocker)
	{

		SkeletonDataAsset returnVal = null;
		
		bool isBlockerLoaded = false;
		// Reuses a cached skeleton when one was loaded for this blocker since the last
		// clearGridSpines.
		if (m_BlockersResourceLoad != null&&m_BlockersResourceLoad.Count>0)
		{
			for (int i = 0; i < m_BlockersResourceLoad.Count; i++)
			{
				if (m_BlockersResourceLoad[i].m_blockerType == blocker)
				{
					isBlockerLoaded = true;
					returnVal = m_BlockersResourceLoad[i].m_skeletonData;
					break;
				}
			}
		}
		
		if (!isBlockerLoaded)
		{
			if (m_BlockersResourceLoad == null)
			{
				m_BlockersResourceLoad = new List<BlockerContents>();
			}
			// The bundle manager decides the source: blockers not flagged as bundle blockers load
			// from Resources under "Blockers/", the rest load from their asset bundle.
			if (!RYAssetBundleManager.SharedInstance().IsBlockerFromBundle(blocker))
			{
				string blockerAssetResourcepath = getResourcePathForBlocker(blocker);
				SkeletonDataAsset blockerAsset = Resources.Load(blockerAssetResourcepath) as SkeletonDataAsset;
				
				BlockerContents contents = new BlockerContents(blocker, blockerAsset);
				m_BlockersResourceLoad.Add(contents);
			}
			else
			{
			
				SkeletonDataAsset blockerAsset = GetBlockerSpineAssetFromAssetBundle(blocker);

				BlockerContents contents = new BlockerContents(blocker, blockerAsset);
				m_BlockersResourceLoad.Add(contents);
			}
			// The entry just appended is last in the list, so its asset is the result, even if
			// that asset is null.
			returnVal = m_BlockersResourceLoad[m_BlockersResourceLoad.Count - 1].m_skeletonData;

        }
        return returnVal;
    }

	/// <summary>
	/// Gets the booster skeleton data from resource.
	/// </summary>
	/// <returns>The booster skeleton data from resource.</returns>
	/// <param name="booster">Booster.</param>
    public SkeletonDataAsset getBoosterSkeletonDataFromResource(IngredientBoosters booster)
    {
        // Returns a booster skeleton, loading it from Resources and adding it to
        // mBoosterSkeletonData the first time each booster is requested.
        SkeletonDataAsset retVal = null;
        // A null list means nothing is cached yet; the first request creates the list and loads
        // that booster's skeleton.
        if (mBoosterSkeletonData == null)
        {
            mBoosterSkeletonData = new List<BoosterSkeletonData>();
			string path = "Ingredients/Boosters/booster_SkeletonData";
				
				// Every booster uses booster_SkeletonData except extra-match and the rotator,
				// which share extramatch_booster_SkeletonData. Each booster still gets its own
				// cache row pointing to the shared asset.
				switch (booster)
				{
					case IngredientBoosters.eHorizontalBooster:
					case IngredientBoosters.eVerticalBooster:
					case IngredientBoosters.eConverterBooster:
					case IngredientBoosters.e3MovesBooster:
					case IngredientBoosters.eBomberBooster:
					case IngredientBoosters.eCrossBlaster:
					case IngredientBoosters.eMultipleIngredientConverter:
					case IngredientBoosters.ePestBuster:
					case IngredientBoosters.eDiagonalBooster:
					case IngredientBoosters.eMagicalHatBooster:
						path = "Ingredients/Boosters/booster_SkeletonData";
						break;
					case IngredientBoosters.eExtraMatchBooster:
						path = "Ingredients/Boosters/extramatch_booster_SkeletonData";
						break;
					case IngredientBoosters.eIngredientRotator:
						path = "Ingredients/Boosters/extramatch_booster_SkeletonData";
						break;
					default:
						path = "Ingredients/Boosters/booster_SkeletonData";
						break;
				}

				SkeletonDataAsset data = Resources.Load(path) as SkeletonDataAsset;
            mBoosterSkeletonData.Add(new BoosterSkeletonData(booster, data));
            retVal = data;
        }
        else
        {
            // Searches the cached rows for this booster; the first matching row wins.
            for (int i = 0; i < mBoosterSkeletonData.Count; i++)
            {
                if (mBoosterSkeletonData[i].m_ingredientBooster == booster)
                {
                    retVal = mBoosterSkeletonData[i].m_skeletonData;
                    break;
                }
            }
            // Not cached yet, so it loads with the same path rule as above and appends a new row.
            if (retVal == null)
            {
				string path = "Ingredients/Boosters/booster_SkeletonData";

				switch (booster)
				{
					case IngredientBoosters.eHorizontalBooster:
					case IngredientBoosters.eVerticalBooster:
					case IngredientBoosters.eConverterBooster:
					case IngredientBoosters.e3MovesBooster:
					case IngredientBoosters.eBomberBooster:
					case IngredientBoosters.eCrossBlaster:
					case IngredientBoosters.eMultipleIngredientConverter:
					case IngredientBoosters.ePestBuster:
					case IngredientBoosters.eDiagonalBooster:
					case IngredientBoosters.eMagicalHatBooster:
						path = "Ingredients/Boosters/booster_SkeletonData";
						break;
					case IngredientBoosters.eExtraMatchBooster:
						path = "Ingredients/Boosters/extramatch_booster_SkeletonData";
						break;
					case IngredientBoosters.eIngredientRotator:
						path = "Ingredients/Boosters/extramatch_booster_SkeletonData";
						break;
					default:
						path = "Ingredients/Boosters/booster_SkeletonData";
						break;
				}
                SkeletonDataAsset data = Resources.Load(path) as SkeletonDataAsset;
                mBoosterSkeletonData.Add(new BoosterSkeletonData(booster, data));
                retVal = data;
            }
        }
        return retVal;
    }

	public SkeletonDataAsset getTrackSkeletonDataFromResource()
	{
		// Loaded once from Resources and kept until clearGridSpines clears it.
		if (m_TrackSkeletonResourceLoad == null)
		{
			string buildingString = "GridItems/track_SkeletonData";
			m_TrackSkeletonResourceLoad =
				Resources.Load(buildingString) as SkeletonDataAsset;
		}

		return m_TrackSkeletonResourceLoad;
	}

	public SkeletonDataAsset getBroomStickSkeletonDataFromResource()
	{
		// Same lazy-load pattern for the broom-stick skeleton, which
		// getSkeletonDataForCellFromResource serves for eBroomStick cells.
		if (m_BroomStickSkeletonResourceLoad == null)
		{
			string buildingString = "GridItems/BroomStick/broom_SkeletonData";
			 m_BroomStickSkeletonResourceLoad =
				Resources.Load(buildingString) as SkeletonDataAsset;
		}

		return m_BroomStickSkeletonResourceLoad;
	}

	public SkeletonDataAsset getCandiesDataFromResource()
	{
		// Loaded once and shared by every candy-type ingredient.
		if(m_CandiesSkeletonResourceLoad == null)
		{
			string buildingString = "GridItems/candies/cake_SkeletonData";
			m_CandiesSkeletonResourceLoad = Resources.Load (buildingString) as SkeletonDataAsset;
		}
		return m_CandiesSkeletonResourceLoad;
	}

	public  SkeletonDataAsset getNapkinSkeletonDataFromResource()
    {
        // Lazy-loaded napkin skeleton, returned by getNapkinSkeletonData.
        if (mNapkinSpineResourceLoad == null)
        {
            string p = "GridItems/cookie/cookie_SkeletonData";
            mNapkinSpineResourceLoad = Resources.Load(p) as SkeletonDataAsset;
        }
        return mNapkinSpineResourceLoad;
    }

    public SkeletonDataAsset getPortalSkeletonDataFromResource()
    {
        // Lazy-loaded portal skeleton, returned by getPortalSkeletonData.
        if (mPortalSpineResourceLoad == null)
        {
            string p = "GridItems/portal_SkeletonData";
            mPortalSpineResourceLoad = Resources.Load(p) as SkeletonDataAsset;
        }
        return mPortalSpineResourceLoad;
    }


    public SkeletonDataAsset getStickSkeletonDataFromResource()
	{
		// Lazy-loaded side-blocker skeleton, returned by getStickSkeletonData.
		if (mStickSpineResourceLoad == null)
		{
			string path = "GridItems/side_blocker_SkeletonData";
			mStickSpineResourceLoad = Resources.Load(path) as SkeletonDataAsset;
		}

		return mStickSpineResourceLoad;
	}


    #region new item similar to cell

    /// <summary>
    /// Each of the five item-like types has its own lazily loaded skeleton and cache field.
    /// </summary>
    public SkeletonDataAsset getNewItemsSpineFromResourceLoad(IngredientsType type)
    {
        if (type == IngredientsType.eHumptyDumpty)
        {
            if (mHumpyDumpySpineResourceLoad == null)
            {
                string path = "GridItems/item/humpty_SkeletonData";
                mHumpyDumpySpineResourceLoad = Resources.Load(path) as SkeletonDataAsset;
            }
            return mHumpyDumpySpineResourceLoad;
        }
        else if (type == IngredientsType.eGummyBear)
        {
            if (mGummyBearSpineResourceLoad == null)
            {
                string path = "GridItems/item/gummy_bear_SkeletonData";
                mGummyBearSpineResourceLoad = Resources.Load(path) as SkeletonDataAsset;
            }
            return mGummyBearSpineResourceLoad;
        }
        else if (type == IngredientsType.eFrenchFries)
        {
            if (mFrenchFriesSpineResourceLoad == null)
            {
                string path = "GridItems/item/french_fries_SkeletonData";
                mFrenchFriesSpineResourceLoad = Resources.Load(path) as SkeletonDataAsset;
            }
            return mFrenchFriesSpineResourceLoad;
        }
        else if (type == IngredientsType.eDonut)
        {
            if (mDoNutSpineResourceLoad == null)
            {
                string path = "GridItems/item/doughnut_SkeletonData";
                mDoNutSpineResourceLoad = Resources.Load(path) as SkeletonDataAsset;
            }
            return mDoNutSpineResourceLoad;
        }
        else if (type == IngredientsType.eConeGirl)
        {
            if (mConeGirlSpineResourceLoad == null)
            {
                string path = "GridItems/item/icecream_SkeletonData";
                mConeGirlSpineResourceLoad = Resources.Load(path) as SkeletonDataAsset;
            }
            return mConeGirlSpineResourceLoad;
        }
        else
        {
            // Any other type falls back to the generic item skeleton.
            return getItemSpineFromResourceLoad();
        }
    }


    #endregion


    public SkeletonDataAsset getItemSpineFromResourceLoad()
	{
        // Generic item skeleton, used for eItem cells and as the fallback for item types without
        // their own skeleton.
        if (mItemSpineResourceLoad == null)
		{
            string path = "GridItems/item/android_man_SkeletonData";
            mItemSpineResourceLoad = Resources.Load(path) as SkeletonDataAsset;
		}
        return mItemSpineResourceLoad;
	}

	string getResourcePathForIngredientSet(IngredientSet inSet, bool isMain)
	{
		// Resources path of the main or flying skeleton for an ingredient set. Sets other than
		// fruits, meat and vegetable give an empty path.
		string retVal = string.Empty;
		switch (inSet)
		{
			case IngredientSet.eFruits:
				if (isMain)
					retVal = "Ingredients/Fruits/fruity_SkeletonData";
				else
					retVal = "Ingredients/Fruits/fruity_flying_SkeletonData";
				break;
			case IngredientSet.eMeat:
				if (isMain)
					retVal = "Ingredients/Meat/meaty_SkeletonData";
				else
					retVal = "Ingredients/Meat/meaty_flying_SkeletonData";
				break;
			case IngredientSet.eVegetable:
				if (isMain)
					retVal = "Ingredients/Vegetables/ingredients_SkeletonData";
				else
					retVal = "Ingredients/Vegetables/ingredients_flying_SkeletonData";
				break;

		}

		return retVal;


	}

    /// <summary>
    /// Gets the name of the blocker resource.
    /// </summary>
    /// <returns>The blocker resource name.</returns>
    /// <param name="block">Block.</param>
    string getBlockerResourceName(IngredientBlockers block)
    {
		// Asset names inside the blocker bundles, without folder or extension;
		// GetBlockerSpineAssetFromAssetBundle adds ".asset". Several blocker kinds share one
		// skeleton, such as all counter blockers, all five pots and both crates, and unlisted
		// blockers give an empty name.
		string returnVal = string.Empty;
        switch (block)
        {
            case IngredientBlockers.eBreakableBlocker:
				returnVal = "sink_blocker_SkeletonData";
                break;
            case IngredientBlockers.eOilSpill:
				returnVal = "oilspill_SkeletonData";
                break;
			case IngredientBlockers.eCharcoal:
				returnVal = "charcoal_SkeletonData";
				break;

			case IngredientBlockers.eFungus:
				returnVal = "fungus_SkeletonData";
                break;
            case IngredientBlockers.eSelfSameColorEater:
				returnVal = "eater_rat_SkeletonData";
                break;
			case IngredientBlockers.eColorEater:
				returnVal = "eater_rat_SkeletonData";
				break;
			case IngredientBlockers.eStagnantCounterBlocker:
				returnVal = "counter_blocker_SkeletonData";
				break;
			case IngredientBlockers.eGarabage:
                returnVal = "garbage_blocker_SkeletonData";
                break; 
            case IngredientBlockers.eWaterSink4:
                returnVal = "sink_blocker_SkeletonData";
                break;
            case IngredientBlockers.eRedPot:
            case IngredientBlockers.ePinkPot:
            case IngredientBlockers.eGreenPot:
            case IngredientBlockers.eYellowPot:
            case IngredientBlockers.eBrownPot:
                returnVal = "spider_SkeletonData";
                break;
            case IngredientBlockers.eWoodenCrate:
                returnVal = "crab_SkeletonData";
                break;
            case IngredientBlockers.eCrabCrate:
                returnVal = "crab_SkeletonData";
                break;
            case IngredientBlockers.ePlant:
                returnVal = "red_plant_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBreadToaster:
                returnVal = "toaster_SkeletonData";
                break;
			case IngredientBlockers.ePopCornMachine:
				returnVal = "popcorn_machine_SkeletonData";
				break;
            case IngredientBlockers.eChocolateMonster:
                returnVal = "chocolate_eater_SkeletonData";
                break;
            case IngredientBlockers.ePizza:
                returnVal = "pizza_SkeletonData";
                break;
            case IngredientBlockers.eRainbowCake:
                returnVal = "rainbow_donut_SkeletonData";
                break;
			case IngredientBlockers.eEssenceBottle:
				returnVal = "rainbow_donut_SkeletonData";
				break;
            case IngredientBlockers.eJamJarStack:
                returnVal = "jam_jar_stack_SkeletonData";
                break;
            case IngredientBlockers.eGroceryBag:
                returnVal = "grocery_bag_SkeletonData";
                break;

            case IngredientBlockers.ePumpkin:
                returnVal = "blocker_pumpkin_SkeletonData";
                break;

			case IngredientBlockers.eCandyBasket:
				returnVal = "chocolate_box_SkeletonData";
				break;
			case IngredientBlockers.eStationaryChickenEgg:
				returnVal = "chik_SkeletonData";
				break;
			case IngredientBlockers.eGarden:
				returnVal = "garden_blocker_SkeletonData";
				break;
			case IngredientBlockers.eDesert:
				returnVal = "desert_blocker_SkeletonData";
				break;
			case IngredientBlockers.eBread:
				returnVal = "bread_SkeletonData";
				break;
			case IngredientBlockers.ePopCorn:
				returnVal = "popcorn_SkeletonData";
				break;
			case IngredientBlockers.eGrinder:
				returnVal = "desert_blocker_SkeletonData";
				break;
			case IngredientBlockers.eNormalCounterBlocker:
				returnVal = "counter_blocker_SkeletonData";
				break;
			case IngredientBlockers.eMovingCounterBlocker:
				returnVal = "counter_blocker_SkeletonData";
				break;
			    case IngredientBlockers.eColorStagnantCounterBlocker:
				returnVal = "counter_blocker_SkeletonData";
				break;
			    case IngredientBlockers.eColorNormalCounterBlocker:
				returnVal = "counter_blocker_SkeletonData";
				break;
			    case IngredientBlockers.eColorMovingCounterBlocker:
				returnVal = "counter_blocker_SkeletonData";
				break;
			case IngredientBlockers.eBlueberry:
				returnVal = "blue_berry_SkeletonData";
				break;
            case IngredientBlockers.eJumpingChocolateMonster:
				returnVal = "chocolate_eater_SkeletonData";
				break;
			case IngredientBlockers.eWobblyJelly:
				returnVal = "wobbly_jelly_SkeletonData";
				break;
			case IngredientBlockers.eMussels:
				returnVal = "mussels_SkeletonData";
				break;
			default:
                break;
        }
        return returnVal;
    }

    string getResourcePathForBlocker(IngredientBlockers block)
	{
		// Resources paths under "Blockers/", used when the bundle manager does not flag a blocker
		// as bundle-based. eJamJarQueue has a path here but no bundle name in
		// getBlockerResourceName.
		string returnVal = string.Empty;
		switch (block)
		{
			case IngredientBlockers.eBreakableBlocker:
				returnVal = "Blockers/sink_blocker_SkeletonData";
				break;
			case IngredientBlockers.eOilSpill:
				returnVal = "Blockers/oilspill_SkeletonData";
				break;
			case IngredientBlockers.eCharcoal:
				returnVal = "Blockers/charcoal_SkeletonData";
				break;

			case IngredientBlockers.eFungus:
				returnVal = "Blockers/fungus_SkeletonData";
				break;
			case IngredientBlockers.eSelfSameColorEater:
				returnVal = "Blockers/eater_rat_SkeletonData";
				break;
			case IngredientBlockers.eColorEater:
				returnVal = "Blockers/eater_rat_SkeletonData";
				break;
			case IngredientBlockers.eStagnantCounterBlocker:
				returnVal = "Blockers/counter_blocker_SkeletonData";
				break;
			case IngredientBlockers.eGarabage:
				returnVal = "Blockers/garbage_blocker_SkeletonData";
				break;
			case IngredientBlockers.eWaterSink4:
				returnVal = "Blockers/sink_blocker_SkeletonData";
				break;
			case IngredientBlockers.eRedPot:
			case IngredientBlockers.ePinkPot:
			case IngredientBlockers.eGreenPot:
			case IngredientBlockers.eYellowPot:
			case IngredientBlockers.eBrownPot:
				returnVal = "Blockers/spider_SkeletonData";
				break;
			case IngredientBlockers.eWoodenCrate:
				returnVal = "Blockers/crab_SkeletonData";
				break;

            case IngredientBlockers.eCrabCrate:
                returnVal = "Blockers/crab_SkeletonData";
                break;
            case IngredientBlockers.ePlant:
                returnVal = "Blockers/red_plant_blocker_SkeletonData";
                break;
            case IngredientBlockers.eBreadToaster:
                returnVal = "Blockers/toaster_SkeletonData";
                break;
			case IngredientBlockers.ePopCornMachine:
				returnVal = "Blockers/popcorn_machine_SkeletonData";
				break;
            case IngredientBlockers.eChocolateMonster:
                returnVal = "Blockers/chocolate_eater_SkeletonData";
                break;
            case IngredientBlockers.ePizza:
                returnVal = "Blockers/pizza_SkeletonData";
                break;
            case IngredientBlockers.eRainbowCake:
                returnVal = "Blockers/rainbow_donut_SkeletonData";
                break;
            case IngredientBlockers.eEssenceBottle:
                returnVal = "Blockers/rainbow_donut_SkeletonData";
                break;
            case IngredientBlockers.eJamJarStack:
                returnVal = "Blockers/jam_jar_stack_SkeletonData";
                break;
            case IngredientBlockers.eJamJarQueue:
                returnVal = "Blockers/jam_jar_stack_SkeletonData";
                break;
			case IngredientBlockers.eCandyBasket:
				returnVal = "Blockers/chocolate_box_SkeletonData";
				break;
			case IngredientBlockers.eStationaryChickenEgg:
				returnVal = "Blockers/chik_SkeletonData";
				break;

			case IngredientBlockers.eGarden:
				returnVal = "Blockers/garden_blocker_SkeletonData";
				break;
			case IngredientBlockers.eDesert:
				returnVal = "Blockers/desert_blocker_SkeletonData";
				break;
			case IngredientBlockers.eBread:
				returnVal = "Blockers/bread_SkeletonData";
				break;
			case IngredientBlockers.ePopCorn:
				returnVal = "Blockers/popcorn_SkeletonData";
				break;
            case IngredientBlockers.eGrinder:
                returnVal = "Blockers/desert_blocker_SkeletonData";
                break;
            case IngredientBlockers.eNormalCounterBlocker:
				returnVal = "Blockers/counter_blocker_SkeletonData";
				break;
			case IngredientBlockers.eMovingCounterBlocker:
				returnVal = "Blockers/counter_blocker_SkeletonData";
				break;
			    case IngredientBlockers.eColorStagnantCounterBlocker:
				returnVal = "Blockers/counter_blocker_SkeletonData";
				break;
			    case IngredientBlockers.eColorNormalCounterBlocker:
				returnVal = "Blockers/counter_blocker_SkeletonData";
				break;
			    case IngredientBlockers.eColorMovingCounterBlocker:
				returnVal = "Blockers/counter_blocker_SkeletonData";
				break;
		case IngredientBlockers.eBlueberry:
				returnVal = "Blockers/blue_berry_SkeletonData";
				break;
           	case IngredientBlockers.eJumpingChocolateMonster:
				returnVal = "Blockers/chocolate_eater_SkeletonData";
				break;
			case IngredientBlockers.eWobblyJelly:
				returnVal = "Blockers/wobbly_jelly_SkeletonData";
				break;
			case IngredientBlockers.eMussels:
				returnVal = "Blockers/desert_blocker_SkeletonData";	
				break;
			default:
                break;
        }
        return returnVal;
    }
    #endregion

    /// <summary>
    /// Drops every cached grid skeleton and sprite reference, including the inspector-assigned box,
    /// marshmallow and candy assets and the booster list, so later requests reload them from
    /// Resources.
    /// </summary>
    public void clearGridSpines()
	{
		m_BlockersResourceLoad = null;
		m_IngredientSetResourceLoad = null;
		m_BoosterSkeletonResourceLoad = null;
		m_TrackSkeletonResourceLoad = null;
		m_BoxSpineAsset = null;
		 m_BroomStickSkeletonResourceLoad = null;
		m_IceSkeletonResourceLoad = null;
		mItemSpineResourceLoad = null;
		mStickSpineResourceLoad = null;
        mNapkinSpineResourceLoad = null;
        mHumpyDumpySpineResourceLoad = null;
        mGummyBearSpineResourceLoad = null;
        mFrenchFriesSpineResourceLoad = null;
        mDoNutSpineResourceLoad = null;
        mConeGirlSpineResourceLoad = null;

        mCandySpite = null;
        mMarshamallowSpite = null;
		m_CandiesSkeletonResourceLoad = null;
        mBoosterSkeletonData= null;
        // Runs after the references are cleared, so Unity can free assets that nothing references
        // any longer.
        Resources.UnloadUnusedAssets();
	}

    public void unloadUnusedAssetsSmartly()
	{
	}

	/// <summary>
	/// Warms the caches for the current level before play. It loads blocker skeletons from the
	/// initial layout, one booster skeleton, every dynamic blocker in the level config, and the
	/// current set's flying ingredient skeleton. GetAnimationStateData makes each asset build its
	/// data now rather than on first animation.
	/// </summary>
	public void loadsAssetsSmartly()
	{
		// The initial layout for the player's current level; a null layout skips the grid scan.
		RYCellDetails[,] cellArray = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);

		SkeletonDataAsset temp = null;
		if( cellArray != null)
		{
			// Row and column bounds are queried from the grid config for the current level on
			// every loop test.
			for (int i = 0; i < RYGridConfigManger.Instance().gridMaxRowCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL); i++)
			{
				for (int j = 0; j < RYGridConfigManger.Instance().gridMaxColumnCount(RYGamePlayer.SharedInstance().CURRENT_LEVEL); j++)
				{
					if (cellArray[i, j] != null)
					{


						// A blocker value of 0 is skipped; nonzero values go through the blocker
						// cache, which may load from Resources or a bundle.
						if (cellArray[i, j].INGREDIENT_BLOCKER != 0)
						{
							temp = getBlockerSkeletonData(cellArray[i, j].INGREDIENT_BLOCKER);
						}
						
						if(temp != null)
						{
							temp.GetAnimationStateData();
						}
						
					}
				}
			}
		}

        // load all boosters
        temp = getBoosterSkeletonData(1, IngredientsType.eVeggies);
        // getBoosterSkeletonData with mask 1 goes through the booster search, so the first booster
        // whose bits overlap 1 is loaded and cached.
        temp.GetAnimationStateData();

        // load all possible dynamic blockers
        List<object> dbCon = RYGridConfigManger.Instance().getDynamicBlockerConfig();
        if (dbCon != null)
        {
			for (int i = 0; i < dbCon.Count; i++)
			{
				List<object> subDb = dbCon[i] as List<object>;
                // The first value of each dynamic-blocker record, divided by 10 with integer
                // division, is the blocker value; for example 53 gives 5.
                IngredientBlockers blocker = (IngredientBlockers)(Convert.ToInt32(subDb[0]) / 10);
                temp = getBlockerSkeletonData(blocker);
                if (temp != null)
                {
                    temp.GetAnimationStateData();
                }
            }
        }
		// Only the flying skeleton is requested, but getSkeletonDataForCellFromResource loads the
		// set's main skeleton into the same cache row. Because eFruits is not eMeat, a meat-set
		// level warms the vegetable pair.
		temp = getSkeletonDataForFlying (Almevia.IngredientsType.eFruits, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());

			if(temp != null)
			{
				temp.GetAnimationStateData();
			}
		}

	/// <summary>
	/// Score text tint for the five basic ingredient types; other types use white.
	/// </summary>
	public Color getScoreTextColor(IngredientsType type)
	{
		Color returnColor = Color.white;
		switch (type)
		{
			case IngredientsType.eSpices:
				returnColor = new Color(218f / 255f, 112f / 255f, 0f / 255f,1f);
				break;
			case IngredientsType.eVeggies:
				returnColor = new Color(65f / 255f, 142f / 255f, 27f / 255f,1f);
				break;
			case IngredientsType.eFruits:
				returnColor = Color.red;
				break;
			case IngredientsType.eMilkProducts:
				returnColor = Color.yellow;
				break;
			case IngredientsType.eMeat:
				returnColor = new Color(245f / 255f, 115f / 255f, 136f / 255f, 1f);
				break;
		}
		return returnColor;
	}

	public Material getBlockerParticlematerial(IngredientBlockers blocker)
	{
		Material retVal = null;
		// First row whose blocker matches supplies the material; null when no row matches.
		for (int i = 0; i < mBlockerParticle.Length; i++)
		{
			if (mBlockerParticle[i].m_blocker == blocker)
			{
				retVal = mBlockerParticle[i].m_material;
				break;
			}
		}

		return retVal;
	}

	public Material getStainDropmaterial(IngredientsType type)
	{
		Material retVal = null;
		// First row whose ingredient type matches supplies the material; null otherwise.
		for (int i = 0; i < mStainInfoList.Length; i++)
		{
			if (mStainInfoList[i].m_type == type)
			{
				retVal = mStainInfoList[i].m_material;
				break;
			}
		}

		return retVal;
	}

	public Material getSideBlockerMaterial(SideBlockerSkin inSkin)
	{
		Material retVal = null;
		// First row whose skin matches supplies the material; null otherwise.
		for (int i = 0; i < mSideBlockerParticle.Length; i++)
		{
			if (mSideBlockerParticle[i].m_skinType == inSkin)
			{
				retVal = mSideBlockerParticle[i].m_material;
				break;
			}
		}

		return retVal;
	}


    /// <summary>
    /// Animation names for large blockers. Templates are chosen by blocker kind, and strength is
    /// then capped at 4 and formatted in.
    /// </summary>
    public string getLargeBlockerAnimationNames (IngredientBlockers blocker,int strength, CellAnimations anim)
	{
		string retsVal = string.Empty;
        string defaultIdle = "b_lvl_{0}_idle";
        string defaultBreak = "b_lvl_{0}_break";


        if (blocker == IngredientBlockers.ePizza)
        {
            defaultIdle = "b_lvl_{0}_idle";
            defaultBreak = "b_lvl_{0}_break";
        }
        else if (blocker == IngredientBlockers.eGroceryBag)
        {
            defaultIdle = "idle_c";
            defaultBreak = "drop_c";
        }
        else if (blocker == IngredientBlockers.eCandyBasket)
        {
            defaultIdle = "b_lvl_{0}_idle";
            defaultBreak = "b_lvl_{0}_break";
        }
        else if (blocker == IngredientBlockers.eRainbowCake)
        {
            // Rainbow cake and essence bottle names are fixed at level 1, so strength has no
            // effect on them.
            defaultIdle = "b_lvl_1_idle";
            defaultBreak = "b_lvl_1_breaku";
        }
		else if (blocker == IngredientBlockers.eEssenceBottle)
		{
			defaultIdle = "b_lvl_1_idle";
			defaultBreak = "b_lvl_1_break";
		}
        else if (blocker == IngredientBlockers.eJamJarStack)
        {
            // Jam jar names build the strength in by concatenation before the cap, so it is not
            // limited to 4. The later Format finds no placeholder.
            defaultIdle = "j_lvl_"+strength+"_idle";
            defaultBreak = "j_lvl_" + strength + "_break";
        }
        else if (blocker == IngredientBlockers.eJamJarQueue)
        {
            defaultIdle = "j_lvl_"+strength+"_idle";
            defaultBreak = "j_lvl_" + strength + "_break";
        }


        // eIdle and any unhandled animation play the idle name; only eChop plays the break name.
        retsVal = defaultIdle;

        switch (anim)
		{
			case CellAnimations.eIdle:
				retsVal = defaultIdle;
				break;
			case CellAnimations.eChop:
				retsVal = defaultBreak;
                break;
            default:
                retsVal = defaultIdle;
                break;
        }
        // The idle and break templates differ for every blocker handled here, so strength is
        // always capped at 4 and formatted in. Pizza at strength 6 idles as "b_lvl_4_idle".
        if ((defaultIdle!=defaultBreak)||blocker== IngredientBlockers.ePizza || blocker == IngredientBlockers.eGroceryBag || blocker == IngredientBlockers.eCandyBasket  || blocker == IngredientBlockers.eRainbowCake||blocker == IngredientBlockers.eEssenceBottle)
		{
            strength = strength <= 4 ? strength : 4;

            retsVal = string.Format(retsVal, strength);
		}

		return retsVal;



    }

	public Sprite GetSpawnIndicatorSprite(IngredientBlockers blc)
	{
		Sprite spr = null;
		// First row matching the blocker type wins; null means no spawn indicator sprite.
		for (int i = 0; i < m_blockerSpawnIndicatorSprites.Length; i++)
		{
			if (m_blockerSpawnIndicatorSprites[i].m_blockerType == blc)
			{
				spr = m_blockerSpawnIndicatorSprites[i].m_blockerSprite;
				break;
			}
		}
		return spr;
	}

	public RYIngredientBottle GetIngredientBottle()
	{
		// The prefab's component is loaded from Resources once and kept. The prefab must exist and
		// carry an RYIngredientBottle.
		if(mIngredientBottle == null)
		{
			string buildingString = "GridItems/pIngredientBottle";
			GameObject go = Resources.Load(buildingString) as GameObject;
			mIngredientBottle = go.GetComponent<RYIngredientBottle>();
		}
		// Returns a new instance on every call; the caller owns it.
		RYIngredientBottle ingBottle = UnityEngine.Object.Instantiate(mIngredientBottle);
		return ingBottle;
	}
	#endregion

	#region Editor Classes

	/// <summary>
	/// Inspector row pairing a blocker with the particle material returned by
	/// getBlockerParticlematerial.
	/// </summary>
	[Serializable]
	class BlockerParticleInfo
	{
		[SerializeField]
		public Almevia.IngredientBlockers m_blocker;
		[SerializeField]
		public Material m_material;
	}

    /// <summary>
    /// Inspector row pairing an item-like ingredient type with its goal sprite.
    /// </summary>
    [Serializable]
    class ItemsInfo
    {
        [SerializeField]
        public IngredientsType m_type;
        [SerializeField]
        public Sprite m_sprite;
    }

    /// <summary>
    /// Inspector row pairing an ingredient type with the stain drop material.
    /// </summary>
    [Serializable]
	class StainDropInfo
	{
		[SerializeField]
		public IngredientsType m_type;
		[SerializeField]
		public Material m_material;
	}

	/// <summary>
	/// Inspector row pairing a side-blocker skin with its particle material.
	/// </summary>
	[Serializable]
	class SideBlockerParticleInfo
	{
		[SerializeField]
		public SideBlockerSkin m_skinType;
		[SerializeField]
		public Material m_material;
	}
	#region IAPItems

	/// <summary>
	/// Inspector row for virtual purchase item sprites; the first row is getSpriteForVirtualItem's
	/// fallback.
	/// </summary>
	[Serializable]
	class VirtualItemDetail
	{
		[SerializeField]
		public VirtualPurchaseItems m_item;
		[SerializeField]
		public Sprite m_itemSprite;
	}
    #endregion

	[Serializable]
	class RewardDetails
	{
		[SerializeField]
		public RewardTypes m_item;
		[SerializeField]
        public Sprite m_itemSprite;
	}

    /// <summary>
    /// Inspector row pairing an ingredient type with the base sprite GetBaseForIngredient returns.
    /// </summary>
    [Serializable]
    class ChefPlatform
    {
        [SerializeField]
        public IngredientsType mIngredientType;
        [SerializeField]
        public Sprite mChefPlatform;
    }

    /// <summary>
    /// Inspector row pairing a chef type with its hint sprite.
    /// </summary>
    [Serializable]
    class ChefsHints
    {
        [SerializeField]
        public ChefType mChefType;
        [SerializeField]
        public Sprite mSprite;
    }



    [Serializable]
	public class IngredientSetDetails
	{
		public Almevia.IngredientSet m_ingredientSet;
		public SkeletonDataAsset m_skeletonData;
		public SkeletonDataAsset m_flyingData;
	}

    /// <summary>
    /// Cache row created by getBoosterSkeletonDataFromResource, one per requested booster, even
    /// when two boosters share the same skeleton asset.
    /// </summary>
    [Serializable]
    public class BoosterSkeletonData
    {
        public IngredientBoosters m_ingredientBooster;
        public SkeletonDataAsset m_skeletonData;

        public BoosterSkeletonData(IngredientBoosters boost , SkeletonDataAsset data)
        {
            m_ingredientBooster = boost;
            m_skeletonData = data;
        }
    }

    

    #region miscellaneousClasses
    /// <summary>
    /// The six particle systems GetParticles chooses between; each must be assigned for its
    /// Particles member to return non-null.
    /// </summary>
    [Serializable]
    class ParticleEffect
    {
        [SerializeField]
		public ParticleSystem mRingParticle;
        [SerializeField]
		public ParticleSystem mGoldSparkles;
        [SerializeField]
		public ParticleSystem mSpiral;
        [SerializeField]
		public ParticleSystem mPopOut;
		[SerializeField]
		public ParticleSystem mRotatingBurst;
		[SerializeField]
		public ParticleSystem mUpgradeBurst;
    }

    /// <summary>
    /// GetParticles maps these members by name to the ParticleEffect fields, not by position, so
    /// their order here does not matter.
    /// </summary>
    public enum Particles
    {
        ePopOut,
        eRing,
        eGoldenSparkles,
        eSpiral,
		eRotatingBurst,
		eUpgardeBurst
    }

	/// <summary>
	/// Row type shared by the blocker goal sprites and the spawn indicator sprites.
	/// </summary>
	[Serializable]
	public class BlockerGoalSprites
	{
		public IngredientBlockers m_blockerType;
		public Sprite m_blockerSprite;
	}



    /// <summary>
    /// m_boosterImage is indexed by ingredient type value minus one in getBoosterSprite.
    /// </summary>
    [Serializable]
    public class BoosterDetail
    {
        [SerializeField]
        public IngredientBoosters m_boosterType;
        [SerializeField]
        public Sprite[] m_boosterImage;
    }

    /// <summary>
    /// One row per ingredient set; row 0 doubles as the default set for getBoosterDetailSprites.
    /// </summary>
    [Serializable]
    public class BoosterDetailNew
    {
        [SerializeField]
        public Almevia.IngredientSet m_ingredientSet;
        [SerializeField]
        public BoosterDetail[] m_boosterDetail;
    }

	/// <summary>
	/// Light sprite for most grid colours and dark sprite for yellow grids, as chosen in
	/// getSpriteForCollectible.
	/// </summary>
	[Serializable]
	public class CollectibleContents
	{
		public Collectibles m_collectibleId;
		public Sprite m_spriteLight;
		public Sprite m_spriteDark;
	}

	[Serializable]
	public class HiddenObjectDetail
	{
		public HiddenObjectVariations mId;
		public Sprite m_sprite;
	}


	/// <summary>
	/// m_sprites is read at subType - 1 by getGoalSprites.
	/// </summary>
	[Serializable]
	public class IngredientGoalSprites
	{
		public Almevia.IngredientSet ingredientSet;
        public Sprite[] m_sprites;
	}

    /// <summary>
    /// m_sprites holds materials, read at subType - 1 by getIngredientPiecesSprites.
    /// </summary>
    [Serializable]
    public class IngredientGoalMaterials
    {
        public Almevia.IngredientSet ingredientSet;
        public Material[] m_sprites;
    }

    [Serializable]
	class SpinRewardDetails
	{
		[SerializeField]
		public SpinRewards m_item;
		[SerializeField]
		public Sprite m_itemSprite;
	}

	/// <summary>
	/// Cache row holding the main and flying skeletons loaded together for one ingredient set.
	/// </summary>
	[Serializable]
	private class IngredientSetResourceLoad
	{
		public IngredientSet m_set;
		public SkeletonDataAsset m_Mainasset;
		public SkeletonDataAsset m_Flyingasset;

		public IngredientSetResourceLoad(IngredientSet inSet, SkeletonDataAsset mainAsset, SkeletonDataAsset flyingAsset)
		{
			m_set = inSet;
			m_Mainasset = mainAsset;
			m_Flyingasset = flyingAsset;
		}
	}

	/// <summary>
	/// Cache row pairing a blocker with the skeleton loaded for it; the asset may be null if the
	/// load found nothing.
	/// </summary>
	[Serializable]
	public class BlockerContents
	{
		public IngredientBlockers m_blockerType;
		public SkeletonDataAsset m_skeletonData;

		public BlockerContents(IngredientBlockers type, SkeletonDataAsset asset)
		{
			m_blockerType = type;
			m_skeletonData = asset;
		}
	}

	[Serializable]
	public class AnnoucementIconInfo
	{
		public AnnouncementSubType mSubType;
		public Sprite mDefaultSprite;
	}

    #endregion

    #endregion
}
