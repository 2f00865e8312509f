/*
 * Handles the in-game pause menu, and each button first closes the popup through the base back
 * handler. Continue sets the grid back to play. Give up records a failed attempt, resets the scene
 * and returns to the level map. Restart replays the level when energy suffices.
 */
using Almevia;
using Almevia.UserInterface;
using UnityEngine;
using UnityEngine.UI;

public class RYPauseScreen : RYUserInterface
{
  public Text LossEnergyText;
  public Text CurrentLevelText;

  /// <summary>
  /// Records the failure before leaving. Near-miss state is updated first because the attempt count
  /// reads it, and a replayed level also bumps its balancing count, so a stored 2 becomes 3.
  /// </summary>
  public void OnGiveUpClicked()
  {
    RYGamePlayer.SharedInstance().updateNearMissState();
    RYUserConfigManager.SharedInstance().updateFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, RYGamePlayer.SharedInstance().IS_NEAR_MISS, RYGamePlayer.SharedInstance().GetPlayerCategoryType());
    if (RYUserConfigManager.SharedInstance().hasAlreadyPlayedLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL))
    {
      int lFailedAttempts = RYUserConfigManager.SharedInstance().getFailedAttemptCountForLevelOnReplay(RYGamePlayer.SharedInstance().CURRENT_LEVEL);
      lFailedAttempts++;
      RYUserConfigManager.SharedInstance().setBalancingFailedAttemptsCountForLevel(RYGamePlayer.SharedInstance().CURRENT_LEVEL, lFailedAttempts);
    }   
    base.OnBackButtonClick();
    RYGameSceneManager.SharedInstance().ResetGameScene(false);
    RYTutorialManager.SharedInstance().EndTutorial(false);      
    RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap, null);
  }

  public void OnContinueClicked()
  {
    base.OnBackButtonClick();
    RYGameSceneManager.SharedInstance().mGridManager. GRID_PLAY_STATE = GridGamePlayState.ePlay;
  }

  public void OnRestartClicked()
  {

    // Without enough energy, restart turns into a return to the level map.
    if(RYEnergyController.SharedInstance().HasSufficientEnergy())
    {
      RYTutorialManager.SharedInstance().EndTutorial(false);
      RYGameSceneManager.SharedInstance().ResetGameScene(true);
      RYGamePlayer.SharedInstance().CURRENT_LEVEL = RYGamePlayer.SharedInstance().CURRENT_LEVEL;

      RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.GameScene, null);

    }
    else
    {
      base.OnBackButtonClick();
      RYGameSceneManager.SharedInstance().ResetGameScene(false);

      RYUserInterfaceManager.SharedInstance().DisplayUserInterface(UserInterfaceStates.LevelMap, null);
    }
  }

  public override void OnDialogueEntryAnimationCompleted()
  {
    base.OnDialogueEntryAnimationCompleted();
    // The label reads, for example, Level-12.
    CurrentLevelText.text = "Level-"+RYGamePlayer.SharedInstance().CURRENT_LEVEL;
  }
}
