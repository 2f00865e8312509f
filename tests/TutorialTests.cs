using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
	[Fact]
	public void LevelOnesTutorialMovesOnByItsPromptEndsWithItsChainAndStaysDoneAfterARestart()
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
		GameRun.Drag(chainStep.MATCH_CELLS.Select(id => (System.Convert.ToInt32(id) / 7, System.Convert.ToInt32(id) % 7)).ToList());
		Assert.Null(tutorials.CURRENT_TUTORIAL);
		Assert.False(RYUserInterfaceManager.SharedInstance().mTutorials.gameObject.activeSelf);
		GameRun.PlayToWin();
		Engine.Quit();

		// A new run of the program on the same profile: level 1 played again shows no tutorial.
		string output = GameRun.RunProgram("wait 5", "press 194 384", "wait 10", "show", "quit");
		Assert.Contains("r0:", output);
		Assert.DoesNotContain("mTutorials", output);
		Assert.DoesNotContain("exception:", output);
	}
}
