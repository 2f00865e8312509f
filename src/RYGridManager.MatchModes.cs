/*
 * Handles the grid's touch-driven play modes and the stick lookups between tiles. A press arrives
 * at pointerDownOn, which sends it to the first-click handler that starts a match chain, or to
 * replacer mode, depending on the current play state. The row-column blaster and color bomb
 * coroutines resolve a booster across the board. Both coroutines share the matched,
 * booster-selected and grid-cell state with the rest of the partial class, mark the grid busy,
 * score and animate the affected cells, and then hand off to tile-fall or recipe completion. The
 * stick helpers map a tile pair, or a tile side, onto the horizontal and vertical stick arrays.
 */
using UnityEngine;
using System.Collections;
using Almevia;
using DG.Tweening;
using System;
using System.Collections.Generic;

using System.Diagnostics;

using Debug = UnityEngine.Debug;

/// <summary>
/// Handles the process of the Grid Manager
/// Deals with match making between ingredients
/// Triggers falling of ingredient and in match making mode
/// </summary>
public partial class RYGridManager : MonoBehaviour
{
    #region GamePlayModes

    /// <summary>
    /// Starts a match chain from the first cell the player presses, provided nothing is already
    /// selected and moves remain. While a forced tutorial is active, the press only passes the
    /// early checks and changes nothing. Otherwise the cell is validated against any ingredient
    /// tutorial, added as the chain's first cell, and cells of other ingredient types are greyed
    /// out so the player can see what can be chained next.
    /// </summary>
    private void matchMakingModeFirstClick(RYCell inCell)
    {
        bool ForcedTutorial = RYTutorialManager.SharedInstance().FORCED_TUTORIAL;
        var activeTutorial =  RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
        // The click counts as a forced tutorial when the tutorial manager says so, or when the
        // current tutorial's ID is one of the listed values.
        ForcedTutorial = ForcedTutorial || ((activeTutorial != null) && (
                (activeTutorial.TUTORIAL_ID == 333) || (activeTutorial.TUTORIAL_ID == 336)
                 || (activeTutorial.TUTORIAL_ID == 327) || (activeTutorial.TUTORIAL_ID == 324)
                 || (activeTutorial.TUTORIAL_ID == 330) 
                ));

        // The list is created lazily, so the count checks below never run on a null list.
        if (m_matchedCells == null)
        {
            m_matchedCells = new List<RYCell>();
        }

        // A chain already in progress means this press is not a first click, so it is ignored and
        // the existing selection stays untouched.
        if (m_matchedCells.Count > 0)
        {
            return;
        }

        bool tryingToSelectDuplicate = false;
        for (int i = 0; i < m_matchedCells.Count; ++i)
        {
            if (m_matchedCells[i] == inCell)
            {
                tryingToSelectDuplicate = true;
                break;
            }
        }

        // With zero or fewer moves left, no new chain may start.
        if (RYGamePlayer.SharedInstance().REMAINING_MOVES <= 0)
        {
            return;
        }

        if (tryingToSelectDuplicate == true && m_matchedCells.Count > 0)
        {
            return;
        }


        // Everything below runs only outside forced tutorials. canChain starts true and is cleared
        // only when an ingredient tutorial rejects the pressed cell.
        if (!ForcedTutorial)
        {
            stopAllCollectibleAnimation();
            
            bool canChain = true;
            if (RYTutorialManager.SharedInstance().HAS_NEXT_TUTORIAL)
            {
                var  tutorialDetails= RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
                if (tutorialDetails != null)
                {
                    // In an ingredient tutorial the chain must start on the cell named by the
                    // first MATCH_CELLS entry, or on the last entry when CAN_REVERSE_MATCH is set.
                    // m_tutorialForwadMatching records which end the player picked.
                    if (tutorialDetails.TUTORIAL_TYPE == TutorialType.eIngredientTutorial)
                    {
                        bool canReverseMatch = tutorialDetails.CAN_REVERSE_MATCH;
                        // MATCH_CELLS entries are cell IDs that get converted to integers and then
                        // split into a row and a column. An entry that is not numeric makes
                        // Convert.ToInt32 throw.
                        int rowIndex = getRowIndexById(System.Convert.ToInt32(tutorialDetails.MATCH_CELLS[0]));
                        int colIndex = getColumnIndexById(System.Convert.ToInt32(tutorialDetails.MATCH_CELLS[0]));
                        
                        int rowIndex1 = getRowIndexById(System.Convert.ToInt32(tutorialDetails.MATCH_CELLS[tutorialDetails.MATCH_CELLS.Count-1]));
                        int colIndex1 = getColumnIndexById(System.Convert.ToInt32(tutorialDetails.MATCH_CELLS[tutorialDetails.MATCH_CELLS.Count-1]));
                        if ( inCell.X == rowIndex && inCell.Y == colIndex)
                        {
                            m_tutorialForwadMatching = true;
                        }
                        // When the first and last entries name the same cell and reverse matching
                        // is allowed, this second check wins and sets the direction to backward.
                        if ( inCell.X == rowIndex1 && inCell.Y == colIndex1)
                        {
                            if (canReverseMatch)
                            {
                                m_tutorialForwadMatching = false;
                            }
                        }

                        if ((inCell.X == rowIndex && inCell.Y == colIndex) || (canReverseMatch && inCell.X == rowIndex1 && inCell.Y == colIndex1))
                        {
                            canChain = true;
                            TutorialUIRelatedData tutorialUIRelatedData = new TutorialUIRelatedData(TutorialScreenCommand.eShow,new List<TutorialElements>() {TutorialElements.eTutorialDialogue,TutorialElements.eTutorialChef});
                        }
                        else
                        {
                            canChain = false;
                        }
                    }else if (tutorialDetails.TUTORIAL_TYPE == TutorialType.eGamePlay ||  tutorialDetails.TUTORIAL_TYPE == TutorialType.eBoostertTutorial || tutorialDetails.TUTORIAL_TYPE == TutorialType.eGoalTutorial)
                    {
                        TutorialUIRelatedData tutorialUIRelatedData = new TutorialUIRelatedData(TutorialScreenCommand.eShow,new List<TutorialElements>() {TutorialElements.eTutorialDialogue,TutorialElements.eTutorialChef});
                    }   
                }

            }
            // Item cells play a one-shot pressed animation, and its completion callback loops the
            // idle animation afterwards.
            if (canChain && inCell.CELL_TYPE == CellTypes.eItem)
            {
                inCell.playCellAnimationNonRandom(CellAnimations.ePressed, false, 1, (bool a) =>
                {
                    inCell.playCellAnimationNonRandom(CellAnimations.eIdle, true, 1, null, true);
                }, true);
            }

            // A chain starts only on an interactable, non-rainbow cell whose booster flags have
            // neither bit 4 nor bit 256 set. Such cells never enter m_matchedCells through this
            // path.
            if (canChain && isIntractableCell(inCell) && inCell.CELL_INDEX != IngredientsType.eRainbow && (inCell.CELL_BOOSTER & 4) != 4 && (inCell.CELL_BOOSTER & 256) != 256)
            {
                // Any exception from hiding the tutorial hand is swallowed, so the selection
                // always continues.
                try
                {
                    RYUserInterfaceManager.SharedInstance().mTutorials.HideTutorialHand();

                }
                catch
                {

                }
                RYGamePlayer.SharedInstance().UpdateScoreForGoalComplete();
                m_matchedCells.Add(inCell);
                StartCoroutine(playCellClickAudio());
                StartCoroutine(playComboMultiplier());
                // The initial cell states are saved after the cell is added, so the snapshot is
                // taken with the chain's first cell already selected.
                saveIntialCellState();
                if (inCell.getCurrentRunningAnimation() != CellAnimations.eChopLoop && inCell.getCurrentRunningAnimation() != CellAnimations.eChop)
                {
                    inCell.playPressedAndMoved();
                }
                boosterAffectedCellsDisplay(m_matchedCells[m_matchedCells.Count - 1]);
                RYGameSceneManager.SharedInstance().mChefController.PlayChefAttentiveAnimation(inCell.CELL_INDEX);
                // m_matchedCells[0] is the cell just added, so the splash appears at the bottom of
                // the pressed cell's grid position.
                StartCoroutine(displaySplash(Positions.eBottom, m_gridPositions[m_matchedCells[0].X, m_matchedCells[0].Y].transform.position, m_matchedCells[0]));
                fillBoosterMeterAlpha();
                RYGameSceneManager.SharedInstance().mEnvtSystem.setHealthPointAlpha(getScore());
                

                // Every cell's counter-blocker display is reset first. Then each normal cell of a
                // different ingredient type is disabled, unless it is already in
                // m_boosterSelectedCells.
                for (int i = 0; i < m_GridRowCount; i++)
                {
                    for (int j = 0; j < m_GridColumnCount; j++)
                    {
                        //Reset the Blocker 
                        m_cells[i, j].resetCounterBlockerStrengthDisplay();
                        bool processDisable = m_cells[i, j].CELL_INDEX != inCell.CELL_INDEX && m_cells[i, j].CELL_TYPE == CellTypes.eNormal;

                        // A candy-type starting ingredient disables nothing, which leaves every
                        // cell looking selectable.
                        if (RYGamePlayer.SharedInstance().IsCandyTypeIngredient(inCell.CELL_INDEX))
                        {
                            processDisable = false;
                        }
                        if (processDisable)
                        {
                            bool processDisableCell = false;

                            for (int k = 0; k < m_boosterSelectedCells.Count; k++)
                            {
                                if (m_boosterSelectedCells[k] == m_cells[i, j])
                                {
                                    processDisableCell = true;
                                    break;
                                }
                            }
                            if (!processDisableCell)
                            {
                                m_cells[i, j].enteredDisabledState();

                            }
                        }
                    }
                }
                // At this point the list holds exactly one cell, so each prediction is shown for a
                // chain length of 1.
                for (int i = 0; i < m_matchedCells.Count; i++)
                {
                    m_matchedCells[i].displayPredictedCounterBlockerStrength(m_matchedCells.Count);
                }

            }

        }

       

    }

