/*
 * Works out which board cells a booster on this cell reaches, and starts the ray and blast visuals
 * for it. animateAffectedCellsList reads boosterType as a bit mask. It first awards score for each
 * booster flag set. Then, for each of the horizontal, vertical, bomber, cross and diagonal bits,
 * it asks the grid manager for the candidate cells in each direction, filters them and appends the
 * survivors to this cell's per-direction list fields. While doing so it tracks the farthest cell
 * in each direction as the ray endpoint. A broom stick ingredient instead gathers every eligible
 * cell on the board. Only after all lists are filled does it run boosterBlastEffects and start the
 * playAnimationForAffectedCells coroutine.
 */
using DG.Tweening;
using Almevia;
using Stores;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public partial class RYCell : MonoBehaviour, IRYCell
{
	/// <summary>
	/// Several bits can be set at once, and each set bit runs its own block. For example, a mask of
	/// 3 runs both the horizontal and the vertical block, launching two rays and two circular
	/// blasts. The side lists are only ever appended to here and never cleared.
	/// </summary>
	private void animateAffectedCellsList(int boosterType)
	{
		// Scoring is skipped for an empty mask and once the level-complete screen has been shown.
		// The rest of the method still runs in both cases.
		if (boosterType != 0 && !RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN)
		{
			Array values = Enum.GetValues(typeof(IngredientBoosters));
			for (int i = 0; i < values.Length; i++)
			{
				// Any enum value that shares at least one bit with the mask gets its own score
				// call. A zero-valued member can never match, because x & 0 is 0.
				if (((int)boosterType & (int)values.GetValue(i)) != 0)
				{
					RYGamePlayer.SharedInstance().updateScoreForBooster(m_cellIndex, (IngredientBoosters)values.GetValue(i));
				}
			}
		}
		// The grid manager and its matched-cell list are read once and shared by every booster
		// block below.
		RYGridManager rYGridManager = RYGameSceneManager.SharedInstance().mGridManager;
		List<RYCell> mATCHED_CELLS = rYGridManager.MATCHED_CELLS;
		// Bit 1 drives the left/right sweep. Every booster block is skipped when this cell is
		// itself a breakable blocker.
		if (((int)boosterType & 1) != 0 && CELL_TYPE != CellTypes.eBreakableBlocker)
		{
			List<RYCell> list = new List<RYCell>();
			List<RYCell> list2 = new List<RYCell>();
			list.AddRange(rYGridManager.getHorizontalBoosterAffectedCells(this, Positions.eLeft, true));
			list2.AddRange(rYGridManager.getHorizontalBoosterAffectedCells(this, Positions.eRight, true));
			// These are sentinels. num2 tracks the smallest Y reached on the left and num the
			// largest Y reached on the right. If a sentinel is still unchanged after the loops, no
			// endpoint was found in that direction.
			int num = int.MinValue;
			int num2 = int.MaxValue;
			RYCell rYCell = null;
			RYCell rYCell2 = null;
			for (int j = 0; j < list.Count; j++)
			{
				// A matched cell can still move the ray endpoint, but it is never added to the
				// side list. When MATCHED_CELLS is null, every cell takes this branch, so no cells
				// are collected and only the endpoint moves.
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list[j]))
				{
					if (list[j].Y < num2)
					{
						num2 = list[j].Y;
						rYCell = list[j];
					}
					continue;
				}
				// A glaze cell is skipped unless it has the same ingredient index as this booster
				// cell.
				if (list[j].CELL_TYPE == CellTypes.eGlaze && list[j].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				// A color-specific blocker passes only when the player logic accepts it for this
				// cell's ingredient index.
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list[j].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list[j].CELL_BLOCKER))
					{
						continue;
					}
				}
				// Wobbly jelly is only hit by a booster of the same ingredient index.
				if (list[j].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list[j].CELL_INDEX)
				{
					continue;
				}
				// A cell is recorded only once its own animation has finished, it is not of the
				// candies type, and isCellValidForBoosterDestruction approves it. Cells that fail
				// silently drop out without ending the sweep.
				if (list[j].ANIMATION_COMPLETED && list[j].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list[j]))
				{
					cellsAffectedLeftSide.Add(list[j]);
					if (list[j].Y < num2)
					{
						num2 = list[j].Y;
						rYCell = list[j];
					}
				}
			}
			// This is the mirror of the left loop. It records right-side cells and keeps the
			// largest Y as the far endpoint.
			for (int k = 0; k < list2.Count; k++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list2[k]))
				{
					if (list2[k].Y > num)
					{
						num = list2[k].Y;
						rYCell2 = list2[k];
					}
					continue;
				}
				if (list2[k].CELL_TYPE == CellTypes.eGlaze && list2[k].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list2[k].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list2[k].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list2[k].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list2[k].CELL_INDEX)
				{
					continue;
				}
				if (list2[k].ANIMATION_COMPLETED && list2[k].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list2[k]))
				{
					cellsAffectedRightSide.Add(list2[k]);
					if (list2[k].Y > num)
					{
						num = list2[k].Y;
						rYCell2 = list2[k];
					}
				}
			}
			// The ray time grows with the grid distance to the endpoint. For example, with Y=4, a
			// leftmost endpoint at Y=1 and an mBoosterSpeed of 0.1, the time is 3 × 0.1 = 0.3.
			// With no endpoint the time stays 0.
			float num3 = 0f;
			if (num2 != int.MaxValue)
			{
				num3 = (float)Math.Abs(num2 - Y) * mBoosterSpeed;
			}
			float num4 = 0f;
			if (num != int.MinValue)
			{
				num4 = (float)Math.Abs(num - Y) * mBoosterSpeed;
			}
			// The ray starts at this cell's position. A missing endpoint falls back to this cell's
			// own position, so that half of the ray is given zero length and zero time.
			RYRayEffect rayEffect = RYCellDisplayManager.SharedInstance().getRayEffect();
			rayEffect.transform.position = base.gameObject.transform.position;
			rayEffect.StartAnimation((!(rYCell != null)) ? base.gameObject.transform.position : rYCell.transform.position, num3, (!(rYCell2 != null)) ? base.gameObject.transform.position : rYCell2.transform.position, num4, m_cellIndex, IngredientBoosters.eHorizontalBooster);
			newCircularBlastEffect(true, m_booster.m_boosterIndex);
		}
		// Bit 2 drives the top/bottom sweep. It follows the same rules as the horizontal block,
		// but measures along X, with the top tracked by the smallest X and the bottom by the
		// largest.
		if (((int)boosterType & 2) != 0 && CELL_TYPE != CellTypes.eBreakableBlocker)
		{
			List<RYCell> list3 = new List<RYCell>();
			List<RYCell> list4 = new List<RYCell>();
			list3.AddRange(rYGridManager.getVerticalBoosterAffectedCells(this, Positions.eTop, true));
			list4.AddRange(rYGridManager.getVerticalBoosterAffectedCells(this, Positions.eBottom, true));
			// num6 holds the smallest X reached at the top and num5 the largest X reached at the
			// bottom. Both start at sentinels, just as in the horizontal block.
			int num5 = int.MinValue;
			int num6 = int.MaxValue;
			RYCell rYCell3 = null;
			RYCell rYCell4 = null;
			for (int l = 0; l < list3.Count; l++)
			{
				// Matched cells, or all cells when the list is null, only extend the top endpoint
				// and are never collected.
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list3[l]))
				{
					if (list3[l].X < num6)
					{
						num6 = list3[l].X;
						rYCell3 = list3[l];
					}
					continue;
				}
				if (list3[l].CELL_TYPE == CellTypes.eGlaze && list3[l].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list3[l].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list3[l].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list3[l].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list3[l].CELL_INDEX)
				{
					continue;
				}
				// The acceptance test is the same as in the horizontal block, and survivors go
				// into cellsAffectedTopSide.
				if (list3[l].ANIMATION_COMPLETED && list3[l].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list3[l]))
				{
					cellsAffectedTopSide.Add(list3[l]);
					if (list3[l].X < num6)
					{
						num6 = list3[l].X;
						rYCell3 = list3[l];
					}
				}
			}
			// Bottom-side pass: it collects into cellsAffectedBottomSide and keeps the largest X
			// as the endpoint.
			for (int m = 0; m < list4.Count; m++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list4[m]))
				{
					if (list4[m].X > num5)
					{
						num5 = list4[m].X;
						rYCell4 = list4[m];
					}
					continue;
				}
				if (list4[m].CELL_TYPE == CellTypes.eGlaze && list4[m].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list4[m].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list4[m].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list4[m].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list4[m].CELL_INDEX)
				{
					continue;
				}
				if (list4[m].ANIMATION_COMPLETED && list4[m].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list4[m]))
				{
					cellsAffectedBottomSide.Add(list4[m]);
					if (list4[m].X > num5)
					{
						num5 = list4[m].X;
						rYCell4 = list4[m];
					}
				}
			}
			// Vertical ray times use the X distance. For example, an endpoint at X=6 from a cell
			// at X=2 gives 4 × mBoosterSpeed.
			float num7 = 0f;
			if (num6 != int.MaxValue)
			{
				num7 = (float)Math.Abs(num6 - X) * mBoosterSpeed;
			}
			float num8 = 0f;
			if (num5 != int.MinValue)
			{
				num8 = (float)Math.Abs(num5 - X) * mBoosterSpeed;
			}
			// A fresh ray effect is taken for the vertical sweep and positioned on this cell
			// before it starts animating.
			RYRayEffect rayEffect2 = RYCellDisplayManager.SharedInstance().getRayEffect();
			rayEffect2.transform.position = base.gameObject.transform.position;
			rayEffect2.StartAnimation((!(rYCell3 != null)) ? base.gameObject.transform.position : rYCell3.transform.position, num7, (!(rYCell4 != null)) ? base.gameObject.transform.position : rYCell4.transform.position, num8, m_cellIndex, IngredientBoosters.eVerticalBooster);
			newCircularBlastEffect(true, m_booster.m_boosterIndex);
		}
		// Bit 0x10 drives the area blast. It launches no ray, so no endpoints are tracked. Matched
		// cells, a null matched list and glaze cells with a different index are all skipped
		// outright here.
		if (((int)boosterType & 0x10) != 0 && CELL_TYPE != CellTypes.eBreakableBlocker)
		{
			List<RYCell> list5 = new List<RYCell>();
			list5.AddRange(rYGridManager.getBomberBoosterAffectedCells(this));
			for (int n = 0; n < list5.Count; n++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list5[n]) || (list5[n].CELL_TYPE == CellTypes.eGlaze && list5[n].CELL_INDEX != CELL_INDEX))
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list5[n].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list5[n].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list5[n].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list5[n].CELL_INDEX)
				{
					continue;
				}
				// Cells that pass the same blocker and animation checks go into
				// cellsAffectedBomberSide.
				if (list5[n].ANIMATION_COMPLETED && list5[n].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list5[n]))
				{
					cellsAffectedBomberSide.Add(list5[n]);
				}
			}
		}
		// Bit 0x20 drives the cross sweep. Four directions are gathered into their own
		// cross-blaster lists, using the same filter as the single-axis sweeps.
		if (((int)boosterType & 0x20) != 0 && CELL_TYPE != CellTypes.eBreakableBlocker)
		{
			List<RYCell> list6 = new List<RYCell>();
			List<RYCell> list7 = new List<RYCell>();
			List<RYCell> list8 = new List<RYCell>();
			List<RYCell> list9 = new List<RYCell>();
			// Two sentinel pairs are used. num10 and num9 are the min and max Y for left and
			// right, while num12 and num11 are the min and max X for top and bottom. The cells
			// beside them are the matching endpoints.
			int num9 = int.MinValue;
			int num10 = int.MaxValue;
			RYCell rYCell5 = null;
			RYCell rYCell6 = null;
			int num11 = int.MinValue;
			int num12 = int.MaxValue;
			RYCell rYCell7 = null;
			RYCell rYCell8 = null;
			list6.AddRange(rYGridManager.getCrossBoosterAffectedCells(this, Positions.eLeft, true));
			list7.AddRange(rYGridManager.getCrossBoosterAffectedCells(this, Positions.eRight, true));
			list8.AddRange(rYGridManager.getCrossBoosterAffectedCells(this, Positions.eTop, true));
			list9.AddRange(rYGridManager.getCrossBoosterAffectedCells(this, Positions.eBottom, true));
			// Left arm of the cross: it collects into cellsAffectedLeftSideCrossBlaster and keeps
			// the smallest Y.
			for (int num13 = 0; num13 < list6.Count; num13++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list6[num13]))
				{
					if (list6[num13].Y < num10)
					{
						num10 = list6[num13].Y;
						rYCell5 = list6[num13];
					}
					continue;
				}
				if (list6[num13].CELL_TYPE == CellTypes.eGlaze && list6[num13].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list6[num13].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list6[num13].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list6[num13].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list6[num13].CELL_INDEX)
				{
					continue;
				}
				if (list6[num13].ANIMATION_COMPLETED && list6[num13].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list6[num13]))
				{
					cellsAffectedLeftSideCrossBlaster.Add(list6[num13]);
					if (list6[num13].Y < num10)
					{
						num10 = list6[num13].Y;
						rYCell5 = list6[num13];
					}
				}
			}
			// Right arm of the cross: it collects into cellsAffectedRightSideCrossBlaster and
			// keeps the largest Y.
			for (int num14 = 0; num14 < list7.Count; num14++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list7[num14]))
				{
					if (list7[num14].Y > num9)
					{
						num9 = list7[num14].Y;
						rYCell6 = list7[num14];
					}
					continue;
				}
				if (list7[num14].CELL_TYPE == CellTypes.eGlaze && list7[num14].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list7[num14].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list7[num14].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list7[num14].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list7[num14].CELL_INDEX)
				{
					continue;
				}
				if (list7[num14].ANIMATION_COMPLETED && list7[num14].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list7[num14]))
				{
					cellsAffectedRightSideCrossBlaster.Add(list7[num14]);
					if (list7[num14].Y > num9)
					{
						num9 = list7[num14].Y;
						rYCell6 = list7[num14];
					}
				}
			}
			// Top arm of the cross: it collects into cellsAffectedTopSideCrossBlaster and keeps
			// the smallest X.
			for (int num15 = 0; num15 < list8.Count; num15++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list8[num15]))
				{
					if (list8[num15].X < num12)
					{
						num12 = list8[num15].X;
						rYCell7 = list8[num15];
					}
					continue;
				}
				if (list8[num15].CELL_TYPE == CellTypes.eGlaze && list8[num15].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list8[num15].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list8[num15].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list8[num15].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list8[num15].CELL_INDEX)
				{
					continue;
				}
				if (list8[num15].ANIMATION_COMPLETED && list8[num15].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list8[num15]))
				{
					cellsAffectedTopSideCrossBlaster.Add(list8[num15]);
					if (list8[num15].X < num12)
					{
						num12 = list8[num15].X;
						rYCell7 = list8[num15];
					}
				}
			}
			// Bottom arm of the cross: it collects into cellsAffectedBottomSideCrossBlaster and
			// keeps the largest X.
			for (int num16 = 0; num16 < list9.Count; num16++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list9[num16]))
				{
					if (list9[num16].X > num11)
					{
						num11 = list9[num16].X;
						rYCell8 = list9[num16];
					}
					continue;
				}
				if (list9[num16].CELL_TYPE == CellTypes.eGlaze && list9[num16].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list9[num16].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list9[num16].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list9[num16].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list9[num16].CELL_INDEX)
				{
					continue;
				}
				if (list9[num16].ANIMATION_COMPLETED && list9[num16].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list9[num16]))
				{
					cellsAffectedBottomSideCrossBlaster.Add(list9[num16]);
					if (list9[num16].X > num11)
					{
						num11 = list9[num16].X;
						rYCell8 = list9[num16];
					}
				}
			}
			// Each arm's time is its grid distance times mBoosterSpeed, or 0 if that arm found no
			// endpoint. X distances serve the top and bottom arms, and Y distances serve the left
			// and right arms.
			float num17 = 0f;
			if (num12 != int.MaxValue)
			{
				num17 = (float)Math.Abs(num12 - X) * mBoosterSpeed;
			}
			float num18 = 0f;
			if (num11 != int.MinValue)
			{
				num18 = (float)Math.Abs(num11 - X) * mBoosterSpeed;
			}
			float num19 = 0f;
			if (num10 != int.MaxValue)
			{
				num19 = (float)Math.Abs(num10 - Y) * mBoosterSpeed;
			}
			float num20 = 0f;
			if (num9 != int.MinValue)
			{
				num20 = (float)Math.Abs(num9 - Y) * mBoosterSpeed;
			}
			// The cross launches two rays from this cell, one per axis, followed by a single
			// circular blast.
			RYRayEffect rayEffect3 = RYCellDisplayManager.SharedInstance().getRayEffect();
			rayEffect3.transform.position = base.gameObject.transform.position;
			rayEffect3.StartAnimation((!(rYCell7 != null)) ? base.gameObject.transform.position : rYCell7.transform.position, num19, (!(rYCell8 != null)) ? base.gameObject.transform.position : rYCell8.transform.position, num20, m_cellIndex, IngredientBoosters.eVerticalBooster);
			RYRayEffect rayEffect4 = RYCellDisplayManager.SharedInstance().getRayEffect();
			rayEffect4.transform.position = base.gameObject.transform.position;
			rayEffect4.StartAnimation((!(rYCell5 != null)) ? base.gameObject.transform.position : rYCell5.transform.position, num17, (!(rYCell6 != null)) ? base.gameObject.transform.position : rYCell6.transform.position, num18, m_cellIndex, IngredientBoosters.eHorizontalBooster);
			newCircularBlastEffect(true, m_booster.m_boosterIndex);
		}
		// Bit 0x400 drives the diagonal sweep. It gathers the four diagonal directions into their
		// own diagonal-blaster lists, using the same filter as the other sweeps.
		if (((int)boosterType & 0x400) != 0 && CELL_TYPE != CellTypes.eBreakableBlocker)
		{
			List<RYCell> list10 = new List<RYCell>();
			List<RYCell> list11 = new List<RYCell>();
			List<RYCell> list12 = new List<RYCell>();
			List<RYCell> list13 = new List<RYCell>();
			// The endpoints are tracked as follows: bottom-left by the smallest Y, top-right by
			// the largest Y, top-left by the smallest X, and bottom-right by the largest X.
			int num21 = int.MinValue;
			int num22 = int.MaxValue;
			RYCell rYCell9 = null;
			RYCell rYCell10 = null;
			int num23 = int.MinValue;
			int num24 = int.MaxValue;
			RYCell rYCell11 = null;
			RYCell rYCell12 = null;
			list10.AddRange(rYGridManager.getDiagonalBoosterAffectedCells(this, Positions.eBottomLeft, true));
			list11.AddRange(rYGridManager.getDiagonalBoosterAffectedCells(this, Positions.eTopRight, true));
			list12.AddRange(rYGridManager.getDiagonalBoosterAffectedCells(this, Positions.eTopLeft, true));
			list13.AddRange(rYGridManager.getDiagonalBoosterAffectedCells(this, Positions.eBottomRight, true));
			// Bottom-left pass: matched cells only move the endpoint, while accepted cells go into
			// cellsAffectedBottomLeftSideDiagonalBlaster.
			for (int num25 = 0; num25 < list10.Count; num25++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list10[num25]))
				{
					if (list10[num25].Y < num22)
					{
						num22 = list10[num25].Y;
						rYCell9 = list10[num25];
					}
					continue;
				}
				if (list10[num25].CELL_TYPE == CellTypes.eGlaze && list10[num25].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list10[num25].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list10[num25].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list10[num25].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list10[num25].CELL_INDEX)
				{
					continue;
				}
				if (list10[num25].ANIMATION_COMPLETED && list10[num25].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list10[num25]))
				{
					cellsAffectedBottomLeftSideDiagonalBlaster.Add(list10[num25]);
					if (list10[num25].Y < num22)
					{
						num22 = list10[num25].Y;
						rYCell9 = list10[num25];
					}
				}
			}
			// Top-right pass: accepted cells go into cellsAffectedTopRightSideDiagonalBlaster, and
			// the endpoint follows the largest Y.
			for (int num26 = 0; num26 < list11.Count; num26++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list11[num26]))
				{
					if (list11[num26].Y > num21)
					{
						num21 = list11[num26].Y;
						rYCell10 = list11[num26];
					}
					continue;
				}
				if (list11[num26].CELL_TYPE == CellTypes.eGlaze && list11[num26].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list11[num26].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list11[num26].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list11[num26].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list11[num26].CELL_INDEX)
				{
					continue;
				}
				if (list11[num26].ANIMATION_COMPLETED && list11[num26].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list11[num26]))
				{
					cellsAffectedTopRightSideDiagonalBlaster.Add(list11[num26]);
					if (list11[num26].Y > num21)
					{
						num21 = list11[num26].Y;
						rYCell10 = list11[num26];
					}
				}
			}
			// Top-left pass: accepted cells go into cellsAffectedTopLeftSideDiagonalBlaster, and
			// the endpoint follows the smallest X.
			for (int num27 = 0; num27 < list12.Count; num27++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list12[num27]))
				{
					if (list12[num27].X < num24)
					{
						num24 = list12[num27].X;
						rYCell11 = list12[num27];
					}
					continue;
				}
				if (list12[num27].CELL_TYPE == CellTypes.eGlaze && list12[num27].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list12[num27].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list12[num27].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list12[num27].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list12[num27].CELL_INDEX)
				{
					continue;
				}
				if (list12[num27].ANIMATION_COMPLETED && list12[num27].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list12[num27]))
				{
					cellsAffectedTopLeftSideDiagonalBlaster.Add(list12[num27]);
					if (list12[num27].X < num24)
					{
						num24 = list12[num27].X;
						rYCell11 = list12[num27];
					}
				}
			}
			// Bottom-right pass: accepted cells go into
			// cellsAffectedBottomRightSideDiagonalBlaster, and the endpoint follows the largest X.
			for (int num28 = 0; num28 < list13.Count; num28++)
			{
				if (mATCHED_CELLS == null || mATCHED_CELLS.Contains(list13[num28]))
				{
					if (list13[num28].X > num23)
					{
						num23 = list13[num28].X;
						rYCell12 = list13[num28];
					}
					continue;
				}
				if (list13[num28].CELL_TYPE == CellTypes.eGlaze && list13[num28].CELL_INDEX != CELL_INDEX)
				{
					continue;
				}
				if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(list13[num28].CELL_BLOCKER))
				{
					if (!RYGamePlayer.SharedInstance().isBlockerDestructionIsValidForColoredBlocker(m_cellIndex, list13[num28].CELL_BLOCKER))
					{
						continue;
					}
				}
				if (list13[num28].CELL_BLOCKER == IngredientBlockers.eWobblyJelly && m_cellIndex != list13[num28].CELL_INDEX)
				{
					continue;
				}
				if (list13[num28].ANIMATION_COMPLETED && list13[num28].CELL_TYPE != CellTypes.eCandies && isCellValidForBoosterDestruction(list13[num28]))
				{
					cellsAffectedBottomRightSideDiagonalBlaster.Add(list13[num28]);
					if (list13[num28].X > num23)
					{
						num23 = list13[num28].X;
						rYCell12 = list13[num28];
					}
				}
			}
			// Diagonal times test the endpoint cells for null rather than the sentinels. They use
			// the straight-line grid distance, because a diagonal step covers both axes.
			float num29 = 0f;
			float num30 = 0f;
			float num31 = 0f;
			float num32 = 0f;
			if (rYCell10 != null)
			{
				// The squared distance is summed in integers and then square-rooted. For example,
				// an endpoint two rows and two columns away gives √8 ≈ 2.83 × mBoosterSpeed.
				num29 = Mathf.Sqrt((rYCell10.X - X) * (rYCell10.X - X) + (rYCell10.Y - Y) * (rYCell10.Y - Y)) * mBoosterSpeed;
			}
			if (rYCell11 != null)
			{
				num30 = Mathf.Sqrt((rYCell11.X - X) * (rYCell11.X - X) + (rYCell11.Y - Y) * (rYCell11.Y - Y)) * mBoosterSpeed;
			}
			if (rYCell9 != null)
			{
				num31 = Mathf.Sqrt((rYCell9.X - X) * (rYCell9.X - X) + (rYCell9.Y - Y) * (rYCell9.Y - Y)) * mBoosterSpeed;
			}
			if (rYCell12 != null)
			{
				num32 = Mathf.Sqrt((rYCell12.X - X) * (rYCell12.X - X) + (rYCell12.Y - Y) * (rYCell12.Y - Y)) * mBoosterSpeed;
			}
			// Two diagonal rays are launched from this cell. One runs from the top-left endpoint
			// to the bottom-right endpoint, and the other from the bottom-left endpoint to the
			// top-right endpoint.
			RYRayEffect rayEffect5 = RYCellDisplayManager.SharedInstance().getRayEffect();
			rayEffect5.transform.position = base.gameObject.transform.position;
			rayEffect5.StartAnimation((!(rYCell11 != null)) ? base.gameObject.transform.position : rYCell11.transform.position, num30, (!(rYCell12 != null)) ? base.gameObject.transform.position : rYCell12.transform.position, num32, m_cellIndex, IngredientBoosters.eDiagonalBooster);
			RYRayEffect rayEffect6 = RYCellDisplayManager.SharedInstance().getRayEffect();
			rayEffect6.transform.position = base.gameObject.transform.position;
			rayEffect6.StartAnimation((!(rYCell9 != null)) ? base.gameObject.transform.position : rYCell9.transform.position, num31, (!(rYCell10 != null)) ? base.gameObject.transform.position : rYCell10.transform.position, num29, m_cellIndex, IngredientBoosters.e3MovesBooster);
			newCircularBlastEffect(true, m_booster.m_boosterIndex);
		}
		// A broom stick acts only when no blocker sits on this cell. Its ingredient is cleared and
		// the display flag is raised before the board scan runs.
		if (m_cellIndex == IngredientsType.eBroomStick && m_cellBlockerType == IngredientBlockers.eNone)
		{
			m_cellIndex = IngredientsType.eNone;
			m_displayBroomStick = true;
			List<RYCell> list14 = new List<RYCell>();
			// CELL_HOLDER is read as [row, column] across the full TOTAL_ROWS × TOTAL_COLUMNS
			// range. Each slot is dereferenced directly, so every slot must hold a cell. Slots
			// marked eInvalid are left out.
			RYCell[,] cELL_HOLDER = rYGridManager.CELL_HOLDER;
			for (int num33 = 0; num33 < rYGridManager.TOTAL_ROWS; num33++)
			{
				for (int num34 = 0; num34 < rYGridManager.TOTAL_COLUMNS; num34++)
				{
					if (cELL_HOLDER[num33, num34].CELL_TYPE != CellTypes.eInvalid)
					{
						list14.Add(cELL_HOLDER[num33, num34]);
					}
				}
			}
			for (int num35 = 0; num35 < list14.Count; num35++)
			{
				// Unlike the directional sweeps, a null matched list here counts as "not matched",
				// so every board cell can still qualify.
				bool flag = mATCHED_CELLS != null && mATCHED_CELLS.Contains(list14[num35]);
				// The scan excludes this cell, candies, items, other broom sticks and glaze. It
				// also excludes any cell that isCellValidForBoosterDestruction rejects.
				if (!flag && this != list14[num35] && list14[num35].CELL_TYPE != CellTypes.eCandies && list14[num35].CELL_TYPE != CellTypes.eItem && list14[num35].CELL_INDEX != IngredientsType.eBroomStick && list14[num35].CELL_TYPE != CellTypes.eGlaze && isCellValidForBoosterDestruction(list14[num35]))
				{
					// A cell that is still animating is taken only if it carries no booster. A
					// finished cell is taken regardless.
					if (list14[num35].ANIMATION_COMPLETED)
					{
						cellsAffectedBroomStickSide.Add(list14[num35]);
					}
					else if (list14[num35].CELL_BOOSTER == (int)IngredientBoosters.eNone)
					{
						cellsAffectedBroomStickSide.Add(list14[num35]);
					}
				}
			}
		}
		else
		{
			// Lowering the flag on every non-broom call stops a value left over from an earlier
			// call from carrying into this one.
			m_displayBroomStick = false;
		}
		// The blast effects run for every mask, including 0, and only after all the side lists for
		// this call have been filled.
		boosterBlastEffects(boosterType);
		// The coroutine is started last, so it begins only after every list field above holds this
		// call's cells.
		StartCoroutine(playAnimationForAffectedCells());
	}
}
