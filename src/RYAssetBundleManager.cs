using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Spine.Unity;
/*
 Class responsible for fetching, downloading and storing asset bundle files, either from the streaming assets
 or from a remote server, and keeping the loaded bundles for later use.
*/

public class RYAssetBundleManager : MonoBehaviour {

    /// <summary>
    /// StopDownloadInProgress disposes and clears this field. The download coroutines below keep
    /// their UnityWebRequest in a local variable, so that method does not reach them.
    /// </summary>
    private UnityEngine.WWW m_DownloadBundle;
    /// <summary>
    /// Set by the first Awake to run. SharedInstance returns it and creates a host GameObject while
    /// it is still null.
    /// </summary>
    private static RYAssetBundleManager mGlobalRef = null;

	/// <summary>
	/// The level-range bundles below are filled by loadCachedAssetBundle and read by
	/// getPrefebByName and the recipe getters. A null field means the bundle is not loaded yet, and
	/// the next loadCachedAssetBundle call for that id starts a download again.
	/// </summary>
	AssetBundle mLoadedAsset_100;
	AssetBundle mLoadedAsset_180;
	AssetBundle mLoadedAsset_300;
	AssetBundle mLoadedAsset_380;
	/// <summary>
	/// Bundle for AlmeviaAssetBundle.eSpecialEvent, filled and read the same way as the level-range
	/// fields, and read by GetTextureFromBundleForSpecialEvent.
	/// </summary>
	AssetBundle mSpecialEventBundle;
    /// <summary>
    /// Per-type bundles stored by the typed loaders. A type can have more than one entry, and
    /// lookups take the first match. Each load of a type starts by removing that type's entries
    /// whose Bundle is null, so a failed or cleaned entry does not block a reload.
    /// </summary>
    List<StreamAssetData> mStreamingAssets = new List<StreamAssetData>();

    /// <summary>
    /// Chef comic-strip bundle types, walked by UnloadAllComicStripAssetBundles.
    /// GetPathForAssetBundle lists the same types in its own switch, so a new chef bundle must be
    /// added in both places, or it unloads without a path or loads without being unloaded.
    /// </summary>
    public readonly AlmeviaAssetBundleType[] comicStripAssetBundlesType = new AlmeviaAssetBundleType[]
                                                    {
                                                        AlmeviaAssetBundleType.echef201,
                                                        AlmeviaAssetBundleType.echef203,
                                                        AlmeviaAssetBundleType.echef205,
                                                        AlmeviaAssetBundleType.echef206,
                                                        AlmeviaAssetBundleType.echef207,
                                                        AlmeviaAssetBundleType.echef208,
                                                        AlmeviaAssetBundleType.echef209,
                                                        AlmeviaAssetBundleType.echef210,
                                                        AlmeviaAssetBundleType.echef211,
                                                        AlmeviaAssetBundleType.echef212,
                                                        AlmeviaAssetBundleType.echef213,
                                                        AlmeviaAssetBundleType.echef214,
                                                        AlmeviaAssetBundleType.echef215,
                                                        AlmeviaAssetBundleType.echef216,
                                                        AlmeviaAssetBundleType.echef217,
                                                        AlmeviaAssetBundleType.echef218,
                                                        AlmeviaAssetBundleType.echef219,
                                                        AlmeviaAssetBundleType.echef220,
                                                        AlmeviaAssetBundleType.echef221,
                                                        AlmeviaAssetBundleType.echef222,
                                                        AlmeviaAssetBundleType.echef223,
                                                        AlmeviaAssetBundleType.echef224,
                                                        AlmeviaAssetBundleType.echef225,
                                                        AlmeviaAssetBundleType.echef226
                                                    };
                                                  
    /// <summary>
    /// Recipe bundle types, used by IsRecipeBundleType, TotalRecipeBundleLoadedCount and
    /// UnloadRecipesAssetBundlesExceptThese. GetPathForAssetBundle keeps its own case list for the
    /// same types, so a new recipe bundle must be added to both for it to get a path and also be
    /// counted and unloaded.
    /// </summary>
    public readonly AlmeviaAssetBundleType[] recipeAssetBundlesType = new AlmeviaAssetBundleType[]
                                                    {
                                                        AlmeviaAssetBundleType.erecipe0,
                                                        AlmeviaAssetBundleType.erecipe1,
                                                        AlmeviaAssetBundleType.erecipe2,
                                                        AlmeviaAssetBundleType.erecipe3,
                                                        AlmeviaAssetBundleType.erecipe4,
                                                        AlmeviaAssetBundleType.erecipe5,
                                                        AlmeviaAssetBundleType.erecipe6,
                                                        AlmeviaAssetBundleType.erecipe7,
                                                        AlmeviaAssetBundleType.erecipe8,
                                                        AlmeviaAssetBundleType.erecipe9,
                                                        AlmeviaAssetBundleType.erecipe10,
                                                        AlmeviaAssetBundleType.erecipe11,
                                                        AlmeviaAssetBundleType.erecipe12,
                                                        AlmeviaAssetBundleType.erecipe13,
                                                        AlmeviaAssetBundleType.erecipe14,
                                                        AlmeviaAssetBundleType.erecipe15,
                                                        AlmeviaAssetBundleType.erecipe16,
                                                        AlmeviaAssetBundleType.erecipe17,
                                                        AlmeviaAssetBundleType.erecipe18,
                                                        AlmeviaAssetBundleType.erecipe19,
                                                        AlmeviaAssetBundleType.erecipe20,
                                                        AlmeviaAssetBundleType.erecipe21,
                                                        AlmeviaAssetBundleType.erecipe22,
                                                        AlmeviaAssetBundleType.erecipe23,
                                                        AlmeviaAssetBundleType.erecipe24,
                                                        AlmeviaAssetBundleType.erecipe25,
                                                        AlmeviaAssetBundleType.erecipe26,
                                                        AlmeviaAssetBundleType.erecipe27,
                                                        AlmeviaAssetBundleType.erecipe28,
                                                        AlmeviaAssetBundleType.erecipe29,
                                                        AlmeviaAssetBundleType.erecipe30,
                                                        AlmeviaAssetBundleType.erecipe31,
                                                        AlmeviaAssetBundleType.erecipe32,
                                                        AlmeviaAssetBundleType.erecipe33,
                                                        AlmeviaAssetBundleType.erecipe34,
                                                        AlmeviaAssetBundleType.erecipe35,
                                                        AlmeviaAssetBundleType.erecipe36,
                                                        AlmeviaAssetBundleType.erecipe37,
                                                        AlmeviaAssetBundleType.erecipe38,
                                                        AlmeviaAssetBundleType.erecipe39,
                                                        AlmeviaAssetBundleType.erecipe40,
                                                        AlmeviaAssetBundleType.erecipe41,
                                                        AlmeviaAssetBundleType.erecipe42,
                                                        AlmeviaAssetBundleType.erecipe43,
                                                        AlmeviaAssetBundleType.erecipe44,
                                                        AlmeviaAssetBundleType.erecipe45,
                                                        AlmeviaAssetBundleType.erecipe46,
                                                        AlmeviaAssetBundleType.erecipe47,
                                                        AlmeviaAssetBundleType.erecipe48,
                                                        AlmeviaAssetBundleType.erecipe49,
                                                        AlmeviaAssetBundleType.erecipe50,
                                                        AlmeviaAssetBundleType.erecipe51,
                                                        AlmeviaAssetBundleType.erecipe999
                                                    };
 
    /// <summary>
    /// Blockers that IsBlockerFromBundle reports as bundle-based. This list is kept apart from
    /// mAllIngredientBlockersAssetBundleInfo, so a blocker added to one must be added to the other,
    /// or IsBlockerFromBundle and GetAssetBundleType will disagree about it.
    /// </summary>
    private readonly Almevia.IngredientBlockers[] mBlockersWhichAreInsideBundle = new Almevia.IngredientBlockers[] 
    {
        Almevia.IngredientBlockers.ePumpkin,
        Almevia.IngredientBlockers.eGroceryBag,
        Almevia.IngredientBlockers.eBlueberry,
        Almevia.IngredientBlockers.eBread,
        Almevia.IngredientBlockers.eCharcoal,
        Almevia.IngredientBlockers.eStationaryChickenEgg,
        Almevia.IngredientBlockers.eChocolateMonster,
        Almevia.IngredientBlockers.eJumpingChocolateMonster,
        Almevia.IngredientBlockers.eCandyBasket,
        Almevia.IngredientBlockers.eMovingCounterBlocker,
        Almevia.IngredientBlockers.eNormalCounterBlocker,
        Almevia.IngredientBlockers.eStagnantCounterBlocker,
        Almevia.IngredientBlockers.eColorNormalCounterBlocker,
        Almevia.IngredientBlockers.eColorMovingCounterBlocker,
        Almevia.IngredientBlockers.eColorStagnantCounterBlocker,
        Almevia.IngredientBlockers.eCrabCrate,
        Almevia.IngredientBlockers.eWoodenCrate,
        Almevia.IngredientBlockers.eDesert,
        Almevia.IngredientBlockers.eGrinder,
        Almevia.IngredientBlockers.eColorEater,
        Almevia.IngredientBlockers.eSelfSameColorEater,
        Almevia.IngredientBlockers.eFungus,
        Almevia.IngredientBlockers.eGarabage,
        Almevia.IngredientBlockers.eGarden,
        Almevia.IngredientBlockers.eOilSpill,
        Almevia.IngredientBlockers.ePizza,
        Almevia.IngredientBlockers.ePopCornMachine,
        Almevia.IngredientBlockers.ePopCorn,
        Almevia.IngredientBlockers.eRainbowCake,
        Almevia.IngredientBlockers.eEssenceBottle,
        Almevia.IngredientBlockers.ePlant,
        Almevia.IngredientBlockers.eRedPot,
        Almevia.IngredientBlockers.ePinkPot,
        Almevia.IngredientBlockers.eGreenPot,
        Almevia.IngredientBlockers.eYellowPot,
        Almevia.IngredientBlockers.eBrownPot,
        Almevia.IngredientBlockers.eBreakableBlocker,
        Almevia.IngredientBlockers.eWaterSink4,
        Almevia.IngredientBlockers.eBreadToaster,
        Almevia.IngredientBlockers.eWobblyJelly,
        Almevia.IngredientBlockers.eJamJarStack,
        Almevia.IngredientBlockers.eMussels
    };