    /// <summary>
    /// User Interaction with a ingredient within the grid
    /// position - index position of the ingredient
    /// </summary>
    public void pointerDownOn(RYCell inCell)
    {
        // Presses are dropped completely while the grid is busy, for example during the blaster
        // and color bomb coroutines, which set m_isGridBusy.
        if (!m_isGridBusy)
        {
            switch (mGridGamePlayState)
            {
                //Normal game play 
                case GridGamePlayState.ePlay:
                {
                    if (m_introCompleted)
                    {
                        // In normal play a press starts a chain only after the intro has finished
                        // and before the level-complete screen has been shown.
                        if (m_introCompleted == true && RYGamePlayer.SharedInstance().LEVEL_COMPLETE_SHOWN == false)
                        {
                            matchMakingModeFirstClick(inCell);
                        }
                   }
                }
                    break;
                    
                // A press in popper mode is ignored here.
                case GridGamePlayState.ePopperSelected:
                    break;
                    
                case GridGamePlayState.eReplacerSelected:
                {
                    replacerMode(inCell);
                }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Coroutine for the row-column blaster booster. It clears every valid cell in the pressed
    /// cell's row and column, scores them, waits for the animations, and then starts the tile-fall
    /// calculations. It reads m_matchedCells[0] and the last element of that list, so the list must
    /// hold at least one cell, or the indexing throws.
    /// </summary>
    private IEnumerator rowColumnBlaster(RYCell inCell)
    {
        // The grid is marked busy before anything else, so pointerDownOn ignores presses for the
        // rest of the effect. The saved initial state is dropped and the play state is reset to
        // ePlay.
        m_isGridBusy = true;
        m_intial_cells_state = null;
        mGridGamePlayState = GridGamePlayState.ePlay;
        List<RYCell> cellsAffectedUpwards = new List<RYCell>();
        List<RYCell> cellsAffectedDownwards = new List<RYCell>();
        List<RYCell> cellsAffectedLeftside = new List<RYCell>();
        List<RYCell> cellsAffectedRightside = new List<RYCell>();
        // X is the row and Y is the column. The four scans walk outward from the pressed cell and
        // skip null and invalid cells. For example, on a 5x5 grid with the cell at (1,2): up finds
        // (0,2); down finds (2,2), (3,2) and (4,2); right finds (1,3) and (1,4); left finds (1,1)
        // and (1,0).
        int _row = inCell.X;
        int _col = inCell.Y;
        _row--;
        while (_row >= 0)
        {
            RYCell affectedCell = getCellAtPosition(_row, _col);
            if (affectedCell != null && affectedCell.CELL_TYPE != CellTypes.eInvalid)
            {
                cellsAffectedUpwards.Add(affectedCell);
            }
            _row--;
        }
        _row = inCell.X;
        _row++;
        while (_row < m_GridRowCount)
        {
            RYCell affectedCell = getCellAtPosition(_row, _col);
            if (affectedCell != null && affectedCell.CELL_TYPE != CellTypes.eInvalid)
            {
                cellsAffectedDownwards.Add(affectedCell);
            }
            _row++;
        }
        _row = inCell.X;
        _col = inCell.Y;
        _col++;
        while (_col < m_GridColumnCount)
        {
            RYCell affectedCell = getCellAtPosition(_row, _col);
            if (affectedCell != null && affectedCell.CELL_TYPE != CellTypes.eInvalid)
            {
                cellsAffectedRightside.Add(affectedCell);
            }
            _col++;
        }
        _row = inCell.X;
        _col = inCell.Y;
        _col--;
        while (_col >= 0)
        {
            RYCell affectedCell = getCellAtPosition(_row, _col);
            if (affectedCell != null && affectedCell.CELL_TYPE != CellTypes.eInvalid)
            {
                cellsAffectedLeftside.Add(affectedCell);
            }
            _col--;
        }

        // The pressed cell is always the first entry. The other cells are added once each, since
        // Contains guards against duplicates.
        List<RYCell> extraCells = new List<RYCell>();
        extraCells.Add(inCell);

        getBoosterHighlightedCells(inCell, inCell.CELL_BOOSTER);

        int totalCells = cellsAffectedDownwards.Count + cellsAffectedUpwards.Count + cellsAffectedLeftside.Count + cellsAffectedRightside.Count;
        // Index i picks the i-th cell of each direction in turn, so highlights and the list order
        // move outward ring by ring. In the example above, i=0 adds (0,2), (2,2), (1,1) and (1,3)
        // before i=1 adds (3,2), (1,4) and (1,0).
        for (int i = 0; i < totalCells; i++)
        {
            if (i < cellsAffectedUpwards.Count)
            {
                getBoosterHighlightedCells(cellsAffectedUpwards[i], cellsAffectedUpwards[i].CELL_BOOSTER);
                if (!extraCells.Contains(cellsAffectedUpwards[i]))
                {
                    extraCells.Add(cellsAffectedUpwards[i]);
                }
            }

            if (i < cellsAffectedDownwards.Count)
            {
                getBoosterHighlightedCells(cellsAffectedDownwards[i], cellsAffectedDownwards[i].CELL_BOOSTER);
                if (!extraCells.Contains(cellsAffectedDownwards[i]))
                {
                    extraCells.Add(cellsAffectedDownwards[i]);
                }
            }

            if (i < cellsAffectedLeftside.Count)
            {
                getBoosterHighlightedCells(cellsAffectedLeftside[i], cellsAffectedLeftside[i].CELL_BOOSTER);
                if (!extraCells.Contains(cellsAffectedLeftside[i]))
                {
                    extraCells.Add(cellsAffectedLeftside[i]);
                }
            }

            if (i < cellsAffectedRightside.Count)
            {
                getBoosterHighlightedCells(cellsAffectedRightside[i], cellsAffectedRightside[i].CELL_BOOSTER);
                if (!extraCells.Contains(cellsAffectedRightside[i]))
                {
                    extraCells.Add(cellsAffectedRightside[i]);
                }
            }
        }

        // Cells already selected by another booster are removed from extraCells, so they are not
        // counted in the booster meter or the score below.
        if (m_boosterSelectedCells != null)
        {
            for (int i = 0; i < m_boosterSelectedCells.Count; i++)
            {
                extraCells.RemoveAll(a => m_boosterSelectedCells.Contains(a));
            }
        }

        // The pending cxe callback runs at most once and is then cleared.
        if (cxe != null)
        {
            cxe();
        }
         cxe = null;
        animateOverLay(0,m_finalAlpha,m_overlayTime,false);
        inCell.playFlyAnimation(0, inCell.CELL_BOOSTER);
        RYGameSceneManager.SharedInstance().PostMatch(inCell.CELL_INDEX, extraCells.Count);
        fillBoosterMeter(extraCells);
        int score = getScore(extraCells);
        RYGamePlayer.SharedInstance().updateInGameBoosterCount();
        m_kitchenActivityCompleted = false;
        m_allMoveEffectsCompleted = false;
        // The health change uses the length of the current match chain, while the score itself
        // comes from the blasted cells.
        RYGameSceneManager.SharedInstance().mEnvtSystem.SetHealthPoint(score, 0.4f, m_matchedCells.Count, false, true, 1f);
        animateScoreValueOnIngredient(score, m_matchedCells[0].CELL_INDEX, m_matchedCells[m_matchedCells.Count - 1].transform.position);
        RYGamePlayer.SharedInstance().updateRemainingHitPoints(score);


        RYCell lastcell = inCell;
        if (lastcell != null)
        {
            // The coroutine waits until the pressed cell reports that its fly animation has
            // completed, and then waits 0.4 seconds more before clearing cells.
            yield return new WaitUntil(() =>
            {
                bool a = true;
                return lastcell.ANIMATION_COMPLETED == a;
            });
            yield return new WaitForSeconds(.4f);
            inCell.clearAffectedCells();
            for (int i = 0; i < extraCells.Count; i++)
            {
                extraCells[i].clearAffectedCells();
            }

            if (m_boosterSelectedCells != null)
            {
                for (int i = 0; i < m_boosterSelectedCells.Count; i++)
                {
                    m_boosterSelectedCells[i].clearAffectedCells();
                }
            }

            // Every cell returns to its looping idle animation before the fall is calculated, and
            // the chop-complete event fires last.
            for (int i = 0; i < m_GridRowCount; i++)
            {
                for (int j = 0; j < m_GridColumnCount; j++)
                {
                    m_cells[i, j].playCellAnimation(CellAnimations.eIdle, true, 1, null, true);
                }
            }

            preTileFallCalculations();
            GameEventManager.Instance.onEventChopAnimationComplete();

        }
    }

    /// <summary>
    /// This method is used to  animate the score value on the core ingredient
    /// using an available ScoreAnimationPiece
    /// Inputs: score - This indicates the score to be animated
    /// inType - This is the Core ingredient type to select the color for the score Text
    /// pos - This indicates the position where the animation starts
    /// </summary>
    private void animateScoreValueOnIngredient(int score, IngredientsType inType, Vector3 pos)
    {
        // Takes a pooled score animation piece and starts it 3.5 units above the given position.
        // The text colour depends on the ingredient type.
        RYScoreAnimation score_Animator = RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism.getAvailableScoreAnimationPieces();
        score_Animator.StartAnimation(pos, new Vector3(0, 3.5f, 0), score, RYCellDisplayManager.SharedInstance().getScoreTextColor(inType), inType);
    }

    /// <summary>
    /// This method is used to  animate a localized text on the core ingredient
    /// using an available ScoreAnimationPiece
    /// Inputs: inText - This indicates the localization key of the text to be animated
    /// inType - This is the Core ingredient type to select the color for the Text
    /// pos - This indicates the position where the animation starts
    /// </summary>
    private void animateStringValueOnIngredient(string inText, IngredientsType inType, Vector3 pos)
    {
        // The localized text is shown only on levels 5 and below, and never while an ingredient
        // tutorial is active. Otherwise the call does nothing.
        if (RYGamePlayer.SharedInstance().CURRENT_LEVEL <= 5)
        {
            var activeTutorial =  RYTutorialManager.SharedInstance().CURRENT_TUTORIAL;
            bool IngredientTutorial = false;

            if (activeTutorial != null && activeTutorial.TUTORIAL_TYPE == TutorialType.eIngredientTutorial)
            {
                IngredientTutorial = true;

            }
            if (!IngredientTutorial)
            {
                // inText is treated as a localization key and replaced with its localized string
                // before it is displayed.
                inText = RYLocalizationManager.SharedInstance().getLocalizedString(inText);
                RYScoreAnimation score_Animator =
                    RYGameSceneManager.SharedInstance().mGridManager.m_piecesMechanism
                        .getAvailableScoreAnimationPieces();

                score_Animator.StartTextAnimation(pos, new Vector3(0, 3.5f, 0), inText,
                    RYCellDisplayManager.SharedInstance().getScoreTextColor(inType), inType);
            }

        }
    }


    /// <summary>
    /// This method is used to randomize the contents of the list.
    /// We use this method to see that the booster highlights appear randomly while interacting with it
    /// input: Takes cell details as input in the form of list
    /// output: Returns the same list with the List Contents in Random
    /// </summary>
    private List<RYCell> shuffleTheList(List<RYCell> input)
    {
        // Shuffles the list in place and returns the same instance. Walking from the last index
        // down to 1, each slot is swapped with a slot picked at random from the whole list. Lists
        // of 0 or 1 elements come back unchanged.
        for (int i = input.Count - 1; i >= 1; i--)
        {
            RYCell temp = input[i];
            int j = UnityEngine.Random.Range(0, input.Count);
            input[i] = input[j];
            input[j] = temp;
        }
        return input;
    }

    /// <summary>
    /// Passed to each color bomb line as its callback, so the target cell at (x, y) enters its
    /// pressed state.
    /// </summary>
    private void applyPressedState(int x, int y)
    {
        m_cells[x, y].enteredPressedState();
    }

    //Color Bomber

    IEnumerator colorBombMode(RYCell inCell)
    {
        var gameScreen = RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN;

        // Scroll sensitivity is set to 0 for the whole effect. It is restored at the end only when
        // more than three boosters are unlocked.
        gameScreen.m_scrollController.SetScrollSensitivity(0);

        bool isMoveValidForTutorial = true;
        RYGamePlayer.SharedInstance().BoosterSelectedIngredient = inCell;
        if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW)
        {
            // During the tutorial with ID 112, the bomb works only on the cell whose ID equals the
            // first MATCH_CELLS entry. Any other cell ends the coroutine without using the
            // booster.
            if (RYTutorialManager.SharedInstance().CURRENT_TUTORIAL != null && RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.TUTORIAL_ID == 112)
            {
                if (getIdByIndex(inCell.X, inCell.Y) == System.Convert.ToInt32(RYTutorialManager.SharedInstance().CURRENT_TUTORIAL.MATCH_CELLS[0]))
                {
                    isMoveValidForTutorial = true;
                }
                else
                {
                    isMoveValidForTutorial = false;
                }
            }
        }
        if (isIntractableCell(inCell))
        {
            if (isMoveValidForTutorial)
            {
                // Candy cells are skipped, so pressing one consumes nothing.
                if (inCell.CELL_TYPE != CellTypes.eCandies)
                {
                    mInGameBoosterUsageDone = false;
                    mGridGamePlayState = GridGamePlayState.ePause;
                    RYSoundManager.SharedInstance().StopLoopedSFX();
                    var thisScreen = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(Almevia.UserInterface.UserInterfaceStates.GameScene);
                    var screen = thisScreen.gameObject.GetComponent<RYGamePlayScreen>();
                   
                    // The stored booster count is decremented only outside tutorials, and it is
                    // clamped at zero. For example, a count of 0 becomes -1 and is then stored as
                    // 0. Analytics and the used-item record are updated in the same branch.
                    if (RYTutorialManager.SharedInstance().TUTORIAL_IN_VIEW == false)
                    {
                        int color_bomb = RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb);
                        color_bomb--;
                        color_bomb = (color_bomb >= 0) ? color_bomb : 0;
                        RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb,color_bomb, true);
                        RYAnalyticsEventManager.SharedInstance().BoosterSinks(RYGamePlayer.SharedInstance().CURRENT_LEVEL, VirtualPurchaseItems.eColorBomb);
                        RYUserConfigManager.SharedInstance().SetUserVirtualItemUsed(VirtualPurchaseItems.eColorBomb,  1);
                    }

                    
                    RYGameSceneManager.SharedInstance().OnColorUserd();

                    RYGamePlayer.SharedInstance().updateInGameBoosterDetails(VirtualPurchaseItems.eColorBomb);


                    hideBoosterUsageUI();
                    screen.updateInGameBoosterCount();

                    RYGamePlayer.SharedInstance().updateScoreForInGameBooster(VirtualPurchaseItems.eColorBomb);

                    for (int i = 0; i < m_GridRowCount; i++)
                    {
                        for (int j = 0; j < m_GridColumnCount; j++)
                        {
                            m_cells[i, j].playCellAnimation(CellAnimations.eIdle, true, 1, null, true);
                        }
                    }
                    
                    if (cxe!=null)
                    {
                        cxe();
                        cxe = null;
                    }

                    setTopGradientVisiblity(true);

                    // A rotating candy is placed over the pressed cell at half the base height. It
                    // spins -360 degrees every 0.8 seconds, relative to its current angle, with
                    // infinite loops, until it is hidden after the line animations.
                    GameObject candy = Instantiate(p_colorCandy, Vector3.zero, Quaternion.identity);
                    candy.transform.SetParent(m_currentGrid.transform);
                    candy.transform.position = inCell.transform.position;
                    candy.transform.localScale = new Vector3((m_baseHeight) / 2, (m_baseHeight) / 2, 0);
                    candy.transform.DORotate(new Vector3(0, 0, -360), .8f, RotateMode.Fast).SetRelative().SetLoops(-1);

                    inCell.enteredPressedState();

                    RYGamePlayer.SharedInstance().UpdateScoreForGoalComplete();

                    RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_color_blaster);

                    m_intial_cells_state = null;

                    // From here on, presses are ignored through both m_isGridBusy and the ePause
                    // state set earlier.
                    m_isGridBusy = true;

                    IngredientsType cell_index = inCell.CELL_INDEX;
                    RYCell lastcell = null;

                    List<RYCell> extraCells = new List<RYCell>();
                    extraCells.Add(inCell);

                    // Only cells without a blocker feed the booster meter, while every matched
                    // cell counts toward the score.
                    List<RYCell> extraCellsForBoosterMeter = new List<RYCell>();

                    if (inCell.CELL_BLOCKER == IngredientBlockers.eNone)
                    {
                        extraCellsForBoosterMeter.Add(inCell);
                    }

                    getBoosterHighlightedCells(inCell, inCell.CELL_BOOSTER);
                    lastcell = inCell;
                    RYGameSceneManager.SharedInstance().PostMatch(lastcell.CELL_INDEX, extraCells.Count);

                    // The scan collects every cell with the same ingredient type, except crates,
                    // chocolate monsters, jumping monsters, plants, crab crates and jelly. The
                    // pressed cell also matches the scan, but the lastcell != inCell check keeps
                    // it from being added twice.
                    for (int i = 0; i < m_GridRowCount; i++)
                    {
                        for (int j = 0; j < m_GridColumnCount; j++)
                        {
                            if (m_cells[i, j].CELL_INDEX == cell_index
                                && m_cells[i, j].CELL_TYPE != CellTypes.eCrate
                                && m_cells[i, j].CELL_TYPE != CellTypes.eChocolateMonster
                                && m_cells[i, j].CELL_TYPE != CellTypes.eJumpingMonster
                                && m_cells[i, j].CELL_TYPE != CellTypes.ePlant
                                && m_cells[i, j].CELL_TYPE != CellTypes.eCrabCrate
                                && m_cells[i, j].CELL_TYPE != CellTypes.eJelly )
                            {
                                lastcell = m_cells[i, j];
                                if (lastcell != inCell)
                                {
                                    getBoosterHighlightedCells(m_cells[i, j], m_cells[i, j].CELL_BOOSTER);
                                    extraCells.Add(m_cells[i, j]);
                                    if (lastcell.CELL_BLOCKER == IngredientBlockers.eNone)
                                    {
                                        extraCellsForBoosterMeter.Add(m_cells[i, j]);
                                    }
                                }
                            }
                        }
                    }

                    fillBoosterMeter(extraCellsForBoosterMeter);
                    int score = getScore(extraCells);
                    RYGamePlayer.SharedInstance().updateInGameBoosterCount();
                    m_allMoveEffectsCompleted = false;

                    m_kitchenActivityCompleted = false;

                    RYGamePlayer.SharedInstance().updateRecipeCompletedInThisTurn(score);

                    RYGameSceneManager.SharedInstance().mEnvtSystem.SetHealthPoint(score, 0, 1, false, true, 1f);

                    animateScoreValueOnIngredient(score, inCell.CELL_INDEX, inCell.transform.position);

                    RYGamePlayer.SharedInstance().updateRemainingHitPoints(score);


                    // remainingCellCount is taken before the pressed cell is removed. For example,
                    // a pressed cell plus 6 matches gives a count of 7 but 6 remaining cells, and
                    // that count of 7 is passed to every colorBomberAction.
                    List<RYCell> remainingCells = new List<RYCell>(extraCells);

                    int remainingCellCount = 0;
                    if (remainingCells != null)
                    {
                        remainingCellCount = remainingCells.Count;
                    }

                    if (remainingCells != null && remainingCells.Count > 0)
                    {
                        remainingCells.RemoveAt(0);
                    }


                    #region Pre Line Callback
                    if (remainingCells != null)
                    {
                        // Shuffling randomizes the order in which lines are drawn and cells are
                        // cleared. The i < Count check inside the loop is always true.
                        remainingCells = shuffleTheList(remainingCells);

                        for (int i = 0; i < remainingCells.Count; i++)
                        {
                            RYColorBombLine bombLine = m_piecesMechanism.getAvailableColorBombLine();
                            if (i < remainingCells.Count)
                            {
                                bombLine.playAnimation(inCell.transform.position, remainingCells[i].transform.position, 2, remainingCells[i], applyPressedState, false);
                            }
                        }
                        // The coroutine waits 0.5 seconds for the lines, shakes each target, and
                        // then waits 0.7 seconds more before the candy is hidden and the pressed
                        // cell acts.
                        yield return new WaitForSeconds(0.5f);
                        for (int i = 0; i < remainingCells.Count; i++)
                        {
                            remainingCells[i].shakeIngredient();
                        }
                        yield return new WaitForSeconds(0.7f);
                    }
                    #endregion


                    candy.SetActive(false);

                    inCell.colorBomberAction(remainingCellCount);


                    #region Below Calibrate

                    // Every target that is not a glaze cell has its blocker reset to none, with
                    // strength 0, while keeping its ingredient, booster and booster range. This
                    // happens before colorBomberAction runs on it.
                    for (int i = 0; i < remainingCells.Count; i++)
                    {
                        if (remainingCells[i].CELL_TYPE != CellTypes.eGlaze)
                        {
                            remainingCells[i].changeCellTypeTo(remainingCells[i].CELL_INDEX, IngredientBlockers.eNone, 0, remainingCells[i].CELL_BOOSTER, remainingCells[i].CELL_BOOSTER_RANGE);
                        }
                    }
                    #endregion

                    // Targets are triggered one by one, 0.01 seconds apart. lastcell ends as the
                    // last target, or stays the pressed cell when there are no targets.
                    for (int i = 0; i < remainingCells.Count; i++)
                    {
                        lastcell = remainingCells[i];
                        getBoosterHighlightedCells(remainingCells[i],remainingCells[i].CELL_BOOSTER);
                        lastcell.colorBomberAction(remainingCellCount);
                        yield return new WaitForSeconds(.01f);
                    }

                    for (int i = 0; i < remainingCells.Count; i++)
                    {
                        remainingCells[i].stopAnimations();
                    }


                    if (lastcell != null)
                    {
                        // The coroutine waits for the last target, then the pressed cell, then
                        // every target to finish animating. After a further 0.4 seconds it clears
                        // affected cells, waits again for the whole board, and only then resets
                        // the counter-blocker cells.
                        yield return new WaitUntil(() =>
                        {
                            bool a = true;
                            return lastcell.ANIMATION_COMPLETED == a;
                        });

                        yield return new WaitUntil(() =>
                        {
                            bool a = true;
                            return inCell.ANIMATION_COMPLETED == a;
                        });
                        yield return new WaitUntil(() =>
                        {
                            bool a = true;
                            return getCellsAnimationCompleted (remainingCells) == a;
                        });
                        yield return new WaitForSeconds(0.4f);

                        for (int i = 0; i < extraCells.Count; i++)
                        {
                            extraCells[i].clearAffectedCells();
                        }

                        if (m_boosterSelectedCells != null)
                        {
                            for (int i = 0; i < m_boosterSelectedCells.Count; i++)
                            {
                                m_boosterSelectedCells[i].clearAffectedCells();
                            }
                        }

                        yield return new WaitUntil(() => {
                            bool a = true;
                            return lastcell.ANIMATION_COMPLETED == a;
                        });

                        yield return new WaitUntil(() => {
                            bool a = true;
                            return allCellsAnimationCompleted() == a;
                        });
                        
                        for (int i = 0; i < m_GridRowCount; i++)
                        {
                            for (int j = 0; j < m_GridColumnCount; j++)
                            {
                                // Only cells with one of the six counter-blocker kinds go back to
                                // their idle loop here.
                                if (m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eMovingCounterBlocker ||
                                    m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eNormalCounterBlocker ||
                                    m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eStagnantCounterBlocker ||
                                    m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eColorMovingCounterBlocker ||
                                    m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eColorNormalCounterBlocker ||
                                    m_cells[i, j].CELL_BLOCKER == IngredientBlockers.eColorStagnantCounterBlocker)
                                {
                                    m_cells[i, j].playCellAnimation(CellAnimations.eIdle, true, 1, null, true);
                                }
                            }
                        }


                        // Recipe completion and blocker destruction run after the neutral jelly
                        // flag is set. A 1.5-second wait follows before the pressed cell is
                        // cleared and play resumes.
                        m_IsNeutralJellyActive = true;
                        recipeCompleted();
                        setBlockerDestructionForCells(true);

                        yield return new WaitForSeconds(1.5f);

                        if (inCell != null)
                        {
                            inCell.clearAffectedCells();
                        }

                        GameEventManager.Instance.onEventChopAnimationComplete();
                        mGridGamePlayState = GridGamePlayState.ePlay;

                    }
                    
                    // The booster is deselected in the UI and marked as done only on the path
                    // where the bomb actually fired.
                    screen.deselectInGameBooster (InGameUIDisplay.eColorBomb);
                    
                    mInGameBoosterUsageDone = true;
                    
                    if (gameScreen.UnlockedBoosters.Count > 3) {
                        gameScreen.m_scrollController.SetScrollSensitivity(2);
                    }
                }
            }
        }
    }

    #endregion

    #region OtherUtilityMethods

    /// <summary>
    /// New method to find the stick between two tiles
    /// input: Takes two tiles as input (tile1 - T1 ; tile2 - T2)
    /// output: provides the StickUnit as output if there exists a valid adjcent exists in board
    /// null if their is no valid connection between those tiles
    /// </summary>
    public RYStickUnit getInBetweenStick(RYCell t1, RYCell t2)
    {

        // Returns the stick on the edge shared by two orthogonally adjacent tiles, and null
        // otherwise. Both tiles must be non-null, since their coordinates are read straight away.
        int row = -1;
        int col = -1;
        // Tiles more than one step apart on either axis are rejected with an error log. Diagonal
        // neighbours are rejected by the next check without any log.
        bool c = System.Math.Abs(t1.X - t2.X) > 1 || System.Math.Abs(t1.Y - t2.Y) > 1;
        if (c)
        {
            RYUtilities.LogError(" You are trying to access Stick Unit between Two non adjcent Tiles");
            return null;
        }


        if (t1.Y != t2.Y && t1.X != t2.X)
        {
            return null;
        }
        else if (t1.Y == t2.Y && t1.X == t2.X)
        {
            RYUtilities.LogError(" Both Tiles are Identical or Same ");
            return null;
        }


        // Tiles in different rows share a horizontal stick, indexed by the larger row. For
        // example, (2,3) and (3,3) give m_horizontalSticks[3,3], whatever order the tiles are
        // passed in.
        if (t1.X != t2.X)
        {
            //Determining row value
            if (t1.X <= t2.X)
            {
                row = t2.X;
            }
            else
            {
                row = t1.X;
            }
            col = t1.Y;

            if (row != -1 && col != -1)
            {
                return m_horizontalSticks[row, col];
            }
        }
        else
        {
            //We have proved that only one of the verticle or horizontal connection can exist inside 'IF' 
            if (t1.Y <= t2.Y)
            {
                col = t2.Y;
            }
            else
            {
                col = t1.Y;
            }
            row = t1.X;
            if (row != -1 && col != -1)
            {
                return m_verticalSticks[row, col];
            }
        }

        return null;
    }

    /// <summary>
    /// This method is used to determine the stick which is mounted on the cell at given postion
    /// input: Takes cell details and position as input
    /// output: Returns the stick mounted on e cell at the given postion in within the GRID
    /// </summary>
    private RYStickUnit getHorizontalStickOfCellAt(RYCell inCell, Positions p)
    {
        // A cell's top stick is at [X, Y] and its bottom stick at [X+1, Y], so the array needs one
        // more row than the grid has. If row X+1 does not exist, indexing throws. Any side other
        // than top or bottom returns null.
        RYStickUnit stick = null;

        switch (p)
        {
            case Positions.eTop:
                stick = m_horizontalSticks[inCell.X, inCell.Y];
                break;

            case Positions.eBottom:
                stick = m_horizontalSticks[inCell.X + 1, inCell.Y];
                break;

            default:
                stick = null;
                break;
        }

        return stick;
    }

    /// <summary>
    /// This method is used to determine the stick which is mounted on the cell at given postion
    /// input: Takes cell details and position as input
    /// output: Returns the stick mounted on e cell at the given postion in within the GRID
    /// </summary>
    private RYStickUnit getVerticalStickOfCellAt(RYCell inCell, Positions p)
    {
        // A cell's left stick is at [X, Y] and its right stick at [X, Y+1], so column Y+1 must
        // exist. Any side other than left or right returns null.
        RYStickUnit stick = null;

        switch (p)
        {
            case Positions.eLeft:
                stick = m_verticalSticks[inCell.X, inCell.Y];
                break;

            case Positions.eRight:
                stick = m_verticalSticks[inCell.X, inCell.Y + 1];
                break;

            default:
                stick = null;
                break;
        }

        return stick;
    }

    /// <summary>
    /// This method is used to obtain all the sticks of that particular cell
    /// input: Takes cell list as an input
    /// Output: Returns a list of sticks containing all the sticks of the particular cell
    /// </summary>
    public List<RYStickUnit> getAdjcentSticksOfCell(RYCell inCell)
    {

        // Collects the top, bottom, left and right sticks in that order, skipping empty slots.
        // Each getter is called twice, once to test and once to add. The bottom and right tests
        // use the stick's own conversion to bool rather than a comparison with null.
        List<RYStickUnit> affectedSticks = new List<RYStickUnit>();
        if (getHorizontalStickOfCellAt(inCell, Positions.eTop) != null)
        {
            affectedSticks.Add(getHorizontalStickOfCellAt(inCell, Positions.eTop));
        }
        if (getHorizontalStickOfCellAt(inCell, Positions.eBottom))
        {
            affectedSticks.Add(getHorizontalStickOfCellAt(inCell, Positions.eBottom));
        }
        if (getVerticalStickOfCellAt(inCell, Positions.eLeft) != null)
        {
            affectedSticks.Add(getVerticalStickOfCellAt(inCell, Positions.eLeft));
        }
        if (getVerticalStickOfCellAt(inCell, Positions.eRight))
        {
            affectedSticks.Add(getVerticalStickOfCellAt(inCell, Positions.eRight));
        }
        return affectedSticks;
    }

    /// <summary>
    /// This method is used to zero down if the Blocker is neglectable or not
    /// Input: takes IngredientBlockers as input
    /// output: returns true if the currentBlocker belongs to the a neglectable state
    /// false otherwise
    /// </summary>
    bool IsNeglectableBlocker(IngredientBlockers blck)
    {
        // A linear search of the player's neglectable-blocker list. It returns true on the first
        // equal entry, and false when the list is empty or has no match.
        bool desiredResult = false;
        for (int i = 0; i < RYGamePlayer.SharedInstance().kNeglectableBlockers.Count; i++)
        {
            if (RYGamePlayer.SharedInstance().kNeglectableBlockers[i] == blck)
            {
                desiredResult = true;
                break;
            }
        }
        return desiredResult;
    }

    #endregion
} //! RYGridManager
