/// <summary>
/// What the achievement panel shows for a newly reached stage: the achievement and its title key.
/// </summary>
public struct AchievedPanelDataStruct
{
	public AchievementId achievementId;
	public string TitleKey;
}
