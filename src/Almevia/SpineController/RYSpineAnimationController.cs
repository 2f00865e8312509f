/*
 * Resolves chef and recipe enum values to Spine asset names and animation names, loads the
 * matching SkeletonDataAssets from asset bundles through RYAssetBundleManager, and clones three
 * serialized template prefabs on request. One instance registers itself as a static shared
 * reference in Awake, and callers reach it through SharedInstance, so it must have woken before
 * anything uses it through that path. Chef loading pulls a skeleton asset and a separate texture
 * from two bundles and joins them by setting the texture on the asset's first material. Recipe
 * loading picks its bundle from the recipe enum's integer value. Name lookups fall back to a
 * default entry for values they do not list.
 */
using UnityEngine;
using Spine.Unity;
using UnityEngine.Networking;
using System;

namespace Almevia.SpineController
{
    public class RYSpineAnimationController : MonoBehaviour {

        /// <summary>
        /// Set by the most recent Awake and null until then; a later instance's Awake replaces an
        /// earlier one without any check.
        /// </summary>
        private static RYSpineAnimationController m_GlobalRef = null;

        /// <summary>
        /// Template prefabs cloned by GetChefModel, GetVesselModel and GetRecipeGoalCompleteModel;
        /// each must be assigned in the inspector, or the matching clone call fails when it reads
        /// the component's gameObject.
        /// </summary>
        [SerializeField] private RYChefHolder mSpineChefModel;
        [SerializeField] private RYRecipeAnimation mSpineRecipeModel;
        [SerializeField] private RYRecipeGoalCompleteAnimation mSpineGoalRecipe;

        private void Awake()
        {
            // Registering in Awake rather than Start lets other objects' Start methods already
            // find this controller through SharedInstance.
            m_GlobalRef = this;
        }

        /// <summary>
        /// Returns the reference stored by the last Awake, or null if no instance has woken yet.
        /// </summary>
        public static RYSpineAnimationController SharedInstance()
        {
            return m_GlobalRef;
        }

