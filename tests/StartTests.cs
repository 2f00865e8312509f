/*
 * One test reaches the level map and checks the active scene, the gdpr_accepted flag and the UI
 * state. The other sends Escape on the privacy panel and expects a quit request after one frame.
 */
using System.IO;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstLaunchGoesThroughPrivacyAndLoadingToTheLevelMap()
	{
		GameRun.ToLevelMap();
		Assert.Equal(Scenes.GameScene, SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("gdpr_accepted", 0));
		Assert.Equal(UserInterfaceStates.LevelMap, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Empty(Engine.Exceptions);
	}

	[Fact]
	public void EscapeOnThePrivacyPanelQuits()
	{
		GameRun.Launch();
		Engine.RunSeconds(2);
		Program.Run("key Escape", TextWriter.Null);
		Engine.RunFrame();
		Assert.True(Engine.QuitRequested);
	}
}
