/*
 * Handles how a grid cell reacts when boosters, pops, colour bombs or broken neighbours reach it.
 * Each action can change the cell's blocker strength, ingredient, booster and collection counters,
 * and starts pooled effects taken from the grid manager's m_piecesMechanism. Several boosters work
 * in two phases: effects launch at once, then a coroutine waits one second before changing the
 * target cells and setting isCustomBoosterActionCompleted. The isAnimationCompleted flag guards
 * popperAction, colorBomberAction and playFlyAnimation, so a cell that is already blasting is not
 * blasted again. Wobbly jelly cells record the ingredient types of broken neighbours and take one
 * of them through ChangeJellyType.
 */
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public partial class RYCell : MonoBehaviour, IRYCell
{
	/// <summary>
	/// Ingredient type values recorded from broken neighbours of this jelly cell. The list is null
	/// until JellyAdjacentCellBroken first adds a value, and ChangeJellyType(IngredientsType) sets
	/// it back to null.
	/// </summary>
	public List<int> JELLY_ADJACENT_CELL_DESTROYED
	{
		get
		{
			return mJellyAdjacentCellsType;
		}
	}

	/// <summary>
	/// Runs only while the booster mask has the 128 bit set. It gathers every fungus, oil spill,
	/// colour eater and same-colour eater cell, sends one pooled particle from this cell to each,
	/// and one second later lets waitAndClearPestAffectedCells break the breakable ones.
	/// </summary>
	private void pestBusterAnimation()
	{
		if (m_booster != null && (m_booster.m_boosterIndex & 128) != 0)
		{
			int boosterRange = CELL_BOOSTER_RANGE;
			// The bit is cleared before any effect starts, so a second call during the same blast
			// fails the check above and does nothing.
			m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(128, m_booster.m_boosterIndex);
			RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
			// This one combined list drives both the particle loop and the delayed clearing, so
			// both act on the same cells in the same order.
			List<RYCell> blockerCells = mGridManager.getBlockerCells(IngredientBlockers.eFungus);
			blockerCells.AddRange(mGridManager.getBlockerCells(IngredientBlockers.eOilSpill));
			blockerCells.AddRange(mGridManager.getBlockerCells(IngredientBlockers.eSelfSameColorEater));
			blockerCells.AddRange(mGridManager.getBlockerCells(IngredientBlockers.eColorEater));
			// The centre particle plays even when no blockers were found. In that case only it
			// appears, and the coroutine still sets the completion flag after one second.
			RYPestBusterCenterParticle availablePestBusterCenterParticle = mGridManager.m_piecesMechanism.getAvailablePestBusterCenterParticle();
			availablePestBusterCenterParticle.transform.position = base.gameObject.transform.position;
			availablePestBusterCenterParticle.startAnimation();
			for (int i = 0; i < blockerCells.Count; i++)
			{
				RYPestBusterParticle availablePestBusterParticle = mGridManager.m_piecesMechanism.getAvailablePestBusterParticle();
				availablePestBusterParticle.transform.position = base.gameObject.transform.position;
				availablePestBusterParticle.startAnimation(blockerCells[i], IngredientBoosters.ePestBuster, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
			}
			StartCoroutine(waitAndClearPestAffectedCells(blockerCells));
		}
	}

	/// <summary>
	/// Emits seven magical-hat splashes from this cell's position, one after each
	/// RYConstants.kPointOneSeconds yield, as decoration for MagicalHatAnimation.
	/// </summary>
	private IEnumerator starFromMagicHat()
	{
		RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
		int i = 0;
		while (i < 7)
		{
			RYSplashesNew availableSplashesNewPiece = mGridManager.m_piecesMechanism.getAvailableSplashesNewPiece();
			availableSplashesNewPiece.displaySplash(base.gameObject.transform.position, CELL_INDEX, RYGridConfigManger.Instance().getCurrentLevelIngredientSet(), IngredientBoosters.eMagicalHatBooster, false);
			yield return RYConstants.kPointOneSeconds;
			i++;
		}
	}

	/// <summary>
	/// Runs only while the booster mask has the 2048 bit set. Target cells come from
	/// getCellsToPlaceCustomBooster, which receives the cells already in magicalHatSelectedCells
	/// plus this cell. The new picks are appended to that shared list, so every later hat in the
	/// turn sees the picks of earlier ones.
	/// </summary>
	private void MagicalHatAnimation()
	{
		if (m_booster != null && (m_booster.m_boosterIndex & 2048) != 0)
		{
			int boosterRange = CELL_BOOSTER_RANGE;
			m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(2048, m_booster.m_boosterIndex);
			RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
			// A copy is built so that adding this cell for the query does not also put it into
			// magicalHatSelectedCells.
			List<RYCell> list = new List<RYCell>();
			list.AddRange(mGridManager.magicalHatSelectedCells);
			list.Add(this);
			List<RYCell> cellsToPlaceCustomBooster = mGridManager.getCellsToPlaceCustomBooster(IngredientBoosters.eMagicalHatBooster, m_cellIndex, CELL_BOOSTER_RANGE, list);
			mGridManager.magicalHatSelectedCells.AddRange(cellsToPlaceCustomBooster);
			// The hat visual is a temporary copy of this cell at 1.1 times its scale, drawn at
			// sorting order 35 and destroyed after one second. It appears only when at least one
			// target was found.
			if (cellsToPlaceCustomBooster.Count > 0)
			{
				RYCell ryCell = mGridManager.createAExtraCell(this, IngredientBoosters.eMagicalHatBooster);
				ryCell.gameObject.transform.position = base.gameObject.transform.position;
				ryCell.gameObject.transform.localScale = base.gameObject.transform.localScale * 1.1f;
				ryCell.enteredPressedState();
				ryCell.changeSortingOrder(35);
				StartCoroutine(starFromMagicHat());
				UnityEngine.Object.Destroy(ryCell.gameObject, 1f);
			}
			for (int i = 0; i < cellsToPlaceCustomBooster.Count; i++)
			{
				// Each target takes the next booster from the player's spawn-order list, indexed
				// by CURRENT_MAGICAL_HAT_SPAWN_ORDER and incremented once per target. Nothing here
				// wraps the index, so the list needs an entry for every hat target spawned.
				IngredientBoosters ingredientBoosters = RYGamePlayer.SharedInstance().kMagicalHatBoosterSpawnOrders[RYGamePlayer.SharedInstance().CURRENT_MAGICAL_HAT_SPAWN_ORDER];
				RYPestBusterParticle availablePestBusterParticle = mGridManager.m_piecesMechanism.getAvailablePestBusterParticle();
				availablePestBusterParticle.transform.position = base.gameObject.transform.position;
				availablePestBusterParticle.startAnimation(cellsToPlaceCustomBooster[i], ingredientBoosters, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
				RYCellDetails ryCellDetails = new RYCellDetails();
				// A chef range of zero or less becomes 1, so every spawned booster has a range of
				// at least one. For example, a lookup returning 0 gives BoosterData(type, 1).
				int num = RYChefDetailManager.SharedInstance().GetChefBoosterRangeByIngredientType(ingredientBoosters, m_cellIndex);
				if (num <= 0)
				{
					num = 1;
				}
				// The details carry this hat cell's ingredient and the new booster.
				// waitAndChangeTheCellBooster ignores the eNone blocker given here and keeps the
				// target's own blocker.
				ryCellDetails.changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, new BoosterData(ingredientBoosters, num));
				RYGamePlayer.SharedInstance().CURRENT_MAGICAL_HAT_SPAWN_ORDER++;
				StartCoroutine(cellsToPlaceCustomBooster[i].waitAndChangeTheCellBooster(ryCellDetails));
			}
			// The flag is set at once, even though each target's change is still pending in its
			// one-second coroutine.
			isCustomBoosterActionCompleted = true;
		}
	}

	/// <summary>
	/// Runs only while the booster mask has the 64 bit set. After one second, each cell chosen by
	/// getCellsToPlaceCustomBooster takes this cell's ingredient type and keeps its own blocker,
	/// strength and booster.
	/// </summary>
	private void multiIngredientVariantAnimation()
	{
		if (m_booster != null && (m_booster.m_boosterIndex & 64) != 0)
		{
			int boosterRange = CELL_BOOSTER_RANGE;
			m_booster.m_boosterIndex = RYGameSceneManager.SharedInstance().mGridManager.removeBoosterAfromB(64, m_booster.m_boosterIndex);
			RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
			List<RYCell> cellsToPlaceCustomBooster = mGridManager.getCellsToPlaceCustomBooster(IngredientBoosters.eMultipleIngredientConverter, m_cellIndex, CELL_BOOSTER_RANGE, null);
			for (int i = 0; i < cellsToPlaceCustomBooster.Count; i++)
			{
				RYPestBusterParticle availablePestBusterParticle = mGridManager.m_piecesMechanism.getAvailablePestBusterParticle();
				availablePestBusterParticle.transform.position = base.gameObject.transform.position;
				availablePestBusterParticle.startAnimation(cellsToPlaceCustomBooster[i], IngredientBoosters.eMultipleIngredientConverter, m_cellIndex, RYGridConfigManger.Instance().getCurrentLevelIngredientSet());
				StartCoroutine(cellsToPlaceCustomBooster[i].waitAndChangeTheCellType(m_cellIndex));
			}
			isCustomBoosterActionCompleted = true;
		}
	}

	/// <summary>
	/// After one second this cell plays the converter effect. It then takes det's ingredient and a
	/// new booster built from det's type and range, while its current blocker and strength stay.
	/// Crab cells and cells holding a candy-type ingredient keep their contents but still get the
	/// effect and a display refresh.
	/// </summary>
	public IEnumerator waitAndChangeTheCellBooster(RYCellDetails det)
	{
		yield return new WaitForSeconds(1f);
		RYCell cellsToChange = this;
		RYMultipleIngredientBoosterEffect pieces = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableMultipleIngredientConverterEffectPiece();
		pieces.StartAnimation(transform.position);
		BoosterData booster = new BoosterData(det.BOOSTER_TYPE, det.BOOSTER_RANGE);
		if (cellsToChange.CELL_TYPE != CellTypes.eCrab && !RYGamePlayer.SharedInstance().IsCandyTypeIngredient(cellsToChange.m_cellIndex) && !RYGamePlayer.SharedInstance().IsCandyTypeIngredient(cellsToChange.m_cellIndex))
		{
			cellsToChange.changeCellTypeTo(det.INGREDIENT_TYPE, cellsToChange.CELL_BLOCKER, cellsToChange.BLOCKER_STRENGTH, booster);
		}
		cellsToChange.updateCellDisplay(true);
	}

	/// <summary>
	/// After one second this cell plays the converter effect and swaps only its ingredient to the
	/// given type. It sets this target's own isCustomBoosterActionCompleted, not the caster's.
	/// </summary>
	public IEnumerator waitAndChangeTheCellType(IngredientsType type)
	{
		yield return new WaitForSeconds(1f);
		RYCell cellsToChange = this;
		RYMultipleIngredientBoosterEffect pieces = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableMultipleIngredientConverterEffectPiece();
		pieces.StartAnimation(transform.position);
		cellsToChange.changeCellTypeTo(type, cellsToChange.CELL_BLOCKER, cellsToChange.BLOCKER_STRENGTH, cellsToChange.CELL_BOOSTER_DATA);
		cellsToChange.updateCellDisplay(true);
		isCustomBoosterActionCompleted = true;
	}

	/// <summary>
	/// Only cells whose CELL_TYPE is eBreakableBlocker are hit. Other cells in the list receive
	/// just the particle. The completion flag is set after the loop, including when the list is
	/// empty.
	/// </summary>
	private IEnumerator waitAndClearPestAffectedCells(List<RYCell> pestBusterAffectedCells)
	{
		yield return new WaitForSeconds(1f);
		for (int i = 0; i < pestBusterAffectedCells.Count; i++)
		{
			if (pestBusterAffectedCells[i].CELL_TYPE == CellTypes.eBreakableBlocker)
			{
				pestBusterAffectedCells[i].pestBusterAffectedAction();
			}
		}
		isCustomBoosterActionCompleted = true;
	}

	/// <summary>
	/// A pop without booster chaining. It collects an uncovered ingredient, then either takes one
	/// point off the blocker or, with no blocker strength, empties the ingredient while keeping the
	/// booster. Sorting order is raised to 14 while it works and ends at 12, and
	/// isAnimationCompleted ends true.
	/// </summary>
	public void pestBusterAffectedAction()
	{
		blastMove();
		StartCoroutine(eachCellBlast((m_booster != null) ? m_booster.m_boosterIndex : 0));
		animateScoreValueOnIngredient();
		isAnimationCompleted = false;
		// A collection counts only when the cell holds an ingredient (non-zero index) and no
		// blocker covers it.
		if (m_cellIndex != 0 && m_cellBlockerType == IngredientBlockers.eNone)
		{
			RYGamePlayer.SharedInstance().collectedIngredients(m_cellIndex, 1);
			RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
		}
		changeSortingOrder(14);
		animateAffectedSticks();
		if (m_blocker_strength > 0)
		{
			animateBlockerPieces();
			m_blocker_strength--;
			// Worked case: strength 1 becomes 0, which counts one broken blocker, sets the type to
			// eNone and keeps the ingredient.
			m_blocker_strength = ((m_blocker_strength >= 0) ? m_blocker_strength : 0);
			if (m_blocker_strength == 0)
			{
				RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
			}
			m_cellBlockerType = ((m_blocker_strength <= 0) ? IngredientBlockers.eNone : m_cellBlockerType);
			changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, m_booster);
		}
		else
		{
			// With no blocker left, the ingredient is removed and the booster stays.
			changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, m_booster);
		}
		isAnimationCompleted = true;
		changeSortingOrder(12);
		updateCellDisplay(true);
	}

	/// <summary>
	/// Shard pieces are skipped for both colour eaters, all six counter-blocker kinds, and a wobbly
	/// jelly at strength 1. popperAction calls this before it decrements, so a jelly on its last
	/// hit shows its collection effect instead of shards.
	/// </summary>
	private void animateBlockerPieces()
	{
		if (m_cellBlockerType != IngredientBlockers.eColorEater && m_cellBlockerType != IngredientBlockers.eSelfSameColorEater && m_cellBlockerType != IngredientBlockers.eMovingCounterBlocker && m_cellBlockerType != IngredientBlockers.eStagnantCounterBlocker && m_cellBlockerType != IngredientBlockers.eNormalCounterBlocker && m_cellBlockerType != IngredientBlockers.eColorStagnantCounterBlocker && m_cellBlockerType != IngredientBlockers.eColorNormalCounterBlocker && m_cellBlockerType != IngredientBlockers.eColorMovingCounterBlocker && (m_cellBlockerType != IngredientBlockers.eWobblyJelly || BLOCKER_STRENGTH != 1))
		{
			RYBlockerPieces availableBlockerPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableBlockerPiece();
			availableBlockerPiece.animateBlockerPieces(base.gameObject.transform.position, m_cellBlockerType, m_cellIndex, false);
		}
	}

	private void animateScoreValueOnIngredient()
	{
	}

	/// <summary>
	/// Plays the mussel collection from this cell, counts one broken blocker of the current type,
	/// then clears the ingredient, blocker and booster entirely.
	/// </summary>
	public void MusselCollectionAnimation()
	{
		RYGenericGoalCollection availableGenericCollection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();
		availableGenericCollection.transform.position = base.gameObject.transform.position;
		availableGenericCollection.startAnimation(base.gameObject.transform.position, IngredientBlockers.eMussels, m_cellIndex);
		RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
		changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
		updateCellDisplay(true);
	}

	/// <summary>
	/// A full pop, and only when no animation is running. Order: collect the ingredient, chain this
	/// cell's booster effects, hit the blocker, then start poperFlyAnimation. That call destroys
	/// the cell only when no blocker strength was present.
	/// </summary>
	public void popperAction()
	{
		if (isAnimationCompleted)
		{
			blastMove();
			StartCoroutine(eachCellBlast((m_booster != null) ? m_booster.m_boosterIndex : 0));
			animateScoreValueOnIngredient();
			isAnimationCompleted = false;
			if (m_cellIndex != 0 && m_cellBlockerType == IngredientBlockers.eNone)
			{
				RYGamePlayer.SharedInstance().collectedIngredients(m_cellIndex, 1);
				RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
			}
			changeSortingOrder(14);
			// Read once so userUsedBooster and animateAffectedCellsList get the same mask. The
			// value is 0 when the cell has no booster.
			int cellBooster = 0;
			if (m_booster != null)
			{
				cellBooster = m_booster.m_boosterIndex;
			}
			userUsedBooster(cellBooster);
			movesBoosterAnimation();
			customBoosterActions();
			animateAffectedCellsList(cellBooster);
			affectedAdjcentCellsAnimations();
			animateAffectedSticks();
			bool destroyCell = false;
			if (m_blocker_strength > 0)
			{
				animateBlockerPieces();
				// A mussel blocker at strength 1 is left untouched by pops. Every other blocker
				// loses one point.
				if (m_blocker_strength != 1 || m_cellBlockerType != IngredientBlockers.eMussels)
				{
					m_blocker_strength--;
					m_blocker_strength = ((m_blocker_strength >= 0) ? m_blocker_strength : 0);
					if (m_blocker_strength == 0)
					{
						RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
						// The collection effect is chosen while m_cellBlockerType still holds the
						// broken type. Counter blockers give a cupcake, eggs a chick, bread,
						// popcorn and mussels the generic effect, and wobbly jelly a pooled jelly
						// collection scaled to this cell. The type is reset to eNone only
						// afterwards.
						if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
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
						else if (m_cellBlockerType == IngredientBlockers.eWobblyJelly)
						{
							RYWobblyJellyCollection availableWobblyJellyCollection = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableWobblyJellyCollection();
							availableWobblyJellyCollection.transform.position = base.gameObject.transform.position;
							availableWobblyJellyCollection.startAnimation(base.gameObject.transform.position, m_cellIndex);
							availableWobblyJellyCollection.gameObject.transform.localScale = base.gameObject.transform.localScale;
						}
					}
					m_cellBlockerType = ((m_blocker_strength <= 0) ? IngredientBlockers.eNone : m_cellBlockerType);
					changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, m_booster);
				}
			}
			else
			{
				// Set only when the cell had no blocker strength. poperFlyAnimation receives it to
				// decide whether the cell itself is destroyed.
				destroyCell = true;
			}
			StartCoroutine(poperFlyAnimation(destroyCell));
		}
	}

	/// <summary>
	/// Glaze cells lose cellCount points at once: strength 3 with cellCount 5 reaches -2, counts
	/// one broken blocker, then is clamped to 0 with type eNone. Any other cell loses its blocker
	/// outright without a broken count. Afterwards item-type ingredients are collected and the fly
	/// animation starts.
	/// </summary>
	public void colorBomberAction(int cellCount)
	{
		if (isAnimationCompleted)
		{
			mAffectedByColorBomb = true;
			if (CELL_TYPE == CellTypes.eGlaze)
			{
				if (m_blocker_strength > 0)
				{
					// The value may go below zero here. It is clamped only after the
					// broken-blocker count and animation.
					m_blocker_strength -= cellCount;
					if (m_blocker_strength <= 0)
					{
						RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
						if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
						{
							cupcakeCollectionAnimation();
						}
						else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
						{
							chickEggCollectionAnimation();
						}
						else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn)
						{
							genericCollectionAnimation();
						}
					}
				}
				if (m_blocker_strength <= 0)
				{
					m_blocker_strength = 0;
					m_cellBlockerType = IngredientBlockers.eNone;
				}
				updateCellDisplay(true);
			}
			else
			{
				changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
			}
			if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(m_cellIndex))
			{
				collectItem(m_cellIndex, RYGamePlayer.SharedInstance().getAvailablePositionForCollection(), true);
			}
			// isAnimationCompleted is still true at this point, so playFlyAnimation passes its own
			// guard and then clears it.
			playFlyAnimation(0f, CELL_BOOSTER);
		}
	}

	public void setAnimationState(bool val)
	{
		isAnimationCompleted = val;
	}

	/// <summary>
	/// Runs only when no animation is in progress. It records which booster hit the cell, plays the
	/// reward fly only once the level-complete screen is shown, clears isAnimationCompleted and
	/// blasts after the given wait.
	/// </summary>
	public void playFlyAnimation(float wait, int boosterAffected, int rewardCount = 1)
	{
		if (isAnimationCompleted)
		{
			mAffectedBooster = boosterAffected;
			if (RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
			{
				rewardFlyAnimation(rewardCount);
			}
			isAnimationCompleted = false;
			float waitTime = wait;
			StartCoroutine(blastAnimation(waitTime));
		}
	}

	/// <summary>
	/// Write-only. Passing true stores false in m_allowMultipleBlockerDestruction, which
	/// boosterAffectedBlocker reads.
	/// </summary>
	public bool DISABLE_MULTIPLE_DESTRUCTION_PER_BLOCKER
	{
		set
		{
			m_allowMultipleBlockerDestruction = !value;
		}
	}

	/// <summary>
	/// Unlike playFlyAnimation, a cell without a booster proceeds even while animating, and only
	/// booster cells wait for isAnimationCompleted. Multiple blocker hits are always enabled, and
	/// mAffectedBooster is not recorded.
	/// </summary>
	public void playFlyAnimationBroomStick(float wait, int rewardCount = 1)
	{
		int num = 0;
		if (m_booster != null)
		{
			num = m_booster.m_boosterIndex;
		}
		if (num != 0 && !isAnimationCompleted)
		{
			return;
		}
		m_allowMultipleBlockerDestruction = true;
		if (RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
		{
			rewardFlyAnimation(rewardCount);
		}
		isAnimationCompleted = false;
		float waitTime = wait;
		StartCoroutine(blastAnimation(waitTime));
	}

	/// <summary>
	/// After the wait, an uncovered ingredient is counted, except item-type ingredients, which
	/// collectItem counts. The booster chain then runs in the same order as popperAction, and the
	/// piece fly starts last.
	/// </summary>
	private IEnumerator blastAnimation(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		if (m_cellIndex != 0 && m_cellBlockerType == IngredientBlockers.eNone)
		{
			if (!RYGamePlayer.SharedInstance().IsItemTypeIngredient(m_cellIndex))
			{
				RYGamePlayer.SharedInstance().collectedIngredients(m_cellIndex, 1);
			}
			RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
		}
		int boosterIndex = 0;
		if (m_booster != null)
		{
			boosterIndex = m_booster.m_boosterIndex;
		}
		changeSortingOrder(14);
		userUsedBooster(boosterIndex);
		movesBoosterAnimation();
		customBoosterActions();
		animateAffectedCellsList(boosterIndex);
		affectedAdjcentCellsAnimations();
		animateAffectedSticks();
		StartCoroutine(playPieceFly());
	}

	/// <summary>
	/// Maps the name of the animation playing on the cell model back to its CellAnimations value
	/// through the display manager.
	/// </summary>
	public CellAnimations getCurrentRunningAnimation()
	{
		return RYCellDisplayManager.SharedInstance().getAnimationByName(m_cellSpinModel.getCurrentAnimationName());
	}

	public string getCurrentRunningBlockerAnimationName()
	{
		string result = string.Empty;
		result = m_blockerSpinModel.getCurrentAnimationName();
		return result;
	}

	public string getCurrentRunningAnimationName()
	{
		return m_cellSpinModel.getCurrentAnimationName();
	}

	/// <summary>
	/// Plays the chop animation once, then loops eChopLoop when it finishes. Both calls reset to
	/// the setup pose.
	/// </summary>
	public void playPressedAndMoved()
	{
		bool setUpPose = true;
		playCellAnimation(CellAnimations.eChop, false, 1f, delegate
		{
			playCellAnimation(CellAnimations.eChopLoop, true, 1f, null, setUpPose);
		}, setUpPose);
	}

	/// <summary>
	/// Starts a DOTween scale tween on the blocker model toward the given scale over the given
	/// time.
	/// </summary>
	public void scaleCandyBasket(Vector3 scale, float time)
	{
		m_blockerSpinModel.transform.DOScale(scale, time);
	}

	/// <summary>
	/// The counter uses m_cellIndex, so it must run before changeCellTypeTo clears the ingredient.
	/// The pooled item piece is parented under the current grid, starts one cell-height below the
	/// cell and flies to pos.
	/// </summary>
	public void collectItem(IngredientsType itemtype, Vector3 pos, bool isAllocatedPos)
	{
		RYGamePlayer.SharedInstance().collectedIngredients(m_cellIndex, 1);
		changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
		RYItemCollection availableItemPiece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableItemPiece();
		availableItemPiece.transform.localScale = base.gameObject.transform.localScale;
		availableItemPiece.transform.position = base.gameObject.transform.position;
		// Scale is assigned both before and after reparenting, so the piece's local scale under
		// the grid equals this cell's local scale.
		availableItemPiece.transform.SetParent(RYGameSceneManager.SharedInstance().mGridManager.m_currentGrid.transform);
		availableItemPiece.transform.localScale = base.gameObject.transform.localScale;
		availableItemPiece.startAnimation(base.gameObject.transform.position + new Vector3(0f, -base.gameObject.transform.localScale.y, 0f), itemtype, pos, isAllocatedPos, base.gameObject.transform.localScale);
		updateCellDisplay(true);
	}

	/// <summary>
	/// Plays the pressed animation once on the blocker model, then returns the cell model to a
	/// looping idle.
	/// </summary>
	public void animateFungus()
	{
		string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePressed);
		m_blockerSpinModel.playAnimation(animName, false, delegate
		{
			playCellAnimation(CellAnimations.eIdle, true, 1f, null, true);
		}, 1f, true);
	}

	/// <summary>
	/// Setting true clears m_blockerDestroyedInThisTurn and the monster's adjacent-match flag, so
	/// this cell can take another blocker hit in the turn.
	/// </summary>
	public bool ENABLE_BLOCKER_DESTRUCTION
	{
		set
		{
			m_blockerDestroyedInThisTurn = !value;
			if (m_monsterData != null)
			{
				m_monsterData.m_IsAdjacentMatchMadeInThisTurn = !value;
			}
		}
	}

	public string getAnimationNameByState(CellAnimations anim)
	{
		string ingridientAnimationNames = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
		return ingridientAnimationNames;
	}

	/// <summary>
	/// Breakable blockers take at most one hit per turn unless multiple hits are allowed. Their
	/// strength drops in the chop animation's completion callback, and isAnimationCompleted stays
	/// false until then. Glaze instead loses points equal to the cells of its ingredient affected
	/// by boosters plus those in the match. All other listed cell types only play the chop
	/// animation.
	/// </summary>
	public void boosterAffectedBlocker()
	{
		RYGridManager gridM = RYGameSceneManager.SharedInstance().mGridManager;
		if (RYGamePlayer.SharedInstance().IsBreakableBlocker(m_cellBlockerType))
		{
			string ingridientAnimationNames = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eChop);
			isAnimationCompleted = false;
			if (m_cellBlockerType == IngredientBlockers.eFungus)
			{
				// A hit fungus switches off fungus spawning on the grid, even when the hit itself
				// is then skipped.
				RYGameSceneManager.SharedInstance().mGridManager.setFungusSpawning(false);
			}
			// The hit is skipped when a blocker was already destroyed this turn and multiple hits
			// are off. It is also skipped for a mussel at strength 1.
			if ((!m_blockerDestroyedInThisTurn || m_allowMultipleBlockerDestruction) && (m_cellBlockerType != IngredientBlockers.eMussels || m_blocker_strength != 1))
			{
				m_blockerDestroyedInThisTurn = true;
				if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01, false, 0f, 1f, 1f);
				}
				else if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)
				{
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_hit, false, 0f, 1f, 1f);
				}
				else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_egg_blocker_breakage, false, 0f, 1f, 1f);
				}
				else if (m_cellBlockerType != IngredientBlockers.eNone && m_cellBlockerType != IngredientBlockers.eMussels)
				{
					animateBlockerPieces();
					RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01, false, 0f, 1f, 1f);
				}
				m_blockerSpinModel.playAnimation(ingridientAnimationNames, false, delegate
				{
					m_blocker_strength--;
					if (m_blocker_strength <= 0)
					{
						RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
						if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
						{
							cupcakeCollectionAnimation();
						}
						else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg)
						{
							chickEggCollectionAnimation();
						}
						else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn)
						{
							genericCollectionAnimation();
						}
						// The blocker is removed while the ingredient and booster stay.
						changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
					}
					updateCellDisplay(true);
					isAnimationCompleted = true;
				}, 1f, true);
			}
			else
			{
				// A skipped hit releases the animation state at once, so the cell is not left
				// blocked.
				isAnimationCompleted = true;
			}
			string explicityIngredientAnimationNames = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, CellAnimations.eIdle);
			m_cellSpinModel.playAnimation(explicityIngredientAnimationNames, true, null, 1f, true);
		}
		else if (CELL_TYPE == CellTypes.eGlaze)
		{
			string ingridientAnimationNames2 = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eIdle);
			m_blockerSpinModel.playAnimation(ingridientAnimationNames2, false, delegate
			{
				List<RYCell> mATCHED_CELLS = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS;
				// Worked case: strength 5, with 2 cells affected by boosters and 2 of this type in
				// the match, leaves 1. A sum of 6 or more clamps to 0 and counts one broken
				// blocker.
				m_blocker_strength -= gridM.totalCellsAffectedByBooster(m_cellIndex) + gridM.totalCellsOfTypeInMatch(m_cellIndex);
				m_blocker_strength = ((m_blocker_strength >= 0) ? m_blocker_strength : 0);
				changeCellTypeTo(m_cellIndex, m_cellBlockerType, m_blocker_strength, null);
				if (m_blocker_strength <= 0)
				{
					RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType, 1);
					if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker || m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker || m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)
					{
						cupcakeCollectionAnimation();
					}
					changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
				}
				updateCellDisplay(true);
				isAnimationCompleted = true;
			}, 1f, false);
		}
		else if (CELL_TYPE == CellTypes.ePumkin)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.eCrate)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.eCrabCrate)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.ePlant)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.eChocolateMonster || CELL_TYPE == CellTypes.eJumpingMonster)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.eCrab)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.eJar)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.eLargeBlockerBottom)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
		else if (CELL_TYPE == CellTypes.eJelly)
		{
			playCellAnimation(CellAnimations.eChop, false, 1f, null, true);
		}
	}

	/// <summary>
	/// Each neighbour's ingredient type is stored at most once, then the jelly tries to convert.
	/// </summary>
	private void JellyAdjacentCellBroken(IngredientsType inType)
	{
		int item = (int)inType;
		if (mJellyAdjacentCellsType == null)
		{
			mJellyAdjacentCellsType = new List<int>();
		}
		if (!mJellyAdjacentCellsType.Contains(item))
		{
			mJellyAdjacentCellsType.Add(item);
		}
		ChangeJellyType();
	}

	/// <summary>
	/// Sets the ingredient and keeps the blocker, strength and booster, then forgets the recorded
	/// neighbour types. The display refresh waits for the spiral effect's completion callback.
	/// </summary>
	public void ChangeJellyType(IngredientsType inType)
	{
		changeCellTypeTo(inType, m_cellBlockerType, m_blocker_strength, m_booster);
		mJellyAdjacentCellsType = null;
		RYGridManager mGridManager = RYGameSceneManager.SharedInstance().mGridManager;
		RYSpiralEffect availableSpiralEffect = mGridManager.m_piecesMechanism.getAvailableSpiralEffect();
		availableSpiralEffect.StartEffect(base.gameObject.transform.position, inType, delegate
		{
			updateCellDisplay(true);
		});
	}

	/// <summary>
	/// Applies only to a wobbly jelly cell without a valid ingredient. With one recorded type the
	/// jelly takes it directly. With several, it normally picks the type with the lowest non-zero
	/// drop percentage, but the highest once the final layout can load or the drop percentage is
	/// reached.
	/// </summary>
	private void ChangeJellyType()
	{
		if (m_cellBlockerType != IngredientBlockers.eWobblyJelly || RYGamePlayer.SharedInstance().IsValidIngredient(m_cellIndex))
		{
			return;
		}
		// Set before the recorded list is checked, so even a call that returns without converting
		// marks the blocker as destroyed this turn.
		m_blockerDestroyedInThisTurn = true;
		bool flag = RYGridConfigManger.Instance().CanLoadFinalLayout() || RYGridConfigManger.Instance().DropPercentageReached;
		List<int> jELLY_ADJACENT_CELL_DESTROYED = JELLY_ADJACENT_CELL_DESTROYED;
		if (jELLY_ADJACENT_CELL_DESTROYED == null)
		{
			return;
		}
		IngredientsType inType = IngredientsType.eNone;
		if (jELLY_ADJACENT_CELL_DESTROYED.Count == 1)
		{
			inType = (IngredientsType)jELLY_ADJACENT_CELL_DESTROYED[0];
		}
		else
		{
			float[] currentPercentageDistribution = RYGridConfigManger.Instance().GetCurrentPercentageDistribution();
			// The first recorded type is the starting pick, and only a later entry with a non-zero
			// percentage that is strictly better replaces it, so ties keep the earlier one.
			// Example: recorded [2,5] with percentages 30 and 10 picks 5 normally and 2 when the
			// flag is set.
			int selectedIndex = jELLY_ADJACENT_CELL_DESTROYED[0];
			if (!flag)
			{
				for (int j = 1; j < jELLY_ADJACENT_CELL_DESTROYED.Count; j++)
				{
					float num = currentPercentageDistribution[jELLY_ADJACENT_CELL_DESTROYED[j]];
					if (num != 0f && currentPercentageDistribution[selectedIndex] > num)
					{
						selectedIndex = jELLY_ADJACENT_CELL_DESTROYED[j];
					}
				}
			}
			else if (flag)
			{
				for (int k = 1; k < jELLY_ADJACENT_CELL_DESTROYED.Count; k++)
				{
					float num2 = currentPercentageDistribution[jELLY_ADJACENT_CELL_DESTROYED[k]];
					if (num2 != 0f && currentPercentageDistribution[selectedIndex] < num2)
					{
						selectedIndex = jELLY_ADJACENT_CELL_DESTROYED[k];
					}
				}
			}
			inType = (IngredientsType)selectedIndex;
		}
		ChangeJellyType(inType);
	}
}
