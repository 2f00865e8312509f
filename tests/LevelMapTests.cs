/*
 * Two level map checks. The settings screen's sound toggle flips the sound_enabled preference to 0
 * and back to 1. After a win on level 1, a drag moves the camera away, a press at a fixed point
 * brings it back, and level 2 still opens.
 */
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

	[Fact]
	public void ThePictureAtTheCornerOfTheDraggedMapFliesItBackAndALevelStillOpens()
	{
		GameRun.OpenLevel(1);
		GameRun.PlayToWin();
		Transform camera = RYEnvtCamController.SharedInstance().transform;
		float z = camera.position.z;
		Program.Run("drag 540 1800 540 200", System.IO.TextWriter.Null);
		Engine.RunSeconds(2);
		// The upward drag must move the camera more than 60 units along z; the later press must
		// return it to the recorded z, compared to one decimal place.
		Assert.True(camera.position.z > z + 60);
		Program.Run("press 539 528", System.IO.TextWriter.Null);
		Engine.RunSeconds(3);
		Assert.Equal(z, camera.position.z, 1);
		GameRun.TapLevel(2);
		Assert.Equal(UserInterfaceStates.TeamSelectionWithGoal, RYUserInterfaceManager.SharedInstance().CURRENT_UI.UI_STATE);
		Assert.Equal(2, RYGamePlayer.SharedInstance().CURRENT_LEVEL);
		Assert.Empty(Engine.Exceptions);
	}
}
