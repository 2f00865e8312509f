/*
 * Plays the end of a matched cell's life. The coroutine takes a pooled flying piece and picks its
 * target: a grocery bag, jam jar stack or jam jar queue that collects this ingredient, the current
 * chef, or the current recipe. It then calls the grid manager's nextCellToChop so the match chain
 * moves on. After that it clears the cell, waits for m_allAffectedCellsDestroyed to become true,
 * and sets isAnimationCompleted. Two helpers support boosters: one launches a particle effect for
 * a booster bit mask and activates the chef booster, the other decides whether a cell under a
 * large blocker may be destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using Spine.Unity;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// The rainbow and glaze paths call nextCellToChop(m_matchIndex) without a piece. Both piece
    /// paths call it only when the pool returns a piece, so a null piece means this coroutine never
    /// calls it.
    /// </summary>
    IEnumerator playPiece()
    {
        // i is never changed here, so each later i == 0 check passes.
        int i = 0;
        m_cellSpinModel.gameObject.SetActive(false);
        if (CELL_TYPE != CellTypes.eGlaze)
        {

            var currentChef = RYGameSceneManager.SharedInstance().mChefController.CURRENT_CHEF;
            var recipe = RYGameSceneManager.SharedInstance().mRecipeController.CURRENT_RECIPE;

            var controller = RYGameSceneManager.SharedInstance().mChefController;
            // The ?: operator binds more loosely than ||, so the whole OR expression is its
            // condition. A basket recipe, an inactive controller or a missing chef gives false. A
            // non-basket recipe with an active controller and a chef gives true. So does a missing
            // controller while a chef is set.
            bool isRecipeExist =
                (recipe != null && recipe.mRecipeType == RecipeType.eBasket) ||
                ((controller != null && controller.gameObject.activeSelf == false) || currentChef == null) ? false : true;

            // When the tutorial flag is set, the cut-piece path is taken even if a chef could take
            // the piece.
            bool shouldForceRecipe = RYGameSceneManager.SharedInstance().mGridManager.TutorialMatchWhenPointerUp ? true : false;
            // The matched cell and the match count are stored on the player before any piece
            // starts moving.
            RYGamePlayer.SharedInstance().MATCHED_CELL = this;

            RYGamePlayer.SharedInstance().MATCH_COUNT = RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count;

            // A rainbow ingredient launches no piece and moves the chop chain on at once.
            if (m_cellIndex == IngredientsType.eRainbow)
            {
                m_cellSpinModel.gameObject.SetActive(false);
                RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
            }
            else if (isRecipeExist == false || shouldForceRecipe)
            {
                // The piece comes from a shared pool. If it is null, this branch does nothing
                // further.
                RYIngredientCutPieces piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.
                getAvailableIngredientCutPieces(this);

                if (piece != null)
                {
                    bool isChefExists = currentChef != null ? true : false;

                    Vector3 pos = Vector3.zero;
                    var collectibleTypeGroceryBag = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetGroceryBagOfCollectibleType(m_cellIndex);
                    // The stack lookup returns its target through pos. Only the stack branch keeps
                    // that value; every other branch overwrites it.
                    var jamJarStack = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarStackOfCollectibleType(m_cellIndex, out pos);


                    var jamJarqueue = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarQueueCollectableTypes(m_cellIndex);

                    // Containers are checked in a fixed order: grocery bag, then stack, then
                    // queue. Only the first one found receives the piece and the
                    // UpdateCellBlockerDisplay(1) call.
                    if (collectibleTypeGroceryBag != null)
                    {
                        collectibleTypeGroceryBag.playCellAnimation(CellAnimations.eChop, false, 1f, this.m_cellIndex, null, true);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;

                        collectibleTypeGroceryBag.UpdateCellBlockerDisplay(1);

                        pos = collectibleTypeGroceryBag.gameObject.transform.position;
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        // The last argument is true for every container target and false for the
                        // chef or recipe target below.
                        piece.startAnimation(this.gameObject.transform.position, this, pos, true);
                    }
                    else if(jamJarStack != null)
                    {
                        jamJarStack.playCellAnimation(CellAnimations.eChop, false, 1f, this.m_cellIndex, null, false);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        jamJarStack.UpdateCellBlockerDisplay(1);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        piece.startAnimation(this.gameObject.transform.position, this, pos, true);
                        
                    }
                    else if(jamJarqueue != null)
                    {
                        pos = jamJarqueue.gameObject.transform.position;
                        jamJarqueue.playCellAnimation(CellAnimations.eChop, false, 1f, this.m_cellIndex, null, false);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        jamJarqueue.UpdateCellBlockerDisplay(1);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        piece.startAnimation(this.gameObject.transform.position, this, pos, true);
                    }
                    else if (shouldForceRecipe == false &&
                            isChefExists == true &&
                            (recipe == null || recipe.mRecipeType != RecipeType.eBasket) &&
                            controller != null && controller.gameObject.activeSelf == true)
                    {
                        pos = RYGameSceneManager.SharedInstance().mChefController.GetPositionOfCurrentChef().position;
                    }
                    else
                    {
                        // In this path the target falls back to the current recipe's position.
                        // This is also the case when the tutorial forces the recipe.
                        pos = RYGameSceneManager.SharedInstance().mRecipeController.GetPositionOfCurrentRecipe();
                    }

                    var piecPos = this.gameObject.transform.position;
                    // The z of the start position is zeroed on iPhone X, but only for the chef or
                    // recipe launch below. The container branches pass the raw transform position.
                    if (RYUtilities.IsDeviceIPhoneX())
                    {
                        piecPos.z = 0f;
                    }

                    // In the cut piece path this call runs only when no container branch has
                    // already started the piece.
                    if (collectibleTypeGroceryBag == null && jamJarStack == null && jamJarqueue == null)
                        piece.startAnimation(piecPos, this, pos, false);
                    // The delay is 0.1 s when MATCHED_CELLS.Count is three or fewer and 0.05 s
                    // otherwise. For example, a count of 3 gives 0.1 and a count of 5 gives 0.05.
                    // The empty catch keeps 0.05 if reading the list throws.
                    float waitTime = 0.05f;
                    try
                    {
                        if (RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count <= 3)
                        {
                            waitTime = 0.1f;
                        }
                    }
                    catch { }
                    // nextCellToChop runs only after this delay, so the next cell in the chain
                    // starts after this piece has launched.
                    yield return new WaitForSeconds(waitTime);

                    if (i == 0)
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
                    }
                }
            }
            else
            {
                // The whole-ingredient piece is used when a chef target exists and the tutorial
                // does not force the recipe.
                RYIngridientPiece piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.
                getAvailableIngridientPiece(this);

                if (piece != null)
                {
                    Vector3 pos = Vector3.zero;
                    var collectibleTypeGroceryBag = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetGroceryBagOfCollectibleType(m_cellIndex);
                    var jamJarStack = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarStackOfCollectibleType(m_cellIndex, out pos);
                    var jamjarQueue = RYGameSceneManager.SharedInstance().mGridManager.mLargeBlockerObjectManager.GetJamJarQueueCollectableTypes(m_cellIndex);

                    // The container order matches the cut-piece path. Here the display is updated
                    // before the chop animation plays.
                    if (collectibleTypeGroceryBag != null)
                    {
                        collectibleTypeGroceryBag.UpdateCellBlockerDisplay(1);
                        collectibleTypeGroceryBag.playCellAnimation(CellAnimations.eChop, false, 1f, this.m_cellIndex, null, true);
                   

                        pos = collectibleTypeGroceryBag.gameObject.transform.position;
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        piece.startAnimation(this.gameObject.transform.position, this, pos, true);
                    }
                    else if (jamJarStack != null)
                    {
                        jamJarStack.UpdateCellBlockerDisplay(1);
                        jamJarStack.playCellAnimation(CellAnimations.eChop, false, 1f, this.m_cellIndex, null, false);

                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        piece.startAnimation(this.gameObject.transform.position, this, pos, true);
                    }
                    else if (jamjarQueue != null)
                    {
                        jamjarQueue.UpdateCellBlockerDisplay(1);
                        pos = jamjarQueue.gameObject.transform.position;
                        jamjarQueue.playCellAnimation(CellAnimations.eChop, false, 1f, this.m_cellIndex, null, false);
                        RYGameSceneManager.SharedInstance().mGridManager.mIsBasketCollectionExists = true;
                        piece.startAnimation(this.gameObject.transform.position, this, pos, true);
                    }
                    else
                    {
                        // With no container, the two-argument overload is called, which passes no
                        // target position.
                        piece.startAnimation(this.gameObject.transform.position, this);
                    }

                    // Both branches set 0, so the delay is always zero.
                    float waitTime = 0f;
                    try
                    {
                        if (RYGameSceneManager.SharedInstance().mGridManager.MATCHED_CELLS.Count <= 3)
                        {
                            waitTime = 0f;
                        }
                    }
                    catch { }


                    // The coroutine yields here only when a container took the piece. Otherwise
                    // nextCellToChop runs without yielding.
                    if (collectibleTypeGroceryBag != null || jamJarStack != null || jamjarQueue != null)
                    {
                        yield return new WaitForSeconds(waitTime);
                    }
                    if (i == 0)
                    {
                        RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
                    }
                }

            }
        }
        else
        {
            // A glaze cell launches no piece and only moves the chop chain on.
            RYGameSceneManager.SharedInstance().mGridManager.nextCellToChop(m_matchIndex);
        }

        // The booster check is read before the cell is changed to eNone below. An m_boosterIndex
        // equal to eNone counts as no booster.
        bool isBoosterExist = m_booster != null && m_booster.m_boosterIndex != (int)IngredientBoosters.eNone ? true : false;

        // The cell is cleared to no ingredient and no blocker, and its display is refreshed,
        // before the coroutine waits on other cells.
        changeCellTypeTo(IngredientsType.eNone, IngredientBlockers.eNone, 0, null);
        updateCellDisplay(true);

        // The extra zero-second yield happens only for a cell with a booster while the
        // level-complete screen has not been shown.
        if (isBoosterExist && RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false)
        {
            yield return RYConstants.kZeroSecond;
        }

        // The coroutine waits as long as it takes for m_allAffectedCellsDestroyed to become true.
        // It can wait for any number of frames.
        yield return new WaitUntil(() =>
        {
            bool isTrue = true;
            return (m_allAffectedCellsDestroyed == isTrue);
        });

        // isAnimationCompleted is set only after every step above has finished.
        isAnimationCompleted = true;
    }

    /// <summary>
    /// booster is a bit mask, and 0 means no booster, so nothing happens.
    /// </summary>
    private void boosterBlastEffects(int booster)
    {
        if (booster != 0)
        {
            // Only the first matching bit gets a particle effect, checked as horizontal, then
            // vertical, then bomber. A mask with both the horizontal and vertical bits shows only
            // the horizontal effect.
            if ((booster & (int)(IngredientBoosters.eHorizontalBooster)) != 0)
            {
                var piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.
                getAvailableBoosterParticleEffect();
                if (piece != null)
                {
                    piece.startAnimation(this.gameObject.transform.position, IngredientBoosters.eHorizontalBooster, this.m_cellIndex);
                }
            }
            else if ((booster & (int)(IngredientBoosters.eVerticalBooster)) != 0)
            {
                var piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.
                getAvailableBoosterParticleEffect();
                if (piece != null)
                {
                    piece.startAnimation(this.gameObject.transform.position, IngredientBoosters.eVerticalBooster, this.m_cellIndex);
                }
            }
            else if ((booster & (int)(IngredientBoosters.eBomberBooster)) != 0)
            {
                var piece = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.
                getAvailableBoosterParticleEffect();

                // The bomb sound plays even when the pool has no particle effect available.
                RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_bomb);
                if (piece != null)
                {
                    piece.startAnimation(this.gameObject.transform.position, IngredientBoosters.eBomberBooster, this.m_cellIndex);
                }
            }
            // The chef booster is activated with the full mask for any non-zero value, even if
            // none of the three bits matched.
            RYGamePlayer.SharedInstance().activateChefBooster(booster);
        }
    }

    /// <summary>
    /// Returns whether a booster from this cell may destroy inCell. Only the bottom cell of a
    /// rainbow cake or essence bottle large blocker can be refused.
    /// </summary>
    private bool isCellValidForBoosterDestruction(RYCell inCell)
    {
        // CELL_BLOCKER is checked first, so m_LargeBlocker is read only for large-blocker bottom
        // cells.
        if (inCell.CELL_BLOCKER == IngredientBlockers.eLargeBlockerBottom &&
           (inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eRainbowCake ||
           inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eEssenceBottle))
        {
            // This cell's m_cellIndex, the booster's own ingredient, is passed to inCell's check.
            // The conditions after && repeat the if test and are already true here.
            return inCell.isLargeBlockerValidForDestruction(m_cellIndex)
           && inCell.CELL_BLOCKER == IngredientBlockers.eLargeBlockerBottom &&
           (inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eRainbowCake ||
           inCell.m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eEssenceBottle);
        }
        // Every other cell is always valid for booster destruction.
        return true;
    }
}
