/*
 * Shows a looping preview of a booster in an ingredient color. On each enable the grid demo asset
 * is assigned, which initializes the skeleton. The first material of the asset's first atlas then
 * gets a preview texture fetched from the asset bundle manager. PlayBoosterAnimation builds an
 * animation name from a color prefix and a booster code and passes it to the base PlayAnimation.
 */
using Almevia;
using Spine.Unity;
using UnityEngine;

public class RYSpineGridDemoAnimation : RYSpineUIAnimationModel
{

	// Grid demo data asset
	[SerializeField] private SkeletonDataAsset mGridDemoAnim;

	private void OnEnable()
	{
		AnimationModel = mGridDemoAnim;

		// Use the booster preview texture from the asset bundle
		Texture previewTexture = RYAssetBundleManager.SharedInstance().getAssetFromAssetBundle(AlmeviaAssetBundleType.epreviewbooster, "preview_boosters") as Texture;
		mGridDemoAnim.atlasAssets[0].materials[0].mainTexture = previewTexture;
		mGridDemoAnim.GetSkeletonData(false);
	}

	// Play the preview animation of a booster for an ingredient type
	public void PlayBoosterAnimation(IngredientBoosters inBooster, IngredientsType inType)
	{
		string colorPrefix = "red_";

		// Ingredient types not listed here keep the "red_" prefix.
		switch (inType)
		{
		case IngredientsType.eVeggies:
			colorPrefix = "green_";
			break;
		case IngredientsType.eFruits:
			colorPrefix = "red_";
			break;
		case IngredientsType.eMeat:
			colorPrefix = "pink_";
			break;
		case IngredientsType.eMilkProducts:
			colorPrefix = "yellow_";
			break;
		case IngredientsType.eSpices:
			colorPrefix = "brown_";
			break;
		}

		string boosterName = "ch";

		// Boosters not listed here keep the code "ch".
		switch (inBooster)
		{
		case IngredientBoosters.e3MovesBooster:
			boosterName = "mb";
			break;
		case IngredientBoosters.eBomberBooster:
			boosterName = "bb";
			break;
		case IngredientBoosters.eConverterBooster:
			boosterName = "cb";
			break;
		case IngredientBoosters.eExtraMatchBooster:
			boosterName = "extramatch_b";
			break;
		case IngredientBoosters.eIngredientRotator:
			boosterName = "extramatch_b";
			break;
		case IngredientBoosters.eHorizontalBooster:
			boosterName = "ch";
			break;
		case IngredientBoosters.eMultipleIngredientConverter:
			boosterName = "multiple_b";
			break;
		case IngredientBoosters.ePestBuster:
			boosterName = "beetle_b";
			break;
		case IngredientBoosters.eVerticalBooster:
			boosterName = "cv";
			break;
		case IngredientBoosters.eCrossBlaster:
			boosterName = "cross";
			break;
		case IngredientBoosters.eDiagonalBooster:
			boosterName = "diagonal";
			break;
		case IngredientBoosters.eMagicalHatBooster:
			boosterName = "hat";
			break;
		}

		// For example, eMeat with eBomberBooster gives "pink_" + "bb" = "pink_bb", and eVeggies
		// with eCrossBlaster gives "green_cross".
		string animName = colorPrefix + boosterName;

		// The pest buster has no color variants
		if (inBooster == IngredientBoosters.ePestBuster)
		{
			animName = boosterName;
		}

		// The null callback leaves any completion callback cached by an earlier call in place; the
		// animation loops at normal speed from the setup pose.
		base.PlayAnimation (animName, null, true, 1.0f, true);
	}
}
