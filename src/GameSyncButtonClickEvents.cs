using UnityEngine;
using Almevia;

/// <summary>
/// Buttons of the game sync dialogue. Continuing keeps this device's progress: the choice is
/// remembered so the prompt is not shown again, the cloud progress flag is cleared, the local
/// progress is posted to the server and the dialogue closes.
/// </summary>
public class GameSyncButtonClickEvents : MonoBehaviour
{
	public void OnClickContinueGame()
	{
		RYSoundManager.SharedInstance().PlaySFX(AudioClips.sx_ui_default_tap_01);
		PlayerPrefs.SetInt("sync_continue_clicked", 1);
		PlayerPrefs.SetInt(RYConstants.kGameSyncHasCloudProgress, 0);
		PlayerPrefs.Save();
		RYGameSyncManager.SharedInstance().PostUserProgressToServer();
		RYUserInterfaceManager.SharedInstance().mSimpleDialogue.CloseSimpleDailogue(SimpleAlertTypes.eGameSyncDialogue);
	}
}
