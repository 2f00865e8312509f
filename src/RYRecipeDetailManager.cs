using System;
using System.Collections.Generic;
using Almevia;
using MiniJSON;
using UnityEngine;

/// <summary>
/// Reads recipe_details, keyed by recipe id.
/// </summary>
public class RYRecipeDetailManager
{
	private static RYRecipeDetailManager mGlobalRef;
	private Dictionary<string, object> mRecipeDetails;

	private RYRecipeDetailManager()
	{
		mRecipeDetails = Json.Deserialize(RYUtilities.LoadFromFile(RYConstants.kRYRecipeDetails)) as Dictionary<string, object>;
	}

	public static RYRecipeDetailManager SharedInstance()
	{
		if (mGlobalRef == null)
		{
			mGlobalRef = new RYRecipeDetailManager();
		}
		return mGlobalRef;
	}

	string GetKeyFromParam(RecipeParam inParam)
	{
		string strKey = null;
		switch (inParam)
		{
		case RecipeParam.eRecipeType:
			strKey = RYConstants.kRYRecipeType;
			break;
		case RecipeParam.eRecipeApplianceId:
			strKey = RYConstants.kRYRecipeAppliance;
			break;
		case RecipeParam.eRecipeComplexityLevel:
			strKey = RYConstants.kRYRecipeComplexityLevel;
			break;
		case RecipeParam.eRecipeSkinName:
			strKey = RYConstants.kRYRecipeSkin;
			break;
		}
		return strKey;
	}

	/// <summary>
	/// Returns null when the recipe or the key is absent.
	/// </summary>
	public object GetRecipeDataFromParam(int inRecipeId, RecipeParam inParam)
	{
		string lId = inRecipeId.ToString();
		string lKey = GetKeyFromParam(inParam);
		Dictionary<string, object> lRecipe = (mRecipeDetails != null && mRecipeDetails.ContainsKey(lId)) ? mRecipeDetails[lId] as Dictionary<string, object> : null;
		return (lRecipe != null && lKey != null && lRecipe.ContainsKey(lKey)) ? lRecipe[lKey] : null;
	}

	/// <summary>
	/// The recipe types of the current level's target recipes, in the level's order.
	/// </summary>
	public List<RecipeType> GetCurrentLevelRecipies()
	{
		List<RecipeType> lTypes = new List<RecipeType>();
		foreach (int lRecipeId in RYLevelConfig.Instance().GetTargetRecipeIds(RYGamePlayer.SharedInstance().CURRENT_LEVEL))
		{
			object lType = GetRecipeDataFromParam(lRecipeId, RecipeParam.eRecipeType);
			if (lType != null)
			{
				lTypes.Add((RecipeType)Convert.ToInt32(lType));
			}
		}
		return lTypes;
	}

	/// <summary>
	/// Whether the recipe's animation must reset its pose before playing ("setup_pose").
	/// </summary>
	public bool shouldSetUpPose(int inRecipeId)
	{
		string lId = inRecipeId.ToString();
		Dictionary<string, object> lRecipe = (mRecipeDetails != null && mRecipeDetails.ContainsKey(lId)) ? mRecipeDetails[lId] as Dictionary<string, object> : null;
		return lRecipe != null && lRecipe.ContainsKey("setup_pose") && Convert.ToBoolean(lRecipe["setup_pose"]);
	}
}