        /// <summary>
        /// Builds two names from the chef type, one for the skeleton asset and one for its texture,
        /// then loads both and pairs them. Example: ChefType.eBob gives "bob_SkeletonData.asset"
        /// from the chef skeleton bundle and "bob.png" from the chef texture bundle.
        /// </summary>
        public SkeletonDataAsset GetChefSpineAnimationAsset(ChefType inAnimAsset)
        {
            // The {0} placeholder takes the per-chef base name chosen in the switch below.
            string chefBundleName = "{0}.asset";
            string chefTextureBundleName = "{0}.png";

            SkeletonDataAsset chefSpineAsset = null;
            string chefModelName = null, chefTextureName = null;

            // Each case uses one base name for both assets, with "_SkeletonData" appended for the
            // skeleton; adding a chef needs a case here whose names match the bundle entries
            // exactly.
            switch (inAnimAsset)
            {
                case ChefType.eLeo:
                    chefModelName = string.Format(chefBundleName, "leo_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "leo");
                    break;
                case ChefType.eBob:
                    chefModelName = string.Format(chefBundleName, "bob_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "bob");
                    break;
                case ChefType.eLily:
                    chefModelName = string.Format(chefBundleName, "lily_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "lily");
                    break;
                case ChefType.ePops:
                    chefModelName = string.Format(chefBundleName, "pops_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "pops");
                    break;
                case ChefType.eAmy:
                    chefModelName = string.Format(chefBundleName, "amy_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "amy");
                    break;
                case ChefType.eKhufu:
                    chefModelName = string.Format(chefBundleName, "khufu_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "khufu");
                    break;
                case ChefType.eCowBoy:
                    chefModelName = string.Format(chefBundleName, "cowboy_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "cowboy");
                    break;
                case ChefType.eTapDancer:
                    chefModelName = string.Format(chefBundleName, "tap_dancer_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "tap_dancer");
                    break;
                case ChefType.eGrandMa:
                    chefModelName = string.Format(chefBundleName, "grandma_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "grandma");
                    break;
                case ChefType.eBallet:
                    chefModelName = string.Format(chefBundleName, "ballet_girl_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "ballet_girl");
                    break;
                case ChefType.ePirate:
                    chefModelName = string.Format(chefBundleName, "pirate_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "pirate");
                    break;
                case ChefType.eViking:
                    chefModelName = string.Format(chefBundleName, "viking_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "viking");
                    break;
                case ChefType.eJake:
                    chefModelName = string.Format(chefBundleName, "jake_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "jake");
                    break;
                case ChefType.ePainter:
                    chefModelName = string.Format(chefBundleName, "painter_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "painter");
                    break;
                case ChefType.eClown:
                    chefModelName = string.Format(chefBundleName, "clown_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "clown");
                    break;
                case ChefType.eHula:
                    chefModelName = string.Format(chefBundleName, "hula_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "hula");
                    break;
                case ChefType.eKung_fu_master:
                    chefModelName = string.Format(chefBundleName, "kung_fu_master_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "kung_fu_master");
                    break;
                case ChefType.eMagician:
                    chefModelName = string.Format(chefBundleName, "magician_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "magician");
                    break;
                case ChefType.eNinja:
                    chefModelName = string.Format(chefBundleName, "ninja_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "ninja");
                    break;
                case ChefType.eRockstar:
                    chefModelName = string.Format(chefBundleName, "rockstar_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "rockstar");
                    break;
                case ChefType.eSumowrestler:
                    chefModelName = string.Format(chefBundleName, "sumowrestler_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "sumowrestler");
                    break;
                case ChefType.eWitch:
                    chefModelName = string.Format(chefBundleName, "witch_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "witch");
                    break;
                case ChefType.eMonk:
                    chefModelName = string.Format(chefBundleName, "monk_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "monk");
                    break;
                case ChefType.eFootballer:
                    chefModelName = string.Format(chefBundleName, "footballer_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "footballer");
                    break;
                case ChefType.eThaikon:
                    chefModelName = string.Format(chefBundleName, "thaikhon_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "thaikhon");
                    break;
                case ChefType.eZombie:
                    chefModelName = string.Format(chefBundleName, "zombie_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "zombie");
                    break;
                // Any ChefType not listed loads the leo assets instead of failing.
                default:
                    chefModelName = string.Format(chefBundleName, "leo_SkeletonData");
                    chefTextureName = string.Format(chefTextureBundleName, "leo");
                    break;
            }

            // The `as` casts yield null when the bundle returns nothing or an object of another
            // type, and a null skeleton asset makes the texture assignment below throw.
            chefSpineAsset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eChefSkeletonDataAssetBundle, chefModelName) as SkeletonDataAsset;
            Texture texture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.eChefTextureAssetBundle, chefTextureName) as Texture;

            // Only the first material of the first atlas asset receives the texture, so any
            // further atlas pages or materials keep whatever texture they had. The material is the
            // one the loaded asset references, so the change is visible to everything that uses
            // this asset.
            chefSpineAsset.atlasAssets[0].materials[0].mainTexture = texture;

            return chefSpineAsset;
        }

        /// <summary>
        /// Puts a texture on each material of a recipe skeleton's first atlas asset, deriving each
        /// texture's name from the material name. Without a bundle URL it loads from Resources
        /// under an HD or SD folder; with one it asks RYAssetBundleManager for the name plus an
        /// "_hd" or "_sd" suffix.
        /// </summary>
        private void AssignTextureForRecipeBySkeletonAsset(SkeletonDataAsset inDataAsset, string inAssetBundleUrl = null)
        {
            Material[] dataMaterials = inDataAsset.atlasAssets[0].materials;

            string atlasAssetName = inDataAsset.atlasAssets[0].name;

            string texturePathFormat = "Recipes/TextureHD/{0}";
            // The same low-end flag later picks the "_sd" bundle suffix, so both texture sources
            // use matching quality.
            if (RYUtilities.IS_LOW_END)
            {
                texturePathFormat = "Recipes/TextureSD/{0}";
            }
            else
            {
                texturePathFormat = "Recipes/TextureHD/{0}";
            }

            // Two naming schemes are handled: with several materials, each material name is the
            // atlas base name, an underscore, then a part name; with one material, the name is the
            // part name followed by "_Material".
            if (dataMaterials.Length > 1)
            {
                for (int i = 0; i < dataMaterials.Length; i++)
                {
                    string mName = dataMaterials[i].name;

                    // Example: atlas asset "pan_Atlas" becomes "pan". Splitting again on later
                    // passes changes nothing, since the suffix is already gone.
                    atlasAssetName = atlasAssetName.Split(new string[] { "_Atlas" }, StringSplitOptions.None)[0];

                    // Example: material "pan_lid" split on "pan_" gives ["", "lid"], so the part
                    // name is "lid". A material name without that prefix yields a one-element
                    // array, and reading index 1 then throws IndexOutOfRangeException.
                    string[] matNames = mName.Split(new string[] { atlasAssetName + "_" }, StringSplitOptions.None);

                    string objMatName = matNames[1];
                    // Continuing the example, the Resources path is "Recipes/TextureHD/lid", or
                    // "Recipes/TextureSD/lid" on low-end devices.
                    string textureName = string.Format(texturePathFormat, objMatName);

                    Texture recipeTexture = null;
                    if (inAssetBundleUrl == null)
                    {
                        recipeTexture = Resources.Load<Texture>(textureName);
                    }
                    else
                    {
                        if (RYUtilities.IS_LOW_END)
                        {
                            // Bundle entries carry a quality suffix instead of a folder: "lid"
                            // becomes "lid_sd" on low-end devices and "lid_hd" otherwise. The
                            // Resources path built above keeps the unsuffixed name.
                            objMatName = string.Format("{0}_sd", objMatName);
                        }
                        else
                        {
                            objMatName = string.Format("{0}_hd", objMatName);
                        }
                        recipeTexture = RYAssetBundleManager.SharedInstance().GetRecipeTextureFromBundle(inAssetBundleUrl, objMatName);
                    }
                    
                    // Each texture goes on the material at the same index its name came from; a
                    // null result from a failed load is assigned as is.
                    inDataAsset.atlasAssets[0].materials[i].mainTexture = recipeTexture;
                }
            }
            else
            {
                string mName = dataMaterials[0].name;

                // Example: "pan_Material" becomes "pan"; a name without "_Material" is used whole,
                // since Split then returns the original string.
                string objMatName = mName.Split(new string[] { "_Material" }, StringSplitOptions.None)[0];
                string textureName = string.Format(texturePathFormat, objMatName);
                Texture recipeTexture = null;
                if (inAssetBundleUrl == null)
                {
                    recipeTexture = Resources.Load<Texture>(textureName);
                }
                else
                {
                    // Same quality suffix rule as in the multi-material branch.
                    if (RYUtilities.IS_LOW_END)
                    {
                        objMatName = string.Format("{0}_sd", objMatName);
                    }
                    else
                    {
                        objMatName = string.Format("{0}_hd", objMatName);
                    }
                    recipeTexture = RYAssetBundleManager.SharedInstance().GetRecipeTextureFromBundle(inAssetBundleUrl, objMatName);
                }
                inDataAsset.atlasAssets[0].materials[0].mainTexture = recipeTexture;
            }
        }

        /// <summary>
        /// Example: RecipeType.eGrill2 gives "grill_02_SkeletonData.asset", loaded from the bundle
        /// whose AlmeviaAssetBundleType has the same integer as eGrill2. Unlike chef loading, no
        /// texture is assigned here, and the asset keeps whatever its materials already hold.
        /// </summary>
        public SkeletonDataAsset GetRecipeSpineAnimationAsset(RecipeType inAnimAsset)
        {
            string recipeBundleName = "{0}.asset";
            string recipeModelName = null;
            string recipeName = GetRecipeName(inAnimAsset);

            recipeModelName = string.Format(recipeBundleName, recipeName);

            // The bundle is chosen by reusing the RecipeType integer as a AlmeviaAssetBundleType,
            // so both enums must keep the same numeric values for every recipe. Reordering either
            // one loads from the wrong bundle.
            AlmeviaAssetBundleType currentBundle = (AlmeviaAssetBundleType)((int)inAnimAsset);

            // Yields null when the bundle returns nothing or an object that is not a
            // SkeletonDataAsset.
            SkeletonDataAsset recipeSpineAsset = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(currentBundle, recipeModelName) as SkeletonDataAsset;

            return recipeSpineAsset;
        }

        /// <summary>
        /// Maps each recipe to its skeleton asset base name. Several names contain spaces, capitals
        /// or "+", and each must match its bundle entry name exactly. Values not listed fall back
        /// to the soup skeleton.
        /// </summary>
        private string GetRecipeName(RecipeType inRecipeType)
        {
            string recipeName = null;
            switch (inRecipeType)
            {
                case RecipeType.eSoup:
                    recipeName = "soup_SkeletonData";
                    break;
                case RecipeType.eFries1:
                    recipeName = "frying_01_SkeletonData";
                    break;
                case RecipeType.eFries2:
                    recipeName = "frying_pan_01_SkeletonData";
                    break;
                case RecipeType.eGrill1:
                    recipeName = "grill_01_SkeletonData";
                    break;
                case RecipeType.eGrill2:
                    recipeName = "grill_02_SkeletonData";
                    break;
                case RecipeType.eGrill3:
                    recipeName = "grill_03_SkeletonData";
                    break;
                case RecipeType.eBBQ:
                    recipeName = "bbq_01_SkeletonData";
                    break;
                case RecipeType.eWoodFire:
                    recipeName = "wood_fired_oven_SkeletonData";
                    break;
                case RecipeType.eOven:
                    recipeName = "electric_oven_SkeletonData";
                    break;
                case RecipeType.eMexican:
                    recipeName = "mexican_SkeletonData";
                    break;
                case RecipeType.eJuicer:
                    recipeName = "juicer_SkeletonData";
                    break;
                case RecipeType.ePastry1:
                    recipeName = "pastry_01_SkeletonData";
                    break;
                case RecipeType.ePastry2:
                    recipeName = "pastry_02_SkeletonData";
                    break;
                case RecipeType.eBasket:
                    recipeName = "basket_SkeletonData";
                    break;
                case RecipeType.eIceCream:
                    recipeName = "ice_cream_SkeletonData";
                    break;
                case RecipeType.eSushi:
                    recipeName = "sushi_bar_SkeletonData";
                    break;
                case RecipeType.eJapanese:
                    recipeName = "japanese_bowl_SkeletonData";
                    break;
                case RecipeType.eChinese:
                    recipeName = "chinese_bowl_SkeletonData";
                    break;
                case RecipeType.eDimSum:
                    recipeName = "dim_sum_steamer_SkeletonData";
                    break;
                case RecipeType.eMasalaDosa:
                    recipeName = "masala_dosa_SkeletonData";
                    break;
                case RecipeType.eButterChicken:
                    recipeName = "butter_chicken_SkeletonData";
                    break;
                case RecipeType.eBiriyani:
                    recipeName = "biriyani_SkeletonData";
                    break;
                case RecipeType.eFriedKadai:
                    recipeName = "frying_kadai_SkeletonData";
                    break;
                case RecipeType.eJungleReciepe1:
                    recipeName = "jungle_recipes_01_SkeletonData";
                    break;
                case RecipeType.eJungleReciepe2:
                    recipeName = "jungle_recipes_02_SkeletonData";
                    break;
                case RecipeType.eJungleReciepe3:
                    recipeName = "jungle_recipes_03_SkeletonData";
                    break;
                case RecipeType.eCheeseBread_brazil:
                    recipeName = "brazilian_dish_SkeletonData";
                    break;
                case RecipeType.eSnowCake:
                    recipeName = "snow_cake_SkeletonData";
                    break;
                case RecipeType.eSnowManCupCake:
                    recipeName = "snow_cup_cake_SkeletonData";
                    break;
                case RecipeType.eSnowManSushi:
                    recipeName = "snowman_sushi_SkeletonData";
                    break;
                case RecipeType.eIceCreamSandwich_snow:
                    recipeName = "ice_cream_sandwich_SkeletonData";
                    break;
                case RecipeType.eWafersWithDip_snow:
                    recipeName = "wafers_snowman_dip_SkeletonData";
                    break;
                case RecipeType.eSizzlingBrownie_lawa:
                    recipeName = "lawa_SkeletonData";
                    break;
                case RecipeType.eGrilledLeafFriedFish_tribal:
                    recipeName = "leaf_wrapped_fish_SkeletonData";
                    break;
                case RecipeType.eTribalCookie:
                    recipeName = "tribal_theme_cookies_SkeletonData";
                    break;
                case RecipeType.eTribalSalad:
                    recipeName = "tribal_Salad_SkeletonData";
                    break;
                case RecipeType.eTribalTeepeeCupcakes:
                    recipeName = "tribal_cupcakes_SkeletonData";
                    break;
                case RecipeType.eThailandRecipe:
                    recipeName = "thailand_SkeletonData";
                    break;
                case RecipeType.eTurkeyBaklavaBorek:
                    recipeName = "Turkish_SkeletonData";
                    break;
                case RecipeType.eTurkeyManti:
                    recipeName = "manti_SkeletonData";
                    break;
                case RecipeType.eTurkeyPedi:
                    recipeName = "pide_SkeletonData";
                    break;
                case RecipeType.eRussiaCabbageRolls:
                    recipeName = "Golubsy_SkeletonData";
                    break;
                case RecipeType.eRussiaHoneyCake:
                    recipeName = "Medovik_SkeletonData";
                    break;
                case RecipeType.eRussiaRedBeetrootSoup:
                    recipeName = "borscht_SkeletonData";
                    break;
                case RecipeType.eEnglishBreakfast_ScothEggs:
                    recipeName = "English Breakfast+Scotch Egg_SkeletonData";
                    break;
                case RecipeType.eFishAndChips:
                    recipeName = "Fish and Chips_SkeletonData";
                    break;
                case RecipeType.eEshAsarya:
                    recipeName = "esh asarya_SkeletonData";
                    break;
                case RecipeType.eFishMachboos:
                    recipeName = "Fish Machboos_SkeletonData";
                    break;
                case RecipeType.eShawarma:
                    recipeName = "shawarma_SkeletonData";
                    break;
                case RecipeType.eHamburger:
                    recipeName = "hamburger_SkeletonData";
                    break;
                case RecipeType.eMeatPie:
                    recipeName = "Meatpie_SkeletonData";
                    break;
                case RecipeType.ePavlova:
                    recipeName = "Pavlova_SkeletonData";
                    break;
                case RecipeType.eStuffedPepper:
                    recipeName = "Rocoto Relleno_SkeletonData";
                    break;
                default:
                    recipeName = "soup_SkeletonData";
                    break;
            }

            return recipeName;
        }

        /// <summary>
        /// Maps chef states to animation names inside the chef skeletons; the idle state and any
        /// unlisted state both give "idle". A name missing from the loaded skeleton makes
        /// RYSpineAnimationModel.AddAnimation report false to its callback.
        /// </summary>
        public string GetChefAnimationName(ChefAnimationStatus inAnimStatus)
        {
            string chefAnimName = "idle";
            switch (inAnimStatus)
            {
                case ChefAnimationStatus.eIdleAnim:
                    chefAnimName = "idle";
                    break;
                case ChefAnimationStatus.eCookingAnim:
                    chefAnimName = "cooking";
                    break;
                case ChefAnimationStatus.eAttentiveAnim:
                    chefAnimName = "attentive";
                    break;
                case ChefAnimationStatus.eDanceAnim:
                    chefAnimName = "dance";
                    break;
                case ChefAnimationStatus.eBoosterAnim:
                    chefAnimName = "booster";
                    break;
                case ChefAnimationStatus.eAttentiveLoop:
                    chefAnimName = "attentive_loop";
                    break;
                case ChefAnimationStatus.eAttentiveReverse:
                    chefAnimName = "attentive_r";
                    break;
                case ChefAnimationStatus.eTutIdle:
                    chefAnimName = "tut_idle_lvl_2";
                    break;
                case ChefAnimationStatus.eTutHappy:
                    chefAnimName = "tut_happy_lvl_2";
                    break;
                case ChefAnimationStatus.eTutEncourage:
                    chefAnimName = "tut_encourage_lvl_2_new";
                    break;
                case ChefAnimationStatus.eDisappoint:
                    chefAnimName = "tut_sorry_lvl_2_new";
                    break;
                case ChefAnimationStatus.eExcite:
                    chefAnimName = "tut_happy_lvl_2_new";
                    break;
                case ChefAnimationStatus.eWorried:
                    chefAnimName = "tut_worried_lvl_2_new";
                    break;
                case ChefAnimationStatus.eRowBoosterHoldingBack:
                    chefAnimName = "hori_booster_holding";
                    break;
                case ChefAnimationStatus.eRowBoosterFlipingInHand:
                    chefAnimName = "hori_booster_showing";
                    break;
                default:
                    chefAnimName = "idle";
                    break;
            }
            return chefAnimName;
        }

        /// <summary>
        /// Returns "level_" for every chef; the parameter does not affect the result.
        /// </summary>
        public string GetChefSkinName(ChefType inAnimStatus)
        {
            string chefsSkinName = "level_";
            return chefsSkinName;
        }

        /// <summary>
        /// Clones the chef template at the scene root and deactivates the clone, so it stays hidden
        /// until the caller calls SetActive(true).
        /// </summary>
        public GameObject GetChefModel()
        {
            GameObject chefInstance = Instantiate(mSpineChefModel.gameObject) as GameObject;
            chefInstance.SetActive(false);
            return chefInstance;
        }

        /// <summary>
        /// Every listed recipe state gives a name ending in "_c"; a state not listed returns the
        /// initial "idle_" unchanged, not "idle_c".
        /// </summary>
        public string GetRecipeAnimationName(RecipeAnimationStatus inAnimStatus)
        {
            string recipeAnimName = "idle_";
            switch (inAnimStatus)
            {
                case RecipeAnimationStatus.eRecipeIdle:
                    recipeAnimName = "idle_c";
                    break;
                case RecipeAnimationStatus.eRecipeDrop:
                    recipeAnimName = "drop_c";
                    break;
                case RecipeAnimationStatus.eRecipeFinish:
                    recipeAnimName = "finish_c";
                    break;
                case RecipeAnimationStatus.eRecipeServed:
                    recipeAnimName = "served_c";
                    break;
            }
            return recipeAnimName;
        }

        /// <summary>
        /// Clones the recipe template with the active state stored in the prefab, unlike
        /// GetChefModel, which deactivates its clone.
        /// </summary>
        public GameObject GetVesselModel()
        {
            GameObject recipeInstance = Instantiate(mSpineRecipeModel.gameObject) as GameObject;
            return recipeInstance;
        }

        /// <summary>
        /// Same cloning as GetVesselModel, applied to the goal-complete template.
        /// </summary>
        public GameObject GetRecipeGoalCompleteModel()
        {
            GameObject goalInstance = Instantiate(mSpineGoalRecipe.gameObject) as GameObject;
            return goalInstance;
        }
    }

}
