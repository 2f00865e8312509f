/*
 * Plays and finishes the animations of one board cell, which has two animated models: the
 * ingredient model and a blocker model drawn over it. playCellAnimation looks up the clip name in
 * RYCellDisplayManager, then branches first on whether the blocker is breakable and then on
 * CELL_TYPE. For a chop it clears isAnimationCompleted, plays the blocker's chop clip, and in that
 * clip's completion handler lowers m_blocker_strength, reports broken blockers to RYGamePlayer,
 * converts the cell, and then calls the caller's callback with true. m_blockerDestroyedInThisTurn
 * is set when a chop starts, so later chops that see it set only complete without touching
 * strength. The pressed, normal and disabled state methods feed back into playCellAnimation or the
 * models, and changeSortingOrder keeps the blocker and counter text layered against the cell.
 */
using Almevia;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using DG.Tweening;

public partial class RYCell : MonoBehaviour, IRYCell
{
	/// <summary>
	/// Central animation entry point. loop, timeScale and setUpPose are passed through to the model
	/// that plays the clip. callback receives true once any state change tied to the animation is
	/// done. In the chop branches that happens after the chop clip completes, not when this method
	/// returns. Some branches override timeScale with fixed values.
	/// </summary>
	public void playCellAnimation (CellAnimations anim, bool loop = true, float timeScale = 1, System.Action<bool> callback = null, bool setUpPose = true) {
		CellTypes type = CELL_TYPE;
		RYGridManager gridM = RYGameSceneManager.SharedInstance().mGridManager; 

		// A cell with a booster that is pressed or chopped goes to order 14, above the order 12
		// that normal cells use elsewhere in this file.
		if (anim == CellAnimations.ePressed || anim == CellAnimations.ePressedLoop || anim == CellAnimations.eChop || anim == CellAnimations.eChopLoop) {
			if (m_booster != null && m_booster.m_boosterIndex != 0) {
				changeSortingOrder(14);
			}
		}

		// Breakable blockers are animated through the blocker model in the block below. Every
		// other cell falls through to the CELL_TYPE chain further down.
		bool isBreakableBlocker = RYGamePlayer.SharedInstance ().IsBreakableBlocker (m_cellBlockerType);

		if (isBreakableBlocker) {
			string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
			if (anim == CellAnimations.eChop) {
				// Marks a chop as in progress. Every path below sets this back to true, either
				// right away or inside the completion handler.
				isAnimationCompleted = false;
				if (m_cellBlockerType == IngredientBlockers.eFungus) {
					RYGameSceneManager.SharedInstance().mGridManager.setFungusSpawning(false);
				}
				// The flag is only set here, never cleared in this file. While it is set, further
				// chops skip the animation and the strength change and only complete.
				if (!m_blockerDestroyedInThisTurn) {
					// Strength is left at 1 and no clip or sound plays, but the callback still
					// fires so the caller's sequence carries on.
					if (m_blocker_strength == 1 && m_cellBlockerType == IngredientBlockers.eMussels) {
						// Needs more taps, so it is not sent for collection.
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					} else {
						m_blockerDestroyedInThisTurn = true;
						// Picks pieces and sound by blocker group. Eaters get only a sound, and
						// eNone gets neither.
						if (m_cellBlockerType == IngredientBlockers.eOilSpill || m_cellBlockerType == IngredientBlockers.eFungus || m_cellBlockerType == IngredientBlockers.eCharcoal) { 
							animateBlockerPieces();
							RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_removal_01);
						} else if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater) {
							RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_mouse_hit);
						} else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
							animateBlockerPieces();
							RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_egg_blocker_breakage);
						} else if (m_cellBlockerType != IngredientBlockers.eNone) {
							animateBlockerPieces();
							RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
                        }
						// Show chicken egg above the chicken head
						if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg || RYGamePlayer.SharedInstance().IsColorSpecificBlocker(m_cellBlockerType)) {
							// Order 19 puts the cell at 19, and in the non-eater branch of
							// changeSortingOrder the blocker at 20 and the counter text at 21.
							changeSortingOrder(19);
                        }
						// Strength only drops once the chop clip completes. Example: at strength 3
						// a chop leaves 2 and refreshes the display. At strength 1 it reaches 0,
						// which reports the break, plays any matching collection effect, and
						// resets the cell to no blocker.
						m_blockerSpinModel.playAnimationNoRandom(animName, loop, (_tempVal) => {
							m_blocker_strength--;
							if (m_blocker_strength <= 0) {
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								// All six counter-blocker variants share the cupcake collection
								// effect.
								if (m_cellBlockerType == IngredientBlockers.eMovingCounterBlocker ||
									m_cellBlockerType == IngredientBlockers.eStagnantCounterBlocker ||
									m_cellBlockerType == IngredientBlockers.eNormalCounterBlocker ||
									m_cellBlockerType == IngredientBlockers.eColorStagnantCounterBlocker ||
									m_cellBlockerType == IngredientBlockers.eColorNormalCounterBlocker ||
									m_cellBlockerType == IngredientBlockers.eColorMovingCounterBlocker){
									cupcakeCollectionAnimation();	
								} else if (m_cellBlockerType == IngredientBlockers.eStationaryChickenEgg) {
									chickEggCollectionAnimation();
								} else if (m_cellBlockerType == IngredientBlockers.eBread || m_cellBlockerType == IngredientBlockers.ePopCorn) {
									genericCollectionAnimation();
								}
								// Keeps the current ingredient and booster but removes the blocker
								// and sets strength to 0.
								changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
								updateCellDisplay();
							} else {
								// An eater that survives a hit switches to its pain clip, looping,
								// before the display is refreshed.
								if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater) {
									string painAnimName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePain);
									m_blockerSpinModel.playAnimation(painAnimName, true);
									updateCellDisplay(false);
								} else {
									updateCellDisplay();
								}
							}
							isAnimationCompleted = true;
							if (callback != null) {
								callback(true);
							}
						}, timeScale, setUpPose);
					}
				} else {
					// A second chop in the same turn completes immediately with no strength loss.
					isAnimationCompleted = true;
					if (callback != null) {
						callback(true);
					}
				}
			} else {
				// Blockers keep animation playing after their state change along with the board. because of that type changes
				// for cells happen after their current run animation is over. Example: for color blocker it will keep lifting whener a 
				// ingredient of the color blocker is removed. So added a case where blockers will before they change state again. 
				if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater) {
					// Each call picks a speed between 0.9 and 1.2, so several eaters on the board
					// do not animate in step.
					m_blockerSpinModel.playAnimation(animName, loop, callback, UnityEngine.Random.Range(0.9f, 1.2f), setUpPose);
				} else {
					m_blockerSpinModel.playAnimation(animName, loop, callback, timeScale, setUpPose);
				}
			}

			// The ingredient under the blocker goes back to its idle clip, or its moving clip for
			// a star. This happens as soon as the blocker clip starts, not when it ends.
			string defIdleAnim = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, (m_cellIndex == IngredientsType.eStar ? CellAnimations.eMoving : CellAnimations.eIdle));
			m_cellSpinModel.playAnimation(defIdleAnim, true);
		} else {
			// It is inactive blocker. by default.
			if (type == CellTypes.eGlaze) {
				string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
				m_blockerSpinModel.playAnimation(animName, loop, callback, timeScale, setUpPose);
				string defIdleAnim = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, CellAnimations.eIdle);
				m_cellSpinModel.playAnimation(defIdleAnim, true);
			} else if (type == CellTypes.eCrabCrate) {
				string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
				// Crab crate chops follow the common pattern. They raise the order to 19, throw
				// pieces with the removal sound, and clear the blocker when strength reaches 0.
				if (anim == CellAnimations.eChop) {
					changeSortingOrder(19);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
						m_blockerDestroyedInThisTurn = true;
						animateBlockerPieces();
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
						m_blockerSpinModel.playAnimationNoRandom(animName, loop,(_tempVal)=>{
							m_blocker_strength--;
							if(m_blocker_strength <=0){
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
								updateCellDisplay();
							}else{
								updateCellDisplay();
							}
							isAnimationCompleted = true;
							if (callback != null) {
								callback(true);
							}
						}, timeScale, setUpPose);
					} else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
				} else {
					m_blockerSpinModel.playAnimation(animName, loop, callback, timeScale, setUpPose);
				}

				string defIdleAnim = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, (m_cellIndex == IngredientsType.eStar ? CellAnimations.eMoving : CellAnimations.eIdle));
				m_cellSpinModel.playAnimation(defIdleAnim, true);
			} else if (type == CellTypes.eCrate) {
				string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
				// Crates behave like crab crates, apart from the order of the first two
				// statements.
				if (anim == CellAnimations.eChop) {
					isAnimationCompleted = false;
					changeSortingOrder(19);
					if (!m_blockerDestroyedInThisTurn) {
						m_blockerDestroyedInThisTurn = true;
						animateBlockerPieces();
						RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
						m_blockerSpinModel.playAnimationNoRandom(animName, loop, (_tempVal)=>{
							m_blocker_strength--;
							if(m_blocker_strength <=0){
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
								updateCellDisplay();
							}else{
								updateCellDisplay();
							}
							isAnimationCompleted = true;
							if (callback != null) {
								callback(true);
							}
						}, timeScale, setUpPose);	
					} else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
				} else {
					m_blockerSpinModel.playAnimation(animName, loop, callback, timeScale, setUpPose);
				}

				string defIdleAnim = RYCellDisplayManager.SharedInstance().getExplicityIngredientAnimationNames(this, (m_cellIndex == IngredientsType.eStar ? CellAnimations.eMoving : CellAnimations.eIdle));
				m_cellSpinModel.playAnimation(defIdleAnim, true);
			} else if (type == CellTypes.eBasket) {
				// Baskets only pass the clip through. Chops are not counted here.
				string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
				m_blockerSpinModel.playAnimation(animName, loop, callback, timeScale, setUpPose);
			} else if (type == CellTypes.eChocolateMonster) {
				// On a break the ingredient and blocker fields are cleared directly rather than
				// through changeCellTypeTo, so strength is not reset here.
				if (anim == CellAnimations.eChop) {
					changeSortingOrder(19);
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
						m_blockerDestroyedInThisTurn = true;
						m_blockerSpinModel.playAnimationNoRandom(animName, loop,(_tempVal)=>{
							m_blocker_strength--;
							if(m_blocker_strength <=0){
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								m_cellIndex=IngredientsType.eNone;
								m_cellBlockerType=IngredientBlockers.eNone;
								updateCellDisplay();
								isAnimationCompleted = true;
							}else{
								updateCellDisplay();
								isAnimationCompleted = true;
							}
							if (callback != null) {
								callback(true);
							}
						}, timeScale, setUpPose);
					} else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
					// Re-applies 19 after the chop has started, whichever branch ran.
					changeSortingOrder(19);
				} else {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					m_blockerSpinModel.playAnimation(animName, loop, callback, 1, true);
					// Outside the chop branch, the order is raised unless the current tutorial has
					// ID 378.
					if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL == null || RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 378)
						changeSortingOrder(19);
				}
			} else if (type == CellTypes.ePlant) {
				if (anim == CellAnimations.eChop) {
					changeSortingOrder(19);
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
						m_blockerDestroyedInThisTurn = true;
						// Reaching strength 1 marks the plant grown up without playing the clip.
						// Example: from strength 3, two chops bring it to 1, and the third takes
						// this branch instead of decrementing.
						if (m_blocker_strength == 1) {
							// Blocker is broken according to previous turn animation and cell is now able to grow trees
							m_plantData.m_grownUp = true;
							isAnimationCompleted = true;
							if (callback != null) {
								callback(true);
							}
						} else {
							// Show blowing animation and check, if blocker broken the grow it.
							m_blockerSpinModel.playAnimationNoRandom(animName, loop, (_tempVal)=>{
								m_blocker_strength--;
								if(m_blocker_strength <=0){
									RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
									// If strength falls to 0 or below, it is refilled from
									// m_totalStrength, so the plant's blocker comes back whole.
									m_blocker_strength = m_plantData.m_totalStrength;
									updateCellDisplay();
									isAnimationCompleted = true;
								}else{
									updateCellDisplay();
									isAnimationCompleted = true;
								}
								if (callback != null) {
									callback(true);
								}
							}, timeScale, setUpPose);
						}
					} else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
					changeSortingOrder(19);
				} else {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                    m_blockerSpinModel.playAnimationNoRandom(animName, loop, callback, 1, true);
					changeSortingOrder(19);
				}
			} else if (type == CellTypes.ePumkin) {
				if (anim == CellAnimations.eChop) {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
                        m_blockerDestroyedInThisTurn = true;
                        // Whether or not the pumpkin breaks, the completion handler ends by
                        // looping the leaves clip and starting waitAndGrowPumpkin.
                        m_blockerSpinModel.playAnimationNoRandom(animName, loop,(_tempVal)=>{
							m_blocker_strength--;
							if(m_blocker_strength <=0){
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								animateBlockerPieces();
								// A pooled pumpkin effect starts at this cell, sized to the cell's
								// scale. Strength is then set back to 1 rather than cleared.
								RYPumpkinCollection pu = gridM.m_piecesMechanism.getAvailablePumpkin ();
								pu.transform.position = this.gameObject.transform.position;
								pu.startAnimation(this.gameObject.transform.position, m_cellBlockerType);
								pu.gameObject.transform.localScale = this.gameObject.transform.localScale;
								m_blocker_strength = 1;
								updateCellDisplay();
								isAnimationCompleted = true;
							}else{
								updateCellDisplay();
								isAnimationCompleted = true;
							}
							if (callback != null) {
								callback(true);
							}
							m_blockerSpinModel.playAnimationNoRandom("pumpkin_leaves", true);

							//Coroutine to let grow pumpkin animation to play completely
							StartCoroutine( waitAndGrowPumpkin());
						}, timeScale, setUpPose);
                    } else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
				} else {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                    m_blockerSpinModel.playAnimationNoRandom(animName, loop, callback, 1, true);
				}
				changeSortingOrder(19);
			} else if (type == CellTypes.eCrab) {
				if (anim == CellAnimations.eChop) {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
                        changeSortingOrder(19);
						m_blockerDestroyedInThisTurn = true;
						m_blockerSpinModel.playAnimationNoRandom(animName, loop,(_tempVal)=>{
							m_blocker_strength--;
							if(m_blocker_strength <=0){
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								// The generic collection effect gets eCrabCrate and the current
								// ingredient before both fields are cleared, so it must be started
								// first.
								RYGenericGoalCollection pu = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableGenericCollection();
								pu.transform.position = this.gameObject.transform.position;
								pu.startAnimation(this.gameObject.transform.position, IngredientBlockers.eCrabCrate, m_cellIndex);
								m_cellIndex = IngredientsType.eNone;
								m_cellBlockerType = IngredientBlockers.eNone;
							}
							// The display is refreshed on both outcomes.
							updateCellDisplay();
							isAnimationCompleted = true;
							if (callback != null) {
								callback(true);
							}
						}, timeScale, setUpPose);
                    } else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
				} else {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					m_blockerSpinModel.playAnimationNoRandom(animName, loop, callback, 1, true);
				}
			} else if (type == CellTypes.eJar) {
				if (anim == CellAnimations.eChop) {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
						m_blockerDestroyedInThisTurn = true;
						// When the jar breaks, its blocker is cleared and the grid manager then
						// places a blueberry jam collectible on this cell.
						m_blockerSpinModel.playAnimationNoRandom(animName, loop,(_tempVal)=>{
							m_blocker_strength--;
							if(m_blocker_strength <=0){
								animateBlockerPieces();
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0, m_booster);
								RYGameSceneManager.SharedInstance().mGridManager.setCollectibleForCell(this, Collectibles.eBlueberryJam);
								updateCellDisplay();
								isAnimationCompleted = true;
							}else{
								updateCellDisplay();
								isAnimationCompleted = true;
							}
							if (callback != null) {
								callback(true);
							}
						}, timeScale, setUpPose);
					} else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
				} else {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
                    m_blockerSpinModel.playAnimationNoRandom(animName, loop, callback, 1, true);
				}
				changeSortingOrder(19);
			} else if (type == CellTypes.eLargeBlockerBottom && (m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.ePizza || m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eRainbowCake || m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eEssenceBottle)) {
				isAnimationCompleted = false;
				if (anim == CellAnimations.eChop)
                    m_LargeBlocker.playCellAnimation(anim, loop, timeScale,m_cellIndex, (_tempVal) => {
                        isAnimationCompleted = true;
                        if (callback != null) {
                            callback(true);
                        }
                    }, setUpPose);
                else
                    isAnimationCompleted = true;
            } else if(type == CellTypes.eJumpingMonster){
				// Chops follow the same steps as the chocolate monster branch: order 19, fields
				// cleared directly on a break.
				if (anim == CellAnimations.eChop) {
					changeSortingOrder(19);
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
						m_blockerDestroyedInThisTurn = true;
						m_blockerSpinModel.playAnimationNoRandom(animName, loop,(_tempVal)=>{
							m_blocker_strength--;
							if(m_blocker_strength <=0){
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								m_cellIndex=IngredientsType.eNone;
								m_cellBlockerType=IngredientBlockers.eNone;
								updateCellDisplay();
								isAnimationCompleted = true;
							}else{
								updateCellDisplay();
								isAnimationCompleted = true;
							}
							if (callback != null) {
								callback(true);
							}
						}, timeScale, setUpPose);
					} else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
					changeSortingOrder(19);
				} else {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					m_blockerSpinModel.playAnimation(animName, loop, callback, 1, true);
				}
			} else if (type == CellTypes.eJelly) {
				// Jelly plays its chop at a fixed time scale of 10, whatever timeScale was passed.
				if (anim == CellAnimations.eChop) {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					isAnimationCompleted = false;
					if (!m_blockerDestroyedInThisTurn) {
						m_blockerDestroyedInThisTurn = true;
						animateBlockerPieces();
						m_blockerSpinModel.playAnimationNoRandom(animName, loop,(_tempVal)=>{
							m_blocker_strength--;
							// The removal sound only starts if it is not already playing, so
							// jellies breaking together do not stack the same clip.
							if(!RYSoundManager.SharedInstance().IsSFXPlaying(AudioClips.sx_blocker_removal_01))
								RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_blocker_removal_01);
							if(m_blocker_strength <=0) {
								// A pooled wobbly jelly effect carries the ingredient away. The
								// cell is then emptied of both ingredient and blocker, keeping
								// only its booster.
								RYWobblyJellyCollection cs = gridM.m_piecesMechanism.getAvailableWobblyJellyCollection();
								cs.transform.position = this.gameObject.transform.position;
								cs.startAnimation(this.gameObject.transform.position, m_cellIndex);
								cs.gameObject.transform.localScale = this.gameObject.transform.localScale;
								RYGamePlayer.SharedInstance().brokeBlockers(m_cellBlockerType);
								changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, m_booster);
								updateCellDisplay();
								isAnimationCompleted = true;
							} else {
								updateCellDisplay();
								isAnimationCompleted = true;
							}
							if (callback != null) {
								callback(true);
							}
						}, 10, setUpPose);
					} else {
						isAnimationCompleted = true;
						if (callback != null) {
							callback(true);
						}
					}
				} else {
					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					m_blockerSpinModel.playAnimation(animName, loop, callback, 1, true);
				}
				changeSortingOrder(19);
			} else {
				// A booster blast clears only the blocker. This three-argument call does not pass
				// m_booster.
				if (anim == CellAnimations.eBoosterAffectedCellBlast) {
					changeCellTypeTo(m_cellIndex, IngredientBlockers.eNone, 0);
					updateCellDisplay();
				} else {
					if (anim == CellAnimations.eBounce) {
						// Do nothing.
					} else {
						// Pressed or chopped cells with a booster go to 14. Otherwise the order is
						// set to 12 only while a tutorial with an ID other than 388 is active, and
						// left alone when there is none.
						if ((anim == CellAnimations.ePressed || anim == CellAnimations.ePressedLoop || anim == CellAnimations.eChop || anim == CellAnimations.eChopLoop) && m_booster != null && m_booster.m_boosterIndex != 0) {
							changeSortingOrder(14);
						} else {
							if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 388)
								changeSortingOrder(12);
                        }
					}

					string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, anim);
					// A chopped star plays its pressed clip, not a chop clip, starts a pooled star
					// collection effect, and empties the cell before the clip runs.
					if (anim == CellAnimations.eChop && m_cellIndex == IngredientsType.eStar) {
						
						// Play star collection fx if star collects this turn.
						// If star collects and game is lost then , star ingredient object needs to be destroyed. It is taken care when game is lost.
						animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePressed);
						RYStarCollection sc = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableStarCollection();
						sc.StartAnimation(this.gameObject.transform.position, UnityEngine.Vector3.zero, RewardTypes.eStars);

						changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0);
						m_cellSpinModel.playAnimation(animName, loop, (bool val) => {
							// IngredientType is added for updating display, but updating display could be
							// improved as this call does not contain star related details.
							changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0);
							isAnimationCompleted = true;
							if (callback != null) {
								callback(true);
							}
							RYGamePlayer.SharedInstance().collectedIngredients(IngredientsType.eStar);
							RYGameSceneManager.SharedInstance().mGridManager.collectCollectible(this);
							updateCellDisplay();
						}, timeScale, setUpPose);
					} else if (anim == CellAnimations.eBounce) {
						// Bounce is the only clip here played through playAnimationNoRandom.
						m_cellSpinModel.playAnimationNoRandom(animName, loop, callback, timeScale, setUpPose);
					} else {
						m_cellSpinModel.playAnimation(animName, loop, callback, timeScale, setUpPose);
					}
				}
			}
		}
	}

	/// <summary>
	/// Coroutine that, after 0.4 seconds, launches one pooled seed from this cell to each target.
	/// Toasters send bread, popcorn machines send popcorn, and anything else sends the plant's
	/// ingredient. One second later it converts the targets. With an empty list it only waits.
	/// </summary>
	IEnumerator throwSeeds(List<RYCell> cells) {
		yield return new WaitForSeconds(0.4f);

		for (int i = 0; i < cells.Count; i++) {
			RYIngredientSeed r = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableIngredientSeed();
			r.transform.position = this.gameObject.transform.position;
			if (m_cellBlockerType == IngredientBlockers.eBreadToaster) {
				r.startAnimation(IngredientBlockers.eBread, this.gameObject.transform.position, cells [i].transform.position, 1, cells [i], (val) => {
				});
			} else if (m_cellBlockerType == IngredientBlockers.ePopCornMachine) {
				r.startAnimation(IngredientBlockers.ePopCorn, this.gameObject.transform.position, cells [i].transform.position, 1, cells [i], (val) => {
				});
			} else {
				r.startAnimation(m_plantData.m_ingredientType, this.gameObject.transform.position, cells [i].transform.position, 1, cells [i], (val) => {
				});
			}

		}
		yield return new WaitForSeconds(1.0f);
		// Every target is marked available to receive seeds again and redrawn. Only toaster,
		// popcorn machine and plant blockers change the target's type: bread or popcorn blockers
		// at strength 1, or the plant's ingredient with no blocker.
		for (int i = 0; i < cells.Count; i++) {
			cells [i].IS_AVAILABLE_TO_THROW_SEED = true;
			if (m_cellBlockerType == IngredientBlockers.eBreadToaster) {
				cells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eBread, 1);
			} else if (m_cellBlockerType == IngredientBlockers.ePopCornMachine) {
				cells[i].changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.ePopCorn, 1);
			} else if (m_cellBlockerType == IngredientBlockers.ePlant) {
				cells[i].changeCellTypeTo(m_plantData.m_ingredientType, IngredientBlockers.eNone, 0, 0, 0);
			}
			cells [i].updateCellDisplay ();
		}
	}

	#region IRYCell implementation
    /// <summary>
    /// Sets the cell's order and places the other layers relative to it. Example: at 12 a normal
    /// cell gets its blocker at 13 and counter text at 14, while an eater gets its blocker at 11
    /// and its text at 12, so the eater draws under the ingredient.
    /// </summary>
    public void changeSortingOrder(int order) {
        m_cellRender.sortingOrder = order;
		if (m_cellBlockerType == IngredientBlockers.eColorEater || m_cellBlockerType == IngredientBlockers.eSelfSameColorEater) {
			m_blockerRender.sortingOrder = order - 1;
			m_CounterBlockerCountText.sortingOrder = order;
			// GetChild throws when the counter text has no child, and GetComponent may find no
			// sub-mesh. Any exception is swallowed, so the orders set above still apply.
			try {
				var child = m_CounterBlockerCountText.transform.GetChild(0);
				if (child != null) { child.GetComponent<TMP_SubMesh>().renderer.sortingOrder = order; }
			} catch (System.Exception) {}
		} else {
			m_blockerRender.sortingOrder = (order + 1);
			m_CounterBlockerCountText.sortingOrder = (order + 2);
			try {
				var child = m_CounterBlockerCountText.transform.GetChild(0);
				if (child != null) { child.GetComponent<TMP_SubMesh>().renderer.sortingOrder = (order + 2); }
			} catch (System.Exception) {}
		}
    }

	/// <summary>
	/// Raises the cell to 13 and loops the pressed-loop clip. The pose is reset only when the cell
	/// carries a booster.
	/// </summary>
	public void enteredPressedState() {
		changeSortingOrder(13);
		string animName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePressed);
		string loopAnimName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePressedLoop);
		bool setUpPose = (CELL_BOOSTER != 0);
		m_cellSpinModel.playAnimation(loopAnimName, true, null, 1, setUpPose);
		// A glaze that still has strength also loops its pressed clip, without a pose reset.
		if (CELL_TYPE == CellTypes.eGlaze && m_blocker_strength>0) {
			string animName2 = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.ePressed);
			m_blockerSpinModel.playAnimation(animName2, true, null, 1, false);
		}
	}

	/// <summary>
	/// A DOTween tween from from to to over inTime seconds, calling changeAlpha with each value.
	/// </summary>
	public void animateAlpha(float from, float to, float inTime) {
		DOTween.To ((alpha)=>changeAlpha(alpha), from, to, inTime);
	}

	/// <summary>
	/// Only the ingredient model's alpha changes. The blocker model is not faded.
	/// </summary>
	void changeAlpha(float alpha) {
		var spineColor = m_cellSpinModel.SPINE_COLOR;
		spineColor.a = alpha;
		m_cellSpinModel.ChangeColor (spineColor);
	}

	/// <summary>
	/// Restores order 12 only while a tutorial with an ID other than 388 is active.
	/// </summary>
	public void enteredNormalState() {
		if (RYTutorialManager.SharedInstance ().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID != 388)
			changeSortingOrder(12);

		string idleAnimName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, CellAnimations.eIdle);
		string currRunningAnimName = currentRunningAnimation(); 
		// The idle clip restarts only when something else is playing, so an idle loop already
		// running is not reset.
		if (currRunningAnimName != idleAnimName) {
			playCellAnimation(CellAnimations.eIdle, true, 1, null, true);
		}
	}

	/// <summary>
	/// Reads from the blocker model whenever a blocker is present, since the idle comparison above
	/// has to look at the model that plays it.
	/// </summary>
	string currentRunningAnimation() {
		if (CELL_BLOCKER == IngredientBlockers.eNone) {
			return m_cellSpinModel.getCurrentAnimationName ();
		} else {
			return m_blockerSpinModel.getCurrentAnimationName ();
		}
	}

	public void enteredDisabledState() {
		// Goes through playCellAnimation, so the disabled clip is routed through the same type
		// branches as any other clip.
		playCellAnimation(CellAnimations.eInActive, true, 1, null, true);
	}

	public void enableConnector(Positions p) {
	}

	public void disableConnector(Positions p) {
	}

	public void disableAllConnectors() {
	}
		
	#endregion

	/// <summary>
	/// Returns the cell to order 12 and kills tweens on its transform without jumping them to their
	/// end values.
	/// </summary>
	public void stopAnimations() {
		changeSortingOrder(12);
		transform.DOKill(false);
		Vector3 localScale = this.gameObject.transform.localScale;
		float scale = 1;
		// % scale to size
		localScale.x /= scale;
		localScale.y /= scale;
		localScale.z /= scale;
		this.gameObject.transform.localScale = localScale;
		// Clears any rotation that a killed tween left on the cell.
		this.gameObject.transform.localRotation = Quaternion.identity;
	}
}
