/*
 * Builds the row of chef characters for a level, spaces them across the camera's visible width,
 * and then drives their animations, tints, sorting orders and booster meters as matches happen.
 * GenerateChefs must run first: it fills mChefGenerated, the list that every per-ingredient lookup
 * scans through GetChefObjectFronIngredient, and it records the first and last chef positions that
 * the corner slide and its reset return to. A match runs through PlayChefAttentiveAnimation,
 * OnMakingMatch and MovePieces. RevertChefs, CheckForBoosterFall and the level end coroutines then
 * restore or finish the chefs. The flags mCooking, mAttentive, mBoosterIsFalling and
 * mGridOverLayEnable are set here or through the public properties, and they decide when chefs may
 * revert. DeleteAllBoosterMeter tears everything down and destroys this controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Almevia;
using UnityEngine.UI;
using DG.Tweening;
using Almevia.SpineController;
using UnityEngine.Serialization;
using UnityEngine.SceneManagement;


/// <summary>
/// {RYChefPlayerController} - class responsible to player chefs control
/// </summary>

public class RYChefPlayerController : MonoBehaviour {
	/// <summary>
	/// Set to this controller's own GameObject by GenerateChefs; every chef model is parented under
	/// it.
	/// </summary>
	GameObject mChefPlaceHolders;
	Vector3 mInitialPos = Vector3.zero;
	/// <summary>
	/// Chef whose ingredient was just matched. OnMakingMatch sets it and PlayChefAttentiveAnimation
	/// clears it. Cooking callbacks, MovePieces and RevertChefs read it.
	/// </summary>
	RYChefAnimation mCurrentChar;
	/// <summary>
	/// Read only by CoverFlowEffect, which slides a corner chef only while this is true;
	/// ResetCornerChefPosition and PlayChefAttentiveAnimation clear it.
	/// </summary>
	bool mAttentive;
	/// <summary>
	/// One of the conditions RevertChefs keeps waiting on, together with mCooking and a full meter
	/// on the current chef.
	/// </summary>
	bool mBoosterIsFalling;

	public bool IS_ATTENTIVE_PLAYING
	{
		get
		{
			return mAttentive;
		}
		set
		{
			mAttentive = value;
		}
	}

	public bool IS_COOKING_PLAYING
	{
		get
		{
			return mCooking;
		}
		set
		{
			mCooking = value;
		}
	}

	public bool IS_BOOSTER_FALLING
	{
		get
		{
			return mBoosterIsFalling;
		}
		set
		{
			mBoosterIsFalling = value;
		}
	}

	/// <summary>
	/// While true, RevertChefs keeps waiting with no time limit.
	/// </summary>
	bool mGridOverLayEnable;

	public bool IS_GRID_OVERLAY_ACTIVE
	{
		get
		{
			return mGridOverLayEnable;
		}
		set
		{
			mGridOverLayEnable = value;
		}
	}

	public RYChefAnimation CURRENT_CHEF
	{
		get
		{
			return mCurrentChar;
		}
	}

	/// <summary>
	/// Toggles the whole controller object. Several methods check activeSelf before starting
	/// coroutines or updating meters, so hiding it also stops those.
	/// </summary>
	public void setAllChefsVisiblity(bool val)
	{
		gameObject.SetActive(val);
	}

	RYGamePlayScreen mGamePlay;

	/// <summary>
	/// One holder per valid chef, in the order GetListOfValidChefs returned them; index 0 and the
	/// last index are the corner chefs. Set to null by DeleteAllBoosterMeter, after which every
	/// lookup returns null.
	/// </summary>
	public List<RYChefHolder> mChefGenerated ;
	/// <summary>
	/// Transforms of the same holders; here only its null state and its count are read, by
	/// CoverFlowEffect and AnimateCoverFlow.
	/// </summary>
	List<Transform> mChefReferences;
	List<Vector3> mChefPositions;

	GameObject mChef;

	/// <summary>
	/// Five evenly spaced slots on y = 0 with index 2 at x = 0; the layout switch picks slots by
	/// chef count.
	/// </summary>
	Vector3[] mPlaceHolders;
	/// <summary>
	/// Three slots on y = -2 with index 1 at x = 0, spaced more widely than the five main slots.
	/// </summary>
	Vector3[] mPlaceHoldersLevelEffect;

	/// <summary>
	/// Home positions of the first and last chef after layout; ResetCornerChefPosition restores
	/// them and AnimateCoverFlow starts from them.
	/// </summary>
	Vector3 mFirstChefPos;
	Vector3 mLastPos;

	/// <summary>
	/// Chef given the attentive animation by PlayChefAttentiveAnimation; kept separate from
	/// mCurrentChar, which tracks the matched chef.
	/// </summary>
	RYChefAnimation currentChef;

	/// <summary>
	/// Entry point: re-parents this object under the scene manager, caches the gameplay screen,
	/// then builds and lays out the chefs. It creates a fresh mChefGenerated, so holders from an
	/// earlier call are no longer tracked in it.
	/// </summary>
	public void GenerateChefs()
	{
		mChefGenerated = new List<RYChefHolder> ();
		mChefPlaceHolders = this.gameObject;
		mChefPlaceHolders.transform.SetParent (RYGameSceneManager.SharedInstance().transform);
		mGamePlay = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;

		InitializemChefAnimationDataForIngredient ();
	}

	/// <summary>
	/// Gets the list of valid chefs.
	/// </summary>
	/// <returns>The list of valid chefs.</returns>
	List<int> GetListOfValidChefs()
	{
		List<int> lValidChefs = new List<int>();

		List<int> chefsUnlockedTillNow = RYChefDetailManager.SharedInstance().GetUnlcokedChefsTillLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		bool _we_need_to_unlock_them = RYGridConfigManger.Instance().ShouldHaveTutorialChefCheck();

		// Copies the player's chef list, so changes made to the returned list don't reach
		// CurrentChefList.
		var chefsListInSceneData = new List<int>(RYGamePlayer.SharedInstance().CurrentChefList);
		if (chefsListInSceneData != null)
		{
			for(int i = 0;i < chefsListInSceneData.Count;i++)
			{
				bool hasChefPurchased = RYChefDetailManager.SharedInstance().IsCharacterUnlocked(chefsListInSceneData[i]);
                if (hasChefPurchased)
                {
					lValidChefs.Add(chefsListInSceneData[i]);
				}
			}
		}

		// When the tutorial check is true and fewer than six chefs are unlocked by the current
		// level, the unlock list is returned; for example 4 unlocked gives those 4. With 6 or
		// more, or a false check, the copied scene list is returned.
		if (_we_need_to_unlock_them && chefsUnlockedTillNow != null && chefsUnlockedTillNow.Count < 6)
        {
			lValidChefs = chefsUnlockedTillNow;
		}
        else
        {
			lValidChefs = chefsListInSceneData;
		}
		return lValidChefs;
	}

	/// <summary>
	/// Initializes the m chef animation data for ingredient.
	/// </summary>
	void InitializemChefAnimationDataForIngredient()
	{
		// Clearing this lets PlayDanceAnimationOnAllChefs run once for the new set of chefs.
		mCalledOnce = false;
		List<int> data = GetListOfValidChefs();
		// For each chef, a stored value of 1 under its purchase key or its unlock key is moved to
		// 2, and other values are left alone. Each key joins the chef id with a level; chef 7 with
		// purchase level 3 gives "chef_purchased_shown_7_3".
		for (int i = 0; i < data.Count; i++)
        {
			int chefId = data[i];

			int chefPurchaseLevel = RYUserConfigManager.SharedInstance().GetChefPurchasedLevel(chefId);
			int chefUnlockLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chefId, ChefParam.eChefUnlockLevel));

			var purchaseKey = string.Format("chef_purchased_shown_{0}_{1}", chefId.ToString(), chefPurchaseLevel.ToString());
			var normalKey = string.Format("chef_shown_{0}_{1}", chefId.ToString(), chefUnlockLevel.ToString());

			if(PlayerPrefs.GetInt(purchaseKey) == 1)
            {
				PlayerPrefs.SetInt(purchaseKey, 2);
			}

			if (PlayerPrefs.GetInt(normalKey) == 1)
			{
				PlayerPrefs.SetInt(normalKey, 2);
			}
		}

		int count = data.Count;
		Camera camera = Camera.main.GetComponent<Camera> ();
		//calculate the orthographic size -- 

		float cameraOrthographicSize = 2f * camera.orthographicSize;
		float width = cameraOrthographicSize * camera.aspect;

		float boosterTickness = 0f;

		// With three or fewer chefs, one world unit is taken off before the width is split into
		// five steps. With width 5, that is 0.8 per step for two chefs and 1.0 for four.
		if (count <= 3) {
			boosterTickness = 1f;
		}
		float uniformPlaceholderScaling = (width - boosterTickness) / 5f;

		//Create a place for chefs to appear
		mPlaceHolders = new Vector3[5] ;
		mPlaceHolders[2] = new Vector3 (0f, 0 , 0f);
		mPlaceHolders[1] = new Vector3 (mPlaceHolders[2].x - uniformPlaceholderScaling, mPlaceHolders[2].y, mPlaceHolders[2].z);
		mPlaceHolders[0] = new Vector3 (mPlaceHolders[2].x - 2f * uniformPlaceholderScaling, mPlaceHolders[2].y, mPlaceHolders[2].z);
		mPlaceHolders[3] = new Vector3 (mPlaceHolders[2].x + uniformPlaceholderScaling, mPlaceHolders[2].y, mPlaceHolders[2].z);
		mPlaceHolders[4] = new Vector3 (mPlaceHolders[2].x + 2f * uniformPlaceholderScaling, mPlaceHolders[2].y, mPlaceHolders[2].z);

		mPlaceHoldersLevelEffect = new Vector3[3] ;

		// The level-effect slots take two units off and split the width three ways. This also
		// overwrites uniformPlaceholderScaling, so the four-chef case below uses this value; width
		// 5 gives (5 - 2) / 3 = 1.
		boosterTickness = 2f;
		uniformPlaceholderScaling = (width - boosterTickness) / 3f;

		mPlaceHoldersLevelEffect[1] = new Vector3(0f, -2f,0f);
		mPlaceHoldersLevelEffect[0] = new Vector3(mPlaceHoldersLevelEffect[1].x - uniformPlaceholderScaling, mPlaceHoldersLevelEffect[1].y, mPlaceHoldersLevelEffect[1].z);
		mPlaceHoldersLevelEffect[2] = new Vector3(mPlaceHoldersLevelEffect[1].x + uniformPlaceholderScaling, mPlaceHoldersLevelEffect[1].y, mPlaceHoldersLevelEffect[1].z);

		mChefReferences = new List<Transform> ();
		mChefPositions = new List<Vector3> ();

        // Each model comes from the spine controller, is parented here, gets its chef id and
        // starts idling. A fetched object without an RYChefHolder component is not added to either
        // list.
        for (int i = 0; i < count; i++)
        {
			RYChefHolder model = RYSpineAnimationController.SharedInstance().GetChefModel().GetComponent<RYChefHolder>();

			if (model != null)
            {
				model.gameObject.transform.parent = mChefPlaceHolders.transform;
				model.mChefModel.AssignChefProperties(data[i]);
				model.mChefModel.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);

				mChefGenerated.Add(model);
				mChefReferences.Add(model.transform);
			}
        }

        // Slots by count: one chef goes to the centre, two to slots 1 and 3, three to 0, 2 and 4,
        // and five to every slot. Four use the outer slots plus two inner ones pulled a third of
        // the level-effect step toward the centre. Other counts, including zero, leave chefs where
        // parenting put them.
        switch (count)
        {
            case 1:
                {
					mChefGenerated[0].gameObject.transform.position = mPlaceHolders[2];
                }
                break;
            case 2:
                {
					mChefGenerated[0].gameObject.transform.position = new Vector3(mPlaceHolders[1].x, mPlaceHolders[1].y, mPlaceHolders[1].z);
					mChefGenerated[1].gameObject.transform.position = new Vector3(mPlaceHolders[3].x, mPlaceHolders[3].y, mPlaceHolders[3].z);
				}
                break;
            case 3:
                {
					mChefGenerated[0].gameObject.transform.position = mPlaceHolders[0];
					mChefGenerated[1].gameObject.transform.position = mPlaceHolders[2];
					mChefGenerated[2].gameObject.transform.position = mPlaceHolders[4];
				}
                break;
            case 4:
                {
					mChefGenerated[0].gameObject.transform.position = new Vector3(mPlaceHolders[0].x, mPlaceHolders[0].y, mPlaceHolders[0].z);
					// Worked case with width 5: s = 1 and the level step = 1, so the inner chefs
					// land at x = -1 + 0.333 and x = 1 - 0.333.
					mChefGenerated[1].gameObject.transform.position = new Vector3(mPlaceHolders[1].x + (uniformPlaceholderScaling / 3f), mPlaceHolders[1].y, mPlaceHolders[1].z);
					// y and z come from slot 2 here, but all five slots share the same y and z, so
					// the result matches the other lines.
					mChefGenerated[2].gameObject.transform.position = new Vector3(mPlaceHolders[3].x - (uniformPlaceholderScaling / 3f), mPlaceHolders[2].y, mPlaceHolders[2].z);
					mChefGenerated[3].gameObject.transform.position = new Vector3(mPlaceHolders[4].x, mPlaceHolders[4].y, mPlaceHolders[4].z);

				}
                break;
            case 5:
                {
					mChefGenerated[0].gameObject.transform.position = mPlaceHolders[0];
					mChefGenerated[1].gameObject.transform.position = mPlaceHolders[1];
					mChefGenerated[2].gameObject.transform.position = mPlaceHolders[2];
					mChefGenerated[3].gameObject.transform.position = mPlaceHolders[3];
					mChefGenerated[4].gameObject.transform.position = mPlaceHolders[4];

				}
                break;
        }

        // Each chef starts at zero scale and stays invisible until PlayChefEnableAnimation or
        // OnMakingMatch scales it up. It is lifted 0.2 local units and activated. It then gets its
        // own copy of the gameplay progress bar, placed in the gameplay panel, as its booster
        // meter.
        for (int i = 0; i < count; i++)
        {
			mChefGenerated[i].transform.localScale = Vector3.zero;
			mChefGenerated[i].transform.localPosition = new Vector3(mChefGenerated[i].transform.localPosition.x, mChefGenerated[i].transform.localPosition.y + 0.2f, mChefGenerated[i].transform.localPosition.z);
			mChefGenerated[i].gameObject.SetActive(true);

            mChefGenerated[i].mChefModel.BOOSTER_METER = (Instantiate(mGamePlay.mProgressBarCollections.gameObject, mGamePlay.myPanel.transform)).GetComponent<RYBoosterMeter>();

			// When RYUtilities.IsDeviceIPhoneX is true, the meter is shifted a further 73 units
			// down in the panel's local space after being placed at the chef.
			if (RYUtilities.IsDeviceIPhoneX())
            {
				mChefGenerated[i].mChefModel.BOOSTER_METER.transform.position = mChefGenerated[i].mChefModel.transform.position;
				mChefGenerated[i].mChefModel.BOOSTER_METER.transform.localPosition += new Vector3(0f, -73f, 0f);
			}
            else
            {
				mChefGenerated[i].mChefModel.BOOSTER_METER.transform.position = mChefGenerated[i].mChefModel.transform.position;
			}
			mChefGenerated[i].mChefModel.BOOSTER_METER.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			mChefGenerated[i].mChefModel.UpdateBoosterImages();

			// Position recorded after the lift, in the same order as mChefGenerated.
			mChefPositions.Add(mChefGenerated[i].transform.position);
		}

		// Meters are created visible and hidden here straight away.
		DisableAllBoosterMeters();

        //Move upper
        if (RYUtilities.IsDeviceIPhoneX())
        {
			Vector3 pos = transform.localPosition;
			pos.y = 30;
			transform.localPosition = pos;
		}

        // Corner homes are taken after the row is raised, so ResetCornerChefPosition returns chefs
        // to their final layout positions.
        if(mChefGenerated != null && mChefGenerated.Count > 0)
        {
			mFirstChefPos = mChefGenerated[0].transform.position;
			mLastPos = mChefGenerated[count - 1].transform.position;
		}
    }

	/// <summary>
	/// Starts the entry animation on this MonoBehaviour for callers that don't start coroutines
	/// themselves.
	/// </summary>
	public void StartTheCoroutin()
    {
		StartCoroutine(PlayChefEnableAnimation());
    }


	/// <summary>
	/// Coroutine responsible to play chef entry animation
	/// </summary>
	public IEnumerator PlayChefEnableAnimation()
	{
		var level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;
        var rowUnlockLevel = 5;

        List<int> data = RYGamePlayer.SharedInstance().CurrentChefList;
		var wait = new WaitForSeconds(0.15f);

		// The entry pop runs only from level 5. Below that, chefs stay at the zero scale set
		// during generation. The loop runs over every generated chef.
		if (level >= rowUnlockLevel)
        {
			int numOfUnlockedmChefAnimationData = mChefGenerated.Count;
			for (int i = 0; i < numOfUnlockedmChefAnimationData; i++)
			{
				// Each chef waits 0.15 s before popping, so with four chefs the last starts at 0.6
				// s. DOKill cancels any tween already on the transform before the elastic 0.5 to 1
				// scale over 0.8 s.
				yield return wait;
				mChefGenerated[i].gameObject.SetActive(true);
				mChefGenerated[i].transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
				mChefGenerated[i].transform.DOKill();
				mChefGenerated[i].transform.DOScale(Vector3.one, 0.8f).SetEase(Ease.OutElastic);
			}
		}
        
        // The tutorial coroutine starts after the loop at every level, and it runs on this object,
        // so hiding the controller stops it.
        StartCoroutine(RYGameSceneManager.SharedInstance().StartTutorial());
	}

	/// <summary>
	/// Runs when the cooking animation ends (passed at the end of OnMakingMatch) or is called
	/// directly there. It idles the matched chef, puts a corner chef back home and clears mCooking,
	/// which ends RevertChefs' cooking wait.
	/// </summary>
	void OnCompleteAnim(bool inValue)
	{
		if(mCurrentChar != null)
        {
			mCurrentChar.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
			ResetCornerChefPosition(mCurrentChar);
		}
		mCooking = false;
	}

	IEnumerator MovePieces()
    {

        // The wait before pieces fly is 1.4 s for more than 10 matched pieces and 1 s otherwise.
        if (RYGamePlayer.SharedInstance().MATCH_COUNT > 10)
        {
			yield return new WaitForSeconds(1.4f);
		}
        else
        {
			yield return new WaitForSeconds(1f);
		}

		// Pieces are sent only when a recipe controller exists and there is no basket collection.
		// Rainbow cells and types in kItemTypesIngredients send none.
		if (RYGameSceneManager.SharedInstance().mRecipeController != null 
			&& !RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists)
		{
			RYCell cell = RYGamePlayer.SharedInstance().MATCHED_CELL;

			if(cell != null &&  cell.CELL_INDEX != IngredientsType.eRainbow)
			{
				if (!RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(cell.CELL_INDEX))
				{
					// One piece per matched item flies from the current chef's platform toward the
					// current recipe, drawn at sorting order 14; isLast marks the final one. The
					// gap between pieces is 0.1 s for three or fewer and 0.05 s otherwise, so 5
					// pieces take 0.25 s.
					for (int i = 0; i < RYGamePlayer.SharedInstance().MATCH_COUNT; i++)
					{
						bool isLast = (i == RYGamePlayer.SharedInstance().MATCH_COUNT - 1);

						var piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableIngredientCutPieces (cell);

						piece.m_cellSpinModel.GetComponent<Renderer>().sortingOrder = 14;

						if (piece != null && mCurrentChar != null)
						{
							piece.startAnimation(mCurrentChar.CHEF_PLATFORM.transform.position, mCurrentChar.INGRDIENT_TYPE, RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe(), isLast);
							float waitTime = 0.05f;
							try
							{
								if (RYGamePlayer.SharedInstance().MATCH_COUNT <= 3)
								{
									waitTime = 0.1f;
								}
							}
							catch
							{

							}
							yield return new WaitForSeconds(waitTime);
						}

					}
				}
			}
			
			// Match data is cleared whenever the recipe check passed, even if no piece was sent,
			// so the next match counts from zero.
			RYGamePlayer.SharedInstance().MATCH_COUNT = 0;
			RYGamePlayer.SharedInstance().MATCHED_CELL = null;
		}
	}

	/// <summary>
	/// Tints the chef of every valid ingredient except inType; types in mValidIngredients with no
	/// chef in the row are skipped.
	/// </summary>
	public void UpdateColorOfChefToGrey(IngredientsType inType, Color inColor, bool shouldScale = true)
	{
		int count = RYGamePlayer.SharedInstance().mValidIngredients.Length;
		for (int i = 0; i < count; i++)
        {
			RYChefAnimation temp = GetChefObjectFronIngredient(RYGamePlayer.SharedInstance().mValidIngredients[i]);
			if (temp != null && RYGamePlayer.SharedInstance().mValidIngredients[i] != inType)
            {
				temp.UpdateColorOfChef(inColor);
			}
		}
	}

	/// <summary>
	/// Tints every chef in the row, visiting them in enum order.
	/// </summary>
	public void ChangeColorOfChefToGrey(Color inColor)
	{
		foreach (IngredientsType inType  in System.Enum.GetValues(typeof(IngredientsType)))
		{
			RYChefAnimation temp = GetChefObjectFronIngredient(inType);
			if (temp != null )
			{
				temp.UpdateColorOfChef(inColor);
			}
		}
	}

	void UpdateChefScale(float inScale)
	{
		foreach (IngredientsType inType  in System.Enum.GetValues(typeof(IngredientsType)))
		{
			RYChefAnimation temp = GetChefObjectFronIngredient(inType);
			if (temp != null )
			{
				temp.ScaleChef(inScale);
			}
		}
	}

	/// <summary>
	/// Viewport coordinates run 0 to 1 like anchors, so setting both anchors to the object's
	/// viewport point pins the bar to that spot within its parent rect.
	/// </summary>
	void PlaceProgressBarBelowChef(RectTransform inBar,  GameObject inObject)
	{
		Vector2 screenPos = (Vector2)inObject.transform.position;

		Vector2 viewPortPos = (Vector2)Camera.main.WorldToViewportPoint(screenPos);
		inBar.anchorMin =   viewPortPos;
		inBar.anchorMax =   viewPortPos;
		inBar.gameObject.SetActive(true);

	}

	/// <summary>
	/// The meter changes only for a positive count, a chef whose platform alpha is above zero, and
	/// an active controller; faded-out chefs are ignored.
	/// </summary>
	public void UpdateBoosterProgressiveMeter(IngredientsType inType , int count)
	{
		RYChefAnimation temp = GetChefObjectFronIngredient(inType);
        if (temp != null && count > 0)
        {
            if (temp.CHEF_PLATFORM.color.a > 0 && gameObject.activeSelf)
            {
                temp.UpdateProgressiveMeter(count);
            }
        }
	}

	/// <summary>
	/// Same gating as UpdateBoosterProgressiveMeter, but it updates the booster count instead of
	/// the progressive fill.
	/// </summary>
	public void UpdateBoosterActualMeter(IngredientsType inType , int count)
	{
		RYChefAnimation temp = GetChefObjectFronIngredient(inType);
		if (temp != null && count > 0)
		{
			if (temp.CHEF_PLATFORM.color.a > 0 && gameObject.activeSelf)
			{
				temp.UpdateBoosterProgressCount(count);
			}
		}

	}

	/// <summary>
	/// Linear scan that returns the first chef with a matching INGRDIENT_TYPE, or null when the
	/// list is null, empty or has no match. If two chefs share a type, only the first is ever
	/// found. Every loop over enum values here relies on this lookup, so those loops visit chefs in
	/// enum order rather than row order.
	/// </summary>
	public RYChefAnimation GetChefObjectFronIngredient(IngredientsType inType)
	{
		RYChefAnimation result = null;

		int total = mChefGenerated != null ? mChefGenerated.Count : 0;
		if (mChefGenerated != null && total != 0)
        {
			for (int i = 0; i < total; i++)
            {
				var chef = mChefGenerated[i].mChefModel;
				if (chef.INGRDIENT_TYPE == inType)
				{
					result = chef;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Every chef plays the given animation, returns to a white tint and a 0.4 platform scale, and
	/// is marked to halt.
	/// </summary>
	public void DeactivateAllChefs(ChefAnimationStatus anim, bool loop)
	{
		if (mChefGenerated != null && mChefGenerated.Count != 0)
		{
			for(int i=0; i< mChefGenerated.Count; i++)
			{
				RYChefAnimation temp = mChefGenerated[i].mChefModel;
				temp.PlayChefAnimation(anim, loop);
				temp.UpdateColorOfChef (Color.white);

				if (temp.CHEF_PLATFORM != null)
				{
					temp.CHEF_PLATFORM.gameObject.transform.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
				}

				temp.SHOULD_HALT = true;
			}
		}
	}

	/// <summary>
	/// With activate false, every chef except inId idles and halts while chef inId is left as it
	/// is. With activate true, every chef's halt flag is cleared.
	/// </summary>
	public void DeactivateChefForCurrentLevel(int inId, bool activate = true)
	{
		int level = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

		if (mChefGenerated != null && mChefGenerated.Count != 0)
		{
			for(int i=0; i< mChefGenerated.Count; i++)
			{
				RYChefAnimation temp = mChefGenerated[i].mChefModel;
				int chefLevel = Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(temp.CHEF_ID, ChefParam.eChefUnlockLevel));

				if (!activate)
				{
					if (temp.CHEF_ID == inId)
                    {
					}
					else
					{
						temp.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
						temp.SHOULD_HALT = true;
					}

				}
                else
                {
					temp.SHOULD_HALT = false;
				}
			}
		}
	}

	void FadeChefAlpha(float value)
	{
	}

	/// <summary>
	/// Hides the meter of every chef in the row.
	/// </summary>
	public void DisableAllBoosterMeters()
	{
		foreach (IngredientsType inType  in System.Enum.GetValues(typeof(IngredientsType)))
		{
			var chef = GetChefObjectFronIngredient(inType);
			if(chef != null)
            {
				chef.HideBoosterMeter();
			}
		}
	}

	/// <summary>
	/// Meters live under the gameplay panel rather than under this object, so they are destroyed
	/// here one by one before this object goes. References are then cleared, this object is
	/// destroyed, and the scene manager's reference is set to null.
	/// </summary>
	public void DeleteAllBoosterMeter()
	{
		foreach (IngredientsType inType in System.Enum.GetValues(typeof(IngredientsType)))
		{
			var chef = GetChefObjectFronIngredient(inType);
			if (chef != null)
			{
				DestroyImmediate(chef.BOOSTER_METER.gameObject);
			}
		}
		mChefPlaceHolders = null;
		mCurrentChar = null;
		mChefGenerated = null;
		mChefReferences = null;
		mChefPositions = null;
		mChef = null;
		currentChef = null;
		mPlaceHolders = null;
		mPlaceHoldersLevelEffect = null;
		mGamePlay = null;

		Destroy(gameObject);

		RYGameSceneManager.SharedInstance().mChefController = null;
	}

	/// <summary>
	/// Returns the fill of the chef for inType, or 0 when none exists; the result is the same as a
	/// direct lookup of inType.
	/// </summary>
	public float GetBoosterMeterValue(IngredientsType inType)
	{
		float value = 0f;
		foreach (IngredientsType inType2  in System.Enum.GetValues(typeof(IngredientsType)))
		{
			var chef = GetChefObjectFronIngredient(inType2);
			if(chef != null && chef.INGRDIENT_TYPE == inType)
            {
				value = chef.BOOSTER_METER.GetFillValue();
				break;
			}
		}
		return value;
	}

	/// <summary>
	/// Runs its body at most once per GenerateChefs. All chefs dance at sorting order 15 with
	/// meters hidden, the tutorial ends after 0.1 s, a further 1.7 s passes when
	/// isStarOrGingyGettingCollected is true, and then the level is completed.
	/// </summary>
	public IEnumerator PlayDanceAnimationOnAllChefs()
	{
		if (!mCalledOnce)
		{
			mCalledOnce = true;

			foreach (IngredientsType inType in System.Enum.GetValues(typeof(IngredientsType)))
			{
				RYChefAnimation chef = GetChefObjectFronIngredient(inType);
				if (chef != null)
				{
					chef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);
					chef.ChangeSortingOrder(15);
					chef.CHEF_PLATFORM.sortingOrder = 15;
					chef.HideBoosterMeter();
				}
			}

			yield return new WaitForSeconds(0.1f);

			RYTutorialManager.SharedInstance().EndTutorial(false);
			var itemsGettingCollected = RYGamePlayer.SharedInstance().isStarOrGingyGettingCollected;
			var extraWaitTime = itemsGettingCollected ? 1.7f : 0f;
			yield return new WaitForSeconds(extraWaitTime);
			RYGameSceneManager.SharedInstance().LevelCompleted();
		}
	}

	public void PlayIdleAnimationOnCurrentChef()
	{
		if (mCurrentChar != null)
		{
			mCurrentChar.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
		}
	}

	/// <summary>
	/// Unity can't start a coroutine on an inactive object, so the revert is skipped entirely while
	/// the controller is hidden.
	/// </summary>
	public void ResetAllChefs(bool valid)
	{
		if (gameObject.activeSelf)
		{
			StartCoroutine(RevertChefs(valid));
		}
	}

	/// <summary>
	/// True from the start of a matched chef's cooking animation until OnCompleteAnim runs.
	/// </summary>
	bool mCooking = false;
	public IEnumerator RevertChefs(bool isValid)
	{
		float startTime = Time.time;
		var wait = new WaitForSeconds(0.01f);

		// Polls every 0.01 s. With the overlay on, it waits without limit. Otherwise it waits only
		// while cooking, a booster is falling and the current chef's meter is full, and for at
		// most 2 s. If mBoosterIsFalling is false, there is no wait.
		while(mGridOverLayEnable || (mCooking && Time.time < (startTime + 2f) && (mBoosterIsFalling && mCurrentChar != null && mCurrentChar.BOOSTER_METER.isMeterFilled())))
		{
			yield return wait;
		}

		RYChefAnimation currentChef = null;
        int minSortingOrder = int.MaxValue;

		// Each chef returns to white with a 0.4 platform scale. A failed match (isValid false)
		// ends its attentive loop, a valid one idles every chef but the matched one, and corner
		// chefs go back home.
		foreach (IngredientsType inType in System.Enum.GetValues(typeof(IngredientsType)))
        {
			currentChef = GetChefObjectFronIngredient(inType);
			if (currentChef != null)
			{
				currentChef.UpdateColorOfChef(Color.white);
				if (currentChef.getSortingOrder() < minSortingOrder)
				{
					minSortingOrder = currentChef.getSortingOrder();
				}

				if(currentChef.CHEF_PLATFORM != null)
                {
					currentChef.CHEF_PLATFORM.gameObject.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
				}

				if (!isValid)
				{
					currentChef.RevertFromAttentiveLoop();
				}

				if (isValid && mCurrentChar != null && mCurrentChar.INGRDIENT_TYPE != inType)
				{
					currentChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
				}

				ResetCornerChefPosition(currentChef);
			}
		}

		// Second pass puts every chef at sorting order 15, after all resets, which undoes the 19
		// given to the attentive chef.
		foreach (IngredientsType inType in System.Enum.GetValues(typeof(IngredientsType)))
        {
			currentChef = GetChefObjectFronIngredient(inType);
			if (currentChef != null)
			{
				currentChef.ChangeSortingOrder(15);
			}
		}
	}

	public IEnumerator CheckForBoosterFall(System.Action<bool> inCall)
	{
		var wait = new WaitForSeconds(0.01f);

		bool oneFell = false;
		bool meterFilled = false;

		// Stops at the first full meter. Chefs visited before it, in enum order, have their meters
		// hidden; when no meter is full, every chef's meter ends up hidden.
		foreach (IngredientsType inType in System.Enum.GetValues(typeof(IngredientsType)))
		{
			RYChefAnimation chef = GetChefObjectFronIngredient(inType);
			if (chef != null)
			{
				if (chef.BOOSTER_METER.isMeterFilled())
				{
					meterFilled = true;
					break;
				}
				else
				{
					chef.HideBoosterMeter();
				}
			}
		}

        // With no full meter and a callback given, it reports false and ends at once.
        if (!meterFilled)
        {
			if(inCall != null)
            {
				inCall.Invoke(false);
				yield break;
			}
		}

		yield return new WaitForSeconds(0.1f);

		isDone = true;

		// From here until the end, the callback is stored so PlayPendingCallback can fire it with
		// true from outside.
		inCallBack = inCall;

		var boosterTrigerred = 0;
        // For each chef, waits until its cooking animation finishes, then triggers its booster if
        // the meter is full; any trigger adds a 1.5 s wait before reporting.
        foreach (IngredientsType type in System.Enum.GetValues(typeof(IngredientsType)))
        {
			RYChefAnimation currentChef = GetChefObjectFronIngredient(type);
			if (currentChef != null)
			{
				while (currentChef.IsAnimationRunning(ChefAnimationStatus.eCookingAnim))
				{
					yield return wait;
				}

				if (currentChef.BOOSTER_METER.isMeterFilled())
				{
					boosterTrigerred++;
					currentChef.BOOSTER_METER.TriggerBoosterForChef();

					if (!oneFell)
					{
						oneFell = true;
					}
				}
			}
		}

		if(boosterTrigerred > 0)
        {
			yield return new WaitForSeconds(1.5f);
		}

        if (inCall != null)
        {
			// Reports whether at least one booster was triggered, then clears the stored callback.
			inCall.Invoke(oneFell);
			isDone = false;
			inCallBack = null;
		}
	}

	bool isDone;
	/// <summary>
	/// Callback of a running CheckForBoosterFall, held from after its first 0.1 s wait until it
	/// reports.
	/// </summary>
	Action<bool> inCallBack;

	/// <summary>
	/// Returns true when any chef's meter is full and also sets isDone in that case; the second
	/// scan repeats the first check, so the result equals what the first scan found.
	/// </summary>
	public bool IsBoosterFilled()
	{	
		bool required = false;

		bool one = false;

		foreach (IngredientsType inType in System.Enum.GetValues(typeof(IngredientsType)))
		{
			RYChefAnimation chef = GetChefObjectFronIngredient(inType);
			if (chef != null)
			{
				if (chef.BOOSTER_METER.isMeterFilled())
				{
					one = true;
					break;
				}
			}
		}

		if (!one)
		{
			required = false;
		}
        else
        {
			isDone = true;

			foreach (IngredientsType inType in System.Enum.GetValues(typeof(IngredientsType)))
			{
				RYChefAnimation chef = GetChefObjectFronIngredient(inType);
				if (chef != null)
				{
					if (chef.BOOSTER_METER.isMeterFilled())
					{
						required = true;
						break;
					}
				}
			}
		}

		return required;
	}

	/// <summary>
	/// True only if some chef with a full meter is of special type eSpecial.
	/// </summary>
	public bool IsChefTutorialTriggered()
	{
		bool one = false;
		foreach (IngredientsType inType  in System.Enum.GetValues(typeof(IngredientsType)))
		{
			RYChefAnimation chef = GetChefObjectFronIngredient(inType);
			if(chef != null && chef.BOOSTER_METER.isMeterFilled())
            {
				var specialChefType = (ChefSpecialType)Convert.ToInt32(RYChefDetailManager.SharedInstance().GetChefDataFromParam(chef.CHEF_ID, ChefParam.eChefSpecialType));
				if (specialChefType == ChefSpecialType.eSpecial)
				{
					one = true;
					break;
				}
			}
		}
		return one;
	}

	/// <summary>
	/// True while any chef is playing its cooking animation.
	/// </summary>
	public bool IsChefThrowingBooster()
	{
		bool one = false;
		foreach (IngredientsType inType  in System.Enum.GetValues(typeof(IngredientsType)))
		{
			RYChefAnimation chef = GetChefObjectFronIngredient(inType);
			if(chef != null && chef.IsAnimationRunning(ChefAnimationStatus.eCookingAnim))
            {
				one = true;
				break;
			}
		}
		return one;
	}

	bool mCalledOnce;
	/// <summary>
	/// The previous attentive chef idles, the flags clear, the matched chef idles and mCurrentChar
	/// is cleared. Every other valid chef is greyed to 0.7, and the chosen chef goes to sorting
	/// order 19 and plays the attentive animation once. On completion it loops and, unless the goal
	/// is cleared, tries the corner slide. That slide needs mAttentive set true again meanwhile.
	/// </summary>
	public void PlayChefAttentiveAnimation(IngredientsType inType)
	{
		if(currentChef != null)
        {
			currentChef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
		}

		currentChef = null;

		mAttentive = false;
		mCooking = false;

		PlayIdleAnimationOnCurrentChef();
		currentChef = GetChefObjectFronIngredient(inType);
		mCurrentChar = null; //Resetting

		UpdateColorOfChefToGrey(inType, new Color(0.7f, 0.7f, 0.7f, 1), true);

		if (currentChef != null )
		{
			currentChef.ChangeSortingOrder(19);
			currentChef.PlayChefAnimation(ChefAnimationStatus.eAttentiveAnim, false, 1f, (resp) => { 
				// Reads the field at completion time, so if another chef was made attentive in
				// between, that chef gets the loop.
				if(currentChef != null)
                {
					currentChef.PlayAttentiveLoop();

					if (!RYGamePlayer.SharedInstance().isGoalCleared())
					{
						CoverFlowEffect(currentChef);
					}
				} 
			});
		}
	}

	/// <summary>
	/// Fires any stored booster callback with true; it is not cleared here, and it does nothing
	/// when none is stored.
	/// </summary>
	public void PlayPendingCallback()
    {
        if(inCallBack != null)
        {
			inCallBack.Invoke(true);
		}
    }

    public void OnMakingMatch(IngredientsType inType, int count)
	{
		// Looks up the matched chef. If its parent transform is still at zero scale, it is
		// revealed: full scale, white tint, one cooking play then idle, and MovePieces when
		// active, not a basket recipe and the goal not cleared.
		mCurrentChar = GetChefObjectFronIngredient(inType);
		bool hasMatchedChef = false;

		var recipeAnimationController = RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE;

        if (mCurrentChar != null  && mCurrentChar.transform.parent.localScale == Vector3.zero)
        {
			mCurrentChar.transform.parent.transform.localScale = Vector3.one;

			mCurrentChar.UpdateColorOfChef (Color.white);
			mCurrentChar.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f,  (resp) => {
				mCurrentChar.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
			});

			if (gameObject.activeSelf && recipeAnimationController != null && recipeAnimationController.mRecipeType != RecipeType.eBasket && !RYGamePlayer.SharedInstance().isGoalCleared())
			{
				StartCoroutine(MovePieces());
			}

			hasMatchedChef = true;
		}

		// While the tutorial's chef model is hidden, every chef whose parent is still at zero
		// scale is revealed and idles.
		if (!RYUserInterfaceManager.SharedInstance().mTutorials.mChefModel.gameObject.activeSelf)
        {
			for (int i = 0; i < mChefGenerated.Count; i++)
			{
				RYChefAnimation chef = mChefGenerated[i].mChefModel;

				if (chef != null && chef.transform.parent.localScale == Vector3.zero)
				{
					chef.transform.parent.transform.localScale = Vector3.one;
					chef.PlayChefAnimation(ChefAnimationStatus.eIdleAnim, true);
				}
			}
		}

		// Normal path: when a chef matched, no tutorial is in view, the controller is active and
		// the goal isn't cleared, it starts MovePieces (unless the reveal already did), sets
		// mCooking and cooks with OnCompleteAnim.
		if (mCurrentChar != null && !RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW && gameObject.activeSelf && !RYGamePlayer.SharedInstance().isGoalCleared())
		{
			if (!hasMatchedChef && recipeAnimationController != null && recipeAnimationController.mRecipeType != RecipeType.eBasket)
			{
				StartCoroutine(MovePieces());
			}

			mCooking = true;
			mCurrentChar.PlayChefAnimation(ChefAnimationStatus.eCookingAnim, false, 1f, OnCompleteAnim);
			return;
		}

        // When the normal path didn't run and no chef was revealed, OnCompleteAnim runs now so the
        // idle state, corner position and mCooking still reset.
        if (!hasMatchedChef)
        {
			OnCompleteAnim(true);
		}
	}

	/// <summary>
	/// Only the first and last holders are moved back; middle chefs are untouched. With one chef,
	/// index 0 is also the last, so the last-chef branch restores mLastPos, which equals
	/// mFirstChefPos. mAttentive is cleared even when inChef is null.
	/// </summary>
	public void ResetCornerChefPosition(RYChefAnimation inChef)
	{
		if (inChef != null && mChefReferences != null && mChefGenerated.Count > 0)
		{
			if (inChef == mChefGenerated[mChefGenerated.Count - 1].mChefModel)
			{
				if (inChef != null)
				{
					mChefGenerated[mChefGenerated.Count - 1].gameObject.transform.position = mLastPos;
				}
			}
			else if (inChef == mChefGenerated[0].mChefModel)
			{
				if (inChef != null)
				{
					mChefGenerated[0].gameObject.transform.position = mFirstChefPos;
				}
			}
		}
		mAttentive = false;
	}

	/// <summary>
	/// Slides only the first or last chef, and only while mAttentive is true: the last chef moves
	/// left, the first moves right.
	/// </summary>
	public void CoverFlowEffect(RYChefAnimation inChef)
	{
		if (inChef != null && mChefReferences != null && mChefReferences.Count > 0 && mAttentive)
		{
			if (inChef == mChefGenerated[mChefGenerated.Count-1].mChefModel)
			{
				AnimateCoverFlow(true, mChefGenerated[mChefGenerated.Count - 1].gameObject);
			}
			else if (inChef == mChefGenerated[0].mChefModel)
			{
				AnimateCoverFlow(false, mChefGenerated[0].gameObject);
			}
		}
	}

	public IEnumerator PlayLevelEndEffectOnSkipLevel()
    {
		yield return new WaitForSeconds(0.1f);

		// After 0.1 s the gameplay screen is dimmed to alpha 0.06 and the end-effect overlay
		// enabled.
		mGamePlay.UpdateAlpha(0.06f);

		RYLevelEndEffect endEffect = RYGameSceneManager.SharedInstance().mLevelEndEffect;

		endEffect.EnableBgOverlay();

		List<RYChefHolder> properChefs = mChefGenerated;
		RYChefHolder selectedChef = null;

		var totalChefsAvailable = properChefs.Count;

		// A zero-length tween to the current position works as a timer whose completion plays the
		// exit animation.
		transform.DOMove(transform.position, 0f).OnComplete(() =>
		{
			DOTween.To(delegate (float resp)
			{
			}, 1f, 0f, 0.5f);

			endEffect.PlaytExitAnimation();
		});

		yield break;
	}

	public IEnumerator PlayLevelEndEffect()
	{
		yield return new WaitForSeconds(0.1f);

		// After 0.1 s the gameplay is dimmed and the end-effect entry starts before a dancing chef
		// is chosen.
		mGamePlay.UpdateAlpha(0.06f);

		int totalChefsAvailable = RYGamePlayer.SharedInstance().CurrentChefList.Count;

		RYLevelEndEffect endEffect = RYGameSceneManager.SharedInstance().mLevelEndEffect;

		endEffect.gameObject.SetActive(true);
		endEffect.PlaytEntryAnimation();

		if(totalChefsAvailable >= 1)
        {
			totalChefsAvailable = 1;
		}
		List<RYChefHolder> properChefs = mChefGenerated;
		RYChefHolder selectedChef = null;


		int unlockedChefInPreviousLevel = RYChefDetailManager.SharedInstance().GetUnlcokedChefUnlockedAtLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL - 1);

		if (properChefs.Count > 0)
		{
			// A stored index rotates the featured chef. With three chefs, successive calls read 0,
			// 1, 2 and store 1, 2, 3; the next reads 3, resets it to 0 and stores 0, so the order
			// is 0, 1, 2, 0.
			int index = 0;
			index = PlayerPrefs.GetInt("level_complete_chef_index", 0);

			PlayerPrefs.SetInt("level_complete_chef_index", (index + 1));

			if (index >= properChefs.Count)
			{
				index = 0;
				PlayerPrefs.SetInt("level_complete_chef_index", 0);
			}

			selectedChef = properChefs[index];

			// Every holder is hidden. A chef whose id matches the chef unlocked at the previous
			// level overrides the rotation.
			for (int i = 0; i < properChefs.Count; i++)
			{
				properChefs[i].gameObject.SetActive(false);

				if (properChefs[i].mChefModel.CHEF_ID == unlockedChefInPreviousLevel)
				{
					selectedChef = properChefs[i];
				}
			}

			// The chosen chef is shown without its base or meter, dances at sorting order 40, and
			// moves to end-effect slot 2 over 0.5 s while scaling to 0.5.
			selectedChef.gameObject.SetActive(true);

			selectedChef.mChefBase.gameObject.SetActive(false);
			selectedChef.mChefModel.BOOSTER_METER.gameObject.SetActive(false);

			selectedChef.mChefModel.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);

			selectedChef.mChefModel.ChangeSortingOrder(40);

			selectedChef.mChefModel.transform.DOMove(endEffect.mLevelEndPosition[2].position, 0.5f).OnStart(() =>
		   {
			   selectedChef.mChefModel.transform.DOScale(new Vector3(0.5f, 0.5f, 0.5f), 0.5f).SetEase(Ease.OutSine);
		   });

			selectedChef.mChefModel.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);

			// A 2.5 s tween to the current position acts as a delay. After it, the chef's alpha
			// fades from 1 to 0 over 0.5 s and the exit animation plays.
			transform.DOMove(transform.position, 2.5f).OnComplete(delegate ()
			{
				DOTween.To(delegate (float resp)
				{
					selectedChef.mChefModel.ChangeColor(new Color(1f, 1f, 1f, resp));
				}, 1f, 0f, 0.5f);

				endEffect.PlaytExitAnimation();
			});
		}
        else
        {
			// With no generated chefs, the end effect's own chef dances at slot 2 instead, scaling
			// to 85 with the same delayed fade and exit.
			endEffect.mChef.transform.position = endEffect.mLevelEndPosition[2].position;

			endEffect.mChef.gameObject.SetActive(true);
			endEffect.mChef.PlayChefAnimation(ChefAnimationStatus.eDanceAnim, true);

			endEffect.mChef.transform.DOScale(new Vector3(85, 85, 85), 0.5f).SetEase(Ease.OutSine);

			transform.DOMove(transform.position, 2.5f).OnComplete(delegate()
			{
				DOTween.To(delegate (float resp)
				{
					endEffect.mChef.ChangeColor(new Color(1f, 1f, 1f, resp));
				}, 1f, 0f, 0.5f);

				endEffect.PlaytExitAnimation();
			});
		}
	}

	/// <summary>
	/// Returns the matched chef's platform transform, or null when no chef is current.
	/// </summary>
	public Transform GetPositionOfCurrentChef()
	{
		Transform returnee = null;
		if (mCurrentChar != null)
		{
			float xPos = mCurrentChar.transform.position.x;
			float yPos = mCurrentChar.transform.position.y;
			float zPos = mCurrentChar.transform.position.z;


			returnee = mCurrentChar.CHEF_PLATFORM.transform;
		}
		return returnee;
	}

	/// <summary>
	/// The object first snaps to its corner home. With more than three chefs it then slides 0.3
	/// units inward over 0.2 s after any running tweens are killed; for example, mLastPos.x 2 ends
	/// at 1.7. With three or fewer, only the snap happens.
	/// </summary>
	private void AnimateCoverFlow(bool moveLeft, GameObject inObj)
	{
		if (moveLeft)
		{
			mInitialPos = mLastPos;
		}
		else
		{
			mInitialPos = mFirstChefPos;
		}

		inObj.transform.position = mInitialPos;

		Vector3 lEndPos = mInitialPos;

		int count = mChefReferences.Count;

        if (count > 3 && moveLeft)
        {
			inObj.transform.DOKill();
			inObj.transform.DOMove(new Vector3(mLastPos.x - 0.3f, mLastPos.y, mLastPos.z), 0.2f);
		}
        else if(count > 3 && !moveLeft)
        {
			inObj.transform.DOKill();
			inObj.transform.DOMove(new Vector3(mFirstChefPos.x + 0.3f, mFirstChefPos.y, mFirstChefPos.z), 0.2f);
		}
	}
}
