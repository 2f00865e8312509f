// Stand-in for the SegTar analytics SDK's play-style tracker: activity reports are accepted and dropped.
namespace SegTar
{
	public class GameLearningDataManager : STEAutoSingletonManager<GameLearningDataManager>
	{
		public void TrackGameActivity(eGameActivityType activityType, uint weightage) { }
		public void TrackCurrencyActivity(uint currencyType, eGameCurrencyActivityType activityType, uint amount) { }
		public void TrackIAPActivity() { }
	}
}
