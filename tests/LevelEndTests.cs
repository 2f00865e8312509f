/*
 * Drives two end-of-level paths and checks the screen each one leaves on. The first test loses
 * level 1 and closes the fail screen back to the map. It then wins level 1 and compares the star
 * and gold balances with snapshots plus the configured level-1 rewards. The second test edits
 * level 7's loaded detail so its goal cannot be met, then expects running out of moves to open the
 * auto chef upgrade screen before the fail screen.
 */
using System.Collections.Generic;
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
		// Balances are read before the loss, so the later comparisons measure only what the win
		// adds.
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
		// The star check is strict: stars must rise by more than level 1's star reward alone,
		// while gold below must rise by exactly its gold reward.
		Assert.True(config.GetUserBalance(CurrencyType.eStars) > stars + RYGridConfigManger.Instance().getRewardCountForLevel(1, CurrencyType.eStars));
		Assert.Equal(gold + RYGridConfigManger.Instance().getRewardCountForLevel(1, CurrencyType.eGoldBars), config.GetUserBalance(CurrencyType.eGoldBars));
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void ADishFailedOnTheReminderAttemptOpensTheUpgradeOfTheChefBehindAndThenTheLevelFailScreen()
	{
		GameRun.OpenAfterWins(7, () =>
		{
			// Three failures before, so this one is the reminder attempt; level 7's dish cannot be cooked and is its only goal.
			for (int i = 0; i < 3; i++)
				RYUserConfigManager.SharedInstance().updateFailedAttemptsCountForLevel(7, false, PlayerCategoryType.Normal);
			Dictionary<string, object> level = (Dictionary<string, object>)RYConfigManager.SharedInstance().GetLevelDetailFileForLevel(7)["level_7"];
			level["target_hitpoints"] = 99999999L;
			Dictionary<string, object> goals = (Dictionary<string, object>)level["target_goals"];
			goals["target_ingredient"] = new List<object>();
			goals["target_collectibles"] = new List<object>();
		});
		GameRun.PlayOutOfMoves();
		Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(8);
		RYChefDescriptionScreen chefs = RYUserInterfaceManager.SharedInstance().CURRENT_UI as RYChefDescriptionScreen;
		Assert.Equal(UserInterfaceStates.AutoChefUpgrade, chefs.UI_STATE);
		// The chef shown must be the one the chef detail manager picks for level 7's hit-point
		// target, cast from its return value to ChefType.
		Assert.Equal((ChefType)RYChefDetailManager.SharedInstance().GetChefForAutoUpgradeForLevelHitPoint(7), chefs.mChefUpgradeUI.GetChefForTut().CHEF_Type);
		// No way back to the other chefs.
		Program.Tap("m_backButton");
		Engine.RunSeconds(2);
		// The upgrade panel is still active after the back tap, which shows that back leaves it in
		// place.
		Assert.True(chefs.mChefUpgradeUI.gameObject.activeSelf);

		Program.Tap("OnCloseButtonClick");
		Engine.RunSeconds(3);
		Assert.Equal(UserInterfaceStates.LevelFail, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Empty(Engine.Exceptions);
	}
}
