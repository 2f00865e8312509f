/*
 * Makes one fruit chain, pauses, and turns music and sound off from the pause menu. It then goes
 * through end game and continue, checks that the next three-fruit chain costs exactly one move,
 * and checks that pausing again sets PAUSED.
 */
using Almevia;
using UnityEngine;
using Xunit;

public class PauseTests
{
	[Fact]
	public void AfterPauseAndContinueTheNextChainIsAMoveAndThePauseMenuSetsMusicAndSound()
	{
		GameRun.OpenLevel(1);
		RYGamePlayer player = RYGamePlayer.SharedInstance();
		GameRun.Drag(GameRun.FindChain((int)IngredientsType.eFruits, 3));
		Program.Tap("OnPauseClicked");
		Engine.RunSeconds(1);
		Assert.True(Program.Tap("m_pauseBtnMusic"));
		Assert.True(Program.Tap("m_pauseBtnSound"));
		// Both toggles must write 0; the read's default of 1 means a missing key also fails the
		// check.
		Assert.Equal(0, PlayerPrefs.GetInt("music_enabled", 1));
		Assert.Equal(0, PlayerPrefs.GetInt("sound_enabled", 1));
		Program.Tap("OnClickEndGame");
		Engine.RunSeconds(1);
		Assert.True(Program.Tap("OnContinueClicked"));
		Engine.RunSeconds(1);

		int moves = player.REMAINING_MOVES;
		GameRun.Drag(GameRun.FindChain((int)IngredientsType.eFruits, 3));
		Assert.Equal(moves - 1, player.REMAINING_MOVES);
		Program.Tap("OnPauseClicked");
		Engine.RunSeconds(1);
		Assert.True(RYGameSceneManager.SharedInstance().GAME_PLAY_SCREEN.PAUSED);
		Assert.Empty(Engine.Exceptions);
	}
}
