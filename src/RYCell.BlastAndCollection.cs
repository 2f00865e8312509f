/*
 * Handles what a cell does once it is cleared: chopping, booster blast effects, staggered
 * animation of the cells a booster hits, candy path movement and the collection animations for
 * blockers and goals. playChopAnimation is the entry point: it applies booster side effects,
 * records ingredient collection, starts eachCellBlast for masks with bit 0x10, reports booster
 * use, then lowers blocker strength by cell type and passes the chop chain back to the grid with
 * nextCellToChop. The blast coroutines share IsNewBoosterEffectCompleted and mAffectedBooster.
 * playAnimationForAffectedCells sets m_allAffectedCellsDestroyed when its staggered phases finish.
 * Each visual effect is a pooled piece from m_piecesMechanism, placed at this cell's position
 * before it starts.
 */
using DG.Tweening;
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class RYCell : MonoBehaviour, IRYCell
{
	/// <summary>
	/// Tweens the cell's scale to a target and then spawns the pooled per-cell blast particle.
	/// IsNewBoosterEffectCompleted stays false until waitForEffect sets it back to true, one
	/// kOneSeconds wait after the tween ends.
	/// </summary>
	private void newCircularBlastEffect(bool val, int inBooster)
	{
		IsNewBoosterEffectCompleted = false;
		Sequence s = DOTween.Sequence();
		// origScale stays zero, so the cell shrinks away, for valid ingredients and for eNone.
		// Only an ingredient that is neither valid nor eNone keeps its current scale, and for it
		// the tween changes nothing visible.
		Vector3 origScale = Vector3.zero;
		if (!RYGamePlayer.SharedInstance().IsValidIngredient(m_cellIndex) && m_cellIndex != IngredientsType.eNone)
		{
			origScale = gameObject.transform.localScale;
		}

		// OnComplete is attached to the sequence s, so the callback runs after the 0.01 delay plus
		// the 0.1 scale.
		s.Append(transform.DOScale(origScale, 0.1f).SetEase(Ease.Linear).SetDelay(0.01f)).OnComplete(delegate
		{
			// Bit 0x10 in either the passed mask or mAffectedBooster suppresses the particle.
			// eachCellBlast waits longer for the same bit.
			if ((inBooster & 0x10) == 0 && (mAffectedBooster & 0x10) == 0)
			{
				RYEachCellblastEffect _effect = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getCellBlastEffect();
				_effect.gameObject.transform.position = gameObject.transform.position;
				_effect.StartParticleAnimation(val);
			}
			// The wait starts in both branches, so the completion flag is reset whether or not a
			// particle was shown.
			StartCoroutine(waitForEffect());
		});
	}

	/// <summary>
	/// mAffectedBooster is cleared only after the wait, so the 0x10 checks made during the effect
	/// still see the mask it started with.
	/// </summary>
	private IEnumerator waitForEffect()
	{
		yield return RYConstants.kOneSeconds;
		mAffectedBooster = 0;
		IsNewBoosterEffectCompleted = true;
	}

	/// <summary>
	/// Waits kPointEightSeconds when mAffectedBooster has bit 0x10 and one frame otherwise. It then
	/// plays the circular effect, chops the first matching large blocker, and shows either a fire
	/// blast or a splash, depending on whether the level-complete screen is shown.
	/// </summary>
	private IEnumerator eachCellBlast(int boosterIndex)
	{
		IsNewBoosterEffectCompleted = false;
		
		if ((mAffectedBooster & 0x10) != 0)
		{
			yield return RYConstants.kPointEightSeconds;
		}
		else
		{
			yield return null;
		}
	
		if (m_cellBlockerType == IngredientBlockers.eNone)
		{
			newCircularBlastEffect(val: false, boosterIndex);
		}
		else
		{
			// Blocked cells skip newCircularBlastEffect, and that is the only place waitForEffect
			// is started, so the flag has to be set here or it stays false.
			IsNewBoosterEffectCompleted = true;
		}
		RYLargeBlocker collectibleTypeGroceryBag = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetGroceryBagOfCollectibleType(m_cellIndex);

		Vector3 pos;
		RYLargeBlocker jamJarStack = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarStackOfCollectibleType(m_cellIndex,out pos);

		RYLargeBlocker jamjarQueue = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarQueueCollectableTypes(m_cellIndex);

		// Only the first non-null of grocery bag, jam jar stack and jam jar queue is chopped, in
		// that order. The grocery bag call passes true as its last argument and the jam jar calls
		// pass false.
		if (collectibleTypeGroceryBag != null)
		{
			collectibleTypeGroceryBag.playCellAnimation(CellAnimations.eChop, false, 1f, m_cellIndex, null, true);
		}
		else if (jamJarStack != null)
		{
			jamJarStack.playCellAnimation(CellAnimations.eChop, false, 1f, m_cellIndex, null, false);
		}
		else if (jamjarQueue != null)
		{
			jamjarQueue.playCellAnimation(CellAnimations.eChop, false, 1f, m_cellIndex, null, false);
		}
		RYGridManager grid = RYGameSceneManager.SharedInstance().mGridManager;

		// This check and the next are complementary: after level complete a fire blast piece is
		// scaled at this cell, otherwise a splash is shown.
		if (RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
		{
			RYFireBlast fireBlast = grid.m_piecesMechanism.getAvailableBlastPiece();
			fireBlast.scales(gameObject.transform.position);
		}

		if (!RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
		{
			RYSplashesNew righyRightSide = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableSplashesNewPiece();
			IngredientBoosters _sp_booster = IngredientBoosters.eNone;
			// The splash gets eMagicalHatBooster only when this cell's own booster has bit 0x800;
			// for example mask 0x810 gives the hat and 0x010 gives eNone.
			if (m_booster != null && (m_booster.m_boosterIndex & 0x800) != 0)
			{
				_sp_booster = IngredientBoosters.eMagicalHatBooster;
			}


			righyRightSide.displaySplash(
		gameObject.transform.position,
		m_cellIndex, 
		RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), 
		_sp_booster);
		}
		yield break;
	}

	/// <summary>
	/// Reports the whole mask once to usedBoostersCount, then calls userUsedTheBooster once for
	/// each set bit among the twelve flags 0x1 to 0x800. Mask 0x41 gives two calls, mask 0 gives
	/// none, and bits above 0x800 are not checked.
	/// </summary>
	private void userUsedBooster(int boosterIndex)
	{
		RYGamePlayer.SharedInstance().usedBoostersCount(boosterIndex);
		if ((boosterIndex & 1) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x40) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x800) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 2) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 8) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x100) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x200) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x80) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x10) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 4) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x20) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
		if ((boosterIndex & 0x400) != 0)
		{
			RYGamePlayer.SharedInstance().userUsedTheBooster(CELL_INDEX);
		}
	}

	/// <summary>
	/// Raises the sorting order to 23, then sends both a pooled trail and the cell along the same
	/// points. SetSpeedBased makes 5 a speed in units per second, so longer paths take longer.
	/// callback, if not null, always receives true: at path end when not collected, or after the
	/// spin and shrink when collected.
	/// </summary>
	public void moveCandy(List<Vector3> positions, bool isCollected, Action<bool> callback)
	{
		changeSortingOrder(23);
		RYCandyTrail candyTrail = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCandyTrail();
		candyTrail.transform.localScale = Vector3.one;
		candyTrail.transform.position = gameObject.transform.position;
		candyTrail.startAnimation(positions, 5f);
		if (isCollected)
		{
			// The collect effect starts on its own kPointEightSeconds timer, independent of when
			// the path finishes.
			StartCoroutine(waitAndShowCandyCollectEffect());
			gameObject.transform.DOPath(positions.ToArray(), 5f).SetSpeedBased().SetEase(Ease.Linear).OnComplete(delegate
			{
				// This spin loops forever. It stops when the shrink completes.
				Tween rotateTween = m_cellSpinModel.transform.DOLocalRotate(new Vector3(0f, 0f, 50f), 0.1f).SetRelative().SetLoops(-1, LoopType.Incremental)
					.SetId("rotateCandy");
				// The ids let collectedCandy kill exactly these tweens on this model by target and
				// id.
				m_cellSpinModel.transform.DOScale(new Vector3(0f, 0f, 0f), 0.6f).SetId("scaleCandy").OnComplete(delegate
				{
					rotateTween.Kill();
					if (callback != null)
					{
						callback(obj: true);
					}
				});
			});
		}
		else
		{
			gameObject.transform.DOPath(positions.ToArray(), 5f).SetSpeedBased().SetEase(Ease.Linear)
				.OnComplete(delegate
				{
					if (callback != null)
					{
						callback(obj: true);
					}
				});
		}
	}
	private IEnumerator waitAndShowCandyCollectEffect()
	{
		yield return RYConstants.kPointEightSeconds;
		candyCollectionAnimation();
	}

	/// <summary>
	/// Raises chocolate achievement progress by reading the current value and passing it plus one.
	/// It then stops the candy tweens, resets the model and booster data, and uses up one basket
	/// strength.
	/// </summary>
	public void collectedCandy()
	{
		int _candyCollectedAchivementProgress = RYAchievementManager.SharedInstance().GetAchievementCurrentProgress(AchievementId.eCollect_Chocolates_x);
		_candyCollectedAchivementProgress++;
		RYAchievementManager.SharedInstance().AchievementCheckForChocolatesCollect(_candyCollectedAchivementProgress);
		RYGamePlayer.SharedInstance().CHOCOLATE_COLLECTED = true;
		// Only the tweens on this cell's model are killed, so other candies still in flight carry on.
		DOTween.Kill(m_cellSpinModel.transform, "rotateCandy");
		DOTween.Kill(m_cellSpinModel.transform, "scaleCandy");
		m_booster = new BoosterData();
		// The scale and rotation are reset after the kills; a still-running scale or spin tween
		// would otherwise overwrite them on its next update.
		m_cellSpinModel.transform.localScale = Vector3.one;
		m_cellSpinModel.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		m_cellSpinModel.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
		// Strength is clamped at zero. For example, strength 2 drops to 1, which plays
		// basket_close and redisplays the cell with 1; strength 1 drops to 0, which plays the
		// basket collection and turns the cell blocker-free.
		m_blocker_strength--;
		m_blocker_strength = ((m_blocker_strength >= 0) ? m_blocker_strength : 0);
		if (m_blocker_strength <= 0)
		{
			basketCollectionAnimation();
			changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, m_blocker_strength, null);
			updateCellDisplay();
		}
		else
		{
			RYGamePlayer.SharedInstance().updateBasketBlockerGoalsPanel();
			m_blockerSpinModel.playAnimationNoRandom("basket_close", looping: false, delegate
			{
				// The callback reads m_cellBlockerType and m_blocker_strength when it fires, so
				// any change made during the animation is what gets applied.
				changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, null);
				updateCellDisplay();
			}, 2f);
		}
	}

	/// <summary>
	/// The animation name is the display name at index (int)m_cellIndex with "rt_blur" appended.
	/// When it ends, the cell becomes toChange, keeps its blocker, strength and booster data, and
	/// returns to idle.
	/// </summary>
	public void rotatorAnimation(IngredientsType toChange)
	{
		string _animName = RYCellDisplayManager.SharedInstance().m_IngridientTypeName[(int)m_cellIndex];
		_animName += "rt_blur";
		changeSortingOrder(20);
		m_cellSpinModel.playAnimationNoRandom(_animName, looping: false, delegate
		{
			changeCellTypeTo(toChange, CELL_BLOCKER, BLOCKER_STRENGTH, CELL_BOOSTER_DATA);
			updateCellDisplay();
			playCellAnimation(CellAnimations.eIdle, true);
		}, 1f, local: true);
	}

	public void playChopAnimation(int index)
	{
		// The mask is copied before movesBoosterAnimation strips bit 8. userUsedBooster and
		// animateAffectedCellsList still see bit 8, but the eachCellBlast call reads the live mask
		// without it.
		int _booster_index = 0;
		if (m_booster != null)
		{
			_booster_index = m_booster.m_boosterIndex;
		}
		// isAnimationCompleted guards against reentry: a call made while a chop is still running
		// does nothing.
		if (isAnimationCompleted)
		{
			m_cellSpinModel.gameObject.SetActive(value: false);
			isAnimationCompleted = false;
			movesBoosterAnimation();
			customBoosterActions();
			// An ingredient counts as collected only when the cell holds one and has no blocker.
			if ((CELL_INDEX != IngredientsType.eNone) && (CELL_BLOCKER == IngredientBlockers.eNone))
			{
				RYGamePlayer.SharedInstance().collectedIngredients(CELL_INDEX, 1);
				RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
			}
			// Both branches animate the score. Bit 0x10 also triggers blastMove and the
			// eachCellBlast coroutine.
			if ((_booster_index & 0x10) != 0)
			{
				blastMove();
				StartCoroutine(eachCellBlast((m_booster != null) ? m_booster.m_boosterIndex : 0));
				animateScoreValueOnIngredient();
			}
			else
			{
				animateScoreValueOnIngredient();
			}
			m_matchIndex = index;
			isAnimationCompleted = false;
			userUsedBooster(_booster_index);
			animateAffectedCellsList(_booster_index);
			affectedAdjcentCellsAnimations();
			animateAffectedSticks();
			// Glaze cells lose strength per chop. Each branch that ends here sets
			// isAnimationCompleted back to true before nextCellToChop so the next chop is not
			// blocked by the guard.
			if (CELL_TYPE == CellTypes.eGlaze)
			{
				RYGridManager _gridManager = RYGameSceneManager.SharedInstance().mGridManager;
				isAnimationCompleted = false;
				if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus|| m_cellBlockerType == IngredientBlockers.eCharcoal)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
				}
				else if (m_cellBlockerType != IngredientBlockers.eNone)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
				}
				string _anim_name = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop);
				m_blockerSpinModel.playAnimation(_anim_name, local: false, delegate
				{
				});
				List<RYCell> _MATCHED_CELLS = _gridManager.MATCHED_CELLS;
				// A matched cell loses the number of cells of its ingredient in the match plus
				// those hit by boosters; for example 3 plus 1 takes strength 5 down to 1. An
				// unmatched cell loses 1. Strength can drop below zero here, and the reset below
				// writes 0.
				if (_MATCHED_CELLS != null && _MATCHED_CELLS.Contains(this))
				{
					int _gain = 0;
					_gain += _gridManager.totalCellsOfTypeInMatch(CELL_INDEX) + _gridManager.totalCellsAffectedByBooster(CELL_INDEX);
					m_blocker_strength -= _gain;
				}
				else
				{
					m_blocker_strength--;
				}
				// The reduced strength is pushed to the cell before the zero check, so the display
				// matches even when the blocker survives.
				changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, null);
				if (m_blocker_strength <= 0)
				{
					RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
					if (CELL_BLOCKER == IngredientBlockers.eMovingCounterBlocker ||
						CELL_BLOCKER == IngredientBlockers.eStagnantCounterBlocker ||
						CELL_BLOCKER == IngredientBlockers.eNormalCounterBlocker ||
						CELL_BLOCKER == IngredientBlockers.eColorStagnantCounterBlocker ||
						CELL_BLOCKER == IngredientBlockers.eColorNormalCounterBlocker ||
						CELL_BLOCKER == IngredientBlockers.eColorMovingCounterBlocker)
					{
						cupcakeCollectionAnimation();
					}
					else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
					{
						chickEggCollectionAnimation();
					}
					else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn || m_cellBlockerType == IngredientBlockers.eMussels)
					{
						genericCollectionAnimation();
					}
					// Passes m_booster so a booster on the cell survives the blocker's removal.
					changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
				}
				updateCellDisplay();
				isAnimationCompleted = true;
				_gridManager.nextCellToChop(m_matchIndex);
			}
			else if (CELL_TYPE == CellTypes.eBasket)
			{
				isAnimationCompleted = false;
				RYGamePlayer.SharedInstance().brokeBlockers(IngredientBlockers.eCandyBasket, 1);
				if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
				}
				else if (m_cellBlockerType != IngredientBlockers.eNone)
				{
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
				}
				string _blocker_anim_name = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop);
				m_blockerSpinModel.playAnimation(_blocker_anim_name, local: false, delegate
				{
				});
				List<RYCell> _MATCHED_CELLS = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS;
				isAnimationCompleted = true;
				RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
			}
			else if (CELL_TYPE == CellTypes.eCandies)
			{
				isAnimationCompleted = false;
				if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
				}
				else if (m_cellBlockerType != IngredientBlockers.eNone)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
				}

				if (m_blocker_strength <= 0)
				{
					RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
					changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
				}
				updateCellDisplay();
				isAnimationCompleted = true;
				RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
			}
			else
			{
				// Every other cell type hands off to playPiece instead of calling nextCellToChop
				// here.
				StartCoroutine(playPiece());
			}
		}
	}

	/// <summary>
	/// Each of these collection helpers takes a pooled piece, copies the cell's scale and position
	/// onto it, and starts it from the cell's position.
	/// </summary>
	private void cupcakeCollectionAnimation()
	{
		RYCupCakeCollection _cupCakeCollection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCupCake();
		_cupCakeCollection.transform.localScale = gameObject.transform.localScale;
		_cupCakeCollection.transform.position = gameObject.transform.position;
		_cupCakeCollection.startAnimation(gameObject.transform.position, m_cellBlockerType, m_cellIndex, this);
	}

	private void basketCollectionAnimation()
	{
		RYBasketCollection _basketCollection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBasket();
		_basketCollection.transform.localScale = gameObject.transform.localScale;
		_basketCollection.transform.position = gameObject.transform.position;
		_basketCollection.startAnimation(gameObject.transform.position, IngredientBlockers.eCandyBasket, IngredientsType.eCandy, this);
	}

	private void candyCollectionAnimation()
	{
		RYCandyCollection _candyCollection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCandyCollection();
		_candyCollection.transform.localScale = gameObject.transform.localScale;
		_candyCollection.transform.position = gameObject.transform.position;
		_candyCollection.startAnimation(gameObject.transform.position, IngredientBlockers.eCandyBasket, IngredientsType.eCandy, this);
	}

	private void chickEggCollectionAnimation()
	{
		RYChickeEggCollection _chickEggCollection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableChickenEgg();
		_chickEggCollection.transform.localScale = gameObject.transform.localScale;
		_chickEggCollection.transform.position = gameObject.transform.position;
		_chickEggCollection.startAnimation(gameObject.transform.position, m_cellBlockerType);
	}

	private void genericCollectionAnimation()
	{
		// The piece flies to the goals only when this blocker type is a level goal. Otherwise only
		// the blocker goals panel is updated.
		if (RYGamePlayer.SharedInstance().IsBlockerTypeExistInGoal(m_cellBlockerType))
		{
			RYGenericGoalCollection _genericCollectionAnimation = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();
			_genericCollectionAnimation.transform.localScale = gameObject.transform.localScale;
			_genericCollectionAnimation.transform.position = gameObject.transform.position;
			_genericCollectionAnimation.startAnimation(gameObject.transform.position, m_cellBlockerType, m_cellIndex);
		}
		else
		{
			RYGamePlayer.SharedInstance().updateBlockerGoalsPanel(m_cellBlockerType);
		}
	}

	/// <summary>
	/// Plays the affected cells in six phases in order: left and right, top and bottom, cross,
	/// diagonal, bomber, broom stick. In a phase, index i walks the side lists in parallel. The
	/// delay for entry i is (i+1) times mEachBoosterAffectedCellBlastDelay; with 0.1, entry 0 gets
	/// 0.1 and entry 2 gets 0.3.
	/// </summary>
	private IEnumerator playAnimationForAffectedCells()
	{
		m_allAffectedCellsDestroyed = false;
		int i;
		// The loop bound is the sum of both counts, so with right 3 and left 1 it runs 4 times and
		// yields 4 times, even where neither list has an entry.
		for (i = 0; i < cellsAffectedLeftSide.Count + cellsAffectedRightSide.Count; i++)
		{
			if (i < cellsAffectedRightSide.Count)
			{
				cellsAffectedRightSide[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedLeftSide.Count)
			{
				cellsAffectedLeftSide[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			yield return RYConstants.kPointTwoSeconds;
		}
		for (i = 0; i < cellsAffectedTopSide.Count + cellsAffectedBottomSide.Count; i++)
		{
			if (i < cellsAffectedTopSide.Count)
			{
				cellsAffectedTopSide[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedBottomSide.Count)
			{
				cellsAffectedBottomSide[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			yield return RYConstants.kPointTwoSeconds;
		}
		for (i = 0; i < cellsAffectedTopSideCrossBlaster.Count + cellsAffectedBottomSideCrossBlaster.Count + cellsAffectedRightSideCrossBlaster.Count + cellsAffectedLeftSideCrossBlaster.Count; i++)
		{
			// Unlike the first two phases, the cross and diagonal phases yield only when some list
			// had an entry at index i.
			bool _isAnyBlasting = false;
			if (i < cellsAffectedTopSideCrossBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedTopSideCrossBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedBottomSideCrossBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedBottomSideCrossBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedRightSideCrossBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedRightSideCrossBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedLeftSideCrossBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedLeftSideCrossBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (_isAnyBlasting)
			{
				yield return RYConstants.kPointTwoSeconds;
			}
		}
		for (i = 0; i < cellsAffectedBottomLeftSideDiagonalBlaster.Count + cellsAffectedBottomRightSideDiagonalBlaster.Count + cellsAffectedTopRightSideDiagonalBlaster.Count + cellsAffectedTopLeftSideDiagonalBlaster.Count; i++)
		{
			bool _isAnyBlasting = false;
			if (i < cellsAffectedBottomLeftSideDiagonalBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedBottomLeftSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedBottomRightSideDiagonalBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedBottomRightSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedTopRightSideDiagonalBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedTopRightSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (i < cellsAffectedTopLeftSideDiagonalBlaster.Count)
			{
				_isAnyBlasting = true;
				cellsAffectedTopLeftSideDiagonalBlaster[i].playFlyAnimation((i != 0) ? ((float)(i + 1) * mEachBoosterAffectedCellBlastDelay) : mEachBoosterAffectedCellBlastDelay, CELL_BOOSTER);
			}
			if (_isAnyBlasting)
			{
				yield return RYConstants.kPointTwoSeconds;
			}
		}
		// All bomber cells start in the same frame with a 0.2 delay, and no wait follows.
		for (i = 0; i < cellsAffectedBomberSide.Count; i++)
		{
			if (i < cellsAffectedBomberSide.Count)
			{
				cellsAffectedBomberSide[i].playFlyAnimation((i != 0) ? 0.2f : 0.2f, CELL_BOOSTER);
			}
		}
		if (cellsAffectedBroomStickSide.Count > 0 && m_displayBroomStick)
		{
			List<Vector3> _broomStickCellPosition = new List<Vector3>();
			RYCell[,] _celllHolder = RYGameSceneManager.SharedInstance().mGridManager.CELL_HOLDER;
			int _totalRows = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_ROWS;
			int _totalColumns = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_COLUMNS;
			// Builds a zigzag with one point per row: column 0 on even rows and the last column on
			// odd rows. With 4 rows that is (0,0), (1,last), (2,0), (3,last).
			for (i = 0; i < _totalRows; i++)
			{
				if (i % 2 == 0)
				{
					_broomStickCellPosition.Add(_celllHolder[i, 0].gameObject.transform.position);
				}
				else
				{
					_broomStickCellPosition.Add(_celllHolder[i, _totalColumns - 1].gameObject.transform.position);
				}
			}
			Vector3[] path = _broomStickCellPosition.ToArray();
			RYBroomStick _broomStick = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBroomStick();
			_broomStick.gameObject.transform.position = gameObject.transform.position;
			_broomStick.startSweeping(path);
		}
		int totalRows = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_ROWS;
		int totalCols = RYGameSceneManager.SharedInstance().mGridManager.TOTAL_COLUMNS;
		for (i = 0; i < cellsAffectedBroomStickSide.Count; i++)
		{
			// Only broom-hit cells without a booster get setAnimationState(false) before they fly.
			if (cellsAffectedBroomStickSide[i].CELL_BOOSTER == (int)IngredientBoosters.eNone)
			{
				cellsAffectedBroomStickSide[i].setAnimationState(false);
			}
		}
		// Rows are taken in pairs. Pass i flies every broom cell whose X is i or i+1, then waits
		// kPointEightSeconds, so 6 rows give 3 passes.
		for (i = 0; i < totalRows; i += 2)
		{
			for (int j = 0; j < cellsAffectedBroomStickSide.Count; j++)
			{
				if (cellsAffectedBroomStickSide[j].X == i)
				{
					cellsAffectedBroomStickSide[j].playFlyAnimationBroomStick(1f, 1);
				}
				if (i + 1 < totalRows && cellsAffectedBroomStickSide[j].X == i + 1)
				{
					cellsAffectedBroomStickSide[j].playFlyAnimationBroomStick(1f, 1);
				}
			}
			if (cellsAffectedBroomStickSide == null || cellsAffectedBroomStickSide.Count > 0)
			{
				yield return RYConstants.kPointEightSeconds;
			}
		}
		// A final wait follows, then the list is cleared so the next booster starts empty before
		// the finished flag is raised.
		if (cellsAffectedBroomStickSide == null || cellsAffectedBroomStickSide.Count > 0)
		{
			yield return RYConstants.kOneSeconds;
		}
		if (cellsAffectedBroomStickSide != null)
		{
			cellsAffectedBroomStickSide.Clear();
		}
		m_allAffectedCellsDestroyed = true;
	}

	/// <summary>
	/// Bit 8 adds CELL_BOOSTER_RANGE to the remaining moves and shows the pooled moves piece with
	/// that value and the updated REMAINING_MOVES. It then strips bit 8 from the mask, so a later
	/// call finds it cleared and adds nothing.
	/// </summary>
	private void movesBoosterAnimation()
	{
		if (m_booster != null && (m_booster.m_boosterIndex & 8) != 0)
		{
			int valueToAdd = CELL_BOOSTER_RANGE;
			RYGamePlayer.SharedInstance().addToTheRemainingMove(valueToAdd);
			RY3MovesPiece _3MovePieces = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailable3MovesBoosterPiece();
			_3MovePieces.StartAnimation(base.transform.position, new Vector3(0f, 3.5f, 0f), valueToAdd, RYGamePlayer.SharedInstance().REMAINING_MOVES);
			m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(8, m_booster.m_boosterIndex);
		}
	}

	private void customBoosterActions()
	{
		if (m_booster != null)
		{
			// Any one of bits 0x80, 0x800 or 0x40 clears isCustomBoosterActionCompleted and calls
			// all three animation methods.
			if ((m_booster.m_boosterIndex & 0x80) != 0 || (m_booster.m_boosterIndex & 0x800) != 0 || (m_booster.m_boosterIndex & 0x40) != 0)
			{
				isCustomBoosterActionCompleted = false;
				pestBusterAnimation();
				multiIngredientVariantAnimation();
				MagicalHatAnimation();
			}
		}
	}
}
