using System.Collections.Generic;
using Almevia;
using UnityEngine;
using Xunit;

public class CookieTests
{
	[Fact]
	public void ACookieChainedIntoTheBasketLeavesTheBoardAndItsGoalCountsDown()
	{
		// Level 8 (a cookie and a basket on the bottom row, a cookie goal) is opened as after seven won levels.
		GameRun.ToLevelMap();
		GameRun.SaveLevelsWon(7);
		RYUserConfigManager.SharedInstance().SetUserInGameBoosterCount(VirtualPurchaseItems.eSwapper, 1);
		GameRun.Relaunch();
		Engine.RunSeconds(10);
		Program.Tap("OnCloseButtonClick");  // the sign-in offer
		Engine.RunSeconds(3);
		GameRun.TapLevel(8);
		Program.Tap("OnRustUpButton");
		Engine.RunSeconds(12);
		// Its swapper tutorial first: the button, the two cells it points at, the prompt.
		Program.Tap("InGameBooster_1");
		GameRun.Press((3, 2));
		GameRun.Press((3, 3));
		Engine.RunSeconds(3);
		Program.Tap("m_dialogue");
		Engine.RunSeconds(2);

		RYCell[,] cells = GameRun.Grid.CELL_HOLDER;
		GoalDetail cookies = RYGamePlayer.SharedInstance().GOAL_DETAILS.Find(g => g.SubType == (int)IngredientsType.eCookie);
		Assert.Equal(IngredientsType.eCookie, cells[6, 1].CELL_INDEX);
		Assert.Equal(2, cells[6, 4].BLOCKER_STRENGTH);
		GameRun.Drag(new List<(int r, int c)> { (6, 1), (6, 2), (6, 3), (6, 4) });
		Assert.Equal(1, cookies.COUNT);
		Assert.Equal("1", GameRun.Text("textObjective_Count_1"));
		Assert.NotEqual(IngredientsType.eCookie, cells[6, 1].CELL_INDEX);
		Assert.Equal(CellTypes.eBasket, cells[6, 4].CELL_TYPE);
		Assert.Equal(1, cells[6, 4].BLOCKER_STRENGTH);
		Assert.Empty(Engine.Exceptions);
	}
}
