/// <summary>
/// How many stages of one achievement are reached and how many of them are claimed.
/// </summary>
public struct AchievedAndClaimedStruct
{
	public int AchievedCountPerAchievement;
	public int ClaimedCountPerAchievement;
}
