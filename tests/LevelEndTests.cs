using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class LevelEndTests
{
	[Fact]
	public void ALevelLostThenWonEndsOnTheMapWithItsStarsAndRewardsCredited()
	{
		GameRun.OpenLevel(1);
		RYUserConfigManager config = RYUserConfigManager.SharedInstance();
		long stars = config.GetUserBalance(CurrencyType.eStars), gold = config.GetUserBalance(CurrencyType.eGoldBars);
		GameRun.PlayOutOfMoves();
		Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(3);
		Assert.Equal(UserInterfaceStates.LevelFail, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.DoesNotMatch(GameRun.RawKey, Program.Show());
		Program.Tap("OnCloseButtonClick");
		// The first launch's flight back to level 1 is not played again: the map opens on level 1.
		Engine.RunSeconds(2);
		Assert.Equal(UserInterfaceStates.LevelMap, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.False(RYEnvtCamController.SharedInstance().IsMoveInLevelMap());

		GameRun.TapLevel(1);
		GameRun.PlayToWin();
		Assert.Equal(UserInterfaceStates.LevelMap, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.True(config.GetUserBalance(CurrencyType.eStars) > stars + RYGridConfigManger.Instance().getRewardCountForLevel(1, CurrencyType.eStars));
		Assert.Equal(gold + RYGridConfigManger.Instance().getRewardCountForLevel(1, CurrencyType.eGoldBars), config.GetUserBalance(CurrencyType.eGoldBars));
		Assert.Empty(Engine.Exceptions);
	}
}