    /// <summary>
    /// Work queue for LoadAllRequiredRecipeTypeBundles. It holds the caller's own list, not a copy,
    /// and loadRecipeBundle removes the head each time a download succeeds.
    /// </summary>
    private List<Almevia.RecipeType> mAssetRecipeBundleToDownload = new List<Almevia.RecipeType>();
     /// <summary>
     /// Same kind of queue for blocker bundles. LoadAllRequiredIngredientBlockerBundles sets it,
     /// and loadIngredientBlockerBundle consumes it from the front.
     /// </summary>
     private List<Almevia.IngredientBlockers> mAssetIngredientBlockersToDownload = new List<Almevia.IngredientBlockers>();

 
    /// <summary>
    /// Static read-only map from blocker to bundle type. Several blockers share one bundle; for
    /// example, all six counter blockers map to ecounterblocker and all five pots to
    /// espiderblocker. For that reason the reverse lookup in GetBlockerType returns only the first
    /// blocker listed for a bundle.
    /// </summary>
    private readonly static IList<IngredientBlockerBundleInfo> mAllIngredientBlockersAssetBundleInfo = new System.Collections.ObjectModel.ReadOnlyCollection<IngredientBlockerBundleInfo>(new[]
                                                                            {
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePumpkin,AlmeviaAssetBundleType.epumpkinblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGroceryBag,AlmeviaAssetBundleType.egroceryblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBlueberry,AlmeviaAssetBundleType.eblueberryblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBread,AlmeviaAssetBundleType.ebreadblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eCharcoal,AlmeviaAssetBundleType.echarcoalblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eStationaryChickenEgg,AlmeviaAssetBundleType.echickblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eChocolateMonster,AlmeviaAssetBundleType.echocolateeaterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eJumpingChocolateMonster,AlmeviaAssetBundleType.echocolateeaterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eCandyBasket,AlmeviaAssetBundleType.echocolateboxblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eMovingCounterBlocker,AlmeviaAssetBundleType.ecounterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eNormalCounterBlocker,AlmeviaAssetBundleType.ecounterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eStagnantCounterBlocker,AlmeviaAssetBundleType.ecounterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorNormalCounterBlocker,AlmeviaAssetBundleType.ecounterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorMovingCounterBlocker,AlmeviaAssetBundleType.ecounterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorStagnantCounterBlocker,AlmeviaAssetBundleType.ecounterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eCrabCrate,AlmeviaAssetBundleType.ecrabblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eWoodenCrate,AlmeviaAssetBundleType.ecrabblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eDesert,AlmeviaAssetBundleType.edesertblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGrinder,AlmeviaAssetBundleType.edesertblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eColorEater,AlmeviaAssetBundleType.eeaterratblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eSelfSameColorEater,AlmeviaAssetBundleType.eeaterratblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eFungus,AlmeviaAssetBundleType.efungusblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGarabage,AlmeviaAssetBundleType.egarbageblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGarden,AlmeviaAssetBundleType.egardenblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eOilSpill,AlmeviaAssetBundleType.eoilspillblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePizza,AlmeviaAssetBundleType.epizzablocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePopCornMachine,AlmeviaAssetBundleType.epopcornmachineblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePopCorn,AlmeviaAssetBundleType.epopcornblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eRainbowCake,AlmeviaAssetBundleType.erainbowdonutblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eEssenceBottle,AlmeviaAssetBundleType.erainbowdonutblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePlant,AlmeviaAssetBundleType.eredplantblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eRedPot,AlmeviaAssetBundleType.espiderblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.ePinkPot,AlmeviaAssetBundleType.espiderblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eGreenPot,AlmeviaAssetBundleType.espiderblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eYellowPot,AlmeviaAssetBundleType.espiderblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBrownPot,AlmeviaAssetBundleType.espiderblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBreakableBlocker,AlmeviaAssetBundleType.esinkblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eWaterSink4,AlmeviaAssetBundleType.esinkblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eBreadToaster,AlmeviaAssetBundleType.etoasterblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eWobblyJelly,AlmeviaAssetBundleType.ewobblyjellyblocker),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eJamJarStack,AlmeviaAssetBundleType.ejamjarstack),
                                                                                new IngredientBlockerBundleInfo(Almevia.IngredientBlockers.eMussels,AlmeviaAssetBundleType.eMussels)
                                                                             });

    /// <summary>
    /// Pairs a blocker with the bundle type that holds its assets. Both values are fixed at
    /// construction and can only be read through the two properties, so entries of the static map
    /// cannot be changed after startup.
    /// </summary>
    private struct IngredientBlockerBundleInfo
    {
        private readonly Almevia.IngredientBlockers mBlocker;
        private readonly AlmeviaAssetBundleType mAssetBundleType;

        public IngredientBlockerBundleInfo(Almevia.IngredientBlockers blck, AlmeviaAssetBundleType astype)
        {
            mBlocker = blck;
            mAssetBundleType = astype;
        }

        public Almevia.IngredientBlockers BlockerType
        {
            get { return mBlocker; }
        }

        public AlmeviaAssetBundleType AssetBundleType
        {
            get { return mAssetBundleType; }
        }
    }
     
    /// <summary>
    /// A single WaitForSeconds reused by every download poll, so a 0.1-second wait does not
    /// allocate a new yield object each time round the loop.
    /// </summary>
    private WaitForSeconds mWait01Sec = new WaitForSeconds(0.1f);

    /// <summary>
    /// Keeps the host object alive across scene loads and registers the first instance as the
    /// shared one. A later instance also survives scene loads but is not registered, so
    /// SharedInstance keeps returning the first.
    /// </summary>
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        
        if (mGlobalRef == null)
        {
            mGlobalRef = this;
        }
    }

    public static RYAssetBundleManager SharedInstance()
    {
        // Unity runs Awake inside AddComponent on an active object, so mGlobalRef is already set
        // when the return below reads it.
        if (mGlobalRef == null)
        {
            GameObject gob = new GameObject("RYAssetBundleManager");
            gob.AddComponent<RYAssetBundleManager>();
        }
        return mGlobalRef;
    }
    
    /*
    *  Method to check if the asset with varsion is already present in the cache or not.
    * if present cached , no need to download the package once again from network server
    * @param inURL string of the BundleUrl which identifies the asset bundle uniquely
    * @param inVersionNo int which cofigures the version of asset bundle.
    * @returns bool true if cached false othrerwise
    */
    public bool checkIfAssetAvailable(string inURL, int versionNoCustom)
    {
        // A null URL counts as not cached. The check uses the URL and version together, so a
        // bundle cached under version 3 is reported missing when version 4 is asked for.
        if(inURL != null)
        {
            return UnityEngine.Caching.IsVersionCached(inURL,versionNoCustom );
        }else{
            return false;
        }
    }

    public AlmeviaAssetBundleType GetAssetBundleType(Almevia.IngredientBlockers b)
    {
        // Linear search of the blocker map. It returns the bundle type of the first entry for the
        // blocker, or eNone when the blocker has no entry.
        var assetBundleType = AlmeviaAssetBundleType.eNone;
        for(int i = 0; i < mAllIngredientBlockersAssetBundleInfo.Count; ++i)
        {
            var j = mAllIngredientBlockersAssetBundleInfo[i];
            if(j.BlockerType == b)
            {
                assetBundleType = mAllIngredientBlockersAssetBundleInfo[i].AssetBundleType;
                break;
            }
        }
        return assetBundleType;
    }

    public Almevia.IngredientBlockers GetBlockerType(AlmeviaAssetBundleType b)
    {
        // Reverse of GetAssetBundleType. Because bundles are shared, the result is the first
        // blocker listed for the type: ecounterblocker gives eMovingCounterBlocker and
        // espiderblocker gives eRedPot. A type with no entry gives eNone, which
        // downloadAssetBundles, loadCachedAssetBundleFromStream and
        // loadCachedAssetBundleForDownloadedAsset use to tell blocker bundles from other bundles.
        var blockerType = Almevia.IngredientBlockers.eNone;
        for (int i = 0; i < mAllIngredientBlockersAssetBundleInfo.Count; ++i)
        {
            var j = mAllIngredientBlockersAssetBundleInfo[i];
            if (j.AssetBundleType == b)
            {
                blockerType = mAllIngredientBlockersAssetBundleInfo[i].BlockerType;
                break;
            }
        }
        return blockerType;
    }

    public void UnloadAllComicStripAssetBundles()
    {
        // Each comic-strip type goes through UnloadAssetBundle. A type that was never loaded has
        // no entries and is passed over without effect.
        for (int i = 0; i < comicStripAssetBundlesType.Length; i++)
        {
            UnloadAssetBundle(comicStripAssetBundlesType[i]);
        }
    }

    public void UnloadAssetBundle(AlmeviaAssetBundleType bType)
    {
        // CleanBundle is called on every mStreamingAssets entry of the type, not only the first.
        // The entries stay in the list; the loaders later drop entries of a type whose Bundle is
        // null before they look for an existing one.
        if (mStreamingAssets != null) {
            for (int i = 0; i < mStreamingAssets.Count; i++) {
                if (mStreamingAssets[i].Type == bType) {
                    mStreamingAssets [i].CleanBundle();
                }
            }
        }
    }

    public bool IsRecipeBundleType(AlmeviaAssetBundleType assetType)
    {
        // Membership test against recipeAssetBundlesType. It returns true when any element equals
        // assetType; the loop does not stop early, so the whole array is always scanned.
        bool isRecipe = false;
        for (int i = 0; i < recipeAssetBundlesType.Length; i++)
        {
            if (recipeAssetBundlesType[i] == assetType)
            {
                isRecipe = true;
            }
        }
        return isRecipe;
    }

    public int TotalRecipeBundleLoadedCount()
    {
        // Counts recipe-type entries in mStreamingAssets that still hold a bundle. Each entry
        // counts separately: two loaded entries of erecipe3 add 2, an entry whose Bundle is null
        // adds 0, and blocker entries are never counted.
        int cnt = 0;
        for (int i = 0; i < mStreamingAssets.Count; i++) {
            for (int j = 0; j < recipeAssetBundlesType.Length; j++) {
                if (recipeAssetBundlesType[j] == mStreamingAssets[i].Type) {
                    cnt += (mStreamingAssets [i].Bundle != null) ? 1 : 0;
                }
            }
        }
        return cnt;
    }

	public void UnloadRecipesAssetBundlesExceptThese(List<Almevia.RecipeType> exceptThese)
	{  
		// Nothing is unloaded when exceptThese is null or empty, so passing an empty list keeps
		// every recipe bundle loaded instead of clearing them all.
		if (exceptThese != null && exceptThese.Count > 0 && mStreamingAssets != null && mStreamingAssets.Count > 0) {
		for (int i = 0; i < mStreamingAssets.Count; i++) {
			// For each stored entry, decide whether its type matches any recipe that must stay
			// loaded.
			bool isRetained = false;
			for (int j = 0; j < exceptThese.Count; j++) {
				// Recipe types are converted to bundle types by integer value. RecipeType and
				// AlmeviaAssetBundleType values must therefore line up for every recipe.
				AlmeviaAssetBundleType toBeRetained = (AlmeviaAssetBundleType)System.Convert.ToInt32 (exceptThese [j]);
				if (mStreamingAssets [i].Type == toBeRetained) {
					isRetained = true;
					break;
				}
			}
			// Only recipe-type entries are cleaned; blocker, chef and other entries stay loaded
			// even though they are not in exceptThese. Example: with erecipe1 and erecipe2 loaded
			// and only the recipe that converts to erecipe1 kept, just the erecipe2 entry is
			// cleaned.
			if (!isRetained) {
					for (int k = 0; k < recipeAssetBundlesType.Length; k++) {
						if (recipeAssetBundlesType[k] == mStreamingAssets[i].Type) {
                            mStreamingAssets[i].CleanBundle();
						}
					}
			}
		}
	}
	}

    public void CleanCache()
	{
        // Unload(false) frees the bundle data but leaves assets already loaded from it in memory.
        // The fields keep their references, and mStreamingAssets entries are not touched here.
        if (mLoadedAsset_100 != null) {
			mLoadedAsset_100.Unload (false);
		}
        if (mLoadedAsset_180 != null) {
			mLoadedAsset_180.Unload (false);
		}
        if (mLoadedAsset_300 != null) {
			mLoadedAsset_300.Unload (false);
		}
        if (mSpecialEventBundle != null)
        {
            mSpecialEventBundle.Unload(false);
        }
    }

    public AlmeviaAssetBundleType GetAssetBundleForChefId(int chefId)
    {
        // Plain integer cast, so a chef id must equal the numeric value of its bundle type. An id
        // that matches no named member gives an unnamed value, and GetPathForAssetBundle returns
        // an empty string for it.
        AlmeviaAssetBundleType astBndle = (AlmeviaAssetBundleType)chefId;

        return astBndle;
    }

    /*
    * Method to download all asset bundle files from web server
    * @param AlmeviaAssetBundle as enum value which is pre-configured and located at {base_path}/{platform_specific}/{relative_path inc filename}
    * @param version as a number to be read from plist file.Max value would soon be hardcoded
    * @param inAssetURL as a relative url which is for the file to be downloaded from network
    */ 
	public void downloadAssetBundles(AlmeviaAssetBundleType idType, int version, string inAssetURL, System.Action<float> inProgressCallback, System.Action<bool> inCompleteCallback, bool fromStream = false, bool isStreamVersion = false ,AlmeviaAssetBundle bundletype=AlmeviaAssetBundle.eNone)
    {  
        // Stream loads start from the fixed version 12. The configured version below replaces it
        // for recipe, blocker and context-spine bundles unless the config returns -1.
        if (fromStream || isStreamVersion) {
            version = 12;
        }
        int actualVersion = version;
        // The config decides the version by bundle kind. Example: a stream recipe configured as 5
        // uses 5. One configured as -1 keeps 12 when streamed, and keeps the caller's version when
        // remote.
        if (IsRecipeBundleType(idType)) {
            actualVersion = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)System.Convert.ToInt32(idType),Almevia.RecipeBundleDetails.eVersion));
			if (actualVersion != -1) {
				version = actualVersion;
			}
        } else if (GetBlockerType(idType) != Almevia.IngredientBlockers.eNone) {
            actualVersion = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(idType),Almevia.RecipeBundleDetails.eVersion));
			if (actualVersion != -1) {
				version = actualVersion;
			}
        } else if (idType == AlmeviaAssetBundleType.eContextSpineAbove300) {
            actualVersion = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300,Almevia.RecipeBundleDetails.eVersion));
			if (actualVersion != -1) {
				version = actualVersion;
			}
        }
        
        // A cache hit means data for this URL and version is already stored, so nothing is fetched
        // and completion is reported at once.
        bool isAssetAvailableInCache = checkIfAssetAvailable(inAssetURL , version);
         
        if(isAssetAvailableInCache == false )
        {   if (fromStream && !inAssetURL.Contains("http")) {
                StartCoroutine(DownloadAndCache(idType, inAssetURL,inProgressCallback, inCompleteCallback, version, fromStream, bundletype));
            } else {
                StartCoroutine(RYServerInterface.SharedInstance ().CheckForInternet (delegate(bool resp) {
                    if (resp) {
                        // Remote downloads pass inShouldUnload true. The bundle is written to the
                        // cache and unloaded right away, and a later load call reads it back from
                        // the cache into mStreamingAssets.
                        StartCoroutine (DownloadAndCache (idType, inAssetURL, inProgressCallback, inCompleteCallback, version, fromStream, bundletype, true));
                    } else {
                        // No connection reports false without starting any download.
                        if (inCompleteCallback != null) {
                            inCompleteCallback (false);
                        }
                    }
                }));
            }
        }
        else
        {
            // On this path the callback runs synchronously inside this call; on the other paths it
            // runs later from a coroutine. Callers must handle both.
            if(inCompleteCallback != null)
            {
                inCompleteCallback.Invoke(true);
            }
        }
    }

    /* For Asset Bundle Stream*/
    public void loadCachedAssetBundleFromStream(string url, AlmeviaAssetBundleType id ,System.Action<bool> isLoadCompleted = null, System.Action<float> inProgressCallback = null)
    {
        bool isDownloadAsset = true;
        StreamAssetData data = null;
        if (mStreamingAssets != null && mStreamingAssets.Count > 0) {
            // Drop entries of this type that no longer hold a bundle. The walk goes backwards so
            // that RemoveAt does not shift entries that have not been checked yet.
            for (int i = mStreamingAssets.Count-1; i >= 0; i--) {
                if (mStreamingAssets != null && mStreamingAssets.Count  > 0 && mStreamingAssets [i].Type == id && mStreamingAssets [i].Bundle == null) {
                    mStreamingAssets.RemoveAt (i);
                }
            }
        }
        // A remaining entry of the type means it is already loaded, so no download is started.
        for (int i = 0; i < mStreamingAssets.Count; i++) {
            if (mStreamingAssets != null && mStreamingAssets.Count  > 0 && mStreamingAssets [i].Type == id) {
                data = mStreamingAssets [i];
                break;
            }
        }
        if (data != null) {
            isDownloadAsset = false;
        }
        // The version must match the one used when the bundle was cached. Otherwise the request
        // misses the cache and the bundle is downloaded again under another version.
        int versionNo = 12;
        if (IsRecipeBundleType(id)) {
            versionNo = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)System.Convert.ToInt32(id),Almevia.RecipeBundleDetails.eVersion));
        } else if (GetBlockerType(id) != Almevia.IngredientBlockers.eNone) {
            int v = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(id),Almevia.RecipeBundleDetails.eVersion));
            if (v != -1) {
                versionNo = v;
            }
        } else if (id == AlmeviaAssetBundleType.eContextSpineAbove300) {
            int v = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300,Almevia.RecipeBundleDetails.eVersion));
            if (v != -1) {
                versionNo = v;
            }
        }
        // Only http URLs are fetched here. An existing entry and a local path both just report
        // true, because streaming-asset files are stored into mStreamingAssets by
        // DownloadAndCache. shouldUnloadAfterLoad is false so the bundle stays loaded for the
        // list.
        if (isDownloadAsset && url.Contains("http")) {
            DownloadAssetBundleFromURL (url, versionNo, delegate(bool  status,AssetBundle bundle) {
                // The entry is added even when bundle is null, and success is reported as bundle
                // != null. A null entry is dropped the next time this type is loaded.
                StreamAssetData newSaveStreamData = new StreamAssetData(id , bundle);
                mStreamingAssets.Add(newSaveStreamData);
                if(isLoadCompleted != null)
                {
                    isLoadCompleted( bundle != null ? true : false);
                }
            },delegate(float progress) {
                if (inProgressCallback != null) {
                    inProgressCallback(progress);
                }
            },false);
        } else {
            if(isLoadCompleted != null)
            {
                isLoadCompleted(true);
            }
        }       
    }

    /* For Asset Bundle Stream*/
    public void loadCachedAssetBundleForDownloadedAsset(string url, AlmeviaAssetBundleType id ,System.Action<bool> isLoadCompleted = null, System.Action<float> inProgressCallback = null)
    {
        // Does the same pruning, lookup, version choice and http-only download as
        // loadCachedAssetBundleFromStream; only the result passed to isLoadCompleted differs.
        bool isDownloadAsset = true;
        StreamAssetData data = null;
        if (mStreamingAssets != null && mStreamingAssets.Count > 0) {
            for (int i = mStreamingAssets.Count-1; i >= 0; i--) {
                if (mStreamingAssets != null && mStreamingAssets.Count  > 0 && mStreamingAssets [i].Type == id && mStreamingAssets [i].Bundle == null) {
                    mStreamingAssets.RemoveAt (i);
                }
            }
        }
        for (int i = 0; i < mStreamingAssets.Count; i++) {
            if (mStreamingAssets != null && mStreamingAssets.Count  > 0 && mStreamingAssets [i].Type == id) {
                data = mStreamingAssets [i];
                break;
            }
        }
        if (data != null) {
            isDownloadAsset = false;
        }
        int versionNo = 12;
        if (IsRecipeBundleType(id)) {
            versionNo = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)System.Convert.ToInt32(id),Almevia.RecipeBundleDetails.eVersion));
        } else if (GetBlockerType(id) != Almevia.IngredientBlockers.eNone) {
            int v = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(id),Almevia.RecipeBundleDetails.eVersion));
            if (v != -1) {
                versionNo = v;
            }
        } else if (id == AlmeviaAssetBundleType.eContextSpineAbove300) {
            int v = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(AlmeviaAssetBundleType.eContextSpineAbove300,Almevia.RecipeBundleDetails.eVersion));
            if (v != -1) {
                versionNo = v;
            }
        }
        if (isDownloadAsset && url.Contains("http")) {
            DownloadAssetBundleFromURL (url, versionNo, delegate(bool  status,AssetBundle bundle) {
                StreamAssetData newSaveStreamData = new StreamAssetData(id , bundle);
                mStreamingAssets.Add(newSaveStreamData);
                if(isLoadCompleted != null)
                {
                    // Success is reported as true even when the bundle is null, so the calling
                    // chains go on to the next item; the null entry is pruned on the next load of
                    // this type.
                    isLoadCompleted( true );
                }
            },delegate(float progress) {
                if (inProgressCallback != null) {
                    inProgressCallback(progress);
                }
            },false);
        } else {
            if(isLoadCompleted != null)
            {
                isLoadCompleted(true);
            }           
        }           
    }

    IEnumerator DownloadAndCache (AlmeviaAssetBundleType id, string inAssetURL, System.Action<float> inProgressCallback ,System.Action<bool> inCompletCallback, int versionNo, bool fromStreamAsset = false ,AlmeviaAssetBundle bundleType = AlmeviaAssetBundle.eNone, bool inShouldUnload = false)
    {
        // A stream request with a local path loads the file into mStreamingAssets. Every other
        // request goes to the versioned download, which only fills the cache.
        if (fromStreamAsset && !inAssetURL.Contains("http")) {
            // Load from the streaming assets.
            bool isDownloadAsset = true;
            StreamAssetData data = null;
            // Same pruning of bundle-less entries as in the load methods, so a cleaned or failed
            // entry does not stop a new load.
            if (mStreamingAssets != null && mStreamingAssets.Count > 0) {
                for (int i = mStreamingAssets.Count-1; i >= 0; i--) {
                    if (mStreamingAssets != null && mStreamingAssets.Count  > 0 && mStreamingAssets [i].Type == id && mStreamingAssets [i].Bundle == null) {
                        mStreamingAssets.RemoveAt (i);
                    }
                }
            }
            for (int i = 0; i < mStreamingAssets.Count; i++) {
                if (mStreamingAssets != null && mStreamingAssets.Count  > 0 && mStreamingAssets [i].Type == id) {
                    data = mStreamingAssets [i];
                    break;
                }
            }
            if (data != null) {
                isDownloadAsset = false;
            }
            // LoadAssetBundleFromStreamingAssets starts its own coroutine, so the yield only gives
            // up one frame. Completion comes through the callback, not through this coroutine
            // ending.
            if (isDownloadAsset) {
                LoadAssetBundleFromStreamingAssets (inAssetURL, delegate(bool status,AssetBundle resp) {
                    StreamAssetData newSaveStreamData = new StreamAssetData(id , resp);
                    // The entry is stored and true is reported even when resp is null. That null
                    // entry is removed the next time this type is loaded.
                    mStreamingAssets.Add(newSaveStreamData);
                    if(inCompletCallback != null)
                    {
                        inCompletCallback(true);
                    }
                },delegate(float progress) {
                    if (inProgressCallback != null) {
                        inProgressCallback(progress);
                    }
                });
                yield return null;
            } else {
                if(inCompletCallback != null)
                {
                    inCompletCallback(true);
                }
            }
        } else {
            // Only status is passed on. When inShouldUnload is true the bundle is unloaded right
            // after this callback returns, so nothing here keeps it; the data remains in the cache
            // for a later load.
            DownloadAssetBundleFromURL(inAssetURL, versionNo, delegate(bool status,AssetBundle bundle) {
                if(inCompletCallback != null)
                {
                    inCompletCallback(status);
                }
            },delegate(float progress) {
                if (inProgressCallback != null) {
                    inProgressCallback(progress);
                }
            },inShouldUnload);
            yield return null;
        }
    }
	
	/// <summary>
	/// These bundles always use version 1 for the cache. Ids other than the listed cases do
	/// nothing, and isLoadCompleted is never called for them.
	/// </summary>
	public void loadCachedAssetBundle(string url, AlmeviaAssetBundle id, System.Action<bool> isLoadCompleted = null)
	{
		switch(id)
		{
		case AlmeviaAssetBundle.eAssetBundleAfter100:
            // The callback stores whatever bundle arrives, null on failure, and reports true
            // either way. A null field makes the next call for this id download again.
            if (mLoadedAsset_100 == null) {
                DownloadAssetBundleFromURL(url, 1, delegate(  bool  status,AssetBundle bundle) {
                    mLoadedAsset_100 = bundle;
                    if(isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                },null,false);
            } else {
                if(isLoadCompleted != null)
                {
                    isLoadCompleted(true);
                }
            }
            
            break;
        case AlmeviaAssetBundle.eAssetBundleAfter180:
            // Same pattern for the 180 bundle; it is fetched and cached under version 1 like the
            // others.
            if (mLoadedAsset_180 == null) {
                DownloadAssetBundleFromURL(url, 1, delegate(  bool  status,AssetBundle bundle) {
                    mLoadedAsset_180 = bundle;
                    if(isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                },null,false);
            } else {
                if(isLoadCompleted != null)
                {
                    isLoadCompleted(true);
                }
            }
            
            break;
        case AlmeviaAssetBundle.eAssetBundleAfter300:
            if (mLoadedAsset_300 == null) {
                DownloadAssetBundleFromURL(url, 1, delegate(  bool  status,AssetBundle bundle) {
                    mLoadedAsset_300 = bundle;
                    if(isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                },null,false);
            } else {
                if(isLoadCompleted != null)
                {
                    isLoadCompleted(true);
                }
            }
            
            break;
        case AlmeviaAssetBundle.eSpecialEvent:
            // Same pattern for the special-event bundle, which GetTextureFromBundleForSpecialEvent
            // reads.
            if (mSpecialEventBundle == null) {
                DownloadAssetBundleFromURL(url, 1, delegate(  bool  status,AssetBundle bundle) {
                    mSpecialEventBundle = bundle;
                    if(isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                },null,false);
            } else {
                if(isLoadCompleted != null)
                {
                    isLoadCompleted(true);
                }
            }
            
            break;
		case AlmeviaAssetBundle.eAssetBundleAfter380:
            // Same pattern for the 380 bundle, which getPrefebByName reads.
            if (mLoadedAsset_380 == null) {
                DownloadAssetBundleFromURL(url, 1, delegate(  bool  status,AssetBundle bundle) {
                    mLoadedAsset_380 = bundle;
                    if(isLoadCompleted != null)
                    {
                        isLoadCompleted(true);
                    }
                },null,false);
            } else {
                if(isLoadCompleted != null)
                {
                    isLoadCompleted(true);
                }
            }
            
			break;
		}
	}

    /*Getting Asset's file Not bundle*/
    public string GetPathForAssetBundle(AlmeviaAssetBundleType typ)
    {
        // An empty result means no path is known for the type. Callers pass it on as a URL, so an
        // unlisted type ends in a failed or empty load, not an exception here.
        string link = string.Empty;
        // tag is the enum member name, used to build the recipe and comic-strip file names.
        string tag = typ.ToString();
        bool isHDVersion = false;

        switch (typ) {
        case AlmeviaAssetBundleType.ekitchensetprefabs:
            link = GetAssetBundleStreamingPath ("kitchensetprefabs");
            break;
        case AlmeviaAssetBundleType.epreviewbooster:
            link = GetAssetBundleStreamingPath ("previewbooster");
            break;
        case AlmeviaAssetBundleType.epumpkinblocker:
        case AlmeviaAssetBundleType.eblueberryblocker:
        case AlmeviaAssetBundleType.ebreadblocker:
        case AlmeviaAssetBundleType.echarcoalblocker:
        case AlmeviaAssetBundleType.echickblocker:
        case AlmeviaAssetBundleType.echocolateboxblocker:
        case AlmeviaAssetBundleType.echocolateeaterblocker:
        case AlmeviaAssetBundleType.ecounterblocker:
        case AlmeviaAssetBundleType.ecrabblocker:
        case AlmeviaAssetBundleType.edesertblocker:
        case AlmeviaAssetBundleType.eeaterratblocker:
        case AlmeviaAssetBundleType.efungusblocker:
        case AlmeviaAssetBundleType.egarbageblocker:
        case AlmeviaAssetBundleType.egardenblocker:
        case AlmeviaAssetBundleType.egroceryblocker:
        case AlmeviaAssetBundleType.eoilspillblocker:
        case AlmeviaAssetBundleType.epizzablocker:
        case AlmeviaAssetBundleType.epopcornmachineblocker:
        case AlmeviaAssetBundleType.epopcornblocker:
        case AlmeviaAssetBundleType.erainbowdonutblocker:
        case AlmeviaAssetBundleType.eredplantblocker:
        case AlmeviaAssetBundleType.esinkblocker:
        case AlmeviaAssetBundleType.espiderblocker:
        case AlmeviaAssetBundleType.etoasterblocker:
        case AlmeviaAssetBundleType.ewobblyjellyblocker:
        case AlmeviaAssetBundleType.ejamjarstack:
        case AlmeviaAssetBundleType.eMussels:
            {
            // The config is read for GetBlockerType(typ), the first blocker listed for this
            // bundle, so a shared bundle takes its settings from that blocker. eBundle true uses
            // the configured remote link. Otherwise the local name is blocker followed by the
            // type's integer value: a value of 7 gives Android/Blockers/blocker7 under
            // streamingAssetsPath.
            bool isHDBundle = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(typ),Almevia.RecipeBundleDetails.eBundle);
            if (isHDBundle ) {
                link = RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(GetBlockerType(typ),Almevia.RecipeBundleDetails.eLink).ToString();
            } else {
                string path = "blocker{0}";
                path = string.Format (path, System.Convert.ToInt32 (typ).ToString ());
                link = GetAssetBundleStreamingPath ("Blockers/" + path);
            }
            }
            break;
        case AlmeviaAssetBundleType.eContextSpineAbove300:
            {
                // No blocker maps to this type, so the blocker config is read by bundle type
                // instead of by blocker.
                bool isHDBundle = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(typ,Almevia.RecipeBundleDetails.eBundle);
                if (isHDBundle) {
                    link = RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(typ,Almevia.RecipeBundleDetails.eLink).ToString();
                } else {
                    string path = "context_spine_above_300";
                    link = GetAssetBundleStreamingPath (path);
                }
            }
            break;
        case AlmeviaAssetBundleType.erecipe0:
        case AlmeviaAssetBundleType.erecipe1:
        case AlmeviaAssetBundleType.erecipe2:
        case AlmeviaAssetBundleType.erecipe3:
        case AlmeviaAssetBundleType.erecipe4:
        case AlmeviaAssetBundleType.erecipe5:
        case AlmeviaAssetBundleType.erecipe6:
        case AlmeviaAssetBundleType.erecipe7:
        case AlmeviaAssetBundleType.erecipe8:
        case AlmeviaAssetBundleType.erecipe9:
        case AlmeviaAssetBundleType.erecipe10:
        case AlmeviaAssetBundleType.erecipe11:
        case AlmeviaAssetBundleType.erecipe12:
        case AlmeviaAssetBundleType.erecipe13:
        case AlmeviaAssetBundleType.erecipe14:
        case AlmeviaAssetBundleType.erecipe15:
        case AlmeviaAssetBundleType.erecipe16:
        case AlmeviaAssetBundleType.erecipe17:
        case AlmeviaAssetBundleType.erecipe18:
        case AlmeviaAssetBundleType.erecipe19:
        case AlmeviaAssetBundleType.erecipe20:
        case AlmeviaAssetBundleType.erecipe21:
        case AlmeviaAssetBundleType.erecipe22:
        case AlmeviaAssetBundleType.erecipe23:
        case AlmeviaAssetBundleType.erecipe24:
        case AlmeviaAssetBundleType.erecipe25:
        case AlmeviaAssetBundleType.erecipe26:
        case AlmeviaAssetBundleType.erecipe27:
        case AlmeviaAssetBundleType.erecipe28:
        case AlmeviaAssetBundleType.erecipe29:
        case AlmeviaAssetBundleType.erecipe30:
        case AlmeviaAssetBundleType.erecipe31:
        case AlmeviaAssetBundleType.erecipe32:
        case AlmeviaAssetBundleType.erecipe33:
        case AlmeviaAssetBundleType.erecipe34:
        case AlmeviaAssetBundleType.erecipe35:
        case AlmeviaAssetBundleType.erecipe36:
        case AlmeviaAssetBundleType.erecipe37:
        case AlmeviaAssetBundleType.erecipe38:
        case AlmeviaAssetBundleType.erecipe39:
        case AlmeviaAssetBundleType.erecipe40:
        case AlmeviaAssetBundleType.erecipe41:
        case AlmeviaAssetBundleType.erecipe42:
        case AlmeviaAssetBundleType.erecipe43:
        case AlmeviaAssetBundleType.erecipe44:
        case AlmeviaAssetBundleType.erecipe45:
        case AlmeviaAssetBundleType.erecipe46:
        case AlmeviaAssetBundleType.erecipe47:
        case AlmeviaAssetBundleType.erecipe48:
        case AlmeviaAssetBundleType.erecipe49:
        case AlmeviaAssetBundleType.erecipe50:
        case AlmeviaAssetBundleType.erecipe51:
        case AlmeviaAssetBundleType.erecipe999:
            {
                // The eBundle flag is read by recipe type, converted from this bundle type's
                // integer value.
                bool isHDBundle = (bool)RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)System.Convert.ToInt32(typ),Almevia.RecipeBundleDetails.eBundle);
                // Default local name from the tag; for example, erecipe3 gives
                // Recipes/HD/erecipe3_hd_bundle. It is replaced by the configured link when
                // eBundle is true, and turned into a streaming path otherwise.
                link = (RYUtilities.IS_LOW_END && isHDVersion) ? ("Recipes/SD/" + tag + "_sd_bundle") : ("Recipes/HD/" + tag + "_hd_bundle");
                if (isHDBundle) {
                    link = RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)System.Convert.ToInt32(typ),Almevia.RecipeBundleDetails.eLink).ToString();
                } else {
                    link = GetAssetBundleStreamingPath (link);
                }
                break;
            }
        // Remaining types go through a second switch of fixed local file names. Any type not
        // listed there gets an empty string.
        default:
            switch (typ) {
            case AlmeviaAssetBundleType.echef201:
            case AlmeviaAssetBundleType.echef203:
            case AlmeviaAssetBundleType.echef205:
            case AlmeviaAssetBundleType.echef206:
            case AlmeviaAssetBundleType.echef207:
            case AlmeviaAssetBundleType.echef208:
            case AlmeviaAssetBundleType.echef209:
            case AlmeviaAssetBundleType.echef210:
            case AlmeviaAssetBundleType.echef211:
            case AlmeviaAssetBundleType.echef212:
            case AlmeviaAssetBundleType.echef213:
            case AlmeviaAssetBundleType.echef214:
            case AlmeviaAssetBundleType.echef215:
            case AlmeviaAssetBundleType.echef216:
            case AlmeviaAssetBundleType.echef217:
            case AlmeviaAssetBundleType.echef218:
            case AlmeviaAssetBundleType.echef219:
            case AlmeviaAssetBundleType.echef220:
            case AlmeviaAssetBundleType.echef221:
            case AlmeviaAssetBundleType.echef222:
            case AlmeviaAssetBundleType.echef223:
            case AlmeviaAssetBundleType.echef224:
            case AlmeviaAssetBundleType.echef225:
            case AlmeviaAssetBundleType.echef226:
                // For example, echef205 gives ComicStrip/echef205_bundle under the Android
                // streaming folder.
                string chefComicStripFileName = "ComicStrip/" + tag + "_bundle";
                link = GetAssetBundleStreamingPath (chefComicStripFileName);
                break;
            case AlmeviaAssetBundleType.eJournalAssetBundle:
                link = GetAssetBundleStreamingPath ("journal_tasks_bundle");
                break;
            case AlmeviaAssetBundleType.eAchievementsAssetBundle:
                link = GetAssetBundleStreamingPath ("achievements_bundle");
                break;
            case AlmeviaAssetBundleType.eChefSkeletonDataAssetBundle:
                link = GetAssetBundleStreamingPath ("chefs_sd_bundle");
                break;
            case AlmeviaAssetBundleType.eChefTextureAssetBundle:
                string name = (RYUtilities.IS_LOW_END && isHDVersion) ? "chefs_texture_sd_bundle" : "chefs_texture_hd_bundle";
                link = GetAssetBundleStreamingPath (name);
                break;
            case AlmeviaAssetBundleType.eContextSpinesAssetBundle:
                link = GetAssetBundleStreamingPath ("context_spine_bundle");
                break;
            case AlmeviaAssetBundleType.eAudioAssetBundle:
                link = GetAssetBundleStreamingPath ("audio_bundle");
                break;
            case AlmeviaAssetBundleType.eSpecialEventAssetBundle:
                link = GetAssetBundleStreamingPath ("3d_level_map_bundle");
                break;
            default:
                link = string.Empty;
                break;
            }
            break;
        }
        return link;
    }

    public bool IsBlockerFromBundle(Almevia.IngredientBlockers b)
    {
        bool isBundleType = false;
        // Linear search of mBlockersWhichAreInsideBundle. It returns true only for listed
        // blockers; eNone and any other value give false.
        for (int i = 0; i < mBlockersWhichAreInsideBundle.Length; i++) {
            if (mBlockersWhichAreInsideBundle [i] == b) {
                isBundleType = true;
                break;
            }
        }
        return isBundleType;
    }

    public void LoadAllRequiredRecipeTypeBundles(List<Almevia.RecipeType> allRecipes, System.Action<bool> callback, System.Action<AlmeviaAssetBundleType,bool> 	eachDownloadCallback)
    {   
        // The list becomes the queue itself and is emptied as recipes succeed. After a failed
        // download it still starts with that recipe; after a failed load that recipe has already
        // been removed.
        mAssetRecipeBundleToDownload = allRecipes;
        loadRecipeBundle(callback, eachDownloadCallback);
    }

    public void LoadAllRequiredIngredientBlockerBundles(List<Almevia.IngredientBlockers> allBlockers, System.Action<bool> callback, System.Action<AlmeviaAssetBundleType,bool> eachDownloadCallback)
    {
        // Same queue handling as the recipe load, applied to blockers, and the caller's list is
        // emptied in the same way.
        mAssetIngredientBlockersToDownload = allBlockers;
        loadIngredientBlockerBundle(callback, eachDownloadCallback);
    }

    void loadIngredientBlockerBundle(System.Action<bool> mainCallback,System.Action<AlmeviaAssetBundleType,bool> eachDownloadCallback)
    {
        // Handles the head of the queue, then calls itself from the load callback for the next
        // item, so bundles load strictly one after another. An empty queue reports true at once,
        // which also ends the chain.
        if(mAssetIngredientBlockersToDownload.Count > 0)
        {
            // Type, path, version and the eBundle flag all come from the head blocker. eBundle
            // true means a remote bundle; false means a local streaming-assets file.
            AlmeviaAssetBundleType assetType = GetAssetBundleType(mAssetIngredientBlockersToDownload[0]);
            string assetURL = GetPathForAssetBundle(assetType);
            int assetVersion = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(mAssetIngredientBlockersToDownload[0],Almevia.RecipeBundleDetails.eVersion));
            bool isBundle = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(mAssetIngredientBlockersToDownload[0],Almevia.RecipeBundleDetails.eBundle);
            if (isBundle) {
                // Remote path with fromStream false. The download fills the cache, then
                // loadCachedAssetBundleForDownloadedAsset loads the cached copy into
                // mStreamingAssets.
                downloadAssetBundles (
                    assetType, 
                    assetVersion, 
                    assetURL,
                    null,
                    delegate(bool val) {
                        if (val) {
                            // The head is removed before the load step, so a failed load leaves
                            // the queue without this blocker.
                            mAssetIngredientBlockersToDownload.RemoveAt (0);
                            if (eachDownloadCallback != null) {
                                // eachDownloadCallback reports each finished download before its
                                // load starts.
                                eachDownloadCallback (assetType, val);
                            }      
                            loadCachedAssetBundleForDownloadedAsset (assetURL, assetType, delegate(bool resp) {
                                if (resp) {
                                    loadIngredientBlockerBundle(mainCallback,eachDownloadCallback);
                                } else {
                                    // On a failed load the type is reported to
                                    // eachDownloadCallback again, and the whole chain stops with
                                    // mainCallback(false).
                                    if (eachDownloadCallback != null) {
                                        eachDownloadCallback (assetType, val);
                                    }
                                    if (mainCallback != null) {
                                        mainCallback (false);
                                    }
                                }
                            });
                        } else {
                        // A failed download leaves the blocker at the head of the queue and stops
                        // the chain without trying the rest.
                        if (eachDownloadCallback != null) {
                                eachDownloadCallback (assetType, val);
                            }      
                        if (mainCallback != null) {
                                mainCallback (false);
                            }
                        }
                    }
                , false);
            } else {
                // Local path with fromStream true. downloadAssetBundles loads the file into
                // mStreamingAssets itself, so loadCachedAssetBundleFromStream then finds that
                // entry, or sees a non-http path, and reports true.
                downloadAssetBundles (
                    assetType, 
                    assetVersion, 
                    assetURL,
                    null,
                    delegate(bool val) {
                        if (val) {
                            mAssetIngredientBlockersToDownload.RemoveAt (0);
                            if (eachDownloadCallback != null) {
                                eachDownloadCallback (assetType, val);
                            }
                            loadCachedAssetBundleFromStream (assetURL, assetType, delegate(bool response) {
                                if (response) {
                                    loadIngredientBlockerBundle (mainCallback, eachDownloadCallback);
                                } else {
                                    if (eachDownloadCallback != null) {
                                        eachDownloadCallback (assetType, val);
                                    }      
                                    if (mainCallback != null) {
                                        mainCallback (false);
                                    }
                                }
                            });
                        } else {
                        if (eachDownloadCallback != null) {
                                eachDownloadCallback (assetType, val);
                            }      
                     if (mainCallback != null) {
                                mainCallback (false);
                            }
                        }
                    }
                , true);
            }
        }
        else
        {
            // Reached when every queued blocker has finished, or when none was queued.
            if(mainCallback != null )
            {
                mainCallback(true);
            }
        }
    }

    void loadRecipeBundle(System.Action<bool> mainCallback,System.Action<AlmeviaAssetBundleType,bool> eachDownloadCallback)
    {
        // Recipe counterpart of loadIngredientBlockerBundle, with the same queue handling,
        // recursion and callback order.
        if(mAssetRecipeBundleToDownload.Count > 0)
        {
            // The same integer mapping from RecipeType to AlmeviaAssetBundleType is used here. A
            // recipe with no matching bundle value falls to the empty path in
            // GetPathForAssetBundle.
            AlmeviaAssetBundleType assetType = (AlmeviaAssetBundleType)System.Convert.ToInt32(mAssetRecipeBundleToDownload[0]);
            string assetURL = GetPathForAssetBundle(assetType);
			// Version and the eBundle flag are read from the recipe config by recipe type,
			// converted from the head entry's integer value.
			int assetVersion = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)(System.Convert.ToInt32(mAssetRecipeBundleToDownload[0])),Almevia.RecipeBundleDetails.eVersion));
            bool isBundle = (bool)RYConfigManager.SharedInstance().GetRecipesBundleDetails((Almevia.RecipeType)System.Convert.ToInt32(mAssetRecipeBundleToDownload[0]),Almevia.RecipeBundleDetails.eBundle);
            // true sends the recipe down the remote path, download then reload from the cache;
            // false loads the local file.
            if (isBundle) {
                downloadAssetBundles (
                    assetType, 
                    assetVersion, 
                    assetURL,
                    null,
                    delegate(bool val) {
                        if (val) {
                            // Removed before the load step, so a failed load leaves the queue
                            // without this recipe.
                            mAssetRecipeBundleToDownload.RemoveAt (0);
                            if (eachDownloadCallback != null) {
                                eachDownloadCallback (assetType, val);
                            }      
                            loadCachedAssetBundleForDownloadedAsset (assetURL, assetType, delegate(bool resp) {
                                if (resp) {
                                    loadRecipeBundle(mainCallback,eachDownloadCallback);
                                } else {
                                    if (eachDownloadCallback != null) {
                                        eachDownloadCallback (assetType, val);
                                    }      
                                    if (mainCallback != null) {
                                        mainCallback (false);
                                    }
                                }
                            });
                        } else {
                            // A failed download keeps the recipe at the head of the queue and
                            // stops the chain.
                            if (eachDownloadCallback != null) {
                                eachDownloadCallback (assetType, val);
                            }      
                            if (mainCallback != null) {
                                mainCallback (false);
                            }
                        }
                    }
                , false);
            } else {
                downloadAssetBundles (
                    assetType, 
                    assetVersion, 
                    assetURL,
                    null,
                    delegate(bool val) {
                        if (val) {
                            mAssetRecipeBundleToDownload.RemoveAt (0);
                            if (eachDownloadCallback != null) {
                                eachDownloadCallback (assetType, val);
                            }
                            // For a local file the entry was stored during downloadAssetBundles,
                            // so this step mostly confirms it and moves on.
                            loadCachedAssetBundleFromStream (assetURL, assetType, delegate(bool response) {
                                if (response) {
                                    loadRecipeBundle (mainCallback, eachDownloadCallback);
                                } else {
                                    if (eachDownloadCallback != null) {
                                        eachDownloadCallback (assetType, val);
                                    }      
                                    if (mainCallback != null) {
                                        mainCallback (false);
                                    }
                                }
                            });
                        } else {
                            if (eachDownloadCallback != null) {
                                eachDownloadCallback (assetType, val);
                            }      
                            if (mainCallback != null) {
                                mainCallback (false);
                            }
                        }
                    }
                , true);
            }
        }
        else
        {
            // Reached when every queued recipe has finished, or when none was queued.
            if(mainCallback != null)
            {
                mainCallback(true);
            }
        }
    }

    public object getAssetFromAssetBundle(AlmeviaAssetBundleType typ,string path)
    {
        object retAsset = null;
        StreamAssetData bundle = null;
        // Only the first entry of the type is checked. The result is null when no entry exists,
        // when its bundle is null, or when the path names no asset.
        for (int i = 0; i < mStreamingAssets.Count; i++) {
            if (mStreamingAssets [i].Type == typ) {
                bundle = mStreamingAssets [i];
                break;
            }
        }
        if (bundle != null && bundle.Bundle != null) {
            retAsset = bundle.Bundle.LoadAsset (path, typeof(object));
        }

        return retAsset;
    }

    /*
    * Utility method to retreive the loaded asset bundle's GameObject which is useful to instantiate
    * @returns GameObject insatntiating an gameobject from Unity Plugin
    * @param string name of the gameobject to be returned
    * @param AlmeviaAssetBundle as an enum value of Asset Bundle type.See Almevia.cs defines
    */
    public GameObject getPrefebByName(string name,AlmeviaAssetBundle id)
    {
        GameObject obj = null;
        // The result is null when the bundle for id is not loaded, when id has no case here, or
        // when the named asset is not a GameObject.
        switch(id)
        {
        case AlmeviaAssetBundle.eAssetBundleAfter100:
            obj = (mLoadedAsset_100 != null) ? (mLoadedAsset_100.LoadAsset(name,typeof(GameObject)) as GameObject) : null;
            break;
        case AlmeviaAssetBundle.eAssetBundleAfter180:
            obj = (mLoadedAsset_180 != null) ? (mLoadedAsset_180.LoadAsset(name,typeof(GameObject)) as GameObject) : null;
            break;
        case AlmeviaAssetBundle.eAssetBundleAfter300:
            obj = (mLoadedAsset_300 != null) ? (mLoadedAsset_300.LoadAsset(name,typeof(GameObject)) as GameObject) : null;
            break;
        case AlmeviaAssetBundle.eAssetBundleAfter380:
            obj = (mLoadedAsset_380 != null) ? (mLoadedAsset_380.LoadAsset(name,typeof(GameObject)) as GameObject) : null;
            break;
        case AlmeviaAssetBundle.eSpecialEvent:
            obj = (mSpecialEventBundle != null) ? (mSpecialEventBundle.LoadAsset(name, typeof(GameObject)) as GameObject) : null;
            break;
        }
        return obj;
    }

    public SkeletonDataAsset GetRecipeSpineFromBundle(string url, string name)
    {
        // loadCachedAssetBundle only starts a coroutine when the bundle is missing. This method
        // therefore reads mLoadedAsset_100 as it is now, and returns null until an earlier
        // download has finished.
        loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter100);
        SkeletonDataAsset h = null;
		if (mLoadedAsset_100 != null) {
			h = mLoadedAsset_100.LoadAsset(name,typeof(SkeletonDataAsset)) as SkeletonDataAsset;
		}
        return h;
    }

    public Texture GetRecipeTextureFromBundle(string url, string name)
    {
        // Same rule: a missing bundle starts a download, and this call returns null until that
        // download has stored mLoadedAsset_100.
        loadCachedAssetBundle(url, AlmeviaAssetBundle.eAssetBundleAfter100);
        Texture tex = null;
		if (mLoadedAsset_100 != null) {
			tex = mLoadedAsset_100.LoadAsset(name,typeof(Texture)) as Texture;
		}
        return tex;
    }

    public Texture GetTextureFromBundleForSpecialEvent(string url, string name)
    {
        // Same rule for the special-event bundle: the texture is read only if mSpecialEventBundle
        // is already set.
        loadCachedAssetBundle(url, AlmeviaAssetBundle.eSpecialEvent);
        Texture tex = null;
        if (mSpecialEventBundle != null)
        {
            tex = mSpecialEventBundle.LoadAsset(name, typeof(Texture)) as Texture;
        }
        return tex;
    }

    /*
    * Utility method to stop the download progress of the file
    */
    public void StopDownloadInProgress()
    {
        // Disposes the held WWW and clears the field, so a second call does nothing.
        if(m_DownloadBundle != null)
        {
            m_DownloadBundle.Dispose();
            m_DownloadBundle = null;
        }
    }

    /*
    * Utility method to check whether the nework connection is available or not
    * @returns bool  returns false when the network is not reachable, true otherwise
    */
    private bool isNetworkConnected()
    {
        bool connected = true;
        // Only NotReachable counts as offline. Reachability shows that a network route exists, not
        // that a server answers.
        if(UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
        {
            connected =  false;
        }
        return connected;
    }

    /*
    * Utility method to return the url which is for the asset to be downloaded, Uses the config.plist value of version number.
    * @params AlmeviaAssetBundle which is enum value of AssetBundle.It is to identify the asset bundles and create a a tostring conversion of the MemberValue
    * @params AlmeviaAssetBundleType of which given the type is used as sub file name in particular that identifies the asset to be downloaded
    * @params string versionNumber is to configure the number of apk updated version to ensure no issue in download
    * @returns string url of the target path of the downloadable asset file
    */
    public  string GetURLAssetBundle(AlmeviaAssetBundle inBundleId,AlmeviaAssetBundleType inBundleType,string inVersionNumber, int level)
    {
        string fileUrl = string.Empty ;
        // The placeholders are, in order: the bundle id name, the platform folder, the bundle type
        // name, the version and the file name.
        string baseUrl = "https://assets.example/assetbundle/{0}/{1}/{2}/{3}/{4}";

        string platformType = "ios";
        // The second assignment leaves the platform folder as android.
        platformType = "android";
        string versionNumber = inVersionNumber;
        // The file name is the type name, then _asset_, then the version. For eAudioAssetBundle
        // and version 3 the URL ends in android/eAudioAssetBundle/3/eAudioAssetBundle_asset_3.
        string fileName = inBundleType.ToString()+"_asset_" + versionNumber.ToString();
        fileUrl = string.Format(baseUrl,
            inBundleId.ToString(), platformType, inBundleType.ToString(), versionNumber, fileName);
        return fileUrl;
    }

    /*
    * Method to return the list of RYAssetData which hold the objects for the Asset Bundle based on the userprogress
    * @returns list of RYAssetData
    * @remarks for Progressive loading using the Asset Bundle no need to fetch all assets
    */
    public List<RYAssetData> GetUrlForDownloadingAsset()
    {
        List<RYAssetData> temp = new List<RYAssetData>();
        // User progress is the number of entries in LevelProgress, compared with each top-level
        // config key.
        int userLevel = RYUserConfigManager.SharedInstance().LevelProgress.Count;


        Dictionary<string,object> assets = RYConfigManager.SharedInstance().GetAssetBundleData();

        // Top-level keys are level thresholds given as integer strings. The loop stops at the
        // first key above the user level, so the keys must come in ascending order. At level 150,
        // keys 100 and 180 give only the entries under 100.
        foreach(KeyValuePair<string,object> pair in assets)
        {
            int bundleId = System.Convert.ToInt32(pair.Key);
            if(userLevel < bundleId)
            {   
                // Based on user progress no need to get url after this.
                break;
            }

            if(pair.Value != null)
            {
                Dictionary<string,object> tempValuePair = pair.Value as Dictionary<string,object>;
                if (tempValuePair != null)
                {
                    float downloadSize = 0;
                    object sizeValue;
                    // size applies to every asset entry in this level block; a block without a
                    // size key records 0.
                    if (tempValuePair.TryGetValue("size", out sizeValue))
                    {
                        downloadSize = (float)System.Convert.ToDouble(sizeValue);
                    }
                    foreach (KeyValuePair<string,object> valuePair in tempValuePair)
                    {
                        if(!valuePair.Key.Equals("size"))
                        {
                            // Every key other than "size" must also be an integer string. It is
                            // read as a AlmeviaAssetBundle value.
                            AlmeviaAssetBundle inAssetBundleIndex = (AlmeviaAssetBundle)System.Convert.ToInt32(valuePair.Key);
                            Dictionary<string,object> tempValue = valuePair.Value as Dictionary<string,object>;
                            if (tempValue != null)
                            {
                                foreach (KeyValuePair<string,object> Value in tempValue)
                                {
                                    // Each inner key is a AlmeviaAssetBundleType integer, and its
                                    // value is the version string used in the URL.
                                    AlmeviaAssetBundleType inAssetBundleType = (AlmeviaAssetBundleType)System.Convert.ToInt32(Value.Key);
                                    string version = Value.Value.ToString();
                                    string fileUrl = string.Empty;
                                    fileUrl = GetURLAssetBundle(inAssetBundleIndex, inAssetBundleType, version, bundleId);
                                    // One RYAssetData for each bundle-type entry, all sharing the
                                    // block's size.
                                    temp.Add(new RYAssetData(inAssetBundleIndex, inAssetBundleType , fileUrl, downloadSize));
                                }
                            }
                        }
                    }
                }
            }
        }
        return temp;
    }

    /*
    * Method to get the Asset Bundle url based on request type , requisting user progress element which is embedded in the method
    * @returns string fileUrl relative path of the asset bundle derived from shared RYAssetBundle issuing the command.
    * @params AlmeviaAssetBundleType inBundleType as enum value defining the type of bundle;
    * @params AlmeviaAssetBundle bundleId as enum value definign the index on ths user Level progress
    */
    public string GetURLForAsset( AlmeviaAssetBundleType inBundleType , AlmeviaAssetBundle bundleId)
    {
        string fileUrl = string.Empty;
        // The full list is rebuilt from config on each call, so repeated lookups repeat the whole
        // walk.
        List<RYAssetData> allAssets = SharedInstance().GetUrlForDownloadingAsset();
        for(int i = 0 ; i< allAssets.Count ; i++)
        {
            if(allAssets[i].BUNDLE_TYPE == inBundleType && allAssets[i].BUNDLE_ID == bundleId)
            {
                // A match is taken only when it is cached under version 1, the version
                // loadCachedAssetBundle uses, or when running in the macOS editor or player.
                // Otherwise the search goes on, and an empty string is returned if nothing
                // qualifies.
                if( SharedInstance().checkIfAssetAvailable(allAssets[i].BUNDLE_URL, 1) || 
                    UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXEditor || UnityEngine.Application.platform == UnityEngine.RuntimePlatform.OSXPlayer)
                {
                    fileUrl = allAssets[i].BUNDLE_URL;
                    break;
                }
            }
        }
        return fileUrl;
    }

    string GetAssetBundleStreamingPath(string inBundleRelativePath) {
        string currentPlatform = "Android";
        currentPlatform = "Android";
        // Puts the relative path under an Android folder and joins it to streamingAssetsPath. For
        // example, audio_bundle becomes streamingAssetsPath/Android/audio_bundle.
        string subPath = string.Format ("{0}/{1}",currentPlatform,inBundleRelativePath);
        string assetsStreamPath = System.IO.Path.Combine(UnityEngine.Application.streamingAssetsPath,subPath);
        return assetsStreamPath;
    }

    public void LoadAssetBundleFromStreamingAssets(string inStremaingPathForAsset , System.Action<bool ,AssetBundle> inCompleteCallback , System.Action<float> inProgressCallback = null)
    {
        // A null path fails at once through the callback. Otherwise the result arrives later from
        // the coroutine, which runs on this component and so stops if the host object is
        // destroyed.
        if(inStremaingPathForAsset != null)
        {
            StartCoroutine(LoadAssetBundleFromStreamingAssetsCoRoutine(inStremaingPathForAsset , inCompleteCallback , inProgressCallback));
        }else{
            if(inCompleteCallback != null)
            {
                inCompleteCallback(false, null);
            }
        }
    }

    public void DownloadAssetBundleFromURL(string inURL  , int inVersionNumber , System.Action<bool ,AssetBundle> inCompleteCallback , System.Action<float> inProgressCallback = null , bool shouldUnloadAfterLoad = false)
    {
        // A null URL fails at once through the callback. Otherwise the coroutine does the download
        // and reports later.
        if(inURL != null)
        {
            StartCoroutine(DownloadAssetBundleFromUrlCoRoutine(inURL , inVersionNumber , inCompleteCallback , inProgressCallback , shouldUnloadAfterLoad));
        }else{
            if(inCompleteCallback != null)
            {
                inCompleteCallback(false, null);
            }
        }
    }

    IEnumerator LoadAssetBundleFromStreamingAssetsCoRoutine(string inStreamingAssetPath , 
                                                            System.Action<bool ,AssetBundle> inCompleteCallback , 
                                                            System.Action<float> inProgressCallback = null)
    {

        if(inStreamingAssetPath != null)
        {
            // Asynchronous file load. LoadFromFileAsync reads the path directly, with no web cache
            // and no version.
            AssetBundleCreateRequest bundleLoadRequest = AssetBundle.LoadFromFileAsync(inStreamingAssetPath);
            // Progress is reported once per frame while the request runs.
            while(! bundleLoadRequest.isDone)
            {
                yield return null;
                if(inProgressCallback != null)
                {
                    inProgressCallback( bundleLoadRequest.progress);
                }
            }

            yield return bundleLoadRequest;

            AssetBundle dataFromBundle = bundleLoadRequest.assetBundle;

            // A null bundle, for example when the file is missing, reports false with no bundle.
            if(dataFromBundle != null) //Only for AssetBundleObject
            {
                if(inCompleteCallback != null)
                {
                    inCompleteCallback(true , dataFromBundle);
                }
            }else
            {
                if(inCompleteCallback != null)
                {
                    inCompleteCallback(false, null);
                }
            }
        }
        
    }

    /*
    * AsyncrhonousLoading from server , Asynchronous loading from the server , useful for downloading the bundles. 
    * Once downloaded the assets will be cached.But be carefull and have better control before fully invoking this. 
    * It is usually called from DownloadAssetBundleFromURL
    */
    IEnumerator DownloadAssetBundleFromUrlCoRoutine(string inAssetBundleUrl  , 
                                                    int inVersionNumber ,
                                                    System.Action<bool ,AssetBundle> inCompleteCallback , 
                                                    System.Action<float> inProgressCallback = null , 
                                                    bool shouldUnloadAfterLoad = false)
    {
        if(inAssetBundleUrl != null)
        {
            Debug.Log("DownloadAssetBundleFromUrlCoRoutine--url--"+inAssetBundleUrl+"version"+inVersionNumber);
            // GetAssetBundle with a version stores the download in Unity's cache under this URL
            // and version, which is what checkIfAssetAvailable asks about. A CRC of 0 skips the
            // checksum check.
            UnityEngine.Networking.UnityWebRequest assetBundleWebReq = UnityEngine.Networking.UnityWebRequest.GetAssetBundle(inAssetBundleUrl , (uint)inVersionNumber , 0);
            Debug.Log("DownloadAssetBundleFromUrlCoRoutine--enter"+UnityEngine.StackTraceUtility.ExtractStackTrace());
            // The download and upload handlers are disposed together with the request at the end.
            assetBundleWebReq.disposeDownloadHandlerOnDispose = true;
            assetBundleWebReq.disposeUploadHandlerOnDispose = true;
            assetBundleWebReq.SendWebRequest();
            float startTime = UnityEngine.Time.time;
            // Progress is polled every 0.1 seconds through the shared mWait01Sec, not every frame.
            while(assetBundleWebReq.isDone == false)
            {
                yield return mWait01Sec;
                if(inProgressCallback != null){
                    inProgressCallback(assetBundleWebReq.downloadProgress);
                }
            }

            float finishResponseTime = UnityEngine.Time.time;

            // HTTP and network errors report failure with no bundle; the request is still disposed
            // below.
            if(assetBundleWebReq.isHttpError || assetBundleWebReq.isNetworkError) // if has http error or network error
            {
                if(inCompleteCallback != null)
                {
                    inCompleteCallback(false, null);
                }
            }else
            {
                // GetContent takes the bundle out of the download handler, whether it came from
                // the cache or from a new download.
                AssetBundle dataFromBundle = UnityEngine.Networking.DownloadHandlerAssetBundle.GetContent(assetBundleWebReq);

                if(dataFromBundle != null)
                {
                    if(inCompleteCallback != null)
                    {
                        inCompleteCallback(true , dataFromBundle);
                    }

                    // Unloading happens after the callback, so a caller that asks for unload can
                    // use the bundle only inside its callback.
                    if(shouldUnloadAfterLoad)
                    {
                        dataFromBundle.Unload(false);
                    }
                }else{
                    if(inCompleteCallback != null)
                    {
                        inCompleteCallback(false, null);
                    } 
                }
            }


            // The request is disposed once its result has been handled.
            assetBundleWebReq.Dispose();
            assetBundleWebReq = null;
        }        
    }

    public void LoadRemoteBundles(AlmeviaAssetBundleType inBundleType, System.Action<bool> mainCallback) {
        // Loads a single bundle with the same steps as the queue loaders, for types that the
        // blocker config looks up by bundle type, such as eContextSpineAbove300. It uses no queue
        // and no per-item callback.
        AlmeviaAssetBundleType assetType = inBundleType;
        string assetURL = GetPathForAssetBundle(assetType);
        int assetVersion = System.Convert.ToInt32(RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(assetType, Almevia.RecipeBundleDetails.eVersion));
        bool isBundle = (bool)RYConfigManager.SharedInstance().GetIngredientBlockerBundleDetails(assetType,Almevia.RecipeBundleDetails.eBundle);
        // eBundle true downloads and then reloads from the cache; false loads the local
        // streaming-assets file.
        if (isBundle) {
            downloadAssetBundles (
                assetType, 
                assetVersion, 
                assetURL,
                null,
                delegate(bool val) {
                    if (val) {
                        // mainCallback gets the result of the load step, or false when the
                        // download fails.
                        loadCachedAssetBundleForDownloadedAsset (assetURL, assetType, delegate(bool resp) {
                    if (resp) {
                                if (mainCallback != null) {
                                    mainCallback (true);
                                }
                            } else {
                                if (mainCallback != null) {
                                    mainCallback (false);
                                }
                            }
                        });
                    } else {
                            if (mainCallback != null) {
                            mainCallback (false);
                        }
                    }
                }
            , false);
        } else {
            downloadAssetBundles (
                assetType, 
                assetVersion, 
                assetURL,
                null,
                delegate(bool val) {
                    if (val) {
                        // For a local file the entry was stored during downloadAssetBundles, so
                        // this step reports true once it sees it or the non-http path.
                        loadCachedAssetBundleFromStream (assetURL, assetType, delegate(bool response) {
                            if (response) {
                                if (mainCallback != null) {
                                    mainCallback (true);
                                }
                            } else {
                                if (mainCallback != null) {
                                    mainCallback (false);
                                }
                            }
                        });
                    } else {
                        if (mainCallback != null) {
                            mainCallback (false);
                        }
                    }
                }
            , true);
        }
    }
}
