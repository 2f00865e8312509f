using System;
using System.Linq;
using Almevia;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void TutorialsMoveOnByTheirPromptChainAndBoosterAndStayDoneAfterARestart()
	{
		GameRun.OpenLevel(1);
		RYTutorialManager tutorials = RYTutorialManager.SharedInstance();
		Assert.True(tutorials.TUTORIAL_IN_VIEW);
		int first = tutorials.CURRENT_TUTORIAL.TUTORIAL_ID;

		// A tap on the prompt moves it to the step that points at a chain; that chain ends it.
		Assert.True(Program.Tap("m_dialogue"));
		Engine.RunSeconds(1);
		RYTutorialDetail chainStep = tutorials.CURRENT_TUTORIAL;
		Assert.NotEqual(first, chainStep.TUTORIAL_ID);
		GameRun.Drag(chainStep.MATCH_CELLS.Select(id => (Convert.ToInt32(id) / 7, Convert.ToInt32(id) % 7)).ToList());
		Assert.Null(tutorials.CURRENT_TUTORIAL);
		Assert.False(RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.activeSelf);

		// The colour bomb unlocks at level 6: its tutorial points at its button, then at the cell to use it on; with none in
		// stock it is used there free.
		GameRun.SaveLevelsWon(5);
		Engine.Quit();
		GameRun.Relaunch();
		Engine.RunSeconds(15);
		// The level map's offers first: the daily sign-in offer, the gift boxes' explanation, level 6's gift box.
		Assert.True(Program.Tap("OnBackButtonClick"));
		Engine.RunSeconds(3);
		Assert.True(Program.Tap("m_continueButton"));
		Engine.RunSeconds(2);
		GameRun.TapLevel(6);
		Assert.True(Program.Tap("OnClickClaim"));
		Engine.RunSeconds(2);
		GameRun.TapLevel(6);
		Assert.True(Program.Tap("OnRustUpButton"));
		Engine.RunSeconds(12);
		Assert.True(tutorials.TUTORIAL_IN_VIEW);
		Assert.True(Program.Tap("InGameBooster_0"));
		Engine.RunSeconds(1);
		int cell = Convert.ToInt32(tutorials.CURRENT_TUTORIAL.MATCH_CELLS[0]);
		GameRun.Press((cell / 7, cell % 7));
		Engine.RunSeconds(5);
		Assert.Null(tutorials.CURRENT_TUTORIAL);
		Assert.True(RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.m_scrollView.gameObject.activeInHierarchy);
		Assert.Equal(0, RYUserConfigManager.SharedInstance().GetUserInGameBoosterCount(VirtualPurchaseItems.eColorBomb));
		// Outside its tutorial the colour bomb, none left, opens the booster shop.
		Assert.True(Program.Tap("InGameBooster_0"));
		Engine.RunSeconds(1);
		Assert.Equal(Almevia.UserInterface.UserInterfaceStates.InGameBoosterShop, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Empty(Engine.Exceptions);
		Engine.Quit();

		// A new run of the program on the same profile: level 1, the map dragged back to it, played again shows no tutorial.
		string output = GameRun.RunProgram("wait 5", "drag 540 200 540 1800", "press 194 384", "wait 10", "show", "quit");
		Assert.Contains("r0:", output);
		Assert.DoesNotContain("mTutorials", output);
		Assert.DoesNotContain("exception:", output);
	}
}
