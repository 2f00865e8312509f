/*
 * Drives the single recipe vessel shown at the centre of the board, from loading its skin to
 * serving it and sending it to the goal icon. InitializeRecipe fetches the vessel and
 * goal-completion models and loads the first goal; after that, UpdateCenterRecipe runs on each
 * camera-move event to load the next goal or a basket. The finish-recipe event starts a chain of
 * timed steps: finish animation, serve animation, a new-dish or finish effect, a move toward the
 * goal, and then DinerMoveComplete. The serve and move steps both read the shared mCenteredRecipe
 * and mCurrentRecipeID.
 */
using Almevia.SpineController;
using Almevia.UserInterface;
using System.Collections;
using UnityEngine;
using System;
using System.Collections.Generic;
using Almevia;
using DG.Tweening;

public class RYRecipePlayController : MonoBehaviour 
{
	/// <summary>
	/// Vessel reused for every recipe in the level; most methods do nothing while it is null.
	/// </summary>
	private RYRecipeAnimation mCenteredRecipe;
	private RYRecipeGoalCompleteAnimation mRecipeGoalCompletion;
	private bool mBasketHasCome;
	/// <summary>
	/// Set when a recipe finishes and cleared when the next one loads; it stops idle and drop
	/// animations from overriding the finish and serve animations.
	/// </summary>
	private bool mIsRecipeCompleted;
	private int mCurrentRecipeID;
	/// <summary>
	/// Read only once, by the next GetRecipe call, which clears it; this means only the first
	/// recipe after InitializeRecipe gets the intro-cut-scene reset.
	/// </summary>
	private bool mRecipeIntroCutScene;
	private RYGamePlayScreen mGamePlayScreen;
	
	public bool BASKET_IS_LAST
	{
		get{
			return mBasketHasCome;
		}
	}
	public RYRecipeAnimation CURRENT_RECIPE
	{
		get{
			return mCenteredRecipe;
		}
		// Assigning any value clears the reference to null, because the assigned value is not
		// used.
		set{
			mCenteredRecipe = null;
		}
	}
	void OnEnable()
	{
		mGamePlayScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;
		
		// Removing the handlers before adding them means repeated enables never register a handler
		// twice.
		GameEventManager.Instance.EventCompleateCameraMove -= UpdateCenterRecipe;
		GameEventManager.Instance.EventSmokeChange -= EventSmokeChange;
		GameEventManager.Instance.EventFinishRecipie -= OnRecipeComplete;

		GameEventManager.Instance.EventCompleateCameraMove += UpdateCenterRecipe;
		GameEventManager.Instance.EventFinishRecipie += OnRecipeComplete;
		GameEventManager.Instance.EventSmokeChange += EventSmokeChange;
	}
	void OnDisable()
	{
		GameEventManager.Instance.EventCompleateCameraMove -= UpdateCenterRecipe;
		GameEventManager.Instance.EventSmokeChange -= EventSmokeChange;
		GameEventManager.Instance.EventFinishRecipie -= OnRecipeComplete;
	}

	/// <summary>
	/// Must run before the other recipe methods do anything, because it supplies the vessel they
	/// check for null; the goal-completion model is parented under the vessel and hidden until a
	/// recipe is served.
	/// </summary>
	public void InitializeRecipe(bool isIntroCutScene=false, bool isCutSceneSecond = false)
	{
        List<RecipeType> allRecipes = RYRecipeDetailManager.SharedInstance().GetCurrentLevelRecipies();
		mCenteredRecipe = RYSpineAnimationController.SharedInstance().GetVesselModel().GetComponent<RYRecipeAnimation>();
		mRecipeGoalCompletion = RYSpineAnimationController.SharedInstance().GetRecipeGoalCompleteModel().GetComponent<RYRecipeGoalCompleteAnimation>();

		mCenteredRecipe.transform.SetParent(RYGameSceneManager.SharedInstance().mRecipeController.transform);
		mRecipeGoalCompletion.transform.SetParent(mCenteredRecipe.transform);
		mRecipeGoalCompletion.transform.position = Vector3.zero;
		mRecipeGoalCompletion.gameObject.SetActive(false);
		mRecipeIntroCutScene = isIntroCutScene;
		UpdateCenterRecipe(isCutSceneSecond);
	}

