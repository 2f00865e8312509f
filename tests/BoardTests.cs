using System.Collections.Generic;
using System.IO;
using System.Linq;
using Almevia;
using UnityEngine;
using Xunit;

public class BoardTests
{
	static RYGridManager Grid { get { return RYGameSceneManager.SharedInstance().mGridManager; } }

	/// <summary>From a fresh profile to level 1's board, by the typed commands.</summary>
	static void OpenLevelOne()
	{
		GameRun.ToLevelMap();
		Program.Run("press 194 384", TextWriter.Null);
		Engine.RunSeconds(10);
	}

	/// <summary>length touching cells (sideways, up-down or diagonal) holding the ingredient type, as (row, column);
	/// when from is given, the chain starts there.</summary>
	static List<(int r, int c)> FindChain(int type, int length, (int r, int c)? from = null)
	{
		RYCell[,] cells = Grid.CELL_HOLDER;
		List<(int r, int c)> path = new List<(int r, int c)>();
		bool Walk(int r, int c)
		{
			if (r < 0 || c < 0 || r >= Grid.TOTAL_ROWS || c >= Grid.TOTAL_COLUMNS || path.Contains((r, c))
				|| cells[r, c] == null || cells[r, c].CELL_TYPE != CellTypes.eNormal || (int)cells[r, c].CELL_INDEX != type)
				return false;
			path.Add((r, c));
			if (path.Count == length)
				return true;
			for (int dr = -1; dr <= 1; dr++)
				for (int dc = -1; dc <= 1; dc++)
					if ((dr != 0 || dc != 0) && Walk(r + dr, c + dc))
						return true;
			path.RemoveAt(path.Count - 1);
			return false;
		}
		if (from != null)
			return Walk(from.Value.r, from.Value.c) ? path : null;
		for (int r = 0; r < Grid.TOTAL_ROWS; r++)
			for (int c = 0; c < Grid.TOTAL_COLUMNS; c++)
				if (Walk(r, c))
					return path;
		return null;
	}

	/// <summary>Drags the mouse through the cells' centres on screen.</summary>
	static void Drag(List<(int r, int c)> chain)
	{
		string points = string.Join(" ", chain.Select(p => string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1}", 92 + 149.3f * p.c, 1075 - 134.4f * p.r)));
		Program.Run("drag " + points, TextWriter.Null);
		Engine.RunSeconds(8);
	}

	static GoalDetail FruitGoal()
	{
		return RYGamePlayer.SharedInstance().GOAL_DETAILS.First(g => g.GOAL_TYPE == GoalType.eIngredient && g.SubType == (int)IngredientsType.eFruits);
	}

	[Fact]
	public void TwoCellsAreNoMove()
	{
		OpenLevelOne();
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		int moves = player.REMAINING_MOVES, fruitsLeft = FruitGoal().COUNT;
		Drag(FindChain((int)IngredientsType.eFruits, 2));
		Assert.Equal(moves, player.REMAINING_MOVES);
		Assert.Equal(fruitsLeft, FruitGoal().COUNT);
	}

	[Fact]
	public void AChainIsChoppedAndWinningLevelOneIsKeptAfterARestart()
	{
		OpenLevelOne();
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		int moves = player.REMAINING_MOVES, score = player.SCORE, fruitsLeft = FruitGoal().COUNT;
		Drag(FindChain((int)IngredientsType.eFruits, 3));
		Assert.Equal(moves - 1, player.REMAINING_MOVES);
		Assert.True(player.SCORE > score);
		Assert.Equal(fruitsLeft - 3, FruitGoal().COUNT);
		foreach (RYCell cell in Grid.CELL_HOLDER)
			Assert.NotEqual(IngredientsType.eNone, cell.CELL_INDEX);
		while (!player.LEVEL_COMPLETE_SHOWN && player.REMAINING_MOVES > 0)
		{
			List<(int r, int c)> chain = null;
			for (int length = 7; chain == null && length >= 3; length--)
				chain = FindChain((int)IngredientsType.eFruits, length);
			for (int type = 1; chain == null && type <= 5; type++)
				chain = FindChain(type, 3);
			Drag(chain);
		}
		Engine.RunSeconds(40);
		Assert.True(player.LEVEL_COMPLETE_SHOWN);
		Assert.Equal(Almevia.UserInterface.UserInterfaceStates.LevelMap, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Engine.Quit();

		// A new run of the program on the same profile opens level 2 from the map.
		string output = GameRun.RunProgram("wait 5", "press 424 384", "wait 10", "show", "quit");
		Assert.Contains("m_levelText: level 2", output);
		Assert.DoesNotContain("exception:", output);
	}

	[Fact]
	public void RunningOutOfMovesSellsMoreMovesForGold()
	{
		OpenLevelOne();
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		// Chains of anything but fruits leave the fruit goal open until the moves run out.
		while (player.REMAINING_MOVES > 0)
		{
			List<(int r, int c)> chain = null;
			for (int type = 2; chain == null && type <= 5; type++)
				chain = FindChain(type, 3);
			Drag(chain ?? FindChain((int)IngredientsType.eFruits, 3));
		}
		Engine.RunSeconds(5);
		Assert.False(player.isGoalCleared());
		Assert.Equal(Almevia.UserInterface.UserInterfaceStates.OutOfMovesPopUp, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);

		// Gold buys more moves, and play goes on.
		long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
		Assert.True(Program.Tap("OnAddFiveMovesBtnClick"));
		Engine.RunSeconds(3);
		Assert.True(player.REMAINING_MOVES > 0);
		Assert.True(RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars) < gold);
		Drag(FindChain((int)IngredientsType.eFruits, 3));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AChefsFullMeterDropsABoosterThatClearsMoreThanItsChain()
	{
		OpenLevelOne();
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		while (player.REMAINING_MOVES > 0 && !player.LEVEL_COMPLETE_SHOWN)
		{
			// A chain that starts on a cell holding a booster, once a chef's meter has put one there.
			for (int r = 0; r < Grid.TOTAL_ROWS; r++)
				for (int c = 0; c < Grid.TOTAL_COLUMNS; c++)
				{
					RYCell cell = Grid.CELL_HOLDER[r, c];
					List<(int r, int c)> withBooster = cell.CELL_BOOSTER == 0 ? null : FindChain((int)cell.CELL_INDEX, 3, (r, c));
					if (withBooster == null)
						continue;
					int collected = player.CONNECTION_DETAILS.Values.Sum();
					Drag(withBooster);
					Assert.True(player.CONNECTION_DETAILS.Values.Sum() - collected > withBooster.Count);
					Assert.Empty(Engine.Exceptions);
					return;
				}
			List<(int r, int c)> chain = null;
			for (int length = 7; chain == null && length >= 3; length--)
				for (int type = 2; chain == null && type <= 4; type++)
					chain = FindChain(type, length);
			Drag(chain);
		}
		Assert.Fail("no chef booster came onto the board");
	}
}
