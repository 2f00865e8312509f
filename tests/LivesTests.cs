/*
 * Spends every heart from the level map and relaunches. It checks that energy stays at zero with
 * the timer in its 29th minute. It then checks that tapping a level opens the more lives screen,
 * whose refill restores the maximum hearts for the configured gold cost.
 */
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class LivesTests
{
	[Fact]
	public void TheLifeCountdownOutlastsARestartAndWithNoLifeALevelOpensTheMoreLivesScreenThatRefillsForGold()
	{
		GameRun.ToLevelMap();
		for (int i = 0; i < RYConfigManager.SharedInstance().getMaxHeartsCount(); i++)
			RYEnergyController.SharedInstance().ReduceEnergy();
		Engine.RunSeconds(1);
		Engine.Quit();
		GameRun.Relaunch();
		Engine.RunSeconds(15);
		Assert.Equal(0, RYEnergyController.SharedInstance().GetCurrentEnergy());
		// The pattern accepts any two-digit seconds but only 29 in the minutes, for example 29:47.
		Assert.Matches(@"^29:\d\d$", GameRun.Text("timeText"));

		GameRun.TapLevel(1);
		Assert.Equal(UserInterfaceStates.GetMoreLivesPopUp, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		long gold = RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars);
		Assert.True(Program.Tap("OnClickRefillButton"));
		Engine.RunSeconds(2);
		Assert.Equal(RYConfigManager.SharedInstance().getMaxHeartsCount(), RYEnergyController.SharedInstance().GetCurrentEnergy());
		Assert.Equal(gold - RYConfigManager.SharedInstance().NoMoreLivesCost(), RYUserConfigManager.SharedInstance().GetUserBalance(CurrencyType.eGoldBars));
		Assert.Equal(UserInterfaceStates.LevelMap, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Empty(Engine.Exceptions);
	}
}
