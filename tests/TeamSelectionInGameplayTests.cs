using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class TeamSelectionInGameplayTests
{
	[Fact]
	public void TheInGameTeamSelectionSavesTheTeamAndHandsTheBoardBack()
	{
		GameRun.OpenAfterWins(2);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		// Before the first move, Upgrade chef opens the in-game team selection; its close saves Bob under meat's colour.
		Assert.True(Program.Tap("m_chefUpgradeButton"));
		Engine.RunSeconds(3);
		Assert.Equal(UserInterfaceStates.TeamSelectionInGameplay, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Program.Tap("OnBackButtonClick");
		Engine.RunSeconds(3);
		Assert.Equal((int)ChefType.eBob, PlayerPrefs.GetInt(RYConstants.kRYPinkChefSelected));

		// The board is back: the next chain is a move, and the button is gone.
		GameRun.Drag(GameRun.FindChain((int)IngredientsType.eFruits, 3));
		Assert.Equal(player.TARGET_MOVES - 1, player.REMAINING_MOVES);
		Assert.DoesNotContain("m_chefUpgradeButton", Program.Show());
		Assert.Empty(Engine.Exceptions);
	}
}
