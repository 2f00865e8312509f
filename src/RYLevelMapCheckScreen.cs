using Almevia.UserInterface;

/// <summary>
/// A screen that the level map's start-up checks (PrePointerChecks) may open: when they did, it hands them on once it
/// has closed.
/// </summary>
public class RYLevelMapCheckScreen : RYUserInterface
{
	/// <summary>
	/// Set by the screen when the level map's start-up checks opened it.
	/// </summary>
	protected bool m_isFromPrePointerCheck;

	public override void OnDialogueExitAnimationCompleted()
	{
		base.OnDialogueExitAnimationCompleted();
		RYUserInterface levelMap = RYUserInterfaceManager.SharedInstance().GetAnyUSerInterfaceInHierarchy(UserInterfaceStates.LevelMap);
		if (m_isFromPrePointerCheck && levelMap != null)
		{
			levelMap.GetComponent<RYLevelMapScreen>().PrePointerChecks();
		}
	}
}
