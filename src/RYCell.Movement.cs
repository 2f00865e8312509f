/*
 * Moves and animates one grid cell and the pieces attached to it. It drops an oil spill or
 * charcoal onto the cell, tweens the cell along a path (split at portals), shifts the ingredient
 * aside for a color eater, reacts to a match in adjacent blockers, wakes jumping monsters, holds
 * booster data, and reports whether every linked animation has finished. DOTween OnComplete
 * callbacks chain the steps: moveOilSpill hands off to oilDropped, and both moveCellTo overloads
 * end in cellMoveComplete. The oilSpilled callback stored by dropOilSpill is invoked from
 * oilDropped. addToPath and addToPathId fill m_path and m_pathIds, which cellMoveComplete resets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Almevia;
using UnityEngine;

public partial class RYCell : MonoBehaviour, IRYCell
{
    /// <summary>
    /// In the oil-spill branch the blocker model flies in from a fixed point above the board, and
    /// the stored callback fires when it lands. In the charcoal branch a pooled charcoal piece
    /// flies in instead and the cell display is refreshed. The callback is stored in both branches,
    /// but only the oil path reaches oilDropped, which invokes it.
    /// </summary>
    public void dropOilSpill(Action<bool> callback)
    {
        oilSpilled = callback;

        if (m_cellBlockerType == IngredientBlockers.eOilSpill)
        {
            // World position (0, 3.5, 0) matches the first point of the path built in
            // moveOilSpill, so the flight starts exactly where the model is placed here.
            m_blockerSpinModel.transform.position = new Vector3(0, 3.5f, 0);
            // Starts small at 0.2; moveOilSpill grows it to full scale over 0.7 s while it falls.
            m_blockerSpinModel.transform.localScale = new Vector3(0.2f, 0.2f, 1);
            // Raised draw order while the spill is in flight; oilDropped lowers it to 12 once it
            // lands.
            changeSortingOrder(19);

            // Asks the display manager for this cell's blocker drop animation and loops it for the
            // whole fall.
            string l_AnimationName = RYCellDisplayManager.SharedInstance().getBlockerAnimationNames(this, Almevia.BlockerAnimations.eDrop);
            m_blockerSpinModel.playAnimation(l_AnimationName, true);

            moveOilSpill();
        }
        else
        {
            // Takes a reusable charcoal piece from the grid's piece pool rather than creating one.
            RYCharcoalPiece l_CharcoalObject = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableCharcoalPiece();
            Vector3 l_FromPosition = new Vector3(0, 3.5f);
            // Charcoal starts at a third of its size. It travels from (0, 3.5) to this cell's
            // world position over 1 s.
            l_CharcoalObject.transform.localScale = Vector3.one / 3;
            l_CharcoalObject.startAnimation(l_FromPosition, this.gameObject.transform.position, 1f, (l_Value) =>
            {

                // Runs only when the charcoal animation reports completion, so the cell shows its
                // new state after the piece arrives.
                this.updateCellDisplay(true);
            });


        }

    }

    /// <summary>
    /// Moves the blocker model from fromPos onto this cell with two 0.01 s scale tweens. The first
    /// shrinks it to zero, which hides the jump. It is then placed on the cell and grown back to
    /// (1, 1, 0). The ingredient is offset only after both tweens complete, so it never shifts
    /// while the model is still at fromPos.
    /// </summary>
    public void moveCellEater(Vector3 fromPos)
    {
        m_blockerSpinModel.transform.position = fromPos;
        m_blockerSpinModel.gameObject.transform.DOScale(new Vector3(0, 0, 0), 0.01f).SetEase(Ease.Linear).OnComplete(() =>
        {
            m_blockerSpinModel.gameObject.transform.position = this.gameObject.transform.position;
            m_blockerSpinModel.gameObject.transform.DOScale(new Vector3(1, 1, 0), 0.01f).SetEase(Ease.Linear).OnComplete(() =>
                  {
                      positionIngredientForColorEater();
                  });
        });
    }

    /// <summary>
    /// Undoes positionIngredientForColorEater by restoring the ingredient model's default local
    /// scale and origin.
    /// </summary>
    public void rePositionIngredientForColorEater()
    {
        m_cellSpinModel.transform.localScale = Vector3.one;
        m_cellSpinModel.transform.localPosition = Vector3.zero;
    }

    /// <summary>
    /// Shrinks the ingredient to 0.8 and nudges it right and down in local space, so it and the
    /// blocker model can share the cell.
    /// </summary>
    public void positionIngredientForColorEater()
    {
        m_cellSpinModel.transform.localScale = new Vector3(0.8f, 0.8f, 0.0f);
        m_cellSpinModel.transform.localPosition = new Vector3(0.3f, -0.316f, 0.0f);
    }
    /// <summary>
    /// Flies the oil-spill model along a three-point Catmull-Rom curve from (0, 3.5) to this cell.
    /// It plays the drop sound and hands off to oilDropped on completion.
    /// </summary>
    private void moveOilSpill()
    {

        Vector3[] m_oilSpillPath = new Vector3[3];
        m_oilSpillPath[0] = new Vector3(0, 3.5f);
        m_oilSpillPath[2] = this.gameObject.transform.position;
        // The control point sits at half the target x, raised to y = 4, which makes the flight arc
        // upward. Since -x/2 + x = x/2, a cell at x = 2 gives a control point of (1, 4, 0).
        m_oilSpillPath[1] = new Vector3(-m_oilSpillPath[2].x / 2f + m_oilSpillPath[2].x, 4.0f, 0.0f);

        // The scale tween runs for 0.7 s, so it finishes before the 0.8 s path tween and the model
        // is full size on landing.
        m_blockerSpinModel.gameObject.transform.DOScale(Vector3.one, 0.7f).SetEase(Ease.Linear);

        // SetEase is chained after OnComplete but still configures the same path tween. 10 is the
        // path resolution for the curve.
        m_blockerSpinModel.gameObject.transform.DOPath(m_oilSpillPath, 0.8f, PathType.CatmullRom, PathMode.Full3D, 10).OnComplete(oilDropped).SetEase(Ease.InQuad);
        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_oildrop_fungus_01);
    }


    /// <summary>
    /// Settles a landed oil spill. It snaps the model to the cell's local origin at unit scale and
    /// lowers the draw order back to 12. It then plays the spawn animation once and the idle
    /// animation in a loop.
    /// </summary>
    void oilDropped()
    {
        m_blockerSpinModel.gameObject.transform.localPosition = new Vector3(0, 0, 0);
        m_blockerSpinModel.gameObject.transform.localScale = new Vector3(1, 1, 1);
        changeSortingOrder(12);

        string l_DropAnimationName = RYCellDisplayManager.SharedInstance().getBlockerAnimationNames(this, Almevia.BlockerAnimations.eSpawn);
        string l_IdleAnimationName = RYCellDisplayManager.SharedInstance().getBlockerAnimationNames(this, Almevia.BlockerAnimations.eIdle);

        // The caller is told of success at landing, before the spawn animation plays, not after
        // it.
        if (oilSpilled != null)
        {
            oilSpilled(true);

        }

        // Idle is started from the spawn animation's completion callback, so it loops only after
        // spawn has played through once.
        m_blockerSpinModel.playAnimation(l_DropAnimationName, false, (v) =>
        {
            m_blockerSpinModel.playAnimation(l_IdleAnimationName, true);
        });

    }

    /// <summary>
    /// Tweens the whole cell through path without portal handling and calls cellMoveComplete at the
    /// end. path must hold at least one point, because its last element is read first. Duration is
    /// 0.01 s per point, so a 5-point path takes 0.05 s. A single point uses DOMove for 0.01 s
    /// instead of DOPath.
    /// </summary>
    public void moveCellTo(List<Vector3> path, float unitDistance)
    {
        float l_PathDistance = Vector3.Distance(path[path.Count - 1], this.gameObject.transform.position);

        float l_MovingSpeed = l_PathDistance / unitDistance;

        if (path.Count > 1)
        {
            this.transform.DOPath(path.ToArray(), path.Count * 0.01f).OnComplete(cellMoveComplete);
        }
        else
        {
            this.transform.DOMove(path[0], 0.01f).OnComplete(cellMoveComplete);
        }

        // Marked as moving after the tween starts. This is safe because the OnComplete callback
        // fires on a later tween update and clears the flag then.
        this.cellMoving = true;
        path = null;
    }

    /// <summary>
    /// Coroutine that cuts path into segments and moves through them one after another. A segment
    /// ends at each eEntry or eExit point, and that point is included; ePath points accumulate.
    /// portalCells must have an entry for every index of path. Points of any other portal type are
    /// skipped.
    /// </summary>
    IEnumerator moveCellPortal(List<Vector3> path, List<Almevia.CellPortalType> portalCells, float unitDistance)
    {
        List<List<Vector3>> newPath = new List<List<Vector3>>();
        List<List<Almevia.CellPortalType>> newPathPortals = new List<List<CellPortalType>>();

        int startIndex = -1;
        int EndIndex = 0;
        // Trace for types [Path, Path, Entry, Exit, Path]: the first pass collects p0..p2 and
        // stops at the entry, the second collects just p3 (the exit), and the third collects p4.
        // The loop then stops because startIndex reaches Count - 1.
        do
        {
            List<Vector3> lPathSegment = new List<Vector3>();
            List<Almevia.CellPortalType> lPortalSegment = new List<CellPortalType>();
            for (int i = startIndex + 1; i < path.Count; i++)
            {
                EndIndex = i;
                if (portalCells[i] == Almevia.CellPortalType.ePath)
                {
                    lPathSegment.Add(path[i]);
                    lPortalSegment.Add(portalCells[i]);
                }
                else
                {
                    if (portalCells[i] == Almevia.CellPortalType.eEntry)
                    {
                        lPathSegment.Add(path[i]);
                        lPortalSegment.Add(portalCells[i]);
                        break;
                    }
                    else if (portalCells[i] == Almevia.CellPortalType.eExit)
                    {
                        lPathSegment.Add(path[i]);
                        lPortalSegment.Add(portalCells[i]);
                        break;
                    }
                }
            }
            // The next pass resumes right after the last index examined, so each point is visited
            // once.
            startIndex = EndIndex;
            newPathPortals.Add(lPortalSegment);
            newPath.Add(lPathSegment);
        }
        while (startIndex < path.Count - 1);

        for (int i = 0; i < newPath.Count; i++)
        {
            // Kills any leftover tween on the cell before starting the next segment, so two
            // segments never drive the transform at once.
            this.transform.DOKill();
            List<Vector3> pathSegment = newPath[i];
            List<CellPortalType> portalSegment = newPathPortals[i];

            if (pathSegment.Count > 1)
            {

                // Each segment runs from wherever the cell currently is. The step from an entry
                // point to the following exit is therefore its own short 0.05 s move, not an
                // instant jump.
                this.transform.DOPath(pathSegment.ToArray(), pathSegment.Count * 0.05f);
            }
            else
            {
                this.transform.DOMove(pathSegment[0], 0.05f);
            }

            // Waits exactly the segment's tween duration, 0.05 s per point, before moving on. A
            // 3-point segment waits 0.15 s.
            yield return new WaitForSeconds(pathSegment.Count * 0.05f);
        }



        // Restores the ingredient model's scale before the usual move-complete handling runs.
        m_cellSpinModel.transform.localScale = Vector3.one;

        cellMoveComplete();

        path = null;
    }

    /// <summary>
    /// Portal-aware move. It resets the cell animation, rewrites portalCells so every exit is
    /// preceded by an entry, and then runs moveCellPortal as a coroutine.
    /// </summary>
    public void moveCellTo(List<Vector3> path, List<Almevia.CellPortalType> portalCells, float unitDistance)
    {
        this.playCellAnimation(CellAnimations.eNone, true, 1.0f, (v) => { }, true);

        float l_PathDistance = Vector3.Distance(path[path.Count - 1], this.gameObject.transform.position);

        float l_MovingSpeed = l_PathDistance / unitDistance;

        if (portalCells != null)
        {
            // Walks backwards and relabels the element before each eExit as eEntry, which makes
            // the segmenter split between the two points. For example, [Path, Path, Exit, Path]
            // becomes [Path, Entry, Exit, Path]. The caller's list is modified in place.
            for (int j = portalCells.Count - 1; j > 0; j--)
            {
                if (portalCells[j] == CellPortalType.eExit && j - 1 >= 0)
                    portalCells[j - 1] = CellPortalType.eEntry;
            }
        }
        StartCoroutine(moveCellPortal(path, portalCells, unitDistance));
        // The coroutine always yields at least once before it calls cellMoveComplete. Setting the
        // flag here therefore cannot overwrite the false written on completion.
        this.cellMoving = true;
    }

    public void setInvalid()
    {
        this.m_invalidCell = true;
    }
    public BoosterData CELL_BOOSTER_DATA
    {
        get { return m_booster; }
    }
    /// <summary>
    /// Reacts to a match on this cell in two phases. The first phase builds a list of adjacent
    /// cells that should react, but only when this cell's type is not in the excluded set (none,
    /// blockers, crates, jar, jelly). The second phase plays a chop on the listed blocker-like
    /// cells and counts jumping monsters, in both cases only for orthogonal neighbours that are not
    /// mid-animation. If this cell's type is excluded, the list stays empty and nothing happens.
    /// </summary>
    void affectedAdjcentCellsAnimations()
    {
        RYGridManager l_GridManager = RYGameSceneManager.SharedInstance().mGridManager;

        List<RYCell> l_TempAdjacentBlockers = l_GridManager.getAdjacentCells(this);
        List<RYCell> l_ActualAdjacentBlocker = new List<RYCell>();


        if (this.CELL_TYPE != CellTypes.eNone &&
                this.CELL_TYPE != CellTypes.eBreakableBlocker &&
                this.CELL_TYPE != CellTypes.eBlocker &&
                this.CELL_TYPE != CellTypes.eCrate &&
                this.CELL_TYPE != CellTypes.eCrabCrate &&
                this.CELL_TYPE != CellTypes.eJar &&
             this.CELL_TYPE != CellTypes.eJelly)
        {
            for (int i = 0; i < l_TempAdjacentBlockers.Count; i++)
            {
                RYStickUnit l_StickObject = l_GridManager.getInBetweenStick(this, l_TempAdjacentBlockers[i]);
                // Check there is no stick unit in between the selected cell
                if (l_StickObject == null || l_StickObject.STRENGTH <= 0)
                {
                    if (l_TempAdjacentBlockers[i].CELL_TYPE != CellTypes.eGlaze)
                    {
                        // Skip monster check
                        if (l_TempAdjacentBlockers[i].CELL_TYPE == CellTypes.eChocolateMonster ||
                               (l_TempAdjacentBlockers[i].CELL_TYPE == CellTypes.eStar && RYGamePlayer.SharedInstance().IsSolidBlocker(this.m_cellBlockerType)))
                        {
                            continue;
                        }
                        else if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(l_TempAdjacentBlockers[i].CELL_BLOCKER))
                        {
                            // Color-specific blockers react only when the player rules accept this
                            // cell's ingredient against that blocker.
                            if (RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(this.m_cellIndex, l_TempAdjacentBlockers[i].CELL_BLOCKER))
                            {
                                l_ActualAdjacentBlocker.Add(l_TempAdjacentBlockers[i]);
                            }
                        }
                        else if (l_TempAdjacentBlockers[i].CELL_TYPE == CellTypes.eJelly)
                        {
                            // A jelly whose ingredient fails IsValidIngredient is not collected.
                            // It is only notified, and only when it touches this cell
                            // orthogonally. A valid jelly is collected when it carries the same
                            // ingredient as this cell.
                            if (!RYGamePlayer.SharedInstance().IsValidIngredient(l_TempAdjacentBlockers[i].CELL_INDEX))
                            {

                                // Only if current cell is touching the destroyed cell
                                Positions l_AdjacentCellPosition = l_GridManager.getCellPosition(this, l_TempAdjacentBlockers[i]);

                                if (l_AdjacentCellPosition == Positions.eTop ||
                                    l_AdjacentCellPosition == Positions.eBottom ||
                                    l_AdjacentCellPosition == Positions.eLeft ||
                                    l_AdjacentCellPosition == Positions.eRight)
                                {
                                    l_TempAdjacentBlockers[i].JellyAdjacentCellBroken(this.CELL_INDEX);
                                }
                            }
                            else if (this.CELL_INDEX == l_TempAdjacentBlockers[i].CELL_INDEX)
                            {
                                l_ActualAdjacentBlocker.Add(l_TempAdjacentBlockers[i]);
                            }
                        }
                        else if (l_TempAdjacentBlockers[i].CELL_TYPE == CellTypes.ePlant &&
                            (l_TempAdjacentBlockers[i].CELL_BLOCKER == IngredientBlockers.eBreadToaster || l_TempAdjacentBlockers[i].CELL_BLOCKER == IngredientBlockers.ePopCornMachine))
                        {
                            // Toasters and popcorn machines react only from the four orthogonal
                            // sides. They are then collected if their ingredient fails
                            // IsValidIngredient or matches this cell's ingredient.
                            Positions l_AdjacentCellPosition = l_GridManager.getCellPosition(this, l_TempAdjacentBlockers[i]);
                            bool accepted = false;
                            if (l_AdjacentCellPosition == Positions.eTop ||
                                l_AdjacentCellPosition == Positions.eBottom ||
                                l_AdjacentCellPosition == Positions.eLeft ||
                                l_AdjacentCellPosition == Positions.eRight)
                            {
                                accepted = true;
                            }

                            if (accepted)
                            {
                                if (!RYGamePlayer.SharedInstance().IsValidIngredient(l_TempAdjacentBlockers[i].CELL_INDEX))
                                {
                                    l_ActualAdjacentBlocker.Add(l_TempAdjacentBlockers[i]);
                                }
                                else if (l_TempAdjacentBlockers[i].CELL_INDEX == this.m_cellIndex)
                                {
                                    l_ActualAdjacentBlocker.Add(l_TempAdjacentBlockers[i]);
                                }
                            }


                        }
                        else if (l_TempAdjacentBlockers[i].CELL_TYPE == CellTypes.eLargeBlockerBottom && l_TempAdjacentBlockers[i].m_LargeBlocker != null &&
                            (l_TempAdjacentBlockers[i].m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eRainbowCake || l_TempAdjacentBlockers[i].m_LargeBlocker.LARGE_BLOCKER_TYPE == IngredientBlockers.eEssenceBottle))
                        {
                            // Rainbow cakes and essence bottles decide for themselves, through
                            // isLargeBlockerValidForDestruction, whether this cell's ingredient
                            // counts.
                            if (l_TempAdjacentBlockers[i].isLargeBlockerValidForDestruction(this.CELL_INDEX))
                            {
                                l_ActualAdjacentBlocker.Add(l_TempAdjacentBlockers[i]);
                            }
                        }
                        else
                        {
                            // Any other neighbour that passed the stick and glaze checks is
                            // collected unconditionally.
                            l_ActualAdjacentBlocker.Add(l_TempAdjacentBlockers[i]);
                        }


                    }
                }
            }
        }

        // Only orthogonal neighbours react in the second phase; diagonal ones are collected but
        // ignored here.
        Positions[] acceptedPositions = { Positions.eLeft, Positions.eRight, Positions.eBottom, Positions.eTop };

        for (int i = 0; i < l_ActualAdjacentBlocker.Count; i++)
        {
            Positions l_AdjacentCellPosition = l_GridManager.getCellPosition(l_ActualAdjacentBlocker[i], this);
            bool accepted = false;
            for (int j = 0; j < acceptedPositions.Length; j++)
            {
                if (acceptedPositions[j] == l_AdjacentCellPosition)
                {
                    accepted = true;
                    break;
                }
            }

            // Collected cells of types outside this list, other than jumping monsters, receive
            // nothing. A star is chopped only when this cell's ingredient is not a star.
            if (l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eLargeBlockerBottom ||
                l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.ePumkin ||
                l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eChocolateMonster ||
                l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.ePlant ||
                l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eBreakableBlocker ||
                l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eCrab ||
                (l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eStar && this.m_cellIndex != IngredientsType.eStar) ||
                l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eJar ||
                l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eJelly)
            {
                // Skipping cells whose animation is still running avoids restarting a chop that is
                // already playing.
                if (accepted && l_ActualAdjacentBlocker[i].isAnimationCompleted)
                {
                    // Stars pass 2f instead of 1f for the float argument.
                    l_ActualAdjacentBlocker[i].playCellAnimation(CellAnimations.eChop, false, (l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eStar ? 2f : 1f), (val) =>
                    {

                    }, true);
                }
            }
            else if (l_ActualAdjacentBlocker[i].CELL_TYPE == CellTypes.eJumpingMonster)
            {
                if (accepted && l_ActualAdjacentBlocker[i].isAnimationCompleted)
                {
                    l_ActualAdjacentBlocker[i].CheckJumpingMonsterAwake();
                }
            }
        }
    }

    /// <summary>
    /// Counts at most one adjacent match per turn toward waking a jumping monster. The counter
    /// never drops below zero; at zero the monster plays its active animation, and otherwise it
    /// plays idle. For example, starting from 2 the first counted turn leaves 1 and plays idle, and
    /// the next counted turn reaches 0 and plays active. Further calls in the same turn do nothing
    /// until the flag is cleared.
    /// </summary>
    private void CheckJumpingMonsterAwake()
    {
        if (!m_monsterData.m_IsAdjacentMatchMadeInThisTurn)
        {
            m_monsterData.m_IsAdjacentMatchMadeInThisTurn = true;
            if (m_monsterData.m_AwakeAdjacentMatchLeft > 0)
            {
                m_monsterData.m_AwakeAdjacentMatchLeft--;
            }
            if (m_monsterData.m_AwakeAdjacentMatchLeft <= 0)
            {
                playCellAnimation(CellAnimations.eMonsterActive, false, 1f, (val) =>
                {

                }, true);
            }
            else
            {
                playCellAnimation(CellAnimations.eIdle, false, 1f, (val) =>
                {

                }, true);
            }
        }
    }

    /// <summary>
    /// Creates the booster data on first use, then sets both the index and the range.
    /// </summary>
    public void changeBoosterType(int boost, int range)
    {
        if (this.m_booster == null)
        {
            m_booster = new BoosterData();
        }
        m_booster.m_boosterIndex = boost;
        m_booster.m_boosterRange = range;
    }

    /// <summary>
    /// Sets the booster from the enum. The range is reset to 0 only for eNone; any other booster
    /// keeps whatever range was stored before.
    /// </summary>
    public void changeBoosterType(Almevia.IngredientBoosters boost)
    {
        if (this.m_booster == null)
        {
            m_booster = new BoosterData();
        }
        m_booster.m_boosterIndex = (int)boost;
        if (boost == IngredientBoosters.eNone)
        {
            m_booster.m_boosterRange = 0;
        }
    }


    /// <summary>
    /// Empties all fourteen affected-cell lists (four sides, bomber, broomstick, four cross-blaster
    /// and four diagonal-blaster). Lists that are null stay null, and existing lists are emptied
    /// rather than replaced. Afterwards every completion check below returns true for these lists.
    /// </summary>
    public void clearAffectedCells()
    {
        if (cellsAffectedBottomSide != null)
        {
            cellsAffectedBottomSide.Clear();
        }
        if (cellsAffectedTopSide != null)
        {
            cellsAffectedTopSide.Clear();
        }
        if (cellsAffectedLeftSide != null)
        {
            cellsAffectedLeftSide.Clear();
        }
        if (cellsAffectedRightSide != null)
        {
            cellsAffectedRightSide.Clear();
        }

        if (cellsAffectedBomberSide != null)
        {
            cellsAffectedBomberSide.Clear();
        }

        if (cellsAffectedBroomStickSide != null)
        {
            cellsAffectedBroomStickSide.Clear();
        }

        if (cellsAffectedLeftSideCrossBlaster != null)
        {
            cellsAffectedLeftSideCrossBlaster.Clear();
        }
        if (cellsAffectedRightSideCrossBlaster != null)
        {
            cellsAffectedRightSideCrossBlaster.Clear();
        }
        if (cellsAffectedBottomSideCrossBlaster != null)
        {
            cellsAffectedBottomSideCrossBlaster.Clear();
        }
        if (cellsAffectedTopSideCrossBlaster != null)
        {
            cellsAffectedTopSideCrossBlaster.Clear();
        }

        if (cellsAffectedBottomLeftSideDiagonalBlaster != null)
        {
            cellsAffectedBottomLeftSideDiagonalBlaster.Clear();
        }

        if (cellsAffectedBottomRightSideDiagonalBlaster != null)
        {
            cellsAffectedBottomRightSideDiagonalBlaster.Clear();
        }

        if (cellsAffectedTopLeftSideDiagonalBlaster != null)
        {
            cellsAffectedTopLeftSideDiagonalBlaster.Clear();
        }

        if (cellsAffectedTopRightSideDiagonalBlaster != null)
        {
            cellsAffectedTopRightSideDiagonalBlaster.Clear();
        }

    }

    /// <summary>
    /// Returns true for a null or empty list. Otherwise it returns false as soon as any listed
    /// cell's ANIMATION_COMPLETED is false. Because that property runs these same checks on the
    /// other cell, completion is checked through chains of affected cells.
    /// </summary>
    private bool leftsideCellsAnimationCompleted()
    {
        bool leftsideAnimationsCompleted = true;
        if (cellsAffectedLeftSide != null)
        {

            for (int i = 0; i < cellsAffectedLeftSide.Count; i++)
            {
                leftsideAnimationsCompleted = cellsAffectedLeftSide[i].ANIMATION_COMPLETED;
                if (!leftsideAnimationsCompleted)
                {
                    break;
                }
            }
        }

        return leftsideAnimationsCompleted;
    }

    private bool rightsideCellsAnimationCompleted()
    {
        bool rightsideAnimationsCompleted = true;
        if (cellsAffectedRightSide != null)
        {

            for (int i = 0; i < cellsAffectedRightSide.Count; i++)
            {
                rightsideAnimationsCompleted = cellsAffectedRightSide[i].ANIMATION_COMPLETED;
                if (!rightsideAnimationsCompleted)
                {
                    break;
                }
            }
        }

        return rightsideAnimationsCompleted;
    }

    private bool topsideCellsAnimationCompleted()
    {
        bool topsideAnimationsCompleted = true;
        if (cellsAffectedTopSide != null)
        {
            for (int i = 0; i < cellsAffectedTopSide.Count; i++)
            {
                topsideAnimationsCompleted = cellsAffectedTopSide[i].ANIMATION_COMPLETED;
                if (!topsideAnimationsCompleted)
                {
                    break;
                }
            }
        }

        return topsideAnimationsCompleted;
    }

    private bool bottomsideCellsAnimationCompleted()
    {
        bool bottomsideAnimationsCompleted = true;
        if (cellsAffectedBottomSide != null)
        {
            for (int i = 0; i < cellsAffectedBottomSide.Count; i++)
            {
                bottomsideAnimationsCompleted = cellsAffectedBottomSide[i].ANIMATION_COMPLETED;
                if (!bottomsideAnimationsCompleted)
                {
                    break;
                }
            }
        }

        return bottomsideAnimationsCompleted;
    }

    /// <summary>
    /// Checks the four cross-blaster lists in the order bottom, top, left, right. Once one reports
    /// an unfinished cell, the later lists are not examined.
    /// </summary>
    private bool crossBlasterCellsAnimationCompleted()
    {
        bool crossBlasterAnimationsCompleted = true;
        if (cellsAffectedBottomSideCrossBlaster != null)
        {
            for (int i = 0; i < cellsAffectedBottomSideCrossBlaster.Count; i++)
            {
                crossBlasterAnimationsCompleted = cellsAffectedBottomSideCrossBlaster[i].ANIMATION_COMPLETED;
                if (!crossBlasterAnimationsCompleted)
                {
                    break;
                }
            }
        }

        if (crossBlasterAnimationsCompleted)
        {
            if (cellsAffectedTopSideCrossBlaster != null)
            {
                for (int i = 0; i < cellsAffectedTopSideCrossBlaster.Count; i++)
                {
                    crossBlasterAnimationsCompleted = cellsAffectedTopSideCrossBlaster[i].ANIMATION_COMPLETED;
                    if (!crossBlasterAnimationsCompleted)
                    {
                        break;
                    }
                }
            }
        }

        if (crossBlasterAnimationsCompleted)
        {
            if (cellsAffectedLeftSideCrossBlaster != null)
            {
                for (int i = 0; i < cellsAffectedLeftSideCrossBlaster.Count; i++)
                {
                    crossBlasterAnimationsCompleted = cellsAffectedLeftSideCrossBlaster[i].ANIMATION_COMPLETED;
                    if (!crossBlasterAnimationsCompleted)
                    {
                        break;
                    }
                }
            }
        }

        if (crossBlasterAnimationsCompleted)
        {
            if (cellsAffectedRightSideCrossBlaster != null)
            {
                for (int i = 0; i < cellsAffectedRightSideCrossBlaster.Count; i++)
                {
                    crossBlasterAnimationsCompleted = cellsAffectedRightSideCrossBlaster[i].ANIMATION_COMPLETED;
                    if (!crossBlasterAnimationsCompleted)
                    {
                        break;
                    }
                }
            }
        }

        return crossBlasterAnimationsCompleted;
    }

    /// <summary>
    /// Same pattern as the cross-blaster check, over the four diagonal lists in the order top-left,
    /// top-right, bottom-left, bottom-right.
    /// </summary>
    private bool diagonalBlasterCellsAnimationCompleted()
    {
        bool diagonalBlasterAnimationsCompleted = true;
        if (cellsAffectedTopLeftSideDiagonalBlaster != null)
        {
            for (int i = 0; i < cellsAffectedTopLeftSideDiagonalBlaster.Count; i++)
            {
                diagonalBlasterAnimationsCompleted = cellsAffectedTopLeftSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                if (!diagonalBlasterAnimationsCompleted)
                {
                    break;
                }
            }
        }

        if (diagonalBlasterAnimationsCompleted)
        {
            if (cellsAffectedTopRightSideDiagonalBlaster != null)
            {
                for (int i = 0; i < cellsAffectedTopRightSideDiagonalBlaster.Count; i++)
                {
                    diagonalBlasterAnimationsCompleted = cellsAffectedTopRightSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                    if (!diagonalBlasterAnimationsCompleted)
                    {
                        break;
                    }
                }
            }
        }

        if (diagonalBlasterAnimationsCompleted)
        {
            if (cellsAffectedBottomLeftSideDiagonalBlaster != null)
            {
                for (int i = 0; i < cellsAffectedBottomLeftSideDiagonalBlaster.Count; i++)
                {
                    diagonalBlasterAnimationsCompleted = cellsAffectedBottomLeftSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                    if (!diagonalBlasterAnimationsCompleted)
                    {
                        break;
                    }
                }
            }
        }

        if (diagonalBlasterAnimationsCompleted)
        {
            if (cellsAffectedBottomRightSideDiagonalBlaster != null)
            {
                for (int i = 0; i < cellsAffectedBottomRightSideDiagonalBlaster.Count; i++)
                {
                    diagonalBlasterAnimationsCompleted = cellsAffectedBottomRightSideDiagonalBlaster[i].ANIMATION_COMPLETED;
                    if (!diagonalBlasterAnimationsCompleted)
                    {
                        break;
                    }
                }
            }
        }

        return diagonalBlasterAnimationsCompleted;
    }

    /// <summary>
    /// True when the broomstick list is null or empty, or when every cell in it has finished.
    /// </summary>
    private bool broomstickCellAnimationCompleted()
    {
        bool broomstickAnimationsCompleted = true;
        if (cellsAffectedBroomStickSide != null)
        {
            for (int i = 0; i < cellsAffectedBroomStickSide.Count; i++)
            {
                broomstickAnimationsCompleted = cellsAffectedBroomStickSide[i].ANIMATION_COMPLETED;
                if (!broomstickAnimationsCompleted)
                {
                    break;
                }
            }
        }

        return broomstickAnimationsCompleted;
    }

    /// <summary>
    /// True when the bomber list is null or empty, or when every cell in it has finished.
    /// </summary>
    private bool bomberCellsAnimationCompleted()
    {
        bool bomberAnimationsCompleted = true;
        if (cellsAffectedBomberSide != null)
        {
            for (int i = 0; i < cellsAffectedBomberSide.Count; i++)
            {
                bomberAnimationsCompleted = cellsAffectedBomberSide[i].ANIMATION_COMPLETED;
                if (!bomberAnimationsCompleted)
                {
                    break;
                }
            }
        }

        return bomberAnimationsCompleted;
    }
    /// <summary>
    /// True only when this cell's own action, animation and booster-effect flags are all set and
    /// every affected cell in every list has finished. The &amp;&amp; short-circuits, so the cheap
    /// own flags are tested before any list is walked.
    /// </summary>
    public bool ANIMATION_COMPLETED
    {
        get
        {
            bool isCompleted = true;

            isCompleted = this.isCustomBoosterActionCompleted && this.isAnimationCompleted && this.IsNewBoosterEffectCompleted && leftsideCellsAnimationCompleted() && rightsideCellsAnimationCompleted() && topsideCellsAnimationCompleted() && bottomsideCellsAnimationCompleted() && bomberCellsAnimationCompleted() && crossBlasterCellsAnimationCompleted() && diagonalBlasterCellsAnimationCompleted() && broomstickCellAnimationCompleted();

            return isCompleted;
        }
    }

    public bool CELL_MOVING
    {
        get
        {
            return cellMoving;
        }
    }
    /// <summary>
    /// Runs when a move tween or portal coroutine ends. It clears the moving flag and picks the
    /// landing animation. Cells with a booster loop idle. Items in the last row loop idle and are
    /// drawn above the rest at sorting order 26. Every other cell bounces once and then loops idle.
    /// </summary>
    void cellMoveComplete()
    {
        cellMoving = false;

        if (CELL_BOOSTER != (int)IngredientBoosters.eNone)
        {

            this.playCellAnimation(CellAnimations.eIdle, true, 1.0f, null, false);
        }
        else if (CELL_TYPE == CellTypes.eItem && RYGameSceneManager.SharedInstance().mGridManager.isItemIsInLastRow(x_CoOrdinate, y_CoOrdinate))
        {
            this.playCellAnimation(CellAnimations.eIdle, true, 1.0f, null, true);
            if (RYGameSceneManager.SharedInstance().mGridManager.isItemIsInLastRow(x_CoOrdinate, y_CoOrdinate))
            {
                this.changeSortingOrder(26);
            }
        }
        else
        {
            this.playCellAnimation(CellAnimations.eBounce, false, 1.0f, (v) =>
            {

                this.playCellAnimation(CellAnimations.eIdle, true, 1.0f, null, true);

            }, false);
        }
        // m_path is dropped entirely (addToPath recreates it), whereas m_pathIds keeps its list
        // and is only emptied.
        m_path = null;
        if (m_pathIds != null)
        {
            m_pathIds.Clear();
        }


    }

    /// <summary>
    /// Appends a waypoint, creating the list on first use. A point that List.Contains already finds
    /// is ignored, so the path keeps its first-seen order without repeats.
    /// </summary>
    public void addToPath(Vector3 pos)
    {
        if (m_path == null)
        {
            m_path = new List<Vector3>();
        }

        if (!m_path.Contains(pos))
        {
            m_path.Add(pos);
        }
    }


    /// <summary>
    /// Records a path id once. If id + 1 or id - 1 is already recorded, the new id is added only
    /// when the portal grid exists and this cell's own portal type is not ePath. For example, with
    /// [4] recorded, 5 is added only on a portal cell, while 9 is always added.
    /// </summary>
    public void addToPathId(int id)
    {
        if (m_pathIds == null)
        {
            m_pathIds = new List<int>();
        }

        bool lAlreadyAdded = false;
        for (int i = 0; i < m_pathIds.Count; i++)
        {
            if (m_pathIds[i] == id)
            {
                lAlreadyAdded = true;
                break;
            }
        }
        if (!lAlreadyAdded)
        {
            if (m_pathIds.Contains(id + 1) || m_pathIds.Contains(id - 1))
            {
                // The portal lookup uses this cell's coordinates, not the id. If the grid manager
                // has no portal grid, a neighbouring id is dropped.
                RYPortal[,] l_PortalsCell = RYGameSceneManager.SharedInstance().mGridManager.m_portalCells;
                if (l_PortalsCell != null && l_PortalsCell[x_CoOrdinate, y_CoOrdinate].PORTAL_TYPE != CellPortalType.ePath)
                {
                    m_pathIds.Add(id);
                }
            }
            else
            {
                m_pathIds.Add(id);
            }
        }
    }
    /// <summary>
    /// Empties m_path but keeps the list; cellMoveComplete sets it to null instead.
    /// </summary>
    public void clearPath()
    {
        if (m_path != null)
        {
            m_path.Clear();
        }
    }
    public IngredientBlockers CELL_BLOCKER
    {
        get
        {
            return m_cellBlockerType;
        }
    }
    /// <summary>
    /// Returns 0 when no booster data has been created yet.
    /// </summary>
    public int CELL_BOOSTER
    {
        get
        {
            if (m_booster == null)
            {
                return 0;
            }
            return m_booster.m_boosterIndex;
        }
    }

    /// <summary>
    /// Returns 0 when no booster data has been created yet.
    /// </summary>
    public int CELL_BOOSTER_RANGE
    {
        get
        {
            if (m_booster == null)
            {
                return 0;
            }
            return m_booster.m_boosterRange;
        }
    }
    public int X
    {
        get
        {
            return x_CoOrdinate;
        }
    }
    public int Y
    {
        get
        {
            return y_CoOrdinate;
        }
    }

    public bool IS_CELL_AT_EDGE_OF_TRACK
    {
        get
        {
            return mIsCellAtEdgeOfTheTrack;
        }
    }
    /// <summary>
    /// Applies one shader to the skeleton asset (if one exists), the cell renderer and the blocker
    /// renderer. Any exception from the cell renderer is swallowed, but the blocker renderer is not
    /// guarded. Reading Renderer.material gives this object its own material instance, so other
    /// cells keep their shaders.
    /// </summary>
    public void changeShader(Shader sh)
    {
        Spine.Unity.SkeletonDataAsset l_CellAsset = m_cellSpinModel.getSkeletonAsset();
        if (l_CellAsset != null)
        {
            l_CellAsset.ChangeShader(sh);
        }

        try
        {

            m_cellRender.material.shader = sh;
        }
        catch
        {

        }
        m_blockerRender.material.shader = sh;
    }
    /// <summary>
    /// These coordinates feed the portal lookup in addToPathId and the last-row check in
    /// cellMoveComplete.
    /// </summary>
    public void setCoOrdinatesOfCell(int x, int y)
    {
        x_CoOrdinate = x;
        y_CoOrdinate = y;
    }

    public IngredientsType CELL_INDEX
    {
        get
        {
            return m_cellIndex;
        }
    }

    /// <summary>
    /// Plays the color eater eating this cell's ingredient. It raises the draw order to 16, slides
    /// the ingredient up-left while shrinking it to zero over 0.2 s, and scales the blocker model
    /// to 1.2. It also fires a pooled flash at the model and plays the eating sound. When the eat
    /// animation ends once, the ingredient's scale and position are restored and callback receives
    /// true. The blocker model stays at scale 1.2.
    /// </summary>
    public void animateColorEaterEatingAnimation(Action<bool> callback)
    {
        this.changeSortingOrder(16);
        m_cellSpinModel.transform.DOLocalMove(new Vector3(-0.4f, 0.5f, 0f), 0.2f);
        m_cellSpinModel.transform.DOScale(new Vector3(0, 0, 0), 0.2f);

        // The name comes from the ingredient animation table under eEat, but it is played on the
        // blocker model.
        string l_AnimationName = RYCellDisplayManager.SharedInstance().getIngridientAnimationNames(this, Almevia.CellAnimations.eEat);

        m_blockerSpinModel.transform.localScale = (Vector3.one * 1.2f);

        RYFlashEffectPiece flash = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableFlashEffectPiece();
        flash.StartAnimation(m_blockerSpinModel.transform.position);

        RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_rat_eating_ingredient);

        m_blockerSpinModel.playAnimationNoRandom(l_AnimationName, false, (b) =>
        {

            m_cellSpinModel.transform.localScale = Vector3.one;
            m_cellSpinModel.transform.localPosition = Vector3.zero;
            if (callback != null)
            {
                callback(true);
            }


        }, 2f);

    }

    public Almevia.IngredientBlockers SPAWN_TYPE
    {
        set { this.mSpawnBlocker = value; }
        get { return this.mSpawnBlocker; }
    }
}
