/*
 * Builds the opening board of a level as a Unity coroutine. It either generates every ingredient
 * cell, or keeps a partial preset layout and generates only its gaps. For hard-fall and custom
 * easy-fall levels, the generated list is reordered so each spawn slot gets a type chosen from its
 * neighbours on a scratch copy of the grid, while m_cells stays untouched until the reveal. Cells
 * are then revealed bottom row first with DOTween scale and spin tweens, one short wait apart, and
 * some non-target types carry a rotator booster. Afterwards the board is snapshotted, level-start
 * flags on the shared player and on this grid are set, and grid details and spawn points are
 * cached.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Facebook.Unity;
using Almevia;
using UnityEngine.EventSystems;

public partial class RYGridManager : MonoBehaviour
{
    #region Intial_Cell_Spawning_Animation

    /// <summary>
    /// Runs across many frames by yielding between cells. The layout check below picks one of two
    /// paths, and both paths end in the same post-spawn sequence at the bottom.
    /// </summary>
    IEnumerator cellSpawnAnimation()
    {
        // Every revealed ingredient cell waits DELAY seconds before the next one, so a grid with
        // 81 ingredient cells spends about 0.81 seconds on the reveal, plus frame rounding.
        const float DELAY = 0.01f;
        // One WaitForSeconds object is built here and yielded for every cell, instead of a new one
        // being allocated per yield.
        WaitForSeconds delayTime = new WaitForSeconds(DELAY);

        // Marks the initial load animation as running on the shared player. It is cleared only
        // near the end of this coroutine, after the last wait.
        RYGamePlayer.SharedInstance().m_InitialLoadAnimation = true;

        // A null result means the level has no preset layout, so every ingredient cell is
        // generated. A non-null array may still hold null entries, and those entries are the cells
        // to fill.
        RYCellDetails[,] cell_layout = RYGridConfigManger.Instance().getIntialCellLayoutForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
        // Read once up front but used only in the preset-layout path, where it sorts the list when
        // the fall type is neither hard fall nor custom easy fall.
        bool overrideWithEasyDist = RYGridConfigManger.Instance().overrideWithEasyDistribution() && RYGridConfigManger.Instance().CanLoadFinalLayout();
        // Started as a separate coroutine and not awaited, so the scene's grid load animation runs
        // alongside the cell reveal.
        StartCoroutine(RYGameSceneManager.SharedInstance().OnGridLoadAnimation());

        if (cell_layout == null)
        {
            int totalCellToGenerate = 0;
            int newCellCount = 0;
            // Scratch grid in which empty spawn slots are marked eBlancingEntity and carry a
            // SPAWN_ID. The reorder steps write chosen types into it so that later slots see
            // earlier choices as neighbours.
            RYCellDetails[,] tempCellDetails = spawnIdCalculationWhenCellLayoutIsNull();

            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (tempCellDetails[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                    {
                        // newCellCount is the number of spawn slots, and therefore the number of
                        // entries taken from the generated list by the reorder steps.
                        newCellCount++;
                    }
                }
            }

            if (cell_layout == null)
            {
                for (int i = m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < m_GridColumnCount; j++)
                    {
                        if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eIngredient)
                        {
                            totalCellToGenerate++;
                        }
                    }
                }
            }

            int randomIndex = 0;
            // Requests newCellCount types for the current level, passing the grid's current item
            // count and candy count as further inputs to the distribution.
            List<Almevia.IngredientsType> nextListToGenerate = RYGridConfigManger.Instance().generateIngredientBasedOnDistribution(newCellCount, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));
            // Target types are each ingredient goal's SubType cast to an ingredient type, with
            // duplicates kept, plus the CELL_INDEX of every glaze cell, added once each.
            List<Almevia.IngredientsType> targetIngredients = new List<Almevia.IngredientsType>();
            for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
            {
                GoalDetail detail = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
                if (detail.GOAL_TYPE == GoalType.eIngredient)
                {
                    Almevia.IngredientsType type = (Almevia.IngredientsType)detail.SubType;
                    targetIngredients.Add(type);
                }
            }

            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eGlaze && !targetIngredients.Contains(m_cells[i ,j].CELL_INDEX))
                    {
                        targetIngredients.Add(m_cells[i, j].CELL_INDEX);
                    }
                }
            }

            // Counts the generated entries that are not targets. The count is taken before any
            // reordering and is the input that decides how many rotator boosters are handed out at
            // the reveal.
            int nonTargetIngredientsCount = 0;
            for (int i = 0; i < nextListToGenerate.Count; i++)
            {
                if (!targetIngredients.Contains(nextListToGenerate[i]))
                {
                    nonTargetIngredientsCount++;
                }
            }

            List<Almevia.IngredientsType> newOrderIngredientList = new List<Almevia.IngredientsType>();
            List<DistributionOrder> distributionOrder = new List<DistributionOrder>();

            // Hard fall pools the first newCellCount types and pins every non-primary type to its
            // own slot. It then gives each remaining slot a primary type that none of its
            // reachable neighbours already has, when the pool still holds one.
            if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == Almevia.CellFallTypes.eHardFall)
            {
                for (int i = 0; i < newCellCount; i++)
                {
                    newOrderIngredientList.Add(nextListToGenerate[i]);
                }

                // Neighbours with one of these counter blockers, or with no blocker at all,
                // restrict the slot's choice; neighbours under any other blocker are ignored.
                List<Almevia.IngredientBlockers> counterBlockerList = new List<Almevia.IngredientBlockers>();
                counterBlockerList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                // Only these five primary types are redistributed by the neighbour checks. Any
                // other generated type keeps the slot it was generated for.
                List<Almevia.IngredientsType> primarytype = new List<Almevia.IngredientsType>();
                primarytype.Add(Almevia.IngredientsType.eFruits);
                primarytype.Add(Almevia.IngredientsType.eSpices);
                primarytype.Add(Almevia.IngredientsType.eMeat);
                primarytype.Add(Almevia.IngredientsType.eMilkProducts);
                primarytype.Add(Almevia.IngredientsType.eVeggies);

                // Walks backwards so that RemoveAt does not shift entries not yet visited.
                // Example: pool [Fruits, X, Meat, Y], with X and Y non-primary, records (3, Y)
                // then (1, X) and leaves the pool as [Fruits, Meat].
                for (int i = newCellCount - 1; i >= 0; i--)
                {
                    if (!primarytype.Contains(newOrderIngredientList[i]))
                    {
                        // Every entry pulled out here is recorded with its own slot index i, so
                        // it keeps its place in the spawn list.
                        DistributionOrder order = new DistributionOrder(i, newOrderIngredientList[i]);
                        distributionOrder.Add(order);
                        newOrderIngredientList.RemoveAt(i);
                    }
                }

                // Visits slots bottom row first, left to right. Each choice is written back into
                // the scratch grid, so a slot visited later sees the type just picked next to it.
                for (int i = m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < m_GridColumnCount; j++)
                    {
                        if (tempCellDetails[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            bool isAlreadyInDistributionOrder = false;
                            for (int index = 0; index < distributionOrder.Count; index++)
                            {
                                // SPAWN_ID is compared with a slot index in the spawn list. A
                                // match means the slot already holds a pinned non-primary type and
                                // is left as it is.
                                if (distributionOrder[index].m_indexInList == tempCellDetails[i, j].SPAWN_ID)
                                {
                                    isAlreadyInDistributionOrder = true;
                                    break;
                                }
                            }

                            if (!isAlreadyInDistributionOrder)
                            {
                                List<RYCellDetails> adjceCell = RYCellDetails.getAdjacentCells(tempCellDetails[i, j], m_GridRowCount, m_GridColumnCount, tempCellDetails);
                                List<Almevia.IngredientsType> selfType = new List<Almevia.IngredientsType>();
                                for (int index = 0; index < adjceCell.Count; index++)
                                {
                                    RYStickUnit stick = RYCellDetails.getInBetweenStick(tempCellDetails[i, j], adjceCell[index], m_horizontalSticks, m_verticalSticks);
                                    // A stick with strength above zero between the two cells
                                    // separates them, so that neighbour's type does not restrict
                                    // this slot.
                                    if (stick != null && stick.STRENGTH > 0)
                                    {
                                        continue;
                                    }

                                    // A neighbour's type is listed once, even when several
                                    // neighbours share it.
                                    if (counterBlockerList.Contains(adjceCell[index].CELL_BLOCKER) || adjceCell[index].CELL_BLOCKER == Almevia.IngredientBlockers.eNone)
                                    {
                                        if (!selfType.Contains(adjceCell[index].INGREDIENT_TYPE))
                                        {
                                            selfType.Add(adjceCell[index].INGREDIENT_TYPE);
                                        }
                                    }
                                }

                                // Candidates start as all five primary types. Types already beside
                                // the slot are removed so the new ingredient avoids sitting next
                                // to its own kind.
                                List<Almevia.IngredientsType> distributionOrderList = new List<Almevia.IngredientsType>();
                                distributionOrderList.Add(Almevia.IngredientsType.eFruits);
                                distributionOrderList.Add(Almevia.IngredientsType.eSpices);
                                distributionOrderList.Add(Almevia.IngredientsType.eMeat);
                                distributionOrderList.Add(Almevia.IngredientsType.eMilkProducts);
                                distributionOrderList.Add(Almevia.IngredientsType.eVeggies);

                                for (int index = 0; index < selfType.Count; index++)
                                {
                                    if (distributionOrderList.Contains(selfType[index]))
                                    {
                                        distributionOrderList.Remove(selfType[index]);
                                    }
                                }

                                // Stays eBlancingEntity when no allowed type is left in the pool.
                                // The slot then acts as a placeholder and is filled from the front
                                // of the pool in the rebuild below.
                                Almevia.IngredientsType newType = IngredientsType.eBlancingEntity;
                                // The shuffle makes the pick random among the allowed types; the
                                // first one still in the pool wins and is removed from the pool.
                                // Example: neighbours Fruits and Meat leave Spices, MilkProducts
                                // and Veggies; if the shuffle puts Veggies first and the pool
                                // holds a Veggies, the slot gets Veggies.
                                distributionOrderList = RYGridConfigManger.Instance().shuffleTheList(distributionOrderList);
                                for (int index = 0; index < distributionOrderList.Count; index++)
                                {
                                    if (newOrderIngredientList.Contains(distributionOrderList[index]))
                                    {
                                        newType = distributionOrderList[index];
                                        newOrderIngredientList.Remove(distributionOrderList[index]);
                                        break;
                                    }
                                }

                                // The order is keyed by the slot's SPAWN_ID, which ties the choice
                                // to a position in the rebuilt list.
                                DistributionOrder order = new DistributionOrder(tempCellDetails[i, j].SPAWN_ID, newType);
                                // Only the type changes; the scratch cell keeps its blocker,
                                // blocker strength and booster data.
                                tempCellDetails[i, j].changeCellTypeTo(newType, tempCellDetails[i, j].CELL_BLOCKER, tempCellDetails[i, j].BLOCKER_STRENGTH, tempCellDetails[i, j].CELL_BOOSTER_DATA);
                                distributionOrder.Add(order);
                            }
                        }
                    }
                }

                // Rebuilds the list slot by slot. A slot with a recorded order takes that type,
                // which can still be eBlancingEntity; every other slot gets eBlancingEntity as a
                // placeholder.
                List<Almevia.IngredientsType> modifiedSpawnlist = new List<Almevia.IngredientsType>();
                for (int i = 0; i < newCellCount; i++)
                {
                    bool blancingEntityFound = false;
                    for (int j = 0; j < distributionOrder.Count; j++)
                    {
                        if (distributionOrder[j].m_indexInList == i)
                        {
                            blancingEntityFound = true;
                            modifiedSpawnlist.Add(distributionOrder[j].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (!blancingEntityFound)
                    {
                        modifiedSpawnlist.Add(Almevia.IngredientsType.eBlancingEntity);
                    }
                }

                // Placeholders take the remaining pool entries in order, one each. This step
                // expects the pool to hold at least as many entries as there are placeholders.
                for (int i = 0; i < newCellCount; i++)
                {
                    if (modifiedSpawnlist[i] == Almevia.IngredientsType.eBlancingEntity)
                    {
                        modifiedSpawnlist[i] = newOrderIngredientList[0];
                        newOrderIngredientList.RemoveAt(0);
                    }
                }

                // The reveal below reads this list one entry per ingredient cell, in the same
                // bottom-up order.
                nextListToGenerate = modifiedSpawnlist;
            }
            else if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == Almevia.CellFallTypes.eCustomEasyFall)
            {
                // Counts neighbours that match type ty, either directly or through a coloured pot
                // that stands for that type; a null list gives 0. Example: neighbours Fruits, a
                // red pot and Meat give 2 for Fruits.
                Func<List<RYCellDetails>, Almevia.IngredientsType, int> selectItemTypeCount = (adjceCell, ty) =>
                {
                    List<Almevia.IngredientBlockers> colorBasedBlockerList = new List<IngredientBlockers>();
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eRedPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eYellowPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eGreenPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.ePinkPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eBrownPot);

                    int typeCount = 0;
                    if (adjceCell != null)
                    {
                        for (int i = 0; i < adjceCell.Count; i++)
                        {
                            if (adjceCell[i].INGREDIENT_TYPE == ty)
                            {
                                typeCount++;
                            }
                            else if(colorBasedBlockerList.Contains(adjceCell[i].CELL_BLOCKER))
                            {
                                Almevia.IngredientsType type = IngredientsType.eNone;
                                // Pot colours map to types as red to Fruits, yellow to
                                // MilkProducts, green to Veggies, pink to Meat and brown to
                                // Spices. The slot loop below uses the same mapping.
                                switch (adjceCell[i].CELL_BLOCKER)
                                {
                                    case Almevia.IngredientBlockers.eRedPot:
                                        type = Almevia.IngredientsType.eFruits;
                                        break;
                                    case Almevia.IngredientBlockers.eYellowPot:
                                        type = Almevia.IngredientsType.eMilkProducts;
                                        break;
                                    case Almevia.IngredientBlockers.eGreenPot:
                                        type = Almevia.IngredientsType.eVeggies;
                                        break;
                                    case Almevia.IngredientBlockers.ePinkPot:
                                        type = Almevia.IngredientsType.eMeat;
                                        break;
                                    case Almevia.IngredientBlockers.eBrownPot:
                                        type = Almevia.IngredientsType.eSpices;
                                        break;
                                }
                                if (type == ty)
                                {
                                    typeCount++;
                                }
                            }
                        }
                    }

                    return typeCount;
                };

                for (int i = 0; i < newCellCount; i++)
                {
                    // Custom easy fall builds its pool, pins non-primary types and rebuilds the
                    // list exactly as hard fall does. Only the choice of type for a free slot
                    // differs.
                    newOrderIngredientList.Add(nextListToGenerate[i]);
                }

                List<Almevia.IngredientBlockers> counterBlockerList = new List<Almevia.IngredientBlockers>();
                counterBlockerList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                List<Almevia.IngredientsType> primarytype = new List<Almevia.IngredientsType>();
                primarytype.Add(Almevia.IngredientsType.eFruits);
                primarytype.Add(Almevia.IngredientsType.eSpices);
                primarytype.Add(Almevia.IngredientsType.eMeat);
                primarytype.Add(Almevia.IngredientsType.eMilkProducts);
                primarytype.Add(Almevia.IngredientsType.eVeggies);

                // Walks backwards so each RemoveAt leaves the indexes still to visit unchanged;
                // pinned entries keep their slot index.
                for (int i = newCellCount - 1; i >= 0; i--)
                {
                    if (!primarytype.Contains(newOrderIngredientList[i]))
                    {
                        DistributionOrder order = new DistributionOrder(i, newOrderIngredientList[i]);
                        distributionOrder.Add(order);
                        newOrderIngredientList.RemoveAt(i);
                    }
                }

                // Bottom row first, left to right; each chosen type is written into the scratch
                // grid before the next slot is handled.
                for (int i = m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < m_GridColumnCount; j++)
                    {
                        if (tempCellDetails[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            bool isAlreadyInDistributionOrder = false;
                            for (int index = 0; index < distributionOrder.Count; index++)
                            {
                                if (distributionOrder[index].m_indexInList == tempCellDetails[i, j].SPAWN_ID)
                                {
                                    isAlreadyInDistributionOrder = true;
                                    break;
                                }
                            }

                            if (!isAlreadyInDistributionOrder)
                            {
                                //if level is generated and then ingredients are spawned in such a way that adjance cell will contain only one ingredient and all other ingredient will be pot or counter blocker of the same type as ingredient
                                //in that case player will not be able to pass the level as he will not be able to get next ingredient type due to blocker.
                                //do the easy fall checks to not make it unlikely for this issue to appear

                                List<Almevia.IngredientsType> distributionOrderList = new List<Almevia.IngredientsType>();
                                distributionOrderList.Add(Almevia.IngredientsType.eFruits);
                                distributionOrderList.Add(Almevia.IngredientsType.eSpices);
                                distributionOrderList.Add(Almevia.IngredientsType.eMeat);
                                distributionOrderList.Add(Almevia.IngredientsType.eMilkProducts);
                                distributionOrderList.Add(Almevia.IngredientsType.eVeggies);

                                // Both neighbour lists are read from the scratch grid. The
                                // non-diagonal list limits the pot check to cells that share an
                                // edge with the slot.
                                List<RYCellDetails> adjceCell = RYCellDetails.getAdjacentCells(tempCellDetails[i, j], m_GridRowCount, m_GridColumnCount, tempCellDetails);
                                List<RYCellDetails> adjceCellNonDiagonal = RYCellDetails.getNonDiagonalAdjacentCells(tempCellDetails[i, j], m_GridRowCount, m_GridColumnCount, tempCellDetails);
                                // Ordered list of preferred types for this slot; earlier entries
                                // win when the type is picked below.
                                List<Almevia.IngredientsType> easyFallTargetList = new List<Almevia.IngredientsType> ();
                                for(int index = 0; index < adjceCell.Count; index++)
                                {
                                    //if adjacent cell is a counter blocker then all cells of that type needs to be checked for easy fall
                                    //if adjacent cell is pot type blocker then non diagonal cells which is of same ingredient need to be checked for easy fall 
                                    if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(adjceCell[index].CELL_BLOCKER) && adjceCellNonDiagonal.Contains(adjceCell[index]))
                                    {
                                        Almevia.IngredientsType type = IngredientsType.eNone;
                                        switch (adjceCell[index].CELL_BLOCKER)
                                        {
                                            case Almevia.IngredientBlockers.eRedPot:
                                                type = Almevia.IngredientsType.eFruits;
                                                break;
                                            case Almevia.IngredientBlockers.eGreenPot:
                                                type = Almevia.IngredientsType.eVeggies;
                                                break;
                                            case Almevia.IngredientBlockers.eBrownPot:
                                                type = Almevia.IngredientsType.eSpices;
                                                break;
                                            case Almevia.IngredientBlockers.eYellowPot:
                                                type = Almevia.IngredientsType.eMilkProducts;
                                                break;
                                            case Almevia.IngredientBlockers.ePinkPot:
                                                type = Almevia.IngredientsType.eMeat;
                                                break;
                                            default:
                                                type = Almevia.IngredientsType.eNone;
                                                break;
                                        }

                                        if (!easyFallTargetList.Contains(type) && distributionOrderList.Contains(type))
                                        {
                                            easyFallTargetList.Add(type);
                                        }
                                    }

                                    // A counter-blocked neighbour in any direction, diagonals
                                    // included, adds its own ingredient type when that type is
                                    // primary and not yet listed.
                                    if (counterBlockerList.Contains(adjceCell[index].CELL_BLOCKER) && !easyFallTargetList.Contains(adjceCell[index].INGREDIENT_TYPE) && distributionOrderList.Contains(adjceCell[index].INGREDIENT_TYPE))
                                    {
                                        easyFallTargetList.Add(adjceCell[index].INGREDIENT_TYPE);
                                    }
                                }

                                // Each of the five passes appends one more primary type that is
                                // not yet listed. After the passes, the list holds every primary
                                // type with the blocker-derived types in front.
                                for (int index = 0; index < 5; index++)
                                {
                                    Almevia.IngredientsType itemType = IngredientsType.eNone;
                                    int placedCount = int.MinValue;
                                    for(int listIndex = 0; listIndex < distributionOrderList.Count; listIndex++)
                                    {
                                        if (!easyFallTargetList.Contains(distributionOrderList[listIndex]))
                                        {
                                            int tagetItemCount = selectItemTypeCount(adjceCell, distributionOrderList[listIndex]);
                                            if(placedCount <= tagetItemCount)
                                            {
                                                itemType = distributionOrderList[listIndex];
                                            }
                                        }
                                    }

                                    if(itemType != Almevia.IngredientsType.eNone && !easyFallTargetList.Contains(itemType))
                                    {
                                        easyFallTargetList.Add(itemType);
                                    }
                                }

                                // Stays eBlancingEntity when none of the listed types is left in
                                // the pool; the slot is then filled from the pool front in the
                                // rebuild.
                                Almevia.IngredientsType newType = IngredientsType.eBlancingEntity;
                                // Takes the earliest listed type still in the pool and removes it
                                // from the pool. Example: an edge-adjacent red pot and a
                                // counter-blocked Meat neighbour give [Fruits, Meat, ...]; if the
                                // pool holds a Fruits, the slot gets Fruits, otherwise Meat is
                                // tried next.
                                for (int index = 0; index < easyFallTargetList.Count; index++)
                                {
                                    if (newOrderIngredientList.Contains(easyFallTargetList[index]))
                                    {
                                        newType = easyFallTargetList[index];
                                        newOrderIngredientList.Remove(easyFallTargetList[index]);
                                        break;
                                    }
                                }

                                // Recorded by SPAWN_ID and written into the scratch grid with the
                                // cell's blocker, strength and booster data unchanged.
                                DistributionOrder order = new DistributionOrder(tempCellDetails[i, j].SPAWN_ID, newType);
                                tempCellDetails[i, j].changeCellTypeTo(newType, tempCellDetails[i, j].CELL_BLOCKER, tempCellDetails[i, j].BLOCKER_STRENGTH, tempCellDetails[i, j].CELL_BOOSTER_DATA);
                                distributionOrder.Add(order);
                            }
                        }
                    }
                }

                // Same slot-by-slot rebuild as hard fall: recorded orders fill their slots and the
                // rest become eBlancingEntity placeholders.
                List<Almevia.IngredientsType> modifiedSpawnlist = new List<Almevia.IngredientsType>();
                for (int i = 0; i < newCellCount; i++)
                {
                    bool blancingEntityFound = false;
                    for (int j = 0; j < distributionOrder.Count; j++)
                    {
                        if (distributionOrder[j].m_indexInList == i)
                        {
                            blancingEntityFound = true;
                            modifiedSpawnlist.Add(distributionOrder[j].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (!blancingEntityFound)
                    {
                        modifiedSpawnlist.Add(Almevia.IngredientsType.eBlancingEntity);
                    }
                }

                // Placeholders are filled in slot order from the front of the remaining pool, one
                // entry each.
                for (int i = 0; i < newCellCount; i++)
                {
                    if (modifiedSpawnlist[i] == Almevia.IngredientsType.eBlancingEntity)
                    {
                        modifiedSpawnlist[i] = newOrderIngredientList[0];
                        newOrderIngredientList.RemoveAt(0);
                    }
                }

                nextListToGenerate = modifiedSpawnlist;
            }

            // Number of rotator boosters to hand out. During the reveal, each booster goes to the
            // next non-target type placed, until the count reaches zero.
            int magicalIngredientToGenerate = RYGridConfigManger.Instance().generateMagicalIngredientBasedOnDistribution(nonTargetIngredientsCount, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));
            // One-second pause before the first cell appears; the level-start sound then plays
            // once for the whole reveal.
            yield return new WaitForSeconds(1.0f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredients_popup_levelstart_01);
            // Reveal runs bottom row first, left to right, and consumes one list entry per
            // ingredient cell. The list must hold at least as many entries as there are ingredient
            // cells.
            for (int i = m_GridRowCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eIngredient)
                    {
                        Almevia.IngredientsType typeGen = (Almevia.IngredientsType)Almevia.IngredientsType.eFruits;
                        int boostertype = 0;

                        typeGen = nextListToGenerate[randomIndex];
                        randomIndex++;
                        
                        if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid)
                        {
                            // Example: with a count of 2, the first two non-target types placed
                            // get the rotator booster at strength 1, and every later cell spawns
                            // plain.
                            if (!targetIngredients.Contains(typeGen) && magicalIngredientToGenerate > 0)
                            {
                                BoosterData data = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                                // The blocker is cleared and its strength set to 0, so a generated
                                // cell always starts unblocked.
                                m_cells[i, j].changeCellTypeTo(typeGen, Almevia.IngredientBlockers.eNone, 0, data);
                                magicalIngredientToGenerate--;
                            }
                            else
                            {
                                m_cells[i, j].changeCellTypeTo(typeGen, Almevia.IngredientBlockers.eNone, 0, null);
                            }
                        }
                        // Redraws the cell with its new type before the tweens start.
                        m_cells[i, j].updateCellDisplay(true);
                        m_cells[i, j].playCellAnimation(Almevia.CellAnimations.eIdle);
                        // From() makes the cell grow from zero to its current scale over 0.2
                        // seconds.
                        m_cells[i, j].gameObject.transform.DOScale(Vector3.zero, 0.2f).From();
                        m_cells[i, j].playCellAnimation(Almevia.CellAnimations.eIdle);
                        m_cells[i, j].changeShader(RYCellDisplayManager.SharedInstance().getNormalShader());
                        // Relative From() starts the cell 180 degrees ahead of its current
                        // rotation and turns it back over 0.25 seconds; two loops play the turn
                        // twice.
                        m_cells[i, j].gameObject.transform.DORotate(new Vector3(0, 0, 180), 0.25f).SetRelative().From().SetLoops(2);

                        // Yields once per ingredient cell, so the delay staggers the reveal;
                        // non-ingredient cells cost no time.
                        yield return delayTime;
                    }
                }
            }
        }
        else
        {
            // Scratch grid for the preset path; spawn IDs here are worked out with the preset
            // entries taken into account.
            RYCellDetails[,] tempCellDetails = spawnIdCalculationWithPartialCellLayout();
            // Only ingredient cells whose layout entry is null count as gaps, and the gap count
            // sets how many types are generated.
            int totalEmptySpacesToFill = 0;
            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eIngredient)
                    {
                        RYCellDetails cell_details = cell_layout[i, j];
                        if (cell_details == null)
                        {
                            totalEmptySpacesToFill++;
                        }
                    }
                }
            }

            // Items and candies are counted from the non-null preset entries only, and these
            // counts are passed to the list request for the gaps.
            int itemsCountInGrid = 0;
            int candiesCountInGrid = 0;
            if (cell_layout != null)
            {
                for (int i = 0; i < m_GridRowCount; i++)
                {
                    for (int j = 0; j < m_GridColumnCount; j++)
                    {
                        RYCellDetails cell_details = cell_layout[i, j];
                        if (cell_details != null)
                        {
                            if (RYGamePlayer.SharedInstance().kItemTypesIngredients.Contains(cell_details.INGREDIENT_TYPE))
                            {
                                itemsCountInGrid++;
                            }

                            if (RYGamePlayer.SharedInstance().IsCandyTypeIngredient(cell_details.INGREDIENT_TYPE))
                            {
                                candiesCountInGrid++;
                            }
                        }
                    }
                }
            }


            // Requests exactly totalEmptySpacesToFill types; preset cells take nothing from this
            // list.
            List<Almevia.IngredientsType> nextListToGenerate = RYGridConfigManger.Instance().generateIngredientBasedOnDistribution(totalEmptySpacesToFill, RYGamePlayer.SharedInstance().CURRENT_LEVEL, itemsCountInGrid, candiesCountInGrid);
            // Built the same way as in the generated path: goal SubTypes with duplicates kept,
            // then glaze CELL_INDEX values added once each.
            List<Almevia.IngredientsType> targetIngredients = new List<Almevia.IngredientsType>();
            for (int i = 0; i < RYGamePlayer.SharedInstance().GOAL_DETAILS.Count; i++)
            {
                GoalDetail detail = RYGamePlayer.SharedInstance().GOAL_DETAILS[i];
                if (detail.GOAL_TYPE == GoalType.eIngredient)
                {
                    Almevia.IngredientsType type = (Almevia.IngredientsType)detail.SubType;
                    targetIngredients.Add(type);
                }
            }

            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eGlaze && !targetIngredients.Contains(m_cells[i, j].CELL_INDEX))
                    {
                        targetIngredients.Add(m_cells[i, j].CELL_INDEX);
                    }
                }
            }

            // Counted on the list before it is reordered or sorted, and used only to size the
            // rotator booster count.
            int nonTargetIngredientsCount = 0;
            for (int i = 0; i < nextListToGenerate.Count; i++)
            {
                if (!targetIngredients.Contains(nextListToGenerate[i]))
                {
                    nonTargetIngredientsCount++;
                }
            }

            // Unlike the list request above, this call uses the grid-wide item and candy totals
            // rather than the preset-only counts.
            int magicalIngredientToGenerate = RYGridConfigManger.Instance().generateMagicalIngredientBasedOnDistribution(nonTargetIngredientsCount, RYGamePlayer.SharedInstance().CURRENT_LEVEL, getTotalItemsORCandiesCountInGrid(true), getTotalItemsORCandiesCountInGrid(false));
            List<Almevia.IngredientsType> newOrderIngredientList = new List<Almevia.IngredientsType>();
            List<DistributionOrder> distributionOrder = new List<DistributionOrder>();

            // In this path the one-second pause and the start sound come before the reordering, so
            // the list work runs right after the wait.
            yield return new WaitForSeconds(1.0f);
            RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ingredients_popup_levelstart_01);
            // Same hard-fall reorder as in the generated path, but sized by the number of gaps.
            if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == Almevia.CellFallTypes.eHardFall)
            {
                // Declared outside the loop because the reverse pinning loop below reuses it.
                int count;
                for (count = 0; count < totalEmptySpacesToFill; count++)
                {
                    newOrderIngredientList.Add(nextListToGenerate[count]);
                }

                List<Almevia.IngredientBlockers> counterBlockerList = new List<Almevia.IngredientBlockers>();
                counterBlockerList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                List<Almevia.IngredientsType> primarytype = new List<Almevia.IngredientsType>();
                primarytype.Add(Almevia.IngredientsType.eFruits);
                primarytype.Add(Almevia.IngredientsType.eSpices);
                primarytype.Add(Almevia.IngredientsType.eMeat);
                primarytype.Add(Almevia.IngredientsType.eMilkProducts);
                primarytype.Add(Almevia.IngredientsType.eVeggies);

                // Backward walk, so removals never shift indexes not yet checked; each non-primary
                // type is pinned to its own slot.
                for (count = totalEmptySpacesToFill - 1; count >= 0; count--)
                {
                    if (!primarytype.Contains(newOrderIngredientList[count]))
                    {
                        DistributionOrder order = new DistributionOrder(count, newOrderIngredientList[count]);
                        distributionOrder.Add(order);
                        newOrderIngredientList.RemoveAt(count);
                    }
                }

                // Bottom row first, left to right; only scratch cells still marked as spawn slots
                // are handled.
                for (int i = m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < m_GridColumnCount; j++)
                    {
                        if (tempCellDetails[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            bool isAlreadyInDistributionOrder = false;
                            for (int index = 0; index < distributionOrder.Count; index++)
                            {
                                if (distributionOrder[index].m_indexInList == tempCellDetails[i, j].SPAWN_ID)
                                {
                                    isAlreadyInDistributionOrder = true;
                                    break;
                                }
                            }

                            if (!isAlreadyInDistributionOrder)
                            {
                                // Neighbours behind a stick with strength above zero, or under a
                                // blocker other than a counter blocker, do not restrict the
                                // choice.
                                List<RYCellDetails> adjceCell = RYCellDetails.getAdjacentCells(tempCellDetails[i, j], m_GridRowCount, m_GridColumnCount, tempCellDetails);
                                List<Almevia.IngredientsType> selfType = new List<Almevia.IngredientsType>();
                                for (int index = 0; index < adjceCell.Count; index++)
                                {
                                    RYStickUnit stick = RYCellDetails.getInBetweenStick(tempCellDetails[i, j], adjceCell[index], m_horizontalSticks, m_verticalSticks);
                                    if (stick != null && stick.STRENGTH > 0)
                                    {
                                        continue;
                                    }

                                    if (counterBlockerList.Contains(adjceCell[index].CELL_BLOCKER) || adjceCell[index].CELL_BLOCKER == Almevia.IngredientBlockers.eNone)
                                    {
                                        if (!selfType.Contains(adjceCell[index].INGREDIENT_TYPE))
                                        {
                                            selfType.Add(adjceCell[index].INGREDIENT_TYPE);
                                        }
                                    }
                                }

                                List<Almevia.IngredientsType> distributionOrderList = new List<Almevia.IngredientsType>();
                                distributionOrderList.Add(Almevia.IngredientsType.eFruits);
                                distributionOrderList.Add(Almevia.IngredientsType.eSpices);
                                distributionOrderList.Add(Almevia.IngredientsType.eMeat);
                                distributionOrderList.Add(Almevia.IngredientsType.eMilkProducts);
                                distributionOrderList.Add(Almevia.IngredientsType.eVeggies);

                                for (int index = 0; index < selfType.Count; index++)
                                {
                                    if (distributionOrderList.Contains(selfType[index]))
                                    {
                                        distributionOrderList.Remove(selfType[index]);
                                    }
                                }

                                // If no allowed type is left in the pool, the slot keeps
                                // eBlancingEntity and takes the pool's front entry in the rebuild.
                                Almevia.IngredientsType newType = IngredientsType.eBlancingEntity;
                                // Shuffled so that the pick among allowed types is random; the
                                // first type still in the pool is taken.
                                distributionOrderList = RYGridConfigManger.Instance().shuffleTheList(distributionOrderList);
                                for (int index = 0; index < distributionOrderList.Count; index++)
                                {
                                    if (newOrderIngredientList.Contains(distributionOrderList[index]))
                                    {
                                        newType = distributionOrderList[index];
                                        newOrderIngredientList.Remove(distributionOrderList[index]);
                                        break;
                                    }
                                }

                                DistributionOrder order = new DistributionOrder(tempCellDetails[i, j].SPAWN_ID, newType);
                                tempCellDetails[i, j].changeCellTypeTo(newType, tempCellDetails[i, j].CELL_BLOCKER, tempCellDetails[i, j].BLOCKER_STRENGTH, tempCellDetails[i, j].CELL_BOOSTER_DATA);
                                distributionOrder.Add(order);
                            }
                        }
                    }
                }

                // A slot whose index matches a recorded SPAWN_ID takes that type; any other slot
                // becomes a placeholder.
                List<Almevia.IngredientsType> modifiedSpawnlist = new List<Almevia.IngredientsType>();
                for (int i = 0; i < totalEmptySpacesToFill; i++)
                {
                    bool blancingEntityFound = false;
                    for (int j = 0; j < distributionOrder.Count; j++)
                    {
                        if (distributionOrder[j].m_indexInList == i)
                        {
                            blancingEntityFound = true;
                            modifiedSpawnlist.Add(distributionOrder[j].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (!blancingEntityFound)
                    {
                        modifiedSpawnlist.Add(Almevia.IngredientsType.eBlancingEntity);
                    }
                }

                // Fills placeholders in slot order from the remaining pool; the pool is expected
                // to have one entry for every placeholder.
                for (int i = 0; i < totalEmptySpacesToFill; i++)
                {
                    if (modifiedSpawnlist[i] == Almevia.IngredientsType.eBlancingEntity)
                    {
                        modifiedSpawnlist[i] = newOrderIngredientList[0];
                        newOrderIngredientList.RemoveAt(0);
                    }
                }

                nextListToGenerate = modifiedSpawnlist;
            }
            else if (RYGamePlayer.SharedInstance().CELL_FALL_TYPE == Almevia.CellFallTypes.eCustomEasyFall)
            {
                // Same neighbour counter as in the generated path, counting direct matches and
                // pots mapped to type ty.
                Func<List<RYCellDetails>, Almevia.IngredientsType, int> selectItemTypeCount = (adjceCell, ty) =>
                {
                    List<Almevia.IngredientBlockers> colorBasedBlockerList = new List<IngredientBlockers>();
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eRedPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eYellowPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eGreenPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.ePinkPot);
                    colorBasedBlockerList.Add(Almevia.IngredientBlockers.eBrownPot);

                    int typeCount = 0;
                    if (adjceCell != null)
                    {
                        for (int i = 0; i < adjceCell.Count; i++)
                        {
                            if (adjceCell[i].INGREDIENT_TYPE == ty)
                            {
                                typeCount++;
                            }
                            else if (colorBasedBlockerList.Contains(adjceCell[i].CELL_BLOCKER))
                            {
                                Almevia.IngredientsType type = IngredientsType.eNone;
                                switch (adjceCell[i].CELL_BLOCKER)
                                {
                                    case Almevia.IngredientBlockers.eRedPot:
                                        type = Almevia.IngredientsType.eFruits;
                                        break;
                                    case Almevia.IngredientBlockers.eYellowPot:
                                        type = Almevia.IngredientsType.eMilkProducts;
                                        break;
                                    case Almevia.IngredientBlockers.eGreenPot:
                                        type = Almevia.IngredientsType.eVeggies;
                                        break;
                                    case Almevia.IngredientBlockers.ePinkPot:
                                        type = Almevia.IngredientsType.eMeat;
                                        break;
                                    case Almevia.IngredientBlockers.eBrownPot:
                                        type = Almevia.IngredientsType.eSpices;
                                        break;
                                }
                                if (type == ty)
                                {
                                    typeCount++;
                                }
                            }
                        }
                    }

                    return typeCount;
                };

                // Pool of the generated types for the gaps, before pinning.
                for (int count = 0; count < totalEmptySpacesToFill; count++)
                {
                    newOrderIngredientList.Add(nextListToGenerate[count]);
                }

                List<Almevia.IngredientBlockers> counterBlockerList = new List<Almevia.IngredientBlockers>();
                counterBlockerList.Add(Almevia.IngredientBlockers.eNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eMovingCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorNormalCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorStagnantCounterBlocker);
                counterBlockerList.Add(Almevia.IngredientBlockers.eColorMovingCounterBlocker);
                List<Almevia.IngredientsType> primarytype = new List<Almevia.IngredientsType>();
                primarytype.Add(Almevia.IngredientsType.eFruits);
                primarytype.Add(Almevia.IngredientsType.eSpices);
                primarytype.Add(Almevia.IngredientsType.eMeat);
                primarytype.Add(Almevia.IngredientsType.eMilkProducts);
                primarytype.Add(Almevia.IngredientsType.eVeggies);

                // Pins non-primary types to their slots, walking backwards so that removal indexes
                // stay valid.
                for (int i = totalEmptySpacesToFill - 1; i >= 0; i--)
                {
                    if (!primarytype.Contains(newOrderIngredientList[i]))
                    {
                        DistributionOrder order = new DistributionOrder(i, newOrderIngredientList[i]);
                        distributionOrder.Add(order);
                        newOrderIngredientList.RemoveAt(i);
                    }
                }

                // Slots are handled bottom row first; earlier choices are visible as neighbours to
                // later slots through the scratch grid.
                for (int i = m_GridRowCount - 1; i >= 0; i--)
                {
                    for (int j = 0; j < m_GridColumnCount; j++)
                    {
                        if (tempCellDetails[i, j].INGREDIENT_TYPE == Almevia.IngredientsType.eBlancingEntity)
                        {
                            bool isAlreadyInDistributionOrder = false;
                            for (int index = 0; index < distributionOrder.Count; index++)
                            {
                                if (distributionOrder[index].m_indexInList == tempCellDetails[i, j].SPAWN_ID)
                                {
                                    isAlreadyInDistributionOrder = true;
                                    break;
                                }
                            }

                            if (!isAlreadyInDistributionOrder)
                            {
                                //if level is generated and then ingredients are spawned in such a way that adjance cell will contain only one ingredient and all other ingredient will be pot or counter blocker of the same type as ingredient
                                //in that case player will not be able to pass the level as he will not be able to get next ingredient type due to blocker.
                                //do the easy fall checks to not make it unlikely for this issue to appear

                                List<Almevia.IngredientsType> distributionOrderList = new List<Almevia.IngredientsType>();
                                distributionOrderList.Add(Almevia.IngredientsType.eFruits);
                                distributionOrderList.Add(Almevia.IngredientsType.eSpices);
                                distributionOrderList.Add(Almevia.IngredientsType.eMeat);
                                distributionOrderList.Add(Almevia.IngredientsType.eMilkProducts);
                                distributionOrderList.Add(Almevia.IngredientsType.eVeggies);

                                // All neighbours are used for counter blockers, while only
                                // edge-sharing ones are used for pots.
                                List<RYCellDetails> adjceCell = RYCellDetails.getAdjacentCells(tempCellDetails[i, j], m_GridRowCount, m_GridColumnCount, tempCellDetails);
                                List<RYCellDetails> adjceCellNonDiagonal = RYCellDetails.getNonDiagonalAdjacentCells(tempCellDetails[i, j], m_GridRowCount, m_GridColumnCount, tempCellDetails);
                                List<Almevia.IngredientsType> easyFallTargetList = new List<Almevia.IngredientsType>();
                                for (int index = 0; index < adjceCell.Count; index++)
                                {
                                    //if adjacent cell is a counter blocker then all cells of that type needs to be checked for easy fall
                                    //if adjacent cell is pot type blocker then non diagonal cells which is of same ingredient need to be checked for easy fall 
                                    if (RYGamePlayer.SharedInstance().IsColorSpecificBlocker(adjceCell[index].CELL_BLOCKER) && adjceCellNonDiagonal.Contains(adjceCell[index]))
                                    {
                                        Almevia.IngredientsType type = IngredientsType.eNone;
                                        switch (adjceCell[index].CELL_BLOCKER)
                                        {
                                            case Almevia.IngredientBlockers.eRedPot:
                                                type = Almevia.IngredientsType.eFruits;
                                                break;
                                            case Almevia.IngredientBlockers.eGreenPot:
                                                type = Almevia.IngredientsType.eVeggies;
                                                break;
                                            case Almevia.IngredientBlockers.eBrownPot:
                                                type = Almevia.IngredientsType.eSpices;
                                                break;
                                            case Almevia.IngredientBlockers.eYellowPot:
                                                type = Almevia.IngredientsType.eMilkProducts;
                                                break;
                                            case Almevia.IngredientBlockers.ePinkPot:
                                                type = Almevia.IngredientsType.eMeat;
                                                break;
                                            default:
                                                type = Almevia.IngredientsType.eNone;
                                                break;
                                        }

                                        if (!easyFallTargetList.Contains(type) && distributionOrderList.Contains(type))
                                        {
                                            easyFallTargetList.Add(type);
                                        }
                                    }

                                    if (counterBlockerList.Contains(adjceCell[index].CELL_BLOCKER) && !easyFallTargetList.Contains(adjceCell[index].INGREDIENT_TYPE) && distributionOrderList.Contains(adjceCell[index].INGREDIENT_TYPE))
                                    {
                                        easyFallTargetList.Add(adjceCell[index].INGREDIENT_TYPE);
                                    }
                                }

                                // Five passes, one per primary type, append the types not yet
                                // preferred so that every primary type ends up listed.
                                for (int index = 0; index < 5; index++)
                                {
                                    Almevia.IngredientsType itemType = IngredientsType.eNone;
                                    int placedCount = int.MinValue;
                                    for (int listIndex = 0; listIndex < distributionOrderList.Count; listIndex++)
                                    {
                                        if (!easyFallTargetList.Contains(distributionOrderList[listIndex]))
                                        {
                                            int tagetItemCount = selectItemTypeCount(adjceCell, distributionOrderList[listIndex]);
                                            if (placedCount <= tagetItemCount)
                                            {
                                                itemType = distributionOrderList[listIndex];
                                            }
                                        }
                                    }

                                    if (itemType != Almevia.IngredientsType.eNone && !easyFallTargetList.Contains(itemType))
                                    {
                                        easyFallTargetList.Add(itemType);
                                    }
                                }

                                // The earliest preferred type still in the pool is taken; if none
                                // is left, the slot stays a placeholder.
                                Almevia.IngredientsType newType = IngredientsType.eBlancingEntity;
                                for (int index = 0; index < easyFallTargetList.Count; index++)
                                {
                                    if (newOrderIngredientList.Contains(easyFallTargetList[index]))
                                    {
                                        newType = easyFallTargetList[index];
                                        newOrderIngredientList.Remove(easyFallTargetList[index]);
                                        break;
                                    }
                                }

                                // Keyed by SPAWN_ID so the rebuild can put the type back at its
                                // slot index.
                                DistributionOrder order = new DistributionOrder(tempCellDetails[i, j].SPAWN_ID, newType);
                                tempCellDetails[i, j].changeCellTypeTo(newType, tempCellDetails[i, j].CELL_BLOCKER, tempCellDetails[i, j].BLOCKER_STRENGTH, tempCellDetails[i, j].CELL_BOOSTER_DATA);
                                distributionOrder.Add(order);
                            }
                        }
                    }
                }

                // Rebuilds the list by slot index, with eBlancingEntity marking slots that have no
                // recorded type.
                List<Almevia.IngredientsType> modifiedSpawnlist = new List<Almevia.IngredientsType>();
                for (int i = 0; i < totalEmptySpacesToFill; i++)
                {
                    bool blancingEntityFound = false;
                    for (int j = 0; j < distributionOrder.Count; j++)
                    {
                        if (distributionOrder[j].m_indexInList == i)
                        {
                            blancingEntityFound = true;
                            modifiedSpawnlist.Add(distributionOrder[j].m_ingredientToPlace);
                            break;
                        }
                    }

                    if (!blancingEntityFound)
                    {
                        modifiedSpawnlist.Add(Almevia.IngredientsType.eBlancingEntity);
                    }
                }

                // Each placeholder consumes the front pool entry, in slot order.
                for (int i = 0; i < totalEmptySpacesToFill; i++)
                {
                    if (modifiedSpawnlist[i] == Almevia.IngredientsType.eBlancingEntity)
                    {
                        modifiedSpawnlist[i] = newOrderIngredientList[0];
                        newOrderIngredientList.RemoveAt(0);
                    }
                }

                nextListToGenerate = modifiedSpawnlist;
            }
            else if (overrideWithEasyDist)
            {
                // The first argument is compared with the second, so the list ends up in ascending
                // enum order and equal types sit together. Gaps are then filled in that order,
                // bottom row first. Example: [Meat, Fruits, Meat] becomes [Fruits, Meat, Meat] or
                // [Meat, Meat, Fruits], depending on the enum's values.
                nextListToGenerate.Sort(delegate (Almevia.IngredientsType c2, Almevia.IngredientsType c1)
                {
                    return c2.CompareTo(c1);
                });
            }

            // Advances only when a gap is filled, so preset cells do not consume list entries.
            int cell_count = 0;
            for (int i = m_GridRowCount - 1; i >= 0; i--)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    if (m_cells[i, j].CELL_TYPE == Almevia.CellTypes.eIngredient)
                    {
                        // A non-null entry copies the preset cell; a null entry is a gap filled
                        // from the generated list.
                        RYCellDetails cell_details = cell_layout[i, j];
                        if (m_cells[i, j].CELL_TYPE != CellTypes.eInvalid)
                        {
                            if (cell_details == null)
                            {
                                // Booster rule as in the generated path: while the count lasts,
                                // non-target types placed in gaps get a rotator booster at
                                // strength 1.
                                if (!targetIngredients.Contains(nextListToGenerate[cell_count]) && magicalIngredientToGenerate > 0)
                                {
                                    BoosterData data = new BoosterData(IngredientBoosters.eIngredientRotator, 1);
                                    m_cells[i, j].changeCellTypeTo(nextListToGenerate[cell_count++], Almevia.IngredientBlockers.eNone, 0, data);
                                    magicalIngredientToGenerate--;
                                }
                                else
                                {
                                    m_cells[i, j].changeCellTypeTo(nextListToGenerate[cell_count++], Almevia.IngredientBlockers.eNone, 0, null);
                                }
                            }
                            else
                            {
                                m_cells[i, j].changeCellTypeTo(cell_details);
                                //since change cell type to is setting cell spawn type as 'eTileFall' by default this needs to be changed
                                m_cells[i, j].SPAWN_TYPE = cell_details.SPAWN_TYPE;
                                //for some reason colors eaters are the only cells which does not get correctly positioned on board reset
                                //this fixes is for time being but could fail if they ever move ingredient in different cell
                                if (m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eColorEater || m_cells[i, j].CELL_BLOCKER == Almevia.IngredientBlockers.eSelfSameColorEater)
                                {
                                    m_cells[i, j].positionIngredientForColorEater();
                                }
                            }
                        }

                        // Preset and generated cells get the same redraw, grow-in and spin tweens.
                        m_cells[i, j].updateCellDisplay(true);
                        m_cells[i, j].gameObject.transform.DOScale(Vector3.zero, 0.2f).From();
                        m_cells[i, j].playCellAnimation(Almevia.CellAnimations.eIdle);
                        m_cells[i, j].gameObject.transform.DORotate(new Vector3(0, 0, 180), 0.25f).SetRelative().From().SetLoops(2);

                        // One staggered wait per ingredient cell, preset or generated.
                        yield return delayTime;
                    }
                    // Runs for every cell in the grid, ingredient or not, and without a wait.
                    m_cells[i, j].changeShader(RYCellDisplayManager.SharedInstance().getNormalShader());
                }
            }
        }

        // Gives the last tweens time to play before the board is read.
        yield return new WaitForSeconds(0.5f);

        // The snapshot is taken only after every cell has its final type, so it records the fully
        // spawned board.
        saveIntialCellState();

        // Set after the snapshot; other code can read it to tell that the first spawn has
        // finished.
        RYGamePlayer.SharedInstance().CELLS_SPAWNED_FIRST_TIME = true;

        // Tile-fall precalculation runs only for levels configured to auto fill.
        if (RYGridConfigManger.Instance().getAutoFillForLevel())
        {
            preTileFallCalculations();
        }

        // On level 1 or lower the chef animation starts as its own coroutine and is not awaited.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 1)
        {
            StartCoroutine(RYGameSceneManager.SharedInstance().mChefController.PlayChefEnableAnimation());
        }

        // Called after saveIntialCellState, so its change is not part of the saved state.
        setOneNoisyRat();
        yield return new WaitForSeconds(0.5f);

        // Both flags are set only after the final half-second wait, so code that polls them sees
        // the reveal as finished only once the board has settled.
        RYGamePlayer.SharedInstance().m_InitialLoadAnimation = false;
        mCellSpawnAnimationCompleted = true;

        // Caching runs last, on the board as it stands after the reveal and the post-spawn steps.
        CacheCurrentGridDetails();
        CacheSpawnPointsForBreadAndPopCorn();
    }

    #endregion
}
