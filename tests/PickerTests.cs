using System.Linq;
using Almevia;
using UnityEngine;
using Xunit;

public class PickerTests
{
	[Fact]
	public void ThePickerClearsTheRowAndColumnOfTheCellItIsUsedOn()
	{
		// Level 10, where the picker unlocks, is opened as after nine won levels, with one picker in stock.
		GameRun.ToLevelMap();
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		GameRun.SaveLevelsWon(9);
		config.SetUserInGameBoosterCount(VirtualPurchaseItems.eSmasher, 1);
		GameRun.Relaunch();
		Engine.RunSeconds(10);
		Program.Tap("OnCloseButtonClick");  // the sign-in offer
		Engine.RunSeconds(3);
		Program.Tap("mCloseButton");  // the special event's info
		Engine.RunSeconds(3);
		GameRun.TapLevel(10);
		Program.Tap("OnRustUpButton");
		Engine.RunSeconds(10);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		Assert.Equal(10, player.CURRENT_LEVEL);

		// The bottom row and the left column hold plain ingredients only: the picker on their corner clears all 13.
		Program.Tap(Engine.LiveObjects.Select(g => g.GetComponent<RYInGameUI>()).First(b => b != null && b.INGAME_BOOSTER_TYPE == InGameUIDisplay.ePicker).name);
		Engine.RunSeconds(1);
		int collected = player.CONNECTION_DETAILS.Values.Sum();
		GameRun.Press((6, 0));
		Engine.RunSeconds(8);
		Assert.Equal(collected + 13, player.CONNECTION_DETAILS.Values.Sum());
		Assert.Empty(Engine.Exceptions);
	}
}