	/// <summary>
	/// Handler for the finish-recipe event: plays the finish animation, and its completion callback
	/// starts the serve sequence; the dish-count achievement is raised by one from its current
	/// progress.
	/// </summary>
	public void OnRecipeComplete()
	{
		mIsRecipeCompleted = true;


		if(mCenteredRecipe != null)
		{
			RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = true;
			
			bool shouldSetupPose = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);
			mCenteredRecipe.setBubbleEnable(false);
			mCenteredRecipe.PlayRecipeAnimation(RecipeAnimationStatus.eRecipeFinish, false, 1, (bool resp) => 
			                                                               {                                                        
			    		                        								StartCoroutine (PlayRecipeServeAnimation ());

																				}, false); 
			int currentProgress = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eComplete_Dishes_x);
			currentProgress ++;
			
			RYAchievementManager.SharedInstance().AchievementCheckForDishCompleate(currentProgress);
			
			if(RYConfigManager.SharedInstance().IsJournalEnabled() && RYJournalManager.SharedInstance().CanShowJournal())
			{
				RYJournalManager.SharedInstance().CheckIfDishIsNew(mCurrentRecipeID);
			}
			
		}


	}

	/// <summary>
	/// Timeline with a fourth argument of false, when the dish is not new, on level 1: wait 0.75 s,
	/// show the finish effect, wait 0.75 s more, then OnRecipeServeCompleted at 1.5 s. A new dish
	/// on level 2 waits 0.75 + 1 + 1.5 = 3.25 s.
	/// </summary>
	private IEnumerator PlayRecipeServeAnimation()
	{
		GameEventManager.Instance.OnRecipeServed (mCurrentRecipeID);
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_recipe_completion_01, false, 0.0f, 1.0f, 1.0f);
	
		bool isNewDish = false;
		if (mCenteredRecipe != null) 
		{
			// A basket replays its finish animation instead of the serve animation, and it never
			// counts as a new dish.
			if(mCenteredRecipe.mRecipeType == RecipeType.eBasket)
            {
                mCenteredRecipe.PlayRecipeAnimation(RecipeAnimationStatus.eRecipeFinish, false, 1, null, false);
            }
            else
            {
                // Whether the new-dish effect runs depends on the gameplay screen's answer; this
                // flag is also read after the waits to choose between the intro effect and the
                // plain finish effect.
                isNewDish = mGamePlayScreen.NewDishCooked ();
                if (isNewDish) {
                    RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = true;
                }
                else{
                    RYGameSceneManager.SharedInstance().mNewRecipeEffect.mRecipeEffectRunning = false;
                }

                mCenteredRecipe.PlayRecipeAnimation (RecipeAnimationStatus.eRecipeServed, false, 1, (bool resp) => 
                {   						
                        // Sets the time scale to zero, which stops the served pose on its last
                        // frame.
                        mCenteredRecipe.ChangeTimeScale(0);
                    
                                                            }, false);
            }
		}
		yield return new WaitForSeconds(0.75f);
		// Some different time for lvl-2
		if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 2) {
			yield return new WaitForSeconds (1f);
		}

		if(isNewDish)
		{
			RYGamePlayer.SharedInstance().NEW_RECIPE_ID = mCenteredRecipe.mCurrentRecipeId;
			RYGameSceneManager.SharedInstance().mNewRecipeEffect.PlayNewRecipeIntroAnimation(mCenteredRecipe, ()=>{});
		}
		else
		{
			mCenteredRecipe.mFinishEffect.gameObject.SetActive(true);
		}
		

		if(isNewDish)
		{
			yield return new WaitForSeconds(1.5f);
		}
		else
		{
			yield return new WaitForSeconds(0.75f);
		}
		OnRecipeServeCompleted (true);
	}
	
	/// <summary>
	/// If there is a current goal, loads that recipe; if there is no goal but the level goal is not
	/// cleared, loads a basket using fixed ids. When the goal is cleared and no goal remains, it
	/// loads nothing and only resets the chef.
	/// </summary>
	public void UpdateCenterRecipe(bool isCutSceneSecond = false)
	{
		GoalDetailTemp goalTemp = RYGamePlayer.SharedInstance().getCurrentRecipeTemp();
		
		if(mCenteredRecipe != null && goalTemp != null)
		{
			mBasketHasCome = false;
			GetRecipe(goalTemp.SubType, goalTemp.HEALTH);
		}
		// Some changes for basket image on the pot plate
		else if(goalTemp == null && !RYGamePlayer.SharedInstance().isGoalCleared())
		{
			mBasketHasCome = true;
			// On level 1, the second cut scene and the level-1 cut-scene type choose different
			// fixed basket arguments; every other case uses the same pair.
			if (RYGamePlayer.SharedInstance().CURRENT_LEVEL == 1) {
				if (isCutSceneSecond) {
					GetRecipe (999, 999, isCutSceneSecond);
				} else if (RYGridConfigManger.Instance ().getCutSceneType () == CutSceneType.eCutSceneLvl_1) {
					GetRecipe (101, -999);
				} else {
					GetRecipe (999, 999);
				}
			} else {
				GetRecipe (999, 999);
			}
			mCenteredRecipe.gameObject.SetActive(true);
		}
		// set idle state for previously cooked recipe
		if (RYGameSceneManager.SharedInstance().mChefController != null)
		{
			RYGameSceneManager.SharedInstance ().mChefController.PlayIdleAnimationOnCurrentChef();
			RYGameSceneManager.SharedInstance().mChefController.PlayPendingCallback();
		}
	}
	
	public void ResetRecipeAfterCutScene(Ease inType,float inTime)
	{
		if(mCenteredRecipe != null)
		{
			mCenteredRecipe.MoveRecipeAfterCutScene(inType,inTime);
		}
	}
	
	public void StartParallaxEffect(float delayTime)
	{
		if (mCenteredRecipe != null)
		{
			mCenteredRecipe.StartParallaxEffect(delayTime);
		}
	}

	/// <summary>
	/// Reconfigures the shared vessel for a recipe id: it reads the skin, type and complexity from
	/// the recipe data, plays the looping idle animation and passes the health to the environment
	/// system. Any exception is caught and logged, which can leave the vessel partly configured.
	/// </summary>
	private void GetRecipe(int recipeID, int recipeHealth, bool isCutSceneSecond=false)
	{
		try
		{
			if(mCenteredRecipe == null)
			{
				MonoBehaviour.print("mCenteredRecipe is null");
				return;
			}
			if(!mRecipeIntroCutScene)
				mCenteredRecipe.transform.localScale = Vector3.one;

			// Starts the reset coroutine before the intro flag is cleared, so the coroutine
			// receives the flag value that InitializeRecipe set.
			StartCoroutine(mCenteredRecipe.ResetRecipeObject(mRecipeIntroCutScene, isCutSceneSecond));
			
			mRecipeIntroCutScene = false;
			
			mIsRecipeCompleted = false;
			
			mCurrentRecipeID = recipeID;
			// Places the vessel at height 10 each time a recipe loads; the reset coroutine or a
			// later move is expected to bring it into view.
			mCenteredRecipe.transform.position = new Vector3 (0f, 10f, 0f);
			mCenteredRecipe.gameObject.SetActive(true);
			
			string recipeAsset = RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeSkinName).ToString();
			
			RecipeType currentRecipeType = (RecipeType)Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeType));
			int health =recipeHealth;
			mCenteredRecipe.AssignRecipeProperties(currentRecipeType, mCurrentRecipeID);
			mCenteredRecipe.ChangeRecipeSkin(recipeAsset);
			mCenteredRecipe.UpdateColor(Color.white);
			mCenteredRecipe.PlayRecipeAnimation(RecipeAnimationStatus.eRecipeIdle, true, 1, null, true);
			
			RecipeComplexityLevel recipeLevel = (RecipeComplexityLevel)Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeComplexityLevel));
			
			RecipeType type = (RecipeType)Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeType));
			RYGameSceneManager.SharedInstance().mGridManager.m_recipeCompleted = true;
			RYGameSceneManager.SharedInstance().mEnvtSystem.UpdateRecipieHealth(health, recipeLevel, type);
			
			RecipeType mRecipeType = currentRecipeType;
			// Turns smoke off for oven, Mexican, juicer, both pastry types and basket; for all
			// other types the smoke setting is left as it was.
			switch(mRecipeType)
			{
			case RecipeType.eOven:
				mCenteredRecipe.SetSmokeEnable(false);
				break;
			case RecipeType.eMexican:
				mCenteredRecipe.SetSmokeEnable(false);
				break;
			case RecipeType.eJuicer:
				mCenteredRecipe.SetSmokeEnable(false);
				break;
			case RecipeType.ePastry1:
				mCenteredRecipe.SetSmokeEnable(false);
				break;
			case RecipeType.ePastry2:
				mCenteredRecipe.SetSmokeEnable(false);
				break;
			case RecipeType.eBasket:
                    mCenteredRecipe.SetSmokeEnable(false);
                    break;
			}
		}
		catch
		{
			RYUtilities.LogText("Almevia : Unity Reporting : RYRecipePlayController : GetRecipe : NullReferenceException");
		}
	}

	/// <summary>
	/// Resets the flames, shows the goal-completion model 0.4 units below the vessel, and then
	/// starts the move toward the goal.
	/// </summary>
	private void OnRecipeServeCompleted(bool inData)
	{
		if(RYGameSceneManager.SharedInstance().mEnvtSystem != null)
		{
			RYGameSceneManager.SharedInstance().mEnvtSystem.ResetAllFlames();
		}

		if(mRecipeGoalCompletion != null)
		{
			mRecipeGoalCompletion.transform.localPosition = new Vector3(0f,-0.4f,0f);
			mRecipeGoalCompletion.gameObject.SetActive(true);
		}

		StartCoroutine(DinerAnimationFinished());
		StartCoroutine(DelayedRecipeHide());
	}

	IEnumerator DelayedRecipeHide()
	{
        yield return new WaitForSeconds (2f);
	}
	/// <summary>
	/// When a UI is active and the gameplay screen is known, waits 0.5 s and then moves toward goal
	/// slot 0; with no UI it completes at once, without moving.
	/// </summary>
	IEnumerator DinerAnimationFinished()
	{
		RYUserInterface currenUI = RYUserInterfaceManager.SharedInstance().CURRENT_UI;
		if(currenUI != null)
		{
			if (mGamePlayScreen != null)
			{
				Vector3 recipeGoalPos = mGamePlayScreen.getGoalPosition(0);
				yield return new WaitForSeconds(0.5f);
				
				MoveDiner(recipeGoalPos);
			}
		}
		else
		{
			DinerMoveComplete();
		}
	}
	
	/// <summary>
	/// Final step of the serve chain: hides and recentres the goal-completion model, restores the
	/// vessel scale after the shrink, refreshes the objectives and tells the grid manager which
	/// recipe was served.
	/// </summary>
	void DinerMoveComplete()
	{
        if(mRecipeGoalCompletion !=null)
        {
            mRecipeGoalCompletion.gameObject.SetActive(false);
            mRecipeGoalCompletion.transform.localPosition = Vector3.zero;
        }

		RYGameSceneManager.SharedInstance().OnRecipeAnimationFinished();
		
		if(mCenteredRecipe != null)
			mCenteredRecipe.transform.localScale = Vector3.one;

		GameEventManager.Instance.onUpdateObjectives (RYGamePlayer.SharedInstance().GOAL_DETAILS);
		if(RYGameSceneManager.SharedInstance().mGridManager != null) {
			RYGameSceneManager.SharedInstance().mGridManager.recipeServed(mCurrentRecipeID);	
		}
		
		
	}
	/// <summary>
	/// Both branches last 0.6 s. In dummy-recipe mode the vessel fades out in place, because its
	/// target is replaced by its own position; otherwise it shrinks to 6% of its scale while moving
	/// to the goal.
	/// </summary>
	private void MoveDiner(Vector3 inPos)
    {
        if (mCenteredRecipe != null)
        {
            if (RYGamePlayer.SharedInstance().CanShowDummyRecipe)
            {
                DOVirtual.Float(1.0f, 0.0f,0.6f, (float val) =>
                {
                    mCenteredRecipe.UpdateColor(new Color(mCenteredRecipe.SPINE_COLOR.r, mCenteredRecipe.SPINE_COLOR.g, mCenteredRecipe.SPINE_COLOR.b, val));
                });
                inPos = mCenteredRecipe.transform.position;
               
            }
            else
            {
                Hashtable myScaleHash = new Hashtable();
                myScaleHash["time"] = 0.6f;
                myScaleHash["easetype"] = iTween.EaseType.linear;
                myScaleHash["scale"] = mCenteredRecipe.transform.localScale * 0.06f;
                myScaleHash["islocal"] = true;
                iTween.ScaleTo(mCenteredRecipe.gameObject, myScaleHash);
            }
            mCenteredRecipe.mFinishEffect.gameObject.SetActive(false);
			
            Hashtable myHash1 = new Hashtable();
            myHash1["time"] = 0.6f;
            myHash1["position"] = inPos;
            // iTween calls this method by name on this GameObject when the move ends, so renaming
            // DinerMoveComplete silently breaks the chain.
            myHash1["oncomplete"] = "DinerMoveComplete";
            myHash1["oncompletetarget"] = gameObject;
            myHash1["easetype"] = iTween.EaseType.linear;
			iTween.MoveTo(mCenteredRecipe.gameObject, myHash1);


			mCenteredRecipe.mOverlay.DOFade(0f, 0.6f);
        }
        else
        {
            DinerMoveComplete();
        }
    }
	
	public void PlayIdleOnCurrentRecipe()
	{
		if(mCenteredRecipe != null && !mIsRecipeCompleted)
		{
			bool shouldSetupPose = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);
            mCenteredRecipe.PlayRecipeAnimation(RecipeAnimationStatus.eRecipeIdle, true, 1, null, false);
			
		}
	}
	
		public void PlayDropAnimOnCurrentRecipe()
	{
        // Plays the drop animation only when the effect manager reports that it cannot play one
        // itself, and only before the recipe finishes.
        if (!RYEffectManager.SharedInstance().CanPlayDropAnimation && mCenteredRecipe != null && !mIsRecipeCompleted)
        {
			bool shouldSetupPose = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);
            mCenteredRecipe.PlayRecipeAnimation(RecipeAnimationStatus.eRecipeDrop, false, 1, null, false);
        }
	}
	
	public void PlayStirAnimation()
    {
        // Stirring applies only to soup; it loops the finish animation instead of playing it once.
        if (mCenteredRecipe != null && mCenteredRecipe.mRecipeType == RecipeType.eSoup)
        {
			bool shouldSetupPose = RYRecipeDetailManager.SharedInstance().shouldSetUpPose(mCurrentRecipeID);
            mCenteredRecipe.PlayRecipeAnimation(RecipeAnimationStatus.eRecipeFinish, true, 1, null, false);
        }
	}
	
	private void EventSmokeChange(float newAlphaValue)
	{
		if(mCenteredRecipe != null)
		{
			mCenteredRecipe.changeSmokeAlpha(newAlphaValue);
		}
	}
	
	/// <summary>
	/// A basket stays visible until the level goal is cleared; any other recipe is hidden at once.
	/// </summary>
	public void DisableRecipe()
	{
		if(mCenteredRecipe != null)
		{
            bool removeBasket = true;
            if(mCenteredRecipe.mRecipeType == RecipeType.eBasket)
            {
                if(!RYGamePlayer.SharedInstance().isGoalCleared())
                {
                    removeBasket = false;
                }
            }
            if(removeBasket)
			mCenteredRecipe.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Drops every reference, which makes the null-guarded methods do nothing until
	/// InitializeRecipe runs again; OnEnable restores only the gameplay screen.
	/// </summary>
	public void ResetAllRecipes()
	{
		mCenteredRecipe = null;
		mRecipeGoalCompletion = null;
		mGamePlayScreen = null;
	}
	/// <summary>
	/// Returns a point above the vessel that depends on the recipe type. For example, a soup at (0,
	/// 1, 0) gives (0, 2, 0). With no vessel, or with a type not listed below, it returns the fixed
	/// point (0, 2.5, 0).
	/// </summary>
	public Vector3 GetPositionOfCurrentRecipe()
	{
		Vector3 pos = new Vector3(0f,2.5f, 0f);
		if(mCenteredRecipe !=null)
		{
			int recipeType = Convert.ToInt32(RYRecipeDetailManager.SharedInstance().GetRecipeDataFromParam(mCurrentRecipeID, RecipeParam.eRecipeType));
			switch((RecipeType)recipeType)
			{
				case RecipeType.eSoup:
					pos = new Vector3(mCenteredRecipe.transform.position.x,mCenteredRecipe.transform.position.y + 1.0f,mCenteredRecipe.transform.position.z);
					break;
				case RecipeType.eBBQ:
					pos = new Vector3(mCenteredRecipe.transform.position.x,mCenteredRecipe.transform.position.y + 0.4f,mCenteredRecipe.transform.position.z);
					break;
				case RecipeType.eGrill1:
				case RecipeType.eGrill2:
				case RecipeType.eGrill3:
					pos = new Vector3(mCenteredRecipe.transform.position.x,mCenteredRecipe.transform.position.y + 0.5f,mCenteredRecipe.transform.position.z);
					break;
				case RecipeType.eFries1:
				case RecipeType.eFries2:
					pos = new Vector3(mCenteredRecipe.transform.position.x,mCenteredRecipe.transform.position.y + 0.3f,mCenteredRecipe.transform.position.z);
					break;
			}
		}
		return pos;
	}
}
