/*
 * Drives level boards through pointer drags and checks moves, score, goal counts and the screens
 * that follow. It also checks that a win is kept after a restart, that moves can be bought for
 * gold when they run out, and that a chef booster clears more than its own chain.
 */
using System.Collections.Generic;
using System.Linq;
using Almevia;
using UnityEngine;
using Xunit;

public class BoardTests
{
	static RYGridManager Grid { get { return GameRun.Grid; } }

	/// <summary>
	/// Reads the fruit goal afresh on each call. First throws if the open level has no fruit goal.
	/// </summary>
	static GoalDetail FruitGoal()
	{
		return RYGamePlayer.SharedInstance().GOAL_DETAILS.First(g => g.GOAL_TYPE == GoalType.eIngredient && g.SubType == (int)IngredientsType.eFruits);
	}

	[Fact]
	public void TwoCellsAreNoMove()
	{
		GameRun.OpenLevel(1);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		int moves = player.REMAINING_MOVES, fruitsLeft = FruitGoal().COUNT;
		GameRun.Drag(GameRun.FindChain((int)IngredientsType.eFruits, 2));
		Assert.Equal(moves, player.REMAINING_MOVES);
		Assert.Equal(fruitsLeft, FruitGoal().COUNT);
	}

	[Fact]
	public void AChainIsChoppedAndWinningLevelOneIsKeptAfterARestart()
	{
		GameRun.OpenLevel(1);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		int moves = player.REMAINING_MOVES, score = player.SCORE, fruitsLeft = FruitGoal().COUNT;
		GameRun.Drag(GameRun.FindChain((int)IngredientsType.eFruits, 3));
		Assert.Equal(moves - 1, player.REMAINING_MOVES);
		Assert.True(player.SCORE > score);
		Assert.Equal(fruitsLeft - 3, FruitGoal().COUNT);
		// The chopped cells are refilled during Drag's 8 s wait, so no cell may still hold eNone.
		foreach (RYCell cell in Grid.CELL_HOLDER)
			Assert.NotEqual(IngredientsType.eNone, cell.CELL_INDEX);
		GameRun.PlayToWin();
		Assert.True(player.LEVEL_COMPLETE_SHOWN);
		Assert.Equal(Almevia.UserInterface.UserInterfaceStates.LevelMap, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Engine.Quit();

		// A new run of the program on the same profile opens level 2 from the map.
		string output = GameRun.RunProgram("wait 5", "press 424 384", "wait 10", "show", "quit");
		Assert.Contains("m_levelText: Level 2", output);
		Assert.DoesNotMatch(GameRun.RawKey, output);
		Assert.DoesNotContain("exception:", output);
	}

	[Fact]
	public void RunningOutOfMovesSellsMoreMovesForGold()
	{
		GameRun.OpenLevel(1);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		// Chains of other ingredients come first, so the fruit goal is still open when the moves
		// run out.
		GameRun.PlayOutOfMoves();
		Assert.False(player.isGoalCleared());
		Assert.Equal(Almevia.UserInterface.UserInterfaceStates.OutOfMovesPopUp, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.DoesNotMatch(GameRun.RawKey, Program.Show());

		// Gold buys more moves, and play goes on.
		long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
		Assert.True(Program.Tap("OnAddFiveMovesBtnClick"));
		Engine.RunSeconds(3);
		Assert.True(player.REMAINING_MOVES > 0);
		Assert.True(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) < gold);
		// A further drag after the purchase shows that the board takes moves again.
		GameRun.Drag(GameRun.FindChain((int)IngredientsType.eFruits, 3));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AChefsFullMeterDropsABoosterThatClearsMoreThanItsChain()
	{
		GameRun.OpenLevel(1);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		while (player.REMAINING_MOVES > 0 && !player.LEVEL_COMPLETE_SHOWN)
		{
			// A chain that starts on a cell holding a booster, once a chef's meter has put one there.
			for (int r = 0; r < Grid.TOTAL_ROWS; r++)
				for (int c = 0; c < Grid.TOTAL_COLUMNS; c++)
				{
					RYCell cell = Grid.CELL_HOLDER[r, c];
					// Only cells with a nonzero CELL_BOOSTER are tried. FindChain with from gives
					// null when no three-cell chain of that cell's ingredient starts there.
					List<(int r, int c)> withBooster = cell.CELL_BOOSTER == 0 ? null : GameRun.FindChain((int)cell.CELL_INDEX, 3, (r, c));
					if (withBooster == null)
						continue;
					int collected = player.CONNECTION_DETAILS.Values.Sum();
					GameRun.Drag(withBooster);
					// CONNECTION_DETAILS sums all collected cells. A three-cell chain must raise
					// the sum by at least 4 to show that the booster cleared extra cells.
					Assert.True(player.CONNECTION_DETAILS.Values.Sum() - collected > withBooster.Count);
					Assert.Empty(Engine.Exceptions);
					return;
				}
			GameRun.Drag(GameRun.LongestChain(2, 3, 4));
		}
		// Reached only when moves run out or the level is won before any cell held a booster.
		Assert.Fail("no chef booster came onto the board");
	}
}
