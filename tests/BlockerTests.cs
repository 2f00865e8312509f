using System.Collections.Generic;
using System.Linq;
using Almevia;
using UnityEngine;
using Xunit;

public class BlockerTests
{
	static RYCell Cell(int r, int c) { return GameRun.Grid.CELL_HOLDER[r, c]; }

	static readonly (int r, int c)[] kSides = { (-1, 0), (1, 0), (0, -1), (0, 1) };

	/// <summary>Three cells of one ingredient joined up, down or sideways (no diagonal corner for the drag to cut), the first
	/// up, down, left or right of the cell at (r, c).</summary>
	static List<(int r, int c)> ChainBeside(int r, int c)
	{
		List<(int r, int c)> path = new List<(int r, int c)>();
		bool Walk(int pr, int pc)
		{
			if (pr < 0 || pc < 0 || pr >= 7 || pc >= 7 || path.Contains((pr, pc)) || Cell(pr, pc).CELL_TYPE != CellTypes.eNormal
				|| (path.Count > 0 && Cell(pr, pc).CELL_INDEX != Cell(path[0].r, path[0].c).CELL_INDEX))
				return false;
			path.Add((pr, pc));
			if (path.Count == 3 || kSides.Any(d => Walk(pr + d.r, pc + d.c)))
				return true;
			path.RemoveAt(path.Count - 1);
			return false;
		}
		return kSides.Any(d => Walk(r + d.r, c + d.c)) ? path : null;
	}

	[Fact]
	public void AChainStartsOnAFruitUnderCharcoalAndClearsIt()
	{
		// Level 5 (fruits under charcoal) is opened as after four won levels.
		GameRun.OpenAfterWins(5);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		GoalDetail charcoal = player.GOAL_DETAILS.Single(g => g.GOAL_TYPE == GoalType.eBlockers), fruits = player.GOAL_DETAILS.Single(g => g.GOAL_TYPE == GoalType.eIngredient);
		(int r, int c) start = new[] { (2, 2), (2, 4), (4, 2), (4, 4) }.First(p => kSides.Any(d => GameRun.FindChain((int)IngredientsType.eFruits, 2, (p.Item1 + d.r, p.Item2 + d.c)) != null));
		List<(int r, int c)> chain = kSides.Select(d => GameRun.FindChain((int)IngredientsType.eFruits, 2, (start.r + d.r, start.c + d.c))).First(x => x != null);
		chain.Insert(0, start);
		Assert.Equal(IngredientBlockers.eCharcoal, Cell(start.r, start.c).CELL_BLOCKER);
		GameRun.Drag(chain);
		Assert.Equal(3, charcoal.COUNT);
		Assert.True(fruits.COUNT <= 12 - chain.Count);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void AChainBesideABlockerWearsItDownUntilItBreaksAndItsGoalCountsDown()
	{
		// Level 4 (breakable blockers of strength 2) is opened as after three won levels.
		GameRun.OpenAfterWins(4);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		GoalDetail goal = player.GOAL_DETAILS.Single(g => g.GOAL_TYPE == GoalType.eBlockers);
		Assert.Equal(3, goal.COUNT);
		Assert.Equal(2, Cell(3, 1).BLOCKER_STRENGTH);

		// A press is no move and scores nothing.
		GameRun.Press((0, 0));
		Engine.RunSeconds(2);
		Assert.Equal(0, player.SCORE);

		GameRun.Drag(ChainBeside(3, 1));
		Assert.Equal(1, Cell(3, 1).BLOCKER_STRENGTH);
		Assert.Equal(3, goal.COUNT);
		// The chain's score is what the goal bar shows.
		Assert.True(player.SCORE > 0);
		Assert.Contains("m_currentHitpointAnimText: " + player.SCORE, Program.Show());
		GameRun.Drag(ChainBeside(3, 1));
		Assert.Equal(IngredientBlockers.eNone, Cell(3, 1).CELL_BLOCKER);
		Assert.Equal(2, goal.COUNT);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void TheJamCrabCrateAndGroceryBagGoalsShownCountDownToZero()
	{
		// Level 7's jam, level 10's crab crate and level 11's grocery bag: each level is played until its goal is met.
		foreach ((int level, GoalType type, int subType) in new[] { (7, GoalType.eCollectible, (int)Collectibles.eBlueberryJam),
			(10, GoalType.eBlockers, (int)IngredientBlockers.eCrabCrate), (11, GoalType.eBlockers, (int)IngredientBlockers.eGroceryBag) })
		{
			GameRun.OpenAfterWins(level);
			RYTutorialManager tutorials = RYTutorialManager.SharedInstance();
			if (tutorials.TUTORIAL_IN_VIEW)
			{
				// Level 10's picker tutorial (the picker is free there): its button, then the cell it points at.
				Program.Tap("InGameBooster_0");
				int cell = System.Convert.ToInt32(tutorials.CURRENT_TUTORIAL.MATCH_CELLS[0]);
				GameRun.Press((cell / 7, cell % 7));
				Engine.RunSeconds(8);
			}
			RYGamePlayer player = RYGamePlayer.SharedInstance();
			GoalDetail goal = player.GOAL_DETAILS.Single(g => g.GOAL_TYPE == type && g.SubType == subType);
			// Its slot is the third on the goal panel (after the recipes' and one other goal's).
			while (goal.COUNT > 0 && player.REMAINING_MOVES > 0)
			{
				GameRun.Drag(GameRun.LongestChain(1, 2, 3, 4, 5));
				Assert.Equal(goal.COUNT.ToString(), GameRun.Text("textObjective_Count_2"));
			}
			Assert.Equal(0, goal.COUNT);
			Assert.Empty(Engine.Exceptions);
		}
	}
}
