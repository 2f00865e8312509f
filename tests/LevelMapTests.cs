using Almevia.UserInterface;
using UnityEngine;
using Xunit;

public class LevelMapTests
{
	[Fact]
	public void SettingsScreenTurnsTheSoundOffAndOn()
	{
		GameRun.ToLevelMap();
		Assert.True(Program.Tap("SettingButton"));
		Engine.RunSeconds(1);
		Assert.Equal(UserInterfaceStates.Settings, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.DoesNotMatch(GameRun.RawKey, Program.Show());
		Program.Tap("OnClickSound");
		Assert.Equal(0, PlayerPrefs.GetInt("sound_enabled", 1));
		Program.Tap("OnClickSound");
		Assert.Equal(1, PlayerPrefs.GetInt("sound_enabled", 1));
		Assert.Empty(Engine.Exceptions);
	}
}
