/*
 * Plays a grid cell's animations and applies what each one changes, picking the blocker layer or
 * the ingredient layer from what the cell holds. For breakable blockers, a chop plays the
 * blocker's break animation, and its completion delegate lowers strength; at zero the blocker is
 * reported broken, a collection animation may start, and the cell drops its blocker. Glaze
 * animates only its blocker layer, a booster blast clears the blocker at once, and other cells
 * animate the ingredient, with stars collected on chop. Plant cells throw seeds to spawn cells
 * they pick and reload strength when it runs out. Callers learn of completion through
 * isAnimationCompleted and the callback.
 */
using Almevia;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public partial class RYCell : MonoBehaviour, IRYCell
{

	/// <summary>
	/// Branch order matters: the breakable blocker check comes before glaze and before the booster
	/// blast case, so a breakable blocker hit by a blast takes the blocker branch. The booster
	/// blast branch never calls callback or sets isAnimationCompleted.
	/// </summary>
	public void playCellAnimationNonRandom (CellAnimations anim, bool loop, float timeScale = 1f, Action<bool> callback = null, bool setUpPose = true)
	{
		if (RYGamePlayer.SharedInstance ().IsBreakableBlocker (this.m_cellBlockerType)) {
			var ingAnimationName = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, 
				                       anim);
			if (anim == CellAnimations.eChop) {
				// A mussel blocker at strength 1 finishes at once, with no animation and no
				// strength change.
				if (this.m_blocker_strength == 1 && this.m_cellBlockerType == IngredientBlockers.eMussels) {
					this.isAnimationCompleted = true;
					if (callback != null) {
						callback (true);
					}
				} else {
					// isAnimationCompleted stays false until the blocker animation's completion
					// delegate runs, so anything polling it waits for the strength update.
					this.isAnimationCompleted = false;
					if (this.m_cellBlockerType == IngredientBlockers.eFungus) {
						RYGameSceneManager.SharedInstance ().mGridManager.setFungusSpawning (false);
					}
					// Only the first chop in a turn animates and lowers strength; later chops in
					// the same turn go straight to completion below.
					if (!this.m_blockerDestroyedInThisTurn) {
						this.m_blockerDestroyedInThisTurn = true;
						if ((this.m_cellBlockerType == IngredientBlockers.eOilSpill) || 
							(this.m_cellBlockerType == IngredientBlockers.eFungus) || 
							(this.m_cellBlockerType == IngredientBlockers.eCharcoal)) {
							animateBlockerPieces ();
							RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_oildrop_fungus_removal_01, 
								false, 0f, 1f, 1f);
						}
						else if ((this.m_cellBlockerType == IngredientBlockers.eColorEater) || 
							(this.m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)) {
							RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_mouse_hit, false, 
								0f, 1f, 1f);
						}
						else if (this.m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
							animateBlockerPieces ();
							RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_egg_blocker_breakage, false, 0f, 1f, 1f);
						}
						else if (this.m_cellBlockerType != IngredientBlockers.eNone) {
							animateBlockerPieces ();
							RYSoundManager.SharedInstance ().PlaySFX (AudioClips.sx_blocker_removal_01, 
								false, 0f, 1f, 1f);
						}
						if((this.m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) || 
							(RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType))){
							// Eggs and color-specific blockers get sorting order 19, above the 12
							// or 14 that ingredient animations in this method use.
							changeSortingOrder(19);
						}
						this.m_blockerSpinModel.playAnimationNoRandom (ingAnimationName, loop, delegate(bool obj) {
							// Strength drops by one for each finished chop: strength 2 becomes 1
							// and the blocker stays, while strength 1 becomes 0 and the blocker is
							// removed.
							m_blocker_strength--;
							if (this.m_blocker_strength <= 0) {
								RYGamePlayer.SharedInstance ().brokeBlockers (this.m_cellBlockerType);
								if ((this.m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker) || 
									(this.m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker) || 
									(this.m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker)
									|| (this.m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker)
									|| (this.m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker)
									|| (this.m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker)) {
									this.cupcakeCollectionAnimation ();
								}
								else if (this.m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
									this.chickEggCollectionAnimation ();
								}
								else if((this.m_cellBlockerType == IngredientBlockers.eBread)
									|| (this.m_cellBlockerType == IngredientBlockers.ePopCorn)){
									this.genericCollectionAnimation ();
								}
								// Clears only the blocker, keeping m_cellIndex and m_booster; this
								// comes after brokeBlockers and the collection animation, which
								// still read the old blocker type.
								this.changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
								updateCellDisplay(true);
							} else {
								// in some cases, blocker still need to be displayed, if eater attacks
								if ((this.m_cellBlockerType == IngredientBlockers.eColorEater) || 
									(this.m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)) {
									// A surviving eater switches to a looping pain animation and
									// refreshes the display with false instead of true.
									var eatrAnim = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, 
										                  CellAnimations.ePain);
									m_blockerSpinModel.playAnimationNoRandom (eatrAnim, true);
									updateCellDisplay(false);	
								} else {
									updateCellDisplay (true);
								}
							}
							this.isAnimationCompleted = true;
							if (callback != null) {
								callback (true);
							}
						}, timeScale, setUpPose);
					} else {
						this.isAnimationCompleted = true;
						if (callback != null) {
							callback (true);
						}
					}
				}
			} else {
				if ((this.m_cellBlockerType == IngredientBlockers.eColorEater) || 
					(this.m_cellBlockerType == IngredientBlockers.eSelfSameColorEater)) {
					// Eater animations other than chop ignore timeScale and use a random speed
					// between 0.9 and 1.2.
					this.m_blockerSpinModel.playAnimationNoRandom (ingAnimationName, loop, callback, 
						UnityEngine.Random.Range (0.9f, 1.2f), setUpPose);		
				} else {
					this.m_blockerSpinModel.playAnimationNoRandom (ingAnimationName, loop, callback, 
						timeScale, setUpPose);
				}
			}
			// The ingredient under a blocker plays a looping animation, cast from 11 for star
			// cells and from 0 for all others.
			var mAnimationName = RYCellDisplayManager.SharedInstance ().getExplicityIngredientAnimationNames (this, 
				                     (CellAnimations)((m_cellIndex != IngredientsType.eStar) ? 0 : 11));
			this.m_cellSpinModel.playAnimationNoRandom (mAnimationName, true);
		} else if (this.CELL_TYPE == CellTypes.eGlaze) {
			var ingAnimationName = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, 
				                       anim);
			this.m_blockerSpinModel.playAnimationNoRandom (ingAnimationName, loop, callback, timeScale, 
				setUpPose);
			var mAnimationName = RYCellDisplayManager.SharedInstance ().getExplicityIngredientAnimationNames (this, 
				                     CellAnimations.eIdle);
			this.m_cellSpinModel.playAnimationNoRandom (mAnimationName, true);
		}
		else if (anim == CellAnimations.eBoosterAffectedCellBlast) {
			// Keeps the ingredient but drops both the blocker and the booster, with no animation.
			this.changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, null);
			updateCellDisplay(true);
		} 
		else {
			// Bounce is drawn at sorting order 14, every other ingredient animation at 12.
			changeSortingOrder ((anim != CellAnimations.eBounce) ? 12 : 14);
			var ingAnimationName = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, 
				                       anim);
			// A chopped star plays its pressed animation and launches a star collection effect
			// from the cell's position.
			if ((anim == CellAnimations.eChop) && (this.m_cellIndex == IngredientsType.eStar)) {
				ingAnimationName = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, 
					CellAnimations.ePressed);
				var mStarCollection = RYGameSceneManager.SharedInstance ().mGridManager.m_piecesMechanism.getAvailableStarCollection ();
				mStarCollection.StartAnimation (this.gameObject.transform.position, Vector3.zero, RewardTypes.eStars);
				this.m_cellSpinModel.playAnimationNoRandom (ingAnimationName, loop, delegate(bool obj) {
					// On completion the cell is emptied and callback runs before the star is
					// counted, collected by the grid manager, and the display refreshed.
					changeCellTypeTo (IngredientsType.eNone, IngredientBlockers.eNone);
					this.isAnimationCompleted = true;
					if (callback != null) {
						callback(true);
					}
					RYGamePlayer.SharedInstance ().collectedIngredients (IngredientsType.eStar);
					RYGameSceneManager.SharedInstance().mGridManager.collectCollectible (this);
					updateCellDisplay (true);
				}, timeScale, setUpPose);
			} else if (anim == CellAnimations.eBounce) {
				m_cellSpinModel.playAnimationNoRandom (ingAnimationName, loop, callback, timeScale, setUpPose);
			} else {
				this.m_cellSpinModel.playAnimationNoRandom (ingAnimationName, loop, callback, timeScale, setUpPose);
			}
		}
	}

	IEnumerator waitAndGrowPumpkin ()
	{
		// Waits one second, then uses playCellAnimation rather than this method's variant and
		// raises sorting order to 19 after the animation starts.
		yield return new WaitForSeconds (1f);
		playCellAnimation (CellAnimations.ePain, false, 1f, null, true);
		changeSortingOrder (19);
	}

	public bool isPlantGrownUp {
		get {
			bool retValue = false;
			// Non-plant cells report false whatever their plant data holds.
			if (CELL_TYPE == CellTypes.ePlant) {
				retValue = this.m_plantData.m_grownUp;
			}
			return retValue;
		}
	}

	public bool IS_AVAILABLE_TO_THROW_SEED {
		get {
			return this.mIsAvailableToThrowSeed;
		}
		set {
			this.mIsAvailableToThrowSeed = value;
		}
	}

	/// <summary>
	/// On a successful throw, callback gets true and the blocker type captured before the
	/// animation; when the cell is not a plant or not grown up, it gets false and the current type.
	/// </summary>
	public void throwSeeds (Action<bool, IngredientBlockers> callback)
	{
		if (CELL_TYPE == CellTypes.ePlant) {
			if (this.m_plantData.m_grownUp) {
				// Clearing the flag first makes a second call report false while this throw's
				// animation is still running.
				this.m_plantData.m_grownUp = false;
				var mGridManager = RYGameSceneManager.SharedInstance ().mGridManager;
				var totalSpawnCellToFind = this.m_plantData.m_totalTomatoToSpawn;
				var prevSpawnPointList = new List<RYCell> ();
				var plantIngType = this.m_plantData.m_ingredientType;
				if ((this.m_cellBlockerType == IngredientBlockers.eBreadToaster) || 
					(this.m_cellBlockerType == IngredientBlockers.ePopCornMachine)) {
					// Toasters and popcorn machines find spawn points by blocker type, so they
					// pass no plant ingredient type.
					plantIngType = IngredientsType.eNone;
				}
				// Looks for up to m_totalTomatoToSpawn cells; null results are skipped, so the
				// list can come out shorter. Each cell found is marked unavailable and passed on
				// to later cellToThrowSeed calls.
				for (int i = 0; i < totalSpawnCellToFind; i++) {
					RYCell spawnCell = null;
					if (this.m_cellBlockerType == IngredientBlockers.eBreadToaster) {
						spawnCell = mGridManager.GetNextSpawnPointCell (IngredientBlockers.eBread);
					}
					else if (this.m_cellBlockerType == IngredientBlockers.ePopCornMachine) {
						spawnCell = mGridManager.GetNextSpawnPointCell (IngredientBlockers.ePopCorn);
					}		
					else {
						spawnCell = mGridManager.cellToThrowSeed (plantIngType, prevSpawnPointList);	
					}
					if (spawnCell != null) {
						spawnCell.IS_AVAILABLE_TO_THROW_SEED = false;
						prevSpawnPointList.Add (spawnCell);
					}
				}
				// Seeds go out in a coroutine over the collected cells while the chop animation
				// plays.
				StartCoroutine (throwSeeds (prevSpawnPointList));
				var mtempBlockerType = m_cellBlockerType;
				var ingAnimationName = RYCellDisplayManager.SharedInstance ().getIngridientAnimationNames (this, 
					CellAnimations.eChop);

				m_blockerSpinModel.playAnimationNoRandom(ingAnimationName, false, delegate (bool obj) {
					m_blocker_strength--;
					if (this.m_blocker_strength <= 0) {
						RYGamePlayer.SharedInstance().brokeBlockers(this.m_cellBlockerType);
						// The plant stays when strength runs out; strength reloads from
						// m_totalStrength, so with a total of 3 every third throw reports
						// brokeBlockers.
						this.m_blocker_strength = this.m_plantData.m_totalStrength;
						updateCellDisplay(true);
						this.isAnimationCompleted = true;
					} else {
						updateCellDisplay(true);
						this.isAnimationCompleted = true;
					}
					if (callback != null) {
						callback(true, mtempBlockerType);
					}
				});
			} else {
				if (callback != null) {
					callback (false, this.m_cellBlockerType);
				}
			}
		} 
		else {
			if (callback != null) {
				callback (false, this.m_cellBlockerType);
			}
		}
	}

	/// <summary>
	/// True only for the bottom cell of a large blocker whose m_LargeBlocker targets the given
	/// ingredient.
	/// </summary>
	bool isLargeBlockerValidForDestruction(IngredientsType ingT) {
		bool retValue = false;
		if (this.CELL_TYPE == CellTypes.eLargeBlockerBottom) {
			retValue = this.m_LargeBlocker.IsTargettedIngredient (ingT);
		}
		return retValue;
	}
}
